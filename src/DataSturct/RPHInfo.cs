using System;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 船姿信息类
    /// </summary>
    public class RPHInfo:ICloneable
    {
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// 横摇
        /// </summary>
        public double Roll;
        /// <summary>
        /// 纵摇
        /// </summary>
        public double Pitch;
        /// <summary>
        /// 升沉
        /// </summary>
        public double Heave;

        /// <summary>
        /// 质量有效性
        /// </summary>
        public enum RPHQuality
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid = 0x0000,
            /// <summary>
            /// 横摇有效性
            /// </summary>
            RollValid = 0x0001,
            /// <summary>
            /// 纵摇有效性
            /// </summary>
            PitchValid = 0x0002,
            /// <summary>
            /// 升沉有效性
            /// </summary>
            HeaveValid = 0x0004,
        }
        /// <summary>
        /// 质量有效性
        /// </summary>
        public RPHQuality Quality;
        /// <summary>
        /// GPS适配器软件生成的时间戳
        /// </summary>
        public int Flag;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // The base Clone always builds a plain RPHInfo, never a derived type. An override has
            // to create its own instance rather than cast the result of this method.
            RPHInfo info = new RPHInfo();
            info.Time = Time;
            info.Flag = Flag;
            // All fields are value types, so the copy is independent of the original. A new field
            // has to be added to this list, or clones will silently drop it.
            info.Heave = Heave;
            info.Quality = Quality;
            info.Pitch = Pitch;
            info.Roll = Roll;
            return info;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public RPHInfo()
        {
            
        }
    }
}
