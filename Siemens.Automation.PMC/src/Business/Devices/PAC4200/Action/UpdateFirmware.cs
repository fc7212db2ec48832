/*
 * Runs a PAC4200 firmware update as a mass operation made of several updater actions, one per
 * firmware file. DeviceValidation builds the updater list from the mass-operation parameters,
 * copies this action's communication settings into each updater and validates the ones that have a
 * file. Execute relies on that list and runs each updater with a file in turn, retrying failures.
 * It stops at the first updater that still fails. Each updater's Status is copied into this
 * action's Status, which drives the retry and stop decisions.
 */
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls.MassOperations;
using System.Collections.Generic;
using System.Threading;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC4200DeviceAction
    {
        /// <summary>
        /// Filled by CreateUpdaterList during DeviceValidation; entries with an empty FilePath stay
        /// in the list but are skipped.
        /// </summary>
        private List<IFirmwareFileProvider> m_Updaters;

        public UpdateFirmware(Device device, string actionText)
          : base(device, actionText) {
            IsOtherCommunicationAllowedOnMaster = false;
        }

        private void AddUpdater(IFirmwareFileProvider updateAction) {
            // Every updater runs on this action's Master, Device, password state and progress
            // dialog, so updaters must be added through here.
            SetUpdaterParamters((PAC4200DeviceAction)updateAction);
            m_Updaters.Add(updateAction);
        }

        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId) {
            // The control is built for PAC4200 with quiet device-firmware and language-pack
            // updaters, whatever typeId is passed.
            return new UpdateDeviceFirmwareControl(TypeId.PAC4200, new UpdateDeviceFirmware(null, null) { IsQuiet = true }, new UpdateLanguagePack(null, null) { IsQuiet = true });
        }

        public override bool DeviceValidation() {
            int index = -1; 
            if (CheckProfinetSlotModulesValidation(out index) == false) {
                return false;
            }

            CreateUpdaterList();

            // All stops at the first updater that fails validation, so later ones are not checked.
            return m_Updaters.All(ExecuteDeviceValidation);
        }

        public override void Execute() {
            if (m_Updaters != null) {
                // The package is rejected as a whole only when no updater has a file.
                if (m_Updaters.All(x => string.IsNullOrEmpty(x.FilePath))) {
                    Status.SetError<WrongUpdatePackageError>();
                    return;
                }
            }

            foreach (IFirmwareFileProvider firmwareUpdater in m_Updaters.Where(x => !string.IsNullOrEmpty(x.FilePath))) {
                // Example: the post-decrement test passes for 5, 4, 3, 2 and 1, so an updater that
                // keeps failing runs six times in all, ten seconds apart.
                int retryCounter = 5;
                do {
                    ExecuteUpdate((PAC4200DeviceAction)firmwareUpdater);
                    if (Status.IsProblematic) {
                        // A wrong package leaves the retry loop at once.
                        if (Status.Error.Is<WrongUpdatePackageError>()) {
                            break;
                        }
                        Thread.Sleep(10000);
                    }
                } while (retryCounter-- > 0 && Status.IsProblematic);

                // The first updater that still fails ends Execute; later updaters are not run, and
                // the feedback names the failing file.
                if (Status.IsProblematic) {
                    ((IUpdateFirmwareFeedbackComposer)FeedbackComposer).SetMassOperationFirmwareUpdateFailedText(firmwareUpdater.FilePath);
                    return;
                }
            }
        }

        private bool ExecuteDeviceValidation(IFirmwareFileProvider firmwareUpdater) {
            // A null updater, or one without a file, passes validation.
            if (firmwareUpdater != null && !string.IsNullOrEmpty(firmwareUpdater.FilePath)) {
                var pacFwUpdater = (PAC4200DeviceAction)firmwareUpdater;

                if (!pacFwUpdater.CommandEnabledViaCurrentInterface()) {
                    ((IUpdateFirmwareFeedbackComposer)FeedbackComposer).SetMassOperationNotAllowedThroughCurrentInterfaceText();
                    return false;
                }

                if (!pacFwUpdater.DeviceValidation()) {
                    Status.SetFromOtherStatusObject(pacFwUpdater.Status);
                    return false;
                }
            }

            return true;
        }

        private void SetUpdaterParamters(PAC4200DeviceAction firmwareUpdater) {
            firmwareUpdater.Text = Text;
            firmwareUpdater.Master = Master;
            firmwareUpdater.PasswordProtected = PasswordProtected;
            firmwareUpdater.ProgressBarDialog = ProgressBarDialog;
            firmwareUpdater.DisableProgressBar = DisableProgressBar;
            firmwareUpdater.Device = Device;
            firmwareUpdater.ModbusRequestProcessor = ModbusRequestProcessor;
        }

        private void ExecuteUpdate(PAC4200DeviceAction firmwareUpdater) {
            firmwareUpdater.ProgressBarDialog = ProgressBarDialog;
            firmwareUpdater.Execute();
            // Overwrites this action's Status with the updater's, which the retry loop in Execute
            // then reads.
            Status.SetFromOtherStatusObject(firmwareUpdater.Status);
        }

        private void CreateUpdaterList() {
            m_Updaters = new List<IFirmwareFileProvider>();

            // Parameters 0 and 1 are always added; parameters 2 to 5 are added only when given and
            // when either communication slot reports the matching code 2, 4, 5 or 3.
            AddUpdater(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0));
            AddUpdater(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(1));

            var updateFilePac = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(2);
            if (updateFilePac != null) {
                if (Device.Handle.Communication.Slot1 == 2 || Device.Handle.Communication.Slot2 == 2) {
                    // Module updaters start with a null device; AddUpdater copies in Device and
                    // Master.
                    var updateModulePacProfibusFirmware = new UpdateModulePACProfibusFirmware(null, null) { IsQuiet = true, FilePath = ((IFirmwareFileProvider)updateFilePac).FilePath };
                    updateModulePacProfibusFirmware.SetFirmwareFile(updateFilePac);
                    AddUpdater(updateModulePacProfibusFirmware);
                }
            }

            var updateFilePacProfinet = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(3);
            if (updateFilePacProfinet != null) {
                if (Device.Handle.Communication.Slot1 == 4 || Device.Handle.Communication.Slot2 == 4) {
                    var updateModulePacProfinetFirmware = new UpdateModulePACProfinetFirmware(null, null) { IsQuiet = true, FilePath = ((IFirmwareFileProvider)updateFilePacProfinet).FilePath };
                    updateModulePacProfinetFirmware.SetFirmwareFile(updateFilePacProfinet);
                    AddUpdater(updateModulePacProfinetFirmware);
                }
            }

            var updateFileNCO = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(4);
            if (updateFileNCO != null) {
                if (Device.Handle.Communication.Slot1 == 5 || Device.Handle.Communication.Slot2 == 5) {
                    // The provider at index 4 must be an NConductorModuleFirmwareUpdater, because
                    // SetFirmwareFile casts it.
                    var updateModuleNCO = new UpdateModuleNConductorFirmware(null, null) { IsQuiet = true, FilePath = ((IFirmwareFileProvider)updateFileNCO).FilePath };
                    // AddUpdater runs first here so that Device is set before SetFirmwareFile
                    // calls DetectUpdateSlot, which reads Device.ParameterSetProperties.
                    AddUpdater(updateModuleNCO);
                    updateModuleNCO.SetFirmwareFile(updateFileNCO);
                }
            }

            var upfateFileDiDo = MassOperationParameter.GetValueAt<IFirmwareFileProvider>(5);
            if (upfateFileDiDo != null) {
                if (Device.Handle.Communication.Slot1 == 3 || Device.Handle.Communication.Slot2 == 3) {
                    var updateModuleDidoFirmware = new UpdateModuleDidoFirmware(null, null) { IsQuiet = true, FilePath = ((IFirmwareFileProvider)upfateFileDiDo).FilePath };
                    AddUpdater(updateModuleDidoFirmware);
                    updateModuleDidoFirmware.SetFirmwareFile(upfateFileDiDo);
                }
            }
        }
    }
}
