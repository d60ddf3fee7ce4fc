namespace TelveVik.Controls
{
    /// <summary>数据显示方式</summary>
    public enum DisplayModeType { Linear, Histogram }

    /// <summary>绘制数据采用的坐标系：像素（y 向下）、数学（y 向上）、地理（X 向北朝上，Y 向东朝右）</summary>
    public enum CoordModeType { Pixel, Math, Geo }

    /// <summary>数据操作模式</summary>
    public enum OperationModeType { None, ZoomH, ZoomV, ZoomBoth, Measure }

    /// <summary>水平标尺的显示方式</summary>
    public enum HRulerType { None, Top, Bottom, Both }

    /// <summary>垂直标尺的显示方式</summary>
    public enum VRulerType { None, Left, Right, Both }
}
