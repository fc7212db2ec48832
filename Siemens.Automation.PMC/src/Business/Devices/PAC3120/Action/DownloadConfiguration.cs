/*
 * Writes the configuration from the model to a PAC3120 device. Execute takes the properties to be
 * written and converts the Color values held in ColorOnProp and ColorOffProp into numeric codes
 * 0..7 in Color_on and Color_off. It then steps a write executor over those properties while
 * advancing the progress bar. If the write does not finish, the status takes the call state and
 * EditStatus is left unchanged; otherwise the device is marked Synchron. The colour codes are the
 * inverse of the table in UploadConfiguration, so both tables have to change together.
 */
using Siemens.Automation.PMC.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Threading;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class DownloadConfiguration : PAC3120DeviceAction
    {
        public DownloadConfiguration(Device device, string actionText)
            : base(device, actionText)
        {
        }

        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        public override void Execute()
        {
            // The same list feeds the log dumps and the write executor.
            var deviceProperties = GetDevicePropertiesToBeWritten();
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(deviceProperties));
            }

            foreach (var deviceProperty in deviceProperties)
            {
                // The colour mapping below does not depend on deviceProperty, so it simply repeats
                // once for each property in the list.
                this.Device.GetDeviceConnector(deviceProperty);

                var onColor = (Color)this.Device.GetProperty<IProperty>("ColorOnProp").Value.Value;
                var offColor = (Color)this.Device.GetProperty<IProperty>("ColorOffProp").Value.Value;
                var onColorFeature = this.Device.GetProperty<IProperty>("Color_on");
                var offColorFeature = this.Device.GetProperty<IProperty>("Color_off");
                // Mapping is by Color.Name: Red 0, Yellow 1, Orange 2, Green 3, Cyan 4, Blue 5,
                // Purple 6, White 7. Any other name falls back to 0. A colour built from ARGB
                // values, such as FromArgb(255,0,0), has the name "ffff0000" and therefore also
                // maps to 0.
                switch (onColor.Name)
                {
                    case "Red":
                        onColorFeature.SetValue(0);
                        break;
                    case "Yellow":
                        onColorFeature.SetValue(1);
                        break;
                    case "Orange":
                        onColorFeature.SetValue(2);
                        break;
                    case "Green":
                        onColorFeature.SetValue(3);
                        break;
                    case "Cyan":
                        onColorFeature.SetValue(4);
                        break;
                    case "Blue":
                        onColorFeature.SetValue(5);
                        break;
                    case "Purple":
                        onColorFeature.SetValue(6);
                        break;
                    case "White":
                        onColorFeature.SetValue(7);
                        break;
                    default:
                        onColorFeature.SetValue(0);
                        break;
                }

                // Same table for the off colour.
                switch (offColor.Name)
                {
                    case "Red":
                        offColorFeature.SetValue(0);
                        break;
                    case "Yellow":
                        offColorFeature.SetValue(1);
                        break;
                    case "Orange":
                        offColorFeature.SetValue(2);
                        break;
                    case "Green":
                        offColorFeature.SetValue(3);
                        break;
                    case "Cyan":
                        offColorFeature.SetValue(4);
                        break;
                    case "Blue":
                        offColorFeature.SetValue(5);
                        break;
                    case "Purple":
                        offColorFeature.SetValue(6);
                        break;
                    case "White":
                        offColorFeature.SetValue(7);
                        break;
                    default:
                        offColorFeature.SetValue(0);
                        break;
                }
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug(CreateDevicePropertyDump(deviceProperties));
            }

            // Only the properties in deviceProperties are written, cast to IAddress.
            ICommandExecutor commandExecutor = Master.GetExecutor(RequestTypeEnum.Write, this, deviceProperties.Cast<IAddress>().ToArray());
            // Spreads 100 percent over the executor's steps. For example, 8 steps advance the bar
            // by 12.5 per step.
            double progressBarStep = Convert.ToDouble(100) / Convert.ToDouble(commandExecutor.NumberOfSteps);
            while (commandExecutor.Step())
                ProgressBarDialog.PerformStep(progressBarStep);

            // Returning here skips the final progress and the Synchron mark, so a failed write
            // leaves the device's edit status as it was.
            if (commandExecutor.IsResultGotNotFinishedValue())
            {
                Status.SetFromCallStateEnum(commandExecutor.Result.Value);
                return;
            }

            ProgressBarDialog.SetCurrentProgress(100.0, "");
            // Holds the full bar for half a second before the device is marked synchronous.
            Thread.Sleep(500);

            this.Device.EditStatus = EditStatusEnum.Synchron;
        }
    }
}
