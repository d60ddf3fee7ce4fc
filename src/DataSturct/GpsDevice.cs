/*
 * Holds the configuration of a GPS receiver. This covers its serial port, baud rate and line
 * settings, plus an integer DeviceType that Name and Family each decode in their own way.
 * GNSSDeviceNet adds local and remote network endpoints and a communication mode to the same
 * record. Clone lets callers edit a copy. The GPS clones build a new PortSettings but share the IP
 * address objects with the source.
 */
using System;
using System.IO.Ports;
using System.Net;

namespace TelveVik.DataSturct
{
    /// - <summary>
    /// GPS仪器接收机类
    /// </summary>
    public class GpsDevice : ICloneable
    {
        /// - <summary>
        /// GPS仪器类型，RTK、信标机等
        /// </summary>
        public enum GpsFamily
        {
            /// <summary>
            /// Family returns this value for DeviceType 0 and for every code it does not list.
            /// </summary>
            RTK,
            Beacon,
            AzimuthOfBeacon,
            AzimuthOfRTK
        }
        /// <summary>
        /// The constructor sets this to a new instance. Clone calls Settings.Clone, so it must not
        /// be null when a device is cloned.
        /// </summary>
        public PortSettings Settings;
        public string PortName;
        public int BaudRate;
        public int DeviceType;
        public string FormatName;

        /// <summary>
        /// Builds a new array on every read. With the EFT software type it has nine entries,
        /// otherwise only one, so which indices Name accepts depends on the software type when Name
        /// is read.
        /// </summary>
        public static string[] GpsType
        {
            get
            {
                if (TalsaTecSys.SoftwareTypeDsg == TalsaTecSysDsg.EFT)
                    return new string[]{TelveVik.Properties.Resources.XML_RTK,
                    TelveVik.Properties.Resources.XML_BLIND,
                    TelveVik.Properties.Resources.XML_SHOTGUN,
                    TelveVik.Properties.Resources.XML_NIC,
                    TelveVik.Properties.Resources.XML_MULTIFUNCTION,
                    TelveVik.Properties.Resources.XML_FIX,
                    TelveVik.Properties.Resources.XML_PPS,
                    TelveVik.Properties.Resources.XML_RTKNET,TelveVik.Properties.Resources.MRK1};
                else
                    return new string[] {TelveVik.Properties.Resources.MRK1 };
            }
        }

        public string Name
        {
            get
            {
                // An out-of-range DeviceType, including a negative one, yields an empty string
                // rather than an exception. For example, DeviceType 3 gets a name only from the
                // nine-entry EFT list.
                if (DeviceType >= 0 && DeviceType < GpsType.Length)
                    return GpsType[DeviceType];
                return "";
            }
        }

        public GpsFamily Family
        {
            get
            {
                // Only codes 0, 1, 4 and 5 are matched. Codes 2, 3, 6 and any others fall back to
                // RTK, so DeviceType 7 reports RTK.
                switch (DeviceType)
                {
                    case 0: return GpsFamily.RTK;
                    case 1: return GpsFamily.Beacon;
                    case 4: return GpsFamily.AzimuthOfBeacon;
                    case 5: return GpsFamily.AzimuthOfRTK;
                    default: return GpsFamily.RTK;
                }
            }
        }

        #region ICloneable 成员

        /// - <summary>
        /// 实现克隆函数
        /// </summary>
        /// - <returns>返回克隆对象</returns>
        public virtual object Clone()
        {
            GpsDevice nRe = new GpsDevice();
            nRe.PortName = this.PortName;
            nRe.BaudRate = this.BaudRate;
            nRe.DeviceType = this.DeviceType;
            nRe.FormatName = this.FormatName;
            // Settings is cloned rather than shared, so editing the copy's serial settings leaves
            // the original unchanged.
            nRe.Settings = (PortSettings)this.Settings.Clone();
            return nRe;
        }

        #endregion

        public GpsDevice()
        {
            // DeviceType keeps its default of 0, so a new device reports the RTK family.
            PortName = "COM1";
            FormatName = "";
            BaudRate = 9600;
            Settings = new PortSettings();
        }
    }

    /// - <summary>
    /// 网口GPS设备
    /// </summary>
    public class GNSSDeviceNet : GpsDevice
    {
        /// - <summary>
        /// 本地IP地址
        /// </summary>
        public IPAddress localIPAddress;

        /// - <summary>
        /// 本地端口
        /// </summary>
        public int localPort;

        /// - <summary>
        /// 远端IP地址
        /// </summary>
        public IPAddress remoteIPAddress;

        /// - <summary>
        /// 远端端口
        /// </summary>
        public int remotePort;

        /// - <summary>
        /// 通信方式
        /// </summary>
        public FunctionClass.QuadatiaCommunication CommType;

        #region ICloneable 成员

        /// - <summary>
        /// 克隆
        /// </summary>
        /// - <returns>返回克隆后的对象</returns>
        public override object Clone()
        {
            // Repeats the base-class copying instead of calling base.Clone. A field added to
            // GpsDevice must also be copied here, or cloned network devices will not carry it.
            GNSSDeviceNet nRe = new GNSSDeviceNet();
            nRe.PortName = this.PortName;
            nRe.BaudRate =this.BaudRate;
            nRe.DeviceType =this.DeviceType;
            nRe.FormatName =this.FormatName;
            nRe.Settings = (PortSettings)this.Settings.Clone();
            //下面是特有的
            nRe.localIPAddress = this.localIPAddress;
            nRe.localPort = this.localPort;
            // IPAddress is a class and is assigned by reference, so the clone and the source share
            // the same address objects.
            nRe.remoteIPAddress = this.remoteIPAddress;
            nRe.remotePort = this.remotePort;
            nRe.CommType = this.CommType;
            return nRe;
        }

        #endregion
    }

    /// - <summary>
    /// 串口配置
    /// </summary>
    public class PortSettings : ICloneable
    {
        public int DataBits;
        public StopBits StopBits;
        public Parity Parity;
        public Handshake Handshake;
        public bool DtrEnable;
        public bool RtsEnable;

        #region ICloneable 成员

        /// <summary>
        /// All six fields are value types, so the copy is fully independent of the source.
        /// </summary>
        public object Clone()
        {
            PortSettings nRe = new PortSettings();
            nRe.DataBits = this.DataBits;
            nRe.StopBits = this.StopBits;
            nRe.Parity = this.Parity;
            nRe.Handshake = this.Handshake;
            nRe.DtrEnable = this.DtrEnable;
            nRe.RtsEnable = this.RtsEnable;
            return nRe;
        }

        #endregion

        public PortSettings()
        {
            // Parity and Handshake keep their zero values, None, and DTR and RTS stay off. This
            // gives an 8-N-1 line with no flow control.
            DataBits = 8;
            StopBits = StopBits.One;
        }
    }
}
