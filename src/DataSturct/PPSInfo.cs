using System;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// PPS信息类
    /// </summary>
    public class PPSInfo
    {
        /// <summary>
        /// PPS时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// PPS适配器软件生成的时间戳
        /// </summary>
        public int Flag;

        /// <summary>
        /// PPS有效性
        /// </summary>
        private bool valid;
        /// <summary>
        /// 类型
        /// </summary>
        public bool Valid
        {
            get 
            {
                // Valid is true only while the stored flag is set and Flag is within 5000 ms of
                // Environment.TickCount, in either direction. For example, Flag = 1000 is still
                // valid at tick 5500 (difference 4500) but not at tick 6000 (difference 5000).
                if (valid)
                {
                    return Math.Abs(Environment.TickCount - Flag) < 5000;
                }
                return false; 
            }
            set { valid = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PPSInfo()
        {

        }
    }
}
