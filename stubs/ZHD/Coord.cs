// Stand-in for the maker's ZHD.CoordLib coordinate library: Gauss-Krüger (transverse Mercator,
// scale 1 on the central meridian) on an ellipsoid (a, 1/f), both ways, by Krüger's series in n
// to the sixth order. Angles in radians.
using System;

namespace ZHD.CoordLib
{
    public static class Coord
    {
        static void Series(double a, double invF, out double A, out double e, out double[] alpha, out double[] beta)
        {
            double f = 1.0 / invF, n = f / (2 - f), n2 = n * n, n3 = n2 * n, n4 = n3 * n, n5 = n4 * n, n6 = n5 * n;
            e = Math.Sqrt(f * (2 - f));
            A = a / (1 + n) * (1 + n2 / 4 + n4 / 64 + n6 / 256);
            alpha = new[] { 0,
                n / 2 - 2 * n2 / 3 + 5 * n3 / 16 + 41 * n4 / 180 - 127 * n5 / 288 + 7891 * n6 / 37800,
                13 * n2 / 48 - 3 * n3 / 5 + 557 * n4 / 1440 + 281 * n5 / 630 - 1983433 * n6 / 1935360,
                61 * n3 / 240 - 103 * n4 / 140 + 15061 * n5 / 26880 + 167603 * n6 / 181440,
                49561 * n4 / 161280 - 179 * n5 / 168 + 6601661 * n6 / 7257600,
                34729 * n5 / 80640 - 3418889 * n6 / 1995840,
                212378941 * n6 / 319334400 };
            beta = new[] { 0,
                n / 2 - 2 * n2 / 3 + 37 * n3 / 96 - n4 / 360 - 81 * n5 / 512 + 96199 * n6 / 604800,
                n2 / 48 + n3 / 15 - 437 * n4 / 1440 + 46 * n5 / 105 - 1118711 * n6 / 3870720,
                17 * n3 / 480 - 37 * n4 / 840 - 209 * n5 / 4480 + 5569 * n6 / 90720,
                4397 * n4 / 161280 - 11 * n5 / 504 - 830251 * n6 / 7257600,
                4583 * n5 / 161280 - 108847 * n6 / 3991680,
                20648693 * n6 / 638668800 };
        }

        static double Atanh(double x) => 0.5 * Math.Log((1 + x) / (1 - x));

        /// <summary>B, L → x (north), y (east); x0 gets the meridian arc of B.</summary>
        public static void Gauss_Btox(double a, double invF, double falseNorth, double falseEast, double B, double L, ref double x0, double L0, ref double x, ref double y)
        {
            Series(a, invF, out double A, out double e, out double[] al, out _);
            double l = L - L0, s = Math.Sin(B);
            double t = Math.Sinh(Atanh(s) - e * Atanh(e * s));
            double xi1 = Math.Atan2(t, Math.Cos(l)), eta1 = Atanh(Math.Sin(l) / Math.Sqrt(1 + t * t));
            double xi = xi1, eta = eta1, xiArc = Math.Atan(t);
            x0 = xiArc;
            for (int j = 1; j <= 6; j++)
            {
                xi += al[j] * Math.Sin(2 * j * xi1) * Math.Cosh(2 * j * eta1);
                eta += al[j] * Math.Cos(2 * j * xi1) * Math.Sinh(2 * j * eta1);
                x0 += al[j] * Math.Sin(2 * j * xiArc);
            }
            x0 *= A;
            x = falseNorth + A * xi;
            y = falseEast + A * eta;
        }

        /// <summary>x (north), y (east) → B, L; x0 gets the conformal latitude.</summary>
        public static void Gauss_xtoB(double a, double invF, double falseNorth, double falseEast, double x, double y, double h, double L0, ref double B, ref double L, ref double x0)
        {
            Series(a, invF, out double A, out double e, out _, out double[] be);
            double xi = (x - falseNorth) / A, eta = (y - falseEast) / A, xi1 = xi, eta1 = eta;
            for (int j = 1; j <= 6; j++)
            {
                xi1 -= be[j] * Math.Sin(2 * j * xi) * Math.Cosh(2 * j * eta);
                eta1 -= be[j] * Math.Cos(2 * j * xi) * Math.Sinh(2 * j * eta);
            }
            double chi = Math.Asin(Math.Sin(xi1) / Math.Cosh(eta1));
            double phi = chi;
            for (int i = 0; i < 20; i++)
            {
                double s = Math.Sin(phi);
                phi = 2 * Math.Atan(Math.Tan(Math.PI / 4 + chi / 2) * Math.Pow((1 + e * s) / (1 - e * s), e / 2)) - Math.PI / 2;
            }
            B = phi;
            L = L0 + Math.Atan2(Math.Sinh(eta1), Math.Cos(xi1));
            x0 = chi;
        }
    }
}
