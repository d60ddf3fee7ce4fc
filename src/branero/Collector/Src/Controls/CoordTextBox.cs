using System;
using System.Windows.Forms;

namespace TelveVik.Controls
{
    public partial class CoordTextBox:TextBox
    {
        private const string FirstFieldName = "FirstField";
        private const string SecondFieldName = "SecondField";
        private const string ThirdFieldName = "ThirdField";
        private const string FourthFieldName = "FourthField";

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if ((this.N9uqGdBiU6 == AngleFormat.Latitude) || (this.N9uqGdBiU6 == AngleFormat.Longitude))
            {
                if (base.SelectionStart < this.Text.Length)
                {
                    this.SelectionLength = 1;
                    if ((this.Name == FirstFieldName) || (this.Name == ThirdFieldName) || (this.Name == FourthFieldName) || (this.Name == SecondFieldName))
                    {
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
                if ((this.Name == FirstFieldName) || (this.Name == ThirdFieldName) || (this.Name == FourthFieldName) || (this.Name == SecondFieldName))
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
            if (e.Button == MouseButtons.Left)
            {
                if (base.SelectionLength > 1)
                {
                    this.SelectionLength = 1;
                }
                if ((this.Name == FirstFieldName) || (this.Name == SecondFieldName) || (this.Name == ThirdFieldName) || (this.Name == FourthFieldName))
                {
                    this.SelectionStart = 0;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (base.SelectionLength > 1)
            {
                this.SelectionLength = 1;
            }
            if (this.Name == "")
            {
                this.SelectionLength = 1;
            }
            if ((this.Name == FirstFieldName) || (this.Name == SecondFieldName) || (this.Name == ThirdFieldName) || (this.Name == FourthFieldName))
            {
                this.SelectionStart = base.SelectionStart + 1;
                this.SelectionLength = 1;
            }
        }
    }
}
