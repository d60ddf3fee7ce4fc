/*
 * Holds one station's height, depth and height-correction values and can copy itself field by
 * field.
 */
using System;

namespace TelveVik.Controls
{
    public class HeightDepthCorrection : ICloneable
    {
        public long Number;         // номер пикета
        public double HeightCorrection;  // редукция высоты
        public double Height;       // высота
        public double Depth;        // заглубление
        #region IClonable Members

        /// <summary>
        /// Returns a new instance with all four fields copied; since each field is a value type,
        /// the copy shares no state with the original.
        /// </summary>
        public object Clone()
        {
            return new HeightDepthCorrection()
            {
                Height = this.Height,
                Depth = this.Depth,
                HeightCorrection = this.HeightCorrection,
                Number = this.Number 
            };
        }

        #endregion
    }
}
