using System;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 船姿信息类的航向信息
    /// </summary>
    public class HeadingInfo : ICloneable
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// 航向
        /// </summary>
        public double Heading;
        /// <summary>
        /// 质量有效性
        /// </summary>
        public HeadingQuality Quality;
        /// <summary>
        /// GPS适配器软件生成的时间戳
        /// </summary>
        public int Flag;
        /// <summary>
        /// 质量有效性
        /// </summary>
        public enum HeadingQuality
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid = 0,
            /// <summary>
            /// 陀螺仪
            /// </summary>
            Gyrocompass = 0x0002,
            /// <summary>
            /// GPS
            /// </summary>
            Gpscompass = 0x0004,
            /// <summary>
            /// 地磁
            /// </summary>
            Magncompass = 0x0008,
            /// <summary>
            /// 航迹
            /// </summary>
            Track = 0x0010
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a value type, so this member-by-member copy shares nothing with the
            // original. A field added to the class has to be copied here too, or the clone keeps
            // that field's default value.
            HeadingInfo info = new HeadingInfo();
            info.Time = Time;
            info.Flag = Flag;
            info.Heading = Heading;
            // Quality is copied as a raw enum value. Its members other than Invalid are distinct
            // bits (2, 4, 8, 16), so a combined value carries over unchanged.
            info.Quality = Quality;
            return info;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public HeadingInfo()
        {
            
        }
    }
}
