using System;


namespace TelveVik.DataSturct
{
    /// <summary>
    /// 测量数据点
    /// </summary>
    public class SingleRecord : ICloneable
    {
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime Time;
        /// <summary>
        /// 高度
        /// </summary>
        public double Height;
        /// <summary>
        /// 纬度
        /// </summary>
        public double SampleB;  //经纬度
        /// <summary>
        /// 经度
        /// </summary>
        public double SampleL;
        /// <summary>
        /// 船体吃水
        /// </summary>
        public double WaterHeight;
        /// <summary>
        /// E坐标
        /// </summary>
        public double SampleEast;
        /// <summary>
        /// N坐标
        /// </summary>
        public double SampleNorth;
        /// <summary>
        /// 头采深度
        /// </summary>
        public double SampleDepthH;
        /// <summary>
        /// 尾采深度
        /// </summary>
        public double SampleDepthL;
        /// <summary>
        /// 采集数据质量
        /// </summary>
        public enum DepthQuality
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid = 0,
            /// <summary>
            /// 头采数据有效
            /// </summary>
            H_Valid = 0x0001,
            /// <summary>
            /// 尾采数据有效
            /// </summary>
            L_Valid = 0x0002,
            /// <summary>
            /// 标记事件
            /// </summary>
            MarkEvent = 0x0004,
            /// <summary>
            /// 头采比第一个头采的数据中误差
            /// </summary>
            H_Error=0x0008,
            /// <summary>
            /// 尾采比第一个尾采的数据中误差
            /// </summary>
            L_Error=0x0010
        }
        /// <summary>
        /// 采集数据质量
        /// </summary>
        public DepthQuality SampleQuality;
        /// <summary>
        /// 标记编号
        /// </summary>
        public int MarkNumber;
        /// <summary>
        /// 记录编号
        /// </summary>
        public int RecordNumber;
        /// <summary>
        /// GPS质量
        /// </summary>
        public GPSInfo.GPSQuality GpsQuality;
        /// <summary>
        /// 原始头采
        /// </summary>
        public double OriginSampleH;
        /// <summary>
        /// 原始尾采
        /// </summary>
        public double OriginSampleL;
        /// <summary>
        /// 标记字符串
        /// </summary>
        public string MarkStr;
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Only MarkStr is a reference. Strings are immutable, so sharing that reference cannot
            // let one copy change the other, and every other field is copied by value. MarkStr is
            // null until something assigns it, because the class sets no defaults, and the clone
            // carries that null over.
            SingleRecord record = new SingleRecord();
            record.Time = Time;
            record.Height = Height;
            record.SampleB = SampleB;
            record.SampleL = SampleL;
            record.WaterHeight = WaterHeight;
            record.SampleEast = SampleEast;
            record.SampleNorth = SampleNorth;
            record.SampleDepthH = SampleDepthH;
            record.SampleDepthL = SampleDepthL;
            // SampleQuality can hold several DepthQuality bits at once (1, 2, 4, 8, 16). For
            // example, 0x0005 means the head sample is valid and a mark event occurred, and the
            // whole value is copied as is.
            record.SampleQuality = SampleQuality;
            record.MarkNumber = MarkNumber;
            record.RecordNumber = RecordNumber;
            record.GpsQuality = GpsQuality;
            record.OriginSampleH = OriginSampleH;
            record.OriginSampleL = OriginSampleL;
            record.MarkStr = MarkStr;
            return record;
        }
    }
}
