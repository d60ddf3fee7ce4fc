/*
 * Wraps a HeightEdit drawing surface with a right-hand vertical scroll bar and a bottom horizontal
 * scroll bar. It turns scrolling, wheel and zoom input into changes of the surface's ruler range,
 * first shown point index, horizontal scale and depth offset. The vertical bar's value is the
 * negated centre of the ruler range, so scrolling pans heights and keeps the range's span. The
 * horizontal bar picks the first point index drawn. Each handler ends by calling Redraw(true) on
 * the surface.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TelveVik.Controls
{
    /// <summary>
    /// 垂直面编辑控件
    /// </summary>
    public class UserHeightEdit : UserControl
    {
        private IContainer components;
        private HScrollBar hScrollBarMain;
        private HeightEdit HeightEditControl;
        private VScrollBar vScrollBarMain;

        public bool DrawVerticalLine
        {
            get { return HeightEditControl.DrawVerticalLine; }
            set { HeightEditControl.DrawVerticalLine = value; }
        }

        public bool DrawRulurRangeLine
        {
            get { return HeightEditControl.DrawHorizontalLine; }
            set { HeightEditControl.DrawHorizontalLine = value; }
        }

        /// <summary>
        /// 点数据
        /// </summary>
        public HeightDepthCorrection[] PointsData
        {
            get { return HeightEditControl.PointsData; }
            set
            {
                HeightEditControl.PointsData = value;
                if (value.Length != 0)
                {
                    Range r = HeightEditControl.RulerRange;
                    // The view moves only when the first point lies outside the visible range; the
                    // bar value is its negated height, so height 250 gives -250, and
                    // vScrollBarMain_ValueChanged then centres the ruler on 250. Heights beyond
                    // the bar's -1000..1000 leave the view as it was.
                    if (value[0].Height < r.Min || value[0].Height > r.Max)
                    {
                        int scrollValue = (int)(-value[0].Height);
                        if (scrollValue >= vScrollBarMain.Minimum &&
                            scrollValue <= vScrollBarMain.Maximum)
                        {
                            vScrollBarMain.Value = scrollValue;
                        }
                    }
                    hScrollBarMain.Minimum = 0;
                    // Maximum is the last point index, so 10 points give a bar running 0..9.
                    hScrollBarMain.Maximum = value.Length - 1;
                    hScrollBarMain.Value = 0;
                    // The offset starts as the first point's height plus depth, e.g. 12.5 + 3 =
                    // 15.5, and DepthUp/DepthDown then shift it by one unit.
                    HeightEditControl.DepthOffset 
                        = value[0].Height + value[0].Depth;
                }
                HeightEditControl.Redraw(true);
                Refresh();
            }
        }

        public UserHeightEdit()
        {
            InitializeComponent();
            // The starting ruler keeps the span HeightEdit begins with but is centred on the
            // negated scroll value, the same mapping vScrollBarMain_ValueChanged applies later.
            Range r = HeightEditControl.RulerRange;
            double offset = (r.Max - r.Min) / 2.0;
            r.Max = -vScrollBarMain.Value + offset;
            r.Min = -vScrollBarMain.Value - offset;
            HeightEditControl.RulerRange = r;
            HeightEditControl.MouseWheel += 
                new MouseEventHandler(HeightEditControl_MouseWheel);
            HeightEditControl.MouseMove += 
                new MouseEventHandler(UserHeightEdit_MouseMove);
        }

        private void UserHeightEdit_MouseMove(object sender, MouseEventArgs e)
        {
            // Re-raises mouse moves over the surface as this control's MouseMove, so handlers
            // attached to UserHeightEdit receive them.
            this.OnMouseMove(e);
        }

        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="vertical"></param>
        public void ZoomIn(bool vertical)
        {
            // Vertical zoom divides the span by 1.5 about its midpoint, so -100..100 becomes about
            // -66.7..66.7; horizontal zoom multiplies the scale and truncates it to an int, so 20
            // becomes 30.
            if (vertical)
            {
                Range r = HeightEditControl.RulerRange;
                double offset = r.Max - r.Min;
                double mid = (r.Max + r.Min) / 2.0;
                offset /= 1.5;
                r.Max = mid + offset / 2.0;
                r.Min = mid - offset / 2.0;
                HeightEditControl.RulerRange = r;
                HeightEditControl.Redraw(true);
            }
            else
            {
                HeightEditControl.HorizontalScale 
                    = (int)(HeightEditControl.HorizontalScale * 1.5);
                HeightEditControl.Redraw(true);
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="vertical"></param>
        public void ZoomOut(bool vertical)
        {
            if (vertical)
            {
                Range r = HeightEditControl.RulerRange;
                double offset = r.Max - r.Min;
                double mid = (r.Max + r.Min) / 2.0;
                // Span grows by 1.5 about the same midpoint; the truncated horizontal scale means
                // 20 zoomed out gives 13, and zooming in again gives 19, not 20.
                offset *= 1.5;
                r.Max = mid + offset / 2.0;
                r.Min = mid - offset / 2.0;
                HeightEditControl.RulerRange = r;
                HeightEditControl.Redraw(true);
            }
            else
            {
                HeightEditControl.HorizontalScale
                    = (int)(HeightEditControl.HorizontalScale / 1.5);
                HeightEditControl.Redraw(true);
            }
        }

        public void DepthUp()
        {
            HeightEditControl.DepthOffset++;
            HeightEditControl.Redraw(true);
        }

        public void DepthDown()
        {
            HeightEditControl.DepthOffset--;
            HeightEditControl.Redraw(true);
        }

        /// <summary>
        /// 获取高程
        /// </summary>
        /// <param name="pt">鼠标位置</param>
        /// <returns></returns>
        public double GetHeight(Point pt)
        {
            // Maps a pixel row linearly onto the ruler: the bottom row gives Min and the top row
            // gives Max; with height 400 and range -100..100, Y=100 gives 300*200/400 - 100 = 50.
            return (HeightEditControl.Height - pt.Y) *
                (HeightEditControl.RulerRange.Max -
                 HeightEditControl.RulerRange.Min)
                / HeightEditControl.Height
                + HeightEditControl.RulerRange.Min;
        }

        void vScrollBarMain_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the current span and recentres on the negated bar value: value 50 with span
            // 200 gives -150..-50.
            Range r = HeightEditControl.RulerRange;
            double offset = (r.Max - r.Min) / 2.0;
            r.Max = -vScrollBarMain.Value + offset;
            r.Min = -vScrollBarMain.Value - offset;
            HeightEditControl.RulerRange = r;
            HeightEditControl.Redraw(true);
        }

        void hScrollBarMain_ValueChanged(object sender, EventArgs e)
        {
            HeightEditControl.StartNumber = hScrollBarMain.Value;
            HeightEditControl.Redraw(true);
        }

        void UserHeightEdit_MouseEnter(object sender, EventArgs e)
        {
            // Focusing the surface lets it receive wheel events without a click.
            HeightEditControl.Focus();
        }

        void HeightEditControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel up advances five points and clamps near the end to Maximum-2 but not below
            // Minimum (max 9, value 6 gives 7); wheel down goes back five, clamped at Minimum.
            if (e.Delta > 0)
            {
                if (hScrollBarMain.Value + 5 > hScrollBarMain.Maximum)
                    hScrollBarMain.Value = Math.Max(hScrollBarMain.Minimum,
                        hScrollBarMain.Maximum - 2);
                else
                    hScrollBarMain.Value += 5;
            }
            else
            {
                if (hScrollBarMain.Value - 5 < hScrollBarMain.Minimum)
                    hScrollBarMain.Value = hScrollBarMain.Minimum;
                else
                    hScrollBarMain.Value -= 5;
            }
        }

        #region IDisposable 成员

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// hScrollBarMain is added last, so it is docked first and spans the full 421 width beneath
        /// the 400-high vertical bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.hScrollBarMain = new HScrollBar();
            this.vScrollBarMain = new VScrollBar();
            this.HeightEditControl = new HeightEdit();
            ((ISupportInitialize)(this.HeightEditControl)).BeginInit();
            this.SuspendLayout();
            // 
            // hScrollBarMain
            // 
            this.hScrollBarMain.Dock = DockStyle.Bottom;
            this.hScrollBarMain.LargeChange = 2;
            this.hScrollBarMain.Location = new Point(0, 400);
            this.hScrollBarMain.Name = "hScrollBarMain";
            this.hScrollBarMain.Size = new Size(421, 21);
            this.hScrollBarMain.TabIndex = 1;
            this.hScrollBarMain.ValueChanged += new EventHandler(this.hScrollBarMain_ValueChanged);
            // 
            // vScrollBarMain
            // 
            this.vScrollBarMain.Dock = DockStyle.Right;
            this.vScrollBarMain.LargeChange = 2;
            this.vScrollBarMain.Location = new Point(400, 0);
            this.vScrollBarMain.Maximum = 1000;
            this.vScrollBarMain.Minimum = -1000;
            this.vScrollBarMain.Name = "vScrollBarMain";
            this.vScrollBarMain.Size = new Size(21, 400);
            this.vScrollBarMain.TabIndex = 3;
            this.vScrollBarMain.ValueChanged += new EventHandler(this.vScrollBarMain_ValueChanged);
            // 
            // HeightEditControl
            // 
            this.HeightEditControl.BackColor = Color.White;
            this.HeightEditControl.Cursor = Cursors.Cross;
            this.HeightEditControl.Dock = DockStyle.Fill;
            this.HeightEditControl.DrawVerticalLine = false;
            this.HeightEditControl.HorizontalScale = 20;
            this.HeightEditControl.Location = new Point(0, 0);
            this.HeightEditControl.Name = "HeightEditControl";
            this.HeightEditControl.PointsData = new HeightDepthCorrection[0];
            this.HeightEditControl.Size = new Size(400, 400);
            this.HeightEditControl.StartNumber = 0;
            this.HeightEditControl.TabIndex = 2;
            this.HeightEditControl.TabStop = false;
            this.HeightEditControl.Text = "HeightEditControl";
            this.HeightEditControl.MouseEnter += new EventHandler(this.UserHeightEdit_MouseEnter);
            // 
            // UserHeightEdit
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.HeightEditControl);
            this.Controls.Add(this.vScrollBarMain);
            this.Controls.Add(this.hScrollBarMain);
            this.Name = "UserHeightEdit";
            this.Size = new Size(421, 421);
            ((ISupportInitialize)(this.HeightEditControl)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
