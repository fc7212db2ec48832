/*
 * Holds one trip-class entry (name, numeric id and a time in seconds), and its ToString shows the
 * name.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class TripClassValue
    {
        public string ClassName { get; set; }
        public int ClassId { get; set; }
        public double TimeInSeconds { get; set; }

        public override string ToString()
        {
            return ClassName;
        }
    }
}
