/*
 * Plots one or more point series as polylines inside a PictureBox, framed by optional horizontal
 * and vertical rulers and a title, with mouse-wheel zoom and a click-and-move distance
 * measurement. Data enters through AddDisplayData or SetDisplayData, which refit the view
 * (CalculateDataBounds, then UpdateDrawParameters) and call InvalidateViewer. InvalidateViewer
 * draws each series into its own layer bitmap, redraws the rulers and title, and ComposeViewer
 * merges everything into BackgroundImage. CalculateLayout must run before any drawing, because it
 * splits the control into canvas and ruler rectangles and allocates the bitmaps that each draw
 * step writes to; it runs at construction, on resize and when ruler size or placement changes.
 * CoordToScreen and ScreenToCoord convert between data and canvas pixels using the shared origin
 * m_viewDisplayRegion and the scales m_HScale and m_VScale, which panning and zooming change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace TelveVik.Controls {
    /// <summary>
    /// Uses two image planes: BackgroundImage holds the composed plot and rulers and is rebuilt on
    /// every redraw, while Image holds an overlay bitmap drawn above it. The overlay starts fully
    /// transparent and carries only the measurement line, so mouse movement redraws just that
    /// layer.
    /// </summary>
    public class DrawViewer : PictureBox {

        /// <summary>
        /// Selection flag shown through the border: Fixed3D when true, FixedSingle when false.
        /// Setting it from code does not raise CheckedChanged; only the click handler does.
        /// </summary>
        public bool Checked {
            get { return m_checked; }
            set {
                m_checked = value;

                switch (m_checked) {
                    case true:
                        this.BorderStyle = BorderStyle.Fixed3D;
                        break;
                    default:
                        this.BorderStyle = BorderStyle.FixedSingle;
                        break;
                }

            }

        }

        /// <summary>
        /// Raised from the click handler after Checked is set to true, on every click, including
        /// when the control was already checked.
        /// </summary>
        public delegate void CheckedChangedEventHandler(object sender);

        public event CheckedChangedEventHandler CheckedChanged;

        /// <summary>
        /// Read at draw time by AUXLINE_DRAW_POINT. Changing this flag or the other Aux flags does
        /// not redraw, so the change appears after the next InvalidateViewer.
        /// </summary>
        public bool IsAuxPointDisplay {
            get { return m_IsAuxPointDisplay; }
            set { m_IsAuxPointDisplay = value; }
        }

        /// <summary>
        /// Gates AUXLINE_DRAW_VLINE, the dotted vertical guide through each drawn point.
        /// </summary>
        public bool IsAuxVlineDisplay {
            get { return m_IsAuxVlineDisplay; }
            set { m_IsAuxVlineDisplay = value; }
        }

        public bool IsAuxHlineDisplay {
            get { return m_IsAuxHlineDisplay; }
            set { m_IsAuxHlineDisplay = value; }
        }

        /// <summary>
        /// Gates AUXLINE_DRAW_VTEXT, the vertically rotated label strings of each point.
        /// </summary>
        public bool IsAuxVtextDisplay {
            get { return m_IsAuxVtextDisplay; }
            set { m_IsAuxVtextDisplay = value; }
        }

        public bool IsAuxHtextDisplay {
            get { return m_IsAuxHtextDisplay; }
            set { m_IsAuxHtextDisplay = value; }
        }

        /// <summary>
        /// Marks a data point with a filled circle of radius 2 pixels centred on p. For example, p
        /// = (50, 30) fills the 4×4 box starting at (48, 28). Does nothing when IsAuxPointDisplay
        /// is false, and drawing exceptions are swallowed so the caller's point loop continues.
        /// </summary>
        private void AUXLINE_DRAW_POINT(Graphics b, PointF p, Color color) {
            switch (IsAuxPointDisplay) {
                case false:
                    return;
            }

            try {


                float w = 2;
                RectangleF rectangle = new RectangleF(p.X - w, p.Y - w, w * 2, w * 2);



                Brush s = new SolidBrush(color);
                try {


                    b.FillEllipse(s, rectangle);
                } finally {

                    if (s != null)
                        s.Dispose();
                }
            }

            catch (Exception _ex) {
            }
        }

        /// <summary>
        /// Draws a dotted guide line between two points. DrawDisplayData passes a vertical line
        /// through the data point that spans the full canvas height.
        /// </summary>
        private void AUXLINE_DRAW_VLINE(Graphics b, PointF p, PointF p2, Color color) {
            switch (IsAuxVlineDisplay) {
                case false:
                    return;
            }

            try {

                Pen pen = new Pen(color);
                try {
                    pen.DashStyle = DashStyle.Dot;
                    b.DrawLine(pen, p, p2);
                } finally {

                    if (pen != null)
                        pen.Dispose();
                }
            }

            catch (Exception _ex) {
            }
        }

        /// <summary>
        /// Draws each string of txt rotated to run vertically, at x = p.X and y = p.Y × i. With p.Y
        /// = 20, the first string starts at the top edge (y 0), the second at y 20 and the third at
        /// y 40. Skipped when IsAuxVtextDisplay is false; a null txt throws inside the try and is
        /// ignored.
        /// </summary>
        private void AUXLINE_DRAW_VTEXT(Graphics b, PointF p, string[] txt, Color color) {
            switch (IsAuxVtextDisplay) {
                case false:
                    return;
            }

            try {

                // DirectionVertical makes each string run top to bottom instead of left to right.
                StringFormat format = new StringFormat();
                format.FormatFlags = StringFormatFlags.DirectionVertical;

                for (int i = 0; i < txt.Length; i++) {
                    PointF v = new PointF(p.X, p.Y * i);
                    Brush s = new SolidBrush(color);
                    try {

                        b.DrawString(txt[i], SystemFonts.DefaultFont, s, v, format);
                    } finally {

                        if (s != null)
                            s.Dispose();
                    }
                }
                format.Dispose();
            }

            catch (Exception _ex) {
            }
        }

        /// <summary>
        /// Uses the same anchor points as AUXLINE_DRAW_VTEXT (y = p.Y × i for each string), but the
        /// text runs horizontally. When both text flags are on, the two renderings overlap at the
        /// same anchors.
        /// </summary>
        private void AUXLINE_DRAW_HTEXT(Graphics b, PointF p, string[] txt, Color color) {
            switch (IsAuxHtextDisplay) {
                case false:
                    return;
            }

            try {

                for (int i = 0; i < txt.Length; i++) {
                    PointF v = new PointF(p.X, p.Y * i);
                    Brush s = new SolidBrush(color);
                    try {

                        b.DrawString(txt[i], SystemFonts.DefaultFont, s, v);
                    } finally {

                        if (s != null)
                            s.Dispose();
                    }
                }
            }

            catch (Exception _ex) {
            }
        }

        /// <summary>
        /// While a measurement is active, replaces the overlay with a fresh bitmap showing a line
        /// from the mouse-down point to location, with the distance in data units written next to
        /// the cursor. Example in Pixel mode with both scales at 20: moving 60 px right and 80 px
        /// down gives a data difference of (3, 4), so the label reads 5.000 m.
        /// </summary>
        private void AuxDraw(PointF location) {
            switch (m_measurepath) {
                case false:
                    return;
            }

            PointF c0 = ScreenToCoord(m_oldscreen), c1 = ScreenToCoord(location);
            double dis = Math.Sqrt(Math.Pow(c1.X - c0.X, 2) + Math.Pow(c1.Y - c0.Y, 2));

            string txt = dis.ToString("F3") + " m";

            // The new overlay is assigned to Image before the old one is disposed, so the control
            // is never left pointing at a disposed bitmap.
            Bitmap old = m_image_aux;
            m_image_aux = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(m_image_aux);
            try {
                g.DrawLine(Pens.Black, m_oldscreen, location);
                g.DrawString(txt, SystemFonts.DefaultFont, Brushes.Black, location);
            } finally {

                if (g != null)
                    g.Dispose();
            }

            this.Image = m_image_aux;
            if (old != null)
                old.Dispose();
        }


        /// <summary>
        /// Read while drawing. Histogram adds a dotted drop line from each point to the canvas
        /// bottom; other values run the dotted pass along the segment itself. The setter does not
        /// redraw, so a change shows at the next redraw.
        /// </summary>
        [Description("数据显示方式，例如：线状图，柱状图，面状图等")]
        [Category("显示数据")]
        [DefaultValue(typeof(DisplayModeType), "Linear")]
        public DisplayModeType DisplayMode {
            get { return m_DisplayMode; }
            set { m_DisplayMode = value; }
        }

        /// <summary>
        /// Selects how CoordToScreen and ScreenToCoord map data to pixels. The setter neither
        /// redraws nor recomputes scales. UpdateDrawParameters swaps which canvas dimension feeds
        /// each scale in Geo mode, so a change is fully applied only after data is set,
        /// DisplayRegion is assigned or the layout is recalculated.
        /// </summary>
        [Category("显示数据")]
        [Description("绘制数据采用的坐标系，例如：像素、数学、地理坐标系")]
        [DefaultValue(typeof(CoordModeType), "Pixel")]
        public CoordModeType CoordMode {
            get { return m_CoordMode; }
            set { m_CoordMode = value; }
        }

        /// <summary>
        /// Ignores an unchanged value. Any real change ends a measurement in progress. Switching to
        /// Measure keeps the current overlay, while any other mode replaces it with a blank bitmap,
        /// erasing the last measurement line. Zoom reads this mode to decide which scales the mouse
        /// wheel changes.
        /// </summary>
        [DefaultValue(typeof(OperationModeType), "None")]
        [Description("当前数据操作类型，包括：平移、缩放、量距等模式")]
        [Category("显示数据")]
        public OperationModeType OperationMode {
            get { return m_OperationMode; }
            set {
                switch (m_OperationMode.Equals(value)) {
                    case true:
                        return;
                }

                m_OperationMode = value;
                m_measurepath = false;

                switch (m_OperationMode.Equals(OperationModeType.Measure)) {
                    case true:
                        return;
                }

                m_image_aux = new Bitmap(Width, Height);
                this.Image = m_image_aux;
            }

        }

        /// <summary>
        /// Returns the live list rather than a copy. Adding or removing items through it changes
        /// what is drawn, but triggers neither a redraw nor a refit.
        /// </summary>
        [Browsable(false)]
        public List<DisplayDataStruct> DisplayData {
            get { return m_DisplayData; }
        }

        /// <summary>
        /// Appends a series and refits. Bounds are recomputed over all series, so the view rescales
        /// to show everything.
        /// </summary>
        public void AddDisplayData(DisplayDataStruct data) {
            m_DisplayData.Add(data);

            FlushViewer();

        }

        /// <summary>
        /// With changeScale false, the current scales and origin are kept and only a redraw runs.
        /// The new series may then fall partly or wholly outside the canvas.
        /// </summary>
        public void AddDisplayData(DisplayDataStruct data, bool changeScale) {
            m_DisplayData.Add(data);

            switch (changeScale) {
                case true:
                    FlushViewer();
                    break;
                default:
                    InvalidateViewer();
                    break;
            }


        }

        /// <summary>
        /// Replaces all series with dataList and refits. A null dataList makes AddRange throw after
        /// the list has already been cleared.
        /// </summary>
        public void SetDisplayData(DisplayDataStruct[] dataList) {
            m_DisplayData.Clear();

            m_DisplayData.AddRange(dataList);

            FlushViewer();

        }

        /// <summary>
        /// Replaces everything with a single series built from the given points, colour and name,
        /// then refits.
        /// </summary>
        public void SetDisplayData(PointF[] data, Color color, string name) {
            DisplayDataStruct displaydata = new DisplayDataStruct();

            m_DisplayData.Clear();


            displaydata.DataColor = color;
            displaydata.Name = name;
            displaydata.Data = data;

            m_DisplayData.Add(displaydata);
            FlushViewer();

        }

        /// <summary>
        /// Same as the previous overload, but also attaches txts. DrawDisplayData uses txts[i] as
        /// the label strings for point i.
        /// </summary>
        public void SetDisplayData(PointF[] data, string[][] txts, Color color, string name) {
            DisplayDataStruct displaydata = new DisplayDataStruct();

            m_DisplayData.Clear();


            displaydata.DataColor = color;
            displaydata.Name = name;
            displaydata.DataText = txts;
            displaydata.Data = data;

            m_DisplayData.Add(displaydata);
            FlushViewer();

        }

        /// <summary>
        /// Replaces everything with a single series that has only points. Its colour and name keep
        /// the DisplayDataStruct defaults, and with no labels the label step for each point ends in
        /// the caught exception in DrawDisplayData.
        /// </summary>
        public void SetDisplayData(PointF[] data) {
            DisplayDataStruct displaydata = new DisplayDataStruct();
            displaydata.Data = data;

            m_DisplayData.Clear();

            m_DisplayData.Add(displaydata);
            FlushViewer();

        }

        /// <summary>
        /// Redraws with the current scales and origin, without refitting. The order matters: the
        /// series layers and ruler bitmaps must be drawn before ComposeViewer copies them onto the
        /// new background. The overlay is also cleared, so an ongoing measurement line disappears
        /// until the mouse moves again.
        /// </summary>
        public void InvalidateViewer() {
            DrawDisplayData();
            DrawHRuler();
            DrawVRuler();
            DrawTitle();
            ComposeViewer();
        }

        /// <summary>
        /// Builds a fresh control-sized background. It merges every series layer onto m_image, then
        /// places the rulers, the canvas at m_canvas_region and finally the title over the top
        /// strip. The old background and overlay bitmaps are disposed only after their replacements
        /// are assigned.
        /// </summary>
        private void ComposeViewer() {
            Graphics g;
            Graphics canvas;
            Bitmap oldBitmap = m_bitmap;
            Bitmap oldAux = m_image_aux;

            m_bitmap = new Bitmap(Width, Height);

            // Each layer holds one series on a transparent background. Drawing the layers with the
            // default SourceOver blending stacks all series onto m_image, which still holds the
            // last series drawn.
            if (m_image != null) {
                g = Graphics.FromImage(m_image);
                foreach (Bitmap bmp in m_image_temp) {
                    g.DrawImage(bmp, 0, 0);
                }
                g.Dispose();
            }

            canvas = Graphics.FromImage(m_bitmap);

            if (m_image_hruler_up != null)
                canvas.DrawImage(m_image_hruler_up, m_hrulericon_up.Location);
            if (m_image_hruler_down != null)
                canvas.DrawImage(m_image_hruler_down, m_hrulericon_down.Location);
            if (m_image_vruler_left != null)
                canvas.DrawImage(m_image_vruler_left, m_vrulericon_left.Location);
            if (m_image_vruler_right != null)
                canvas.DrawImage(m_image_vruler_right, m_vrulericon_right.Location);
            if (m_image != null)
                canvas.DrawImage(m_image, m_canvas_region.Location);
            // Drawn last, so the title sits over the top ruler rather than under it.
            if (m_image_title != null)
                canvas.DrawImage(m_image_title, 0, 0);
            canvas.Dispose();

            this.BackgroundImage = m_bitmap;

            // A blank overlay replaces the previous one, erasing any measurement line.
            m_image_aux = new Bitmap(Width, Height);
            this.Image = m_image_aux;
            if (oldBitmap != null)
                oldBitmap.Dispose();
            if (oldAux != null)
                oldAux.Dispose();
        }

        /// <summary>
        /// Full refit: bounds are computed from all data, then scales and origin from those bounds
        /// and the canvas size, then the view is redrawn.
        /// </summary>
        private void FlushViewer() {
            CalculateDataBounds();
            UpdateDrawParameters();
            InvalidateViewer();
        }

        /// <summary>
        /// Runs after ruler size or placement changes. CalculateLayout also recomputes the scales
        /// from the stored bounds, so the data is refit to the new canvas.
        /// </summary>
        private void RelayoutViewer() {
            CalculateLayout();
            InvalidateViewer();
        }

        /// <summary>
        /// Same steps as RelayoutViewer, run from OnSizeChanged.
        /// </summary>
        private void ResizeViewer() {
            CalculateLayout();
            InvalidateViewer();
        }

        /// <summary>
        /// Renders each non-empty series into m_image and snapshots the result as a layer in
        /// m_image_temp. m_image is cleared before each series, so each layer holds only its own
        /// series. Previous layers are disposed first. Returns early when there is no data or no
        /// canvas bitmap, which leaves the old layers in place.
        /// </summary>
        private void DrawDisplayData() {
            if (m_DisplayData.Count == 0)
                return;
            if (m_image == null)
                return;

            foreach (Bitmap bmp in m_image_temp)
                bmp.Dispose();
            m_image_temp.Clear();

            foreach (DisplayDataStruct d in m_DisplayData) {
                PointF[] points = d.Data;
                string[][] strs = d.DataText;

                // Series with no points are skipped and get no layer.
                if (points.GetLength(0) != 0) {
                    Graphics g = Graphics.FromImage(m_image);

                    // SourceCopy makes the transparent fill replace pixels instead of blending
                    // over them, which wipes the previous series. Blending is restored before the
                    // lines are drawn.
                    g.CompositingMode = CompositingMode.SourceCopy;
                    g.FillRectangle(Brushes.Transparent, 0, 0, m_image.Width, m_image.Height);
                    g.CompositingMode = CompositingMode.SourceOver;

                    // Starting old at the first point makes the first segment zero-length, so
                    // point 0 gets its marker and labels but no visible line.
                    PointF old = CoordToScreen(points[0]);

                    for (int i = 0; i < points.Length; i++) {
                        var point = points[i];

                        PointF screen = CoordToScreen(point);

                        // The canvas rectangle grown by one pixel on each side. A segment is drawn
                        // only if its bounding box meets this rectangle; segments wholly
                        // off-canvas are skipped, while old still advances.
                        Rectangle umrect = new Rectangle(new Point(), new Size(m_image.Width, m_image.Height));
                        umrect.Inflate(1, 1);

                        // Example on a 200×100 canvas: a segment from (-50, 10) to (-20, 40) has a
                        // box spanning x -50 to -20, which misses the box spanning -1 to 201, so
                        // nothing is drawn. A segment from (-50, 10) to (30, 40) crosses it and is
                        // drawn.
                        switch (RectangleF.FromLTRB(Math.Min(old.X, screen.X), Math.Min(old.Y, screen.Y), Math.Max(old.X, screen.X), Math.Max(old.Y, screen.Y)).IntersectsWith(umrect)) {

                            case true:
                                        Pen pen = new Pen(d.DataColor);
                                        try {
                                            pen.DashStyle = DashStyle.Dot;

                                            // Histogram mode first draws a dotted drop line from
                                            // the point down to the canvas bottom. Otherwise the
                                            // dotted pen traces the segment, and the solid pass
                                            // below covers it.
                                            switch (DisplayMode) {
                                                case DisplayModeType.Histogram:
                                                    g.DrawLine(pen, screen, new PointF(screen.X, m_image.Height));
                                                    break;

                                                default:
                                                    g.DrawLine(pen, old, screen);
                                                    break;

                                            }

                                            // The solid segment from the previous point is drawn
                                            // in every mode, so histogram drop lines sit under a
                                            // connecting polyline.
                                            pen.DashStyle = DashStyle.Solid;
                                            g.DrawLine(pen, old, screen);

                                        } finally {

                                            if (pen != null)
                                                pen.Dispose();
                                        }

                                        // The marker, guide line and labels come after the lines
                                        // so they stay on top. Each helper checks its own display
                                        // flag.
                                        AUXLINE_DRAW_POINT(g, screen, Color.Blue);
                                        AUXLINE_DRAW_VLINE(g, new PointF(screen.X, 0), new PointF(screen.X, m_image.Height), Color.Gray);
                                        // strs[i] throws when the series has no DataText or fewer
                                        // label rows than points. The catch lets the loop continue
                                        // without labels for that point.
                                        try {
                                            AUXLINE_DRAW_VTEXT(g, new PointF(screen.X, 20f), strs[i], Color.Black);
                                            AUXLINE_DRAW_HTEXT(g, new PointF(screen.X, 20f), strs[i], Color.Black);

                                        } catch (Exception _ex) {
                                        }
                                        old = screen;

                                break;
                            default:
                                old = screen;
                                break;


                        }


                    }

                    g.Dispose();
                    // The clone keeps a snapshot, because m_image is cleared again for the next
                    // series and is reused by ComposeViewer.
                    m_image_temp.Add((Bitmap)m_image.Clone());
                }
            }


        }

        /// <summary>
        /// Redraws the single series idxDD into m_image with a solid pen and swaps it in for the
        /// last layer of m_image_temp. Its mapping applies only the origin and scales, without the
        /// Math or Geo flips of CoordToScreen, and it draws neither markers nor labels. It needs at
        /// least one existing layer and at least one point in the series.
        /// </summary>
        private void RedrawDisplayData(int idxDD) {
            Graphics g;
            if (m_image == null)
                return;
            // Indices past the last series return without drawing.
            if (m_DisplayData.Count - 1 < idxDD)
                return;

            g = Graphics.FromImage(m_image);
            g.CompositingMode = CompositingMode.SourceCopy;
            g.FillRectangle(Brushes.Transparent, 0, 0, m_image.Width, m_image.Height);
            g.CompositingMode = CompositingMode.SourceOver;

            PointF old = new PointF((m_DisplayData[idxDD].Data[0].X - m_viewDisplayRegion.X) * (float)m_HScale,
                (m_DisplayData[idxDD].Data[0].Y - m_viewDisplayRegion.Y) * (float)m_VScale);

            PointF[] points = m_DisplayData[idxDD].Data;
            for (int i = 0; i < points.Length; i++) {
                PointF point = points[i];

                PointF screen = new PointF((point.X - m_viewDisplayRegion.X) * (float)m_HScale,
                    (point.Y - m_viewDisplayRegion.Y) * (float)m_VScale);

                Pen pen = new Pen(m_DisplayData[idxDD].DataColor);
                try {
                    g.DrawLine(pen, old, screen);
                } finally {

                    if (pen != null)
                        pen.Dispose();
                }

                old = screen;
            }

            m_image_temp.RemoveAt(m_image_temp.Count - 1);
            m_image_temp.Add((Bitmap)m_image.Clone());
        }

        /// <summary>
        /// Maps a data point to pixels relative to m_canvas_region, not to the control. In Pixel
        /// mode, x = (X − originX)·HScale and y = (Y − originY)·VScale, with y growing downward.
        /// Math mode flips y so larger values go up. Geo mode puts data Y on the horizontal axis
        /// and data X on the vertical axis, increasing upward. Example in Math mode with origin (0,
        /// 0), both scales 10 and a 160-pixel-high canvas: (3, 4) maps to (30, 120).
        /// </summary>
        public PointF CoordToScreen(PointF p) {
            float x, y;

            x = (p.X - m_viewDisplayRegion.X) * (float)m_HScale;
            y = (p.Y - m_viewDisplayRegion.Y) * (float)m_VScale;

            switch (CoordMode) {
                case CoordModeType.Geo: {
                        float t = x;
                        x = y;
                        y = m_image.Height - t;
                        break;
                    }

                case CoordModeType.Math: {
                        y = m_image.Height - y;
                        break;
                    }

            }

            return new PointF(x, y);
        }

        /// <summary>
        /// Inverse of CoordToScreen for each mode; continuing the Math example, pixel (30, 120)
        /// returns (3, 4). The rulers use it to label ticks, AuxDraw uses it for distances, and
        /// TranslationView and AutoScale use it to turn pixel offsets into data offsets.
        /// </summary>
        public PointF ScreenToCoord(PointF p) {
            PointF v = new PointF();

            switch (CoordMode) {
                case CoordModeType.Geo: {
                        v.X = (float)(m_viewDisplayRegion.X + (m_image.Height - p.Y) / m_HScale);
                        v.Y = (float)(m_viewDisplayRegion.Y + p.X / m_VScale);
                        break;
                    }

                case CoordModeType.Math: {
                        v.X = (float)((p.X / m_HScale) + m_viewDisplayRegion.X);
                        v.Y = (float)((m_image.Height - p.Y) / m_VScale + m_viewDisplayRegion.Y);
                        break;
                    }

                case CoordModeType.Pixel: {
                        v.X = (float)((p.X / m_HScale) + m_viewDisplayRegion.X);
                        v.Y = (float)((p.Y / m_VScale) + m_viewDisplayRegion.Y);
                        break;
                    }
            }

            return v;
        }

        #region 水平标尺

        /// <summary>
        /// 水平标尺
        /// 设置水平标尺的宽度
        /// </summary>
        /// <remarks>
        /// 水平标尺宽度，像素单位
        /// </remarks>
        [Description("水平标尺宽度")]
        [Category("水平标尺")]
        [DefaultValue(typeof(int), "40")]
        public int HRulerHeight {
            get { return m_hrulerHeight; }
            // Ignores a value equal to the stored one, then clamps to 0–40 pixels and rebuilds the
            // layout. The equality check uses the unclamped value, so setting 50 twice stores 40
            // and relayouts both times.
            set {
                switch (m_hrulerHeight.Equals(value)) {
                    case true:
                        return;

                }

                m_hrulerHeight = value;

                if (m_hrulerHeight > 40)
                    m_hrulerHeight = 40;

                if (m_hrulerHeight < 0)
                    m_hrulerHeight = 0;

                RelayoutViewer();
            }
        }

        /// <summary>
        /// 水平标尺颜色
        /// 设置水平刻度背景色
        /// </summary>
        [Description("水平标尺背景颜色")]
        [Category("水平标尺")]
        [DefaultValue(typeof(Color), "White")]
        public Color HRulerBackgroundColor {
            get { return m_hrulerBackgroundColor; }
            // A colour change only needs a redraw, not a relayout, because ruler sizes stay the
            // same.
            set {
                switch (m_hrulerBackgroundColor.Equals(value)) {
                    case true:
                        return;
                }

                m_hrulerBackgroundColor = value;
                InvalidateViewer();
            }
        }

        /// <summary>
        /// 水平标尺颜色
        /// 设置水平刻度主刻度线颜色
        /// </summary>
        [Description("水平标尺主刻度线颜色")]
        [DefaultValue(typeof(Color), "Black")]
        [Category("水平标尺")]
        public Color HRulerMainScaleColor {
            get { return m_hrulerMainScaleColor; }
            // Colour of the baseline and of each tick on the top and bottom rulers.
            set {
                switch (m_hrulerMainScaleColor.Equals(value)) {
                    case false: {
                            m_hrulerMainScaleColor = value;
                            InvalidateViewer();

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 水平标尺颜色
        /// 设置水平刻度辅助刻度线颜色
        /// </summary>
        [Description("水平标尺辅助刻度线颜色")]
        [DefaultValue(typeof(Color), "Black")]
        [Category("水平标尺")]
        public Color HRulerSubscaleColor {
            get { return m_hrulerSubscaleColor; }
            set {
                switch (m_hrulerSubscaleColor.Equals(value)) {
                    case false: {
                            m_hrulerSubscaleColor = value;
                            InvalidateViewer();

                            break;
                        }

                }
            }
        }

        /// <summary>
        /// 水平标尺颜色
        /// 设置水平刻度文字颜色
        /// </summary>
        [Category("水平标尺")]
        [Description("水平标尺刻度标注颜色")]
        [DefaultValue(typeof(Color), "Black")]
        public Color HRulerMarkColor {
            get { return m_hrulerMarkColor; }
            // Colour of the tick labels on both horizontal rulers.
            set {
                switch (m_hrulerMarkColor.Equals(value)) {
                    case false: {
                            m_hrulerMarkColor = value;

                            InvalidateViewer();

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 水平标尺单位
        /// </summary>
        [Category("水平标尺")]
        [DefaultValue(typeof(string), "m")]
        [Description("标尺刻度单位名称")]
        public string HRulerMarkUnit {
            get { return m_hrulerMarkUnit; }
            set {
                switch (m_hrulerMarkUnit.Equals(value)) {
                    case false: {
                            m_hrulerMarkUnit = value;
                            InvalidateViewer();

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 水平标尺
        /// 设置水平刻度的显示方式
        /// </summary>
        [Description("水平标尺的显示方式")]
        [Category("水平标尺")]
        [DefaultValue(typeof(HRulerType), "Both")]
        public HRulerType HRulerDisplay {
            get { return m_hrulerDisplay; }
            // Placement changes the canvas size, so a change relayouts and refits the data rather
            // than only redrawing.
            set {
                switch (m_hrulerDisplay.Equals(value)) {
                    case true:
                        return;
                }

                m_hrulerDisplay = value;
                RelayoutViewer();
            }
        }

        /// <summary>
        /// 水平标尺
        /// 设置水平刻度的范围
        /// </summary>
        [Browsable(false)]
        public Range HRulerRange {
            get { return m_hrulerRange; }
            set { m_hrulerRange = value; }
        }

        /// <summary>
        /// 水平标尺
        /// 绘制水平标尺
        /// </summary>
        private void DrawHRuler() {
            // Draws whichever horizontal rulers the placement enables; any other placement draws
            // nothing here.
            switch (m_hrulerDisplay) {
                case HRulerType.Bottom: {
                        DrawHScaleOnBottom();
                        break;
                    }

                case HRulerType.Top: {
                        DrawHScaleOnTop();
                        break;
                    }

                case HRulerType.Both: {
                        DrawHScaleOnTop();
                        DrawHScaleOnBottom();
                        break;
                    }

                default: {
                        break;
                    }

            }
        }

        /// <summary>
        /// Fills the top ruler, draws a baseline along its bottom row, and places a 5-pixel tick
        /// every 100 pixels from x = 0. Each tick is labelled with the data coordinate at that
        /// pixel, to three decimals; in Geo mode the label shows Y, because that mode puts data Y
        /// on the horizontal axis. Example: origin X 2 and HScale 50 give labels 2.000, 4.000 and
        /// 6.000 at x 0, 100 and 200.
        /// </summary>
        private void DrawHScaleOnTop() {
            int x, step, tick;
            Graphics g;
            Pen pen;
            PointF mark;
            Brush markbrush;

            if (m_image_hruler_up == null)
                return;

            step = 100;
            tick = 5;

            g = Graphics.FromImage(m_image_hruler_up);

            // SourceCopy writes the background colour, alpha included, instead of blending it over
            // the previous frame's ticks.
            g.CompositingMode = CompositingMode.SourceCopy;
            using (Brush back = new SolidBrush(m_hrulerBackgroundColor))
                g.FillRectangle(back, 0, 0,
            m_image_hruler_up.Width, m_image_hruler_up.Height);
            g.CompositingMode = CompositingMode.SourceOver;

            pen = new Pen(m_hrulerMainScaleColor);
            try {

                g.DrawLine(pen, 0, m_image_hruler_up.Height - 1, m_image_hruler_up.Width, m_image_hruler_up.Height - 1);
            } finally {

                if (pen != null)
                    pen.Dispose();
            }

            x = 0;
            while (x < m_image_hruler_up.Width) {


                pen = new Pen(m_hrulerMainScaleColor);
                try {

                    g.DrawLine(pen, x, m_image_hruler_up.Height - tick, x, m_image_hruler_up.Height);
                } finally {

                    if (pen != null)
                        pen.Dispose();
                }

                // The chosen component depends only on x in every mode, so passing y = 0 is
                // enough.
                mark = ScreenToCoord(new PointF(x, 0));

                markbrush = new SolidBrush(m_hrulerMarkColor);
                try {
                    // x − 15 roughly centres the label over its tick; the first label starts left
                    // of the bitmap and is clipped.
                    g.DrawString((CoordMode == CoordModeType.Geo ? mark.Y : mark.X).ToString("F3"), SystemFonts.DefaultFont, markbrush,
                    new PointF(x - 15, 1));
                } finally {

                    if (markbrush != null)
                        markbrush.Dispose();
                }

                x += step;
            }
            g.Dispose();
        }

        /// <summary>
        /// Draws the bottom ruler with tick spacing adapted to the scale. start is the data span of
        /// 100 pixels, rounded down to a whole number once it reaches 5, and interval is that span
        /// converted back to pixels. Example: HScale 7.3 gives start 13.70, floored to 13, so ticks
        /// fall every 94.9 pixels, 13 data units apart. With HScale 40, start 2.5 stays fractional
        /// and interval is exactly 100. Labels are rounded to integers.
        /// </summary>
        private void DrawHScaleOnBottom() {
            int step, tick;
            float x, interval, start;
            Graphics g;
            Pen pen;
            PointF mark;
            Brush markbrush;

            if (m_image_hruler_down == null)
                return;

            step = 100;
            tick = 5;

            g = Graphics.FromImage(m_image_hruler_down);

            g.CompositingMode = CompositingMode.SourceCopy;
            using (Brush back = new SolidBrush(m_hrulerBackgroundColor))
                g.FillRectangle(back, 0, 0,
            m_image_hruler_down.Width, m_image_hruler_down.Height);
            g.CompositingMode = CompositingMode.SourceOver;


            pen = new Pen(m_hrulerMainScaleColor);
            try {

                // Baseline on row 1, along the edge that touches the canvas; ticks hang 5 pixels
                // down from it.
                g.DrawLine(pen, 0, 1, m_image_hruler_down.Width, 1);
            } finally {

                if (pen != null)
                    pen.Dispose();
            }

            start = (float)(step / m_HScale);
            if (start >= 5)
                start = (float)Math.Floor(start);

            interval = (float)(start * m_HScale);
            // Below 1 pixel, or NaN when the scale is infinite, the spacing would barely advance
            // the loop, so it falls back to 100 pixels.
            if (!(interval >= 1)) interval = step;

            // The first pass at x = −interval lies off the bitmap; the next one lands on x = 0,
            // the canvas origin.
            x = -interval;
            while (x < m_image_hruler_down.Width) {


                pen = new Pen(m_hrulerMainScaleColor);
                try {

                    g.DrawLine(pen, x, 1f, x, tick);
                } finally {

                    if (pen != null)
                        pen.Dispose();
                }

                mark = ScreenToCoord(new PointF(x, 0));

                markbrush = new SolidBrush(m_hrulerMarkColor);
                try {
                    // Convert.ToInt32 rounds to the nearest integer with halves going to even, so
                    // a coordinate of 12.5 is labelled 12.
                    g.DrawString(Convert.ToInt32(CoordMode == CoordModeType.Geo ? mark.Y : mark.X).ToString(), SystemFonts.DefaultFont, markbrush,
                    new PointF(x - 15, tick + 1));
                } finally {

                    if (markbrush != null)
                        markbrush.Dispose();
                }

                x += interval;
            }
            g.Dispose();
        }

        #endregion 水平标尺


        [Browsable(false)]
        public double HScale {
            get { return m_HScale; }
            // Changes the horizontal pixels per unit and redraws without touching the origin, so
            // the point at the origin stays in place while everything else stretches away from it.
            // A later refit (FlushViewer, DisplayRegion or a relayout) overwrites this value.
            set {
                switch (m_HScale.Equals(value)) {
                    case false: {
                            m_HScale = value;
                            InvalidateViewer();

                            break;
                        }
                }
            }
        }

        [Browsable(false)]
        public double VScale {
            get { return m_VScale; }
            // Vertical counterpart of HScale, with the same rules.
            set {
                {
                    switch (m_VScale.Equals(value)) {
                        case false: {
                                m_VScale = value;
                                InvalidateViewer();

                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// The getter rebuilds a rectangle from the stored bounds, with top as the smallest Y. The
        /// setter stores new bounds, recomputes scales and origin to fit them into the current
        /// canvas, and redraws; it does not change the layout. Example in Pixel mode with a 220×160
        /// canvas: region (0, 0, 22, 16) gives both scales 10.
        /// </summary>
        public RectangleF DisplayRegion {
            get { return new RectangleF(left, top, right - left, bottom - top); }
            set {
                left = value.X;
                top = value.Y;
                right = value.X + value.Width;
                bottom = value.Y + value.Height;
                UpdateDrawParameters();
                InvalidateViewer();
            }
        }

        /// <summary>
        /// Pans by moving the origin. With isPixl true, value is a pixel offset, converted to a
        /// data offset as the difference of two ScreenToCoord calls so the flips and swaps of each
        /// mode are respected; otherwise value is already in data units. The origin is decreased,
        /// so content follows the offset. In Pixel mode with HScale 20, a pixel value of (40, 0)
        /// lowers origin X by 2 and moves the plot 40 pixels right.
        /// </summary>
        public void TranslationView(PointF value, bool isPixl) {
            PointF point;
            switch (isPixl) {
                case true: {

                        point = ScreenToCoord(value);
                        PointF o = ScreenToCoord(PointF.Empty);
                        point.X -= o.X;
                        point.Y -= o.Y;

                        m_viewDisplayRegion.X -= point.X;
                        m_viewDisplayRegion.Y -= point.Y;

                        InvalidateViewer();
                        break;
                    }

                default: {
                        m_viewDisplayRegion.X -= value.X;
                        m_viewDisplayRegion.Y -= value.Y;
                        InvalidateViewer();

                        break;
                    }
            }
        }

        /// <summary>
        /// Adds hscale and vscale to the current scales as increments, not factors, then pans so
        /// the data point under the pixel center stays under it. Example in Pixel mode: with origin
        /// X 0 and HScale 10, center x 100 sits on X 10. Adding 10 moves it to X 5, so ld.X is −5,
        /// the origin moves to 5, and 100/20 + 5 gives 10 again.
        /// </summary>
        public void AutoScale(float hscale, float vscale, PointF center) {

            PointF old = ScreenToCoord(center);
            m_HScale += hscale;
            m_VScale += vscale;

            PointF scaled = ScreenToCoord(center);

            PointF ld = new PointF((scaled.X - old.X), (scaled.Y - old.Y));

            TranslationView(ld, false);
        }

        /// <summary>
        /// Splits the control into ruler strips and the central canvas, reallocates one bitmap per
        /// area plus the 16-pixel title strip, and recomputes the scales for the new canvas.
        /// Example with a 300×200 control, both vertical rulers 40 wide and both horizontal rulers
        /// 20 high: canvas (40, 20, 220, 160), left ruler (0, 20, 40, 160), right ruler at x 260,
        /// top ruler (40, 0, 220, 20), bottom ruler at y 180.
        /// </summary>
        private void CalculateLayout() {
            Point location = new Point(0, 0);
            Size size = new Size(Width, Height);

            switch (m_vrulerDisplay) {
                case VRulerType.Left:
                    location.X += m_vrulerWidth;
                    size.Width -= m_vrulerWidth;
                    break;
                case VRulerType.Right:
                    size.Width -= m_vrulerWidth;
                    break;
                case VRulerType.Both:
                    location.X += m_vrulerWidth;
                    size.Width -= m_vrulerWidth * 2;
                    break;
            }

            switch (m_hrulerDisplay) {
                case HRulerType.Top:
                    location.Y += m_hrulerHeight;
                    size.Height -= m_hrulerHeight;
                    break;
                case HRulerType.Bottom:
                    size.Height -= m_hrulerHeight;
                    break;
                case HRulerType.Both:
                    location.Y += m_hrulerHeight;
                    size.Height -= m_hrulerHeight * 2;
                    break;
            }

            m_canvas_region = new Rectangle(location, size);

            // Both ruler rectangles are reset first, so a side that is not displayed stays empty
            // and gets no bitmap below.
            m_vrulericon_left = new Rectangle();
            m_vrulericon_right = new Rectangle();

            switch (m_vrulerDisplay) {
                case VRulerType.Left:
                    m_vrulericon_left = new Rectangle(0, m_canvas_region.Y, m_vrulerWidth, m_canvas_region.Height);
                    break;
                case VRulerType.Right:
                    // The canvas width plus the left ruler width equals the canvas right edge. In
                    // Right-only mode the left rectangle is still empty, so this is just the
                    // canvas width.
                    m_vrulericon_right = new Rectangle(m_canvas_region.Width + m_vrulericon_left.Width, m_canvas_region.Y, m_vrulerWidth, m_canvas_region.Height);
                    break;
                case VRulerType.Both:
                    m_vrulericon_left = new Rectangle(0, m_canvas_region.Y, m_vrulerWidth, m_canvas_region.Height);
                    m_vrulericon_right = new Rectangle(m_canvas_region.Width + m_vrulericon_left.Width, m_canvas_region.Y, m_vrulerWidth, m_canvas_region.Height);
                    break;
            }

            m_hrulericon_up = new Rectangle();
            m_hrulericon_down = new Rectangle();

            switch (m_hrulerDisplay) {
                case HRulerType.Bottom:
                    // The canvas height plus the top ruler height puts this strip directly under
                    // the canvas.
                    m_hrulericon_down = new Rectangle(m_canvas_region.X, m_canvas_region.Height + m_hrulericon_up.Height,
                    m_canvas_region.Width, m_hrulerHeight);
                    break;
                case HRulerType.Top:
                    m_hrulericon_up = new Rectangle(m_canvas_region.X, 0, m_canvas_region.Width, m_hrulerHeight);
                    break;
                case HRulerType.Both:
                    m_hrulericon_up = new Rectangle(m_canvas_region.X, 0, m_canvas_region.Width, m_hrulerHeight);
                    m_hrulericon_down = new Rectangle(m_canvas_region.X, m_canvas_region.Height + m_hrulericon_up.Height,
                    m_canvas_region.Width, m_hrulerHeight);
                    break;
            }

            // A canvas or ruler strip with no positive size, for example when the rulers take the
            // whole control, gets a null bitmap. The ruler and data draw methods and ComposeViewer
            // test for null and skip that area.
            if (m_canvas_region.Width > 0 && m_canvas_region.Height > 0)
                m_image = new Bitmap(m_canvas_region.Width, m_canvas_region.Height);
            else
                m_image = null;

            if (m_hrulericon_up.Width > 0 && m_hrulericon_up.Height > 0)
                m_image_hruler_up = new Bitmap(m_hrulericon_up.Width, m_hrulericon_up.Height);
            else
                m_image_hruler_up = null;

            if (m_hrulericon_down.Width > 0 && m_hrulericon_down.Height > 0)
                m_image_hruler_down = new Bitmap(m_hrulericon_down.Width, m_hrulericon_down.Height);
            else
                m_image_hruler_down = null;

            if (m_vrulericon_left.Width > 0 && m_vrulericon_left.Height > 0)
                m_image_vruler_left = new Bitmap(m_vrulericon_left.Width, m_vrulericon_left.Height);
            else
                m_image_vruler_left = null;

            if (m_vrulericon_right.Width > 0 && m_vrulericon_right.Height > 0)
                m_image_vruler_right = new Bitmap(m_vrulericon_right.Width, m_vrulericon_right.Height);
            else
                m_image_vruler_right = null;

            // The width is at least 1 because a Bitmap cannot be created with a zero width.
            m_image_title = new Bitmap(Math.Max(1, Width), 16);
            // Fits the stored bounds into the resized canvas, so a resize refits the view rather
            // than keeping the previous zoom.
            UpdateDrawParameters();
        }

        /// <summary>
        /// Derives pixels per unit from the canvas size and the bounds, and sets the origin to
        /// (left, top). A zero extent is first widened by 0.5 on each side: if all X values equal
        /// 3, the range becomes 2.5 to 3.5, so HScale equals the canvas width. In Geo mode the X
        /// range is fitted to the canvas height and the Y range to its width, matching the axis
        /// swap in CoordToScreen.
        /// </summary>
        private bool UpdateDrawParameters() {
            try {
                if (right == left) {
                    left -= 0.5f;
                    right += 0.5f;
                }
                if (bottom == top) {
                    top -= 0.5f;
                    bottom += 0.5f;
                }
                m_HScale = m_canvas_region.Width / (right - left);
                m_VScale = m_canvas_region.Height / (bottom - top);
                if (CoordMode == CoordModeType.Geo) {
                    m_HScale = m_canvas_region.Height / (right - left);
                    m_VScale = m_canvas_region.Width / (bottom - top);
                }
                m_viewDisplayRegion = new PointF(left, top);
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Finds the smallest and largest X and Y over all points of all series, seeding from the
        /// first point of the first series; top holds the smallest Y and bottom the largest. An
        /// empty list or an empty first series throws on the seed and returns false, leaving the
        /// previous bounds unchanged.
        /// </summary>
        private bool CalculateDataBounds() {
            if (m_DisplayData == null)
                return false;

            try {

                right = left = m_DisplayData[0].Data[0].X;
                bottom = top = m_DisplayData[0].Data[0].Y;

                foreach (DisplayDataStruct d in m_DisplayData) {
                    PointF[] points = d.Data;

                    for (int i = 0; i < points.Length; i++) {
                        PointF point = points[i];

                        if (right < point.X)
                            right = point.X;

                        if (left > point.X)
                            left = point.X;

                        if (bottom < point.Y)
                            bottom = point.Y;

                        if (top > point.Y)
                            top = point.Y;
                    }
                }

                return true;


            } catch {
                return false;
            }
        }

        /// <summary>
        /// Multiplies the scales selected by the operation mode through the public setters, each of
        /// which redraws when its value changes. Other modes, including Measure, leave the scales
        /// alone. The origin keeps its pixel position, so zooming is anchored there and not at the
        /// cursor.
        /// </summary>
        private void Zoom(float factor) {
            switch (m_OperationMode) {
                case OperationModeType.ZoomH:
                    HScale *= factor;
                    break;
                case OperationModeType.ZoomV:
                    VScale *= factor;
                    break;
                case OperationModeType.ZoomBoth:
                    HScale *= factor;
                    VScale *= factor;
                    break;
            }
        }

        #region 垂直标尺

        /// <summary>
        /// 设置垂直标尺的宽度
        /// </summary>
        /// <remarks>
        /// 垂直标尺宽度，像素单位
        /// </remarks>
        [DefaultValue(typeof(int), "40")]
        [Description("垂直标尺宽度")]
        [Category("垂直标尺")]
        public int VRulerWidth {
            get { return m_vrulerWidth; }
            // Follows the same rules as HRulerHeight: an unchanged raw value is ignored, then the
            // value is clamped to 0–40 and the layout is rebuilt.
            set {
                switch (m_vrulerWidth.Equals(value)) {
                    case true:
                        return;
                }

                m_vrulerWidth = value;

                if (m_vrulerWidth > 40)
                    m_vrulerWidth = 40;

                if (m_vrulerWidth < 0)
                    m_vrulerWidth = 0;

                RelayoutViewer();
            }

        }

        /// <summary>
        /// 设置垂直标尺背景色
        /// </summary>
        [Category("垂直标尺")]
        [DefaultValue(typeof(Color), "White")]
        [Description("垂直标尺背景颜色")]
        public Color VRulerBackgroundColor {
            get { return m_vrulerBackgroundColor; }
            set {
                switch (m_vrulerBackgroundColor.Equals(value)) {
                    case false:
                        m_vrulerBackgroundColor = value;
                        InvalidateViewer();

                        break;

                }
            }
        }

        /// <summary>
        /// 设置垂直标尺主刻度线颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Category("垂直标尺")]
        [Description("垂直标尺主刻度线颜色")]
        public Color VRulerMainScaleColor {
            get { return m_vrulerMainScaleColor; }
            // Colour of the edge line and of each tick on the left and right rulers.
            set {
                switch (m_vrulerMainScaleColor.Equals(value)) {
                    case false:
                        m_vrulerMainScaleColor = value;
                        InvalidateViewer();

                        break;

                }
            }
        }

        /// <summary>
        /// 设置垂直标尺辅助刻度线颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        [Category("垂直标尺")]
        [Description("垂直标尺辅助刻度线颜色")]
        public Color VRulerSubscaleColor {
            get { return m_vrulerSubscaleColor; }
            set {
                switch (m_vrulerSubscaleColor.Equals(value)) {
                    case false:
                        m_vrulerSubscaleColor = value;
                        InvalidateViewer();


                        break;

                }
            }
        }

        /// <summary>
        /// 设置垂直标尺刻度文字颜色
        /// </summary>
        [Category("垂直标尺")]
        [DefaultValue(typeof(Color), "Black")]
        [Description("垂直标尺刻度标注颜色")]
        public Color VRulerMarkColor {
            get { return m_vrulerMarkColor; }
            // Colour of the tick labels on both vertical rulers.
            set {
                switch (m_vrulerMarkColor.Equals(value)) {
                    case false:
                        m_vrulerMarkColor = value;

                        InvalidateViewer();

                        break;
                }
            }
        }


        /// <summary>
        /// 设置标尺单位
        /// </summary>
        [DefaultValue(typeof(string), "m")]
        [Description("标尺刻度单位名称")]
        [Category("垂直标尺")]
        public string VRulerMarkUnit {
            get { return m_vrulerMarkUnit; }
            set {
                switch (m_vrulerMarkUnit.Equals(value)) {
                    case false: {
                            m_vrulerMarkUnit = value;
                            InvalidateViewer();

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 设置垂直标尺的显示方式
        /// </summary>
        [Description("垂直标尺的显示方式")]
        [Category("垂直标尺")]
        [DefaultValue(typeof(VRulerType), "Both")]
        public VRulerType VRulerDisplay {
            get { return m_vrulerDisplay; }
            // Placement affects the canvas width, so a change relayouts and refits the data.
            set {
                switch (m_vrulerDisplay.Equals(value)) {
                    case false: {
                            m_vrulerDisplay = value;

                            RelayoutViewer();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 设置垂直刻度的范围
        /// </summary>
        [Browsable(false)]
        public Range VRulerRange {
            get { return m_vrulerRange; }
            set { m_vrulerRange = value; }
        }

        /// <summary>
        /// 绘制垂直标尺
        /// </summary>
        private void DrawVRuler() {
            // Dispatches to the side-specific painters by placement; Both draws the left and right
            // rulers from the same scales.
            switch (m_vrulerDisplay) {
                case VRulerType.None: {
                        break;
                    }


                case VRulerType.Left: {
                        DrawVScaleOnLeft();
                        break;
                    }

                case VRulerType.Right: {
                        DrawVScaleOnRight();
                        break;
                    }

                case VRulerType.Both: {
                        DrawVScaleOnLeft();
                        DrawVScaleOnRight();
                        break;
                    }

            }
        }

        /// <summary>
        /// Draws the right ruler with a fixed 100-pixel tick spacing from the top, three-decimal
        /// labels, and a final tick pinned to the bottom edge. Labels show data Y, or data X in Geo
        /// mode, since that mode puts data X on the vertical axis.
        /// </summary>
        private void DrawVScaleOnRight() {
            int y, step, tick;
            Graphics g;
            Pen pen;
            PointF mark;
            Brush markbrush;

            if (m_image_vruler_right == null)
                return;

            step = 100;
            tick = 5;

            g = Graphics.FromImage(m_image_vruler_right);

            g.CompositingMode = CompositingMode.SourceCopy;
            using (Brush back = new SolidBrush(m_vrulerBackgroundColor))
                g.FillRectangle(back, 0, 0,
                m_image_vruler_right.Width,
                m_image_vruler_right.Height);
            g.CompositingMode = CompositingMode.SourceOver;

            pen = new Pen(m_vrulerMainScaleColor);
            try {

                g.DrawLine(pen, 1, 0, 1, m_image_vruler_right.Height);
            } finally {

                if (pen != null)
                    pen.Dispose();
            }

            y = 0;
            // Running one step past the height lets the overshooting pass clamp to the bottom
            // edge, draw that last tick and stop. Example with height 250: ticks at 0, 100 and
            // 200, then 300 is clamped to 250. With height 200 the tick at 200 is drawn normally
            // and the loop ends at 300, so the edge is not labelled twice.
            while (y < m_image_vruler_right.Height + step) {

                if (y > m_image_vruler_right.Height) {
                    y = m_image_vruler_right.Height;

                    pen = new Pen(m_vrulerMainScaleColor);
                    try {

                        g.DrawLine(pen, 1, y, tick, y);
                    } finally {

                        if (pen != null)
                            pen.Dispose();
                    }

                    // The chosen component depends only on y in every mode, so passing x = 0 is
                    // enough.
                    mark = ScreenToCoord(new PointF(0, y));

                    markbrush = new SolidBrush(m_vrulerMarkColor);
                    try {
                        // y − 5 roughly centres the text on its tick.
                        g.DrawString((CoordMode == CoordModeType.Geo ? mark.X : mark.Y).ToString("F3"), SystemFonts.DefaultFont, markbrush,
                        new PointF(tick, y - 5));
                    } finally {

                        if (markbrush != null)
                            markbrush.Dispose();
                    }

                    break;
                }

                pen = new Pen(m_vrulerMainScaleColor);
                try {

                    g.DrawLine(pen, 1, y, tick, y);
                } finally {

                    if (pen != null)
                        pen.Dispose();
                }

                mark = ScreenToCoord(new PointF(0, y));

                markbrush = new SolidBrush(m_vrulerMarkColor);
                try {
                    g.DrawString((CoordMode == CoordModeType.Geo ? mark.X : mark.Y).ToString("F3"), SystemFonts.DefaultFont, markbrush,
                    new PointF(tick, y - 5));
                } finally {

                    if (markbrush != null)
                        markbrush.Dispose();
                }

                y += step;
            }
            g.Dispose();
        }

        /// <summary>
        /// Draws the left ruler with the same adaptive spacing as DrawHScaleOnBottom, but based on
        /// VScale. With VScale 4, start 25 is already whole and ticks fall every 100 pixels, 25
        /// units apart; with VScale 3, start 33.33 is floored to 33 and ticks fall every 99 pixels.
        /// Ticks extend 5 pixels in from the right edge, next to the canvas, and labels are rounded
        /// to integers.
        /// </summary>
        private void DrawVScaleOnLeft() {
            int step, tick;
            float y, interval, start;
            Graphics g;
            Pen pen;
            PointF mark;
            Brush markbrush;

            if (m_image_vruler_left == null)
                return;

            step = 100;
            tick = 5;

            g = Graphics.FromImage(m_image_vruler_left);

            g.CompositingMode = CompositingMode.SourceCopy;
            using (Brush back = new SolidBrush(m_vrulerBackgroundColor))
                g.FillRectangle(back, 0, 0,
                m_image_vruler_left.Width, m_image_vruler_left.Height);
            g.CompositingMode = CompositingMode.SourceOver;



            pen = new Pen(m_vrulerMainScaleColor);
            try {

                // Edge line on the last column, the side facing the canvas.
                g.DrawLine(pen, m_image_vruler_left.Width - 1, 0, m_image_vruler_left.Width - 1, m_image_vruler_left.Height);
            } finally {

                if (pen != null)
                    pen.Dispose();
            }

            start = (float)(step / m_VScale);
            if (start >= 5)
                start = (float)Math.Floor(start);

            interval = (float)(start * m_VScale);
            if (!(interval >= 1)) interval = step;

            // The first pass sits above the bitmap at y = −interval; the next one lands on the top
            // row.
            y = -interval;
            while (y < m_image_vruler_left.Height) {


                pen = new Pen(m_vrulerMainScaleColor);
                try {

                    g.DrawLine(pen, m_image_vruler_left.Width - tick, y, m_image_vruler_left.Width, y);
                } finally {

                    if (pen != null)
                        pen.Dispose();
                }

                mark = ScreenToCoord(new PointF(0, y));

                markbrush = new SolidBrush(m_vrulerMarkColor);
                try {
                    g.DrawString(Convert.ToInt32(CoordMode == CoordModeType.Geo ? mark.X : mark.Y).ToString(), SystemFonts.DefaultFont, markbrush,
                    new PointF(1, y - 5));
                } finally {

                    if (markbrush != null)
                        markbrush.Dispose();
                }

                y += interval;
            }
            g.Dispose();

        }

        #endregion 垂直标尺

        #region 文字

        /// <summary>
        /// 显示的图名称
        /// </summary>
        [Category("文字")]
        [Description("要显示的图名称")]
        [DefaultValue(typeof(string), "画布")]
        public string DisplayName {
            // Changing the name does not redraw; the new name shows after the next
            // InvalidateViewer.
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }


        /// <summary>
        /// 绘制文字
        /// </summary>
        private void DrawTitle() {

            // Clears the title strip to transparent, so only the text covers the top ruler, and
            // draws the name in a 100×16 box flush with the strip's right end. Longer names wrap
            // or are cut off within that box.
            switch (m_image_title == null) {
                case true:
                    return;
            }

            Graphics g = Graphics.FromImage(m_image_title);
            g.Clear(Color.Transparent);
            RectangleF rect = new RectangleF(0, 0, 100, 16);

            // Example: a 300-pixel-wide control puts the box at x 200.
            rect.X = m_image_title.Width - rect.Width;

            g.DrawString(m_DisplayName, SystemFonts.DefaultFont, SystemBrushes.ControlText, rect);
            g.Dispose();
        }



        #endregion

        #region variable

        /// <summary>
        /// Composed background built by ComposeViewer and assigned to BackgroundImage; it is
        /// disposed once the next one replaces it.
        /// </summary>
        private Bitmap m_bitmap;
        private bool m_checked;
        private IContainer components;
        private Boolean m_IsAuxPointDisplay;
        private Boolean m_IsAuxVlineDisplay;
        private Boolean m_IsAuxHlineDisplay;
        private Boolean m_IsAuxVtextDisplay;
        private Boolean m_IsAuxHtextDisplay;

        /// <summary>
        /// Overlay assigned to Image and drawn above the background. It holds the measurement line
        /// and is replaced by a blank bitmap on every redraw.
        /// </summary>
        private Bitmap m_image_aux;


        /// <summary>
        /// Control-pixel location of the mouse press that started the current measurement.
        /// </summary>
        private PointF m_oldscreen;
        /// <summary>
        /// True between the first and second Measure-mode press; while it is true, mouse moves
        /// redraw the measurement line.
        /// </summary>
        private Boolean m_measurepath;

        /// <summary>
        /// One bitmap per drawn series, each holding only that series on a transparent background.
        /// DrawDisplayData rebuilds the list and ComposeViewer merges it.
        /// </summary>
        private List<Bitmap> m_image_temp = new List<Bitmap>();

        /// <summary>
        /// Canvas-sized working bitmap for the plot area; null when the canvas has no positive
        /// size.
        /// </summary>
        private Bitmap m_image;

        private DisplayModeType m_DisplayMode;
        private CoordModeType m_CoordMode;
        private OperationModeType m_OperationMode;


        private List<DisplayDataStruct> m_DisplayData = new List<DisplayDataStruct>();

        private Bitmap m_image_hruler_up;
        private Bitmap m_image_hruler_down;

        private int m_hrulerHeight;
        private Color m_hrulerBackgroundColor;
        private Color m_hrulerMainScaleColor;
        private Color m_hrulerSubscaleColor;
        private Color m_hrulerMarkColor;
        private String m_hrulerMarkUnit;

        private Range m_hrulerRange;

        private HRulerType m_hrulerDisplay;

        /// <summary>
        /// Layout rectangles in control pixels, set by CalculateLayout; a rectangle stays empty
        /// when its side is not displayed.
        /// </summary>
        private Rectangle m_hrulericon_up;
        private Rectangle m_hrulericon_down;
        private Rectangle m_vrulericon_left;
        private Rectangle m_vrulericon_right;
        /// <summary>
        /// Plot area in control pixels; CoordToScreen results are relative to its top-left corner.
        /// </summary>
        private Rectangle m_canvas_region;

        /// <summary>
        /// Data bounds in data units, with top as the smallest Y and bottom as the largest. Set by
        /// CalculateDataBounds or DisplayRegion, and widened by UpdateDrawParameters when an extent
        /// is zero.
        /// </summary>
        private float right, left, bottom, top;

        /// <summary>
        /// Pixels per data unit along data X and data Y; they start at 1 until the first fit.
        /// </summary>
        private double m_HScale = 1;
        private double m_VScale = 1;

        /// <summary>
        /// Data coordinates of the view origin, the point that maps to the canvas corner chosen by
        /// the coordinate mode; panning moves it.
        /// </summary>
        private PointF m_viewDisplayRegion = new System.Drawing.PointF(0, 0);

        /// <summary>
        /// Title strip, 16 pixels high and as wide as the control, drawn over the top of the
        /// composed background.
        /// </summary>
        private Bitmap m_image_title;
        private string m_DisplayName = "";

        private Bitmap m_image_vruler_left;
        private Bitmap m_image_vruler_right;
        private int m_vrulerWidth;
        private Color m_vrulerBackgroundColor;
        private Color m_vrulerMainScaleColor;
        private Color m_vrulerSubscaleColor;
        private Color m_vrulerMarkColor;
        private string m_vrulerMarkUnit;

        private Range m_vrulerRange;

        private VRulerType m_vrulerDisplay;

        #endregion

        /// <summary>
        /// The layout runs last because it needs the ruler sizes set by InitDefaultProperties and
        /// allocates the bitmaps that the draw steps use.
        /// </summary>
        public DrawViewer() : base() {
            InitializeComponent();
            InitDefaultProperties();
            CalculateLayout();
        }

        /// <summary>
        /// Registers with the given container, then runs the same setup as the parameterless
        /// constructor.
        /// </summary>
        public DrawViewer(IContainer container) {
            container.Add(this);

            InitializeComponent();
            InitDefaultProperties();
            CalculateLayout();
        }

        /// <summary>
        /// Sets the defaults: rulers on all four sides, horizontal rulers 20 pixels high, vertical
        /// rulers 40 wide, white backgrounds and black lines and labels. Only fields are set, so
        /// nothing is laid out or drawn here.
        /// </summary>
        private void InitDefaultProperties() {
            m_vrulerDisplay = VRulerType.Both;
            m_hrulerDisplay = HRulerType.Both;
            m_hrulerHeight = 20;
            m_vrulerWidth = 40;
            m_hrulerBackgroundColor = Color.White;
            m_vrulerBackgroundColor = Color.White;
            m_vrulerMainScaleColor = Color.Black;
            m_hrulerMainScaleColor = Color.Black;
            m_hrulerSubscaleColor = Color.Black;
            m_vrulerSubscaleColor = Color.Black;
            m_vrulerMarkColor = Color.Black;
            m_hrulerMarkColor = Color.Black;
            m_hrulerMarkUnit = " m";
            m_vrulerMarkUnit = "m";
        }

        /// <summary>
        /// Disposes the components container when disposing, then lets PictureBox release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a white background, a single border and an 80×80 minimum size, applies the
        /// control's resources, and wires the click, mouse-down, mouse-enter and mouse-move
        /// handlers.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DrawViewer));
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.BackColor = Color.White;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.MinimumSize = new Size(80, 80);
            resources.ApplyResources(this, "$this");
            this.Click += new EventHandler(DrawViewer_Click);
            this.MouseDown += new MouseEventHandler(DrawViewer_MouseDown);
            this.MouseEnter += new EventHandler(DrawViewer_MouseEnter);
            this.MouseMove += new MouseEventHandler(DrawViewer_MouseMove);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Each mouse move redraws the measurement overlay; AuxDraw returns at once unless a
        /// measurement is active.
        /// </summary>
        private void DrawViewer_MouseMove(object sender, MouseEventArgs e) {
            AuxDraw(e.Location);
        }

        /// <summary>
        /// Works only in Measure mode. Each press records its location and flips tracking, so odd
        /// presses start a measurement and even presses freeze it. A frozen line stays in the
        /// overlay until the next redraw.
        /// </summary>
        private void DrawViewer_MouseDown(object sender, MouseEventArgs e) {

            switch (m_OperationMode.Equals(OperationModeType.Measure)) {
                case false:
                    return;
            }

            m_oldscreen = e.Location;

            m_measurepath = !m_measurepath;

        }

        /// <summary>
        /// Requests input focus whenever the pointer enters.
        /// </summary>
        private void DrawViewer_MouseEnter(object sender, EventArgs e) {

            Focus();

        }

        /// <summary>
        /// Clicking always sets Checked to true and raises CheckedChanged, even when already
        /// checked; nothing here clears the flag.
        /// </summary>
        private void DrawViewer_Click(object sender, EventArgs e) {
            Checked = true;

            if (CheckedChanged != null) {
                CheckedChanged(this);
            }

        }

        /// <summary>
        /// A wheel event with positive Delta multiplies the zoomed scales by 1.1; any other event
        /// multiplies them by 0.9. OperationMode decides which scales change. Example: HScale 10
        /// becomes 11 after a forward step and 9 after a backward one.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            base.OnMouseWheel(e);

            switch (e.Delta > 0) {
                case true:
                    Zoom(1.1f);
                    break;

                default:
                    Zoom(0.9f);
                    break;
            }
        }

        /// <summary>
        /// Each size change relayouts, reallocates the bitmaps and refits the stored bounds to the
        /// new canvas before redrawing.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            ResizeViewer();
        }
    }
}
