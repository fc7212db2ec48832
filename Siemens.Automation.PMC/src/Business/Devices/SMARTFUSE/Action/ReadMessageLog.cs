namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE.Action
{
    /// <summary>
    /// The SMARTFUSE's message log, read through the CDC.
    /// </summary>
    public class ReadMessageLog : CDC.Action.ReadEndDeviceMessageLog
    {
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
        }
    }
}
