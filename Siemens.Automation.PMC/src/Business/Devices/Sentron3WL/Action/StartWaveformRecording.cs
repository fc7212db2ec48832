/*
 * Writes a waveform trigger configuration to a 3WL device and starts recording once the user
 * confirms. Confirmation checks write protection and refreshes the metering status. It then reads
 * the device's current configuration and shows the recording state of waveforms A and B together
 * with the differences from Configuration; any answer other than Yes marks the action cancelled.
 * Execute writes the trigger and pre-trigger bytes and then sends two start command words, each
 * through Run, which repeats a send for about two seconds while Status reports a problem. Started
 * becomes true only when both steps succeed.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class StartWaveformRecording : Action3WL
    {
        #region public members

        /// <summary>
        /// Must be set before the action runs, because Confirmation compares the device
        /// configuration against it and Execute packs its trigger and pre-trigger values.
        /// </summary>
        public WaveformConfigurationRecord Configuration { get; set; }
        public bool Started { get; private set; }

        #endregion public members

        public StartWaveformRecording(Device device, string text)
            : base(device, text)
        {
            DisableProgressBar = true;
            Started = false;
        }

        protected override bool Confirmation()
        {
            if (!CheckWriteProtection())
            {
                return false;
            }

            // Get current metering status
            ICompound statusMetering = Device.ParameterSetChannels.Get<ICompound>(@"DS69/StatusMetering");

            ushort[] statusMeteringRecord;
            if (!ReceiveFromDevice(statusMetering, out statusMeteringRecord))
            {
                logger.Error("Unable to get StatusMetering");
                return false;
            }

            // The received record is stored on the compound before CheckRecordingState reads the
            // running and trigger flags.
            statusMetering.TransportValue = statusMeteringRecord;

            // Get device trigger and pre-trigger params
            WaveformConfigurationRecord currentConfiguration = GetWaveformConfiguration();

            // A null result from GetWaveformConfiguration stops the action before any dialog is
            // shown.
            if (currentConfiguration == null)
            {
                return false;
            }

            // Check current recording state,
            // and identify config changes;
            // if both are empty => standard confirmation
            string details = CheckRecordingState();
            details += currentConfiguration.GetDifferences(Configuration);

            if (!string.IsNullOrEmpty(details))
            {
                DialogResult dlgResult = DialogResult.Cancel;
                // The feedback box is shown through DoInMainThread, and its answer reaches this
                // method through the captured local, which stays Cancel if nothing sets it.
                DoInMainThread(() =>
                {
                    dlgResult = FeedbackHandler.Show(string.Format(Resource.StandardConfirmation_CAT_MESSAGE, Text),
                            details,
                            PmcFeedbackBoxButton.YesNo,
                            PmcFeedbackBoxIcon.Question);
                });
                if (dlgResult != DialogResult.Yes)
                {
                    Status.IsCancelled = true;
                }
                return dlgResult == DialogResult.Yes;
            }

            // Execute standard confirmation
            return StandardConfirmation();
        }

        public override void Execute()
        {
            if (!WriteWaveformConfiguration())
            {
                logger.Error("Unable to write Waveform config");
                return;
            }

            if (!StartRecording())
            {
                logger.Error("Unable to start Waveform recording");
                return;
            }

            Started = true;
        }

        #region private members

        private string CheckRecordingState()
        {
            var details = new StringBuilder();
            CheckRecordingState("A", details);
            CheckRecordingState("B", details);

            // The blank line separates the recording-state text from the configuration differences
            // appended after it.
            details.AppendLine();

            return details.ToString();
        }

        private void CheckRecordingState(string index, StringBuilder text)
        {
            string message = (index == "A") ? Resource.WaveformRecordingStateWarningTextA : Resource.WaveformRecordingStateWarningTextB;
            if (Device.ParameterSetChannels.Get<ICompoundElement>("Waveform/Waveform" + index + "_running").Value.ToBool())
            {
                text.AppendLine(string.Format(message, Resource.WaveformRecordingState_Recording));
            }
            else if (Device.ParameterSetChannels.Get<ICompoundElement>("Waveform/TriggerEventA_occured").Value.ToBool())
            {
                text.AppendLine(string.Format(message, Resource.WaveformRecordingState_Triggered));
            }
            else
            {
                text.AppendLine(string.Format(message, Resource.WaveformRecordingState_Stopped));
            }
        }

        private bool WriteWaveformConfiguration()
        {
            ICompound controlTrigger = Device.ParameterSetProperties.Get<ICompound>(@"Waveform_Dummy");
            // Each word packs two values as high and low byte. For example, TriggerEventA 3 and
            // TriggerEventB 5 give 3*256+5 = 0x0305, and the second word packs the pre-trigger
            // values the same way.
            if (!Run(() =>
            {
                SendToDevice(controlTrigger, new ActionCommand(new ushort[]{(ushort)((Configuration.TriggerEventA * 256) + Configuration.TriggerEventB),
                    (ushort)((Configuration.PreTriggerA * 256) + Configuration.PreTriggerB)}));
            }))
            {
                return false;
            }
            return true;
        }

        private bool StartRecording()
        {
            DeviceCommand command = (DeviceCommand)Device.ParameterSet.DictionaryDeviceCommands[@"ControlMeteringCommand"];

            if (!Run(() =>
            {
                SendToDevice(new Address(command), new ActionCommand(new ushort[] { 0x0110 }));
            }))
            {
                return false;
            }

            // The two command words are sent in this order with a 200 ms pause between them, and a
            // failed first send returns before the second is sent.
            Thread.Sleep(200);

            if (!Run(() =>
            {
                SendToDevice(new Address(command), new ActionCommand(new ushort[] { 0x0111 }));
            }))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Run command and repeat the command if it fails until timeout exceeded
        /// </summary>
        /// <param name="action"></param>
        private bool Run(System.Action action)
        {
            // Tracing a command that keeps failing: it is invoked with time at 2000, 1800, and so
            // on down to 0, which is 11 attempts with 10 sleeps of 200 ms, and then the method
            // returns false. The first attempt after which Status is not problematic returns true.
            int time = 2000;
            int delay = 200;
            while (time >= 0)
            {
                action.Invoke();

                //if command succeed return true otherwise wait and rerun, after timeout - return false
                if (Status.IsProblematic)
                {
                    time -= delay;
                    if (time >= 0)
                    {
                        Thread.Sleep(delay);
                    }
                }
                else {
                    return true;
                }
            }
            return false;
        }
        #endregion private members
    }
}
