/*
 * Switches the device's active tariff. Confirmation runs first: it stops if there is no write
 * access, reads the first input's function setting from the device and shows an error if it is 3,
 * then asks the user for a tariff on the main thread and falls through to the standard
 * confirmation. Execute then sends one command to address 0x4200, choosing the value from what the
 * dialog returned.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC1600.Action
{
   public class TariffSwitch : PAC1600DeviceAction
   {
      private bool Tariff1;
      private bool Tariff2;

      public TariffSwitch(Device device, string actionText) : base(device, actionText) 
      {
         DisableProgressBar = true;
      }

      protected override bool Confirmation()
      {
         if (!TariffSwitchPossible())
         {
            Status.IsCancelled = true;
            return false;
         }
        
         // Starts as Cancel, so any result other than OK from the dialog cancels the action.
         System.Windows.Forms.DialogResult dlgResult = System.Windows.Forms.DialogResult.Cancel;
         DoInMainThread(() =>
         {
            TariffSwitchPAC1600Dialog dialog = new TariffSwitchPAC1600Dialog();
            dlgResult = dialog.ShowDialog();
            Tariff1 = dialog.Tariff1;
            Tariff2 = dialog.Tariff2;                
         });

         if (dlgResult != System.Windows.Forms.DialogResult.OK)
         {
            Status.IsCancelled = true;           
            return false;
         }
         return base.StandardConfirmation();
      }

      public override void Execute()
      {
         ushort tariffAddr = 0x4200;
         // Only Tariff1 is checked: any other dialog outcome, including neither tariff ticked,
         // sends 2.
         ushort tariffSwitch = Tariff1 ? (ushort) 1 : (ushort) 2;
         ProgressBarDialog.PerformStep(50);
         SendToDevice(new Address(tariffAddr), new ActionCommand(tariffSwitch));   
         ProgressBarDialog.PerformStep(50);    
      }

      private bool TariffSwitchPossible()
      {        
         //no write access => don't even read current input configuration 
         if (NoWriteAccess) 
         {
            return false;
         }

         IDeviceProperty property = (IDeviceProperty)Device.ParameterSetProperties.Get<IDeviceProperty>("INP1InputFunction").GetShadow();
         ushort[] content;
         // A failed read makes the switch count as impossible, and Confirmation cancels without
         // showing a message.
         if (!ReceiveFromDevice(property, out content))
         {
            return false;
         }
         // Loading the received words into TransportValue is what lets property.Value reflect the
         // device's current setting for the check below.
         property.TransportValue = content;
         //variant tariff switching possible
         if (property.Value.ToUInt() == 3)
         {
            //show error message in main thread
            DoInMainThread (() =>
            {
               FeedbackHandler.Show(Resource.ErrorMsgTariffSwitchNotPossible_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Error);
            });
            return false;
         }
         return true;
      }
   }
}
