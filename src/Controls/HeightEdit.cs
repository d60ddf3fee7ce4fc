/*
 * A picture box that plots a row of points against a vertical ruler on its right and lets the user
 * drag each point's corrected height with the mouse. Drawing is layered: Redraw(true) repaints the
 * Cache bitmap with the ruler, the legend, the original-height lines and the depth lines. Every
 * Redraw then copies Cache into Buffer, adds the blue corrected-height markers and pushes Buffer
 * to the screen, while Paint only blits Buffer. ResizeBuffers splits the client area into the plot
 * area and a 40-pixel ruler and recreates both bitmaps on each size change. Setting PointsData,
 * RulerRange, HorizontalScale or StartNumber does not repaint, so a repaint needs an explicit
 * Redraw(true) afterwards.
 */
namespace TelveVik.Controls
{
	using Collector;
	using TelveVik.Properties;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary>
	/// 高程编辑器
	/// </summary>
	public partial class HeightEdit : System.Windows.Forms.PictureBox
	{
		/// <summary>
		/// Static layer holding the white background, ruler, legend, dark green height lines and
		/// red depth lines; only Redraw(true) rebuilds it, so a drag doesn't redraw these.
		/// </summary>
		private Bitmap Cache;

		/// <summary>
		/// Cache plus the blue corrected-height markers; this is the image Paint and Redraw put on
		/// screen.
		/// </summary>
		private Bitmap Buffer;

		private TelveVik.Controls.Range _rulerRange;

		/// <summary>
		/// Right-hand 40-pixel strip for the ruler, in control coordinates.
		/// </summary>
		private Rectangle rulerRect;

		/// <summary>
		/// Horizontal pixels between consecutive point numbers, kept between 10 and 100 by
		/// HorizontalScale.
		/// </summary>
		private int _horizScale;

		/// <summary>
		/// Plot area left of the ruler; its height maps the ruler range to pixel rows in
		/// GetPointLocation, GetValueAt and FindPoint.
		/// </summary>
		private Rectangle pointsEdit;

		/// <summary>
		/// Index of the first point drawn; X positions are measured from this number.
		/// </summary>
		private int _startPointNum;

		private bool bDrawVertLine;

		private bool bDrawHorizLine;

		private HeightDepthCorrection[] _pointsData;

		/// <summary>
		/// True from a mouse-down near a corrected marker until the next mouse-up or mouse-leave.
		/// </summary>
		private bool _dragging;

		/// <summary>
		/// Raises the plotted depth by this amount and is printed in the legend; setting it does
		/// not repaint.
		/// </summary>
		public double DepthOffset;

		private IContainer components;

		public TelveVik.Controls.Range RulerRange
		{
			get
			{
				return this._rulerRange;
			}
			// Each bound is clamped to ±10000 on its own, then a span under 4 is widened by
			// lowering Min, e.g. {Min 1, Max 3} becomes {Min -1, Max 3}; this also keeps the range
			// divisors used in drawing and hit testing non-zero.
			set
			{
				if (value.Max > 10000.0)
				{
					this._rulerRange.Max = 10000.0;
				}
				else if (value.Max < -10000.0)
				{
					this._rulerRange.Max = -10000.0;
				}
				else
				{
					this._rulerRange.Max = value.Max;
				}
				if (value.Min < -10000.0)
				{
					this._rulerRange.Min = -10000.0;
				}
				else if (value.Min > 10000.0)
				{
					this._rulerRange.Min = 10000.0;
				}
				else
				{
					this._rulerRange.Min = value.Min;
				}
				if (this._rulerRange.Max - this._rulerRange.Min < 4.0)
				{
					this._rulerRange.Min = this._rulerRange.Max - 4.0;
				}
			}
		}

		public int HorizontalScale
		{
			get
			{
				return this._horizScale;
			}
			// Out-of-range values are clamped rather than rejected, e.g. 5 becomes 10 and 250
			// becomes 100.
			set
			{
				if (value >= 10)
				{
					if (value <= 100)
					{
						this._horizScale = value;
					}
					else
					{
						this._horizScale = 100;
					}
				}
				else
				{
					this._horizScale = 10;
				}
			}
		}

