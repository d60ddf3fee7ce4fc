/*
 * Configures the timing analyzer attached as an external device, which has two separate channels,
 * ZDA and PPS. Each channel has its own serial port and baud rate, a local and remote network
 * endpoint, and a communication mode. Clone copies both channels field by field.
 */
using System;
using System.IO.Ports;
using System.Net;

namespace TelveVik.DataSturct
{
    /// - <summary>
    /// 守时分析仪作为外接设备的配置
    /// </summary>
    public class PPSDeviceConfig : ICloneable
    {
        #region ICloneable 成员

        /// - <summary>
        /// 实现克隆函数
        /// </summary>
        /// - <returns>返回克隆对象</returns>
        public object Clone()
        {
            PPSDeviceConfig nRe = new PPSDeviceConfig();
            nRe.PPSBaudRate = this.PPSBaudRate;
            nRe.PPSPort = this.PPSPort;
            nRe.ZDABaudRate = this.ZDABaudRate;
            nRe.ZDAPort = this.ZDAPort;
            //网口的
            nRe.localIPAddressZDA = this.localIPAddressZDA;
            nRe.localPortZDA = this.localPortZDA;
            // IPAddress values are copied by reference, so the source and the clone share the same
            // address objects for both channels.
            nRe.remoteIPAddressZDA = this.remoteIPAddressZDA;
            nRe.remotePortZDA = this.remotePortZDA;
            nRe.CommTypeZDA = this.CommTypeZDA;

            nRe.localIPAddressPPS = this.localIPAddressPPS;
            nRe.localPortPPS = this.localPortPPS;
            nRe.remoteIPAddressPPS = this.remoteIPAddressPPS;
            nRe.remotePortPPS = this.remotePortPPS;
            nRe.CommTypePPS = this.CommTypePPS;
            return nRe;
        }

        #endregion

        /// <summary>
        /// CommTypeZDA and CommTypePPS are not set here and keep their enum's default value.
        /// </summary>
        public PPSDeviceConfig()
        {
            ZDAPort = "";
            // Both serial channels start with no port name and a baud rate of 19200.
            ZDABaudRate = 19200;
            PPSPort = "";
            PPSBaudRate = 19200;

            // Both channels get identical endpoints: listen on all local interfaces at port 8114
            // and send to loopback at port 8115.
            localIPAddressZDA = IPAddress.Parse("0.0.0.0");
            localPortZDA = 8114;
            remoteIPAddressZDA = IPAddress.Parse("127.0.0.1");
            remotePortZDA = 8115;

            localIPAddressPPS = IPAddress.Parse("0.0.0.0");
            localPortPPS = 8114;
            remoteIPAddressPPS = IPAddress.Parse("127.0.0.1");
            remotePortPPS = 8115;
        }


        public string ZDAPort;
        public int ZDABaudRate;
        public string PPSPort;
        public int PPSBaudRate;

        /// - <summary>
        /// 本地IP地址（获得ZDA）
        /// </summary>
        public IPAddress localIPAddressZDA;

        /// - <summary>
        /// 本地端口
        /// </summary>
        public int localPortZDA;

        /// - <summary>
        /// 远端IP地址
        /// </summary>
        public IPAddress remoteIPAddressZDA;

        /// - <summary>
        /// 远端端口
        /// </summary>
        public int remotePortZDA;

        /// - <summary>
        /// 通信方式
        /// </summary>
        public FunctionClass.QuadatiaCommunication CommTypeZDA;

        /// - <summary>
        /// 本地IP地址
        /// </summary>
        public IPAddress localIPAddressPPS;

        /// - <summary>
        /// 本地端口
        /// </summary>
        public int localPortPPS;

        /// - <summary>
        /// 远端IP地址
        /// </summary>
        public IPAddress remoteIPAddressPPS;

        /// - <summary>
        /// 远端端口
        /// </summary>
        public int remotePortPPS;

        /// - <summary>
        /// 通信方式
        /// </summary>
        public FunctionClass.QuadatiaCommunication CommTypePPS;
    }
}
