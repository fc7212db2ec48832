/*
 * Updates a device's firmware over Modbus, first passing through a bridge bootloader and bridge
 * firmware when the installed version is too old to take the target package directly, then writing
 * the target bootloader, firmware and language pack. DeviceValidation checks identity, password,
 * slot modules and network; Confirmation selects and loads the file (signed .fwp/.signed package
 * or older .bin image), blocks disallowed downgrades and asks the user; Execute runs the bridge
 * and target steps in a fixed order with access protection off; FinalizeAction restores the
 * password and reports. The fields carry state between these phases: m_ImData holds the device
 * identification, NEW_VERSION and m_TargetFirmware hold the target, and m_needBridge,
 * m_unknownDevice and m_BridgeFirmware choose the bridge path. Each image transfer writes numbered
 * blocks to a fixed register, sends an update command and polls until the device reports the
 * expected version.
 */
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Utils;
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    /// <summary>
    /// Update the firmware;
    /// first overwrite bootloader if needed
    /// structure of Bin-file not as described in the specification!
    ///    Block	        Bytes	    # Bytes	Channel                                   
    ///0    Function_Code	1	            1	43
    ///   Subfunction_Code	2	            2	1
    ///   Specification_No	4	            4	0
    ///   Charge_No	        6	            4	0
    ///   Block_No	        8	            2	  0
    ///   Blocks_Total	    10	            2	???
    ///   Block_Length_i	12	            2	239 for i<Blocks_Total-1, i.e. last block can be shorter
    ///   Info_1	        14	            2 (16 Bit)	0
    ///   Info_2	        16	            2 (16 Bit)	0
    ///   Firmware_i	    18	            Block_Length_i	
    ///   CRC	          18+Block_Length_i	2 (16 Bit)	0
    /// </summary>
    public class UpdateDeviceFirmware : UpdateFirmwares
    {
        #region Constants
        /// <summary>
        /// Relative paths into the Firmwares folder, checked with File.Exists against the process
        /// working directory, so the bridge images must sit there beside the running program.
        /// </summary>
        private const string bridgeUnsignedFirmwareName_PAC4200 = "Firmwares\\PAC4200SMALLfw_V2.1.3-0.0.1.0.bin"; // NOSONAR
        private const string bridgeSignedFirmwareName_PAC4200 = "Firmwares\\PAC4200SMALLfw_V2.1.3-0.0.1.0-with-Bootloader.fwp"; // NOSONAR
        /// <summary>
        /// Compared with NEW_VERSION to skip the target step when it would rewrite the bridge
        /// version, and shown in the progress text for the bridge transfer.
        /// </summary>
        private const string bridgeFirmwareVersion_PAC4200 = "V2.1.3"; // NOSONAR
        private const string bridgeBootloaderName_PAC4200 = "Firmwares\\PAC4200bl_V2.0.0-0.0.3.0.bin"; // NOSONAR
        /// <summary>
        /// BridgeBootloader accepts the bootloader file only when its sales version string equals
        /// this text exactly, and the same text is parsed as the version passed to
        /// UpdateBootLoader.
        /// </summary>
        private const string bridgeBootloaderVersion_PAC4200 = "V2.0.0"; // NOSONAR
        private const string bridgeUnsignedLanguagePackName_PAC4200 = "Firmwares\\PAC4200lp_V2.1.0-0.0.0.40.bin"; // NOSONAR
        #endregion
        #region Fields
        /// <summary>
        /// Image written in the target firmware step of Execute; set by either loader, and Execute
        /// skips the step while it is null.
        /// </summary>
        private FirmwareFile m_TargetFirmware;
        /// <summary>
        /// Captured in the constructor and again at the start of Execute; decides whether
        /// protection is switched off before writing and re-enabled or restored afterwards.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        /// <summary>
        /// Target version, Invalid until a firmware file is loaded; compared with the device
        /// version to detect an already present firmware and matched against the version string the
        /// device reports after rebooting.
        /// </summary>
        private PmcVersion NEW_VERSION = Siemens.Automation.PMC.Utils.PmcVersion.Invalid;
        /// <summary>
        /// Value the password is validated against and changed from in FinalizeAction when
        /// protection was on before the update.
        /// </summary>
        private const ushort m_DefaultPassword = 0;
        /// <summary>
        /// Stays true until LoadBridgeFirmware runs with a Device present; while true, Execute
        /// re-evaluates the bridge need itself.
        /// </summary>
        private bool m_unknownDevice = true;

        #region for bridge Firmware for PAC4200
        /// <summary>
        /// Identification data of the connected device, refreshed from the device properties by
        /// most version checks, so its contents depend on which check ran last.
        /// </summary>
        protected IMData m_ImData = IMData.NullData;

        /// <summary>
        /// Bridge firmware image chosen by LoadBridgeFirmware; null if the signed bridge package
        /// has no application module, which Execute reports as a wrong package.
        /// </summary>
        FirmwareFile m_BridgeFirmware ;
        protected SnGFirmwareZipFile m_BridgeFile;
        protected string m_BridgeVersion;
        /// <summary>
        /// Set by LoadBridgeFirmware; true only for a known device whose current version is below
        /// 2.1 while the target is a signed version.
        /// </summary>
        private bool m_needBridge;
        /// <summary>
        /// m_UpdateFile is the loaded target package, m_BridgeFirmwareFile the signed bridge
        /// package; the module lookups return null while either is unloaded.
        /// </summary>
        SnGFirmwareZipFile m_UpdateFile, m_BridgeFirmwareFile;
        private readonly SystemFileDeviceId m_DeviceType;
        /// <summary>
        /// Wraps the unsigned bridge bootloader image on disk and loads it on demand.
        /// </summary>
        private class BridgeBootloader 
        {

            private readonly string m_BootloaderPath;
            private readonly string m_BootloaderVersion;
            private readonly BootloaderFile m_BridgeBootloader;

            public BridgeBootloader( string bootloaderPath, string bootloaderVersion)
            {
                m_BootloaderPath = bootloaderPath;
                m_BootloaderVersion = bootloaderVersion;
                m_BridgeBootloader = new BootloaderFile();
            }

            /// <summary>
            /// Succeeds only when the file validates, carries the expected device code, has data,
            /// and its sales version text equals the version given to the constructor.
            /// </summary>
            private bool LoadBootloader()
            {
                return m_BridgeBootloader.Validate(m_BootloaderPath, null) && m_BridgeBootloader.MDeviceCode == "PAC4200" && m_BridgeBootloader.Data != null &&
                       m_BridgeBootloader.SalesVersion.SalesVersionString == m_BootloaderVersion;
            }
            /// <summary>
            /// Each read validates the file again, so checking it and then reading Data loads the
            /// file twice.
            /// </summary>
            public bool NotAvailable => !LoadBootloader();
            public byte[] Data
            {
                // Loads on first access; if loading fails, Data can still be null.
                get
                {
                    if (m_BridgeBootloader.Data == null)
                    {
                        LoadBootloader();
                    }
                    return m_BridgeBootloader.Data;
                }
            }

            public int Length
            {
                get
                {
                    if (m_BridgeBootloader.Data == null)
                    {
                        LoadBootloader();
                    }
                    return m_BridgeBootloader.Length;
                }
            }
        }

        /// <summary>
        /// Signed packages are recognised by extension: .fwp in any letter case, .signed only in
        /// lower case exactly.
        /// </summary>
        private bool IsSignedFirmwareFile => string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase) || Path.GetExtension(FilePath) == ".signed";
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Reports the target version, which stays Invalid until LoadFirmwareFile has run.
        /// </summary>
        protected override string FWVersionInFWFile => NEW_VERSION.SalesVersionString;

        protected override string ConfirmationText
        {
            get
            {
                // The bootloader warning is prepended only when a signed package with a bootloader
                // module containing data has been loaded.
                string bootloaderText =
                    GetDeviceBootloaderFile() != null && GetDeviceBootloaderFile().Data != null
                        ? string.Format(PMC.Properties.Resource.ConfirmMsgUpdateBootLoader_CAT_MESSAGE)
                        : "";
                
                if (PasswordProtected)
                {
                    // Current version comes from the identification data, or an Unknown
                    // placeholder when none was read; the new version is the package product
                    // version for signed files and NEW_VERSION otherwise.
                    return bootloaderText +
                           string.Format(PMC.Properties.Resource.ConfirmMsgUpdatePasswordProtectedDevice_CAT_MESSAGEDETAILS,
                               m_ImData.IsNullObject ? "<" + PMC.Properties.Resource.Unknown + ">" : m_ImData.SoftwareRevision.SalesVersionString,
                               IsSignedFirmwareFile ? m_UpdateFile.ProductVersion.ToString() : NEW_VERSION.SalesVersionString);
                        
                }

                return bootloaderText  +
                       string.Format(PMC.Properties.Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, m_ImData.IsNullObject ? "<" + PMC.Properties.Resource.Unknown + ">" : m_ImData.SoftwareRevision.SalesVersionString, IsSignedFirmwareFile ? m_UpdateFile.ProductVersion.ToString() : NEW_VERSION.SalesVersionString);
            }
        }

        /// <summary>
        /// Three-part message: current version, fixed bridge version, then the target version
        /// chosen as in ConfirmationText.
        /// </summary>
        protected string ConfirmationTextBridgeFirmware =>
            string.Format(PMC.Properties.Resource.ConfirmMsgFirmwareUpdateWithBridgeFw_CAT_MESSAGE,
                m_ImData.IsNullObject ? "<" + PMC.Properties.Resource.Unknown + ">" : m_ImData.SoftwareRevision.SalesVersionString,
                bridgeFirmwareVersion_PAC4200,IsSignedFirmwareFile?m_UpdateFile.ProductVersion.ToString() : NEW_VERSION.SalesVersionString);

        #endregion

        #region Public methods
        public UpdateDeviceFirmware(Device device, string actionText) : base(device, actionText)
        {
            //there's a reboot after FW update and a typically about 10s when
            //the server is busy to set the parameters
            CommunicationSetupSteps = 2;
            // Stores the protection state at construction; Execute overwrites it with the state at
            // execution time.
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            // Device type used to open signed packages, both target and bridge.
            m_DeviceType = SystemFileDeviceIds.PAC4200;

        }
        /// <summary>
        /// Runs checks in order and stops at the first failure, each failing branch setting its own
        /// Status error; the password step must come before the slot-module read, which may need
        /// access.
        /// </summary>
        public override bool DeviceValidation()
        {
            if (!CheckDeviceType("PAC4200", out m_ImData))
            {
                return false;
            }
            if (!CheckVariant(m_ImData.OrderID, null))
            {
                return false;
            }

            this.CheckPasswordRequirement();
            // Password handling only runs when protection is on; a cancelled prompt skips the
            // communication error box but still ends with a write-rejected error.
            if (PasswordProtected && !new PasswordProtectionHandler(this, true).PrepareExecute())
            {
                if (!Status.IsCancelled)
                {
                    FeedbackComposer.ShowCommunicationError();
                }
                Status.SetError<DeviceActionError.WriteRejectedError>();
                return false;
            }

            int numberOfDifferentModules;
            if (!CheckProfinetSlotModulesValidation(out numberOfDifferentModules))
            {
                return false;
            }
            // Any value other than -1 is treated as a changed device configuration.
            if (numberOfDifferentModules != -1)
            {
                //Device has changed
                Status.SetError<DeviceActionError.DeviceChangedError>();
                return false;
            }

            if (!IsInternalNetwork())
            {
                Status.SetError<DeviceActionError.WriteRejectedError>();
                return false;
            }

            if (!CheckFirmware())
            {
                return false;
            }
            // Before Confirmation loads a file, m_UpdateFile is usually null, so this warning only
            // appears when a signed package is already loaded.
            if (GetDeviceBootloaderFile() != null && GetDeviceBootloaderFile().Data != null)
            {
                FeedbackHandler.Show(string.Format(PMC.Properties.Resource.ConfirmMsgUpdateBootLoader_CAT_MESSAGE), "",
                            PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK);

            }
            return ConsistencyChecker.PreCheck();
        }

        /// <summary>
        /// Refreshes the identification data, then applies two rules: a device at function 1
        /// revision 1 may not go back to revision 0 unless the internal feature toggle is active,
        /// and a device at function 2 or higher only accepts a .fwp file.
        /// </summary>
        private bool CheckFirmware()
        {
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));

            if (m_ImData.SoftwareRevision.Function == 1 && m_ImData.SoftwareRevision.Revision == 1 &&
                NEW_VERSION.Function == 1 && NEW_VERSION.Revision == 0 && !FeatureToggle.Internal.IsActive)
            {
                FeedbackHandler.Show(PMC.Properties.Resource.ActUpdDev4200_DowngradeV11toV10_CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Stop, PmcFeedbackBoxAcceptButton.OK); //"Downgrading V1.1 to V1.0 is not allowed."
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            // Only .fwp passes here, so a .signed file is rejected for such devices even though
            // IsSignedFirmwareFile accepts it; an empty path passes.
            if (FilePath.IsNotNullOrEmpty() &&
                m_ImData.SoftwareRevision.Function >= 2 &&
                !string.Equals(Path.GetExtension(FilePath), ".fwp", StringComparison.OrdinalIgnoreCase))
            {
                if (!IsQuiet)
                {
                    FeedbackHandler.Show(PMC.Properties.Resource.ActUpdDev4200_FWUpdateToNonSigned_CAT_MESSAGE, "",
                        PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Stop, PmcFeedbackBoxAcceptButton.OK); //"It is not possible to do a firmware update from a signed to a non-signed firmware version with PMC Tool."
                }
                Status.SetError<DeviceActionError.WrongUpdatePackageNoDowngradeError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Devices below function 2, and quiet runs, get the resource-defined filter; newer devices
        /// in interactive runs can only pick *.fwp files.
        /// </summary>
        public override bool SelectUpdateFile(string filterType, string selectedPath = "")
        {
            if (IsQuiet || m_ImData.SoftwareRevision.Function < 2)
            {
                var fileFilter = PMC.Properties.Resource.FileFilterFirmwarePackage_FWP_BIN;
                var filterFirmware = "fwp";
                return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, filterFirmware, fileFilter);
            }
            else
            {
                return SelectUpdateFile(filterType, selectedPath, out mUpdateFilePath, "fwp", "(*.fwp)|*.fwp");
            }
        }

        /// <summary>
        /// Order matters: the file must be loaded before CheckFirmware and the version comparison,
        /// because both read NEW_VERSION, and bridge loading comes after the user confirmed the
        /// target update.
        /// </summary>
        protected override bool Confirmation()
        {
            if (!SelectUpdateFile(PMC.Properties.Resource.FileFilterFirmware, ""))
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

            if (logger.IsInfoEnabled)
            {
                var info = new StringBuilder("Device Firmware Update Confirmation: asking to update from ");
                info.Append(m_ImData.SoftwareRevision.SalesVersionString);
                info.Append(" to ");
                info.Append(NEW_VERSION.SalesVersionString);
                logger.Info(info.ToString());
            }

            // An identical version ends the action with an info box; DisableCommunicationError
            // stops this refusal from being shown as a communication fault.
            if (FirmWareVersionIsAlreadyPresent())
            {
                var version = IsSignedFirmwareFile ? m_UpdateFile.ProductVersion.ToString() : NEW_VERSION.SalesVersionString;
                FeedbackHandler.Show(string.Format(PMC.Properties.Resource.Firmware_Is_Already_Present, version), string.Empty, PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
                DisableCommunicationError = true;
                return false;
            }

            if (!ConfirmationDialog())
            {
                return false;
            }

            // A failed bridge load only aborts when a bridge is needed; when not needed, the
            // failure is ignored.
            if (!LoadBridgeFirmware() && m_needBridge)
            {
                return false;
            }

            if (m_needBridge && !ConfirmationDialogBridgeFirmware())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true without asking when the device already runs the target version or the
        /// target equals the bridge version; Cancel also marks the action cancelled.
        /// </summary>
        protected bool ConfirmationDialogBridgeFirmware()
        {
            if (FirmWareVersionIsAlreadyPresent() || BridgeFwSameAsTargetFwVersion())
            {
                return true;
            }

            var question = ConfirmationTextBridgeFirmware;
            if (question == string.Empty)
            {
                return false;
            }
            var dr = FeedbackHandler.Show(question, string.Empty, PmcFeedbackBoxButton.OKCancel,
                        PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK);
            if (dr != DialogResult.OK)
            {
                Status.IsCancelled = true;
            }



            return (dr == DialogResult.OK);
        }

        /// <summary>
        /// Compares the full sales version strings, e.g. device and target both reading the same
        /// version text count as present; it also refreshes m_ImData.
        /// </summary>
        private bool FirmWareVersionIsAlreadyPresent()
        {
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));

            return m_ImData.SoftwareRevision.SalesVersionString == NEW_VERSION.SalesVersionString;
        }

        private bool BridgeFwSameAsTargetFwVersion()
        {
            return bridgeFirmwareVersion_PAC4200 == NEW_VERSION.SalesVersionString;
        }

        /// <summary>
        /// For signed files with no Device, the bridge firmware is loaded here as well, because
        /// Confirmation, which otherwise loads it, depends on a device.
        /// </summary>
        protected override bool LoadFirmwareFile()
        {
            if (IsSignedFirmwareFile)
            {
                bool result = LoadSignedFirmwareFile();

                if (Device == null)
                {
                    result &= LoadBridgeFirmware();
                }
                return result;
            }
            return LoadOldFirmwareFile();
        }

        /// <summary>
        /// The package must open and contain an application module; the target version is then
        /// taken from that module's developer version via GetSalesVersion.
        /// </summary>
        private bool LoadSignedFirmwareFile()
        {
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(FilePath, ""))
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

        /// <summary>
        /// Unsigned images must validate and carry the expected device code; their sales version
        /// becomes the target version.
        /// </summary>
        private bool LoadOldFirmwareFile()
        {
            var firmware = new FirmwareFile();

            if (!firmware.Validate(mUpdateFilePath, null))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            if (firmware.MDeviceCode != "PAC4200")
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            m_TargetFirmware = firmware;
            NEW_VERSION = firmware.SalesVersion;
            return true;
        }

        /// <summary>
        /// This function learns the device type for our device and package for PAC4200.
        /// </summary>
        private bool LoadBridgeFirmware()
        {
            // Both flags are reset so that each call decides afresh; without a Device, the bridge
            // is always loaded because the current version cannot be checked.
            m_needBridge = false;
            m_unknownDevice = true;
            if (Device != null)
            {
                m_unknownDevice = false;
                m_needBridge = NeedBridgeFirmware();
            }

            if (m_unknownDevice || m_needBridge)
            {
                var firmware = new FirmwareFile();

                // The signed bridge package is chosen by the version the device currently runs,
                // not by the type of the target file.
                if (NeedSignedBridgeFirmware())
                {
                    if (!LoadSignedBridgeFirmwareFile())
                    {
                        return false;
                    }

                    // Takes the application module of the signed bridge package; if none exists,
                    // firmware becomes null and skips the device code check below.
                    firmware = m_BridgeFirmwareFile.Modules.FirstOrDefault(x =>
                       ((SnGFirmwareFile)x).FileId.StreamId == SystemFileStreamIds.PAC4200_APPLICATION);
                }
                else
                {
                    if (!LoadUnsignedBridgeFirmware(firmware))
                    {
                        return false;
                    }
                }

                if (firmware != null && firmware.MDeviceCode != "PAC4200")
                {
                    Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    return false;
                }

                m_BridgeFirmware = firmware;
            }

            return true;
        }

        /// <summary>
        /// Fills the given FirmwareFile in place by validating it against the fixed unsigned bridge
        /// path; fails with a wrong-package error if the file is missing or invalid.
        /// </summary>
        private bool LoadUnsignedBridgeFirmware(FirmwareFile firmware)
        {
            string path = bridgeUnsignedFirmwareName_PAC4200;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            if (!firmware.Validate(path, null))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refreshes identification data and needs Device to be non-null. Example: device at 2.0
        /// with target V2.1.5 gives "2.1.5", which is a signed version, so a bridge is needed; a
        /// device at 2.1 or above never needs one.
        /// </summary>
        protected bool NeedBridgeFirmware()
        {
            m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            var currentVersion = new Version(m_ImData.SoftwareRevision.VersionStringMajMin);

            if (currentVersion.Major > 2 || (currentVersion.Major == 2 && currentVersion.Minor >= 1))
            {
                return false;
            }
            
            // Substring(1) drops the leading character of the sales version string before parsing,
            // so the string must look like V followed by a dotted number.
            var newVersion = new Version(NEW_VERSION.SalesVersionString.Substring(1));
            return IsSignedFirmwareVersion(newVersion);
        }

        /// <summary>
        /// With no Device, it relies on whatever m_ImData already holds. A current version of 2.0.0
        /// matches the equality test, later 2.x versions match IsSignedFirmwareVersion, and 1.x
        /// matches neither, giving the unsigned bridge.
        /// </summary>
        private bool NeedSignedBridgeFirmware()
        {
            if (Device != null)
            {
                m_ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("IM0Data"));
            }

            var currentVersion = new Version(m_ImData.SoftwareRevision.SalesVersionString.Substring(1));
            return IsSignedFirmwareVersion(currentVersion) || currentVersion.Equals(new Version(2, 0, 0));
        }

        /// <summary>
        /// Reloads the signed bridge package each call, replacing m_BridgeFirmwareFile.
        /// </summary>
        private bool LoadSignedBridgeFirmwareFile()
        {
            string path = bridgeSignedFirmwareName_PAC4200;

            m_BridgeFirmwareFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_BridgeFirmwareFile.Load(path, ""))
            {
                logger.ErrorFormat("Validation of bridge FW file failed \"{0}\"", FilePath);
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Major 2 or above counts as signed except exactly 2.0.0: 2.0.1 and 2.1.0 give true, 2.0.0
        /// and 1.9 give false.
        /// </summary>
        private bool IsSignedFirmwareVersion(Version version)
        {
            return version.Major >= 2 && !(version.Major == 2 && version.Minor == 0 && version.Build == 0);
        }

        /// <summary>
        /// Signed modules carry their version in the developer version string; older images use
        /// their sales version.
        /// </summary>
        private PmcVersion GetSalesVersion(FirmwareFile fwFile)
        {
            var signedFwFile = fwFile as SnGFirmwareFile;
            if (signedFwFile != null)
            {
                return PmcVersion.Parse(signedFwFile.DeveloperVersionShortString);
            }

            return fwFile.SalesVersion;
        }

        /// <summary>
        /// Returns null when no package is loaded; otherwise the first module whose stream id marks
        /// the application.
        /// </summary>
        private SnGFirmwareFile GetDeviceFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
            {
                return null;
            }

            return m_UpdateFile.Modules.FirstOrDefault(x =>
                x.FileId.StreamId == SystemFileStreamIds.PAC4200_APPLICATION);
        }

        private SnGFirmwareFile GetDeviceTargetLanguageFirmwareFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
            {
                return null;
            }

            return m_UpdateFile.Modules.FirstOrDefault(x => x.FileId.StreamId == SystemFileStreamIds.PAC4200_LANGUAGE);
        }

        private SnGFirmwareFile GetDeviceSignedLanguageFirmwareFile()
        {
            if (m_BridgeFirmwareFile == null || m_BridgeFirmwareFile.Modules == null)
            {
                return null;
            }

            return m_BridgeFirmwareFile.Modules.FirstOrDefault(x =>
                x.FileId.StreamId == SystemFileStreamIds.PAC4200_LANGUAGE);
        }

        /// <summary>
        /// Always returns a LanguagePackFile; a missing or invalid file sets a wrong-package error
        /// without stopping, so callers check Data before uploading.
        /// </summary>
        private LanguagePackFile GetDeviceUnSignedLanguageFirmwareFile()
        {
            string path = bridgeUnsignedLanguagePackName_PAC4200;
            var languagePack = new LanguagePackFile();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
            }

            if (!languagePack.Validate(path, null))
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
            }

            return languagePack;
        }


        /// <summary>
        /// Returns the signed Firmware file for bootloader
        /// </summary>
        private SnGFirmwareFile GetDeviceBootloaderFile()
        {
            if (m_UpdateFile == null || m_UpdateFile.Modules == null)
            {
                return null;
            }

            return m_UpdateFile.Modules.FirstOrDefault(x =>
                x.FileId.StreamId == SystemFileStreamIds.PAC4200_BOOTLOADER);
        }

        /// <summary>
        /// Steps run in fixed order: bridge bootloader, bridge firmware, target bootloader, target
        /// firmware, target language pack, then protection re-enabled. Any failing step returns
        /// early and leaves re-enabling to the step's own error path or FinalizeAction.
        /// </summary>
        public override void Execute()
        {
            if (!Device.Handle.Communication.IsProfinet && !CommandEnabledViaCurrentInterface())
            {
                return;
            }

            // Takes the protection state at execution time so that protection is restored to what
            // it was just before writing.
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;
            int delay = 300;
            // Short fixed pause of 300 ms before disabling protection.
            Thread.Sleep(delay);

            if (m_PasswordProtectedBeforeFWUpgrade && !DisableAccessProtection())
            {
                Status.SetError<DeviceActionError.CouldNotDisablePasswordForFWUpdateError>();
                if (logger.IsErrorEnabled)
                {
                    var sb = new StringBuilder("Disabling password failed.");
                    logger.Error(sb.ToString());
                }
                return;
            }

            /*Bridge Bootloader*/

            if (NeedBridgeFirmware() && IsCurrentBootloaderUnsigned())
            {
                // The bridge bootloader is only written when a bridge is needed and the installed
                // bootloader reports a function below 2.
                ExecuteBridgeBootloaderUpdate();
                if (Status.IsProblematic)
                {
                    return;
                }
                // Waits 3000 ms for the device to reboot before the next write.
                Thread.Sleep(3000); //give the server time to reboot
            }

            /*Start Bridge Firmware*/

            bool upgradeFromOldToNewFw = m_unknownDevice && Device != null && NeedBridgeFirmware();

            // The bridge runs when LoadBridgeFirmware marked it needed, or when the device was
            // still unknown at load time and now turns out to need it.
            if (m_needBridge || upgradeFromOldToNewFw)
            {
                if (m_BridgeFirmware == null)
                {
                    Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    return;
                }

                logger.Info(new StringBuilder("Update bridge Device Firmware execute started."));

                var result = ExecuteDeviceFirmwareUpdate(m_BridgeFirmware, bridgeFirmwareVersion_PAC4200);
                if (!result)
                {
                    return;
                }

                logger.Info(new StringBuilder("Update bridge Device Firmware execute finished and waiting for Flash"));

                if (!WaitForFlashing())
                {
                    return;
                }

                logger.Info(new StringBuilder("Update bridge Device Firmware execute finished sucessfully."));
            }

            /*Target Bootloader*/

            if (GetDeviceBootloaderFile() != null && GetDeviceBootloaderFile().Data != null)
            {
                logger.Info(new StringBuilder("Target Bootloader execute started."));
                // Only done for signed packages containing a bootloader module with data.
                ExecuteTargetBootLoaderUpdate();
                if(Status.IsProblematic)
                {
                    return;
                }
                Thread.Sleep(3000);
                logger.Info(new StringBuilder("Target Bootloader execute finished."));
            }
            /*Target Firmware*/
            if (m_TargetFirmware != null && !BridgeFwSameAsTargetFwVersion())
            {
                logger.Info(new StringBuilder("Target Firmware execute started."));

                Thread.Sleep(2000);
                var firmwareVersion = NEW_VERSION.SalesVersionString;

                var result = ExecuteDeviceFirmwareUpdate(m_TargetFirmware, firmwareVersion);
                if (!result)
                {
                    return;
                }

                logger.Info(new StringBuilder("Target Firmware execute finished and waiting for flashing"));

                // After the target transfer, the flashing wait only runs for signed files;
                // unsigned targets rely on the version check inside ExecuteDeviceFirmwareUpdate.
                if (IsSignedFirmwareFile && !WaitForFlashing())
                {
                    return;
                }

                logger.Info(new StringBuilder("Target Firmware execute finished sucessfully."));

            }

            /*Target Language Pack*/
            if (GetDeviceTargetLanguageFirmwareFile() != null && GetDeviceTargetLanguageFirmwareFile().Data != null)
            {
                logger.Info(new StringBuilder("Target LanguagePack execute started."));
                ExecuteTargetLanguagePackFirmwareUpdate();
                Thread.Sleep(2000);
                logger.Info(new StringBuilder("Target LanguagePack execute finished."));
            }

            // Re-enables protection only when it was on before; the empty text is the log message.
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, "");

            if (logger.IsInfoEnabled)
            {
                logger.Info(new StringBuilder("UpdateDeviceFirmware execute finished."));
            }
        }

        /// <summary>
        /// Reads identification object index 2 as the bootloader version; a null reply throws
        /// ArgumentNullException, and a function below 2 counts as unsigned.
        /// </summary>
        private bool IsCurrentBootloaderUnsigned()
        {
            var result = Master?.ReadDeviceIdentification(0, 0);
            if (result == null)
            {
                throw new ArgumentNullException();
            }
            var blVersion = result?.Result[2];
            return PacDeviceAction.GetBlVersionFromDeviceIdentification(blVersion).Function < 2;
        }

        /// <summary>
        /// The bridge bootloader comes from the signed bridge package when the device version calls
        /// for it, otherwise from the unsigned .bin on disk; both paths pass the fixed bridge
        /// bootloader version.
        /// </summary>
        private void ExecuteBridgeBootloaderUpdate()
        {

            if (NeedSignedBridgeFirmware())
            {
                if (!LoadSignedBridgeFirmwareFile())
                {
                    return;
                }
                logger.Info(new StringBuilder("Bridge bootloader signed started( from .fwp)."));

                var firmware =
                        m_BridgeFirmwareFile.Modules.FirstOrDefault(x =>
                       ((SnGFirmwareFile)x).FileId.StreamId == SystemFileStreamIds.PAC4200_BOOTLOADER);

                // If the signed bridge package has no bootloader module, nothing is written and no
                // error is set.
                if (firmware != null)
                    UpdateBootLoader(firmware.Data, firmware.Length, PmcVersion.Parse(bridgeBootloaderVersion_PAC4200));

                logger.Info(new StringBuilder("Bridge bootloader signed finished( from .fwp)."));
            }
            else
            {
                logger.Info(new StringBuilder("Bridge bootloader unsigned started(.bin)."));

                BridgeBootloader bootLoader = new BridgeBootloader(bridgeBootloaderName_PAC4200, bridgeBootloaderVersion_PAC4200);

                if (bootLoader.NotAvailable)
                {
                    Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    return;
                }
                UpdateBootLoader(bootLoader.Data, bootLoader.Length, PmcVersion.Parse(bridgeBootloaderVersion_PAC4200));

                logger.Info(new StringBuilder("Bridge bootloader unsigned finished(.bin)."));
            }
        }

        /// <summary>
        /// Uses the module's sales version unless it is Invalid, falling back to the developer
        /// version; when it equals the bridge bootloader version, the write is skipped.
        /// </summary>
        private void ExecuteTargetBootLoaderUpdate()
        {
            var signedFileData = GetDeviceBootloaderFile();
            var bootLoaderVersion = signedFileData.SalesVersion.CompareTo(PmcVersion.Invalid) != 0
                ? signedFileData.SalesVersion
                : PmcVersion.Parse(signedFileData.DeveloperVersionShortString);
            if (bootLoaderVersion.CompareTo(PmcVersion.Parse(bridgeBootloaderVersion_PAC4200)) == 0)
            {
                return;
            }

            UpdateBootLoader(signedFileData.Data, signedFileData.Data.Length, bootLoaderVersion);
        }

        private void ExecuteTargetLanguagePackFirmwareUpdate()
        {
            var signedLanguageFileData = GetDeviceTargetLanguageFirmwareFile();
            UploadLanguagePack(signedLanguageFileData.Data, signedLanguageFileData.Data.Length);
        }

        private void ExecuteUnsignedBridgeLanguagePackFirmwareUpdate()
        {
            LanguagePackFile unSignedLanguageFileData = GetDeviceUnSignedLanguageFirmwareFile();
            if (unSignedLanguageFileData != null && unSignedLanguageFileData.Data != null)
            {
                UploadLanguagePack(unSignedLanguageFileData.Data, unSignedLanguageFileData.Data.Length);
            }
        }

        private void ExecuteSignedBridgeLanguagePackFirmwareUpdate()
        {
            var signedLanguageFileData = GetDeviceSignedLanguageFirmwareFile();
            if (signedLanguageFileData != null && signedLanguageFileData.Data != null)
            {
                UploadLanguagePack(signedLanguageFileData.Data, signedLanguageFileData.Data.Length);
            }
        }

        /// <summary>
        /// Splits the image into blocks, writes each to a fixed register, then sends a fixed
        /// command value to a second register and waits for the device to report the target
        /// version. Example: if the helper returns 5 blocks, offsets run 0, 239, 478, 717, 956 and
        /// progress after block index 2 is 95*2/5 = 38.
        /// </summary>
        private bool ExecuteDeviceFirmwareUpdate(FirmwareFile fwFile, string extText)
        {
            byte[] fmBytes = fwFile.Data;

            ProgressBarDialog.SetCurrentProgress(0, PMC.Properties.Resource.ActUpdDev_TransferFw + " " + extText);
            // Hides the dialog's control box so the transfer cannot be closed halfway.
            ProgressBarDialog.ShowControlBox(false);//force users to sit boring and watching

            //################### check and calculate block number
            ushort nbrOfBlocks = PacDeviceAction.GetNumberOfFwBlDataBlocks(fmBytes.Length);
            ushort ii = 0;
            int offset = 0;
            ushort[] fwblData = new ushort[122];
            for ( ; ii < nbrOfBlocks ; ++ii)
            {
                Array.Clear(fwblData, 0, fwblData.Length);
                // CreateFwBlDataBlock returns a new array, so the cleared buffer is replaced each
                // pass.
                fwblData = PacDeviceAction.CreateFwBlDataBlock(nbrOfBlocks, ii, offset, fmBytes);

                if (logger.IsInfoEnabled)
                {
                    var info = new StringBuilder("Device Firmware Update: writing block #");
                    info.Append(ii + 1);
                    info.Append(" of ");
                    info.Append(nbrOfBlocks);
                    info.Append(" blocks.");
                    logger.Info(info.ToString());
                }

                // A failed block write re-enables protection and returns false, so Execute stops
                // before the later steps.
                if (!SendToDevice(new Address(61202), new ActionCommand(fwblData)))
                {
                    ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade,
                        "Failed to send FW_UPDATE_DATA_ADDRESS." + Status);
                    return false;
                }

                // Transfer covers 0 to 95 percent; 97 marks the reboot command and 100 is set by
                // the later checks.
                double currentProgress = (95.0 * ii) / nbrOfBlocks;
                ProgressBarDialog.SetCurrentProgress(currentProgress, PMC.Properties.Resource.ActUpdDev_TransferFw + " " + extText);
                if (logger.IsInfoEnabled)
                {
                    var infoMessage = new StringBuilder("Device Firmware Update: Current block #");
                    infoMessage.Append(ii + 1);
                    infoMessage.Append(Status);
                    logger.Info(infoMessage.ToString());
                }
                offset += 239; /*# of bytes that actually contain firmware data*/
            }

            ProgressBarDialog.SetCurrentProgress(97, PMC.Properties.Resource.ActUpdDev_RebootDev);

            // Pauses 1500 ms after the last block before sending the update command.
            Thread.Sleep(1500);
            if (
                !SendToDevice(new Address(65306),
                    new ActionCommand(new ushort[] { 42422 })))
            {
                ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade,
                    "Failed to send FW_UPDATE_COMMAND." + Status);
                // As with a failed block write, a failed update command returns false.
                return false;
            }

            return CheckOnlineFw();
        }

        /// <summary>
        /// When protection was on before, the current password is validated against the default; if
        /// that fails, the password is changed from the default back to the stored current one. A
        /// protection state that differs from before the update, or a failed change, is reported as
        /// an error.
        /// </summary>
        protected override void FinalizeAction()
        {
            if (logger.IsInfoEnabled)
            {
                var sb = new StringBuilder(
                    "UpdateDeviceFrimware FinalizeAction: Password protection before FW update:");
                sb.Append(m_PasswordProtectedBeforeFWUpgrade);
                sb.Append(" Password protection after FW update: ");
                sb.Append(PasswordProtected);
                logger.Info(sb.ToString());
            }

            if (m_PasswordProtectedBeforeFWUpgrade)
            {
                if (PasswordValidation(((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword.ToString(),
                    m_DefaultPassword, m_DefaultPassword) != PasswordValidationResult.Valid)
                {
                    //try to set back to original password
                    if (logger.IsErrorEnabled)
                    {
                        var generateErrorReportMess = new StringBuilder(
                            "UpdateDeviceFrimware FinalizeAction: password validation failed, trying to set password from default password to original one...");
                        logger.Error(generateErrorReportMess.ToString());
                    }
                    if (
                        !ChangePassword(m_DefaultPassword,
                            ((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword))
                    {
                        if (logger.IsErrorEnabled)
                        {
                            var generateErrorReportMess = new StringBuilder(
                                "UpdateDeviceFrimware FinalizeAction: Changing password failed.");
                            logger.Error(generateErrorReportMess.ToString());
                        }
                        Status.SetError<DeviceActionError.CouldNotReenableAccessProtectionError>();
                    }
                }
            }

            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade)
            {
                Status.SetError<DeviceActionError.CouldNotReenableAccessProtectionError>();
            }
            // Success is only shown when no step left a problem and the consistency post-check
            // passes.
            if (!Status.IsProblematic)
            {
                if (ConsistencyChecker.PostCheck())
                {
                    FeedbackHandler.Show(PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "",
                                         PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info,
                                         PmcFeedbackBoxAcceptButton.OK);//Update finished successfully.
                }
            }

            base.FinalizeAction();
        }

        /// <summary>
        /// Polls a status register: a nonzero first word is a flash error; the second word counts
        /// down, with 1 s pauses while it is 2 or more and a final 5 s pause once below 2. Progress
        /// shows 100 minus that word, e.g. 30 gives 70 percent.
        /// </summary>
        private bool WaitForFlashing()
        {
            bool wait = true;
            while (wait)
            {
                ushort[] fwblStatus;
                if (!ReceiveFromDevice(new Address(65010), out fwblStatus))
                {
                    // A read failure ends the loop; a network-broken error is cleared, so the
                    // reconnect and reboot wait below decide the outcome.
                    if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                    {
                        Status.Reset();
                    }
                    break;
                }

                if (fwblStatus[0] > 0)
                {
                    Status.SetError<DeviceActionError.FlashError>();
                    return false;
                }
                if (fwblStatus[1] < 2)
                {
                    Thread.Sleep(5000);
                    wait = false;
                }
                else if (fwblStatus[1] > 0)
                {
                    Thread.Sleep(1000);
                }
                ProgressBarDialog.SetCurrentProgress((100 - fwblStatus[1]),
                    PMC.Properties.Resource.ActUpdDev_Flashing);
            }

            //now connect as in ConfigToolTypes or OfflineConfig nothing works,
            //last hope: force reconnect...
            CloseCommunication();
            // Close, prepare and establish must run in this order to rebuild the connection after
            // the device restarts.
            PrepareCommunication();
            EstablishCommunication();

            if (!WaitForDeviceToReboot(120000))
            {
                Status.SetError<DeviceActionError.FlashError>();
                return false;
            }

            return CheckOnlineFw();
        }

        /// <summary>
        /// Polls device identification every 2 s for up to 10 minutes until a call finishes, then
        /// checks that the reported revision contains "FW " plus the short target version.
        /// </summary>
        private bool CheckOnlineFw()
        {
            var stopTime = DateTime.Now + new TimeSpan(0, 10, 0);
            bool checkRebooting = true;
            Thread.Sleep(2000);
            var resultOfDeviceIdentification = Master.ReadDeviceIdentification(0, 0);

            while (checkRebooting && DateTime.Now < stopTime)
            {
                var state = resultOfDeviceIdentification.CallState;
                if (state == CallStateEnum.Finished)
                {
                    checkRebooting = false;
                }
                else
                {
                    Thread.Sleep(2000);
                    resultOfDeviceIdentification = Master.ReadDeviceIdentification(0, 0);
                }
            }
            if (checkRebooting)
            {
                // Status is cloned before re-enabling protection and restored afterwards, so the
                // re-enable outcome cannot replace the timeout result.
                var tmpStatus = Status.GetCloneForDeviceAction(this);
                ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade,
                    "FW Update: timed out when checking the success of firmware update.");
                Status.SetFromOtherStatusObject(tmpStatus);
                ProgressBarDialog.SetCurrentProgress(100, PMC.Properties.Resource.ActUpdDev_Interrupted);
                return false;
            }

            //now check the online FW and if it is the Firmware which should have been downloaded
            //if yes:
            var onlineDeviceType = PacDeviceAction.ConvertDeviceIdentification(resultOfDeviceIdentification);
            if (logger.IsDebugEnabled)
            {
                var info = new StringBuilder("VendorName: ");
                info.Append(onlineDeviceType[0]);
                info.Append("ProductCode: ");
                info.Append(onlineDeviceType[1]);
                info.Append("MajorMinorRevision: ");
                info.Append(onlineDeviceType[2]);
                logger.Debug("Device Identification: " + info);
            }

            // On a mismatch the error goes into Status and the progress text, but the method still
            // returns true, so Execute continues with the next step.
            if (onlineDeviceType[2].Contains("FW " + NEW_VERSION.SalesVersionShortString))
            {
                ProgressBarDialog.SetCurrentProgress(100, PMC.Properties.Resource.ActUpdDev_Finished);
            }
            else
            {
                Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                ProgressBarDialog.SetCurrentProgress(100, PMC.Properties.Resource.ActUpdDev_VersionMismatch);
            }
            return true;
        }
        #endregion

    }
}
