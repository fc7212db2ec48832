/*
 * Contract for sending close, open, acknowledge and reset-last-trip-message commands to a breaker.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public interface IBreakerCommandExecutor
    {
        void Close();

        void Open();

        void Acknoweldge();

        void ResetLastTripMessage();
    }
}
