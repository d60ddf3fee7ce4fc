// Stand-in for the maker's DXFReader library (no DXF package is served): a small ASCII DXF reader
// (POINT, LINE, POLYLINE/VERTEX/SEQEND, LWPOLYLINE, layer colours from the LAYER table) and writer
// (POINT and TEXT, AC1018).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace DXFReader
{
    public struct DXFXYZ { public double X, Y, Z; }

    public class DXFPoint { public DXFXYZ Point; public string LayerName; }

    public class DXFText { public string Text; public DXFXYZ Position; public string LayerName; }

    public class DXFLine { public Color LayerColor; public DXFXYZ StartPoint, EndPoint; }

    public class DXFPolyline { public Color LayerColor; public DXFXYZ[] Vertexs; }

    public class DXFLWPolyline { public Color LayerColor; public int NodeCount; public DXFXYZ[] NodePoint; }

    public class DXFDataReader
    {
        readonly string path;
        public DXFPoint[] pro_PointList = new DXFPoint[0];
        public DXFLine[] pro_LineList;
        public DXFPolyline[] pro_PolylineList;
        public DXFLWPolyline[] pro_LwpolylineList;

        public DXFDataReader(string path) { this.path = path; }

        public bool DXFOpen()
        {
            var pairs = new List<KeyValuePair<int, string>>();
            try
            {
                string[] lines = File.ReadAllLines(path);
                for (int i = 0; i + 1 < lines.Length; i += 2)
                    pairs.Add(new KeyValuePair<int, string>(int.Parse(lines[i].Trim()), lines[i + 1].Trim()));
            }
            catch
            {
                return false;
            }

            // layer name → colour number, from the LAYER table
            var layers = new Dictionary<string, int>();
            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Key != 0 || pairs[i].Value != "LAYER") continue;
                string name = null; int aci = 7;
                for (i++; i < pairs.Count && pairs[i].Key != 0; i++)
                {
                    if (pairs[i].Key == 2) name = pairs[i].Value;
                    else if (pairs[i].Key == 62) aci = Math.Abs(int.Parse(pairs[i].Value));
                }
                i--;
                if (name != null) layers[name] = aci;
            }

            var points = new List<DXFPoint>();
            var lineList = new List<DXFLine>();
            var polys = new List<DXFPolyline>();
            var lws = new List<DXFLWPolyline>();
            bool inEntities = false;
            DXFPolyline poly = null; List<DXFXYZ> vertexs = null;
            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Key != 0) continue;
                string kind = pairs[i].Value;
                if (kind == "SECTION") { inEntities = i + 1 < pairs.Count && pairs[i + 1].Value == "ENTITIES"; continue; }
                if (!inEntities) continue;
                // the entity's group codes, up to the next 0
                var codes = new List<KeyValuePair<int, string>>();
                for (int j = i + 1; j < pairs.Count && pairs[j].Key != 0; j++) codes.Add(pairs[j]);
                string layer = "0";
                foreach (var c in codes) if (c.Key == 8) layer = c.Value;
                Color color = AciToColor(layers.TryGetValue(layer, out int n) ? n : 7);

                switch (kind)
                {
                    case "POINT":
                        points.Add(new DXFPoint { Point = Xyz(codes, 10), LayerName = layer });
                        break;
                    case "LINE":
                        lineList.Add(new DXFLine { LayerColor = color, StartPoint = Xyz(codes, 10), EndPoint = Xyz(codes, 11) });
                        break;
                    case "POLYLINE":
                        poly = new DXFPolyline { LayerColor = color };
                        vertexs = new List<DXFXYZ>();
                        break;
                    case "VERTEX":
                        if (vertexs != null) vertexs.Add(Xyz(codes, 10));
                        break;
                    case "SEQEND":
                        if (poly != null) { poly.Vertexs = vertexs.ToArray(); polys.Add(poly); }
                        poly = null; vertexs = null;
                        break;
                    case "LWPOLYLINE":
                        var lw = new DXFLWPolyline { LayerColor = color };
                        var nodes = new List<DXFXYZ>();
                        foreach (var c in codes)
                        {
                            if (c.Key == 90) lw.NodeCount = int.Parse(c.Value);
                            else if (c.Key == 10) nodes.Add(new DXFXYZ { X = Num(c.Value) });
                            else if (c.Key == 20 && nodes.Count > 0) { var p = nodes[nodes.Count - 1]; p.Y = Num(c.Value); nodes[nodes.Count - 1] = p; }
                        }
                        lw.NodePoint = nodes.ToArray();
                        lws.Add(lw);
                        break;
                }
            }
            pro_PointList = points.ToArray();
            pro_LineList = lineList.ToArray();
            pro_PolylineList = polys.ToArray();
            pro_LwpolylineList = lws.ToArray();
            return true;
        }

        static double Num(string s) => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

        static DXFXYZ Xyz(List<KeyValuePair<int, string>> codes, int x)
        {
            var p = new DXFXYZ();
            foreach (var c in codes)
            {
                if (c.Key == x) p.X = Num(c.Value);
                else if (c.Key == x + 10) p.Y = Num(c.Value);
                else if (c.Key == x + 20) p.Z = Num(c.Value);
            }
            return p;
        }

        /// <summary>AutoCAD colour index → RGB.</summary>
        static Color AciToColor(int aci)
        {
            Color[] basic = { Color.Black, Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
                Color.FromArgb(0, 255, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(255, 255, 255),
                Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
            if (aci >= 0 && aci < 10) return basic[aci];
            if (aci >= 250 && aci <= 255) { int g = 51 + (aci - 250) * 204 / 5; return Color.FromArgb(g, g, g); }
            if (aci < 10 || aci > 249) return basic[7];
            // 10..249: 24 hues of 15°, 5 values, full or half saturation
            double hue = (aci - 10) / 10 * 15.0, v = new[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[(aci % 10) / 2], sat = aci % 2 == 0 ? 1.0 : 0.5;
            double[] rgb = new double[3];
            for (int k = 0; k < 3; k++)
            {
                double d = Math.Abs(((hue - k * 120 + 540) % 360) - 180); // angular distance to the channel's hue
                double c = d <= 60 ? 1 : d >= 120 ? 0 : (120 - d) / 60;
                rgb[k] = v * 255 * (1 - sat * (1 - c));
            }
            return Color.FromArgb((int)Math.Round(rgb[0]), (int)Math.Round(rgb[1]), (int)Math.Round(rgb[2]));
        }
    }

    public class DXFWritter
    {
        public DXFPoint[] pro_PointList;
        public DXFText[] pro_TextList;

        public bool DXFSave2004(string path)
        {
            try
            {
                var sb = new StringBuilder();
                void Pair(int code, object value) => sb.Append(code).Append('\n').Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append('\n');
                Pair(0, "SECTION"); Pair(2, "HEADER"); Pair(9, "$ACADVER"); Pair(1, "AC1018"); Pair(0, "ENDSEC");
                Pair(0, "SECTION"); Pair(2, "ENTITIES");
                foreach (var p in pro_PointList ?? new DXFPoint[0])
                {
                    Pair(0, "POINT"); Pair(8, p.LayerName ?? "0");
                    Pair(10, p.Point.X.ToString("R", CultureInfo.InvariantCulture)); Pair(20, p.Point.Y.ToString("R", CultureInfo.InvariantCulture)); Pair(30, p.Point.Z.ToString("R", CultureInfo.InvariantCulture));
                }
                foreach (var t in pro_TextList ?? new DXFText[0])
                {
                    Pair(0, "TEXT"); Pair(8, t.LayerName ?? "0");
                    Pair(10, t.Position.X.ToString("R", CultureInfo.InvariantCulture)); Pair(20, t.Position.Y.ToString("R", CultureInfo.InvariantCulture)); Pair(30, t.Position.Z.ToString("R", CultureInfo.InvariantCulture));
                    Pair(40, "2.5"); Pair(1, t.Text ?? "");
                }
                Pair(0, "ENDSEC"); Pair(0, "EOF");
                File.WriteAllText(path, sb.ToString());
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
