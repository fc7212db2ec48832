/*
 * Shows the PAC4200 version of the write-protection error. The title still comes from
 * FormatCommunicationMessage, but the message is replaced. If the action reports inputs that a
 * profile cannot write, the message lists them; otherwise it reports firmware write protection.
 */
using System;
using System.IO.Ports;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;
using log4net;
using Siemens.Automation.PMC.Controls;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200
{
  internal class PAC4200DeviceActionFeedbackComposer : DeviceActionFeedbackComposer
  {
    public PAC4200DeviceActionFeedbackComposer( DeviceAction deviceAction ) : base( deviceAction )
    {
    }

    public override void ShowWriteProtectionError()
    {
      String title;
      String message;
      FormatCommunicationMessage( out title, out message );
      // possible PAC4200 addition (not used on PAC1600)
      Tuple<Boolean, String> inputFuncWriteProtectionInfo = DeviceAction.GetWriteProtectedInputs();   // true -> inputs assigned that can't be written by profile 
      // The message built by FormatCommunicationMessage is discarded. When Item1 is true, Item2 is
      // added on a new line below the write-protected-inputs text.
      message = inputFuncWriteProtectionInfo.Item1 ? String.Format("{0}\n{1}", Resource.ErrorMsgWriteProtectedInputs, inputFuncWriteProtectionInfo.Item2) : Resource.ErrorMsgFirmwareWriteProtectionEnabled;
      ShowCommunicationError( title, message, PmcFeedbackBoxButton.OnlineWizardOKDetails );
    }
  }
}
