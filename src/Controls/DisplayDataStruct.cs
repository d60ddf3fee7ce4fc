/*
 * Holds one named, colored series of points with optional rows of text for display. The
 * parameterless constructor gives every field an empty or default value, so nothing is null.
 */
using System;
using System.Drawing;

namespace TelveVik.Controls
{
    public class DisplayDataStruct
    {
        public string Name;
        public PointF[] Data;
        public string[][] DataText;
        public Color DataColor;

        public DisplayDataStruct()
        {
            Name = String.Empty;
            Data = new PointF[0];
            DataText = new string[0][];
            DataColor = Color.Black;
        }

        /// <summary>
        /// DataText is not assigned here, so it stays null unless it is set afterwards.
        /// </summary>
        public DisplayDataStruct(string name, PointF[] data, Color color)
        {
            Name = name;
            Data = data;
            DataColor = color;
        }

        public DisplayDataStruct(string name, PointF[] data, string[][] txts, Color color)
        {
            Name = name;
            Data = data;
            DataText = txts;
            DataColor = color;
        }
    }
}
