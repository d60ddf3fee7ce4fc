/*
 * Shows four horizontal line samples in stacked 24-pixel rows, each with a different dash style,
 * and lets the user pick one by clicking. A click's Y position becomes a row number for
 * SelectIndex, which clamps it to 0..3, raises SelectIndexChanged and repaints. OnPaint draws the
 * row separators, the samples and a blue box around the chosen row.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TelveVik.Controls
{
    public class LineStylePicker : PictureBox
    {
        public delegate void SelectIndexChangedHandler(object sender, EventArgs e);
        public event SelectIndexChangedHandler SelectIndexChanged;
        public int lineWidth;
        public Color lineColor;
        //当前选中项序号
        private int selectIndex;
        private int lineTypeCount = 4;
        /// <summary>
        /// Out-of-range values are clamped rather than rejected, so -5 becomes 0 and 9 becomes 3.
        /// Setting the current value returns early, and then no event fires and nothing repaints.
        /// </summary>
        public int SelectIndex
        {
            get { return selectIndex; }
            set
            {
                if (value == selectIndex)
                    return;
                //若value在合法范围内，则启用它。
                if (value < 0)
                {
                    selectIndex = 0;
                }
                else
                {
                    if (value > lineTypeCount - 1)
                        selectIndex = lineTypeCount - 1;
                    else
                    {
                        selectIndex = value;
                    }
                }
                if (SelectIndexChanged != null)
                {
                    SelectIndexChanged(selectIndex, new EventArgs());
                }
                Invalidate();
            }
        }

        public LineStylePicker()
        {
            lineWidth = 8;
            lineColor = Color.Black;
            InitializeComponent();
        }
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            //绘制分隔线
            for (int i = 1; i < lineTypeCount; i++)
            {
                pe.Graphics.DrawLine(Pens.Black, new Point(0, 24 * i), new Point(Width, 24 * i));
            }
            //绘制线样式
            for (int i = 0; i < lineTypeCount; i++)
            {
                Pen pen = new Pen(Color.Black, 2);
                try
                {
                    // The row number is cast straight to DashStyle, so rows 0 to 3 show Solid,
                    // Dash, Dot and DashDot.
                    pen.DashStyle = (DashStyle)i;
                    pe.Graphics.DrawLine(pen, new Point(20, 12 + 24 * i), new Point(Width - 20, 12 + 24 * i));
                }
                finally
                {
                    if (pen != null) pen.Dispose();
                }
            }
            //在当前选项位置绘制方框，颜色为蓝色
            Pen penBlue = new Pen(Color.Blue, 1);
            try
            {
                // The box is 18 pixels tall and starts 3 pixels below the row top, so row 2 spans
                // y 51 to 69 around its sample at y 60.
                pe.Graphics.DrawRectangle(penBlue, 5, 3 + selectIndex * 24, Width - 10, 18);
            }
            finally
            {
                if (penBlue != null) penBlue.Dispose();
            }

            base.OnPaint(pe);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click at Y=50 gives 50/24 = 2, the third row; clicks below the last row give
            // larger values, which the setter clamps.
            SelectIndex = e.Y / 24;
            this.Invalidate();

            base.OnMouseDown(e);
        }
    }
}
