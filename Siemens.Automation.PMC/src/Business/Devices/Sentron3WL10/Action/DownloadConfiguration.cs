/*
 * Writes every property returned by GetDevicePropertiesToBeWritten to the device between a login
 * and a logout, advancing the progress bar once per property. The first failed write resumes
 * communication, aborts with COMMAND and returns, leaving EditStatus unchanged. Only a run that
 * completes marks the device Synchron. FinalizeAction then runs the base finalization and checks
 * the device for a configuration error.
 */
using System;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    public class DownloadConfiguration : Sentron3WL10DeviceAction
    {
        public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
        {
            WriteAction = true;
        }
       
        protected override bool Confirmation() => StandardConfirmation();

        public override bool DeviceValidation()
        {
            if (!base.DeviceValidation())
            {
                return false;
            }

            return IsDeviceProgrammingEnabled();
        }

        public override void Execute()
        {
            // The list is built before login, so the optional dump is logged even when login then
            // fails.
            var devicePropertiesToBeWritten = GetDevicePropertiesToBeWritten();

            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(devicePropertiesToBeWritten));
            }
            
            // Progress step per property, e.g. 4 properties give 25 each. With an empty list the
            // loop never runs and progress is set to 100 directly.
            var currentProgress = Convert.ToDouble(100)/ Convert.ToDouble(devicePropertiesToBeWritten.Count);
            var communicationMaster = (ISentron3WL10CommunicationMaster) Master;

            if (!Login())
            {
                return;
            }

            foreach (var item in devicePropertiesToBeWritten)
            {
                if (!SendToDevice(item, new  ActionCommand(item.TransportValue)))
                {
                    communicationMaster.ResumeCommunication();
                    communicationMaster.Abort(COMMAND);
                    return;
                }

                ProgressBarDialog.PerformStep(currentProgress);
            }

            if (!Logout())
            {
                return;
            }

            ProgressBarDialog.SetCurrentProgress(100, string.Empty);
            // Reached only after all writes and the logout succeed.
            Device.EditStatus = EditStatusEnum.Synchron;
        }

        protected override void FinalizeAction()
        {
            base.FinalizeAction();
            CheckConfigurationErrorOnDevice();
        }
    }
}
