namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
    /// <summary>
    /// The MCBEM's message log, read through the CDC.
    /// </summary>
    public class ReadMessageLog : CDC.Action.ReadEndDeviceMessageLog
    {
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
        }
    }
}
