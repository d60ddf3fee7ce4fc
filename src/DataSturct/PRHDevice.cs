/*
 * Base settings for an auxiliary device read over a serial port: message type, format name, port
 * name, baud rate, HighE and port settings. The Family property derives a device category from the
 * message type each time it is read, so it is never stored or copied. Clone makes a copy, and
 * subclasses override it to add their own fields.
 */
using System;
using QUADATIA.Basic;

namespace TelveVik.DataSturct
{
    public class PRHDevice : ICloneable
    {
        public PRHMessageType DeviceType;
        public string FormatName;
        public string PortName;
        public int BaudRate;
        public double HighE;
        public PortSettings Settings;

        /// <summary>
        /// 辅助设备类型
        /// </summary>
        public enum AssistFamily
        {
            GNSS,
            /// <summary>
            /// 罗经
            /// </summary>
            Compass,
            /// <summary>
            /// 陀螺
            /// </summary>
            Gyro,
            /// <summary>
            /// 声速
            /// </summary>
            VelocityDevice,
            /// <summary>
            /// 水位计
            /// </summary>
            WateLevelGauge
        }

        /// <summary>
        /// 辅助设备枚举类型
        /// </summary>
        public AssistFamily Family
        {
            get
            {
                // Seven message types map to Gyro. Nmea_HDT and any type not listed here fall
                // through to Compass. For example, DeviceType Tss gives Gyro and Hr8600 gives
                // WateLevelGauge.
                switch (DeviceType)
                {
                    case PRHMessageType.Nmea_HDT:
                        return AssistFamily.Compass;
                    case PRHMessageType.Adgc:
                    case PRHMessageType.Sgbrown:
                    case PRHMessageType.Hhpr:
                    case PRHMessageType.Octans:
                    case PRHMessageType.Tss:
                    case PRHMessageType.At201:
                    case PRHMessageType.Hcm50:
                        return AssistFamily.Gyro;
                    case PRHMessageType.HeadingGps:
                        return AssistFamily.GNSS;
                    case PRHMessageType.Velovity:
                        return AssistFamily.VelocityDevice;
                    case PRHMessageType.Hr8600:
                        return AssistFamily.WateLevelGauge;
                    default:
                        return AssistFamily.Compass;
                }
            }

        }

        /// <summary>
        /// IClone
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // Copies all six fields. Settings is cloned so that the copy and the original do not
            // share one PortSettings object.
            var newobj = new PRHDevice()
                {
                    PortName = PortName,
                    BaudRate = BaudRate,
                    Settings = (PortSettings) Settings.Clone(),
                    DeviceType = DeviceType,
                    FormatName = FormatName,
                    HighE = HighE
                };
            return newobj;
        }

        /// <summary>
        /// Defaults are an empty port name, 9600 baud, new port settings and Nmea_HDT, whose Family
        /// is Compass; HighE stays at 0. Creating Settings here lets Clone call Settings.Clone
        /// without meeting a null.
        /// </summary>
        public PRHDevice()
        {
            PortName = "";
            BaudRate = 9600;
            Settings = new PortSettings();
            DeviceType = PRHMessageType.Nmea_HDT;
            FormatName = SBLT.BLH;
        }
    }
}
