/*
 * Settings for a sounder device on a serial port: its channel family, message type, format name,
 * mark order and three on/off switches. Clone copies every field and gives the copy its own
 * PortSettings.
 */
using System;

namespace TelveVik.DataSturct
{
    public class SounderDevice : ICloneable
    {
        public enum SounderFamily
        {
            Single,
            Double,
            MultiChannel
        }

        public SounderFamily Family;
        public bool Is680;
        public bool IsPPSOpen;
        public bool IsGGAOpen;
        public SounderMessageType DeviceType;
        public string FormatName;
        public string MarkOrder;
        public string PortName;
        public int BaudRate;
        public PortSettings Settings;

        public object Clone()
        {

            var newobj = new SounderDevice
            {
                PortName = PortName,
                BaudRate = BaudRate,
                Settings = (PortSettings)Settings.Clone(),
                DeviceType = DeviceType,
                FormatName = FormatName,
                MarkOrder = MarkOrder,
                Family = Family,
                Is680 = Is680,
                IsPPSOpen = IsPPSOpen,
                IsGGAOpen = IsGGAOpen
            };
            return newobj;
        }

        /// <summary>
        /// Sets only the strings, the baud rate and the settings. Family stays at Single, the first
        /// enum member, and the three switches start false.
        /// </summary>
        public SounderDevice()
        {
            PortName = "";
            BaudRate = 9600;
            Settings = new PortSettings();
            MarkOrder = "";
            FormatName = "";
        }
    }


}
