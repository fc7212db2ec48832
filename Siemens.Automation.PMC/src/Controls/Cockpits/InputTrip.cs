namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Trip input state of an end device; Unknown is the zero default.
    /// </summary>
    public enum InputTrip
    {
        Unknown = 0,
        Off,
        On,
        TripOff,
        Overtime
    }
}
