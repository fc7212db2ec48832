/*
 * Updates PAC3100 device firmware over Modbus. Confirmation selects and validates a .bin file
 * through LoadFirmwareFile, takes the installed version from the IM0Data property, and asks for a
 * Yes/No go-ahead. Execute checks that the device answers as PAC3100 and writes a parameter block
 * with the firmware length to register 62502. Outside bootloader mode it also sends command 4711
 * to 65311, then waits for the device to answer again. It streams the image in blocks to 61202,
 * retrying the whole transfer while register 65010 reports a nonzero flash state, then writes
 * final parameters and restarts the device. ConsistencyChecker wraps the run: PreCheck during
 * DeviceValidation and PostCheck before the success message.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC3100.Modbus;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    public class UpdateDeviceFirmware : PAC3100DeviceAction
    {
        /// <summary>
        /// The getter always returns false, so no stop is offered during the update.
        /// </summary>
        public override bool IsStoppable 
        {
            get { return false; }
        }

        /// <summary>
        /// Set to Confirmed by LoadFirmwareFile and advanced by Execute. The transfer loop depends
        /// on the numeric order of the enum.
        /// </summary>
        private UpdateStateEnum UPDATE_STATE;

		private string updateFilePath = string.Empty;
        private readonly FirmwareFile firmwareFile = new FirmwareFile();

        // order here defines the update procedure progress

        private enum UpdateStateEnum
        {
            NotConfirmed	= 0,
            Confirmed		= 1,
            DeviceValid		= 2,
            FirmwareProne	= 3,
            /// <summary>
            /// -1 places FlashError below every state; Execute returns right after assigning it.
            /// </summary>
            FlashError		= -1,
            Flashed			= 4,
            BeforeFactoryReset = 5,
            Finished		= 6

        }

        public UpdateDeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            // Marks the action as not allowing other communication on the master while it runs.
            IsOtherCommunicationAllowedOnMaster = false;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            // Any installed version is accepted; LoadFirmwareFile checks only the package's device
            // code.
            return true;
        }

        protected override bool IsAllowedForBootloaderMode()
        {
            // Allowed in bootloader mode. Execute then still writes the parameter block but skips
            // the first restart command.
            return true;
        }

		protected override bool Confirmation()
		{
            // Set The File Path
            updateFilePath = FilePath;

			// The chosen path replaces the FilePath stored above. A false return ends confirmation
			// without marking it cancelled.
			if(!SelectUpdateFile(Resource.FileFilterFirmware, "", out updateFilePath, "bin", " (*.bin) | *.bin"))
			{
				return false;
			}

			if(!LoadFirmwareFile())
			{
				return false;
			}


           
		    // The installed version comes from the IM0Data device property rather than an
		    // identification read. It is fetched even in bootloader mode, where the prompt shows
		    // x.x.x.
		    IMData im0Data = GetIM0Data(Device.ParameterSetProperties.Get<Business.Properties.IDeviceProperty>("IM0Data"));

		    if (FeedbackHandler.Show(
		        string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, RunsInBootloaderMode ? "x.x.x" : im0Data.SoftwareRevision.SalesVersionString,
		            firmwareFile.SalesVersion.SalesVersionString),
		        "",
		        PmcFeedbackBoxButton.YesNo,
		        PmcFeedbackBoxIcon.Question,
		        PmcFeedbackBoxAcceptButton.OK) != System.Windows.Forms.DialogResult.Yes)
		    {
		        Status.IsCancelled = true;
		        return false;
		    }
		
		    // After the Yes answer, Status is cleared so that later checks see only what Execute
		    // records.
		    Status.Reset();
		    return true;
		}

		protected override bool LoadFirmwareFile()
		{
		    // A non-null FilePath overrides the path returned by the file dialog.
		    if (FilePath != null)
		    {
		        updateFilePath = FilePath;
		    }

		    if (!firmwareFile.Validate(updateFilePath))
			{
				Status.SetError<WrongUpdatePackageError>();
				return false;
			}

            if (firmwareFile.MDeviceCode != "PAC3100")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            // Confirmed is set whenever a valid PAC3100 file loads, including calls made outside
            // Confirmation.
            UPDATE_STATE = UpdateStateEnum.Confirmed;

			return true;
		}

        public override void Execute()
        {
            // Without the internal network the action stops with WriteRejectedError before any
            // Modbus traffic.
            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return;
            }

            ProgressBarDialog.ShowControlBox(false);

            string deviceName;

            IModbusResponseWithData<System.Collections.Generic.IList<byte[]>> responseIdentification = Master.ReadDeviceIdentification(0, 0);

            if(responseIdentification.CallState == CallStateEnum.Finished)
            {
                deviceName = Encoding.ASCII.GetString(responseIdentification.Result[1]);
            }
            else
            {
                Status.SetFromCallStateEnum(responseIdentification.CallState); 
                return;
            }

            // The ASCII name from identification object 1 must equal PAC3100 exactly.
            if (deviceName != "PAC3100")
            {
                Status.SetError<WrongHardwareConfigurationError>();
                return;
            }          

            UPDATE_STATE = UpdateStateEnum.DeviceValid;

            // Initialize firmware update
            ProgressBarDialog.SetCurrentProgress(2.5, Resource.ActUpdDev_InitFwUpd);

            // Unlike the bootloader action, this block is written in every mode. Bytes 0-3 are
            // zero, bytes 36-39 are 00 00 40 00, and bytes 40-43 hold the big-endian firmware
            // length, giving 22 registers from 62502.
            byte[] updateFirmwareParametersBytes = new byte[44];

            // Clear Reset Reasons
            updateFirmwareParametersBytes[0] = 0x00;
            updateFirmwareParametersBytes[1] = 0x00;
            updateFirmwareParametersBytes[2] = 0x00;
            updateFirmwareParametersBytes[3] = 0x00;

            // Write Update Reset Reason 
            updateFirmwareParametersBytes[36] = 0x00;
            updateFirmwareParametersBytes[37] = 0x00;
            updateFirmwareParametersBytes[38] = 0x40;
            updateFirmwareParametersBytes[39] = 0x00;

            BigEndianByteArray lengthOfFirmware = BigEndianConverter.Convert(firmwareFile.Length);
            Array.Copy(lengthOfFirmware.Bytes, 0, updateFirmwareParametersBytes, 40, 4);
            BigEndianUShortArray updateFirmwareParameters = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(updateFirmwareParametersBytes));
            
            IModbusResponse response = ((IPac3100ModbusMaster)Master).WriteMultipleRegistersBLBug(62502, updateFirmwareParameters.UShorts);
            if (response.CallState != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(response.CallState);
                return;
            }

            // The restart command goes only to a device not in bootloader mode. The polling below
            // runs in both cases, so a device already in that mode only has to answer within 5
            // minutes.
            if(!RunsInBootloaderMode)
            {
                Master.WriteSingleRegisterNoResponse(new Address(65311), new ActionCommand(4711));
            }

            DateTime timeout = DateTime.Now + new TimeSpan(0,5,0);

            bool waiting = true;
            while(waiting && DateTime.Now < timeout)
            {
                Thread.Sleep(2000);

                responseIdentification = Master.ReadDeviceIdentification(0, 0);

                switch(responseIdentification.CallState)
                {
                    case CallStateEnum.Finished:
                        waiting = false;
                        deviceName = Encoding.ASCII.GetString(responseIdentification.Result[1]);
                        break;
                    default:
                        break;
                }
            }

            // A timeout or a changed device name marks the progress as interrupted and stops
            // before any data is sent.
            if(waiting)
            {
                Status.SetError<TimeoutError>();
                ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Interrupted);
                return;
            }

            if(deviceName != "PAC3100")
            {
                Status.SetError<WrongHardwareConfigurationError>();
                ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Interrupted);
                return;
            }
          
            UPDATE_STATE = UpdateStateEnum.FirmwareProne;

            // The retry count limits full re-sends. Ten flash state reads can fail; after the
            // tenth failure one more pass is sent, and then FlashError ends the action.
            int flashFailCount = 0;
            do
            {
                // CREATE ARRAY

                UInt16 blockStateCounter = PacDeviceAction.GetNumberOfFwBlDataBlocks(firmwareFile.Length);
                int lastDataBytesIndex = 0;
                UInt16[] block = new UInt16[122];
                for (UInt16 i = 0; i < blockStateCounter; i++)
                {
                    Array.Clear(block, 0, block.Length);
                    block = PacDeviceAction.CreateFwBlDataBlock(blockStateCounter, i, lastDataBytesIndex, firmwareFile.Data);
                    if(logger.IsInfoEnabled)
                    {
                        StringBuilder sb = new StringBuilder("Device Firmware Update: writing block #");
                        sb.Append(i+1);
                        sb.Append(" of ");
                        sb.Append(blockStateCounter);
                        sb.Append(" blocks.");
                        logger.Info(sb.ToString());
                    }
                    
                    IModbusResponse response2 = ((IPac3100ModbusMaster)Master).WriteMultipleRegistersBLBug(61202, block);

                    double progress;

                    // A failed block write stores the call state and breaks out of this pass; the
                    // flash state check below still runs.
                    if(response2.CallState != CallStateEnum.Finished)
                    {
                        Status.SetFromCallStateEnum(response2.CallState);
                        UPDATE_STATE = UpdateStateEnum.FirmwareProne;
                        break;
                    }

                    // With 10 blocks, i = 9 gives 95*9/10+2.5 = 88; the final 97.5 is set after
                    // the loop.
                    progress = 95.0 * i / blockStateCounter + 2.5;
                    ProgressBarDialog.SetCurrentProgress(progress, Resource.ActUpdDev_TransferFw);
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

                    // Register 65010 must read 0 for the image to count as flashed; a failed read
                    // returns at once.
                    IModbusResponseWithData<UInt16[]> flashStateResponse = Master.ReadHoldingRegisters(new Address(65010));

                    if (flashStateResponse.CallState != CallStateEnum.Finished)
                    {
                        Status.SetFromCallStateEnum(flashStateResponse.CallState);
                        return;
                    }

                    if (flashStateResponse.Result[0] == 0)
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

            // Final block: bytes 0-3 become 00 00 00 01 and bytes 36-39 00 00 40 00, with the
            // length bytes left at zero.
            updateFirmwareParametersBytes = new byte[44];

            // Clear Reset Reasons
            updateFirmwareParametersBytes[0] = 0x00;
            updateFirmwareParametersBytes[1] = 0x00;
            updateFirmwareParametersBytes[2] = 0x00;
            updateFirmwareParametersBytes[3] = 0x01;

            // Write Update Reset Reason 
            updateFirmwareParametersBytes[36] = 0x00;
            updateFirmwareParametersBytes[37] = 0x00;
            updateFirmwareParametersBytes[38] = 0x40;
            updateFirmwareParametersBytes[39] = 0x00;

            BigEndianUShortArray updateFirmwareParameters1 = BigEndianConverter.ToBigEndianUShortArray(new BigEndianByteArray(updateFirmwareParametersBytes));

            IModbusResponse response3 = ((IPac3100ModbusMaster)Master).WriteMultipleRegistersBLBug(62502, updateFirmwareParameters1.UShorts);
            if (response3.CallState != CallStateEnum.Finished) 
            {
                Status.SetFromCallStateEnum(response3.CallState);
                return;
            }

            // Unlike the first restart, this command is sent whether or not the device started in
            // bootloader mode.
            Master.WriteSingleRegisterNoResponse(new Address(65311), new ActionCommand(4711));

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
                        // The first successful read ends the wait; the device name is not checked
                        // again here.
                        UPDATE_STATE = UpdateStateEnum.BeforeFactoryReset;
                        break;
                    default:
                        break;
                }
            }

            // On a timeout here the progress shows as interrupted and a timeout error is set on Status.
            if (waiting2)
            {
                Status.SetError<TimeoutError>();
                ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Interrupted);
                return;
            }

            // Status is cleared only when the device answers after the final restart.
            Status.Reset();

            ProgressBarDialog.SetCurrentProgress(100.0, Resource.ActUpdDev_Finished);
        }

        protected override void FinalizeAction()
        {
            // Short-circuit evaluation runs PostCheck only when Status is not problematic and the
            // action is not quiet.
            if(!Status.IsProblematic && !IsQuiet && this.ConsistencyChecker.PostCheck())
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE,
                                         "",
                                         PmcFeedbackBoxButton.OK,
                                         PmcFeedbackBoxIcon.Info,
                                         PmcFeedbackBoxAcceptButton.OK);
            }

            base.FinalizeAction();
        }

        public override bool DeviceValidation()
        {
            // PreCheck runs only if base validation passes, and both must succeed.
            return base.DeviceValidation() && this.ConsistencyChecker.PreCheck();
        }
    }
}
