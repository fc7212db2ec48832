/*
 * A TD device action that uploads the configuration by passing Execute and FinalizeAction on to an
 * UploadConfigurationStrategy. The strategy is built in the constructor and holds this action and
 * the class logger.
 */
using System;
using System.Net.Mime;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
   public class UploadConfiguration : TDDeviceAction
   {
      public UploadConfiguration(Device device, string actionText)
         : base(device, actionText)
      {
         // Uses the static logger, which is set up when the class is initialized, so it is ready
         // before any instance runs.
         uploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
      }

      protected override bool VerifyAction(string orderNumber, string serialNumber)
      {
         // Negates the result of VerifyUpload(...).Do(), so this returns true exactly when Do()
         // returns false.
         return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
      }

      public override void Execute()
      {
         uploadConfigurationStrategy.Execute();
      }

      protected override void FinalizeAction()
      {
         // The strategy finalizes its own work first, and only then does the base action run its
         // finalization.
         uploadConfigurationStrategy.FinalizeAction();
         base.FinalizeAction();
      }

      private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
      private readonly DeviceActionStrategy uploadConfigurationStrategy;
   }
}
