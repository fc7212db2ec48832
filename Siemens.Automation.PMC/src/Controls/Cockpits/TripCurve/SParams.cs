/*
 * Holds the S part of a trip curve: pickup Isd and delay Tsd, where Tsd is divided by 1000 unless
 * the strategy reports an MCCB device. GetTime returns infinity below Isd. Above Isd the delay is
 * either fixed or, for the I2T curve, scaled by (RefPoint / current)^2, with RefPoint = Ir * RefS
 * taken from the shared BasicParameters. GetCurrent inverts this and depends on GetTime to refresh
 * RefPoint first.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class SParams : IBreakerParams
    {
        private readonly BasicParameters m_BasicParameters;
        private double m_MinimalTime = 0.02;
        /// <summary>
        /// Supplies IsMCCBDevice, which decides whether Tsd is used as is or divided by 1000.
        /// </summary>
        private TripCurveStrategy m_TripCurveStrategy;

        public string Name { get { return "S"; } }

        public bool Enabled { get; set; }

        public double Isd { get; set; }

        public float IsRelative
        {
            get { return float.Parse(string.Format("{0:##.##}", Isd / m_BasicParameters.In)); }
        }

        public double IsdMin { get; set; }
        public double IsdMax { get; set; }
        public double IsdStep { get; set; }
        public double[] IsdSpinValues { get; set; }
        public String[] IsdSpinValuesDisplay { get; set; }

        public double Tsd { get; set; }

        public virtual double TsdMin { get; set; }
        public virtual double TsdMax { get; set; }
        public double TsdStep { get; set; }
        public double[] TsdSpinValues { get; set; }
        public String[] TsdSpinValuesDisplay { get; set; }

        public double RefS { get; set; }

        private double RefPoint { get; set; }

        public double MinimalTime
        {
            get { return m_MinimalTime; }
            set { m_MinimalTime = value; }
        }

        public virtual TripCurveExponent TripCurve { get; set; }

        public bool TripCurveCanChange { get; set; }


        public String IsdUnit { get; set; }
        public String TsdUnit { get; set; }

        public bool TripCurveIsI2t
        {
            get { return TripCurve == TripCurveExponent.I2T; }
        }

        internal SParams(TripCurveStrategy tripCurveStrategy, BasicParameters basicParameters)
        {
            m_TripCurveStrategy = tripCurveStrategy;
            m_BasicParameters = basicParameters;

            RefS = 8.0;
        }

        public double GetTime(double current, bool tooltip = false)
        {
            // On a non-MCCB device Tsd is divided by 1000, so 100 becomes 0.1; an MCCB device uses
            // 100 unchanged.
            var convertedTsd = m_TripCurveStrategy.IsMCCBDevice ? Tsd : (Tsd / 1000.0);
            
            if (current < Isd)
            {
                return double.PositiveInfinity;
            }

            // Recomputes RefPoint on every call, so changes to the shared Ir or to RefS take
            // effect immediately; for example, Ir 1000 and RefS 8 give 8000.
            RefPoint = m_BasicParameters.Ir * RefS;
            double dataPoint;
            if (TripCurve == TripCurveExponent.I2T)
            {
                // When current equals RefPoint, the time equals the delay; for example, RefPoint
                // 8000, current 16000 and delay 0.1 give 0.025.
                dataPoint = Math.Pow(RefPoint / current, 2) * convertedTsd;
            }
            else
            {
                dataPoint = convertedTsd;
            }

            return tooltip
                ? Math.Max(dataPoint, MinimalTime)
                : dataPoint;
        }

        public double GetCurrent(double time)
        {
            var convertedTsd = m_TripCurveStrategy.IsMCCBDevice ? Tsd : (Tsd / 1000.0);

            if (TripCurve == TripCurveExponent.I2T)
            {
                // Calling GetTime(Isd) here also refreshes RefPoint, which the formula below
                // needs. For example, RefPoint 8000, delay 0.1 and time 0.4 give 4000.
                if (time >= GetTime(Isd))
                {
                    return Isd;
                }
                if (time < MinimalTime)
                {
                    return double.PositiveInfinity;
                }
                return RefPoint * Math.Sqrt(convertedTsd / time);
            }
            
            // With a fixed delay the curve is flat: times at or beyond the delay map to Isd, shorter
            // times to infinity.
            if (time >= convertedTsd)
            {
                return Isd;
            }
            return double.PositiveInfinity;
        }
    }
}
