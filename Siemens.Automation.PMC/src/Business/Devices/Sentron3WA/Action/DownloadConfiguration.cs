/*
 * Writes the device's offline configuration to the connected device, then reads it back and checks
 * that the write took. Execute runs four phases on one progress bar: a write step per property
 * through an executor from Master, a short fixed wait, a read-back into a copy of the device, and
 * a compare of that copy against the original. A failed write or a network break during read-back
 * ends the action early. Otherwise the compare decides whether the device is marked synchronized
 * or modified.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    public class DownloadConfiguration : Sentron3WADeviceAction
    {
        public DownloadConfiguration(Device device, string actionText) : base(device, actionText)
        {
        }

        /// <summary>
        /// Write protection is checked before the user is asked, so a protected device is refused
        /// without a prompt.
        /// </summary>
        protected override bool Confirmation()
        {
            logger.Info("Download configuration : Confirmation");
            if (!CheckWriteProtection())
            {
                return false;
            }
            return StandardConfirmation();
        }

        public override void Execute()
        {
            logger.Info("Download configuration : Execute start");

            var reqestType = RequestTypeEnum.SingleWrite;
            var dprops = GetDevicePropertiesToBeWritten().ToList();
            if (PowerManagement.AdvancedLogging 
             && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(dprops));
            }

            // The executor is built over the addresses of all properties as single-write requests,
            // and the loop below advances it with Step.
            var executor = Master.GetExecutor(reqestType, this, dprops.Cast<IAddress>().ToArray());
            // The write phase fills what the later phases leave free: 2.5 for waiting, 40 for the
            // read-back and 10 for the compare.
            double progressStep = Convert.ToDouble(100 - 2.5 - 40 - 10) / Convert.ToDouble(executor.NumberOfSteps);

            // For example, with 19 executor steps each step adds 47.5 / 19 = 2.5 percent. A failed
            // step is only logged here, and the outcome is judged afterwards from executor.Result.
            foreach (var dprop in dprops)
            {
                /*---------------------------------------------------------
                                        do next step
                ---------------------------------------------------------*/
                var initialised = executor.Step();
                if (!initialised)
                {
                    logger.WarnFormat("DownloadConfiguration.Execute.Step: device property {0} error = {1}", dprop.Name, Status);
                }
                logger.Info(String.Format("DownloadConfiguration.Execute.Step: device property {0} status = {1}", dprop.Name, Status));
                ProgressBarDialog.PerformStep(progressStep);
            }

            /*---------------------------------------------------------
             evaluate execution result
            ---------------------------------------------------------*/
            if (executor.Result != null)
            {
                // The result is applied only when it is set, read as a Modbus call state.
                Status.SetFromCallStateEnum((Protocols.Modbus.CallStateEnum)executor.Result);
            }

            // After a failed write the action ends before the wait and the read-back, and
            // EditStatus keeps its old value.
            if (Status.IsProblematic)
            {
                return;
            }

            // Five ticks of 10 / 20 = 0.5 add the 2.5 percent reserved for waiting, across about
            // 1.25 seconds of sleep.
            progressStep = Convert.ToDouble(10) / Convert.ToDouble(20);
            ProgressBarDialog.SetText(Siemens.Automation.PMC.Properties.Resource.DownloadMessageText_WaitForDevice);
            for (int i = 1; i <= 5; i++)
            {
                Thread.Sleep(250);
                ProgressBarDialog.PerformStep(progressStep);
            }

            /*---------------------------------------------------------
             check the download result
            ---------------------------------------------------------*/
            var verifyDevice = (Device)Device.Project.ObjectHandler.CopyProjectItem(Device);
            var ops = GetDevicePropertiesToBeRead(verifyDevice);
            // The 40 percent is split evenly; with 80 properties each read adds 0.5.
            progressStep = Convert.ToDouble(40) / Convert.ToDouble(ops.Count);

            ProgressBarDialog.SetText(Siemens.Automation.PMC.Properties.Resource.DownloadMessageText_ReceiveOnlineData);
            foreach (var op in ops)
            {
                ushort[] values;
                // A failed read that is not a network break is logged, and the loop goes on with
                // the next property.
                if (!ReceiveFromDevice(op, out values))
                {
                    logger.WarnFormat("UploadConfiguration.Execute: device property {0} error = {1}", op.Name, Status);
                    if (Status.Error.Is<NetworkBrokenError>())
                    {
                        // After a network break any further read would also fail, so the action
                        // ends here with the error status kept and EditStatus left as it was.
                        return; 
                    }
                }
                else
                {
                    op.TransportValue = values;
                }
                ProgressBarDialog.PerformStep(progressStep);
            }

            // Each parameter-set entry of the copy is walked, and entries that are not IProperty
            // still advance the bar.
            var visibleOpsAfterDownload = verifyDevice.ParameterSetProperties.GetAll().ToArray();
            progressStep = Convert.ToDouble(10)/Convert.ToDouble(visibleOpsAfterDownload.Length);

            ProgressBarDialog.SetText(Siemens.Automation.PMC.Properties.Resource.DownloadMessageText_ValidateDownload);

            bool checkSucceded = true;
            foreach (var readPs in visibleOpsAfterDownload) 
            {
                var readProperty = readPs as IProperty;
                if (readProperty != null)
                {
                    // The offline counterpart is found by name; if there is none, the check fails
                    // at once.
                    var writeProperty = Device.ParameterSetProperties.Get<IProperty>(readPs.Name);
                    if (writeProperty != null)
                    {
                        if (PropertyIsRelevantForCompare(writeProperty))
                        {
                            // Values are compared by their string form, and the first difference
                            // stops the walk.
                            if (readProperty.Value.ToString() != writeProperty.Value.ToString())
                            {
                                logger.WarnFormat("Check faild on \"{0}\" after download. Online = \"{1}\" Offline = \"{2}\"", readPs.Name, readProperty.Value, writeProperty.Value);
                                checkSucceded = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        logger.WarnFormat("Check faild on \"{0}\" after download", readPs.Name);
                        checkSucceded = false;
                        break;
                    }
                }
                ProgressBarDialog.PerformStep(progressStep);
            }

            /*---------------------------------------------------------
             * done
            ---------------------------------------------------------*/
            ProgressBarDialog.SetCurrentProgress(100, "");
            // A mismatch marks the device modified and flags that a reaction is needed. The bar
            // was forced to 100 just before, because a break skips the remaining steps.
            if (!checkSucceded)
            {
                ActionNeedsReactionAfterwards = true;
                Device.EditStatus = EditStatusEnum.Modified;
            }
            else
            {
                Device.EditStatus = EditStatusEnum.Synchron;
            }
            // Status is cleared, so the compare outcome is carried by EditStatus and
            // ActionNeedsReactionAfterwards.
            Status.Reset();
            logger.Info("Download configuration : Execute end");
        }

        /// <summary>
        /// A property takes part in the compare only if it is not a compound and is not internal,
        /// not filtered by supported firmware or tags, and is active and visible.
        /// </summary>
        private bool PropertyIsRelevantForCompare(IProperty property)
        {
            if (property is ICompound)
            {
                return false;
            }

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
    }
}
