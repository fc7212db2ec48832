/*
 * Updates the firmware of the PROFINET module in slot 1, choosing between two paths by the order
 * number read in the constructor. For MLFB_PROFINETMODULE_V1_1 the file is checked as a
 * ModuleFirmwareFile, and the transfer is handed to a ProfinetFirmwareSender action. For
 * MLFB_PROFINETMODULE_V1_2 the file is loaded as an SnG zip, and its PROFINET application image is
 * written block by block over a new Modbus TCP connection, followed by a module restart and a
 * reachability check. Confirmation must run before Execute, because it loads the file and sets
 * m_TargetFirmware and NEW_VERSION. If the order number matches neither path, Confirmation returns
 * false and Execute does nothing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;

using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Properties;
using NodaTime;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action
{
    public class UpdateModulePACProfinetFirmware : PAC3200UpdateDeviceAction
    {
        /// <summary>
        /// The file validated and sent on the V1_1 path.
        /// </summary>
        private readonly ModuleFirmwareFile mModuleFirmwareFile = new ModuleFirmwareFile();
        private SnGFirmwareZipFile m_UpdateFile;
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// Set by LoadFirmwareFileFWP; ExecuteDeviceFirmwareUpdate reads its Data.
        /// </summary>
        private FirmwareFile m_TargetFirmware;
        /// <summary>
        /// Stays Invalid until LoadFirmwareFileFWP finds an image; shown as the new version on the
        /// V1_2 path.
        /// </summary>
        private PmcVersion NEW_VERSION = PmcVersion.Invalid;
        /// <summary>
        /// Read once at construction; every branch between the two paths compares its trimmed text.
        /// </summary>
        private readonly IParameterSetItemValue mlfbVersion;
        /// <summary>
        /// Stays empty when the order number matches neither path.
        /// </summary>
        private string salesVerString = string.Empty;


        public UpdateModulePACProfinetFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            m_DeviceType = SystemFileDeviceIds.PROFINET;
            mlfbVersion = Device.ParameterSetProperties.Get<ICompoundElement>("Slot1_ModuleInfo_OrderNumber").Value;
        }

        /// <summary>
        /// Compared with the V1_1 file's device code in Confirmation.
        /// </summary>
        protected override string ExpectedDeviceCode
        {
            get { return "MODULE_PROFINET"; }
        }

        protected override string ConfirmationText
        {
            get
            {
                if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
                {
                    salesVerString = mModuleFirmwareFile.SalesVersion.SalesVersionString;
                }
                else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
                {
                    salesVerString = NEW_VERSION.SalesVersionString;
                }
                // The current version comes from the module's IM0 data in Slot1_ModuleInfo; the
                // new version was chosen above.
                var im0 = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot1_ModuleInfo"));
                return string.Format(Resource.ActUpdModule_Confirm_Format_CAT_MESSAGE, im0.SoftwareRevision.SalesVersionString, salesVerString);
            }
        }

        /// <summary>
        /// Sets the path and validates it as a V1_1 module file; the validation result is not
        /// returned to the caller.
        /// </summary>
        public void SetFirmwareFile(IFirmwareFileProvider provider)
        {
            mUpdateFilePath = provider.FilePath;
            LoadFirmwareFile();
        }

        public override bool DeviceValidation()
        {
            // The counter is read under the device lock; any nonzero value means another action is
            // using the master.
            Device.Lock.WaitOne();
            int iUseMasterCounter = Device.UseMasterCounter;
            Device.Lock.ReleaseMutex();
            if (iUseMasterCounter != 0)
            {
                Status.SetError<DeviceActionError.OtherActionUseTheMasterError>();
                return false;
            }

            if (!IsInternalNetwork())
            {
                Status.SetError<DeviceActionError.WriteRejectedError>();
                return false;
            }

            // The base checks run first, and ConsistencyChecker.PreCheck runs only if they pass.
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        public override void Execute()
        {
            // Requires DeviceInterface to be "2"; otherwise an error is set and nothing is sent.
            if (!CommandEnabledViaCurrentInterface()) return;
            // If the device defines no action for this command name, nothing happens.
            Type currentActionType = Device.GetDeviceActionByCommandName("UpdateModulePACProfinetlFirmwareSender");
            if (currentActionType != null)
            {

                if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
                {
                    // Built through the (Device, string) constructor; the result is null if the
                    // type is not a ProfinetFirmwareSender.
                    var profinetFirmwareSender = Activator.CreateInstance(currentActionType, Device, Text) as ProfinetFirmwareSender;
                    if (profinetFirmwareSender != null)
                    {
                        // This action's connection is closed while the sender runs its own
                        // transfer, sharing this action's progress dialog, and is reopened
                        // afterwards.
                        CloseCommunication();
                        profinetFirmwareSender.FirmwareFile = mModuleFirmwareFile;
                        profinetFirmwareSender.DisableProgressBar = DisableProgressBar;
                        profinetFirmwareSender.ProgressBarDialog = ProgressBarDialog;
                        profinetFirmwareSender.ProcessAction();
                        // The sender's outcome becomes this action's status.
                        Status.SetFromOtherStatusObject(profinetFirmwareSender.Status);
                        // The post-check reads the device through the device's interface opened
                        // again.
                        EstablishCommunication();
                    }
                }
                else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
                {
                    ProcessFirmwareUpdateAction();
                }
            }
        }

        private void ProcessFirmwareUpdateAction()
        {
            // Replaces Transport, Master and ModbusRequestProcessor with a fresh Modbus TCP
            // connection to the device's Ethernet host and port, using unit id 0xFF, before the
            // blocks are written.
            EthernetInterface = Device.GetEthernetInterface();
            Transport = CreateModbusTcpTransport(EthernetInterface.HostAddress.GetIpAddress(), EthernetInterface.Port, KernelSettings.Default.TimeoutForModbusTcp);
            Master = CreateTcpMaster(Convert.ToByte(0xFF), Transport);
            ModbusRequestProcessor = CreateModbusRequestProcessor(Master);
            ExecuteDeviceFirmwareUpdate();
            Master.Dispose();
            // The post-check reads the device through the device's interface opened again.
            EstablishCommunication();
        }

        private void ExecuteDeviceFirmwareUpdate()
        {       
            // Null unless LoadFirmwareFileFWP ran successfully during Confirmation.
            byte[] firmBin = m_TargetFirmware.Data;

            // The dialog's control box is hidden for the whole transfer.
            ProgressBarDialog.ShowControlBox(false);

            var numOfBlocks = GetNumberOfFwBlDataBlocks(firmBin.Length);

            ushort uUpdateStep = 0;
            int iLangBinOffset = 0; 

            // 122 registers: 3 header words plus 119 data words, which carry 1 + 119 × 2 = 239
            // image bytes per block.
            var dataBlock = new ushort[122];

            for (; uUpdateStep < numOfBlocks; uUpdateStep++)
            {
                Array.Clear(dataBlock, 0, dataBlock.Length);
                dataBlock = CreateFirmwareDataBlock(numOfBlocks, uUpdateStep, iLangBinOffset, firmBin);

                if (logger.IsInfoEnabled)
                {
                    var strBldr = new StringBuilder("Device Firmware Update: writing block #");
                    strBldr.Append(uUpdateStep + 1);
                    strBldr.Append(" of ");
                    strBldr.Append(numOfBlocks);
                    strBldr.Append(" blocks.");
                    logger.Info(strBldr.ToString());
                }

                // Every block goes to register 0xEF12; a failed write stops the update before any
                // restart.
                if (!SendToDevice(new Address(0xEF12), new ActionCommand(dataBlock)))
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error(new StringBuilder("Failed to send FW_DATA_ADDRESS." + Status));
                    }
                    return;
                }

                // The transfer uses 0 to 95 percent of the bar and is set after each block is
                // sent, for example block index 5 of 10 gives 95 × 5 / 10 = 47.5.
                double step = (95.0 * uUpdateStep) / numOfBlocks;
                ProgressBarDialog.SetCurrentProgress(step, Resource.ActUpdDev_TransferFw);

                if (logger.IsInfoEnabled)
                {
                    var strBldr = new StringBuilder("Device Firmware Update: Current block #");
                    strBldr.Append(uUpdateStep + 1);
                    strBldr.Append(Status);
                    logger.Info(strBldr.ToString());
                }

                // Advances by the 239 bytes that each block carries.
                iLangBinOffset += 239;
            }

            // Restart and wait fill the bar from 97 to 100.
            ProgressBarDialog.SetCurrentProgress(97, Resource.ActUpdDev_RebootDev);

            RestartModule();
            Wait(1000);
            ProgressBarDialog.SetCurrentProgress(100, Resource.ActUpdDev_Finished);
        }

        /// <summary>
        /// Packs one block: word 0 is the block index, word 1 the block count, and word 2 holds the
        /// byte count of this block in its high byte and the first image byte in its low byte. The
        /// remaining bytes follow two per word, the first byte of each pair high. Every block
        /// except the last carries 239 bytes, which fill words 3 to 121 exactly.
        /// </summary>
        private ushort[] CreateFirmwareDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            var block = new ushort[122];
            bool isLastBlock = false;
            if (currentBlockNum == (numberOfBlocks - 1))
            {
                isLastBlock = true;
            }
            block[0] = currentBlockNum;
            block[1] = numberOfBlocks;
            int bytesTransfared = firmBin.Length - langBinOffset;
            if (bytesTransfared > 239)
            {
                bytesTransfared = 239;
            }
            // At most 239 × 256 + 255 = 61439, so the value fits a ushort.
            block[2] = (ushort)((bytesTransfared*256) + firmBin[langBinOffset]);

            if (!isLastBlock)
            {
                for (int srcOffset = 1, destOffset = 3; destOffset < block.Length && srcOffset < bytesTransfared; destOffset++, srcOffset += 2)
                {
                    int offsetSum = langBinOffset + srcOffset;
                    block[destOffset] = (ushort)((firmBin[offsetSum] * 256) | firmBin[offsetSum + 1]);
                }
            }
            else
            {
                // On the last block, an odd byte count leaves only full pairs after the first
                // byte. For an even count such as 22: word 2 = 22 × 256 + byte 1, words 3 to 12
                // hold bytes 2 to 21, and word 13 holds byte 22 in its high byte with 0 in its low
                // byte.
                for (int srcOffset = 1, destOffset = 3; destOffset < block.Length && srcOffset < bytesTransfared; destOffset++, srcOffset += 2)
                {
                    if ((bytesTransfared % 2) != 0)
                    {
                        int offsetSum = langBinOffset + srcOffset;

                        block[destOffset] = (ushort)((firmBin[offsetSum] * 256) | firmBin[offsetSum + 1]);
                    }
                    else if ((bytesTransfared - srcOffset) > 1)
                    {
                        int offsetSum = langBinOffset + srcOffset;
                        block[destOffset] = (ushort)((firmBin[offsetSum] * 256) | firmBin[offsetSum + 1]);
                    }
                    else
                    {
                        int offsetSum = langBinOffset + srcOffset;
                        block[destOffset] = (ushort)((firmBin[offsetSum] * 256) | 0);
                        break;
                    }
                }
            }
            return block;
        }

        private void RestartModule()
        {
            // The restart request addressed to 0xFDF1 is started with BeginRequest, and its result
            // is not awaited.
            Master.Transport.BeginRequest(new ReadInputRegistersRequest(0xFF, 4000, 0xFDF1, 2, 4), null);
            // After 5 s the module is polled with TCP connects, waiting 1 s after each failure for
            // up to 10 attempts. The method returns whether or not a connection was made.
            System.Threading.Thread.Sleep(5000);
            var ethernetInterface = Device.GetEthernetInterface();
            var ipEndPoint = new IPEndPoint(ethernetInterface.HostAddress.GetIpAddress(), ethernetInterface.Port);
            bool connected = false;
            int retry = 10;
            using (var clientSocket = new Socket(ipEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                while (!connected && (retry > 0))
                {
                    try
                    {
                        clientSocket.Connect(ipEndPoint);
                        if (clientSocket.Connected)
                        {
                            clientSocket.Disconnect(false);
                            connected = true;
                        }
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(1000);
                        retry--;
                    }

                }
            }
            
        }

        public override bool CommandEnabledViaCurrentInterface()
        {
            // "2" is the value UpdateCommunicationProperties sets when the device's MAC matches
            // the slot 1 PROFINET module's MAC.
            if (Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").Value.ToString() != "2")
            {
                Status.SetError<DeviceActionError.CommandViaDeviceEthernetInterfaceError>();
                return false;
            }

            return true;
        }

        protected override bool Confirmation()
        {
            bool confirmation = false;
            // The user picks the file first; the checks that follow depend on the module's order
            // number.
            if (!SelectUpdateFile("Firmware File", ""))
                return false;
            if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_1)
            {
                if (!mModuleFirmwareFile.Validate(mUpdateFilePath, null))
                {
                    Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    return false;
                }

                // A valid file for a different device kind is still rejected.
                if (mModuleFirmwareFile.MDeviceCode != ExpectedDeviceCode)
                {
                    Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    return false;
                }
                confirmation = ConfirmationDialog();

            }
            else if (mlfbVersion.ToString().Trim() == MLFB_PROFINETMODULE_V1_2)
            {
                // Loads the image and checks its device code and extension before the confirmation
                // dialog, so NEW_VERSION is set when ConfirmationText is read.
                if (!LoadFirmwareFileFWP()) return false;
                if (!CheckFirmwareFWP()) return false;
                confirmation = ConfirmationDialog();
            }
            return confirmation;
        }

        protected override bool LoadFirmwareFile()
        {
            // Falls back to FilePath when no path has been chosen yet.
            if (mUpdateFilePath.IsNullOrEmpty())
            {
                mUpdateFilePath = FilePath;
            }
            return mModuleFirmwareFile.Validate(mUpdateFilePath, null);
        }

        protected override bool IsModuleSupportedByThisVersion(PacDeviceAction.ModuleTypeEnum slotType, string deviceSWVersion)
        {
            // The base check for module support is bypassed and always passes here.
            return true;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            // The base firmware check always passes; file checking happens in Confirmation
            // instead.
            return true;
        }

        public override bool CheckPasswordRequirement()
        {
            // Always reports that a password is required.
            return true;
        }


        /// <summary>
        /// Loads the zip for the PROFINET device id, picks the PROFINET application image as
        /// m_TargetFirmware and derives NEW_VERSION from it. Any failure sets
        /// WrongUpdatePackageError and returns false.
        /// </summary>
        public bool LoadFirmwareFileFWP()
        {

            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(mUpdateFilePath, ""))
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
            NEW_VERSION = GetSalesVersion(m_TargetFirmware);

            return true;
        }

        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null) return null;
            // Takes the first module whose stream id is PROFINET_APPLICATION, or null if there is
            // none.
            return m_UpdateFile.Modules.FirstOrDefault(x => x.FileId.StreamId == SystemFileStreamIds.PROFINET_APPLICATION);
        }

        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            var sgFile = fwFile as SnGFirmwareFile;
            // SnG images take their version from the parsed developer short string; other files
            // use their SalesVersion.
            if (sgFile != null) return PmcVersion.Parse(sgFile.DeveloperVersionShortString);
            return fwFile.SalesVersion;
        }

        public bool CheckFirmwareFWP()
        {

            // The image must carry exactly this device code.
            if (m_TargetFirmware.MDeviceCode != "E024-PNIO")
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            // Only a non-empty FilePath is checked, and its extension must equal ".fwp" exactly;
            // an empty FilePath passes.
            if (FilePath.IsNotNullOrEmpty() && System.IO.Path.GetExtension(FilePath) != ".fwp")
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageNoDowngradeError>();
                return false;
            }
            return true;
        }
    }
}
