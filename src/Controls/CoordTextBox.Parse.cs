/*
 * Converts the text of the control into a signed angle in decimal degrees by reading fixed
 * character positions for each unit format (m_nUnitType) and angle kind (m_AngleType), with field
 * widths widened by m_nDecimalPlaces. Latitude and longitude take their sign from a trailing
 * hemisphere letter, and other angles take it from a leading minus character.
 */
using System.Windows.Forms;

namespace TelveVik.Controls
{
    public partial class CoordTextBox : TextBox
    {
        #region 转换函数
        /// <summary>
        /// Degrees, minutes and seconds are combined as D + M/60 + S/3600, and the sign is applied
        /// last. Any exception from Substring or double.Parse, such as text that is too short or
        /// not numeric, is caught and gives 0, which cannot be told apart from a real zero angle.
        /// </summary>
        private double GetAngle()
        {
            try
            {
                if (m_nUnitType == UnitFormat.typeD)
                {
                    // The numeric field begins at index 0, and the last character is the
                    // hemisphere letter. With 2 decimal places the field is Substring(0, 5), for
                    // example "12.34", and only a final "S" makes it negative.
                    if (m_AngleType == AngleFormat.Latitude)
                    {
                        double number1 = double.Parse(this.Text.Substring(0, 3 + m_nDecimalPlaces));
                        if (this.Text.Substring(this.Text.Length - 1, 1) == "S")
                            number1 = -number1;
                        return number1;
                    }

                    if (m_AngleType == AngleFormat.Longitude)
                    {
                        double number1 = double.Parse(this.Text.Substring(0, 4 + m_nDecimalPlaces));
                        if (this.Text.Substring(this.Text.Length - 1, 1) == "W")
                            number1 = -number1;
                        return number1;
                    }

                    // For an angle that is neither latitude nor longitude, index 0 holds the sign,
                    // so the number starts at index 1. Only the exact minus character shown here
                    // negates the value.
                    double number = double.Parse(this.Text.Substring(1, 4 + m_nDecimalPlaces));
                    if (this.Text.Substring(0, 1) == "−")
                        number = -number;
                    return number;
                }
                else if (m_nUnitType == UnitFormat.typeDM)
                {
                    // Degrees take indices 0 and 1, one separator sits at index 2, and minutes
                    // start at index 3. For example, 12 degrees and 30.5 minutes give 12 + 30.5/60
                    // = 12.5083.
                    if (m_AngleType == AngleFormat.Latitude)
                    {
                        double number1 = double.Parse(this.Text.Substring(0, 2));
                        double number2 = double.Parse(this.Text.Substring(3, 3 + m_nDecimalPlaces));
                        double result = number1 + number2 / 60;
                        if (this.Text.Substring(this.Text.Length - 1) == "S")
                            result = -result;
                        return result;
                    }

                    if (m_AngleType == AngleFormat.Longitude)
                    {
                        // Longitude degrees have three digits, so every later offset moves right
                        // by one compared with latitude.
                        double number1 = double.Parse(this.Text.Substring(0, 3));
                        double number2 = double.Parse(this.Text.Substring(4, 3 + m_nDecimalPlaces));
                        double result = number1 + number2 / 60;
                        if (this.Text.Substring(this.Text.Length - 1, 1) == "W")
                            result = -result;
                        return result;
                    }

                    double number3 = double.Parse(this.Text.Substring(1, 3));
                    double number4 = double.Parse(this.Text.Substring(5, 3 + m_nDecimalPlaces));
                    double value = number3 + number4 / 60;
                    if (this.Text.Substring(0, 1) == "−")
                        value = -value;
                    return value;
                }
                else
                {
                    // The remaining unit format reads seconds as well. For example, latitude 12
                    // degrees, 30 minutes and 36.0 seconds gives 12 + 0.5 + 0.01 = 12.51.
                    if (m_AngleType == AngleFormat.Latitude)
                    {
                        double number1 = double.Parse(this.Text.Substring(0, 2));
                        double number2 = double.Parse(this.Text.Substring(3, 2));
                        double number3 = double.Parse(this.Text.Substring(6, 3 + m_nDecimalPlaces));
                        double result = number1 + number2 / 60 + number3 / 3600;
                        if (this.Text.Substring(this.Text.Length - 1, 1) == "S")
                            result = -result;
                        return result;
                    }

                    if (m_AngleType == AngleFormat.Longitude)
                    {
                        double number1 = double.Parse(this.Text.Substring(0, 3));
                        double number2 = double.Parse(this.Text.Substring(4, 2));
                        double number3 = double.Parse(this.Text.Substring(7, 3 + m_nDecimalPlaces));
                        double result = number1 + number2 / 60 + number3 / 3600;
                        if (this.Text.Substring(this.Text.Length - 1, 1) == "W")
                            result = -result;
                        return result;
                    }

                    // After the sign at index 0, the three-digit degrees take indices 1 to 3,
                    // minutes 5 and 6, and seconds start at index 8.
                    double number4 = double.Parse(this.Text.Substring(1, 3));
                    double number5 = double.Parse(this.Text.Substring(5, 2));
                    double number6 = double.Parse(this.Text.Substring(8, 3 + m_nDecimalPlaces));
                    double value = number4 + number5 / 60 + number6 / 3600;
                    if (this.Text.Substring(0, 1) == "−")
                        value = -value;
                    return value;
                }
            }
            catch
            {
                return 0;
            }
        }
        #endregion
    }
}
