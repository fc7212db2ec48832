namespace Siemens.Automation.PMC.Controls.Cockpits
{
    /// <summary>
    /// Detection state of an end device as reported by the concentrator's pairing status channel.
    /// </summary>
    public enum DetectionStatus
    {
        Detectable = 1,
        Paired,
        PairedUndetectable,
        Lost
    }
}
