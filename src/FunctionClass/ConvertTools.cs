/*
 * Static conversion helpers with no shared state. They unpack a packed RGB integer and map a depth
 * within a range onto a red, yellow, green, cyan, blue colour ramp. They convert hex strings to
 * and from bytes, and parse strings leniently, falling back to 0 or false. They also turn a DXF
 * lightweight-polyline bulge segment into an arc centre, radius, start angle and sweep in degrees.
 */
using System;
using System.Drawing;
using System.Globalization;
using Collector;

namespace TelveVik.FunctionClass
{
    public static class ConvertTools
    {
        public static Color RgbToColor(int rgb)
        {
            // Red is taken from the low byte, so 255 gives (255,0,0) and 65280 gives (0,255,0);
            // rgb must be in 0..16777215, otherwise a component leaves 0..255 and Color.FromArgb
            // throws.
            int r = rgb % 256;
            int g = (rgb / 256) % 256;
            int b = ((rgb / 256) / 256);
            return Color.FromArgb(r,g,b);
        }
        /// <summary>
        /// 取得颜色表，根据最大，最小，当前的深度，返回一个颜色
        /// </summary>
        /// <param name="depth"></param>
        public static Color GetDepthColor(double depth, double minDepth, double maxDepth)
        {
            int n;
            if (maxDepth - minDepth == 0)
            {
                return Color.FromArgb(255, 255, 0, 0);
            }
            // Depth is scaled to 0..1020 and split into four 255-wide bands. Example: min 0, max
            // 100, depth 30 gives n=306, the yellow-to-green band with n=51, colour (204,255,0).
            // Depths below the range give red, depths at or above max give blue, and an empty
            // range gives red.
            n = (int)(Math.Round((depth - minDepth) / (maxDepth - minDepth)*1020));
            if (n < 0)
            {
                return Color.FromArgb(255, 255, 0, 0);
            }
            if (n >= 0 && n < 255)
            {
                //红到黄
                return Color.FromArgb(255, 255, n, 0);
            }
            else if (n >= 255 && n < 510)
            {
                //黄到绿
                n -= 255;
                return Color.FromArgb(255, 255 - n, 255, 0);
            }
            else if (n >= 510 && n < 765)
            {
                //绿到青
                n -= 510;
                return Color.FromArgb(255, 0, 255, n);
            }
            else if (n >= 765 && n < 1020)
            {
                //青到蓝
                n -= 765;
                return Color.FromArgb(255, 0, 255 - n, 255);
            }
            else
            {
                return Color.FromArgb(255, 0, 0, 255);
            }
        }

        /// <summary>
        /// 将十六进制的字符串转为bytep[]
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static byte[] HexStrToBytes(string s)
        {
            
            byte[] data;
            // Spaces are stripped first, so output of BytesToHexStr such as "0A FF " parses back;
            // an odd digit count returns null, and a non-hex pair makes Convert.ToByte throw.
            s = s.Replace(" ", "");
            if (s.Length % 2 != 0)
            {
                return null;
            }
            data = new byte[s.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            }
            return data;
        }
        
        /// <summary> 
        /// 将byte[]转换成16进制的字符串 
        /// </summary> 
        /// <param name="data"></param> 
        /// <returns></returns> 
        public static string BytesToHexStr(byte[] data)
        {
            string resu = "";
            for (int i = 0; i < data.Length; i++)
            {
                // Each byte becomes two uppercase digits plus a space, so {10,255} gives "0A FF "
                // with a trailing space, and an empty array gives "".
                resu += data[i].ToString("X2") + " ";
            }
            return resu;
        }


        /// <summary> 
        /// 将字符串转换成int型数值 
        /// </summary> 
        /// <param name="s"></param> 
        /// <returns></returns> 
        public static int StrToInt32(string s)
        {
            try
            {
                // Any failure (null, empty, non-numeric or out of range) returns 0, so a result of
                // 0 cannot be told apart from a failed parse; the current culture is used.
                return int.Parse(s);
            }
            catch
            {
                return 0;
            }
        }

