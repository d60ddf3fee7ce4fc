/*
 * Groups plain value types nested inside DataStruct: a position holding both geodetic B, L, H and
 * plane x, y, h coordinates, an NMEA type and interval pair, a server name, APN, IP and port, and
 * beacon settings typed by the BeaconType enum. None of them has behaviour, and the constructor
 * does nothing.
 */
using System;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 描述：各种数据类型的典型结构体定义类；
    /// </summary>
    public class DataStruct
    {
        #region 结构体
        /// <summary>
        /// 位置结构体，包括大地坐标B、L、H及平面坐标x、y、h
        /// </summary>
        public struct Position
        {
            public double B;
            public double L;
            public double H;
            public double x;
            public double y;
            public double h;
        }

        /// <summary>
        /// NMEA 结构体
        /// </summary>
        public struct NMEA
        {
            public string Type;
            public int Interval;
        }

        ///<summary>
        ///服务器结构内，主要是定义服务器的名称，和服务器的IP地址，域名，相关端口号
        ///</summary>
        public struct Server
        {
            public string Name;
            public string Apn;
            public string IP;
            public int Port;
        }

        /// <summary>
        /// 信标机制式定义；
        /// </summary>
        public enum BeaconType : int
        { 
            /// <summary>
            /// The explicit values 0, 1 and 2 fix the integer each beacon mode gives when cast to
            /// int.
            /// </summary>
            Auto = 0,
            Man = 1,
            Station = 2,
        }

        /// <summary>
        /// 信标信息结构体，包括机制式、频率、速率；
        /// </summary>
        public struct BeaconInfo
        {
            public BeaconType Type;
            public int Rate;
            public float Frequency;
        }
        #endregion

        #region 构造函数
        public DataStruct()
        {
        }
        #endregion
    }
}
