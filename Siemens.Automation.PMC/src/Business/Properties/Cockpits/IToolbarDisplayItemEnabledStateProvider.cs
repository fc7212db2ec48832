/*
 * Reports whether a named toolbar display item is enabled. Open is given the device,
 * EnableStatusChanged signals changes, and Dispose releases the provider.
 */
namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    using System;

    using Siemens.Automation.PMC.Business.Devices;

    public interface IToolbarDisplayItemEnabledStateProvider : IDisposable
    {
        string ToolbarDisplayItemName { get; }

        void Open(Device device);

        event EnabledStateChangedEventHandler EnableStatusChanged;
    }
}
