using System;


namespace TelveVik.DataSturct
{
    /// <summary>
    /// 航迹点数据
    /// </summary>
    public class TrackRecord : ICloneable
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
        /// 采集数据质量
        /// </summary>
        public enum TrackQuality
        {
            /// <summary>
            /// 无效
            /// </summary>
            Invalid = 0,

            /// <summary>
            /// 标记事件
            /// </summary>
            MarkEvent = 1
        }
        /// <summary>
        /// 采集数据质量
        /// </summary>
        public TrackQuality SampleQuality;
        /// <summary>
        /// 标记编号
        /// </summary>
        public int MarkNumber;
        /// <summary>
        /// 记录编号
        /// </summary>
        public int RecordNumber;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every field is a value type, so the clone shares nothing with the original. A field
            // added to the class has to be copied here as well, or the clone keeps its default.
            TrackRecord record = new TrackRecord();
            record.Time = Time;
            record.Height = Height;
            record.SampleB = SampleB;
            record.SampleL = SampleL;
            record.WaterHeight = WaterHeight;
            record.SampleEast = SampleEast;
            record.SampleNorth = SampleNorth;
            // TrackQuality.MarkEvent is 1, while SingleRecord.DepthQuality.MarkEvent is 0x0004.
            // Moving a quality value between the two types therefore needs an explicit mapping,
            // not a numeric cast.
            record.SampleQuality = SampleQuality;
            record.MarkNumber = MarkNumber;
            record.RecordNumber = RecordNumber;
            return record;
        }
    }
}
