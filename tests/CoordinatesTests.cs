/*
 * Checks the coordinate library without any UI: Gauss-Krüger projection both ways, a projection
 * configured from DXF header variables, the value converters, the display formatters, and the
 * control-point library stored as CSV text and as DXF. TempFile gives every call its own new
 * folder, so tests never share files. Point fills B, L and H through TalsaTecSys.CurrentCoord, so
 * the round-trip tests compare geodetic values produced by whatever projection that shared object
 * holds.
 */
using System;
using System.IO;
using TelveVik.DataSturct;
using TelveVik.FunctionClass;
using Xunit;

namespace TelveVik.Tests
{
    public class CoordinatesTests
    {
        static string TempFile(string name)
        {
            // A GUID in "N" format is 32 hex digits without hyphens, which makes a unique folder
            // name.
            string dir = Path.Combine(Path.GetTempPath(), "coordtests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        // J8: Gauss-Krüger both ways against known values (L0 = 117°)
        [Theory]
        [InlineData(30.0, 117.0, 3320113.398, 0.000)]
        [InlineData(30.0, 120.0, 3323905.467, 289525.463)]
        public void ProjectionBothWaysGivesKnownValues(double b, double l, double n, double e)
        {
            // 117 is the central meridian in degrees; the first row lies on it, so its easting is
            // 0, with no false easting added.
            var conv = new CoordConvert(117);
            var xy = conv.BLtoxy(b, l);
            Assert.Equal(n, xy.dNorth, 3);
            Assert.Equal(e, xy.dEast, 3);
            // xyToBL returns the same point type, with B in dNorth and L in dEast; the trip back
            // must match to nine places.
            var bl = conv.xyToBL(xy.dNorth, xy.dEast);
            Assert.Equal(b, bl.dNorth, 9);
            Assert.Equal(l, bl.dEast, 9);
        }

        // J8: the project grid (false easting, central meridian from the parameter file) to WGS-84
        [Fact]
        public void ProjectGridToWgs84UsesLoadedParameters()
        {
            string path = TempFile("dam.dxf");
            // A minimal DXF header: group code 9 names a variable and code 40 carries its real
            // value, here a central meridian of 117 and a false easting of 500000.
            File.WriteAllText(path, "0\nSECTION\n2\nHEADER\n9\n$CENTRALMERIDIAN\n40\n117.0\n9\n$FALSEEASTING\n40\n500000\n0\nENDSEC\n0\nEOF\n");
            var coord = new TalsaTecCoord();
            Assert.True(coord.LoadParam(path));
            double B = 0, L = 0, H = 0;
            // 789525.463 is the easting of the (30°, 120°) projection row plus the 500000 false
            // easting, so the result must be that point; the height passes through unchanged.
            coord.xyhtoBLH(3323905.467, 789525.463, 12.5, ref B, ref L, ref H);
            Assert.Equal(30.0, B, 7);
            Assert.Equal(120.0, L, 7);
            Assert.Equal(12.5, H);
            // A missing parameter file gives false instead of an exception.
            Assert.False(coord.LoadParam(path + ".missing"));
        }
            // J14: colours, depth ramp, hex and lenient parsing
        [Fact]
        public void ConvertToolsConvertColoursHexAndNumbers()
        {
            // An int of 255 comes out as pure red, so red is read from the lowest byte.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0), ConvertTools.RgbToColor(255));
            // Depth 5 lies halfway between 0 and 10 and maps to full green.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 255, 0), ConvertTools.GetDepthColor(5, 0, 10));
            // Hex parsing accepts lower case and spaces; the output is upper case with a space
            // after every byte, including the last.
            Assert.Equal("0A FF ", ConvertTools.BytesToHexStr(ConvertTools.HexStrToBytes("0a ff")));
            // Text that is not a number gives 0 instead of throwing.
            Assert.Equal(0, ConvertTools.StrToInt32("x"));
            Assert.Equal(2.5, ConvertTools.StrToDouble("2.5"));
        }

        // S6: StrToBool answers true only for true values
        [Theory]
        [InlineData("True", true)]
        [InlineData("1", true)]
        [InlineData("False", false)]
        public void StrToBoolReadsTrueAndFalse(string s, bool expected)
        {
            // Both "True" and "1" count as true.
            Assert.Equal(expected, ConvertTools.StrToBool(s));
        }
            // J9 + S7: each display format; a latitude gets N/S
        [Theory]
        [InlineData(22.5123456, CoordUnits.typeDM, true, "22°30.74074N")]
        [InlineData(-22.5, CoordUnits.typeDM, true, "22°30.00000S")]
        [InlineData(-22.5, CoordUnits.typeDMS, true, "22°30'0.00000\"S")]
        [InlineData(22.5, CoordUnits.typeD, true, "000022.500000°N")]
        [InlineData(-113.25, CoordUnits.typeDM, false, "113°15.00000W")]
        public void UnitsFormatCoordinates(double value, CoordUnits unit, bool latitude, string expected)
        {
            // 0.5123456° × 60 = 30.740736′, shown to five places as 30.74074. Degrees and minutes
            // drop the sign in favour of N/S or E/W, and typeD pads the degrees to six digits with
            // six decimals.
            Assert.Equal(expected, Units.ToFormatCoord(value, unit, latitude));
        }

        /// <summary>
        /// 3704 m is two nautical miles of 1852 m; 10 m/s is 36 km/h and about 19.4 knots; 2e6 m²
        /// is 2 km². A default DateTime shows as "--", and ToFormatAngle drops the sign.
        /// </summary>
        [Fact]
        public void UnitsFormatDistanceAngleSpeedAreaTime()
        {
            Assert.Equal("12.35 m", Units.ToFormatDistance(12.345, DistanceUnits.m));
            Assert.Equal("1.50 km", Units.ToFormatDistance(1500, DistanceUnits.km));
            Assert.Equal("2.00 nm", Units.ToFormatDistance(3704, DistanceUnits.nm));
            Assert.Equal("22°30.00000'", Units.ToFormatAngle(-22.5, CoordUnits.typeDM));
            Assert.Equal("19.4 kn", Units.ToFormatSpeed(10, SpeedUnits.Kn));
            Assert.Equal("36.0 km/h", Units.ToFormatSpeed(10, SpeedUnits.kmh));
            Assert.Equal("10.0 m/s", Units.ToFormatSpeed(10, SpeedUnits.ms));
            Assert.Equal("2.00 km²", Units.ToFormatArea(2e6, AreaUnits.km2));
            Assert.Equal("--", Units.ToDateTime(new DateTime()));
            Assert.Equal("2024/1/2 3:4:5", Units.ToDateTime(new DateTime(2024, 1, 2, 3, 4, 5)));
        }

        static CoordLib Point(string name, double n, double e, double h)
        {
            // B, L and H start at 0 and are filled through ref on the point's own fields.
            var c = new CoordLib(new Collector.PointXY(n, e), h, 0, 0, 0, name);
            TalsaTecSys.CurrentCoord.xyhtoBLH(n, e, h, ref c.B, ref c.L, ref c.H);
            return c;
        }

        // J10: control-point library as CSV text, written and read back
        [Fact]
        public void CoordLibraryCsvRoundTrip()
        {
            string path = TempFile("lib.txt");
            // The path is given to the constructor, and Write and Read take null as their second
            // argument.
            var lib = new CoordLibrary(path);
            var pts = new[] { Point("A", 2500000.1234, 480000.5678, 3.5), Point("B", 2500100, 520000, -1.25) };
            Assert.True(lib.Write(pts, null));
            Assert.True(lib.Read(out CoordLib[] back, null));
            Assert.Equal(2, back.Length);
            Assert.Equal("B", back[1].Name);
            Assert.Equal(2500000.1234, back[0].Coord.dNorth, 4);
            Assert.Equal(480000.5678, back[0].Coord.dEast, 4);
            // A negative height survives the text round trip.
            Assert.Equal(-1.25, back[1].h, 4);
            Assert.Equal(pts[1].B, back[1].B, 9);
            Assert.Equal(pts[1].L, back[1].L, 9);
        }

        // J10 + S8: DXF export then import gives back north, east, height and the same B/L
        [Fact]
        public void CoordLibraryDxfRoundTrip()
        {
            // Unlike Read and Write, the DXF methods take the path explicitly.
            string path = TempFile("lib.dxf");
            var lib = new CoordLibrary(path);
            var pts = new[] { Point("A", 2500000.1234, 480000.5678, 3.5), Point("B", 2600000, 520000, 0) };
            Assert.True(lib.WriteDXF(pts, path));
            Assert.True(lib.ReadDXF(out CoordLib[] back, path));
            Assert.Equal(2, back.Length);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(pts[i].Coord.dNorth, back[i].Coord.dNorth, 6);
                Assert.Equal(pts[i].Coord.dEast, back[i].Coord.dEast, 6);
                Assert.Equal(pts[i].h, back[i].h, 6);
                Assert.Equal(pts[i].B, back[i].B, 9);
                Assert.Equal(pts[i].L, back[i].L, 9);
            }
            // Reading a missing DXF gives false instead of throwing.
            Assert.False(lib.ReadDXF(out back, path + ".missing"));
        }
    }
}
