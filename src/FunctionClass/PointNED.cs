/*
 * Mutable holder for one point: integer code, north/east/depth, X, Y and a timestamp.
 */
using System;
namespace TelveVik.FunctionClass
{
    public class PointNED
    {
        public int Code;
        public double North;
        public double East;
        public double Depth;
        public double X;
        public double Y;
        public DateTime Time;
        /// <summary>
        /// Leaves every field at its default: zeros and DateTime.MinValue.
        /// </summary>
        public PointNED() { }
    }

}
