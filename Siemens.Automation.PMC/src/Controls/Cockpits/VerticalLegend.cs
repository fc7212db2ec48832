/*
 * Draws a vertical value axis: an optional background fill, a vertical line with an optional
 * arrowhead, labelled tickmarks in Standard mode, and a title drawn through VerticalTextBox. ToY
 * and ToValue share one linear scale, so a pixel row and a value convert back and forth the same
 * way Draw places ticks. Tickmark is a value–label pair stored as XML attributes.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
	public class Tickmark
	{
		[XmlAttribute]
		public float Value { get; set; }
		[XmlAttribute]
		public string Text { get; set; }

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create instances when reading.
		/// </summary>
		public Tickmark() { }


		public Tickmark(float value, string text)
		{
			Value = value;
			Text = text;
		}
	}
	public class VerticalLegend
	{


		public enum ScaleModes
		{
			Standard,
			Percent
		}

		public ScaleModes ScaleMode { get; set; }

		// --------------
		// Visible
		// --------------
		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}

		/// <summary>
		/// Any value set here lasts only until MinValue or MaxValue is next set, since both setters
		/// recompute it.
		/// </summary>
		public double ValueRange
		{
			get { return m_ValueRange; }
			set { m_ValueRange = value; }
		}
		// --------------
		// Title
		// --------------
		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}

		//--------
		public Rectangle ClientRectangle
		{
			get { return m_ClientRectangle; }
			set { m_ClientRectangle = value; }
		}

		//--------
		public Color BackColor
		{
			get { return m_BackColor; }
			set { m_BackColor = value; }
		}

		//--------
		public int LineWidth
		{
			get { return m_LineWidth; }
			set { m_LineWidth = value; }
		}

		//--------
		public Tickmark[] Tickmarks
		{
			get { return m_Tickmarks; }
			set { m_Tickmarks = value; }
		}

		//--------
		public LegendScaleMode LegendScaleMode
		{
			get { return m_LegendScaleMode; }
			set { m_LegendScaleMode = value; }
		}

		//--------
		public double MinValue
		{
			get { return m_MinValue; }
			set 
			{
				m_MinValue = value;
				m_ValueRange = m_MaxValue - m_MinValue;
			}
		}

		//--------
		public double MaxValue
		{
			get { return m_MaxValue; }
			set 
			{
				m_MaxValue = value;
				m_ValueRange = m_MaxValue - m_MinValue;
			}
		}


		//--------
		public int TickmarkCount
		{
			get { return m_TickMarkCount; }
			set { m_TickMarkCount = value; }
		}

		//--------
		public string Unit
		{
			get { return m_Unit; }
			set { m_Unit = value; }
		}

		public string TickmarkFormat
		{
			get { return m_TickmarkFormat; }
			set { m_TickmarkFormat = value; }
		}

		public bool ArrowVisible
		{
			get { return m_ArrowVisible; }
			set { m_ArrowVisible = value; }
		}

		#region Members
		private Rectangle m_ClientRectangle;
		private Color m_BackColor = Color.Transparent;
		private int m_LineWidth = 2;
		private int m_TickMarkCount = 10;

		private const int m_TickMarkLength = 3;
		/// <summary>
		/// This default skips the setter, so m_ValueRange stays 0 until a bound is assigned; ToY
		/// and ToValue then fall back to a range of 100, which matches these defaults.
		/// </summary>
		private double m_MaxValue = 100;

		private Font m_Font = new Font("Microsoft Sans Serif", 8.25f);
		/// <summary>
		/// Minimum pixel gap between tick rows in Draw's thinning loop; it is compared with pixel
		/// distances.
		/// </summary>
		private const float m_FontHeight = 8.25f;

		private Font m_TitleFont;
		private int m_TitleFontDefaultSize = 12;
		private string m_TitleFontName = "Arial";
		private FontStyle m_TitleFontStyle = FontStyle.Bold;

		private const int m_ArrowSize = 5;
		private const int m_NumberSpace = 2;
		private string m_Unit = "%";
		private string m_TickmarkFormat = "##0";
		private bool m_Visible = true;
		private string m_Title;
		private Tickmark[] m_Tickmarks;
		private LegendScaleMode m_LegendScaleMode;
		private double m_MinValue;
		private double m_ValueRange;
		private bool m_ArrowVisible;




		#endregion

		public VerticalLegend()
		{
			m_TitleFont = new Font(m_TitleFontName, m_TitleFontDefaultSize, m_TitleFontStyle);
		}

		/// <summary>
		/// offset shifts the axis, ticks and labels left of ClientRectangle's right edge; the title
		/// uses the unshifted rectangle.
		/// </summary>
		public void Draw(PaintEventArgs e, int offset)
		{
			Graphics gr = e.Graphics;
			StringFormat textFormatY = new StringFormat();
			
			// Fill back ground rectangle
			if (BackColor != Color.Transparent)
			{
				Brush br = new SolidBrush(this.BackColor);
				gr.FillRectangle(br, m_ClientRectangle);
				br.Dispose();
			}

			// Draw Vertical Legend from bottom to Top ****
			Pen pen = new Pen(Brushes.Black, m_LineWidth);
			if (m_ArrowVisible)
			{
				// The line starts ArrowSize above Top and the triangle's tip lies another
				// ArrowSize higher, so the arrow is drawn outside ClientRectangle.
				int arrowTop = m_ClientRectangle.Top - m_ArrowSize;
				// With Right 100, offset 0 and LineWidth 2: x = 99, and the line is drawn at 99 -
				// 1 + 1 = 99.
				int x = m_ClientRectangle.Right - offset - m_LineWidth + 1;

				// Draw arroy line from top to bottom
				gr.DrawLine(pen, new Point(x - m_LineWidth / 2 + 1, arrowTop), new Point(x - m_LineWidth / 2 + 1, m_ClientRectangle.Bottom));

				// Draw arroy point at the top
				Point[] array ={ new Point(x, arrowTop - m_ArrowSize), new Point(x + m_ArrowSize, arrowTop), new Point(x - m_ArrowSize, arrowTop)};
				gr.FillPolygon(Brushes.Black, array);
			}
			else
			{
				// Draw simple line from top to bottom
				int x = m_ClientRectangle.Right - offset - m_LineWidth + 1;
				gr.DrawLine(pen, new Point(x - m_LineWidth / 2 + 1, m_ClientRectangle.Top), new Point(x - m_LineWidth / 2 + 1, m_ClientRectangle.Bottom));
			}
			pen.Dispose();

			if (ScaleMode == ScaleModes.Standard)
			{
				// ************
				// Draw tickmarks and numbers
				// ************
				if (MaxValue != double.MinValue && !double.IsInfinity(m_MaxValue))
				{
					pen = new Pen(Brushes.Black, 1);
					// Calculate 
					double valuePerTickMark;
					double realValuePerTick = 0;
					int c = TickmarkCount;
					// Halves the tick count until one step spans at least m_FontHeight pixels.
					// Example: Height 50, range 0–100, count 10 gives a 5 px step, so c becomes 5
					// and the 10 px step is accepted. If halving reaches 1 without a fit,
					// realValuePerTick stays 0 and both ticks are drawn at MinValue.
					do
					{
						valuePerTickMark = (m_MaxValue - m_MinValue) / c;
						if ((ToY(0) - ToY(valuePerTickMark)) < m_FontHeight)
						{
							c /= 2;
						}
						else
						{
							realValuePerTick = valuePerTickMark;
						}
					}
					while (realValuePerTick == 0 && c > 1);
					// STart with min valaue
					double v = m_MinValue;

					textFormatY.LineAlignment = StringAlignment.Center;
					textFormatY.Alignment = StringAlignment.Far;
					// With a step found, the c + 1 ticks run from MinValue to MinValue + c steps,
					// which is MaxValue.
					for (int i = 0; i <= c; i++)
					{
						int y = ToY(v);
						// draw ticks
						gr.DrawLine(pen,
							new Point(m_ClientRectangle.Right - offset - m_LineWidth + 1, y),
							new Point(m_ClientRectangle.Right - offset - m_LineWidth - m_TickMarkLength + 1, y));

						// Draw text ****
						String s2 = String.Format("{0} {1}", v.ToString(m_TickmarkFormat), m_Unit);
						// The label "value unit" is right-aligned in a box ending TickMarkLength +
						// NumberSpace pixels left of the axis and centred on the tick row; its
						// width gets one extra pixel.
						Size s = e.Graphics.MeasureString(s2, m_Font).ToSize();
						s.Width += 1;
						Rectangle r = new Rectangle(
							(m_ClientRectangle.Right - offset - m_TickMarkLength - m_NumberSpace - s.Width),
							(y - s.Height / 2), s.Width, s.Height);
						gr.DrawString(s2, m_Font, Brushes.Black, r, textFormatY);
						v += realValuePerTick;
					}
					pen.Dispose();
				}
			}

			if (m_Title != null)
			{
				// textFormatY is shared with the tick labels, so the title alignment is set only
				// after they are drawn.
				textFormatY.LineAlignment = StringAlignment.Near;
				textFormatY.Alignment = StringAlignment.Center;
				VerticalTextBox.Draw(e, m_Title, m_TitleFont, Brushes.Black, m_ClientRectangle, textFormatY);
			}


			// Clean up
			textFormatY.Dispose();
		}
		private int ToX(double v)
		{
			return 0;
		}
		
		// Values to position x,y ***************************
		public int ToY(double v)
		{
			// MinValue maps to Bottom and MinValue + range to Bottom - Height. Example: Bottom
			// 250, Height 200, MinValue 0, range 100, v 25 gives kf 50, y 200; the int cast
			// truncates.
			double valueRange = v - m_MinValue;
			double range = m_ValueRange;
			// A zero range falls back to 100 so the division never fails; ToValue uses the
			// same fallback.
			if (range == 0)
				range = 100;
			int kf = (int)((m_ClientRectangle.Height) * valueRange / range);
			return m_ClientRectangle.Bottom - kf;
		}
		
		// Position x,y to values ************************
		public double ToValue(int y)
		{
			Double range;
			int h;
			Double valueRange;
			range = m_ValueRange;
			if (range == 0)
				range = 100;
			h = m_ClientRectangle.Height;
			// Inverse of ToY: y 200 with those numbers gives 50 * 100 / 200 + 0 = 25. Results are
			// not clamped, so rows outside the rectangle give values outside the range.
			valueRange = ((double)(m_ClientRectangle.Bottom - y)) * range / h + m_MinValue;
			return valueRange;
		}
	}
}
