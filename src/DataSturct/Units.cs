/*
 * Turns metre-based distances and areas, metre-per-second speeds, and decimal-degree coordinates
 * and angles into display strings with unit suffixes. Units holds the chosen unit for each
 * quantity as public fields. The static formatters take the unit as an argument and never read
 * those fields, so a caller passes, for example, an instance's DistanceUnit into ToFormatDistance.
 * Each formatter first scales or splits the value for its unit, then picks a fixed-point format
 * and appends a suffix.
 */
using System;
using System.Runtime.CompilerServices;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 存储当前采集系统使用的单位信息
    /// </summary>
    public class Units
    {
        /// <summary>
        /// 速度单位
        /// </summary>
        public SpeedUnits SpeedUnit = SpeedUnits.kmh;
        /// <summary>
        /// 长度单位
        /// </summary>
        public DistanceUnits DistanceUnit = DistanceUnits.m;
        /// <summary>
        /// 经纬度单位
        /// </summary>
        public CoordUnits CoordUnit = CoordUnits.typeDM;
        /// <summary>
        /// 面积单位
        /// </summary>
        public AreaUnits AreaUnit = AreaUnits.m2;
        /// <summary>
        /// 根据长度单位转化长度
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToFormatDistance(double value, DistanceUnits unit)
        {
            // For a unit outside nm, m and km, the default case returns this empty string.
            String tmp = "";

            switch (unit)
            {
                case DistanceUnits.nm:
                    // There are 1852 metres per nautical mile, so 3704 m becomes 2.
                    value /= 1852;
                    break;
                case DistanceUnits.m:
                    // Metres skip the magnitude-based precision below and always get two decimals
                    // with their own suffix.
                    return value.ToString("f2") + " m";
                case DistanceUnits.km:
                    value /= 1000;
                    break;
                default:
                    return tmp;
            }

            // Precision depends on the scaled value: above 1000 gives one decimal, 100 to 1000
            // gives none, 10 to 100 gives one, and 10 or below gives two. For example, 5000 m in
            // km gives "5.00 km", and 250000 m gives "250 km". Anything over a million becomes the
            // literal ">1000000" and still gets its suffix.
            if (value > 1000000)
            {
                tmp = ">1000000";
            }
            else if (value > 1000)
            {
                tmp = value.ToString("f1");
            }
            else if (value > 100)
            {
                tmp = value.ToString("f0");
            }
            else if (value > 10)
            {
                tmp = value.ToString("f1");
            }
            else
            {
                tmp = value.ToString("f2");
            }

            // Only nm and km reach this point, because metres returned earlier and other units
            // returned the empty string.
            switch (unit)
            {
                case DistanceUnits.nm:
                    tmp += " nm";
                    break;
                case DistanceUnits.km:
                    tmp += " km";
                    break;
            }
            return tmp;
        }
        /// <summary>
        /// 根据经纬度单位转化经纬度
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToFormatCoord(double value, CoordUnits unit, bool isLatitude)
        {
            // The sign is captured before Abs so that it can choose the hemisphere letter:
            // negative gives S or W.
            bool negative = false;
            if (value < 0)
                negative = true;

            value = Math.Abs(value);
            // Rounding to ten places removes floating-point noise, so a value like
            // 30.99999999999999 becomes 31 rather than splitting into 30° plus nearly 60 minutes.
            value = Math.Round(value, 10);
            if (unit == CoordUnits.typeDMS)
            {
                double Second;
                int Degree, Minute;
                Degree = (int)value;//提取整数部分
                // Example: 120.5125 gives Degree 120. Then 0.5125*60 = 30.75, so Minute is 30, and
                // 0.75*60 = 45 seconds, which prints as 120°30'45.00000"E.
                Minute = (int)((value - Degree) * 60);//得出分部分临时值
                Second = ((value - Degree) * 60 - Minute) * 60;//得出秒部分临时值
                // Seconds that would print as 60.00000 carry into the minute, and a minute count
                // of 60 then carries into the degree.
                if (Math.Round(Second, 5) >= 60) //分、秒进位
                {
                    Minute += 1;
                    Second = 0;
                }
                if (Minute >= 60) //分、秒进位
                {
                    Degree += 1;
                    Minute = 0;
                }
                // Latitude degrees are zero-padded to two digits and longitude degrees to three.
                // Minutes are not padded.
                if (isLatitude)
                    return Degree.ToString().PadLeft(2, '0') + "°" + Minute + "'" + Second.ToString("f5") + "\"" + (negative ? "S" : "N");
                else
                    return Degree.ToString().PadLeft(3, '0') + "°" + Minute + "'" + Second.ToString("f5") + "\"" + (negative ? "W" : "E");
            }
            else if (unit == CoordUnits.typeDM)
            {
                double Minute;
                int Degree;
                Degree = (int)value;//提取整数部分
                // Example: 31.25 gives 31 and 15 minutes, printed as 31°15.00000N. This form has
                // no minute mark, unlike ToFormatAngle.
                Minute = (value - Degree) * 60;//得出分部分

                if (Math.Round(Minute, 5) >= 60) //分进位
                {
                    Degree += 1;
                    Minute = 0;
                }
                if (isLatitude)
                    return Degree.ToString().PadLeft(2, '0') + "°" + Minute.ToString("f5") + (negative ? "S" : "N");
                else
                    return Degree.ToString().PadLeft(3, '0') + "°" + Minute.ToString("f5") + (negative ? "W" : "E");
            }

            // Any other unit falls back to decimal degrees with six decimals, left-padded with
            // zeros to a fixed width. For example, 31.25 as latitude becomes "000031.250000°N",
            // and 120.5125 as longitude becomes "0000120.512500°E".
            if (isLatitude)
                return value.ToString("00.000000").PadLeft(13, '0') + "°" + (negative ? "S" : "N");
            else
                return value.ToString("00.000000").PadLeft(14, '0') + "°" + (negative ? "W" : "E");
        }

        /// <summary>
        /// 转化称度°格式
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToFormatAngle(double value, CoordUnits unit)
        {
            // The sign is discarded and no hemisphere letter or degree padding is added. Otherwise
            // the split and carry work as in ToFormatCoord, except that DMS seconds use eight
            // decimals.
            value = Math.Abs(value);
            value = Math.Round(value, 10);
            if (unit == CoordUnits.typeDMS)
            {
                double Second;
                int Degree, Minute;
                Degree = (int)value;//提取整数部分
                Minute = (int)((value - Degree) * 60);//得出分部分临时值
                Second = ((value - Degree) * 60 - Minute) * 60;//得出秒部分临时值

                if (Math.Round(Second, 5) >= 60) //分、秒进位
                {
                    Minute += 1;
                    Second = 0;
                }
                if (Minute >= 60) //分、秒进位
                {
                    Degree += 1;
                    Minute = 0;
                }
                return Degree + "°" + Minute + "'" + Second.ToString("f8") + "\"";
            }
            else if (unit == CoordUnits.typeDM)
            {
                double Minute;
                int Degree;
                Degree = (int)value;//提取整数部分
                Minute = (value - Degree) * 60;//得出分部分

                if (Math.Round(Minute, 5) >= 60) //分进位
                {
                    Degree += 1;
                    Minute = 0;
                }
                return Degree + "°" + Minute.ToString("f5") + "'";

            }

            // The fallback for other units is decimal degrees with two decimals.
            return value.ToString("f2") + "°";
        }

        /// <summary>
        /// 把米/秒度量的速度转成不同的速度单位显示字符串，如：速度单位kn，则8米/秒为地速为15kn
        /// </summary>
        /// <param name="value">速度原始值，单位为米/秒</param>
        /// <param name="unit">需要转换单位</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToFormatSpeed(double value, SpeedUnits unit)
        {
            string str = "";
            switch (unit)
            {
                case SpeedUnits.Kn:
                    // The factor is 3600/1852, which turns m/s into knots, so 8 m/s gives 15.55…
                    // and prints "15.6". The suffixes come from the resource file.
                    str = (value * 1.9438444924406046).ToString("f1") + TelveVik.Properties.Resources.SpeedUnitKnots;
                    break;
                case SpeedUnits.kmh:
                    // 3.6 is 3600/1000, so 10 m/s prints "36.0".
                    str = (value * 3.6).ToString("f1") + TelveVik.Properties.Resources.SpeedUnitKmh;
                    break;
                default:
                    // Every other unit shows the metre-per-second value unchanged.
                    str = value.ToString("f1") + TelveVik.Properties.Resources.SpeedUnitMetresPerSecond;
                    break;
            }
            return str;
        }

        /// <summary>
        /// 把时间格式化显示
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToDateTime(DateTime time)
        {
            // The default DateTime (year 1, midnight) counts as unset and shows as "--".
            if (time.Equals(new DateTime()))
                return "--";
            // No field is zero-padded, and seconds carry milliseconds as a fraction, so 5 s 250 ms
            // prints "5.25". That fraction uses the current culture's default double formatting.
            return (time.Year.ToString() + "/" + time.Month.ToString() + "/" + time.Day.ToString() + " " + time.Hour.ToString() + ":" + time.Minute + ":" +
                   (time.Second + (double)time.Millisecond / 1000).ToString());
        }


        /// <summary>
        /// The input is in square metres. For nm² it is divided by 1852 twice, so 3429904 m² gives
        /// "1.00 nm²"; km² divides by a million, and any other unit prints square metres.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToFormatArea(double value, AreaUnits unit)
        {
            string str = "";
            switch (unit)
            {
                case AreaUnits.nm2:
                    value = value / 1852 / 1852;
                    str = value.ToString("f2") + " nm²";
                    break;
                case AreaUnits.km2:
                    value = value / 1000000;
                    str = value.ToString("f2") + " km²";
                    break;
                default:
                    str = value.ToString("f2") + " m²";
                    break;
            }
            return str;
        }
    }
}
