using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ResetMeasureHistoryStrategy
    {
        private readonly PacDeviceAction m_DeviceAction;

        public ResetMeasureHistoryStrategy(PacDeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        /// <summary>
        /// A No answer marks the action cancelled, which also clears any error.
        /// </summary>
        public bool Confirmation()
        {
            // At this point in time we have no information over WriteProtection
            // So we check it right here, because otherwise we get a generic PMC warning dialog later
            m_DeviceAction.CheckWriteProtection();

            if (FeedbackHandler.Show(" ", " ", PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning) != DialogResult.Yes)
            {
                m_DeviceAction.Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        public void Execute()
        {
            //Processing steps are currently not used - see MSR50791
            m_DeviceAction.ProgressBarDialog.PerformStep(50);
            m_DeviceAction.ProgressBarDialog.PerformStep(50);
        }
    }
}
