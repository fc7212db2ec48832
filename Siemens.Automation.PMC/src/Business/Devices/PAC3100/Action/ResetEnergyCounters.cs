/*
 * Resets the device's resettable counters in two steps. Confirmation shows a SetCountersForm built
 * from Device.GetResetableCounterList(true) and marks the action cancelled unless the user presses
 * OK. Execute does not reuse that dialog's form or its choices: it builds a fresh form from the
 * same list, calls ResetAllCounters and SetAllActive(true) on it without showing it, and passes it
 * to SetCounters.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    /// <summary>
    /// Direction of writing: app to online device
    /// </summary>
    public class ResetEnergyCounters : PAC3100DeviceAction
    {
        private SetCountersForm m_DailyWorkCounters = null;
        public ResetEnergyCounters(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override Boolean Confirmation()
        {
            var energyCounterList = Device.GetResetableCounterList(true);

            m_DailyWorkCounters =  new SetCountersForm(energyCounterList,false);

            // The form is disposed right after the dialog closes, whatever the result, since
            // Execute never touches it again.
            var dialogResult = m_DailyWorkCounters.ShowDialog();
            m_DailyWorkCounters.Dispose();
            if (dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            var energyCounterList = Device.GetResetableCounterList(true);

            m_DailyWorkCounters = new SetCountersForm(energyCounterList, false);
            // Because this form is new and never shown, every entry in the list is reset and
            // activated, not only the ones ticked in the confirmation dialog.
            m_DailyWorkCounters.ResetAllCounters();
            m_DailyWorkCounters.SetAllActive(true);
            SetCounters(m_DailyWorkCounters);
            m_DailyWorkCounters.Dispose();
        }

    }
}
