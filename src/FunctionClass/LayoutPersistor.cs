/*
 * Reads a docking-layout XML file into an array of content records, then replays it by clicking
 * the menu item registered for each record's persist string. Callers fill PerformClickPersist
 * (persist string to menu item) and ContentFromPersist (persist string to open content) first.
 * CreateStandardControls opens a file, and LoadFromXml walks the ControlLayouts, Contents and
 * Content elements through LoadContents. PerformClickAsPersistString then clicks the menus in file
 * order. Other helpers build paths under a Layout folder in Application.StartupPath, list layout
 * names, close the registered contents, and reset the current layout name to Default through the
 * shared display configuration.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;
using TelveVik.DataSturct;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// Persist the layout of contents
    /// </summary>
    /// <exception cref="">
    /// Exception Name                  When Throw
    /// FileNotFoundException           - If the layout flie is not exist
    /// IOException                     - IO exception
    /// </exception>
    public class LayoutPersistor
    {
        /// <summary>
        /// Version of layout flie format which is written by this version
        /// </summary>
        public const string ConfigFileVersion = "1.0";
        /// <summary>
        /// Empty, so IsFormatVersionValid accepts only "1.0" unless entries are assigned to this
        /// public static array at runtime.
        /// </summary>
        public static string[] CompatibleConfigFileVersions = new string[] {};

        /// <summary>
        /// Base name, without extension, of the default layout; GetDefautLayoutFileDir appends
        /// ".layout", and DeleteErrorLayoutFile and SetDefaultAsCurentLayout store it as the
        /// current layout name.
        /// </summary>
        public static string DefaultFilename = "Default";

        /// <summary>
        /// Saved attributes of one Content element, filled by LoadContents;
        /// PerformClickAsPersistString reads only PersistString.
        /// </summary>
        public struct ContentStruct
        {
            string persistString;
            double autoHidePortion;
            bool isHidden;  
            bool isFloat;


            public string PersistString
            {
                get { return persistString; }
                set { persistString = value; }
            }

            public double AutoHidePortion
            {
                get { return autoHidePortion; }
                set { autoHidePortion = value; }
            }

            public bool IsHidden
            {
                get { return isHidden; }
                set { isHidden = value; }
            }

            public bool IsFloat
            {
                get { return isFloat; }
                set { isFloat = value; }
            }
        }

        /// <summary>
        /// Lookup uses the dictionary's default ordinal, case-sensitive key comparison, so a
        /// persist string must match a key exactly or its content is skipped.
        /// </summary>
        private Dictionary<string, System.Windows.Forms.ToolStripMenuItem> performClickPersist = new Dictionary<string, System.Windows.Forms.ToolStripMenuItem>();
        public Dictionary<string, System.Windows.Forms.ToolStripMenuItem> PerformClickPersist
        {
            get { return performClickPersist; }
            set { performClickPersist = value; }
        }
        /// <summary>
        /// Values may be null; CloseAllContents and CloseOtherForm skip those entries.
        /// </summary>
        private Dictionary<string, DockContent> contentFromPersist = new Dictionary<string, DockContent>();
        public Dictionary<string, DockContent> ContentFromPersist
        {
            get { return contentFromPersist; }
            set { contentFromPersist = value; }
        }
        private bool isSaveLayout = true;
        public bool IsSaveLayout
        {
            get { return isSaveLayout; }
            set { isSaveLayout = value; }
        }
        /// <summary>
        /// 当前显示的布局
        /// </summary>
        private DisplayConfig curDisplay = TalsaTecSys.CurrentDisplayConfig;

        /// <summary>
        /// Initialised from TalsaTecSys.CurrentDisplayConfig when the persistor is constructed;
        /// GetCurrentLayoutFilePath builds its path from this object's CurrentLayoutName.
        /// </summary>
        public DisplayConfig CurDisplay
        {
            get { return curDisplay; }
            set { curDisplay = value; }
        }
        /// <summary>
        /// 加载布局文件
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="closeStream"></param>
        /// <returns></returns>
        public ContentStruct[] LoadFromXml(Stream stream, bool closeStream)
        {
            ContentStruct[] result;

            // A null XmlResolver stops external resources from being fetched, and
            // WhitespaceHandling.None removes whitespace nodes, so MoveToNextElement lands on
            // elements rather than indentation.
            XmlTextReader xmlIn = new XmlTextReader(stream);
            xmlIn.XmlResolver = null;
            xmlIn.WhitespaceHandling = System.Xml.WhitespaceHandling.None;

            //closeStream 为假时不释放读取器，以免关闭调用方的流
            using (closeStream ? xmlIn : null)
            {
                // MoveToContent skips the declaration to the root; the loop then steps node by
                // node until it reaches ControlLayouts, returning an empty array if the document
                // ends first.
                xmlIn.MoveToContent();
                while (!xmlIn.Name.Equals("ControlLayouts"))
                {
                    if (!MoveToNextElement(xmlIn))
                        return new ContentStruct[0];
                }

                // A missing attribute gives null, which fails the check; an unsupported version
                // yields an empty array rather than an exception.
                string formatVersion = xmlIn.GetAttribute("FormatVersion");
                if (!IsFormatVersionValid(formatVersion))
                {
                    return new ContentStruct[0];
                }

                // The node right after ControlLayouts must be Contents; a comment or other element
                // there also yields an empty array.
                MoveToNextElement(xmlIn);
                if (xmlIn.Name != "Contents")
                    return new ContentStruct[0];

                // LoadContents can return null for out-of-order Content elements;
                // PerformClickAsPersistString then throws on Length, and CreateStandardControls
                // turns that into false.
                result = LoadContents(xmlIn);

                if (!closeStream)
                    return result;

                // Closing an XmlTextReader built on a stream also closes that stream.
                xmlIn.Close();
            }
            return result;
        }

        /// <summary>
        /// determine the specified content format version is valid
        /// </summary>
        /// <param name="formatVersion"></param>
        /// <returns></returns>
        public static bool IsFormatVersionValid(string formatVersion)
        {
            // Exact, case-sensitive comparison, so "1.0" passes while "1.00" or null fails.
            if (formatVersion == LayoutPersistor.ConfigFileVersion)
                return true;

            for (int i = 0; i < CompatibleConfigFileVersions.Length; i++)
            {
                if (CompatibleConfigFileVersions[i] == formatVersion)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Load contents
        /// </summary>        
        /// <param name="xmlIn">MUST current at Contents element</param>
        /// <returns></returns>
        public static ContentStruct[] LoadContents(XmlTextReader xmlIn)
        {
            int count;
            ContentStruct[] contents;
            int id;
            int index;

            // Convert.ToInt32(null) is 0, so a missing Count gives an empty array; a non-numeric
            // value throws FormatException, and a negative one throws OverflowException when the
            // array is allocated.
            count = Convert.ToInt32(xmlIn.GetAttribute("Count"), System.Globalization.CultureInfo.InvariantCulture);
            contents = new ContentStruct[count];

            // Moves from Contents onto the first Content element.
            MoveToNextElement(xmlIn);

            index = 0;
            while (index < count)
            {
                // IDs must run 0, 1, 2 in document order; for example, ID 1 at index 0 returns
                // null. A missing ID converts to 0.
                id = Convert.ToInt32(xmlIn.GetAttribute("ID"), System.Globalization.CultureInfo.InvariantCulture);
                if (xmlIn.Name != "Content" || id != index)
                    return null;

                contents[index].PersistString = xmlIn.GetAttribute("PersistString");
                // A missing AutoHidePortion becomes 0.0 and missing booleans become false; "True"
                // or "false" parse in any case, while "yes" throws FormatException.
                contents[index].AutoHidePortion = Convert.ToDouble(xmlIn.GetAttribute("AutoHidePortion"), System.Globalization.CultureInfo.InvariantCulture);
                contents[index].IsHidden = Convert.ToBoolean(xmlIn.GetAttribute("IsHidden"), System.Globalization.CultureInfo.InvariantCulture);
                contents[index].IsFloat = Convert.ToBoolean(xmlIn.GetAttribute("IsFloat"), System.Globalization.CultureInfo.InvariantCulture);

                // Because the next stop is any node that is not an end tag, a comment between
                // Content elements fails the following name check.
                MoveToNextElement(xmlIn);

                index++;
            }

            return contents;
        }

        /// <summary>
        /// 移动到下一个非结束标记的节点
        /// </summary>
        /// <param name="xmlIn"></param>
        /// <returns></returns>
        public static bool MoveToNextElement(XmlTextReader xmlIn)
        {
            // Returns true for elements and also for other node types such as comments or text.
            // Self-closing Content elements produce no EndElement, so each step lands directly on
            // the next sibling.
            while (xmlIn.Read())
            {
                if (xmlIn.NodeType != System.Xml.XmlNodeType.EndElement)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 获取目录下所有布局文件的名称（不含扩展名）
        /// </summary>
        /// <param name="targetFilePath"></param>
        /// <returns></returns>
        public static List<string> GetDirFileList(string targetFilePath)
        {
            // The directory is created when absent so GetFiles cannot fail on a missing path. Only
            // the last dot is stripped, so "My.View.layout" lists as "My.View".
            string fileName = null;
            if (!System.IO.Directory.Exists(targetFilePath))
            {
                System.IO.Directory.CreateDirectory(targetFilePath);
            }
            DirectoryInfo dirInfo = new DirectoryInfo(targetFilePath);
            FileInfo[] files = dirInfo.GetFiles("*.layout");
            List<string> fileNames = new List<string>();
            foreach (FileInfo fileInfo in files)
            {
                fileName = fileInfo.Name;
                fileName = fileName.Remove(fileName.LastIndexOf("."));
                fileNames.Add(fileName);
            }
            return fileNames;
        }
        /// <summary>
        /// 加载布局文件，并使得关联的控件停靠到DockPanel
        /// </summary>
        /// <param name="contents">设置布局文件保存的信息</param>
        public void PerformClickAsPersistString(ContentStruct[] contents)
        {
            System.Windows.Forms.ToolStripMenuItem rMenu;
            int i;
            ContentStruct tempStruct;

            // Menus are clicked in file order, and unmapped or disabled entries are skipped
            // silently; a null PersistString makes TryGetValue throw ArgumentNullException.
            i = 0;
            while (i < contents.Length)
            {
                tempStruct = contents[i];
                //如果控件菜单存在且可用则执行菜单单击事件
                if (this.PerformClickPersist.TryGetValue(tempStruct.PersistString, out rMenu) && rMenu.Enabled)
                {
                    rMenu.PerformClick();
                }
                i++;
            }
        }
        /// <summary>
        /// 加载工具栏菜单中默认选中的项
        /// </summary>
        /// <param name="layoutflie"></param>
        /// <returns></returns>
        public bool CreateStandardControls(string layoutflie)
        {
            ContentStruct[] tempContents;
            FileStream fs;
            // The stream is opened outside the try, so a missing file raises FileNotFoundException
            // to the caller. Exceptions from parsing or from the clicked menus' handlers return
            // false instead.
            fs = new FileStream(layoutflie, FileMode.Open, FileAccess.Read);
            try
            {
                //读取布局文件中控件信息
                tempContents = LoadFromXml(fs, true);
                //执行布局中控件对应的菜单
                PerformClickAsPersistString(tempContents);
            }
            catch
            {
                return false;
            }
            finally
            {
                fs.Close();
            }
            return true;
        }

        /// <summary>
        /// 删除布局文件
        /// </summary>
        /// <param name="file"></param>
        public void DeleteErrorLayoutFile(string file)
        {
            // File.Delete does not throw for a nonexistent file, so the name still resets to
            // Default and the shared configuration is saved.
            System.IO.File.Delete(file);
            CurDisplay.CurrentLayoutName = DefaultFilename;
            TalsaTecSys.CurrentDisplayConfig.SaveParam();
        }


        /// <summary>
        /// 关闭在dockPanel面板上所有的控件
        /// </summary>
        public void CloseAllContents()
        {
            // Clearing DockPanel detaches each content from its panel without calling Close,
            // unlike CloseOtherForm; the dictionary entries remain.
            foreach (DockContent content in this.ContentFromPersist.Values)
            {
                if (content != null)
                {
                    content.DockPanel = null;
                }
            }
        }
        /// <summary>
        /// 关闭所有已记录的窗体
        /// </summary>
        public void CloseOtherForm()
        {
            // Each content is closed, but the dictionary is not cleared, so the closed instances
            // stay as values.
            foreach (DockContent c in this.ContentFromPersist.Values)
            {
                if (c != null)
                {
                    c.Close();
                }
            }
        }
        /// <summary>
        /// 获取布局应该放置的路径目录
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string GetLayoutFileDir(string filename)
        {
            string directory;
            // Assigning inside the condition computes StartupPath\Layout once and creates it if
            // needed; the result appends the name, so "Work" gives StartupPath\Layout\Work.layout.
            if (!System.IO.Directory.Exists(directory = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Layout")))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            return System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Layout", filename + ".layout");
        }
        /// <summary>
        /// 获取缺省布局文件的路径
        /// </summary>
        /// <returns></returns>
        public string GetDefautLayoutFileDir()
        {
            // Same steps as GetLayoutFileDir with DefaultFilename, giving
            // StartupPath\Layout\Default.layout.
            string directory;
            if (!System.IO.Directory.Exists(directory = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Layout")))
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            return System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Layout", DefaultFilename + ".layout");
        }
        /// <summary>
        /// 获取当前布局文件的路径
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLayoutFilePath()
        {
           // Unlike the two methods above, this one does not create the Layout directory.
           return System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Layout", this.CurDisplay.CurrentLayoutName + ".layout");
        }
        /// <summary>
        /// 将缺省布局文件名设为当前布局文件名
        /// </summary>
        public void SetDefaultAsCurentLayout()
        {
            // Re-reads the shared configuration before comparing, and saves only when the name
            // actually changes.
            this.CurDisplay = TalsaTecSys.CurrentDisplayConfig;
            if (this.CurDisplay.CurrentLayoutName != LayoutPersistor.DefaultFilename)
            {
                this.CurDisplay.CurrentLayoutName = LayoutPersistor.DefaultFilename;
                TalsaTecSys.CurrentDisplayConfig.SaveParam();
            }
        }
    }
}
