namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    /// <summary>
    /// The MCBAFDDEM's message log, read through the CDC.
    /// </summary>
    public class ReadMessageLog : CDC.Action.ReadEndDeviceMessageLog
    {
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
        }
    }
}
