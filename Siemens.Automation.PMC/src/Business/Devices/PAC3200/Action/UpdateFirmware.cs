/*
 * Performs a mass firmware update on a PAC3200 by chaining separate update actions.
 * DeviceValidation builds the updater list from the mass-operation parameters and validates each
 * entry; it must run before Execute, because it creates that list. Execute runs, in list order,
 * the updaters that have a file path and stops at the first problem. Each updater receives this
 * action's text, master, device, interface and progress settings when added and again just before
 * it runs, and its status is copied back into this action.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3200.Action {
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Annotations;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Controls.MassOperations;

    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC3200DeviceAction {
        private List<IFirmwareFileProvider> Updaters;

        public UpdateFirmware(Device device, string actionText) : base(device, actionText) {
            IsOtherCommunicationAllowedOnMaster = false;
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId) {
            // Builds the parameter control from quiet device-firmware and language-pack update
            // actions that have no device or text of their own.
            return new UpdateDeviceFirmwareControl(TypeId.PAC3200, new UpdateDeviceFirmware(null, null) {IsQuiet = true}, new UpdateLanguagePack(null, null) {IsQuiet = true});
        }

        public override bool DeviceValidation() {
            int OutputSlotNr;
            // The Profinet slot module check runs first; if it fails, no updater list is built.
            if (!CheckProfinetSlotModuleValidation(out OutputSlotNr)) {
                return false;
            }
            CreateUpdaterList();
            // All stops at the first updater that fails, so later updaters are not validated.
            return Updaters.All(ExecuteDeviceValidation);
        }

        public override void Execute() {
            // Entries with no file path were treated as valid and are skipped here, so only
            // selected files are flashed.
            foreach (var updater in Updaters.Where(x => !string.IsNullOrEmpty(x.FilePath))) {
                ExecuteUpdate((PAC3200DeviceAction) updater);
                // ExecuteUpdate has just copied the updater's status into this action. A problem
                // stops the loop, leaves later updaters unrun and reports which file failed.
                if (Status.IsProblematic) {
                    ((IUpdateFirmwareFeedbackComposer) FeedbackComposer).SetMassOperationFirmwareUpdateFailedText(updater.FilePath);
                    return;
                }
            }
        }

        private bool ExecuteDeviceValidation(IFirmwareFileProvider firmwareUpdater) {
            // A null or pathless entry counts as valid, so it never blocks the other updaters.
            if (firmwareUpdater != null && !string.IsNullOrEmpty(firmwareUpdater.FilePath)) {
                var pac3200DeviceAction = firmwareUpdater as PAC3200DeviceAction;
                if (!pac3200DeviceAction.CommandEnabledViaCurrentInterface()) {
                    ((IUpdateFirmwareFeedbackComposer) FeedbackComposer).SetMassOperationNotAllowedThroughCurrentInterfaceText();
                    return false;
                }
                if (!pac3200DeviceAction.DeviceValidation()) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the shared context so each sub-action talks to the same device through the same
        /// master and interface and uses this action's progress dialog.
        /// </summary>
        private void SetUpdaterParamters(PAC3200DeviceAction firmwareUpdater) {
            firmwareUpdater.Text = Text;
            firmwareUpdater.Master = Master;
            firmwareUpdater.PasswordProtected = PasswordProtected;
            firmwareUpdater.ProgressBarDialog = ProgressBarDialog;
            firmwareUpdater.DisableProgressBar = DisableProgressBar;
            firmwareUpdater.Device = Device;
            firmwareUpdater.EthernetInterface = EthernetInterface;
        }

        private void ExecuteUpdate(PAC3200DeviceAction firmwareUpdater) {
            SetUpdaterParamters(firmwareUpdater);
            firmwareUpdater.Execute();
            Status.SetFromOtherStatusObject(firmwareUpdater.Status);
        }

        private void AddUpdater(IFirmwareFileProvider updateAction) {
            SetUpdaterParamters(updateAction as PAC3200DeviceAction);
            Updaters.Add(updateAction);
        }

        private void CreateUpdaterList() {
            Updaters = new List<IFirmwareFileProvider>();

            // Indices 0 and 1 are added unconditionally. Indices 2 to 4 are added only when they
            // are not null and the module type reported in Slot1 matches.
            AddUpdater(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0));

            AddUpdater(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(1));

            // PAC Profibus FW
            var pacProfibus = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(2);
            // For example, a Profibus file at index 2 is ignored unless Slot1 equals
            // PAC3200ProfiBusModul.
            if (pacProfibus != null && Device.Handle.Communication.Slot1 == (int) ModuleTypeEnum.PAC3200ProfiBusModul) {
                var moduleUpdater = new UpdateModulePACProfibusFirmware(null, null) {IsQuiet = true, FilePath = pacProfibus.FilePath};
                moduleUpdater.SetFirmwareFile(pacProfibus);
                AddUpdater(moduleUpdater);
            }

            // PAC Profinet FW
            var pacProfinet = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(3);
            if (pacProfinet != null && Device.Handle.Communication.Slot1 == (int) ModuleTypeEnum.PAC3200ProfiNetModul) {
                var moduleUpdater = new UpdateModulePACProfinetFirmware(null, null) {IsQuiet = true, FilePath = pacProfinet.FilePath};
                moduleUpdater.SetFirmwareFile(pacProfinet);
                AddUpdater(moduleUpdater);
            }

            // nConductor FW
            var nConductor = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(4);
            if (nConductor != null && Device.Handle.Communication.Slot1 == (int) ModuleTypeEnum.PAC3200NConductorModul) {
                // FilePath is not set here, unlike the Profibus and Profinet cases.
                // SetFirmwareFile replaces the inner updater with the given provider, and FilePath
                // reads from that updater.
                var moduleUpdater = new UpdateModuleNConductorFirmware(null, null) {IsQuiet = true};
                AddUpdater(moduleUpdater);
                moduleUpdater.SetFirmwareFile(nConductor);
            }
        }
    }
}
