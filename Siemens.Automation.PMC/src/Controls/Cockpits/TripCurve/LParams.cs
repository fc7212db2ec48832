/*
 * Holds the L part of a breaker trip curve: the pickup Ir, stored in the shared BasicParameters, a
 * time setting Tr and a selectable curve shape. GetTime returns infinity below Ir. Otherwise it
 * evaluates the selected curve, which is either a power law scaled around RefPoint (Ir times RefL)
 * or an inverse formula in current / Ir. GetCurrent inverts the same formulas. RefPoint is cached
 * and refreshed only by the Ir and RefL setters. TripCurve3WL10Index maps the curve to a list
 * index and clamps Tr to the limits of a newly chosen curve.
 */
using System;
using Siemens.Automation.PMC.Copacabana;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class LParams : IBreakerParams
    {
        private readonly BasicParameters m_BasicParameters;
        public string Name { get { return "L"; } }
        public bool Enabled { get; set; }

        /// <summary>
        /// Serves as the lower bound that GetTime applies in tooltip mode and as the shortest time
        /// GetCurrent accepts; the default is 0.5.
        /// </summary>
        private double m_MinimalTime = 0.5;
        public double MinimalTime
        {
            get { return m_MinimalTime; }
            set { m_MinimalTime = value; }
        }

        private double m_Refl;

        /// <summary>
        /// Reads and writes the shared BasicParameters, so any other object holding the same
        /// instance sees the new value; the setter also recomputes RefPoint.
        /// </summary>
        public double Ir
        {
            get { return m_BasicParameters.Ir; }
            set
            {
                m_BasicParameters.Ir = value;
                SetRefPoint();
            }
        }

        /// <summary>
        /// Gives the ratio Ir / In, rounded to at most three decimals by the #.### pattern and
        /// parsed back; for example, Ir 800 and In 1000 give 0.8.
        /// </summary>
        public float IrRelative => float.Parse($"{m_BasicParameters.Ir / m_BasicParameters.In:#.###}");

        public double In => m_BasicParameters.In;

        public double IrMin { get; set; }
        public double IrMax { get; set; }
        public double IrStep { get; set; }
        public double[] IrSpinValues { get; set; }
        public String[] IrSpinValuesDisplay { get; set; }
        public MotorProtectionTrippingClasses TcValues { get; set; }
        public int Tc { get; set; }
        public double Tr { get; set; }

        public virtual double TrMin { get; set; }
        public virtual double TrMax { get; set; }
        public double TrStep { get; set; }
        public double[] TrSpinValues { get; set; }
        public String[] TrSpinValuesDisplay { get; set; }
        /// <summary>
        /// Sets the multiple of Ir at which the I2T and I4T curves pass through Tr; setting it
        /// recomputes RefPoint.
        /// </summary>
        public double RefL
        {
            get { return m_Refl; }
            set
            {
                m_Refl = value;
                SetRefPoint();
            }
        }

        public TripCurveExponent TripCurve { get; set; }

        public bool TripCurveIsI2t
        {
            get { return TripCurve == TripCurveExponent.I2T; }
        }

        /// <summary>
        /// Uses index 0 to 4 for I2T, SI, VI, EI and I4T_ in that order. None and I4T have no index
        /// and read as -1, and any other enum value throws.
        /// </summary>
        public int TripCurve3WL10Index
        {
            get
            {
                switch (TripCurve)
                {
                    case TripCurveExponent.None:
                        return -1;
                    case TripCurveExponent.I2T:
                        return 0;
                    case TripCurveExponent.I4T:
                        return -1;
                    case TripCurveExponent.SI:
                        return 1;
                    case TripCurveExponent.VI:
                        return 2;
                    case TripCurveExponent.EI:
                        return 3;
                    case TripCurveExponent.I4T_:
                        return 4;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                switch (value)
                {
                    case 0:
                        TripCurve = TripCurveExponent.I2T;
                        break;
                    case 1:
                        TripCurve = TripCurveExponent.SI;
                        break;
                    case 2:
                        TripCurve = TripCurveExponent.VI;
                        break;
                    case 3:
                        TripCurve = TripCurveExponent.EI;
                        break;
                    case 4:
                        TripCurve = TripCurveExponent.I4T_;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Clamps Tr after the curve changes, because TrMin and TrMax are virtual and a
                // subclass can tie TrMax to the curve. Min runs first, so if TrMin is larger than
                // TrMax the result is TrMin.
                Tr = Math.Min(Tr, TrMax);
                Tr = Math.Max(Tr, TrMin);
            }
        }

        public bool TripCurveCanChange { get; set; }

        private double RefPoint { get; set; }

        public String IrUnit { get; set; }
        public String TrUnit { get; set; }

        internal LParams(BasicParameters basicParameters)
        {
            m_BasicParameters = basicParameters;
            // Sets RefL through its property so that RefPoint is computed; m_BasicParameters must
            // be assigned before this line because SetRefPoint reads it.
            RefL = 6.0;
        }

        public virtual void SyncValueWithMax() { }

        /// <summary>
        /// Caches Ir * RefL; for example, Ir 1000 and RefL 6 give 6000. A write to
        /// BasicParameters.Ir made elsewhere leaves RefPoint unchanged until one of these two
        /// setters runs.
        /// </summary>
        private void SetRefPoint()
        {
            RefPoint = m_BasicParameters.Ir * RefL;
        }

        public double GetTime(double current, bool tooltip = false)
        {
            // Currents below the pickup never trip.
            if (current < m_BasicParameters.Ir)
            {
                return double.PositiveInfinity;
            }

            double dataPoint;
            switch (TripCurve)
            {
                // I4T and I2T multiply Tr by (RefPoint / current) to the power 4 or 2, so the time
                // equals Tr when current equals RefPoint. For example, I2T with RefPoint 6000, Tr
                // 10 and current 12000 gives 2.5 s.
                case TripCurveExponent.I4T:
                    dataPoint = Math.Pow(RefPoint / current, 4) * Tr;
                    break;
                case TripCurveExponent.I2T:
                    dataPoint = Math.Pow(RefPoint / current, 2) * Tr;
                    break;
                // SI, VI, EI and I4T_ compute Tr * constant / ((current / Ir)^exponent - 1). At
                // current = Ir the denominator is zero, so a positive Tr gives infinity, and the
                // time falls as the current rises.
                case TripCurveExponent.SI:
                    dataPoint = Tr * 0.14 * 0.26 / (Math.Pow(current / Ir, 0.02) - 1);
                    break;
                case TripCurveExponent.VI:
                    dataPoint = Tr * 13.5 * 0.37 / (Math.Pow(current / Ir, 1) - 1);
                    break;
                case TripCurveExponent.EI:
                    dataPoint = Tr * 80 * 0.44 / (Math.Pow(current / Ir, 2) - 1);
                    break;
                case TripCurveExponent.I4T_:
                    dataPoint = Tr * 80 * 16.19 / (Math.Pow(current / Ir, 4) - 1);
                    break;
                // None, and any value without its own case, uses a linear inverse curve, Tr *
                // RefPoint / current.
                default:
                    dataPoint = Math.Pow(RefPoint / current, 1) * Tr;
                    break;
            }

            // Tooltips never show a time shorter than MinimalTime, while plotted values are
            // returned without this clamp.
            return tooltip
                ? Math.Max(dataPoint, MinimalTime)
                : dataPoint;
        }

        public double GetCurrent(double time)
        {
            // A time at or beyond the curve's value at Ir maps to Ir. With a positive Tr, the
            // inverse-formula curves give infinity at Ir, so only an infinite time takes this
            // branch for them; for I2T the limit is RefL squared times Tr.
            if (time >= GetTime(m_BasicParameters.Ir))
            {
                return m_BasicParameters.Ir;
            }
            // Times shorter than MinimalTime have no matching current.
            if (time < MinimalTime)
            {
                return double.PositiveInfinity;
            }

            // Inverts the formula of the selected curve; e.g. I2T with
            // RefPoint 6000, Tr 10, time 40 gives 3000 A.
            switch (TripCurve)
            {
                case TripCurveExponent.I2T:
                    return RefPoint * Math.Sqrt(Tr / time);
                case TripCurveExponent.I4T:
                    return RefPoint * Math.Sqrt(Math.Sqrt(Tr / time));
                case TripCurveExponent.SI:
                    // Solves the SI formula for current by raising to the power 1 / 0.02, which is
                    // 50. The VI, EI and I4T_ cases undo their exponents 1, 2 and 4 in the same
                    // way.
                    return Ir * Math.Pow(1 + Tr * 0.14 * 0.26 / time, 1 / 0.02);
                case TripCurveExponent.VI:
                    return Ir * (1 + Tr * 13.5 * 0.37 / time);
                case TripCurveExponent.EI:
                    return Ir * Math.Sqrt(1 + Tr * 80 * 0.44 / time);
                case TripCurveExponent.I4T_:
                    return Ir * Math.Sqrt(Math.Sqrt(1 + Tr * 80 * 16.19 / time));
                default:
                    // Inverts the linear default curve.
                    return RefPoint * Tr / time;
            }
        }

    }
}
