/*
 * Passes isActivating as true to SetRemoteVariables, so its strategy switches the remote variables
 * on.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    /// <seealso cref="SetRemoteVariables"/>
    public class ActivateRemoteVariable : SetRemoteVariables
    {
        public ActivateRemoteVariable(Device device, string actionText)
            : base(device, actionText, true) {}
    }
}
