namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Opens or closes the line breaker set in SelectedBreakerAndOperation before Execute.
    /// </summary>
    public class BreakerOpenClose : ATC6300DeviceAction, IBreakerOpenCloseAction
    {
        public OpenClose SelectedBreakerAndOperation { get; set; }

        public BreakerOpenClose(Device device, string actionText)
            : base(device, actionText)
        { }

        public override void Execute()
        {
            SendCommand(DeviceCommandFactory.CreateCommandTuple(Device, "BreakerOpenCloseCmd", (ushort)SelectedBreakerAndOperation));
        }
    }
}
