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
        /// è¾å©è®¾å¤ç±»å
        /// </summary>
        public enum AssistFamily
        {
            GNSS,
            /// <summary>
            /// ç½å
            /// </summary>
            Compass,
            /// <summary>
            /// é
            /// </summary>
            Gyro,
            /// <summary>
            /// å£°é
            /// </summary>
            VelocityDevice,
            /// <summary>
            /// éä½è®¡
            /// </summary>
            WateLevelGauge
        }

        /// <summary>
        /// è¾å©è®¾å¤æä¸¾ç±»å
        /// </summary>
        public AssistFamily Family
        {
            get
            {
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
