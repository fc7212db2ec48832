/*
 * Zeroes the device's resettable counters without showing any dialog. It builds a SetCountersForm
 * from the device's counter list, resets and activates every entry, and passes the form to the
 * inherited SetCounters method. This class has no Confirmation override, unlike the other reset
 * actions.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class ResetEnergyCounters : PAC3220DeviceAction
    {
        #region Fields

        /// <summary>
        /// The form only carries counter values here and is never shown.
        /// </summary>
        private SetCountersForm m_DailyWorkCounters;

        #endregion

        #region Construction and Destruction

        public ResetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region Methods

        public override void Execute()
        {
            // It passes true, like SetEnergyCounters; SetCounters passes false.
            var resetableCounterList = Device.GetResetableCounterList(true);
            m_DailyWorkCounters = new SetCountersForm(resetableCounterList, false);

            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }

            m_DailyWorkCounters.ResetAllCounters();
            m_DailyWorkCounters.SetAllActive(true);

            SetCounters(m_DailyWorkCounters);
        }

        #endregion
    }
}
