/*
 * Updates the firmware of a PROFINET module in slot 1 or 2, taking one of two paths by the
 * module's order number. DeviceValidation must run first, because DetectUpdateSlot sets the slot
 * and the order number that ConfirmationText, Confirmation and Execute compare. For a V1.1 module,
 * a module firmware file is validated and handed to a separate sender action. For a V1.2 module, a
 * .fwp package is loaded, its PROFINET application stream is written over Modbus TCP in 239-byte
 * blocks, and then the module is restarted and polled until it answers.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;
using PDA = Siemens.Automation.PMC.Properties.Resource;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices.PAC3220.Action;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    public class UpdateModulePACProfinetFirmware : PAC3220UpdateDeviceAction
    {
        /// <summary>
        /// Used only on the V1.1 path. It is validated in Confirmation and LoadFirmwareFile, and
        /// its sales version appears in the confirmation text.
        /// </summary>
        private readonly ModuleFirmwareFile mModuleFirmwareFile = new ModuleFirmwareFile();
        /// <summary>
        /// Holds the package most recently loaded by LoadFirmwareFileFWP; GetDeviceFirmwareFile
        /// reads its modules.
        /// </summary>
        private SnGFirmwareZipFile m_UpdateFile;
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// The PROFINET application stream taken from the package. ExecuteDeviceFirmwareUpdate
        /// sends its Data.
        /// </summary>
        private FirmwareFile m_TargetFirmware;
        /// <summary>
        /// The order number from the parameter set of the detected slot. It is null until
        /// DetectUpdateSlot has matched a slot.
        /// </summary>
        private IParameterSetItemValue mlfbVersion;
        /// <summary>
        /// Stays Invalid until LoadFirmwareFileFWP reads the version of the package's PROFINET
        /// stream.
        /// </summary>
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;
        private string salesVerString = string.Empty;
        public UpdateModulePACProfinetFirmware(Device device, string actionText)
           : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            // This device ID is passed to SnGFirmwareZipFile when the .fwp package is loaded.
            m_DeviceType = SystemFileDeviceIds.PROFINET;
        }

        protected override string ExpectedDeviceCode => "MODULE_PROFINET";

        protected override string ConfirmationText
        {
            get
            {
                // The new version shown depends on the order number: the module file's sales
                // version for V1.1 and the package version for V1.2. For any other order number,
                // salesVerString keeps its last value, which is empty at first.
                if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
                {
                    salesVerString = mModuleFirmwareFile.SalesVersion.SalesVersionString;
                }
                else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
                {
                    salesVerString = NEW_VERSION.SalesVersionString;
                }
                // The current version is read from the Im0Data of the slot chosen by
                // DetectUpdateSlot.
                return string.Format(PDA.ActUpdModule_Confirm_Format_CAT_MESSAGE, SlotInfos[mUpdateAtSlot].Im0Data.SoftwareRevision.SalesVersionString,
                    salesVerString);
            }
        }

        public void SetFirmwareFile(IFirmwareFileProvider provider)
        {
            // Sets the update path first, because LoadFirmwareFile validates whatever
            // mUpdateFilePath holds as a V1.1 module file.
            mUpdateFilePath = provider.FilePath;
            LoadFirmwareFile();
        }

        protected override bool DetectUpdateSlot()
        {
            // determine, whether update is available or whether functionality is even supported
            if ((SlotInfos[1].Im0Data.OrderID == MLFB_PROFINETMODULE)
                  || (SlotInfos[1].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_1)
                  || (SlotInfos[1].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_2))
            {
                // Slot 1 is checked first, so when both slots hold a matching module, slot 1 is
                // updated.
                mlfbVersion = Device.ParameterSetProperties.Get<ICompoundElement>(Params.Slot1_ModuleInfo_OrderNumber).Value;
                mUpdateAtSlot = 1;
                return true;
            }
            if ((SlotInfos[2].Im0Data.OrderID == MLFB_PROFINETMODULE)
                  || (SlotInfos[2].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_1)
                  || (SlotInfos[2].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_2))
            {
                mlfbVersion = Device.ParameterSetProperties.Get<ICompoundElement>(Params.Slot2_ModuleInfo_OrderNumber).Value;
                mUpdateAtSlot = 2;
                return true;
            }
            // Reached when neither slot 1 nor slot 2 holds one of the three accepted order
            // numbers.
            Status.SetError<WrongHardwareConfigurationError>();
            return false;
        }

        public override bool DeviceValidation()
        {
            // The usage counter is read under the device lock. A nonzero count, meaning another
            // action is still using the master, makes validation fail.
            Device.Lock.WaitOne();
            var otherActionUseTheMaster = Device.UseMasterCounter;
            Device.Lock.ReleaseMutex();
            if (otherActionUseTheMaster != 0)
            {
                Status.SetError<OtherActionUseTheMasterError>();
                return false;
            }
            // Each check runs only when the earlier ones passed, so DetectUpdateSlot runs only on
            // an internal network with no other action on the master.
            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return false;
            }
            if (!DetectUpdateSlot())
            {
                return false;
            }
            // ConsistencyChecker.PreCheck runs only when base validation succeeds, because &&
            // short-circuits.
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        public override void Execute()
        {
            if (!CommandEnabledViaCurrentInterface())
            {
                return;
            }
            if (!CheckWriteProtection(WriteProtectionScopes.General))
            {
                Status.SetError<FirmwareWriteProtectionError>();
                return;
            }
            // The sender action type is looked up by command name. When none is found, Execute
            // returns without updating anything and without setting an error.
            Type senderType = Device.GetDeviceActionByCommandName("UpdateModulePACProfinetlFirmwareSender");
            if (senderType != null)
            {
                // A V1.1 module takes the module file through the sender; the package's firmware
                // is sent to any other module.
                if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
                {
                    var profinetFirmwareSender = Activator.CreateInstance(senderType, Device, Text) as ProfinetFirmwareSender;
                    if (profinetFirmwareSender != null)
                    {
                        // This action's communication is closed before the sender runs. The
                        // sender's status is then copied here, so the result of the V1.1 transfer
                        // becomes this action's status.
                        CloseCommunication();
                        profinetFirmwareSender.FirmwareFile = mModuleFirmwareFile;
                        profinetFirmwareSender.DisableProgressBar = DisableProgressBar;
                        profinetFirmwareSender.ProgressBarDialog = ProgressBarDialog;
                        profinetFirmwareSender.ProcessAction();
                        Status.SetFromOtherStatusObject(profinetFirmwareSender.Status);
                        // The post-check reads the device through the device's interface opened
                        // again.
                        EstablishCommunication();
                    }
                }
                else
                {
                    // Modules other than V1.1 receive the package stream chosen in
                    // LoadFirmwareFileFWP through the Modbus block transfer.
                    ProcessFirmwareUpdateAction();
                }
            }
        }

        private void ProcessFirmwareUpdateAction()
        {
            //Ethernet interface
            EthernetInterface = Device.GetEthernetInterface();
            // A new transport and master are built for the device's Ethernet host and port, using
            // the kernel Modbus TCP timeout, instead of using the action's existing connection.
            Transport = CreateModbusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(), EthernetInterface.Port, KernelSettings.Default.TimeoutForModbusTcp);
            Master = CreateTcpMaster(255, Transport);
            ModbusRequestProcessor = CreateModbusRequestProcessor(Master);
            ExecuteDeviceFirmwareUpdate();
            // The master is disposed even when the transfer failed; the post-check reads the device
            // through the device's interface opened again.
            Master.Dispose();
            EstablishCommunication();
        }

        private void ExecuteDeviceFirmwareUpdate()
        {
            // m_TargetFirmware must already be set by LoadFirmwareFileFWP during Confirmation.
            var firmware = m_TargetFirmware.Data;
            // transfer blocks
            ProgressBarDialog.SetCurrentProgress(0, PDA.ActUpdDev_TransferFw);
            ProgressBarDialog.ShowControlBox(false);
            var numberOfBlocks = GetNumberOfFwBlDataBlocks(firmware.Length);
            ushort currentBlockNum = 0;
            var offset = 0;
            // Each block has 122 registers: the block number, the block count, one word holding
            // the byte count and the first data byte, and 119 words of two bytes each. That gives
            // 1 + 119 × 2 = 239 bytes per block.
            ushort[] fwDataBlock = new ushort[122];
            while (currentBlockNum < numberOfBlocks)
            {
                Array.Clear(fwDataBlock, 0, fwDataBlock.Length);
                // CreateFirmwareDataBlock returns a new array, so the previous block is replaced
                // as a whole.
                fwDataBlock = CreateFirmwareDataBlock(numberOfBlocks, currentBlockNum, offset, firmware);
                if (logger.IsInfoEnabled)
                {
                    var transferMessage = new StringBuilder(100);
                    transferMessage.Append("Device Firmware Update: writing block #");
                    transferMessage.Append(currentBlockNum + 1);
                    transferMessage.Append(" of ");
                    transferMessage.Append(numberOfBlocks);
                    transferMessage.Append(" blocks.");
                    logger.Info(transferMessage.ToString());
                }
                // On the first failed write, the remaining blocks are skipped and the module is
                // neither restarted nor polled.
                if (!SendToDevice(new Address(61202), new ActionCommand(fwDataBlock)))
                {
                    if (logger.IsErrorEnabled) logger.Error(new StringBuilder("Failed to send FW_DATA_ADDRESS." + Status));
                    return;
                }
                // now we reached 95 %
                var progress = 95.0 * currentBlockNum / numberOfBlocks;
                // Progress uses the block index before it is incremented. For example, 10 blocks
                // report 0, 9.5, … 85.5 percent during the transfer.
                ProgressBarDialog.SetCurrentProgress(progress, PDA.ActUpdDev_TransferFw);
                if (logger.IsInfoEnabled)
                {
                    var transferMessage = new StringBuilder(100);
                    transferMessage.Append("Device Firmware Update: Current block #");
                    transferMessage.Append(currentBlockNum + 1);
                    transferMessage.Append(Status);
                    logger.Info(transferMessage.ToString());
                }
                // The offset advances by the 239-byte block capacity, the same limit
                // CreateFirmwareDataBlock applies to the length.
                offset = offset + 239;
                currentBlockNum++;
            }

            ProgressBarDialog.SetCurrentProgress(97, PDA.ActUpdDev_RebootDev);
            // RestartModule returns nothing, so the polling below follows whether or not a TCP
            // connection was made.
            RestartModule();

            ProgressBarDialog.SetCurrentProgress(98, PDA.ActUpdDev_RebootDev);
            // sends an initial request prior to network inititalization; until it is answered, the request is
            // sent again.
            var deviceId = Master.Transport.BeginRequest(new ReadDeviceIdentificationRequest(247, 4000, 0, 0), null);

            // EndRequest waits for this first attempt, and its CallState decides whether retries
            // are needed.
            var result = Master.Transport.EndRequest(deviceId);
            // The request is sent again up to 20 times with 5 s sleeps, so the module gets about 100 s
            // to answer after restart before the network error is shown.
            var loopCount = 20;
            while (loopCount > 0)
            {
                if (result.CallState == CallStateEnum.Finished)
                {
                    break;
                }
                loopCount--;
                System.Threading.Thread.Sleep(5000);
                deviceId = Master.Transport.BeginRequest(new ReadDeviceIdentificationRequest(247, 4000, 0, 0), null);
                result = Master.Transport.EndRequest(deviceId);
            }
            // When the retries run out without a finished call, the update ends with a Modbus
            // exception error and the progress stays at 98 percent.
            if (result.CallState != CallStateEnum.Finished)
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                ProgressBarDialog.SetCurrentProgress(98.0, Siemens.Automation.PMC.Properties.Resource.ErrorMsgNetworkBroken_CAT_MESSAGE);
                return;
            }

            ProgressBarDialog.SetCurrentProgress(100, PDA.ActUpdDev_Finished);
        }


        /// <summary>
        /// Builds one 122-register block from firmBin, starting at langBinOffset. Every block
        /// before the last copies only byte pairs. The last block pads a final lone byte with a
        /// zero low byte.
        /// </summary>
        private ushort[] CreateFirmwareDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            var fwDataBlock = new ushort[122];
            bool lastBlock = false;


            // The block count passed in must agree with the offset's 239-byte steps. Otherwise
            // langBinOffset could run past the end of firmBin.
            if (currentBlockNum == numberOfBlocks - 1)
            {
                lastBlock = true;     // block is last block
            }

            fwDataBlock[0] = (ushort)(currentBlockNum + 1);           // Current block number
            fwDataBlock[1] = numberOfBlocks;
            int transferredBytes = firmBin.Length - langBinOffset;
            // A block carries at most 239 bytes, so only the last block can be shorter.
            if (transferredBytes > 239)
            {
                transferredBytes = 239;
            }
            // The byte count goes in the high byte and the first data byte in the low byte. For
            // example, a full block whose first byte is b gives 239 × 256 + b = 61184 + b.
            fwDataBlock[2] = (ushort)(transferredBytes * 256 + firmBin[langBinOffset]);   // length in bytes

            if (lastBlock == false)
            {
                // Packs bytes 1 and 2, 3 and 4, and so on, high byte first, into words 3 to 121.
                // With 239 bytes this takes 119 passes and ends with byte 238.
                for (int iterSrc = 1, iterDest = 3; iterDest < fwDataBlock.Length && iterSrc < transferredBytes; iterDest++, iterSrc += 2)
                {
                    int offset = langBinOffset + iterSrc;
                    fwDataBlock[iterDest] = (ushort)(firmBin[offset] * 256 | firmBin[offset + 1]);
                }
            }
            else
            {
                // Example with 10 remaining bytes: the pairs 1 and 2 up to 7 and 8 are packed,
                // then byte 9 goes alone into the high byte. With 9 bytes, the pairs 1 and 2 up to
                // 7 and 8 use every byte, because byte 0 already went into word 2.
                for (int iterSrc = 1, iterDest = 3; iterDest < fwDataBlock.Length && iterSrc < transferredBytes; iterDest++, iterSrc += 2)
                {
                    // length is odd
                    if (transferredBytes % 2 != 0)
                    {
                        int offset = langBinOffset + iterSrc;
                        fwDataBlock[iterDest] = (ushort)(firmBin[offset] * 256 | firmBin[offset + 1]);
                    }
                    // length is even and it is not the last byte
                    else if (transferredBytes - iterSrc > 1)
                    {
                        int offset = langBinOffset + iterSrc;
                        fwDataBlock[iterDest] = (ushort)(firmBin[offset] * 256 | firmBin[offset + 1]);
                    }
                    // length is even and it is the last byte
                    else
                    {
                        var offset = langBinOffset + iterSrc;
                        fwDataBlock[iterDest] = (ushort)(firmBin[offset] * 256 | 0);
                        break;
                    }
                }
            }
            return fwDataBlock;
        }

        private void RestartModule()
        {
            // The request is started without EndRequest, so no answer is awaited before the pause.
            Master.Transport.BeginRequest(new ReadInputRegistersRequest(255, 4000, 65009, 2, 4), null);
            // Wait for 5 sec until the restarting procedure is completed.
            System.Threading.Thread.Sleep(5000);
            bool isCompleted = false;
            // The counter drops only when Connect throws. That allows up to 10 failed connection
            // attempts, spaced 1 s apart, after the initial 5 s wait.
            int retryCounter = 10;
            var ethernetInterface = Device.GetEthernetInterface();
            var endPoint = new IPEndPoint(ethernetInterface.HostAddress.GetIpAddress(), ethernetInterface.Port);

            // One socket is used for all attempts and is disposed when the loop ends.
            using (var mySocket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                while (!isCompleted && (retryCounter > 0))
                {
                    try
                    {
                        // tries to connect to the device
                        mySocket.Connect(endPoint);
                        if (mySocket.Connected)
                        {
                            // disconnecting.
                            mySocket.Disconnect(false);
                            // Device restarted successfully.
                            isCompleted = true;
                        }
                    }
                    catch (Exception)
                    {
                        // Wait 1 sec to the next connecting attempt.
                        Thread.Sleep(1000);
                        retryCounter--;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the device firmware update is enabled via current interface.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is device firmware update enabled via current interface]; otherwise, <c>false</c>.
        /// </returns>
        public override bool CommandEnabledViaCurrentInterface()
        {
            // Any DeviceInterface value other than "2" sets an error and refuses the command.
            if (Device.ParameterSetProperties.Get<IProperty>(Params.DeviceInterface).Value.ToString() != "2")
            {
                Status.SetError<CommandViaDeviceEthernetInterfaceError>();
                return false;
            }
            return true;
        }

        protected override bool Confirmation()
        {
            var successful = false;

            //show the open file dialog for .BIN file
            if (!SelectUpdateFile("Firmware File", ""))
            {
                return false;
            }
            // PROFINET module is attacked with old firmware(V1.1).
            if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
            {
                // Does the file match with the format of the update file ?
                if (!mModuleFirmwareFile.Validate(mUpdateFilePath))
                {
                    // The file is refused both when it fails validation and when its device code
                    // differs from MODULE_PROFINET.
                    Status.SetError<WrongUpdatePackageError>();
                    return false;
                }
                if (mModuleFirmwareFile.MDeviceCode != ExpectedDeviceCode)
                {
                    Status.SetError<WrongUpdatePackageError>();
                    return false;
                }
                // The user is asked only after the file has passed both checks, and the dialog's
                // answer becomes the result.
                successful = ConfirmationDialog();
            }

            // PROFINET module is attacked with new firmware (V1.2).
            else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
            {
                //LoadFirmwareFileFWP(): Does the file match with the format of the .fwp update file ?
                if (!LoadFirmwareFileFWP())
                {
                    return false;
                }
                //Does the file match with the PAC3220 device ?
                if (!CheckFirmwareFWP())
                {
                    return false;
                }
                successful = ConfirmationDialog();
            }
            // For the plain MLFB_PROFINETMODULE order number, neither branch runs, so the result
            // is false even after a file was selected.
            return successful;
        }

        /// <summary>
        /// Loads the firmware file.
        /// </summary>
        /// <returns></returns>
        public bool LoadFirmwareFileFWP()
        {
            // A new package object is created on each call and replaces any package loaded before.
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(mUpdateFilePath, ""))
            {
                DeviceAction.logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            // This is null when the package has no PROFINET application stream; such a package is
            // refused.
            m_TargetFirmware = GetDeviceFirmwareFile();
            if (m_TargetFirmware == null)
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            // NEW_VERSION supplies the new version shown in ConfirmationText for V1.2 modules.
            NEW_VERSION = GetSalesVersion(m_TargetFirmware);

            return true;
        }

        /// <summary>
        /// Returns the firmware module with the stream id "PROFINET_APPLICATION".
        /// </summary>
        /// <returns></returns>
        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
            {
                return null;
            }

            // The first module whose stream ID is PROFINET_APPLICATION is used, and any further
            // matches are ignored.
            return m_UpdateFile.Modules.FirstOrDefault(x => x.FileId.StreamId == SystemFileStreamIds.PROFINET_APPLICATION);
        }

        /// <summary>
        /// Returns the PMCVersion.
        /// </summary>
        /// <param name="fwFile">FW file</param>
        /// <returns></returns>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            var snGFw = fwFile as SnGFirmwareFile;
            if (snGFw != null)
            {
                // SnG files report their developer short version, which is parsed into a
                // PmcVersion. Other files use their own SalesVersion.
                return PmcVersion.Parse(snGFw.DeveloperVersionShortString);
            }
            return fwFile.SalesVersion;
        }

        /// <summary>
        /// Checks the firmware. 
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is valid device firmware update] [the specified FW file]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckFirmwareFWP()
        {
            //check if the FW file is the valid device firmware update
            if(m_TargetFirmware.MDeviceCode != "E024-PNIO")
            {
                // A package whose PROFINET stream has any other device code is refused before the
                // extension is looked at.
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            //Check whether the FW file is a 'fwp' file            
            if(FilePath.IsNotNullOrEmpty())
            {
                // The extension check is skipped when FilePath is empty. The comparison is
                // case-sensitive, so a ".FWP" extension is refused.
                if(System.IO.Path.GetExtension(FilePath) != ".fwp")
                {
                    Status.SetError<WrongUpdatePackageNoDowngradeError>();
                    return false;
                }
            }
            return true;
        }

        protected override bool LoadFirmwareFile()
        {            
            //In case z.b. the method set FirmwareFile(provider) was used to initialize the updatefile  
            if (mUpdateFilePath.IsNullOrEmpty())
                mUpdateFilePath = FilePath;

            // PROFINET module is attacked with old firmware(V1.1)
            return mModuleFirmwareFile.Validate(mUpdateFilePath);
        }

        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion)
        {
            // Accepts every slot type and software version.
            return true;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            // Accepts any current firmware version; the package checks happen in Confirmation
            // instead.
            return true;
        }
    }
}
