/*
 * Runs a firmware update on one device by delegating to a zip-based updater set up with this
 * device's state-name providers and version checker. The base-class hooks cover validation (base
 * checks plus a consistency pre-check), a confirmation dialog followed by the updater's own
 * confirmation, execution and finalization. The updater instance carries the file path, IM data
 * and update-mode handling across these steps.
 */
using System;
using System.Windows.Forms;
using log4net;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.TD400.Action._Helper;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.MassOperations;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.TD400.Action
{
    [UpdateFirmwareFeedbackComposerUser]
    public class UpdateFirmware : TD400DeviceAction, IFirmwareFilePath
    {
        internal UpdateSnGDeviceFirmwareZip m_Updater;

        public override bool IsStoppable
        {
            get { return false; }
        }
        public UpdateFirmware(Device device, string actionText) : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;

                        
            // The version helper gets this action so it can read versions and set errors on this
            // action's Status.
            m_Updater = new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.TD400, this, new TD400GlobalState(), new TD400FirmwareUpdateState(), new TD400FwVersion(this));
        }

        

        [UsedImplicitly]
        public new static Control CreateParameterControl(TypeId typeId)
        {
            // The settings control gets its own updater built without an action, separate from
            // m_Updater.
            return new UpdateDeviceFirmwareControl(typeId, new UpdateSnGDeviceFirmwareZip(SystemFileDeviceIds.TD400), null);
        }

        protected override bool RecoverFromUpdateMode()
        {
            if (m_Updater.IsUpdateMode())
            {
                m_Updater.RecoverFromUpdateMode();
            }
               

            // Success is judged from Status, not from whether recovery was needed.
            return !Status.IsProblematic;
        }

        protected override bool CheckFirmware(DeviceValidationQuestion question)
        {
            return true;
        }

        protected override bool Confirmation()
        {
            // Passed on before the dialog so the updater's confirmation sees the current IM data.
            m_Updater.ImData = m_ImData;

            Cursor prevCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            var form = new FirmwareUpdateValidation(this);
            // The wait cursor covers only building the form and is restored before the modal
            // dialog opens.
            Cursor.Current = prevCursor;
            if (form.ShowDialog() != DialogResult.OK)
            {
                Status.IsCancelled = true;
                return false;
            }

            return m_Updater.Confirmation();
        }

        public override void Execute()
        {
            if (MassOperationParameter != null)
            {
                // In a mass operation the file path comes from the first mass-operation parameter.
                m_Updater.LoadFirmwareFile(MassOperationParameter.GetValueAt<IFirmwareFileProvider>(0).FilePath);
            }
            m_Updater.Execute(false);
        }

        public string FilePath
        {
            get { return m_Updater.FilePath; }
            set { m_Updater.FilePath = value; }
        }

        public override bool DeviceValidation()
        {
            return base.DeviceValidation() && ConsistencyChecker.PreCheck();
        }

        protected override void FinalizeAction()
        {
            // Base finalization is skipped only when the run had no problem but the post-check
            // fails; a problematic run skips the post-check entirely.
            if (Status.IsProblematic || ConsistencyChecker.PostCheck())
            {
                base.FinalizeAction();
            }
        }
    }
}
