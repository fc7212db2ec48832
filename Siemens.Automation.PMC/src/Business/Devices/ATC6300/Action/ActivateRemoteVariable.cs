namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    /// <summary>
    /// Sets the 4 variable values for remote hardware (setpoint, mode, error and reset) 
    /// and activates the remote connection.
    /// </summary>
    public class ActivateRemoteVariable : SetRemoteVariables
    {
        public ActivateRemoteVariable(Device device, string actionText)
            : base(device, actionText, true)
        {
        }

    }
}
