/*
 * Displays an angle held as a double as degrees, degrees-minutes or degrees-minutes-seconds text,
 * with a hemisphere letter for latitude or longitude or a leading sign otherwise. The format
 * properties and the Value setter update m_Value and then rebuild Text through UpdateFormat, the
 * only place the shown code builds the text. The key and text-change handlers keep one character
 * selected and move it across the digits and the hemisphere letter, so editing overtypes one
 * position at a time.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TelveVik.Controls
{
    /// <summary>
    /// 输入坐标显示角度距离的自定义文本框
    /// </summary>
    public partial class CoordTextBox : TextBox
    {
        /// <summary>
        /// Number of fraction digits on the last field, whichever of degrees, minutes or seconds
        /// the unit type ends with; the setter keeps it at least 1.
        /// </summary>
        private int m_nDecimalPlaces;
        private UnitFormat m_nUnitType;
        private AngleFormat m_AngleType;
        /// <summary>
        /// Cached angle in degrees; UpdateFormat renders from this field, so it must be current
        /// before any reformat.
        /// </summary>
        private double m_Value;

        public CoordTextBox()
        {
            m_nDecimalPlaces = 2;
            m_nUnitType = UnitFormat.typeDMS;            
            // With the defaults and m_Value 0 this gives "+000-00－00.00\"".
            this.Text = UpdateFormat();
        }

        /// <summary>
        /// 单位
        /// </summary>
        [Description("指示单位形式")]
        [DefaultValue(typeof(UnitFormat), "typeDMS")]
        public UnitFormat UnitType
        {
            get { return m_nUnitType; }
            set {
            // Reads the current angle first so that switching the unit keeps the same value and
            // changes only how it is shown.
            m_Value = GetAngle();
            m_nUnitType = value;
            Text = UpdateFormat();
            }
        }

        /// <summary>
        /// 角度类型
        /// </summary>
        [Description("指示角度形式")]
        [DefaultValue(typeof(AngleFormat), "None")]
        public AngleFormat AngleType
        {
            get { return m_AngleType; }
            set
            {
                // Uses the same capture-then-reformat order as UnitType; choosing Latitude also
                // shortens the degree field to two digits and replaces the sign with N or S.
                m_Value = GetAngle();
                m_AngleType = value;
                this.Text = UpdateFormat();
            }
        }

        /// <summary>
        /// 小数位数
        /// </summary>
        [Description("指示要显示的小数位数")]
        [DefaultValue(2)]
        public int DecimalPlaces
        {
            get { return m_nDecimalPlaces; }
            set
            {
                // Values below 1 are silently ignored, so the format always has a decimal point
                // followed by at least one digit.
                if (value < 1) return;
                m_Value = GetAngle();
                m_nDecimalPlaces = value;
                Text = UpdateFormat();
            }
        }

        #region Properties

        [Description("数值 CoordTextBox控件的当前值")]
        [DefaultValue(0)]
        public double Value
        {
            get
            {
                // Refreshes the cache from GetAngle() on every read rather than returning the
                // stored field.
                m_Value = GetAngle();
                return m_Value;
            }
            set
            {
                // Magnitudes over 360 are reduced modulo 360 with the sign kept: 370 becomes 10
                // and -725 becomes -5. Exactly ±360 passes through unchanged.
                if (value > 360 || value < -360)
                {
                    m_Value = Math.Abs(value);
                    m_Value %= 360;
                    if (value < 0)
                    {
                        m_Value = -m_Value;
                    }
                }
                else
                {
                    m_Value = value;
                }
               
                Text = UpdateFormat();
            }
        }
        #endregion

        protected override void OnGotFocus(EventArgs e)
        {
            // Puts the caret at the start; OnTextChanged and the arrow keys then move a
            // one-character selection from there.
            SelectionStart = 0;
            base.OnGotFocus(e);
        }

        #region Event function
        protected override void OnTextChanged(EventArgs e)
        {
            // Scans forward from the caret for the first digit or hemisphere letter and selects
            // that single character, skipping separators such as "-", "－", "." and the quote.
            int nPose = SelectionStart;
            while (nPose < Text.Length)
            {
                if (Text[nPose] >= '0' && Text[nPose] <= '9')
                {
                    SelectionStart = nPose;
                    SelectionLength = 1;
                    break;
                }
                if (Text[nPose] == 'N' || Text[nPose] == 'S' || Text[nPose] == 'E' || Text[nPose] == 'W')
                {
                    SelectionStart = nPose;
                    SelectionLength = 1;
                    break;
                }
                nPose++;
            }

            // When the scan runs off the end, the selection wraps to the first character. For
            // plain angles the last character is a separator or the quote, so the wrap happens one
            // position earlier.
            if (m_AngleType == AngleFormat.Latitude || m_AngleType == AngleFormat.Longitude)
            {
                if (SelectionStart >= Text.Length)
                {
                    SelectionStart = 0;
                    SelectionLength = 1;
                }
            }
            else if (SelectionStart >= Text.Length - 1)
            {
                SelectionStart = 0;
                SelectionLength = 1;
            }
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Every key is marked handled after the base call, but only Left, Right, Up and Down
            // have any effect here.
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Left)
            {
                // Left moves one position back and wraps from 0 to the last character; if it lands
                // on a separator it steps back once more.
                int nPose = SelectionStart - 1;
                if (nPose < 0)
                    nPose += Text.Length;
                SelectionStart = nPose;
                if (SelectedText == "-" || SelectedText == "－" || SelectedText == "\"" || SelectedText == ".")
                {
                    SelectionStart = SelectionStart - 1;
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                // Right moves forward with wraparound and jumps over one separator. On a plain
                // angle, stepping past the trailing separator returns to the first character.
                int nPose = SelectionStart + 1;
                if (nPose >= Text.Length)
                    nPose -= Text.Length;
                SelectionStart = nPose;
                if (SelectedText == "-" || SelectedText == "－" || SelectedText == "\"" || SelectedText == ".")
                {
                    SelectionStart = SelectionStart + 1;
                    if (SelectionStart == Text.Length && m_AngleType == AngleFormat.None)
                    {
                        SelectionStart = 0;
                        SelectionLength = 1;
                    }
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Up and Down act only on the final character, toggling N/S or E/W so the
                // hemisphere can be flipped without retyping.
                if (SelectionStart == Text.Length - 1)
                {
                    if (SelectedText == "N")
                        SelectedText = "S";
                    else if (SelectedText == "S")
                        SelectedText = "N";
                    else if (SelectedText == "E")
                        SelectedText = "W";
                    else if (SelectedText == "W")
                        SelectedText = "E";
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.ShiftKey)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = true;
            }
        }

        #endregion
        
        #region 辅助函数

        /// <summary>
        /// 更新角度格式
        /// </summary>
        private string UpdateFormat()
        {
            // strFormat becomes "." followed by m_nDecimalPlaces zeros, for example ".00" for 2.
            double deg;
            double fmin;
            double sec;
            string strFormat = ".";
            for (int i = 0; i < m_nDecimalPlaces; i++)
            {
                strFormat += "0";
            }

            // Splits the absolute value into degrees, minutes and seconds: 12.5 gives deg 12.5,
            // fmin 30 and sec 0.
            deg = Math.Abs(m_Value);
            fmin = (deg - (int)deg) * 60;
            sec = (fmin - (int)fmin) * 60;
            string strValue = "";
            string degFormat = "000";
            if (m_AngleType == AngleFormat.Latitude)
            {
                degFormat = "00";
            }

            switch (m_nUnitType)
            {
                case UnitFormat.typeD:
                    strValue = deg.ToString(degFormat + strFormat) + "-";
                    break;
                case UnitFormat.typeDM:
                    // Minutes that round to 60 at the shown precision carry into degrees. For
                    // example, 10.99999 with 2 places gives fmin 59.9994, so the text reads
                    // "011-00.00－" rather than "010-60.00－".
                    if (Math.Round(fmin, m_nDecimalPlaces) >= 60)
                    {
                        fmin = 0;
                        deg++;
                    }
                    strValue = ((int)deg).ToString(degFormat) + "-" + 
                        fmin.ToString("00" + strFormat) + "－";
                    break;
                default:
                    // The same carry happens one level lower: seconds that round to 60 (such as
                    // 59.9999 at 2 places) bump the minutes, and minutes that reach 60 then bump
                    // the degrees.
                    if (Math.Round(sec, m_nDecimalPlaces) >= 60)
                    {
                        sec = 0;
                        fmin++;
                    }
                    if ((int)fmin >= 60)
                    {
                        fmin = 0;
                        deg++;
                    }
                    strValue = ((int)deg).ToString(degFormat) + "-" + ((int)fmin).ToString("00") +
                       "－" + sec.ToString("00" + strFormat) + "\""; 
                    break;
            }

            // The hemisphere or sign comes from m_Value while the digits show the absolute value.
            // For example, 12.5 in DMS reads "12-30－00.00\"N" as Latitude and "+012-30－00.00\""
            // with no angle type.
            if (AngleType == AngleFormat.Latitude)
            {
                strValue += m_Value >= 0 ? "N" : "S";
            }
            else if (AngleType == AngleFormat.Longitude)
            {
                strValue += m_Value >= 0 ? "E" : "W";
            }
            else
            {
                strValue = (m_Value >= 0 ? "+" : "−") + strValue;
            }
            return strValue;
        }


        #endregion
    }
}
