/*
 * Updates the firmware of a neutral-conductor module in slot 1 or 2 of a PAC4200 through an
 * NConductorModuleFirmwareUpdater, which handles the file and the transfer. DeviceValidation
 * checks the password, finds the slot and sets the updater's slot number, addresses, commands and
 * IM data. Execute lifts access protection, runs the updater and turns protection back on.
 * FinalizeAction waits for the module, writes its new firmware revision into the slot property and
 * restores the password if the device no longer accepts it, relying on the protection flag that
 * Execute records.
 */
using System.Text;

using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.PasswordHandling;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Controls;

using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action {
    public class UpdateModuleNConductorFirmware : PAC4200DeviceAction, IFirmwareFileProvider, IFirmwareFilePath {
        /// <summary>
        /// SetFirmwareFile can replace this with an updater supplied by a mass operation; FilePath
        /// and FileCheck then act on that one.
        /// </summary>
        private NConductorModuleFirmwareUpdater m_Updater;

        private ushort m_UpdateSlot;
        /// <summary>
        /// Set at the start of Execute and read in FinalizeAction to decide whether the password
        /// must be restored.
        /// </summary>
        private bool m_PasswordProtectedBeforeFWUpgrade;
        /// <summary>
        /// Used in FinalizeAction as the old password when the held one is rejected.
        /// </summary>
        private const ushort m_DefaultPassword = 0;

        public UpdateModuleNConductorFirmware(Device device, string actionText) : base(device, actionText) {
            IsOtherCommunicationAllowedOnMaster = false;
            m_Updater = new NConductorModuleFirmwareUpdater(this);
        }

        public string FilePath {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        public bool FileCheck(string path = "") {
            return m_Updater.FileCheck(path);
        }

        public bool SelectUpdateFile(string filterType, string selectedPath) {
            return m_Updater.SelectUpdateFile(filterType, selectedPath);
        }

        public PacDeviceAction Action {
            get {
                return this;
            }
            set {
            }
        }

        protected override void FinalizeAction() {
            // The new revision is read only after a run with no problem in which the module came
            // up in time and the updater did not fail.
            if(!Status.IsProblematic) {
                m_Updater.WaitForModulInit();

                if (!m_Updater.Timeout && !m_Updater.Failed) {
                    GetUpdatedFWVersion();
                }
            }
            if (m_PasswordProtectedBeforeFWUpgrade) {
                // Checks whether the device still accepts the password held by the request
                // processor after the update.
                var result = PasswordValidation(((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword.ToString(), 0, 0);

                if (result != PasswordValidationResult.Valid) {
                    if (logger.IsErrorEnabled) {
                        logger.Error(new StringBuilder("UpdateDeviceFirmware FinalizeAction: password validation failed, trying to set password from default password to original one..."));
                    }
                    // If it does not, the code tries changing from m_DefaultPassword to the held
                    // password, and a failure is reported as protection that could not be
                    // re-enabled.
                    if (!ChangePassword(m_DefaultPassword, ((PAC4200ModbusRequestProcessor)ModbusRequestProcessor).CurrentPassword)) {
                        if (logger.IsErrorEnabled) {
                            logger.Error(new StringBuilder("UpdateDeviceFirmware FinalizeAction: Changing password failed."));
                        }
                        Status.SetError<CouldNotReenableAccessProtectionError>();
                    }
                }
            }

            // Protection that did not return to its state before Execute is reported the same way,
            // even if the password step worked.
            if (PasswordProtected != m_PasswordProtectedBeforeFWUpgrade) {
                Status.SetError<CouldNotReenableAccessProtectionError>();
            }

            ConsistencyChecker.PostCheck();
            base.FinalizeAction();
        }

        public override bool DeviceValidation() {
            if (!base.DeviceValidation()) {
                return false;
            }

            CheckPasswordRequirement();

            // With protection on, the password handler must succeed; a cancelled prompt skips the
            // communication-error message but still sets WriteRejectedError.
            if (PasswordProtected && !new PasswordProtectionHandler(this, true).PrepareExecute()) {
                if (!Status.IsCancelled) {
                    FeedbackComposer.ShowCommunicationError();
                }

                Status.SetError<WriteRejectedError>();
                return false;
            }

            // When both slots match, DetectUpdateSlot asks the user to choose, and cancelling
            // there fails validation.
            if (!DetectUpdateSlot()) {
                return false;
            }

            if (!IsInternalNetwork()) {
                Status.SetError<WriteRejectedError>();
                return false;
            }

            return ConsistencyChecker.PreCheck();
        }

        public void SetFirmwareFile(IFirmwareFileProvider provider) {
            // The slot setup below is applied again because it lives on the updater object that
            // was just replaced.
            m_Updater = (NConductorModuleFirmwareUpdater)provider;
            DetectUpdateSlot();
        }

        private void GetUpdatedFWVersion() {
            // Any slot other than 1 or 2 leaves the properties unchanged.
            switch (m_UpdateSlot) {
                case 1:
                    Device.ParameterSetProperties.Get<IProperty>("Slot1_ModuleInfo_FirmwareRevision").SetValueRaw(m_Updater.NewSlotInfo[1].Im0Data.SoftwareRevision.SalesVersionString);
                    break;
                case 2:
                    Device.ParameterSetProperties.Get<IProperty>("Slot2_ModuleInfo_FirmwareRevision").SetValueRaw(m_Updater.NewSlotInfo[2].Im0Data.SoftwareRevision.SalesVersionString);
                    break;
    }
        }

        private bool DetectUpdateSlot() {
            // The slot stays 0 when neither slot holds the module, which leads to
            // WrongHardwareConfigurationError below.
            m_UpdateSlot = 0;
            var im0data = SlotInfos[1].Im0Data;
            if (im0data.OrderID == MLFB_NEUTRAL_CONDUCTOR) {
                m_UpdateSlot = 1;
            }

            // A match in slot 2 overrides slot 1; the block below asks the user when both slots
            // match.
            im0data = SlotInfos[2].Im0Data;
            if (im0data.OrderID == MLFB_NEUTRAL_CONDUCTOR) {
                m_UpdateSlot = 2;
            }

            im0data = SlotInfos[1].Im0Data;
            if (im0data.OrderID == MLFB_NEUTRAL_CONDUCTOR) {
                im0data = SlotInfos[2].Im0Data;
                if (im0data.OrderID == MLFB_NEUTRAL_CONDUCTOR) {
                    // Each dialog line shows that slot's current firmware version.
                    string msg = string.Format(Siemens.Automation.PMC.Properties.Resource.NConductorFWVersion, SlotInfos[1].Im0Data.SoftwareRevision.SalesVersionString);
                    string msg2 = string.Format(Siemens.Automation.PMC.Properties.Resource.NConductorFWVersion, SlotInfos[2].Im0Data.SoftwareRevision.SalesVersionString);
                    using (var selectSlotForm = new SelectSlotForModuleUpdateForm(msg, msg2)) {
                        if (selectSlotForm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                            m_UpdateSlot = (ushort)selectSlotForm.SelectedSlotNumber;
                        }
                        else {
                            Status.IsCancelled = true;
                            return false;
                        }
                    }
                }
            }

            m_Updater.SlotNr = m_UpdateSlot;
            m_Updater.UpdateFirmwareBlockFreeAddress = "Local_Device_Diagnostics/LDD_Bit3_";
            switch (m_UpdateSlot) {
                case 1:
                    m_Updater.UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_";
                    m_Updater.UpdateCommand = 41;
                    // The end command is the start command plus 2: 43 for slot 1, 46 for slot 2.
                    m_Updater.UpdateCommandEnd = (ushort)(m_Updater.UpdateCommand + 2);
                    m_Updater.ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot1_ModuleInfo"));
                    break;
                case 2:
                    m_Updater.UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit5_";
                    m_Updater.UpdateCommand = 44;
                    m_Updater.UpdateCommandEnd = (ushort)(m_Updater.UpdateCommand + 2);
                    m_Updater.ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot2_ModuleInfo"));
                    break;
                default:
                    Status.SetError<WrongHardwareConfigurationError>();
                    return false;
            }
            return true;
        }
        protected override bool Confirmation() {
            return m_Updater.Confirmation();
        }

        public override void Execute() {
            m_PasswordProtectedBeforeFWUpgrade = PasswordProtected;

            // Waits 300 ms before the first write.
            System.Threading.Thread.Sleep(300);

            // If protection cannot be lifted, nothing is written to the module.
            if (m_PasswordProtectedBeforeFWUpgrade && !DisableAccessProtection()) {
                Status.SetError<CouldNotDisablePasswordForFWUpdateError>();
                if (logger.IsErrorEnabled) {
                    logger.Error(new StringBuilder("Disabling password failed.").ToString());
                }
                return;
            }
            m_Updater.Execute(false);

            // Protection is turned back on right after the transfer, and FinalizeAction then
            // checks that it really is.
            ReEnableAccessProtectionWithLog(m_PasswordProtectedBeforeFWUpgrade, "");
        }

        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion) {
            // Accepts every module type and device version string.
            return true;
        }

        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question) {
            // Accepts any current firmware version as well.
            return true;
        }
    }
}
