/*
 * Writes the device's offline parameter set to the breaker, waits, reads every readable value back
 * into a project copy of the device, and compares the two to set the device's edit status.
 * Confirmation first rejects write-protected devices and half-filled daylight-saving slots, then
 * asks through the standard prompt. Execute drives a protocol executor step by step and splits the
 * progress bar into roughly 40% writing, 10% waiting, 40% reading back and 10% comparing. A write
 * failure or a broken network during read-back ends Execute with Status still set. Otherwise
 * Status is reset, and a mismatch is signalled only through ActionNeedsReactionAfterwards and a
 * Modified edit status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// Contains all methods to download the configuration into a device.
    /// </summary>
    public class DownloadConfiguration : Sentron3WLDeviceAction
    {
        /// <summary>
        /// Download a configuration to a device.
        /// </summary>
        /// <param name="device">The device the operation shall be performed on.</param>
        /// <param name="actionText">Text that shall be displayed during action executing</param>
        public DownloadConfiguration(Device device, string actionText)
            :base(device, actionText)
        {
        }

        /// <summary>
        /// Shows a dialog asking the user if he wants to download the parameters to the device.
        /// </summary>
        /// <returns>True if the parameters shall be downloaded, false otherwise.</returns>
        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }
            
            // Each of the ten daylight-saving slots must have both times set or both zero; since
            // && binds tighter than ||, the test is true when exactly one is zero, e.g. start 0
            // and end 5 sets invalidDaylightSettings and no prompt is shown.
            for (int i = 1; i <= 10; i++)
            {
                var startTime = Device.ParameterSetProperties.Get<IProperty>("DaylightSaving" + i + "_StartTime").Value.ToInt();
                var endTime = Device.ParameterSetProperties.Get<IProperty>("DaylightSaving" + i + "_EndTime").Value.ToInt();
                
                if (startTime == 0 && endTime != 0 || startTime != 0 && endTime == 0)
                {
                    Status.SetError<DeviceActionError.invalidDaylightSettings>();
                    return false;
                }
            }       

            return StandardConfirmation();
        }

        /// <summary>
        /// Here happens the communication with the device for executing the action.
        /// </summary>
        public override void Execute()
        {
            RequestTypeEnum requestTypeToSend;
            if (PasswordProtected)
            {
                requestTypeToSend = RequestTypeEnum.ProtectedWrite;
            }
            else
            {
                requestTypeToSend = RequestTypeEnum.SingleWrite;
            }

            List<IDeviceProperty> dpList = GetDevicePropertiesToBeWritten();

            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(dpList));
            }                
            
            // The executor is built over the properties from GetDevicePropertiesToBeWritten, cast
            // to addresses, and performs the actual writes each time Step is called.
            var executor = Master.GetExecutor(requestTypeToSend, this, dpList.Cast<IAddress>().ToArray());

            // The writing share of 40% is spread over the executor's steps, e.g. 8 steps give 5%
            // per step.
            double currentCompletionPercentage = Convert.ToDouble(40) / Convert.ToDouble(executor.NumberOfSteps); // Up to 40 % for sending the parameters

            // For SAK115, Step is called once per property in dpList, and failures are only logged
            // so the remaining properties are still written; other address types call Step until
            // it returns false, pausing for the configured breaker delay between steps.
            if (Device.ParameterSetProperties.Get<IProperty>("COM").Value.ToInt() == (int)AddressType.SAK115)
            {
                foreach (var dp in dpList)
                {
                    if (!executor.Step())
                    {
                        s_Logger.WarnFormat("UploadConfiguration.Execute.Step: device property {0} error = {1}", dp.Name, Status);
                    }
                    ProgressBarDialog.PerformStep(currentCompletionPercentage);
                }
            }
            else
            {
                // Break between the writing steps
                while (executor.Step())
                {
                    ProgressBarDialog.PerformStep(currentCompletionPercentage);
                    Thread.Sleep(KernelSettings.Default.CommunicationDelayForBreaker);
                }
            }

            ProgressBarDialog.PerformStep(currentCompletionPercentage);

            // When the executor reports a result, it sets Status, and a problematic Status ends
            // Execute before any read-back, leaving EditStatus unchanged.
            if (executor.Result.HasValue)
            {
                Status.SetFromCallStateEnum(executor.Result.Value);
            }

            if (Status.IsProblematic)
            {
                //Abbruch Transfer or other error
                return;
            }

            // Here is will upload and compare all dp's with currents
            currentCompletionPercentage = Convert.ToDouble(10) / Convert.ToDouble(20);  // Up to 50 % needles 20 * 250 ms = 5 s

            ProgressBarDialog.SetText(Resource.DownloadMessageText_WaitForDevice);

            // The device gets 20 × 250 ms = 5 s before the read-back, with each tick adding 10 /
            // 20 = 0.5% for 10% in total.
            for (int i = 1; i <= 20; i++)
            {
                Thread.Sleep(250);
                ProgressBarDialog.PerformStep(currentCompletionPercentage);
            }

            // First upload all device properties in the memory
            var copy = (Device)Device.Project.ObjectHandler.CopyProjectItem(Device);
            // Read-back values go into a copy so the offline values in Device stay intact for the
            // comparison below.
            List<IDeviceProperty> dps = GetDevicePropertiesToBeRead(copy);

            // With 80 properties, each read adds 40 / 80 = 0.5%.
            currentCompletionPercentage = Convert.ToDouble(40) / Convert.ToDouble(dps.Count);

            ProgressBarDialog.SetText(Resource.DownloadMessageText_ReceiveOnlineData);
            foreach (var dp in dps)
            {
                ushort[] data;
                if (!ReceiveFromDevice(dp, out data))
                {
                    s_Logger.WarnFormat("UploadConfiguration.Execute: device property {0} error = {1}", dp.Name, Status);

                    // A broken network ends the action with the error status kept and EditStatus
                    // left as it was; other read errors are logged and leave that property with its
                    // copied value.
                    if (Status.Error.Is<DeviceActionError.NetworkBrokenError>())
                    {
                        return;
                    }
                }
                else
                {
                    // A successful read stores the raw register words in the copy's property.
                    dp.TransportValue = data;
                }

                ProgressBarDialog.PerformStep(currentCompletionPercentage);
            }

            // now check all parameters for equality

            var dpsOnline = copy.ParameterSetProperties.GetAll().ToArray();

            currentCompletionPercentage = Convert.ToDouble(10) / Convert.ToDouble(dpsOnline.Length);

            ProgressBarDialog.SetText(Resource.DownloadMessageText_ValidateDownload);

            bool checkResult = true;

            // Only IProperty entries are compared, matched by name against the offline set; the
            // first mismatch stops the loop, which is why the bar is forced to 100% afterwards.
            foreach (var deviceProperty in dpsOnline)
            {
                if (deviceProperty is IProperty)
                {
                    var dp = deviceProperty as IProperty;
                    var dpOffline = Device.ParameterSetProperties.Get<IProperty>(deviceProperty.Name);

                    if (dpOffline != null)
                    {
                        // Values are compared by their ToString text, and only for properties
                        // accepted by PropertyIsRelevantForCompare; a property missing offline
                        // fails the check regardless of relevance.
                        if (PropertyIsRelevantForCompare(dpOffline) && (dp.Value.ToString() != dpOffline.Value.ToString()))
                        {
                            s_Logger.WarnFormat("Check faild on \"{0}\" after download. Online = \"{1}\" Offline = \"{2}\"",
                                deviceProperty.Name, dp.Value, dpOffline.Value);
                            checkResult = false;
                            break;
                        }
                    }
                    else
                    {
                        s_Logger.WarnFormat("Check faild on \"{0}\" after download", deviceProperty.Name);
                        checkResult = false;
                        break;
                    }
                }

                ProgressBarDialog.PerformStep(currentCompletionPercentage);
            }

            ProgressBarDialog.SetCurrentProgress(100, "");

            // A failed check leaves the device marked Modified and asks for a follow-up reaction,
            // while a full match marks it Synchron; Status is reset in both cases, so a mismatch
            // is not reported as an action error.
            if (!checkResult)
            {
                ActionNeedsReactionAfterwards = true;
                Device.EditStatus = EditStatusEnum.Modified;
            }
            else
            {
                Device.EditStatus = EditStatusEnum.Synchron;
            }

            Status.Reset();
        }

        /// <summary>
        /// Excludes compound properties and those that are internal, filtered by supported firmware
        /// or tags, inactive or hidden, so only the remaining ones can make the comparison fail.
        /// </summary>
        private bool PropertyIsRelevantForCompare(IProperty property)
        {
            if (property is ICompound)
            {
                return false;
            }
            if (property.Internal ||
                property.FilteredBySupportedFirmware() ||
                property.FilteredBySupportedTags() ||
                !property.GetActive() ||
                !property.Visible)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Named after this class through reflection; the dump before writing uses the separate
        /// logger member instead.
        /// </summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
