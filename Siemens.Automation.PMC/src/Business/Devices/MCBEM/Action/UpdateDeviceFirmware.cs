/*
 * Runs a firmware update for an MCBEM device over Modbus. Confirmation selects a .fwp package,
 * loads its modules, checks the first module's device code and asks the user twice. For each
 * module, Execute then runs a readiness handshake, streams the data in 237-byte blocks through the
 * gateway, and polls gateway and target status until both report success or gateway progress
 * reaches 100. Afterwards the connection is rebuilt and the device is pinged until it answers or
 * the reboot timeout passes. m_UpdateFile and m_TargetFirmware are set during confirmation and
 * read during execution. HoldingRegistersFormatter is a separate helper that reorders register
 * bytes by value layout.
 */
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols.Bluetooth;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Properties;
using System.IO;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO.Compression;
using System.Linq;
using System.Text;
using log4net;
using System.Reflection;
using Resource = Siemens.Automation.PMC.Properties.Resource;

namespace Siemens.Automation.PMC.Business.Devices.MCBEM.Action
{
    public class UpdateDeviceFirmware : MCBEMDeviceAction, IFwVersion
    {
        #region "Members"
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;
        /// <summary>
        /// Path of the chosen package; SelectUpdateFile writes it through its out parameter, and
        /// FilePath exposes it.
        /// </summary>
        protected string MUpdateFilePath = string.Empty;
        /// <summary>
        /// Modules of the loaded package, filled by LoadFirmwareFile and transferred one after
        /// another by Execute; null means reading the modules failed.
        /// </summary>
        private List<SnGFirmwareFile> m_TargetFirmware;
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// Register address that WriteBlock writes each block to; FW_READ_ADDRESS is the address
        /// read back in the same request to get the block acknowledgement.
        /// </summary>
        protected const ushort FW_WRITE_ADDRESS = 4608;
        protected const ushort FW_READ_ADDRESS = 4729;
        private SnGFirmwareZipFile m_UpdateFile;

        protected IMData m_ImData = IMData.NullData;
        protected int mResponseTimeout;
        protected byte mSlaveID = 255;
        /// <summary>
        /// Gateway progress from 0 to 100, set by ReadGatewayStatusRegister and read by
        /// CheckStateAfterTransfer, which stops polling once it reaches 100.
        /// </summary>
        protected int percentage;
        /// <summary>
        /// Register pair polled for gateway status and progress; FW_UPDATE_TARGET_STATUS is the
        /// pair polled on the device itself, and PingDevice also reads it.
        /// </summary>
        public const ushort FILE_UPLOAD_GATEWAY_STATUS = 4731;
        public const ushort FW_UPDATE_TARGET_STATUS = 2056;

        #endregion

        #region "Properties"

        public string FilePath { get { return MUpdateFilePath; } set { MUpdateFilePath = value; } }

        #endregion


