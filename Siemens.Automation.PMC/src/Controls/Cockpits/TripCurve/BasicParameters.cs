namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    internal class BasicParameters
    {
        internal double In { get; set; } 
        internal double Ir { get; set; }
    }
}
