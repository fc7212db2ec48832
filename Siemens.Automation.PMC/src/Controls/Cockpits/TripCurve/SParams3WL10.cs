using System;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
	/// simple V3 15A seperate
	internal class SParams3WL10 : SParams
    {
        public SParams3WL10(TripCurveStrategy tripCurveStrategy, BasicParameters basicParameters) : base(tripCurveStrategy, basicParameters)
        {
        }

        ///Specific for simpleBO Maximum value designated by OC
        public Double TsdMaxI2t { get; set; }

        /// <summary>
        /// Specific for simpleBO   Maximum Value chosen manually
        /// </summary>
        public Double TsdMaxFixed { get; set; }

        /// <summary>
        /// Specific for simpleBO
        /// </summary>
        public override double TsdMax { get { if (!TripCurveIsI2t) return TsdMaxFixed; else return TsdMaxI2t; } set { if (TripCurveIsI2t) TsdMaxI2t = value; else TsdMaxFixed = value; } }


        /// <summary>
        /// Specific for SimpleBO
        /// </summary>
       public double TsdMinI2t { get; set; }


        /// <summary>
        /// Specific for simpleBO  Minimum Time chosen manually.
        /// </summary>
        public double TsdMinFixed { get; set; }

        /// 
        /// Specific for simpleBO
        /// 
        public override double TsdMin { get { if (!TripCurveIsI2t) return TsdMinFixed; else return TsdMinI2t; } set { if (TripCurveIsI2t) TsdMinI2t = value; else TsdMinFixed = value; } }

        TripCurveExponent m_TripCurve;
       public override TripCurveExponent TripCurve {
            get { return m_TripCurve; }
            set {
                // Stored before clamping so TsdMax and TsdMin are read after the curve change.
                m_TripCurve = value;
                // Clamps Tsd into the range from TsdMin to TsdMax; for example, Tsd 0.4 with
                // limits 0.1 to 0.3 becomes 0.3. The lower limit is applied last, so if TsdMin
                // exceeds TsdMax the result is TsdMin.
                Tsd = Math.Min(Tsd, TsdMax);
                Tsd = Math.Max(Tsd, TsdMin);
            }
        }
    }
}
