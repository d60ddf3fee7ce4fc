/*
 * A PictureBox that lays a grid of square cells over its area, one cell per image in its
 * ImageList, and lets the user pick one by clicking. On each resize, UpdateMarkLayout chooses the
 * cell size and grid shape, and OnSizeChanged draws the grid and images into a new bitmap that
 * becomes the control's Image. A click maps a pixel to a cell index through SelectIndex, whose
 * setter clamps it, raises SelectIndexChanged and repaints. OnPaint then frames the selected cell
 * in blue. ColCount, RowCount and MarkSize are shared by all of these and stay at their defaults
 * until the first resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TelveVik.Controls
{
    public class MarkPicker : PictureBox
    {
        public delegate void SelectIndexChangedHandler(int currentIndex);

        public event SelectIndexChangedHandler SelectIndexChanged;

        private int ColCount;

        private int RowCount;

        /// <summary>
        /// 标记大小，总为正方形
        /// </summary>
        private int MarkSize = 40;

        private int _SelectIndex;

        public int SelectIndex
        {
            set
            {
                if (value == _SelectIndex)
                    return;

                // Out-of-range values are clamped to the first or last image, so -5 becomes 0.
                if (value < 0)
                {
                    value = 0;
                }
                else if(value > ImageList.Images.Count - 1)
                {
                    value = ImageList.Images.Count - 1;
                }

                _SelectIndex = value;

                if(SelectIndexChanged != null)
                {
                    SelectIndexChanged(value);
                }

                Invalidate();
            }
            get
            {
                return _SelectIndex;
            }
        }

        public int ItemCount { get { return ImageList.Images.Count; } }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ImageList ImageList;

        public MarkPicker()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkPicker));
            this.components = new System.ComponentModel.Container();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("pictureBox1.ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "76003.dxf");
            this.ImageList.Images.SetKeyName(1, "76004-02.dxf");
            this.ImageList.Images.SetKeyName(2, "76004-03.dxf");
            this.ImageList.Images.SetKeyName(3, "76004.dxf");
            this.ImageList.Images.SetKeyName(4, "76011-1.dxf");
            this.ImageList.Images.SetKeyName(5, "76011-2.dxf");
            this.ImageList.Images.SetKeyName(6, "76011.dxf");
            this.ImageList.Images.SetKeyName(7, "76012(3)-1.dxf");
            this.ImageList.Images.SetKeyName(8, "76012(3).dxf");
            this.ImageList.Images.SetKeyName(9, "76012.dxf");
            this.ImageList.Images.SetKeyName(10, "76017(2).dxf");
            this.ImageList.Images.SetKeyName(11, "76017.dxf");
            this.ImageList.Images.SetKeyName(12, "76017-C.dxf");
            this.ImageList.Images.SetKeyName(13, "76018(2).dxf");
            this.ImageList.Images.SetKeyName(14, "76018.dxf");
            this.ImageList.Images.SetKeyName(15, "76019(3).dxf");
            this.ImageList.Images.SetKeyName(16, "76019(8).dxf");
            this.ImageList.Images.SetKeyName(17, "76019(9).dxf");
            this.ImageList.Images.SetKeyName(18, "76019.dxf");
            this.ImageList.Images.SetKeyName(19, "76020(2).dxf");
            this.ImageList.Images.SetKeyName(20, "76020.dxf");
            this.ImageList.Images.SetKeyName(21, "76024.dxf");
            this.ImageList.Images.SetKeyName(22, "76025.dxf");
            this.ImageList.Images.SetKeyName(23, "76026.dxf");
            this.ImageList.Images.SetKeyName(24, "76027.dxf");
            this.ImageList.Images.SetKeyName(25, "76034.dxf");
            this.ImageList.Images.SetKeyName(26, "76035-2.dxf");
            this.ImageList.Images.SetKeyName(27, "76039.dxf");
            this.ImageList.Images.SetKeyName(28, "76040-1.dxf");
            this.ImageList.Images.SetKeyName(29, "76040.dxf");
            this.ImageList.Images.SetKeyName(30, "76041-01.dxf");
            this.ImageList.Images.SetKeyName(31, "76041-02.dxf");
            this.ImageList.Images.SetKeyName(32, "76042.dxf");
            this.ImageList.Images.SetKeyName(33, "76043-010 2_a 4.wid.dxf");
            this.ImageList.Images.SetKeyName(34, "76043-011_a 3.wid.dxf");
            this.ImageList.Images.SetKeyName(35, "76049.dxf");
            this.ImageList.Images.SetKeyName(36, "76050(2)-1.dxf");
            this.ImageList.Images.SetKeyName(37, "76051-001.wid.dxf");
            this.ImageList.Images.SetKeyName(38, "76051.dxf");
            this.ImageList.Images.SetKeyName(39, "76053.dxf");
            this.ImageList.Images.SetKeyName(40, "76054.dxf");
            this.ImageList.Images.SetKeyName(41, "76055-1.dxf");
            this.ImageList.Images.SetKeyName(42, "76057-1.dxf");
            this.ImageList.Images.SetKeyName(43, "76059.dxf");
            this.ImageList.Images.SetKeyName(44, "76060(2).dxf");
            this.ImageList.Images.SetKeyName(45, "76061.dxf");
            this.ImageList.Images.SetKeyName(46, "76067.dxf");
            this.ImageList.Images.SetKeyName(47, "76071.dxf");
            this.ImageList.Images.SetKeyName(48, "76073-2.dxf");
            this.ImageList.Images.SetKeyName(49, "76076-2.dxf");
            this.ImageList.Images.SetKeyName(50, "76076-4.dxf");
            this.ImageList.Images.SetKeyName(51, "76076-5.dxf");
            this.ImageList.Images.SetKeyName(52, "76076-6.dxf");
            this.ImageList.Images.SetKeyName(53, "76076-10.dxf");
            this.ImageList.Images.SetKeyName(54, "76076-11.dxf");
            this.ImageList.Images.SetKeyName(55, "76076-12.dxf");
            this.ImageList.Images.SetKeyName(56, "76076-14.dxf");
            this.ImageList.Images.SetKeyName(57, "76076.dxf");
            this.ImageList.Images.SetKeyName(58, "76076C.dxf");
            this.ImageList.Images.SetKeyName(59, "76078-1.dxf");
            this.ImageList.Images.SetKeyName(60, "76078-2.dxf");
            this.ImageList.Images.SetKeyName(61, "76078-2封板D(59)-1.dxf");
            this.ImageList.Images.SetKeyName(62, "76078-3.dxf");
            this.ImageList.Images.SetKeyName(63, "76078-4.dxf");
            this.ImageList.Images.SetKeyName(64, "76078-5.dxf");
            this.ImageList.Images.SetKeyName(65, "76078-6.dxf");
            this.ImageList.Images.SetKeyName(66, "76078.dxf");
            this.ImageList.Images.SetKeyName(67, "76084.dxf");
            this.ImageList.Images.SetKeyName(68, "76085.dxf");
            this.ImageList.Images.SetKeyName(69, "76094.dxf");
            this.ImageList.Images.SetKeyName(70, "76094-3-A1-1(2).dxf");
            this.ImageList.Images.SetKeyName(71, "76094-4.dxf");
            this.ImageList.Images.SetKeyName(72, "76094-5 (2).dxf");
            this.ImageList.Images.SetKeyName(73, "76098-1 (2).dxf");
            this.ImageList.Images.SetKeyName(74, "76098-2.dxf");
            this.ImageList.Images.SetKeyName(75, "76098.dxf");
            this.ImageList.Images.SetKeyName(76, "76098-A02-01.dxf");
            this.ImageList.Images.SetKeyName(77, "76098-A02-02.dxf");
            this.ImageList.Images.SetKeyName(78, "76098-A02-03-1.dxf");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // ColCount is zero before the first layout, and the division below would then throw.
            if (ColCount == 0) return;
            // With 9 columns, index 20 gives row 2, col 2.
            int row = SelectIndex / ColCount, col = SelectIndex % ColCount;

            Pen pen = new Pen(Color.Blue, 2);
            try
            {
                // A 3-pixel inset keeps the frame inside the cell's grid lines.
                pe.Graphics.DrawRectangle(pen, MarkSize * col + 3, MarkSize * row + 3, MarkSize - 6, MarkSize - 6);
            }
            finally
            {
                if (pen != null)
                    pen.Dispose();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click below the last used cell gives an index past the end, which the SelectIndex
            // setter clamps to the last image.
            int row = e.Y / MarkSize;
            int col = e.X / MarkSize;

            //点在网格右侧空白处时不选择
            if (col < ColCount)
                SelectIndex = row * ColCount + col;
            base.OnMouseDown(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (this.Width <= 0 || this.Height <= 0)
                return;

            UpdateMarkLayout();

            Bitmap bmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bmp);
            int index = 0;
            for (int row = 0; row < RowCount; row++)
            {
                g.DrawLine(Pens.Black, 0, row * MarkSize, ColCount * MarkSize, row * MarkSize);
                for (int col = 0; col < ColCount; col++)
                {
                    g.DrawLine(Pens.Black, col * MarkSize, 0, col * MarkSize, RowCount * MarkSize);
                    index = ColCount * row + col;
                    if (index >= ImageList.Images.Count)
                        continue;

                    g.DrawImage(ImageList.Images[index], new Rectangle(MarkSize * col, MarkSize * row, MarkSize, MarkSize));
                }
            }

            g.DrawLine(Pens.Black, 0, RowCount * MarkSize, ColCount * MarkSize, RowCount * MarkSize);
            g.DrawLine(Pens.Black, MarkSize * ColCount, 0, MarkSize * ColCount, RowCount * MarkSize);

            // The old image is swapped out before it is disposed.
            Image old = Image;
            Image = bmp;
            //释放上一次尺寸的图像
            if (old != null)
                old.Dispose();
            g.Dispose();
            Invalidate();
        }

        private void UpdateMarkLayout()
        {
            // Starts from the size that would exactly tile the area. For 400x300 with 79 images,
            // sqrt(120000/79) is about 38.97, so the size is 38. That gives 10x7=70 cells, so the
            // loop shrinks it to 36, giving 11x8=88.
            MarkSize = Math.Max(1, (int)Math.Floor(Math.Sqrt((double)(this.Height * this.Width) / ImageList.Images.Count)));

            while (true)
            {
                ColCount = this.Width / MarkSize;
                RowCount = this.Height / MarkSize;

                // The MarkSize floor ends the loop even when the area can never hold every image.
                if ((ColCount * RowCount) >= ImageList.Images.Count || MarkSize <= 2)
                    return;

                MarkSize -= 2;
            }
        }
    }
}
