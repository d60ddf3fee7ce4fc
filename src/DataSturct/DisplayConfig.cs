/*
 * Holds the display, unit, alarm, file-limit, line-drawing, on-screen text, network-send, toolbar
 * and auto-online settings, and stores them in one INI file whose path is given to the
 * constructor. The constructor creates each nested settings object and fills it with defaults.
 * LoadParam then overlays values read key by key through INIClass.ReadString; any key that fails
 * to parse gets a hard-coded fallback that mirrors the constructor default. SaveParam empties the
 * file and writes the values back through INIClass.WriteValue under the same section and key
 * names. Keep those names identical on both sides, or values stop round-tripping and silently
 * revert to fallbacks on the next load.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net;

using TelveVik.FunctionClass;
using TelveVik;


namespace TelveVik.DataSturct
{
    /// <summary>
    /// 显示配置类
    /// </summary>
    public class DisplayConfig
    {
        #region 属性
        /// <summary>
        /// 显示测线
        /// </summary>
        public bool IsShowLine;

        /// <summary>
        /// 显示船位
        /// </summary>
        public bool ShowFixShip;

        /// <summary>
        /// 显示船艏向
        /// </summary>
        public bool ShowYawInfo;

        /// <summary>
        /// 显示采集状态图标
        /// </summary>
        public bool ShowSurveyStatus;

        /// <summary>
        /// 自动接线
        /// </summary>
        public bool AutoCatchLine;

        /// <summary>
        /// 北方向类型
        /// </summary>
        public NorthType NorthType;

        /// <summary>
        /// 时区
        /// </summary>
        public double TimeZone;

        /// <summary>
        /// 是否显示网格
        /// </summary>
        public bool IsShowGrid;

        /// <summary>
        /// 单位显示设置
        /// </summary>
        public Units DisplayUnits;

        /// <summary>
        /// 报警参数
        /// </summary>
        public Alarms AlarmsParam;

        /// <summary>
        /// 文件大小限制参数
        /// </summary>
        public FileLimit FileLimitParam;

        /// <summary>
        /// 船参数
        /// </summary>
        public Ship ShipParam;

        /// <summary>
        /// 接线参数
        /// </summary>
        public Pline CatchLineParam;

        /// <summary>
        /// 显示条件
        /// </summary>
        public ConditionConfig Condition;

        /// <summary>
        /// 文件存放路径
        /// </summary> 
        protected string displayFilePath;

        /// <summary>
        /// 网络发送参数
        /// </summary>

        public TransmitParas transmitParas;

        /// <summary>
        /// 自动加载导航坐标系
        /// </summary>
        public bool AutoCatchNaviCoordLib;

        /// <summary>
        /// 采集界面工具按钮配置
        /// </summary>
        public ToolStripParams ToolStripSurvey;

        /// <summary>
        /// 计划线界面工具按钮配置
        /// </summary>
        public ToolStripParams ToolStripPlanline;

        /// <summary>
        /// 成果界面工具按钮配置
        /// </summary>
        public ToolStripParams ToolStripResult;

        /// <summary>
        /// 自动上线
        /// </summary>
        public AutoOnLineParams AutoOnline;

        /// <summary>
        /// 当前导航坐标系名称
        /// </summary>
        public string CurrentLayoutName { get; set; }

        /// <summary>
        /// 项目文件夹路径
        /// </summary>
        public string ProjectsDirectoy { get; set; }
        #endregion
    
        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filePath">数据存储文件路径</param>
        public DisplayConfig(string filePath)
        {
            // Every nested settings object is created before any of its members are assigned
            // further down. Assigning a member such as DisplayUnits.SpeedUnit before its object
            // exists would throw NullReferenceException.
            AutoOnline = new AutoOnLineParams();    //自动上线参数
            
            // Starts as an empty string rather than null, so code reading the layout name before
            // any LoadParam sees no layout instead of a null reference.
            CurrentLayoutName = "";
            IsShowLine = true;                      //显示测线
            ShowFixShip = true;                     //显示船位
            ShowYawInfo = true;                     //显示船艏向
            ShowSurveyStatus = true;
            AutoCatchLine = false;                  //自动接线
            // The field and its enum type share the name NorthType. C# resolves
            // NorthType.LocalNorth to the enum member, and the assignment target to the field.
            NorthType = NorthType.LocalNorth;   
            // The offset is stored in hours as a double, so fractional zones work. SaveParam
            // writes it with two decimals, so 8 is stored as "8.00" and 5.75 as "5.75".
            TimeZone = 8.0;                         //时区(北京时间，东八区)
            IsShowGrid = true;                      //显示网格
            DisplayUnits = new Units();             //单位显示
           
            AlarmsParam = new Alarms();             //初始化阈值
            FileLimitParam = new FileLimit();       //初始化文件尺寸限制信息
            ShipParam = new Ship();                 //船信息
            CatchLineParam = new Pline();           //接线信息
            Condition = new ConditionConfig();      //文字条件
            // The path is only stored here, not checked. LoadParam tests that it exists, and
            // SaveParam creates or truncates the file at it.
            this.displayFilePath = filePath;        //显示参数保存路径
            transmitParas = new TransmitParas();    //网络发送参数
            ToolStripResult = new ToolStripParams();        //成果界面工具栏

            ToolStripSurvey = new ToolStripParams();        //采集界面工具栏
            ToolStripPlanline = new ToolStripParams();      //计划线界面工具栏
            // An empty string rather than null matters because SaveParam calls
            // ProjectsDirectoy.ToString(). With null, that call would throw and the save would
            // return false.
            ProjectsDirectoy = "";

            //单位
            DisplayUnits.SpeedUnit = SpeedUnits.kmh;
            // The four unit defaults here are repeated as the catch fallbacks in LoadParam. Change
            // both together, or a missing file and a malformed key will give different units.
            DisplayUnits.DistanceUnit = DistanceUnits.m;
            DisplayUnits.CoordUnit = CoordUnits.typeDM;
            DisplayUnits.AreaUnit = AreaUnits.m2;

            //报警
            AlarmsParam.ShallowAlarm = true;
            // Each alarm default below is matched by the fallback LoadParam assigns when the key
            // cannot be parsed. A maintainer changing one should change the other so the two paths
            // agree.
            AlarmsParam.ShallowLimit = 2;
            AlarmsParam.SpeedAlarm = true;
            AlarmsParam.SpeedLimit = 4;
            AlarmsParam.RecordErrorAlarm = true;
            AlarmsParam.DeviceErrorAlarm = true;
            AlarmsParam.RAMAlarm = true;
            // RAMLimit is an integer. LoadParam parses it with int.Parse, so a file value such as
            // "10.5" throws and falls back to 10 rather than being rounded.
            AlarmsParam.RAMLimit = 10;
            AlarmsParam.RollAlarm = false;
            AlarmsParam.RollLimit = 10;
            AlarmsParam.PitchAlarm = false;
            AlarmsParam.PitchLimit = 10;
            AlarmsParam.HeaveAlarm = false;
            AlarmsParam.HeaveLimit = 50;
            AlarmsParam.SVMaxAlarm = false;
            // Neither this class nor LoadParam checks that SVMinLimit stays below SVMaxLimit. The
            // defaults, 1400 and 1600, do satisfy it.
            AlarmsParam.SVMaxLimit = 1600;
            AlarmsParam.SVMinAlarm = false;
            AlarmsParam.SVMinLimit = 1400;
            AlarmsParam.AlarmSound = true;
            // SVD and SVDAlarm are later read with TryParse rather than the try/catch pattern used
            // for the other alarm keys. Their defaults here still match the fallbacks used there.
            AlarmsParam.SVD = 5;
            AlarmsParam.SVDAlarm = true;
            AlarmsParam.SoundSize = 5;

            //文件限制
            FileLimitParam.IsMarkNum = false;
            // IsMarkNum, IsFileSize and IsTimeLength are independent flags. Nothing here keeps
            // only one of them set; by default only the file-size limit is on, with LimitValue
            // 1000. LimitTimeLength is not set here; LoadParam's fallback for it is 1.
            FileLimitParam.IsFileSize = true;
            FileLimitParam.IsTimeLength = false;
            FileLimitParam.LimitValue = 1000;

            //船及接线
            ShipParam.LineColor = 255;
            // LineColor is kept as a plain int, and LoadParam and SaveParam move it through
            // int.Parse and ToString without interpreting it. The ship line defaults to width 2.
            ShipParam.LineWidth = 2;
            // The catch-line settings use the same two members as the ship but default to width 1.
            // The file keeps them apart only by section name.
            CatchLineParam.LineColor = 255;
            CatchLineParam.LineWidth = 1;

            //文字显示
            Condition.Status.isShow = true;
            // Only isShow is set here, and only for the items listed. Font size and colour keep
            // whatever ConditionConfig gives them, yet SaveParam writes them anyway. Items not
            // listed (PDOP, H, Height, LowDepth, Heading, WaterLevel, BottomElevation, Roll,
            // Pitch, Heave, Headings, DepthDiff) fall back to hidden in LoadParam. For every item
            // listed here, LoadParam's fallback equals the value set here.
            Condition.StarNum.isShow = true;
            Condition.Time.isShow = true;
            Condition.B.isShow = true;
            Condition.L.isShow = true;
            Condition.N.isShow = true;
            Condition.E.isShow = true;
            Condition.LOG.isShow = true;
            Condition.HighDepth.isShow = true;
            Condition.VerticalDepth.isShow = false;
            Condition.Speed.isShow = true;
            Condition.SV.isShow = true;
            Condition.SurveyLine.isShow = true;
            Condition.DataCollection.isShow = true;
            Condition.Marking.isShow = true;
            Condition.Draught.isShow = false;
            Condition.SoundVolocity.isShow = true;
            Condition.PingRate.isShow = true;
            Condition.Temp.isShow = true;

            //工具栏
            ToolStripSurvey.IconSize = "24,24";
            // Each toolbar gets the same defaults: IconSize as the text "24,24", with 3D look and
            // button text off. The IconSize string is stored and reloaded verbatim, never parsed
            // in this class.
            ToolStripSurvey.Show3D = false;
            ToolStripSurvey.ShowText = false;
            ToolStripPlanline.IconSize = "24,24";
            ToolStripPlanline.Show3D = false;
            ToolStripPlanline.ShowText = false;
            ToolStripResult.IconSize = "24,24";
            ToolStripResult.Show3D = false;
            ToolStripResult.ShowText = false;

            //自动上线
            AutoOnline.IsAutoOnLine = false;
            // Gate defaults to 0 with auto-online off. SaveParam writes Gate with one decimal, so
            // only that precision survives a save and reload.
            AutoOnline.Gate = 0;
        }

        #region 加载参数
        /// <summary>
        /// 加载参数
        /// </summary>
        public virtual bool LoadParam()
        {
            // With no file, LoadParam returns before touching any field. The object keeps its
            // constructor defaults, or whatever an earlier load or caller set.
            if (!File.Exists(displayFilePath))
            {
                return false;
            }

            // The reader is bound to the same path SaveParam writes. Every value below is fetched
            // as a string through ReadString(section, key) and converted here.
            INIClass iniFile = new INIClass(displayFilePath);

            // These three scratch variables are reused for every key. Each read overwrites val
            // (and tmp for the Condition entries) before it is used.
            string section;
            string val;
            string[] tmp;

            //网格
            section = "Grid";
            // Each setting follows the same pattern: read the raw text, parse it inside try, and
            // on any exception assign a fixed default. A missing or malformed key never aborts the
            // load, and it replaces any in-memory value with the default rather than keeping it.
            val = iniFile.ReadString(section, "IsShowGrid");
            try
            {
                // bool.Parse accepts "True" or "false" in any letter case, with surrounding white
                // space. "1" or "yes" throw, which leaves the grid shown.
                IsShowGrid = bool.Parse(val);
            }
            catch
            {
                IsShowGrid = true;
            }

            //单位
            section = "Units";
            val = iniFile.ReadString(section, "SpeedUnit");
            try
            {
                // Enum.Parse is case-sensitive here, so "KMH" fails and falls back to kmh. A
                // numeric string such as "99" is accepted even if no SpeedUnits member has that
                // value.
                DisplayUnits.SpeedUnit = (SpeedUnits)Enum.Parse(typeof(SpeedUnits), val);
            }
            catch
            {
                DisplayUnits.SpeedUnit = SpeedUnits.kmh;
            }
            val = iniFile.ReadString(section, "DistanceUnit");
            try
            {
                DisplayUnits.DistanceUnit = (DistanceUnits)Enum.Parse(typeof(DistanceUnits), val);
            }
            catch
            {
                DisplayUnits.DistanceUnit = DistanceUnits.m;
            }
            val = iniFile.ReadString(section, "CoordUnit");
            try
            {
                DisplayUnits.CoordUnit = (CoordUnits)Enum.Parse(typeof(CoordUnits), val);
            }
            catch
            {
                DisplayUnits.CoordUnit = CoordUnits.typeDM;
            }
            val = iniFile.ReadString(section, "AreaUnit");
            try
            {
                DisplayUnits.AreaUnit = (AreaUnits)Enum.Parse(typeof(AreaUnits), val);
            }
            catch
            {
                DisplayUnits.AreaUnit = AreaUnits.m2;
            }

            //报警
            section = "Safety";
            // The file key "Shallow" maps to ShallowAlarm. SaveParam writes the same key name, so
            // the two must change together.
            val = iniFile.ReadString(section, "Shallow");
            try
            {
                AlarmsParam.ShallowAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.ShallowAlarm = true;
            }
            val = iniFile.ReadString(section, "ShallowLimit");
            try
            {
                // double.Parse uses the current culture, the same one SaveParam's ToString used. A
                // file written with '.' decimals reads back correctly on that machine, for example
                // "2.5" gives 2.5.
                AlarmsParam.ShallowLimit = double.Parse(val);
            }
            catch
            {
                AlarmsParam.ShallowLimit = 2;
            }
            val = iniFile.ReadString(section, "SpeedAlarm");
            try
            {
                AlarmsParam.SpeedAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.SpeedAlarm = true;
            }
            val = iniFile.ReadString(section, "SpeedLimit");
            try
            {
                AlarmsParam.SpeedLimit = double.Parse(val);
            }
            catch
            {
                AlarmsParam.SpeedLimit = 4;
            }
            val = iniFile.ReadString(section, "RecordErrorAlarm");
            try
            {
                AlarmsParam.RecordErrorAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.RecordErrorAlarm = true;
            }
            val = iniFile.ReadString(section, "DeviceErrorAlarm");
            try
            {
                AlarmsParam.DeviceErrorAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.DeviceErrorAlarm = true;
            }
            val = iniFile.ReadString(section, "RAMAlarm");
            try
            {
                AlarmsParam.RAMAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.RAMAlarm = true;
            }
            val = iniFile.ReadString(section, "RAMLimit");
            try
            {
                // int.Parse rejects decimals and values outside the Int32 range. Either case
                // throws and restores the default of 10.
                AlarmsParam.RAMLimit = int.Parse(val);
            }
            catch
            {
                AlarmsParam.RAMLimit = 10;
            }
            val = iniFile.ReadString(section, "RollAlarm");
            try
            {
                AlarmsParam.RollAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.RollAlarm = false;
            }
            val = iniFile.ReadString(section, "RollLimit");
            try
            {
                // The roll, pitch, heave and sound-speed limits are floats. A value like "12.75"
                // keeps its fraction, while non-numeric text falls back to the constructor's
                // number for that limit.
                AlarmsParam.RollLimit = float.Parse(val);
            }
            catch
            {
                AlarmsParam.RollLimit = 10;
            }
            val = iniFile.ReadString(section, "PitchAlarm");
            try
            {
                AlarmsParam.PitchAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.PitchAlarm = false;
            }
            val = iniFile.ReadString(section, "PitchLimit");
            try
            {
                AlarmsParam.PitchLimit = float.Parse(val);
            }
            catch
            {
                AlarmsParam.PitchLimit = 10;
            }
            val = iniFile.ReadString(section, "HeaveAlarm");
            try
            {
                AlarmsParam.HeaveAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.HeaveAlarm = false;
            }
            val = iniFile.ReadString(section, "HeaveLimit");
            try
            {
                AlarmsParam.HeaveLimit = float.Parse(val);
            }
            catch
            {
                AlarmsParam.HeaveLimit = 50;
            }
            val = iniFile.ReadString(section, "SVMaxAlarm");
            try
            {
                AlarmsParam.SVMaxAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.SVMaxAlarm = false;
            }
            val = iniFile.ReadString(section, "SVMaxLimit");
            try
            {
                AlarmsParam.SVMaxLimit = float.Parse(val);
            }
            catch
            {
                AlarmsParam.SVMaxLimit = 1600;
            }
            val = iniFile.ReadString(section, "SVMinAlarm");
            try
            {
                AlarmsParam.SVMinAlarm = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.SVMinAlarm = false;
            }
            val = iniFile.ReadString(section, "SVMinLimit");
            try
            {
                AlarmsParam.SVMinLimit = float.Parse(val);
            }
            catch
            {
                AlarmsParam.SVMinLimit = 1400;
            }
            val = iniFile.ReadString(section, "AlarmSound");
            try
            {
                AlarmsParam.AlarmSound = bool.Parse(val);
            }
            catch
            {
                AlarmsParam.AlarmSound = true;
            }
            val = iniFile.ReadString(section, "SoundSize");
            try
            {
                // SoundSize is an integer read with int.Parse. Its fallback of 5 matches the
                // constructor.
                AlarmsParam.SoundSize = int.Parse(val);
            }
            catch
            {
                AlarmsParam.SoundSize = 5;
            }
            // TryParse writes 0 into the out field when parsing fails, so the explicit assignment
            // is what restores 5. For example, "abc" first makes SVD 0, and then the assignment
            // sets it to 5.
            if (!double.TryParse(iniFile.ReadString(section, "SVD"), out AlarmsParam.SVD)) AlarmsParam.SVD = 5;
            // On failure TryParse leaves SVDAlarm false, and the assignment then turns it back on.
            // A valid "False" in the file keeps it off.
            if (!bool.TryParse(iniFile.ReadString(section, "SVDAlarm"), out AlarmsParam.SVDAlarm)) AlarmsParam.SVDAlarm = true;

            //文件限制
            section = "FileLimit";
            val = iniFile.ReadString(section, "IsMarkNum");
            try
            {
                FileLimitParam.IsMarkNum = bool.Parse(val);
            }
            catch
            {
                FileLimitParam.IsMarkNum = false;
            }
            val = iniFile.ReadString(section, "IsFileSize");
            try
            {
                FileLimitParam.IsFileSize = bool.Parse(val);
            }
            catch
            {
                FileLimitParam.IsFileSize = true;
            }
            val = iniFile.ReadString(section, "IsTimeLength");
            try
            {
                FileLimitParam.IsTimeLength = bool.Parse(val);
            }
            catch
            {
                FileLimitParam.IsTimeLength = false;
            }
            val = iniFile.ReadString(section, "LimitValue");
            try
            {
                // LimitValue is an integer, so a file value with a decimal point falls back to
                // 1000.
                FileLimitParam.LimitValue = int.Parse(val);
            }
            catch
            {
                FileLimitParam.LimitValue = 1000;
            }
            val = iniFile.ReadString(section, "LimitTimeLength");
            try
            {
                // LimitTimeLength is read even though the constructor leaves it alone. If the key
                // is absent or malformed, it becomes 1.
                FileLimitParam.LimitTimeLength = double.Parse(val);
            }
            catch
            {
                FileLimitParam.LimitTimeLength = 1;
            }

            //船
            section = "Ship";
            // The Ship and CatchLine sections use identical key names, so the section string alone
            // decides which object receives LineColor and LineWidth.
            val = iniFile.ReadString(section, "LineColor");
            try
            {
                ShipParam.LineColor = int.Parse(val);
            }
            catch
            {
                ShipParam.LineColor = 255;
            }
            val = iniFile.ReadString(section, "LineWidth");
            try
            {
                ShipParam.LineWidth = double.Parse(val);
            }
            catch
            {
                ShipParam.LineWidth = 2;
            }

            //接线
            section = "CatchLine";
            val = iniFile.ReadString(section, "LineColor");
            try
            {
                CatchLineParam.LineColor = int.Parse(val);
            }
            catch
            {
                CatchLineParam.LineColor = 255;
            }
            val = iniFile.ReadString(section, "LineWidth");
            try
            {
                CatchLineParam.LineWidth = double.Parse(val);
            }
            catch
            {
                CatchLineParam.LineWidth = 1;
            }

            //显示
            section = "Displayer";
            // Several Displayer keys differ from the field names: IsAutoCatchLine feeds
            // AutoCatchLine, North feeds NorthType, IsShowFixShip feeds ShowFixShip, and IsShowYaw
            // feeds ShowYawInfo. SaveParam uses the same keys.
            val = iniFile.ReadString(section, "IsAutoCatchLine");
            try
            {
                AutoCatchLine = bool.Parse(val);
            }
            catch
            {
                AutoCatchLine = false;
            }
            val = iniFile.ReadString(section, "TimeZone");
            try
            {
                // SaveParam stores "8.00", which double.Parse turns back into 8. A leading sign
                // such as "-3.5" is also accepted.
                TimeZone = double.Parse(val);
            }
            catch
            {
                TimeZone = 8.0;
            }
            val = iniFile.ReadString(section, "North");
            try
            {
                // The this qualifier makes explicit that the field is assigned. On the right,
                // NorthType in typeof refers to the enum type.
                this.NorthType = (NorthType)Enum.Parse(typeof(NorthType), val);
            }
            catch
            {
                NorthType = NorthType.LocalNorth;
            }
            val = iniFile.ReadString(section, "IsShowFixShip");
            try
            {
                ShowFixShip = bool.Parse(val);
            }
            catch
            {
                ShowFixShip = true;
            }
            val = iniFile.ReadString(section, "IsShowYaw");
            try
            {
                ShowYawInfo = bool.Parse(val);
            }
            catch
            {
                ShowYawInfo = true;
            }
            val = iniFile.ReadString(section, "IsShowLine");
            try
            {
                IsShowLine = bool.Parse(val);
            }
            catch
            {
                IsShowLine = true;
            }
            val = iniFile.ReadString(section, "ShowSurveyStatus");
            try
            {
                ShowSurveyStatus = bool.Parse(val);
            }
            catch
            {
                ShowSurveyStatus = true;
            }

            //文字条件
            section = "Condition";
            // Condition entries hold three comma-separated parts: visibility, font size and ARGB
            // colour. For example, "True,9,-16777216" means shown, size 9, opaque black. The Split
            // sits outside the try, so it relies on ReadString returning a string. An empty string
            // splits into one empty part, and bool.Parse then throws, which is caught.
            val = iniFile.ReadString(section, "Status");
            tmp = val.Split(new char[] { ',' });
            try
            {
                // The three members are assigned one by one and only isShow is reset in the catch.
                // With "False,12,x", isShow becomes false, fontSize 12, then the colour parse
                // throws and isShow reverts to true while fontSize stays 12. A value with fewer
                // than three parts throws IndexOutOfRangeException at the missing index and is
                // handled the same way.
                Condition.Status.isShow = bool.Parse(tmp[0]);
                Condition.Status.fontSize = float.Parse(tmp[1]);
                // FromArgb(int) takes the alpha channel from the top byte, which is why SaveParam
                // writes ToArgb's signed value. -16777216 is 0xFF000000, opaque black; a bare 255
                // would give alpha 0, a fully transparent blue.
                Condition.Status.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Status.isShow = true;
            }
            val = iniFile.ReadString(section, "StarNum");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.StarNum.isShow = bool.Parse(tmp[0]);
                Condition.StarNum.fontSize = float.Parse(tmp[1]);
                Condition.StarNum.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.StarNum.isShow = true;
            }
            val = iniFile.ReadString(section, "PDOP");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.PDOP.isShow = bool.Parse(tmp[0]);
                Condition.PDOP.fontSize = float.Parse(tmp[1]);
                Condition.PDOP.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                // PDOP is one of the items the constructor leaves alone, so its fallback of hidden
                // is the only default this class assigns it.
                Condition.PDOP.isShow = false;
            }
            val = iniFile.ReadString(section, "LOG");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.LOG.isShow = bool.Parse(tmp[0]);
                Condition.LOG.fontSize = float.Parse(tmp[1]);
                Condition.LOG.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.LOG.isShow = true;
            }
            val = iniFile.ReadString(section, "Time");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Time.isShow = bool.Parse(tmp[0]);
                Condition.Time.fontSize = float.Parse(tmp[1]);
                Condition.Time.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Time.isShow = true;
            }
            val = iniFile.ReadString(section, "B");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.B.isShow = bool.Parse(tmp[0]);
                Condition.B.fontSize = float.Parse(tmp[1]);
                Condition.B.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.B.isShow = true;
            }
            val = iniFile.ReadString(section, "L");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.L.isShow = bool.Parse(tmp[0]);
                Condition.L.fontSize = float.Parse(tmp[1]);
                Condition.L.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.L.isShow = true;
            }
            // The H, Height, LowDepth, Heading, WaterLevel and BottomElevation entries all fall
            // back to hidden, like the other items the constructor does not set.
            val = iniFile.ReadString(section, "H");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.H.isShow = bool.Parse(tmp[0]);
                Condition.H.fontSize = float.Parse(tmp[1]);
                Condition.H.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.H.isShow = false;
            }
            val = iniFile.ReadString(section, "N");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.N.isShow = bool.Parse(tmp[0]);
                Condition.N.fontSize = float.Parse(tmp[1]);
                Condition.N.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.N.isShow = true;
            }
            val = iniFile.ReadString(section, "E");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.E.isShow = bool.Parse(tmp[0]);
                Condition.E.fontSize = float.Parse(tmp[1]);
                Condition.E.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.E.isShow = true;
            }
            val = iniFile.ReadString(section, "Height");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Height.isShow = bool.Parse(tmp[0]);
                Condition.Height.fontSize = float.Parse(tmp[1]);
                Condition.Height.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Height.isShow = false;
            }
            // The key is spelled "HightestDepth" but fills HighDepth. SaveParam uses the identical
            // spelling, so renaming either side alone would make this item always fall back to
            // shown.
            val = iniFile.ReadString(section, "HightestDepth");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.HighDepth.isShow = bool.Parse(tmp[0]);
                Condition.HighDepth.fontSize = float.Parse(tmp[1]);
                Condition.HighDepth.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.HighDepth.isShow = true;
            }
            val = iniFile.ReadString(section, "LowDepth");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.LowDepth.isShow = bool.Parse(tmp[0]);
                Condition.LowDepth.fontSize = float.Parse(tmp[1]);
                Condition.LowDepth.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.LowDepth.isShow = false;
            }
            val = iniFile.ReadString(section, "VerticalDepth");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.VerticalDepth.isShow = bool.Parse(tmp[0]);
                Condition.VerticalDepth.fontSize = float.Parse(tmp[1]);
                Condition.VerticalDepth.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.VerticalDepth.isShow = false;
            }
            val = iniFile.ReadString(section, "Heading");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Heading.isShow = bool.Parse(tmp[0]);
                Condition.Heading.fontSize = float.Parse(tmp[1]);
                Condition.Heading.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Heading.isShow = false;
            }
            val = iniFile.ReadString(section, "Speed");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Speed.isShow = bool.Parse(tmp[0]);
                Condition.Speed.fontSize = float.Parse(tmp[1]);
                Condition.Speed.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Speed.isShow = true;
            }
            val = iniFile.ReadString(section, "WaterLevel");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.WaterLevel.isShow = bool.Parse(tmp[0]);
                Condition.WaterLevel.fontSize = float.Parse(tmp[1]);
                Condition.WaterLevel.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.WaterLevel.isShow = false;
            }
            val = iniFile.ReadString(section, "BottomElevation");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.BottomElevation.isShow = bool.Parse(tmp[0]);
                Condition.BottomElevation.fontSize = float.Parse(tmp[1]);
                Condition.BottomElevation.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.BottomElevation.isShow = false;
            }
            val = iniFile.ReadString(section, "SurveyLine");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.SurveyLine.isShow = bool.Parse(tmp[0]);
                Condition.SurveyLine.fontSize = float.Parse(tmp[1]);
                Condition.SurveyLine.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.SurveyLine.isShow = true;
            }
            val = iniFile.ReadString(section, "DataCollection");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.DataCollection.isShow = bool.Parse(tmp[0]);
                Condition.DataCollection.fontSize = float.Parse(tmp[1]);
                Condition.DataCollection.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.DataCollection.isShow = true;
            }
            val = iniFile.ReadString(section, "Marking");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Marking.isShow = bool.Parse(tmp[0]);
                Condition.Marking.fontSize = float.Parse(tmp[1]);
                Condition.Marking.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Marking.isShow = true;
            }
            // Roll, Pitch, Heave and Headings are separate on-screen items from the alarm limits
            // of similar names read earlier. Each falls back to hidden.
            val = iniFile.ReadString(section, "Roll");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Roll.isShow = bool.Parse(tmp[0]);
                Condition.Roll.fontSize = float.Parse(tmp[1]);
                Condition.Roll.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Roll.isShow = false;
            }
            val = iniFile.ReadString(section, "Pitch");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Pitch.isShow = bool.Parse(tmp[0]);
                Condition.Pitch.fontSize = float.Parse(tmp[1]);
                Condition.Pitch.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Pitch.isShow = false;
            }
            val = iniFile.ReadString(section, "Heave");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Heave.isShow = bool.Parse(tmp[0]);
                Condition.Heave.fontSize = float.Parse(tmp[1]);
                Condition.Heave.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Heave.isShow = false;
            }
            val = iniFile.ReadString(section, "Headings");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Headings.isShow = bool.Parse(tmp[0]);
                Condition.Headings.fontSize = float.Parse(tmp[1]);
                Condition.Headings.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Headings.isShow = false;
            }
            val = iniFile.ReadString(section, "Draught");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Draught.isShow = bool.Parse(tmp[0]);
                Condition.Draught.fontSize = float.Parse(tmp[1]);
                Condition.Draught.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Draught.isShow = false;
            }
            val = iniFile.ReadString(section, "SV");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.SV.isShow = bool.Parse(tmp[0]);
                Condition.SV.fontSize = float.Parse(tmp[1]);
                Condition.SV.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.SV.isShow = true;
            }
            val = iniFile.ReadString(section, "Temp");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.Temp.isShow = bool.Parse(tmp[0]);
                Condition.Temp.fontSize = float.Parse(tmp[1]);
                Condition.Temp.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.Temp.isShow = true;
            }
            val = iniFile.ReadString(section, "PingRate");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.PingRate.isShow = bool.Parse(tmp[0]);
                Condition.PingRate.fontSize = float.Parse(tmp[1]);
                Condition.PingRate.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.PingRate.isShow = true;
            }
            // DepthDiff is the only Condition item after the temperature and ping-rate entries
            // that falls back to hidden. The sound-velocity item that follows falls back to shown.
            val = iniFile.ReadString(section, "DepthDiff");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.DepthDiff.isShow = bool.Parse(tmp[0]);
                Condition.DepthDiff.fontSize = float.Parse(tmp[1]);
                Condition.DepthDiff.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.DepthDiff.isShow = false;
            }
            val = iniFile.ReadString(section, "SoundVolocity");
            tmp = val.Split(new char[] { ',' });
            try
            {
                Condition.SoundVolocity.isShow = bool.Parse(tmp[0]);
                Condition.SoundVolocity.fontSize = float.Parse(tmp[1]);
                Condition.SoundVolocity.fontColor = Color.FromArgb(int.Parse(tmp[2]));
            }
            catch
            {
                Condition.SoundVolocity.isShow = true;
            }

            //网络发送
            section = "TransmitInfo";
            // The three mark strings are copied as read, with no parsing and no fallback. Whatever
            // ReadString returns for a missing key replaces the previous text.
            transmitParas.markStr1 = iniFile.ReadString(section, "TMarkStr1");
            transmitParas.markStr2 = iniFile.ReadString(section, "TMarkStr2");
            transmitParas.markStr3 = iniFile.ReadString(section, "TMarkStr3");
            try
            {
                // Unlike the other keys, the empty catch assigns no default. An unparsable address
                // keeps whatever remoteIPAdress already held, from the constructor or an earlier
                // load. IPAddress.Parse accepts both IPv4 and IPv6 text.
                transmitParas.remoteIPAdress = IPAddress.Parse(iniFile.ReadString(section, "RemoteIP"));
            }
            catch
            {
            }
            try
            {
                // The ports follow the same keep-previous rule on failure. int.Parse accepts any
                // Int32, so no port range is checked here, and a value such as 70000 is stored as
                // read.
                transmitParas.localPort = int.Parse(iniFile.ReadString(section, "LocalPort"));
            }
            catch
            {
            }
            try
            {
                transmitParas.remotePort = int.Parse(iniFile.ReadString(section, "RemotePort"));
            }
            catch
            {
            }
            val = iniFile.ReadString(section, "IsUseUdp");
            try
            {
                // IsUseUdp falls back to false, as any other boolean key does when parsing fails.
                transmitParas.IsUseUdp = bool.Parse(val);
            }
            catch
            {
                transmitParas.IsUseUdp = false;
            }

            //采集界面工具栏
            section = "ToolStripSurvey";
            // IconSize is taken verbatim with no fallback. A missing key replaces the
            // constructor's "24,24" with whatever ReadString returns for an absent entry.
            ToolStripSurvey.IconSize = iniFile.ReadString(section, "IconSize");
            val = iniFile.ReadString(section, "ShowText");
            try
            {
                ToolStripSurvey.ShowText = bool.Parse(val);
            }
            catch
            {
                ToolStripSurvey.ShowText = false;
            }
            val = iniFile.ReadString(section, "Show3D");
            try
            {
                ToolStripSurvey.Show3D = bool.Parse(val);
            }
            catch
            {
                ToolStripSurvey.Show3D = false;
            }

            //计划线界面工具栏
            section = "ToolStripPlanline";
            // The planning-line toolbar repeats the survey toolbar's pattern under its own section
            // name.
            ToolStripPlanline.IconSize = iniFile.ReadString(section, "IconSize");
            val = iniFile.ReadString(section, "ShowText");
            try
            {
                ToolStripPlanline.ShowText = bool.Parse(val);
            }
            catch
            {
                ToolStripPlanline.ShowText = false;
            }
            val = iniFile.ReadString(section, "Show3D");
            try
            {
                ToolStripPlanline.Show3D = bool.Parse(val);
            }
            catch
            {
                ToolStripPlanline.Show3D = false;
            }

            //成果界面工具栏
            section = "ToolStripResult";
            // The result toolbar also follows the same pattern. Its IconSize is likewise not
            // validated.
            ToolStripResult.IconSize = iniFile.ReadString(section, "IconSize");
            val = iniFile.ReadString(section, "ShowText");
            try
            {
                ToolStripResult.ShowText = bool.Parse(val);
            }
            catch
            {
                ToolStripResult.ShowText = false;
            }
            val = iniFile.ReadString(section, "Show3D");
            try
            {
                ToolStripResult.Show3D = bool.Parse(val);
            }
            catch
            {
                ToolStripResult.Show3D = false;
            }

            //自动上线
            section = "AutoOnLine";
            val = iniFile.ReadString(section, "IsAutoOnLine");
            try
            {
                AutoOnline.IsAutoOnLine = bool.Parse(val);
            }
            catch
            {
                AutoOnline.IsAutoOnLine = false;
            }
            val = iniFile.ReadString(section, "Gate");
            try
            {
                // Gate comes back with the single decimal SaveParam wrote. For example, a saved
                // 1.27 is stored as "1.3" and loads as 1.3.
                AutoOnline.Gate = double.Parse(val);
            }
            catch
            {
                AutoOnline.Gate = 0;
            }

            //导航坐标系
            section = "Layout";
            // The layout name is replaced by the raw text from the Layout section, even when that
            // text is empty.
            CurrentLayoutName = iniFile.ReadString(section, "CurrentLayout");

            section = "ProjectsDir";
            // The projects folder is read only from the section also named ProjectsDir, whose key
            // has the same name.
            ProjectsDirectoy = iniFile.ReadString(section, "ProjectsDir");
            // True means only that the file existed. It is returned even when every key fell back
            // to its default.
            return true;
        }
        #endregion

        #region 保存参数
        /// <summary>
        /// 保存参数
        /// </summary>
        public virtual bool SaveParam()
        {
            INIClass iniFile;
            string section;

            // One try wraps the whole save. Any exception, from file access or from formatting a
            // value, makes the method return false.
            try
            {
                // Writing an empty string creates the file or truncates it, so keys from earlier
                // saves cannot linger. Because truncation happens first, a throw further down
                // leaves only the keys written so far, and the next LoadParam falls back for the
                // rest. A missing directory makes this call throw and the save returns false with
                // nothing written.
                File.WriteAllText(displayFilePath, "");
                iniFile = new INIClass(displayFilePath);

                //网格
                section = "Grid";
                // bool.ToString produces "True" or "False", which bool.Parse in LoadParam reads
                // back.
                iniFile.WriteValue(section, "IsShowGrid", IsShowGrid.ToString());

                //单位
                section = "Units";
                // Enum ToString writes the member name, such as "kmh". For a value with no member
                // it writes the number, which Enum.Parse also accepts.
                iniFile.WriteValue(section, "SpeedUnit", DisplayUnits.SpeedUnit.ToString());
                iniFile.WriteValue(section, "DistanceUnit", DisplayUnits.DistanceUnit.ToString());
                iniFile.WriteValue(section, "CoordUnit", DisplayUnits.CoordUnit.ToString());
                iniFile.WriteValue(section, "AreaUnit", DisplayUnits.AreaUnit.ToString());

                //报警
                section = "Safety";
                iniFile.WriteValue(section, "Shallow", AlarmsParam.ShallowAlarm.ToString());
                // Numbers are formatted with the current culture, the same culture LoadParam
                // parses with.
                iniFile.WriteValue(section, "ShallowLimit", AlarmsParam.ShallowLimit.ToString());
                iniFile.WriteValue(section, "SpeedAlarm", AlarmsParam.SpeedAlarm.ToString());
                iniFile.WriteValue(section, "SpeedLimit", AlarmsParam.SpeedLimit.ToString());
                iniFile.WriteValue(section, "RecordErrorAlarm", AlarmsParam.RecordErrorAlarm.ToString());
                iniFile.WriteValue(section, "DeviceErrorAlarm", AlarmsParam.DeviceErrorAlarm.ToString());
                iniFile.WriteValue(section, "RAMAlarm", AlarmsParam.RAMAlarm.ToString());
                iniFile.WriteValue(section, "RAMLimit", AlarmsParam.RAMLimit.ToString());
                iniFile.WriteValue(section, "RollAlarm", AlarmsParam.RollAlarm.ToString());
                iniFile.WriteValue(section, "RollLimit", AlarmsParam.RollLimit.ToString());
                iniFile.WriteValue(section, "PitchAlarm", AlarmsParam.PitchAlarm.ToString());
                iniFile.WriteValue(section, "PitchLimit", AlarmsParam.PitchLimit.ToString());
                iniFile.WriteValue(section, "HeaveAlarm", AlarmsParam.HeaveAlarm.ToString());
                iniFile.WriteValue(section, "HeaveLimit", AlarmsParam.HeaveLimit.ToString());
                iniFile.WriteValue(section, "SVMaxAlarm", AlarmsParam.SVMaxAlarm.ToString());
                iniFile.WriteValue(section, "SVMaxLimit", AlarmsParam.SVMaxLimit.ToString());
                iniFile.WriteValue(section, "SVMinAlarm", AlarmsParam.SVMinAlarm.ToString());
                iniFile.WriteValue(section, "SVMinLimit", AlarmsParam.SVMinLimit.ToString());
                iniFile.WriteValue(section, "AlarmSound", AlarmsParam.AlarmSound.ToString());
                // SVD and SVDAlarm are written like the other keys, even though LoadParam reads
                // them with TryParse.
                iniFile.WriteValue(section, "SVD", AlarmsParam.SVD.ToString());
                iniFile.WriteValue(section, "SVDAlarm", AlarmsParam.SVDAlarm.ToString());
                iniFile.WriteValue(section, "SoundSize", AlarmsParam.SoundSize.ToString());

                //文件限制
                section = "FileLimit";
                iniFile.WriteValue(section, "IsMarkNum", FileLimitParam.IsMarkNum.ToString());
                iniFile.WriteValue(section, "IsFileSize", FileLimitParam.IsFileSize.ToString());
                iniFile.WriteValue(section, "IsTimeLength", FileLimitParam.IsTimeLength.ToString());
                iniFile.WriteValue(section, "LimitValue", FileLimitParam.LimitValue.ToString());
                // LimitTimeLength is written here, so a value set after construction survives a
                // save and reload.
                iniFile.WriteValue(section, "LimitTimeLength", FileLimitParam.LimitTimeLength.ToString());

                //船
                section = "Ship";
                iniFile.WriteValue(section, "LineColor", ShipParam.LineColor.ToString());
                iniFile.WriteValue(section, "LineWidth", ShipParam.LineWidth.ToString());

                //接线
                section = "CatchLine";
                iniFile.WriteValue(section, "LineColor", CatchLineParam.LineColor.ToString());
                iniFile.WriteValue(section, "LineWidth", CatchLineParam.LineWidth.ToString());

                //显示
                section = "Displayer";
                iniFile.WriteValue(section, "IsAutoCatchLine", AutoCatchLine.ToString());
                // The "0.00" format keeps two decimals, so 5.333 is stored as "5.33" and loads
                // back as 5.33, not 5.333.
                iniFile.WriteValue(section, "TimeZone", TimeZone.ToString("0.00"));
                // This writes the NorthType member name under the key "North", the key LoadParam
                // reads it from.
                iniFile.WriteValue(section, "North", this.NorthType.ToString());
                iniFile.WriteValue(section, "IsShowFixShip", ShowFixShip.ToString());
                iniFile.WriteValue(section, "IsShowYaw", ShowYawInfo.ToString());
                iniFile.WriteValue(section, "IsShowLine", IsShowLine.ToString());
                iniFile.WriteValue(section, "ShowSurveyStatus", ShowSurveyStatus.ToString());
                iniFile.WriteValue(section, "ProjectsDir", ProjectsDirectoy.ToString());

                //自动上线
                section = "AutoOnLine";
                iniFile.WriteValue(section, "IsAutoOnLine", AutoOnline.IsAutoOnLine.ToString());
                // "0.0" rounds Gate to one decimal on every save, so finer values change after a
                // save and reload.
                iniFile.WriteValue(section, "Gate", AutoOnline.Gate.ToString("0.0"));

                //文字条件
                section = "Condition";
                // Concatenation calls ToString on each part and yields text such as
                // "True,9,-16777216". The order visibility, size, colour must match tmp[0], tmp[1]
                // and tmp[2] in LoadParam.
                iniFile.WriteValue(section, "Status", Condition.Status.isShow + "," + Condition.Status.fontSize + "," + Condition.Status.fontColor.ToArgb());
                iniFile.WriteValue(section, "StarNum", Condition.StarNum.isShow + "," + Condition.StarNum.fontSize + "," + Condition.StarNum.fontColor.ToArgb());
                iniFile.WriteValue(section, "PDOP", Condition.PDOP.isShow + "," + Condition.PDOP.fontSize + "," + Condition.PDOP.fontColor.ToArgb());
                iniFile.WriteValue(section, "LOG", Condition.LOG.isShow + "," + Condition.LOG.fontSize + "," + Condition.LOG.fontColor.ToArgb());
                iniFile.WriteValue(section, "Time", Condition.Time.isShow + "," + Condition.Time.fontSize + "," + Condition.Time.fontColor.ToArgb());
                iniFile.WriteValue(section, "B", Condition.B.isShow + "," + Condition.B.fontSize + "," + Condition.B.fontColor.ToArgb());
                iniFile.WriteValue(section, "L", Condition.L.isShow + "," + Condition.L.fontSize + "," + Condition.L.fontColor.ToArgb());
                iniFile.WriteValue(section, "H", Condition.H.isShow + "," + Condition.H.fontSize + "," + Condition.H.fontColor.ToArgb());
                iniFile.WriteValue(section, "N", Condition.N.isShow + "," + Condition.N.fontSize + "," + Condition.N.fontColor.ToArgb());
                iniFile.WriteValue(section, "E", Condition.E.isShow + "," + Condition.E.fontSize + "," + Condition.E.fontColor.ToArgb());
                iniFile.WriteValue(section, "Height", Condition.Height.isShow + "," + Condition.Height.fontSize + "," + Condition.Height.fontColor.ToArgb());
                // This key keeps the same "HightestDepth" spelling that LoadParam looks up for
                // HighDepth.
                iniFile.WriteValue(section, "HightestDepth", Condition.HighDepth.isShow + "," + Condition.HighDepth.fontSize + "," + Condition.HighDepth.fontColor.ToArgb());
                iniFile.WriteValue(section, "LowDepth", Condition.LowDepth.isShow + "," + Condition.LowDepth.fontSize + "," + Condition.LowDepth.fontColor.ToArgb());
                iniFile.WriteValue(section, "VerticalDepth", Condition.VerticalDepth.isShow + "," + Condition.VerticalDepth.fontSize + "," + Condition.VerticalDepth.fontColor.ToArgb());
                iniFile.WriteValue(section, "Heading", Condition.Heading.isShow + "," + Condition.Heading.fontSize + "," + Condition.Heading.fontColor.ToArgb());
                iniFile.WriteValue(section, "Speed", Condition.Speed.isShow + "," + Condition.Speed.fontSize + "," + Condition.Speed.fontColor.ToArgb());
                iniFile.WriteValue(section, "WaterLevel", Condition.WaterLevel.isShow + "," + Condition.WaterLevel.fontSize + "," + Condition.WaterLevel.fontColor.ToArgb());
                iniFile.WriteValue(section, "BottomElevation", Condition.BottomElevation.isShow + "," + Condition.BottomElevation.fontSize + "," + Condition.BottomElevation.fontColor.ToArgb());
                iniFile.WriteValue(section, "SurveyLine", Condition.SurveyLine.isShow + "," + Condition.SurveyLine.fontSize + "," + Condition.SurveyLine.fontColor.ToArgb());
                iniFile.WriteValue(section, "DataCollection", Condition.DataCollection.isShow + "," + Condition.DataCollection.fontSize + "," + Condition.DataCollection.fontColor.ToArgb());
                iniFile.WriteValue(section, "Marking", Condition.Marking.isShow + "," + Condition.Marking.fontSize + "," + Condition.Marking.fontColor.ToArgb());
                iniFile.WriteValue(section, "Roll", Condition.Roll.isShow + "," + Condition.Roll.fontSize + "," + Condition.Roll.fontColor.ToArgb());
                iniFile.WriteValue(section, "Pitch", Condition.Pitch.isShow + "," + Condition.Pitch.fontSize + "," + Condition.Pitch.fontColor.ToArgb());
                iniFile.WriteValue(section, "Heave", Condition.Heave.isShow + "," + Condition.Heave.fontSize + "," + Condition.Heave.fontColor.ToArgb());
                iniFile.WriteValue(section, "Headings", Condition.Headings.isShow + "," + Condition.Headings.fontSize + "," + Condition.Headings.fontColor.ToArgb());
                iniFile.WriteValue(section, "Draught", Condition.Draught.isShow + "," + Condition.Draught.fontSize + "," + Condition.Draught.fontColor.ToArgb());
                iniFile.WriteValue(section, "Temp", Condition.Temp.isShow + "," + Condition.Temp.fontSize + "," + Condition.Temp.fontColor.ToArgb());
                iniFile.WriteValue(section, "PingRate", Condition.PingRate.isShow + "," + Condition.PingRate.fontSize + "," + Condition.PingRate.fontColor.ToArgb());
                iniFile.WriteValue(section, "DepthDiff", Condition.DepthDiff.isShow + "," + Condition.DepthDiff.fontSize + "," + Condition.DepthDiff.fontColor.ToArgb());
                iniFile.WriteValue(section, "SoundVolocity", Condition.SoundVolocity.isShow + "," + Condition.SoundVolocity.fontSize + "," + Condition.SoundVolocity.fontColor.ToArgb());
                iniFile.WriteValue(section, "SV", Condition.SV.isShow + "," + Condition.SV.fontSize + "," + Condition.SV.fontColor.ToArgb());

                //网络发送
                section = "TransmitInfo";
                // The mark strings are written as they are, and LoadParam copies them back without
                // parsing.
                iniFile.WriteValue(section, "TMarkStr1", transmitParas.markStr1);
                iniFile.WriteValue(section, "TMarkStr2", transmitParas.markStr2);
                iniFile.WriteValue(section, "TMarkStr3", transmitParas.markStr3);
                // IPAddress.ToString produces the textual address form that IPAddress.Parse
                // accepts when loading.
                iniFile.WriteValue(section, "RemoteIP", transmitParas.remoteIPAdress.ToString());
                // Ports are written as plain integers, read back with int.Parse.
                iniFile.WriteValue(section, "LocalPort", transmitParas.localPort.ToString());
                iniFile.WriteValue(section, "RemotePort", transmitParas.remotePort.ToString());
                iniFile.WriteValue(section, "IsUseUdp", transmitParas.IsUseUdp.ToString());

                //采集界面工具栏
                section = "ToolStripSurvey";
                // IconSize is written verbatim, matching LoadParam, which reads it without
                // parsing.
                iniFile.WriteValue(section, "IconSize", ToolStripSurvey.IconSize);
                iniFile.WriteValue(section, "ShowText", ToolStripSurvey.ShowText.ToString());
                iniFile.WriteValue(section, "Show3D", ToolStripSurvey.Show3D.ToString());

                //计划线界面工具栏
                section = "ToolStripPlanline";
                iniFile.WriteValue(section, "IconSize", ToolStripPlanline.IconSize);
                iniFile.WriteValue(section, "ShowText", ToolStripPlanline.ShowText.ToString());
                iniFile.WriteValue(section, "Show3D", ToolStripPlanline.Show3D.ToString());

                //成果界面工具栏
                section = "ToolStripResult";
                iniFile.WriteValue(section, "IconSize", ToolStripResult.IconSize);
                iniFile.WriteValue(section, "ShowText", ToolStripResult.ShowText.ToString());
                iniFile.WriteValue(section, "Show3D", ToolStripResult.Show3D.ToString());

                //导航坐标系
                section = "Layout";
                // The layout name goes into its own Layout section, which is where LoadParam reads
                // CurrentLayout.
                iniFile.WriteValue(section, "CurrentLayout", CurrentLayoutName);

                section = "ProjectsDir";
                // This is the ProjectsDir entry LoadParam reads back into ProjectsDirectoy.
                iniFile.WriteValue(section, "ProjectsDir", ProjectsDirectoy);
            }
            catch
            {
                // False does not say which key failed or how much of the file was already written.
                return false;
            }
            // True is returned only after every WriteValue call above has completed without
            // throwing.
            return true;
        }
        #endregion

        #endregion
    }
}