        /// <summary>
        /// Sets the package device type to SystemFileDeviceIds.MCBEM, takes the response timeout
        /// from the Modbus RTU setting and clears IsOtherCommunicationAllowedOnMaster.
        /// </summary>
        public UpdateDeviceFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_DeviceType = SystemFileDeviceIds.MCBEM;
            mResponseTimeout = KernelSettings.Default.TimeoutForModbusRtu;
            percentage = 0;
        }
        /// <summary>
        /// Builds the confirmation message from two versions: the current firmware version, read
        /// from the address named IDENT_FW_COM in the device's parameter set, and the product
        /// version of the loaded package. m_UpdateFile must already be loaded when this is read,
        /// and Confirmation ensures that by calling LoadFirmwareFile first.
        /// </summary>
        protected override string ConfirmationText
        {
            get
            {
                var fwComAddress = this.Device.ParameterSetProperties.Get<IAddress>("IDENT_FW_COM");
                ushort[] registersDeviceValue;
                // Only a broken-network error is reset after a failed read; any other read error
                // stays in Status.
                if (!ReceiveFromDevice(new Address(fwComAddress) { ModbusAddress = this.Device.Handle.Communication.ModbusAddress }, out registersDeviceValue))
                {
                    //when connection via server are changed,for chaning the connection to device unlink to physical interface need to read the fw version after change 
                    if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                        Status.Reset();
                }
                // Converts the returned registers to crumbs and formats them as the sales version
                // string, which is shown as the current version.
                string s = new PmcVersion(
                    TransportValueConverter.TransportValueToCrumbs(registersDeviceValue)).SalesVersionString;
                
                    return string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, s, m_UpdateFile.ProductVersion.ToString());

            }
        }

        /// <summary>
        /// A failed password requirement ends validation before the base checks run.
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
        /// Each step runs only if the previous one succeeded, and any false cancels the action. The
        /// order matters: CheckFirmware needs m_TargetFirmware from LoadFirmwareFile, and
        /// ConfirmationText reads the m_UpdateFile that LoadFirmwareFile sets.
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

            if (!ShowWarning())
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// If the transfer fails, FWUpdateCouldNotStartError is set and the reboot wait is skipped.
        /// Otherwise progress jumps to 100 after a pause, and the action waits for the device to
        /// answer again; a timeout there sets TimeoutError.
        /// </summary>
        public override void Execute()
        {
            if (!ExecuteDeviceFirmwareUpdate(m_TargetFirmware))
            {
                Status.SetError<DeviceActionError.FWUpdateCouldNotStartError>();
                return;
            }
            DeviceAction.Wait(1000);
            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
            WaitForFlashing();
        }

        private bool WaitForFlashing()
        {
            // give devices some time to finish the update, the next read fails every time without this
            DeviceAction.Wait(2000);
            // The connection is closed, prepared and established again in this order before
            // pinging, so the pings run on a freshly opened connection.
            CloseCommunication();
            PrepareCommunication();
            EstablishCommunication();
            // The 90000 timeout is passed on to PingWithFunction; if no ping succeeds within it,
            // TimeoutError is set and false is returned.
            if (!WaitForDevicetoReboot(90000))
            {
                Status.SetError<DeviceActionError.TimeoutError>();
                return false;
            }
            return true;
        }

        protected override void FinalizeAction()
        {
            // confirm operation only if the operation was fully successfull
            if (!Status.IsProblematic)
            {
                FeedbackHandler.Show(Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
            }
            // Base finalization runs whether or not the success message was shown.
            base.FinalizeAction();
        }
        /// <summary>
        /// Returns true only when the user confirms the caution message with OK; Cancel stops the
        /// confirmation chain.
        /// </summary>
        private bool ShowWarning()
        {
            return (FeedbackHandler.Show(
                "Caution! During a firmware update, the protective function of an AFDD and FI type B is briefly interrupted.Please carry out the firmware update only at a safe time or with additional protective measures.",
                "", PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) == System.Windows.Forms.DialogResult.OK);
        }
        /// <summary>
        /// Writes 2 to register 2058 once, which is the same value SendCancelcommand writes. It
        /// then writes 1 and returns true at the first write whose call state is Finished. A device
        /// that never accepts keeps the calling thread blocked for about 100 seconds before false
        /// is returned.
        /// </summary>
        private bool IsDeviceReadyToUpdate()
        {
            ushort writeValueHoldingRegister = 0x2;
            Master.WriteSingleRegister(new Address(2058) { ModbusAddress = this.Device.Handle.Communication.ModbusAddress }, new ActionCommand(writeValueHoldingRegister));
            for (int index = 0; index < 10; ++index)
            {
                ushort writevalue = 0x1;
                var result = Master.WriteSingleRegister(new Address(2058) { ModbusAddress = this.Device.Handle.Communication.ModbusAddress }, new ActionCommand(writevalue));
                if (result.CallState == CallStateEnum.Finished)
                {
                    return true;
                }
                // up to 10 times we will check again if the device is ready to update, the time interval is 10s
                System.Threading.Thread.Sleep(10000);
            }
            return false;

        }

        /// <summary>
        /// Delegates to the base overload with a .fwp filter and returns its result unchanged; the
        /// chosen path lands in MUpdateFilePath through the out parameter.
        /// </summary>
        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return SelectUpdateFile(filterType, selectedPath, out MUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
        }
        /// <summary>
        /// Loads the package for m_DeviceType with an empty second argument. If the load fails or
        /// the modules cannot be read, it sets WrongUpdatePackageError and returns false; in the
        /// second case m_TargetFirmware is left null.
        /// </summary>
        private bool LoadFirmwareFile()
        {
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(MUpdateFilePath, ""))
            {
                logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            m_TargetFirmware = GetDeviceFirmwareFile();
            if (m_TargetFirmware == null)
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            return true;
        }
        private bool CheckFirmware()
        {
            // Only the first module in the package is compared with the expected device code; a
            // null list was already rejected by LoadFirmwareFile.
            if ((m_TargetFirmware != null) && ((m_TargetFirmware[0].MDeviceCode != "5SL6 COM MCB")))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            // An empty path passes; any other extension than .fwp, in any case, is rejected.
            if ((StringExtensions.IsNotNullOrEmpty(FilePath)) && !string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageNoDowngradeError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies every module of the package; any exception while reading them yields null, which
        /// LoadFirmwareFile rejects.
        /// </summary>
        private List<SnGFirmwareFile> GetDeviceFirmwareFile()
        {
            try
            {
                List<SnGFirmwareFile> firmware = new List<SnGFirmwareFile>();
                foreach (SnGFirmwareFile snGFirmware in m_UpdateFile.Modules)
                {
                    firmware.Add(snGFirmware);
                }
                return firmware;
            }
            catch (Exception)
            {
                s_Logger.Error("Error while comparing firmware versions.");
                return null;
            }
        }

        /// <summary>
        /// For SnG firmware files the version is parsed from DeveloperVersionShortString; any other
        /// file type returns its own SalesVersion.
        /// </summary>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            var snGFw = fwFile as SnGFirmwareFile;
            if (snGFw != null)
            {
                return
                    PmcVersion.Parse(snGFw.DeveloperVersionShortString);
            }
            return fwFile.SalesVersion;
        }

        /// <summary>
        /// Result of SliceFileInBlocks: how many 237-byte blocks the file needs and how many valid
        /// bytes the final block carries, 1 to 237 for a non-empty file.
        /// </summary>
        private class FileSlicingStatistics
        {
            public ushort TotalNrOfBlocks { get; set; }
            public byte LastBlockSize { get; set; }
        }

        /// <summary>
        /// The block count is the size divided by 237, rounded up; the last block size is the
        /// remainder, with 0 turned into a full 237. Example: 500 bytes gives 3 blocks with 26
        /// bytes in the last one, and 474 bytes gives 2 full blocks. Sizes that need more than
        /// 65535 blocks make Convert.ToUInt16 throw OverflowException.
        /// </summary>
        private FileSlicingStatistics SliceFileInBlocks(int fileSize)
        {
            byte maximumSizeOfFileBlock = 237;
            // Dividing as double lets Math.Ceiling count a partial block as a whole one.
            ushort totalCountOfBlocksToTransfer = Convert.ToUInt16(Math.Ceiling((double)fileSize / maximumSizeOfFileBlock));
            byte lastBlockSize = (byte)(fileSize % 237);
            lastBlockSize = lastBlockSize == 0 ? maximumSizeOfFileBlock : lastBlockSize;
            return new FileSlicingStatistics()
            {
                TotalNrOfBlocks = totalCountOfBlocksToTransfer,
                LastBlockSize = lastBlockSize
            };
        }

        /// <summary>
        /// Builds one request from five parts: the block index and the total block count (both from
        /// ConvertToBigEndianBytes), one byte with the count of valid bytes, that many file bytes
        /// starting at index times 237, and 0xFF padding so the data part is always 237 bytes.
        /// Example: block 2 of a 500-byte file starts at offset 474, holds 26 bytes and is followed
        /// by 211 bytes of 0xFF.
        /// </summary>
        private byte[] PrepareFileWriteRequest(List<byte> file, ushort indexOfCurrentBlock, ushort totalCountOfBlocksToTransfer, byte countOfValidBytesInBlock)
        {
            byte maximumSizeOfFileBlock = 237;

            var writeRequest = new List<byte>();

            int indexOfCurrentBlockInFile = Convert.ToInt32(indexOfCurrentBlock * maximumSizeOfFileBlock);

            byte[] currentBlockIndexBytes = ModbusUtilities.ConvertToBigEndianBytes(indexOfCurrentBlock);
            byte[] totalBlocksBytes = ModbusUtilities.ConvertToBigEndianBytes(totalCountOfBlocksToTransfer);

            writeRequest.AddRange(currentBlockIndexBytes);
            writeRequest.AddRange(totalBlocksBytes);
            writeRequest.Add(countOfValidBytesInBlock);
            // GetRange throws if the file holds fewer bytes than the block claims, so the count
            // must agree with SliceFileInBlocks.
            writeRequest.AddRange(file.GetRange(indexOfCurrentBlockInFile, countOfValidBytesInBlock));
            if (countOfValidBytesInBlock < maximumSizeOfFileBlock)
            {
                byte[] crcFF = Enumerable.Repeat((byte)0xFF, maximumSizeOfFileBlock - countOfValidBytesInBlock).ToArray();
                writeRequest.AddRange(crcFF);
            }
            return writeRequest.ToArray();
        }

        /// <summary>
        /// Sends every block except the last with a full 237 bytes, then the last one with
        /// LastBlockSize, and stops at the first block that WriteBlock rejects. Block i of N moves
        /// the bar to 95*i/N. After the last block the bar shows (i*100)/N in integer arithmetic,
        /// for example 66 for i = 2 of 3.
        /// </summary>
        private bool WriteFileBlocks(List<byte> file)
        {
            byte maximumSizeOfFileBlock = 237;
            ushort i = 0;
            FileSlicingStatistics fileSlicingStatistics = SliceFileInBlocks(file.Count);
            byte[] standartBlock;
            byte[] lastBlock;
            var syncLock = new object();
            lock (syncLock)
            {
                // With a single block this loop body is skipped and i stays 0, so that block is
                // sent as the last block.
                for (; i < fileSlicingStatistics.TotalNrOfBlocks - 1; i++)
                {
                    standartBlock = PrepareFileWriteRequest(file, i, fileSlicingStatistics.TotalNrOfBlocks, maximumSizeOfFileBlock);
                    if (WriteBlock(i, standartBlock, fileSlicingStatistics))
                    {
                        double progressbarvalue = 95d * i / fileSlicingStatistics.TotalNrOfBlocks;  //95% for transfer progressbar deducted from 100% of total progressbar
                        ProgressBarDialog.SetCurrentProgress(progressbarvalue, Resource.ActUpdDev_TransferFw);
                    }
                    else
                    {
                        return false;
                    }
                }
                lastBlock = PrepareFileWriteRequest(file, i, fileSlicingStatistics.TotalNrOfBlocks, fileSlicingStatistics.LastBlockSize);
                if (WriteBlock(i, lastBlock, fileSlicingStatistics))
                {
                    ProgressBarDialog.SetCurrentProgress(Convert.ToInt32((i * 100) / fileSlicingStatistics.TotalNrOfBlocks), Resource.ActUpdDev_TransferFw);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Resumes communication on the master, writes 2 to register 2058 on the device and logs
        /// the call state. It returns false whatever the write did, so callers that return its
        /// result end the transfer as failed; exceptions are swallowed and also give false.
        /// </summary>
        private bool SendCancelcommand()
        {
            try
            {
                Master.ResumeCommunication();
                ushort cancelwriteValue = 0x2;
                var result = Master.WriteSingleRegister(new Address(2058) { ModbusAddress = this.Device.Handle.Communication.ModbusAddress }, new ActionCommand(cancelwriteValue));

                logger.Info(string.Format("Firmware Update Cancel command send to Unit ID =>{0} with result ==>{1}", this.Device.Handle.Communication.ModbusAddress, result.CallState));

                return false;

            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Sends one block in a combined write and read: the data goes to FW_WRITE_ADDRESS at the
        /// gateway parent's Modbus address, and the reply comes from FW_READ_ADDRESS. Reply word 0
        /// must echo the block index, and word 1 is a status code where only 0 means accepted. Any
        /// other code, a missing reply, a user stop or any exception returns false; the last two
        /// also send the cancel command first.
        /// </summary>
        private bool WriteBlock(uint indexOfCurrentBlock, byte[] block, FileSlicingStatistics fileSlicingStatistics)
        {
            try
            {
                var updateResult = (IModbusResponseWithData<ushort[]>)Master.ReadWriteMultipleRegisters(new Address(FW_WRITE_ADDRESS) { ModbusAddress = (Device.Handle).GetGatewayParent().Communication.ModbusAddress }, new Address(FW_READ_ADDRESS), ModbusUtilities.ConvertToRegisterValues(block));

                // check if updat got calceled
                if (updateResult.CallState == CallStateEnum.StoppedByUser)
                    return SendCancelcommand();

                // check if there are values comming from the device
                if (updateResult.Result == null)
                    return false;

                // check if we got the wrong block index
                if (updateResult.Result[0] != indexOfCurrentBlock)
                {
                    logger.Info($"Unexpected index of current block. Current block index: {indexOfCurrentBlock} - Received index: {updateResult.Result[0]}. File transaction aborted.");
                    return false;
                }

                // interpreting state for updates
                switch (updateResult.Result[1])
                {

                    case 0:
                        return true;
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

            catch (Exception ex)
            {
                logger.Info(ex.Message);
                return SendCancelcommand();
            }
        }
        /// <summary>
        /// Reads two registers at FW_UPDATE_TARGET_STATUS on the device and returns the first crumb
        /// as the target status byte. A stopped master sends the cancel command and returns 1,
        /// which CheckStateAfterTransfer treats as TargetStatus.Error. A missing reply runs
        /// WaitForFlashing, waits 6000 more and returns 0, which counts as TargetStatus.Success.
        /// </summary>
        private byte ReadTargetStatusRegister()
        {
            var modbusAddress = FW_UPDATE_TARGET_STATUS;
            var updateTargetStatus = (IModbusResponseWithData<ushort[]>)Master.ReadHoldingRegisters(new Address(modbusAddress, 2) { ModbusAddress = this.Device.Handle.Communication.ModbusAddress });
            if (Master.IsStopped == true)
            {
                SendCancelcommand();
                return (byte)1;
            }
            if (updateTargetStatus?.Result == null)
            {
                WaitForFlashing();
                DeviceAction.Wait(6000);
                return (byte)0;
            }
            else
            {
                var DValue = TransportValueConverter.TransportValueToCrumbs(updateTargetStatus.Result);
                if (DValue != null)
                {
                    logger.Info("*********TARGET*********");
                    logger.Info(DValue);
                    logger.Info("************************");
                    return DValue[0];
                }
                return (byte)0;
            }
            
        }
        /// <summary>
        /// Reorders raw holding-register values into the word and byte order of a given value
        /// layout. The list passed to the constructor is never modified. Every layout returns a new
        /// list, except the two array layouts, which return that same list.
        /// </summary>
        public class HoldingRegistersFormatter
        {
            List<ushort> registers = new List<ushort>();

            public HoldingRegistersFormatter(List<ushort> registers)
            {
                this.registers = registers;
            }

            /// <summary>
            /// Numeric layouts need exactly 1, 2 or 4 registers, and unknown layouts throw
            /// ArgumentException. SINT_16 is handled like UINT_16, and FP_32 and FP_64 like UINT_32
            /// and UINT_64.
            /// </summary>
            public List<ushort> SwapByteOrder(DeviceValueType layout)
            {
                switch (layout)
                {
                    case DeviceValueType.BYTE_ARRAY:
                        {
                            return (registers);
                        }
                    case DeviceValueType.CHAR_ARRAY:
                        {
                            return registers;
                        }
                    case DeviceValueType.UINT_8:
                        {
                            return FormatByte();
                        }
                    case DeviceValueType.UINT_16:
                        {
                            return SwapRegisters(1);
                        }
                    case DeviceValueType.UINT_32:
                        {
                            return SwapRegisters(2);
                        }
                    case DeviceValueType.UINT_64:
                        {
                            return SwapRegisters(4);
                        }
                    case DeviceValueType.SINT_16:
                        {
                            return SwapRegisters(1);
                        }
                    case DeviceValueType.FP_32:
                        {
                            return SwapRegisters(2);
                        }
                    case DeviceValueType.FP_64:
                        {
                            return SwapRegisters(4);
                        }
                    case DeviceValueType.IM0_STRUCTURE:
                        {
                            return SwapIm0StructureBytes();
                        }
                    case DeviceValueType.FP_32_TS:
                        {
                            return SwapTimestampedRegisters(2);
                        }
                    default:
                        throw new System.ArgumentException("Formatter received register values with unknown data layout!");
                }
            }

            /// <summary>
            /// Example: [0x1234] becomes 0x3412 after the swap and 0x0012 after the mask, keeping
            /// the byte that was high in the register.
            /// </summary>
            private List<ushort> FormatByte()
            {
                List<ushort> formatedUint8 = SwapRegisters(1);
                // only the leftmost byte is necessary, so cast it down through pitfalls
                formatedUint8[0] &= 0xff;
                return formatedUint8;
            }

            /// <summary>
            /// Reverses the register order and byte-swaps each register; the count must equal
            /// quantity or ArgumentException is thrown. Example for 2: [0x1234, 0x5678] becomes
            /// [0x7856, 0x3412].
            /// </summary>
            private List<ushort> SwapRegisters(int quantity)
            {
                if (registers.Count != quantity)
                {
                    throw new System.ArgumentException("Formatter received incorrect amount of register values " + String.Format("to format correctly! Should receive {0}, instead received: ", quantity) + String.Format("{0}", registers.Count));
                }
                else
                {
                    ushort[] swapped = new ushort[registers.Count];
                    for (int i = 0; i < quantity; i++)
                    {
                        swapped[i] = SwapRegisterBytes(registers[quantity - 1 - i]);
                    }
                    return swapped.ToList();
                }
            }

            /// <summary>
            /// Swaps the first quantity registers as one numeric value, then appends the last two
            /// registers, each byte-swapped, last one first. Example for FP_32_TS with [a, b, c,
            /// d]: the result is [b', a', d', c'], where ' marks a byte swap. GetRange throws if
            /// fewer than quantity registers are held.
            /// </summary>
            private List<ushort> SwapTimestampedRegisters(int quantity)
            {
                var swapped = new HoldingRegistersFormatter(registers.GetRange(0, quantity)).SwapRegisters(quantity);
                SwapTimestamp(swapped);
                return swapped;
            }

            private void SwapTimestamp(List<ushort> swapped)
            {

                swapped.Add(SwapRegisterBytes(registers[registers.Count - 1]));
                swapped.Add(SwapRegisterBytes(registers[registers.Count - 2]));
            }

            /// <summary>
            /// Requires exactly 27 registers and keeps their order. Only registers 0, 19, 22, 23,
            /// 24 and 26 are byte-swapped; the rest are copied as they are.
            /// </summary>
            private List<ushort> SwapIm0StructureBytes()
            {
                if (registers.Count != 27)
                {
                    throw new System.ArgumentException("Formatter received incorrect amount of register values"
                                                     + String.Format(" to format Uint8 correctly! Should receive 27, instead received: {0}", registers.Count));
                }
                else
                {
                    var swapped = new List<ushort>(registers);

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
            }


            /// <summary>
            /// BitConverter splits and joins in the same machine byte order, so exchanging the two
            /// bytes gives a swap on any platform; for example, 0x1234 becomes 0x3412.
            /// </summary>
            private ushort SwapRegisterBytes(ushort register)
            {
                byte[] registerBytes = BitConverter.GetBytes(register);
                byte[] swappedBytes = new byte[registerBytes.Length];

                swappedBytes[0] = registerBytes[1];
                swappedBytes[1] = registerBytes[0];

                return BitConverter.ToUInt16(swappedBytes, 0);
            }
        }

        /// <summary>
        /// SwapByteOrder picks the register count and swap pattern from these codes.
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
            SINT_16 = 700,
        };

        /// <summary>
        /// States of the low byte of the gateway status. Error ends CheckStateAfterTransfer with
        /// failure, and HandoverSuccess is half of its success condition.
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

        };

        /// <summary>
        /// Codes that GetGatewayStatusErrorMessage logs for a gateway error.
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

        };

        /// <summary>
        /// States of the low byte of the target status. Error ends polling with failure; Success,
        /// together with gateway HandoverSuccess, ends it with success.
        /// </summary>
        private enum TargetStatus
        {
            Success = 0,
            Error = 1,
            PrepareDownload = 2,
            Verification = 3,
            Downloading = 4,
            Installation = 5,
            Finalizing = 6,

        };


        /// <summary>
        /// Codes that GetTargetStatusErrorMessage logs for a target error.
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

        };

        /// <summary>
        /// Sets progress to 5 with the reboot text, waits 2000, then repeats PingDevice through
        /// PingWithFunction with the given timeout and returns PingWithFunction's result.
        /// </summary>
        protected bool WaitForDevicetoReboot(int timeout = 90000)
        {
            ProgressBarDialog.SetCurrentProgress(5, Resource.ActUpdDev_RebootDev);
            DeviceAction.Wait(2000);
            return PingWithFunction(() => PingDevice(), 5, 100, timeout, 500);
        }

        /// <summary>
        /// Reads the target status pair, advances the progress bar one step, copies the call state
        /// into Status and adds NetworkBrokenError for a broken network. Only a Finished call
        /// counts as an answer.
        /// </summary>
        private bool PingDevice()
        {
            var updateResult = (IModbusResponseWithData<ushort[]>)Master.ReadHoldingRegisters(new Address(FW_UPDATE_TARGET_STATUS, 2));
            if (this.ProgressBarDialog != null) ProgressBarDialog.PerformStep(1.0);
            Status.SetFromCallStateEnum(updateResult.CallState);
            if (updateResult.CallState == CallStateEnum.NetworkBroken)
            {
                Status.SetError<DeviceActionError.NetworkBrokenError>();
            }
            return updateResult.CallState == CallStateEnum.Finished;
        }

        /// <summary>
        /// Polls the gateway status, then the target status, in a loop, taking the low byte as
        /// state and the top byte as error code. The last readings start at 0xFFFFFFFF, so the
        /// first reading of each always counts as a change. An Error state logs its code and
        /// returns false. True is returned when HandoverSuccess and Success are seen together, or
        /// when gateway progress reaches 100; other states only update the progress text.
        /// </summary>
        private bool CheckStateAfterTransfer()
        {
            uint lastcgs = 0xFFFFFFFF;
            uint lastts = 0xFFFFFFFF;

            uint current_status = 0xFF;
            uint current_error = 0xFF;
            uint target_status = 0xFF;
            uint target_error = 0xFF;
            //GATEWAY
            do
            {
                // Refreshes the bar with the progress from the previous gateway read before
                // reading again.
                ProgressBarDialog.SetCurrentProgress(percentage);
                uint cgs = ReadGatewayStatusRegister();
                if (cgs != lastcgs) // if current gateway status is changed then update the diplay.
                {
                    current_status = cgs & 0Xff;
                    current_error = (cgs & 0xFF000000) >> 24;
                    if (current_status == (byte)Gatewaystatus.Error) // Is Gateway Error or Is Gateway cancelled
                    {
                        GetGatewayStatusErrorMessage(current_error);


                        return false;
                    }
                    else
                    {
                        if (current_status == (int)Gatewaystatus.HandoverSuccess)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage,"Handover success !");
                        }
                        else if (current_status == (int)Gatewaystatus.HostUpload)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage, "Host uploading...");
                        }
                        else if (current_status == (int)Gatewaystatus.Verification)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage, "Verifing...");
                        }
                        else if (current_status == (int)Gatewaystatus.ReadyForUpload)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage, "Ready for upload...");
                        }
                        else if (current_status == (int)Gatewaystatus.TargetUpload)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage, "Target Uploading...");
                        }
                        else if (current_status == (int)Gatewaystatus.SelfProcessing)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage, "Self processing...");
                        }
                        else if (current_status == (int)Gatewaystatus.Finalizing)
                        {
                            ProgressBarDialog.SetCurrentProgress(percentage, "Finalizing...");
                        }
                    }

                    lastcgs = cgs;
                }

                // The target is read after the gateway register, so percentage is already up to
                // date when the loop condition is checked.
                uint ts = ReadTargetStatusRegister();

                if (ts != lastts)  // if target device status is changed then update the display.
                {
                    target_status = ts & 0Xff;
                    target_error = (ts & 0xFF000000) >> 24;

                    if (target_status == (byte)TargetStatus.Error) // Is Target update error
                    {
                        GetTargetStatusErrorMessage(target_error);
                        return false;
                    }

                    lastts = ts;
                }
                // Success needs both sides in their final state after the same pass; either one
                // alone keeps the loop polling.
                if (target_status == (int)TargetStatus.Success && current_status == (int)Gatewaystatus.HandoverSuccess)
                {
                    break;
                }
            }
            while (percentage != 100);
            return true;
        }
        /// <summary>
        /// Logs a text for each known gateway diagnostic code; NoError and unknown codes log
        /// nothing, and nothing is returned or shown to the user.
        /// </summary>
        public void GetGatewayStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case (uint)GatewayDiagnostics.NoError:

                    break;
                case (uint)GatewayDiagnostics.IntegrityCheckFail:
                    logger.Info(
                        "Gateway status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case (uint)GatewayDiagnostics.KeyFail:
                    logger.Info(
                        "Gateway status Error : KEY_FAIL");
                    break;
                case (uint)GatewayDiagnostics.AuthenticationFail:
                    logger.Info(
                        "Gateway status Error : AUTHENTICATION_FAIL");
                    break;
                case (uint)GatewayDiagnostics.TargetUploadFail:
                    logger.Info(
                        "Gateway status Error : TARGET_UPLOAD_FAIL");
                    break;
                case (uint)GatewayDiagnostics.SelfProcessingFail:
                    logger.Info(
                        "Gateway status Error : SELF_PROCESSING_FAIL");
                    break;
                case (uint)GatewayDiagnostics.HostUploadFail:
                    logger.Info(
                        " Gateway status Error : HOST_UPLOAD_FAIL");
                    break;
                case (uint)GatewayDiagnostics.ProcessError:
                    logger.Info(
                        " Gateway status Error : PROCESS_ERROR");
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same mapping for target diagnostic codes: known failures are logged, while NoError and
        /// unknown codes are ignored.
        /// </summary>
        private void GetTargetStatusErrorMessage(uint error)
        {
            switch (error)
            {
                case (uint)TargetDiagnostics.NoError:
                    break;
                case (uint)TargetDiagnostics.IntegrityCheckFail:
                    logger.Info(
                        " Target status Error : INTEGRITY_CHECK_FAIL");
                    break;
                case (uint)TargetDiagnostics.KeyFail:
                    logger.Info(
                        " Target status Error : KEY_FAIL");
                    break;
                case (uint)TargetDiagnostics.AuthenticationFail:
                    logger.Info(
                        " Target status Error : AUTHENTICATION_FAIL");
                    break;
                case (uint)TargetDiagnostics.TargetUploadFail:
                    logger.Info(
                        " Target status Error : TARGET_UPLOAD_FAIL");
                    break;
                case (uint)TargetDiagnostics.InstallationFail:
                    logger.Info(
                        " Target status Error : INSTALATION_FAIL");
                    break;
                case (uint)TargetDiagnostics.FinalizingFail:
                    logger.Info(
                        " Target status Error : FINALIZING_FAIL");
                    break;
                case (uint)TargetDiagnostics.ProcessError:
                    logger.Info(
                        " Target status Error : PROCESS_ERROR");
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Reads two registers at FILE_UPLOAD_GATEWAY_STATUS from unit 255, not from the device's
        /// own address, and returns the first crumb as the gateway status. The second crumb times
        /// 0.4 becomes percentage, so 250 gives 100 and 125 gives 50. A stopped master sends the
        /// cancel command and returns 1, which counts as Gatewaystatus.Error. A missing reply
        /// returns 2, HostUpload, so polling goes on with percentage unchanged.
        /// </summary>
        private byte ReadGatewayStatusRegister()
        {
            var modbusAddress = FILE_UPLOAD_GATEWAY_STATUS;

            var gatewayStatus = (IModbusResponseWithData<ushort[]>)Master.ReadHoldingRegisters(new Address(modbusAddress, 2) { ModbusAddress = 255 });
            if (Master.IsStopped == true)
            {
                SendCancelcommand();
                return (byte)0x1;
            }
            if (gatewayStatus?.Result != null)
            {
                var gValue = TransportValueConverter.TransportValueToCrumbs(gatewayStatus.Result);
                percentage = Convert.ToInt32(gValue[1] * 0.4);
                logger.Info("======Gateway======");
                logger.Info(gValue);
                logger.Info("=======================");
                return gValue[0];
            }
            return (byte)0x02;
        }
        /// <summary>
        /// Handles the modules in package order; each needs a successful handshake, a full block
        /// transfer and a successful status poll before the next one starts. A failed transfer sets
        /// FirmwareUpdateTransferError, and a failed poll sets FirmwareUpdateInitializeError. A
        /// failed handshake returns false without an error of its own, and an empty list returns
        /// true.
        /// </summary>
        private bool ExecuteDeviceFirmwareUpdate(List<SnGFirmwareFile> fwFiles)
        {
            foreach (var targetFile in fwFiles)
            {
                if (IsDeviceReadyToUpdate())
                {
                    // The module data is copied into a list because the block helpers slice it
                    // with GetRange.
                    var file = new List<byte>(targetFile.Data);
                    if (!WriteFileBlocks(file))
                    {
                        Status.SetError<DeviceActionError.FirmwareUpdateTransferError>();
                        return false;
                    }
                    else if (!CheckStateAfterTransfer())
                    {
                        Status.SetError<DeviceActionError.FirmwareUpdateInitializeError>();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #region Implementation of Interface
        /// <summary>
        /// This action does not support the IFwVersion members; both throw NotSupportedException on
        /// every call.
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
