/*
 * Deletes the load profile data stored in a PAC device. Confirmation must return true before
 * Execute is called. It fails when writing is protected, and asks the user a yes/no question.
 * Execute sends one action command word to register address 60012. It advances the progress bar by
 * 50 before and 50 after the send.
 */
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Properties;
using System.Windows.Forms;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business
{
  namespace Devices
  {
    public class ResetLoadProfileStrategy
    {
      private readonly PacDeviceAction m_DeviceAction;

      #region Constructor

      public ResetLoadProfileStrategy(PacDeviceAction deviceAction)
      {
        m_DeviceAction = deviceAction;
      }

      #endregion

      public bool Confirmation()
      {
        // Is write allowed.
        if (!m_DeviceAction.CheckWriteProtection())
        {
          // Returns without marking the action cancelled, unlike the refusal below.
          return false;
        }
        DialogResult result = FeedbackHandler.Show(Resource.LoadProfile_DeleteDataInDeviceConfirmationQuestion_CAT_MESSAGE,
                                                   Resource.LoadProfile_DeleteDataInDeviceConfirmationDetail_CAT_MESSAGE,
                                                   PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
        if (result != DialogResult.Yes)
        {
          // Only a refusal from the user marks the action as cancelled.
          m_DeviceAction.Status.IsCancelled = true;
          return false;
        }        
        return true;
      }

      public void Execute()
      {
        m_DeviceAction.ProgressBarDialog.PerformStep(50);

        IAddress address = new Address(60012);
        ActionCommand command = new ActionCommand(new ushort[] { 0x032F });
        // The command word is sent unchanged to the fixed address; Execute does not check whether
        // the send succeeded.
        m_DeviceAction.SendToDevice(address, command);

        m_DeviceAction.ProgressBarDialog.PerformStep(50);
      }
    }
  }
}
