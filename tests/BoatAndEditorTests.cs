using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelveVik.Controls;
using TelveVik.FunctionClass;
using Xunit;

namespace TelveVik.Tests
{
    public class HeightEditTests
    {
        static void Mouse(Control c, string method, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        static HeightDepthCorrection[] Stations(int n)
        {
            return Enumerable.Range(0, n).Select(i => new HeightDepthCorrection { Number = i, Height = 1.0, Depth = 3.0 }).ToArray();
        }

        [Fact]
        public void DraggingAPointSetsItsCorrection()
        {
            using (var form = new Form { ClientSize = new System.Drawing.Size(421, 421) })
            {
                var editor = new UserHeightEdit { Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                form.Show();
                var data = Stations(10);
                editor.PointsData = data;
                Application.DoEvents();
                var edit = editor.Controls.OfType<HeightEdit>().Single();
                Range r = edit.RulerRange;
                Assert.Equal(-5.0, r.Min);
                Assert.Equal(5.0, r.Max);
                int h = edit.Height;
                int y = h - (int)(h / 10.0 * (1.0 + 5.0));   // corrected height 1.0 of station 2
                Mouse(edit, "OnMouseDown", 40, y);
                Mouse(edit, "OnMouseMove", 40, h / 2);      // drag to height 0
                Mouse(edit, "OnMouseUp", 40, h / 2);
                Assert.Equal(-1.0, data[2].HeightCorrection, 1);
                Assert.Equal(0.0, data[1].HeightCorrection);
                Mouse(edit, "OnMouseMove", 20, 0);          // not dragging any more
                Assert.Equal(0.0, data[1].HeightCorrection);
                form.Close();
            }
        }

        [Fact]
        public void ZoomAndScrollMoveTheRuler()
        {
            using (var editor = new UserHeightEdit())
            {
                editor.PointsData = Stations(30);
                var edit = editor.Controls.OfType<HeightEdit>().Single();
                editor.ZoomOut(true);
                Assert.Equal(15.0, edit.RulerRange.Max - edit.RulerRange.Min, 6);
                editor.ZoomIn(false);
                Assert.Equal(30, edit.HorizontalScale);
                editor.Controls.OfType<VScrollBar>().Single().Value = 100;
                Assert.Equal(-100.0, (edit.RulerRange.Max + edit.RulerRange.Min) / 2, 6);
                editor.Controls.OfType<HScrollBar>().Single().Value = 7;
                Assert.Equal(7, edit.StartNumber);
                for (int i = 0; i < 25; i++) editor.ZoomOut(true);
                Assert.True(edit.RulerRange.Max <= 10000 && edit.RulerRange.Min >= -10000);
            }
        }

        [Theory]
        [InlineData(-50000, 50000, -10000, 10000)]
        [InlineData(0, 10, 0, 10)]
        [InlineData(1, 2, -2, 2)]
        public void RulerRangeKeepsItsLimits(double min, double max, double expMin, double expMax)
        {
            using (var edit = new HeightEdit())
            {
                edit.RulerRange = new Range(min, max);
                Assert.Equal(expMin, edit.RulerRange.Min);
                Assert.Equal(expMax, edit.RulerRange.Max);
            }
        }
    }

    public class CurveFitTests
    {
        static readonly double[] Series = { 1, 2, 3, 10, 5, 6, 7 };

        [Fact]
        public void MedianFilterSkipsMissingValues()
        {
            double[] input = { 1, 2, 0, 9, 4, 5 };
            var output = new double[input.Length];
            CurveFit.midfilter(input, 1, ref output);
            Assert.Equal(new double[] { 1, 2, 2, 4, 5, 5 }, output);
        }

        [Fact]
        public void WeightedAverageWeightsByRank()
        {
            var output = new double[Series.Length];
            CurveFit.WeightedAverage(Series, 2, ref output);
            Assert.Equal(new double[] { 1, 2, 3.25, 4.75, 6, 6, 7 }, output);
        }

        [Fact]
        public void StatisticMethodReplacesOutliersOnly()
        {
            var output = new double[Series.Length];
            CurveFit.StatisticMethod(Series, 2, 1.0, ref output);
            Assert.Equal(new double[] { 1, 2, 3, 4.75, 6, 6, 7 }, output);
        }
    }

    public class PointFileTests
    {
        static PointNED[] Points()
        {
            return new[]
            {
                new PointNED { Code = 1, X = 3320113.398, Y = 500123.456, Depth = 12.34, Time = new DateTime(2024, 5, 6) },
                new PointNED { Code = 2, X = 3320120.5, Y = 500130.25, Depth = -0.5, Time = new DateTime(2024, 5, 6) },
            };
        }

        [Theory]
        [InlineData("dat")]
        [InlineData("xyz")]
        [InlineData("dep")]
        public void PointFileRoundTrips(string kind)
        {
            string path = Path.Combine(Path.GetTempPath(), "tvk_points_" + Guid.NewGuid().ToString("N") + "." + kind);
            try
            {
                var pts = Points();
                bool ok = kind == "dat" ? ProjectMapFile.WriteDatFile(path, pts)
                        : kind == "xyz" ? ProjectMapFile.WriteXyzFile(path, pts)
                        : ProjectMapFile.WriteDepFile(path, pts);
                Assert.True(ok);
                var back = kind == "dat" ? ProjectMapFile.ReadDatFile(path)
                         : kind == "xyz" ? ProjectMapFile.ReadXyzFile(path)
                         : ProjectMapFile.ReadDepFile(path);
                Assert.Equal(pts.Length, back.Length);
                for (int i = 0; i < pts.Length; i++)
                {
                    Assert.Equal(pts[i].Code, back[i].Code);
                    Assert.Equal(pts[i].X, back[i].X, 3);
                    Assert.Equal(pts[i].Y, back[i].Y, 3);
                    Assert.Equal(pts[i].Depth, back[i].Depth, 2);
                }
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void EpsAndEncFilesHoldEachPoint()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tvk_eps_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var pts = Points();
                string p1 = Path.Combine(dir, "a.eps"), p2 = Path.Combine(dir, "b.eps"), p3 = Path.Combine(dir, "a.enc"), p4 = Path.Combine(dir, "b.enc");
                Assert.True(ProjectMapFile.WriteEps1File(p1, pts));
                Assert.True(ProjectMapFile.WriteEps2File(p2, pts));
                Assert.True(ProjectMapFile.WriteEnc1File(p3, pts));
                Assert.True(ProjectMapFile.WriteEnc2File(p4, pts));
                Assert.Equal(",,,,,,,,,,,,,,,3320113.398,500123.456,12.340,", File.ReadAllLines(p1)[0]);
                Assert.Equal(",,,,,,,,,,,,,,,3320113.398,500123.456,-12.340,", File.ReadAllLines(p2)[0]);
                Assert.Equal(new[] { "POSITIONS", ",,,,,,,,,,,,,,,3320113.398,500123.456,-12.340,2024-5-6", ",,,,,,,,,,,,,,,3320120.500,500130.250,.500,2024-5-6" }, File.ReadAllLines(p3));
                Assert.Equal(",,,,,,,,,,,,,,,3320120.500,500130.250,-.500,2024-5-6", File.ReadAllLines(p4)[2]);
            }
            finally { Directory.Delete(dir, true); }
        }
    }

    public class HexTextBoxTests
    {
        [Fact]
        public void HexBoxJoinsItsContainerAndTakesText()
        {
            var container = new Container();
            var box = new HexTextBox(container) { IsHexMode = true };
            int changed = 0;
            box.TextChanged += (s, e) => changed++;
            box.Text = "0A1B";
            Assert.Equal(1, changed);
            Assert.Same(box, container.Components.Cast<IComponent>().Single());
            container.Dispose();
            Assert.True(box.IsDisposed);
        }
    }
}
