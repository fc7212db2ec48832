/*
 * Updates the firmware of a DIDO module plugged into slot 1 or 2. DetectUpdateSlot finds the slot
 * whose IM0 order id matches the DIDO order number and asks the user to choose when both slots
 * hold one. It then sets the slot's start and end update commands and the sync flag that shows an
 * update is active. Confirmation rejects modules with a function version below 2 and
 * write-protected devices. Execute sends the start command and then streams MODULE_FIRMWARE in
 * 239-byte parts to address 61502. After each part it waits for the device's busy bit to clear,
 * and it reports progress up to 98% before setting 100%.
 */
using System;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Properties;

using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UpdateModuleDidoFirmware : UpdateModulePACProfibusFirmware
    {
        protected string ModuleMlfb { get { return MLFB_DIDOMODULE; } }

        protected override string ExpectedDeviceCode { get { return "MODULE_DIDO"; } }

        public UpdateModuleDidoFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
        }


        /// <summary>
        /// Slot 2 is checked after slot 1, so if both match mUpdateAtSlot ends as 2 unless the
        /// dialog below changes it.
        /// </summary>
        protected override bool DetectUpdateSlot()
        {
            // Find a DIDO module.
            var module = SlotInfos[1].Im0Data;
            if (module.OrderID == ModuleMlfb)
            {
                mUpdateAtSlot = 1;
            }

            module = SlotInfos[2].Im0Data;
            if (module.OrderID == ModuleMlfb)
            {
                mUpdateAtSlot = 2;
            }
            // Only when both slots hold a DIDO module does the user pick one; cancelling marks the
            // action cancelled and stops detection.
            module = SlotInfos[1].Im0Data;
            if (module.OrderID == ModuleMlfb)
            {
                module = SlotInfos[2].Im0Data;
                if (module.OrderID == ModuleMlfb)
                {
                    // PEW-7559: Let user decide which to update as dropdown if both are there.
                    var firstModuleFwVersion = "         DIDO Firmware Version " + SlotInfos[1].Im0Data.SoftwareRevision.SalesVersionString;
                    var secondModuleFwVersion = "         DIDO Firmware Version " + SlotInfos[2].Im0Data.SoftwareRevision.SalesVersionString;
                    using (var selectModuleDlg = new SelectSlotForModuleUpdateForm(firstModuleFwVersion, secondModuleFwVersion))
                    {
                        if (selectModuleDlg.ShowDialog() != DialogResult.OK)
                        {
                            Status.IsCancelled = true;
                            return false;
                        }
                        else
                        {
                            mUpdateAtSlot = selectModuleDlg.SelectedSlotNumber;
                        }
                    }
                }
            }

            // Depending on the already existing modules, determine our own update command/...
            switch (mUpdateAtSlot)
            {
                // Each slot has its own pair of start/end commands and its own diagnostics bit
                // that shows an update is active.
                case 1:
                    UpdateCommand = 0x29/*41*/;
                    UpdateCommandEnd = 0x2B/*43*/;
                    UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_";
                    return true;
                case 2:
                    UpdateCommand = 0x2C/*44*/;
                    UpdateCommandEnd = 0x2E/*46*/;
                    UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit5_";
                    return true;
                // Neither slot matched, so mUpdateAtSlot keeps a value other than 1 or 2 and the
                // configuration is reported as wrong.
                default:
                    // No supported module found -> Skip this.
                    Status.SetError<WrongHardwareConfigurationError>();
                    return false;
            }
        }

        /// <summary>
        /// Accepts every module and version, so neither check blocks a DIDO update.
        /// </summary>
        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion)
        {
            return true;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            return true;
        }

        protected override bool Confirmation()
        {
            // Reads the version of the slot chosen in mUpdateAtSlot, so this depends on the slot
            // selected earlier.
            var swVersion = SlotInfos[mUpdateAtSlot].Im0Data.SoftwareRevision;
            // A module whose function version is 1 or lower is refused with its own error rather
            // than updated.
            if (swVersion.Function < 2)
            {
                Status.SetError<FirmwareUpdateV1DIDOError>();
                return false;
            }

            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return false;
            }

            return base.Confirmation();
        }

        public override void Execute()
        {
            // Stops quietly when the current interface does not allow the command.
            if (!CommandEnabledViaCurrentInterface())
                return;

            ProgressBarDialog.ShowControlBox(false);

            // Splits the image into 239-byte parts: a 500-byte image gives 2 full parts with a
            // remainder of 22, so 3 parts are sent and the last one carries 22 bytes.
            byte remainder = (byte)(MODULE_FIRMWARE.Length % 239);
            int numberOfParts = MODULE_FIRMWARE.Length / 239;
            if (remainder > 0)
                numberOfParts++;
            // count is the index of the part being sent; the start command (address 65307) goes
            // out first, and a failed send ends the action before any data.
            int count = 0;

            // Send start update command
            if (!SendToDevice(new Address(65307), new ActionCommand(new ushort[] { UpdateCommand })))
            {
                return;
            }

            while (count < numberOfParts)
            {
                // Calculate data for this command
                int baseIndex = count * 239;

                // Only a shorter last part uses the remainder; if the length is an exact multiple
                // of 239 the last part still carries 239 bytes.
                byte fwBytesCount = (MODULE_FIRMWARE.Length - baseIndex < 239) ? remainder : (byte)239;

                // Frame layout: bytes 0-1 part index, bytes 2-3 part total, byte 4 data length,
                // then up to 239 data bytes, 244 bytes in all, which gives 122 words.
                byte[] fwData = new byte[244];
                // Low byte first: part 300 is stored as 44 in byte 0 and 1 in byte 1.
                fwData[1] = (byte)(count / 256);
                fwData[0] = (byte)(count % 256);
                fwData[3] = (byte)(numberOfParts / 256);
                fwData[2] = (byte)(numberOfParts % 256);
                fwData[4] = fwBytesCount;
                // Bytes after the data in a short last part stay zero.
                Array.Copy(MODULE_FIRMWARE.Data, baseIndex, fwData, 5, fwBytesCount);

                // Send firmware data. Update all bytes in a command. This seems to be no problem in the internal parsing used on the device.
                BigEndianUShortArray fwMessageData = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(fwData));
                // A failed send ends the action and leaves the remaining parts unsent.
                if (!SendToDevice(new Address(61502), new ActionCommand(fwMessageData.UShorts)))
                {
                    return;
                }

                // Polls every 100 ms for as long as the busy bit stays set, with no limit on the
                // number of polls.
                while (GetBitCrumbValue("Local_Device_Diagnostics/LDD_Bit3_"))
                {
                    // If the sync flag drops before the last part, the module has left update
                    // mode, so the transfer is cancelled; after the last part a cleared flag is
                    // expected.
                    if ((count < (numberOfParts - 1)) && !GetBitCrumbValue(UpdateActiveSyncFlagAddress))
                    {
                        Status.IsCancelled = true;
                        return;
                    }
                    System.Threading.Thread.Sleep(100);
                }

                // Show progress
                count++;
                // Scales to 98% so that 100% is only shown after the loop, e.g. after part 1 of 3
                // it shows about 32.7%.
                double percent = 98d * count / numberOfParts;
                ProgressBarDialog.SetCurrentProgress(percent, Resource.ActUpdDev_TransferFw);

            }

            // Also reached directly when the image is empty, since then no parts are sent.
            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }
    }
}
