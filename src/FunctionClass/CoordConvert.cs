/*
 * Converts between latitude/longitude in degrees and plane north/east coordinates about a central
 * meridian fixed at construction. Both methods pass that meridian and the same two ellipsoid
 * constants to the ZHD.CoordLib Gauss routines. BLtoxy converts degrees to radians going in, and
 * xyToBL converts radians to degrees coming out. NaN or infinite results become 0, and an
 * exception is swallowed, so the point is returned as it stood.
 */
using System;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 坐标转换类
    /// </summary>
    public class CoordConvert
    {
        private double m_central;   //中央子午线弧度值
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="L0">中央子午线角度值</param>
        public CoordConvert(double L0)
        {
            // Degrees to radians, e.g. 117 becomes about 2.042; the library calls take the
            // meridian in this unit.
            this.m_central = L0 / 180.0D * Math.PI;
        }

        /// <summary>
        /// 测区坐标正算（BL--> xy）
        /// </summary>
        /// <param name="B">纬度</param>
        /// <param name="L">经度</param>
        /// <returns>坐标点</returns>
        public Collector.PointXY BLtoxy(double B, double L)
        {
            double x0 = 0;
            Collector.PointXY dot = new Collector.PointXY();
            try
            {
                ZHD.CoordLib.Coord.Gauss_Btox(6378137.0, 298.2572236,
                 0.0, 0.0, B / 180.0 * Math.PI, L / 180.0 * Math.PI, ref x0, this.m_central, ref dot.dNorth, ref dot.dEast);
                if (double.IsNaN(dot.dNorth) || double.IsInfinity(dot.dNorth))
                    dot.dNorth = 0;
                if (double.IsNaN(dot.dEast) || double.IsInfinity(dot.dEast))
                    dot.dEast = 0;
            }
            catch
            { }
            return dot;
        }

        /// <summary>
        /// 测区坐标反算（xy--> BL）
        /// </summary>
        /// <param name="north">北坐标</param>
        /// <param name="east">东坐标</param>
        /// <returns>BL</returns>
        public Collector.PointXY xyToBL(double north, double east)
        {
            double x0 = 0;
            Collector.PointXY dot = new Collector.PointXY();
            try
            {
                ZHD.CoordLib.Coord.Gauss_xtoB(6378137.0, 298.2572236,
                 0.0, 0.0, north, east, 0, this.m_central, ref dot.dNorth, ref dot.dEast, ref x0);

                if (double.IsNaN(dot.dNorth) || double.IsInfinity(dot.dNorth))
                    dot.dNorth = 0;
                if (double.IsNaN(dot.dEast) || double.IsInfinity(dot.dEast))
                    dot.dEast = 0;

                // The library result is in radians, and NormalizeGcs works on degree bounds of
                // 360, 180 and 90, so this conversion must come first.
                dot.dNorth = dot.dNorth * 180 / Math.PI;
                dot.dEast = dot.dEast * 180 / Math.PI;
                NormalizeGcs(ref dot.dNorth, ref dot.dEast);

                dot.dNorth = Math.Round(dot.dNorth, 10);
                dot.dEast = Math.Round(dot.dEast, 10);
            }
            catch
            {
                
            }
            return dot;
        }

        /// <summary>
        /// 经纬度范围规范化
        /// </summary>
        /// <param name="b">纬度</param>
        /// <param name="e">经度</param>
        private void NormalizeGcs(ref double b, ref double e)
        {
            // Casting to int truncates toward zero, so the remainder keeps its sign: 370 gives 10,
            // while -200 stays -200 here and becomes 160 below.
            e = e - ((int)(e / 360.0)) * 360;
            b = b - ((int)(b / 360.0)) * 360;

            if (e > 180.0)
            {
                e = e - 360.0;
            }
            else if (e < -180.0)
            {
                e = e + 360.0;
            }

            // Latitude is shifted by 180 rather than reflected, and the second pair of checks
            // catches values still out of range after one shift, e.g. 300 becomes 120 and then
            // -60.
            if (b > 90.0)
            {
                b = b - 180.0;
            }
            else if (b < -90.0)
            {
                b = b + 180.0;
            }

            if (b > 90.0)
            {
                b = b - 180.0;
                return;
            }

            if (b < -90.0)
            {
                b = b + 180.0;
            }
            return;
        }
    }
}