        public static uint StrToUInt32(string s)
        {
            try
            {
                // Negative or too-large input fails the parse and returns 0.
                return UInt32.Parse(s);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 将字符串转换为double
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double StrToDouble(string s)
        {
            try
            {
               // Invariant culture makes "." the decimal separator whatever the machine locale;
               // failures return 0.
               return double.Parse(s, CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0;
            }
        }
       
        /// <summary>
        /// 将字符串转换为bool
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool StrToBool(string s)
        {
            try
            {
                // Only "1" or "true" in any case count as true; null compares unequal and yields
                // false.
                return s == "1" || string.Equals(s, "True", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// DXF，LWPolyLine中Bulge表示的圆弧转换
        /// 角度为度
        /// </summary>
        public static void LWPolylineToArc(PointXY BeginPoint, PointXY EndPoint, double Converxity, out PointXY CenterPoint, out double Radiu, out double SAngle, out double SWeep)
        {
            double Theta, XBegin, YBegin, XEnd, YEnd, Chord, ChordAngle, CenterAngle, Dist, dx, dy, X, Y, XM, YM;
            Radiu = 0;
            SAngle = 0;
            SWeep = 0;
            CenterPoint = BeginPoint;

            //求夹角θ
            Theta = 4.0 * Math.Atan(Math.Abs(Converxity));
            SWeep = Theta * 180 / Math.PI;
            if (Converxity < 0)
            {
                SWeep = -SWeep;
            }

            // dNorth is used as X and dEast as Y throughout.
            XBegin = BeginPoint.dNorth;
            XEnd = EndPoint.dNorth;
            YBegin = BeginPoint.dEast;
            YEnd = EndPoint.dEast;

            //求弦长
            Chord = Math.Sqrt(Math.Pow(XBegin - XEnd, 2) + Math.Pow(YBegin - YEnd, 2));
            // Coincident end points leave radius 0 and the centre at BeginPoint.
            if (Chord == 0)
            {
                return;
            }

            //求半径
            Radiu = 0.5 * Chord / Math.Sin(0.5 * Theta);

            //弦的方向角
            ChordAngle = Math.Acos((XEnd - XBegin) / Chord);
            if (YBegin - YEnd < 0)
            {
                ChordAngle = 2 * Math.PI - ChordAngle;
            }

            //圆心相对于弦中点的方向
            CenterAngle = 0;
            // The centre lies 90° one side of the chord or the other, chosen by bulge sign and
            // whether the arc exceeds a semicircle. At exactly θ=π neither branch runs and
            // CenterAngle stays 0, harmlessly, because the distance below is then 0.
            if ((Converxity > 0 && Theta < Math.PI) || (Converxity < 0 && Theta > Math.PI))
            {
                CenterAngle = ChordAngle + Math.PI / 2;
            }
            if ((Converxity < 0 && Theta < Math.PI) || (Converxity > 0 && Theta > Math.PI))
            {
                CenterAngle = ChordAngle - Math.PI / 2;
            }
            if (CenterAngle > 2 * Math.PI)
            {
                CenterAngle -= 2 * Math.PI;
            }

            //圆心到弦的距离
            Dist = Math.Sqrt(Radiu * Radiu - Chord * Chord / 4);
            XM = 0.5 * (XBegin + XEnd);
            YM = 0.5 * (YBegin + YEnd);

            if (CenterAngle == 0)
            {
                X = XM + Dist;
                Y = YM;
            }
            else if (CenterAngle == Math.PI / 2)
            {
                X = XM;
                Y = YM + Dist;
            }
            else if (CenterAngle == Math.PI)
            {
                X = XM - Dist;
                Y = YM;
            }
            else if (CenterAngle == 3 * Math.PI / 2)
            {
                X = XM;
                Y = YM - Dist;
            }
            else
            {
                // The offset is perpendicular to the chord, with length Dist, and its signs are
                // flipped to match the quadrant of CenterAngle.
                dx = Math.Abs(YEnd - YBegin) * Dist / Chord;
                dy = Math.Abs(XEnd - XBegin) * Dist / Chord;
                if ((YEnd - YBegin) * (XEnd - XBegin) > 0)
                {
                    dy = -dy;
                }
                if (CenterAngle > Math.PI / 2 && CenterAngle < Math.PI)
                {
                    dx = -dx;
                    dy = -dy;
                }
                if (CenterAngle > Math.PI && CenterAngle < 3 * Math.PI / 2)
                {
                    dx = -dx;
                    dy = -dy;
                }
                X = XM + dx;
                Y = YM + dy;
            }
            CenterPoint.dNorth = X;
            CenterPoint.dEast = Y;

            //求START角
            SAngle = Math.Acos((EndPoint.dNorth - CenterPoint.dNorth) / Math.Sqrt(Math.Pow(CenterPoint.dNorth - EndPoint.dNorth, 2) + Math.Pow(CenterPoint.dEast - EndPoint.dEast, 2)));
            if (EndPoint.dEast - CenterPoint.dEast < 0)
            {
                SAngle = 2 * Math.PI - SAngle;
            }

            SAngle = SAngle * 180 / Math.PI;
        }
    }
}
