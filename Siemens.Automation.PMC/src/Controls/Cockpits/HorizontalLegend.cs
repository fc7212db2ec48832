/*
 * Draws a horizontal scale into ClientRectangle during a control's paint event: an optional
 * background fill, a thick axis line ending in an arrow, tick marks below it, tick labels and an
 * optional centered title. ToX maps each value to an x coordinate between MinValue and MaxValue,
 * either linearly or logarithmically. When Tickmarks is null, Draw places eleven evenly stepped
 * numeric ticks; otherwise it uses the array. Setting TimeRangeMode fills that array with hour,
 * weekday, day-of-month or month labels from the current thread culture. Setting LegendMode to
 * TimeRange rebuilds that array from the stored TimeRangeMode.
 */
#region << Using >>

using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace Siemens.Automation.PMC.Controls.Cockpits {
    /// <summary>
    /// Zusammenfassung für HorizontalLegend.
    /// </summary>
    public class HorizontalLegend {
        #region "fields"
        /// <summary>
        /// Draw fills the background only when this is not Transparent, so the default leaves the
        /// parent's painting visible.
        /// </summary>
        private Color m_BackColor = Color.Transparent;
        private Rectangle m_ClientRectangle;
        private int m_LineWidth = 3;
        private double m_MaxValue = 100;
        /// <summary>
        /// Ten intervals give eleven numeric ticks, counting both ends, when no Tickmarks array is
        /// set.
        /// </summary>
        private const int m_TickMarkCount = 10;
        private double m_MinValue = 0;
        private const int m_TickMarkLength = 5;
        private Font m_Font = new Font("Microsoft Sans Serif", 8.25f);
        private Font m_TitleFont = new Font("Arial", 12, FontStyle.Bold);
        private const float m_FontHeight = 8.25f;
        private const int m_ArrowSize = 5;
        private const int m_NumberSpace = 2;
        private string m_Unit = "";
        private string m_Title;
        private LegendScaleMode m_LegendScaleMode;
        private StringFormat m_TitleFormat;
        /// <summary>
        /// When non-null, Draw uses these ticks instead of the evenly stepped numeric ones, and
        /// TickmarksVisible and TickmarkNumberVisible have no effect.
        /// </summary>
        private Tickmark[] m_Tickmarks;
        private bool	m_TickmarksVisible = true;
		private bool	m_TickmarkNumberVisible = true;
        private TimeRangeMode m_TimeRangeMode;
        private LegendMode m_LegendMode;
        private DateTimeFormatInfo m_DateTimeFormatInfo;
        #endregion


        /// <summary>
        /// Die Maßeinheit
        /// </summary>
        public string Unit {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        public string Title {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public System.Drawing.StringFormat TitleFormat {
            get { return m_TitleFormat; }
            set { m_TitleFormat = value; }
        }

        public System.Drawing.Rectangle ClientRectangle {
            get { return m_ClientRectangle; }
            set { m_ClientRectangle = value; }
        }

        public Color BackColor {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        public int LineWidth {
            get { return m_LineWidth; }
            set { m_LineWidth = value; }
        }

        public Tickmark[] Tickmarks {
            get { return m_Tickmarks; }
            set { m_Tickmarks = value; }
        }

        


        public LegendScaleMode LegendScaleMode {
            get { return m_LegendScaleMode; }
            set { m_LegendScaleMode = value; }
        }

        

        public double MinValue {
            get { return m_MinValue; }
            set { m_MinValue = value; }
        }

        public double MaxValue {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        public bool TickmarksVisible {
            get { return m_TickmarksVisible; }
            set { m_TickmarksVisible = value; }
        }

        public bool TickmarkNumberVisible {
            get { return m_TickmarkNumberVisible; }
            set { m_TickmarkNumberVisible = value; }
        }

		/// <summary>
		/// When true, each label is centered in the span from its tick to the next one; when false,
		/// it is centered on its own tick.
		/// </summary>
		public bool TickmarkAsLabel { get; set; }

        public TimeRangeMode TimeRangeMode {
            get { return m_TimeRangeMode; }
            set {
                this.m_TimeRangeMode = value;

				// The setter overwrites both MinValue and MaxValue, so a custom range must be set
				// after TimeRangeMode, not before.
				this.m_MinValue = 0;

				m_DateTimeFormatInfo = m_DateTimeFormatInfo = Thread.CurrentThread.CurrentCulture.DateTimeFormat;

				switch( value ) {
					case TimeRangeMode.Day:
						this.TickmarkAsLabel = false;
						m_MaxValue = 24;
						// Day gives 25 ticks at values 0 to 24, labelled "00:00" through "24:00",
						// each centered on its tick.
						m_Tickmarks= new Tickmark[ (int)m_MaxValue + 1 ];
						for( int i = 0 ; i < m_Tickmarks.Length ; i++ ) {
							m_Tickmarks[ i ] = new Tickmark() { Value = i, Text = String.Format( "{0}:00", i.ToString( "00" ) ) };							
						}
						break;
                    case TimeRangeMode.Week:
						this.TickmarkAsLabel = true;
				        this.m_MaxValue = 7;
						// One tick more than there are segments: the final tick has no text and
						// only gives the last label its right edge.
						m_Tickmarks= new Tickmark[ (int)m_MaxValue + 1 ];
						for( int i = 0 ; i < m_MaxValue ; i++ ) {
                            // DayNames starts with Sunday at index 0, so this shift puts Monday in
                            // the first segment and Sunday in the seventh.
                            int n = (i == 6) ? 0 : i + 1;

                            this.m_Tickmarks[ i ] = new Tickmark() { Value = i, Text = this.m_DateTimeFormatInfo.DayNames[ n ] };							
						}
						m_Tickmarks[ (int)m_MaxValue ] = new Tickmark() { Value = (float)m_MaxValue }; // end, last tickmark without value                        
						break;
                    case TimeRangeMode.Month:
						this.TickmarkAsLabel = true;
						m_MaxValue = 31;
						m_Tickmarks= new Tickmark[ (int)m_MaxValue + 1 ];
						// The 31 segments are labelled "1." to "31.", so segment 0 holds day 1.
						for( int i = 0 ; i < m_MaxValue ; i++ ) {
							m_Tickmarks[ i ] = new Tickmark() { 
                                Value = i, 
                                Text = String.Format( "{0}.", (i + 1 ) )
							};							
						}
						m_Tickmarks[ (int)m_MaxValue ] = new Tickmark() { Value = (float)m_MaxValue }; // end, last tickmark without value
						break;
                    case TimeRangeMode.Year:
						this.TickmarkAsLabel = true;
                        this.m_MaxValue = 12;
						m_Tickmarks= new Tickmark[ (int)m_MaxValue + 1 ];
						// MonthNames indices 0 to 11 give the twelve month names; its thirteenth
						// entry is not read.
						for( int i = 0 ; i < m_MaxValue ; i++ ) {
							m_Tickmarks[ i ] = new Tickmark() { 
                                Value = i, 
                                Text = this.m_DateTimeFormatInfo.MonthNames[ i ]
							};							
						}
						m_Tickmarks[ (int)m_MaxValue ] = new Tickmark() { Value = (float)m_MaxValue }; // end, last tickmark without value
						break;
				}
            }
        }

        public LegendMode LegendMode {
            get { return m_LegendMode; }
            set { 
                this.m_LegendMode = value;
                // Reapplying the stored mode rebuilds the tickmarks and range even when
                // TimeRangeMode was set earlier.
                if( value == LegendMode.TimeRange ) {
                    this.TimeRangeMode = m_TimeRangeMode;
                }
            }
        }

        public HorizontalLegend() {
            // Title text is centered horizontally and vertically in its rectangle unless
            // TitleFormat is replaced.
            m_TitleFormat = new StringFormat();
            m_TitleFormat.LineAlignment = StringAlignment.Center;
            m_TitleFormat.Alignment = StringAlignment.Center;
        }


        
        /// <summary>
        /// Zeichnen des Farbbalken
        /// </summary>
        /// <param name="e">Grafik auf die gezeichnet werden soll</param>
        public void Draw(PaintEventArgs e) {
            Graphics g = e.Graphics;

            // draw the line
            Pen pen;
            int x2, y;

            if (this.BackColor != Color.Transparent) {
                Brush backBrush = new SolidBrush( this.BackColor );
                g.FillRectangle( backBrush, this.m_ClientRectangle );
                backBrush.Dispose();
            }
            


            pen = new Pen( Brushes.Black, m_LineWidth );

            // The line runs 5 px past the right edge; the arrow tip lies 5 px further, with its
            // base 5 px above and below the line, which sits LineWidth px below Top.
            x2 = m_ClientRectangle.Right + m_ArrowSize; // Pfeil etwas über die letzte Skalenstriche hinauszeichnen	
            y = m_ClientRectangle.Top + m_LineWidth;
            g.DrawLine( pen, 
                new Point( m_ClientRectangle.Left, y ), 
                new Point( x2, y ) );

            // draw arrow head
            Point[] points = new Point[ 3 ];
            points[ 0 ] = new Point( x2 + 5, y );
            points[ 1 ] = new Point( x2, y - 5 );
            points[ 2 ] = new Point( x2, y + 5 );
            g.FillPolygon( Brushes.Black, points );


            // draw the tick labels
            pen.Dispose();
            pen = new Pen( Brushes.Black, 1 );

            // For example, a range of 0 to 100 gives steps of 10 and ticks at 0, 10, …, 100; in
            // Log10 mode the values still step linearly but are placed logarithmically.
            double increment = ( m_MaxValue - m_MinValue ) / m_TickMarkCount;

            double value = m_MinValue;
            const int top = 0; // oberste Graddarstrich
            int x = 0;

            StringFormat strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Center;

            if( m_Tickmarks == null ) {
                for( int i = 0 ; i <= m_TickMarkCount ; i++ ) {
					if( m_TickmarksVisible ) {
						x = this.ToX( value );
						g.DrawLine( pen, 
							new Point( x, m_ClientRectangle.Top ), 
							new Point( x, m_ClientRectangle.Top + m_TickMarkLength ) );
					}

					if( m_TickmarkNumberVisible ) {
						// formatting tick number
						string sNumTick = string.Format( "{0}{1}", value.ToString( "0.#" ), m_Unit );
						Size szString = g.MeasureString( sNumTick, m_Font ).ToSize();
						x = this.ToX( value );

                        // put the numbers in a rectangle and do clipping
                        Rectangle rc = new Rectangle( 
                            x - szString.Width / 2, 
                            m_ClientRectangle.Top + m_TickMarkLength + m_NumberSpace, 
                            szString.Width + 1, szString.Height );
					    // Labels outside the invalidated area are skipped to save drawing during
					    // partial repaints.
					    if (rc.IntersectsWith(e.ClipRectangle)) {
					        g.DrawString(sNumTick, m_Font, Brushes.Black,
					            new RectangleF(rc.X, rc.Y, rc.Width, rc.Height), strFormat);
					    }
                    }
					
                    value += increment;
                }
            } else {
				// In this branch tick lines are always drawn, whatever TickmarksVisible says.
				if( TickmarkAsLabel ) {
					for( int i = 0 ; i < m_Tickmarks.Length ; i++ ) {
						Tickmark tickmark = m_Tickmarks[ i ];

						x = this.ToX( tickmark.Value );
						// draw the tick mark
						g.DrawLine( pen, 
							new Point( x, m_ClientRectangle.Top ), 
							new Point( x, m_ClientRectangle.Top + m_TickMarkLength ) );

						if( tickmark.Text != null ) {
							// Any tickmark with text reads the one after it, so the last tickmark
							// in the array must have null Text, as the time ranges set up.
							Tickmark nextTickmark = m_Tickmarks[ i + 1 ];
							int nextx = this.ToX( nextTickmark.Value );
							x2 = nextx;

							// formatting the value or use text
							string sNumTick = tickmark.Text;
							Size szString = g.MeasureString( sNumTick, m_Font ).ToSize();
							// Widens the measured size by 2 px; here only the height is used,
							// since the width comes from the gap to the next tick.
							szString.Width += 2; // padding

							// put the numbers in a rectangle and do clipping
							Rectangle rc = new Rectangle( 
								x, 
								m_ClientRectangle.Top + m_TickMarkLength + m_NumberSpace, 
								x2 - x, szString.Height );

							if( rc.IntersectsWith( e.ClipRectangle ) ) {
								g.DrawString(sNumTick, m_Font, Brushes.Black,
									new RectangleF( rc.X, rc.Y, rc.Width, rc.Height ), strFormat);
							}
						}
					}
				} else {
					// Labels are centered on their ticks, as in the numeric branch.
					for( int i = 0 ; i < m_Tickmarks.Length ; i++ ) {
						Tickmark tickmark = m_Tickmarks[ i ] ;

						x = this.ToX( tickmark.Value );
						// draw the tick mark
						g.DrawLine( pen, 
							new Point( x, m_ClientRectangle.Top ), 
							new Point( x, m_ClientRectangle.Top + m_TickMarkLength ) );

						// formatting the value or use text
						string sNumTick = tickmark.Text; // maybe null
						Size szString = g.MeasureString( sNumTick, m_Font ).ToSize();
						szString.Width += 2; // padding

						// moving the numbers in a rectangle and do clipping
						Rectangle rc = new Rectangle( 
							x - szString.Width / 2, 
							m_ClientRectangle.Top + m_TickMarkLength + m_NumberSpace, 
							szString.Width, szString.Height );

						if( rc.IntersectsWith(e.ClipRectangle) ) {
							g.DrawString(sNumTick, m_Font, Brushes.Black,
								new RectangleF(rc.X, rc.Y, rc.Width, rc.Height), strFormat);
						}
                    }
                }
            }
            pen.Dispose();


            if( m_Title != null ) {
                // The title starts 17 px below Top, under the tick labels, and fills the rest of
                // the rectangle's height.
                const int DrawLoc = 17;
                Rectangle rcTitle = new Rectangle( m_ClientRectangle.Left, m_ClientRectangle.Top + DrawLoc, 
                    m_ClientRectangle.Width, m_ClientRectangle.Height - DrawLoc );

                if( rcTitle.IntersectsWith( e.ClipRectangle ) ) {
                    g.DrawString( 
                        m_Title, m_TitleFont, 
                        Brushes.Black, 
                        rcTitle, m_TitleFormat );
                }

            }
        }


        /// <summary>
        /// Umrechnung des Wertes v in die x-Koordinate des Skalenwertes auf der Legende
        /// </summary>
        /// <param name="v">der tatsächliche Wert</param>
        /// <returns>x-Koordinate</returns>
        private int ToX( double v ) {
            // Example: MinValue 1, MaxValue 100, v 10 gives p 1 and d 2, so x is half the width
            // past Left.
            if( LegendScaleMode == LegendScaleMode.Log10 ) {
                v = Math.Log10( v );
                double p = v - Math.Log10( this.m_MinValue );
                double d = Math.Log10( m_MaxValue ) - Math.Log10( m_MinValue );
                int x = (int)( m_ClientRectangle.Width * p / d );
                return m_ClientRectangle.Left + x;
            } else {
                // Example: range 0 to 24, width 200, v 6 gives 200 × 6 / 24 = 50, so x is Left +
                // 50; the cast to int truncates.
                double p = v - m_MinValue;
                double d = m_MaxValue - m_MinValue;
                int x = (int)( m_ClientRectangle.Width * p / d );
                return m_ClientRectangle.Left + x;
            }
        }

        private int ToY( double v ) {
            return 0;
        }
    }
}
