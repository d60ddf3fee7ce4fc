/*
 * Settings for a network-connected heading device: a PRHDevice with a heading message type and
 * format name, local and remote IP endpoints, a communication type and a copy method.
 */
using System.Net;
using TelveVik.FunctionClass;

namespace TelveVik.DataSturct
{
    public class HeadingDeviceNet : PRHDevice
    {
        public string HeadingFormatName;
        public HeadingMessageType HeadingDeviceType;
        public IPAddress localIPAddress;
        public int localPort;
        public IPAddress remoteIPAddress;
        public int remotePort;
        public QuadatiaCommunication CommType;

        /// <summary>
        /// IClone
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Builds a new HeadingDeviceNet instead of calling the base Clone, so every inherited
            // field has to be listed here as well. Settings gets its own copy and must be
            // non-null, which the base constructor ensures.
            var newobj = new HeadingDeviceNet()
            {
                localIPAddress = localIPAddress,
                localPort = localPort,
                remoteIPAddress = remoteIPAddress,
                remotePort = remotePort,
                HighE = HighE,
                DeviceType = DeviceType,
                FormatName = FormatName,
                HeadingDeviceType = HeadingDeviceType,
                HeadingFormatName = HeadingFormatName,
                CommType = CommType,
                PortName = PortName,
                BaudRate = BaudRate,
                Settings = (PortSettings)Settings.Clone()
            };
            return newobj;
        }
    }
}
