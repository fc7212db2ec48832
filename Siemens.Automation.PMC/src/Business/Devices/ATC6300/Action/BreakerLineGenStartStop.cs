namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Starts or stops the line generator set in SelectedGensetOperation before Execute.
    /// </summary>
    public class BreakerLineGenStartStop : ATC6300DeviceAction, IBreakerLineGenStartStopAction
    {
        public StartStopLineGenerator SelectedGensetOperation { get; set; }

        public BreakerLineGenStartStop(Device device, string actionText)
            : base(device, actionText)
        { }

        public override void Execute()
        {
            SendCommand(DeviceCommandFactory.CreateCommandTuple(Device, "BreakerLineGenStartStopCmd", (ushort)SelectedGensetOperation));
        }
    }
}
