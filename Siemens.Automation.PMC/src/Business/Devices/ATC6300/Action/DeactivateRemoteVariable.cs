namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Sets the 4 variable values for remote hardware (setpoint, mode, error and reset)
    /// the 2 variables of the remote hardware front panel (mode and alarm quit) will also be overwritten.
    /// And finally the remote connection will be deactivated.
    /// </summary>
    public class DeactivateRemoteVariable : SetRemoteVariables
    {
        public DeactivateRemoteVariable(Device device, string actionText)
            : base(device, actionText, false)
        {
        }

    }
}
