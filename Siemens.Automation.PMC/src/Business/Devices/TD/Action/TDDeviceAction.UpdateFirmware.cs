/*
 * Runs a firmware update on a TD device as a device action, handing almost all of the work to an
 * UpdateSnGDeviceFirmwareZip updater that it owns. During validation, the base sequence calls this
 * class's overrides: it tries to bring the device out of update mode and skips the firmware check,
 * and ConsistencyChecker.PreCheck must then pass. Confirmation passes the IM data read during
 * validation to the updater and asks the user to accept that logs will be erased. After that the
 * updater confirms, loads the file and runs, and FinalizeAction runs the base finalization only
 * after a failure or a passing PostCheck.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.TD.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : TDDeviceAction, IFirmwareFilePath
    {
        internal UpdateSnGDeviceFirmwareZip m_Updater;

        public UpdateFirmware(Device device, string actionText)
            : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            // The updater is tied to this action and gets fresh TD global and update state
            // objects, plus a version reader bound to this action.
            m_Updater = new UpdateSnGDeviceFirmwareZip(
                SystemFileDeviceIds.TD500, this, new TDGlobalState(),
                new TDFirmwareUpdateState(),
                new _Helper.TDFwVersion(this));
        }

        public override bool IsStoppable
        {
            get { return false; }
        }

        /// <summary>
        /// The UsedImplicitly attribute marks this as reached by name, not by direct calls; the
        /// updater given to the control has no action, state or version objects, so it only backs
        /// the parameter control.
        /// </summary>
        [UsedImplicitly]
        public static Control CreateParameterControl(TypeId typeId)
        {
            return new UpdateDeviceFirmwareControl(
                typeId,
                new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.TD500, null, null, null, null));
        }

        /// <summary>
        /// The base version fails whenever the device is in update mode; this one attempts a
        /// recovery and succeeds if the status is not problematic afterwards, also when no recovery
        /// was needed.
        /// </summary>
        protected override bool RecoverFromUpdateMode()
        {
            if (m_Updater.IsUpdateMode())
            {
                m_Updater.RecoverFromUpdateMode();
            }

            return !Status.IsProblematic;
        }

        protected override bool CheckFirmware(DeviceValidationQuestion question)
        {
            //No firmware check for firmware update action
            return true;
        }

        protected override bool Confirmation()
        {
            //set imdata so that the updater doesn't need to read it from the device again
            m_Updater.ImData = m_ImData;
            // Any answer other than Yes, including closing the box, cancels the action before the
            // updater is consulted.
            if (FeedbackHandler.Show(
                Resource.Act_UpdateTdFwWarningOnErasedLogs_CAT_MESSAGE, "",
                PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Warning,
                PmcFeedbackBoxAcceptButton.OK) != DialogResult.Yes)
            {
                Status.IsCancelled = true;
                return false;
            }

            return m_Updater.Confirmation();
        }

        public override void Execute()
        {
            // In a mass operation the firmware path comes from the first parameter value;
            // otherwise the updater uses whatever was assigned through FilePath.
            if (MassOperationParameter != null)
            {
                m_Updater.LoadFirmwareFile(
                    MassOperationParameter.GetValueAt<IFirmwareFileProvider>( 0 ).FilePath );
            }

            m_Updater.Execute( false );
        }

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        public override bool DeviceValidation()
        {
            // Short-circuits, so PreCheck runs only when the base validation succeeded.
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        protected override void FinalizeAction()
        {
            // A failed run always reaches base finalization without PostCheck; a successful run
            // reaches it only if PostCheck passes.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }
    }
}
