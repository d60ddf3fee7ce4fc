/*
 * Pairs a minimum and maximum; the constructor stores them as given, without checking their order.
 */
using System;

namespace TelveVik.Controls
{
    #region Ranges

    public struct Range
    {
        public Range(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Max;
        public double Min;
    }
    #endregion
}
