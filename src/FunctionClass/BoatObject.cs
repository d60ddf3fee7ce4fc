using System.Drawing;
using Collector;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 定义地理元素类
    /// </summary>
    public class BoatObject
    {
        /// <summary>
        /// 初始化船体对象
        /// </summary>
        public BoatObject()
        {
            // C# runs this base constructor before any derived one, and the line, polygon, text,
            // circle and round constructors are all empty, so every element starts with this
            // default color until a caller assigns Color. Color is a struct copied once here, so
            // later changes to what the call returns do not reach elements already built. Tag,
            // Points, Point, Context and CenterPoint are left at their language defaults and must
            // be set by the caller.
            Color = ConfigLib.ConfigCommon.GetBoatDefaultColor();
        }
        /// <summary>
        /// 船体颜色
        /// </summary>
        public Color Color;
        /// <summary>
        /// 标记，可用于作屏蔽船体的标记，或外部程序特殊赋值到船体
        /// </summary>
        public object Tag;
    }

    /// <summary>
    /// 定义地理元素线
    /// </summary>
    public class BoatLine : BoatObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BoatLine()
        {
            
        }
        /// <summary>
        /// 线的节点缓冲数组
        /// </summary>
        public PointXY[] Points;

    }

    /// <summary>
    /// 定义地理元素面
    /// </summary>
    public class BoatPolygon : BoatObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BoatPolygon()
        {
            
        }
        /// <summary>
        /// 面的节点缓冲数组
        /// </summary>
        public PointXY[] Points;
    }

    /// <summary>
    /// 定义地理元素文字
    /// </summary>
    public class BoatText :BoatObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BoatText()
        {
            
        }
        
        /// <summary>
        /// 文字的位置，坐标
        /// </summary>
        public PointXY Point;
        /// <summary>
        /// 文字的内容
        /// </summary>
        public string Context;
    }

    /// <summary>
    /// 定义地理元素圆
    /// </summary>
    public class BoatCircle : BoatObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BoatCircle()
        {
            
        }
        /// <summary>
        /// 圆的中心点坐标
        /// </summary>
        public PointXY CenterPoint;
        /// <summary>
        /// 圆的半径
        /// </summary>
        public double Radius;
    }

    /// <summary>
    /// 定义地理元素圆
    /// </summary>
    public class BoatRound : BoatObject
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BoatRound()
        {
            
        }
        /// <summary>
        /// 圆的中心点坐标
        /// </summary>
        public PointXY CenterPoint;
        /// <summary>
        /// 圆的半径
        /// </summary>
        public double Radius;
    }
}
