/*
 * Updates the firmware of a PROFIBUS module in a PAC3200 by writing the firmware file in
 * fixed-size packets. Confirmation checks the network, lets the user pick the file, validates it
 * and its device code, reads the module's identification from Slot1_ModuleInfo and checks its
 * order number, then asks for confirmation. Execute sends a start command and then each packet,
 * waiting on diagnostic bits after every packet before it sends the next. moduleFirmwareFile and
 * mIMData are shared between these steps, so the file must be loaded, by Confirmation or
 * SetFirmwareFile, before Execute runs.
 */
using System;
using System.IO;
using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
   public class UpdateModulePACProfibusFirmware : PAC3200UpdateDeviceAction
   {
      public UpdateModulePACProfibusFirmware(Device device, string actionText) : base(device, actionText)
      {
         IsOtherCommunicationAllowedOnMaster = false;
      }

      public void SetFirmwareFile(IFirmwareFileProvider provider)
      {
         mUpdateFilePath = provider.FilePath;
         LoadFirmwareFile();
      }

      protected  override string ExpectedDeviceCode
      {
         get { return "MODULE_PROFIBUS"; }
      }

      #region overrides

      public override bool DeviceValidation()
      {
         return base.DeviceValidation() && ConsistencyChecker.PreCheck();
      }

      protected override string ConfirmationText
      {
         get
         {
            return String.Format(Siemens.Automation.PMC.Properties.Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE,
               mIMData.SoftwareRevision.SalesVersionString, moduleFirmwareFile.SalesVersion.SalesVersionString);
         }
      }


      protected override bool Confirmation()
      {
         if (!IsInternalNetwork())
         {
            Status.SetError<DeviceActionError.WriteRejectedError>();
            return false;
         }
         if (!SelectUpdateFile("Firmware File", ""))
         {
            return false;
         }

         // Validate Firmware File
         if (!moduleFirmwareFile.Validate(mUpdateFilePath))
         {
            Status.SetError<DeviceActionError.WrongUpdatePackageError>();
            return false;
         }

         // Check for wrong device type
         if (moduleFirmwareFile.MDeviceCode != ExpectedDeviceCode)
         {
            Status.SetError<DeviceActionError.WrongUpdatePackageError>();
            return false;
         }
         // The identification read here is used by CheckModuleMLFB and by ConfirmationText, so it
         // must come before both.
         mIMData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot1_ModuleInfo"));

         if (!CheckModuleMLFB())
         {
            return false;
         }
         return ConfirmationDialog();
      }

      public override void Execute()
      {
         if (!CommandEnabledViaCurrentInterface())
         {
            return;
         }

         ProgressBarDialog.ShowControlBox(false);

         // The file is handled in 16384-byte data blocks of 69 packets each: 68 packets of 239
         // bytes plus one of 132, since 68 * 239 + 132 = 16384. A 32768-byte file gives 2 blocks
         // and 138 packets.
         int numDataBlocks = moduleFirmwareFile.Length/16384;
         int currentBlock = 1;
         int blocks = numDataBlocks*69; // 69 = Blocks per FW Data (maximum value) 
         int numWrittenBlocks = 0;
         int resersCount = 0;

         // This command must succeed before any packet is sent; on failure the method sets an
         // error status and returns.
         var returnvalue = Master.WriteSingleRegister((new Address(65307)), (new ActionCommand(41)));
         if (returnvalue.CallState != CallStateEnum.Finished)
         {
            Status.SetError<DeviceActionError.TimeoutError>();
            ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Interrupted);
            return;
         }

         while (numWrittenBlocks < blocks)
         {
            // Blocks are read from the end of the file toward its start: with 32768 bytes, block 1
            // starts at offset 16384 and block 2 at offset 0, plus the bytes already sent in the
            // current block.
            var restData = moduleFirmwareFile.Length - currentBlock*16384 + resersCount;
            // A packet carries 239 bytes while more than 239 bytes remain in the block; the last
            // packet of a block carries the remaining 132.
            var byPacketDataSize = 16384 - resersCount > 239 ? (byte) 239 : (byte) 132;

            // Each packet has a five-byte header: the packet index and the packet total, both low
            // byte first, then the payload size. The buffer is always sized for a full 239-byte
            // payload.
            var fwPacket = new byte[239 + 5];
            fwPacket[1] = (byte) (numWrittenBlocks/256);
            fwPacket[0] = (byte) (numWrittenBlocks%256);
            fwPacket[3] = (byte) (blocks/256);
            fwPacket[2] = (byte) (blocks%256);
            fwPacket[4] = byPacketDataSize;

            Array.Copy(moduleFirmwareFile.Data, restData, fwPacket, 5, byPacketDataSize);

            // The packet bytes are packed into big-endian registers and written to one fixed
            // register address.
            var modbusMessage = Utils.Converter.BigEndianConverter.ToBigEndianUShortArray(new Utils.Converter.BigEndianByteArray(fwPacket));
            var answer = Master.WriteMultipleRegisters((new Address(0xF03E)), (new ActionCommand(modbusMessage.UShorts)));
            if (answer.CallState != CallStateEnum.Finished)
            {
               Status.SetError<DeviceActionError.TimeoutError>();
               ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Interrupted);
               return;
            }

            // After each packet the code polls every 100 ms until LDD_Bit3_step7 clears; while
            // that bit is set and this is not the last packet, a cleared LDD_Bit2_step7 cancels
            // the update.
            while (true)
            {
               //Poll Reserve Bit Address
               if (!GetBitCrumbValue("Local_Device_Diagnostics/LDD_Bit3_step7"))
               {
                  break;
               }

               //Check Reserve Bit to release Buffer
               if (numWrittenBlocks < blocks - 1 && !GetBitCrumbValue("Local_Device_Diagnostics/LDD_Bit2_step7"))
               {
                  Status.IsCancelled = true;
                  return;
               }

               Thread.Sleep(100);
            }

            // After 69 packets the count goes past 16384 (69 * 239 = 16491), so it resets to zero
            // and the next block begins.
            resersCount = resersCount + 239;
            if (resersCount > 16384)
            {
               resersCount = 0;
               currentBlock++;
            }
            numWrittenBlocks++;

            // Progress counts the packets sent: 69 of 138 gives 50 percent.
            double dblTmpProgress = (100.0*numWrittenBlocks)/blocks;
            ProgressBarDialog.SetCurrentProgress(dblTmpProgress, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
         }

         ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
      }

      protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion)
      {
         // Any module type and any firmware version is accepted here, so these base checks never
         // stop this update.
         return true;
      }

      protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
      {
         return true;
      }


      protected override bool LoadFirmwareFile()
      {
         // With no path set, the FilePath property is used; the result only says whether the file
         // validates, without the device code check that Confirmation adds.
         if (mUpdateFilePath.IsNullOrEmpty())
         {
            mUpdateFilePath = FilePath;
         }
         return (moduleFirmwareFile.Validate(mUpdateFilePath));
      }

      protected virtual bool CheckModuleMLFB()
      {
         // PROFIBUS Modul (D = 8; V4.0) wird als PROFIBUS anerkannt
         if (mIMData.OrderID != MLFB_PROFIBUSMODULE && mIMData.OrderID != MLFB_PROFIBUSMODULE_V4_0)
         {
            Status.SetError<DeviceActionError.WrongHardwareConfigurationError>();
            return false;
         }

         return true;
      }

      #endregion

      protected IMData mIMData;
      private readonly ModuleFirmwareFile moduleFirmwareFile = new ModuleFirmwareFile();
   }
}
