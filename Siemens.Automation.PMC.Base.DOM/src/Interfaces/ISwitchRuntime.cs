/*
 * A device runtime that also holds a current SwitchState and raises SwitchStateChanged for it.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface ISwitchRuntime : IDeviceRuntime
    {
        SwitchState CurrentSwitchState { get; }
        event EventHandler<SwitchStateChangedEventArgs> SwitchStateChanged;
    }
}
