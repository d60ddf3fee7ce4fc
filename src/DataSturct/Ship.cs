/*
 * Holds the ship outline's drawing width and RGB color, both zero until set.
 */
namespace TelveVik.DataSturct
{
    /************************************ 船体参数 *********/
    public class Ship
    {
        public double LineWidth;        //	船体线宽
        public int LineColor;		//船体颜色（RGB模式）

        public Ship()
        {
        }
    }
}