		public int StartNumber
		{
			get
			{
				return this._startPointNum;
			}
			set
			{
				// Negative values become 0 so the drawing loops never index below the array.
				if (value < 0)
				{
					this._startPointNum = 0;
				}
				else
				{
					this._startPointNum = value;
				}
			}
		}

		public bool DrawVerticalLine
		{
			get
			{
				return this.bDrawVertLine;
			}
			set
			{
				// Only a real change triggers Redraw(true), because the dashed lines live in
				// Cache.
				if (value != this.bDrawVertLine)
				{
					this.bDrawVertLine = value;
					this.Redraw(true);
				}
			}
		}

		public bool DrawHorizontalLine
		{
			get
			{
				return this.bDrawHorizLine;
			}
			set
			{
				if (value != this.bDrawHorizLine)
				{
					this.bDrawHorizLine = value;
					this.Redraw(true);
				}
			}
		}

		public HeightDepthCorrection[] PointsData
		{
			get
			{
				return this._pointsData;
			}
			set
			{
				// Keeps the caller's array as is; MouseMove later writes HeightCorrection into
				// these same elements.
				this._pointsData = value;
			}
		}

		public HeightEdit()
		{
			// Scale and empty data must be set before ResizeBuffers, whose Redraw(true) reads
			// them.
			this._horizScale = 20;
			this._pointsData = new HeightDepthCorrection[0];
			this.InitializeComponent();
			// Writes the field directly, bypassing the RulerRange clamping.
			this._rulerRange.Min = 0.0;
			this._rulerRange.Max = 10.0;
			this.ResizeBuffers();
			this.Disposed += new System.EventHandler(this.HeightEdit_Disposed);
		}

		/// <summary>
		/// Min and max over every point's height, corrected height and negated depth, without
		/// DepthOffset; an empty array yields the default 0 to 0. E.g. Height 5, HeightCorrection
		/// -2 and Depth 3 give 3, 5 and -3, so Min -3 and Max 5.
		/// </summary>
		public TelveVik.Controls.Range GetTotalRange()
		{
			TelveVik.Controls.Range result = default(TelveVik.Controls.Range);
			for (int i = 0; i < this._pointsData.Length; i++)
			{
				if (i == 0)
				{
					// Seeds both bounds from the first point so the default zeros don't widen the
					// range.
					result.Max = (result.Min = this._pointsData[i].Height);
				}
				double value = this._pointsData[i].Height + this._pointsData[i].HeightCorrection;
				if (result.Max < value)
				{
					result.Max = value;
				}
				if (result.Min > value)
				{
					result.Min = value;
				}
				value = this._pointsData[i].Height;
				if (result.Max < value)
				{
					result.Max = value;
				}
				if (result.Min > value)
				{
					result.Min = value;
				}
				value = -this._pointsData[i].Depth;
				if (result.Max < value)
				{
					result.Max = value;
				}
				if (result.Min > value)
				{
					result.Min = value;
				}
			}
			return result;
		}

