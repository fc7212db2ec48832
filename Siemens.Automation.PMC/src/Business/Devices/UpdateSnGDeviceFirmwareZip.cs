/*
 * Runs a firmware update of a networked device from a firmware package, including an optional
 * intermediate bridge package that is loaded when the device's current and target versions call
 * for it. A caller either runs Confirmation first (the user picks and confirms the package and the
 * bridge) or sets up the package itself, then calls Execute, which runs the bridge package first
 * when needed and the target package second. For each module of a package, ExecuteUpdate enters
 * update mode, sends Prepare, transfers the file and sends Verify, polling the device's state
 * channels between steps through PingWithFunction and mapping each failed stage to its own status
 * error. m_UpdateMode, m_FirmwareFilesToSend and the shared DeviceAction status carry state
 * between these calls, so LoadFile must run for a package before ExecuteUpdate sends it. Most
 * state queries first refresh their channels through ReadGlobalState or ReadFirmwareUpdateState
 * and only then read the channel values.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Threading;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using IO = System.IO;

using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.DSP800;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Business.Devices.TD400;


namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Implements both file interfaces, so a caller can select and validate a package through
    /// SelectUpdateFile and FileCheck and then run the update with Execute on the same instance.
    /// </summary>
    class UpdateSnGDeviceFirmwareZip : IFirmwareFileProvider, IFirmwareFilePath
    {
        #region Private members

        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly BootloaderFile bootloader = new BootloaderFile();

        /// <summary>
        /// Owns the connection, status, progress dialog and quiet flag for the update; every
        /// command and every error goes through it, so it must be set by the constructor or the
        /// Action setter before any other method runs.
        /// </summary>
        protected DeviceAction m_DeviceAction;
        /// <summary>
        /// Supplies the names of the global-state, update-mode, bootloader-mode and ready channels
        /// that are read from the device's parameter set.
        /// </summary>
        readonly private IGlobalState m_GlobalState;
        /// <summary>
        /// Supplies the names of the update-state channel and of its prepared, prepared-error,
        /// verify-error, update-error and sequence-error flags.
        /// </summary>
        readonly private IFirmwareUpdateState m_FirmwareUpdateState;
        /// <summary>
        /// Decides in LoadFile whether a package version is supported, and is queried for each
        /// module in GetFirmwareFilesToSend.
        /// </summary>
        readonly protected IFwVersion m_FwVersion;
        /// <summary>
        /// Selects the package loader type, the bridge constants and the per-file TD400 handling in
        /// ExecuteUpdate.
        /// </summary>
        readonly private SystemFileDeviceId m_DeviceType;

        /// <summary>
        /// True while the device is taken to be in update mode; set in ExecuteUpdate and cleared by
        /// LeaveUpdateModeConfirm and RecoverFromUpdateMode.
        /// </summary>
        private bool m_UpdateMode;

        /// <summary>
        /// Target package loaded by LoadFirmwareFile; its ProductVersion feeds the confirmation
        /// texts and the bridge version checks.
        /// </summary>
        protected SnGFirmwareZipFile m_UpdateFile;
        /// <summary>
        /// Module list of whichever package LoadFile processed last, so running the bridge package
        /// and then the target package overwrites it.
        /// </summary>
        protected List<SnGFirmwareFile> m_FirmwareFilesToSend;

        protected SnGFirmwareZipFile m_BridgeFile = null;
        protected string m_BridgeVersion = null;
        /// <summary>
        /// Starts true and is cleared by SetBridgeFwParams once a device is present; while it is
        /// still true, Execute does the bridge check itself.
        /// </summary>
        protected bool m_unknownDevice = true;
        /// <summary>
        /// Set by Confirmation on the interactive path, while m_actDevNeedBridge is set by Execute
        /// when no confirmation ran; either one makes Execute run the bridge package.
        /// </summary>
        protected bool m_needBridge;
        protected bool m_actDevNeedBridge;
        protected string m_BridgeFilePath;
        /// <summary>
        /// Identification data of the device; its version strings are the "current version" in the
        /// confirmation texts and the bridge checks.
        /// </summary>
        internal IMData ImData { get; set; }
        internal bool IsFwUpdAllowedInPasswordProtected { get; set; }

        /// <summary>
        /// Picks the password-protected message only when that mode is allowed and the device
        /// action reports password protection; Confirmation formats it with the current sales
        /// version and the target product version.
        /// </summary>
        virtual protected string ConfirmationText
        {
            get
            {
                if (IsFwUpdAllowedInPasswordProtected && m_DeviceAction.PasswordProtected)
                {
                    return Siemens.Automation.PMC.Properties.Resource.ConfirmMsgUpdatePasswordProtectedDevice_CAT_MESSAGEDETAILS;
                }
                return Siemens.Automation.PMC.Properties.Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE;
            }
        }
        /// <summary>
        /// Builds the bridge message from the current sales version, the bridge version for the
        /// device type and the target version; a device type other than COM800 or DSP800 shows the
        /// localized unknown text in angle brackets as the bridge version. It requires ImData and a
        /// loaded m_UpdateFile.
        /// </summary>
        protected string ConfirmationTextBridgeFirmware
        {
            get
            {
                string salesVersion = this.ImData.IsNullObject ? String.Format("<{0}>", Siemens.Automation.PMC.Properties.Resource.Unknown) : this.ImData.SoftwareRevision.SalesVersionString;
                string bridgeVersion = String.Format("<{0}>", Siemens.Automation.PMC.Properties.Resource.Unknown);
                if (this.m_DeviceType == SystemFileDeviceIds.COM800)
                {
                    bridgeVersion = bridgeFirmwareVersion_COM800;
                }
                else if (this.m_DeviceType == SystemFileDeviceIds.DSP800)
                {
                    bridgeVersion = bridgeFirmwareVersion_DSP800;
                }
                string firmwareVersion = this.m_UpdateFile.ProductVersion.ToString();

                return string.Format(Siemens.Automation.PMC.Properties.Resource.ConfirmMsgFirmwareUpdateWithBridgeFw_CAT_MESSAGE, salesVersion, bridgeVersion, firmwareVersion);
            }
        }

        /// <summary>
        /// Each path is relative and is paired with the version string shown to the user;
        /// SetBridgeFwParams assigns only the COM800 pair, and the DSP800 version is used only in
        /// the confirmation text.
        /// </summary>
        protected const string bridgeFirmwareName_DSP800 = @"Firmwares\SnG_FW_DSP800_V02000700_01030019.fwp";
        protected const string bridgeFirmwareVersion_DSP800 = "V2.0.7";
        protected const string bridgeFirmwareName_COM800 = @"Firmwares\SnG_FW_COMx00_V04020000_01020002.fwp";
        protected const string bridgeFirmwareVersion_COM800 = "V4.2.0";
        #endregion

        #region constructor
        /// <summary>
        /// All dependencies except the device type are optional and default to null; the device
        /// action can be supplied later through Action, but the state and version helpers are
        /// dereferenced during the update.
        /// </summary>
        internal UpdateSnGDeviceFirmwareZip(SystemFileDeviceId deviceType, DeviceAction deviceAction = null, IGlobalState globalState = null, IFirmwareUpdateState firmwareUpdateState = null, IFwVersion fwVersion = null)
        {
            this.m_DeviceType = deviceType;
            this.m_DeviceAction = deviceAction;
            this.m_GlobalState = globalState;
            this.m_FirmwareUpdateState = firmwareUpdateState;
            this.m_FwVersion = fwVersion;
            this.m_UpdateMode = false;
        }

        #endregion

        #region IFirmwareFilePath Members

        /// <summary>
        /// Written by SelectFirmwareFile and LoadFirmwareFile; Confirmation hands the selected path
        /// from the first to the second through this property.
        /// </summary>
        public string FilePath
        {
            get;
            set;
        }

        #endregion

        #region IFirmwareFilePath Members

        /// <summary>
        /// The getter yields null when the stored action is not a PacDeviceAction, although other
        /// code uses the stored action directly.
        /// </summary>
        public PacDeviceAction Action
        {
            get { return m_DeviceAction as PacDeviceAction; }
            set { m_DeviceAction = value; }
        }

        #endregion

        #region IFirmwareFileProvider Members
        /// <summary>
        /// filterType is not used; selectedPath only becomes the dialog's initial directory, and
        /// the result is false when the user cancels.
        /// </summary>
        public bool SelectUpdateFile(string filterType, string selectedPath)
        {
            return SelectFirmwareFile(selectedPath);
        }


        /// <summary>
        /// Loads and validates the package at path into m_UpdateFile, replacing any package loaded
        /// before.
        /// </summary>
        public bool FileCheck(string path = "")
        {
            return LoadFirmwareFile(path);
        }
        #endregion


        #region Internal methods

        /// <summary>
        /// Sends leave-update-mode with the Abort handover and a fixed four-byte payload; the
        /// response is ignored and m_UpdateMode is cleared either way.
        /// </summary>
        internal void RecoverFromUpdateMode()
        {
            var msg = DeviceCommandFactory.CreateLeaveUpdateMode(m_DeviceAction.Device, DeviceCommandFactory.LeaveUpdateModeHandover.Abort, new byte[] { 0x56, 0x00, 0x00, 0x00 });
            var response = m_DeviceAction.SendToDevice(msg.Item1, msg.Item2);

            m_UpdateMode = false;
        }

        /// <summary>
        /// Rejects the update with WriteRejectedError unless the device is on the internal network;
        /// otherwise it settles the bridge need when Confirmation has not done so, then runs the
        /// bridge and target packages in that order.
        /// </summary>
        virtual internal void Execute(bool isResetDevice = false)
        {
            if (!m_DeviceAction.IsInternalNetwork())
            {
                m_DeviceAction.Status.SetError<DeviceActionError.WriteRejectedError>();
                return;
            }

            // Execute without preconfirmation
            if (m_unknownDevice && !m_needBridge)
            {
                // Check if activated device needs NET bridge fw
                if (!SetBridgeFwParams(out m_actDevNeedBridge))
                {
                    // Only reached when there is no device, because SetBridgeFwParams returns
                    // false in no other case.
                    m_DeviceAction.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                    return;
                }
                // Load bridge fw if needed
                if (m_actDevNeedBridge)
                {
                    if (!LoadBridgeAtMassOp())
                    {
                        // The bridge package path is missing or the package does not load; no
                        // dialog is shown on this path.
                        m_DeviceAction.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                        return;
                    }
                }
            }

            // Update device with net bridge fw
            if (m_needBridge || m_actDevNeedBridge)
            {
                // A failed bridge run stops here, so the target package is never sent on top of a
                // device that still lacks the bridge firmware.
                if (!ExecuteBridgeAndUpdateFirmware(m_BridgeFile, isResetDevice, true))
                {
                    return;
                }
            }
            // The result is not checked because this is the last step; the error set on the device
            // action status carries a failure back to the caller.
            ExecuteBridgeAndUpdateFirmware(m_UpdateFile, isResetDevice);
        }

        /// <summary>
        /// Loads the module list of one package and sends it. After a failed send it clones the
        /// status, aborts update mode (which may change the status) and restores the clone, so the
        /// caller sees the original error. The success message is shown only for the target package
        /// and only when the action is not quiet.
        /// </summary>
        bool ExecuteBridgeAndUpdateFirmware(SnGFirmwareZipFile fwFile, bool isResetDevice, bool bridgeFw = false)
        {
            // Load file
            if (!this.LoadFile(fwFile))
            {
                return false;
            }
            // Update
            if (!this.ExecuteUpdate(m_FirmwareFilesToSend, isResetDevice, fwFile.ProductVersion))
            {
                DeviceActionStatus status = m_DeviceAction.Status.GetCloneForDeviceAction(m_DeviceAction);
                this.RecoverFromUpdateMode();
                m_DeviceAction.Status.SetFromOtherStatusObject(status);
                return false;
            }
            if (!m_DeviceAction.IsQuiet && !bridgeFw)
            {
                FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgUpdateFinishedSuccess_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            }
            return true;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates a new package object on every call, so after a failed load m_UpdateFile holds
        /// the unloaded object and not the previous package.
        /// </summary>
        internal bool LoadFirmwareFile(string fileNameDef)
        {
            FilePath = fileNameDef;
            m_UpdateFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_UpdateFile.Load(FilePath))
            {
                s_Logger.ErrorFormat("Validation of FW file failed \"{0}\"", FilePath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false only when no device is attached; otherwise it returns true and reports
        /// through the out value whether a bridge is needed. Right now that is only for COM800 when
        /// FromNotSignedToSignedAtBDS holds, which also fixes the bridge path and version.
        /// </summary>
        public bool SetBridgeFwParams(out bool needBridgeFirmware)
        {
            needBridgeFirmware = false;
            if (m_DeviceAction.Device == null)
            {
                return false;
            }
            this.m_unknownDevice = false;
            needBridgeFirmware = false;
            if (m_DeviceType == SystemFileDeviceIds.COM800 && this.FromNotSignedToSignedAtBDS())
            {
                needBridgeFirmware = true;
                this.m_BridgeFilePath = bridgeFirmwareName_COM800;
                this.m_BridgeVersion = bridgeFirmwareVersion_COM800;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Mass operations load the bridge package without asking the user.
        /// </summary>
        public bool LoadBridgeAtMassOp() { return this.LoadBridgeFirmwareFile(true); }
        /// <summary>
        /// Returns true at once after the first successful assignment of m_BridgeFile, so the
        /// dialog and the file checks run only once per instance. File.Exists resolves the relative
        /// bridge path against the process's current directory.
        /// </summary>
        private bool LoadBridgeFirmwareFile(bool fromMassOp)
        {
            if (m_BridgeFile != null)
            {
                return true;
            }
            if (!fromMassOp && !this.ConfirmationDialogBridgeFirmware())
            {
                return false;
            }
            if (string.IsNullOrEmpty(m_BridgeFilePath) || !System.IO.File.Exists(m_BridgeFilePath))
            {
                // A missing or unconfigured bridge package is reported as a wrong package, not as
                // a cancellation.
                m_DeviceAction.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            m_BridgeFile = new SnGFirmwareZipFile(m_DeviceType);
            if (!m_BridgeFile.Load(m_BridgeFilePath))
            {
                s_Logger.ErrorFormat("Validation of FW file failed \"{0}\"", m_BridgeFilePath);
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the current version is below 4.2 and the target is newer than 4.2.0, or when
        /// the target version is unknown. Example: current 4.1 and target 4.2.0 gives false because
        /// the target is the bridge version itself; current 4.1 and target 4.2.1 gives true;
        /// current 4.2 gives false for any target.
        /// </summary>
        protected bool FromNotSignedToSignedAtBDS()
        {
            // VersionStringMajMin must parse as a System.Version, otherwise the constructor
            // throws; ImData must already hold real data.
            Version version = new Version(this.ImData.SoftwareRevision.VersionStringMajMin);
            DeviceVersion toFwVersion = this.m_UpdateFile.ProductVersion;

            if ((version.Major > 4) || ((version.Major == 4) && (version.Minor >= 2)))
            {
                return false;
            }

            if (toFwVersion.Version != null)
            {
                return ((toFwVersion.Version.Major > 4) ||
                            ((toFwVersion.Version.Major == 4) && (toFwVersion.Version.Minor > 2)) ||
                            ((toFwVersion.Version.Major == 4) && (toFwVersion.Version.Minor == 2) && (toFwVersion.Version.Build != 0))
                        );
            }

            return true;
        }

        /// <summary>
        /// Same rule for DSP800 with threshold 2.0.7. Example: current "V2.0.5" loses its letter,
        /// parses as 2.0.5 (below 2.0.7), and a target of 2.1.0 gives true, while a target of
        /// exactly 2.0.7 gives false. A two-part version such as "2.0" has Build -1, so it counts
        /// as below 2.0.7. The cast throws unless the device action is a DSP800DeviceAction.
        /// </summary>
        protected bool FromNotSignedToSignedAtDSP800()
        {
            string salesVersion = ((DSP800DeviceAction)this.m_DeviceAction).ImData.SoftwareRevision.SalesVersionString;
            if (Char.IsLetter(salesVersion[0]))
            {
                salesVersion = salesVersion.Substring(1);
            }
            Version version = new Version(salesVersion);
            DeviceVersion toFwVersion = this.m_UpdateFile.ProductVersion;
            if (version.Major > 2 ||
                (version.Major == 2 && version.Minor > 0) ||
                (version.Major == 2 && version.Minor == 0 && version.Build >= 7))
            {
                return false;
            }
            if (toFwVersion.Version != null)
            {
                return (toFwVersion.Version.Major > 2) ||
                    ((toFwVersion.Version.Major == 2) && ((toFwVersion.Version.Minor != 0) || (toFwVersion.Version.Build != 7)));
            }
            return true;
        }

        /// <summary>
        /// An empty message returns false without a dialog and without setting the cancel flag; any
        /// answer other than OK marks the action cancelled.
        /// </summary>
        protected bool ConfirmationDialogBridgeFirmware()
        {
            string confirmationTextBridgeFirmware = this.ConfirmationTextBridgeFirmware;
            if (confirmationTextBridgeFirmware == string.Empty)
            {
                return false;
            }
            System.Windows.Forms.DialogResult result = FeedbackHandler.Show(confirmationTextBridgeFirmware, "", PmcFeedbackBoxButton.OKCancel, PmcFeedbackBoxIcon.Info, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                this.m_DeviceAction.Status.IsCancelled = true;
            }
            return result == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Interactive path: select the package, load it, make sure identification data is present,
        /// ask the user with the release notes, then settle and confirm the bridge. The bridge
        /// check comes last because it compares ImData with the loaded target version.
        /// </summary>
        internal bool Confirmation()
        {
            if (!SelectFirmwareFile(""))
            {
                this.m_DeviceAction.Status.IsCancelled = true;
                return false;
            }
            if (!LoadFirmwareFile(FilePath))
            {
                m_DeviceAction.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }
            // ImData must be a non-null reference here; only its null-object form triggers a fresh
            // read from the device.
            if (ImData.IsNullObject)
            {
                ImData = m_DeviceAction.GetDeviceIM0Data();
            }
            string salesVersion = ImData.IsNullObject ? String.Format("<{0}>", Siemens.Automation.PMC.Properties.Resource.Unknown) : ImData.SoftwareRevision.SalesVersionString;
            // Placeholder 0 receives the current sales version and 1 the target version; the
            // current release note is shown as detail text, and any answer other than Yes cancels.
            if (FeedbackHandler.Show(string.Format(ConfirmationText, salesVersion, m_UpdateFile.ProductVersion), ReleaseNote.GetCurrentNote(m_UpdateFile.ReleaseNotesL), PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null) != System.Windows.Forms.DialogResult.Yes)
            {
                this.m_DeviceAction.Status.IsCancelled = true;
                return false;
            }
            // Fails only without a device, and no status is set in that case.
            if (!this.SetBridgeFwParams(out m_needBridge))
            {
                return false;
            }
            // Covers both a user who declines the bridge dialog and a bridge package that cannot
            // be loaded; both are marked as cancelled, and the load failure also sets
            // WrongUpdatePackageError first.
            if (m_needBridge && !LoadBridgeFirmwareFile(false))
            {
                this.m_DeviceAction.Status.IsCancelled = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies every module in package order. Any exception from enumerating the modules or from
        /// the version lookup turns the whole result into null, which LoadFile reports as
        /// WrongUpdatePackageError. On success the status is reset, which clears errors left by
        /// earlier steps.
        /// </summary>
        protected List<SnGFirmwareFile> GetFirmwareFilesToSend(SnGFirmwareZipFile fwSetFile)
        {
            try
            {
                // Find all firmware files that should/must be sent to the device.
                List<SnGFirmwareFile> fwList = new List<SnGFirmwareFile>();
                foreach (SnGFirmwareFile fwFile in fwSetFile.Modules)
                {
                    m_FwVersion.GetFwString(fwFile.FileId.StreamId);
                    fwList.Add(fwFile);
                }

                m_DeviceAction.Status.Reset();
                return fwList;
            }
            catch (Exception)
            {
                s_Logger.Error("Error while comparing firmware versions.");
                return null;
            }
        }

        /// <summary>
        /// Splits the progress bar into budgets. Entering update mode takes 20 points and leaves 60
        /// divided by the file count; otherwise 80 is divided by the count. Each file spends 25% of
        /// its share waiting for prepared, 50% on the transfer and 25% on verify, and leaving takes
        /// 15 + 5 points. Example: 3 files with entry give 20 + 3 × (5 + 10 + 5) = 80, then 95 and
        /// 100. Integer division truncates, so 7 files get 8 points each. An empty list would
        /// divide by zero, which the catch reports as FWUpdateCouldNotFinishError.
        /// </summary>
        protected bool ExecuteUpdate(List<SnGFirmwareFile> firmwareFiles, bool isResetDevice, DeviceVersion productVersion)
        {
            int progressIndex = 0;
            UpdateProgressBar(progressIndex, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_InitFwUpd + " " + productVersion);

            try
            {
                // When the device is already in update mode the entry step is skipped;
                // IsUpdateMode may also record an update-mode or bootloader-mode error on the
                // status.
                this.m_UpdateMode = this.IsUpdateMode();

                int progressIndexLimit = 80 / firmwareFiles.Count;
                foreach (SnGFirmwareFile firmwareFile in firmwareFiles)
                {
                    s_Logger.InfoFormat("Updating fileId={0}, developer version={1}", firmwareFile.FileId, firmwareFile.DeveloperVersion);
                    if (!m_UpdateMode)
                    {
                        this.EnterUpdateMode();
                        // Fails when the status is already problematic, or when the first poll for
                        // update mode fails and either the prepared-error flag is set or a second
                        // poll also fails. A timed-out entry therefore gets one retry unless the
                        // device reports a prepare error.
                        if (m_DeviceAction.Status.IsProblematic ||
                            !(m_DeviceAction.PingWithFunction(IsUpdateMode, progressIndex, progressIndex + 20) ||
                            !IsPreparedError() &&
                            m_DeviceAction.PingWithFunction(IsUpdateMode, progressIndex, progressIndex + 20)))

                        {
                            LogErrorFlags();
                            s_Logger.Error("EnterUpdateMode: Failed");

                            // A device that still answers an ICMP ping is reported as having
                            // multiple connections; TD400 devices, and devices that do not answer,
                            // get FWUpdateCouldNotStartError.
                            if ((m_DeviceType != SystemFileDeviceIds.TD400) && this.Ping())
                            {
                                m_DeviceAction.Status.SetError<DeviceActionError.DeviceHasMultipleConnectionError>();
                                return false;
                            }
                            else
                            {
                                m_DeviceAction.Status.SetError<DeviceActionError.FWUpdateCouldNotStartError>();
                                return false;
                            }
                        }
                        m_UpdateMode = true;
                        // The entry step consumed 20 points, so the remaining 60 are divided among
                        // the files.
                        progressIndexLimit = 60 / firmwareFiles.Count;
                        progressIndex += 20;
                    }

                    // A prepared state left over from an earlier run is ended with Verify before
                    // the new Prepare is sent.
                    if (this.IsInPreparedMode())
                    {
                        s_Logger.Info("Prepared: Device already in prepared state, leave prepared state by sending a verify...");
                        this.Verify();
                    }

                    this.Prepare(firmwareFile);
                    // 25% of the file's share, truncated: a share of 8 gives 2 points.
                    int progressIndexLimitForReady = (int)(progressIndexLimit * 0.25);
                    // Waits until the device reports prepared or prepared-error, the sign that it
                    // has processed the Prepare command.
                    if (m_DeviceAction.Status.IsProblematic ||
                        !m_DeviceAction.PingWithFunction(IsInPreparedMode, progressIndex, progressIndex + progressIndexLimitForReady))
                    {
                        LogErrorFlags();
                        s_Logger.Error("Prepared: Timeout while waiting for clearing of prepared flag, or failed to send prepare command.");
                        m_DeviceAction.Status.SetError<DeviceActionError.FWFileIsNotAcceptedByDeviceError>();
                        return false;
                    }
                    progressIndex += progressIndexLimitForReady;

                    // Check if the prepare has succeeded.
                    if (!IsPreparedAndError())
                    {
                        LogErrorFlags();
                        s_Logger.Error("Prepare: Failed");
                        m_DeviceAction.Status.SetError<DeviceActionError.FWFileIsNotAcceptedByDeviceError>();
                        return false;
                    }

                    // Send the file.
                    int progressIndexLimitForFileTransfer = (int)(progressIndexLimit * 0.5);
                    // Maps the transfer's step callback onto the next 50% of the file's share.
                    if (!this.FileTransfer(firmwareFile, progressIndex, progressIndex + progressIndexLimitForFileTransfer))
                    {
                        LogErrorFlags();
                        s_Logger.Error("FileTransfer: Failed");
                        m_DeviceAction.Status.SetError<DeviceActionError.CouldNotWriteFWFileToDeviceError>();
                        return false;
                    }
                    progressIndex += progressIndexLimitForFileTransfer;
                    UpdateProgressBar(progressIndex, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_InitDevice + " " + productVersion);

                    Verify();

                    // The 200 ms pause comes before polling for the prepared flags to clear after
                    // Verify.
                    Thread.Sleep(200);
                    int progressIndexLimitForVerify = (int)(progressIndexLimit * 0.25);
                    // Waits until both prepared and prepared-error are clear, showing that the
                    // device has finished verifying.
                    if (m_DeviceAction.Status.IsProblematic ||
                        !m_DeviceAction.PingWithFunction(delegate() { return !IsInPreparedMode(); }, progressIndex, progressIndex + progressIndexLimitForVerify))
                    {
                        LogErrorFlags();
                        s_Logger.Error("Verify: Timeout while waiting for clearing of prepared flag, or failed to send verify command.");
                        m_DeviceAction.Status.SetError<DeviceActionError.CouldNotWriteFWFileToDeviceError>();
                        return false;
                    }
                    progressIndex += progressIndexLimitForVerify;

                    // Check if the verify has succeeded.
                    if (!IsVerified())
                    {
                        LogErrorFlags();
                        s_Logger.Error("Verify: Failed");
                        m_DeviceAction.Status.SetError<DeviceActionError.CouldNotWriteFWFileToDeviceError>();
                        return false;
                    }
                    // TD400 with every FW file reset bootloader
                    if (m_DeviceType == SystemFileDeviceIds.TD400)
                    {
                        // Leave update mode with confirm at every file.
                        LeaveUpdateModeConfirm(productVersion);
                        // Wait until bootloader reset.
                        Thread.Sleep(500);
                        // For TD400, LeaveUpdateModeConfirm clears m_UpdateMode, so the next file
                        // enters update mode again and the final leave block below is skipped; 15
                        // points are booked for leaving before the 5-point readiness poll.
                        progressIndex += 15;
                        if (!m_DeviceAction.PingWithFunction(() => { return IsTD400Ready() && !m_DeviceAction.Status.IsProblematic; }, progressIndex, progressIndex + 5))
                        {
                            LogErrorFlags();
                            s_Logger.Error("ConfirmFWUpdate: Device not ready.");
                            m_DeviceAction.Status.SetError<DeviceActionError.FWUpdateCouldNotFinishError>();
                            return false;
                        }
                        Thread.Sleep(200);
                    }
                }

                // Leave update mode at the end, if we were required to enter.
                if (m_UpdateMode)
                {
                    LeaveUpdateModeConfirm(productVersion);

                    // Waits until the device reports that update mode has ended while the status
                    // stays free of problems; on timeout it logs either the status or the device
                    // flags, whichever explains the failure.
                    if (!m_DeviceAction.PingWithFunction(() => { return !IsUpdateMode() && !m_DeviceAction.Status.IsProblematic; }, progressIndex, progressIndex + 15))
                    {
                        if (m_DeviceAction.Status.IsProblematic)
                        {
                            s_Logger.Error("ConfirmFWUpdate: " + m_DeviceAction.Status);
                        }
                        else
                        {
                            LogErrorFlags();
                        }

                        m_DeviceAction.Status.SetError<DeviceActionError.FWUpdateCouldNotFinishError>();
                        s_Logger.Error("ConfirmFWUpdate: Unable to leave update mode with confirm.");
                        return false;
                    }
                    progressIndex += 15;

                    // A device without a configured ready channel counts as ready at once (see
                    // IsReady).
                    if (!m_DeviceAction.PingWithFunction(() => { return IsReady() && !m_DeviceAction.Status.IsProblematic; }, progressIndex, progressIndex + 5))
                    {
                        LogErrorFlags();
                        s_Logger.Error("ConfirmFWUpdate: Device not ready.");
                        m_DeviceAction.Status.SetError<DeviceActionError.FWUpdateCouldNotFinishError>();
                        return false;
                    }
                }

                // Reset the device after the update if the device supports the optional ResetDevice command.
                Item resetDeviceCommandParameters;
                // Runs only when the caller asks for a reset and the device's command dictionary
                // defines "ResetDevice".
                if (isResetDevice && m_DeviceAction.Device.ParameterSet.DictionaryCommands.TryGetValue("ResetDevice", out resetDeviceCommandParameters))
                {
                    s_Logger.Info("Resetting device...");

                    // Resolves the action type from the command name and creates it through
                    // reflection with the device and the command's action text; a result that is
                    // not a DeviceAction skips the reset silently.
                    var resetDeviceAction = Activator.CreateInstance(m_DeviceAction.Device.GetDeviceActionByCommandName(resetDeviceCommandParameters.Name), m_DeviceAction.Device, ((Command)resetDeviceCommandParameters).ActionText) as DeviceAction;
                    if (resetDeviceAction != null)
                    {
                        UpdateProgressBar(90.00, resetDeviceAction.Text);
                        // Prevent userinteraction and progressbar window.
                        resetDeviceAction.DisableProgressBar = true;
                        resetDeviceAction.DisableConfirmation = true;
                        resetDeviceAction.ValidateDevice = false;
                        // Communication is closed even when ProcessAction throws; such an
                        // exception then reaches the outer catch.
                        if (resetDeviceAction.StartCommunication())
                        {
                            try
                            {
                                // No finished check is applicable here, because we would create an infinite loop.
                                resetDeviceAction.ProcessAction();
                            }
                            finally
                            {
                                resetDeviceAction.CloseCommunication();
                            }
                        }

                        // A failed reset is reported separately, because the firmware itself has
                        // already been written by this point.
                        if (resetDeviceAction.Status.IsProblematic)
                        {
                            s_Logger.ErrorFormat("Reset device after FW update failed: {0}", resetDeviceAction.Status);
                            m_DeviceAction.Status.SetError<DeviceActionError.CouldNotResetDeviceAfterFWUpdateError>();
                            return false;
                        }
                    }
                }
                // Completes the bar inside the try, so a reset step that finishes normally still
                // lands on 100 before the finished text is set.
                UpdateProgressBar(100.00);
            }
            catch (Exception e)
            {
                // Any exception in the sequence, including one from reflection, ping or a division
                // by zero, becomes FWUpdateCouldNotFinishError after the device flags are logged.
                m_DeviceAction.Status.SetError<DeviceActionError.FWUpdateCouldNotFinishError>();
                LogErrorFlags();
                s_Logger.Error("Unknown error during fw update.", e);
                return false;
            }

            // Sets the finished text together with the target version after a full success.
            UpdateProgressBar(100.00, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_Finished + " " + productVersion);
            return true;
        }

        /// <summary>
        /// An unsupported version returns false without setting a status error. A null module list
        /// becomes WrongUpdatePackageError. An empty list shows a warning unless quiet, resets the
        /// status and returns false, so Execute stops with no error recorded.
        /// </summary>
        protected bool LoadFile(SnGFirmwareZipFile fwSetFile)
        {
            // Validate FW version.
            if (!m_FwVersion.CheckFwVersion(fwSetFile.ProductVersion))
            {
                s_Logger.ErrorFormat("Validation of FW file failed, this FW version in the FW file is not supported to the current device");
                return false;
            }
            m_FirmwareFilesToSend = GetFirmwareFilesToSend(fwSetFile);

            if (m_FirmwareFilesToSend == null)
            {
                s_Logger.ErrorFormat("Wrong update package");
                m_DeviceAction.Status.SetError<DeviceActionError.WrongUpdatePackageError>();
                return false;
            }

            if (m_FirmwareFilesToSend.Count == 0)
            {
                s_Logger.InfoFormat("No firmware files to update");
                if (!m_DeviceAction.IsQuiet)
                {
                    FeedbackHandler.Show(Siemens.Automation.PMC.Properties.Resource.ErrorMsgNothingToUpdate_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, default(DialogId), null);
                }
                m_DeviceAction.Status.Reset();
                return false;
            }
            return true;
        }

        /// <summary>
        /// A path from ValidatePath is used as the initial directory only when it is non-empty; a
        /// cancelled dialog returns false and leaves FilePath unchanged.
        /// </summary>
        private bool SelectFirmwareFile(string selectedPath = "")
        {
            var options = new FileDialogOptions
            {
                Title = Siemens.Automation.PMC.Properties.Resource.TitleOpenFile,
                DefaultExt = "fwp",
                Filter = Siemens.Automation.PMC.Properties.Resource.FileFilterFirmwarePackage
            };
            string validatedSelectedPath = FeedbackHandler.ValidatePath(selectedPath);
            if (validatedSelectedPath.IsNotNullOrEmpty()) options.InitialDirectory = validatedSelectedPath;
            string path;
            if (FeedbackHandler.ShowOpenFileDialog(options, out path) != System.Windows.Forms.DialogResult.OK)
                return false;

            FilePath = path;
            return true;
        }

        /// <summary>
        /// Sends an ICMP echo to the device's TCP host address; Ping.Send throws on failures such
        /// as an unresolvable host, and the exception reaches ExecuteUpdate's catch.
        /// </summary>
        private bool Ping()
        {
            using (Ping pingSender = new Ping())
            {
                PingReply reply = pingSender.Send(this.m_DeviceAction.Device.Handle.Communication.Tcp.HostAddress.ToDisplayString());
                return (reply != null) && (reply.Status == IPStatus.Success);
            }
        }

        /// <summary>
        /// Used for diagnostics only: it re-reads both state groups so that their flags appear in
        /// the log, and each read polls the device.
        /// </summary>
        private void LogErrorFlags()
        {
            this.ReadGlobalState();
            this.ReadFirmwareUpdateState();
        }

        /// <summary>
        /// Returns false when either string is null or empty; otherwise returns whether the
        /// comparer rates them equal.
        /// </summary>
        private bool CompareFwStrings(string fw1, string fw2)
        {
            if (string.IsNullOrEmpty(fw1) || string.IsNullOrEmpty(fw2))
            {
                return false;
            }
            return new SnGDeviceFirmwareComparer().Compare(fw1, fw2) == 0;
        }

        /// <summary>
        /// Does nothing when the action has no progress dialog; a null or empty text keeps the
        /// current status text.
        /// </summary>
        private void UpdateProgressBar(double percentage, string newStatusString = null)
        {
            if (m_DeviceAction.ProgressBarDialog != null)
            {
                if (StringExtensions.IsNullOrEmpty(newStatusString))
                {
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(percentage);
                }
                else
                {
                    m_DeviceAction.ProgressBarDialog.SetCurrentProgress(percentage, newStatusString);
                }
            }
        }

        /// <summary>
        /// Polls until the global state reads as valid data, keeping the last transfer result, then
        /// logs the update-mode flag. It returns that last result, which stays InvalidData if no
        /// read ever happened.
        /// </summary>
        private DataTransfer ReadGlobalState()
        {
            var globalState = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_GlobalState.GetGlobalStateName());

            DataTransfer result = DataTransfer.InvalidData;

            m_DeviceAction.PingWithFunction(
                delegate()
                {
                    result = globalState.ReadValue();
                    s_Logger.InfoFormat("Received ReadGlobalState data transfer value: {0}", result);
                    return result == DataTransfer.ValidData;
                }, -1, -1, 5000);

            var updateStateChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_GlobalState.GetUpdateModeName());
            bool inUpdateMode = updateStateChannel.Value.ToBool();

            s_Logger.InfoFormat("Is in update mode - {0}", inUpdateMode);

            return result;
        }

        /// <summary>
        /// Polls until the update-state channel reads as valid data, then reads and logs the five
        /// flags; the Is... queries depend on this refresh before they read single flags.
        /// </summary>
        private void ReadFirmwareUpdateState()
        {
            var updateState = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetFirmwareUpdateStateName());
            m_DeviceAction.PingWithFunction(
                delegate()
                {
                    DataTransfer result = updateState.ReadValue();
                    s_Logger.InfoFormat("Received ReadFirmwareUpdateState data transfer value: {0}", result);
                    return result == DataTransfer.ValidData;
                }, -1, -1, -1);

            var preparedChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedName());
            var preparedErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedErrorName());
            var verifyErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetVerifyErrorName());
            var updateErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetUpdateErrorName());
            var sequenceErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetSequenceErrorName());

            bool prepared = preparedChannel.Value.ToBool();
            bool preparedError = preparedErrorChannel.Value.ToBool();
            bool verifyError = verifyErrorChannel.Value.ToBool();
            bool updateError = updateErrorChannel.Value.ToBool();
            bool sequenceError = sequenceErrorChannel.Value.ToBool();

            s_Logger.InfoFormat("Prepared - {0} \n| PreparedError - {1} \n| VerifyError - {2} \n| UpdateError - {3} \n| SequenceError - {4}", prepared, preparedError, verifyError, updateError, sequenceError);
        }

        /// <summary>
        /// Sends without waiting for a response; whether entry worked is decided only by the later
        /// IsUpdateMode polls.
        /// </summary>
        private void EnterUpdateMode()
        {
            s_Logger.InfoFormat("EnterUpdateMode... start ");
            var msg = DeviceCommandFactory.CreateEnterUpdateMode(m_DeviceAction.Device);
            bool result = m_DeviceAction.SendToDeviceNoResponse(msg.Item1, msg.Item2);
            s_Logger.InfoFormat("EnterUpdateMode... - {0} ", result);
        }

        /// <summary>
        /// Announces the file id and payload size of the next module; the response is only logged,
        /// and the prepared flags decide success.
        /// </summary>
        private void Prepare(SnGFirmwareFile firmwareFile)
        {
            s_Logger.InfoFormat("Prepare... ");
            var msg = DeviceCommandFactory.CreatePrepareUpdate(m_DeviceAction.Device, firmwareFile.FileId, firmwareFile.PayloadSize);
            var response = m_DeviceAction.SendToDevice(msg.Item1, msg.Item2);
            s_Logger.InfoFormat("Prepare... - {0} ", response);
        }

        /// <summary>
        /// Maps the transfer steps linearly onto progressStart..progressEnd. Example: start 30, end
        /// 40, step 3 of 10 gives 30 + 10 × (1 − 7/10) = 33. The callback always returns true, and
        /// success requires the Finished call state.
        /// </summary>
        private bool FileTransfer(SnGFirmwareFile firmwareFile, int progressStart, int progressEnd)
        {
            s_Logger.InfoFormat("FileTransfer... ");

            IModbusResponse response = this.m_DeviceAction.Master.WriteFile(firmwareFile.FileId, new Protocols.ActionCommand(firmwareFile.Data), delegate (uint currentStep, uint stepsCount)
            {
                double progress = (double)progressStart + ((double)(progressEnd - progressStart)*(1.0 - ((double)(stepsCount - currentStep)/(double)stepsCount)));
                this.UpdateProgressBar(progress, Siemens.Automation.PMC.Properties.Resource.ActUpdDev_TransferFw);
                return true;});

            s_Logger.InfoFormat("FileTransfer... - {0} ", response.CallState);
            return response.CallState == CallStateEnum.Finished;
        }

        /// <summary>
        /// The send result is only logged; callers judge success by the prepared and verify-error
        /// flags.
        /// </summary>
        private void Verify()
        {
            s_Logger.InfoFormat("Verify...");
            var msg = DeviceCommandFactory.CreateVerifyUpdate(this.m_DeviceAction.Device);
            bool result = this.m_DeviceAction.SendToDevice(msg.Item1, msg.Item2);
            s_Logger.InfoFormat("Verify... - {0}", result);

        }

        /// <summary>
        /// Confirms the update with the target version's bytes as the handover payload. A
        /// BDSDeviceAction gets the command without a response followed by a fixed 5-second wait;
        /// other actions wait for the response. m_UpdateMode is cleared whatever the result.
        /// </summary>
        private void LeaveUpdateModeConfirm(DeviceVersion version)
        {
            s_Logger.InfoFormat("LeaveUpdateModeConfirm...");
            var msg = DeviceCommandFactory.CreateLeaveUpdateMode(m_DeviceAction.Device, DeviceCommandFactory.LeaveUpdateModeHandover.Confirm, version.ToByteArray());

            bool result = true;
            if (this.m_DeviceAction is BDSDeviceAction)
            {
                this.m_DeviceAction.SendToDeviceNoResponse(msg.Item1, msg.Item2);
                Thread.Sleep(5000);
            }
            else
            {
                result = m_DeviceAction.SendToDevice(msg.Item1, msg.Item2);
            }
            m_UpdateMode = false;
            s_Logger.InfoFormat("LeaveUpdateModeConfirm... - {0}", result);
        }

        /// <summary>
        /// Returns false when the global state cannot be read. As a side effect, while the status
        /// is not yet problematic, it records DeviceIsInUpdateModeError when the device is in
        /// update mode, or DeviceIsInBootloaderModeError when the optional bootloader channel
        /// exists and is set.
        /// </summary>
        public bool IsUpdateMode()
        {
            if (this.ReadGlobalState() != DataTransfer.ValidData)
            {
                return false;
            }

            var updateStateChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_GlobalState.GetUpdateModeName());
            bool inUpdateMode = updateStateChannel.Value.ToBool();

            if (!m_DeviceAction.Status.IsProblematic)
            {
                if (inUpdateMode)
                {
                    m_DeviceAction.Status.SetError<DeviceActionError.DeviceIsInUpdateModeError>();
                }
                else
                {
                    bool bootloaderMode = false;
                    IRuntimeInfo bootloaderInfo = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_GlobalState.GetBootloaderModeName());
                    if (bootloaderInfo != null)
                    {
                        bootloaderMode = bootloaderInfo.Value.ToBool();
                    }
                    if (bootloaderMode)
                    {
                        m_DeviceAction.Status.SetError<DeviceActionError.DeviceIsInBootloaderModeError>();
                    }
                }
            }
            return inUpdateMode;
        }

        /// <summary>
        /// True when the device reports prepared or prepared-error; it serves as the poll predicate
        /// after Prepare and, negated, after Verify.
        /// </summary>
        private bool IsInPreparedMode()
        {
            this.ReadFirmwareUpdateState();

            var preparedChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedName());
            bool prepared = preparedChannel.Value.ToBool();
            var preparedErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedErrorName());
            bool preparedError = preparedErrorChannel.Value.ToBool();

            return prepared || preparedError;
        }

        /// <summary>
        /// True only when prepared is set and prepared-error is clear; the error flag is not read
        /// when prepared is clear.
        /// </summary>
        private bool IsPreparedAndError()
        {
            this.ReadFirmwareUpdateState();

            var preparedChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedName());
            bool prepared = preparedChannel.Value.ToBool();

            if (!prepared)
            {
                return false;
            }

            var preparedErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedErrorName());

            return !preparedErrorChannel.Value.ToBool();
        }

        /// <summary>
        /// Used in ExecuteUpdate to skip the second entry poll when the device has already flagged
        /// a prepare error.
        /// </summary>
        private bool IsPreparedError()
        {
            this.ReadFirmwareUpdateState();

            var preparedErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetPreparedErrorName());
            return preparedErrorChannel.Value.ToBool();
        }

        /// <summary>
        /// Refreshes the global state, then reads the ready channel; when no ready channel name is
        /// configured, the device counts as ready.
        /// </summary>
        private bool IsReady()
        {
            this.ReadGlobalState();

            bool result = true;
            string isReadyName = m_GlobalState.GetIsReadyName();
            if (!string.IsNullOrEmpty(isReadyName))
            {
                var isReadyChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(isReadyName);
                result = isReadyChannel.Value.ToBool();
            }
            return result;
        }

        /// <summary>
        /// Reads the DeviceName registers and checks that the decoded text starts with "TD400"; any
        /// call state other than Finished returns false.
        /// </summary>
        private bool IsTD400Ready()
        {
            IModbusResponseWithData<ushort[]> response = m_DeviceAction.Master.ReadHoldingRegisters(m_DeviceAction.Device.ParameterSetProperties.Get<IDeviceProperty>("DeviceName"));
            if (response.CallState == CallStateEnum.Finished)
            {
                string deviceName = TransportValueConverter.TransportValueToTextReverse(response.Result, 4);
                if ( deviceName.Substring(0,5) == "TD400")
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsUpdateError()
        {
            // Refreshes the update-state flags before reading the update-error flag.
            this.ReadFirmwareUpdateState();

            var updateErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetUpdateErrorName());

            return updateErrorChannel.Value.ToBool();
        }

        private bool IsVerified()
        {
            // Refreshes the update-state flags, then treats a clear verify-error flag as a
            // successful verify.
            this.ReadFirmwareUpdateState();

            var verifyErrorChannel = m_DeviceAction.Device.ParameterSetChannels.Get<IRuntimeInfo>(m_FirmwareUpdateState.GetVerifyErrorName());

            return !verifyErrorChannel.Value.ToBool();
        }
        #endregion
    }
}
