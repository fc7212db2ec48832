/*
 * Works out which remote commands (turn on, turn off and clear) a breaker currently allows, based
 * on a CBStatus flag set. UpdateState first derives the three permissions from the status flags.
 * It then passes each one through UpdateEnabled, which keeps it only when the device exposes the
 * matching command and that command is writable. The permissions persist between calls, so
 * branches that return early leave some of them at their values from the previous update.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class BreakerMotorLogic : IBreakerMotorLogic
    {
        /// <summary>
        /// Command names looked up in the breaker's ParameterSetCommands to confirm each
        /// permission.
        /// </summary>
        private const string m_SwitchOffActionName = "OpenCB";
        private const string m_SwitchOnActionName = "CloseCB";
        private const string m_SwitchClearActionName = "LastTripMessage";
        protected IRuntime Runtime;
        protected Device m_Breaker;

        public virtual bool RemoteTurnOnAllowed { get; private set; }
        public virtual bool RemoteTurnOffAllowed { get; private set; }
        public virtual bool RemoteClearAllowed { get; private set; }
        /// <summary>
        /// Always false, because this logic has no acknowledge step.
        /// </summary>
        public bool IsWaitingForAcknowledge { get { return false; } }

        public virtual bool MarketIsSupported
        {
            get { return true; }
        }

        public BreakerMotorLogic(Device breaker, IRuntime runtime)
        {
            m_Breaker = breaker;
            Runtime = runtime;
        }

        public virtual void UpdateState(CBStatus status)
        {
            if (!Runtime.Running)
            {
                RemoteTurnOffAllowed = false;
                RemoteTurnOnAllowed = false;
                RemoteClearAllowed = false;
                return;

            }
            // Only clear is reset here. Turn on and turn off keep whatever the previous call left,
            // and no command check runs.
            if (status.HasFlag(CBStatus.TripTripUnitOffline))
            {
                RemoteClearAllowed = false;
                return;
            }
            // Clear keeps its previous value on this path.
            if (status.HasFlag(CBStatus.CBStatusOffline)
                || status.HasFlag(CBStatus.PositionDisconnected) || status.HasFlag(CBStatus.PositionNotAvailable))
            {
                RemoteTurnOffAllowed = false;
                RemoteTurnOnAllowed = false;
                return;
            }
            // The checks are not exclusive and later ones win: Closed plus Tripped allows both on
            // and off, and NotReady then forces both to false. With none of these flags set, on
            // and off keep their previous values.
            if (status.HasFlag(CBStatus.StatusClosed))
            {
                RemoteTurnOffAllowed = true;
                RemoteTurnOnAllowed = false;
            }
            if (status.HasFlag(CBStatus.StatusOpened))
            {
                RemoteTurnOffAllowed = false;
                RemoteTurnOnAllowed = true;
            }
            if (status.HasFlag(CBStatus.StatusTripped))
            {
                RemoteTurnOnAllowed = true;
                RemoteTurnOffAllowed = true;
            }
            if (status.HasFlag(CBStatus.StatusNotReady))
            {
                RemoteTurnOnAllowed = false;
                RemoteTurnOffAllowed = false;
            }
            RemoteClearAllowed = false;
            if (status.HasFlag(CBStatus.MessageTripped))
            {
                RemoteClearAllowed = true;
            }

            // For example, off allowed by the flags but no OpenCB command on the device ends as
            // false.
            RemoteTurnOffAllowed = UpdateEnabled(RemoteTurnOffAllowed, m_SwitchOffActionName);
            RemoteTurnOnAllowed = UpdateEnabled(RemoteTurnOnAllowed, m_SwitchOnActionName);
            RemoteClearAllowed = UpdateEnabled(RemoteClearAllowed, m_SwitchClearActionName);
        }

        /// <summary>
        /// Returns true only when the permission is already true, the named command exists, and
        /// that command is not read-only.
        /// </summary>
        private bool UpdateEnabled(bool isAllowed, string commandName)
        {
            if (isAllowed)
            {
                var switchOff = m_Breaker.ParameterSetCommands.Get(commandName);
                if (switchOff != null)
                {
                    return !switchOff.IsReadOnly();
                }
            }
            return false;
        }

        public void Dispose()
        {
        }
    }
}
