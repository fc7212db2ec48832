using DevExpress.XtraEditors;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action
{
    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *

    /// <summary>
    /// This class implements the downloading of all data from the PG to the 3VL device.
    /// </summary>
    public class DownloadConfiguration : Sentron3VLDeviceAction
    {
        // =======================================================================
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        // =======================================================================

        /// <summary>
        /// Initializes a new instance of the DownloadConfiguration class.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="actionText">The action text.</param>
        public DownloadConfiguration(Device device, String actionText)
            : base(device, actionText)
        {
        }

        // =======================================================================

        /// <summary>
        /// Queries for the execution of the action.
        /// </summary>
        /// <returns>
        /// <c>true</c> if DeviceAction shall be executed; otherwise <c>false</c>.
        /// </returns>
        protected override Boolean Confirmation()
        {
            return StandardConfirmation();
        }


        // =======================================================================

        /// <summary>
        /// Execute this action.
        /// </summary>
        public override void Execute()
        {
            // determine Requesttype & get the properties to be transferred 
            // - decide for the request type depending on the optional password protection
            // - collect the properties according to the selected access type
            //   and the optional exclusiveness of the selection (weather single or all properties)
            RequestTypeEnum requestType;
            // A password-protected device needs the protected write request; a plain write would
            // not be accepted.
            if (this.PasswordProtected)
            {
                requestType = RequestTypeEnum.ProtectedWrite;
            }
            else
            {
                requestType = RequestTypeEnum.Write;
            }

            List<IDeviceProperty> propertiesForSending = GetDevicePropertiesToBeWritten();

            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(propertiesForSending));
            }

            // execute the communication for writing data...

            var executor = Master.GetExecutor(requestType, this, propertiesForSending.Cast<IAddress>().ToArray());

            // The write phase takes 40 % of the bar, spread over the executor steps. For example,
            // 8 steps give 5 per step.
            var incrementTime = Convert.ToDouble(40) / Convert.ToDouble(executor.NumberOfSteps);

            while (executor.Step())
            {
                ProgressBarDialog.PerformStep(incrementTime);
                // This pause after every step paces the breaker bus; its length comes from the
                // kernel settings.
                System.Threading.Thread.Sleep(KernelSettings.Default.CommunicationDelayForBreaker);
            }

            // The last Step() call returns false without advancing the bar inside the loop, so one
            // more increment is added here.
            ProgressBarDialog.PerformStep(incrementTime);

            if (executor.Result.HasValue)
            {
                Status.SetFromCallStateEnum(executor.Result.Value);
            }

            //jump out if the write process could not be executed.
            if (Status.IsProblematic)
            {
                // On a failed write the compare is skipped and Status stays set, because the reset
                // further down is never reached.
                return;
            }

            // Wait 5 seconds to ensure that the device is able to restart and save persistently.
            incrementTime = (Convert.ToDouble(10) / Convert.ToDouble(20));
            ProgressBarDialog.SetText(Resource.DownloadMessageText_WaitForDevice);

            // 20 × 250 ms = 5 s wait, and 20 × 0.5 = 10 % of the bar.
            for (Int32 i = 1; i <= 20; i++)
            {
                System.Threading.Thread.Sleep(250);
                ProgressBarDialog.PerformStep(incrementTime);
            }

            // Compare the data...

            // Create a copy of the offline device to compare against
            var offlineDevice = (Device)this.Device.Project.ObjectHandler.CopyProjectItem(this.Device);

            // Get all IProperties in the same order as they will be read during the download
            List<IDeviceProperty> propertiesForCompare = GetDevicePropertiesToBeRead(offlineDevice);

            // The read-back takes 40 %. If the list were empty, Count would be 0 and the increment
            // would become infinity.
            incrementTime = (Convert.ToDouble(40) / Convert.ToDouble(propertiesForCompare.Count));
            ProgressBarDialog.SetText(Resource.DownloadMessageText_ReceiveOnlineData);
            Boolean readFailed = false;

            foreach (var address in propertiesForCompare)
            {
                UInt16[] rawData;
                if (this.ReceiveFromDevice(address, out rawData) == false)
                {
                    s_Logger.WarnFormat("UploadConfiguration.Execute: device property {0} error = {1}", address.Name, Status);
                    readFailed = true;
                    if (Status.IsProblematic)
                    {
                        // A single failed read is logged and remembered, and the loop goes on; it stops only
                        // once Status turns problematic.
                        break;
                    }
                }
                else
                {
                    address.TransportValue = rawData;
                }

                ProgressBarDialog.PerformStep(incrementTime);
            }

            if (Status.IsProblematic)
            {
                return;
            }

            var propertiesOnDevice = offlineDevice.ParameterSetProperties.GetAll().ToArray();

            // Compare downloaded properties property one by one
            incrementTime = (Convert.ToDouble(10) / Convert.ToDouble(propertiesOnDevice.Length));
            ProgressBarDialog.SetText(Resource.DownloadMessageText_ValidateDownload);

            Boolean compareResult = !readFailed;
            foreach (var sourceItem in propertiesOnDevice)
            {
                if (sourceItem is IProperty)
                {
                    var sourceProperty = sourceItem as IProperty;
                    var targetProperty = this.Device.ParameterSetProperties.Get<IProperty>(sourceItem.Name);

                    if (targetProperty != null)
                    {
                        if (PropertyIsRelevantForCompare(targetProperty))
                        {
                            // Values are compared by their string form, so two values that look
                            // the same as text count as equal.
                            if (sourceProperty.Value.ToString() != targetProperty.Value.ToString())
                            {
                                s_Logger.WarnFormat("Check faild on \"{0}\" after download. Online = \"{1}\" Offline = \"{2}\"",
                                    sourceItem.Name, sourceProperty.Value, targetProperty.Value);
                                compareResult = false;
                            }
                        }
                    }
                    else
                    {
                        // If a read-back property is missing in the project device, it counts as a
                        // mismatch and the compare stops at once.
                        s_Logger.WarnFormat("Check faild on \"{0}\" after download", sourceItem.Name);
                        compareResult = false;
                        break;
                    }
                }

                ProgressBarDialog.PerformStep(incrementTime);
            }

            ProgressBarDialog.SetCurrentProgress(100, "");

            //Set final editstatus
            if (!compareResult)
            {
                // A mismatch leaves the device marked Modified and asks for a follow-up reaction
                // instead of an error.
                this.ActionNeedsReactionAfterwards = true;
                this.Device.EditStatus = EditStatusEnum.Modified;
            }
            else
            {
                this.Device.EditStatus = EditStatusEnum.Synchron;
            }

            //reset Status
            Status.Reset();
        }

        // =======================================================================

        private Boolean PropertyIsRelevantForCompare(IProperty property)
        {
            // Compound properties are skipped, since their parts are checked on their own.
            if (property is ICompound) 
            {
                return false;
            }

            // Internal, filtered, inactive or hidden properties are not compared, because they may
            // legally differ after a download.
            if (property.Internal 
                || property.FilteredBySupportedFirmware() 
                || property.FilteredBySupportedTags() 
                || !property.GetActive()
                || !property.Visible)
            {
                return false;
            }

            return true;
        }

        // =======================================================================
    }

    // * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * * *
}
