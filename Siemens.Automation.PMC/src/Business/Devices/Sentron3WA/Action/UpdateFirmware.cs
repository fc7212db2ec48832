/*
 * Flashes a firmware package onto one module of a 3WA device over Modbus and then waits for the
 * module to install it and come back. The flow runs in order: Confirmation picks and checks a .fwp
 * package, then Execute pings the module and sends the first package module in fixed-size blocks.
 * It then polls two status registers until installation ends, reconnects, and waits for the module
 * to answer again. HoldingRegistersFormatter reorders the bytes of register values read from the
 * device. Each small subclass sets the module code, version property and role name that the shared
 * fields hold, and those values drive the checks and register lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    /// <summary>
    /// Action base for one module update; the module it targets is fixed only once ModuleName has
    /// been called, as every subclass constructor does.
    /// </summary>
    public class UpdateFirmware : Sentron3WADeviceAction, IFirmwareFileProvider, IFirmwareFilePath
    {

        /// <summary>
        /// First module of the loaded package. LoadFirmwareFile sets it, CheckFirmware validates
        /// it, and Execute transfers it; GetTargetStatusRegisterAddress also reads its MDeviceCode.
        /// </summary>
        private FirmwareFile m_TargetFirmware;
        /// <summary>
        /// Device id passed to the package loader so that it can check the package against this
        /// device family.
        /// </summary>
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// Loaded package. ConfirmationText reads its ProductVersion, so that property is only
        /// valid after LoadFirmwareFile has run.
        /// </summary>
        private SnGFirmwareZipFile m_UpdateFile;


        /// <summary>
        /// Response timeout for the block write requests only; the status and ping reads go through
        /// Master with their own settings.
        /// </summary>
        protected int mResponseTimeout;
        protected string mUpdateFilePath = string.Empty;
        protected IMData m_ImData = IMData.NullData;
        /// <summary>
        /// Modbus unit id placed in every block write request.
        /// </summary>
        protected byte mSlaveID = 1;
        /// <summary>
        /// Module code that the package's first module must carry, for example "3WA_IOM230" for the
        /// IO module subclasses.
        /// </summary>
        private string m_3WAModuleName = string.Empty;
        /// <summary>
        /// Property key of the module's firmware revision register, used both for the version shown
        /// in the confirmation and as the ping target.
        /// </summary>
        private string m_3WAModuleFwproperty = string.Empty;
        /// <summary>
        /// Role name handed to the package loader, which also picks the target status register for
        /// modules that have several instances.
        /// </summary>
        private string m_ComIomRoleName = string.Empty;

        /// <summary>
        /// Sets up a module-less action; the module fields stay empty until a subclass calls
        /// ModuleName.
        /// </summary>
        public UpdateFirmware(Device device, string actionText) : base(device, actionText)
        {
            // The update runs with exclusive use of the Modbus master, so other actions cannot
            // talk on the same line while blocks are sent.
            IsOtherCommunicationAllowedOnMaster = false;

            m_DeviceType = SystemFileDeviceIds.Sentron3WABlueModule;

            // The timeout is read once, so a later change to the setting does not affect an action
            // that has already been created.
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
        }


        /// <summary>
        /// Marked as used implicitly, so it has no direct callers in code; it builds the parameter
        /// control with a package reader fixed to the same device id as the constructor.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.Sentron3WABlueModule, null, null, null, null), null);
        }

        /// <summary>
        /// These values belong to each UpdateFirmware instance. Each subclass constructor sets
        /// them, so every action keeps its own module.
        /// </summary>
        public void ModuleName(string ModuleName, string ModuleFwProperty , string ComIomRoleName)
        {
            m_3WAModuleName = ModuleName;
            m_3WAModuleFwproperty = ModuleFwProperty;
            m_ComIomRoleName = ComIomRoleName;

        }

        public string FilePath
        {
            get { return mUpdateFilePath; }
            set { mUpdateFilePath = value; }
        }

        public PacDeviceAction Action
        {
            set { }
        }

        /// <summary>
        /// A started update cannot be cancelled; Execute also hides the stop button for the same
        /// reason.
        /// </summary>
        public override bool IsStoppable
        {
            get
            {
                return false;
            }
        }

        public IMData ImData { get { return m_ImData; } }

        public bool FileCheck(string path = "")
        {
            return false;
        }


        /// <summary>
        /// Lets the user pick a file filtered to *.fwp and writes the chosen path straight into
        /// mUpdateFilePath through the out parameter, so FilePath reflects it at once.
        /// </summary>
        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
        }

        /// <summary>
        /// Builds the confirmation text from the version now on the module and the version in the
        /// package. It reads m_UpdateFile, so it must only be read after LoadFirmwareFile has
        /// succeeded.
        /// </summary>
        protected override string ConfirmationText
        {
            get
            {
                ushort[] registerValues;
                // A broken network during this read is not treated as a failure of the action: the
                // status is reset so that the confirmation can still go ahead.
                if (ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>(m_3WAModuleFwproperty), out registerValues) == false && Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                {
                    Status.Reset();
                }
                // When no register values came back, the text is empty rather than showing a
                // version that was never read.
                if (registerValues == null)
                {
                    return string.Empty;
                }
                // The raw revision registers are turned into a version whose sales string is shown
                // next to the package's product version.
                var version = new PmcVersion(TransportValueConverter.TransportValueToCrumbs(registerValues));
                return string.Format(Siemens.Automation.PMC.Properties.Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE,
                                     version.SalesVersionString,
                                     m_UpdateFile.ProductVersion.ToString());
            }
        }

        /// <summary>
        /// CheckPasswordRequirement returns true in this class, so validation continues into the
        /// base checks and then reports true whatever those checks return.
        /// </summary>
        public override bool DeviceValidation()
        {
            if (!CheckPasswordRequirement())
                return false;

            base.DeviceValidation();
            return true;
        }

        public override bool CheckPasswordRequirement()
        {
            return true;
        }

        /// <summary>
        /// Each step must pass before the next one runs: write protection, file choice, package
        /// load, module check, and finally the user dialog. If any step fails, the action stops
        /// before anything is sent.
        /// </summary>
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
                return false;

            if (!SelectUpdateFile("Firmware File", ""))
                return false;

            // Loading must come before CheckFirmware because it sets m_TargetFirmware, which that
            // check inspects.
            if (!LoadFirmwareFile())
                return false;

            if (!CheckFirmware())
                return false;

            return ConfirmationDialog();
        }

        /// <summary>
        /// Runs the update in four stages: hide the stop button, ping the module, send the blocks
        /// and wait for installation, then wait for the reboot. Errors travel through Status rather
        /// than through return values.
        /// </summary>
        public override void Execute()
        {
            // The progress dialog belongs to the UI thread, so the button change is marshalled
            // there.
            DoInMainThread(() => ProgressBarDialog.ShowStopButton(false));
            if (!IsDeviceReadyToUpdate())
            {
                Status.SetError<DeviceActionError.FWUpdateCouldNotStartError>();
                return;
            }
            // The transfer sets its own error status on failure, so returning here is enough.
            if (!ExecuteDeviceFirmwareUpdate(m_TargetFirmware))
                return;
            // The result is not used here; a reboot timeout reaches FinalizeAction through Status.
            WaitForFlashing();
        }

        /// <summary>
        /// After the module has installed the image, the connection is rebuilt from scratch before
        /// polling. The steps run in order: close, prepare, establish, then ping for up to 120000
        /// ms.
        /// </summary>
        private bool WaitForFlashing()
        {
            // Two seconds pass before the connection is closed, so the module has a moment to
            // start its restart.
            Wait(2000);
            CloseCommunication();
            PrepareCommunication();
            EstablishCommunication();
            // A timeout sets TimeoutError, which makes Status problematic and suppresses the
            // success message.
            if (!WaitForDevicetoReboot(120000))
            {
                Status.SetError<DeviceActionError.TimeoutError>();
                
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the bar to 5 with the reboot text, waits two more seconds, and then pings until
        /// the module answers or the timeout (90000 ms by default, 120000 ms from WaitForFlashing)
        /// runs out.
        /// </summary>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            ProgressBarDialog.SetCurrentProgress(5, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_RebootDev);
            Wait(2000);
            // PingDevice is called repeatedly, starting after 500 ms and at least 5 apart, while
            // the bar moves toward 100.
            return PingWithFunction(() => PingDevice(), minPingInterval: 5, maxProgressValue: 100, timeout: timeout, pingStartTimeout: 500);
        }

        /// <summary>
        /// A ping is a read of the module's firmware revision register. Any completed read counts
        /// as alive, whatever the value, and each attempt advances the progress bar by one step.
        /// </summary>
        private bool PingDevice()
        {
            var response = Master.ReadHoldingRegisters(Device.ParameterSetProperties.Get<IDeviceProperty>(m_3WAModuleFwproperty));

            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep();
            }

            // The status is set from every ping's call state, so it reflects the latest attempt.
            Status.SetFromCallStateEnum(response.CallState);

            // A broken network gets its own explicit error on top of the call-state mapping.
            if (response.CallState == CallStateEnum.NetworkBroken)
            {
                Status.SetError<DeviceActionError.NetworkBrokenError>();
            }
            // Only CallStateEnum.Finished counts as success; every other state, including a
            // timeout, returns false.
            return (response.CallState == CallStateEnum.Finished);
        }

        /// <summary>
        /// The success message appears only when no stage left a problematic status; the base
        /// finalization runs in both cases.
        /// </summary>
        protected override void FinalizeAction()
        {
            if (!Status.IsProblematic)
            {
                FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE);
            }
            base.FinalizeAction();
        }

        /// <summary>
        /// The readiness check is a single ping; if it fails, Execute reports
        /// FWUpdateCouldNotStartError and sends nothing.
        /// </summary>
        private bool IsDeviceReadyToUpdate()
        {
            return PingDevice();
        }

        /// <summary>
        /// Builds a new package reader each time, so a second confirmation never reuses a file that
        /// was loaded earlier.
        /// </summary>
        private bool LoadFirmwareFile()
        {
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);

            // The role name is passed to the loader along with the path; a load failure is logged
            // with the path and reported as a wrong package.
            if (!m_UpdateFile.Load(mUpdateFilePath, m_ComIomRoleName))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            
            // This can be null if the package has no modules. CheckFirmware then rejects it.
            m_TargetFirmware = GetDeviceFirmwareFile();
                      

            return true;
        }



        /// <summary>
        /// The package module code must match the module this action targets. The file must also
        /// have the .fwp extension, in any case, when a path is set.
        /// </summary>
        private bool CheckFirmware ()
        {
            // Example: an IO module action expects "3WA_IOM230", so a package whose first module
            // has any other code, or that has no module at all, is rejected as a wrong package.
            if (m_TargetFirmware == null || m_TargetFirmware.MDeviceCode != m_3WAModuleName)
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            // The extension is checked without regard to case, so "fw.FWP" passes and "fw.zip"
            // fails; an empty path skips this check.
            if (FilePath.IsNotNullOrEmpty() && !string.Equals(System.IO.Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageNoDowngradeError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the first module in the package is used; a missing package or a missing module list
        /// both give null.
        /// </summary>
        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
                return null;
            return m_UpdateFile.Modules.FirstOrDefault();
        }

        /// <summary>
        /// Sends the image and then waits for the module to process it. Each stage maps its failure
        /// to its own error: a transfer error for the blocks, an initialize error for the status
        /// polling.
        /// </summary>
        private bool ExecuteDeviceFirmwareUpdate(FirmwareFile fwFile)
        {
            // The image bytes are copied into a list because the block builder slices with
            // GetRange.
            var fwFilebytes = new List<byte>(fwFile.Data);
            ProgressBarDialog.SetCurrentProgress(0, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
            ProgressBarDialog.ShowControlBox(false);
            // The progress bar is reset to 0 and its control box is hidden before the first block
            // is sent.
            if (!WriteFileBlocks(fwFilebytes))
            {

                Status.SetError<DeviceActionError.FirmwareUpdateTransferError>();
                return false;
            }
            if (!CheckStateAfterTransfer())
            {
                Status.SetError<DeviceActionError.FirmwareUpdateInitializeError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends all blocks except the last one at full size, then sends the last one with its real
        /// length. Each block waits for the device's answer, and the first refused block stops the
        /// transfer.
        /// </summary>
        private bool WriteFileBlocks(List<byte> file)
        {
            // This 237 has to stay equal to the same constant in PrepareFileWriteRequest and
            // SliceFileInBlocks, because block offsets are computed as index times 237.
            byte countMaxOfBytesInBlock = 237;
            UInt16 indexOfCurrentBlockBeingTransfered = 0;
            var fileUploadStatistics = SliceFileInBlocks(file.Count);
            UInt16 totalCountOfBlocksToTransfer = fileUploadStatistics.TotalNrOfBlocks;

            lock (new object())
            {
                // totalCountOfBlocksToTransfer - 1 is computed as int, so with one block the loop
                // does not run and only the last-block step below sends data.
                for (; indexOfCurrentBlockBeingTransfered < totalCountOfBlocksToTransfer - 1; indexOfCurrentBlockBeingTransfered++)
                {
                    var block = PrepareFileWriteRequest(file, indexOfCurrentBlockBeingTransfered, totalCountOfBlocksToTransfer, countMaxOfBytesInBlock);
                    if (WriteBlock(indexOfCurrentBlockBeingTransfered, block, fileUploadStatistics))
                    {
                        // The transfer fills only 0 to 95 percent. Example: with 3 blocks, block 1
                        // shows 95 * 1 / 3 = 31.67; the last block then jumps the bar to 100.
                        var percentValue = (95.0 * indexOfCurrentBlockBeingTransfered) / totalCountOfBlocksToTransfer;
                        ProgressBarDialog.SetCurrentProgress(percentValue, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                    }
                    else
                    {
                        return false;
                    }
                }

                // After the loop the index equals total - 1, so the last block carries index total
                // - 1 and holds LastBlockSize valid bytes.
                var lastBlock = PrepareFileWriteRequest(file, indexOfCurrentBlockBeingTransfered, totalCountOfBlocksToTransfer, fileUploadStatistics.LastBlockSize);
                if (WriteBlock(indexOfCurrentBlockBeingTransfered, lastBlock, fileUploadStatistics))
                {
                    ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Builds one 242-byte block: a 2-byte big-endian block index, a 2-byte big-endian block
        /// total, a 1-byte valid length, then 237 data bytes.
        /// </summary>
        private byte[] PrepareFileWriteRequest(List<byte> file, UInt16 indexOfCurrentBlock,
            UInt16 totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
        {
            byte countMaxOfBytesInBlock = 237;
            List<byte> block = new List<byte>();
            // Example: block 2 starts at offset 2 * 237 = 474 in the image.
            var startIndex = Convert.ToInt32(indexOfCurrentBlock * countMaxOfBytesInBlock);
            // Index and total are sent high byte first, so block 258 goes out as 0x01 0x02.
            var indexOfCurrentBlkByteBigEndian = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
            var totalCountOfBlksByteBigEndian = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);

            block.AddRange(indexOfCurrentBlkByteBigEndian);
            block.AddRange(totalCountOfBlksByteBigEndian);
            block.Add(countOfValidBytesInBlock);
            // GetRange needs enough bytes from the offset on. With a 500-byte image the last block
            // starts at 474 with 26 bytes and ends exactly at 500.
            block.AddRange(file.GetRange(startIndex, countOfValidBytesInBlock));
            // A short last block is padded with 0xFF up to 237 data bytes, so every block has the
            // same size; with 26 valid bytes, 211 padding bytes are added.
            if (countOfValidBytesInBlock < countMaxOfBytesInBlock)
            {
                var padBytes = Enumerable.Repeat((byte)0xFF,
                    countMaxOfBytesInBlock - countOfValidBytesInBlock).ToArray();
                block.AddRange(padBytes);
            }
            return block.ToArray();
        }

        /// <summary>
        /// Works out the block count and the size of the last block. Example: 500 bytes gives
        /// ceil(500 / 237) = 3 blocks, and 500 % 237 = 26 bytes in the last one.
        /// </summary>
        private FileSlicingStatistics SliceFileInBlocks(int fileSize)
        {
            byte countMaxOfBytesInBlock = 237;
            // Convert.ToUInt16 throws OverflowException when more than 65535 blocks are needed,
            // that is for images larger than 65535 * 237 = 15,531,795 bytes.
            UInt16 numBlocks = Convert.ToUInt16(Math.Ceiling(fileSize / (double)countMaxOfBytesInBlock));
            // A remainder of 0 means the last block is full. Example: 474 bytes gives 2 blocks
            // with 237 bytes in the last one; an empty image gives 0 blocks and also 237.
            var lastBlockSize =  (byte)(fileSize % countMaxOfBytesInBlock);
            lastBlockSize = (lastBlockSize == 0) ? countMaxOfBytesInBlock : lastBlockSize;

            var statistics = new FileSlicingStatistics()
            {
                TotalNrOfBlocks = numBlocks,
                LastBlockSize = lastBlockSize
            };
            return statistics;
        }

        /// <summary>
        /// Sends one block and checks the device's two-register answer. The first register must
        /// repeat the block index, and the second is a status code where only 0 counts as success.
        /// </summary>
        private bool WriteBlock(uint indexOfCurrentBlock, byte[] block,
           FileSlicingStatistics fileSlicingStatistics)
        {
            var registerValues = ModbusUtilities.ConvertToRegisterValues(block);

            // A single combined request writes the block registers starting at 61323 and reads 2
            // registers starting at 61565 in the same transaction.
            IModbusRequest request = new ReadWriteMultipleRegistersRequest(mSlaveID,
                mResponseTimeout,
                61323,
                registerValues,
                61565,
                2);

            var response = HandleRequest(request);

            // HandleRequest returns a null Result for any call state other than Finished, so a
            // timeout or a broken line ends up here as a failed block.
            if (response.Result == null)
            {
                return false;
            }
            // An answer carrying a different index means the device is out of step, so the
            // transfer is aborted rather than retried.
            if ((response.Result[0]) != indexOfCurrentBlock)
            {
                logger.Info(string.Format("Unexpected index of current block. Current block index: " +
                    indexOfCurrentBlock + " - Received index: " + response.Result[0] + ". File transaction aborted."));
                return false;
            }
            // Status codes 1 to 8 each log their own reason; any other non-zero code logs a
            // generic failure. In every case other than 0 the transfer stops.
            switch (response.Result[1])
            {
                case 0: return true;
                case 1:
                    logger.Info("Sequence Failure: The sequence of blocks is not correct. File transaction aborted.");
                    return false;
                case 2:
                    logger.Info("Timeout Failure: No Response from Modbus Slave. File transaction aborted.");
                    return false;
                case 3:
                    logger.Info("Locked file Failure: The file to write is locked due to another pending data transfer. File transaction aborted.");
                    return false;
                case 4:
                    logger.Info("Protected file Failure: The file to write is locked due to an active write protection mechanism. File transaction aborted.");
                    return false;
                case 5:
                    logger.Info("Unknown File Failure: The type of the file to transfer is unknown by the device. File transaction aborted.");
                    return false;
                case 6:
                    logger.Info("Prohibited transfer Failure: It is not allowed to transfer this kind of file via this interface. File transaction aborted.");
                    return false;
                case 7:
                    logger.Info("Target Failure: The target of the data transfer is not available. File transaction aborted.");
                    return false;
                case 8:
                    logger.Info("Processing Failure: File transaction aborted.");
                    return false;
                default:
                    logger.Info("Unknown File Transfer Failure. File transaction aborted.");
                    return false;
            }
        }
        /// <summary>
        /// Sends a request synchronously over Transport and always returns a data response: a
        /// completed call is cast to the data type, and any other call state is wrapped with null
        /// data.
        /// </summary>
        private IModbusResponseWithData<ushort[]> HandleRequest(IModbusRequest request)
        {
            IModbusResponse response;
            lock (new object())
            {
                response = Transport.RequestSync(request);
            }

            // The cast assumes that a finished read-write request answers with ushort register
            // data.
            return (response.CallState == CallStateEnum.Finished)
                ? (IModbusResponseWithData<ushort[]>)response
                : new ModbusResponseWithData<ushort[]>(response, null);
        }

        /// <summary>
        /// Logs the reason from the error byte of the gateway status register. Codes 5 and 0 have
        /// no case of their own and fall through to UNKNOWN_ERROR.
        /// </summary>
        public void GetGatewayStatusErrorMessage(UInt32 error)
        {
            switch (error)
            {
                case 1:
                    logger.Info("3WA gateway status Error : INTEGRITY_CHECK_FAIL"); break;
                case 2:
                    logger.Info("3WA gateway status Error : KEY_FAIL"); break;
                case 3:
                    logger.Info("3WA gateway status Error : AUTHENTICATION_FAIL"); break;
                case 4:
                    logger.Info("3WA gateway status Error : TARGET_UPLOAD_FAIL"); break;
                case 6:
                    logger.Info("3WA gateway status Error : SECURITY_TOKEN_REJECT"); break;
                case 7:
                    logger.Info("UNKNOWN_ARTEFACT"); break;
                case 8:
                    logger.Info("3WA gateway status Error : ILLEGAL_FILE_SIZE"); break;
                case 9:
                    logger.Info("3WA gateway status Error : TARGET_UPLOAD_SESSION_LOCKED"); break;
                case 10:
                    logger.Info("3WA gateway status Error : HOST_UPLOAD_FAIL"); break;
                case 11:
                    logger.Info("3WA gateway status Error : PROCESS_ERROR"); break;
                default:
                    logger.Info("3WA gateway status Error : UNKNOWN_ERROR"); break;
            }
        }

        /// <summary>
        /// Logs the reason from the error byte of the module's target status register; code 5 and
        /// codes above 12 fall through to UNKNOWN_ERROR.
        /// </summary>
        private void GetTargetStatusErrorMessage(UInt32 error)
        {
            switch (error)
            {
                case 1:
                    logger.Info("3WA target status Error : INTEGRITY_CHECK_FAIL"); break;
                case 2:
                    logger.Info("3WA target status Error : KEY_FAIL"); break;
                case 3:
                    logger.Info("3WA target status Error : AUTHENTICATION_FAIL"); break;
                case 4:
                    logger.Info("3WA target status Error : TARGET_UPLOAD_FAIL"); break;
                case 6:
                    logger.Info("3WA target status Error : SECURITY_TOKEN_REJECT"); break;
                case 7:
                    logger.Info("3WA target status Error : UNKNOWN_ARTEFACT"); break;
                case 8:
                    logger.Info("3WA target status Error : ILLEGAL_FILE_SIZE"); break;
                case 9:
                    logger.Info("3WA target status Error : INSTALATION_FAIL"); break;
                case 10:
                    logger.Info("3WA target status Error : FINALIZING_FAIL"); break;
                case 11:
                    logger.Info("3WA target status Error : VIP_SERIAL_NUMBER_MISMACH"); break;
                case 12:
                    logger.Info("3WA target status Error : PROCESS_ERROR"); break;
                default:
                    logger.Info("3WA target status Error : UNKNOWN_ERROR"); break;
            }
        }



        /// <summary>
        /// Polls the gateway and target status registers once per second until both state bytes
        /// read 0, and fails as soon as either state byte reads 1. The loop has no other exit.
        /// </summary>
        private bool CheckStateAfterTransfer()
        {
            // Starting the previous values at UInt32.MaxValue forces the first read of each
            // register to be evaluated.
            var previoushandlerState = UInt32.MaxValue;
            var previousProcessorState = UInt32.MaxValue;

            const UInt32 error = 1;
            // The 255 starting values keep the loop from ending before a state has actually been
            // read.
            UInt32 handlerState = 255;
            UInt32 processorState = 255;
            UInt32 processorErrorCode = 255;
            UInt32 dataProcessed = 255;

            do
            {
                // Each poll waits a second before reading, so even a module that is already idle
                // costs at least one second.
                Thread.Sleep(1000);

                var tempHandlerState = ReadFirmwareUpdateGatewayStatuRegister();
                if (tempHandlerState != previoushandlerState)
                {
                    // Only a change in the raw 32-bit value is evaluated; a repeated value keeps
                    // the last decoded state and does not move the bar again.
                    handlerState = tempHandlerState & 0x000000ff;
                    // The top byte holds the error code. Example: 0x03000001 gives state 1 and
                    // code 3, which logs AUTHENTICATION_FAIL.
                    processorErrorCode = (tempHandlerState & 0xff000000) >> 24;

                    // A failed read returns 1, which decodes as state 1 with code 0, so a lost
                    // status read also ends the wait as a failure.
                    if (handlerState == error)
                    {
                        GetGatewayStatusErrorMessage(processorErrorCode);
                        return false;
                    }
                    // Gateway states 0 and 2 to 5 move the bar between 40 and 80; other states
                    // leave it where it is.
                    if (handlerState == 0)
                    {
                        ProgressBarDialog.SetCurrentProgress(40.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (handlerState == 2)
                    {
                        ProgressBarDialog.SetCurrentProgress(50.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (handlerState == 3)
                    {
                        ProgressBarDialog.SetCurrentProgress(60.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (handlerState == 4)
                    {
                        ProgressBarDialog.SetCurrentProgress(70.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (handlerState == 5)
                    {
                        ProgressBarDialog.SetCurrentProgress(80.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }

                    previoushandlerState = tempHandlerState;

                }

                var tempProcessorState = ReadFirmwareUpdateTargetStatuRegister();
                if (tempProcessorState != previousProcessorState)
                {

                    // The target value has three fields: the state in the low byte, a progress
                    // count in the second byte, and the error code in the top byte.
                    processorState = tempProcessorState & 0x000000ff;
                    // Example: 0x00800004 gives state 4 with dataProcessed 0x80 = 128.
                    dataProcessed = (tempProcessorState & 0x0000ff00) >> 8;
                    processorErrorCode = (tempProcessorState & 0xff000000) >> 24;

                    // State 1 fails the wait and logs the error byte; a failed read takes this
                    // path too, because it returns 1.
                    if (processorState == error)
                    {

                        GetTargetStatusErrorMessage(processorErrorCode);
                        return false;
                    }
                    if (processorState == 0)
                    {
                        ProgressBarDialog.SetCurrentProgress(10.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (processorState == 2)
                    {
                        ProgressBarDialog.SetCurrentProgress(30.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (processorState == 3)
                    {
                        ProgressBarDialog.SetCurrentProgress(49.0, Siemens.Automation.PMC.Properties.Resource.MsgValidatingFirmware);
                    }
                    else if (processorState == 4)
                    {
                        // In state 4 the count is scaled to a percentage: 128 * 100 / 255 = 50,
                        // using integer division.
                        ProgressBarDialog.SetCurrentProgress(((int)dataProcessed * 100) / 255, Siemens.Automation.PMC.Properties.Resource.MsgInitializingFirmware);
                    }
                    else if (processorState == 5)
                    {
                        ProgressBarDialog.SetCurrentProgress(78.0, Siemens.Automation.PMC.Properties.Resource.MsgInitializingFirmware);
                    }
                    else if (processorState == 6)
                    {
                        // In state 6 the count is shown directly as a percentage, without scaling.
                        ProgressBarDialog.SetCurrentProgress(dataProcessed, Siemens.Automation.PMC.Properties.Resource.MsgInitializingFirmware);
                    }
                    else if (processorState == 7)
                    {
                        ProgressBarDialog.SetCurrentProgress(99.0, Siemens.Automation.PMC.Properties.Resource.MsgInitializingFirmware);
                    }
                    previousProcessorState = tempProcessorState;

                }

            } while ((processorState != 0 || handlerState != 0));

            // Reached only when both the gateway and the target report state 0 on their latest
            // evaluated reads.
            return true;
        }
        /// <summary>
        /// Reads two registers at 62523 and combines them into one 32-bit value. A null result is
        /// logged and returned as 1, which the caller treats as an error state.
        /// </summary>
        private UInt32 ReadFirmwareUpdateGatewayStatuRegister()
        {
            ushort statusRegisterAddress = 62523;
            var response = Master.ReadHoldingRegisters(new Address(statusRegisterAddress, 2));
            if (response.Result != null)
            {
                var formatter = new HoldingRegistersFormatter(new List<ushort>(response.Result));
                var swapped = formatter.SwapByteOrder(DeviceValueType.UINT_32);
                // After the swap, the first entry is the high half. Example: registers 0x1234 and
                // 0x5678 become 0x7856 and 0x3412, giving 0x78563412.
                return ((uint)swapped[0] << 16) | swapped[1];

            }
            logger.Error("3WA Firmware update: gateway status register returns null");
            // Because 1 decodes as the error state, a failed read is never mistaken for the idle
            // state 0.
            return 1;
        }

        private UInt32 ReadFirmwareUpdateTargetStatuRegister()
        {
            ushort statusRegisterAddress = GetTargetStatusRegisterAddress();
            var response = Master.ReadHoldingRegisters(new Address(statusRegisterAddress, 2));
            if (response.Result != null)
            {
                var formatter = new HoldingRegistersFormatter(new List<ushort>(response.Result));
                var swapped = formatter.SwapByteOrder(DeviceValueType.UINT_32);
                return ((uint)swapped[0] << 16) | swapped[1];

            }
            logger.Error("3WA Firmware update: target status register returns null");
            return 1;
        }

        /// <summary>
        /// Picks the target status register from the module code and, for modules with several
        /// instances, from the role name. An unknown code or role returns 0.
        /// </summary>
        private ushort GetTargetStatusRegisterAddress()
            {
                // Requires m_TargetFirmware to be set; it is only reached after CheckFirmware has
                // let the transfer run.
                switch (m_TargetFirmware.MDeviceCode)
                {
                    case "3WA_ETU600": return 25065;
                    case "3WA_BSS200": return 52029;
                    case "3WA_TUI600": return 53064;
                    case "3WA_COM190":
                        switch (m_ComIomRoleName)
                        {
                            case "3WA_COM190RoleA": return 40031;
                            case "3WA_COM190RoleB": return 41030;
                        }
                        break;
                    case "3WA_IOM230":
                        switch (m_ComIomRoleName)
                        {
                            case "3WA_IOM23_0": return 32531;
                            case "3WA_IOM23_1": return 33031;
                            case "3WA_IOM23_2": return 33531;
                            case "3WA_IOM23_3": return 34031;
                            case "3WA_IOM23_4": return 34531;
                        }
                        break;
                }
                // 0 is the result for every combination that the switch does not list.
                return 0;
            }
        


    }

    /// <summary>
    /// Holds the block layout computed for one image: the number of blocks and how many valid bytes
    /// the last block has.
    /// </summary>
    class FileSlicingStatistics
    {
        public UInt16 TotalNrOfBlocks { get; set; }
        public byte LastBlockSize { get; set; }

    }

    /// <summary>
    /// Reorders register values read from a device according to their value type. Each layout
    /// requires an exact register count, and SwapByteOrder throws ArgumentException for a wrong
    /// count or an unknown type.
    /// </summary>
    public class HoldingRegistersFormatter
    {
        private List<ushort> registers = new List<ushort>();

        public HoldingRegistersFormatter(List<ushort> registers)
        {
            this.registers = registers;
        }

        /// <summary>
        /// Dispatches on the value type. 16, 32 and 64-bit numbers, both integer and floating
        /// point, are reversed and byte-swapped across 1, 2 or 4 registers; three types get special
        /// handling.
        /// </summary>
        public List<ushort> SwapByteOrder(DeviceValueType layout)
        {
            switch (layout)
            {
                // Byte and character arrays come back as the same list object, unchanged.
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

        // Format Uint8 from 2 Uint8 values
        private List<ushort> FormatByte()
        {
            // Keeps only the low byte after the swap. Example: register 0x12AB swaps to 0xAB12 and
            // then masks to 0x0012.
            List<ushort> formattedList = SwapRegisters(1);
            formattedList[0] = (UInt16)(formattedList[0] & 0x00ff);
            return formattedList;
        }

        /// <summary>
        /// Reverses the order of the registers and swaps the two bytes inside each one. Example:
        /// [0x1234, 0x5678] becomes [0x7856, 0x3412]. The count must equal quantity exactly.
        /// </summary>
        private List<ushort> SwapRegisters(int quantity)
        {
            if (registers.Count != quantity)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values " +
                    String.Format("to format correctly! Should receive {0}, instead received: ", quantity) +
                    String.Format("{0}", registers.Count));
            }
            // The array is sized from registers.Count, which the check above has made equal to
            // quantity.
            ushort[] swappedRegisters = new ushort[(registers.Count)];
            for (int i = 0; i < quantity; i++)
            {
                // Output position i takes input register quantity - 1 - i, so the last input
                // register comes out first.
                swappedRegisters[i] = SwapRegisterBytes(registers[(quantity - 1) - i]);
            }
            return swappedRegisters.ToList();
        }

        // Format Timestamp: 4 UInt values
        private List<ushort> SwapTimestampedRegisters(int quantity)
        {
            // A timestamped value needs two extra registers. Example: FP_32_TS expects 4, and [a,
            // b, c, d] comes out as [swap(b), swap(a), swap(d), swap(c)].
            if (registers.Count != quantity + 2)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values " +
                    String.Format("to format correctly! Should receive {0}, instead received: ", quantity + 2) +
                    String.Format("{0}", registers.Count));
            }
            // The value part is formatted by a second formatter over only the first quantity
            // registers, so the count check in SwapRegisters passes.
            List<ushort> timestampedRegisters = new HoldingRegistersFormatter(registers.GetRange(0, quantity)).SwapRegisters(quantity);
            SwapTimestamp(timestampedRegisters);

            return timestampedRegisters;
        }

        /// <summary>
        /// Appends the last two registers in reverse, byte-swapped. For FP_32_TS these are the
        /// two registers after the value.
        /// </summary>
        private void SwapTimestamp(List<ushort> swapped)
        {
            swapped.Add(SwapRegisterBytes(registers[(registers.Count) - 1]));
            swapped.Add(SwapRegisterBytes(registers[(registers.Count) - 2]));
        }

        // Format IM0 Structure
        private List<ushort> SwapIm0StructureBytes()
        {
            // An IM0 structure must be exactly 27 registers. Registers 0, 19, 22, 23, 24 and 26
            // are byte-swapped in place, and the others are copied as they are.
            if (registers.Count != 27)
            {
                throw new ArgumentException("Formatter received incorrect amount of register values" +
                    string.Format(" to format Uint8 correctly! Should receive 27, instead received: {0}", registers.Count));
            }
            // The output starts as a copy of the input, so the caller's list is not changed.
            var formatted = new List<ushort>(registers);
            formatted[0] = SwapRegisterBytes(registers[0]);
            for (int i = 1; i < 19; i++)
            {
                formatted[i] = registers[i];
            }
            formatted[19] = SwapRegisterBytes(registers[19]);
            formatted[20] = registers[20];
            formatted[21] = registers[21];
            formatted[22] = SwapRegisterBytes(registers[22]);
            formatted[23] = SwapRegisterBytes(registers[23]);
            formatted[24] = SwapRegisterBytes(registers[24]);
            formatted[25] = registers[25];
            formatted[26] = SwapRegisterBytes(registers[26]);
            return formatted;
        }

        /// <summary>
        /// Swaps the two bytes of one register; because the same BitConverter is used both ways,
        /// the result is the byte swap on any platform byte order.
        /// </summary>
        private ushort SwapRegisterBytes(ushort register)
        {
            byte[] intBytes = BitConverter.GetBytes(register);
            byte[] swappedByteArray = new byte[intBytes.Length];
            swappedByteArray[0] = intBytes[1];
            swappedByteArray[1] = intBytes[0];
            return BitConverter.ToUInt16(swappedByteArray, 0);
        }
    }

    /// <summary>
    /// Update action for the first IO module slot. This class and the four that follow differ only
    /// in the revision property and the role name they pass.
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateIOModule1DeviceFirmware : UpdateFirmware
    {
        /// <summary>
        /// The module code that CheckFirmware requires in the package; all five IO module classes
        /// share it, so the role name is what tells them apart.
        /// </summary>
        private const string m_ModuleName = "3WA_IOM230";
        private const string m_ModuleFwProperty = "IoModule_0_IDENT_FW_REVISION";
        private const string m_ComIomRoleName = "3WA_IOM23_0";

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateIOModule1DeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            // Must run in the constructor, before Confirmation, because the module code, version
            // property and role name feed every later step.
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }
    }

    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateIOModule2DeviceFirmware : UpdateFirmware
    {
        private const string m_ModuleName = "3WA_IOM230";
        private const string m_ModuleFwProperty = "IoModule_1_IDENT_FW_REVISION";
        private const string m_ComIomRoleName = "3WA_IOM23_1";

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateIOModule2DeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }
    }

    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateIOModule3DeviceFirmware : UpdateFirmware
    {
        private const string m_ModuleName = "3WA_IOM230";
        private const string m_ModuleFwProperty = "IoModule_2_IDENT_FW_REVISION";
        private const string m_ComIomRoleName = "3WA_IOM23_2";

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateIOModule3DeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }
    }

    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateIOModule4DeviceFirmware : UpdateFirmware
    {
        private const string m_ModuleName = "3WA_IOM230";
        private const string m_ModuleFwProperty = "IoModule_3_IDENT_FW_REVISION";
        private const string m_ComIomRoleName = "3WA_IOM23_3";

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateIOModule4DeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }
    }

    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateIOModule5DeviceFirmware : UpdateFirmware
    {
        private const string m_ModuleName = "3WA_IOM230";
        private const string m_ModuleFwProperty = "IoModule_4_IDENT_FW_REVISION";
        private const string m_ComIomRoleName = "3WA_IOM23_4";

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return UpdateFirmware.CreateParameterControl(typeId);
        }

        public UpdateIOModule5DeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            ModuleName(m_ModuleName, m_ModuleFwProperty, m_ComIomRoleName);
        }
    }
}
