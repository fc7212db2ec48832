/*
 * Updates the language pack of a PAC3200 device. DeviceValidation checks the type, variant,
 * PROFINET slot modules, network and consistency. Confirmation then checks access, lets the user
 * pick a file, loads it and asks for confirmation with a text that reads the device's current
 * revision. Execute compares the device's acceptance code with the file's, then writes the pack
 * block by block to one Modbus register address and updates progress after each block. The loaded
 * file in languagePack is shared, so LoadFirmwareFile must run before ConfirmationText and
 * Execute.
 */
using System;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
   public class UpdateLanguagePack : PAC3200UpdateDeviceAction
   {
      public UpdateLanguagePack(Device device, string actionText) : base(device, actionText)
      {
         IsOtherCommunicationAllowedOnMaster = false;
         CommunicationSetupSteps = 2;
      }

      public override bool DeviceValidation()
      {
         IMData imData;
         if (!CheckDeviceType("PAC3200", out imData))
         {
            return false;
         }
         if (!CheckVariant(imData.OrderID))
         {
            return false;
         }
         int slotIndex;
         if (!CheckProfinetSlotModuleValidation(out slotIndex))
         {
            return false;
         }
         if (!IsInternalNetwork())
         {
            Status.SetError<DeviceActionError.WriteRejectedError>();
            return false;
         }
         return ConsistencyChecker.PreCheck();
      }

      protected override bool  Confirmation()
      {
         if (!CheckDeviceAccessible())
         {
            return false;
         }
         if (!SelectUpdateFile("Language Pack File", ""))
         {
            return false;
         }
         if (!LoadFirmwareFile())
         {
            return false;
         }
         return ConfirmationDialog();
      }

      protected override bool LoadFirmwareFile()
      {
         // A new LanguagePackFile is built on every load, so a failed load does not leave an older
         // file in place; the pack must validate and must name PAC3200 as its device code.
         languagePack = new LanguagePackFile();
         if (!languagePack.Validate(mUpdateFilePath) || languagePack.MDeviceCode != "PAC3200")
         {
            Status.SetError<DeviceActionError.WrongUpdatePackageError>();
            return false;
         }
         return true;
      }

      protected override string SuccessfullyFinishedMessage
      {
         get { return Siemens.Automation.PMC.Properties.Resource.ActUpdDevLanguagePack_Finished_Success; }
      }

      protected override string TimeoutFinishedMessage
      {
         get { return Siemens.Automation.PMC.Properties.Resource.ActUpdDevLanguagePack_Finished_Timeout; }
      }

      protected override string ConfirmationText
      {
         get
         {
            ushort[] arr;
            var deviceProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LanguagePackRevision");

            // if configuration is changed we cannot ensure the address of the property is still correct
            if (!ReceiveFromDevice(deviceProperty, out arr))
            {
               Status.SetError<DeviceActionError.NetworkBrokenError>();
               return string.Empty;
            }

            // The text shows the device's revision, converted from the registers, next to the
            // sales version of the loaded pack.
            return string.Format(Siemens.Automation.PMC.Properties.Resource.ActUpdDevLanguagePack_Confirm_Format_CAT_MESSAGE, TransportValueConverter.TransportValueToVersion(arr), languagePack.SalesVersion.SalesVersionString);
         }
      }

      public override void Execute()
      {
         if (!CommandEnabledViaCurrentInterface())
         {
            return;
         }

         // wait until the prompt is visible
         Thread.Sleep(300);

         ProgressBarDialog.ShowControlBox(false);
         // The block count comes from the pack length; the loop below moves the data offset on by
         // 64 for each block.
         var ushBlocksToWrite = GetNumberOfLpDataBlocks(languagePack.Length);

         var reponse = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>("LanguageAcceptanceCode"));
         if (reponse.CallState != CallStateEnum.Finished)
         {
            Status.SetFromCallStateEnum(reponse.CallState);
            return;
         }

         // Only the second register of the acceptance-code read is compared with the pack's code;
         // a mismatch stops the action before any block is written.
         if (languagePack.AcceptanceCode != reponse.Result[1])
         {
            Status.SetError<DeviceActionError.WrongUpdatePackageError>();
            return;
         }

         if (logger.IsInfoEnabled)
         {
            var logInfo = new StringBuilder("LanguageUpdate: blocks to write: ");
            logInfo.Append(ushBlocksToWrite);
            logger.Info(logInfo.ToString());
         }

         ushort ushCurrentBlock = 0;
         var ushOffset = 0;
         for (; ushCurrentBlock < ushBlocksToWrite; ushCurrentBlock++)
         {
            // Each block is built from the total count, its index and the current offset into the
            // pack data.
            var transportableData = CreateLpDataBlock(ushBlocksToWrite, ushCurrentBlock, ushOffset, languagePack.Data);

            if (logger.IsInfoEnabled)
            {
               var logInfo = new StringBuilder("LanguageUpdate: writing block #");
               logInfo.Append(ushCurrentBlock + 1);
               logInfo.Append(" of ");
               logInfo.Append(ushBlocksToWrite);
               logInfo.Append(" blocks.");
               logger.Info(logInfo.ToString());
            }

            // Every block is written to the same register address; only the data built for it
            // changes.
            const ushort ushModbusAddress = 61802;

            var answer = Master.WriteMultipleRegisters((new Address(ushModbusAddress)), new ActionCommand(transportableData));
            // If a block's write does not finish, the transfer ends with the status taken from
            // that call state, and the later blocks are not sent.
            if (answer.CallState != CallStateEnum.Finished)
            {
               Status.SetFromCallStateEnum(answer.CallState);
               return;
            }

            // Progress is computed before the current block is counted: with 10 blocks the last
            // one shows 90.0, and the 100 set after the loop completes the bar.
            var dblTmpProgress = 100.0 * ushCurrentBlock / ushBlocksToWrite;
            ProgressBarDialog.SetCurrentProgress(dblTmpProgress, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferLp);

            if (logger.IsInfoEnabled)
            {
               var logInfo = new StringBuilder("LanguageUpdate: Current block #");
               logInfo.Append(ushCurrentBlock + 1);
               logInfo.Append(" call state: ");
               logInfo.Append(Enum.GetName(typeof (CallStateEnum), answer.CallState));
               logger.Info(logInfo.ToString());
            }

            ushOffset = ushOffset + 64;
         }

         ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
      }

      private LanguagePackFile languagePack;
   }
}
