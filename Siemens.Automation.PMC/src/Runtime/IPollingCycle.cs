namespace Siemens.Automation.PMC.Runtime
{
    public interface IPollingCycle
    {
        PollingJobs PollingJobs { get; }

        void ChangeCulture(string culture);

        void Start();

        void DoOnCheckout();

        void RemoveChannel(IRuntimeInfo channel);
    }
}
