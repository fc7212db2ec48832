/*
 * Derives remote permissions for a breaker purely from the status mask and one device tag, with no
 * runtime or command checks. Turn off needs StatusClosed with none of the NotReadyToRemoteOpen
 * bits set, and turn on needs StatusOpened with none of the NotReadyToRemoteClose bits set. Both
 * are false whenever the device carries the AIC_415_MANOPR tag, while clear depends on
 * StatusTripped alone.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerMotorLogicBreaker : IBreakerMotorLogic
    {
        Device m_Device;

        public BreakerMotorLogicBreaker(Device device)
        {
            RemoteClearAllowed = false;
            // On and off start as allowed until the first UpdateState call.
            RemoteTurnOffAllowed = true;
            RemoteTurnOnAllowed = true;
            IsWaitingForAcknowledge = false;
            m_Device = device;

        }
        public void Dispose()
        {
        }

        public bool RemoteTurnOnAllowed { get; internal set; }
        public bool RemoteTurnOffAllowed { get; internal set; }
        public bool RemoteClearAllowed { get; internal set; }
        public bool IsWaitingForAcknowledge { get; internal set; }
        public bool MarketIsSupported => true;
        public void UpdateState(CBStatus status)
        {
            var manualOperation = !m_Device.Tags.Contains("AIC_415_MANOPR");
            RemoteTurnOffAllowed = manualOperation && (
                ((status & CBStatus.StatusClosed) == CBStatus.StatusClosed)
                &&
                ((status & CBStatus.NotReadyToRemoteOpen) == 0));
            RemoteTurnOnAllowed = manualOperation && (
                 ((status & CBStatus.StatusOpened) == CBStatus.StatusOpened)
                 &&
                ((status & CBStatus.NotReadyToRemoteClose) == 0));
            RemoteClearAllowed = ((status & CBStatus.StatusTripped) == CBStatus.StatusTripped);
        }

    }

}
