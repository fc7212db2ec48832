/*
 * Updates the firmware of a SMARTFUSE device over Modbus in two phases. Confirmation lets the user
 * pick an .fwp package, loads and checks it, then shows the version confirmation and a safety
 * warning; a refusal or failed check at any step stops the action. Execute then handles each
 * module of the package in turn. It writes the start sequence to the device, sends the file in
 * 237-byte blocks through the gateway parent, and polls the gateway and target status registers
 * until both report done or the gateway progress reaches 100. Afterwards the communication is
 * rebuilt and the device is pinged until it answers. HoldingRegistersFormatter separately reorders
 * register words and bytes for each value layout.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using log4net;
using Siemens.Automation.PMC.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Text;

namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE.Action
{
    public class UpdateDeviceFirmware : SMARTFUSEDeviceAction, IFwVersion
    {
        /// <summary>
        /// Filled by LoadFirmwareFile from the package modules, checked by CheckFirmware and sent
        /// module by module in Execute; it is null when enumerating the modules failed.
        /// </summary>
        private List<SnGFirmwareFile> m_TargetFirmware;
        /// <summary>
        /// Device identifier passed to the package loader so the zip file is read for this device
        /// type.
        /// </summary>
        private readonly SystemFileDeviceId m_DeviceType;

        protected const ushort FW_WRITE_ADDRESS = 0x1200;
        protected const ushort FW_READ_ADDRESS = 0x1279;
        /// <summary>
        /// Loaded package; ConfirmationText reads its ProductVersion, so it must be loaded before
        /// the confirmation dialog is shown.
        /// </summary>
        private SnGFirmwareZipFile m_UpdateFile;
        protected int mResponseTimeout;

        /// <summary>
        /// Registers polled after a transfer: ReadGatewayStatusRegister reads the first at unit
        /// 0xFF, and ReadTargetStatusRegister reads the second at the device's own Modbus address.
        /// </summary>
        public const ushort FILE_UPLOAD_GATEWAY_STATUS = 4731;
        public const ushort FW_UPDATE_TARGET_STATUS = 2056;

        /// <summary>
        /// Progress from 0 to 100, set from the gateway status reply and shown by
        /// CheckStateAfterTransfer, whose polling loop ends once it equals 100. Only the
        /// constructor sets it to 0.
        /// </summary>
        protected int percentage;

        static readonly ILog s_Logger =
                LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public string FilePath
        {
            get
            {
                return mUpdateFilePath;
            }
            set
            {
                mUpdateFilePath = value;
            }
        }

        public string GetFwString(SystemFileStreamId streamId)
        {
            throw new NotImplementedException();
        }

        public bool CheckFwVersion(DeviceVersion toCheckVersion)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Path chosen in SelectUpdateFile; FilePath reads and writes this same field.
        /// </summary>
        protected string mUpdateFilePath = string.Empty;

        PmcVersion NEW_VERSION = PmcVersion.Invalid;
        protected IMData m_ImData = IMData.NullData;
        protected byte mSlaveID = 255;
        public UpdateDeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_DeviceType = SystemFileDeviceIds.SMARTFUSE;
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            percentage = 0;
        }

        /// <summary>
        /// Reads the current firmware version from the register named by the IDENT_FW_COM
        /// parameter, addressed to the device's Modbus address, and puts it beside the package's
        /// ProductVersion in the confirmation text.
        /// </summary>
        protected override string ConfirmationText
        {
            get
            {
                IAddress detailFirmwarRegister =
               Device.ParameterSetProperties.Get<IAddress>("IDENT_FW_COM");
                ushort[] swappedValues;
                Address register = new Address(detailFirmwarRegister);
                register.ModbusAddress = Device.Handle.Communication.ModbusAddress;
                // A broken network while reading the old version is cleared here so the dialog
                // still opens, with the invalid version when nothing was read.
                if (!ReceiveFromDevice(register, out swappedValues))
                {
                    if (Status.Error.Is<NetworkBrokenError>())
                        Status.Reset();
                }

                // A null read result gives PmcVersion.Invalid; otherwise the registers are turned
                // into crumbs and built into a version, and its sales string is shown.
                string oldVersion = (swappedValues != null ? new PmcVersion(TransportValueConverter.TransportValueToCrumbs(swappedValues)) : PmcVersion.Invalid).SalesVersionString;

                return string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE,
                    oldVersion, m_UpdateFile.ProductVersion.ToString());
            }
        }

        /// <summary>
        /// The password check gates the action; once the password requirement passes, the result
        /// of the base validation decides.
        /// </summary>
        public override bool DeviceValidation()
        {
            if (!CheckPasswordRequirement())
            {
                return false;
            }

            return base.DeviceValidation();
        }

        /// <summary>
        /// The steps run in a fixed order and the first failure ends with false. The file must be
        /// chosen before it is loaded, and it must be loaded before the check and before
        /// ConfirmationDialog, because the dialog text reads the loaded package. The safety warning
        /// is the last chance to cancel.
        /// </summary>
        protected override bool Confirmation()
        {
            if (!SelectUpdateFile("Firmware File", ""))
            {
                return false;
            }

            if (!LoadFirmwareFile()) { return false; }

            if (!CheckFirmware())
            {
                return false;
            }

            if (!ConfirmationDialog())
            {
                return false;
            }

            if (!ShowWarning())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The success message is shown only when no step set a problematic status; the base
        /// finalization runs in both cases.
        /// </summary>
        protected override void FinalizeAction()
        {
            if (!Status.IsProblematic)
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info);
            }

            base.FinalizeAction();
        }

        public override void Execute()
        {
            // A transfer or post-transfer status failure has already set a more specific error,
            // which this generic error does not override.
            if (!ExecuteDeviceFirmwareUpdate(m_TargetFirmware))
            {
                if (!Status.IsProblematic)
                    Status.SetError<FWUpdateCouldNotStartError>();
                return;
            }

            // After all modules are transferred and accepted, the action pauses one second and
            // shows 100 % before waiting for the device to reboot.
            DeviceAction.Wait(1000);
            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);

            // The return value is not used here; on timeout WaitForFlashing records a TimeoutError
            // in Status instead.
            WaitForFlashing();
        }

        /// <summary>
        /// Restricts the file dialog to .fwp files and stores the chosen path in mUpdateFilePath
        /// through the out parameter.
        /// </summary>
        public bool SelectUpdateFile(String filterType, String selectedPath)
        {
            return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
        }

        /// <summary>
        /// Returns true only when the user confirms with OK; Cancel or closing the box stops the
        /// update before anything is sent.
        /// </summary>
        private bool ShowWarning()
        {
            return FeedbackHandler.Show("Caution! During a firmware update, the protective function of an AFDD and FI type B is briefly interrupted." +
                    "Please carry out the firmware update only at a safe time or with additional protective measures."
                    , "", PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Question) == DialogResult.OK ? true : false;

        }

        /// <summary>
        /// Loads the chosen package for this device type and collects its modules. A load failure
        /// logs the path and sets WrongUpdatePackageError, so Confirmation can simply return false.
        /// </summary>
        private bool LoadFirmwareFile()
        {
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(mUpdateFilePath))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            // GetDeviceFirmwareFile returns null if enumerating the modules throws; CheckFirmware
            // then rejects the package.
            m_TargetFirmware = GetDeviceFirmwareFile();

            return true;
        }
                

        /// <summary>
        /// Writes 0x0002 to register 0x080A, then tries up to ten times to write 0x0001 to the same
        /// register. Each try is followed by a one-second wait, so the method returns true after at
        /// least one second and false after about ten seconds.
        /// </summary>
        private bool IsDeviceReadyToUpdate()
        {
            ushort requestBoot = 0x0002;
            SendToDevice(new Address(0x080A, 0x01), new ActionCommand(requestBoot));

            for (int i = 0; i < 10; i++)
            {
                ushort checkcommunication = 0x0001;

                // This write uses the master directly with the device's Modbus address, and its
                // call state decides whether the device is counted as responsive.
                var response = Master.WriteSingleRegister(new Address(0x080A) { ModbusAddress = Device.Handle.Communication.ModbusAddress }, new ActionCommand(checkcommunication));
                DeviceAction.Wait(1000);
                if (response.CallState == CallStateEnum.Finished)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each rejection sets a status error before returning false, and this status is what the
        /// user finally sees.
        /// </summary>
        private bool CheckFirmware()
        {
            // Only the first module's device code is checked; a null list is rejected.
            if (m_TargetFirmware == null || m_TargetFirmware[0].MDeviceCode != "3NA FUSE Com")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            // The extension comparison ignores case, so ".FWP" is accepted here.
            if (FilePath.IsNotNullOrEmpty() && !string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                Status.SetError<WrongUpdatePackageNoDowngradeError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the firmware files contained in the update package.
        /// </summary>
        /// <returns>The list of firmware files to be sent to the device.</returns>
        private List<SnGFirmwareFile> GetDeviceFirmwareFile()
        {
            try
            {

                var tmpUpdateList = new List<SnGFirmwareFile>();

                // The modules are copied into a new list, so later changes to the list do not
                // affect the package object.
                foreach (var module in m_UpdateFile.Modules)
                {
                    tmpUpdateList.Add(module);
                }
                return tmpUpdateList;
            }
            catch (Exception)
            {
                s_Logger.Error("Error while comparing firmware versions.");
                return null;
            }
        }

        /// <summary>
        /// For SnG firmware files the version is parsed from the developer short version string;
        /// any other FirmwareFile falls back to its SalesVersion.
        /// </summary>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            SnGFirmwareFile snGFwFile = fwFile as SnGFirmwareFile;
            if (snGFwFile != null)
            {
                return PmcVersion.Parse(snGFwFile.DeveloperVersionShortString);
            }

            return fwFile.SalesVersion;
        }

        /// <summary>
        /// Splits a file into 237-byte blocks. A 500-byte file gives ceil(500 / 237) = 3 blocks
        /// with 500 % 237 = 26 valid bytes in the last one. A 474-byte file gives 2 blocks, and the
        /// remainder 0 is replaced by 237, so the last block counts as full. Convert.ToUInt16
        /// throws OverflowException once a file needs more than 65535 blocks.
        /// </summary>
        private FileSlicingStatistics SliceFileInBlocks(int fileSize)
        {
            byte blockCalculationConstant = 237;
            ushort TotalCountOfBlocks = Convert.ToUInt16(Math.Ceiling((double)fileSize / blockCalculationConstant));

            byte countOfValidBytesInLastBlock = (byte)(fileSize % 237);

            countOfValidBytesInLastBlock = countOfValidBytesInLastBlock == 0 ? blockCalculationConstant : countOfValidBytesInLastBlock;

            return new FileSlicingStatistics { TotalNrOfBlocks = TotalCountOfBlocks, LastBlockSize = countOfValidBytesInLastBlock };

        }

        /// <summary>
        /// Builds one block request in this order: the current block index and the total block
        /// count, each converted by ConvertToBigEndianBytes, then one byte with the count of valid
        /// bytes, then those file bytes, then 0xFF padding up to 237 data bytes.
        /// </summary>
        private byte[] PrepareFileWriteRequest(List<byte> file, ushort indexOfCurrentBlock, 
           ushort totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
        {
            byte blockCalculationConstant = 237;
            List<byte> request = new List<byte>();

            // The block index times 237 gives the byte offset into the file; block 2, for example,
            // starts at byte 474. The product cannot overflow an int for any ushort index.
            int startCountOfBytes = Convert.ToInt32(indexOfCurrentBlock * blockCalculationConstant);

            byte[] currentBlockIndex = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
            byte[] blocksCount = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);

            request.AddRange(currentBlockIndex);
            request.AddRange(blocksCount);
            request.Add(countOfValidBytesInBlock);
            request.AddRange(file.GetRange(startCountOfBytes, countOfValidBytesInBlock));

            // Only a short last block needs padding. With 26 valid bytes, 211 bytes of 0xFF are
            // added so every request carries the same data length.
            if (countOfValidBytesInBlock < 237)
            {
                var overheadToInsert = Enumerable.Repeat((byte)0xFF, blockCalculationConstant - countOfValidBytesInBlock).ToArray();
                request.AddRange(overheadToInsert);
            }

            return request.ToArray();
        }

        /// <summary>
        /// Sends every block but the last with the full 237-byte count, then sends the last block
        /// with its own valid-byte count. The method stops with false at the first block that
        /// fails.
        /// </summary>
        private bool WriteFileBlocks(List<byte> file)
        {
            byte blockCalculationConstant = 237;

            ushort indexOfCurrentBlock = 0;
            FileSlicingStatistics fileSlicingStatistics = SliceFileInBlocks(file.Count);

            lock (new object())
            {
                ProgressBarDialog.SetCurrentProgress(0.5, Resource.ActUpdDev_TransferFw);

                // The count is converted to int before subtracting 1, so for a single-block file
                // the loop body does not run and only the last-block path sends data.
                for (; indexOfCurrentBlock < fileSlicingStatistics.TotalNrOfBlocks - 1; indexOfCurrentBlock++)
                {
                    var fwWriteRequest = PrepareFileWriteRequest(file, indexOfCurrentBlock,
                                fileSlicingStatistics.TotalNrOfBlocks, blockCalculationConstant);

                    if (!WriteBlock(indexOfCurrentBlock, fwWriteRequest, fileSlicingStatistics))
                    {
                        return false;
                    }

                    // Progress during the transfer is scaled to 95 %. With 3 blocks it shows 0
                    // after block 0 and about 31.7 after block 1.
                    double percentageOver95 = (95d * indexOfCurrentBlock )/ fileSlicingStatistics.TotalNrOfBlocks;

                    ProgressBarDialog.SetCurrentProgress(percentageOver95, Resource.ActUpdDev_TransferFw);


                }

                // After the loop, indexOfCurrentBlock is TotalNrOfBlocks - 1, which is the last
                // block.
                var fwWriteRequestOverheadForLastBlock = PrepareFileWriteRequest(file, indexOfCurrentBlock,
                    fileSlicingStatistics.TotalNrOfBlocks, fileSlicingStatistics.LastBlockSize);

                if (WriteBlock(indexOfCurrentBlock, fwWriteRequestOverheadForLastBlock, fileSlicingStatistics))
                {
                    // Integer division gives the percentage of the last block's index; with 3
                    // blocks this is 200 / 3 = 66.
                    ProgressBarDialog.SetCurrentProgress(Convert.ToInt32((indexOfCurrentBlock * 100) / fileSlicingStatistics.TotalNrOfBlocks), Resource.ActUpdDev_TransferFw);
                }
                else
                {
                    return false;
                }

            }

            return true;
        }


        /// <summary>
        /// Resumes the master first, because callers reach this method after a user stop or a
        /// failed block. It then writes 0x002 to register 0x080A at the device address and logs the
        /// call state. It returns false on every path, including exceptions, so callers can return
        /// its result directly as a failure.
        /// </summary>
        private bool SendCancelcommand()
        {
            try
            {
                Master.ResumeCommunication();
                ushort cancel = 0x002;
                var result = Master.WriteSingleRegister(new Address(0x080A) { ModbusAddress = Device.Handle.Communication.ModbusAddress }, new ActionCommand(cancel));
                logger.Info($"Firmware Update Cancel command send to Unit ID =>{Device.Handle.Communication.ModbusAddress} with result ==>{result.CallState}");
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Sends one block and reads back the gateway's reply in the same call. The reply must echo
        /// the block index in its first register and carry status 0 in its second; otherwise the
        /// transfer is aborted.
        /// </summary>
        private bool WriteBlock(uint indexOfCurrentBlock, byte[] block, FileSlicingStatistics fileSlicingStatistics)
        {
            try
            {
                // The two register addresses equal FW_WRITE_ADDRESS and FW_READ_ADDRESS. The
                // request goes to the gateway parent's Modbus address, not to the device's own.
                var response = (IModbusResponseWithData<ushort[]>)Master.ReadWriteMultipleRegisters(new Address(4608) { ModbusAddress = Device.Handle.GetGatewayParent().Communication.ModbusAddress },
                                              new Address(4729), ModbusUtilities.ConvertToRegisterValues(block));


                // A user stop sends the cancel command, and this makes the block count as failed.
                if (response.CallState == CallStateEnum.StoppedByUser)
                {
                    return SendCancelcommand();
                }

                if (response.Result == null)
                {
                    return false;
                }

                // A mismatched echoed index means the gateway's block sequence differs from ours,
                // so the transfer stops and no retry is made.
                if (response.Result[0] != indexOfCurrentBlock)
                {
                    logger.Info($"Unexpected index of current block. Current block index: {indexOfCurrentBlock} - Received index: {response.Result[0]}. File transaction aborted.");
                    return false;
                }

                // Only status 0x00 accepts the block. Codes 0x01 to 0x08 and any other value each
                // log their reason and return false.
                switch (response.Result[1])
                {
                    case 0x00:
                        return true;
                    case 0x01:
                        logger.Info($"Sequence Failure: The sequence of blocks is not correct. File transaction aborted.");
                        return false;
                    case 0x02:
                        logger.Info($"Timeout Failure: No Response from Modbus Slave. File transaction aborted.");
                        return false;
                    case 0x03:
                        logger.Info($"Locked file Failure: The file to write is locked due to another pending data transfer. File transaction aborted.");
                        return false;
                    case 0x04:
                        logger.Info($"Protected file Failure: The file to write is locked due to an active write protection mechanism. File transaction aborted.");
                        return false;
                    case 0x05:
                        logger.Info($"Unknown File Failure: The type of the file to transfer is unknown by the device. File transaction aborted.");
                        return false;
                    case 0x06:
                        logger.Info($"Prohibited transfer Failure: It is not allowed to transfer this kind of file via this interface. File transaction aborted.");
                        return false;
                    case 0x07:
                        logger.Info($"Target Failure: The target of the data transfer is not available. File transaction aborted.");
                        return false;
                    case 0x08:
                        logger.Info($"Processing Failure: File transaction aborted.");
                        return false;
                    default:
                        logger.Info($"Unknown File Transfer Failure. File transaction aborted.");
                        return false;
                }
            }
            catch (Exception exc)
            {
                // Any exception during the exchange is logged by its message and then ends the
                // transfer through the cancel command, which returns false.
                logger.Info(exc.Message);
                return SendCancelcommand();
            }
        }

        /// <summary>
        /// Handles the modules in package order and stops at the first failure. A failed start
        /// leaves Status unchanged, so Execute sets FWUpdateCouldNotStartError. Transfer and
        /// post-transfer failures set their own errors, and Execute keeps those.
        /// </summary>
        private bool ExecuteDeviceFirmwareUpdate(List<SnGFirmwareFile> fwFiles)
        {
            foreach (var fwFile in fwFiles)
            {
                // The start sequence is repeated before every module, not only before the first.
                if (!IsDeviceReadyToUpdate())
                {
                    return false;
                }

                // The module bytes are copied into a list, because block slicing takes ranges by
                // index.
                List<byte> file = new List<byte>(fwFile.Data);

                if (!WriteFileBlocks(file))
                {
                    Status.SetError<FirmwareUpdateTransferError>();
                    return false;
                }
                else
                {
                    if (!CheckStateAfterTransfer())
                    {
                        Status.SetError<FirmwareUpdateInitializeError>();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads two holding registers at 0x0808 and advances the progress bar by one step per ping
        /// when a dialog exists. It returns true only when the call finishes; other call states are
        /// copied into Status, and a broken network is additionally recorded as NetworkBrokenError.
        /// </summary>
        private bool PingDevice()
        {
            var response = Master.ReadHoldingRegisters(new Address(0x0808, (ushort)0x02));

            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep(1);
            }

            Status.SetFromCallStateEnum(response.CallState);
            if (response.CallState == CallStateEnum.NetworkBroken)
            {
                Status.SetError<NetworkBrokenError>();
            }

            return response.CallState == CallStateEnum.Finished;
        }

        /// <summary>
        /// Waits two seconds, closes the communication and builds it up again, then pings for up to
        /// 90 seconds. On timeout it sets TimeoutError and returns false. It is used after a
        /// successful transfer and also when the target stops answering during status polling.
        /// </summary>
        private bool WaitForFlashing()
        {
            DeviceAction.Wait(2000);
            CloseCommunication();

            PrepareCommunication();
            EstablishCommunication();

            if (!WaitForDevicetoReboot(90000))
            {
                Status.SetError<TimeoutError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Polls gateway and target status until a decision is reached. The gateway reading also
        /// updates percentage. Status 1 from either side logs its error and returns false. The
        /// method returns true when both read 0 in the same pass, or when percentage reaches 100.
        /// </summary>
        private bool CheckStateAfterTransfer()
        {
            // The uint.MaxValue starting values cannot equal any byte read, so the first reading
            // of each register is always interpreted.
            uint gatewayStatusReceived = uint.MaxValue;
            uint targetStatusReceived = uint.MaxValue;

            uint gatewayStatusToInterpret = 0xFF;
            uint gatewayStatusErrorToInterpret = 0xFF;
            uint targetStatusToInterpret = 0xFF;
            uint targetStatusErrorToInterpret = 0xFF;
            
            do
            {
                uint newgatewayStatus = ReadGatewayStatusRegister();
                ProgressBarDialog.SetCurrentProgress(percentage);

                if (newgatewayStatus != gatewayStatusReceived)
                {
                    // The low byte is the status code and the top byte is the error code that is
                    // passed to the error logger.
                    gatewayStatusToInterpret = newgatewayStatus & 0xFF;
                    gatewayStatusErrorToInterpret = (newgatewayStatus & 0xFF000000) >> 24;

                    // if gateway has status error then we return from here.
                    if (gatewayStatusToInterpret == 0x01)
                    {
                        GetGatewayStatusErrorMessage(gatewayStatusErrorToInterpret);
                        return false;
                    }
                    // Statuses 0 and 2 to 7 only change the progress text. Any other code is
                    // stored and does not end the loop.
                    if (gatewayStatusToInterpret == 0x00)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Handover success !");
                    }
                    else if (gatewayStatusToInterpret == 0x02)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Host uploading...");
                    }

                    else if (gatewayStatusToInterpret == 0x03)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Verifing...");
                    }
                    else if (gatewayStatusToInterpret == 0x04)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Ready for upload...");
                    }
                    else if (gatewayStatusToInterpret == 0x05)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Target Uploading...");
                    }
                    else if (gatewayStatusToInterpret == 0x06)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Self processing...");
                    }
                    else if (gatewayStatusToInterpret == 0x07)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Finalizing...");
                    }


                    gatewayStatusReceived = newgatewayStatus;
                }


                // The target is polled in every pass, and a value is interpreted only when it
                // differs from the previous reading.
                uint newtargetStatus = ReadTargetStatusRegister();

                if (newtargetStatus != targetStatusReceived)
                {
                    targetStatusToInterpret = newtargetStatus & 0xFF;
                    targetStatusErrorToInterpret = (newtargetStatus & 0xFF000000) >> 24;

                    if (targetStatusToInterpret == 0x01)
                    {
                        GetTargetStatusErrorMessage(targetStatusErrorToInterpret);

                        return false;
                    }

                    targetStatusReceived = newtargetStatus;
                }

                // Each interpreted status keeps its last changed value, so a gateway 0 seen in an
                // earlier pass still counts when the target reaches 0 later.
                if(targetStatusToInterpret == 0x00 && gatewayStatusToInterpret == 0x00)
                {
                    return true;
                }

            } while (percentage != 100);

            // Reaching 100 % without both statuses at 0 is also reported as success.
            return true;
        }

        /// <summary>
        /// Returns the first crumb of the target status reply. A user stop returns 1, which the
        /// caller treats as a target error. A reply without data is treated as the device
        /// restarting and returns 0.
        /// </summary>
        private byte ReadTargetStatusRegister()
        {
            ushort fwTargetStatusRegister = FW_UPDATE_TARGET_STATUS;

             var response = Master.ReadHoldingRegisters(new Address(fwTargetStatusRegister, 0x02) { ModbusAddress = Device.Handle.Communication.ModbusAddress });

            if (Master.IsStopped)
            {
                SendCancelcommand();

                return 0x01;
            }

            // When the target stops answering, the communication is rebuilt and the device is
            // awaited for up to 90 seconds, plus 6 more seconds. Returning 0 then lets the poll
            // finish as soon as the gateway also reports 0.
            if (response?.Result == null)
            {
                WaitForFlashing();
                DeviceAction.Wait(6000);

                return 0x00;
            }

            var statusArray = TransportValueConverter.TransportValueToCrumbs(response.Result);
            // A null conversion result also gives status 0.
            if (statusArray != null)
            {
                logger.Info($"*********TARGET*********");
                logger.Info(statusArray);
                logger.Info("************************");
                return statusArray[0];
            }

            return 0;
        }

        /// <summary>
        /// The gateway is addressed with unit ID 0xFF. A user stop is reported as error status 1,
        /// and a reply without data as status 2, so the caller keeps polling.
        /// </summary>
        private byte ReadGatewayStatusRegister()
        {
            ushort fwGatewayStatusRegister = FILE_UPLOAD_GATEWAY_STATUS;
            var response = Master.ReadHoldingRegisters(new Address(fwGatewayStatusRegister, 0x02) { ModbusAddress = 0xFF });

            if (Master.IsStopped)
            {
                SendCancelcommand();

                return 0x01;
            }

            if (response?.Result != null)
            {

                var statusArray = TransportValueConverter.TransportValueToCrumbs(response.Result);
                // The second crumb is scaled by 0.4 into percentage, so a raw 250 gives 100 and
                // ends the caller's poll, while 125 gives 50.
                percentage = Convert.ToInt32(statusArray[1] * 0.4);
                logger.Info("======Gateway======");
                logger.Info(statusArray);
                logger.Info("=======================");
                return statusArray[0]; // only status code
            }
            else
            {
                return 0x02;
            }
        }

        /// <summary>
        /// Logs the name of a gateway error code from 1 to 7; other codes log nothing. This method
        /// only logs, and the caller decides the result.
        /// </summary>
        private void GetGatewayStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case 0x01:
                    {
                        logger.Info("Gateway status Error : INTEGRITY_CHECK_FAIL");
                        break;
                    }
                case 0x02:
                    {
                        logger.Info("Gateway status Error : KEY_FAIL");
                        break;
                    }

                case 0x03:
                    {
                        logger.Info("Gateway status Error : AUTHENTICATION_FAIL");
                        break;
                    }

                case 0x04:
                    {
                        logger.Info("Gateway status Error : TARGET_UPLOAD_FAIL");
                        break;
                    }

                case 0x05:
                    {
                        logger.Info("Gateway status Error : SELF_PROCESSING_FAIL");
                        break;
                    }

                case 0x06:
                    {
                        logger.Info(" Gateway status Error : HOST_UPLOAD_FAIL");
                        break;
                    }

                case 0x07:
                    {
                        logger.Info(" Gateway status Error : PROCESS_ERROR");
                        break;
                    }

                default:
                    break;

            }
        }

        /// <summary>
        /// Same as the gateway logger but with target error names, where codes 5 and 6 differ;
        /// other codes log nothing.
        /// </summary>
        private void GetTargetStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case 0x01:
                    {
                        logger.Info(" Target status Error : INTEGRITY_CHECK_FAIL");
                        break;
                    }
                case 0x02:
                    {
                        logger.Info(" Target status Error : KEY_FAIL");
                        break;
                    }

                case 0x03:
                    {
                        logger.Info(" Target status Error : AUTHENTICATION_FAIL");
                        break;
                    }

                case 0x04:
                    {
                        logger.Info(" Target status Error : TARGET_UPLOAD_FAIL");
                        break;
                    }

                case 0x05:
                    {
                        logger.Info(" Target status Error : INSTALATION_FAIL");
                        break;
                    }

                case 0x06:
                    {
                        logger.Info(" Target status Error : FINALIZING_FAIL");
                        break;
                    }

                case 0x07:
                    {
                        logger.Info(" Target status Error : PROCESS_ERROR");
                        break;
                    }

                default:
                    break;

            }
        }

        /// <summary>
        /// Wait until the device is rebooted and the communication is up again.
        /// Returns false when the given time has elapsed.
        /// </summary>
        /// <param name="timeout"></param>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            // Progress is reset to 5 % with the reboot text, and the device gets two seconds
            // before the first ping. Each ping through PingDevice also steps the progress bar.
            ProgressBarDialog.SetCurrentProgress(5, Resource.ActUpdDev_RebootDev);

            DeviceAction.Wait(2000);
            return PingWithFunction(() => PingDevice(), 5, 100, timeout, 500);

        }
    }

    /// <summary>
    /// Result of SliceFileInBlocks: how many 237-byte blocks the file needs, and how many bytes of
    /// the last block are valid, from 1 to 237.
    /// </summary>
    internal class FileSlicingStatistics
    {
        public ushort TotalNrOfBlocks { get; set; }

        public byte LastBlockSize { get; set; }
    }
    /// <summary>
    /// Reorders raw register values by value layout. Numeric layouts need an exact register count,
    /// reverse the register order and swap the two bytes inside each register. Byte and char arrays
    /// are returned unchanged.
    /// </summary>
    public class HoldingRegistersFormatter
    {
        /// <summary>
        /// The constructor replaces this empty list with the caller's list itself, without copying
        /// it, so BYTE_ARRAY and CHAR_ARRAY return that same instance.
        /// </summary>
        List<ushort> registers = new List<ushort>();

        public HoldingRegistersFormatter(List<ushort> registers)
        {
            this.registers = registers;
        }

        /// <summary>
        /// Only the register count matters for the swap, not the numeric type: SINT_16 is handled
        /// like UINT_16, and FP_32 like UINT_32. A count that does not match the layout throws
        /// ArgumentException.
        /// </summary>
        public List<ushort> SwapByteOrder(DeviceValueType layout)
        {
            switch (layout)
            {
                case DeviceValueType.BYTE_ARRAY: return registers;
                case DeviceValueType.CHAR_ARRAY: return registers;
                case DeviceValueType.UINT_8: return FormatByte();
                case DeviceValueType.UINT_16: return SwapRegisters(1);
                case DeviceValueType.UINT_32: return SwapRegisters(2);
                case DeviceValueType.UINT_64: return SwapRegisters(4);
                case DeviceValueType.SINT_16: return SwapRegisters(1);
                case DeviceValueType.FP_32: return SwapRegisters(2);
                case DeviceValueType.FP_64: return SwapRegisters(4);
                case DeviceValueType.IM0_STRUCTURE: return SwapIm0StructureBytes();
                case DeviceValueType.FP_32_TS: return SwapTimestampedRegisters(2);
                default: throw new ArgumentException("Formatter received register values with unknown data layout!");
            }
        }

        /// <summary>
        /// Swaps the single register and keeps only its low byte. For example, 0x1234 becomes
        /// 0x3412 and then 0x12, which is the original high byte.
        /// </summary>
        private List<ushort> FormatByte()
        {
            var swapped = SwapRegisters(1);
            swapped[0] &= 0x00FF;
            return swapped;
        }

        /// <summary>
        /// Requires exactly quantity registers. For UINT_32, [0x1234, 0xABCD] becomes [0xCDAB,
        /// 0x3412]: the last register comes first, and each register has its bytes swapped.
        /// </summary>
        private List<ushort> SwapRegisters(int quantity)
        {
            if (registers.Count != quantity)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values " +
                    String.Format("to format correctly! Should receive {0}, instead received: ", quantity) +
                    String.Format("{0}", registers.Count));
            }

            ushort[] swapped = new ushort[registers.Count];

            for (int a = 0; a < quantity; a++)
            {
                swapped[a] = SwapRegisterBytes(registers[quantity - 1 - a]);
            }

            return swapped.ToList();
        }

        /// <summary>
        /// Requires exactly quantity value registers followed by two timestamp registers. The
        /// first quantity registers are the value and are swapped on their own. The timestamp
        /// words are then taken from the last two registers and appended in reverse order with
        /// their bytes swapped.
        /// </summary>
        private List<ushort> SwapTimestampedRegisters(int quantity)
        {
            if (registers.Count != quantity + 2)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values " +
                    String.Format("to format correctly! Should receive {0}, instead received: ", quantity + 2) +
                    String.Format("{0}", registers.Count));
            }

            // A separate formatter is used on the value registers alone, so the count check in
            // SwapRegisters passes while the two timestamp registers are left out.
            List<ushort> swapped = new HoldingRegistersFormatter(registers.GetRange(0, quantity)).SwapRegisters(quantity);
            SwapTimestamp(swapped);
            return swapped;
        }

        /// <summary>
        /// With FP_32_TS input [v0, v1, t0, t1], the result is [swap v1, swap v0, swap t1, swap
        /// t0].
        /// </summary>
        private void SwapTimestamp(List<ushort> swapped)
        {
            swapped.Add(SwapRegisterBytes(registers[registers.Count - 1]));
            swapped.Add(SwapRegisterBytes(registers[registers.Count - 2]));
        }

        /// <summary>
        /// Swaps the higher and lower bytes of specific registers within an IM0 structure.
        /// </summary>
        /// <returns>The given registers of the received IM0 structure with the higher and lower byte swapped.</returns>
        private List<ushort> SwapIm0StructureBytes()
        {
            // Only the registers at indexes 0, 19, 22, 23, 24 and 26 get their bytes swapped; 1 to
            // 18, 20, 21 and 25 are kept as read.
            if (registers.Count != 27)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values" +
                    String.Format(" to format Uint8 correctly! Should receive 27, instead received: {0}", registers.Count));
            }

            List<ushort> swapped = new List<ushort>(registers);

            swapped[0] = SwapRegisterBytes(registers[0]); //IM0SubTypeIdentification

            for (int a = 1; a < 19; a++)
            {
                swapped[a] = registers[a]; //INT_8[16] + 2 INT_8 -> No swap needed
            }

            swapped[19] = SwapRegisterBytes(registers[19]); //PhysicalFeature

            swapped[20] = registers[20];
            swapped[21] = registers[21];
            swapped[22] = SwapRegisterBytes(registers[22]);

            swapped[23] = SwapRegisterBytes(registers[23]);
            swapped[24] = SwapRegisterBytes(registers[24]);
            swapped[25] = registers[25];
            swapped[26] = SwapRegisterBytes(registers[26]);

            return swapped;
        }

        /// <summary>
        /// Swapping the two bytes from BitConverter and converting them back reverses the bytes
        /// whatever the machine byte order; 0x1234 becomes 0x3412.
        /// </summary>
        private ushort SwapRegisterBytes(ushort register)
        {
            byte[] registerBytes = BitConverter.GetBytes(register);
            byte[] swappedRegisterBytes = new byte[registerBytes.Length];
            swappedRegisterBytes[0] = registerBytes[1];
            swappedRegisterBytes[1] = registerBytes[0];
            return BitConverter.ToUInt16(swappedRegisterBytes, 0);
        }
    }
}
