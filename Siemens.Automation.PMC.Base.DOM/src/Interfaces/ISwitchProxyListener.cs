/*
 * Single sender-plus-args callback for a new switch state.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface ISwitchProxyListener
    {
        void OnNewSwitchState(Object o, SwitchStateChangedEventArgs switchState);
    }
}
