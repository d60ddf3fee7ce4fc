/*
 * A WinForms text box for entering one latitude or longitude as a fixed template of digits,
 * separators and a trailing hemisphere letter, in decimal degrees, degrees-minutes or
 * degrees-minutes-seconds. Editing works by overwriting: the mouse and key handlers keep one
 * editable character selected and skip separators, a typed character replaces it, and
 * OnTextChanged then advances the selection. GetDouble parses the current Text into signed decimal
 * degrees using the current latitude flag and unit mode, and GetString renders m_dbValue back in
 * that layout. Changing IsLatitude or InputMode parses with the old settings, switches, then
 * re-renders, so the value carries across the switch.
 */
using System;
using System.Windows.Forms;
using TelveVik.DataSturct;

namespace TelveVik.Controls
{
	public class CoordTextBoxEx : TextBox
	{
		/// <summary>
		/// Unit layout that MaskString, GetDouble and GetString switch on.
		/// </summary>
		private CoordUnits m_nType;
		/// <summary>
		/// Signed decimal degrees, positive for N or E; refreshed from Text by GetDouble before a
		/// mode change and on every Value read.
		/// </summary>
		private double m_dbValue;
		/// <summary>
		/// True for latitude (two-digit degrees, N/S, limits ±90), false for longitude (three-digit
		/// degrees, E/W, limits ±180).
		/// </summary>
		private bool m_bLatitude;

		/// <summary>
		/// Template matching GetString's layout for the current mode; only its Length is used, to
		/// wrap the cursor and to find the hemisphere letter at Length - 1. Lengths are 7, 9 and 13
		/// for latitude D, DM and DMS, and 8, 10 and 14 for longitude.
		/// </summary>
		private string MaskString
		{
			get
			{
				if (this.IsLatitude)
				{
					switch (this.m_nType)
					{
						case CoordUnits.typeDM:
							return "00°00.0′N";
						case CoordUnits.typeDMS:
							return "00°00′00.00″N";
						default:
							return "00.00°N";
					}
				}
				else
				{
					switch (this.m_nType)
					{
						case CoordUnits.typeDM:
							return "000°00.0′E";
						case CoordUnits.typeDMS:
							return "000°00′00.00″E";
						default:
							return "000.00°E";
					}
				}
			}
		}

	    public bool IsLatitude
		{
			get { return m_bLatitude; }
			// GetDouble must run before the flag changes because it parses Text by the current
			// flag; re-rendering then shows the same value in the new layout, e.g. latitude 12.5
			// becomes "012.50°E" as longitude.
			set { m_dbValue = GetDouble(); m_bLatitude = value; Text = GetString(); }
		}
		
        public CoordUnits InputMode
		{
			get { return this.m_nType; }
			set
			{
				// Parse under the old unit before switching, e.g. "12.50°N" is read as 12.5 and
				// rewritten as "12°30.0′N" in typeDM.
				m_dbValue = GetDouble();
				this.m_nType = value;
				Text = GetString();
			}
		}
		
        public double Value
		{
			get
			{ 
				// Re-parses Text on every read so user edits are picked up; the setter stores
				// without clamping, so a value beyond ±90 or ±180 is shown as given but clamped
				// when read back.
				m_dbValue = GetDouble();
				return m_dbValue; 
			}
			
			set
			{
				m_dbValue = value;
				Text = GetString();
			}
		}

		public CoordTextBoxEx()
		{
			// Starts as latitude in decimal degrees with empty Text; a Value read before anything
			// is set fails to parse and returns 0.
			this.m_bLatitude = true;
			this.m_nType = CoordUnits.typeD;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		/// <summary>
		/// Runs after every edit, including typed characters replacing the selection and the
		/// SelectedText writes in the key handlers. It scans right from the caret for the next
		/// digit, hemisphere letter or sign and selects that one character, so the next keystroke
		/// overwrites it; e.g. in "12.34°N", after typing over index 1 the caret sits on '.', so
		/// index 3 is selected.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			int i;

			// 从光标位置开始，选中下一个可编辑的字符
			for (i = this.SelectionStart; i < Text.Length; i++)
			{
				if ((Text[i] >= '0' && Text[i] <= '9')
					|| Text[i] == 'N' || Text[i] == 'S' || Text[i] == 'E' || Text[i] == 'W'
					|| Text[i] == '+' || Text[i] == '-')
				{
					SelectionStart = i;
					SelectionLength = 1;
					break;
				}
			}

			// When no editable character follows, as after typing the hemisphere letter, the
			// selection wraps to the first character.
			if (this.SelectionStart >= this.MaskString.Length)
			{
				SelectionStart = 0;
				SelectionLength = 1;
			}

			base.OnTextChanged(e);
		}

