using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class IParams : IBreakerParams
    {
        private readonly BasicParameters m_BasicParameters;
        public string Name { get { return "I"; } }
        public bool Enabled { get; set; }
        public double Ii { get; set; }

        public float IiRelative
        {
            // Divides Ii by the shared In, rounds the ratio to at most two decimals through the
            // format string and parses it back; for example, Ii 4000 and In 1600 give 2.5.
            get { return float.Parse(string.Format("{0:0.##}", Ii/m_BasicParameters.In)); }
        }

        public double IiMin { get; set; }
        public double IiMax { get; set; }
        public double IiStep { get; set; }
        public String IiUnit { get; set; }
        public double[] IiSpinValues { get; set; }
        public String[] IiSpinValuesDisplay { get; set; }

        public double IiARC { get; set; }

        public float IiARCRelative
        {
            // Computes the same ratio for IiARC, but the ##.## pattern omits the leading zero, so
            // 0.5 is formatted as .5 before it is parsed.
            get { return float.Parse(string.Format("{0:##.##}", IiARC / m_BasicParameters.In)); }
        }

        public double IiARCMin { get; set; }
        public double IiARCMax { get; set; }
        public double IiARCStep { get; set; }
        public String IiARCUnit { get; set; }
        public double[] IiARCSpinValues { get; set; }
        public String[] IiARCSpinValuesDisplay { get; set; }

        public bool MaintenanceModeUsed { get; set; }

        private double m_MinimalTime = 0.02;
        public double MinimalTime
        {
            get { return m_MinimalTime; }
            set { m_MinimalTime = value; }
        }

        internal IParams(BasicParameters basicParameters)
        {
            m_BasicParameters = basicParameters;
        }

        public double GetTime(double current, bool tooltip = false)
        {
            // Maintenance mode changes the pickup threshold from Ii to IiARC; above the threshold
            // the time is MinimalTime in both modes.
            if (MaintenanceModeUsed)
            {
                if (current < IiARC)
                {
                    return double.PositiveInfinity;
                }
                return MinimalTime;
            }
            
            if (current < Ii)
            {
                return double.PositiveInfinity;
            }
            return MinimalTime;
        }

        public double GetCurrent(double time)
        {
            throw new NotSupportedException();
        }

    }
}
