/*
 * Converts arrays of PointNED to and from line-based text files, one point per line, in several
 * comma- or whitespace-separated layouts. Each reader parses a whole file into a list and returns
 * it as an array, or returns null if anything throws. Each writer returns true on success and
 * false on any exception. Layouts differ in field order, in leading empty fields, and in whether
 * Depth is written with its sign flipped. A writer and reader with the same name round-trip
 * through the same sign convention.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelveVik.FunctionClass
{
    /// <summary>
    /// All members are static and keep no state, so calls can happen in any order.
    /// </summary>
    public class ProjectMapFile
    {
        /// <summary>
        /// 读取dat文件
        /// </summary>
        public static PointNED[] ReadDatFile(string filePath)
        {
            try
            {
                string sLine;
                string[] strs;
                PointNED tempPoint;
                List<PointNED> reOrder = new List<PointNED>();

                using (StreamReader sr = new StreamReader(filePath))
                {
                    while (!sr.EndOfStream)
                    {
                        sLine = sr.ReadLine();
                        // Only truly empty lines are skipped; a line of spaces goes on to parsing,
                        // where it throws and the whole read returns null.
                        if (sLine == "") continue;
                        strs = sLine.Split(',');

                        int count = strs.Length;
                        // Fields are counted from the end, so any number of middle fields is
                        // accepted. For "5,,,,,,,100.500,200.250,3.100", count is 10: Y comes from
                        // strs[7] (100.5), X from strs[8] (200.25), and Depth from strs[9] negated
                        // (-3.1).
                        if (count < 4) continue;
                        tempPoint = new PointNED();
                        tempPoint.Code = int.Parse(strs[0]);
                        tempPoint.X = double.Parse(strs[count - 2]);
                        tempPoint.Y = double.Parse(strs[count - 3]);
                        // The value is negated on read, which undoes the negation in WriteDatFile,
                        // so Depth round-trips unchanged.
                        tempPoint.Depth = -double.Parse(strs[count - 1]);
                        reOrder.Add(tempPoint);
                    }
                }

                return reOrder.ToArray();
            }
            catch
            {
                // One bad line discards every point already read, not just that line.
                return null;
            }
        }
        /// <summary>
        /// 写dat文件
        /// </summary>
        public static bool WriteDatFile(string filePath, PointNED[] data)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    string line = "";
                    foreach (PointNED point in data)
                    {
                        // The code plus seven commas gives eight leading fields, so ReadDatFile
                        // finds Y, X and Depth as the last three of ten fields.
                        line = point.Code.ToString() + ",,,,,,,";
                        // "###.000" rounds to three decimals and drops a leading zero. For
                        // example, 0.5 is written as ".500" and 1234.5678 as "1234.568".
                        line += point.Y.ToString("###.000") + "," + point.X.ToString("###.000") + "," + (-point.Depth).ToString("###.000");
                        sw.WriteLine(line);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 读取Xyz文件
        /// </summary>
        public static PointNED[] ReadXyzFile(string filePath)
        {
            try
            {
                string strLine;
                string[] strs;
                PointNED tempPoint;
                List<PointNED> reOrder = new List<PointNED>();

                // The index is incremented before the empty-line check, so Code is the 1-based
                // line number in the file, and blank lines leave gaps in the codes.
                int index = 0;
                using (StreamReader sr = new StreamReader(filePath))
                {
                    while (!sr.EndOfStream)
                    {
                        index++;
                        strLine = sr.ReadLine();
                        if (strLine == "") continue;
                        // Runs of spaces or tabs count as one separator, so aligned columns parse
                        // correctly. A line with fewer than three values throws, and the method
                        // returns null.
                        strs = strLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                        tempPoint = new PointNED();
                        tempPoint.Code = index;
                        // The column order is Y, X, Depth, matching what WriteXyzFile writes.
                        tempPoint.Y = double.Parse(strs[0]);
                        tempPoint.X = double.Parse(strs[1]);
                        tempPoint.Depth = -double.Parse(strs[2]);

                        reOrder.Add(tempPoint);
                    }
                    return reOrder.ToArray();
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 写Xyz文件
        /// </summary>
        public static bool WriteXyzFile(string filePath, PointNED[] data)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    string line = "";
                    foreach (PointNED point in data)
                    {
                        line = "";
                        // No code is written, so reading the file back renumbers the points by
                        // line.
                        line += point.Y.ToString("###.000") + " " + point.X.ToString("###.000") + " " + (-point.Depth).ToString("###.000");
                        sw.WriteLine(line);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 写Dep文件
        /// </summary>
        public static bool WriteDepFile(string filePath, PointNED[] data)
        {
            try
            {
                // The file is created or emptied before the first point is written. An exception
                // part-way, such as a null data array, leaves a partial or empty file behind while
                // returning false.
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    string line = "";
                    foreach (PointNED point in data)
                    {
                        line = point.Code.ToString() + ",";
                        line += point.X.ToString("###.000") + ",";
                        line += point.Y.ToString("###.000") + ",";
                        // Depth is written as stored, with "####0.00": two decimals and at least
                        // one integer digit, so 0.456 becomes "0.46".
                        line += point.Depth.ToString("####0.00");
                        sw.WriteLine(line);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 写EPS1文件
        /// </summary>
        public static bool WriteEps1File(string filePath, PointNED[] data)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    string line = "";
                    foreach (PointNED point in data)
                    {
                        line = "";
                        // Fifteen commas give fifteen empty fields, putting X at index 15, Y at 16
                        // and Depth at 17. The trailing comma adds one more empty field.
                        line += ",,,,,,,,,,,,,,,";
                        line += point.X.ToString("###.000") + ",";
                        line += point.Y.ToString("###.000") + ",";
                        // Depth is written unnegated here, while WriteEps2File writes it negated.
                        line += point.Depth.ToString("###.000") + ",";
                        sw.WriteLine(line);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 写EPS2文件
        /// </summary>
        public static bool WriteEps2File(string filePath, PointNED[] data)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    string line = "";
                    foreach (PointNED point in data)
                    {
                        line = "";
                        line += ",,,,,,,,,,,,,,,";
                        line += point.X.ToString("###.000") + ",";
                        line += point.Y.ToString("###.000") + ",";
                        line += (-point.Depth).ToString("###.000") + ",";
                        sw.WriteLine(line);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 写ENC1文件
        /// </summary>
        public static bool WriteEnc1File(string filePath, PointNED[] data)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    // A fixed header line comes before the point lines, giving one more line than
                    // there are points.
                    sw.WriteLine("POSITIONS");
                    foreach (PointNED point in data)
                    {
                        string strLine = "";
                        strLine += ",,,,,,,,,,,,,,,";
                        strLine += point.X.ToString("###.000") + ",";
                        strLine += point.Y.ToString("###.000") + ",";
                        // Depth is negated here, while WriteEnc2File writes it as stored.
                        strLine += (-point.Depth).ToString("###.000") + ",";
                        // The date parts are not zero-padded, so a single-digit month or day is
                        // written as one character. The time of day is dropped.
                        strLine += point.Time.Year.ToString() + "-" + point.Time.Month.ToString() + "-" + point.Time.Day.ToString();
                        sw.WriteLine(strLine);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 写ENC2文件
        /// </summary>
        public static bool WriteEnc2File(string filePath, PointNED[] data)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    sw.WriteLine("POSITIONS");
                    foreach (PointNED point in data)
                    {
                        string strLine = "";
                        strLine += ",,,,,,,,,,,,,,,";
                        strLine += point.X.ToString("###.000") + ",";
                        strLine += point.Y.ToString("###.000") + ",";
                        // Depth is written as stored, the opposite of WriteEnc1File.
                        strLine += point.Depth.ToString("###.000") + ",";
                        strLine += point.Time.Year.ToString() + "-" + point.Time.Month.ToString() + "-" + point.Time.Day.ToString();
                        sw.WriteLine(strLine);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 读取Dep文件
        /// </summary>
        public static PointNED[] ReadDepFile(string filePath)
        {
            try
            {
                string sLine;
                string[] strs;
                PointNED tempPoint;
                List<PointNED> reOrder = new List<PointNED>();

                using (StreamReader sr = new StreamReader(filePath))
                {
                    while (!sr.EndOfStream)
                    {
                        sLine = sr.ReadLine();
                        if (sLine == "") continue;
                        // Fields are read by fixed position in Code, X, Y, Depth order, matching
                        // WriteDepFile. Extra fields are ignored, and fewer than four throws.
                        strs = sLine.Split(',');

                        tempPoint = new PointNED();
                        tempPoint.Code = int.Parse(strs[0]);
                        tempPoint.X = double.Parse(strs[1]);
                        tempPoint.Y = double.Parse(strs[2]);
                        // There is no sign change, consistent with WriteDepFile writing Depth as
                        // stored.
                        tempPoint.Depth = double.Parse(strs[3]);

                        reOrder.Add(tempPoint);
                    }
                }
                return reOrder.ToArray();
            }
            catch
            {
                // As with the other readers, a missing file or any unparsable line yields null
                // rather than a partial array.
                return null;
            }
        }
    }
}