		/// <summary>
		/// Every key it acts on is marked Handled so the base box does not move the caret or change
		/// the text itself; backspace is handled in OnKeyPress instead.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Left)
            {
                int nStartPos;

                nStartPos = this.SelectionStart - 1;

                // Stepping left from index 0 wraps to the hemisphere letter at MaskString.Length -
                // 1.
                if (nStartPos < 0)
                {
                    nStartPos += this.MaskString.Length;
                }

                this.SelectionStart = nStartPos;

                // A separator is skipped by one more step; one step suffices because no two
                // separators are adjacent in any template.
                if (this.SelectedText == "°" || this.SelectedText == "′" || this.SelectedText == "″" || this.SelectedText == ".")
                {
                    this.SelectionStart = this.SelectionStart - 1;
                }

                e.Handled = true;

                return;
            }
            else if (e.KeyCode == Keys.Right)
            {
                int nStartPos;

                nStartPos = this.SelectionStart + 1;

                // Stepping right past the hemisphere letter wraps to index 0.
                if (nStartPos >= this.MaskString.Length)
                {
                    nStartPos -= this.MaskString.Length;
                }

                this.SelectionStart = nStartPos;

                if (this.SelectedText == "°" || this.SelectedText == "′" || this.SelectedText == "″" || this.SelectedText == ".")
                {
                    this.SelectionStart = this.SelectionStart + 1;
                }

                e.Handled = true;

                return;
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Toggling acts only when the selection sits on the last character, swapping N and
                // S or E and W.
                if (this.SelectionStart == (MaskString.Length - 1))
                {
                    if (this.SelectedText == "N")
                    {
                        this.SelectedText = "S";
                    }
                    else if (this.SelectedText == "S")
                    {
                        this.SelectedText = "N";
                    }
                    else if (this.SelectedText == "E")
                    {
                        this.SelectedText = "W";
                    }
                    else if (this.SelectedText == "W")
                    {
                        this.SelectedText = "E";
                    }
                }

                // At index 0 a leading '+' or '-' is swapped.
                if (this.SelectionStart == 0)
                {
                    if (this.SelectedText == "+")
                    {
                        this.SelectedText = "-";
                    }
                    else if (this.SelectedText == "-")
                    {
                        this.SelectedText = "+";
                    }
                }

                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // 删除键会破坏固定格式，不予处理
                e.Handled = true;
            }
		}

		/// <summary>
		/// After the base box places the caret, forces a one-character selection: a click past the
		/// end selects the hemisphere letter, and a click on a separator selects the character to
		/// its right.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
            base.OnMouseDown(e);

            if (this.SelectionStart >= this.MaskString.Length)
            {
                this.SelectionStart = this.MaskString.Length - 1;
                this.SelectionLength = 1;

                return;
            }

            this.SelectionLength = 1;

