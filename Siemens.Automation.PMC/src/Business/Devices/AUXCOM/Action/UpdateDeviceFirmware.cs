/*
 * Updates AUXCOM firmware over Modbus. Confirmation must run first: it lets the user pick a .fwp
 * package, loads its modules, checks the device code and extension, and shows the confirmation and
 * caution dialogs. Execute then handles each module in turn: a handshake on register 2058, a
 * transfer in 237-byte blocks through the gateway's combined read/write at 4608/4729, and polling
 * of the gateway and target status registers until both report 0. Afterwards the connection is
 * rebuilt and the device pinged until it answers again. Each stage that fails records its own
 * error type in Status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Update;

namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    /// <summary>
    /// Action to update device firmware
    /// </summary>
    public class UpdateDeviceFirmware : AUXCOMDeviceAction, IFwVersion
    {
        /// <summary>
        /// Filled by LoadFirmwareFile from the package modules; it is null when a module could not
        /// be cast, which CheckFirmware rejects.
        /// </summary>
        private List<SnGFirmwareFile> m_TargetFirmware; // it is used atleast below 3 signatures
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// Register written with each file block; FW_READ_ADDRESS is read back in the same request
        /// to get the block acknowledgement.
        /// </summary>
        protected const ushort FW_WRITE_ADDRESS = 4608;
        protected const ushort FW_READ_ADDRESS = 4729;
        private SnGFirmwareZipFile m_UpdateFile;
        protected int mResponseTimeout;
        /// <summary>
        /// Gateway status register polled after the transfer; FW_UPDATE_TARGET_STATUS holds the
        /// matching target address, which ReadTargetStatusRegister and PingDevice use as the
        /// literal 2056.
        /// </summary>
        public const ushort FILE_UPLOAD_GATEWAY_STATUS = 4731;
        public const ushort FW_UPDATE_TARGET_STATUS = 2056;
        /// <summary>
        /// Gateway progress in percent, set by ReadGatewayStatusRegister and read by
        /// CheckStateAfterTransfer both for the progress bar and as its loop end.
        /// </summary>
        protected int percentage;
        public string FilePath
        {
            get { return mUpdateFilePath; }
            set { mUpdateFilePath = value; }
        }

        /// <summary>
        /// Private member for the update file path
        /// </summary>
        protected string mUpdateFilePath = string.Empty;
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;
        /// <summary>
        /// Holds the IMData for the device
        /// </summary>
        protected IMData m_ImData = IMData.NullData;
        /// <summary>
        /// Holds the slave id for the device
        /// </summary>
        protected Byte mSlaveID = Byte.MaxValue;
        /// <summary>
        /// Creates the instance of group setting read
        /// </summary>
        /// <param name="device">Device</param>
        /// <param name="actionText">Display Text</param>
        public UpdateDeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_DeviceType = SystemFileDeviceIds.AUXCOM;
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            percentage = 0;
        }
        protected override string ConfirmationText
        {
            get
            {
                // Reads the running firmware version from IDENT_FW_COM at the device's own Modbus
                // address and formats it with the package's product version. m_UpdateFile is
                // dereferenced, so LoadFirmwareFile must have run first.
                var address = Device.ParameterSetProperties.Get<IAddress>("IDENT_FW_COM");
                //Add modbus address to the identification register address
                var readAddress = new Address(address) { ModbusAddress = Device.Handle.Communication.ModbusAddress };
                ushort[] data;
                // A failed read only clears the status when the error is NetworkBrokenError; the
                // text is still built, with the invalid version when nothing was read.
                if( !ReceiveFromDevice(readAddress, out data) && Status.Error.Is<NetworkBrokenError>() )
                {
                    // consider it as connection failure, but try to connect anyway 
                    Status.Reset();
                }
                // data stays null when nothing was read, and the text then shows the sales string
                // of PmcVersion.Invalid.
                var sieComInfo = data != null ? new PmcVersion(TransportValueConverter.TransportValueToCrumbs(data)) : PmcVersion.Invalid;
                var deviceVersion = sieComInfo.SalesVersionString;
                return string.Format(Siemens.Automation.PMC.Properties.Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, deviceVersion, m_UpdateFile.ProductVersion.ToString());
            }
        }
        /// <summary>
        /// Checks the password requirement before the base validation.
        /// </summary>
        public override bool DeviceValidation()
        {
            if (!CheckPasswordRequirement())
            {
                // AUXCOM is not matching the current password level. Action cannot be executed.
                return false;
            }
            // Once the password check passes, the result of the base validation decides.
            if (!base.DeviceValidation())
                return false;
            return true;

        }

        /// <summary>
        /// Shows required confirmations before upload
        /// </summary>
        /// <returns>True if all confirmations are successful</returns>
        protected override bool Confirmation()
        {
            // Each step relies on the one before: LoadFirmwareFile needs the path selected here,
            // CheckFirmware needs the loaded modules, and the dialogs appear only for a package
            // that passed the checks. The first false ends the chain.
            if (!SelectUpdateFile("Firmware File", ""))
                return false;
            if (!LoadFirmwareFile())
                return false;
            if (!CheckFirmware())
                return false;
            if (!ConfirmationDialog())
                return false;
            if (!ShowWarning())
                return false;
            return true;
        }
        /// <summary>
        /// FinalizeAction
        /// </summary>
        protected override void FinalizeAction()
        {
            // The success box appears only when nothing problematic was set in Status during the
            // action.
            if (!Status.IsProblematic)
            {
                FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info);
            }
            base.FinalizeAction();
        }
        /// <summary>
        /// Performs a device firmware update 
        /// </summary>
        public override void Execute()
        {
            // On a failed module Execute records FWUpdateCouldNotStartError and stops; otherwise
            // progress is set to 100 before the reconnect and reboot wait.
            if (!ExecuteDeviceFirmwareUpdate(m_TargetFirmware))
            {
                Status.SetError<FWUpdateCouldNotStartError>();
                return;
            }
            Wait(1000);
            ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
            // The result is not checked here; on timeout WaitForFlashing sets TimeoutError in
            // Status itself.
            WaitForFlashing();
        }

        /// <summary>
        /// Lets user select file to update
        /// </summary>
        /// <returns>True if a file was selected, otherwise false</returns>
        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            // The base overload writes the chosen path into mUpdateFilePath through the out
            // parameter and offers only *.fwp files.
            return (SelectUpdateFile (filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp"));
        }
        private bool ShowWarning()
        {
            var result = FeedbackHandler.Show("Caution! During a firmware update, the protective function of an AFDD and FI type B is briefly interrupted."
                                                + "Please carry out the firmware update only at a safe time or with additional protective measures.", "", PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Question);
            // Any result other than OK returns false and ends Confirmation.
            return ((result == DialogResult.OK));
        }
        /// <summary>
        /// Loads the file to update
        /// </summary>
        /// <returns>True if file is loaded, otherwise false</returns>
        private bool LoadFirmwareFile()
        {
            // A load failure logs the path and sets WrongUpdatePackageError; on success the
            // modules are cast into m_TargetFirmware.
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(mUpdateFilePath))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            m_TargetFirmware = GetDeviceFirmwareFile();
            return true;
        }
        private bool IsDeviceReadyToUpdate()
        {
            // First writes 2 to register 2058, the same value SendCancelcommand writes there, and
            // ignores the result. Then up to 10 writes of 1 to 2058 at the device's Modbus address
            // follow, each with a one-second wait after it. The first call that finishes returns
            // true, so the handshake can take about 10 seconds before it gives up.
            ushort value = 0x2;
            SendToDevice(new Address(2058, 1), new ActionCommand(value));
            for (int i = 0; i < 10; i++)
            {
                ushort initialization = 0x01;
                var response = Master.WriteSingleRegister(new Address(2058) { ModbusAddress = Device.Handle.Communication.ModbusAddress }, new ActionCommand(initialization));
                Wait(1000);
                if (response.CallState == CallStateEnum.Finished)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Checks if selected firmware is allowed to be downloaded to meter
        /// </summary>
        /// <returns>True if success</returns>
        private bool CheckFirmware()
        {
            // Only the first module's device code is checked; a null list is rejected.
            if (m_TargetFirmware == null || m_TargetFirmware[0].MDeviceCode != "5ST3 COM AS+FC")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            // The extension check runs only for a non-empty path; a wrong extension is reported as
            // WrongUpdatePackageNoDowngradeError.
            if (FilePath.IsNotNullOrEmpty())
            {
                // The extension check ignores case, so ".FWP" is accepted.
                if (!string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
                {
                    Status.SetError<WrongUpdatePackageNoDowngradeError>();
                    return false;
                }
            }
            return true;
        }
        private List<SnGFirmwareFile> GetDeviceFirmwareFile()
        {
            try
            {
                List<SnGFirmwareFile> fwFiles = new List<SnGFirmwareFile>();
                // Any exception while enumerating or casting the modules is logged and turned into
                // a null result instead of propagating.
                foreach (var file in m_UpdateFile.Modules)
                {
                    fwFiles.Add((SnGFirmwareFile)file);
                }
                return fwFiles;
            }
            catch (System.Exception)
            {
                s_Logger.Error("Error while comparing firmware versions.");
                return null;
            }
        }

        /// <summary>
        /// SnG firmware files take their version from their parsed developer short string; any
        /// other FirmwareFile falls back to its SalesVersion.
        /// </summary>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            var snGFwFile = fwFile as SnGFirmwareFile;
            if (snGFwFile != null)
            {
                return PmcVersion.Parse(snGFwFile.DeveloperVersionShortString);
            }
            return fwFile.SalesVersion;
        }
        /// <summary>
        /// Example: 500 bytes need ceiling(500 / 237) = 3 blocks with a last block of 500 % 237 =
        /// 26 bytes. 474 bytes give 2 blocks and a remainder of 0, which becomes a full last block
        /// of 237.
        /// </summary>
        private FileSlicingStatistics SliceFileInBlocks(int fileSize)
        {
            byte maximalNrOfDataBytesInBlock = 237;
            // Convert.ToUInt16 throws OverflowException if more than 65535 blocks would be needed.
            ushort totalNrOfBlocks = Convert.ToUInt16(Math.Ceiling((double)fileSize / maximalNrOfDataBytesInBlock));
            byte lastBlockSize = (byte)(fileSize % 237);
            lastBlockSize = lastBlockSize == 0 ? maximalNrOfDataBytesInBlock : lastBlockSize;

            return new FileSlicingStatistics()
            {
                TotalNrOfBlocks = totalNrOfBlocks,
                LastBlockSize = lastBlockSize
            };
        }
        /// <summary>
        /// Builds one request: a 2-byte block index and a 2-byte block total, both big-endian, then
        /// a 1-byte count of valid bytes, the data, and 0xFF padding up to 237 data bytes. Every
        /// request is therefore 242 bytes long.
        /// </summary>
        private byte[] PrepareFileWriteRequest(List<byte> file, ushort indexOfCurrentBlock, ushort totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
        {
            byte maxCountOfValidBytesInBlock = 237;
            var fileWriteRequest = new List<byte>();
            // Blocks start at multiples of 237 whatever the count argument is, so block 2 starts
            // at byte 474. The product is computed in int, so it cannot overflow ushort.
            var fileOffset = Convert.ToInt32(indexOfCurrentBlock * maxCountOfValidBytesInBlock);
            var currentBlockIndexArray = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
            var totalCountOfBlocksArray = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);

            fileWriteRequest.AddRange(currentBlockIndexArray);
            fileWriteRequest.AddRange(totalCountOfBlocksArray);
            fileWriteRequest.Add(countOfValidBytesInBlock);
            // GetRange throws when offset plus count exceeds the file length, which is why the
            // last block is sent with LastBlockSize rather than 237.
            fileWriteRequest.AddRange(file.GetRange(fileOffset, countOfValidBytesInBlock));

            if (countOfValidBytesInBlock < maxCountOfValidBytesInBlock)
            {
                byte[] remainingPlaceHolder = System.Linq.Enumerable.ToArray(Enumerable.Repeat((byte)0xFF, (maxCountOfValidBytesInBlock - countOfValidBytesInBlock)));
                fileWriteRequest.AddRange(remainingPlaceHolder);
            }
            return fileWriteRequest.ToArray();
        }
        private bool WriteFileBlocks(List<byte> file)
        {
            byte maxCountOfValidBytesInBlock = 237;
            ushort indexOfCurrentBlock = 0;
            // Every block except the last is sent with 237 bytes, and the last with LastBlockSize.
            // A failed block returns false at once, and no later block is sent.
            var fileSlicingStatistics = SliceFileInBlocks(file.Count);
            lock (new object())
            {
                ProgressBarDialog.SetCurrentProgress(0.5, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                for (; indexOfCurrentBlock < fileSlicingStatistics.TotalNrOfBlocks - 1; indexOfCurrentBlock++)
                {
                    var fileWriteQuery = PrepareFileWriteRequest(file, indexOfCurrentBlock, fileSlicingStatistics.TotalNrOfBlocks, maxCountOfValidBytesInBlock);
                    if (WriteBlock(indexOfCurrentBlock, fileWriteQuery, fileSlicingStatistics))
                    {
                        // Progress runs toward 95 percent over the full blocks: with 3 blocks,
                        // block 0 shows 0 and block 1 shows 95 * 1 / 3 ≈ 31.7.
                        var progressBarPosition = (95.0 * (indexOfCurrentBlock) / fileSlicingStatistics.TotalNrOfBlocks);
                        ProgressBarDialog.SetCurrentProgress(progressBarPosition, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                    }
                    else
                        return false;
                }
                var fileWriteLastQuery = PrepareFileWriteRequest(file, indexOfCurrentBlock, fileSlicingStatistics.TotalNrOfBlocks, fileSlicingStatistics.LastBlockSize);

                if (WriteBlock(indexOfCurrentBlock, fileWriteLastQuery, fileSlicingStatistics))
                {
                    // Uses integer division: for 3 blocks the last index 2 gives 200 / 3 = 66.
                    ProgressBarDialog.SetCurrentProgress((Convert.ToInt32(((indexOfCurrentBlock) * 100) / (fileSlicingStatistics.TotalNrOfBlocks))), Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Resumes the master, writes 2 to register 2058 at the device address and logs the call
        /// state. Both paths return false, so a cancelled or failing block always counts as a
        /// failed transfer.
        /// </summary>
        private bool SendCancelcommand()
        {
            try
            {
                Master.ResumeCommunication();
                ushort initialization = 0x02;
                var response = Master.WriteSingleRegister(new Address(2058) { ModbusAddress = Device.Handle.Communication.ModbusAddress }, new ActionCommand(initialization));
                DeviceAction.logger.Info($"Firmware Update Cancel command send to Unit ID =>{Device.Handle.Communication.ModbusAddress} with result ==>{response.CallState}");
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the block to the device
        /// </summary>
        /// <returns>TRUE if succeeded, otherwise false</returns>
        private bool WriteBlock(uint indexOfCurrentBlock, byte[] block, FileSlicingStatistics fileSlicingStatistics)
        {
            try
            {
                // The block goes to FW_WRITE_ADDRESS at the gateway parent's Modbus address, and
                // FW_READ_ADDRESS is read in the same request. The reply carries the echoed block
                // index in Result[0] and a status code in Result[1].
                IModbusResponseWithData<ushort[]> response = (IModbusResponseWithData<ushort[]>)Master.ReadWriteMultipleRegisters(
                                                                                                               new Address(FW_WRITE_ADDRESS) { ModbusAddress = Device.Handle.GetGatewayParent().Communication.ModbusAddress },
                                                                                                               new Address(FW_READ_ADDRESS), ModbusUtilities.ConvertToRegisterValues(block));
                // A user stop sends the cancel command, which returns false and so aborts the
                // transfer.
                if (response.CallState == CallStateEnum.StoppedByUser)
                {
                    return SendCancelcommand();
                }
                if (response.Result == null)
                {
                    return false;
                }

                // A reply for any other block index is logged and aborts the transfer.
                bool hasErrorOccured = response.Result[0] != indexOfCurrentBlock;
                if (hasErrorOccured)
                {
                    DeviceAction.logger.Info(string.Format("Unexpected index of current block. Current block index: " + indexOfCurrentBlock + " - Received index: " + response.Result[0] + ". File transaction aborted."));
                    return false;
                }
                // Status code 0 is the only success; codes 1 to 8 are logged with their meaning,
                // and any other value is logged as unknown.
                switch (response.Result[1])
                {
                    case 0:
                        return true;
                    case 1:
                        DeviceAction.logger.Info("Sequence Failure: The sequence of blocks is not correct. File transaction aborted.");
                        return false;
                    case 2:
                        DeviceAction.logger.Info("Timeout Failure: No Response from Modbus Slave. File transaction aborted.");
                        return false;
                    case 3:
                        DeviceAction.logger.Info("Locked file Failure: The file to write is locked due to another pending data transfer. File transaction aborted.");
                        return false;
                    case 4:
                        DeviceAction.logger.Info("Protected file Failure: The file to write is locked due to an active write protection mechanism. File transaction aborted.");
                        return false;
                    case 5:
                        DeviceAction.logger.Info("Unknown File Failure: The type of the file to transfer is unknown by the device. File transaction aborted.");
                        return false;
                    case 6:
                        DeviceAction.logger.Info("Prohibited transfer Failure: It is not allowed to transfer this kind of file via this interface. File transaction aborted.");
                        return false;
                    case 7:
                        DeviceAction.logger.Info("Target Failure: The target of the data transfer is not available. File transaction aborted.");
                        return false;
                    case 8:
                        DeviceAction.logger.Info("Processing Failure: File transaction aborted.");
                        return false;
                    default:
                        DeviceAction.logger.Info("Unknown File Transfer Failure. File transaction aborted.");
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a reply that cannot be cast to the expected response
                // type, is logged and followed by the cancel command, which returns false.
                DeviceAction.logger.Info($"{ex.Message}");
                return  SendCancelcommand();
            }
        }
        private bool ExecuteDeviceFirmwareUpdate(List<SnGFirmwareFile> fwFiles)
        {
            // Modules are handled one after another, each with its own handshake, transfer and
            // status polling. The first failure stops the loop; the transfer and polling stages
            // set their own errors in Status.
            foreach (var fwFile in fwFiles)
            {
                if (!IsDeviceReadyToUpdate())
                {
                    return false;
                }
                // Copying Data into a List lets WriteFileBlocks and PrepareFileWriteRequest slice
                // it with GetRange.
                var fileData = new List<byte>(fwFile.Data);
                if (!WriteFileBlocks(fileData))
                {
                    Status.SetError<FirmwareUpdateTransferError>();
                    return false;
                }

                if (!CheckStateAfterTransfer())
                {
                    Status.SetError<FirmwareUpdateInitializeError>();
                    return false;
                }
            }
            return true;
        }

        private bool PingDevice()
        {
            // Reads two registers at 2056, the target status address, steps the progress bar when
            // one exists and mirrors the call state into Status. NetworkBroken also sets
            // NetworkBrokenError, and only a finished call counts as an answer.
            IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(new Address(2056, 2));
            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep(1);
            }
            Status.SetFromCallStateEnum(response.CallState);
            if (response.CallState == CallStateEnum.NetworkBroken)
            {
                Status.SetError<NetworkBrokenError>();
            }

            return (response.CallState == CallStateEnum.Finished);
        }
        private bool WaitForFlashing()
        {
            // Waits 2 seconds and rebuilds the connection by closing, preparing and establishing
            // it in that order. It then waits for the reboot with the default 90-second limit, and
            // a timeout sets TimeoutError.
            Wait(2000);
            CloseCommunication();
            PrepareCommunication();
            EstablishCommunication();
            if (!WaitForDevicetoReboot())
            {
                Status.SetError<TimeoutError>();
                return false;
            }
            return true;
        }
        private bool CheckStateAfterTransfer()
        {
            // The previous values start at uint.MaxValue, which no byte status can equal, so the
            // first reading of each register is always evaluated.
            uint prevSrcodeSigGateWay = uint.MaxValue;
            uint prevSrcodeSigTarget = uint.MaxValue;
            byte srcodeSigGateWay = 0xFF;
            byte errorStatusGateway = 0xFF;
            byte srcodeSigTarget = 0xFF;
            byte errorStatusTarget = 0xFF;
            // Each round reads the gateway status, which also updates percentage, then the target
            // status, and evaluates each only when its value changed. Status 1 from either side
            // logs the error and fails, and both at 0 means success.
            do
            {
                // percentage comes from the previous round's gateway read: a progress byte of 250
                // gives 250 * 0.4 = 100, which ends the loop even when the statuses are not yet
                // both 0.
                ProgressBarDialog.SetCurrentProgress(percentage);
                // After a user stop this returns 1 and takes the gateway error path; an unreadable
                // register returns 2 and shows "Host uploading...".
                var gatewaystatus = ReadGatewayStatusRegister();
                if (gatewaystatus != prevSrcodeSigGateWay)
                {
                    srcodeSigGateWay = (byte)(gatewaystatus & 0x000000FF);
                    errorStatusGateway = (byte)((gatewaystatus & 0xFF000000) >> 24);
                    if (srcodeSigGateWay == 1)
                    {
                        GetGatewayStatusErrorMessage(errorStatusGateway);
                        return false;
                    }
                    if (srcodeSigGateWay == 0)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Handover success !");
                    }

                    if (srcodeSigGateWay == 2)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Host uploading...");
                    }

                    if (srcodeSigGateWay == 3)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Verifying...");
                    }

                    if (srcodeSigGateWay == 4)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Ready for upload...");
                    }

                    if (srcodeSigGateWay == 5)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Target Uploading...");
                    }

                    if (srcodeSigGateWay == 6)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Self processing...");
                    }

                    if (srcodeSigGateWay == 7)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Finalizing...");
                    }
                    prevSrcodeSigGateWay = gatewaystatus;
                }

                // Returns 1 after a user stop, which fails here. It returns 0 when nothing could
                // be read, after it has already waited for the reboot.
                var targetstatus = ReadTargetStatusRegister();
                if (targetstatus != prevSrcodeSigTarget)
                {
                    srcodeSigTarget = (byte)(targetstatus & 0x000000FF);
                    errorStatusTarget = (byte)((targetstatus & 0xFF000000) >> 24);
                    if (srcodeSigTarget == 1)
                    {
                        GetTargetStatusErrorMessage(errorStatusTarget);
                        return false;
                    }
                    prevSrcodeSigTarget = targetstatus;
                }
                // The byte values persist across rounds, so a side that reached 0 in an earlier
                // round still counts here.
                if (srcodeSigTarget == 0 && srcodeSigGateWay == 0)
                {
                    break;
                }
            }
            while (percentage != 100);
            return true;
        }
        private byte ReadTargetStatusRegister()
        {
            ushort address = 2056;

            Address sendAddr = new Address(address, 2) { ModbusAddress = Device.Handle.Communication.ModbusAddress };
            IModbusResponseWithData<ushort[]> response = (IModbusResponseWithData<ushort[]>)Master.ReadHoldingRegisters(sendAddr);
            // IsStopped is checked after the read; on a stop the cancel command is sent and 1 is
            // returned, so the caller fails.
            if (Master.IsStopped)
            {
                SendCancelcommand();
                return 0x01;
            }
            // Without a reply, WaitForFlashing reconnects and pings the device, another 6 seconds
            // pass, and 0 is returned, which the caller counts as a finished target.
            if(response?.Result == null)
            {
                WaitForFlashing();
                Wait(6000);
                return 0x00;
            }
            byte[] act_values = TransportValueConverter.TransportValueToCrumbs(response.Result);
            if (act_values != null)
            {
                logger.Info("*********TARGET*********");
                logger.Info(act_values);
                logger.Info("************************");
                return act_values[0];
            }
            return 0;
        }
        private byte ReadGatewayStatusRegister()
        {
            ushort address = FILE_UPLOAD_GATEWAY_STATUS;
            // The gateway is read at Modbus address 255 rather than the device address, two
            // registers from FILE_UPLOAD_GATEWAY_STATUS.
            Address sendAddr = new Address(address, 2) { ModbusAddress = 255 };
            IModbusResponseWithData<ushort[]> response = (IModbusResponseWithData<ushort[]>)Master.ReadHoldingRegisters(sendAddr);
            if (Master.IsStopped)
            {
                SendCancelcommand();
                return 0x01;
            }
            if (response?.Result != null)
            {
                byte[] act_values = TransportValueConverter.TransportValueToCrumbs(response.Result);
                // Byte 0 is the status code, and byte 1 is scaled by 0.4 into percentage, so 125
                // gives 50; Convert.ToInt32 rounds to the nearest integer.
                if (act_values != null && act_values.Length > 1)
                {
                    percentage = Convert.ToInt32(act_values[1] * 0.4);
                    logger.Info("======Gateway======");
                    logger.Info(act_values);
                    logger.Info("=======================");
                    return act_values[0];
                }
            }
            // Missing or short data returns 2, so polling goes on.
            return 0x02;
        }

        private void GetGatewayStatusErrorMessage(uint error)
        {

            // Only logs: codes other than 1 to 7 are ignored, and the caller returns false in
            // either case.
            switch (error)
            {
                case 1:
                    logger.Info("Gateway status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case 2:
                    logger.Info("Gateway status Error : KEY_FAIL");
                    break;
                case 3:
                    logger.Info("Gateway status Error : AUTHENTICATION_FAIL");
                    break;
                case 4:
                    logger.Info("Gateway status Error : TARGET_UPLOAD_FAIL");
                    break;
                case 5:
                    logger.Info("Gateway status Error : SELF_PROCESSING_FAIL");
                    break;
                case 6:
                    logger.Info(" Gateway status Error : HOST_UPLOAD_FAIL");
                    break;
                case 7:
                    logger.Info(" Gateway status Error : PROCESS_ERROR");
                    break;


            }

        }
        private void GetTargetStatusErrorMessage(uint error)
        {

            // Target codes 1 to 7 are logged and other codes ignored; the caller fails in either
            // case.
            switch (error)
            {
                case 1:
                    logger.Info(" Target status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case 2:
                    logger.Info(" Target status Error : KEY_FAIL");
                    break;
                case 3:
                    logger.Info(" Target status Error : AUTHENTICATION_FAIL");
                    break;
                case 4:
                    logger.Info(" Target status Error : TARGET_UPLOAD_FAIL");
                    break;
                case 5:
                    logger.Info(" Target status Error : INSTALATION_FAIL");
                    break;
                case 6:
                    logger.Info(" Target status Error : FINALIZING_FAIL");
                    break;
                case 7:
                    logger.Info(" Target status Error : PROCESS_ERROR");
                    break;


            }
        }
        /// <summary>
        /// Waits for device if IP won't change
        /// </summary>
        /// <param name="timeout">Overall time after which the ping will be stopped - default 90sec. </param>
        /// <returns>True when device is answered ping, otherwise false</returns>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            // The progress bar is set to 5 percent for the reboot phase, and the 2-second wait
            // comes before the first ping.
            ProgressBarDialog.SetCurrentProgress(5, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_RebootDev);

            //Wait until device is gone 
            Wait(2000);

            return PingWithFunction(() => PingDevice(), 5, 100, timeout);
        }

        /// <summary>
        /// This field contains the reference for ILogger 
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Implementation of Interface
        /// <summary>
        /// Both IFwVersion members throw NotSupportedException, so this action cannot serve version
        /// checks or firmware strings.
        /// </summary>
        public bool CheckFwVersion(Siemens.Automation.PMC.Business.Properties.DeviceVersion toCheckVersion)
        {
            throw new NotSupportedException();
        }

        public string GetFwString(SystemFileStreamId streamId)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    /// <summary>
    /// Holds the block count and the size of the last block of a sliced file.
    /// </summary>
    internal class FileSlicingStatistics
    {
        public ushort TotalNrOfBlocks { get; set; }
        /// <summary>
        /// Between 1 and 237 for a non-empty file, because a remainder of 0 becomes 237.
        /// </summary>
        public byte LastBlockSize { get; set; }
    }
}
