/*
 * Extends the Windows Forms track bar to hold long Minimum, Maximum and Value, which the int-based
 * base control cannot store. When either bound lies outside ±1,000,000, the long range is mapped
 * onto base positions from -1,000,000 to 1,000,000, and every read or write of Value goes through
 * the two scaling methods; otherwise values pass through as casts. Changing a bound calls
 * SetRange, which pushes the mapped range to the base and recomputes ticks and step sizes. After
 * each paint, the control draws minimum, maximum and middle labels beneath the track.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls
{
    internal class Slider : TrackBar
    {
        private const int WMPAINT = 0x000F;

        /// <summary>
        /// These bounds give 2,000,000 base steps, the divisor used in the scale factor.
        /// </summary>
        private const long MIN_TRACKBAR_RANGE = -1000000;
        private const long MAX_TRACKBAR_RANGE = 1000000;

        private long minimum;
        public Slider()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, true);
            TickFrequency = 1;
            TickStyle = TickStyle.BottomRight;
        }

        private long maximum;
        public long Maximum
        {
            get { return maximum; }
            set
            {
                // Lowering Maximum below Minimum drags Minimum down with it, so the pair never
                // crosses before SetRange runs.
                if (maximum != value)
                {
                    if (value < minimum)
                        minimum = value;
                    maximum = value;
                    SetRange();
                }
            }
        }

        public long Minimum
        {
            get { return minimum; }
            set
            {
                if (minimum != value)
                {
                    if (value > maximum)
                        maximum = value;
                    minimum = value;
                    SetRange();
                }
            }
        }

        public new long Value
        {
            get
            {
                if (!IsScalingNeeded())
                    return base.Value;
                return ScaleTrackBarRangeToLongValue(base.Value);
            }
            set
            {
                base.Value = IsScalingNeeded() ? ScaleLongValueToTrackBarRange(value) : (int)value;
            }
        }

        /// <summary>
        /// Scaling depends on where the bounds lie, not on their span: Minimum 5,000,000 and
        /// Maximum 5,000,010 still scale, with factor 1 mapping 5,000,000 to -1,000,000.
        /// </summary>
        private bool IsScalingNeeded()
        {
            return minimum < MIN_TRACKBAR_RANGE || maximum > MAX_TRACKBAR_RANGE;
        }

        public void SetRange()
        {
            // Minimum is pulled up to Maximum so the base range is never inverted.
            if (minimum > maximum)
                minimum = maximum;

            int baseMinimum;
            int baseMaximum;

            if (IsScalingNeeded())
            {
                baseMinimum = ScaleLongValueToTrackBarRange(minimum);
                baseMaximum = ScaleLongValueToTrackBarRange(maximum);
            }
            else
            {
                baseMinimum = (int)minimum;
                baseMaximum = (int)maximum;
            }

            base.SetRange(baseMinimum, baseMaximum);

            // Ticks come from the base range, so they are recomputed after every range change.
            CalculateTicks();
        }

        private void CalculateTicks()
        {
            // Works on base positions, not long values; for example, a base range of 100 gives
            // TickFrequency 10, SmallChange 10 and LargeChange 50.
            double range = (double)base.Maximum - base.Minimum;
            double rangeFactorLog = System.Math.Round(range / 10) * 10;

            if (range < 11)
                TickFrequency = 1;
            else
                TickFrequency = (int)System.Math.Round(rangeFactorLog / 10, 0);
            SmallChange = TickFrequency;

            LargeChange = (int)(range / 2);
        }

        // don't offer in designer property window
        [System.ComponentModel.Browsable(false)]
        public new int TickFrequency
        {
            get { return base.TickFrequency; }
            private set { base.TickFrequency = value; }
        }

        // don't offer in designer property window
        [System.ComponentModel.Browsable(false)]
        public new TickStyle TickStyle
        {
            get { return base.TickStyle; }
            set { base.TickStyle = value; }
        }

        /// <summary>
        /// The factor stays 1 while the span is under 2,000,000, so values are only shifted;
        /// otherwise it is span/2,000,000. Example: Minimum 0 and Maximum 4,000,000 give factor 2,
        /// so 1,000,000 maps to 1,000,000/2 - 1,000,000 = -500,000.
        /// </summary>
        public int ScaleLongValueToTrackBarRange(long value)
        {
            var factor = Maximum - Minimum < 2000000 ? 1.0 : ((double)Maximum - Minimum) / 2000000.0;
            return (int)(((double)value - Minimum) / factor + MIN_TRACKBAR_RANGE);
        }

        /// <summary>
        /// Inverse of ScaleLongValueToTrackBarRange using the reciprocal factor: with Minimum 0 and
        /// Maximum 4,000,000 the factor is 0.5, so -500,000 maps back to 500,000/0.5 = 1,000,000.
        /// </summary>
        public long ScaleTrackBarRangeToLongValue(int value)
        {
            var factor = Maximum - Minimum < 2000000 ? 1.0 : 2000000.0 / ((double)Maximum - Minimum);
            return (long)((value - MIN_TRACKBAR_RANGE) / factor + Minimum);
        }

        protected override void WndProc(ref Message m)
        {
            // The base paints first, so the labels drawn below land on top of its output.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WMPAINT:
                    {
                        using (Graphics g = Graphics.FromHwnd(Handle))
                        {
                            using (SolidBrush brush = new SolidBrush(BackColor))
                            {
                                // Clears the strip under the track before new label text is drawn
                                // into it.
                                g.FillRectangle(brush, 1, 31, Width - 2, 12);
                            }

                            using (SolidBrush textBrush = new SolidBrush(ForeColor))
                            {
                                this.Text = Minimum.ToString(CultureInfo.InvariantCulture);

                                SizeF measurement = g.MeasureString(Text, Font); 

                                // Centres the Minimum label on x = 12, clamped to 0 so a wide
                                // label starts at the left edge.
                                float x = 12 - measurement.Width / 2 ;
                                if (x < 0)
                                    x = 0;

                                g.DrawString(Text, Font, textBrush, x, 30);
                                 
                                using (StringFormat style = new StringFormat(StringFormatFlags.NoClip))
                                {
                                    // Far alignment with NoClip makes x = Width - 5 the right edge
                                    // of the Maximum label.
                                    style.Alignment = StringAlignment.Far;
                                    this.Text = Maximum.ToString(CultureInfo.InvariantCulture);

                                    x = Width - 5 ;
                                    g.DrawString(Text, Font, textBrush, x, 30, style);
                                }
                                
                                // The middle label is skipped only for odd spans under 21, where
                                // integer division would put it off the true centre: Minimum 0
                                // with Maximum 5 shows none, while Maximum 20 shows 10.
                                if (Maximum - Minimum >= 21 || (Maximum - Minimum) % 2 != 1)
                                {
                                    Text = ((Maximum - Minimum) / 2 + Minimum).ToString();
                                    measurement = g.MeasureString(Text, Font);
                                    x = Width / 2f - measurement.Width / 2  ;
                                    g.DrawString(Text, Font, textBrush, x, 30);
                                }
                            }
                        }
                        break;
                    }
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // prevent the default mouse wheel behavior of track bars
            ((HandledMouseEventArgs)e).Handled = true;
            // decide in which direction we are scrolling
            if (0 + e.Delta > 0)
            {
                // The wheel moves one track position at a time, so scaling cannot round the step
                // back to the same position.
                if (base.Value < base.Maximum)
                    base.Value++;
            }
            else
            {
                // With a scale factor of 2, each notch therefore changes the long Value by 2.
                if (base.Value > base.Minimum)
                    base.Value--;
            }
        }
    }
}
