/*
 * Exposes a device's online state with a StateChanged event, queries about a slot 1 Profibus
 * module, and an OnShutdown hook.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IOnlineDevice
    {
        DeviceOnlineStateEnum State { get; }

        bool IsSlot1ProfibusModulePresent();
        Slot1ModuleType GetSlot1ModuleType();

        event EventHandler<DeviceOnlineStateChangedEventArgs> StateChanged;
        void OnShutdown();
    }
}
