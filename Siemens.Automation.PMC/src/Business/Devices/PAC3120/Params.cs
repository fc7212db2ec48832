namespace Siemens.Automation.PMC.Business.Devices.PAC3120
{
    /// <summary>
    /// Names of PAC3120 parameter set properties and drop-down lists.
    /// </summary>
    public static class Params
    {
        public const string BasicSettings = "BasicSettings";
        public const string Language = "Language";
        public const string Language_NumberOfLanguages = "Language_NumberOfLanguages";
        public const string PulseDividerList = "PulseDividerList";
    }
}
