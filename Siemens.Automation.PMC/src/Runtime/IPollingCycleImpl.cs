namespace Siemens.Automation.PMC.Runtime
{
    public interface IPollingCycleImpl
    {
        bool Do(PollingCycle pollingCycle, IRuntimeInfo channel, bool dontCareOfCommunicationState);
    }
}
