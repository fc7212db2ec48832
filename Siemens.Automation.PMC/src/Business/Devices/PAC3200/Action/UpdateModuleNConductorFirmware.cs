/*
 * Updates the firmware of the module in slot 1 of a PAC3200 by delegating file handling,
 * confirmation and transfer to an NConductorModuleFirmwareUpdater. DeviceValidation requires an
 * internal network and then configures the updater's slot, status bit addresses, start and end
 * commands, and IM0 data. After a run without problems, FinalizeAction waits for module
 * initialisation and writes the new firmware revision into the device's parameter set.
 * SetFirmwareFile swaps in a caller-supplied updater and configures it the same way.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action {
    using Siemens.Automation.PMC.Business.Properties;

    public class UpdateModuleNConductorFirmware : PAC3200DeviceAction, IFirmwareFileProvider, IFirmwareFilePath {
        private NConductorModuleFirmwareUpdater Updater;

        public UpdateModuleNConductorFirmware(Device device, string actionText) : base(device, actionText) {
            IsOtherCommunicationAllowedOnMaster = false;
            Updater = new NConductorModuleFirmwareUpdater(this);
        }

        public string FilePath {
            get => Updater.FilePath;
            set => Updater.FilePath = value;
        }

        public bool FileCheck(string path = "") {
            return Updater.FileCheck(path);
        }

        public bool SelectUpdateFile(string filterType, string selectedPath) {
            return Updater.SelectUpdateFile(filterType, selectedPath);
        }

        public PacDeviceAction Action {
            get => this;
            // The setter is empty; Action always returns this instance.
            set { }
        }

        protected override void FinalizeAction() {
            // On a problematic status the wait and the revision write are skipped, but base
            // finalisation still runs.
            if (Status.IsProblematic == false) {
                Updater.WaitForModulInit();
                if (Updater.Timeout == false && Updater.Failed == false) {
                    // The stored revision is updated only when the module came up without a
                    // timeout or failure, using entry 1 of NewSlotInfo.
                    Device.ParameterSetProperties
                        .Get<IProperty>("Slot1_ModuleInfo_FirmwareRevision")
                        .SetValueRaw(Updater.NewSlotInfo[1].Im0Data.SoftwareRevision.SalesVersionString);
                }
            }
            base.FinalizeAction();
        }

        public override bool DeviceValidation() {
            if (base.DeviceValidation() == false) {
                return false;
            }
            // A non-internal network rejects the write before the updater is configured.
            if (!IsInternalNetwork()) {
                Status.SetError<DeviceActionError.WriteRejectedError>();
                return false;
            }
            SetupUpdater();
            return true;
        }

        protected override bool Confirmation() {
            return Updater.Confirmation();
        }

        public override void Execute() {
            Updater.Execute(false);
        }

        /// <summary>
        /// Returns true, so the module-support check never rejects a module.
        /// </summary>
        protected override bool IsModuleSupportedByThisVersion(ModuleTypeEnum slotType, string deviceSWVersion) {
            return true;
        }

        /// <summary>
        /// Returns true, so the firmware-version check is always accepted.
        /// </summary>
        protected override bool CheckFirmware(string currentFwVersion, DeviceValidationQuestion question) {
            return true;
        }

        public void SetFirmwareFile(IFirmwareFileProvider provider) {
            // The provider must be an NConductorModuleFirmwareUpdater, or the cast throws
            // InvalidCastException. The updater created in the constructor is discarded.
            Updater = (NConductorModuleFirmwareUpdater) provider;
            SetupUpdater();
        }

        private void SetupUpdater() {
            Updater.SlotNr = 1;
            Updater.UpdateFirmwareBlockFreeAddress = "Local_Device_Diagnostics/LDD_Bit3_step7";
            Updater.UpdateActiveSyncFlagAddress = "Local_Device_Diagnostics/LDD_Bit2_step7";
            Updater.UpdateCommand = (ushort) Command.StartModuleFirmwareUpdateTransferBlock;
            Updater.UpdateCommandEnd = (ushort) Command.ReadyPerformModuleFirmwareUpdateTransferBlock;

            // IM0 data is read from the device's Slot1_ModuleInfo property, matching SlotNr 1.
            Updater.ImData = GetIM0Data(Device.ParameterSetProperties.Get<IDeviceProperty>("Slot1_ModuleInfo"));
        }
    }
}
