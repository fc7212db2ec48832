/*
 * Drives a sensor bus rescan over HTTP as a polling sequence. It reads the device's state text,
 * starts a scan if the state is "measuring", and then polls progress every 500 ms while the state
 * is "scanning". When scanning ends it waits ten seconds with a progress animation, reads and
 * reports the found sensor count, and then offers to upload the configuration with that count.
 * Each HTTP step copies the call state into Status and stops the sequence when that status is
 * problematic.
 */
namespace Siemens.Automation.PMC.Business.Devices.BCM.Action
{
    using System;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;

    using log4net;

    using Siemens.Automation.PMC.Business.Commands;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls;
    using Siemens.Automation.PMC.Controls.Navigation;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Http;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    using Protocols.Modbus;

    using Resource = Siemens.Automation.PMC.Properties.Resource;

    /// <summary>Action for the rescanning of the sensorbus</summary>
    public class RescanSensorBus : BCMDeviceAction
    {
        #region Fields

        /// <summary>The logger</summary>
        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Stays null unless the user accepts the upload prompt, which is why FinalizeAction checks
        /// it.
        /// </summary>
        private UploadConfigurationStrategy m_UploadConfigurationStrategy;

        /// <summary>
        /// Set by DisplayResult and written into SensorCount before the upload.
        /// </summary>
        private int m_FoundSensorCount;

        /// <summary>
        /// The cast relies on PrepareCommunication selecting HTTP, so that Master is an HttpMaster.
        /// </summary>
        private HttpMaster HttpMaster
        {
            get
            {
                return (HttpMaster)Master;
            }
        }

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="RescanSensorBus"/> class.
        /// DeviceAction for the rescanning of the sensorbus
        /// </summary>
        /// <param name="device"> The device to execute the action. </param>
        /// <param name="text"> The text to be shown with the button. </param>
        public RescanSensorBus(Device device, string text)
            : base(device, text)
        {
            this.m_UploadConfigurationStrategy = null;
        }

        #endregion

        #region Methods

        protected override void FinalizeAction()
        {
            if (m_UploadConfigurationStrategy != null)
            {
                m_UploadConfigurationStrategy.FinalizeAction();
            }

            base.FinalizeAction();
        }

