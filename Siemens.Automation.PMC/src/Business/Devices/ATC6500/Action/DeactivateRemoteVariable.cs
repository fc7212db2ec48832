/*
 * Passes isActivating as false to SetRemoteVariables, so its strategy switches the remote
 * variables off.
 */
namespace Siemens.Automation.PMC.Business.Devices.ATC6500.Action
{
    /// <seealso cref="SetRemoteVariables"/>
    public class DeactivateRemoteVariable : SetRemoteVariables
    {
        public DeactivateRemoteVariable(Device device, string actionText)
            : base(device, actionText, false) {}
    }
}
