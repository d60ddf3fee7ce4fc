/*
 * Reads projection parameters from a DXF-style text file and turns grid north/east into
 * latitude/longitude through CoordConvert. If no value is loaded, the defaults of 114° and 500000
 * m stay in place.
 */
using System;
using System.Globalization;
using System.IO;
using TelveVik.FunctionClass;

namespace TelveVik.DataSturct
{
    /// <summary>
    /// 工程坐标系：工程网格坐标 → WGS-84
    /// 参数文件为 DXF（航道坝体.dam 的副本），HEADER 中可带
    /// $CENTRALMERIDIAN（中央子午线，度）与 $FALSEEASTING（东偏移，米），组码 40
    /// </summary>
    public class TalsaTecCoord
    {
        public double CentralMeridian = 114.0;
        public double FalseEasting = 500000.0;

        public bool LoadParam(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch
            {
                return false;
            }
            // The loop looks for a name line, a group-code line "40" and a number line. The bound
            // i + 2 keeps the two lookahead lines inside the array. A later match overwrites an
            // earlier one, and a line that does not parse is skipped. The method returns false
            // only when the file cannot be read.
            for (int i = 0; i + 2 < lines.Length; i++)
            {
                string name = lines[i].Trim();
                if ((name == "$CENTRALMERIDIAN" || name == "$FALSEEASTING") && lines[i + 1].Trim() == "40"
                    && double.TryParse(lines[i + 2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
                {
                    if (name == "$CENTRALMERIDIAN") CentralMeridian = v; else FalseEasting = v;
                }
            }
            return true;
        }

        public bool xyhtoBLH(double N, double E, double h, ref double B, ref double L, ref double H)
        {
            // The false easting is removed first, so E = 512345.6 passes 12345.6. The height is
            // copied through unchanged, and the method always returns true.
            Collector.PointXY bl = new CoordConvert(CentralMeridian).xyToBL(N, E - FalseEasting);
            B = bl.dNorth;
            L = bl.dEast;
            H = h;
            return true;
        }
    }
}
