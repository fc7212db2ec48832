/*
 * Updates the firmware of a PROFINET module plugged into slot 1 or 2 of a PAC4200.
 * DeviceValidation checks that no other action holds the master, then checks the network and the
 * password and finds the slot. It stores the module's order number in mlfbVersion, which
 * Confirmation, ConfirmationText and Execute all branch on. For the V1_1 order number, the file is
 * validated as a ModuleFirmwareFile and handed to a separately created ProfinetFirmwareSender. For
 * V1_2, a .fwp package is unpacked and its PROFINET application image is written block by block
 * over a new Modbus TCP master; the module is then restarted and polled until it answers. Other
 * order numbers are neither confirmed nor executed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    /// <summary>
    /// Holds both the module file used on the V1_1 path and, for V1_2, the unpacked package with
    /// its selected image.
    /// </summary>
    [Serializable]
    public class UpdateModulePACProfinetFirmware : PAC4200UpdateDeviceAction
    {
        /// <summary>
        /// Set once in the constructor and passed to SnGFirmwareZipFile so the package is loaded
        /// for the PROFINET device type.
        /// </summary>
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// Created with the action and never replaced, so the null test in FWVersionInFWFile always
        /// finds an object; ValidateSelectedFile fills it from mUpdateFilePath.
        /// </summary>
        private readonly ModuleFirmwareFile mModuleFirmwareFile = new ModuleFirmwareFile();
        /// <summary>
        /// Order-number value of the detected slot, set by DetectUpdateSlot. It stays null until
        /// then, so every member that calls mlfbVersion.ToString() depends on DetectUpdateSlot
        /// having succeeded first.
        /// </summary>
        private IParameterSetItemValue mlfbVersion;
        /// <summary>
        /// Version text last chosen by ConfirmationText; it keeps its previous value, initially
        /// empty, when the order number matches neither V1_1 nor V1_2.
        /// </summary>
        private string salesVerString = string.Empty;
        /// <summary>
        /// Version of the .fwp application image, filled by LoadFirmwareFileFWP; it remains Invalid
        /// until a package has been loaded.
        /// </summary>
        private Siemens.Automation.PMC.Utils.PmcVersion NEW_VERSION = Siemens.Automation.PMC.Utils.PmcVersion.Invalid;
        /// <summary>
        /// Module inside m_UpdateFile whose stream id is the PROFINET application; its Data is what
        /// ExecuteDeviceFirmwareUpdate transfers.
        /// </summary>
        private FirmwareFile m_TargetFirmware;
        private SnGFirmwareZipFile m_UpdateFile;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="device"></param>
        /// <param name="actionText"></param>
        public UpdateModulePACProfinetFirmware(Device device, string actionText):base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_DeviceType = SystemFileDeviceIds.PROFINET;

        }
        protected override string FWVersionInFWFile
        {
            get { return mModuleFirmwareFile != null ? mModuleFirmwareFile.SalesVersion.SalesVersionString : ""; }
        }
        protected override string ExpectedDeviceCode
        {
            get { return "MODULE_PROFINET"; }
        }
        protected override string ConfirmationText
        {
            get
            {
                // V1_1 takes the new version from the validated module file and V1_2 takes the one
                // parsed from the .fwp image, so this text must be read after the matching load
                // step in Confirmation.
                if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
                {
                    salesVerString = mModuleFirmwareFile.SalesVersion.SalesVersionString;
                }

                else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
                {
                    salesVerString = NEW_VERSION.SalesVersionString; 
                }

                // The first argument is the version the module in the detected slot reports now,
                // the second the version about to be installed.
                return String.Format(Siemens.Automation.PMC.Properties.Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE,
                                             SlotInfos[mUpdateAtSlot].Im0Data.SoftwareRevision.SalesVersionString, salesVerString);
            }
        }

        protected override bool DetectUpdateSlot()
        {
            // Slot 1 is checked before slot 2, so if both hold a module with one of the three
            // order numbers, slot 1 is updated.
            if (SlotInfos[1].Im0Data.OrderID == MLFB_PROFINETMODULE || SlotInfos[1].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_1
                                                     || SlotInfos[1].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_2)  
            {
                // Later branches compare this stored value against V1_1 and V1_2; a module matched
                // here only through MLFB_PROFINETMODULE passes detection but takes neither branch.
                this.mlfbVersion = Device.ParameterSetProperties.Get<ICompoundElement>("Slot1_ModuleInfo_OrderNumber").Value;
                mUpdateAtSlot = 1;
                return true;
            }

            if (SlotInfos[2].Im0Data.OrderID == MLFB_PROFINETMODULE || SlotInfos[2].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_1
                                                   || SlotInfos[2].Im0Data.OrderID == MLFB_PROFINETMODULE_V1_2)
            {
                this.mlfbVersion = Device.ParameterSetProperties.Get<ICompoundElement>("Slot2_ModuleInfo_OrderNumber").Value;
                mUpdateAtSlot = 2;
                return true;
            }

            // Neither slot holds a matching module, so DeviceValidation stops here.
            Status.SetError<WrongHardwareConfigurationError>();
            return false;
        }

        /// <summary>
        /// Lets a caller supply the file path without the file dialog; the result of
        /// LoadFirmwareFile is discarded, so a failure shows only through Status.
        /// </summary>
        public void SetFirmwareFile(IFirmwareFileProvider provider)
        {
            mUpdateFilePath = provider.FilePath;
            LoadFirmwareFile();
        }

        /// <summary>
        /// Only the module-file validation of the V1_1 path is done here; the .fwp package is
        /// loaded separately by LoadFirmwareFileFWP.
        /// </summary>
        protected override bool LoadFirmwareFile()
        {
            return ValidateSelectedFile();
        }

        /// <summary>
        /// Standard confirmation for update actions. Adds some checks (if possible) and executes 
        /// a confirmation dialog afterwards
        /// </summary>
        /// <returns>True, if the confirmation dialog has not been cancelled.</returns>
        protected override bool Confirmation()
        {
            bool confirmationResult = false;
            // The user picks the file first, and a failed or cancelled selection ends the
            // confirmation with false.
            if (!SelectUpdateFile(Siemens.Automation.PMC.Properties.Resource.FileFilterFirmware, ""))
            {
                return false;
            }

            // The loader that runs depends on the order number stored by DetectUpdateSlot; each
            // one sets Status on failure and returns false before the dialog is shown.
            if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
            {
                if (!ValidateSelectedFile())
                {
                    return false;
                }
                confirmationResult =  ConfirmationDialog();
            }
            else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
            {
                if (!LoadFirmwareFileFWP())
                {
                    return false;
                }
                if (!CheckFirmwareFWP())
                {
                    return false;
                }

                confirmationResult = ConfirmationDialog();
            }

            // Stays false for an order number that is neither V1_1 nor V1_2, so such a module is
            // never confirmed.
            return confirmationResult;
        }
        public bool LoadFirmwareFileFWP()
        {
            // A new package object is made for each load, so a second selection does not keep
            // modules from an earlier file.
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(mUpdateFilePath, ""))
            {
                DeviceAction.logger.ErrorFormat("Validation of FW file failed \"{0}\"", this.FilePath);
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            // The package must contain a module with the PROFINET application stream id; without
            // one, it is rejected the same way as an unreadable file.
            m_TargetFirmware = GetDeviceFirmwareFile();
            if (m_TargetFirmware == null)
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            // For an SnG image, the version comes from its developer short string, which
            // ConfirmationText then shows.
            NEW_VERSION = GetSalesVersion(m_TargetFirmware);
            return true;
        }
        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
            {
                return null;
            }
            // If several modules carry the PROFINET application stream id, the first one in the
            // package is used; if none does, the result is null.
            return m_UpdateFile.Modules.FirstOrDefault(x => x.FileId.StreamId == SystemFileStreamIds.PROFINET_APPLICATION);
        }
        private Siemens.Automation.PMC.Utils.PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            // Images that are not SnGFirmwareFile fall back to their SalesVersion.
            SnGFirmwareFile snGFile = fwFile as SnGFirmwareFile;
            if (snGFile != null)
            {
                return Siemens.Automation.PMC.Utils.PmcVersion.Parse(snGFile.DeveloperVersionShortString);
            }

            return fwFile.SalesVersion;
        }

        /// <summary>
        /// Must follow a successful LoadFirmwareFileFWP, because m_TargetFirmware is used here
        /// without a null check.
        /// </summary>
        public bool CheckFirmwareFWP()
        {
            // Apart from the device code, the extension must be ".fwp". The comparison ignores
            // case, and a wrong extension is reported as a no-downgrade error.
            if (m_TargetFirmware.MDeviceCode != "E024-PNIO")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            // An empty FilePath skips the extension test.
            if (this.FilePath.IsNotNullOrEmpty() && !string.Equals(System.IO.Path.GetExtension(this.FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                Status.SetError<WrongUpdatePackageNoDowngradeError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called when the user presses the "Update Device Software" button.
        /// </summary>
        /// <returns>True, if the action is allowed to continue</returns>
        public override bool DeviceValidation()
        {
            // The counter is read under the device lock and the lock is released at once, so the
            // check reflects only that moment.
            Device.Lock.WaitOne();
            int counter = Device.UseMasterCounter;
            Device.Lock.ReleaseMutex();

            // Any nonzero count means another action is using the master.
            if (counter != 0)
            {
                Status.SetError<OtherActionUseTheMasterError>();
                return false; // Other action still uses the master => abort
            }

            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return false;
            }

            // CheckPasswordRequirement sets PasswordProtected before it is tested. A failed prompt
            // ends as WriteRejectedError, and the communication error is shown only when the
            // prompt was not cancelled.
            CheckPasswordRequirement();
            if (PasswordProtected &&
                !new PasswordProtectionHandler(this, true).PrepareExecute())
            {
                if (!Status.IsCancelled)
                {
                    FeedbackComposer.ShowCommunicationError();
                }
                Status.SetError<WriteRejectedError>();
                return false;
            }

            // Slot detection stores mlfbVersion for the later steps; the base validation and the
            // consistency pre-check run only after it succeeds.
            if (!DetectUpdateSlot())
            {
                return false;
            }

            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }
        public override void Execute()
        {
            // Stops with the error set inside CommandEnabledViaCurrentInterface unless the
            // DeviceInterface value is 2.
            if (!CommandEnabledViaCurrentInterface())
            {
                return;
            }
            // The sender type is looked up by command name; when the device has no such entry,
            // neither path runs, not even the V1_2 one.
            Type type = Device.GetDeviceActionByCommandName("UpdateModulePACProfinetlFirmwareSender");
            if (type != null)
            {

                if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
                {
                    var profinetFirmwareSender = Activator.CreateInstance(type, Device, Text) as ProfinetFirmwareSender;
                    if (profinetFirmwareSender != null)
                    {
                        // This action's communication is closed before the sender runs, and the
                        // sender's status is copied back afterwards, so the update result shows on
                        // this action.
                        CloseCommunication();

                        profinetFirmwareSender.FirmwareFile = mModuleFirmwareFile;
                        profinetFirmwareSender.DisableProgressBar = DisableProgressBar;
                        profinetFirmwareSender.ProgressBarDialog = ProgressBarDialog;

                        profinetFirmwareSender.ProcessAction();
                        Status.SetFromOtherStatusObject(profinetFirmwareSender.Status);
                    }
                }
                else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
                {
                    // V1_2 modules are written directly by this action over a newly created Modbus
                    // TCP connection.
                    ProcessFirmwareUpdateAction();
                }
            }
        }
        private void ProcessFirmwareUpdateAction()
        {
            // Uses the device's Ethernet host and port with the kernel Modbus TCP timeout; the
            // master uses unit id 255, the same id RestartModule addresses.
            EthernetInterface = Device.GetEthernetInterface();
            Transport = CreateModbusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(), EthernetInterface.Port, KernelSettings.Default.TimeoutForModbusTcp);

            Master = CreateTcpMaster(255, Transport);
            ModbusRequestProcessor = CreateModbusRequestProcessor(Master);

            ExecuteDeviceFirmwareUpdate();
            // The master is disposed only on a normal return. If an exception is thrown inside the
            // update, it is left open. The post-check reads the device through the device's
            // interface opened again.
            Master.Dispose();
            EstablishCommunication();
        }
        private void ExecuteDeviceFirmwareUpdate()
        {
            // The whole application image is sent, and the block count comes from its length.
            byte[] firmBin = m_TargetFirmware.Data;

            ProgressBarDialog.SetCurrentProgress(0, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
            ProgressBarDialog.ShowControlBox(false);

            ushort numBlocks = PAC4200UpdateDeviceAction.GetNumberOfFwBlDataBlocks(firmBin.Length);
            ushort i = 0;
            int langMetaOffset = 0;
            // Each block is 122 registers: three header words and 119 data words.
            ushort[] writeData = new ushort[122];
            while (i < numBlocks)
            {
                Array.Clear(writeData, 0, writeData.Length);
                // The returned array replaces writeData, so each block is a freshly built 122-word
                // array.
                writeData = CreateFirmwareDataBlock(numBlocks, i, langMetaOffset, firmBin);

                #region === Logging ===
                if (DeviceAction.logger.IsInfoEnabled)
                {
                    StringBuilder message = new StringBuilder("Device Firmware Update: writing block #");
                    message.Append(i + 1);
                    message.Append(" of ");
                    message.Append(numBlocks);
                    message.Append(" blocks.");
                    DeviceAction.logger.Info(message.ToString());
                }
                #endregion
                // Every block goes to the same register address 61202; the first failed write
                // aborts the transfer without restarting the module.
                if (!SendToDevice(new Address(61202), new ActionCommand(writeData)))
                {
                    if (DeviceAction.logger.IsErrorEnabled)
                    {
                        DeviceAction.logger.Error(new StringBuilder("Failed to send FW_DATA_ADDRESS.").Append(Status));
                    }
                    return;
                }

                // Computed before i is incremented: with 4 blocks, block 1 reports 0 and block 4
                // reports 71.25, and the next update jumps to 97.
                double progress = (95.0 / numBlocks) * i;
                ProgressBarDialog.SetCurrentProgress(progress, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                #region === Logging ===
                if (DeviceAction.logger.IsInfoEnabled)
                {
                    StringBuilder message = new StringBuilder("Device Firmware Update: Current block #");
                    message.Append(i + 1);
                    message.Append(Status);
                    DeviceAction.logger.Info(message.ToString());
                }
                #endregion
                // 239 bytes per block: one byte in header word 2 plus 119 words of two bytes each.
                langMetaOffset += 239;
                ++i;
            }
            ProgressBarDialog.SetCurrentProgress(97, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_RebootDev);
            // The restart and reconnect wait happen only after every block was written.
            RestartModule();
            ProgressBarDialog.SetCurrentProgress(98, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_RebootDev);
            // After the restart, a device identification request is sent to unit 247. Until it is
            // answered, the loop sends it again up to 20 times, 5 seconds apart, about 100 seconds
            // in total.
            IAsyncResult result = this.Master.Transport.BeginRequest(new ReadDeviceIdentificationRequest((byte)247, (ushort)4000, 0,0), null);
            // EndRequest waits for the first answer, which is checked before any retry.
            IModbusResponse response = this.Master.Transport.EndRequest(result);
            int retryCount = 20;
            while (retryCount > 0)
            {
                if (CallStateEnum.Finished == response.CallState)
                {
                    break;
                }
                --retryCount;
                Thread.Sleep((int)5000);
                result = this.Master.Transport.BeginRequest(new ReadDeviceIdentificationRequest((byte)247, (ushort)4000, 0,0), null);
                response = this.Master.Transport.EndRequest(result);
            }
            // When no attempt finishes, the action ends with ModbusExceptionError and a
            // network-broken message.
            if (response.CallState != CallStateEnum.Finished)
            {
                Status.SetError<ModbusExceptionError>();
                ProgressBarDialog.SetCurrentProgress(98, Siemens.Automation.PMC.Properties.Resource.ErrorMsgNetworkBroken_CAT_MESSAGE);
            }
            else
            {
                ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
            }
            ProgressBarDialog.SetCurrentProgress(100, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished);
        }

        /// <summary>
        /// Builds one 122-word write. Word 0 is the one-based block number and word 1 the total
        /// count. Word 2 holds this block's byte count in its high byte and the first data byte in
        /// its low byte. The remaining bytes follow two per word, earlier byte high. Example: a
        /// 500-byte image gives blocks at offsets 0, 239 and 478 with 239, 239 and 22 bytes.
        /// </summary>
        private ushort[] CreateFirmwareDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            ushort[] outData = new ushort[122];
            bool isLastBlock = false;
            if (currentBlockNum == numberOfBlocks - 1)
                isLastBlock = true;

            outData[0] = (ushort)(currentBlockNum + 1);
            outData[1] = (ushort)numberOfBlocks;
            // Bytes left from this block's offset, capped at 239; 239 = 1 + 119*2 fills every word
            // exactly.
            int lBytes = firmBin.Length - langBinOffset;
            if (lBytes > 239)
                lBytes = 239;

            outData[2] = (ushort)(lBytes * 256 + firmBin[langBinOffset]);
            if (!isLastBlock)
            {
                // For full blocks, pkBytes runs 1, 3, ... 237 while i runs 3 to 121, so all 119
                // data words are filled.
                for (int pkBytes = 1, i = 3; i < outData.Length && pkBytes < lBytes; ++i, pkBytes += 2)
                {
                    int currentByteMSB = langBinOffset + pkBytes;
                    int currentByteLSB = langBinOffset + pkBytes + 1;
                    outData[i] = (ushort)((firmBin[currentByteMSB] * 256) | firmBin[currentByteLSB]);
                }
            }
                //last block of firmware data
            else
            {
                for (int pkBytes = 1, i = 3; i < outData.Length && pkBytes < lBytes; ++i, pkBytes += 2)
                {
                    // An odd byte count leaves an even number after the first byte, so every
                    // remaining pair is complete; e.g. 23 bytes give pairs at 1–2 through 21–22.
                    if ((lBytes % 2) != 0) //last block and size of the data is odd 
                    {
                        int currentByteMSB = langBinOffset + pkBytes;
                        int currentByteLSB = langBinOffset + pkBytes + 1;
                        outData[i] = (ushort)((firmBin[currentByteMSB] * 256) + (firmBin[currentByteLSB]));
                    }
                    else
                    {
                        // With an even count one byte is left over; e.g. for lBytes 22, pairs run
                        // from 1–2 through 19–20, and at pkBytes 21 only one byte remains.
                        if ((lBytes - pkBytes) > 1)
                        {
                            int currentByteMSB = langBinOffset + pkBytes;
                            int currentByteLSB = langBinOffset + pkBytes + 1;
                            outData[i] = (ushort)((firmBin[currentByteMSB] * 256) | (firmBin[currentByteLSB]));
                        }
                        else  //if last one byte pad with 0
                        {
                            int currentByteMSB = langBinOffset + pkBytes;
                            // The lone final byte goes in the high half with zero in the low half,
                            // and the loop stops.
                            outData[i] = (ushort)((firmBin[currentByteMSB] * 256) | (0));
                            break;
                        }

                    }
                }
            }
            // Words beyond the data stay zero.
            return outData;
        }
        /// <summary>
        /// Sends the restart request to unit 255 without waiting for its reply, then pauses 5
        /// seconds. It then probes the device's Ethernet endpoint with plain TCP connects, up to 10
        /// failed tries 1 second apart. It returns whether or not a connection succeeded; the
        /// caller's identification polling decides the outcome.
        /// </summary>
        private void RestartModule()
        {
            //first send restart command
            Master.Transport.BeginRequest(
                new ReadInputRegistersRequest(255, 4000, (ushort)65009,
                    (ushort)2, 4), null);
            Thread.Sleep(5000);
            EthernetInterface ethernet = Device.GetEthernetInterface();
            IPEndPoint endPoint = new IPEndPoint(ethernet.HostAddress.GetIpAddress(), (int)ethernet.Port);
            bool connected = false;
            int retryCount = 10;
            using (
                Socket socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                while (!connected && retryCount > 0)
                {
                    try
                    {
                        socket.Connect(endPoint);
                        if (socket.Connected)
                        {
                            // The probe connection is dropped at once; it only shows that the port
                            // accepts connections again.
                            socket.Disconnect(false);
                            connected = true;
                        }
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(1000);
                        retryCount--;
                    }
                }
            }
        }
        public override bool CommandEnabledViaCurrentInterface()
        {
            // The interface value is compared as text.
            string currentInterface = Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").Value.ToString();
            
            if (currentInterface != "2")
            {
                Status.SetError<CommandViaDeviceEthernetInterfaceError>();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Always true, so no module version restriction applies to this action.
        /// </summary>
        protected override bool IsModuleSupportedByThisVersion(PacDeviceAction.ModuleTypeEnum slotType, string deviceSWVersion)
        {
            return true;
        }

        /// <summary>
        /// Always true, so the base firmware check never blocks this action.
        /// </summary>
        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            return true;
        }
        protected bool ValidateSelectedFile()
        {
            // Validates the file at mUpdateFilePath and then requires its device code to equal
            // ExpectedDeviceCode; both failures give WrongUpdatePackageError.
            if (!mModuleFirmwareFile.Validate(mUpdateFilePath, null))
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            if (mModuleFirmwareFile.MDeviceCode != ExpectedDeviceCode)
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            return true;
        }
        protected override void FinalizeAction()
        {
            // After an error status, no result dialog is shown.
            if (Status.IsProblematic)
            {
                return;
            }
            // The result dialog appears on timeout or failure, and otherwise only when the
            // consistency post-check returns true; PostCheck is not run when mTimeout or mFailed
            // is already set.
            if (mTimeout || mFailed || ConsistencyChecker.PostCheck())
            {
                ShowResultDialog();
            }
        }
    }
}
