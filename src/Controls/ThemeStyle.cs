/*
 * Holds one theme's colour set, as System.Drawing Color values plus int colours made by
 * WindowsAPI.GDI.RGB for GDI drawing. Callers get a theme from GetNightThemeStyle or
 * GetDayThemeStyle and read its properties. Each factory builds a new object, stores it in the
 * static field and returns it. Setters change only that object.
 */
using System.Drawing;

namespace TelveVik.Controls
{
    public class ThemeStyle
    {
        /// <summary>
        /// Every factory call overwrites this field with a new object, so themes returned by
        /// earlier calls keep their own values.
        /// </summary>
        private static ThemeStyle instance;
        /// <summary>
        /// Defaults to NightMode, the first enum member, in an object built without a factory.
        /// </summary>
        private ThemeStyleMode type;
        private Color text_forecolor;
        /// <summary>
        /// These three ints hold WindowsAPI.GDI.RGB results rather than Color values, and stay 0
        /// until a factory or caller sets them.
        /// </summary>
        private int gdi_backgoundcolor;
        private int gdi_textforecolor;
        private int gdi_buttonbackcolor;
        private Color backgroudcolor;
        private Color formBackgroundcolor;
        private Color suverycolor;
        private Color chartlayerviewrColor;
        private Color surveryToolcolor;
        private Color button_backcolor;

        /// <summary>
        /// Only these two modes exist, one per factory method.
        /// </summary>
        public enum ThemeStyleMode
        {
            NightMode,
            DayMode
        }
       

        public ThemeStyleMode Type
        {
            get { return type; }
            set { this.type = value; }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color Text_forecolor
        {
            get { return text_forecolor; }
            set { this.text_forecolor = value; }
        }
        /// <summary>
        /// GDi带，控件区域
        /// </summary>
        public int GDI_Backgoundcolor 
        { 
            get { return gdi_backgoundcolor; } 
            set { this.gdi_backgoundcolor = value; } 
        }
        /// <summary>
        /// GDI带，文本框背景颜色
        /// </summary>
        public int GDI_textforecolor 
        {
            get { return gdi_textforecolor; } 
            set { this.gdi_textforecolor = value; } 
        }
        /// <summary>
        /// GDI带，按钮背景颜色
        /// </summary>
        public int GDI_buttonbackcolor 
        {
            get { return gdi_buttonbackcolor; }
            set { this.gdi_buttonbackcolor = value; } 
        }
        /// <summary>
        /// 主背景颜色
        /// </summary>
        public Color Backgroudcolor 
        {
            get { return backgroudcolor; } 
            set { this.backgroudcolor = value; } 
        }
        /// <summary>
        /// 第二背景颜色
        /// </summary>
        public Color FormBackgroundcolor
        { 
            get { return formBackgroundcolor; }
            set { this.formBackgroundcolor = value; } 
        }
        /// <summary>
        /// 画笔和画刷颜色
        /// </summary>
        public Color Suverycolor 
        { 
            get { return suverycolor; } 
            set { this.suverycolor = value; }
        }
        /// <summary>
        /// 图层视口颜色
        /// </summary>
        public Color ChartlayerviewrColor
        {
            get { return chartlayerviewrColor; }
            set { this.chartlayerviewrColor = value; }
        }

        /// <summary>
        /// 测量工具颜色
        /// </summary>
        public Color SurveryToolcolor
        { 
            get { return surveryToolcolor; } 
            set { this.surveryToolcolor = value; } 
        }

        /// <summary>
        /// 按钮背景
        /// </summary>
        public Color Button_backcolor
        {
            get { return button_backcolor; }
            set { this.button_backcolor = value; }
        }


        /// <summary>
        /// Fills every property with night colours. Some int GDI colours repeat a Color property's
        /// components, such as 83, 83, 85 for both button backgrounds, so change both when editing
        /// one.
        /// </summary>
        public static ThemeStyle GetNightThemeStyle()
        {
            instance = new ThemeStyle();
            instance.Type = ThemeStyleMode.NightMode;
            // The main background follows the system's dark control colour, while the colours
            // below are fixed values.
            instance.Backgroudcolor = SystemColors.ControlDarkDark;
            instance.Text_forecolor = Color.FromArgb(255, 255, 255);
            instance.ChartlayerviewrColor = Color.FromArgb(52, 59, 54);
            // The GDI area background is a fixed 30, 30, 30 and does not track the system colour
            // used for Backgroudcolor.
            instance.GDI_Backgoundcolor = WindowsAPI.GDI.RGB(30, 30, 30);
            instance.GDI_textforecolor = WindowsAPI.GDI.RGB(254, 254, 254);
            instance.GDI_buttonbackcolor = WindowsAPI.GDI.RGB(83, 83, 85);
            instance.Button_backcolor = Color.FromArgb(83, 83, 85);
            instance.Suverycolor = Color.FromArgb(52, 59, 54);
            instance.FormBackgroundcolor = Color.FromArgb(81, 81, 81);
            instance.SurveryToolcolor = Color.FromArgb(83, 83, 85);

            return instance;
        }
        /// <summary>
        /// Fills the same properties as the night factory, using system colours for background and
        /// text and white for most of the others.
        /// </summary>
        public static ThemeStyle GetDayThemeStyle()
        {
            instance = new ThemeStyle();
            instance.Type = ThemeStyleMode.DayMode;
            instance.Backgroudcolor = SystemColors.Control;
            // Text follows the system control text colour, while the GDI text colour below is a
            // fixed 0, 0, 0.
            instance.Text_forecolor = SystemColors.ControlText;
            instance.ChartlayerviewrColor = Color.FromArgb(182, 235, 219);
            // GDI area and button backgrounds are both 255, 255, 255, matching the white Color
            // properties set below.
            instance.GDI_Backgoundcolor = WindowsAPI.GDI.RGB(255, 255, 255);
            instance.GDI_textforecolor = WindowsAPI.GDI.RGB(0, 0, 0);
            instance.GDI_buttonbackcolor = WindowsAPI.GDI.RGB(255, 255, 255);
            instance.Button_backcolor = Color.White;
            instance.Suverycolor = Color.White;
            instance.FormBackgroundcolor = Color.White;
            instance.SurveryToolcolor = Color.White;

            return instance;
        }

    }
}
