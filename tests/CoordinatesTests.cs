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
            string dir = Path.Combine(Path.GetTempPath(), "coordtests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        // J8: Gauss-Krüger both ways against known values (L0 = 117°)
        [Theory]
        [InlineData(30.0, 117.0, 3320113.398, 0.000)]
        [InlineData(30.0, 120.0, 3323905.467, 289525.463)]
        [InlineData(-30.0, 114.0, -3323905.467, -289525.463)]
        public void ProjectionBothWaysGivesKnownValues(double b, double l, double n, double e)
        {
            var conv = new CoordConvert(117);
            var xy = conv.BLtoxy(b, l);
            Assert.Equal(n, xy.dNorth, 3);
            Assert.Equal(e, xy.dEast, 3);
            var bl = conv.xyToBL(xy.dNorth, xy.dEast);
            Assert.Equal(b, bl.dNorth, 9);
            Assert.Equal(l, bl.dEast, 9);
        }

        // J8: the project grid (false easting, central meridian from the parameter file) to WGS-84
        [Fact]
        public void ProjectGridToWgs84UsesLoadedParameters()
        {
            string path = TempFile("dam.dxf");
            File.WriteAllText(path, "0\nSECTION\n2\nHEADER\n9\n$CENTRALMERIDIAN\n40\n117.0\n9\n$FALSEEASTING\n40\n500000\n0\nENDSEC\n0\nEOF\n");
            var coord = new TalsaTecCoord();
            Assert.True(coord.LoadParam(path));
            double B = 0, L = 0, H = 0;
            coord.xyhtoBLH(3323905.467, 789525.463, 12.5, ref B, ref L, ref H);
            Assert.Equal(30.0, B, 7);
            Assert.Equal(120.0, L, 7);
            Assert.Equal(12.5, H);
            Assert.False(coord.LoadParam(path + ".missing"));
        }
    }
}
