/*
 * Drives a firmware update of a PROFINET module in a PAC device, taking one of two paths chosen by
 * the order number read from the module 0 parameter. For 7KM9300-0AE01-0AA0, Confirmation checks
 * the selected file, its device code and that the connection is on an internal network. Execute
 * then closes the action's communication and hands the file to a separate sender whose status is
 * copied back. For 7KM9300-0AE02-0AA0, the file is loaded and checked as FWP, and Execute runs the
 * base device update with m_TargetFirmware. Any other order number goes straight to the dialog in
 * Confirmation and makes Execute do nothing.
 */
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;
using Siemens.Automation.PMC.Utils;
using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    class PacProfinetModuleFirmwareUpdater : PacFirmwareUpdater
    {
        public PacProfinetModuleFirmwareUpdater(PacDeviceAction action)
            : base(action)
        {
            this.m_Action = action;
        }

        protected override string ExpectedDeviceCode
        {
            get { return "MODULE_PROFINET"; }
        }

        public bool Confirmation()
        {
            // Setup and slot detection come before file selection, so an unsuitable slot fails
            // before the user is asked for a file.
            Setup();

            if (DetectUpdateSlot() == false)
            {
                return false;
            }

            if (SelectUpdateFile(Siemens.Automation.PMC.Properties.Resource.FileFilterFirmware) == false)
            {
                return false;
            }

            // Read here and again in Execute. Both compare the trimmed string, so surrounding
            // whitespace does not change the branch.
            var parameterItem = Device.ParameterSetProperties.Get<Business.Properties.ICompoundElement>("BDS_ACC_IM0_DATA_MODULE_0_OrderNumber").Value;

            if (parameterItem.ToString().Trim() == "7KM9300-0AE01-0AA0")
            {
                if (ValidateSelectedFile() == false)
                {
                    m_Action.Status.SetError<WrongUpdatePackageError>();
                    return false;
                }

                if (m_ModuleFirmwareFile.MDeviceCode != ExpectedDeviceCode)
                {
                    m_Action.Status.SetError<WrongUpdatePackageError>();
                    return false;
                }

                if (m_Action.IsInternalNetwork() == false)
                {
                    m_Action.Status.SetError<WriteRejectedError>();
                    return false;
                }
            }
            else if (parameterItem.ToString().Trim() == "7KM9300-0AE02-0AA0")
            {
                if (LoadFirmwareFileFWP() == false)
                {
                    return false;
                }

                if (CheckFirmwareFWP() == false)
                {
                    return false;
                }
            }

            return ConfirmationDialog();
        }

        /// <summary>
        /// Reads UseMasterCounter while holding the device mutex. Any non-zero count means another
        /// action is using the master, which records an error and reports not ready.
        /// </summary>
        public bool IsDeviceReadyForUpdate
        {
            get
            {
                m_Action.Device.Lock.WaitOne();
                var counter = m_Action.Device.UseMasterCounter;
                m_Action.Device.Lock.ReleaseMutex();
                if (counter != 0)
                {
                    m_Action.Status.SetError<OtherActionUseTheMasterError>();
                    return false;
                }
                return true;
            }
        }

        public void Execute()
        {
            var parameterItem = Device.ParameterSetProperties.Get<Business.Properties.ICompoundElement>("BDS_ACC_IM0_DATA_MODULE_0_OrderNumber").Value;

            if (parameterItem.ToString().Trim() == "7KM9300-0AE01-0AA0")
            {
                var updateModuleFirmwareSender = new UpdateModulePACProfinetlFirmwareSender(m_Action.Device, m_Action.Text)
                {
                    DisableProgressBar = m_Action.DisableProgressBar,
                    ProgressBarDialog = m_Action.ProgressBarDialog
                };
                // This action's communication is closed before the sender runs.
                m_Action.CloseCommunication();
                updateModuleFirmwareSender.FirmwareFile = m_ModuleFirmwareFile;
                updateModuleFirmwareSender.ProcessAction();

                // The sender's outcome becomes this action's status, so its errors and
                // cancellation surface through m_Action.
                m_Action.Status.SetFromOtherStatusObject(updateModuleFirmwareSender.Status);
            }
            else if (parameterItem.ToString().Trim() == "7KM9300-0AE02-0AA0")
            {
                ExecuteDeviceFirmwareUpdate(m_TargetFirmware);
                
            }
        }

        /// <summary>
        /// Only checks the file itself. On the 0AE01 path, Confirmation does the device code check
        /// separately.
        /// </summary>
        protected override bool ValidateSelectedFile(string path = "")
        {
            if (path.IsNullOrEmpty())
            {
                path = FilePath;
            }

            return m_ModuleFirmwareFile.Validate(path);
        }
    }
}
