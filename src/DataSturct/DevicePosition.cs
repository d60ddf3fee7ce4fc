using System;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 设备的安放位置，相对于船只坐标系
    /// </summary>
    public class DevicePosition : ICloneable
    {
        /// <summary>
        /// gps相位中心的X，单位米
        /// </summary>
        public float GpsPosX;
        /// <summary>
        /// gps相位中心的Y，单位米
        /// </summary>
        public float GpsPosY;
        /// <summary>
        /// PRH姿态传感器的X，单位米
        /// </summary>
        public float PRHPosX;
        /// <summary>
        /// PRH姿态传感器的Y，单位米
        /// </summary>
        public float PRHPosY;
        /// <summary>
        /// PRH姿态传感器的H，单位米
        /// </summary>
        public float PRHPosH;
        /// <summary>
        /// 换能器的X，单位米
        /// </summary>
        public float TransducerPosX;
        /// <summary>
        /// 换能器的Y，单位米
        /// </summary>
        public float TransducerPosY;
        /// <summary>
        /// 换能器的H，单位米
        /// </summary>
        public float TransducerPosH;
        /// <summary>
        /// 艏向偏差角
        /// </summary>
        public float HeadingOffset;
        /// <summary>
        /// 纵摇偏差角
        /// </summary>
        public float PitchOffset;
        /// <summary>
        /// 横摇偏差角
        /// </summary>
        public float RollOffset;

        #region ICloneable 成员

        /// <summary>
        /// Copies field by field; every field is a float, so the clone shares nothing with the
        /// source. A field added to the class must also be copied here, or the clone gets 0 for it.
        /// </summary>
        public object Clone()
        {
            DevicePosition item = new DevicePosition();
            // GPS has only X and Y; the PRH sensor and transducer also carry H, all in metres.
            item.GpsPosX = this.GpsPosX;
            item.GpsPosY = this.GpsPosY;
            item.PRHPosX = this.PRHPosX;
            item.PRHPosY = this.PRHPosY;
            item.PRHPosH = this.PRHPosH;
            item.TransducerPosX = this.TransducerPosX;
            item.TransducerPosY = this.TransducerPosY;
            item.TransducerPosH = this.TransducerPosH;
            item.HeadingOffset = this.HeadingOffset;
            item.PitchOffset = this.PitchOffset;
            item.RollOffset = this.RollOffset;
            return item;
        }
        #endregion
    }

}
