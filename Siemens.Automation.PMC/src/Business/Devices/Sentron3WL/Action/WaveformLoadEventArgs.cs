/*
 * Event data for a waveform load: pre-trigger and trigger event bytes, an optional trigger time
 * and the waveform index.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class WaveformLoadEventArgs : EventArgs
    {
        public byte PreTrigger { get; set; }

        public byte TriggerEvent { get; set; }

        public DateTime? TriggerTimeStamp { get; set; }

        public WaveformIndex WaveformIndex { get; set; }
    }
}