		/// <summary>
		/// 重绘
		/// </summary>
		public void Redraw(bool redrawCache)
		{
			// Cache holds everything a drag leaves unchanged; Redraw(false) skips this and redraws
			// only the blue layer.
			if (redrawCache)
			{
				Graphics graphics = Graphics.FromImage(this.Cache);
				try
				{
					graphics.FillRectangle(Brushes.White, new Rectangle(new Point(0, 0), this.Cache.Size));
					this.DrawRuler(graphics);
					this.DrawLegend(graphics);
					// Pairs point i with i+1, so fewer than two points draw nothing.
					for (int i = this._startPointNum; i < this._pointsData.Length - 1; i++)
					{
						Point pt = this.GetPointLocation(this._pointsData[i], 0);
						Point point = this.GetPointLocation(this._pointsData[i + 1], 0);
						// Stops at the first segment that starts past the plot area's right edge;
						// the end of the last visible segment has its X clamped to that edge.
						if (pt.X > this.pointsEdit.Width)
						{
							break;
						}
						if (point.X > this.pointsEdit.Width)
						{
							point.X = this.pointsEdit.Width;
						}
						graphics.DrawLine(Pens.DarkGreen, pt, point);
						pt = this.GetPointLocation(this._pointsData[i], 2);
						point = this.GetPointLocation(this._pointsData[i + 1], 2);
						if (point.X > this.pointsEdit.Width)
						{
							point.X = this.pointsEdit.Width;
						}
						graphics.DrawLine(Pens.Red, pt, point);
						// The dashed guide and its 1-based label sit at the X shared by the height
						// and depth of point i, since X depends only on Number.
						if (this.bDrawVertLine)
						{
							Font font = new Font("宋体", 7f);
							try
							{
								Pen pen = new Pen(Color.Gray);
								try
								{
									pen.DashStyle = DashStyle.Dash;
									graphics.DrawLine(pen, pt.X, 0, pt.X, this.pointsEdit.Height);
									graphics.DrawString((i + 1).ToString(), font, Brushes.Black, pt.X, 0f);
								}
								finally
								{
									if (pen != null)
									{
										pen.Dispose();
									}
								}
							}
							finally
							{
								if (font != null)
								{
									font.Dispose();
								}
							}
						}
					}
				}
				finally
				{
					if (graphics != null)
					{
						graphics.Dispose();
					}
				}
			}
			Graphics graphics2 = Graphics.FromImage(this.Buffer);
			try
			{
				// Each frame starts from the cached layer, which erases the previous blue markers.
				graphics2.DrawImage(this.Cache, new Point(0, 0));
				for (int i = this._startPointNum; i < this._pointsData.Length - 1; i++)
				{
					Point point = this.GetPointLocation(this._pointsData[i], 1);
					Point point2 = this.GetPointLocation(this._pointsData[i + 1], 1);
					if (point.X > this.pointsEdit.Width)
					{
						break;
					}
					graphics2.DrawEllipse(Pens.Blue, point.X - 3, point.Y - 3, 6, 6);
					// When the next point is past the right edge, a horizontal stub at its row
					// runs to the edge instead of a second marker.
					if (point2.X > this.pointsEdit.Width)
					{
						graphics2.DrawLine(Pens.Blue, point, new Point(this.pointsEdit.Width, point2.Y));
					}
					else
					{
						graphics2.DrawEllipse(Pens.Blue, point2.X - 3, point2.Y - 3, 6, 6);
						graphics2.DrawLine(Pens.Blue, point, point2);
					}
				}
			}
			finally
			{
				if (graphics2 != null)
				{
					graphics2.Dispose();
				}
			}
			// Draws the frame straight onto the control so Redraw shows without waiting for Paint.
			Graphics graphics3 = this.CreateGraphics();
			try
			{
				graphics3.DrawImage(this.Buffer, new Point(0, 0));
			}
			finally
			{
				if (graphics3 != null)
				{
					graphics3.Dispose();
				}
			}
		}

