/*
 * Reads the device's current waveform trigger configuration into Configuration when executed.
 * Configuration is null until then, and afterwards holds whatever GetWaveformConfiguration
 * returned, which may itself be null.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class SyncWaveformRecordingParams : Action3WL
    {
        public WaveformConfigurationRecord Configuration { get; private set; }

        public SyncWaveformRecordingParams(Device device, string text)
            : base(device, text)
        {
            Configuration = null;
            DisableProgressBar = true;
        }

        public override void Execute()
        {
            Configuration = GetWaveformConfiguration();
        }
    }
}
