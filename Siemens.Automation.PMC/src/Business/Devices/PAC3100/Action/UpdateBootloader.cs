/*
 * Updates the bootloader of a PAC3100 over Modbus in two phases. Confirmation shows a warning
 * dialog, lets the user pick a .bin file and validates it through LoadFirmwareFile. It then reads
 * the installed bootloader version and asks for a Yes/No go-ahead. Execute checks that the device
 * answers as PAC3100. Unless the device already runs in bootloader mode, it writes a parameter
 * block to register 62502, sends command 4711 to 65310 and waits for the device to answer again.
 * It then streams the image in blocks to 61202 and retries the whole transfer while register 65010
 * reports a nonzero flash state. A final parameter write and restart follow, after which
 * FinalizeAction shows the success message. UPDATE_STATE carries progress from Confirmation into
 * Execute, and its numeric order drives the transfer loop.
 */
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC3100.Modbus;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    public class UpdateBootloader : PAC3100DeviceAction
    {
        /// <summary>
        /// The getter always returns false, so this action offers no stop while it runs.
        /// </summary>
        public override bool IsStoppable
        {
            get { return false; }
        }

        /// <summary>
        /// Progress marker shared by Confirmation and Execute. The transfer loop compares it with
        /// Flashed, so the numeric values of the enum members matter.
        /// </summary>
        private UpdateStateEnum UPDATE_STATE;

        private readonly BootloaderFile bootloader = new BootloaderFile();

        private string bootloaderFilePath = string.Empty;

        // order here defines the update procedure progress

        private enum UpdateStateEnum
        {
            NotConfirmed = 0,
            Confirmed = 1,
            DeviceValid = 2,
            FirmwareProne = 3,
            /// <summary>
            /// FlashError is -1, so it sorts below every other state; Execute returns right after
            /// setting it, so the loop test never sees it.
            /// </summary>
            FlashError = -1,
            Flashed = 4,
            BeforeFactoryReset = 5,
            Finished = 6

        }

        public UpdateBootloader(Device device, string actionText)
            : base(device, actionText)
        {
            // Set in the constructor so the action is marked as not allowing other communication
            // on the master for its whole run.
            IsOtherCommunicationAllowedOnMaster = false;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            // Accepts any installed version; the only check on the image is the device code test
            // in LoadFirmwareFile.
            return true;
        }

        protected override bool IsAllowedForBootloaderMode()
        {
            // Returning true lets the action run on a device already in bootloader mode; Execute
            // then skips the switch into that mode.
            return true;
        }

        protected override bool Confirmation()
        {
            // Set The File Path
            bootloaderFilePath = FilePath;

            // The warning comes before file selection. Only Cancel aborts and marks the action
            // cancelled; any other dialog result continues.
            using (BootloaderWarningDialog dialog = new BootloaderWarningDialog())
            {
                dialog.ShowDialog();
                if (dialog.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }

            // The out argument overwrites the FilePath just stored. A false return ends
            // confirmation without setting IsCancelled.
            if (!SelectUpdateFile(Resource.FileFilterLanguagePack, "", out bootloaderFilePath, "bin", " (*.bin) | *.bin"))
            {
                return false;
            }

            if (!LoadFirmwareFile())
            {
                return false;
            }

            PmcVersion currentFirmwareSalesVersion;

            // Identification object 2 is parsed for the installed bootloader version used in the
            // prompt. A failed read copies the call state into Status and stops.
            IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> responseIdentification = Master.ReadDeviceIdentification(0, 0);

            if (responseIdentification.CallState == CallStateEnum.Finished)
            {
                currentFirmwareSalesVersion = PacDeviceAction.GetBlVersionFromDeviceIdentification(responseIdentification.Result[2]);
            }
            else
            {
                Status.SetFromCallStateEnum(responseIdentification.CallState);
                return false;
            }

            // In bootloader mode the installed version is shown as x.x.x even though it was read.
            // Any answer other than Yes marks the action cancelled.
            if (FeedbackHandler.Show(string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, RunsInBootloaderMode ? "x.x.x" : currentFirmwareSalesVersion.SalesVersionString, bootloader.SalesVersion.SalesVersionString),
                                               "",
                                               PmcFeedbackBoxButton.YesNo,
                                               PmcFeedbackBoxIcon.Question,
                                               PmcFeedbackBoxAcceptButton.OK) != System.Windows.Forms.DialogResult.Yes)
            {
                Status.IsCancelled = true;
                return false;
            }

            // Confirmed is set only after the Yes answer; Execute moves it on to DeviceValid.
            UPDATE_STATE = UpdateStateEnum.Confirmed;

            return true;
        }

        protected override bool LoadFirmwareFile()
        {

            // A non-null FilePath takes precedence over the path chosen in the dialog.
            if (FilePath != null) {
                bootloaderFilePath = FilePath;
            }

            // A failed Validate and a device code other than PAC3100 both report the same
            // WrongUpdatePackageError.
            if (!bootloader.Validate(bootloaderFilePath))
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            if (bootloader.MDeviceCode != "PAC3100")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            return true;
        }

        public override void Execute()
        {
            // Nothing is sent unless IsInternalNetwork is true; otherwise the action ends with
            // WriteRejectedError.
            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return;
            }

            ProgressBarDialog.ShowControlBox(false);

            string deviceName;

            IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> responseIdentification = Master.ReadDeviceIdentification(0, 0);

            if (responseIdentification.CallState == CallStateEnum.Finished)
            {
                // Identification object 1 is decoded as ASCII and compared exactly with PAC3100,
                // so any extra bytes in the name fail the check.
                deviceName = Encoding.ASCII.GetString(responseIdentification.Result[1]);
            }
            else
            {
                Status.SetFromCallStateEnum(responseIdentification.CallState);
                return;
            }

            if (deviceName != "PAC3100")
            {
                Status.SetError<WrongHardwareConfigurationError>();
                return;
            }

            UPDATE_STATE = UpdateStateEnum.DeviceValid;

            // Initialize bootloader firmware update
            ProgressBarDialog.SetCurrentProgress(2.5, Resource.ActUpdDev_InitBlUpd);

            // The 44 bytes become 22 big-endian registers written from 62502. Bytes 0-3 and 36-39
            // stay zero here, and bytes 40-43 carry the image length. For example, a length of
            // 0x00012345 gives the bytes 00 01 23 45.
            byte[] updateBootloaderParametersBytes = new byte[44];

            // When the device already runs in bootloader mode, the parameter write, the restart
            // command and the reconnect wait are all skipped, and the transfer starts at once.
            if (!RunsInBootloaderMode)
            {
                // Clear Reset Reasons
                updateBootloaderParametersBytes[0] = 0x00;
                updateBootloaderParametersBytes[1] = 0x00;
                updateBootloaderParametersBytes[2] = 0x00;
                updateBootloaderParametersBytes[3] = 0x00;

                // Write Update Reset Reason 
                updateBootloaderParametersBytes[36] = 0x00;
                updateBootloaderParametersBytes[37] = 0x00;
                updateBootloaderParametersBytes[38] = 0x00;
                updateBootloaderParametersBytes[39] = 0x00;

                // Write Bootloader Length
                Array.Copy(BigEndianConverter.Convert(bootloader.Length).Bytes, 0, updateBootloaderParametersBytes, 40, 4);

                BigEndianUShortArray updateBootloaderParameters = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(updateBootloaderParametersBytes));

                IModbusResponse response = ((IPac3100ModbusMaster)Master).WriteMultipleRegistersBLBug(62502, updateBootloaderParameters.UShorts);
                if (response.CallState != CallStateEnum.Finished)
                {
                    Status.SetFromCallStateEnum(response.CallState);
                    return;
                }


                // The command is sent without waiting for a reply. The loop below polls
                // identification every 2 s until 5 minutes have passed, about 150 attempts.
                Master.WriteSingleRegisterNoResponse(new Address(65310), new ActionCommand(4711));

                DateTime timeout = DateTime.Now + new TimeSpan(0, 5, 0);

                bool waiting = true;
                while (waiting && DateTime.Now < timeout)
                {
                    Thread.Sleep(2000);

                    responseIdentification = Master.ReadDeviceIdentification(0, 0);

                    switch (responseIdentification.CallState)
                    {
                        case CallStateEnum.Finished:
                            waiting = false;
                            deviceName = Encoding.ASCII.GetString(responseIdentification.Result[1]);
                            break;
                        default:
                            break;
                    }
                }

                // If waiting is still true, no identification read succeeded before the deadline.
                if (waiting)
                {
                    Status.SetError<TimeoutError>();
                    ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Interrupted);
                    return;
                }

                if (deviceName != "PAC3100")
                {
                    Status.SetError<WrongHardwareConfigurationError>();
                    ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Interrupted);
                    return;
                }
            }


            UPDATE_STATE = UpdateStateEnum.FirmwareProne;

            // Each pass sends the whole image. After passes 1 to 10 the flash state is read; once
            // the tenth read fails, one more full pass is sent, and then the count of 10 aborts
            // with FlashError.
            int flashFailCount = 0;
            do
            {
                // CREATE ARRAY

                UInt16 blockStateCounter = PacDeviceAction.GetNumberOfFwBlDataBlocks(bootloader.Length);
                int lastDataBytesIndex = 0;
                UInt16[] block = new UInt16[122];
                for (UInt16 i = 0; i < blockStateCounter; i++)
                {
                    Array.Clear(block, 0, block.Length);
                    block = PacDeviceAction.CreateFwBlDataBlock(blockStateCounter, i, lastDataBytesIndex, bootloader.Data);
                    if (logger.IsInfoEnabled)
                    {
                        StringBuilder sb = new StringBuilder("Device Firmware Update: writing block #");
                        sb.Append(i + 1);
                        sb.Append(" of ");
                        sb.Append(blockStateCounter);
                        sb.Append(" blocks.");
                        logger.Info(sb.ToString());
                    }

                    IModbusResponse response = ((IPac3100ModbusMaster)Master).WriteMultipleRegistersBLBug(61202, block);

                    double progress;

                    // A failed block write records the call state and ends this pass early; the
                    // flash state read below still decides whether another pass follows.
                    if (response.CallState != CallStateEnum.Finished)
                    {
                        Status.SetFromCallStateEnum(response.CallState);
                        UPDATE_STATE = UpdateStateEnum.FirmwareProne;
                        break;
                    }

                    // Progress runs from 2.5 toward 97.5. With 40 blocks, i = 20 gives
                    // 95*20/40+2.5 = 50.
                    progress = 95.0 * i / blockStateCounter + 2.5;
                    ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferBl);
                    if (logger.IsInfoEnabled)
                    {
                        StringBuilder sb = new StringBuilder("Device Firmware Update: Current block #");
                        sb.Append(i + 1);
                        sb.Append(" call state: ");
                        logger.Info(sb.ToString());
                    }

                    lastDataBytesIndex += 239;

                }

                if (flashFailCount < 10)
                {

                    // A value of 0 in register 65010 ends the loop as Flashed. Any other value
                    // repeats the transfer, and a failed read returns at once.
                    IModbusResponseWithData<UInt16[]> response2 = Master.ReadHoldingRegisters(new Address(65010));

                    if (response2.CallState != CallStateEnum.Finished)
                    {
                        Status.SetFromCallStateEnum(response2.CallState);
                        return;
                    }

                    else if (response2.Result[0] == 0)
                    {
                        UPDATE_STATE = UpdateStateEnum.Flashed;
                    }

                    else
                    {
                        UPDATE_STATE = UpdateStateEnum.FirmwareProne;
                        logger.Error("Transfering the firmware failed because of flash error " + flashFailCount + "times!");
                        flashFailCount += 1;
                    }
                }
                else
                {
                    UPDATE_STATE = UpdateStateEnum.FlashError;
                    Status.SetError<FlashError>();
                    logger.Error("Flashing the firmware failed " + flashFailCount + "times! Aborting Firmware Update...");
                    return;
                }

            } while (UPDATE_STATE < UpdateStateEnum.Flashed);

            ProgressBarDialog.SetCurrentProgress(97.5, Resource.ActUpdDev_RebootDev);

            // The second parameter block has bytes 0-3 as 00 00 00 01 and bytes 36-39 as 00 00 40
            // 00. Its length bytes stay zero. The same 4711 command to 65310 follows it.
            updateBootloaderParametersBytes = new byte[44];

            // Clear Reset Reasons
            updateBootloaderParametersBytes[0] = 0x00;
            updateBootloaderParametersBytes[1] = 0x00;
            updateBootloaderParametersBytes[2] = 0x00;
            updateBootloaderParametersBytes[3] = 0x01;

            // Write Update Reset Reason 
            updateBootloaderParametersBytes[36] = 0x00;
            updateBootloaderParametersBytes[37] = 0x00;
            updateBootloaderParametersBytes[38] = 0x40;
            updateBootloaderParametersBytes[39] = 0x00;

            BigEndianUShortArray updateBootloaderParameters1 = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(updateBootloaderParametersBytes));

            IModbusResponse response3 = ((IPac3100ModbusMaster)Master).WriteMultipleRegistersBLBug(62502, updateBootloaderParameters1.UShorts);
            if (response3.CallState != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(response3.CallState);
                return;
            }

            Master.WriteSingleRegisterNoResponse(new Address(65310), new ActionCommand(4711));

            DateTime timeout2 = DateTime.Now + new TimeSpan(0, 5, 0);

            bool waiting2 = true;
            while (waiting2 && DateTime.Now < timeout2)
            {
                Thread.Sleep(2000);

                responseIdentification = Master.ReadDeviceIdentification(0, 0);

                switch (responseIdentification.CallState)
                {
                    case CallStateEnum.Finished:
                        waiting2 = false;
                        // Any successful identification read ends this wait; unlike the first
                        // wait, the device name is not checked again.
                        UPDATE_STATE = UpdateStateEnum.BeforeFactoryReset;
                        break;
                    default:
                        break;
                }
            }

            // A timeout here records a timeout error, so FinalizeAction shows no success message.
            if (waiting2)
            {
                Status.SetError<TimeoutError>();
                ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Interrupted);
                return;
            }

            // Status is reset only on this path, after the device has answered following the
            // restart.
            Status.Reset();

            ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Finished);
        }

        protected override void FinalizeAction()
        {
            // The success message needs a non-problematic Status and a non-quiet action;
            // base.FinalizeAction runs in every case.
            if (!Status.IsProblematic && !IsQuiet)
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE,
                                         "",
                                         PmcFeedbackBoxButton.OK,
                                         PmcFeedbackBoxIcon.Info,
                                         PmcFeedbackBoxAcceptButton.OK);
            }

            base.FinalizeAction();
        }
    }
}
