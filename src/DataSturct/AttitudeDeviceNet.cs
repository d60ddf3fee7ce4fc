/*
 * Settings for a network-connected attitude device. It extends the serial-port settings inherited
 * from PRHDevice with an attitude message type and format name, local and remote IP endpoints and
 * a communication type, and can make a copy of itself.
 */
using System.Net;
using TelveVik.FunctionClass;

namespace TelveVik.DataSturct
{
    public class AttitudeDeviceNet : PRHDevice
    {
        public string AttitudeFormatName;
        public AttitudeMessageType AttitudeDeviceType;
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
            // Copies both the inherited fields and the network fields. Settings is duplicated
            // through its own Clone, but the IPAddress objects are only assigned, so the copy
            // refers to the same instances as the original.
            var NewObj = new AttitudeDeviceNet()
            {
                localIPAddress = localIPAddress,
                localPort = localPort,
                remoteIPAddress = remoteIPAddress,
                remotePort = remotePort,
                DeviceType = DeviceType,
                FormatName = FormatName,
                AttitudeDeviceType = AttitudeDeviceType,
                AttitudeFormatName = AttitudeFormatName,
                CommType = CommType,
                PortName = PortName,
                BaudRate = BaudRate,
                Settings = (PortSettings)Settings.Clone(),
                HighE=HighE
            };
            return NewObj;
        }
    }
}
