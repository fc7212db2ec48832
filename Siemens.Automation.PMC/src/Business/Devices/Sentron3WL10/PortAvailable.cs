namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// Slot value of a communication slot that holds no module.
    /// </summary>
    public static class PortAvailable
    {
        public const int NUMERIC_FALSE = 0;
    }
}
