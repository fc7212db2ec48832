/*
 * Deletes the daily and monthly energy counter data stored in a device, after the user confirms.
 * Confirmation checks write protection and asks a yes/no question. Execute sends a single command
 * and does not check for confirmation itself, so callers gate it on Confirmation returning true.
 */
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ResetDailyMonthlyEnergyCounterStrategy
    {
        #region members

        private readonly PacDeviceAction m_DeviceAction;

        #endregion members 

        #region constructors

        public ResetDailyMonthlyEnergyCounterStrategy(PacDeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        #endregion constructors 

        #region public methods

        public bool Confirmation()
        {
            m_DeviceAction.CheckWriteProtection();

            if (FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounter_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE,
                Siemens.Automation.PMC.Properties.Resource.DailyMonthlyEnergyCounter_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE,
                PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK) != DialogResult.Yes)
            {
                // Any answer other than Yes counts as a refusal; the cancel is recorded in the
                // action status as well as returned.
                m_DeviceAction.Status.IsCancelled = true;

                return false;
            }

            return true;
        }

        public void Execute()
        {
            // Two steps of 50 come before and after the single write, so the bar is half full
            // while the command is sent.
            m_DeviceAction.ProgressBarDialog.PerformStep(50);

            m_DeviceAction.SendToDevice(new Address(60011), new ActionCommand(0x032F));

            m_DeviceAction.ProgressBarDialog.PerformStep(50);
        }

        #endregion public methods
    }
}
