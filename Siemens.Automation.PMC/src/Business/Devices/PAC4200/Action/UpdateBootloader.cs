/*
 * Updates the PAC4200 bootloader from a file the user picks. DeviceValidation checks device type,
 * variant, PROFINET slot modules, internal network and the current software revision. Confirmation
 * then shows a warning dialog, asks for the file, loads and validates it, and shows a confirmation
 * built from the device's and the file's bootloader versions. Execute passes the loaded data and
 * version to the inherited UpdateBootLoader routine, so it depends on Confirmation having set the
 * bootloader field.
 */
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public class UpdateBootloader : UpdateFirmwares
    {
        private BootloaderFile bootloader;

        #region defines

        /// <summary>
        /// This is empty until LoadFirmwareFile has created the bootloader object.
        /// </summary>
        protected override string FWVersionInFWFile => bootloader != null ? bootloader.SalesVersion.SalesVersionString : "";

        protected override string SuccessfullyFinishedMessage => Resource.ActUpdDevBootLoader_Finished_Success;

        protected override string TimeoutFinishedMessage => Resource.ActUpdDevBootLoader_Finished_Timeout;

        /// <summary>
        /// Device identification is read each time this text is requested. If that read does not
        /// finish, the status is set from the call state and an empty string is returned instead of
        /// a message.
        /// </summary>
        protected override string ConfirmationText
        {
            get
            {
                PmcVersion deviceBlVersion;
                var blPmcVersion = Master.ReadDeviceIdentification(0,0);
                
                if (blPmcVersion.CallState == Protocols.Modbus.CallStateEnum.Finished)
                {
                    deviceBlVersion = GetBlVersionFromDeviceIdentification(blPmcVersion.Result[2]);
                }
                else
                {
                    Status.SetFromCallStateEnum(blPmcVersion.CallState);
                    return "";
                }

                return string.Format(Resource.ConfirmMsgUpdateDevice_CAT_MESSAGE, deviceBlVersion.SalesVersionString,
                    bootloader.SalesVersion.SalesVersionString);
            }
        }
        #endregion
       
        public UpdateBootloader(Device device, string actionText) : base(device, actionText)
        {
            IsOtherCommunicationAllowedOnMaster = false;
            CommunicationSetupSteps = 2;
        }

        #region other handler functions
        
        public override bool DeviceValidation()
        {
            IMData imData;
            if (!CheckDeviceType("PAC4200", out imData))
            {
                return false;
            }
            if (!CheckVariant(imData.OrderID))
            {
                return false;
            }
            var index = -1;
            if (!CheckProfinetSlotModulesValidation(out index))
            {
                return false;
            }

            if (!IsInternalNetwork())
            {
                Status.SetError<WriteRejectedError>();
                return false;
            }
            
            // Newer firmware blocks the update. Any Function above 2 is rejected, and so is
            // Function 2 with Revision or ServicePack above 0. Function 2 with both at 0, or any
            // lower Function, passes. A rejected device gets a stop message and the action is
            // marked cancelled.
            if (
                imData.SoftwareRevision.Function > 2 ||
                (imData.SoftwareRevision.Function == 2 &&
                 (imData.SoftwareRevision.Revision > 0 || imData.SoftwareRevision.ServicePack > 0)))
            {
                FeedbackHandler.Show(Resource.ActUpdDev4200_FW_BootloaderLanguagePackAfter2_0__CAT_MESSAGE, "",
                    PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Stop, PmcFeedbackBoxAcceptButton.OK);
                Status.IsCancelled = true;
                return false;
            }

            return true;
        }

        #endregion

        #region ConfirmationDialogQueries
        /// <summary>
        /// Cancelling the warning dialog marks the action cancelled. A failed file selection or
        /// load returns false with whatever status those methods set, so the final dialog is
        /// reached only with a validated file.
        /// </summary>
        override protected bool Confirmation()
        {
            using (var dlg = new BootloaderWarningDialog())
            {
                dlg.ShowDialog();
                if (dlg.DialogResult == DialogResult.Cancel)
                {
                    Status.IsCancelled = true;
                    return false;
                }
            }

            //firstly selects a file then executes the confirmation dialog
            if (!SelectUpdateFile(Resource.FileFilterBootloader))
            {
                return false;
            }
            if (!LoadFirmwareFile())
            {
                return false;
            }

            return ConfirmationDialog();
        }

        /// <summary>
        /// A new BootloaderFile replaces any earlier one. It is rejected with
        /// WrongUpdatePackageError if the file at mUpdateFilePath fails validation or its device
        /// code is not PAC4200.
        /// </summary>
        protected override bool LoadFirmwareFile()
        {
            bootloader = new BootloaderFile();
            if (!bootloader.Validate(mUpdateFilePath))
            { 
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }
            if (bootloader.MDeviceCode != "PAC4200")
            {
                Status.SetError<WrongUpdatePackageError>();
                return false;
            }

            return true;
        }

        #endregion

        public override void Execute()
        {
            UpdateBootLoader(bootloader.Data, bootloader.Data.Length, bootloader.SalesVersion);
        }
    }
}
