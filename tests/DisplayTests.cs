/*
 * Tests the chart viewer, its stacked list, the scroll strip and the mark, line-style and colour
 * pickers. Small subclasses expose each control's protected mouse handlers, so input is simulated
 * by direct calls. Drawing is checked by counting pixels of a colour class: series and title in
 * BackgroundImage, the measuring overlay in Image. The viewer tests depend on the fixed layout
 * NewViewer gives, so canvas positions and pixels per unit can be worked out by hand.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TelveVik.Controls;
using Xunit;

namespace TelveVik.Tests
{
    /// <summary>Charts and pickers (J20-J25), driven through their own mouse handlers.</summary>
    public class DisplayTests
    {
        // Exposes the protected mouse entry points the way WinForms calls them.
        class Viewer : DrawViewer
        {
            /// <summary>
            /// A delta of 120 is one standard wheel notch.
            /// </summary>
            public void Wheel(int delta) => OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
            public void Down(PointF p) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, (int)p.X, (int)p.Y, 0));
            public void MoveTo(PointF p) => OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, (int)p.X, (int)p.Y, 0));
            public void ClickIt() => OnClick(EventArgs.Empty);
        }

        class Strip : ScrollBarViewer
        {
            /// <summary>
            /// y 30 is the middle of the 60-pixel strip used in these tests.
            /// </summary>
            public void Down(int x) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 30, 0));
            public void MoveTo(int x) => OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, 30, 0));
            public void Up(int x) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, 30, 0));
        }

        class Marks : MarkPicker
        {
            public void Down(int x, int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        class Lines : LineStylePicker
        {
            /// <summary>
            /// x is fixed at 10, because only the row decides the pick.
            /// </summary>
            public void Down(int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
        }

        // 440x340 with both rulers on each side: the canvas is 360x300 at (40, 20).
        static Viewer NewViewer(CoordModeType mode = CoordModeType.Pixel)
        {
            // The size is set before any data, so the canvas layout is already known when data
            // arrives.
            var v = new Viewer { Size = new Size(440, 340), CoordMode = mode };
            return v;
        }

        /// <summary>
        /// The rectangle is clipped to the bitmap, so a band near an edge cannot read outside it.
        /// </summary>
        static int Count(Bitmap b, Rectangle r, Func<Color, bool> match)
        {
            int n = 0;
            for (int x = Math.Max(0, r.Left); x < Math.Min(b.Width, r.Right); x++)
                for (int y = Math.Max(0, r.Top); y < Math.Min(b.Height, r.Bottom); y++)
                    if (match(b.GetPixel(x, y))) n++;
            return n;
        }

        /// <summary>
        /// The thresholds are loose so antialiased edge pixels still count; IsInk catches any dark
        /// drawing.
        /// </summary>
        static bool IsRed(Color c) => c.A > 0 && c.R > 200 && c.G < 80 && c.B < 80;
        static bool IsInk(Color c) => c.A > 0 && c.R < 100 && c.G < 100 && c.B < 100;

        [Fact]
        public void ChartShowsSeriesZoomsWithTheWheelAndMeasures()
        {
            using (var form = new Form { ClientSize = new Size(460, 360) })
            {
                var v = NewViewer();
                form.Controls.Add(v);
                form.Show();
                // The series goes into BackgroundImage; more than 100 red pixels inside the canvas
                // shows the line was drawn.
                v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 10) }, Color.Red, "深度");
                var pic = (Bitmap)v.BackgroundImage;
                Assert.True(Count(pic, new Rectangle(40, 20, 360, 300), IsRed) > 100);

                double h = v.HScale, vs = v.VScale;
                v.OperationMode = OperationModeType.ZoomBoth;
                // In ZoomBoth, one notch up multiplies both scales by 1.1.
                v.Wheel(120);
                Assert.Equal(h * 1.1, v.HScale, 3);
                Assert.Equal(vs * 1.1, v.VScale, 3);

                v.OperationMode = OperationModeType.Measure;
                v.Down(new PointF(20, 20));
                v.MoveTo(new PointF(200, 150));
                // A press and then a move in Measure mode draws a dark overlay into Image.
                Assert.True(Count((Bitmap)v.Image, new Rectangle(0, 0, 440, 340), IsInk) > 50);
                form.Close();
            }
        }

        [Theory]
        [InlineData(10f, 10.5f, 0f, 1f, CoordModeType.Pixel)]
        [InlineData(0f, 100f, 20f, 21.5f, CoordModeType.Pixel)]
        [InlineData(0f, 100f, 20f, 21.5f, CoordModeType.Geo)]
        public void RulersFinishForShortRangesAwayFromZero(float x0, float x1, float y0, float y1, CoordModeType mode)
        {
            // An exception on the worker thread would otherwise be lost, so it is captured and
            // checked after the join.
            Exception error = null;
            var t = new Thread(() =>
            {
                try { NewViewer(mode).SetDisplayData(new[] { new PointF(x0, y0), new PointF(x1, y1) }); }
                catch (Exception e) { error = e; }
            });
            // As a background thread, a ruler loop that never ends fails the test after the
            // timeout without keeping the process alive.
            t.IsBackground = true;
            t.Start();
            Assert.True(t.Join(20000), "ruler loop did not end");
            Assert.Null(error);
        }

        [Theory]
        [InlineData(CoordModeType.Pixel, 0f, 0f, 360f, 300f)]
        [InlineData(CoordModeType.Math, 0f, 300f, 360f, 0f)]
        [InlineData(CoordModeType.Geo, 0f, 300f, 360f, 0f)]
        public void DataFitTheCanvasInEachCoordinateMode(CoordModeType mode, float x0, float y0, float x1, float y1)
        {
            // Data 0..10 by 0..20 fills the 360 by 300 canvas, and positions are canvas-relative.
            // Pixel mode puts y = 0 at the top; Math and Geo flip y, so (0,0) lands at 300.
            var v = NewViewer(mode);
            v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 20) });
            Assert.Equal(new PointF(x0, y0), v.CoordToScreen(new PointF(0, 0)));
            PointF far = v.CoordToScreen(new PointF(10, 20));
            Assert.Equal(x1, far.X, 2);
            Assert.Equal(y1, far.Y, 2);
            PointF back = v.ScreenToCoord(v.CoordToScreen(new PointF(3, 7)));
            Assert.Equal(3, back.X, 3);
            Assert.Equal(7, back.Y, 3);
        }

        [Fact]
        public void MeasuredDistanceIsInDataUnitsInGeoMode()
        {
            // Same screen band, same data distance (3, 3): the two overlays must be the same picture.
            Bitmap Band(CoordModeType mode)
            {
                // 10 by 10 on the canvas is 36 px per x unit and 30 px per y unit, so dragging to
                // (108, 90) spans 3 by 3 units.
                var v = NewViewer(mode);
                v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 10) });
                v.OperationMode = OperationModeType.Measure;
                v.Down(new PointF(0, 0));
                v.MoveTo(new PointF(108, 90));
                return (Bitmap)v.Image;
            }
            Bitmap a = Band(CoordModeType.Pixel), b = Band(CoordModeType.Geo);
            Assert.True(Count(a, new Rectangle(0, 0, a.Width, a.Height), IsInk) > 50);
            // Every pixel must match, so Geo mode reports the same distance as Pixel mode.
            Assert.Equal(0, Enumerable.Range(0, a.Width * a.Height).Count(i => a.GetPixel(i % a.Width, i / a.Width) != b.GetPixel(i % a.Width, i / a.Width)));
        }

        [Fact]
        public void SegmentLeavingTheCanvasAfterZoomIsNotJoinedAcross()
        {
            var v = NewViewer();
            v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 5), new PointF(0, 10) }, Color.Red, "");
            v.HScale *= 2; // (10, 5) now lies at x = 720, right of the 360-px canvas
            var pic = (Bitmap)v.BackgroundImage;
            // At 72 px per x unit and 30 px per y unit, the line towards (10, 5) crosses canvas y
            // 35 to 40 for x 170 to 190, inside this band.
            Assert.True(Count(pic, new Rectangle(40 + 170, 20 + 30, 20, 30), IsRed) > 0);   // the line towards (10, 5)
            // This strip is where a direct line from (0,0) to (0,10) would run, through the middle
            // of the canvas height.
            Assert.Equal(0, Count(pic, new Rectangle(40, 20 + 120, 4, 60), IsRed));         // no shortcut (0,0)-(0,10)
        }

        [Fact]
        public void TitleIsDrawnAndRedrawnClean()
        {
            var v = NewViewer();
            v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 10) });
            // The band is the top-right title area; blank counts whatever dark pixels are already
            // there, as a baseline.
            var top = new Rectangle(340, 0, 100, 16);
            int blank = Count((Bitmap)v.BackgroundImage, top, IsInk);
            v.DisplayName = "WWWWWW";
            // InvalidateViewer renders BackgroundImage again, picking up the new name.
            v.InvalidateViewer();
            int once = Count((Bitmap)v.BackgroundImage, top, IsInk);
            Assert.True(once > blank);
            v.DisplayName = "";
            v.InvalidateViewer();
            // Returning to exactly the baseline shows no old title text is left behind.
            Assert.Equal(blank, Count((Bitmap)v.BackgroundImage, top, IsInk));
        }

        [Fact]
        public void DisplayRegionSetsTheView()
        {
            var v = NewViewer();
            v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 10) });
            // A region 4 wide and 5 high gives 90 px per x unit and 60 px per y unit, with (2, 3)
            // at the canvas top-left.
            v.DisplayRegion = new RectangleF(2, 3, 4, 5);
            Assert.Equal(360 / 4.0, v.HScale, 3);
            Assert.Equal(300 / 5.0, v.VScale, 3);
            Assert.Equal(new PointF(2, 3), v.ScreenToCoord(PointF.Empty));
        }

        [Theory]
        [InlineData(CoordModeType.Pixel)]
        [InlineData(CoordModeType.Math)]
        public void PixelTranslationMovesByThePixelDelta(CoordModeType mode)
        {
            var v = NewViewer(mode);
            // A 10-unit range over 360 px gives 36 px per unit, so a 36 px shift moves the point
            // under a fixed screen spot by 1 unit in x and not at all in y.
            v.SetDisplayData(new[] { new PointF(5, 5), new PointF(15, 15) });
            PointF before = v.ScreenToCoord(new PointF(100, 100));
            v.TranslationView(new PointF(36, 0), true); // 36 px = 1 unit
            PointF after = v.ScreenToCoord(new PointF(100, 100));
            Assert.Equal(before.X - 1, after.X, 3);
            Assert.Equal(before.Y, after.Y, 3);
        }

        [Theory]
        [InlineData(3f, 4f, 3f, 4f)]
        public void FlatSeriesGetAFiniteScale(float x0, float y0, float x1, float y1)
        {
            var v = NewViewer();
            // Two equal points give a zero range; the scales must still come out finite.
            v.SetDisplayData(new[] { new PointF(x0, y0), new PointF(x1, y1) });
            Assert.False(double.IsInfinity(v.HScale) || double.IsInfinity(v.VScale));
        }

        [Fact]
        public void LeavingMeasureStopsTheRubberBand()
        {
            var v = NewViewer();
            v.SetDisplayData(new[] { new PointF(0, 0), new PointF(10, 10) });
            v.OperationMode = OperationModeType.Measure;
            v.Down(new PointF(10, 10));
            // Leaving Measure mode in the middle of a drag means later moves draw nothing.
            v.OperationMode = OperationModeType.None;
            v.MoveTo(new PointF(200, 200));
            Assert.Equal(0, Count((Bitmap)v.Image, new Rectangle(0, 0, 440, 340), IsInk));
        }

        [Fact]
        public void StackedChartsKeepTheirPlacesAndAClickPicksTheCurrent()
        {
            using (var form = new Form { ClientSize = new Size(600, 600) })
            {
                var list = new DrawViewerList { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                Viewer top = NewViewer(), fill = NewViewer(), bottom = NewViewer();
                top.Height = bottom.Height = 150;
                list.AddViewer(top, DockStyle.Top);
                list.AddViewer(fill, DockStyle.Fill);
                list.AddViewer(bottom, DockStyle.Bottom);
                form.Show();
                list.PerformLayout();
                // The fill viewer has to sit between the top and bottom viewers after layout.
                Assert.True(fill.Top >= top.Bottom && fill.Bottom <= bottom.Top);

                fill.ClickIt();
                Assert.Same(fill, list.CurrentViewer);
                bottom.ClickIt();
                Assert.Same(bottom, list.CurrentViewer);
                // Clicking makes a viewer current and clears Checked on the previous one.
                Assert.False(fill.Checked);

                // After reordering and removing another viewer, the current one stays current.
                list.ChangeViewerIndex(bottom, -2);
                list.RemoveViewer(top);
                Assert.Same(bottom, list.CurrentViewer);
                Assert.Equal(3, list.Controls.Count); // fill, splitter, bottom

                list.AddViewer(top, DockStyle.Top); // bottom, fill, top
                fill.ClickIt();
                list.RemoveViewer(top); // not the current one: fill stays current
                Assert.Same(fill, list.CurrentViewer);
                list.RemoveViewer(bottom);
                list.RemoveViewer(fill); // the last one: nothing is current
                Assert.Null(list.CurrentViewer);
                form.Close();
            }
        }

        [Fact]
        public void DraggingTheStripWindowReportsTheRange()
        {
            var strip = new Strip();
            strip.Size = new Size(400, 60); // window: x 80, width 200
            // x runs from 0 to 100, so the 400-px strip maps 4 px to a unit; dragging 40 px moves
            // the 200-px window from 80 to 120, giving X = 30 and Width = 50.
            var ramp = Enumerable.Range(0, 101).Select(i => new PointF(i, i % 7)).ToArray();
            // Five copies of the same series are used.
            strip.DataList = Enumerable.Range(0, 5).Select(k => ramp).ToList(); // fifth series: colours wrap
            RectangleF got = RectangleF.Empty;
            strip.DataChangeF += r => got = r;
            strip.Down(180);
            strip.MoveTo(220);
            strip.Up(220);
            Assert.Equal(30, got.X, 3);
            Assert.Equal(50, got.Width, 3);
        }

        [Fact]
        public void StripWithASinglePointReportsAFiniteRange()
        {
            var strip = new Strip { Size = new Size(400, 60) };
            // Assigning an empty list must not throw; the event result is not checked here.
            strip.DataList = new System.Collections.Generic.List<PointF[]>(); // empty list: no exception
            RectangleF got = RectangleF.Empty;
            strip.DataChangeF += r => got = r;
            // The first series is empty, and the second has two equal points with zero range; the
            // reported range must still be positive and finite.
            strip.DataList = new[] { new PointF[0], new[] { new PointF(3, 4), new PointF(3, 4) } }.ToList(); // empty first series
            Assert.True(got.Width > 0 && got.Height > 0 && !float.IsInfinity(got.Width) && !float.IsInfinity(got.Height));
        }

        [Fact]
        public void MarkPickerPaintsBeforeItsFirstResizeAndPicksByClick()
        {
            var picker = new Marks();
            Assert.Equal(79, picker.ItemCount);
            using (var bmp = new Bitmap(100, 50))
                picker.DrawToBitmap(bmp, new Rectangle(0, 0, 100, 50));
            picker.Size = new Size(400, 320); // 40-px marks, 10 columns
            Image first = picker.Image;
            int picked = -1;
            picker.SelectIndexChanged += i => picked = i;
            // (130, 50) is column 130 / 40 = 3 and row 50 / 40 = 1, so the index is 1 × 10 + 3 =
            // 13.
            picker.Down(130, 50);
            Assert.Equal(13, picked);
            using (var bmp = new Bitmap(400, 320))
            {
                picker.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 320));
                // The band covers cell 13 (x 120 to 160, row 1 spans y 40 to 80), where a blue
                // highlight is expected.
                Assert.True(Count(bmp, new Rectangle(120, 42, 40, 36), c => c.B > 200 && c.R < 80) > 20);
            }
            picker.Size = new Size(400, 330);
            Assert.Throws<ArgumentException>(() => first.Width); // the old grid image is released
        }

        [Fact]
        public void LineStylePickerPicksARowAndRepaintsOnASetValue()
        {
            using (var form = new Form())
            {
                var picker = new Lines { Size = new Size(120, 96) };
                form.Controls.Add(picker);
                form.Show();
                object sender = null;
                // The event's sender is the picked index itself, not the control.
                picker.SelectIndexChanged += (s, e) => sender = s;
                picker.Down(50);
                // y 50 picks row 2.
                Assert.Equal(2, picker.SelectIndex);
                Assert.Equal(2, sender);
                bool repainted = false;
                picker.Invalidated += (s, e) => repainted = true;
                // Setting SelectIndex from code must invalidate the control so it repaints.
                picker.SelectIndex = 3;
                Assert.True(repainted);
                form.Close();
            }
        }

        [Fact]
        public void ColorPickerOffersSixteenColoursAndSelectsOne()
        {
            var picker = new ColorPicker();
            Assert.Equal(16, picker.Items.Count);
            Assert.Equal(Color.Green, picker.Color);
            // Color equality also compares whether a colour is named, so a bare ARGB value equals
            // Color.RoyalBlue only if the picker hands back its own named entry.
            picker.Color = Color.FromArgb(Color.RoyalBlue.ToArgb());
            Assert.Equal(Color.RoyalBlue, picker.Color);
        }
    }
}
