namespace Siemens.Automation.PMC.Runtime
{
    using System;

    public interface IEventBasedPollingEventPublisher
    {
        event EventHandler<EventArgs> YieldForPolling;

        event EventHandler<EventArgs> YieldForCheckOut;
    }
}
