/*
 * Draws one line chart per point series in a PictureBox, lays a translucent selection band over it
 * and shows a text label in the top-right corner. Each layer has its own bitmap (chart, band,
 * text), and DrawSelect merges them into the shown Image. Setting DataList first finds the data
 * bounds and pixel ratios (Adjust, SetUnit), then draws the chart and merges the layers. Dragging
 * moves the band or its edges, and mouse-up raises DataChangeF with the band mapped back to data
 * units. Resizing scales the band by the width ratio and redraws every layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace TelveVik.Controls
{
    using System.ComponentModel;

    /// <summary>
    /// 控制滑动条的控件
    /// </summary>
    public class ScrollBarViewer : PictureBox
    {
        #region 字段

        /// <summary>
        /// 显示整图区域的图像
        /// </summary>
        Bitmap allViewer;
        /// <summary>
        /// 整张图片上选择的区域图像
        /// </summary>
        Bitmap regionViewer;

        /// <summary>
        /// Bitmap layer holding the line chart drawn by DrawAllData; it sits at the bottom when
        /// DrawSelect merges the layers.
        /// </summary>
        Bitmap dataViewer;
        /// <summary>
        /// 显示文字的图像
        /// </summary>
        Bitmap textViewer;
        /// <summary>
        /// 选择的区域的矩形
        /// </summary>
        Rectangle dataRegion;
        /// <summary>
        /// 滑动条滑块的区域矩形
        /// </summary>
        Rectangle regionScrollBar;
        /// <summary>
        /// 滑动条左按钮的矩形
        /// </summary>
        Rectangle leftScrollBarButton;
        /// <summary>
        /// 滑动条右按钮的矩形
        /// </summary>
        Rectangle rightScrollBarButton;
        /// <summary>
        /// 显示滑动条时原矩形的尺寸
        /// </summary>
        RectangleF initRegionBarSize;

        #region 用来检测滚动的变量

        /// <summary>
        /// minRegionWidth is the band width that edge dragging must stay above; initX is the mouse
        /// X at the previous event, so each move is applied as a small step; viewSize is the
        /// control width when it was built, used to find the resize scale.
        /// </summary>
        int minRegionWidth = 50;
        bool isMouseDown = false;
        bool leftScoll = false;
        bool rightScoll = false;
        int initX = 0;
        int viewSize = 100;
        /// <summary>
        /// 整个图像的比值
        /// </summary>
        float scale = 1;

        #endregion
        #region 用来求数据的缩放的变量
        /// <summary>
        /// 数据点的边界
        /// </summary>
        float MaxX, MaxY, MinX, MinY;
        /// <summary>
        /// 与图像边界之间的边界
        /// </summary>
        float upBounday = 5;
        /// <summary>
        /// Pixels per data unit on each axis, set by SetUnit from the data bounds and the current
        /// size.
        /// </summary>
        float xratio = 1;
        float yratio = 1;

        /// <summary>
        /// Series colours, picked by series index modulo the count, so the fifth series is red
        /// again.
        /// </summary>
        List<Color> colorScales = new List<Color>() { Color.Red, Color.Blue, Color.Green, Color.Pink };

        #endregion
        /// <summary>
        /// Text shown in the top-right corner; the setter redraws that layer and merges the layers
        /// again.
        /// </summary>
        string text = "";

        public string DisplayText
        {
            get { return text; }
            set
            {
                text = value;
                DrawDisplayText();
                DrawSelect();
            }
        }

        public Bitmap AllViewer
        {
            get { return allViewer; }
        }

        public Bitmap RegionViewer
        {
            get { return regionViewer; }
        }

        public Bitmap DataViewer
        {
            get { return dataViewer; }
            set { dataViewer = value; }
        }

        public System.Drawing.Rectangle DataRegion
        {
            get { return dataRegion; }
        }
        #endregion
        #region 数据属性
        List<PointF[]> dataList;
        /// <summary>
        /// 点的数据
        /// </summary>
        public List<PointF[]> DataList
        {
            get { return dataList; }
            set
            {
                // The order matters: bounds and ratios must be set before the chart is drawn, the
                // chart before the merge, and the event gets the band in the new data units.
                dataList = value;
                //恢复比例第一
                Adjust();
                //整张图片
                DrawAllData();
                //绘制选择图片
                DrawSelect();

                //如果有方法绑定，则通知变化
                if (DataChangeF != null)
                {
                    DataChangeF(GetDataRect(dataRegion));
                }
            }
        }
        #endregion

        #region 事件定义
        /// <summary>
        /// 通知数据的变化
        /// </summary>
        /// <param name="dataRegion"></param>
        public delegate void DataChangeFEventHandler(System.Drawing.RectangleF dataRegion);
        /// <summary>
        /// 通知数据的变化
        /// </summary>
        public event DataChangeFEventHandler DataChangeF;
        #endregion


        #region 构造
        public ScrollBarViewer()
        {
            // Hooks up the mouse and size handlers; the bitmaps below use the control's size at
            // this point.
            InitializeComponent();

            textViewer = new Bitmap(this.Width, this.Height);
            DrawDisplayText();
            regionViewer = new Bitmap(this.Width, this.Height);
            // The first width is the base that ScrollBarViewer_Resize divides by to get scale.
            viewSize = regionViewer.Width;

            // The band starts 20 pixels from the left, 50 wide and full height; initRegionBarSize
            // keeps that unscaled copy.
            dataRegion.Location = new Point(20, 0);
            dataRegion.Size = new Size(minRegionWidth, Height);

            initRegionBarSize = dataRegion;
            SetBarRect();
            dataViewer = new Bitmap(this.Width, this.Height);
            DrawSelect();
        }
        public ScrollBarViewer(System.ComponentModel.IContainer container) : this()
        {
            // Registers with the designer container so the control is disposed along with it.
            container.Add(this);
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 画出显示的文字
        /// </summary>
        void DrawDisplayText()
        {
            Graphics graph = Graphics.FromImage(textViewer);
            graph.Clear(Color.Transparent);
            // A 100 by 16 box at the top-right; with a 300-wide layer, X becomes 200. Text past
            // the box is clipped.
            RectangleF rect = new RectangleF(0, 0, 100, 16);
            rect.X = textViewer.Width - rect.Width;
            graph.DrawString(text, SystemFonts.DefaultFont, SystemBrushes.ControlText, rect);
            graph.Dispose();

        }
        /// <summary>
        /// 重新设置部分数据
        /// </summary>
        void Adjust()
        {
            // With no non-empty series the old bounds and ratios stay as they are.
            if (dataList == null || !dataList.Any(l => l.Length > 0)) { return; }
            // Starts the bounds from the first point of the first non-empty series, so empty
            // arrays are skipped.
            PointF first = dataList.First(l => l.Length > 0)[0];
            MaxX = MinX = first.X;
            MaxY = MinY = first.Y;
            foreach (var list in dataList)
            {
                foreach (PointF p in list)
                {
                    if (p.X > MaxX)
                    {
                        MaxX = p.X;
                    }
                    if (p.X < MinX)
                    {
                        MinX = p.X;
                    }
                    if (p.Y > MaxY)
                    {
                        MaxY = p.Y;
                    }
                    if (p.Y < MinY)
                    {
                        MinY = p.Y;
                    }

                }
            }
            // SetUnit turns the bounds just found into ratios.
            SetUnit();
        }
        void SetUnit()
        {
            // Widens a flat range by one unit so the division can't be by zero; a single X value
            // of 3 becomes 2.5 to 3.5.
            if (MaxX == MinX)
            {
                MinX -= 0.5f;
                MaxX += 0.5f;
            }
            if (MaxY == MinY)
            {
                MinY -= 0.5f;
                MaxY += 0.5f;
            }
            // Example: Width 200, X from 0 to 100 gives xratio 2. Height 50 keeps upBounday 5 at
            // top and bottom, so Y from 0 to 20 gives yratio (50 - 10) / 20 = 2.
            xratio = this.Width / (MaxX - MinX);
            yratio = (this.Height - 2 * upBounday) / (MaxY - MinY);
        }
        /// <summary>
        /// 绘制选择的区域，并设置滑块与左右按钮的矩形
        /// </summary>
        void SetBarRect()
        {
            // Rebuilds the band layer from scratch at dataRegion's current place.
            if (regionViewer != null) regionViewer.Dispose();
            regionViewer = new Bitmap(this.Width, this.Height);
            Graphics graph = Graphics.FromImage(regionViewer);
            try
            {
                using (Pen pen = new Pen(Color.FromArgb(155, 72, 118, 255), 3))
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(140, 198, 226, 255)))
                {
                    graph.DrawRectangle(pen, dataRegion);
                    graph.FillRectangle(brush, dataRegion);
                }
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }
            // The body is the band less 3 pixels on each side; each edge handle is 6 pixels wide,
            // centred on an edge, so the three areas don't overlap.
            regionScrollBar = new Rectangle(dataRegion.X + 3, dataRegion.Y, dataRegion.Width - 6, dataRegion.Height);
            leftScrollBarButton = new Rectangle(dataRegion.X - 3, dataRegion.Y, 6, dataRegion.Height);
            rightScrollBarButton = new Rectangle(dataRegion.X + dataRegion.Width - 3, dataRegion.Y, 6, dataRegion.Height);
        }
        /// <summary>
        /// 合成各部分的图像并显示
        /// </summary>
        void DrawSelect()
        {
            Bitmap old = allViewer;
            // Layers are drawn in the order chart, band, text, so the text stays on top.
            allViewer = new Bitmap(this.Width, this.Height);
            Graphics graph = Graphics.FromImage(allViewer);
            try
            {
                if (dataViewer != null)
                {
                    graph.DrawImage(dataViewer, 0, 0);
                }
                if (regionViewer != null)
                {
                    graph.DrawImage(regionViewer, 0, 0);
                }
                if (textViewer != null)
                {
                    graph.DrawImage(textViewer, 0, 0);
                }
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }
            this.Image = allViewer;
            // The old bitmap is disposed only after Image points to the new one, so the control
            // never shows a disposed bitmap.
            if (old != null) old.Dispose();
        }
       /// <summary>
       /// 画出各组数据的折线图像
       /// </summary>
        void DrawAllData()
        {


            if (dataList == null) { return; }
            if (dataViewer != null) dataViewer.Dispose();
            dataViewer = new Bitmap(this.Width, this.Height);
            Graphics graph = Graphics.FromImage(dataViewer);
            try
            {
                int index = 0;
                foreach (var list in dataList)
                {
                    // (-1, -1) marks that no point has been placed yet in this series; the first
                    // point only sets the start, and each later point draws a line from the one
                    // before, so a series with one point draws nothing.
                    PointF pre = new PointF(-1, -1);
                    for (int i = 0; i < list.Length; i++)
                    {
                        PointF p = list[i];
                        if (pre.X == -1 && pre.Y == -1)
                        {
                            // Y is not flipped: MinY maps to pixel row upBounday (5) and larger Y
                            // values are drawn lower.
                            pre = new PointF((p.X - MinX) * xratio, (p.Y - MinY) * yratio + upBounday);
                        }
                        else
                        {
                            float x = (p.X - MinX) * xratio;
                            float y = (p.Y - MinY) * yratio + upBounday;
                            PointF current = new PointF(x, y);
                            using (Pen pen = new Pen(colorScales[index % colorScales.Count]))
                            {
                                graph.DrawLine(pen, pre, current);
                            }
                            pre = current;
                        }
                    }
                    index++;
                }
            }
            finally
            {
                if (graph != null) graph.Dispose();
            }

        }


        #region 鼠标的相应事件

        /// <summary>
        /// 鼠标按下是的判断
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void scrollBarViewer_MouseDown(object sender, MouseEventArgs e)
        {
            // Records which part was pressed, body or one of the edges, and where; a press outside
            // all three starts no drag.
            if (regionScrollBar.Contains(e.X, e.Y))
            {
                isMouseDown = true;
                initX = e.X;
            }
            else if (leftScrollBarButton.Contains(e.X, e.Y))
            {
                leftScoll = true;
                initX = e.X;
            }
            else if (rightScrollBarButton.Contains(e.X, e.Y))
            {
                rightScoll = true;
                initX = e.X;
            }
        }
        void scrollBarViewer_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a press that started a drag raises the event, with the band's final place in
            // data units.
            if (leftScoll || rightScoll || isMouseDown)
            {
                if (DataChangeF != null)
                {
                    DataChangeF(GetDataRect(dataRegion));
                }
            }
            leftScoll = false;
            rightScoll = false;
            isMouseDown = false;
            initX = 0;
        }
        /// <summary>
        /// 将windows的区域转换为数据的区域
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        RectangleF GetDataRect(Rectangle rect)
        {
            float x, y, width, height;
            // Reverses the drawing map for X: with xratio 2 and MinX 0, a band at X 20, width 50
            // maps to data X 10, width 25.
            width = rect.Width / xratio;
            height = rect.Height / yratio;
            x = rect.X / xratio + MinX;
            y = rect.Y / yratio + MinY;
            return new RectangleF(x, y, width, height);
        }

        #endregion

        /// <summary>
        /// 根据鼠标位置设置光标
        /// </summary>
        /// <param name="e"></param>
        void SetCursor(MouseEventArgs e)
        {
            // Sets the cursor by area: hand over the body, a left-right arrow over either edge.
            if (regionScrollBar.Contains(e.X, e.Y))
            {
                this.Cursor = Cursors.Hand;
            }
            else if (leftScrollBarButton.Contains(e.X, e.Y))
            {
                this.Cursor = Cursors.SizeWE;
            }
            else if (rightScrollBarButton.Contains(e.X, e.Y))
            {
                this.Cursor = Cursors.SizeWE;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        void scrollBarViewer_MouseMove(object sender, MouseEventArgs e)
        {

            // Step since the last event, because initX is reset to e.X at the end of each move.
            int move = e.X - initX;

            SetCursor(e);

            if (isMouseDown)
            {
                // The whole band moves only if it stays inside the layer; a step that would cross
                // an edge is skipped as a whole, not clamped.
                if (dataRegion.X + move > 0 && dataRegion.X + dataRegion.Width + move < regionViewer.Width)
                {
                    dataRegion.X += move;
                }
            }
            if (leftScoll)
            {
                // Dragging the left edge moves X and changes the width by the opposite amount, so
                // the right edge stays put: X 20, width 60, step -10 gives X 10, width 70.
                if (dataRegion.Width - move > minRegionWidth && dataRegion.X + move > 0)
                {
                    dataRegion.X += move;
                    dataRegion.Width -= move;
                }
            }
            if (rightScoll)
            {
                // Dragging the right edge changes only the width, keeping it above minRegionWidth
                // and the right edge inside the layer.
                if (dataRegion.Width + move > minRegionWidth && dataRegion.X + dataRegion.Width + move < regionViewer.Width)
                {
                    dataRegion.Width += move;
                }
            }

            // Stores the band divided by the current scale, so a later resize can rebuild it at
            // the new width.
            initRegionBarSize.X = dataRegion.X / scale;
            initRegionBarSize.Width = dataRegion.Width / scale;
            // The band layer is rebuilt and merged on every move, even when no drag is going on.
            SetBarRect();
            DrawSelect();
            initX = e.X;

        }
        #endregion

        /// <summary>
        /// Disposes the designer container, if there is one, and then the base PictureBox.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ScrollBarViewer
            // 
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(scrollBarViewer_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(scrollBarViewer_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(scrollBarViewer_MouseUp);
            this.SizeChanged += new System.EventHandler(ScrollBarViewer_Resize);
            this.MouseEnter += new System.EventHandler(ScrollBarViewer_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);


        }
        /// <summary>
        /// 当控件尺寸变化时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScrollBarViewer_Resize(object sender, EventArgs e)
        {

            // Skips a zero width or height, since a Bitmap can't be made with a zero size.
            if (this.Width != 0 && this.Height != 0)
            {
                if (textViewer != null) textViewer.Dispose();
                textViewer = new Bitmap(Width, Height);
                if (regionViewer != null) regionViewer.Dispose();
                regionViewer = new Bitmap(Width, Height);
                // Scale is the new width over the first width: built at 200 and resized to 300
                // gives 1.5, so a stored band at X 20, width 50 becomes X 30, width 75.
                scale = (float)regionViewer.Width / viewSize;

                dataRegion.Height = Height;
                dataRegion.X = (int)(initRegionBarSize.X * scale);
                dataRegion.Width = (int)(initRegionBarSize.Width * scale);
                SetBarRect();
                // Ratios are worked out again from the kept data bounds for the new size before
                // the chart is redrawn.
                SetUnit();
                DrawAllData();
                //显示文字
                DrawDisplayText();
                DrawSelect();


            }
        }
        /// <summary>
        /// 鼠标进入时获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScrollBarViewer_MouseEnter(object sender, EventArgs e)
        {
            // Takes keyboard focus as soon as the mouse enters the control.
            this.Focus();
        }

        #endregion
    }
}
