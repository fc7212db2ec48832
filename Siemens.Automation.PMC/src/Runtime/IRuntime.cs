namespace Siemens.Automation.PMC.Runtime
{
    using System;
    using Business.Devices;

    public interface IRuntime
    {
        event EventHandler<RuntimeEventArgs> BeforeRuntimeModeChanged;

        event EventHandler<RuntimeEventArgs> AfterRuntimeModeChanged;

        bool Running { get; }

        bool AbortPollingCyclesOnStop { get; set; }

        void ChangeCulture(string culture);

        void SetSelectedItem(Device device);

        void SetSelectedItems(Device[] devices);

        void StartRuntime(bool online = true);

        void RegisterChannel(IRuntimeInfo channel, bool dontCareOfCommunicationState, int interval = 1);

        void RegisterChannelEventBased(IRuntimeInfo channel, IEventBasedPollingEventPublisher eventPublisher, bool dontCareOfCommunicationState);

        void UnregisterChannel(IRuntimeInfo channel);

        void UnregisterChannel(IRuntimeInfo channel, IEventBasedPollingEventPublisher eventPublisher);

        IDisposable Lock();
    }
}
