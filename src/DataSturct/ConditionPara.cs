/*
 * Holds display settings for one item: hidden by default, size 9, black, and the style enum's zero
 * default.
 */
using System.Drawing;

namespace TelveVik.DataSturct
{
    public class ConditionPara
    {
        public bool isShow;
        public float fontSize;
        public Color fontColor;
        public FontStyle fontStyle;

        public ConditionPara()
        {
            isShow = false;
            fontSize = 9f;
            fontColor = Color.Black;
        }
    }
}
