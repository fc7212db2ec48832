/*
 * Reads a PAC3120 device's configuration back into the model. VerifyAction lets the upload picker
 * decide, and Execute steps a read executor over the properties to be read while showing progress.
 * FinalizeAction turns the numeric Color_on and Color_off codes into Color values in ColorOnProp
 * and ColorOffProp, the inverse of DownloadConfiguration's table. It then raises the parameter-set
 * change and sets EditStatus from the status.
 */
using Siemens.Automation.PMC.Controls;
using System;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Common;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Drawing;

namespace Siemens.Automation.PMC.Business.Devices.PAC3120.Action
{
    public class UploadConfiguration : PAC3120DeviceAction
    {
        public UploadConfiguration(Device device, string text)
            : base(device, text)
        {
        }

        protected override bool VerifyAction(string orderNumber, string serialNumber)
        {
            // Returns the negation of the picker's Do() result, so Do() returning true makes the
            // verification fail.
            return !UploadDevicePicker.VerifyUpload(this, orderNumber, serialNumber).Do();
        }

        public override void Execute()
        {
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info(CreateDevicePropertyDump(GetDevicePropertiesToBeRead()));
            }

            // Unlike the download, the read result is not checked here. FinalizeAction sets
            // EditStatus from Status.IsProblematic instead.
            ICommandExecutor commandExecutor = Master.GetExecutor(RequestTypeEnum.Read, this, GetDevicePropertiesToBeRead());
            // 100 percent is split over the executor's steps. For example, 4 steps give 25 each.
            double progressBarStep = Convert.ToDouble(100) / Convert.ToDouble(commandExecutor.NumberOfSteps);
            while (commandExecutor.Step())
                ProgressBarDialog.PerformStep(progressBarStep);
            ProgressBarDialog.SetCurrentProgress(100.0, "");
        }

        protected override void FinalizeAction()
        {
            // Parameters are adjusted before the colour codes are read.
            this.Device.AdjustParameter();

		    var colorOn = this.Device.GetProperty<IProperty>("Color_on").Value.Value;
            var colorOff = this.Device.GetProperty<IProperty>("Color_off").Value.Value;
            var colorOnProp = this.Device.GetProperty<IProperty>("ColorOnProp");
            var colorOffProp = this.Device.GetProperty<IProperty>("ColorOffProp");

            // Codes 0..7 give Red, Yellow, Orange, Green, Cyan, Blue, Purple, White. Any other
            // code, such as 9, gives Red. A null value converts to 0 and also gives Red.
            switch (Convert.ToInt32(colorOn))
            {
                case 0:
                    this.Device.SetValue(colorOnProp, Color.Red);
                    break;
                case 1:
                    this.Device.SetValue(colorOnProp, Color.Yellow);
                    break;
                case 2:
                    this.Device.SetValue(colorOnProp, Color.Orange);
                    break;
                case 3:
                    this.Device.SetValue(colorOnProp, Color.Green);
                    break;
                case 4:
                    this.Device.SetValue(colorOnProp, Color.Cyan);
                    break;
                case 5:
                    this.Device.SetValue(colorOnProp, Color.Blue);
                    break;
                case 6:
                    this.Device.SetValue(colorOnProp, Color.Purple);
                    break;
                case 7:
                    this.Device.SetValue(colorOnProp, Color.White);
                    break;
                default:
                    this.Device.SetValue(colorOnProp, Color.Red);
                    break;
            }

            switch (Convert.ToInt32(colorOff))
            {
                case 0:
                    this.Device.SetValue(colorOffProp, Color.Red);
                    break;
                case 1:
                    this.Device.SetValue(colorOffProp, Color.Yellow);
                    break;
                case 2:
                    this.Device.SetValue(colorOffProp, Color.Orange);
                    break;
                case 3:
                    this.Device.SetValue(colorOffProp, Color.Green);
                    break;
                case 4:
                    this.Device.SetValue(colorOffProp, Color.Cyan);
                    break;
                case 5:
                    this.Device.SetValue(colorOffProp, Color.Blue);
                    break;
                case 6:
                    this.Device.SetValue(colorOffProp, Color.Purple);
                    break;
                case 7:
                    this.Device.SetValue(colorOffProp, Color.White);
                    break;
                default:
                    this.Device.SetValue(colorOffProp, Color.Red);
                    break;
            }

            // Raised only after both colour properties hold their converted Color values.
            this.Device.TriggerParameterSetChanged();

            base.FinalizeAction();
            // Runs after base.FinalizeAction, so a problem recorded by the base still marks the
            // device Undefined instead of Synchron.
            this.Device.EditStatus = Status.IsProblematic ? EditStatusEnum.Undefined : EditStatusEnum.Synchron;
        }
    }
}
