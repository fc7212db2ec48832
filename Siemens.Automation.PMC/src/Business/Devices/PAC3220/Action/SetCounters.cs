/*
 * Lets the user edit counter values and writes them to the device. Confirmation builds a
 * SetCountersForm from the device's counter list and shows it modally. Execute then checks general
 * write protection and passes that same form to the inherited SetCounters method.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class SetCounters : PAC3220DeviceAction
    {
        #region Fields

        /// <summary>
        /// This field is protected so that SetEnergyCounters can fill it from its own list. Execute
        /// reads it, so Confirmation must have run and returned true first; until then the field is
        /// null.
        /// </summary>
        protected SetCountersForm m_DailyWorkCounters;

        #endregion

        #region Construction and Destruction

        public SetCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region Methods

        protected override bool Confirmation()
        {
            var resetableCounterList = Device.GetResetableCounterList(false);
            m_DailyWorkCounters = new SetCountersForm(resetableCounterList, false);
            if (m_DailyWorkCounters.ShowDialog() != DialogResult.OK)
            {
                // Any dialog result other than OK, including closing the window, marks the action
                // cancelled.
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }
            SetCounters(m_DailyWorkCounters);
        }

        #endregion
    }
}