		/// <summary>
		/// 绘制标尺
		/// </summary>
		/// <param name="g">绘图表面</param>
		private void DrawRuler(Graphics g)
		{
			g.FillRectangle(Brushes.White, this.rulerRect);
			double range = this._rulerRange.Max - this._rulerRange.Min;
			// The rough step aims at about ten major divisions, e.g. range 10 gives roughStep 1.
			int step = this.GetTickStep(range, (int)Math.Round(range / 10.0));
			HeightEdit.RulerTick[] ticks = this.GetRulerTicks(step);
			// With no ticks the ruler stays a blank white strip, without axis or labels.
			if (ticks.Length == 0)
			{
				return;
			}
			Pen axisPen = new Pen(Color.Black, 2f);
			try
			{
				g.DrawLine(axisPen, this.rulerRect.Location, new Point(this.rulerRect.Left, this.rulerRect.Bottom));
			}
			finally
			{
				if (axisPen != null)
				{
					axisPen.Dispose();
				}
			}
			int fontSize;
			Font font = new Font("宋体", 10f);
			try
			{
				SizeF sizeF = g.MeasureString(this._rulerRange.Max.ToString("0.###"), font);
				double scale = this.rulerRect.Width * 0.75 / sizeF.Width;
				// Scales the 10-point text height so the Max label fills 75% of the ruler width;
				// e.g. width 40 and a 20 by 16 label give scale 1.5 and 24 pixels.
				fontSize = (int)Math.Round(sizeF.Height * scale);
				int stepHeight = (int)(step / range * this.rulerRect.Height);
				if (fontSize > stepHeight - 2)
				{
					fontSize = stepHeight - 2;
				}
				fontSize = (int)(fontSize / sizeF.Height * 8f);
			}
			finally
			{
				if (font != null)
				{
					font.Dispose();
				}
			}
			// The final point size stays between 8 and 14.
			if (fontSize < 8)
			{
				fontSize = 8;
			}
			else if (fontSize > 14)
			{
				fontSize = 14;
			}
			Font font2 = new Font("宋体", fontSize);
			try
			{
				for (int i = 0; i < ticks.Length; i++)
				{
					HeightEdit.RulerTick tick = ticks[i];
					switch (tick.Kind)
					{
					case HeightEdit.RulerTickKind.Major:
						// A Major tick that is first in the list gets neither line nor label.
						if (i != 0)
						{
							Pen pen = new Pen(Color.Black, 2f);
							try
							{
								g.DrawLine(pen, this.rulerRect.Left, tick.Position, (int)(this.rulerRect.Width * 0.75) + this.rulerRect.Left, tick.Position);
							}
							finally
							{
								if (pen != null)
								{
									pen.Dispose();
								}
							}
							// The label starts a quarter of the way across the ruler and sits just
							// above its tick line.
							g.DrawString(tick.Value.ToString("0.###"), font2, Brushes.Black, (int)(this.rulerRect.Width * 0.25) + this.rulerRect.Left, tick.Position - fontSize - 5);
							if (this.bDrawHorizLine)
							{
								Pen pen2 = new Pen(Color.Gray, 1f);
								try
								{
									pen2.DashStyle = DashStyle.Dash;
									// The grid line spans the whole plot area at the tick's row.
									g.DrawLine(pen2, 0, tick.Position, this.rulerRect.Left, tick.Position);
								}
								finally
								{
									if (pen2 != null)
									{
										pen2.Dispose();
									}
								}
							}
						}
						break;
					case HeightEdit.RulerTickKind.Half:
					{
						Pen pen3 = new Pen(Color.Black, 1f);
						try
						{
							g.DrawLine(pen3, this.rulerRect.Left, tick.Position, (int)(this.rulerRect.Width * 0.25) + this.rulerRect.Left, tick.Position);
						}
						finally
						{
							if (pen3 != null)
							{
								pen3.Dispose();
							}
						}
						break;
					}
					case HeightEdit.RulerTickKind.Minor:
					{
						Pen pen4 = new Pen(Color.Black, 1f);
						try
						{
							g.DrawLine(pen4, this.rulerRect.Left, tick.Position, (int)(this.rulerRect.Width * 0.2) + this.rulerRect.Left, tick.Position);
						}
						finally
						{
							if (pen4 != null)
							{
								pen4.Dispose();
							}
						}
						break;
					}
					}
				}
			}
			finally
			{
				if (font2 != null)
				{
					font2.Dispose();
				}
			}
		}

