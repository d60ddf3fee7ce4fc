/*
 * Converts boat outline drawings between a line-based text file, DXF imports and GDI+ rendering,
 * and rescales them to a given length and width. A drawing is an array of BoatObject values whose
 * concrete type is tested with `is`. BoatLine and BoatPolygon carry point arrays, BoatCircle and
 * BoatRound a centre and radius, and BoatText a point and a string. SaveFile and ReadFile share
 * one record layout, with GetPoints and GetColor parsing exactly what SaveFile writes.
 * ResetBoatShape depends on GetRect for the bounds it scales from, and both DrawBoatShape
 * overloads map grid coordinates to pixels through a CoordinateLayer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Drawing2D;

using Collector;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 船型相关方法
    /// </summary>
    public static class BoatShape
    {
        #region 方法
        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool SaveFile(string filePath, BoatObject[] data)
        {
            // Writes a header line, then one record per object: a type tag, a colour line "R,G,B",
            // then the geometry lines for that type. A null element matches no type test and is
            // skipped, as is any object of another type.
            StreamWriter sw;
            try
            {
                using (sw = new StreamWriter(filePath))
                {
                    // ReadFile compares the first line with this exact string and rejects the file
                    // otherwise, so the two literals must change together.
                    sw.WriteLine("TelveVikBoatDataFile1.0");
                    string str, str2;
                    PointXY[] points;
                    PointXY tempp;
                    foreach (var v in data)
                    {
                        if (v is BoatLine)
                        {
                            sw.WriteLine("BoatLine");
                            // Only R, G and B are written, so alpha is lost here, and GetColor
                            // rebuilds every colour as fully opaque.
                            sw.WriteLine(v.Color.R.ToString() + "," + v.Color.G + "," + v.Color.B);

                            points = ((BoatLine)v).Points;
                            str = "";
                            // Each point becomes "north,east " with nine decimals and invariant
                            // culture, so the decimal dot survives any system locale. For example,
                            // points (1,2) and (3,4) give "1.000000000,2.000000000
                            // 3.000000000,4.000000000 ", and GetPoints discards the trailing
                            // space. An empty point array writes an empty line.
                            for (int i = 0; i < points.Length; i++)
                            {
                                tempp = points[i];
                                str = str + tempp.dNorth.ToString("0.000000000", CultureInfo.InvariantCulture) + ",";
                                str = str + tempp.dEast.ToString("0.000000000", CultureInfo.InvariantCulture) + " ";
                            }
                            sw.WriteLine(str);

                            continue;
                        }
                        if (v is BoatPolygon)
                        {
                            sw.WriteLine("BoatPolygon");
                            sw.WriteLine(v.Color.R.ToString() + "," + v.Color.G + "," + v.Color.B);

                            // Polygons use the same point line as lines; only the tag tells
                            // ReadFile which type to build.
                            points = ((BoatPolygon)v).Points;
                            str = "";
                            for (int i = 0; i < points.Length; i++)
                            {
                                tempp = points[i];
                                str = str + tempp.dNorth.ToString("0.000000000", CultureInfo.InvariantCulture) + ",";
                                str = str + tempp.dEast.ToString("0.000000000", CultureInfo.InvariantCulture) + " ";
                            }
                            sw.WriteLine(str);

                            continue;
                        }
                        if (v is BoatCircle)
                        {
                            sw.WriteLine("BoatCircle");
                            sw.WriteLine(v.Color.R.ToString() + "," + v.Color.G + "," + v.Color.B);

                            // Circle records are four lines: tag, colour, centre as "north,east",
                            // then the radius alone on the last line.
                            tempp = ((BoatCircle)v).CenterPoint;
                            str = tempp.dNorth.ToString("0.000000000", CultureInfo.InvariantCulture);
                            str2 = tempp.dEast.ToString("0.000000000", CultureInfo.InvariantCulture);
                            sw.WriteLine(str + "," + str2);

                            sw.WriteLine(((BoatCircle)v).Radius.ToString("0.000000000", CultureInfo.InvariantCulture));

                            continue;
                        }
                        if (v is BoatRound)
                        {
                            sw.WriteLine("BoatRound");
                            sw.WriteLine(v.Color.R.ToString() + "," + v.Color.G + "," + v.Color.B);

                            // Ring records repeat the circle layout under their own tag, so the
                            // reader must keep the tags distinct.
                            tempp = ((BoatRound)v).CenterPoint;
                            str = tempp.dNorth.ToString("0.000000000", CultureInfo.InvariantCulture);
                            str2 = tempp.dEast.ToString("0.000000000", CultureInfo.InvariantCulture);
                            sw.WriteLine(str + "," + str2);

                            sw.WriteLine(((BoatRound)v).Radius.ToString("0.000000000", CultureInfo.InvariantCulture));

                            continue;
                        }
                        if (v is BoatText)
                        {
                            sw.WriteLine("BoatText");
                            sw.WriteLine(v.Color.R.ToString() + "," + v.Color.G + "," + v.Color.B);

                            // The anchor uses the same "north,east" form so ReadFile can reuse
                            // GetPoints and take element 0.
                            tempp = ((BoatText)v).Point;
                            str = tempp.dNorth.ToString("0.000000000", CultureInfo.InvariantCulture);
                            str2 = tempp.dEast.ToString("0.000000000", CultureInfo.InvariantCulture);
                            sw.WriteLine(str + "," + str2);

                            // The text is written raw as the record's last line. A null Context
                            // writes an empty line, which reads back as an empty string, and
                            // DrawBoatShape then skips it.
                            sw.WriteLine(((BoatText)v).Context);
                        }
                    }
                }
            }
            catch
            {
                // Any exception, including a null data array or an unwritable path, is reported
                // only as false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static BoatObject[] ReadFile(string filePath)
        {
            StreamReader sr;
            List<BoatObject> rlt = new List<BoatObject>();
            string line;
            try
            {
                using (sr = new StreamReader(filePath))
                {
                    // An empty file makes ReadLine return null, which fails this comparison. So
                    // both an empty file and a wrong header return null rather than an empty
                    // array.
                    line = sr.ReadLine();
                    if (line != "TelveVikBoatDataFile1.0")
                    {
                        return null;
                    }

                    BoatLine tempBL;
                    BoatPolygon tempBP;
                    BoatText tempBT;
                    BoatCircle tempBR0;
                    BoatRound tempBR1;
                    // Each pass reads one tag line and then consumes the fixed number of lines
                    // that type needs. A line that matches no tag, such as a blank line between
                    // records, is dropped on its own, so reading continues at the next line that
                    // equals a tag.
                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();
                        if (line == "BoatLine")
                        {
                            tempBL = new BoatLine();
                            // A record cut short at end of stream passes null to GetColor or
                            // GetPoints, and the resulting exception makes the whole read return
                            // null rather than a partial list.
                            tempBL.Color = GetColor(sr.ReadLine());
                            tempBL.Points = GetPoints(sr.ReadLine());

                            rlt.Add(tempBL);
                            continue;
                        }
                        if (line == "BoatPolygon")
                        {
                            tempBP = new BoatPolygon();
                            tempBP.Color = GetColor(sr.ReadLine());
                            tempBP.Points = GetPoints(sr.ReadLine());

                            rlt.Add(tempBP);
                            continue;
                        }
                        if (line == "BoatText")
                        {
                            tempBT = new BoatText();
                            tempBT.Color = GetColor(sr.ReadLine());
                            // Only the first parsed point is kept. An empty point line makes the
                            // index throw, and the whole read returns null.
                            tempBT.Point = GetPoints(sr.ReadLine())[0];
                            // The whole line is taken verbatim as the text, commas and spaces
                            // included.
                            tempBT.Context = sr.ReadLine();

                            rlt.Add(tempBT);
                            continue;
                        }
                        if (line == "BoatCircle")
                        {
                            tempBR0 = new BoatCircle();
                            tempBR0.Color = GetColor(sr.ReadLine());
                            tempBR0.CenterPoint = GetPoints(sr.ReadLine())[0];
                            // The radius is parsed with invariant culture to match the format
                            // SaveFile writes.
                            tempBR0.Radius = double.Parse(sr.ReadLine(), CultureInfo.InvariantCulture);

                            rlt.Add(tempBR0);
                            continue;
                        }
                        if (line == "BoatRound")
                        {
                            tempBR1 = new BoatRound();
                            tempBR1.Color = GetColor(sr.ReadLine());
                            tempBR1.CenterPoint = GetPoints(sr.ReadLine())[0];
                            tempBR1.Radius = double.Parse(sr.ReadLine(), CultureInfo.InvariantCulture);

                            rlt.Add(tempBR1);
                            continue;
                        }
                    }
                }
            }
            catch
            {
                // Any parse or IO error discards every object read so far.
                return null;
            }

            return rlt.ToArray();
        }

        /// <summary>
        /// 调整船形
        /// </summary>
        /// <param name="srcData"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static BoatObject[] ResetBoatShape(BoatObject[] srcData, double length, double width)
        {
            // Builds new objects and only reads the source ones. Coordinates are shifted so the
            // bounding rectangle's minimum north and east corner sits at zero. Then they are
            // stretched separately on each axis, so the rectangle's Height maps to length and its
            // Width maps to width.
            PointXY tempStart;//调整起点
            AreaRect tempRect;//调整图形占据的矩形区域
            double xylengthfactor, xywidthfactor;//调整的y、x长度比例

            //数组初始化
            List<BoatObject> tempList = new List<BoatObject>();

            //获取数组所占矩形区
            tempRect = GetRect(srcData);

            // Zero bounds would divide by zero and a zero target would collapse every shape, so
            // each case returns null. Negative targets pass these checks and give negative
            // factors, which mirror the shape.
            if (tempRect.Height == 0) return null;
            if (tempRect.Width == 0) return null;
            if (length == 0 || width == 0) return null;

            // GetRect stores the smallest dEast in ToEast and the largest in ToWest, so this
            // origin is the minimum-north, minimum-east corner.
            tempStart = new PointXY(tempRect.ToSouth, tempRect.ToEast);//以西南角为起点
            // For example, with tempRect.Height 50 and length 100 the factor is 2, so a point at
            // north 30 with ToSouth 10 becomes (30 - 10) * 2 = 40.
            xylengthfactor = length / tempRect.Height;
            xywidthfactor = width / tempRect.Width;

            BoatObject tempObj;
            BoatPolygon tempItemP1, tempItemP2;//转换用的polygon
            int tempPInt;
            BoatLine tempItemL1, tempItemL2;//转换用的line
            int tempLInt;
            BoatCircle tempItemC1, tempItemC2;//转换用的circle
            BoatRound tempItemR1, tempItemR2;//转换用的round
            BoatText tempItemT1, tempItemT2;//转换用的Text

            for (int i = 0; i < srcData.Length; i++)
            {
                tempObj = srcData[i];

                if (tempObj is BoatPolygon)//多边形
                {
                    tempItemP1 = (BoatPolygon)tempObj;

                    tempItemP2 = new BoatPolygon();
                    // A fresh array is allocated and filled element by element, so the source
                    // polygon's points are never changed.
                    tempItemP2.Points = new PointXY[tempItemP1.Points.Length];
                    for (tempPInt = 0; tempPInt < tempItemP2.Points.Length; tempPInt++)
                    {
                        tempItemP2.Points[tempPInt].dNorth = (tempItemP1.Points[tempPInt].dNorth - tempStart.dNorth) * xylengthfactor;
                        tempItemP2.Points[tempPInt].dEast = (tempItemP1.Points[tempPInt].dEast - tempStart.dEast) * xywidthfactor;
                    }
                    tempItemP2.Color = tempItemP1.Color;

                    tempList.Add(tempItemP2);
                    continue;
                }
                if (tempObj is BoatLine)//线段
                {
                    tempItemL1 = (BoatLine)tempObj;
                    tempItemL2 = new BoatLine();
                    tempItemL2.Points = new PointXY[tempItemL1.Points.Length];
                    for (tempLInt = 0; tempLInt < tempItemL2.Points.Length; tempLInt++)
                    {
                        tempItemL2.Points[tempLInt].dNorth = (tempItemL1.Points[tempLInt].dNorth - tempStart.dNorth) * xylengthfactor;
                        tempItemL2.Points[tempLInt].dEast = (tempItemL1.Points[tempLInt].dEast - tempStart.dEast) * xywidthfactor;
                    }
                    tempItemL2.Color = tempItemL1.Color;

                    tempList.Add(tempItemL2);
                    continue;
                }
                if (tempObj is BoatCircle)//圆
                {
                    tempItemC1 = (BoatCircle)tempObj;
                    tempItemC2 = new BoatCircle();

                    tempItemC2.CenterPoint.dNorth = (tempItemC1.CenterPoint.dNorth - tempStart.dNorth) * xylengthfactor;
                    tempItemC2.CenterPoint.dEast = (tempItemC1.CenterPoint.dEast - tempStart.dEast) * xywidthfactor;

                    // A single radius cannot follow two different factors, so the smaller one is
                    // used. For example, with factors 2 and 0.5, radius 4 becomes 2, so the circle
                    // does not outgrow the more compressed axis.
                    tempItemC2.Radius = Math.Min(xylengthfactor, xywidthfactor) * tempItemC1.Radius;
                    tempItemC2.Color = tempItemC1.Color;

                    tempList.Add(tempItemC2);
                    continue;
                }
                if (tempObj is BoatRound)//环
                {
                    tempItemR1 = (BoatRound)tempObj;
                    tempItemR2 = new BoatRound();

                    tempItemR2.CenterPoint.dNorth = (tempItemR1.CenterPoint.dNorth - tempStart.dNorth) * xylengthfactor;
                    tempItemR2.CenterPoint.dEast = (tempItemR1.CenterPoint.dEast - tempStart.dEast) * xywidthfactor;

                    // Rings take the smaller factor for their radius, exactly as circles do.
                    tempItemR2.Radius = Math.Min(xylengthfactor, xywidthfactor) * tempItemR1.Radius;
                    tempItemR2.Color = tempItemR1.Color;

                    tempList.Add(tempItemR2);
                    continue;
                }
                if (tempObj is BoatText)//文本
                {
                    tempItemT1 = (BoatText)tempObj;
                    tempItemT2 = new BoatText();

                    // Text anchors scale like any point. GetRect ignores text, though, so an
                    // anchor outside the shape's bounds can land below zero or beyond length and
                    // width.
                    tempItemT2.Point.dNorth = (tempItemT1.Point.dNorth - tempStart.dNorth) * xylengthfactor;
                    tempItemT2.Point.dEast = (tempItemT1.Point.dEast - tempStart.dEast) * xywidthfactor;

                    // The string reference is copied across unchanged, whether null, empty or not.
                    tempItemT2.Context = tempItemT1.Context;
                    tempItemT2.Color = tempItemT1.Color;

                    tempList.Add(tempItemT2);
                    continue;
                }
            }

            // Objects of any type not tested above are left out of the result, so it can be
            // shorter than srcData.
            return tempList.ToArray();
        }

        /// <summary>
        /// 获取船形数据组所占的矩形区域
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static AreaRect GetRect(BoatObject[] data)
        {
            // Gathers every point that bounds a shape: all line and polygon vertices, plus the
            // four corners of the enclosing square for each circle or ring. Text anchors and other
            // types contribute nothing.
            List<PointXY> tempList = new List<PointXY>();
            AreaRect tempRect;
            foreach (var v in data)
            {
                if (v is BoatLine)
                {
                    tempList.AddRange(((BoatLine)v).Points);
                    continue;
                }
                if (v is BoatPolygon)
                {
                    tempList.AddRange(((BoatPolygon)v).Points);
                    continue;
                }
                if (v is BoatCircle)
                {
                    BoatCircle tempItem = (BoatCircle)v;
                    // For example, a centre at north 5, east 5 with radius 2 adds the corners
                    // (3,3), (3,7), (7,3) and (7,7).
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth - tempItem.Radius, tempItem.CenterPoint.dEast - tempItem.Radius));
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth - tempItem.Radius, tempItem.CenterPoint.dEast + tempItem.Radius));
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth + tempItem.Radius, tempItem.CenterPoint.dEast - tempItem.Radius));
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth + tempItem.Radius, tempItem.CenterPoint.dEast + tempItem.Radius));
                    continue;
                }
                if (v is BoatRound)
                {
                    BoatRound tempItem = (BoatRound)v;
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth - tempItem.Radius, tempItem.CenterPoint.dEast - tempItem.Radius));
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth - tempItem.Radius, tempItem.CenterPoint.dEast + tempItem.Radius));
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth + tempItem.Radius, tempItem.CenterPoint.dEast - tempItem.Radius));
                    tempList.Add(new PointXY(tempItem.CenterPoint.dNorth + tempItem.Radius, tempItem.CenterPoint.dEast + tempItem.Radius));
                    continue;
                }
            }

            // If no points were gathered, the loop never runs and the rectangle comes back as
            // newly constructed, with no bound assigned.
            tempRect = new AreaRect();
            for (int i = 0; i < tempList.Count; i++)
            {
                // The first point seeds all four bounds, so later comparisons start from a real
                // coordinate instead of a default value.
                if (i == 0)
                {
                    tempRect.ToNorth = tempRect.ToSouth = tempList[i].dNorth;
                    tempRect.ToWest = tempRect.ToEast = tempList[i].dEast;
                    continue;
                }

                // ToSouth collects the minimum dNorth and ToNorth the maximum. The else is sound
                // because ToSouth never exceeds ToNorth, so one value cannot fall on both sides.
                if (tempList[i].dNorth < tempRect.ToSouth)
                {
                    tempRect.ToSouth = tempList[i].dNorth;
                }
                else if (tempList[i].dNorth > tempRect.ToNorth)
                {
                    tempRect.ToNorth = tempList[i].dNorth;
                }
                // ToEast collects the smallest dEast and ToWest the largest, the reverse of what
                // the names suggest. ResetBoatShape relies on this when it takes ToEast as its
                // origin.
                if (tempList[i].dEast < tempRect.ToEast)
                {
                    tempRect.ToEast = tempList[i].dEast;
                }
                else if (tempList[i].dEast > tempRect.ToWest)
                {
                    tempRect.ToWest = tempList[i].dEast;
                }
            }

            return tempRect;
        }

        /// <summary>
        /// 绘制船形 个性坐标结构
        /// </summary>
        /// <param name="grh"></param>
        /// <param name="data"></param>
        /// <param name="coord"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void DrawBoatShape(Graphics grh, BoatObject[] data, CoordinateLayer coord)
        {
            // Draws each object in its own stored colour. Lines become connected strokes, polygons
            // are filled, circles are outlined, rings are filled, and non-empty texts are drawn as
            // strings. Positions go through coord.GridToScreen and radii through
            // coord.GetScreenLength.
            Point tempPoint;
            int tempI;
            SolidBrush tempBrush;
            Pen tempPen;

            foreach (var v in data)
            {
                if (v is BoatLine)
                {
                    BoatLine tempLine = (BoatLine)v;
                    List<Point> tempList = new List<Point>();
                    foreach(var v2 in tempLine.Points)
                    {
                         tempList.Add(coord.GridToScreen(v2));
                    }
                    // A pen or brush is created for each object and disposed by its using block
                    // right after the single draw call.
                    using (tempPen = new Pen(tempLine.Color))
                    {
                        grh.DrawLines(tempPen, tempList.ToArray());
                    }
                    continue;
                }
                if (v is BoatPolygon)
                {
                    BoatPolygon tempPolygon = (BoatPolygon)v;
                    List<Point> tempList=new List<Point>();
                    foreach (var v2 in tempPolygon.Points)
                    {
                        tempList.Add(coord.GridToScreen(v2));
                    }
                    using (tempBrush = new SolidBrush(tempPolygon.Color))
                    {
                        grh.FillPolygon(tempBrush, tempList.ToArray());
                    }
                    continue;
                }
                if (v is BoatCircle)
                {
                    BoatCircle tempC = (BoatCircle)v;
                    tempPoint = coord.GridToScreen(tempC.CenterPoint);
                    // The screen radius is truncated toward zero to whole pixels, so a radius
                    // under one pixel becomes 0.
                    tempI=(int)coord.GetScreenLength(tempC.Radius);
                    using (tempPen = new Pen(tempC.Color))
                    {
                        // The bounding box is the centre minus the radius, with side 2r. For
                        // example, centre (100, 80) and radius 10 give a box at (90, 70) sized 20
                        // by 20.
                        grh.DrawEllipse(tempPen, tempPoint.X - tempI, tempPoint.Y - tempI, 2 * tempI, 2 * tempI);
                    }
                    continue;
                }
                if (v is BoatRound)
                {
                    BoatRound tempR = (BoatRound)v;
                    tempPoint = coord.GridToScreen(tempR.CenterPoint);
                    tempI = (int)coord.GetScreenLength(tempR.Radius);
                    using (tempBrush = new SolidBrush(tempR.Color))
                    {
                        grh.FillEllipse(tempBrush, tempPoint.X - tempI, tempPoint.Y - tempI, 2 * tempI, 2 * tempI);
                    }
                    continue;
                }
                if (v is BoatText)
                {
                    BoatText tempT = (BoatText)v;
                    // Empty or null text is skipped before any font or brush is created for it.
                    if (!string.IsNullOrEmpty(tempT.Context))
                    {
                        tempPoint = coord.GridToScreen(tempT.Point);
                        // A 16-point font of this family name is built for every text object. If
                        // the family is not installed, GDI+ falls back to a default family.
                        using(Font tempf = new Font("微软雅黑",16))
                        {
                            using (SolidBrush tempb = new SolidBrush(tempT.Color))
                            {
                                // The converted point is the upper-left corner of the text's
                                // layout box, not its centre.
                                grh.DrawString(tempT.Context, tempf, tempb, tempPoint.X, tempPoint.Y);
                            }
                        }                        
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// 绘制船形 个性坐标结构
        /// </summary>
        /// <param name="grh"></param>
        /// <param name="data"></param>
        /// <param name="coord"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void DrawBoatShape(Graphics grh, BoatObject[] data, CoordinateLayer coord, Color boatColor, float boatLineWidth)
        {
            // Draws the same way as the first overload, except that every BoatLine uses boatColor
            // and boatLineWidth instead of its own colour. Polygons, rings and texts keep their
            // stored colours, and circles keep theirs with a default-width pen.
            Point tempPoint;
            int tempI;
            SolidBrush tempBrush;
            Pen tempPen;

            foreach (var v in data)
            {
                if (v is BoatLine)
                {
                    BoatLine tempLine = (BoatLine)v;
                    List<Point> tempList = new List<Point>();
                    foreach (var v2 in tempLine.Points)
                    {
                        tempList.Add(coord.GridToScreen(v2));
                    }
                    // Only this branch uses the caller's colour and width.
                    using (tempPen = new Pen(boatColor, boatLineWidth))
                    {
                        grh.DrawLines(tempPen, tempList.ToArray());
                    }
                    continue;
                }
                if (v is BoatPolygon)
                {
                    BoatPolygon tempPolygon = (BoatPolygon)v;
                    List<Point> tempList = new List<Point>();
                    foreach (var v2 in tempPolygon.Points)
                    {
                        tempList.Add(coord.GridToScreen(v2));
                    }
                    using (tempBrush = new SolidBrush(tempPolygon.Color))
                    {
                        grh.FillPolygon(tempBrush, tempList.ToArray());
                    }
                    continue;
                }
                if (v is BoatCircle)
                {
                    BoatCircle tempC = (BoatCircle)v;
                    tempPoint = coord.GridToScreen(tempC.CenterPoint);
                    tempI = (int)coord.GetScreenLength(tempC.Radius);
                    // Circle outlines still use the object's colour and a default pen width,
                    // unlike lines in this overload.
                    using (tempPen = new Pen(tempC.Color))
                    {
                        grh.DrawEllipse(tempPen, tempPoint.X - tempI, tempPoint.Y - tempI, 2 * tempI, 2 * tempI);
                    }
                    continue;
                }
                if (v is BoatRound)
                {
                    BoatRound tempR = (BoatRound)v;
                    tempPoint = coord.GridToScreen(tempR.CenterPoint);
                    tempI = (int)coord.GetScreenLength(tempR.Radius);
                    using (tempBrush = new SolidBrush(tempR.Color))
                    {
                        grh.FillEllipse(tempBrush, tempPoint.X - tempI, tempPoint.Y - tempI, 2 * tempI, 2 * tempI);
                    }
                    continue;
                }
                if (v is BoatText)
                {
                    BoatText tempT = (BoatText)v;
                    if (!string.IsNullOrEmpty(tempT.Context))
                    {
                        tempPoint = coord.GridToScreen(tempT.Point);
                        using (Font tempf = new Font("微软雅黑", 16))
                        {
                            using (SolidBrush tempb = new SolidBrush(tempT.Color))
                            {
                                grh.DrawString(tempT.Context, tempf, tempb, tempPoint.X, tempPoint.Y);
                            }
                        }
                    }
                    continue;
                }
            }            
        }

        /// <summary>
        /// 从dxf文件中获取船形数据
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static BoatObject[] GetDataFromDxf(string filePath)
        {
            // Converts the reader's line list, polyline list and the third polyline list into open
            // BoatLines, each in its layer colour. Nothing here becomes a polygon, circle, ring or
            // text.
            DXFReader.DXFDataReader dr;
            List<BoatObject> rlt = new List<BoatObject>();

            dr = new DXFReader.DXFDataReader(filePath);

            // A failed DXFOpen returns null. This method has no catch, so an exception from the
            // reader reaches the caller.
            if (dr.DXFOpen())
            {
                if (dr.pro_LineList != null)
                {
                    int tempI;
                    for (tempI = 0; tempI < dr.pro_LineList.Length; tempI++)
                    {
                        DXFReader.DXFLine tempItem = dr.pro_LineList[tempI];

                        BoatLine tempLine = new BoatLine();

                        tempLine.Color = tempItem.LayerColor;

                        tempLine.Points = new PointXY[2];
                        // DXF Y becomes dNorth and X becomes dEast. For example, a line from (1,
                        // 2) to (3, 4) gives points north 2, east 1 and north 4, east 3.
                        tempLine.Points[0].dNorth = tempItem.StartPoint.Y;
                        tempLine.Points[0].dEast = tempItem.StartPoint.X;
                        tempLine.Points[1].dNorth = tempItem.EndPoint.Y;
                        tempLine.Points[1].dEast = tempItem.EndPoint.X;

                        rlt.Add(tempLine);
                    }
                }

                if (dr.pro_PolylineList != null)
                {
                    int tempI;
                    for (tempI = 0; tempI < dr.pro_PolylineList.Length; tempI++)
                    {
                        DXFReader.DXFPolyline tempItem = dr.pro_PolylineList[tempI];
                        // A polyline with no vertex array or only one vertex cannot form a stroke
                        // and is skipped.
                        if (tempItem.Vertexs == null) continue;
                        if (tempItem.Vertexs.Length < 2) continue;

                        BoatLine tempLine = new BoatLine();

                        tempLine.Color = tempItem.LayerColor;

                        tempLine.Points = new PointXY[tempItem.Vertexs.Length];
                        int tempVInt;
                        for (tempVInt = 0; tempVInt < tempItem.Vertexs.Length; tempVInt++)
                        {
                            tempLine.Points[tempVInt].dEast = tempItem.Vertexs[tempVInt].X;
                            tempLine.Points[tempVInt].dNorth = tempItem.Vertexs[tempVInt].Y;
                        }

                        rlt.Add(tempLine);
                    }
                }

                if (dr.pro_LwpolylineList != null)
                {
                    int tempI;
                    for (tempI = 0; tempI < dr.pro_LwpolylineList.Length; tempI++)
                    {
                        DXFReader.DXFLWPolyline tempItem = dr.pro_LwpolylineList[tempI];
                        // An entry whose NodeCount disagrees with the length of NodePoint is
                        // skipped, as is one with fewer than two nodes, so the copy loop never
                        // reads past the stored points.
                        if (tempItem.NodeCount != tempItem.NodePoint.Length) continue;
                        if (tempItem.NodeCount < 2) continue;

                        BoatLine tempLine = new BoatLine();

                        tempLine.Color = tempItem.LayerColor;

                        tempLine.Points = new PointXY[tempItem.NodeCount];
                        int tempPInt;
                        for (tempPInt = 0; tempPInt < tempLine.Points.Length; tempPInt++)
                        {
                            tempLine.Points[tempPInt].dEast = tempItem.NodePoint[tempPInt].X;
                            tempLine.Points[tempPInt].dNorth = tempItem.NodePoint[tempPInt].Y;
                        }

                        rlt.Add(tempLine);
                    }
                }

                // A file that opens but holds no usable entities yields an empty array, not null.
                return rlt.ToArray();
            }

            return null;
        }
        #endregion        

        #region 内部方法
        /// <summary>
        /// 从字符串中解析出坐标点
        /// 要求字符串由空格分隔的点组成，每个点为：doublestr,doublestr
        /// </summary>
        /// <param name="destr"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static PointXY[] GetPoints(string destr)
        {
            // Parses the point line SaveFile writes: tokens are separated by single spaces, and
            // each token is "north,east".
            List<PointXY> tList = new List<PointXY>();
            string[] pointstr = destr.Split(new char[] { ' ' });
            string[] testr;
            PointXY tempp;
            for (int i = 0; i < pointstr.Length; i++)
            {
                // Empty tokens come from SaveFile's trailing space or from doubled spaces, so a
                // blank line yields an empty array.
                if (string.Equals(pointstr[i], string.Empty)) continue;//去除可能存在的空白点位
                testr = pointstr[i].Split(new char[] { ',' });
                tempp = new PointXY();
                // Fields beyond the second are ignored. A token without a comma makes testr[1]
                // throw, and a non-numeric field makes Parse throw; ReadFile's catch handles both.
                tempp.dNorth = double.Parse(testr[0], CultureInfo.InvariantCulture);
                tempp.dEast = double.Parse(testr[1], CultureInfo.InvariantCulture);

                tList.Add(tempp);
            }

            return tList.ToArray();
        }

        /// <summary>
        /// 从字符串中解析出颜色
        /// 要求字符串组成为：R,G,B
        /// </summary>
        /// <param name="colorstr"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static Color GetColor(string colorstr)
        {
            // Expects "R,G,B" as SaveFile writes it. FromArgb throws for any component outside 0
            // to 255. The three-argument form sets alpha to 255, so every colour read back is
            // opaque.
            string[] tempstr = colorstr.Split(new char[] { ',' });
            return Color.FromArgb(int.Parse(tempstr[0]), int.Parse(tempstr[1]), int.Parse(tempstr[2]));
        }
        #endregion
    }
}
