namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    /// <summary>
    /// The AUXCOM's message log, read through the CDC.
    /// </summary>
    public class ReadMessageLog : CDC.Action.ReadEndDeviceMessageLog
    {
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
        }
    }
}