            if (this.SelectedText == "°" || this.SelectedText == "′" || this.SelectedText == "″" || this.SelectedText == ".")
            {
                this.SelectionStart = this.SelectionStart + 1;
                this.SelectionLength = 1;
            }
		}

		/// <summary>
		/// Trims a drag selection to its first character and repeats the separator skip, so a
		/// click-and-release ends on one editable character.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs mevent)
		{
            base.OnMouseUp(mevent);

            if (this.SelectionLength > 1)
            {
                this.SelectionLength = 1;
            }

            if (this.SelectedText == "")
            {
                this.SelectionLength = 1;
            }

            if (this.SelectedText == "°" || this.SelectedText == "." || this.SelectedText == "′" || this.SelectedText == "″")
            {
                this.SelectionStart = this.SelectionStart + 1;
                this.SelectionLength = 1;
            }
		}

		/// <summary>
		/// While the left button drags, the selection is held to one character.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left)
			{
                if (this.SelectionLength > 1)
                {
                    this.SelectionLength = 1;
                }

                if (this.SelectedText == "°" || this.SelectedText == "." || this.SelectedText == "′" || this.SelectedText == "″")
                {
                    this.SelectionStart = this.SelectionStart + 1;
                }
            }
		}

		/// <summary>
		/// Setting Handled stops the base box from inserting the typed character over the
		/// selection. The hemisphere position accepts only its two letters and backspace; every
		/// other position accepts only digits and backspace.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
            base.OnKeyPress(e);

            // 最后一位为方向
            if (this.SelectionStart == this.MaskString.Length - 1)
            {
                if (IsLatitude)
                {
                    if (!(e.KeyChar == 'N' || e.KeyChar == 'S' || e.KeyChar == 8 || e.KeyChar == 'n' || e.KeyChar == 's'))
                    {
                        e.Handled = true;
                    }

                    // Lowercase letters are written as uppercase directly and the key is blocked,
                    // so the base box inserts nothing more.
                    if (e.KeyChar == 'n')
                    {
                        this.SelectedText = "N";
                        e.Handled = true;
                    }

                    if (e.KeyChar == 's')
                    {
                        this.SelectedText = "S";
                        e.Handled = true;
                    }

                    // 退格键
                    if (e.KeyChar == 8)
                    {
                        // Backspace resets the letter to N and moves the selection one place left.
                        // nStartPos is taken before the write, since writing SelectedText fires
                        // OnTextChanged, which moves the selection; e.g. in "12.34°S", index 6
                        // becomes N, index 5 is '°', so index 4 is selected.
                        e.Handled = true;

                        int nStartPos = this.SelectionStart - 1;

                        this.SelectedText = "N";

                        if (nStartPos < 0)
                        {
                            nStartPos += this.MaskString.Length;
                        }

                        this.SelectionStart = nStartPos;

                        if (this.SelectedText == "°" || this.SelectedText == "." || this.SelectedText == "′" || this.SelectedText == "″")
                        {
                            this.SelectionStart = this.SelectionStart - 1;
                        }
                    }
                }
                else
                {
                    if (!(e.KeyChar == 'E' || e.KeyChar == 'W' || e.KeyChar == 8 || e.KeyChar == 'e' || e.KeyChar == 'w'))
                    {
                        e.Handled = true;
                    }

                    // Longitude uppercases differently: the key character is rewritten and left
                    // unhandled, so the base box inserts E or W itself.
                    if (e.KeyChar == 'e')
                    {
                        e.KeyChar = 'E';
                    }

                    if (e.KeyChar == 'w')
                    {
                        e.KeyChar = 'W';
                    }

                    // 退格键
                    if (e.KeyChar == 8)
                    {
                        // Same backspace handling as latitude, resetting the letter to E.
                        e.Handled = true;

                        int nStartPos = this.SelectionStart - 1;

                        this.SelectedText = "E";

                        if (nStartPos < 0)
                        {
                            nStartPos += this.MaskString.Length;
                        }

                        this.SelectionStart = nStartPos;

                        if (this.SelectedText == "°" || this.SelectedText == "." || this.SelectedText == "′" || this.SelectedText == "″")
                        {
                            this.SelectionStart = this.SelectionStart - 1;
                        }
                    }
                }

                // Returning here keeps the digit filter below from blocking the accepted letters.
                return;
            }

            // 0-9
            if (!(e.KeyChar >= '0' && e.KeyChar <= '9') && e.KeyChar != 8)
            {
                e.Handled = true;
            }

            // 退格键
			if (e.KeyChar == 8)
			{
                // Backspace never shortens the text: it writes 0 in place and moves left, wrapping
                // from index 0 to the hemisphere letter and skipping separators, e.g. "12.34°N"
                // with index 3 selected becomes "12.04°N" with index 1 selected.
                e.Handled = true;

                int nStartPos = this.SelectionStart - 1;

                this.SelectedText = "0";

                if (nStartPos < 0)
                {
                    nStartPos += this.MaskString.Length;
                }

                this.SelectionStart = nStartPos;

                if (this.SelectedText == "°" || this.SelectedText == "." || this.SelectedText == "′" || this.SelectedText == "″")
                {
                    this.SelectionStart = this.SelectionStart - 1;
                }
			}
		}

		/// <summary>
		/// Reads Text by fixed character positions under the current flag and unit, negates for S
		/// or W, clamps to ±90 or ±180, and returns 0 when any Parse or Substring call throws,
		/// which covers empty or malformed text.
		/// </summary>
		private double GetDouble()
		{
			double pdValue;

			if (this.IsLatitude)
			{
				if (this.m_nType == CoordUnits.typeD)
				{
					try
					{
						// Drops the last two characters, the degree sign and the letter, e.g.
						// "12.34°N" parses as 12.34.
						double tmpValue = double.Parse(this.Text.Substring(0, this.Text.Length - 2));

						if (this.Text.Substring(this.Text.Length - 1, 1) == "S")
						{
							tmpValue = -tmpValue;
						}

						if (tmpValue > 90)
						{
							tmpValue = 90;
						}
						else if (tmpValue < -90)
						{
							tmpValue = -90;
						}

						pdValue = tmpValue;
					}
					catch
					{
						pdValue = 0;
					}
				}
				else if (this.m_nType == CoordUnits.typeDM)
				{
					try
					{
						string tmpGraph = this.Text;
						int nDu = int.Parse(tmpGraph.Substring(0, 2));
						// Minutes start after the degree sign and exclude the trailing ′ and
						// letter: "12°34.5′N" (length 9) gives Substring(3, 4) = "34.5", so 12 +
						// 34.5/60 = 12.575.
						double nFen = double.Parse(tmpGraph.Substring(3, this.Text.Length - 5));

						double val1 = nDu + nFen / 60d;

						if (this.Text.Substring(this.Text.Length - 1, 1) == "S")
						{
							val1 = -val1;
						}

						if (val1 > 90)
						{
							val1 = 90;
						}
						else if (val1 < -90)
						{
							val1 = -90;
						}

						pdValue = val1;
					}
					catch
					{
						pdValue = 0;
					}
				}
				else
				{
					try
					{
						string tmpGraph = this.Text;
						int nDu = int.Parse(tmpGraph.Substring(0, 2));
						double nFen = double.Parse(tmpGraph.Substring(3, 2));
						// Seconds begin at index 6 and exclude ″ and the letter: "12°34′56.78″N"
						// gives 12 + 34/60 + 56.78/3600 ≈ 12.5824.
						double nMiao = double.Parse(tmpGraph.Substring(6, this.Text.Length - 8));

						double val1 = nDu + nFen / 60d + nMiao / 3600d;

						if (this.Text.Substring(this.Text.Length - 1, 1) == "S")
						{
							val1 = -val1;
						}

						if (val1 > 90)
						{
							val1 = 90;
						}
						else if (val1 < -90)
						{
							val1 = -90;
						}

						pdValue = val1;
					}
					catch
					{
						pdValue = 0;
					}
				}
			}
			else
			{
				if (this.m_nType == CoordUnits.typeD)
				{
					try
					{
						double tmpValue = double.Parse(this.Text.Substring(0, this.Text.Length - 2));

						if (this.Text.Substring(this.Text.Length - 1, 1) == "W")
						{
							tmpValue = -tmpValue;
						}

						if (tmpValue > 180)
						{
							tmpValue = 180;
						}
						else if (tmpValue < -180)
						{
							tmpValue = -180;
						}

						pdValue = tmpValue;
					}
					catch
					{
						pdValue = 0;
					}
				}
				else if (this.m_nType == CoordUnits.typeDM)
				{
					try
					{
						string tmpGraph = this.Text;
						// Longitude degrees take three characters, so every later offset moves one
						// right: "123°45.6′E" gives 123 + 45.6/60 = 123.76.
						int nDu = int.Parse(tmpGraph.Substring(0, 3));
						double nFen = double.Parse(tmpGraph.Substring(4, this.Text.Length - 6));

						double val2 = nDu + nFen / 60d;

						if (this.Text.Substring(this.Text.Length - 1, 1) == "W")
						{
							val2 = -val2;
						}

						if (val2 > 180)
						{
							val2 = 180;
						}
						else if (val2 < -180)
						{
							val2 = -180;
						}

						pdValue = val2;
					}
					catch
					{
						pdValue = 0;
					}
				}
				else
				{
					try
					{
						string tmpGraph = this.Text;
						int nDu = int.Parse(tmpGraph.Substring(0, 3));
						double nFen = double.Parse(tmpGraph.Substring(4, 2));
						double nMiao = double.Parse(tmpGraph.Substring(7, this.Text.Length - 9));

						double val2 = nDu + nFen / 60d + nMiao / 3600d;

						if (this.Text.Substring(this.Text.Length - 1, 1) == "W")
						{
							val2 = -val2;
						}

						if (val2 > 180)
						{
							val2 = 180;
						}
						else if (val2 < -180)
						{
							val2 = -180;
						}

						pdValue = val2;
					}
					catch
					{
						pdValue = 0;
					}
				}
			}

			return pdValue;
		}

		/// <summary>
		/// Writes the magnitude as digits and the sign as the trailing letter, so zero shows as N
		/// or E. Degrees are truncated, not rounded, and the fractional remainder becomes minutes
		/// and seconds.
		/// </summary>
		private string GetString()
		{
			double tmpValue = Math.Abs(this.m_dbValue);

			if (this.m_bLatitude)
			{
				if (this.m_nType == CoordUnits.typeD)
				{
					// The format rounds to two decimals, e.g. -12.5 becomes "12.50°S".
					return tmpValue.ToString("00.00") + "°" + (this.m_dbValue >= 0 ? "N" : "S");
				}
				else if (this.m_nType == CoordUnits.typeDM)
				{
					int nDu = (int)tmpValue;
					double nFen = (tmpValue - nDu) * 60;
					// 分按显示的一位小数进位
					if (Math.Round(nFen, 1) >= 60)
					{
						// Without this carry a fraction just under one degree would show 60.0
						// minutes: 12.9999 gives 59.994 minutes, which rounds to 60.0, so
						// "13°00.0′N" is written.
						nFen = 0;
						nDu++;
					}
					return nDu.ToString("00") + "°" + nFen.ToString("00.0") + "′" + (this.m_dbValue >= 0 ? "N" : "S");
				}
				else
				{
					int nDu = (int)tmpValue;
					int nFen = (int)((tmpValue - nDu) * 60);
					// Minutes are truncated to whole numbers and seconds keep the rest, e.g.
					// 12.5824 gives 12°34′56.64″.
					double nMiao = ((tmpValue - nDu) * 60 - nFen) * 60;
					// 秒按显示的两位小数进位
					if (Math.Round(nMiao, 2) >= 60)
					{
						// Seconds that would round to 60.00 carry into minutes, and the next check
						// carries 60 minutes into degrees: 12.99999999 gives 59 minutes and about
						// 59.99996 seconds, written as "13°00′00.00″N".
						nMiao = 0;
						nFen++;
					}
					if (nFen >= 60)
					{
						nFen = 0;
						nDu++;
					}
					return nDu.ToString("00") + "°" + nFen.ToString("00") + "′" + nMiao.ToString("00.00") + "″" + (this.m_dbValue >= 0 ? "N" : "S");
				}
			}
			else
			{
				// Longitude mirrors the latitude branches, including both carries, but pads
				// degrees to three digits and uses E or W.
				if (this.m_nType == CoordUnits.typeD)
				{
					return tmpValue.ToString("000.00") + "°" + (this.m_dbValue >= 0 ? "E" : "W");
				}
				else if (this.m_nType == CoordUnits.typeDM)
				{
					int nDu = (int)tmpValue;
					double nFen = (tmpValue - nDu) * 60;
					// 分按显示的一位小数进位
					if (Math.Round(nFen, 1) >= 60)
					{
						nFen = 0;
						nDu++;
					}
					return nDu.ToString("000") + "°" + nFen.ToString("00.0") + "′" + (this.m_dbValue >= 0 ? "E" : "W");
				}
				else
				{
					int nDu = (int)tmpValue;
					int nFen = (int)((tmpValue - nDu) * 60);
					double nMiao = ((tmpValue - nDu) * 60 - nFen) * 60;
					// 秒按显示的两位小数进位
					if (Math.Round(nMiao, 2) >= 60)
					{
						nMiao = 0;
						nFen++;
					}
					if (nFen >= 60)
					{
						nFen = 0;
						nDu++;
					}
					return nDu.ToString("000") + "°" + nFen.ToString("00") + "′" + nMiao.ToString("00.00") + "″" + (this.m_dbValue >= 0 ? "E" : "W");
				}
			}
		}
	}
}
