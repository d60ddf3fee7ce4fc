/*
 * Keeps the list of reference map files to display and answers whether a given file name is on
 * that list.
 */
using System;

namespace TelveVik.DataSturct
{
    /// - <summary>
    /// 参考图图件
    /// </summary>
    public class MapConfig
    {
        private string[] fileNames;
        /// - <summary>
        /// 显示的参考图的图件
        /// </summary>
        public string[] FilesName
        {
            get { return fileNames; }
            set
            {
                // A null assignment is stored as an empty array, so IsShow can loop over the list
                // without checking it for null.
                if (value != null)
                    fileNames = value;
                else
                    fileNames = new string[0];
            }
        }

        /// - <summary>
        /// 判断是否需要显示
        /// </summary>
        /// - <param name="name">是否需要显示</param>
        /// - <returns>返回是否显示</returns>
        public bool IsShow(string name)
        {
            //for循环
            for (int i = 0; i < FilesName.Length; i++)
            {
                // The match ignores case through ToUpper, so map.dxf matches MAP.DXF. A null name
                // or a null entry in the list throws.
                if (FilesName[i].ToUpper()
                    == name.ToUpper())
                    return true;
            }
            return false;
        }

        public MapConfig()
        {
            FilesName = new string[0];
        }
    }
}
