/*
 * Event data pairing an integer sample array with its waveform channel and waveform index.
 */
using System;
using Siemens.Automation.PMC.Controls.Cockpits.Waveform;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class WaveformDataReceivedEventArgs : EventArgs
    {
        private WaveformChannels m_WaveformChannel;

        public int[] Data { get; set; }

        public WaveformChannels WaveformChannel
        {
            get { return this.m_WaveformChannel; }

            set
            {
                // Channel values above 7 are lowered by 8, so 9 is stored as 1, while values 0 to
                // 7 are stored unchanged.
                this.m_WaveformChannel = ( byte ) value > ( byte ) 7 ?
                    ( ( WaveformChannels ) value - ( int ) 2 * ( byte ) 4 ) : value;
            }
        }

        public WaveformIndex WaveformIndex { get; set; }
    }
}
