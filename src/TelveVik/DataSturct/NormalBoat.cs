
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
        /// Ã©Â»ËœÃ¨Â®Â¤Ã¥Ââ€šÃ¦â€¢Â°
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
