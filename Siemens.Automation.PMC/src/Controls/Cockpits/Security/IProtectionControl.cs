/*
 * Protection control contract; RegisterAction supplies a ushort command callback plus getters for
 * the protection level and for pending user action.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public interface IProtectionControl
    {
        void SetVisibility(bool online);
        void UpdateControl(bool toggle = true);
        void RegisterAction(Action<ushort> action, Func<ParameterChannelValueChanges> protectionLevel,
                            Func<bool> waitingForUserAction);
    }
}
