// Stand-in for the maker's Collector library: grid point, rectangle and grid-to-screen layer.
namespace Collector
{
    public struct PointXY
    {
        public double dNorth, dEast;

        public PointXY(double north, double east) { dNorth = north; dEast = east; }
    }

    public struct AreaRect
    {
        public double ToNorth, ToSouth, ToEast, ToWest;

        public double Height => ToNorth - ToSouth;
        public double Width => System.Math.Abs(ToWest - ToEast);
    }

    /// <summary>Grid to screen for a local frame rotated by Rotation (radians, clockwise from north), north up.</summary>
    public class CoordinateLayer
    {
        public System.Drawing.PointF ScreenOrigin;
        public double Scale = 1, Rotation;

        public System.Drawing.Point GridToScreen(PointXY p)
        {
            double c = System.Math.Cos(Rotation), s = System.Math.Sin(Rotation);
            double n = p.dNorth * c - p.dEast * s, e = p.dNorth * s + p.dEast * c;
            return new System.Drawing.Point((int)System.Math.Round(ScreenOrigin.X + e * Scale), (int)System.Math.Round(ScreenOrigin.Y - n * Scale));
        }

        public double GetScreenLength(double m) => m * Scale;
    }
}

namespace ConfigLib
{
    // Stand-in for the maker's configuration library.
    public static class ConfigCommon
    {
        public static System.Drawing.Color GetBoatDefaultColor() => System.Drawing.Color.FromArgb(255, 0, 0);
    }
}
