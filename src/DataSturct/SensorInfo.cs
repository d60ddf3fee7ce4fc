/*
 * Defines a sounding record and a compass record that pass themselves to subscribers through an
 * event when new data arrives, and can be reset to empty values for reuse. A caller fills in the
 * fields, then calls OnGetNewData to hand the record to its handlers. CompassInfo adds a heading
 * to its base and overrides Clone so the copy includes that heading.
 */
using System;

using ZHD.CommunicationLibrary;
namespace TelveVik.DataSturct
{
    /// <summary>
    /// 测深数据
    /// </summary>
    public class DepthInfo : SounderInfo, IDataType
    {
        #region IDataType 成员

        public delegate void GetNewDataHandle(DepthInfo Info);
        public event GetNewDataHandle GetNewData;
        /// <summary>
        /// Passes this same instance, not a copy, to the handlers, and does nothing when no handler
        /// is attached.
        /// </summary>
        public void OnGetNewData() { if (GetNewData != null) GetNewData(this); }

        public virtual void Reset()
        {
            Type = SounderDataType.Unknow;
            Time = default(System.DateTime);
            // Empty arrays rather than null, so code that reads Quality or Depth after a reset
            // sees length zero.
            Quality = new byte[0];
            Depth = new double[0];
            Flag = 0;
        }
        #endregion
    }
    /// <summary>
    /// 罗经数据
    /// </summary>
    public class CompassInfo : RPHInfo, IDataType
    {
        #region PropertyField
        /// <summary>
        /// 航向(单位DEG)
        /// </summary>
        public double Heading;
        /// <summary>
        /// Tells whether Heading holds a usable value; Reset sets it to false and Heading to zero.
        /// </summary>
        public bool HeadingValid;

        #endregion

        #region IDataType 成员
        public delegate void GetNewDataHandle(CompassInfo Info);
        public event GetNewDataHandle GetNewData;
        public void OnGetNewData() { if (GetNewData != null) GetNewData(this); }

        public virtual void Reset()
        {
            Time = default(System.DateTime);
            Flag = 0;
            Heave = 0d;
            Quality = RPHQuality.Invalid;
            Pitch = 0d;
            Roll = 0d;
            Heading = 0d;
            HeadingValid = false;
        }
        #endregion

        #region IDataType 成员

        /// <summary>
        /// Builds a new CompassInfo and sets the same fields that Reset clears, including the
        /// heading pair declared in this class.
        /// </summary>
        public override object Clone()
        {
            CompassInfo info = new CompassInfo();
            info.Time = Time;
            info.Flag = Flag;
            info.Heave = Heave;
            info.Quality = Quality;
            info.Pitch = Pitch;
            info.Roll = Roll;
            info.Heading = Heading;
            info.HeadingValid = HeadingValid;
            return info;
        }

        #endregion
    }
}