		/// <summary>
		/// 计算标尺主刻度的间隔
		/// </summary>
		/// <param name="range">标尺的取值范围</param>
		/// <param name="roughStep">估算的刻度间隔</param>
		private int GetTickStep(double range, int roughStep)
		{
			// Rough steps of 1 or 2 are used as they are.
			if (roughStep == 1 || roughStep == 2)
			{
				return roughStep;
			}
			int step = 0;
			int exponent = -1;
			int stepIndex = 0;
			int value = 0;
			int below = 0;
			int phase = 0;
			int count = 0;
			// Walks candidate values upward by an increment that moves through 5, 10, 25 and 50
			// times rising powers of ten, advancing only when phase is 0, which every third move
			// or a candidate divisible by 25 brings. It returns the nearer of the two candidates
			// around roughStep, the lower one on a tie: roughStep 7 lies between 5 and 10, 14 ≤ 15
			// returns 5, while 8 returns 10.
			while (value <= range)
			{
				if (phase == 0 && count != 0)
				{
					switch (stepIndex % 4)
					{
					case 0:
						exponent++;
						step = (int)(Math.Pow(10.0, exponent) * 5.0);
						break;
					case 1:
						step = (int)(Math.Pow(10.0, exponent) * 10.0);
						break;
					case 2:
						step = (int)(Math.Pow(10.0, exponent) * 25.0);
						break;
					case 3:
						step = (int)(Math.Pow(10.0, exponent) * 50.0);
						break;
					}
					stepIndex++;
				}
				phase = count % 3;
				value += step;
				if (roughStep < below || roughStep > value)
				{
					below = value;
					if (value % 25 == 0)
					{
						phase = 0;
					}
					count++;
				}
				else
				{
					if (roughStep * 2 <= below + value)
					{
						// below is still 0 when roughStep is at or under the first candidate, e.g.
						// roughStep 0 from a range of 4, which yields 1.
						if (below > 0)
						{
							return below;
						}
						return 1;
					}
					if (value > 0)
					{
						return value;
					}
					return 1;
				}
			}
			return 1;
		}

