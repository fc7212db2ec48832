/*
 * Performs a firmware update of an MCBAFDDEM device over Modbus. Confirmation has the user pick a
 * .fwp package, loads it into m_UpdateFile and m_TargetFirmware, checks the first module's device
 * code, and shows a version dialog and a safety warning; Execute then relies on that state. For
 * each module, Execute does a ready handshake on the command register, streams the image through
 * the gateway in 237-byte blocks, and polls gateway and target status until both report success or
 * percentage reaches 100. Finally it reopens communication and pings the device with a 90000
 * timeout, recording every failure in Status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action
{
    public class UpdateDeviceFirmware : MCBAFDDEMDeviceAction, IFwVersion
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Module list from the loaded package: filled by LoadFirmwareFile, checked by
        /// CheckFirmware, consumed by Execute; null when copying the modules threw.
        /// </summary>
        private List<SnGFirmwareFile> m_TargetFirmware;

        public string FilePath { get { return MUpdateFilePath; } set { MUpdateFilePath = value; } }

        /// <summary>
        /// Backing field for FilePath; SelectUpdateFile fills it as an out argument.
        /// </summary>
        protected string MUpdateFilePath = String.Empty;

        /// <summary>
        /// Each 242-byte block request is written starting at this register.
        /// </summary>
        protected const ushort FW_WRITE_ADDRESS = 0x1200;

        /// <summary>
        /// Read back in the same transaction as the write: word 0 echoes the block index and word 1
        /// is the transfer feedback code.
        /// </summary>
        protected const ushort FW_READ_ADDRESS = 0x1279;

        /// <summary>
        /// IsDeviceReadyToUpdate writes 2 and then 1 here; SendCancelcommand writes 2.
        /// </summary>
        private const ushort FW_UPDATE_COMMAND_ADDRESS = 0x080A;

        private PmcVersion NEW_VERSION = PmcVersion.Invalid;
        private SnGFirmwareZipFile m_UpdateFile;
        private readonly SystemFileDeviceId m_DeviceType;
        protected IMData m_ImData = IMData.NullData;
        protected byte mSlaveID = 255;
        protected int mResponseTimeout;
        /// <summary>
        /// Set from the gateway status (second crumb × 0.4); the polling loop in
        /// CheckStateAfterTransfer ends when it equals 100.
        /// </summary>
        protected int percentage;

        /// <summary>
        /// Read at unit 255 rather than at the device's own address.
        /// </summary>
        public const ushort FILE_UPLOAD_GATEWAY_STATUS = 0x127B;
        /// <summary>
        /// Read at the device's Modbus address by ReadTargetStatusRegister and, for reachability,
        /// by PingDevice.
        /// </summary>
        public const ushort FW_UPDATE_TARGET_STATUS = 0x0808;
 
        public UpdateDeviceFirmware(Device device, string actionText): base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
           
            m_DeviceType = SystemFileDeviceIds.MCBADDEM;
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            percentage = 0;
        }

        /// <summary>
        /// Reads the device's current firmware from the register named by the IDENT_FW_COM
        /// parameter, aimed at the device's own Modbus address, and formats it together with the
        /// package's ProductVersion. m_UpdateFile must already be loaded, or the final format
        /// dereferences null.
        /// </summary>
        protected override string ConfirmationText
        {
            get
            {
                string catMessage = Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE;
               
                var modbusFwVersion = Device.ParameterSetProperties.Get<IAddress>("IDENT_FW_COM");

                ushort[] deviceFw;
                var address = new Address(modbusFwVersion) {ModbusAddress = Device.Handle.Communication.ModbusAddress};

                if (!ReceiveFromDevice(address, out deviceFw))
                {
                    // A broken network during this read is cleared from Status so the text can
                    // still be built with the invalid version; other read errors remain set.
                    if (Status.Error.Is<NetworkBrokenError>())
                    {
                        Status.Reset();
                    }
                }

                // If the read fails, deviceFw may be unset, and the invalid version is shown
                // instead.
                string mSvString = deviceFw != null
                    ? new PmcVersion(TransportValueConverter.TransportValueToCrumbs(deviceFw)).SalesVersionString
                    : PmcVersion.Invalid.SalesVersionString;
                
                return string.Format(catMessage, mSvString, m_UpdateFile.ProductVersion.ToString());
            }
        }

        /// <summary>
        /// The password requirement is checked first; base validation runs only when it passes.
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
        /// Each step ends the action on failure, in this order: pick file, load, check, confirm,
        /// warn. Loading must precede the confirmation dialog because m_UpdateFile, which
        /// ConfirmationText dereferences, is only assigned by LoadFirmwareFile.
        /// </summary>
        protected override bool Confirmation()
        {
            if (!SelectUpdateFile("Firmware File", ""))
            {
                return false;
            }

            if (!LoadFirmwareFile())
            {
                return false;
            }
            
            if (!CheckFirmware())
            {
                return false;
            }

            if (!ConfirmationDialog())
            {
                return false;
            }

            //// Show Warning
            if (!ShowWarning())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A failed transfer sets the start error and skips the reboot wait; otherwise progress is
        /// shown as finished before the device is reconnected and pinged.
        /// </summary>
        public override void Execute()
        {
            if (!ExecuteDeviceFirmwareUpdate(m_TargetFirmware))
            {
                Status.SetError<FWUpdateCouldNotStartError>();
                return;
            }

            Wait(1000);

            ProgressBarDialog.SetCurrentProgress(100d, Resource.ActUpdDev_Finished);

            WaitForFlashing();
        }

        /// <summary>
        /// Waits 2 s, rebuilds the communication channel, then waits for the device to answer; a
        /// timeout sets TimeoutError and returns false. ReadTargetStatusRegister also calls this
        /// when a status read returns no result.
        /// </summary>
        private bool WaitForFlashing()
        {
            Wait(2000);

            // Close, prepare and establish run in this order so the pings that follow go over a
            // freshly opened connection.
            CloseCommunication();
            PrepareCommunication();

            EstablishCommunication();
           
            const int timeout = 90000;

            if (!WaitForDevicetoReboot(timeout))
            {
                Status.SetError<TimeoutError>();

                return false;
            }

            return true;
        }

        /// <summary>
        /// The success box appears only when no problematic status was recorded; base finalization
        /// runs in every case.
        /// </summary>
        protected override void FinalizeAction()
        {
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
        /// <summary>
        /// Returns true only when the user answers OK; any other result makes Confirmation abort.
        /// </summary>
        private bool ShowWarning()
        {
            return  FeedbackHandler.Show("Caution! During a firmware update, the protective function of an AFDD and FI type B is briefly interrupted." +
                    "Please carry out the firmware update only at a safe time or with additional protective measures.",
                    "",
                    PmcFeedbackBoxButton.OKCancel,
                    PmcFeedbackBoxIcon.Question,
                    PmcFeedbackBoxAcceptButton.OK) == DialogResult.OK;
        }

        /// <summary>
        /// First sends 2 to the command register through SendToDevice, ignoring its result, then
        /// writes 1 straight through the master at the device's Modbus address up to 10 times. It
        /// returns true on the first write whose call state is Finished; each failed try is
        /// followed by a 10 s sleep, so giving up takes about 100 s.
        /// </summary>
        private bool IsDeviceReadyToUpdate()
        {
            ushort value = 2;
            // In this version, we will only try upto 10 times with a wait of 10s
            SendToDevice(new Address(FW_UPDATE_COMMAND_ADDRESS, 1), new ActionCommand(value));
            for (int i = 0; i < 10; i++)
            {
                ushort value1 = 1;
                var feedback = Master.WriteSingleRegister(new Address(FW_UPDATE_COMMAND_ADDRESS)
                {
                    ModbusAddress = this.Device.Handle.Communication.ModbusAddress
                }, new ActionCommand(value1));
                // Condition check and return true if valid
                if (feedback.CallState == CallStateEnum.Finished)
                {
                    return true;
                }
                Thread.Sleep(10000);
            }
            return false;
        }

        /// <summary>
        /// Opens the file picker restricted to *.fwp and stores the choice in MUpdateFilePath
        /// through the out argument, which FilePath also exposes.
        /// </summary>
        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return SelectUpdateFile(filterType, selectedPath, out MUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
        }
 
        /// <summary>
        /// Builds a package reader for the MCBADDEM device id and loads the chosen path; a load
        /// failure logs the path and sets WrongUpdatePackageError. On success the modules are
        /// copied into m_TargetFirmware, which stays null if the copy threw.
        /// </summary>
        private bool LoadFirmwareFile()
        {
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);

            // try to load and verify the file
            if (!m_UpdateFile.Load(MUpdateFilePath, ""))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<WrongUpdatePackageError>();

                return false;
            }

            // Get the files for the automation device to flash
            m_TargetFirmware = GetDeviceFirmwareFile();

            return true;
        }

        private bool CheckFirmware()
        {
            // Only packages whose first module carries device code 5SV6 COM AFDD are accepted; a
            // null module list is rejected with the same error.
            if (m_TargetFirmware == null || m_TargetFirmware[0].MDeviceCode != "5SV6 COM AFDD")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            // A chosen file must have the .fwp extension, in any case.
            if ((FilePath.IsNotNullOrEmpty()) && !string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                Status.SetError<WrongUpdatePackageNoDowngradeError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the package modules into a new list so callers can index it; any exception while
        /// enumerating is logged and turns into null, which CheckFirmware then rejects.
        /// </summary>
        private List<SnGFirmwareFile> GetDeviceFirmwareFile()
        {
            try
            {
                List<SnGFirmwareFile> fwLibrary = new List<SnGFirmwareFile>();
                foreach (SnGFirmwareFile module in m_UpdateFile.Modules)
                {
                    fwLibrary.Add(module);
                }

                return fwLibrary;
            }
            catch (Exception)
            {
                s_Logger.Error("Error while comparing firmware versions.");
                return null;
            }
        }

        /// <summary>
        /// SnG files take their version from the developer short string; any other file type falls
        /// back to its SalesVersion.
        /// </summary>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            SnGFirmwareFile sngFwFile = fwFile as SnGFirmwareFile;
            if (sngFwFile != null)
            {
                return PmcVersion.Parse(sngFwFile.DeveloperVersionShortString);
            }

            return fwFile.SalesVersion;
        }

        /// <summary>
        /// Splits a byte count into 237-byte blocks. Example: 500 bytes gives ceil(500 / 237) = 3
        /// blocks and a last block of 500 % 237 = 26 bytes; 474 bytes gives 2 blocks and, as the
        /// remainder is 0, a full last block of 237.
        /// </summary>
        private FileSlicingStatistics SliceFileInBlocks(int fileSize)
        {
            const byte blockSize = 237;

            ushort totalBlocksCount = Convert.ToUInt16(Math.Ceiling((double)fileSize / blockSize));
            byte lastBlockSize = (byte)(fileSize % blockSize);
            lastBlockSize = lastBlockSize == 0 ? blockSize : lastBlockSize;

            return new FileSlicingStatistics { TotalNrOfBlocks = totalBlocksCount, LastBlockSize = lastBlockSize };
        }

        /// <summary>
        /// Builds one request: 2-byte big-endian block index, 2-byte big-endian total count, 1 byte
        /// of valid length, the valid bytes, then 0xFF padding, so every request is 5 + 237 = 242
        /// bytes. Example: index 2 of 3 with 26 valid bytes copies file bytes 474 to 499 and
        /// appends 211 bytes of 0xFF.
        /// </summary>
        private byte[] PrepareFileWriteRequest(List<Byte> file, ushort indexOfCurrentBlock, ushort totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
        {
            const byte blockSize = 237;

            var currentBlockToSend = new List<byte>();

            // The offset is the block index times 237, which holds because WriteFileBlocks sends
            // every block but the last at full size.
            int countOfBytesToSkip = Convert.ToInt32(indexOfCurrentBlock * blockSize);

            byte[] convertedIndex = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
            byte[] convertedBlocksCount = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);

            // Add index and total count of blocks values
            currentBlockToSend.AddRange(convertedIndex);
            currentBlockToSend.AddRange(convertedBlocksCount);

            // Add valid bytes in current block
            currentBlockToSend.Add(countOfValidBytesInBlock);

            // Bytes from countOfBytesToSkip up to countOfBytesToSkip +  countOfValidBytesInBlock
            currentBlockToSend.AddRange(file.GetRange(countOfBytesToSkip, countOfValidBytesInBlock));

            // Padding = 0xff
            if (countOfValidBytesInBlock < blockSize)
            {
                var padding = Enumerable.Repeat<Byte>(0xFF, blockSize - countOfValidBytesInBlock).ToArray();
                currentBlockToSend.AddRange(padding);
            }

            return currentBlockToSend.ToArray();
        }

        /// <summary>
        /// Sends every block except the last at full 237 bytes, then the last with its computed
        /// size, stopping at the first failed block. Indices start at 0 and rise by one, matching
        /// the echo that WriteBlock checks.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private bool WriteFileBlocks(List<Byte> file)
        {
            const byte blockSize = 237;
            ushort fileBlocksIndex = 0;
            FileSlicingStatistics fileSlicingStatistics = SliceFileInBlocks(file.Count);

            lock (new Object())
            {
                ProgressBarDialog.SetCurrentProgress(0.5, Resource.ActUpdDev_TransferFw);

                for (; fileBlocksIndex < fileSlicingStatistics.TotalNrOfBlocks - 1; fileBlocksIndex++)
                {
                    byte[] currentBlockToSend = PrepareFileWriteRequest(file, fileBlocksIndex, fileSlicingStatistics.TotalNrOfBlocks, blockSize);

                    if (WriteBlock(fileBlocksIndex, currentBlockToSend,fileSlicingStatistics))
                    {
                        // Full blocks map onto 0–95 percent; with 3 blocks, block 0 shows 0 and
                        // block 1 shows 95 × 1 / 3 ≈ 31.7.
                        double percent = 95d * fileBlocksIndex / fileSlicingStatistics.TotalNrOfBlocks;

                        ProgressBarDialog.SetCurrentProgress(percent, Resource.ActUpdDev_TransferFw);
                    }
                    else
                    {
                        return false;
                    }
                }

                // The loop leaves fileBlocksIndex at the last index, so the final block reuses it.
                byte[] lastBlockToSend = PrepareFileWriteRequest(file, fileBlocksIndex, fileSlicingStatistics.TotalNrOfBlocks, fileSlicingStatistics.LastBlockSize);

                if (WriteBlock(fileBlocksIndex, lastBlockToSend,fileSlicingStatistics))
                {
                    // Integer division: with 3 blocks the last index 2 gives 200 / 3 = 66 percent.
                    ProgressBarDialog.SetCurrentProgress(Convert.ToInt32((fileBlocksIndex * 100) / fileSlicingStatistics.TotalNrOfBlocks), Resource.ActUpdDev_TransferFw);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Resumes the master, then writes 2 to the command register at the device's address and
        /// logs the call state. It returns false on every path, so a block that ends in a cancel
        /// always counts as failed.
        /// </summary>
        private bool SendCancelcommand()
        {
            try 
            {
                Master.ResumeCommunication();
            ushort command = 2;
            var response = Master.WriteSingleRegister(new Address(FW_UPDATE_COMMAND_ADDRESS)
            {
                ModbusAddress = this.Device.Handle.Communication.ModbusAddress
            }, new ActionCommand(command));

            logger.Info(string.Format("Firmware Update Cancel command send to Unit ID =>{0} with result ==>{1}",
                     this.Device.Handle.Communication.ModbusAddress,
                     response.CallState));
                return false;
            }
            catch (Exception)
            {
                return false;
                 //Ignore the exception
            }
        }

        /// <summary>
        /// Writes one 242-byte request to FW_WRITE_ADDRESS at the gateway parent's Modbus address
        /// and reads the reply from FW_READ_ADDRESS in the same transaction. Word 0 of the reply
        /// must equal the block index and word 1 must be NoError; any other code is logged and
        /// fails the transfer. Exceptions are logged and followed by a cancel command.
        /// </summary>
        private bool WriteBlock(UInt32 indexOfCurrentBlock, byte[] block, FileSlicingStatistics fileSlicingStatistics)
        {
            try
            {
                // Send bytes via Modbus and expect deviceState
                var feedback = (IModbusResponseWithData<ushort[]>)this.Master
                    .ReadWriteMultipleRegisters(new Address(FW_WRITE_ADDRESS)
                    {
                        ModbusAddress = this.Device.Handle.GetGatewayParent().Communication.ModbusAddress
                    }//write
                   , new Address(FW_READ_ADDRESS),//read
                     ModbusUtilities.ConvertToRegisterValues(block));

                // A user stop sends the cancel command, which makes this block fail; a missing
                // result fails without cancelling.
                if (feedback.CallState == CallStateEnum.StoppedByUser)
                {
                    return SendCancelcommand();
                }
                else if (feedback.Result == null)
                {
                    return false;
                }
                // An echoed index different from the one sent aborts the transfer without a cancel
                // command.
                if (feedback.Result[0] != indexOfCurrentBlock)
                {
                    logger.Info(string.Format("Unexpected index of current block. Current block index: " + indexOfCurrentBlock +
                                      " - Received index: " + feedback.Result[0] + ". File transaction aborted."));
                    return false;
                }

                switch (feedback.Result[1])
                {
                    case (ushort)FileTransferFeedback.NoError:
                        // This is the error we want to receive if everything is ok.
                        return true;

                    case (ushort)FileTransferFeedback.FileTransferError_Sequence:
                        logger.Info("Sequence Failure: The sequence of blocks is not correct. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_Timeout:
                        logger.Info("Timeout Failure: No Response from Modbus Slave. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_Lock:
                        logger.Info("Locked file Failure: The file to write is locked due to another pending data transfer. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_Protect:
                        logger.Info("Protected file Failure: The file to write is locked due to an active write protection mechanism. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_UnknownFileType:
                        logger.Info("Unknown File Failure: The type of the file to transfer is unknown by the device. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_ProhibitedTransfer:
                        logger.Info("Prohibited transfer Failure: It is not allowed to transfer this kind of file via this interface. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_Target:
                        logger.Info("Target Failure: The target of the data transfer is not available. File transaction aborted.");
                        return false;

                    case (ushort)FileTransferFeedback.FileTransferError_Processing:
                        logger.Info("Processing Failure: File transaction aborted.");
                        return false;

                    default:
                        logger.Info("Unknown File Transfer Failure. File transaction aborted.");
                        return false;
                }
            }
            catch (Exception Ex)
            {
                logger.Info(Ex.Message);
                return SendCancelcommand();
            }
        }

        /// <summary>
        /// Reads two target status registers at the device's address and returns the first crumb. A
        /// stopped master sends the cancel command and returns 1; no result reconnects through
        /// WaitForFlashing, waits 6 s more and returns 0; a null conversion also returns 0.
        /// </summary>
        private byte ReadTargetStatusRegister()
        {
            var feedback = Master.ReadHoldingRegisters(new Address(FW_UPDATE_TARGET_STATUS, 2)
            {
                ModbusAddress = this.Device.Handle.Communication.ModbusAddress
            });
            if(Master.IsStopped)
            {
                SendCancelcommand();
                return 1;
            }
            else if(feedback?.Result == null)
            {
                WaitForFlashing();
                Wait(6000);
                return 0;
            }
            var result = TransportValueConverter.TransportValueToCrumbs(feedback.Result);
            if (result != null)
            {
                logger.Info("*********TARGET*********");
                logger.Info(result);

                logger.Info("************************");
                return result[0];
            }
           return 0;
        }

        /// <summary>
        /// Reads two gateway status registers at unit 255 and returns the first crumb, storing the
        /// second crumb scaled by 0.4 in percentage. A stopped master sends the cancel command and
        /// returns 1; no result returns 2 and leaves percentage unchanged.
        /// </summary>
        private byte ReadGatewayStatusRegister()
        {
            var feedback = Master.ReadHoldingRegisters(new Address(FILE_UPLOAD_GATEWAY_STATUS, 2)
            {
                ModbusAddress = 255
            });
            if(Master.IsStopped)
            {
                SendCancelcommand();
                return 1;
            }
            else if (feedback?.Result != null)
            {
                var result = TransportValueConverter.TransportValueToCrumbs(feedback.Result);
                // Example: a second crumb of 250 gives 250 × 0.4 = 100, which ends the polling
                // loop; 125 gives 50.
                percentage = Convert.ToInt32(result[1] * 0.4);
                logger.Info("======Gateway======");
                logger.Info(result);
                logger.Info("=======================");
                return result[0];
            }

            return 2;
        }

        /// <summary>
        /// Processes modules in package order and stops at the first failure. A failed handshake
        /// returns without an error here, leaving Execute to set the start error, while transfer
        /// and status failures set their own errors first.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private bool ExecuteDeviceFirmwareUpdate(List<SnGFirmwareFile> fwFiles)
        {
            foreach (SnGFirmwareFile fwFile in fwFiles)
            {
                //// Device is ready
                if (!IsDeviceReadyToUpdate())
                {
                    return false;
                }
                //// Write FW Block
                List<Byte> ucMCB = new List<Byte>(fwFile.Data);
                // The image is copied into a list because block preparation slices it with
                // GetRange.
                if (!WriteFileBlocks(ucMCB))
                {
                    Status.SetError<FirmwareUpdateTransferError>();
                    return false;
                }

                //// Check State after Transfer
                if (!CheckStateAfterTransfer())
                {
                    Status.SetError<FirmwareUpdateInitializeError>();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Shows the reboot stage at 5 percent, waits 2 s, then hands PingDevice to
        /// PingWithFunction with the given timeout and returns its result.
        /// </summary>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            ProgressBarDialog.SetCurrentProgress(5d, Resource.ActUpdDev_RebootDev);
            Wait(2000);

            return PingWithFunction(() => { return PingDevice(); }, 5, 100, timeout, 500);
        }

        /// <summary>
        /// Reads the target status registers only to learn whether the device answers: the call
        /// state is copied into Status, a broken network also sets NetworkBrokenError, and only
        /// Finished counts as reachable. Each call advances the progress bar one step when a dialog
        /// exists.
        /// </summary>
        private bool PingDevice()
        {
            var feedback = Master.ReadHoldingRegisters(new Address(FW_UPDATE_TARGET_STATUS, 2));

            if(ProgressBarDialog!=null)
            {
                 ProgressBarDialog.PerformStep(1);
            }
            Status.SetFromCallStateEnum(feedback.CallState);

            if (feedback.CallState == CallStateEnum.NetworkBroken)
            {
                Status.SetError<NetworkBrokenError>();
            }

            return feedback.CallState == CallStateEnum.Finished;
        }

        /// <summary>
        /// Polls gateway status and then target status in a loop, acting only when a value differs
        /// from the previous read. Either side reporting Error logs its warning code and returns
        /// false; the loop returns true once both sides report Success or percentage reaches 100.
        /// Progress is set from percentage at the start of every pass.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private bool CheckStateAfterTransfer()
        {
            // MaxValue cannot equal a byte-sized read, so the first read of each register is
            // always handled as a change.
            uint prevGatewayState = UInt32.MaxValue;
            uint prevTargetState = UInt32.MaxValue;
            uint currentGatewayState = 255;
            uint currentGatewayStateWarning = 255;
            uint currentTargetState = 255;
            uint currentTargetStateWarning = 255;

            do
            {
                ProgressBarDialog.SetCurrentProgress(percentage);
                //// step 1 read gateway state
                uint gatewayState = ReadGatewayStatusRegister();
                if (gatewayState != prevGatewayState)
                {
                    // The low 8 bits hold the state and bits 24–31 the warning code passed to the
                    // error logger.
                    currentGatewayState = gatewayState & 0x000000FF;
                    currentGatewayStateWarning = (gatewayState & 0xFF000000) >> 24;

                    if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.Error)
                    {
                        GetGatewayStatusErrorMessage(currentGatewayStateWarning);
                        return false;
                    }

                    if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.Success)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Handover success !");

                    }
                    else if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.GatewayUploadFirmware)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Host uploading...");

                    }
                    else if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.GatewayVerification)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Verifying...");
                    }
                    else if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.GatewayAuthenticate)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Ready for upload...");
                    }
                    else if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.AfddTargetUploadFirmware)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Target Uploading...");

                    }
                    else if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.AfddTargetSelfProcessing)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Self processing...");
                    }
                    else if (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.GatewayHandover)
                    {
                        ProgressBarDialog.SetCurrentProgress(percentage, "Finalizing...");
                    }
                    
                    prevGatewayState = gatewayState;
                }

                //// step 2 read target state
                uint mTargetState = ReadTargetStatusRegister();
                // The target value is split the same way; only Error acts, and the other listed
                // states leave the loop running.
                if (mTargetState != prevTargetState)
                {
                    currentTargetState = mTargetState & 0x000000FF;
                    currentTargetStateWarning = (mTargetState & 0xFF000000) >> 24;

                    if (currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Error)
                    {
                        GetTargetStatusErrorMessage(currentTargetStateWarning);
                        return false;
                    }
                    else if ((currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Idle) ||
                              (currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Authenticate) ||
                              (currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.TargetUploadFirmware) ||
                              (currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Installation) ||
                              (currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Finalizinging) ||
                              (currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Success))
                    {
                        // do nothing
                    }

                    prevTargetState = mTargetState;
                }

                // Success on both sides ends the loop even when percentage has not reached 100.
                if ((currentTargetState == (uint)Modbus.FirmwareUpdateTargetState.Success) &&
                    (currentGatewayState == (uint)Modbus.FirmwareUpdateGatewayState.Success))
                {
                    break;
                }
                
            } while (percentage != 100);

            return true;
        }

        /// <summary>
        /// Logs the gateway warning code by name; unknown codes log nothing, and nothing is shown
        /// to the user here.
        /// </summary>
        private void GetGatewayStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.INTEGRITY_CHECK_FAIL:
                    logger.Info("Gateway status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.KEY_FAIL:
                    logger.Info("Gateway status Error : KEY_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.AUTHENTICATION_FAIL:
                    logger.Info("Gateway status Error : AUTHENTICATION_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.TARGET_UPLOAD_FAIL:
                    logger.Info("Gateway status Error : TARGET_UPLOAD_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.SELF_PROCESSING_FAIL:
                    logger.Info("Gateway status Error : SELF_PROCESSING_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.HOST_UPLOAD_FAIL:
                    logger.Info(" Gateway status Error : HOST_UPLOAD_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateGatewayStateWarning.PROCESS_ERROR:
                    logger.Info(" Gateway status Error : PROCESS_ERROR");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same mapping for target warning codes, which include INSTALLATION_FAIL and
        /// FINALIZING_FAIL in place of the gateway's self-processing and host upload codes.
        /// </summary>
        private void GetTargetStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.INTEGRITY_CHECK_FAIL:
                    logger.Info(" Target status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.KEY_FAIL:
                    logger.Info(" Target status Error : KEY_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.AUTHENTICATION_FAIL:
                    logger.Info(" Target status Error : AUTHENTICATION_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.TARGET_UPLOAD_FAIL:
                    logger.Info(" Target status Error : TARGET_UPLOAD_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.INSTALLATION_FAIL:
                    logger.Info(" Target status Error : INSTALATION_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.FINALIZING_FAIL:
                    logger.Info(" Target status Error : FINALIZING_FAIL");
                    break;
                case (uint)Modbus.FirmwareUpdateTargetStateWarning.PROCESS_ERROR:
                    logger.Info(" Target status Error : PROCESS_ERROR");
                    break;
                default:
                    break;
            }
        }

        #region Implementation of Interface
        /// <summary>
        /// Both IFwVersion members throw NotSupportedException in this action.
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
    /// Result of SliceFileInBlocks: the block count and the size of the last block, between 1 and
    /// 237 bytes.
    /// </summary>
    internal class FileSlicingStatistics
    {
        public ushort TotalNrOfBlocks { get; set; }

        public byte LastBlockSize { get; set; }
    }
}
