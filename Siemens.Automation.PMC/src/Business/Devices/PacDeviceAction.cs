/*
 * Adds to DeviceAction the steps that the PAC device families share: it reads identification, I&M
 * 0 data and slot modules from the device, compares them with the project, and writes accepted
 * differences back into the parameter set. A validation starts at PacDeviceValidation. It checks
 * the device type, then variant and firmware through CheckFirmwareAndVariant, then the slot
 * modules from GetSlotOccupancy, and collects every difference in a DeviceValidationQuestion that
 * AskForConfigUpdate applies. Helpers cover language pack and firmware transfer blocks, write and
 * password protection, SNTP mode, the choice of Ethernet interface between device and PROFINET
 * module, and waiting for a reboot. CheckFirmware sets m_UseCustomFirmware and
 * SetFirmwareAndVariant reads it, so a validation must run before the project's firmware is
 * written. Most failures set Status and return false instead of throwing.
 */
using log4net;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.FlexibleAccess;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// This Class extends the DeviceAction with PAC specific parts
    /// </summary>
    public abstract class PacDeviceAction : DeviceAction
    {
        /// <summary>
        /// Static logger for the declaring type; in this class it logs the unknown order number
        /// rejected by CheckVariant, while the other logging goes through the inherited logger.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Protected/internal fields

        /// <summary>
        /// Used for CB firmware update
        /// This flag may be set to true if the new firmware version is found inside device project file (part of operator interface).
        /// This is required since device version with minor update is not stored inside project file.
        /// </summary>
        protected bool m_UseCustomFirmware;

        /// <summary>
        /// Since the PAC4200 will cycle through IP 192.168.1.138, 192.168.2.138, and 169.254.254.252 when PN16 is installed and set to "Use ETH0" (LCtrl:  eth_prim_obj -> eth_type,  0 = eth0, 1 = eth1, 2 = both), the setting of 169.254.254.252 by BDS will collide with the PAC device occasionally.You will get the following LC event: Eth1 link Ip address adress 169.254.254.252 has a collision with another device in the network [Id. = 54002 :: Code = 10071 :: Kind = 1.1 SET_FAULT :: Info = none] 
        /// Since the use of the IP address 169.254.254.252 is intended for service purpose only, we just ignore this gateway collision.        
        /// </summary>
        protected bool m_DontValidateOnIPCollision = true;

        #region MLFB

        /// <summary>
        /// Order numbers that GetPluggedModule compares exactly against IMData.OrderID. The two
        /// PROFIBUS numbers both map to ProfibusModule, and the three PROFINET numbers all map to
        /// ProfinetModule.
        /// </summary>
        protected internal  const string MLFB_PROFIBUSMODULE = "7KM9300-0AB00-0AA0";
        protected internal const string MLFB_PROFIBUSMODULE_V4_0 = "7KM9300-0AB01-0AA0";
        protected internal  const string MLFB_RS485MODULE = "7KM9300-0AM00-0AA0";
        protected internal  const string MLFB_DIDOMODULE = "7KM9200-0AB00-0AA0";
        protected internal  const string MLFB_PROFINETMODULE = "7KM9300-0AE00-0AA0";
        protected internal const string MLFB_PROFINETMODULE_V1_1 = "7KM9300-0AE01-0AA0";
        protected internal const string MLFB_PROFINETMODULE_V1_2 = "7KM9300-0AE02-0AA0";
        protected internal const string MLFB_NEUTRAL_CONDUCTOR = "7KM9200-0AD00-0AA0";
        #endregion

        #region Module Booting time
        public const ushort DIDO_MODUL_INIT_TIME = 80;
        public const ushort PROFIBUS_MODUL_INIT_TIME = 30;
        public const ushort NCONDUCTOR_MODUL_INIT_TIME = 15;
        public const ushort PROFINET_MODUL_INIT_TIME = 0;
        #endregion

        #region Firmware update addresses and commands
        protected internal const ushort SLOT_FW_UPDATE_DATA = 61501;
        protected internal const ushort SLOT_FW_UPDATE_COMMAND_ADDRESS = 65306;
        protected const ushort FW_UPDATE_DATA_ADDRESS = 61202;
        protected const ushort FW_UPDATE_INFO_ADDRESS = 62502;
        protected const ushort FW_UPDATE_COMMAND_ADDRESS = 65306;
        /// <summary>
        /// The register that SendPassword and SendPasswordCommand both write to.
        /// </summary>
        protected const ushort PASSWORD_VALIDATION_ADDRESS = 65295;
        protected const ushort FW_UPDATE_STATUS = 65010;
        protected const ushort LANGUAGE_PACK_UPD_ADDRESS = 61802;
        protected const ushort FW_UPDATE_COMMAND = 42422;
        protected const ushort BL_UPDATE_COMMAND = 50087;
        protected const ushort FW_UPDATE_SLOT1_COMMAND = 41;
        protected const ushort FW_UPDATE_SLOT2_COMMAND = 44;
        protected const ushort FW_UPDATE_SLOT1_COMMAND_END = 43;
        protected const ushort FW_UPDATE_SLOT2_COMMAND_END = 46;
        protected const byte PROFINET_SLAVE_ID = 255;
        protected const ushort PROFINET_RESTART_COMMAND = 65009;
        #endregion

        /// <summary>
        /// Holds the firmware update commands of the slots.
        /// </summary>
        protected internal readonly ushort[] FW_UPDATE_SLOT_COMMANDS = new ushort[] { FW_UPDATE_SLOT1_COMMAND, FW_UPDATE_SLOT2_COMMAND, 47 };

        /// <summary>
        /// Pairs the module type recognised in a slot with the I&amp;M 0 data it was derived from.
        /// GetSlotOccupancy builds it, and AskForConfigUpdate and CheckSlotConfiguration read it.
        /// </summary>
        protected internal struct SlotInfo
        {
            public readonly ModuleTypeEnum ModuleType;
            public readonly IMData Im0Data;

            public SlotInfo(ModuleTypeEnum moduleType, IMData im0Data)
            {
                ModuleType = moduleType;
                Im0Data = im0Data;
            }
        }

        /// <summary>
        /// Its integer values are what the Slot&lt;n&gt;_PluggedModule properties hold:
        /// SetModuleProperty writes them and CheckProfinetSlotModulesValidation compares them with
        /// ToInt.
        /// </summary>
        protected internal enum ModuleTypeEnum
        {
            /// <summary>
            /// Unknown marks a slot whose order number GetPluggedModule doesn't recognise, while
            /// None marks an empty or unreadable slot; the two are kept apart.
            /// </summary>
            Unknown = -1,
            None = 0,
            Rs485Module = 1,
            ProfibusModule = 2,
            Didomodul = 3,
            ProfinetModule = 4,
            NConductorModule = 5,
            /// <summary>
            /// These aliases share the integer values of the members they name, so a slot property
            /// set through either name holds the same number.
            /// </summary>
            PAC3200ProfiBusModul = ProfibusModule,
            PAC3200ProfiNetModul = ProfinetModule,
            PAC3200NConductorModul = NConductorModule
        }
        #endregion

        #region Properties

        /// <summary>
        /// Compound that IsModulePresent reads in full before it tests one bit of it.
        /// </summary>
        internal virtual Properties.ICompound DeviceDiagnosticsAndStatus
        {
            get { return Device.ParameterSetChannels.Get<Properties.ICompound>("Local_Device_Status/DiagnosticsAndStatus"); }
        }

        /// <summary>
        /// Points at the same compound as DeviceDiagnosticsAndStatus here; being virtual, a derived
        /// family can point it elsewhere.
        /// </summary>
        internal virtual Properties.ICompound CompoundOfUpdateActiveSyncFlag
        {
            get { return Device.ParameterSetChannels.Get<Properties.ICompound>("Local_Device_Status/DiagnosticsAndStatus"); }
        }
        
        #endregion

        #region Constructor

        public PacDeviceAction(Device device, string text)
            : base(device, text)
        {
        }
        public PacDeviceAction(string dummyText)
            : base(dummyText)
        {
        }

        #endregion

        /// <summary>
        /// Maps slot 1 and slot 2 to fixed bit offsets. Any other index, including 0, throws
        /// instead of returning a default.
        /// </summary>
        internal virtual int GetBitOffsetOfUpdateActiveSyncFlag(int indexOfUpdatedSlot)
        {
            switch (indexOfUpdatedSlot)
            {
                case 1:
                    return 18;

                case 2:
                    return 21;

                default:
                    throw new Exception(indexOfUpdatedSlot + " is an invalid slot index!");
            }
        }

        /// <summary>
        /// Validate device module configuration. Shall be overridden in derived classes.
        /// </summary>
        /// <returns>true if module configuration is valid; false otherwise.</returns>
        protected internal virtual bool ValidateModuleConfiguration(string deviceVersion = null)
        {
            // The base accepts every configuration; overrides supply the real check.
            return true;
        }

        /// <summary>
        /// The base reports no slots, so PacDeviceValidation compares no modules and
        /// CheckProfinetSlotModulesValidation finds no mismatch unless a family overrides this.
        /// </summary>
        protected internal virtual Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            return new Dictionary<int, SlotInfo>();
        }

        /// <summary>
        /// convenient method for showing an "Setting path" dialog, until we find a better location for this. Will also
        /// default the status to IsCancelled, which will be cleared once everything is ok.
        /// </summary>
        /// <param name="filterType"> Used in the "Setting path" dialog e.g. (File bowser) -> *.Zip (*.Zip)</param>
        /// <param name="selectedPath">this will prefill the path with the selected path</param>
        /// <param name="filePath">Gets the selected file path</param>
        /// <param name="defaultExtension"> defaults to bin, but can be overridden</param>
        /// <param name="filter"> there is a default that should be suitable for all devices</param>
        /// <returns></returns>
        protected bool SelectUpdateFile(string filterType, string selectedPath, out string filePath, string defaultExtension = "bin", string filter = " (*.bin) | *.bin")
        {
                    // The filter is filterType followed by filter, for example "Firmware" + "
                    // (*.bin) | *.bin". DefaultExt is what the dialog appends when the user types
                    // a name without an extension.
                    var dlgOpenFile = new FileDialogOptions
                {
                        Title = PMC.Properties.Resource.TitleOpenFile,
                    DefaultExt = defaultExtension,
                        Filter = filterType + filter
                };

                    // The initial directory is set only when ValidatePath gives back a non-empty
                    // path; otherwise the dialog keeps its own default.
                    var path = FeedbackHandler.ValidatePath(selectedPath);
                    if (path.IsNotNullOrEmpty())
            {
                        dlgOpenFile.InitialDirectory = path;
            }

                    // Any result other than OK counts as cancelled: Status.IsCancelled is set and
                    // the method returns false. On OK the status is left untouched.
                    if (FeedbackHandler.ShowOpenFileDialog(dlgOpenFile, out filePath) != DialogResult.OK)
            {
                        Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the whole compound that holds the named bit with one ReadHoldingRegisters request,
        /// converts the registers to an Int32, and lets the element extract its bit crumb. A failed
        /// read returns false, the same as a cleared bit.
        /// </summary>
        public virtual bool GetBitCrumbValue(string bitName)
        {
            // The parameter set properties are searched before the channels. A name found in
            // neither gives null, and the next line then throws.
            var compoundElement = Device.ParameterSetProperties.Get<ICompoundElement>(bitName) ?? Device.ParameterSetChannels.Get<ICompoundElement>(bitName);
            var compound = compoundElement.Compound;
            var request = Device.CommunicationChannel.CreateRequest("ReadHoldingRegisters", compound);
            Device.CommunicationChannel.Process(request);
            if (request.ActionSucceed)
            {
                var registersToConvert = ((ReadHoldingRegistersRequest)request).Data;
                // TransportValueToInt32 joins the read registers into one integer, so the crumb's
                // bit offset counts across the whole compound rather than within one register.
                var readBit = Convert.ToInt32(TransportValueConverter.TransportValueToInt32(registersToConvert));
                return compoundElement.GetBitCrumbValue(readBit) > 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Tri-state result used by CheckWriteProtection: true means protected, false means
        /// writable, and null means the state could not be read. The base always reports writable.
        /// </summary>
        protected virtual bool? IsDeviceWriteProtected()
        {
            return false;
        }

        /// <summary>
        /// Same tri-state contract, limited to one protection scope; the base again reports
        /// writable.
        /// </summary>
        protected virtual bool? IsDeviceWriteProtected(WriteProtectionScopes writeProtectionBit)
        {
            return false;
        }

        /// <summary>
        /// Ethernet devices count as internal. A device on another interface that hangs below a
        /// gateway asks the gateway's standard action, which can recurse up a chain of gateways. A
        /// device without a gateway parent also returns true.
        /// </summary>
        public override bool IsInternalNetwork()
        {
            if (this.Device.GetCommunicationType() != ComInterfaceEnum.Ethernet)
            {
                // An empty ObjectId means there is no gateway parent.
                if (Device.Handle.GatewayParentId != new ObjectId())
                {
                    return Device.Handle.GetGatewayParent().GetBody<Device>().GetStandardDeviceAction().IsInternalNetwork();
                }
            }
            return true;
        }

        /// <summary>
        /// Turns the tri-state of IsDeviceWriteProtected into a status. Protected gives
        /// FirmwareWriteProtectionError and unreadable gives NetworkBrokenError; both return false,
        /// so a caller only needs to check the result.
        /// </summary>
        public bool CheckWriteProtection()
        {
            bool? isWriteProtected = IsDeviceWriteProtected();

            if (isWriteProtected == true)
            {
                Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return false;
            }

            // A null result is reported as a broken network, not as protection.
            if (isWriteProtected == null)
            {
                Status.SetError<DeviceActionError.NetworkBrokenError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Scoped variant of CheckWriteProtection with the same mapping of true and null to errors.
        /// </summary>
        public bool CheckWriteProtection(WriteProtectionScopes writeProtectionBit)
        {
            var isWriteProtected = IsDeviceWriteProtected(writeProtectionBit);
            if (isWriteProtected == true)
            {
                Status.SetError<DeviceActionError.FirmwareWriteProtectionError>();
                return false;
            }

            if (isWriteProtected == null)
            {
                Status.SetError<DeviceActionError.NetworkBrokenError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks the parameter that holds the SNTP setting for the device type and reads it. For
        /// two types the setting is a bit in a flags compound (mode 1); for all others it is a
        /// plain property value (mode 0).
        /// </summary>
        public bool CheckSNTPMode()
        {
            string SNTPparamerter = "LP_SNTP_CLIENT_MODE";
            // LP_SNTP_CLIENT_MODE stays the parameter for every type not listed below.
            if (Device.Handle.TypeId == TypeId.COM100 || Device.Handle.TypeId == TypeId.COM800)
            {
                SNTPparamerter = "BDS_SNTP_MODE";
            }
            else if (Device.Handle.TypeId == TypeId.CDC)
            {
                SNTPparamerter = "PARAM_SNTP_MODE";
            }
            else if (Device.Handle.TypeId == TypeId.Sentron3WL10 || Device.Handle.TypeId == TypeId.Sentron3VA27)
            {
                // The flags types return here with mode 1, so they never reach the mode 0 call.
                SNTPparamerter = "ETU_COM_MODBUS_TCP_FLAGS";
                return GetDeviceResponse(SNTPparamerter, 1);
            }

            return GetDeviceResponse(SNTPparamerter, 0);
        }

        /// <summary>
        /// True when the SNTP value read from the device is zero: in mode 1 the bit at offset 8 of
        /// the compound, in mode 0 the whole property value. A failed read, or a mode other than 0
        /// or 1, gives false.
        /// </summary>
        protected bool GetDeviceResponse(string SNTPmode, int mode)
        {
            ushort[] responseValue;
            bool returnValue = false;
            if (mode == 1)
            {
                // The shadow of the compound is used, so reading the device does not alter the
                // project's own value.
                var compound = Device.ParameterSetProperties.Get(SNTPmode).GetShadow<ICompound>();
                // The child at bit offset 8 is resolved before the read; only its position is
                // needed.
                var checkBit = compound.GetChildAtBitOffset(8);
                if (!ReceiveFromDevice(compound, out responseValue))
                {
                    return false;
                }
                // The registers are joined in swapped order before the bit is extracted. A bit
                // value of 0 gives true.
                returnValue = checkBit.GetBitCrumbValue(TransportValueConverter.TransportValueToInt32_RegistersSwaped(responseValue)) == 0;
            }
            else if (mode == 0)
            {
                var deviceProperty = Device.ParameterSetProperties.Get(SNTPmode).GetShadow<IDeviceProperty>();
                if (!ReceiveFromDevice(deviceProperty, out responseValue))
                {
                    return false;
                }

                // The read words are stored in the shadow property so that its Value can decode
                // them; the project property is not touched.
                deviceProperty.TransportValue = responseValue;
                if (Convert.ToInt16(deviceProperty.Value.Value) == 0)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Initializes the interface to be used for communication. 
        /// In case of STEP7 connction we need first to set it here.
        /// </summary>
        protected void SetDeviceInterfaceFromProfinet(string originalIpAddress, string prefix, string pluggedModule)
        {
            // Acts only when the device's configured host address is no longer originalIpAddress.
            // It then finds out which interface still carries that address and, if the plugged
            // module holds the value 4 (ProfinetModule), selects that interface.
            if (Device.GetEthernetInterface().HostAddress.ToStorageString() != originalIpAddress)
            {
                if (Device.ParameterSetProperties.Get<IProperty>(prefix + "_IPAddress").Value.ToString() == originalIpAddress)
                {
                    // The string "4" equals (int)ModuleTypeEnum.ProfinetModule as text.
                    if (Device.ParameterSetProperties.Get<IProperty>(pluggedModule).Value.ToString() == "4")
                    {
                        Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValueRaw((int)Properties.DeviceInterfaceEnum.ETHERNET_PROFINET);
                    }
                }
                else if (Device.ParameterSetProperties.Get<IProperty>("IPAddress").Value.ToString() == originalIpAddress)
                {

                    // Same module check when the original address is the device's own IPAddress;
                    // this selects the device's Ethernet interface instead.
                    if (Device.ParameterSetProperties.Get<IProperty>(pluggedModule).Value.ToString() == "4")
                    {
                        Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").SetValueRaw((int)Properties.DeviceInterfaceEnum.ETHERNET_PAC);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the Engineering Interface if it is different to the default caused by profinet connection. And edit the question in the ValidationQuestion.
        /// For the devices without ProfinetDevice Module.
        /// </summary>
        /// <param name="question">The deviceActions's validation question, a new output parameter should be added in it.</param>
        protected void CheckDeviceEthernetInterface(DeviceValidationQuestion question, out int newDeviceInterface)
        {
            // -1 means no interface change is proposed; AskForConfigUpdate uses the same sentinel.
            newDeviceInterface = -1;
            // Outside Step7 projects a PROFINET engineering interface is proposed back to the
            // device's own Ethernet, and the difference is recorded in the question.
            if (!Device.Project.IsStep7Project && Device.Handle.Communication.DeviceInterface == ((int)Properties.DeviceInterfaceEnum.ETHERNET_PROFINET))
            {
                newDeviceInterface = (int)Properties.DeviceInterfaceEnum.ETHERNET_PAC;
                question.CheckDifference(newDeviceInterface, "DeviceInterface");
            }
        }

        /// <summary>
        /// Suffix appended to the slot prefix, for example "Slot1" gives
        /// "Slot1_PROFINET_IPAddress". Overrides can rename it.
        /// </summary>
        protected virtual string GetProfinetModuleIPAddressPropertyName()
        {
            return "_PROFINET_IPAddress";
        }

        /// <summary>
        /// Checks the Engineering Interface if it is different to the default caused by profinet connection. And edit the question in the ValidationQuestion.
        /// For the devices with ProfinetDevice Module.
        /// </summary>
        /// <param name="question">The deviceActions's validation question, a new output parameter should be added in it.</param>
        /// <param name="prefix">the keyword in the devices' parameterset. Usually "Device1_Slot1"/"Slot1" for Sentron3/PAC. </param>
        protected bool CheckModuleDeviceEthernetInterface(ProfinetModuleCapableDeviceValidationQuestion question, string prefix,
            out int deviceInterface, string compoundName = "_ProfinetData")
        {
            // Returns false only when one of the two reads fails. Otherwise deviceInterface holds
            // the proposed interface, or -1 when none is proposed.
            deviceInterface = -1;
            ushort[] responseValue;
            // The device's own IP address is read through a shadow, so the project value stays as
            // configured.
            IDeviceProperty deviceIP = Device.ParameterSetProperties.Get("IPAddress").GetShadow<IDeviceProperty>();
            if (!ReceiveFromDevice(deviceIP, out responseValue))
            {
                return false;
            }
            deviceIP.TransportValue = responseValue;
            var HMIIPaddress = deviceIP.Value.ToIPAddress();


            var moduleData = Device.ParameterSetProperties.Get<ICompound>(prefix + compoundName);
            if (!ReceiveFromDevice(moduleData, out responseValue))
            {
                return false;
            }

            // The module compound is read as bytes, and the IP address is cut out at the crumb's
            // ByteOffset and ByteCount; four bytes give an IPv4 address.
            var moduleDataArray = TransportValueConverter.TransportValueToCrumbs(responseValue);
            var deviceIPCrumbs = Device.ParameterSetProperties.Get<ICompoundElement>(prefix + GetProfinetModuleIPAddressPropertyName());
            var deviceIPaddress = new System.Net.IPAddress(moduleDataArray.ToArray(deviceIPCrumbs.ByteOffset, deviceIPCrumbs.ByteCount));

            // Both addresses read from the device are compared with the host address the project
            // uses to connect. The outcome of the two comparisons selects one of the three
            // branches below.
            var isPROFINETModuleAndHMISameIp = HMIIPaddress.Equals(Device.Handle.Communication.Tcp.HostAddress.IpAddress);
            var isProfinetAddrInputSame = deviceIPaddress.Equals(Device.Handle.Communication.Tcp.HostAddress.IpAddress);

            //for old PAC4200 for whom profinetDevice module exists. 
            //For them, before the current firmware version is upgraded to the new version,the HMI will always detect "connected to PROFINET Device Module"
            //It will only switch to "connected to device Module" when the _PROFINET_COMMAND -> PROFINET_IP_SET command is sent.
            if (isPROFINETModuleAndHMISameIp && isProfinetAddrInputSame) //otherwise, Profinet module set different Ip from HMI.
            {
                // When both match, BDS devices are switched to the device interface. Other types
                // only get the interface warning, and only while m_DontValidateOnIPCollision is
                // true.
                if (Device is BDS.BDSDevice)
                {
                    question.CheckDifference((int)Properties.DeviceInterfaceEnum.ETHERNET_PAC, "DeviceInterface");
                    deviceInterface = (int)Properties.DeviceInterfaceEnum.ETHERNET_PAC;
                }
                else
                {
                    if (m_DontValidateOnIPCollision)
                        question.AddDeviceInterfaceWarning(this.Device.Handle.Communication.Tcp.HostAddress.IpAddress, HMIIPaddress, deviceIPaddress);
                   
                }
            }
            else if (!isPROFINETModuleAndHMISameIp && !isProfinetAddrInputSame)
            {
                // When neither address matches the configured host address, no interface can be
                // chosen, so only the warning with all three addresses is added.
                question.AddDeviceInterfaceWarning(this.Device.Handle.Communication.Tcp.HostAddress.IpAddress, HMIIPaddress, deviceIPaddress);

            }
            else
            {
                // Exactly one address matches. The current interface is switched only when the
                // matching address belongs to the other interface. Any other interface value
                // leaves deviceInterface at -1.
                switch (this.Device.Handle.Communication.DeviceInterface)
                {
                    case (int)Properties.DeviceInterfaceEnum.ETHERNET_PROFINET:
                        if (isPROFINETModuleAndHMISameIp)
                        {
                            question.CheckDifference((int)Properties.DeviceInterfaceEnum.ETHERNET_PAC, "DeviceInterface");
                            deviceInterface = (int)Properties.DeviceInterfaceEnum.ETHERNET_PAC;
                        }
                        break;
                    case (int)Properties.DeviceInterfaceEnum.ETHERNET_PAC:
                        if (isProfinetAddrInputSame)
                        {
                            question.CheckDifference((int)Properties.DeviceInterfaceEnum.ETHERNET_PROFINET, "DeviceInterface");
                            deviceInterface = (int)Properties.DeviceInterfaceEnum.ETHERNET_PROFINET;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Rounds up to 64-byte blocks. For example 130 bytes gives 130 / 64 = 2 with remainder 2,
        /// so 3 blocks; 128 bytes gives exactly 2; 0 bytes gives 0.
        /// </summary>
        protected static ushort GetNumberOfLpDataBlocks(int fileLength)
        {
            ushort dec = 0;
            // The remainder adds the block that holds the partial tail.
            if (fileLength % 64 > 0)
            {
                dec = 1;
            }

            return (ushort)((fileLength / 64) + dec);
        }

        /// <summary>
        /// Builds one 35-word transfer block: word 0 is the block index, word 1 the block count,
        /// word 2 the payload byte count, and words 3 to 34 hold up to 64 bytes as big-endian
        /// pairs. Unused words stay zero.
        /// </summary>
        protected static ushort[] CreateLpDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] langBin)
        {
            // 3 header words plus 32 data words give room for exactly the 64 bytes that
            // GetNumberOfLpDataBlocks assumes per block.
            ushort[] innerBlockData = new ushort[35];
            bool lastBlock = false;
            if (currentBlockNum == (numberOfBlocks - 1))
            {
                lastBlock = true;
            }
            innerBlockData[0] = currentBlockNum;
            innerBlockData[1] = numberOfBlocks;

            // Payload is what remains after langBinOffset, capped at 64. The caller advances the
            // offset by 64 per block, so only the last block can be shorter.
            var currentDataLength = langBin.Length - langBinOffset;
            if (currentDataLength > 64)
            {
                currentDataLength = 64;
            }

            innerBlockData[2] = (ushort)currentDataLength;
            // Blocks before the last always carry 64 bytes, an even count, so every word takes two
            // bytes.
            if (!lastBlock)
            {
                for (int i = 0, j = 3; j < innerBlockData.Length && i < currentDataLength; j++, i += 2)
                {
                    var offset = langBinOffset + i;
                    innerBlockData[j] = (ushort)((langBin[offset] * 256) + (langBin[offset + 1]));
                }
            }
            else
            {
                // In the last block an odd byte count leaves a single byte at the end. For
                // example, with 129 bytes the last block has 1 byte at offset 128, and it becomes
                // high byte 0x.. with low byte 0, after which the loop stops.
                for (int i = 0, j = 3; j < innerBlockData.Length && i < currentDataLength; j++, i += 2)
                {
                    if (currentDataLength % 2 != 0)
                    {
                        // Two or more bytes remain, so a full pair can be read without running
                        // past the array.
                        if ((currentDataLength - i) > 1)
                        {
                            var offset = langBinOffset + i;
                            innerBlockData[j] = (ushort)((langBin[offset] * 256) | (langBin[offset + 1]));
                        }
                        else
                        {
                            var offset = langBinOffset + i;
                            innerBlockData[j] = (ushort)((langBin[offset] * 256) | 0);
                            break;
                        }

                    }
                    else
                    {
                        var offset = langBinOffset + i;
                        innerBlockData[j] = (ushort)((langBin[offset] * 256) | (langBin[offset + 1]));
                    }


                }
            }


            return innerBlockData;
        }

        /// <summary>
        /// Rounds up to 239-byte blocks. For example 500 bytes gives 2 with remainder 22, so 3
        /// blocks.
        /// </summary>
        protected static ushort GetNumberOfFwBlDataBlocks(int fileLength)
        {
            ushort dec = 0;
            if (fileLength % 239 > 0)
            {
                dec = 1;
            }

            return (ushort)((fileLength / 239) + dec);
        }

        /// <summary>
        /// Builds one 122-word firmware or bootloader block: index and count in words 0 and 1, then
        /// the payload byte count in the high byte of word 2 with the first payload byte in its low
        /// byte, then the remaining bytes as big-endian pairs.
        /// </summary>
        protected static ushort[] CreateFwBlDataBlock(ushort numberOfBlocks, ushort currentBlockNum, int langBinOffset, byte[] firmBin)
        {
            // Word 2 carries 1 payload byte and words 3 to 121 carry 119 × 2 = 238, so one block
            // holds the 239 bytes that GetNumberOfFwBlDataBlocks counts.
            ushort[] innerBlockData = new ushort[122];
            bool lastBlock = false;
            if (currentBlockNum == (numberOfBlocks - 1))
            {
                lastBlock = true;
            }
            innerBlockData[0] = currentBlockNum;
            innerBlockData[1] = numberOfBlocks;

            var currentDataLength = firmBin.Length - langBinOffset;
            if (currentDataLength > 239)
            {
                currentDataLength = 239;
            }

            // The count fits in the high byte because it is capped at 239. For example, a full
            // block whose first byte is 0x12 gives 239 × 256 + 0x12.
            innerBlockData[2] = (ushort)((currentDataLength * 256) + (firmBin[langBinOffset]));
            if (!lastBlock)
            {
                // Pairs start at payload byte 1 because byte 0 already sits in word 2. A full
                // block of 239 leaves 238 bytes, an even count.
                for (int i = 1, j = 3; j < innerBlockData.Length && i < currentDataLength; j++, i += 2)
                {
                    var offset = langBinOffset + i;
                    innerBlockData[j] = (ushort)((firmBin[offset] * 256) | (firmBin[offset + 1]));
                }
            }
            else
            {
                // In the last block the pairing after byte 0 decides the parity. An odd total
                // leaves an even rest, which pairs completely; an even total leaves one lone byte
                // at the end.
                for (int i = 1, j = 3; j < innerBlockData.Length && i < currentDataLength; j++, i += 2)
                {
                    // An odd total, for example 5 bytes, pairs bytes 1 and 2, then bytes 3 and 4,
                    // and ends.
                    if (currentDataLength % 2 != 0)
                    {
                        var offset = langBinOffset + i;
                        innerBlockData[j] = (ushort)((firmBin[offset] * 256) | (firmBin[offset + 1]));
                    }
                    else
                    {
                        // An even total, for example 4 bytes, pairs bytes 1 and 2, then puts byte
                        // 3 alone with a zero low byte and stops.
                        if ((currentDataLength - i) > 1)
                        {
                            var offset = langBinOffset + i;
                            innerBlockData[j] = (ushort)((firmBin[offset] * 256) | (firmBin[offset + 1]));
                        }
                        else
                        {
                            var offset = langBinOffset + i;
                            innerBlockData[j] = (ushort)((firmBin[offset] * 256) | 0);
                            break;
                        }
                    }
                }
            }

            return innerBlockData;
        }

        /// <summary>
        /// Reads the bootloader version from identification data. It needs more than 16 bytes;
        /// shorter data gives PmcVersion.Invalid.
        /// </summary>
        protected static PmcVersion GetBlVersionFromDeviceIdentification(byte[] data)
        {
            if (data.Length > 16)
            {
                // A byte below 32 at index 14 is not a printable character, so the version is
                // taken as binary, starting at index 13.
                if (data[14] < 32)
                {
                    return new PmcVersion(data, 13);
                }
                else
                {
                    // Otherwise bytes 13 to 16 are text: one letter, then three digits turned into
                    // numbers by subtracting 48 (ASCII '0'), so '1','2','3' become 1, 2, 3.
                    var f = Encoding.ASCII.GetChars(data, 13, 1)[0];
                    var n1 = (byte)(data[14] - 48);
                    var n2 = (byte)(data[15] - 48);
                    var n3 = (byte)(data[16] - 48);
                    return new PmcVersion(f, n1, n2, n3);
                }
            }
            else
            {
                return PmcVersion.Invalid;
            }
        }

        /// <summary>
        /// Checks whether the given module bit is set in the device diagnostics and status.
        /// </summary>
        /// <param name="moduleCheckAddress">the bit inside the diagnostics and status compound.</param>
        /// <returns>true if the bit read from the device is 1</returns>
        protected bool IsModulePresent(ICompoundElement moduleCheckAddress)
        {
            ushort[] responseValue;
            if (!ReceiveFromDevice(DeviceDiagnosticsAndStatus, out responseValue))
            {
                return false;
            }
            var deviceValue = TransportValueConverter.TransportValueToInt32(responseValue);
            return moduleCheckAddress.GetBitCrumbValue(deviceValue) == 1;

        }

        /// <summary>
        /// Matches the order number exactly, so case, spacing or any other suffix gives Unknown.
        /// </summary>
        protected static ModuleTypeEnum GetPluggedModule(IMData imData)
        {
            if (imData.OrderID == MLFB_RS485MODULE)
            {
                return ModuleTypeEnum.Rs485Module;
            }
            if (imData.OrderID == MLFB_PROFIBUSMODULE || imData.OrderID == MLFB_PROFIBUSMODULE_V4_0)
            {
                return ModuleTypeEnum.ProfibusModule;
            }
            if (imData.OrderID == MLFB_DIDOMODULE)
            {
                return ModuleTypeEnum.Didomodul;
            }
            if (imData.OrderID == MLFB_PROFINETMODULE || imData.OrderID == MLFB_PROFINETMODULE_V1_1 || imData.OrderID == MLFB_PROFINETMODULE_V1_2)
            {
                return ModuleTypeEnum.ProfinetModule;
            }
            if (imData.OrderID == MLFB_NEUTRAL_CONDUCTOR)
            {
                return ModuleTypeEnum.NConductorModule;
            }
            // Unknown is kept distinct from None, which GetSlotOccupancy uses for an empty slot.
            return ModuleTypeEnum.Unknown;
        }

        /// <summary>
        /// Turns a device identification response into three strings: entries 0 and 1 as ASCII, and
        /// entry 2, the I&amp;M 0 record, decoded by layout. Responses with two or fewer entries
        /// give null, and entries after the third are ignored.
        /// </summary>
        protected static string[] ConvertDeviceIdentification(IModbusResponseWithData<IList<byte[]>> response)
        {
            // All three entries are needed, so a response of two or fewer gives null.
            if (response.Result.Count > 2)
            {
                int i = 0;
                string[] info = new string[3];
                foreach (byte[] result in response.Result)
                {
                    // A byte below 32 at index 4 marks a binary version field inside the record.
                    // Records longer than 26 bytes carry three text-and-version groups; records
                    // longer than 16 bytes carry two.
                    if (i == 2) //IM0
                    {
                        if (result.Length > 26 && result[4] < 32)
                        {
                            string strPart1 = System.Text.Encoding.ASCII.GetString(result, 0, 3); //"6SL"
                            string strPart2 = PmcVersion.GetRawPmcVersionString(result, 3);
                            string strPart3 = System.Text.Encoding.ASCII.GetString(result, 7, 6); //"7100-2"
                            var strPart4 = PmcVersion.GetRawPmcVersionString(result, 13);//".D02.D"
                            var strPart5 = System.Text.Encoding.ASCII.GetString(result, 17, 6); //"7100-2"
                            var strPart6 = PmcVersion.GetRawPmcVersionString(result, 23);//".D02.E"
                            info[i] = strPart1 + strPart2 + strPart3 + strPart4 + strPart5 + strPart6;
                        }
                        else if (result.Length > 16 && result[4] < 32)
                        {
                            string strPart1 = System.Text.Encoding.ASCII.GetString(result, 0, 3); //"6SL"
                            string strPart2 = PmcVersion.GetRawPmcVersionString(result, 3);
                            string strPart3 = System.Text.Encoding.ASCII.GetString(result, 7, 6); //"7100-2"
                            var strPart4 = PmcVersion.GetRawPmcVersionString(result, 13);       //".D02.D"
                            info[i] = strPart1 + strPart2 + strPart3 + strPart4;
                        }
                        else
                        {
                            // A record without binary version fields, or one too short for them,
                            // is taken as plain ASCII.
                            info[i] = System.Text.Encoding.ASCII.GetString(result);
                        }

                    }
                    else if (i <= 2)
                    {
                        info[i] = System.Text.Encoding.ASCII.GetString(result);
                    }
                    else
                    {
                        // Entries after index 2 end the loop, so the result always has exactly
                        // three slots.
                        break;
                    }
                    i++;
                }
                return info;
            }
            // Callers must handle null for a short response.
            return null;
        }

        /// <summary>
        /// A single identification read serves as a liveness probe. It advances the progress bar
        /// when there is one, copies the call state into Status, and succeeds only on Finished.
        /// </summary>
        protected bool PingDevice()
        {
            var response = Master.ReadDeviceIdentification(0, 0);
            if (ProgressBarDialog != null)
            {
                ProgressBarDialog.PerformStep();
            }
            Status.SetFromCallStateEnum(response.CallState);
            // A broken network over flexible access closes the S7Dos communication, so the next
            // ping starts from a closed connection.
            if (response.CallState == CallStateEnum.NetworkBroken && Master is FlexibleAccessMaster)
            {
                ((FlexibleAccessMaster)Master).CloseS7DosCommunication();
            }
            return response.CallState == CallStateEnum.Finished;
        }

        /// <summary>
        /// ProgressBarDialog is used without a null check, so it must exist before this is called.
        /// The fixed 2000 ms sleep runs before the repeated pings.
        /// </summary>
        internal bool WaitForDeviceToReboot(int timeout = 90000)
        {
            //start waiting for device to reboot
            ProgressBarDialog.SetCurrentProgress(5, PMC.Properties.Resource.ActUpdDev_RebootDev);
            //wait 2 sec until device has rebooted
            System.Threading.Thread.Sleep(2000);
            // PingDevice is handed to PingWithFunction as the probe, and the timeout is passed
            // through unchanged.
            return PingWithFunction(PingDevice, 5, 100, timeout, 500);
        }

        /// <summary>
        /// Returns the call state of the identification read. On Finished, deviceType is entry 1 of
        /// the response with zero bytes removed; otherwise it is empty and the I&amp;M 0 data is
        /// IMData.NullData.
        /// </summary>
        protected CallStateEnum GetDeviceType(out string deviceType, out IMData deviceIm0Data)
        {
            var response = Master.ReadDeviceIdentification(0, 0);
            if (ProgressBarDialog != null) ProgressBarDialog.PerformStep();
            var state = response.CallState;
            if (CallStateEnum.Finished == state)
            {
                //retrieve the device name from response
                deviceType = Encoding.ASCII.GetString(response.Result[1].Where(x => x != 0).ToArray()); //"SENTRON PAC3100"
                //retrieve the im0 data from the device directly
                deviceIm0Data = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
                if (null != ProgressBarDialog)
                {
                    ProgressBarDialog.PerformStep();
                }
            }
            else
            {
                // Empty type and null data let callers such as CheckDeviceType rely on the call
                // state alone.
                deviceType = "";
                deviceIm0Data = IMData.NullData;
            }
            return state;
        }

        /// <summary>
        /// checks the plugged module of a slot against the configuration
        /// </summary>
        protected void CheckSlotConfiguration(DeviceValidationQuestion question, Properties.IProperty pluggedModule, SlotInfo slotInfo)
        {
            // Records a difference when the slot's property value is not the module type read from
            // the device.
            question.CheckDifference((int)slotInfo.ModuleType, pluggedModule.Name);
        }

        /// <summary>
        /// checks for firmware mismatch
        /// </summary>
        protected virtual bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question)
        {
            // With the feature toggle active, every firmware is accepted and no firmware
            // difference is recorded.
            if (FeatureToggle.SkipFWCheck.IsActive)
            {
                return true;
            }

            Item dropDownCollectionItem;
            // Without a FirmwareList drop-down, the version is only compared with the project
            // below.
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("FirmwareList", out dropDownCollectionItem))
            {
                var firmwareDropDowns = (DropDownCollection)dropDownCollectionItem;
                // A version found in the list is known and falls through to the difference check.
                // Only unknown versions go through the firmware checker.
                if (firmwareDropDowns.FindItemByValueMember(currentFwVersion) == null)
                {
                    //only if the watch dog does not come into action, device firmware if fully supported
                    var firmwareChecker = (this.Device as IPacFirmwareCheckerProvider)?.FirmwareChecker;
                    if (firmwareChecker != null)
                    {
                        Version version;
                        // An unknown version that doesn't parse as a Version, or that is newer in
                        // neither major nor minor, also falls through to the difference check.
                        if (Version.TryParse(currentFwVersion, out version))
                        {
                            var knownFirmwareVersions  = GetKnownFirmwareVersions(firmwareDropDowns);
                            // A newer major than any known version is rejected as unsupported
                            // firmware.
                            if (firmwareChecker.IsNewerInMajor(version, knownFirmwareVersions))
                            {
                                Status.SetError<DeviceActionError.UnsupportedFirmwareError>();
                                return false;
                            }
                            else if (firmwareChecker.IsNewerInMinor(version, knownFirmwareVersions))
                            {
                                // A newer minor asks the user, unless the dialog was set to be
                                // ignored or the device is online (EditStatus Synchron); either of
                                // those counts as OK.
                                var ignoreDialog = KernelSettings.Default.DialogsToIgnore.Contains(DialogId.PacFirmwareMinorCheck);
                                var isOnline = Device.EditStatus == EditStatusEnum.Synchron;
                                // The condition of the conditional is ignoreDialog || isOnline, so
                                // the dialog is shown only when both are false.
                                if ((ignoreDialog || isOnline ? DialogResult.OK : CheckboxDialog.Show(PMC.Properties.Resource.FirmwareChecker_DialogTextQuestion_CAT_MESSAGE, PMC.Properties.Resource.FirmwareChecker_DialogTextSetting, ref ignoreDialog,
                                    PMC.Properties.Resource.Warning, true)) == DialogResult.Cancel)
                                {
                                    // Cancel stops the action, and the ignore choice is not
                                    // stored, so the question returns next time.
                                    Status.IsCancelled = true;
                                    return false;
                                }
                                else
                                {
                                    // The ignore choice is saved only after an OK answer.
                                    if (ignoreDialog)
                                    {
                                        KernelSettings.Default.DialogsToIgnore.Set(DialogId.PacFirmwareMinorCheck, new DialogState(DialogResult.OK));
                                    }

                                    //use the newest version in "Firmware" properties, which will be used later when setting firmware
                                    //If the user click cancel, the "PacFirmwareMinorCheck" dialogue will not be marked to OK, and the HMI shows dialogue again when attempting to upload/download again.
                                    var newestKnownVersion = firmwareChecker.GetNewestInMajor(version, knownFirmwareVersions);
                                    // The project gets the newest known version of the same major,
                                    // for example 3.4 when 3.5 is read and 3.4 is the newest
                                    // listed 3.x. Because of m_UseCustomFirmware,
                                    // SetFirmwareAndVariant later keeps this value instead of the
                                    // device's.
                                    Device.ParameterSetProperties.Get<IProperty>("Firmware")?.SetValue(newestKnownVersion);

                                    //Set m_UseCustomFirmware flag. It will be used later for setting custom firmware
                                    m_UseCustomFirmware = true;
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        //If WatchDog is not here, the HMI should not support EscalationChecker and thus not open upgrading
                        Status.SetError<DeviceActionError.UnknownFirmwareError>();
                        return false;
                    }
                }
            }

            // question may be null, in which case no difference is recorded.
            if (question != null)
            {
                question.CheckDifference(currentFwVersion, "Firmware");
            }
            return true;
        }

        /// <summary>
        /// Each ValueMember of the drop-down must parse as a System.Version, which needs at least
        /// two parts such as "3.2"; any other string throws here.
        /// </summary>
        private List<Version> GetKnownFirmwareVersions(DropDownCollection dropDownCollection)
        {
            var knownVersion = new List<Version>(dropDownCollection.Items.Count);
            foreach (DropDownListItem item in dropDownCollection.Items.GetAllItems().Cast<DropDownListItem>())
            {
                knownVersion.Add(new Version(item.ValueMember));
            }

            return knownVersion;
        }

        /// <summary>
        /// checks for MLFB mismatch
        /// </summary>
        protected virtual bool CheckVariant(string orderId, DeviceValidationQuestion question = null)
        {
            // Without a VariantList drop-down every order number is accepted.
            Item dropDownCollectionItem;
            if (Device.ParameterSet.DictionaryDropDown.TryGetValue("VariantList", out dropDownCollectionItem))
            {
                var variantDropDowns = (DropDownCollection)dropDownCollectionItem;
                var variant = variantDropDowns.FindItemByValueMember(orderId);
                // An order number missing from the list, or hidden in it, is rejected, logged and
                // reported as UnknownMlfbError.
                if (variant == null || variant.Hidden)
                {
                    s_Logger.ErrorFormat("Unknown MLFB number: {0}", orderId);
                    Status.SetError<DeviceActionError.UnknownMlfbError>();
                    return false;
                }
            }
            // The variant difference is recorded for every device type except PAC3100Device.
            if (question != null && !(Device is PAC3100.PAC3100Device))
            {
                question.CheckDifference(orderId, "Variant");
            }
            return true;
        }

        /// <summary>
        /// The variant is checked first, so an unknown order number stops validation before any
        /// firmware dialog appears.
        /// </summary>
        protected bool CheckFirmwareAndVariant(DeviceValidationQuestion question, IMData deviceIm0Data)
        {
            if (!CheckVariant(deviceIm0Data.OrderID, question))
            {
                return false;
            }

            //build the full firmware version string with major and minor
            string currentFwVersion = deviceIm0Data.SoftwareRevision.Function + "." + deviceIm0Data.SoftwareRevision.Revision;
            if (!CheckFirmware(currentFwVersion, question))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the type string from the identification read exactly, case included. A failed
        /// read copies its call state into Status; a different type sets DeviceChangedError.
        /// </summary>
        protected bool CheckDeviceType(string expectedType, out IMData deviceIm0Data)
        {
            string devType;
            var state = GetDeviceType(out devType, out deviceIm0Data);
            if (state != CallStateEnum.Finished)
            {
                Status.SetFromCallStateEnum(state);
                return false;
            }
            else if (devType != expectedType)
            {
                Status.SetError<DeviceActionError.DeviceChangedError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The modules found in the slots by the last device validation of a family that checks them; read from the
        /// device when none has been.
        /// </summary>
        protected internal Dictionary<int, SlotInfo> SlotInfos
        {
            // Read lazily from the device on first use, then cached until set again.
            get { return m_SlotInfos ?? (m_SlotInfos = GetSlotOccupancy()); }
            set { m_SlotInfos = value; }
        }

        /// <summary>
        /// Null until the first read or assignment; assigning null makes the next get read the
        /// device again.
        /// </summary>
        private Dictionary<int, SlotInfo> m_SlotInfos;

        /// <summary>
        /// Standard validation of a PAC family: the device type, then the checks of
        /// PacDeviceValidation(IMData, bool).
        /// </summary>
        protected bool PacDeviceValidation(string deviceTypeName, bool checkSlots)
        {
            IMData deviceIm0Data;
            // deviceIm0Data from the identification read is passed on, so the validation below
            // does not read it again.
            if (!CheckDeviceType(deviceTypeName, out deviceIm0Data))
            {
                return false;
            }
            return PacDeviceValidation(deviceIm0Data, checkSlots);
        }

        /// <summary>
        /// Firmware and variant, the order number, with checkSlots the modules of the slots, then
        /// the differences from the project. Returns false to stop the action, setting IsCancelled
        /// where the user or a disallowed difference stops it.
        /// </summary>
        protected bool PacDeviceValidation(IMData deviceIm0Data, bool checkSlots)
        {
            // The question collects every difference between device and project through all the
            // checks below.
            var question = new DeviceValidationQuestion(Device.Text, Text, Device.ParameterSetProperties);
            if (!CheckFirmwareAndVariant(question, deviceIm0Data))
            {
                return false;
            }
            // VerifyAction decides on the device's order and serial numbers; a refusal cancels the
            // action instead of reporting an error.
            if (!VerifyAction(deviceIm0Data.OrderID, deviceIm0Data.SerialNumber))
            {
                Status.IsCancelled = true;
                return false;
            }

            Dictionary<int, SlotInfo> slotInfos = null;
            if (checkSlots)
            {
                // The slots are read fresh here and stored in the SlotInfos cache for later steps.
                // Without checkSlots, slotInfos stays null.
                slotInfos = SlotInfos = GetSlotOccupancy();
                foreach (KeyValuePair<int, SlotInfo> slotInfo in slotInfos)
                {
                    // Slots without a Slot<n>_PluggedModule property in the project are skipped.
                    var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot" + slotInfo.Key + "_PluggedModule");
                    if (pluggedModule != null)
                    {
                        CheckSlotConfiguration(question, pluggedModule, slotInfo.Value);
                    }
                }
            }

            // When differences are not allowed for this action, the user is only shown them and
            // the action is cancelled.
            if (question.IsDifferent && !DeviceValidationDifferenceIsAllowed)
            {
                DoInMainThread(() => FeedbackHandler.Show(question.GetDifferentDenialText(), question.GetDifferences(), PmcFeedbackBoxButton.OK,
                                                          PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK));
                Status.IsCancelled = true;
                return false;
            }

            // Starts as true, so the method returns true if the assignment inside the delegate
            // does not run.
            bool askForConfigUpdate = true;
            DoInMainThread(() => askForConfigUpdate = AskForConfigUpdate(question, slotInfos, deviceIm0Data));
            return askForConfigUpdate;
        }

        /// <summary>
        /// Slot 1 to slotCount with the module each one holds, read from the modules' I&amp;M 0 data
        /// ("Slot&lt;n&gt;_" + moduleInfoName); a slot whose I&amp;M 0 can't be read or names no order
        /// number holds none.
        /// </summary>
        protected Dictionary<int, SlotInfo> GetSlotOccupancy(int slotCount, string moduleInfoName)
        {
            // One entry per slot from 1 to slotCount, whether or not the read succeeds; slotCount
            // 2 gives keys 1 and 2.
            var slotInfos = new Dictionary<int, SlotInfo>();
            for (int slot = 1; slot <= slotCount; slot++)
            {
                IDeviceProperty moduleInfo = Device.ParameterSetProperties.Get<IDeviceProperty>("Slot" + slot + "_" + moduleInfoName);
                IMData im0Data = IMData.NullData;
                ushort[] data;
                // A missing property or a failed read leaves IMData.NullData, which becomes None
                // below.
                if (moduleInfo != null && ReceiveFromDevice(moduleInfo, out data))
                {
                    // the module info's elements (the order number the module updates read) hold what was read
                    moduleInfo.TransportValue = data;
                    im0Data = IMData.Create(new Utils.Converter.BigEndianUShortArray(data));
                }
                // An empty order number counts as None as well. A non-empty but unrecognised one
                // gives Unknown.
                ModuleTypeEnum moduleType = im0Data.Equals(IMData.NullData) || im0Data.OrderID.Length == 0 ? ModuleTypeEnum.None : GetPluggedModule(im0Data);
                slotInfos.Add(slot, new SlotInfo(moduleType, im0Data));
            }
            return slotInfos;
        }

        /// <summary>
        /// Reads the modules in the slots again; slotNumber is the first slot whose module differs
        /// from the project, -1 when all match. False when the device could not be read.
        /// </summary>
        protected bool CheckProfinetSlotModulesValidation(out int slotNumber)
        {
            // Stays -1 when every slot matches its project property or has none.
            slotNumber = -1;
            Dictionary<int, SlotInfo> slotInfos = GetSlotOccupancy();
            // A critical status after the read returns false and leaves SlotInfos unchanged.
            if (Status.IsCritical)
            {
                return false;
            }
            foreach (KeyValuePair<int, SlotInfo> slotInfo in slotInfos)
            {
                var pluggedModule = Device.ParameterSetProperties.Get<IProperty>("Slot" + slotInfo.Key + "_PluggedModule");
                // Stops at the first mismatch met while going through the slots; later slots are
                // not checked.
                if (pluggedModule != null && pluggedModule.Value.ToInt() != (int)slotInfo.Value.ModuleType)
                {
                    slotNumber = slotInfo.Key;
                    break;
                }
            }
            // The new reading is cached even when a mismatch was found.
            SlotInfos = slotInfos;
            return true;
        }

        /// <summary>
        /// True when the PluggedModule drop-down has an entry for the module type whose
        /// SupportedFirmware list, split on ';' and trimmed, contains exactly deviceSWVersion. For
        /// example "4.0; 4.1" accepts "4.1" but not "4.1.0".
        /// </summary>
        protected virtual bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion)
        {
            // The indexer throws when the drop-down is missing, so every caller's device must
            // define PluggedModule.
            var pluggedModuleDropDowns = (Device.ParameterSet.DictionaryDropDown["PluggedModule"] as DropDownCollection);
            foreach (DropDownListItem pluggedModuleDropDown in pluggedModuleDropDowns.Items)
            {
            if (pluggedModuleDropDown.ValueMember == ((int)slotType).ToString())
            {
                    // The entry's value member is the module type as a number in text, for example
                    // "4" for ProfinetModule.
                    if (((DropDownListItem)pluggedModuleDropDown).SupportedFirmware.Split(';').Any(
                        versionString => deviceSWVersion == versionString.Trim()))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each counter from the form to its channel and moves the progress bar an equal
        /// share per counter. For example, four counters advance it 25 each.
        /// </summary>
        protected void SetCounters(SetCountersForm dailyWorkCounters)
        {
            // With zero counters this divides by zero in doubles and gives infinity, but the loop
            // then does not run.
            var stepSize = (Convert.ToDouble(100) / Convert.ToDouble(dailyWorkCounters.CounterCollection.Count));

            foreach (var item in dailyWorkCounters.CounterCollection)
            {
                var currentChannel = Device.ParameterSetChannels.Get<IChannel>(item.Item1.Name);

                try
                {
                    currentChannel.WriteValue(item.Item2);

                    // A write protection error stops the remaining writes, since they would be
                    // refused too.
                    if (Status.Error.Is<DeviceActionError.FirmwareWriteProtectionError>())
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one counter is logged and the loop continues with the
                    // next.
                    logger.Error(ex.Message);
                }

                ProgressBarDialog.PerformStep(stepSize);
            }

            //only switch to 100 percent if no counters could be written
            if (dailyWorkCounters.CounterCollection.Count < 1)
            {
                // With no counters the bar is moved to 100 in one step.
                ProgressBarDialog.PerformStep(100);
            }
        }

        /// <summary>
        /// update firmware version and variant (mlfb) in device project file
        /// </summary>
        /// <param name="deviceIm0Data"></param>
        protected void SetFirmwareAndVariant(IMData deviceIm0Data)
        {
            // Null I&M 0 data changes neither firmware nor variant.
            if (deviceIm0Data.IsNullObject)   //might happen with older firmware
            {
                return;
            }

            // The firmware property is left alone when the toggle skips checks, or when
            // CheckFirmware already stored the newest known version of the major.
            if (!FeatureToggle.SkipFWCheck.IsActive && !m_UseCustomFirmware)
            {
                Device.ParameterSetProperties.Get<IProperty>("Firmware").SetValue(deviceIm0Data.SoftwareRevision.VersionStringMajMin);
            }

            // Families without a Variant property only get the firmware update.
            var variant = Device.ParameterSetProperties.Get<IProperty>("Variant");
            if (variant != null)
            {
                variant.SetValue(deviceIm0Data.OrderID);
            }
        }

        /// <summary>
        /// Stores the module type as its integer value, the form that
        /// IsModuleSupportedByThisVersion and CheckProfinetSlotModulesValidation compare against.
        /// </summary>
        protected static void SetModuleProperty(SlotInfo slotInfo, IProperty pluggedModule)
        {
            pluggedModule.SetValue((int)slotInfo.ModuleType);
        }

        /// <summary>
        /// For Step7 and S7Dos communication, Function is compared first, then Revision, and only
        /// an exact tie falls through to the service pack. Other communication types compare
        /// service packs alone.
        /// </summary>
        protected bool CheckProfibusSupported(PmcVersion deviceFwVersion, PmcVersion borderDeviceFwVersion)
        {
            if (Device.GetCommunicationType() == ComInterfaceEnum.Step7 || Device.GetCommunicationType() == ComInterfaceEnum.S7Dos)
            {
                if (deviceFwVersion.Function < borderDeviceFwVersion.Function)
                {
                    return false;
                }
                else if (deviceFwVersion.Function > borderDeviceFwVersion.Function)
                {
                    return true;
                }
                else if (deviceFwVersion.Revision < borderDeviceFwVersion.Revision)
                {
                    return false;
                }
                else if (deviceFwVersion.Revision > borderDeviceFwVersion.Revision)
                {
                    return true;
                }
            }

            // Example: device 4.1.2 against limit 4.1.0 over Step7 ties on Function and Revision
            // and passes, because 2 >= 0.
            return deviceFwVersion.ServicePack >= borderDeviceFwVersion.ServicePack;
        }

        /// <summary>
        /// With no difference it returns true and changes nothing. Otherwise it asks the user when
        /// CheckConfiguration is set, and on Yes writes slot modules, firmware, variant and the
        /// proposed interface into the project.
        /// </summary>
        protected bool AskForConfigUpdate(DeviceValidationQuestion question, Dictionary<int, SlotInfo> slotInfos, IMData deviceIm0Data, int newDeviceInterface = -1)
        {
            if (question.IsDifferent)
            {
                var result = DialogResult.Yes;
                // When CheckConfiguration is off, the differences are applied without asking.
                if (CheckConfiguration)
                {
                    // A third button, Cancel, is offered only in Step7 projects when a new
                    // interface is proposed that differs from the current one.
                    result = FeedbackHandler.Show(question.GetText(), question.GetDetailsText(),
                        Device.Project.IsStep7Project && newDeviceInterface != Device.Handle.Communication.DeviceInterface && newDeviceInterface != -1 ? PmcFeedbackBoxButton.YesNoCancel : PmcFeedbackBoxButton.YesNo, 
                        PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);
                }
                // No and Cancel both cancel the action.
                if (result == DialogResult.Yes)
                {
                    var slot1Property = Device.ParameterSetProperties.Get<IProperty>("Slot1_PluggedModule");
                    var slot2Property = Device.ParameterSetProperties.Get<IProperty>("Slot2_PluggedModule");
                    // The communication interfaces are saved before the slot modules are written,
                    // so they can be restored below.
                    var previousDeviceInterface = Device.Handle.Communication.DeviceInterface;
                    var previousPcInterface = Device.Handle.Communication.PCInterface;
                    // When slot 2 exists, slotInfos must hold keys 1 and 2; otherwise only key 1
                    // is used, and only when slot 1 exists.
                    if (slot2Property != null)
                    {
                        SetModuleProperty(slotInfos[2], slot2Property);
                        SetModuleProperty(slotInfos[1], slot1Property);
                    }
                    else
                    {
                        if (slot1Property != null)
                        {
                            SetModuleProperty(slotInfos[1], slot1Property);
                        }
                    }
                    //if the properties are changed by the user then USE the old device interface for writing changes to the device itself
                    if (Device.Handle.Communication.DeviceInterface != previousDeviceInterface ||
                        Device.Handle.Communication.PCInterface != previousPcInterface)
                    {
                        // If writing the modules changed the interfaces, the old ones are put
                        // back, so the device is still reached the way it was connected.
                        Device.Handle.Communication.DeviceInterface = previousDeviceInterface;
                        Device.Handle.Communication.PCInterface = previousPcInterface;
                        Device.TriggerParameterSetChanged();
                    }

                    SetFirmwareAndVariant(deviceIm0Data);

                    // The proposed interface is set only after the restore, so it is not undone.
                    if (newDeviceInterface != -1)
                    {
                        Device.Handle.Communication.DeviceInterface = newDeviceInterface;
                    }

                    // The remaining online differences are applied, and the parameter set is then
                    // adjusted to the new modules.
                    question.ApplyOnlineDifferences();
                    //Adjust the parameter set to the changed Module - especially regarding Port namings.
                    Device.AdjustParameter();
                    
                }
                else
                {
                    // Cancelling leaves the project unchanged.
                    Status.IsCancelled = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Treats the read value as connected when it is above zero.
        /// </summary>
        internal bool ProfinetModuleIsConnected(string propertyName)
        {
            var isConnected = ReceiveFromDevice(propertyName) as IParameterSetItemValue;

            // A read that gives no parameter value also counts as connected.
            return isConnected == null || isConnected.ToInt() > 0;
        }

        /// <summary>
        /// Only a module with the MLFB_PROFIBUSMODULE_V4_0 order number can be reported as
        /// connected; any other module gives false without a read.
        /// </summary>
        internal bool ProfibusModuleIsConnected(string propertyName, SlotInfo slotInfo)
        {
            // This matches only one of the two PROFIBUS order numbers.
            if (slotInfo.Im0Data.OrderID != MLFB_PROFIBUSMODULE_V4_0)
            {
                return false;
            }


            var address = Device.ParameterSetProperties.Get<IAddress>(propertyName);
            ushort[] result;

            // A failed read sets ModbusExceptionError and counts as not connected.
            if (!ReceiveFromDevice(new Address(address), out result))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                return false;
            }

            // Connected only when the low byte of the second word is zero; the read must return at
            // least two words.
            if ((result[1] & 0xFF) > 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Reads the I&amp;M 0 record from the device into its property, then writes firmware and
        /// variant into the project through SetFirmwareAndVariant, which still respects
        /// m_UseCustomFirmware.
        /// </summary>
        internal virtual void UpdateFirmwareVersionAndVariant()
        {
            var im0DataProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data");
            ushort[] im0DataValue;
            // A failed read sets ModbusExceptionError and changes nothing.
            if (!ReceiveFromDevice(new Address(im0DataProperty), out im0DataValue))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                return;
            }
            im0DataProperty.TransportValue = im0DataValue;
            // GetIM0Data decodes the property after its transport value was replaced by the fresh
            // reading.
            IMData im0 = GetIM0Data(im0DataProperty);
            SetFirmwareAndVariant(im0);
        }

        /// <summary>
        /// True when the low byte of the word at offset differs from the project's crumb value. For
        /// example, word 0x0305 against a configured 5 gives false. A failed read sets
        /// ModbusExceptionError and returns false, the same as no change.
        /// </summary>
        protected bool ProfibusAddressChanged(string compoundName, string crumbName, int offset)
        {
            var address = Device.ParameterSetProperties.Get<IAddress>(compoundName);
            ushort[] result;
            if (!ReceiveFromDevice(new Address(address), out result))
            {
                Status.SetError<DeviceActionError.ModbusExceptionError>();
                return false;
            }
            var slot1Address = Device.ParameterSetProperties.Get<ICompoundElement>(crumbName);
            return (result[offset] & 0xFF) != slot1Address.Value.ToInt();
        }

        /// <summary>
        /// The address of the local interface through which the device's host address is reached.
        /// </summary>
        protected System.Net.IPAddress GetLocalAddress()
        {
            // A UdpClient created with host and port sets its default remote endpoint without
            // sending a datagram, so the operating system's routing chooses the local interface.
            // Port 1 only completes that endpoint.
            using (var udpClient = new System.Net.Sockets.UdpClient(EthernetInterface.HostAddress.GetIpAddress().ToString(), 1))
            {
                return ((System.Net.IPEndPoint)udpClient.Client.LocalEndPoint).Address;
            }
        }

        /// <summary>
        /// Preparation must run before the connection is established.
        /// </summary>
        protected void CreateCommunication()
        {
            PrepareCommunication();
            EstablishCommunication();
        }

        /// <summary>
        /// Commands are allowed only while DeviceInterface is "0". Any other value sets
        /// CommandViaModuleError and returns false.
        /// </summary>
        public virtual bool CommandEnabledViaCurrentInterface()
        {
            if (Device.ParameterSetProperties.Get<IProperty>("DeviceInterface").Value.ToString() != "0")
            {
                Status.SetError<DeviceActionError.CommandViaModuleError>();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Display protection (bit 0) and Modbus protection (bit 1) of the second password
        /// protection word, as the last ReadPasswordRequirement found them.
        /// </summary>
        public bool DisplayProtected { get; protected set; }

        /// <summary>
        /// Bit 1 of the second protection word, as read by ReadPasswordRequirement.
        /// </summary>
        public bool ModbusProtected { get; protected set; }

        /// <summary>
        /// Reads the two words of the password protection register: PasswordProtected when the
        /// second word holds one of protectionBits. With keepValue the words are kept in the
        /// property, where the firmware update reads the level; without, the project's value stays.
        /// </summary>
        protected bool ReadPasswordRequirement(bool keepValue, int protectionBits)
        {
            var passwordProtection = Device.ParameterSetProperties.Get<IDeviceProperty>("PasswordProtection");
            ushort[] data;
            if (!ReceiveFromDevice(passwordProtection, out data))
            {
                return false;
            }
            // Exactly two words are expected; any other length is reported as corrupted data.
            if (data.Length != 2)
            {
                Status.SetError<DeviceActionError.CorruptedDataReceivedError>();
                return false;
            }
            // Without keepValue, the read is used only for the flags below.
            if (keepValue)
            {
                passwordProtection.TransportValue = data;
            }
            // Example: a second word of 3 with protectionBits 2 gives PasswordProtected,
            // DisplayProtected and ModbusProtected all true.
            PasswordProtected = (data[1] & protectionBits) != 0;
            DisplayProtected = (data[1] & 1) != 0;
            ModbusProtected = (data[1] & 2) != 0;
            return true;
        }

        /// <summary>
        /// Only passwords that parse as a 16-bit unsigned number are accepted. An accepted
        /// password is kept for the write requests that need it (PAC4200 request processor) and
        /// clears the rejection of an earlier one.
        /// </summary>
        protected PasswordValidationResult SendPassword(string enteredPassword)
        {
            ushort password;
            // The || stops early, so a password that is not a ushort, such as "abc" or "70000", is
            // rejected without anything being sent. The password goes as the second word after a
            // zero word.
            if (!ushort.TryParse(enteredPassword, out password)
                || !SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, password })))
            {
                Status.SetError<DeviceActionError.PasswordRejectedError>();
                return PasswordValidationResult.Invalid;
            }
            // The password is kept only when the request processor is of that type; other
            // processors get nothing.
            var requestProcessor = ModbusRequestProcessor as PAC4200.Modbus.PAC4200ModbusRequestProcessor;
            if (requestProcessor != null)
            {
                requestProcessor.CurrentPassword = password;
            }
            // Reset clears any error left by an earlier rejected password.
            Status.Reset();
            return PasswordValidationResult.Valid;
        }

        /// <summary>
        /// Writes old password, new password and protection level in one command.
        /// </summary>
        protected bool SendPasswordCommand(ushort oldPassword, ushort newPassword, ushort protection)
        {
            // Each value takes two words, a zero followed by the value.
            return SendToDevice(new Address(PASSWORD_VALIDATION_ADDRESS), new ActionCommand(new ushort[] { 0, oldPassword, 0, newPassword, 0, protection }));
        }

        /// <summary>
        /// Sets the protection level with the device's password; PasswordProtected follows only
        /// when the send succeeds.
        /// </summary>
        protected bool SetAccessProtection(ushort protection)
        {
            // An empty device password counts as 0. Any other value must be a ushort, or
            // Convert.ToUInt16 throws.
            ushort password = string.IsNullOrEmpty(Device.Password) ? (ushort)0 : Convert.ToUInt16(Device.Password);
            if (SendPasswordCommand(password, password, protection))
            {
                // The same password is sent as old and new, so only the protection level changes.
                // Any non-zero level marks the device as protected.
                PasswordProtected = protection != 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restores the protection level saved before an update; a failure is only logged.
        /// </summary>
        protected void ReEnableAccessProtectionWithLog(bool passwordProtectedBefore, ushort passwordProtectionLevel, string errorMsg = "")
        {
            // Nothing is sent when the device was not protected before; only a passed-in message
            // is logged.
            if (passwordProtectedBefore)
            {
                //Sleep time to make sure the device has finished the previous command
                System.Threading.Thread.Sleep(1000);
                if (!SetAccessProtection(passwordProtectionLevel))
                {
                    errorMsg += PMC.Properties.Resource.ErrorMsgReenablingAccessProtectionFailed_CAT_MESSAGE;
                }
            }

            // The message is logged only at error level, and only when it is not empty.
            if (logger.IsErrorEnabled && errorMsg.IsNotNullOrEmpty())
            {
                logger.Error(new StringBuilder(errorMsg));
            }
        }

        /// <summary>
        /// The hardware write protection bit guards every scope. Null when it could not be read.
        /// </summary>
        protected bool? IsHardwareWriteProtected()
        {
            // The property name is used as spelled. Its whole compound is read and the bit is
            // extracted from it.
            var writeProtection = Device.ParameterSetProperties.Get<ICompoundElement>("HarwareWriteProtection");
            ushort[] data;
            if (!ReceiveFromDevice(writeProtection.Compound, out data))
            {
                return null;
            }
            // This fits the tri-state of IsDeviceWriteProtected: true when the bit is set, false
            // when clear, and null from the failed read above.
            return writeProtection.GetBitCrumbValue(TransportValueConverter.TransportValueToInt32(data)) > 0;
        }
    }
}
