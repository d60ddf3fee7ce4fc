/*
 * Holds a design line's drawing width and RGB color, both zero until set.
 */
namespace TelveVik.DataSturct
{
    /************************************ 设计线 *********/
    public class Pline
    {
        public double LineWidth;		//	设计线宽
        public int LineColor;		//	设计线颜色（RGB）

        public Pline()
        {
        }

    }
}
