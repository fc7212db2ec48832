using System;
using System.Linq;
using System.Drawing;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Parameter;
using System.Threading;
using System.Net.NetworkInformation;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Devices.PAC3220.Action
{
    /// <summary>
    /// Implementation of the device action DownloadConfiguration
    /// </summary>
    public class DownloadConfiguration : PAC3220DeviceAction
    {
        #region Constructor

        /// <summary>
        /// default Constructor
        /// </summary>
        /// <param name="device">device for which this action is to be performed</param>
        public DownloadConfiguration(Device device, String actionText)
            : base(device, actionText)
        {
        }

        #endregion

        #region Protected functions
        /// <summary>
        /// This function will be called to get the required confirmation from the user for the action. 
        /// </summary>
        /// <returns>
        /// true : if the user confirms to continue with the action
        /// false: if the user cancels the action
        /// </returns>
        protected override bool Confirmation()
        {
            return StandardConfirmation();
        }

        /// <summary>
        /// Execute the write operation of the configuration from the PC to the device
        /// </summary>
        public override void Execute()
        {
            //define the list of properties to be Written from the Device
            var devicePropertiesToBeWritten = this.GetDevicePropertiesToBeWritten();
            
            // The colour codes are recomputed on every pass, but the result depends only on the
            // two selected colours, so every pass stores the same values.
            foreach (var propertyToBeWritten in devicePropertiesToBeWritten)
            {
                // The connector fetched here is not used later in the loop.
                var connector = this.Device.GetDeviceConnector(propertyToBeWritten);

                //Get the user selected colors from datagrid
                Color colorOn = (Color)this.Device.GetProperty<IProperty>("ColorOnProp").Value.Value;
                Color colorOff = (Color)this.Device.GetProperty<IProperty>("ColorOffProp").Value.Value;

                // where to store the colors?
                IProperty colorOnVar = this.Device.GetProperty<IProperty>("Color_on");
                IProperty colorOffVar = this.Device.GetProperty<IProperty>("Color_off");

                //Assign the value to the variable based on selected color

                switch (colorOn.Name)
                {
                    case "Red":
                        colorOnVar.SetValue((Int32)0);
                        break;
                    case "Yellow":
                        colorOnVar.SetValue((Int32)1);
                        break;
                    case "Orange":
                        colorOnVar.SetValue((Int32)2);
                        break;
                    case "Green":
                        colorOnVar.SetValue((Int32)3);
                        break;
                    case "Cyan":
                        colorOnVar.SetValue((Int32)4);
                        break;
                    case "Blue":
                        colorOnVar.SetValue((Int32)5);
                        break;
                    case "Purple":
                        colorOnVar.SetValue((Int32)6);
                        break;
                    case "White":
                        colorOnVar.SetValue((Int32)7);
                        break;
                    default:
                        colorOnVar.SetValue((Int32)0);
                        break;
                }


                // Off colours use the same table as on colours, so the two switches must be kept
                // in step.
                switch (colorOff.Name)
                {
                    case "Red":
                        colorOffVar.SetValue((Int32)0);
                        break;
                    case "Yellow":
                        colorOffVar.SetValue((Int32)1);
                        break;
                    case "Orange":
                        colorOffVar.SetValue((Int32)2);
                        break;
                    case "Green":
                        colorOffVar.SetValue((Int32)3);
                        break;
                    case "Cyan":
                        colorOffVar.SetValue((Int32)4);
                        break;
                    case "Blue":
                        colorOffVar.SetValue((Int32)5);
                        break;
                    case "Purple":
                        colorOffVar.SetValue((Int32)6);
                        break;
                    case "White":
                        colorOffVar.SetValue((Int32)7);
                        break;
                    default:
                        colorOffVar.SetValue((Int32)0);
                        break;
                }
            }

            // Building the property dump only when debug logging is on avoids formatting it on
            // every write.
            if (logger.IsDebugEnabled)
            {
                logger.Debug(CreateDevicePropertyDump(devicePropertiesToBeWritten));
            }
            // The executor writes exactly the properties gathered above, including the Color_on
            // and Color_off values just set.
            ICommandExecutor commandWrite = Master.GetExecutor(Protocols.Parameter.RequestTypeEnum.Write, this, devicePropertiesToBeWritten.Cast<IAddress>().ToArray());
            // Each completed step advances the bar by an equal share of 100. For example, 4 steps
            // give 25 per step, so the bar reaches 100 after the last step.
            double percentCount = Convert.ToDouble(100) / Convert.ToDouble(commandWrite.NumberOfSteps);
            // Step returns true while work remains. The loop runs until the executor reports that
            // no more steps are left.
            while (commandWrite.Step())
            {
                ProgressBarDialog.PerformStep(percentCount);
            }

            // A result that is not a finished value sets the action status from the call state. In
            // that case the progress bar is not completed and the device is not marked synchron.
            if (commandWrite.IsResultGotNotFinishedValue())
            {
                Status.SetFromCallStateEnum(commandWrite.Result.Value);
            }
            else
            {
                // On success the bar is forced to 100 so that rounding in the per-step share
                // cannot leave it short.
                ProgressBarDialog.SetCurrentProgress(100, "");
                // The pause keeps the full bar visible briefly before the dialog moves on.
                Thread.Sleep(500);
                // Marking the device synchron records that the edited settings now match the
                // device. This happens only after a successful write.
                this.Device.EditStatus = EditStatusEnum.Synchron;
                return;
            }
        }

        #endregion
    }
}
