namespace Siemens.Automation.PMC.Runtime
{
    using Business.Devices;

    public interface IRuntimeInfo
    {
        Device Device { get; }

        string Name { get; }

        ChannelValueEventArgs LastValueEventArgs { get; }

        RuntimeInfoValue Value { get; }

        void CheckIn(ChannelValueEventHandler handler, bool doNotCareOfCommunicationState = false);

        void CheckIn(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher, bool doNotCareOfCommunicationState = false);

        void CheckOut(ChannelValueEventHandler handler);

        void CheckOut(ChannelValueEventHandler handler, IEventBasedPollingEventPublisher eventPublisher);

        ChannelValueEventArgs GetChannelValue();

        void UpdateData(ChannelValueEventArgs e);

        string ToOfflineValue();

        string ToOnlineValue(ChannelValueEventArgs channelValueEventArgs, RuntimeDisplayValue runtimeDisplayValue = RuntimeDisplayValue.Default);
    }
}
