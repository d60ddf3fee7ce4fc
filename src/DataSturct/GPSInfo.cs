using System;
using TelveVik.Properties;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// GPS信息类
    /// </summary>
    public class GPSInfo : ICloneable
    {
        /// <summary>
        /// 定位时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// 纬度
        /// </summary>
        public double Latitude;
        /// <summary>
        /// 经度
        /// </summary>
        public double Longitude;
        /// <summary>
        /// 大地高 原始仪器的高程  高程值是正常高，还是大地高,在ellipsetype这里指定
        /// </summary>
        public double Heigh;

        /// <summary>
        /// GPS定位质量数据
        /// </summary>
        public enum GPSQuality : byte
        {
            /// <summary>
            /// 无效定位
            /// </summary>
            Invalid = 0,
            /// <summary>
            /// 单点定位
            /// </summary>
            Single = 1,
            /// <summary>
            /// 差分定位
            /// </summary>
            DGPS = 2,
            /// <summary>
            /// RTK定位
            /// </summary>
            RTK = 4,
            /// <summary>
            /// RTK浮点解
            /// </summary>
            Float = 5,
            /// <summary>
            /// 未初始化的GPS
            /// </summary>
            Init = 6,
            /// <summary>
            /// The codes are not contiguous and 3 is skipped. A raw number cast to this enum is not
            /// range-checked, so an undefined code is kept as a bare number.
            /// </summary>
            OnlyIMU = 7
        }
        /// <summary>
        /// GPS定位质量
        /// </summary>
        public GPSQuality Quality;
        /// <summary>
        /// PDOP
        /// </summary>
        public double PDOP;
        /// <summary>
        /// 测深仪每脉冲距水平参考面的距离值(m) 跑线使用 gga的高度 没有意义的
        /// </summary>
        public double LOG;
        /// <summary>
        /// GPS可用卫星数
        /// </summary>
        public int StarNum;
        /// <summary>
        /// 航速 m/s
        /// </summary>
        public double Speed;
        /// <summary>
        /// GPS适配器软件生成的时间戳
        /// </summary>
        public int Flag;

        public string StatusInfoType;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a value type or an immutable string, so this field-by-field copy
            // gives a fully independent clone. A field added to the class must also be added here,
            // or the clone keeps its default.
            GPSInfo info = new GPSInfo();
            info.Time = Time;
            info.Flag = Flag;
            info.Heigh = Heigh;
            info.Latitude = Latitude;
            info.Longitude = Longitude;
            info.PDOP = PDOP;
            info.LOG = LOG;
            info.Quality = Quality;
            info.Speed = Speed;
            info.StarNum = StarNum;
            info.StatusInfoType = StatusInfoType;
            return info;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public GPSInfo()
        {
            // Every new instance starts with the translated text for key 971102. Clone later
            // replaces it with the source's own StatusInfoType.
            StatusInfoType = Resources.Language.Translate(971102);
        }
    }
}
