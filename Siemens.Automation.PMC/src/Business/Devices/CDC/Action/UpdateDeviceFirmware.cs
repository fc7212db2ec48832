/*
 * Updates a device's firmware over Modbus in two stages. The confirmation stage picks a package
 * file, loads and checks its modules, and asks the user twice. Execute then takes each module in
 * turn: it asks the device to get ready, sends the file in 242-byte blocks through
 * read/write-multiple-registers requests, and polls the gateway and target status registers until
 * the handover succeeds or an error state appears. m_UpdateFile and m_TargetFirmware are set
 * during Confirmation and read by ConfirmationText and Execute, so Confirmation must succeed
 * first; percentage is written by the gateway status reader and read by the polling loop. Errors
 * travel in Status, and FinalizeAction shows the success message only when Status holds no
 * problem. A nested formatter reorders register bytes according to a data layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Net.NetworkInformation;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.CDC;
using Siemens.Automation.PMC.S7DosApi;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;


using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;

using Siemens.Automation.PMC.Business.Devices;
using log4net;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    public class UpdateDeviceFirmware : CDCDeviceAction, IFwVersion
    {
        /// <summary>
        /// Only GetDeviceFirmwareFile writes to this logger; the other methods log through logger.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Modules of the loaded package in package order. LoadFirmwareFile sets it and
        /// ExecuteDeviceFirmwareUpdate iterates it; it is null when listing the modules threw.
        /// </summary>
        private List<SnGFirmwareFile> m_TargetFirmware;
        /// <summary>
        /// Device type handed to SnGFirmwareZipFile each time a package is loaded; the constructor
        /// fixes it to the CDC id.
        /// </summary>
        private readonly SystemFileDeviceId m_DeviceType;

        #region Constants

        /// <summary>
        /// WriteBlock writes each block to FW_WRITE_ADDRESS, and the same request reads the echoed
        /// block index and result code from FW_READ_ADDRESS.
        /// </summary>
        protected const ushort FW_WRITE_ADDRESS = 0x1200;
        protected const ushort FW_READ_ADDRESS = 0x1279;

        #endregion

        /// <summary>
        /// Package opened by LoadFirmwareFile. ConfirmationText reads its ProductVersion, so it
        /// must be loaded before that text is built.
        /// </summary>
        private SnGFirmwareZipFile m_UpdateFile;


        /// <summary>
        /// Path chosen in the file dialog. SelectUpdateFile writes it through an out argument, and
        /// LoadFirmwareFile and CheckFirmware read it.
        /// </summary>
        protected string mUpdateFilePath = String.Empty;

        public string FilePath
        {
            get
            {
                return mUpdateFilePath;
            }

            set { mUpdateFilePath = value; }
        }

        /// <summary>
        /// CheckOnlineFw compares this with the revision string the device reports; it starts as
        /// PmcVersion.Invalid.
        /// </summary>
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;

        private Device m_device;


        protected IMData m_ImData = IMData.NullData;                     // I&M data

        protected byte mSlaveID = 0xFF;

        protected int mResponseTimeout;

        /// <summary>
        /// ReadGatewayStatusRegister reads two registers starting here.
        /// </summary>
        public const ushort FILE_UPLOAD_GATEWAY_STATUS = 0x127B;

        /// <summary>
        /// Same register that ReadTargetStatusRegister reads through its own local constant.
        /// </summary>
        public const ushort FW_UPDATE_TARGET_STATUS = 0x0808;


        /// <summary>
        /// Result of SliceFileInBlocks: how many 237-byte blocks a file needs and how many valid
        /// bytes the last one holds.
        /// </summary>
        private class FileSlicingStatistics
        {
            public ushort TotalNrOfBlocks { get; set; }

            public byte LastBlockSize { get; set; }
        }

        /// <summary>
        /// Blocks other communication on the master while this action runs, takes the Modbus RTU
        /// response timeout from the kernel settings and starts progress at 0.
        /// </summary>
        public UpdateDeviceFirmware(Device device, String actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_DeviceType = SystemFileDeviceIds.CDC;
            m_device = device;
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            percentage = 0;
        }

        protected override String ConfirmationText
        {
            get
            {
                // Reads the device's current application firmware version from the IDENT_FW_APP
                // parameter so the message can show it next to the package version.
                var identParam = Device.ParameterSetProperties.Get<IAddress>("IDENT_FW_APP");
                ushort[] willBeSet;

                if (!ReceiveFromDevice(new Address(identParam), out willBeSet) && Status.Error.Is<NetworkBrokenError>())
                {
                    //in this case, modbus is not supported (but CDC is using modbus), so reset the status
                    Status.Reset();
                }

                // When no registers came back, the current version shows as the invalid version's
                // sales string. The package version comes from m_UpdateFile, which
                // LoadFirmwareFile set earlier in Confirmation.
                var currentVersionString = (willBeSet != null ? new PmcVersion(TransportValueConverter.TransportValueToCrumbs(willBeSet)) : PmcVersion.Invalid).SalesVersionString;

                return string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE,
                            currentVersionString,
                            m_UpdateFile.ProductVersion.ToString());
            }
        }


        /// <summary>
        /// Refuses the action when the password requirement check fails, before the base validation
        /// runs.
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
        /// Runs the steps in a fixed order and stops at the first one that fails: file choice,
        /// package load, package check, version confirmation, then the safety warning. Execute
        /// depends on the state that LoadFirmwareFile sets here.
        /// </summary>
        protected override bool Confirmation()
        {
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
        /// Any false result sets FWUpdateCouldNotStartError, even after ExecuteDeviceFirmwareUpdate
        /// has already set a more specific error. On success it waits one second and sets the bar
        /// to 100 with the finished text.
        /// </summary>
        public override void Execute()
        {
            if (!ExecuteDeviceFirmwareUpdate(m_TargetFirmware))
            {
                Status.SetError<FWUpdateCouldNotStartError>();
                return;
            }
            Wait(1000);

            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        protected override void FinalizeAction()
        {
            // The success box is skipped on any problematic status; the base finalization runs in
            // both cases.
            if (!Status.IsProblematic)
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE,
                                        "",
                                        PmcFeedbackBoxButton.OK,
                                        PmcFeedbackBoxIcon.Info,
                                        PmcFeedbackBoxAcceptButton.OK);
            }
            
            base.FinalizeAction();
        }

        private bool ShowWarning()
        {
            // Asks the user to accept that protective functions are briefly interrupted. Only OK
            // lets Confirmation go on; any other result aborts the action.
            var dlgResult = FeedbackHandler.Show(
                 "Caution! During a firmware update, the protective function of an AFDD and FI type B is briefly interrupted." +
                "Please carry out the firmware update only at a safe time or with additional protective measures.",
                 "",
                PmcFeedbackBoxButton.OKCancel,
                PmcFeedbackBoxIcon.Question,
                PmcFeedbackBoxAcceptButton.OK);
            return dlgResult == DialogResult.OK;
        }

        /// <summary>
        /// Sends value 2 to register 0x080A sub-address 1. It then writes 1 to register 0x080A at
        /// the device's Modbus address up to 10 times, waiting one second after each write. It
        /// returns true on the first write whose call finished, so success takes at least one
        /// second and failure about ten.
        /// </summary>
        private bool IsDeviceReadyToUpdate()
        {
            const ushort readyToUpdate = 2;
            SendToDevice(new Address(0x080A, 0x01), new ActionCommand(readyToUpdate));
            for (int i = 0; i < 10; i++)
            {
                const ushort command1 = 1;
                var response = Master.WriteSingleRegister(new Address(0x080A)
                {
                    ModbusAddress = Device.Handle.Communication.ModbusAddress
                }, new ActionCommand(command1));
                Wait(1000);

                if (response.CallState == CallStateEnum.Finished)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Overloaded Version of SelectUpdateFile(). The overload adds
        /// an optional parameter that tells the method which file type
        /// is allowed to be selected.
        /// </summary>
        /// <param name="filterType">Provided input filter_type</param>
        /// <param name="selectedPath">file path of zip file</param>
        /// <returns>Sets to false if method failes otherwise true</returns>
        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            // Only .fwp files are offered. The chosen path goes straight into mUpdateFilePath,
            // which FilePath exposes.
            return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
        }

        /// <summary>
        /// Builds a new package object for the device type on each call, so a second selection
        /// replaces the first. A failed load logs the path and sets WrongUpdatePackageError; a
        /// successful one lists the modules into m_TargetFirmware.
        /// </summary>
        private bool LoadFirmwareFile()
        {

            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!(m_UpdateFile.Load(mUpdateFilePath, "")))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            m_TargetFirmware = GetDeviceFirmwareFile();
            return true;
        }

        /// <summary>
        /// Runs after LoadFirmwareFile. A wrong device code sets WrongUpdatePackageError and a
        /// wrong extension sets WrongUpdatePackageNoDowngradeError.
        /// </summary>
        private bool CheckFirmware()
        {
            // Only packages whose first module has device code "POC1000" are accepted. A null list
            // means loading the modules failed, and it fails this check.
            if (m_TargetFirmware == null || m_TargetFirmware[0].MDeviceCode != ("POC1000"))
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            // The selected file must end in ".fwp", in any case. This check is skipped when no path
            // was chosen.
            if (this.FilePath.IsNotNullOrEmpty() && !string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                Status.SetError<WrongUpdatePackageNoDowngradeError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the package modules into a new list in their original order. Any exception while
        /// enumerating is logged and turned into null, which CheckFirmware rejects.
        /// </summary>
        private List<SnGFirmwareFile> GetDeviceFirmwareFile()
        {
            try
            {
                var targetSnGFiles = new List<SnGFirmwareFile>();

                foreach (SnGFirmwareFile fwFile in m_UpdateFile.Modules)
                {

                    targetSnGFiles.Add(fwFile);

                }
                return targetSnGFiles;
            }
            catch (Exception ex)
            {
                s_Logger.Error("Error while comparing firmware versions.");
            }
            return null;
        }

        /// <summary>
        /// For SnG files the version comes from parsing DeveloperVersionShortString; other files
        /// use their SalesVersion.
        /// </summary>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            var snG = fwFile as SnGFirmwareFile;
            if (snG != null)
            {
                return PmcVersion.Parse(snG.DeveloperVersionShortString);
            }
            return fwFile.SalesVersion;
        }

        //Provides Packaging Logic
        private FileSlicingStatistics SliceFileInBlocks(int fileSize)
        {
            // Each block carries at most 237 file bytes. For a 500-byte file, ceil(500 / 237) = 3
            // blocks and 500 % 237 = 26, so the last block holds 26 bytes. For 474 bytes the
            // remainder is 0 and the last block is a full 237. More than 65535 blocks makes
            // Convert.ToUInt16 throw OverflowException.
            const byte countOfSendDataInUshort = 237;
            var totalNrOfBlocks = Convert.ToUInt16(Math.Ceiling((double)fileSize / countOfSendDataInUshort));
            // The cast to byte loses nothing, because the remainder is always below 237.
            var lastBlockSize = (byte)(fileSize % 237);
            lastBlockSize = lastBlockSize == 0 ? countOfSendDataInUshort : lastBlockSize;

            return new FileSlicingStatistics
            {
                TotalNrOfBlocks = totalNrOfBlocks,
                LastBlockSize = lastBlockSize
            };
        }


        /// <summary>
        /// Creates a request that includes the next block of the update file.
        /// Read/write request. The request follows the pattern:
        /// Block 242 bytes: 2 bytes block index (Device requires to transfer the same counter back in the response message) +
        /// 2 bytes total number of blocks + 1 byte number of valid bytes in the block + 237 bytes of file contents (padded with 0xFF).
        /// Whole length has to be multiple of 2
        /// </summary>
        /// <param name="file">Create ArrayList request</param>
        /// <param name="indexOfCurrentBlock">Index of current block</param>
        /// <param name="totalCountOfBlocksToTransfer">Total count of blocks</param>
        /// <param name="countOfValidBytesInBlock"></param>
        /// <returns>Request as byte Arrayray</returns>
        private byte[] PrepareFileWriteRequest(List<byte> file, ushort indexOfCurrentBlock,
            ushort totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
        {
            // The 5-byte header (big-endian block index, big-endian block total and the valid-byte
            // count) is followed by 237 data bytes, 242 in all. That length is even, so it fills
            // whole 16-bit registers.
            var block = new List<byte>();
            const byte countOfSendDataInUshort = 237;

            // Data starts at the block index times 237, so block 2 starts at byte 474. The product
            // is computed as int and does not wrap at 65535.
            var startIdx = Convert.ToInt32(indexOfCurrentBlock * countOfSendDataInUshort);
            var indexOfCurrentBlockInByte = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
            var totalCountOfRegistersToTransferInByte = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);

            block.AddRange(indexOfCurrentBlockInByte);
            block.AddRange(totalCountOfRegistersToTransferInByte);
            block.Add(countOfValidBytesInBlock);

            // GetRange throws if fewer than countOfValidBytesInBlock bytes remain from startIdx,
            // so callers pass the full 237 only for the blocks before the last.
            block.AddRange(file.GetRange(startIdx, countOfValidBytesInBlock));

            // Example: a last block with 26 valid bytes gets 211 bytes of 0xFF, so every block has
            // the same length.
            if (countOfValidBytesInBlock < countOfSendDataInUshort)
            {
                var fillerBytes = Enumerable.Repeat((byte)0xFF, countOfSendDataInUshort - countOfValidBytesInBlock).ToArray();
                block.AddRange(fillerBytes);
            }

            return block.ToArray();
        }

        /// <summary>
        /// Progress in percent taken from the gateway status register by ReadGatewayStatusRegister.
        /// CheckStateAfterTransfer shows it and stops polling once it reaches 100.
        /// </summary>
        protected int percentage;


        /// <summary>
        /// Sends blocks 0 to total-2 with 237 valid bytes each, then the last block with
        /// LastBlockSize bytes. It stops at the first block WriteBlock rejects. A 500-byte file
        /// sends blocks 0 and 1 full and block 2 with 26 bytes.
        /// </summary>
        private bool WriteFileBlocks(List<byte> file)
        {
            const byte countOfSendDataInUshort = 237;
            ushort idxOfCurrentBlock = 0;
            var fileSlicingStatistics = SliceFileInBlocks(file.Count);

            lock (new Object())
            {

                ProgressBarDialog.SetCurrentProgress(0.5, Resource.ActUpdDev_TransferFw);

                for (; idxOfCurrentBlock < fileSlicingStatistics.TotalNrOfBlocks - 1; idxOfCurrentBlock++)
                {
                    var block = PrepareFileWriteRequest(file, idxOfCurrentBlock, fileSlicingStatistics.TotalNrOfBlocks, countOfSendDataInUshort);
                    if (WriteBlock(idxOfCurrentBlock, block, fileSlicingStatistics))
                    {
                        // Progress for the full blocks is scaled to 95 percent: block 1 of 3 shows
                        // 95 * 1 / 3, about 31.7.
                        var progressInPercent = 95.0 * (idxOfCurrentBlock) / fileSlicingStatistics.TotalNrOfBlocks;
                        ProgressBarDialog.SetCurrentProgress(progressInPercent, Resource.ActUpdDev_TransferFw);
                    }

                    else
                    { return false; }
                }

                var lastBlock = PrepareFileWriteRequest(file, idxOfCurrentBlock, fileSlicingStatistics.TotalNrOfBlocks, fileSlicingStatistics.LastBlockSize);
                // After the last block the bar shows index * 100 / total in integer math, for
                // example 2 * 100 / 3 = 66.
                if (WriteBlock(idxOfCurrentBlock, lastBlock, fileSlicingStatistics))
                { ProgressBarDialog.SetCurrentProgress(Convert.ToInt32((idxOfCurrentBlock * 100)/ fileSlicingStatistics.TotalNrOfBlocks), Resource.ActUpdDev_TransferFw); }
                else
                { return false; }

            }
            return true;
        }


        /// <summary>
        /// Resumes communication on the master, writes value 2 to register 0x080A at the device's
        /// Modbus address and logs the call state. It returns false in both paths, so a caller that
        /// returns its result reports the block as failed.
        /// </summary>
        private bool SendCancelcommand()
        {
            try
            {
                Master.ResumeCommunication();
                const ushort cancel = 2;
                var response = Master.WriteSingleRegister(new Address(0x080A) { ModbusAddress = Device.Handle.Communication.ModbusAddress }, new ActionCommand(cancel));
                UpdateDeviceFirmware.logger.Info(String.Format("Firmware Update Cancel command send to Unit ID =>{0} with result ==>{1}", Device.Handle.Communication.ModbusAddress, response.CallState));
                return false;
            }
            catch (Exception err)
            {
                return false;
            }
        }


        //Provides a way to send singles blocks of the whole Update file and check for possible
        //Error messages.
        private bool WriteBlock(uint indexOfCurrentBlock, byte[] block, FileSlicingStatistics fileSlicingStatistics)
        {
            //Send the Blocks Via Function Code 0x17 to the PBA and checks the feedback. 

            try
            {
                // One read/write-multiple-registers request writes the block at FW_WRITE_ADDRESS
                // and reads the reply from FW_READ_ADDRESS. The reply's first register must echo
                // the block index, and the second holds the result code.
                var response =
                    (IModbusResponseWithData<ushort[]>)Master.ReadWriteMultipleRegisters(new Address(FW_WRITE_ADDRESS),
                        new Address(FW_READ_ADDRESS), ModbusUtilities.ConvertToRegisterValues(block));


                // When the user stops the transfer, the cancel command is sent, and its false
                // result ends the transfer.
                if (response.CallState == CallStateEnum.StoppedByUser)
                {
                    return SendCancelcommand();
                }

                if (response.Result == null)
                {
                    return false;
                }

                // The index is compared as a ushort, matching the two-byte index written into the
                // block header.
                if (response.Result[0] != (ushort)indexOfCurrentBlock)
                {
                    logger.Info(("Unexpected index of current block. Current block index: " + indexOfCurrentBlock + " - Received index: " +
                       response.Result[0] + ". File transaction aborted."));
                    return false;
                }

                // Only code 0 lets the transfer go on; codes 1 to 8 and any other value are logged
                // and end it.
                switch (response.Result[1])
                {
                    case 0 /* SUCCESS */:
                        return true;
                    case 1 /* SEQUENCE_FAILURE */:

                        logger.Info("Sequence Failure: The sequence of blocks is not correct. File transaction aborted.");
                        
                        return false;
                    case 2 /* TIMEOUT_FAILURE */:
                        logger.Info("Timeout Failure: No Response from Modbus Slave. File transaction aborted.");
                        return false;
                    case 3 /* LOCKED_FILE_FAILURE */:
                        logger.Info("Locked file Failure: The file to write is locked due to another pending data transfer. File transaction aborted.");
                        
                        return false;
                    case 4 /* PROTECTED_FILE_FAILURE */:
                        logger.Info("Protected file Failure: The file to write is locked due to an active write protection mechanism. File transaction aborted.");
                        return false;
                    case 5 /* UNKNOWN_FILE_FAILURE */:
                        logger.Info("Unknown File Failure: The type of the file to transfer is unknown by the device. File transaction aborted.");
                        return false;
                    case 6 /* PROHIBITED_TRANSFER_FAILURE */:
                        logger.Info("Prohibited transfer Failure: It is not allowed to transfer this kind of file via this interface. File transaction aborted.");
                        return false;
                    case 7 /* target FAILURE */:
                        logger.Info("Target Failure: The target of the data transfer is not available. File transaction aborted.");
                        return false;
                    case 8 /* PROCESSING_FAILURE */:
                        logger.Info("Processing Failure: File transaction aborted.");
                        return false;
                    default:
                        logger.Info("Unknown File Transfer Failure. File transaction aborted.");
                        
                        return false;
                }
            }
            catch (Exception ex)
            {
                logger.Info(ex.Message);
                // Any exception, including a failed cast of the response, is logged and answered
                // with the cancel command, so the block counts as failed.
                return SendCancelcommand();
            }
        }

      
        /// <summary>
        /// Handles the modules one after another in list order. Each module must find the device
        /// ready, transfer fully and reach the handover-success state before the next one starts.
        /// An empty list returns true after the one-second wait without contacting the device.
        /// </summary>
        private bool ExecuteDeviceFirmwareUpdate(List<SnGFirmwareFile> fwFiles)
        {
            foreach (var fwFile in fwFiles)
            {
                // A device that is not ready makes this return false without setting an error
                // here; Execute then sets FWUpdateCouldNotStartError.
                if (!IsDeviceReadyToUpdate())
                {
                    return false;
                }
                // The module data is copied into a list because the block builder slices it with
                // GetRange.
                var file = new List<byte>(fwFile.Data);

                if (!WriteFileBlocks(file))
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

            Wait(1000);
            return true;
        }

        /// <summary>
        /// Called when the target status read gets no result. After two seconds it closes and
        /// reopens communication, then waits for the device to answer again, setting TimeoutError
        /// if it does not within WaitForDevicetoReboot's default 90 seconds.
        /// </summary>
        private bool WaitForFlashing()
        {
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

        private bool CheckOnlineFw()
        {

            // Polls device identification every two seconds for up to ten minutes, after waiting
            // four seconds first. It returns false only when no read finished in time. A finished
            // read returns true whether or not the reported revision matched; a mismatch sets
            // WrongUpdatePackageError.
            Wait(2000);
            DateTime timeout = DateTime.Now + new TimeSpan(0, 10, 0);
            bool DeviceStatus = true;


            Thread.Sleep(2000);
            var modbusResponseIdentification = Master.ReadDeviceIdentification(0, 0);
            
            while (DeviceStatus && DateTime.Now < timeout)
            {
                if (modbusResponseIdentification.CallState == CallStateEnum.Finished)
                {
                    DeviceStatus = false;
                    continue;
                }
                Thread.Sleep(2000);
                modbusResponseIdentification = Master.ReadDeviceIdentification(0, 0);

            }
            if (DeviceStatus)
            {
                // On timeout the status is overwritten with a clone made for this action, and the
                // bar shows the interrupted text.
                DeviceActionStatus doubleStatusObject = Status.GetCloneForDeviceAction(this);
                Status.SetFromOtherStatusObject(doubleStatusObject);
                ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Interrupted);
                return false;
            }

            // Entries 0 to 2 of the converted identification are logged as vendor name, product
            // code and revision; only entry 2 is checked.
            var identificationResponse = PacDeviceAction.ConvertDeviceIdentification(modbusResponseIdentification);

            if (logger.IsDebugEnabled)
            {
                var sb = new StringBuilder("VendorName: ");

                sb.Append(identificationResponse[0]);
                sb.Append("ProductCode: ");
                sb.Append(identificationResponse[1]);
                sb.Append("MajorMinorRevision: ");
                sb.Append(identificationResponse[2]);
                logger.Debug("Device Identification: " + sb);
            }


            // The check is a substring match: the revision must contain "FW " followed by
            // NEW_VERSION's short sales version string.
            if (identificationResponse[2].Contains ( "FW " + NEW_VERSION.SalesVersionShortString))
            {
                ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
            }
            else // Version mismatch
            {
                Status.SetError<WrongUpdatePackageError>();
                ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_VersionMismatch);
            }
            return true;
        }

        /// <summary>
        /// Wait until ping to device is possible or wait for timeout
        /// </summary>
        /// <param name="timeout">time to wait for device response [ms]</param>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            // Shows 5 percent with the reboot text and waits four seconds before PingDevice is
            // first handed to PingWithFunction along with the timeout.
            ProgressBarDialog.SetCurrentProgress(5, Resource.ActUpdDev_RebootDev);

            Wait(4000);
            return PingWithFunction(() => PingDevice(), 5, 100, timeout);
        }
        private bool PingDevice()
        {
            // Reads 5 holding registers from address 69 as a sign that the device answers. Each
            // call advances the bar one step and copies the call state into Status, adding
            // NetworkBrokenError on a broken network. It returns true only for a finished call.
            var modbusResponseWithData = Master.ReadHoldingRegisters(
                new Address(69, 5));

            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep(1);
            }

            Status.SetFromCallStateEnum(modbusResponseWithData.CallState);
            if (modbusResponseWithData.CallState == CallStateEnum.NetworkBroken)
            {
                Status.SetError<NetworkBrokenError>();
            }

            return (modbusResponseWithData.CallState == CallStateEnum.Finished);
        }

        /// <summary>
        /// Diagnostic codes that the error logging matches against byte 3 of the gateway status
        /// register.
        /// </summary>
        private enum GatewayDiagnostics
        {
            NoError = 0,
            IntegrityCheckFail = 1,
            KeyFail = 2,
            AuthenticationFail = 3,
            TargetUploadFail = 4,
            SelfProcessingFail = 5,
            HostUploadFail = 6,
            ProcessError = 7
        }

        /// <summary>
        /// Diagnostic codes that the error logging matches against byte 3 of the target status
        /// register.
        /// </summary>
        private enum TargetDiagnostics
        {
            NoError = 0,
            IntegrityCheckFail = 1,
            KeyFail = 2,
            AuthenticationFail = 3,
            TargetUploadFail = 4,
            InstallationFail = 5,
            FinalizingFail = 6,
            ProcessError = 7
        }

        /// <summary>
        /// State codes found in byte 0 of the target status register. CheckStateAfterTransfer stops
        /// on Error and finishes once this is Success together with the gateway's HandoverSuccess.
        /// </summary>
        private enum TargetStatus
        {
            Success = 0,
            Error = 1,
            PrepareDownload = 2,
            Verification = 3,
            Downloading = 4,
            Installation = 5,
            Finalizing = 6
        }

        /// <summary>
        /// State codes found in byte 0 of the gateway status register; every state other than Error
        /// only changes the progress text.
        /// </summary>
        private enum Gatewaystatus
        {
            HandoverSuccess = 0,
            Error = 1,
            HostUpload = 2,
            Verification = 3,
            ReadyForUpload = 4,
            TargetUpload = 5,
            SelfProcessing = 6,
            Finalizing = 7
        }

        //Polls the Fw Update Gateway and Target Status Registers
        private bool CheckStateAfterTransfer()
        {
            // uint.MaxValue can never equal a byte reading, so the first reading of each register
            // is always handled. The 255 state values match neither Success nor HandoverSuccess,
            // so the loop cannot end before both registers were read.
            uint lastGateway = uint.MaxValue;
            uint lastTarget = uint.MaxValue;
            uint gwDiName = 255;
            uint taDiName = 255;
            uint gwSt = 255;
            uint taSt = 255;
            do
            {
                // The loop keeps going until both registers report success, either one reports
                // Error, or percentage reaches 100 at the end of a pass. Example: a gateway
                // progress byte of 250 gives 250 * 0.4 = 100 and ends the loop.
                ProgressBarDialog.SetCurrentProgress(percentage);
                var gwStatus = ReadGatewayStatusRegister();
                         
                if (gwStatus != lastGateway)
                {
                    // The state is taken from the low 8 bits. The reader returns only that byte and
                    // logs the diagnostic code itself, so bits 24 to 31 are 0 here.
                    gwSt = (uint)(gwStatus & 0x000000ff);
                    gwDiName = (uint)((gwStatus & 0xff000000) >> 24);

                    if (gwSt == (uint)Gatewaystatus.Error)
                    {
                        // gwDiName is 0 here, which matches no diagnostic case, so the detailed
                        // message is the one the reader already logged.
                        GetGatewayStatusErrorMessage(gwDiName);
                        return false;
                    }
                    switch (gwSt)
                    {
                        case (uint)Gatewaystatus.HandoverSuccess:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Handover success !");
                            break;
                        case (uint)Gatewaystatus.HostUpload:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Host uploading...");
                            break;
                        case (uint)Gatewaystatus.Verification:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Verifing...");
                            break;
                        case (uint)Gatewaystatus.ReadyForUpload:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Ready for upload...");
                            break;
                        case (uint)Gatewaystatus.TargetUpload:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Target Uploading...");
                            break;
                        case (uint)Gatewaystatus.SelfProcessing:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Self processing...");
                            break;
                        case (uint)Gatewaystatus.Finalizing:
                            ProgressBarDialog.SetCurrentProgress(percentage, "Finalizing...");
                            break;
                    }
                    // Remembering the last value keeps the progress text from being set again
                    // while the state stays the same.
                    lastGateway = gwStatus;
                }

                var targetStatus = ReadTargetStatusRegister();
                if ( targetStatus != lastTarget)
                {
                    taSt = (uint)(targetStatus & 0x000000ff);
                    taDiName = (uint)((targetStatus & 0xff000000) >> 24);

                    // A target Error ends the polling with false, and ExecuteDeviceFirmwareUpdate
                    // then sets FirmwareUpdateInitializeError.
                    if (taSt == (uint)TargetStatus.Error)
                    {
                        GetTargetStatusErrorMessage(taDiName);
                        return false;
                    }
                    lastTarget = targetStatus;
                }

                // Both variables keep their last decoded state, so the two success states may come
                // from different passes.
                if (taSt == (uint)TargetStatus.Success && gwSt == (uint)Gatewaystatus.HandoverSuccess )
                {
                    break;
                }
            } while (percentage != 100);
            
            return true;
        }

        //Reads the value of Fw Target Status Register

        private byte ReadTargetStatusRegister()
        {
            // Reads two registers from 0x0808; byte 0 of the result is the state and byte 3 the
            // diagnostic code.
            const ushort fwUpdateTargetStatusRegister = 0x0808;
            var response =
                Master.ReadHoldingRegisters(new Address(fwUpdateTargetStatusRegister, 0x2));
            // When the master is stopped, the cancel command is sent and Error is reported, so
            // polling ends.
            if (Master.IsStopped)
            {
                SendCancelcommand();
                return (byte)TargetStatus.Error;
                
            }
            else
            {
                // No result is taken to mean the device is flashing and restarting. The code waits
                // for it to come back, then six more seconds, and reports Success.
                if (response?.Result == null)
                {
                    WaitForFlashing();
                    Wait(6000);
                    return (byte)TargetStatus.Success; ;
                }
            }
                

            var crumbs = TransportValueConverter.TransportValueToCrumbs(response.Result);

            // In the Installation state the code tries a TCP connection to the device's Ethernet
            // host address and port up to 10 times, one second apart after each failure. The
            // outcome is only logged, and the state is still returned.
            if (crumbs != null && crumbs[0] == (byte)TargetStatus.Installation )
            {
                var ethernetInterface = Device.GetEthernetInterface();
                var epClient = new IPEndPoint(
                        ethernetInterface.HostAddress.GetIpAddress(),
                        (int)ethernetInterface.Port);
                bool devRestarted = false;
                int timeTorestart = 10;

                using (Socket sock = new Socket(epClient.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
                {
                    while ((!devRestarted) && (timeTorestart > 0))
                    {
                        try
                        {
                            sock.Connect(epClient);
                            if (sock.Connected)
                            {
                                sock.Disconnect(false);
                                devRestarted = true;
                            }
                        }

                        catch (Exception ex)
                        {
                            Thread.Sleep(1000);
                            timeTorestart--;
                        }
                        logger.Info("restarted ::" + devRestarted);

                    }

                }

            }
            logger.Info("*********TARGET*********");
            logger.Info(crumbs);
            logger.Info("************************");

            if (crumbs != null && crumbs[0] == (byte)TargetStatus.Error)
            {
                GetTargetStatusErrorMessage(crumbs[3]);
            }

            // When the bytes could not be converted, PrepareDownload is returned; that state
            // neither ends nor finishes the polling.
            return crumbs is null ? (byte)TargetStatus.PrepareDownload : crumbs[0];
        }

        //Reads the value of Fw Gateway Status Register
        private byte ReadGatewayStatusRegister()
        {

            // Reads two registers at FILE_UPLOAD_GATEWAY_STATUS; byte 0 is the state, byte 1 the
            // progress and byte 3 the diagnostic code.
            const ushort fwUpdateGatewayStatusRegister = FILE_UPLOAD_GATEWAY_STATUS;

            var response = Master.ReadHoldingRegisters(new Address(fwUpdateGatewayStatusRegister, 0x2));
            if (Master.IsStopped)
            {
                SendCancelcommand();
                return (byte)Gatewaystatus.Error;
            }

            else if (response == null || response.CallState == CallStateEnum.NetworkBroken ||
                response.CallState == CallStateEnum.Timeout || response.Result == null)
            {
                // No answer, a broken network, a timeout or a missing result all report
                // HostUpload, so the polling loop simply reads again.
                return (byte)Gatewaystatus.HostUpload;
            }
            var crumbs = TransportValueConverter.TransportValueToCrumbs(response.Result);
           
            // The progress byte is scaled by 0.4: 125 gives 50 percent and 250 gives 100.
            percentage = Convert.ToInt32(crumbs[1] * 0.4);
            logger.Info("======Gateway======");
            logger.Info(crumbs);
            logger.Info("=======================");

            if (crumbs[0] == (byte)Gatewaystatus.Error)
            {
                GetGatewayStatusErrorMessage(crumbs[3]);
            }
            return crumbs[0];
          
        }

        /// <summary>
        /// Logs the name of a gateway diagnostic code; 0 and unknown codes log nothing.
        /// </summary>
        public void GetGatewayStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case (uint)GatewayDiagnostics.IntegrityCheckFail:
                    logger.Info("Gateway status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case (uint)GatewayDiagnostics.KeyFail:
                    logger.Info("Gateway status Error : KEY_FAIL");
                    break;
                case (uint)GatewayDiagnostics.AuthenticationFail:
                    logger.Info("Gateway status Error : AUTHENTICATION_FAIL");
                    break;
                case (uint)GatewayDiagnostics.TargetUploadFail:
                    logger.Info("Gateway status Error : TARGET_UPLOAD_FAIL");
                    break;
                case (uint)GatewayDiagnostics.SelfProcessingFail:
                    logger.Info("Gateway status Error : SELF_PROCESSING_FAIL");
                    break;
                case (uint)GatewayDiagnostics.HostUploadFail:
                    logger.Info(" Gateway status Error : HOST_UPLOAD_FAIL");
                    break;
                case (uint)GatewayDiagnostics.ProcessError:
                    logger.Info(" Gateway status Error : PROCESS_ERROR");
                    break;
            }
        }
        /// <summary>
        /// Logs the name of a target diagnostic code; 0 and unknown codes log nothing.
        /// </summary>
        private void GetTargetStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case (uint)TargetDiagnostics.IntegrityCheckFail:
                    logger.Info(" Target status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case (uint)TargetDiagnostics.KeyFail:
                    logger.Info(" Target status Error : KEY_FAIL");
                    break;
                case (uint)TargetDiagnostics.AuthenticationFail:
                    logger.Info(" Target status Error : AUTHENTICATION_FAIL");
                    break;
                case (uint)TargetDiagnostics.TargetUploadFail:
                    logger.Info(" Target status Error : TARGET_UPLOAD_FAIL");
                    break;
                case (uint)TargetDiagnostics.InstallationFail:
                    logger.Info(" Target status Error : INSTALATION_FAIL");
                    break;
                case (uint)TargetDiagnostics.FinalizingFail:
                    logger.Info(" Target status Error : FINALIZING_FAIL");
                    break;
                case (uint)TargetDiagnostics.ProcessError:
                    logger.Info(" Target status Error : PROCESS_ERROR");
                    break;
            }
        }
        #region Helper classes to decode the data layout information 


        /// <summary>
        /// Reorders the bytes and registers of a holding-register read according to a
        /// DeviceValueType layout, working on the list it was constructed with.
        /// </summary>
        public class HoldingRegistersFormatter
        {
            private List<ushort> registers = new List<ushort>();

            public HoldingRegistersFormatter(List<ushort> registers)
            { this.registers = registers;  }


            /// <summary>
            /// Byte and char arrays come back unchanged. The numeric layouts need exactly 1, 2 or 4
            /// registers, the timestamped float needs 4 and the IM0 structure 27. Any other layout
            /// throws ArgumentException.
            /// </summary>
            public List<ushort> SwapByteOrder(DeviceValueType layout)
            {
                switch (layout)
                {
                    case DeviceValueType.BYTE_ARRAY:
                        return registers;
                    case DeviceValueType.CHAR_ARRAY:
                        return registers;
                    case DeviceValueType.UINT_8:
                        return FormatByte();
                    case DeviceValueType.UINT_16:
                        return SwapRegisters(1);
                    case DeviceValueType.UINT_32:
                        return SwapRegisters(2);
                    case DeviceValueType.UINT_64:
                        return SwapRegisters(4);
                    case DeviceValueType.SINT_16:
                        return SwapRegisters(1);
                    case DeviceValueType.FP_32:
                        return SwapRegisters(2);
                    case DeviceValueType.FP_64:
                        return SwapRegisters(4);
                    case DeviceValueType.IM0_STRUCTURE:
                        return SwapIm0StructureBytes();
                    case DeviceValueType.FP_32_TS:
                        return SwapTimestampedRegisters(2);
                    default:
                        throw new ArgumentException("Formatter received register values with unknown data layout!");
                }
            }

            /// <summary>
            /// Example: 0x1234 becomes 0x3412 after the swap and 0x12 after the mask, which keeps
            /// the original high byte.
            /// </summary>
            private List<ushort> FormatByte()
            {
                List<ushort> UInt8 = SwapRegisters(1);
                UInt8[0] &= 0xFF;
                return UInt8;
            }

            /// <summary>
            /// Reverses the register order and swaps the two bytes inside each register: [0x1234,
            /// 0xABCD] becomes [0xCDAB, 0x3412]. A count other than quantity throws
            /// ArgumentException.
            /// </summary>
            private List<ushort> SwapRegisters(int quantity)
            {
                if (registers.Count != quantity)
                {
                    // Wrong amount 
                    throw new ArgumentException("Formatter received incorrect amount of register values "
                        + string.Format("to format correctly! Should receive {0}, instead received: ", quantity)
                        + string.Format("{0}", registers.Count));
                }
                ushort[] swapped = new ushort[registers.Count];
                for (int i = 0; i < quantity; i++)
                {
                    swapped[i] = SwapRegisterBytes(
                        registers[quantity - 1 - i]);
                }
                return swapped.ToList();
            }

            /// <summary>
            /// Needs the value registers plus two timestamp registers. For quantity 2, [v0, v1, t0,
            /// t1] becomes swap(v1), swap(v0), swap(t1), swap(t0).
            /// </summary>
            private List<ushort> SwapTimestampedRegisters(int quantity)
            {
                if (registers.Count != quantity + 2)
                {
                    // Wrong amount 
                    throw new ArgumentException("Formatter received incorrect amount of register values "
                        + string.Format("to format correctly! Should receive {0}, instead received: ", quantity + 2)
                        + string.Format("{0}", registers.Count));
                }
                List<ushort> swapped = new HoldingRegistersFormatter(registers.GetRange(0, quantity)).SwapRegisters(quantity);
                SwapTimestamp(swapped);
                return swapped;
            }

            private void SwapTimestamp(List<ushort> swapped)
            {
                // Swap order of Timestamp registers
                swapped.Add(SwapRegisterBytes(
                    registers[registers.Count - 1]));
                swapped.Add(SwapRegisterBytes(
                    registers[registers.Count - 2]));
            }


            //Special Changes according to MD CDC or PNC Devices
            private List<ushort> SwapIm0StructureBytes()
            {
                // Registers 0, 19, 22, 23, 24 and 26 get their bytes swapped; all the others are
                // copied unchanged.
                if (registers.Count != 27)
                {
                    // Wrong amount 
                    throw new ArgumentException(
                        "Formatter received incorrect amount of register values"
                        + string.Format(
                        " to format Uint8 correctly! Should receive 27, instead received: {0}",
                        registers.Count));
                }
                List<ushort> swapped = new List<ushort>(registers);
                swapped[0] = SwapRegisterBytes(registers[0]);
                for (int i = 1; i < 19; i++)
                {
                    swapped[i] = registers[i];
                }
                swapped[19] = SwapRegisterBytes(registers[19]);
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
            /// The result is the same on either machine byte order, since GetBytes and ToUInt16 use
            /// the same one: 0x1234 becomes 0x3412.
            /// </summary>
            private ushort SwapRegisterBytes(ushort register)
            {
                byte[] HighLowByte = BitConverter.GetBytes(register);
                byte[] LowHighByte = new byte[HighLowByte.Length];
                LowHighByte[0] = HighLowByte[1];
                LowHighByte[1] = HighLowByte[0];
                return BitConverter.ToUInt16(LowHighByte, 0);
            }
        }


        /// <summary>
        /// Enumeration of data types the Holding Register can have.
        /// </summary>
        public enum DeviceValueType
        {
            UINT_8 = 0,
            UINT_16 = 100,
            UINT_32 = 200,
            UINT_64 = 250,
            FP_32 = 300,
            FP_64 = 325,
            FP_32_TS = 350,
            CHAR_ARRAY = 400,
            BYTE_ARRAY = 500,
            IM0_STRUCTURE = 600,
            SINT_16 = 700
        }
        #endregion

        #region Implementation of Interface
        /// <summary>
        /// Both IFwVersion members throw NotSupportedException, so this action cannot check
        /// versions or return firmware strings through that interface.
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
}
