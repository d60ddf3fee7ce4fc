/*
 * Describes an external device integrated with the host: its serial port, baud rate, line settings
 * and IntegratedDeviceType. A new instance defaults to COM1 at 9600 baud.
 */
using System;
using System.IO.Ports;

namespace TelveVik.DataSturct
{
    /// - <summary>
    /// 主机-外接设备集成时设备
    /// </summary>
    public class IntegratedDeviceConfig : ICloneable
    {
        #region ICloneable 成员

        /// - <summary>
        /// 实现克隆函数
        /// </summary>
        /// - <returns>返回克隆对象</returns>
        public object Clone()
        {
            IntegratedDeviceConfig nRe = new IntegratedDeviceConfig();
            nRe.PortName = this.PortName;
            nRe.BaudRate = this.BaudRate;
            // The serial settings get their own copy, so the clone can change them independently.
            // Settings must not be null at this point.
            nRe.Settings = (PortSettings)this.Settings.Clone();
            nRe.DeviceType = this.DeviceType;
            nRe.FormatName = this.FormatName;
            return nRe;
        }

        #endregion

        public IntegratedDeviceConfig()
        {
            FormatName = "";
            BaudRate = 9600;
            Settings = new PortSettings();
            PortName = "COM1";
        }
        public IntegratedDeviceType DeviceType;
        public string FormatName;

        public string PortName;
        public int BaudRate;
        public PortSettings Settings;
    }
}