        /// <summary>
        /// The action prepare communication.
        /// </summary>
        /// <returns>T to start the general device communication</returns>
        protected override bool PrepareCommunication()
        {
            this.ComInterfaceEnum = ComInterfaceEnum.Http;
            return true;
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        public override void Execute()
        {
            // Hidden before polling starts; the polling loop below checks for no stop request.
            DoInMainThread(() => ProgressBarDialog.ShowStopButton(false));

            string state;
            if (!GetState(out state))
            {
                return;
            }

            // Any state other than "measuring" skips the start request, so a device already
            // "scanning" is polled without restarting, and any other state goes straight to the
            // result.
            if (state.Equals("measuring"))
            {
                if (!StartScan())
                {
                    return;
                }

                // Waits two seconds after the start request before the state is read again.
                Thread.Sleep(2000);
                if (!GetState(out state))
                {
                    return;
                }
            }

            // No upper bound on polling: it ends only when the state text changes or a read fails.
            while (state.Equals("scanning"))
            {
                if (!UpdateProgress())
                {
                    return;
                }
                Thread.Sleep(500);
                if (!GetState(out state))
                {
                    return;
                }
            }

            if (!DisplayResult())
            {
                return;
            }

            // The return value is not used; the action ends after the upload or after the user
            // declines it.
            DoUploadConfiguration();
        }

        #endregion

        #region Utility Methods

        private bool DoUploadConfiguration()
        {
            // Only a Yes answer starts the upload; otherwise the action ends with the scan result
            // already reported.
            if (FeedbackHandler.Show(Resource.ActStartUploadConfig_CAT_MESSAGE, "",
                PmcFeedbackBoxButton.YesNo, PmcFeedbackBoxIcon.Question, PmcFeedbackBoxAcceptButton.OK) == DialogResult.Yes)
            {
                ProgressBarDialog.SetCurrentProgress(0);
                ProgressBarDialog.SetText(this.Device.ParameterSet.DictionaryCommands["UploadConfiguration"].Text);
                // The scan's count is written into the parameter set before the upload strategy is
                // created and run.
                Device.ParameterSetProperties.Get<IDeviceProperty>("SensorCount").SetValue(m_FoundSensorCount);
                m_UploadConfigurationStrategy = new UploadConfigurationStrategy(this, s_Logger);
                m_UploadConfigurationStrategy.Execute();
            }

            return true;
        }

        private bool DisplayResult()
        {
            ProgressBarDialog.SetText(Resource.ActUpdDev_InitDevice);
            // A fixed 10-second wait in 200 ms steps; for example, time 9800 gives (10000 - 9800)
            // / 100 = 2, and after fifty steps the bar reaches 100.
            var time = 10000;
            while (time > 0)
            {
                time -= 200;
                ProgressBarDialog.SetCurrentProgress((10000 - time) / 100d);
                Thread.Sleep(200);
            }

            // Reads the count through the shadow property, converts the response text into it, and
            // takes its value as an int.
            IDeviceProperty countProperty = this.Device.ParameterSetProperties.Get("SensorCount").GetShadow<IDeviceProperty>();
            HttpResponse<ushort[]> response = (HttpResponse<ushort[]>)this.HttpMaster.ReadHoldingRegisters(countProperty);
            Status.SetFromCallStateEnum(response.CallState);
            if (Status.IsProblematic)
            {
                return false;
            }
            string result = response.Response;
            DeviceProperty.HttpStringToValue(countProperty, result);
            m_FoundSensorCount = countProperty.Value.ToInt();

            // Both branches report through FeedbackHandler.Trace with actions that mark this
            // device and navigate to its Properties topic; only the message differs.
            if (m_FoundSensorCount == 0)
            {
                FeedbackHandler.Trace(() => Resource.ActNoSensorFound_CAT_MESSAGE,
                    () => CommandProcessor.Instance.Do(new CommandMarkItems(this.Device.Handle)),
                    () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext
                        {
                            Handle = this.Device.Handle,
                            Topic = "Properties"
                        }, NavigationCommand.Default)));
            }
            else
            {
                FeedbackHandler.Trace(() => string.Format(Resource.ActNewSensorFound_CAT_MESSAGE, countProperty.Value.ToUInt()),
                    () => CommandProcessor.Instance.Do(new CommandMarkItems(this.Device.Handle)),
                    () => CommandProcessor.Instance.Do(new CommandSetCurrentItem(new NavigationContext
                    {
                        Handle = this.Device.Handle,
                        Topic = "Properties"
                    }, NavigationCommand.Default)));
            }

            return true;
        }

        private bool StartScan()
        {
            IDeviceProperty property = this.Device.ParameterSetProperties.Get<IDeviceProperty>("StartRescan");
            // Sends the property's current value as the command.
            var response = HttpMaster.WriteSingleRegister(property, new ActionCommand(property.Value.ToString()));
            Status.SetFromCallStateEnum(response.CallState);
            if (Status.IsProblematic)
            {
                return false;
            }
            return true;
        }

        private bool GetState(out string result)
        {
            // Left empty when the read fails; callers return without using it in that case.
            result = "";
            HttpResponse<ushort[]> response = (HttpResponse<ushort[]>)this.HttpMaster.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IAddress>("State"));
            Status.SetFromCallStateEnum(response.CallState);
            if (Status.IsProblematic)
            {
                return false;
            }
            result = response.Response;
            return true;
        }

        private bool UpdateProgress()
        {
            HttpResponse<ushort[]> response = (HttpResponse<ushort[]>)this.HttpMaster.ReadHoldingRegisters(this.Device.ParameterSetProperties.Get<IAddress>("RescanProgress"));
            Status.SetFromCallStateEnum(response.CallState);
            if (Status.IsProblematic)
            {
                return false;
            }
            // Double.Parse uses the current culture and throws if the response text is not a
            // number.
            ProgressBarDialog.SetCurrentProgress(Double.Parse(response.Response));
            return true;
        }

        #endregion
    }
}
