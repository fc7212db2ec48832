/*
 * Extends the L parameters by storing TrMax as two values: one used while the curve is I2T and one
 * used for every other curve. Reading or writing TrMax uses the value for the current TripCurve,
 * so switching the curve also switches the limit that Tr is clamped against.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    internal class LParams3WL10 : LParams
    {
        public LParams3WL10(BasicParameters basicParameters) : base(basicParameters)
        {
            
        }
        public double TrMaxI2t { get; set; }
        public double TrMaxIec255 { get; set; }
        public override double TrMax
        {
            get { return TripCurveIsI2t
                             ? TrMaxI2t
                             : TrMaxIec255; } 
            set
            {
                if (TripCurveIsI2t)
                {
                    TrMaxI2t = value;
                    return;
                }
                TrMaxIec255 = value;
            }
        }
    }
}
