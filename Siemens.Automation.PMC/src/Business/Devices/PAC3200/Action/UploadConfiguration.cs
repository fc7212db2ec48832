using System;
using System.Reflection;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
   /// <summary>
   /// Reads the device configuration into the project, keeping the project's IP address.
   /// </summary>
   public class UploadConfiguration : PAC3200DeviceAction
   {
      public UploadConfiguration(Device device, string text) : base(device, text)
      {
      }

      private string m_OriginalIPAddress = "";
      private readonly IDeviceActionStrategyFactory m_DeviceActionStrategyFactory = new DeviceActionStrategyFactory();

      public override bool Prepare()
      {
         // The IP address is captured before the upload, because the upload does not read it from
         // the device and FinalizeAction restores it.
         m_OriginalIPAddress = Device.GetEthernetInterface().HostAddress.ToStorageString();
         return base.Prepare();
      }
      protected override bool VerifyAction(string orderNumber, string serialNumber)
      {
         return !(UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber)).Do();
      }

      public override void Execute()
      {
         if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
         {
            logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
         }

         Siemens.Automation.PMC.Protocols.ICommandExecutor iCommandExecutor = Master.GetExecutor(Siemens.Automation.PMC.Protocols.Parameter.RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());
         // One progress step per executor step, e.g. 4 steps gives 25 each.
         double stepValue = Convert.ToDouble(100) / Convert.ToDouble(iCommandExecutor.NumberOfSteps);

         while (iCommandExecutor.Step())
         {
            ProgressBarDialog.PerformStep(stepValue);
         }
         // One extra step after the loop covers the final Step call that returned false.
         ProgressBarDialog.PerformStep(stepValue);

         ProgressBarDialog.SetCurrentProgress(100, "");

         // TCP parameters are applied after reading and before the result status is set.
         m_DeviceActionStrategyFactory.CreateTcpCommunicationParametersSetter(Device).Set(Device);

         if (iCommandExecutor.Result != null)
         {
            Status.SetFromCallStateEnum(iCommandExecutor.Result.Value);
         }
      }

      protected override void FinalizeAction()
      {
         /*
         PAC3200 upload never uploads IP Address from the PAC3200 device. 
         Therefore we manually write back the IP Address loaded already for the temporay PAC3200 instance.

         The following limitation is accepted: It is not possible to 
         change the project IP Address and, in the same upload command, have it resetted to the old value
         instead of having the device IP Address uploaded.
         */
         SetDeviceInterfaceFromProfinet(m_OriginalIPAddress, "Slot1_PROFINET", "Slot1_PluggedModule");

         // Parameters are adjusted before the menu screen range is checked.
         Device.AdjustParameter();

         var deafaultMenuScreen = Device.GetProperty<IProperty>("DeafaultMenuScreen"); // note the invalid PMC spelling!
         // Values above 18 fall back to screen 1.
         if (deafaultMenuScreen.Value.ToInt() > 18)
         {
            deafaultMenuScreen.SetValue(1);
         }

         Device.TriggerParameterSetChanged();
         base.FinalizeAction();

         // Any problem leaves the project marked undefined instead of in sync with the device.
         Device.EditStatus = (Status.IsProblematic) ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
      }

   }
}
