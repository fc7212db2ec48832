/*
 * Holds one sample on a trip curve: a current paired with its trip time in seconds, plus a
 * protection label.
 */
using System.Diagnostics;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    [DebuggerDisplay("Current={Current}, TimeInSeconds={TimeInSeconds}")]
    public class TripCurvePoint
	{
		public double Current { get; set; }

		public double TimeInSeconds { get; set; }


        public string Protection { get; set; }
    }
}
