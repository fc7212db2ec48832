/*
 * Updates the firmware of a PROFIBUS module in slot 1 or 2 by streaming a module firmware file to
 * the device in fixed-size block writes. DeviceValidation picks the slot and its command codes and
 * prepares password handling. Confirmation lets the user choose and validate a file and then
 * confirm. Execute sends the start command and then every block, waiting on device flags between
 * blocks. FinalizeAction waits on a background thread for the module to restart, sends the end
 * command and compares the module's new version with the file's. MODULE_FIRMWARE, mUpdateAtSlot
 * and the command and flag fields are filled in this order and read by the later steps.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using System;
using System.Linq;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils.Converter;
using Siemens.Automation.PMC.Utils;
using System.Threading;
using System.Security.Cryptography;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UpdateModulePACProfibusFirmware : PAC3220UpdateDeviceAction
    {

        /// <summary>
        /// Diagnostics flag that stays set while the slot's module is in the update; assigned per
        /// slot by DetectUpdateSlot and polled by Execute and DoFinalizeAction.
        /// </summary>
        protected string UpdateActiveSyncFlagAddress;
        protected override string FWVersionInFWFile
        {
            // An empty value here makes DoFinalizeAction treat the update as failed.
            get { return MODULE_FIRMWARE != null ? MODULE_FIRMWARE.SalesVersion.SalesVersionString : ""; }
        }
        protected override string ExpectedDeviceCode
        {
            get
            {
                // ValidateSelectedFile rejects any file whose device code differs from this value,
                // and FinalizeAction derives the module init time from it.
                return "MODULE_PROFIBUS";
            }
        }
        protected override string ConfirmationText
        {
            get
            {
                // Shows the version currently in the chosen slot next to the version in the loaded
                // file, so it needs mUpdateAtSlot and a loaded file.
                return string.Format(Siemens.Automation.PMC.Properties.Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE,
                       SlotInfos[mUpdateAtSlot].Im0Data.SoftwareRevision.SalesVersionString,
                       MODULE_FIRMWARE.SalesVersion.SalesVersionString);
            }
        }

        /// <summary>
        /// Expected module restart time in seconds; DoFinalizeAction divides by it, and it only
        /// runs after FinalizeAction has made the value positive.
        /// </summary>
        int mApproxModulInitTime;
        protected readonly ModuleFirmwareFile MODULE_FIRMWARE = new ModuleFirmwareFile();

        public UpdateModulePACProfibusFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;  // parallel communication during update intentionally disabled
        }


        public void SetFirmwareFile(IFirmwareFileProvider provider)
        {
            // Only the path is taken from the provider; the file is then validated, and the result
            // of that validation is not returned.
            this.mUpdateFilePath = provider.FilePath;
            LoadFirmwareFile();
        }

        protected override void FinalizeAction()
        {
            if (!Status.IsProblematic) // updating device WILL go into problematic state
            {
                // Maps the device code to an init time: 30 s for MODULE_PROFIBUS, 80 s for
                // MODULE_DIDO, otherwise none, in which case waiting and the version read are
                // skipped.
                switch (ExpectedDeviceCode)
                {
                    case "MODULE_DIDO":
                        mApproxModulInitTime = 80;
                        break;
                    case "MODULE_PROFIBUS":
                        mApproxModulInitTime = 30;
                        break;
                    default:
                        mApproxModulInitTime = 0;
                        break;
                }

                if (mApproxModulInitTime > 0)
                {
                    // Cleared before waiting so only the outcome of this wait counts.
                    mFailed = false;
                    WaitForModulInit();
                    GetUpdatedFWVersion();
                }

                // The result dialog appears on timeout or failure, and on success only when the
                // consistency post-check passes.
                if (mTimeout || mFailed || ConsistencyChecker.PostCheck())
                {
                    ShowResultDialog();
                }
            }
            base.FinalizeAction();
        }

        public override bool DeviceValidation()
        {
            // standard validation of protocol and slots from base class
            if (!base.DeviceValidation())
                return false;


            // Here slot detection and the network check come before password preparation.
            if (!DetectUpdateSlot())   // determination of the slot to be updated also within the confirmation request
            {
                return false;
            }

            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return false;
            }

            //get current access protection related parameter values and save them to class variables
            CheckPasswordRequirement();

            if (PasswordProtected)
            {
                if (!new PasswordProtectionHandler(this, true).PrepareExecute())
                {
                    if (!Status.IsCancelled)
                        FeedbackComposer.ShowCommunicationError();
                    Status.SetError<WriteRejectedError>();
                    return false;
                }
            }
            
            return ConsistencyChecker.PreCheck();
        }

        //confirmation request and selection of a firmware file
        protected override bool Confirmation()
        {
            // Each step stops the action on failure: file selection, then package and device-code
            // validation, then general write protection, then the user's confirmation dialog.
            if (!SelectUpdateFile(Siemens.Automation.PMC.Properties.Resource.FileFilterFirmware))
            {
                return false;
            }

            if (!ValidateSelectedFile())
            {
                return false;
            }

            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return false;
            }

            if (!ConfirmationDialog())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Action execution
        /// </summary>
        ///
        public override void Execute()
        {
            if (!CommandEnabledViaCurrentInterface())  // check if device action is running via current (configured) interface
                return;

            ProgressBarDialog.ShowControlBox(false);  // Progress bar is without CloseControlBox

            // Worked example: a 65536-byte image gives 4 chunks of 16384 bytes and 4 × 69 = 276
            // blocks. Each chunk is sent as 68 blocks of 239 bytes (16252) plus one of 132, which
            // together make 16384.
            int iChunckCount = MODULE_FIRMWARE.Length / 16384;  //amount of chuncks
            int iBlockNr = 1;  // current chunck number
            int iBytesTotal = 69 * iChunckCount;  //amount of blocks to send
            int iByteSent = 0;  //amount of blocks already sent

            int iIndexInChunck = 0;  // byte-index in a chunck

            //  sending start command
            if (!(SendToDevice(new Address(65307), new ActionCommand(UpdateCommand))))
            {
                // A failed start command for the chosen slot ends Execute before any data block is
                // sent.
                return;
            }

            // this goes through FW image file in iBytesToWrite steps (239 bytes for FW download) 
            while (iByteSent < iBytesTotal)
            {
                // Chunks are taken from the end of the file backwards: with 65536 bytes, chunk
                // number 1 starts at 49152 and chunk number 4 at 0, each offset by the position
                // inside the chunk.
                int iCurrentPositionInFile = MODULE_FIRMWARE.Length - (iBlockNr * 16384) + iIndexInChunck;
                // 239 bytes while more than 239 remain in the chunk, otherwise the closing 132
                // bytes; at index 16252 exactly 132 remain.
                byte iBytesToWrite = (16384 - iIndexInChunck) > 239 ? (byte)239 : (byte)132;
                // Five-byte header plus up to 239 data bytes. Bytes 0–1 hold the sent-block
                // counter and bytes 2–3 the total, low byte first, so 276 becomes 20, 1; byte 4 is
                // the data length.
                byte[] FWBuffer = new byte[244];   //this will contain header + fw data, complete "message"
                FWBuffer[1] = (byte)(iByteSent / (256));
                FWBuffer[0] = (byte)(iByteSent % 256);
                FWBuffer[3] = (byte)(iBytesTotal / 256);
                FWBuffer[2] = (byte)(iBytesTotal % 256);
                FWBuffer[4] = iBytesToWrite;
                Array.Copy(MODULE_FIRMWARE.Data, iCurrentPositionInFile, FWBuffer, 5, iBytesToWrite);

                //here header + FW data will be sent to device
                BigEndianUShortArray baByteFirmwareArray = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(FWBuffer));
                // The buffer is regrouped into big-endian 16-bit words and written to address
                // 61502; a failed write ends Execute.
                if (!(SendToDevice(new Address(61502), new ActionCommand(((BigEndianUShortArray)baByteFirmwareArray).UShorts))))
                {
                    return;
                }

                // Waits while the block-free flag LDD_Bit3_ is set, polling every 100 ms. If the
                // slot's sync flag drops meanwhile for any block but the last, the action is
                // marked cancelled and Execute returns.
                while (true)
                {
                    if (!(GetBitCrumbValue("Local_Device_Diagnostics/LDD_Bit3_")))
                    {
                        break;
                    }

                    else
                    {
                        if (iByteSent < iBytesTotal - 1)
                        {
                            if (!(GetBitCrumbValue(UpdateActiveSyncFlagAddress)))
                            {
                                Status.IsCancelled = true;
                                return;
                            }
                        }

                        Thread.Sleep(100);
                     }

                }

                // After 69 steps the index passes 16384 (69 × 239 = 16491), so it resets and the
                // next chunk toward the start of the file is used.
                iIndexInChunck += 239;   //number of bytes per block without header
                if (iIndexInChunck > 16384)
                {
                    iIndexInChunck = 0;
                    iBlockNr += 1;
                }

                iByteSent += 1;     // counter of sent blocks
                // The transfer fills 98% of the bar, so 138 of 276 blocks shows 49%; the value 100
                // is only set after the loop.
                double fProgressPercent = 98.0 * iByteSent / iBytesTotal; //number of sent blocks in %
                ProgressBarDialog.SetCurrentProgress(fProgressPercent, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
            }
            // Progress bar set to finished
            ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
        }

        protected override bool DetectUpdateSlot()
        {
            // Slot 2 is checked last, so if both slots hold a matching module, slot 2 is used;
            // both recognised order IDs are handled alike.
            if (SlotInfos[1].Im0Data.OrderID == MLFB_PROFIBUSMODULE || SlotInfos[1].Im0Data.OrderID == MLFB_PROFIBUSMODULE_V4_0)
            {
                mUpdateAtSlot = 1;
            }

            if (SlotInfos[2].Im0Data.OrderID == MLFB_PROFIBUSMODULE || SlotInfos[2].Im0Data.OrderID == MLFB_PROFIBUSMODULE_V4_0)
            {
                mUpdateAtSlot = 2;
            }

            // Any slot value other than 1 or 2 is reported as a wrong hardware configuration.
            switch (mUpdateAtSlot)
            {
                case 1:
                    {
                        UpdateCommand = 41;
                        UpdateCommandEnd = 43;
                        UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_";
                        return true;
                    }
                case 2:
                    {
                        UpdateCommand = 44;
                        UpdateCommandEnd = 46;
                        UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit5_";
                        return true;
                    }
                default:
                    {
                        Status.SetError<WrongHardwareConfigurationError>();
                        return false;
                    }
            }
        }

        /// <summary>
        /// Both overrides return true, so the base class's version checks never reject this update.
        /// </summary>
        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion)
        {
            return true;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            return true;
        }

        protected override bool LoadFirmwareFile()
        {
            return ValidateSelectedFile();
        }

        protected bool ValidateSelectedFile()
        {
            // A file must pass the firmware file's own validation and also carry the expected
            // device code; either failure is reported as a wrong update package.
            if (!MODULE_FIRMWARE.Validate(mUpdateFilePath))
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            if (MODULE_FIRMWARE.MDeviceCode != ExpectedDeviceCode)
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            return true;
        }

        protected override void WaitForModulInit()
        {
            // The progress dialog runs modally on the calling thread while a background thread
            // polls the device and closes the dialog when done; the cultures are copied so
            // resource texts match the UI.
            PercentageProgressBar progressBar = new PercentageProgressBar(Siemens.Automation.PMC.Properties.Resource.ActUpdModulStillInitializingDialog, ProgressBarUpdateMode.Manual, 0, 100, this);
            progressBar.SetCurrentProgress(0,Siemens.Automation.PMC.Properties.Resource.ActUpdModulStillInitializing);
            progressBar.ShowControlBox(false);

            Thread thrd = new Thread(DoFinalizeAction);
            thrd.CurrentCulture = Application.CurrentCulture;
            thrd.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thrd.IsBackground = true;
            thrd.Start(progressBar);
            progressBar.ShowDialog();
        }

        protected void DoFinalizeAction(object context)
        {
            IPercentageProgressBar progressBar = (IPercentageProgressBar)context;

            bool finished = false;
            int estimatedRemainingInitTime = mApproxModulInitTime;
            // Each loop step waits about one second, so the limit is in seconds: with a 30 s init
            // time the worker gives up after 30 + 60 = 90 steps, sets mTimeout, clears the new
            // slot information and aborts the dialog.
            int timeLimit = 30 + mApproxModulInitTime * 2;
            while (!finished)
            {
                Sleep.Instance.Wait(1000);
                if (estimatedRemainingInitTime > 0)
                {
                    estimatedRemainingInitTime--;
                }
                timeLimit--;
                if (timeLimit <= 0)
                {
                    mTimeout = true;
                    mNewSlotInfo = null;
                    progressBar.Close(DialogResult.Abort);
                    return;
                }

                // Progress counts down the estimate, so after 10 of 30 s it shows 33.3%, and it
                // stays at 100% once the estimate runs out.
                progressBar.SetCurrentProgress((double)((mApproxModulInitTime - estimatedRemainingInitTime) * 100) / mApproxModulInitTime,
                                                Siemens.Automation.PMC.Properties.Resource.ActUpdModulStillInitializing);
                finished = !GetBitCrumbValue(UpdateActiveSyncFlagAddress);  // false, wenn updated daten da sind
            }

            // For DIDO and PROFIBUS modules the end command is sent and the slots are read again;
            // a failed send marks the update failed and aborts the dialog.
            mNewSlotInfo = GetSlotOccupancy();

            if (mNewSlotInfo[mUpdateAtSlot].ModuleType == ModuleTypeEnum.Didomodul || mNewSlotInfo[mUpdateAtSlot].ModuleType == ModuleTypeEnum.ProfibusModule)
            {
                if (!SendToDevice(new Address(65307), new ActionCommand(UpdateCommandEnd)))
                {
                    mFailed = true;
                    progressBar.Close(DialogResult.Abort);
                    return;
                }
                mNewSlotInfo = GetSlotOccupancy();
            }

            // The update counts as failed when the file has no version, or when the slot now
            // reports a sales version that differs from the file's.
            if (string.IsNullOrEmpty(FWVersionInFWFile) || mNewSlotInfo[mUpdateAtSlot].Im0Data.SoftwareRevision.SalesVersionString != FWVersionInFWFile)
            {
                mFailed = true;
            }

            progressBar.SetCurrentProgress(100,Siemens.Automation.PMC.Properties.Resource.ActUpdModulStillInitializing);
            progressBar.Close(DialogResult.OK);
        }
    }
}