		private HeightEdit.RulerTick[] GetRulerTicks(int step)
		{
			List<HeightEdit.RulerTick> list = new List<HeightEdit.RulerTick>();
			double range = this._rulerRange.Max - this._rulerRange.Min;
			double pixelsPerUnit = this.rulerRect.Height / range;
			double stepPixels = step * pixelsPerUnit;
			int divisions;
			double subStep;
			// Picks the finest split of a major step into 10, 5 or 2 parts that keeps sub-ticks at
			// least 5 pixels apart; e.g. 30 pixels per step gives 5 parts of 6 pixels.
			if (stepPixels / 10.0 >= 5.0)
			{
				subStep = step / 10.0;
				divisions = 10;
			}
			else if (stepPixels / 5.0 >= 5.0)
			{
				subStep = step / 5.0;
				divisions = 5;
			}
			else if (stepPixels / 2.0 >= 5.0)
			{
				subStep = step / 2.0;
				divisions = 2;
			}
			else
			{
				subStep = step;
				divisions = 1;
			}
			int stepCount = (int)Math.Round(range / step);
			// Truncates Min and subtracts the remainder so the first major value is a multiple of
			// step; C# % keeps the sign, so a negative Min moves toward zero, e.g. Min -7 with
			// step 5 gives -5.
			int start = (int)this._rulerRange.Min;
			start -= start % step;
			double subPixels = stepPixels / divisions;
			// Runs one step past the rounded count to cover the span left by the start shift, and
			// stops once a major tick would reach the ruler's top edge.
			for (int n = 0; n <= stepCount + 1; n++)
			{
				// Pixels above the ruler bottom; Position is Height minus this because rows grow
				// downward. E.g. Min 0, step 1 and 30 pixels per unit put n = 3 at offset 90,
				// Position 210.
				int offset = (int)Math.Round((start + n * step - this._rulerRange.Min) * pixelsPerUnit);
				if (offset >= this.rulerRect.Height)
				{
					break;
				}
				// Sub-ticks below the first major count down from start, covering the gap between
				// Min and start.
				if (n == 0)
				{
					for (int k = 1; k < divisions; k++)
					{
						if (offset < k * subPixels + this.rulerRect.Height)
						{
							HeightEdit.RulerTick belowTick = default(HeightEdit.RulerTick);
							// Only an even split makes its middle sub-tick Half; a 5-part split
							// yields only Minor ticks.
							belowTick.Kind = (divisions % 2 == 0 && k == divisions / 2) ? HeightEdit.RulerTickKind.Half : HeightEdit.RulerTickKind.Minor;
							belowTick.Position = this.rulerRect.Height + (int)(k * subPixels) - offset;
							belowTick.Value = start + n * step - k * subStep;
							list.Add(belowTick);
						}
					}
				}
				HeightEdit.RulerTick majorTick = default(HeightEdit.RulerTick);
				majorTick.Kind = HeightEdit.RulerTickKind.Major;
				majorTick.Value = start + n * step;
				majorTick.Position = this.rulerRect.Height - offset;
				list.Add(majorTick);
				for (int k = 1; k < divisions; k++)
				{
					// Sub-ticks above a major are kept only while below the top edge.
					if (offset + k * subPixels < this.rulerRect.Height)
					{
						HeightEdit.RulerTick aboveTick = default(HeightEdit.RulerTick);
						aboveTick.Kind = (divisions % 2 == 0 && k == divisions / 2) ? HeightEdit.RulerTickKind.Half : HeightEdit.RulerTickKind.Minor;
						aboveTick.Position = this.rulerRect.Height - offset - (int)(k * subPixels);
						aboveTick.Value = start + n * step + k * subStep;
						list.Add(aboveTick);
					}
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// 绘制图例
		/// </summary>
		/// <param name="g">绘图表面</param>
		private void DrawLegend(Graphics g)
		{
			Font font = new Font("宋体", 9f);
			try
			{
				Pen pen = new Pen(Color.DarkGreen, 5f);
				try
				{
					// The swatches at 50, 30 and 10 pixels above the bottom use the line colours:
					// dark green height, blue corrected height, red depth. They go into Cache
					// before the lines, so lines may cover them.
					g.DrawLine(pen, new Point(2, this.Height - 50), new Point(42, this.Height - 50));
				}
				finally
				{
					if (pen != null)
					{
						pen.Dispose();
					}
				}
				g.DrawString(Resources.LegendHeight, font, Brushes.Blue, new Point(42, this.Height - 55));
				Pen pen2 = new Pen(Color.Blue, 5f);
				try
				{
					g.DrawLine(pen2, new Point(2, this.Height - 30), new Point(42, this.Height - 30));
				}
				finally
				{
					if (pen2 != null)
					{
						pen2.Dispose();
					}
				}
				g.DrawString(Resources.LegendCorrectedHeight, font, Brushes.Blue, new Point(42, this.Height - 35));
				Pen pen3 = new Pen(Color.Red, 5f);
				try
				{
					g.DrawLine(pen3, new Point(2, this.Height - 10), new Point(42, this.Height - 10));
				}
				finally
				{
					if (pen3 != null)
					{
						pen3.Dispose();
					}
				}
				// The depth label shows DepthOffset as it is at the last Redraw(true).
				g.DrawString(Resources.LegendDepth + Resources.LegendOffset + "(" + this.DepthOffset + ")", font, Brushes.Blue, new Point(42, this.Height - 15));
			}
			finally
			{
				if (font != null)
				{
					font.Dispose();
				}
			}
		}

		/// <summary>
		/// 根据鼠标的点返回鼠标所在位置的桩
		/// </summary>
		/// <param name="pos">鼠标的点位</param>
		/// <param name="bPrecise">为真时不判断鼠标与点的垂直距离</param>
		private HeightDepthCorrection FindPoint(Point pos, bool bPrecise)
		{
			// Positions outside the plot area, including the ruler strip, never hit.
			if (!this.pointsEdit.Contains(pos))
			{
				return null;
			}
			// Rounds to the nearest column and uses it as an array index; X 47 at scale 20 with
			// start 3 gives 2.35 + 3, so index 5.
			int index = (int)Math.Round((double)pos.X / this._horizScale + this._startPointNum);
			if (index < 0 || index >= this._pointsData.Length)
			{
				return null;
			}
			HeightDepthCorrection heightDepthCorrection = this._pointsData[index];
			// Uses the same row formula as GetPointLocation for the corrected height; a hit needs
			// the cursor within 10 pixels vertically unless bPrecise skips that test.
			if (Math.Abs(this.pointsEdit.Height - (int)(this.pointsEdit.Height / (this._rulerRange.Max - this._rulerRange.Min) * (heightDepthCorrection.Height + heightDepthCorrection.HeightCorrection - this._rulerRange.Min)) - pos.Y) < 10 || bPrecise)
			{
				return heightDepthCorrection;
			}
			return null;
		}

		/// <summary>
		/// 根据鼠标所在的位置换算出对应的高程值
		/// </summary>
		/// <param name="pos">鼠标的坐标位置</param>
		private double GetValueAt(Point pos)
		{
			// Inverts the row mapping of GetPointLocation: plot height 300, range 0 to 10 and Y 60
			// give 240 * 10 / 300 = 8.
			return (this.pointsEdit.Height - pos.Y) * (this._rulerRange.Max - this._rulerRange.Min) / this.pointsEdit.Height + this._rulerRange.Min;
		}

		/// <summary>
		/// 计算高程或深度在图上的坐标
		/// </summary>
		/// <param name="point">高程深度信息</param>
		/// <param name="type">0 高程，1 改正后高程，2 深度</param>
		private Point GetPointLocation(HeightDepthCorrection point, int type)
		{
			Point result = default(Point);
			// X depends only on the point's Number relative to the start number, not on its array
			// index.
			result.X = (int)(this._horizScale * (point.Number - this._startPointNum));
			double value = 0.0;
			switch (type)
			{
			case 0:
				value = point.Height;
				break;
			case 1:
				value = point.Height + point.HeightCorrection;
				break;
			case 2:
				// Depth is plotted as a negative height raised by DepthOffset; any other type
				// leaves value at 0.
				value = -point.Depth + this.DepthOffset;
				break;
			}
			// Row 0 is Max and row Height is Min, with fractions truncated; height 300, range 0 to
			// 10 and value 8 give 300 - 240 = 60.
			result.Y = this.pointsEdit.Height - (int)(this.pointsEdit.Height / (this._rulerRange.Max - this._rulerRange.Min) * (value - this._rulerRange.Min));
			return result;
		}

		private void ResizeBuffers()
		{
			// The ruler takes the right 40 pixels and the plot area everything left of it.
			this.rulerRect = new Rectangle(this.Width - 40, 0, 40, this.Height);
			this.pointsEdit = new Rectangle(0, 0, this.Width - 40, this.Height);
			if (this.Cache != null)
			{
				this.Cache.Dispose();
			}
			if (this.Buffer != null)
			{
				this.Buffer.Dispose();
			}
			// At least 1 by 1 because Bitmap rejects zero dimensions, as for a collapsed control.
			this.Cache = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
			this.Buffer = new Bitmap(Math.Max(1, this.Width), Math.Max(1, this.Height));
			// Repaints both layers at the new size.
			this.Redraw(true);
		}

		private void HeightEdit_Paint(object sender, PaintEventArgs e)
		{
			if (this.Buffer != null)
			{
				e.Graphics.DrawImage(this.Buffer, new Point(0, 0));
			}
		}

		private void HeightEdit_SizeChanged(object sender, EventArgs e)
		{
			this.ResizeBuffers();
		}

		private void HeightEdit_Disposed(object sender, EventArgs e)
		{
			if (this.Buffer != null)
			{
				this.Buffer.Dispose();
			}
			if (this.Cache != null)
			{
				this.Cache.Dispose();
			}
		}

		private void HeightEdit_MouseDown(object sender, MouseEventArgs e)
		{
			// A drag starts only on a press within 10 pixels of a corrected-height marker, with
			// any mouse button.
			if (this.FindPoint(e.Location, false) != null)
			{
				this._dragging = true;
			}
		}

		private void HeightEdit_MouseLeave(object sender, EventArgs e)
		{
			// Leaving the control ends the drag, and re-entering with the button held does not
			// resume it.
			this._dragging = false;
		}

		private void HeightEdit_MouseUp(object sender, MouseEventArgs e)
		{
			this._dragging = false;
		}

		private void HeightEdit_MouseMove(object sender, MouseEventArgs e)
		{
			Point location = e.Location;
			if (!this._dragging)
			{
				return;
			}
			// bPrecise drops the vertical test, so the drag edits whichever column is under the
			// cursor even when the cursor strays from the marker row.
			HeightDepthCorrection heightDepthCorrection = this.FindPoint(location, true);
			if (heightDepthCorrection == null)
			{
				return;
			}
			// Makes the corrected height equal the ruler value under the cursor, in the shared
			// PointsData element; cursor value 8 over Height 6 sets correction 2.
			heightDepthCorrection.HeightCorrection = this.GetValueAt(location) - heightDepthCorrection.Height;
			// Only the blue layer changed, so Cache is reused.
			this.Redraw(false);
		}
	}
}
