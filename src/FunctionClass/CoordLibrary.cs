/*
 * Keeps a library of named survey points, each holding projected north/east coordinates, a local
 * height and latitude, longitude and height values, and moves it between a plain text file and DXF
 * drawings. Read and Write use a comma-separated text format of seven fields per line in a fixed
 * order, and SubStrToCLB parses one such line back into a record. ReadDXF takes point entities
 * from a drawing and fills in the latitude, longitude and height through the current coordinate
 * system's xyhtoBLH conversion. WriteDXF does the reverse, writing each record as a point plus a
 * text label.
 */
using Collector;
using DXFReader;
using TelveVik.DataSturct;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// 坐标库管理类
    /// </summary>
    public class CoordLibrary
    {
        /// <summary>
        /// Fallback path used by Read and Write whenever their filePath argument is null.
        /// </summary>
        private String FilePath;
        /// <summary>
        /// 初始化坐标库类
        /// </summary>
        /// <param name="path">文件路径</param>
        public CoordLibrary(String path)
        {

            FilePath = path;
        }
        /// <summary>
        /// Default library location is Resource\Path\CoordLib.txt under the application's startup
        /// folder.
        /// </summary>
        public CoordLibrary() : this(System.Windows.Forms.Application.StartupPath + "\\Resource\\Path\\CoordLib.txt") { }

        /// <summary>
        /// 读取坐标库文件
        /// </summary>
        /// <param name="clb"></param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public bool Read(out CoordLib[] clb, String filePath)
        {
            String path = null;
            // Only null selects the stored path, so an empty string is used as given, fails
            // File.Exists, and yields an empty library.
            if (filePath != null)
            {
                path = filePath;
            }
            else if (filePath == null)
            {
                path = FilePath;
            }
            // The out array is set before the try, so callers get an empty array rather than an
            // unassigned value when false is returned.
            clb = new CoordLib[] { };

            try
            {
                List<CoordLib> coordList = new List<CoordLib>();
                CoordLib clbTemp = new CoordLib();

                // A missing file is not an error: the method returns true with an empty array.
                if (File.Exists(path))
                {
                    using (var fs = new FileStream(path, FileMode.Open))
                    using (var sr = new StreamReader(fs))
                    {
                        String tempStr = "";
                        while (!sr.EndOfStream)
                        {
                            // Lines with fewer than seven comma-separated fields are skipped, and
                            // any fields beyond the seventh are ignored. For example
                            // "P1,100,200,5" splits into 4 parts and is dropped.
                            tempStr = sr.ReadLine();
                            // 跳过不足七个字段的空行或残行
                            if (tempStr.Split(',').Length < 7)
                                continue;
                            clbTemp = this.SubStrToCLB(tempStr);
                            coordList.Add(clbTemp);
                        }

                    }

                }

                clb = coordList.ToArray();
                return true;
            }
            catch
            {
                // Any read exception discards the records gathered so far, leaving clb as the
                // empty array set earlier.
                return false;
            }
        }

        /// <summary>
        /// 写入坐标库文件（注意:写入文件为覆盖写入）
        /// </summary>
        /// <param name="Clb"></param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public bool Write(CoordLib[] Clb, String filePath)
        {
            String path = null;
            if (filePath != null)
            {
                path = filePath;
            }
            else if (filePath == null)
            {
                path = FilePath;
            }
            // The second argument false truncates any existing file. Unlike Read, exceptions here
            // are not caught and reach the caller, so true is returned only when every line was
            // written.
            using (var sw = new StreamWriter(path, false))
            {
                #region 写入坐标库
                for (int i = 0; i < Clb.Length; i++)
                {
                    // Each record becomes one line in the field order SubStrToCLB expects: name,
                    // north, east, h, B, L, H.
                    StringBuilder chrTemp = new StringBuilder();
                    //写入名称
                    chrTemp.Append(Clb[i].Name);
                    //写入逗号
                    chrTemp.Append(",");
                    //写入北坐标
                    chrTemp.Append(Clb[i].Coord.dNorth.ToString("0.0000"));
                    //写入逗号
                    chrTemp.Append(",");
                    //写入东坐标
                    chrTemp.Append(Clb[i].Coord.dEast.ToString("0.0000"));
                    //写入逗号
                    chrTemp.Append(",");
                    //写入高程
                    chrTemp.Append(Clb[i].h.ToString("0.0000"));
                    //写入逗号
                    chrTemp.Append(",");
                    //写入纬度
                    chrTemp.Append(Clb[i].B.ToString("0.0000000000"));
                    //写入逗号
                    chrTemp.Append(",");
                    //写入经度
                    chrTemp.Append(Clb[i].L.ToString("0.0000000000"));
                    //写入逗号
                    chrTemp.Append(",");
                    //写入大地高
                    chrTemp.Append(Clb[i].H.ToString("0.0000"));
                    sw.WriteLine(chrTemp.ToString());
                }
                #endregion

            }
            return true;
        }

        /// <summary>
        /// 读取dxf文件
        /// </summary>
        /// <param name="clb"></param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public bool ReadDXF(out CoordLib[] clb, String filePath)
        {
            clb = new CoordLib[] { };

            //读取dxf文件
            DXFDataReader dXFDataReader = new DXFDataReader(filePath);
            // If the drawing cannot be opened, false is returned with clb still empty.
            if (!dXFDataReader.DXFOpen()) { return false; }

            // Only point entities are read, so the original labels in the file are lost and names
            // are regenerated as DXFClb0, DXFClb1 and so on, following point order.
            int Count = dXFDataReader.pro_PointList.Length;

            //清空坐标库
            CoordLib clbNew = new CoordLib();

            List<CoordLib> coordList = new List<CoordLib>();

            for (int i = 0; i < Count; i++)
            {
                clbNew = new CoordLib();
                // Drawing Y maps to north, X to east and Z to local height. This is the inverse of
                // the mapping in WriteDXF, so coordinates survive a write-then-read round trip.
                clbNew.Coord.dNorth = dXFDataReader.pro_PointList[i].Point.Y;
                clbNew.Coord.dEast = dXFDataReader.pro_PointList[i].Point.X;
                clbNew.h = dXFDataReader.pro_PointList[i].Point.Z;
                clbNew.Name = "DXFClb" + i.ToString();
                // B, L and H are filled through ref arguments from the projected coordinates and
                // local height.
                TalsaTecSys.CurrentCoord.xyhtoBLH(clbNew.Coord.dNorth, clbNew.Coord.dEast, clbNew.h, ref clbNew.B, ref clbNew.L, ref clbNew.H);
                coordList.Add(clbNew);
            }
            clb = coordList.ToArray();

            return true;
        }
        /// <summary>
        /// 写入dxf文件
        /// </summary>
        /// <param name="Clb"></param>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public bool WriteDXF(CoordLib[] Clb, String filePath)
        {
            DXFWritter dXFWritter = new DXFWritter();
            //写入数据
            List<DXFPoint> dXFPointList = new List<DXFPoint>();
            DXFPoint dXFPoint;
            List<DXFText> dXFTextList = new List<DXFText>();
            DXFText dXFText;
            for (int i = 0; i < Clb.Length; i++)
            {
                //添加图元
                dXFPoint = new DXFPoint();
                // East goes to X and north to Y, matching the axis mapping ReadDXF uses when
                // reading.
                dXFPoint.Point.X = Clb[i].Coord.dEast;
                dXFPoint.Point.Y = Clb[i].Coord.dNorth;
                dXFPoint.Point.Z = Clb[i].h;
                dXFPoint.LayerName = "0";
                dXFPointList.Add(dXFPoint);
                // A text entity at the same position as the point carries the record's name,
                // because a DXF point entity has no name of its own.
                dXFText = new DXFText();
                dXFText.Text = Clb[i].Name;
                dXFText.Position.X = Clb[i].Coord.dEast;
                dXFText.Position.Y = Clb[i].Coord.dNorth;
                dXFText.Position.Z = Clb[i].h;
                // Both points and labels go on layer "0".
                dXFText.LayerName = "0";
                dXFTextList.Add(dXFText);
            }
            dXFWritter.pro_PointList = dXFPointList.ToArray();
            dXFWritter.pro_TextList = dXFTextList.ToArray();


            // Success depends entirely on the writer's save result.
            return dXFWritter.DXFSave2004(filePath);
        }

        /// <summary>
        /// Parses one line by splitting on commas and reading fields 0 to 6 by position. A field
        /// that fails to parse leaves its value at 0, because TryParse sets its out argument to 0
        /// on failure.
        /// </summary>
        private CoordLib SubStrToCLB(String str)
        {
            CoordLib clbTemp = new CoordLib();
            // If the line has fewer than seven fields, indexing throws and the catch returns the
            // record filled up to that point. Read already filters such lines out.
            try
            {
                String[] tempStr = str.Split(',');
                clbTemp.Name = tempStr[0];
                double.TryParse(tempStr[1], out clbTemp.Coord.dNorth);
                double.TryParse(tempStr[2], out clbTemp.Coord.dEast);
                double.TryParse(tempStr[3], out clbTemp.h);
                double.TryParse(tempStr[4], out clbTemp.B);
                double.TryParse(tempStr[5], out clbTemp.L);
                double.TryParse(tempStr[6], out clbTemp.H);
            }
            catch
            {
                
            }
            return clbTemp;
        }
    }

    /// <summary>
    /// 坐标库结构体
    /// </summary>
    public struct CoordLib
    {
        /// <summary>
        /// 坐标点名称
        /// </summary>
        public String Name;
        /// <summary>
        /// 坐标点投影坐标
        /// </summary>
        public PointXY Coord; 
        /// <summary>
        /// 坐标点高程
        /// </summary>
        public double h;
        /// <summary>
        /// 坐标点纬度
        /// </summary>
        public double B;
        /// <summary>
        /// 坐标点经度
        /// </summary>
        public double L;
        /// <summary>
        /// 坐标点高程
        /// </summary>
        public double H;
        /// <summary>
        /// 初始化坐标库
        /// </summary>
        /// <param name="pxy">控制点坐标</param>
        /// <param name="localh">控制点高程</param>
        /// <param name="wgsB">控制点纬度</param>
        /// <param name="wgsL">控制点经度</param>
        /// <param name="wgsH">控制点高程</param>
        /// <param name="_name">控制点名</param>
        public CoordLib(PointXY pxy, double localh, double wgsB, double wgsL, double wgsH, String _name)
        {

            // Every field of the struct is assigned here, because a C# struct constructor must set
            // all fields before it returns.
            this.Coord = pxy;
            this.h = localh;
            this.B = wgsB;
            this.L = wgsL;
            this.H = wgsH;
            this.Name = _name;
        }
    }
}
