/*
 * Tests the program's editing controls and file helpers through xUnit: the height-correction
 * editor (UserHeightEdit around a HeightEdit), the smoothing filters of CurveFit, the point-file
 * writers and readers of ProjectMapFile, HexTextBox's place in a component container, and the
 * reading, saving, rescaling and drawing of boat outlines in BoatShape. Tests that touch files
 * write to a uniquely named temporary file or folder and remove it in a finally block, so a failed
 * assertion still cleans up. The editor tests drive the protected mouse handlers by reflection to
 * simulate a drag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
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
        /// <summary>
        /// Calls a protected mouse handler of Control by reflection with a single left-button click
        /// at (x, y), so a press, move and release can be replayed without real input; a misspelt
        /// method name gives null from GetMethod and a NullReferenceException.
        /// </summary>
        static void Mouse(Control c, string method, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Stations numbered 0 to n−1, each with Height 1.0 and Depth 3.0; their HeightCorrection
        /// keeps its default, which the drag test expects to read as 0.0 on untouched stations.
        /// </summary>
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
                // Lets the shown form handle its queued layout and paint messages so the inner
                // HeightEdit has its final size before its Height is read.
                Application.DoEvents();
                var edit = editor.Controls.OfType<HeightEdit>().Single();
                Range r = edit.RulerRange;
                Assert.Equal(-5.0, r.Min);
                Assert.Equal(5.0, r.Max);
                int h = edit.Height;
                // With the ruler at −5 to 5 over h pixels, a value v sits at y = h − h/10·(v + 5);
                // v = 1.0 gives h − 0.6h, so a height of 400 puts the press at y = 160.
                int y = h - (int)(h / 10.0 * (1.0 + 5.0));   // corrected height 1.0 of station 2
                Mouse(edit, "OnMouseDown", 40, y);
                Mouse(edit, "OnMouseMove", 40, h / 2);      // drag to height 0
                Mouse(edit, "OnMouseUp", 40, h / 2);
                // Moving from 1.0 to the middle row (value 0) must store a correction of −1.0 on
                // station 2, to one decimal place, and leave neighbouring station 1 at zero.
                Assert.Equal(-1.0, data[2].HeightCorrection, 1);
                Assert.Equal(0.0, data[1].HeightCorrection);
                Mouse(edit, "OnMouseMove", 20, 0);          // not dragging any more
                // Station 1 keeps zero after this move, which shows that the release ended the
                // drag.
                Assert.Equal(0.0, data[1].HeightCorrection);
                form.Close();
            }
        }

        [Fact]
        public void ZoomAndScrollMoveTheRuler()
        {
            // The editor is never shown, so zoom and scroll must work on a control with its
            // default size and no form.
            using (var editor = new UserHeightEdit())
            {
                editor.PointsData = Stations(30);
                var edit = editor.Controls.OfType<HeightEdit>().Single();
                editor.ZoomOut(true);
                Assert.Equal(15.0, edit.RulerRange.Max - edit.RulerRange.Min, 6);
                editor.ZoomIn(false);
                Assert.Equal(30, edit.HorizontalScale);
                // A vertical scroll value of 100 must centre the ruler at −100: the scroll value
                // and the ruler centre move in opposite directions.
                editor.Controls.OfType<VScrollBar>().Single().Value = 100;
                Assert.Equal(-100.0, (edit.RulerRange.Max + edit.RulerRange.Min) / 2, 6);
                // The horizontal scroll value becomes the number of the first station shown.
                editor.Controls.OfType<HScrollBar>().Single().Value = 7;
                Assert.Equal(7, edit.StartNumber);
                // Twenty-five more zoom-outs must not push the ruler past ±10000, the same bounds
                // that RulerRangeKeepsItsLimits expects the setter to enforce.
                for (int i = 0; i < 25; i++) editor.ZoomOut(true);
                Assert.True(edit.RulerRange.Max <= 10000 && edit.RulerRange.Min >= -10000);
            }
        }

        [Fact]
        public void LegendStaysInAnEditorPlacedAwayFromTheCornerAndZeroSizeIsTaken()
        {
            // The control sits at (100,100) but is drawn into a bitmap at (0,0), so its legend
            // must be placed in the control's own coordinates and not shifted by Location.
            using (var edit = new HeightEdit { Location = new Point(100, 100), Size = new Size(300, 200) })
            using (var bmp = new Bitmap(300, 200))
            {
                edit.DrawToBitmap(bmp, new Rectangle(0, 0, 300, 200));
                Color c = bmp.GetPixel(20, 150);            // dark-green legend line at Height - 50
                // The colour check is loose, requiring strong green with little red or blue so
                // that shaded edge pixels still pass; the message shows the colour that was read
                // when the check fails.
                Assert.True(c.G > 80 && c.R < 40 && c.B < 40, c.ToString());
                // No assertion follows: the test passes when shrinking to zero size and redrawing
                // throw nothing.
                edit.Size = Size.Empty;                     // docked in a minimised form
                edit.Redraw(true);                          // its buffers are still there
            }
        }

        /// <summary>
        /// A range wider than ±10000 is cut to ±10000, 0 to 10 is kept as it is, and 1 to 2 comes
        /// back as −2 to 2, so a narrow range is widened rather than kept.
        /// </summary>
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
        /// <summary>
        /// A steady run from 1 to 7 with the outlier 10 in place of 4, shared by the smoothing
        /// tests so their outputs can be compared.
        /// </summary>
        static readonly double[] Series = { 1, 2, 3, 10, 5, 6, 7 };

        [Fact]
        public void MedianFilterSkipsMissingValues()
        {
            double[] input = { 1, 2, 0, 9, 4, 5 };
            var output = new double[input.Length];
            CurveFit.midfilter(input, 1, ref output);
            // The 0 at index 2 comes out as 2 and the 9 at index 3 as 4, so a 0 is passed over as
            // missing rather than counted as a value; the end values 1 and 5 are kept.
            Assert.Equal(new double[] { 1, 2, 2, 4, 5, 5 }, output);
        }

        [Fact]
        public void WeightedAverageWeightsByRank()
        {
            var output = new double[Series.Length];
            CurveFit.WeightedAverage(Series, 2, ref output);
            // The first two values and the last are kept; 3 becomes 3.25, the outlier 10 becomes
            // 4.75, and 5 becomes 6.
            Assert.Equal(new double[] { 1, 2, 3.25, 4.75, 6, 6, 7 }, output);
        }

        [Fact]
        public void StatisticMethodReplacesOutliersOnly()
        {
            var output = new double[Series.Length];
            CurveFit.StatisticMethod(Series, 2, 1.0, ref output);
            // Only the outlier at index 3 changes, and to the same 4.75 that WeightedAverage gives
            // there; the 3 and the 5 that WeightedAverage moved stay as they were.
            Assert.Equal(new double[] { 1, 2, 3, 4.75, 6, 6, 7 }, output);
        }
    }

    public class PointFileTests
    {
        /// <summary>
        /// Two points, one with a negative depth, so that the sign and the decimal places of X, Y
        /// and depth are all checked.
        /// </summary>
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
            // The name is unique for each run so that parallel or leftover files cannot clash, and
            // the file is deleted in finally even when an assertion fails.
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
                    // The round trip is checked to three decimals for X and Y and two for depth,
                    // as the files hold them.
                    Assert.Equal(pts[i].X, back[i].X, 3);
                    Assert.Equal(pts[i].Y, back[i].Y, 3);
                    Assert.Equal(pts[i].Depth, back[i].Depth, 2);
                }
                if (kind == "xyz") // columns apart by several spaces or a tab
                {
                    File.WriteAllText(path, "500123.456  3320113.398\t12.340\n");
                    // X is read from the second column, so an xyz line is read as Y, X, depth,
                    // with any run of spaces or a tab between columns.
                    Assert.Equal(3320113.398, ProjectMapFile.ReadXyzFile(path)[0].X);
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
                // Each eps and enc line is fifteen empty fields followed by X and Y to three
                // decimals, then the depth; Eps1 keeps the sign of the depth and Eps2 negates it.
                Assert.Equal(",,,,,,,,,,,,,,,3320113.398,500123.456,12.340,", File.ReadAllLines(p1)[0]);
                Assert.Equal(",,,,,,,,,,,,,,,3320113.398,500123.456,-12.340,", File.ReadAllLines(p2)[0]);
                // An enc file starts with a POSITIONS line, and each point ends with its date
                // without leading zeros. Enc1 negates the depth and drops the leading zero, so
                // −0.5 becomes .500; Enc2 keeps the sign and writes −.500.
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
            // Passing the container to the constructor must add the box as that container's only
            // component, so disposing the container also disposes the box.
            var box = new HexTextBox(container) { IsHexMode = true };
            int changed = 0;
            box.TextChanged += (s, e) => changed++;
            box.Text = "0A1B";
            // Setting Text must raise TextChanged exactly once.
            Assert.Equal(1, changed);
            Assert.Same(box, container.Components.Cast<IComponent>().Single());
            container.Dispose();
            Assert.True(box.IsDisposed);
        }
    }
}

namespace TelveVik.Tests
{
    using System.Drawing;
    using Collector;

    public class BoatShapeTests
    {
        /// <summary>
        /// File.Delete on a path that does not exist does not throw, so the finally blocks also
        /// clean up after a test that failed before writing.
        /// </summary>
        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), "tvk_boat_" + Guid.NewGuid().ToString("N") + ext);

        /// <summary>
        /// A minimal DXF of code and value line pairs: a layer table defining layer HULL with
        /// colour index 5, then a LINE and an LWPOLYLINE on HULL and an old-style POLYLINE with
        /// VERTEX entries on layer 0. The results are expected in the order LINE, POLYLINE,
        /// LWPOLYLINE, which is not the order of the file.
        /// </summary>
        const string Dxf = "0\nSECTION\n2\nTABLES\n0\nTABLE\n2\nLAYER\n0\nLAYER\n2\nHULL\n62\n5\n0\nENDTAB\n0\nENDSEC\n"
            + "0\nSECTION\n2\nENTITIES\n"
            + "0\nLINE\n8\nHULL\n10\n1.5\n20\n0\n30\n0\n11\n1.5\n21\n10\n31\n0\n"
            + "0\nLWPOLYLINE\n8\nHULL\n90\n3\n70\n0\n10\n0\n20\n0\n10\n3\n20\n0\n10\n3\n20\n8\n"
            + "0\nPOLYLINE\n8\n0\n66\n1\n0\nVERTEX\n8\n0\n10\n0\n20\n8\n0\nVERTEX\n8\n0\n10\n1.5\n20\n10\n0\nSEQEND\n"
            + "0\nENDSEC\n0\nEOF\n";

        [Fact]
        public void OutlineFromDxfTakesXAsEastAndLayerColour()
        {
            string dxf = Temp(".dxf"), own = Temp(".txt");
            try
            {
                File.WriteAllText(dxf, Dxf);
                BoatObject[] boat = BoatShape.GetDataFromDxf(dxf);
                Assert.Equal(3, boat.Length);
                var line = (BoatLine)boat[0];
                // Colour index 5 of layer HULL is expected as pure blue on the line that names
                // that layer.
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), line.Color.ToArgb());
                // DXF x (code 10) becomes dEast and y (code 20) becomes dNorth: the LINE from
                // (1.5, 0) to (1.5, 10) gives north 0 and 10 and east 1.5 both times.
                Assert.Equal(new[] { 0.0, 10.0 }, line.Points.Select(p => p.dNorth));
                Assert.Equal(new[] { 1.5, 1.5 }, line.Points.Select(p => p.dEast));
                Assert.Equal(new[] { 8.0, 10.0 }, ((BoatLine)boat[1]).Points.Select(p => p.dNorth));
                Assert.Equal(new[] { 0.0, 3.0, 3.0 }, ((BoatLine)boat[2]).Points.Select(p => p.dEast));

                Assert.True(BoatShape.SaveFile(own, boat));
                var back = BoatShape.ReadFile(own);
                Assert.Equal(boat.Select(b => ((BoatLine)b).Points.Length), back.Select(b => ((BoatLine)b).Points.Length));
                Assert.Equal(((BoatLine)boat[2]).Points, ((BoatLine)back[2]).Points);
                Assert.Equal(line.Color.ToArgb(), back[0].Color.ToArgb());
                // A DXF path that was never written gives null rather than an exception.
                Assert.Null(BoatShape.GetDataFromDxf(Temp(".dxf")));
            }
            finally { File.Delete(dxf); File.Delete(own); }
        }

        static BoatObject[] Sample()
        {
            return new BoatObject[]
            {
                new BoatPolygon { Points = new[] { new PointXY(100, 50), new PointXY(120, 53), new PointXY(100, 56) }, Color = Color.FromArgb(10, 20, 30) },
                new BoatLine { Points = new[] { new PointXY(110, 50), new PointXY(110, 56) } },
                new BoatCircle { CenterPoint = new PointXY(105, 53), Radius = 1 },
                new BoatRound { CenterPoint = new PointXY(115, 53), Radius = 0.5, Color = Color.FromArgb(0, 128, 0) },
                new BoatText { Point = new PointXY(102, 51), Context = "船首" },
            };
        }

        [Fact]
        public void OwnFileRoundTripsEveryKind()
        {
            string path = Temp(".txt");
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The program's own format must round-trip whatever the thread culture is; the old
            // culture is put back in finally so that later tests, which run one at a time, are not
            // affected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE"); // a comma as decimal separator
            try
            {
                var boat = Sample();
                Assert.True(BoatShape.SaveFile(path, boat));
                var back = BoatShape.ReadFile(path);
                Assert.Equal(boat.Select(b => b.GetType()), back.Select(b => b.GetType()));
                // The colours must survive for every kind, including those that were never set and
                // keep their default.
                Assert.Equal(boat.Select(b => b.Color.ToArgb()), back.Select(b => b.Color.ToArgb()));
                Assert.Equal(((BoatPolygon)boat[0]).Points, ((BoatPolygon)back[0]).Points);
                Assert.Equal(((BoatLine)boat[1]).Points, ((BoatLine)back[1]).Points);
                Assert.Equal(new PointXY(105, 53), ((BoatCircle)back[2]).CenterPoint);
                Assert.Equal(0.5, ((BoatRound)back[3]).Radius);
                Assert.Equal("船首", ((BoatText)back[4]).Context);
                Assert.Equal(new PointXY(102, 51), ((BoatText)back[4]).Point);
                File.WriteAllText(path, "NotABoat\n");
                // A file that does not hold a boat gives null.
                Assert.Null(BoatShape.ReadFile(path));
            }
            finally { File.Delete(path); System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void ResizedBoatFillsLengthAndWidthUnmirrored()
        {
            AreaRect r = BoatShape.GetRect(Sample());
            // The sample spans 100 to 120 on the first coordinate and 50 to 56 on the second, so
            // ToSouth is 100, ToNorth 120, ToEast the smaller 50 and ToWest 56; Height is 120 −
            // 100 = 20 and Width is 56 − 50 = 6.
            Assert.Equal(new[] { 100.0, 120.0, 50.0, 56.0 }, new[] { r.ToSouth, r.ToNorth, r.ToEast, r.ToWest });
            Assert.Equal(20.0, r.Height);
            Assert.Equal(6.0, r.Width);

            var boat = BoatShape.ResetBoatShape(Sample(), 10, 3);
            AreaRect s = BoatShape.GetRect(boat);
            Assert.Equal(new[] { 0.0, 10.0, 0.0, 3.0 }, new[] { s.ToSouth, s.ToNorth, s.ToEast, s.ToWest });
            // Resizing to length 10 and width 3 scales both axes by 0.5 (10/20 and 3/6) after
            // taking off the minimums 100 and 50: (120,53) becomes (10,1.5), (100,56) becomes
            // (0,3), the text point (102,51) becomes (1,0.5), and the circle's radius 1 becomes
            // 0.5.
            Assert.Equal(new[] { new PointXY(0, 0), new PointXY(10, 1.5), new PointXY(0, 3) }, ((BoatPolygon)boat[0]).Points);
            Assert.Equal(0.5, ((BoatCircle)boat[2]).Radius);
            Assert.Equal(new PointXY(1, 0.5), ((BoatText)boat[4]).Point);
            // A length of zero gives null instead of a boat.
            Assert.Null(BoatShape.ResetBoatShape(Sample(), 0, 3));
        }

        [Fact]
        public void DrawPlacesTheOutlineThroughTheLayer()
        {
            var boat = new BoatObject[]
            {
                new BoatLine { Points = new[] { new PointXY(0, 0), new PointXY(0, 8) } },
                new BoatRound { CenterPoint = new PointXY(4, 0), Radius = 1 },
            };
            // A point maps to screen x = 50 + 5·second coordinate and screen y = 50 − 5·first
            // coordinate, so the first coordinate points up the screen.
            var layer = new CoordinateLayer { ScreenOrigin = new PointF(50, 50), Scale = 5 };
            using (var bmp = new Bitmap(100, 100))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    BoatShape.DrawBoatShape(g, boat, layer, Color.Blue, 2f);
                }
                // Pixel (70,50) is second coordinate 4 on the line, which has no colour of its own
                // and is expected in Color.Blue, the colour passed to DrawBoatShape.
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(70, 50).ToArgb());
                // The round with no colour set is centred at first coordinate 4, which maps to
                // screen y = 50 − 20 = 30, and is expected to be red there.
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(50, 30).ToArgb());
                // Nothing is drawn below and to the left of the origin, so that pixel keeps the
                // white background.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(30, 70).ToArgb());
            }
        }
    }
}
