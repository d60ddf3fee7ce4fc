using System;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 测深数据类
    /// </summary>
    public class SounderInfo : ICloneable
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// 数据类型
        /// </summary>
        public enum SounderDataType
        {
            /// <summary>
            /// 未知
            /// </summary>
            Unknow=0,
            /// <summary>
            /// 高频
            /// </summary>
            High=1,
            /// <summary>
            /// 低频
            /// </summary>
            Low=2,
            /// <summary>
            /// 双频
            /// </summary>
            Double=3,
            /// <summary>
            /// 多波速
            /// </summary>
            Multichannel = 4
        }
        /// <summary>
        /// 数据类型
        /// </summary>
        public SounderDataType Type;
        /// <summary>
        /// 水深列表(必须顺序存储)
        /// </summary>
        public double[] Depth;
        /// <summary>
        /// 各个深度采集的质量列表
        /// </summary>
        public byte[] Quality;
        /// <summary>
        /// TPU时间戳
        /// </summary>
        public int Flag;
        /// <summary>
        /// 测深条文编号
        /// </summary>
        public int Number;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Depth and Quality are copied by reference, not duplicated. Writing into an element
            // of either array on the clone changes the original too, so replace the array rather
            // than editing it in place when the two must differ.
            SounderInfo info = new SounderInfo();
            info.Time = Time;
            info.Flag = Flag;
            info.Type = Type;
            info.Quality = Quality;
            info.Depth = Depth;
            info.Number = Number;
            return info;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SounderInfo()
        {
            // Starting with empty arrays instead of null lets callers read Length or loop over a
            // new instance without a null check. Depth and Quality are meant to be kept the same
            // length, with one quality byte per depth.
            Depth = new double[0];
            Quality = new byte[0];
        }
    }
}
