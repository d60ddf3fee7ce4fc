/*
 * Keeps the selection in this text box to one character under the mouse, so editing works one
 * position at a time. Pressing, dragging and releasing each cut a wider selection to one
 * character. Each also moves the selection one place right when it lands on one of the four
 * separator marks. Which branch a press takes depends on m_AngleType, which is set in another part
 * of the class.
 */
using System;
using System.Windows.Forms;

namespace TelveVik.Controls
{
    public partial class CoordTextBox:TextBox
    {
        /// <summary>
        /// Separator characters that the selection steps over; the minute mark is a different
        /// character from the degree mark.
        /// </summary>
        private const string DegreeMark = "-";
        private const string MinuteMark = "－";
        private const string SecondMark = "\"";
        private const string DecimalPoint = ".";

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // For latitude or longitude, a press at or past the end selects the last character;
            // Math.Max keeps the start at 0 when the text is empty.
            if ((this.m_AngleType == AngleFormat.Latitude) || (this.m_AngleType == AngleFormat.Longitude))
            {
                if (base.SelectionStart < this.Text.Length)
                {
                    this.SelectionLength = 1;
                    if ((this.SelectedText == DegreeMark) || (this.SelectedText == SecondMark) || (this.SelectedText == DecimalPoint) || (this.SelectedText == MinuteMark))
                    {
                        // Moves one character right, so a click on a mark selects the character
                        // after it.
                        this.SelectionStart = base.SelectionStart + 1;
                        this.SelectionLength = 1;
                    }
                }
                else
                {
                    this.SelectionStart = Math.Max(0, this.Text.Length - 1);
                    this.SelectionLength = 1;
                }
            }
            else if (base.SelectionStart < this.Text.Length - 1)
            {
                this.SelectionLength = 1;
                if ((this.SelectedText == DegreeMark) || (this.SelectedText == SecondMark) || (this.SelectedText == DecimalPoint) || (this.SelectedText == MinuteMark))
                {
                    this.SelectionStart = base.SelectionStart + 1;
                    this.SelectionLength = 1;
                }
            }
            else
            {
                this.SelectionStart = 0;
                this.SelectionLength = 1;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                // While dragging with the left button, the selection is held to one character.
                if (base.SelectionLength > 1)
                {
                    this.SelectionLength = 1;
                }
                if ((this.SelectedText == DegreeMark) || (this.SelectedText == MinuteMark) || (this.SelectedText == SecondMark) || (this.SelectedText == DecimalPoint))
                {
                    this.SelectionStart = base.SelectionStart + 1;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (base.SelectionLength > 1)
            {
                this.SelectionLength = 1;
            }
            // A click that leaves nothing selected widens the selection to one character.
            if (this.SelectedText == "")
            {
                this.SelectionLength = 1;
            }
            if ((this.SelectedText == DegreeMark) || (this.SelectedText == MinuteMark) || (this.SelectedText == SecondMark) || (this.SelectedText == DecimalPoint))
            {
                this.SelectionStart = base.SelectionStart + 1;
                this.SelectionLength = 1;
            }
        }
    }
}
