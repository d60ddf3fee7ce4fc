
/*
 * Holds a boat's contour name and dimensions. The constructor sets draft to 0.5 and length and
 * width to 1.0, and leaves antenna height at 0.
 */
namespace TelveVik.DataSturct
{
    public class NormalBoat
    {
        public string ContourName;
        public double Length;
        public double Width;
        public double AntennaHeight;
        public double Draft;
        /// <summary>
        /// 默认参数
        /// </summary>
        public NormalBoat()
        {
            Draft = 0.5;
            Length = 1.0;
            Width = 1.0;
            ContourName = "";
        }
    }
}
