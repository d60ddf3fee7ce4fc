/*
 * Holds recording settings. The maximum file size and the position delay are clamped into fixed
 * ranges. The record limit, mark interval and interval values are stored exactly as given.
 */
using System.IO.Ports;

namespace TelveVik.DataSturct
{
    /// - <summary>
    /// 记录配置类
    /// </summary>
    public class RecordConditions
    {
        /// - <summary>
        /// 文件最大大小
        /// </summary>
        public int FileMaxSize
        {
            get { return fileMaxSize; }
            set 
            {
                // Clamps the value into 10 to 1024. For example, 5 is stored as 10, 2000 as 1024,
                // and 500 stays 500.
                if (value < 10) { fileMaxSize = 10;}
                else if (value > 1024) { fileMaxSize = 1024;}
                else fileMaxSize = value; 
            }
        }
        /// <summary>
        /// This field has no initializer, so FileMaxSize reads 0 until the setter runs.
        /// </summary>
        private int fileMaxSize;


        private int positionDelay;

        /// - <summary>
        /// 记录位置延时
        /// </summary>
        public int PositionDelay
        {
            get { return positionDelay; }
            set
            {
                // Clamps the value into 0 to 1000, so -20 becomes 0 and 1500 becomes 1000.
                if (value < 0)
                {
                    positionDelay = 0;
                }
                else if (value > 1000)
                {
                    positionDelay = 1000;
                }
                else positionDelay = value;
            }
        }

        /// - <summary>
        /// a.记录限制
        /// </summary>
        public RecordLimit Limit;
        /// - <summary>
        /// b.标记间隔
        /// </summary>
        public MarkInterval Interval;

        /// - <summary>
        /// c.是否反采标记数据
        /// </summary>
        public bool IsReturnMarkData;
        /// - <summary>
        /// 距离间隔
        /// </summary>
        public double DistanceInterval;
        /// - <summary>
        /// 时间间隔
        /// </summary>
        public double TimeInterval;
        /// <summary>
        /// These two fields and the double intervals above have no range checks and keep whatever
        /// is assigned.
        /// </summary>
        public int MarkTimeInterval;
        public int MarkDistanceInterval;
    }
}
