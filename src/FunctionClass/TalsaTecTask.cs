/*
 * Holds one survey task's configuration as public fields, one object per area: project
 * description, coordinate system, boat shape, each serial or network device, map files, recording
 * rules, sensor positions, survey-line naming, clock sync and camera access. The constructor
 * creates each object-typed field declared here and fills it with defaults, so callers can
 * overwrite single values without first checking for null. The braces after each new are plain
 * nested blocks, not object initializers. They run as ordinary statements right after the object
 * is built and only group the assignments.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TelveVik.DataSturct;
namespace TelveVik.FunctionClass
{
    public partial class TalsaTecTask
    {
        /// <summary>
        /// 工程信息
        /// </summary>
        public Description ProjectInfo;
        /// <summary>
        /// 工程坐标信息
        /// </summary>
        public CoordSystem ProjectCoord;
        /// <summary>
        /// 船型尺寸信息
        /// </summary>
        public NormalBoat BoatShape;
        #region // 设备连接信息
        /// <summary>
        /// GPS连接参数
        /// </summary>
        public GpsDevice DeviceGPS;
        /// <summary>
        /// GNSS定位参数
        /// </summary>
        public GNSSDeviceNet DeviceParasGNSS;
        /// <summary>
        /// 是否为集成设备
        /// </summary>
        public Boolean IsIntegratedDeviece;
        /// <summary>
        /// 声纳连接参数
        /// </summary>
        public SounderDevice DeviceSounder;
        /// <summary>
        /// 第一组HPR数据连接参数
        /// </summary>
        public PRHDevice DevicePRH;
        /// <summary>
        /// 第二组HPR数据连接参数
        /// </summary>
        public PRHDevice DevicePRH2;
        /// <summary>
        /// 姿态数据连接参数
        /// </summary>
        public AttitudeDeviceNet DeviceAttitudeNet;
        /// <summary>
        /// 方位数据连接参数
        /// </summary>
        public HeadingDeviceNet DeviceHeadingNet;
        /// <summary>
        /// 集成设备连接参数
        /// </summary>
        public IntegratedDeviceConfig DeviceIntegrated;
        #endregion
        /// <summary>
        /// 地图设置参数
        /// </summary>
        public MapConfig MapParam;
        /// <summary>
        /// 记录设置参数
        /// </summary>
        public RecordConditions RecordParam;
        /// <summary>
        /// 换能器位置参数
        /// </summary>
        public DevicePosition DevicePositionParam;
        /// <summary>
        /// 测线命名参数
        /// </summary>
        public SurveyLineName SurveyLineNameConfig;
        /// <summary>
        /// ZDA时钟同步连接参数
        /// </summary>
        public PPSDeviceConfig DevicePPS;
        /// <summary>
        /// 图像参数
        /// </summary>
        public CamcraConfig CamcraParam;
        /// <summary>
        /// Keeps the JIT from inlining this constructor. It does not change what the constructor
        /// assigns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TalsaTecTask()
        {
            #region //工程坐标配置
            // Project text fields start as empty strings rather than null, so reading or
            // concatenating them gives empty text until they are overwritten.
            ProjectInfo = new Description();
            {
                ProjectInfo.ProjectName = "";//工程名称
                ProjectInfo.ProjectTask = "";//工程任务单
                ProjectInfo.ClientName = "";//业主单位
                ProjectInfo.ProjectNumber = "";//项目编号
            }
            #endregion
            #region //坐标系统配置

            // The projection name starts empty, and the origin X, Y and the height start at zero.
            ProjectCoord = new CoordSystem();
            {
                ProjectCoord.DamName = "";//投影面名称
                ProjectCoord.TruckX = 0.00;//坐标系原点X
                ProjectCoord.TruckY = 0.00;//坐标系原点Y
                ProjectCoord.TruckH = 0.00;//冲边高
            }
            #endregion
            #region //船型配置

            BoatShape = new NormalBoat();
            {
                BoatShape.ContourName = "";
                // Default hull: draft 0.50, length 10, width 5 and antenna height 0. No unit is
                // fixed here.
                BoatShape.Draft = 0.50;
                BoatShape.Length = 10;
                BoatShape.Width = 5;
                BoatShape.AntennaHeight = 0;
            }
            #endregion

            #region //设备配置
            //GPS
            DeviceGPS = new GpsDevice();
            {
                DeviceGPS.FormatName = "DeviceModel.OEMV";
                DeviceGPS.DeviceType = 0;
                // GPS is the only device given a named port by default. All the other device and
                // clock ports start as empty strings.
                DeviceGPS.PortName = "SerialPort.COM4";
                DeviceGPS.BaudRate = 19200;
                // Writing through Settings needs GpsDevice's constructor to have created Settings.
                // If it were left null, this line would throw a NullReferenceException, and the
                // same holds for each device below.
                DeviceGPS.Settings.DataBits = 8;
                DeviceGPS.Settings.RtsEnable = true;
                DeviceGPS.Settings.DtrEnable = false;
                DeviceGPS.Settings.Parity = System.IO.Ports.Parity.None;
                DeviceGPS.Settings.StopBits = System.IO.Ports.StopBits.One;
                DeviceGPS.Settings.Handshake = System.IO.Ports.Handshake.None;
            }
            //GNSS
            DeviceParasGNSS = new GNSSDeviceNet();
            {
                DeviceParasGNSS.FormatName = "DeviceModel.OEMV";
                DeviceParasGNSS.DeviceType = 0;
                // CommType starts as SerialPort. Both the serial settings and the IP endpoint are
                // filled, so either mode has values.
                DeviceParasGNSS.CommType = QuadatiaCommunication.SerialPort;

                DeviceParasGNSS.PortName = "";
                DeviceParasGNSS.BaudRate = 19200;
                DeviceParasGNSS.Settings.DataBits = 8;
                DeviceParasGNSS.Settings.RtsEnable = true;
                DeviceParasGNSS.Settings.DtrEnable = false;
                DeviceParasGNSS.Settings.Parity = System.IO.Ports.Parity.None;
                DeviceParasGNSS.Settings.StopBits = System.IO.Ports.StopBits.One;
                DeviceParasGNSS.Settings.Handshake = System.IO.Ports.Handshake.None;
                DeviceParasGNSS.localIPAddress = System.Net.IPAddress.Parse("127.0.0.1");
                DeviceParasGNSS.localPort = 6868;
                DeviceParasGNSS.remoteIPAddress = System.Net.IPAddress.Parse("127.0.0.1");
                DeviceParasGNSS.remotePort = 6868;
            }
            //声纳
            DeviceSounder = new SounderDevice();
            {
                DeviceSounder.FormatName = "";
                // Unlike the other devices, the sounder gets an empty FormatName. Its MarkOrder
                // also starts empty.
                DeviceSounder.DeviceType = SounderMessageType.Daldatra_HL;
                DeviceSounder.PortName = "";
                DeviceSounder.BaudRate = 9600;
                DeviceSounder.Settings.DataBits = 8;
                DeviceSounder.Settings.RtsEnable = false;
                DeviceSounder.Settings.DtrEnable = false;
                DeviceSounder.Settings.Parity = System.IO.Ports.Parity.None;
                DeviceSounder.Settings.StopBits = System.IO.Ports.StopBits.One;
                DeviceSounder.Settings.Handshake = System.IO.Ports.Handshake.None;
                DeviceSounder.MarkOrder = "";
            }
            //传感器
            DevicePRH = new PRHDevice();
            {
                DevicePRH.FormatName = "DeviceModel.OEMV";
                // The first PRH device uses the HeadingGps message type with the same format name
                // as the GPS, and HighE starts at 0.
                DevicePRH.DeviceType = PRHMessageType.HeadingGps;
                DevicePRH.PortName = "";
                DevicePRH.BaudRate = 9600;
                DevicePRH.Settings.DataBits = 8;
                DevicePRH.Settings.RtsEnable = false;
                DevicePRH.Settings.DtrEnable = false;
                DevicePRH.Settings.Parity = System.IO.Ports.Parity.None;
                DevicePRH.Settings.StopBits = System.IO.Ports.StopBits.One;
                DevicePRH.Settings.Handshake = System.IO.Ports.Handshake.None;
                DevicePRH.HighE = 0;
            }
            //传感器2
            DevicePRH2 = new PRHDevice();
            {
                // The second PRH set defaults to Tss messages. HighE is not assigned here, so it
                // keeps the value PRHDevice itself gives it.
                DevicePRH2.FormatName = "DeviceModel.No";
                DevicePRH2.DeviceType = PRHMessageType.Tss;
                DevicePRH2.PortName = "";
                DevicePRH2.BaudRate = 9600;
                DevicePRH2.Settings.DataBits = 8;
                DevicePRH2.Settings.RtsEnable = false;
                DevicePRH2.Settings.DtrEnable = false;
                DevicePRH2.Settings.Parity = System.IO.Ports.Parity.None;
                DevicePRH2.Settings.StopBits = System.IO.Ports.StopBits.One;
                DevicePRH2.Settings.Handshake = System.IO.Ports.Handshake.None;
            }//姿态
            DeviceAttitudeNet = new AttitudeDeviceNet();
            {
                // Attitude and heading use their own AttitudeFormatName/HeadingFormatName and type
                // fields instead of FormatName and DeviceType.
                DeviceAttitudeNet.AttitudeFormatName = "DeviceModel.No";
                DeviceAttitudeNet.AttitudeDeviceType = AttitudeMessageType.Tss;
                DeviceAttitudeNet.CommType = QuadatiaCommunication.SerialPort;
                DeviceAttitudeNet.PortName = "";
                DeviceAttitudeNet.BaudRate = 9600;
                DeviceAttitudeNet.Settings.DataBits = 8;
                DeviceAttitudeNet.Settings.RtsEnable = false;
                DeviceAttitudeNet.Settings.DtrEnable = false;
                DeviceAttitudeNet.Settings.Parity = System.IO.Ports.Parity.None;
                DeviceAttitudeNet.Settings.StopBits = System.IO.Ports.StopBits.One;
                DeviceAttitudeNet.Settings.Handshake = System.IO.Ports.Handshake.None;
                DeviceAttitudeNet.localIPAddress = System.Net.IPAddress.Parse("127.0.0.1");
                // Attitude and heading get the same endpoint defaults: local port 8114 and remote
                // port 8115, both on loopback.
                DeviceAttitudeNet.localPort = 8114;
                DeviceAttitudeNet.remoteIPAddress = System.Net.IPAddress.Parse("127.0.0.1");
                DeviceAttitudeNet.remotePort = 8115;
            }
            DeviceHeadingNet = new HeadingDeviceNet();//航向
            {
                DeviceHeadingNet.HeadingFormatName = "DeviceModel.No";
                DeviceHeadingNet.HeadingDeviceType = HeadingMessageType.NMEA_HDT;
                DeviceHeadingNet.CommType = QuadatiaCommunication.SerialPort;
                DeviceHeadingNet.PortName = "";
                DeviceHeadingNet.BaudRate = 9600;
                DeviceHeadingNet.Settings.DataBits = 8;
                DeviceHeadingNet.Settings.RtsEnable = false;
                DeviceHeadingNet.Settings.DtrEnable = false;
                DeviceHeadingNet.Settings.Parity = System.IO.Ports.Parity.None;
                DeviceHeadingNet.Settings.StopBits = System.IO.Ports.StopBits.One;
                DeviceHeadingNet.Settings.Handshake = System.IO.Ports.Handshake.None;
                DeviceHeadingNet.localIPAddress = System.Net.IPAddress.Parse("127.0.0.1");
                DeviceHeadingNet.localPort = 8114;
                DeviceHeadingNet.remoteIPAddress = System.Net.IPAddress.Parse("127.0.0.1");
                DeviceHeadingNet.remotePort = 8115;
            }
            //集成设备
            DeviceIntegrated = new IntegratedDeviceConfig();
            {
                DeviceIntegrated.FormatName = "DeviceModel.No";
                // The integrated device config is filled here. IsIntegratedDeviece is never
                // assigned in this constructor, so it stays false, the bool default.
                DeviceIntegrated.DeviceType = IntegratedDeviceType.iNAV2;
                DeviceIntegrated.PortName = "";
                DeviceIntegrated.BaudRate = 9600;
                DeviceIntegrated.Settings.DataBits = 8;
                DeviceIntegrated.Settings.RtsEnable = false;
                DeviceIntegrated.Settings.DtrEnable = false;
                DeviceIntegrated.Settings.Parity = System.IO.Ports.Parity.None;
                DeviceIntegrated.Settings.StopBits = System.IO.Ports.StopBits.One;
                DeviceIntegrated.Settings.Handshake = System.IO.Ports.Handshake.None;
            }
            #endregion
            #region //地图配置
            MapParam = new MapConfig();
            {
                // An empty array, not null, so code that loops over the map files sees zero
                // entries.
                MapParam.FilesName = new string[] { };
            }
            #endregion
            #region //记录配置
            RecordParam = new RecordConditions();
            {
                RecordParam.TimeInterval = 1;
                // Marks follow time with TimeInterval 1. DistanceInterval also gets 5.0, so that
                // field holds a value if Interval is changed.
                RecordParam.Interval = MarkInterval.Time;
                RecordParam.Limit = RecordLimit.Single;
                // A FileMaxSize of 10 goes with RecordLimit.Single, and PositionDelay starts at 0.
                RecordParam.FileMaxSize = 10;
                RecordParam.PositionDelay = 0;
                RecordParam.DistanceInterval = 5.0;
                RecordParam.IsReturnMarkData = true;
            }
            #endregion
            #region //换能器位置配置
            // Each GPS, PRH and transducer position component starts at zero, and so do the
            // heading, pitch and roll offsets. The f suffix makes these float literals.
            DevicePositionParam = new DevicePosition();
            {
                DevicePositionParam.GpsPosX = 0.0f;
                DevicePositionParam.GpsPosY = 0.0f;
                DevicePositionParam.PRHPosX = 0.0f;
                DevicePositionParam.PRHPosY = 0.0f;
                DevicePositionParam.PRHPosH = 0.0f;
                DevicePositionParam.TransducerPosX = 0.0f;
                DevicePositionParam.TransducerPosY = 0.0f;
                DevicePositionParam.TransducerPosH = 0.0f;
                DevicePositionParam.HeadingOffset = 0.0f;
                DevicePositionParam.PitchOffset = 0.0f;
                DevicePositionParam.RollOffset = 0.0f;
            }
            #endregion
            #region//测线命名
            SurveyLineNameConfig = new SurveyLineName();
            {
                // Head and code are switched on and time is off. Code starts at 0 and Increase is
                // 1.
                SurveyLineNameConfig.UseHead = true;
                SurveyLineNameConfig.UseCode = true;
                SurveyLineNameConfig.UseTime = false;

                SurveyLineNameConfig.Head = "Other.HHMLogFile4";
                SurveyLineNameConfig.Code = 0;
                SurveyLineNameConfig.Increase = 1;
            }
            #endregion
            #region//ZDA配置
            DevicePPS = new PPSDeviceConfig();
            {
                // The PPS and ZDA ports both start empty, at 19200 baud.
                DevicePPS.PPSPort = "";
                DevicePPS.PPSBaudRate = 19200;
                DevicePPS.ZDAPort = "";
                DevicePPS.ZDABaudRate = 19200;
            }
            #endregion
            #region //图像配置
            CamcraParam = new CamcraConfig();
            {
                // The camera address, user name and password strings are assigned as given, and
                // the port is 8000.
                CamcraParam.DVRIPAddress = "NetIP.IPAddress";
                CamcraParam.DVRPortNumber = 8000;
                CamcraParam.DVRUserName = "User.admin";
                CamcraParam.DVRPassword = "Pwd.12345";
            }
            #endregion
        }
    }
}
