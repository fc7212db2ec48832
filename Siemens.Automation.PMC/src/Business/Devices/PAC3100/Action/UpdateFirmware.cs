/*
 * Runs a combined firmware and language-pack update on a PAC3100 by handing the work to two
 * sub-actions that arrive as mass-operation parameters. Execute takes the firmware updater from
 * index 0 and the language updater from index 1. It runs each one only when that updater has a
 * file path set. Before each run, ExecuteUpdate copies this action's master, password flag,
 * progress dialog and device into the sub-action, and afterwards copies the sub-action's status
 * back. A problematic status after either step records the failing file path and stops, so a
 * failed firmware step means the language step never runs.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Action
{
    using System.Windows.Forms;
    using Annotations;
    using Business;
    using Controls.MassOperations;

    /// <summary>
    /// Class to upgrade the firmware of PAC3100
    /// </summary>
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : PAC3100DeviceAction
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="device">Master device to run this action</param>
        /// <param name="actionText">Text that will be shown on the GUI.</param>
        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            // Set in the constructor, so the flag is already false before Execute or any
            // sub-action runs.
            IsOtherCommunicationAllowedOnMaster = false;
        }

        /// <summary>
        /// Signing in the generic UI factory
        /// </summary>
        /// <returns></returns>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            // The two sub-actions here have no device or text; the real device and connection
            // context are assigned later by ExecuteUpdate.
            return new UpdateDeviceFirmwareControl(TypeId.PAC3100, new UpdateDeviceFirmware(null, null) { IsQuiet = true }, new UpdateLanguagePack(null, null) { IsQuiet = true });
        }

        /// <summary>
        /// Execute the DeviceAction.
        /// </summary>
        public override void Execute()
        {
            // The index order is fixed: 0 is firmware and 1 is the language pack. Each provider
            // must really be a PAC3100DeviceAction, or the cast throws InvalidCastException.
            var firmwareUpdater = (PAC3100DeviceAction)MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0);
            var languageUpdater = (PAC3100DeviceAction)MassOperationParameter.GetValueAt<IFirmwareFileProvider>(1);

            // try to update firmware
            if (!string.IsNullOrEmpty(firmwareUpdater.FilePath))
            {
                ExecuteUpdate(firmwareUpdater);

                // Status holds the sub-action's result here, because ExecuteUpdate copied it just
                // before.
                if (Status.IsProblematic)
                {
                    ((IUpdateFirmwareFeedbackComposer)FeedbackComposer).SetMassOperationFirmwareUpdateFailedText(firmwareUpdater.FilePath);
                    // Returning here skips the language update entirely.
                    return;
                }
            }

            // try to update languages
            if (!string.IsNullOrEmpty(languageUpdater.FilePath))
            {
                ExecuteUpdate(languageUpdater);

                if (Status.IsProblematic)
                {
                    ((IUpdateFirmwareFeedbackComposer)FeedbackComposer).SetMassOperationFirmwareUpdateFailedText(languageUpdater.FilePath);
                    return;
                }
            }
        }

        private void ExecuteUpdate(PAC3100DeviceAction firmwareUpdater)
        {
            firmwareUpdater.Master = Master;
            firmwareUpdater.PasswordProtected = PasswordProtected;
            firmwareUpdater.ProgressBarDialog = ProgressBarDialog;
            firmwareUpdater.Device = Device;
            firmwareUpdater.Execute();
            // Without this copy, Execute's IsProblematic checks would never see a failure inside
            // the sub-action.
            Status.SetFromOtherStatusObject(firmwareUpdater.Status);
        }
    }
}
