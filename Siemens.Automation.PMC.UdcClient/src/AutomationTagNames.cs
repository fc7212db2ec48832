namespace Siemens.Automation.PMC.UdcClient
{
    /// <summary>
    /// Name parts of device parameters that callers look for in a property name.
    /// </summary>
    public static class AutomationTagNames
    {
        public const string Hysteresis = "Hysteresis";
    }
}
