/*
 * Updates the firmware of a DIDO module plugged into slot 1 or 2. DetectUpdateSlot picks the slot
 * by comparing each slot's order ID with the module's MLFB, asks the user when both slots match,
 * and sets the slot-specific start command and sync flag. Confirmation rejects modules whose
 * firmware function revision is below 2. Execute sends the start command, then transfers the
 * firmware in chunks of up to 239 bytes, and after each chunk waits while diagnostics bit
 * LDD_Bit3_ is set.
 */
using Siemens.Automation.PMC.Controls;
using System;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class UpdateModuleDidoFirmware : UpdateModulePACProfibusFirmware
    {

        protected string ModuleMlfb { get { return MLFB_DIDOMODULE; } }

        protected override string ExpectedDeviceCode
        {
            get { return "MODULE_DIDO"; }
        }

        public UpdateModuleDidoFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
        }

        /// <summary>
        /// Slot 2 overrides slot 1 when both match, and that case then goes to the user's choice.
        /// If neither slot matches, mUpdateAtSlot keeps its earlier value, and any value other than
        /// 1 or 2 ends with a hardware configuration error.
        /// </summary>
        protected override bool DetectUpdateSlot()
        {
            IMData data = SlotInfos[1].Im0Data;

            if (data.OrderID == ModuleMlfb) //module currently plugged in slot 1
            {
                mUpdateAtSlot = 1;
            }

            data = SlotInfos[2].Im0Data;

            if (data.OrderID == ModuleMlfb) //module currently plugged in slot 2
            {
                mUpdateAtSlot = 2;
            }

            data = SlotInfos[1].Im0Data;
            if (data.OrderID == ModuleMlfb)
            {
                data = SlotInfos[2].Im0Data;
                if (data.OrderID == ModuleMlfb)
                {
                    //modules in both slots are DIDO --> ask the user which one to be updated.
                    String infoText1 = "         DIDO Firmware Version " + SlotInfos[1].Im0Data.SoftwareRevision.SalesVersionString;
                    String infoText2 = "         DIDO Firmware Version " + SlotInfos[2].Im0Data.SoftwareRevision.SalesVersionString;

                    using (SelectSlotForModuleUpdateForm selForm = new SelectSlotForModuleUpdateForm(infoText1, infoText2))
                    {
                        if (selForm.ShowDialog() == DialogResult.OK)
                        {
                            mUpdateAtSlot = selForm.SelectedSlotNumber;
                        }
                        else
                        {
                            // Closing the selection without OK cancels the whole update.
                            Status.IsCancelled = true;
                            return false;
                        }
                    }
                }
            }

            switch (mUpdateAtSlot)
            {
                case 1:
                    UpdateCommand = 0x29;
                    UpdateCommandEnd = 0x2B;
                    UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_";
                    break;
                case 2:
                    UpdateCommand = 0x2C;
                    UpdateCommandEnd = 0x2E;
                    UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit5_";
                    break;
                default:
                    Status.SetError<WrongHardwareConfigurationError>();
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts every slot type and version; CheckFirmware below accepts every firmware version
        /// in the same way.
        /// </summary>
        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, String deviceSWVersion)
        {
            return true;
        }

        protected override bool CheckFirmware(String currentFwVersion, DeviceValidationQuestion question)
        {
            return true;
        }

        protected override bool Confirmation()
        {

            // Reads the data of the slot chosen by DetectUpdateSlot; a function revision of 0 or 1
            // stops the update with its own error before the base checks run.
            var data = SlotInfos[mUpdateAtSlot].Im0Data;
            if (data.SoftwareRevision.Function < 2)
            {
                Status.SetError<FirmwareUpdateV1DIDOError>();
                return false;
            }

            return base.Confirmation();
        }

        public override void Execute()
        {
            // Over a non-PROFINET link the command must also be enabled on the current interface.
            if (!Device.Handle.Communication.IsProfinet && !CommandEnabledViaCurrentInterface())
            {
                return;
            }

            ProgressBarDialog.ShowControlBox(false);

            // Example: 1000 firmware bytes give 4 full chunks of 239 and a remainder of 44, so
            // loopCount is 5 and the last chunk carries 44 bytes. If the length is a multiple of
            // 239, the remainder is 0 and every chunk is full.
            byte fSCountPerSendHigh = (byte)(MODULE_FIRMWARE.Length % 239);
            int loopCount = MODULE_FIRMWARE.Length / 239;
            if (fSCountPerSendHigh > 0)
                loopCount++;
            int i = 0;

            if (!SendToDevice(new Address(65307), new ActionCommand(UpdateCommand)))
                return;

            while (i < loopCount)
            {
                int start = i * 239;

                byte fSSendCount = (byte)((MODULE_FIRMWARE.Length - (i * 239)) >= 239 ? 239 : fSCountPerSendHigh);
                // Frame layout: bytes 0-1 hold the chunk index and bytes 2-3 the chunk count, each
                // low byte first; byte 4 holds the data length and bytes 5-243 hold up to 239 data
                // bytes. Unused bytes stay 0.
                byte[] shortData = new byte[244];

                shortData[1] = (byte)(i / 256);
                shortData[0] = (byte)(i % 256);
                shortData[3] = (byte)(loopCount / 256);
                shortData[2] = (byte)(loopCount % 256);
                shortData[4] = fSSendCount;
                Array.Copy(MODULE_FIRMWARE.Data, start, shortData, 5, fSSendCount);

                BigEndianByteArray polled = new BigEndianByteArray(shortData);
                // The 244 bytes become 122 big-endian 16-bit words for the write.
                BigEndianUShortArray pxmArray = BigEndianConverter.ToBigEndianUShortArray(polled);

                if (!SendToDevice(new Address(61502), new ActionCommand(pxmArray.UShorts)))
                {
                    return;
                }

                // Polls every 100 ms while LDD_Bit3_ is set. For every chunk but the last, a
                // cleared sync flag for the slot is treated as an abort, so the update is
                // cancelled.
                while (GetBitCrumbValue("Local_Device_Diagnostics/LDD_Bit3_"))
                {
                    if (i < loopCount - 1)
                    {
                        if (!GetBitCrumbValue(UpdateActiveSyncFlagAddress))
                        {
                            Status.IsCancelled = true;
                            return;
                        }
                    }

                    System.Threading.Thread.Sleep(100);
                }

                i++;

                // The transfer fills the bar up to 98, e.g. after chunk 2 of 5 it reads 39.2; 100
                // is set only after the last chunk.
                double step = i * 98.0 / loopCount;
                ProgressBarDialog.SetCurrentProgress(step, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);

            }
            ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
        }
    }
}
