/*
 * Uploads a language pack file to a PAC3100 over Modbus. Confirmation asks for a .bin file,
 * LoadFirmwareFile validates it into the languagePack field, the device's current language pack
 * revision is read, and the user confirms the change. Execute then checks the network, reads an
 * acceptance register and writes the pack in 64-byte blocks to one fixed register address while
 * updating the progress dialog. FinalizeAction shows a success message only if no step left Status
 * problematic, and Execute relies on languagePack having been loaded by the earlier steps.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    /// <summary>
    /// Action for uploading a new language pack to the PAC3100 device
    /// </summary>
    [UsedImplicitly]
    public class UpdateLanguagePack : PAC3100DeviceAction
    {
        /// <summary>
        /// Gets a value indicating whether the action is stoppable.
        /// </summary>
        /// <value>
        /// always false.
        /// </value>
        public override bool IsStoppable => false;

        /// <summary>
        /// Set by LoadFirmwareFile and read by Confirmation and Execute; it stays null until a file
        /// has been loaded.
        /// </summary>
        private LanguagePackFile languagePack;
        /// <summary>
        /// Path handed to the validator; it is filled by the file selection and replaced by
        /// FilePath whenever FilePath is not null.
        /// </summary>
        private string updateFilePath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateLanguagePack"/> class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public UpdateLanguagePack([NotNull] Device device, [NotNull] string actionText) : base(device, actionText)
        {
            // The transfer runs with other communication on the master disallowed.
            IsOtherCommunicationAllowedOnMaster = false;
        }


        /// <summary>
        /// Accepts every device firmware; the language pack itself is validated when it is loaded.
        /// </summary>
        protected override bool CheckFirmware(string currentFwVersion, [CanBeNull] DeviceValidationQuestion question)
        {
            return true;
        }

        /// <summary>
        /// Confirms the action.
        /// </summary>
        /// <returns></returns>
        protected override bool Confirmation()
        {
        	updateFilePath = FilePath;
        	// Returns false without setting an error when no file is chosen, which ends the
        	// confirmation.
        	if (!SelectUpdateFile(Resource.FileFilterLanguagePack, "", out updateFilePath, "bin", " (*.bin) | *.bin")) return false;

            // An invalid pack has already set WrongUpdatePackageError inside LoadFirmwareFile, so
            // only the return is needed here.
            if(!LoadFirmwareFile())
            {
                return false;
            }

            // Check the device firmware version with the action file firmware version
            // Read the language pack revision (device firmware version)
            Protocols.IAddress languagePackRevision = Device.ParameterSetProperties.Get<Protocols.IAddress>("LanguagePackRevision");
            UInt16[] modbusData;
            // If the revision can't be read, the network error is set and the user is never asked.
            if (!ReceiveFromDevice(languagePackRevision, out modbusData))
            {
                Status.SetError<NetworkBrokenError>();
                return false;
            }
            // The message shows the revision currently on the device, converted from the register
            // words, beside the sales version of the selected pack.
            DialogResult dialogResult = MessageBox.Show(string.Format(Resource.ActUpdDevLanguagePack_Confirm_Format_CAT_MESSAGE, 
                                                                      TransportValueConverter.TransportValueToVersion(modbusData), 
                                                                      languagePack.SalesVersion.SalesVersionString), 
                                                        Text, 
                                                        MessageBoxButtons.YesNo, 
                                                        MessageBoxIcon.Question);
            // Answering No marks the action as cancelled rather than failed, and false is
            // returned.
            if (dialogResult != DialogResult.Yes)
            {
                Status.IsCancelled = true;
            }
            return dialogResult == DialogResult.Yes;
        }

        /// <summary>
        /// Loads the firmware file and validates it.
        /// </summary>
        protected override bool LoadFirmwareFile()
        {
            if (FilePath != null)
            {
                updateFilePath = FilePath;
            }

            languagePack = new LanguagePackFile();
            // A failed validation and a pack built for another device code both end in
            // WrongUpdatePackageError; the second argument is passed as null.
            if (!languagePack.Validate(updateFilePath, null) || languagePack.MDeviceCode != "PAC3100")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute()
        {
            // Nothing is written unless IsInternalNetwork holds; otherwise the write is rejected.
            if(!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return;
            }

            // The dialog's control box is hidden, which matches IsStoppable being false.
            ProgressBarDialog.ShowControlBox(false);

            // The block count is derived from the pack length by PacDeviceAction; each block
            // covers 64 bytes, since byteOffset advances by 64 per block.
            ushort numberOfLpDataBlocks = PacDeviceAction.GetNumberOfLpDataBlocks(languagePack.Data.Length);

            // Only the call state of this read is used; a problematic state ends Execute before
            // any block is written.
            IModbusResponseWithData<ushort[]> responsePrepareLi =
                Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<Protocols.IAddress>("LanguageAcceptanceCode"));
            Status.SetFromCallStateEnum(responsePrepareLi.CallState);
            if (Status.IsProblematic)
            {
                return;
            }

            //Logging information
            if (logger.IsInfoEnabled)
            {
                StringBuilder logText = new StringBuilder("LanguageUpdate: blocks to write: ");
                logText.Append(numberOfLpDataBlocks);
                logger.Info(logText.ToString());
            }


            // Write loop
            ushort block = 0;
            int byteOffset = 0;
            while (block < numberOfLpDataBlocks)
            {
                // Builds the register payload for the current block from the pack data, starting
                // at byteOffset.
                var modbusDataLi = PacDeviceAction.CreateLpDataBlock(numberOfLpDataBlocks, block, byteOffset, languagePack.Data);

                //Logging information
                if (logger.IsInfoEnabled)
                {
                    StringBuilder logText = new StringBuilder("LanguageUpdate: writing block #");
                    logText.Append(block + 1);
                    logText.Append(" of ");
                    logText.Append(numberOfLpDataBlocks);
                    logText.Append(" blocks.");
                    logger.Info(logText.ToString());
                }

                // Every block goes to the same fixed register address.
                IModbusResponse responseLi = Master.WriteMultipleRegisters(new Protocols.Address(61802), new Protocols.ActionCommand(modbusDataLi));
                // Any state other than Finished is reported as a timeout, and the remaining blocks
                // are not sent.
                if(responseLi.CallState != CallStateEnum.Finished)
                {
                    Status.SetError<TimeoutError>();
                    return;
                }

                //Show the progress
                double progress = (100.0 * block) / numberOfLpDataBlocks;
                // Progress is computed before block is incremented, so it reflects the blocks
                // finished before this one: with 4 blocks the values are 0, 25, 50 and 75, and 100
                // is set after the loop.
                ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferLp);

                //Logging information
                if (logger.IsInfoEnabled)
                {
                    StringBuilder logText = new StringBuilder("LanguageUpdate: Current block #");
                    logText.Append(block + 1);
                    logText.Append(" call state: ");
                    logText.Append(Enum.GetName(typeof(CallStateEnum), responseLi.CallState));
                    logger.Info(logText.ToString());
                }

                // Loop increments
                byteOffset += 64;
                block++;
            }
            
            // Status is reset after the last block; FinalizeAction only shows the success message
            // when Status is not problematic.
            Status.Reset();
            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        /// <summary>
        /// Device specific validation
        /// </summary>
        public override bool DeviceValidation()
        {
            // PreCheck runs only when the base validation passes.
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        /// <summary>
        /// Finalizes this action.
        /// </summary>
        protected override void FinalizeAction()
        {
            // Success feedback is skipped for failed or quiet runs, but base.FinalizeAction runs
            // in every case.
            if (!Status.IsProblematic && !IsQuiet)
            {
                FeedbackHandler.Show(Resource.ActUpdDevLanguagePack_Finished_Success, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
            base.FinalizeAction();
        }
    }
}
