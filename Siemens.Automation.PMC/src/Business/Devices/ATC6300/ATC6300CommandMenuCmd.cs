namespace Siemens.Automation.PMC.Business.Devices.ATC6300
{
    /// <summary>
    /// Codes of the "CommandMenuCmd" register. They follow the 800 block of the event log
    /// (ResettingLineHours 806 is code 6, ResettingDefaultParameters 810 is code 10), so clearing
    /// the event list (809) is code 9.
    /// </summary>
    public enum ATC6300CommandMenuCmd : ushort
    {
        ResetEventLog = 9
    }
}
