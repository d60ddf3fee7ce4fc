/*
 * Holds a plane coordinate origin and chart datum height; the constructor only empties the name,
 * so numeric values start at zero.
 */
namespace TelveVik.DataSturct
{
    /// <summary>
    /// 坐标系统配置
    /// </summary>
    public class CoordSystem
    {
        public string DamName;      //坝体名称
        public double TruckX;       //平面坐标系原点X坐标
        public double TruckY;       //平面坐标系原点Y坐标
        public double TruckH;       //平面坐标系原点平面高程
        public double ChartDatumHeight; //海图基准面（零米）的高程

        public CoordSystem()
        {
            DamName = "";
        }
    }


}
