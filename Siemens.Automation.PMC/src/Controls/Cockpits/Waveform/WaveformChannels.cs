/*
 * Names the eight waveform channels, IL1 through UL3N, which take the values 0 to 7 in this order.
 */
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls.Cockpits.Waveform
{
    public enum WaveformChannels
    {
        IL1,
        IL2,
        IL3,
        IN,
        IG,
        UL1N,
        UL2N,
        UL3N
    }
}
