/*
 * Maps a waveform index to a name string by appending its letter to a fixed prefix.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public static class WaveformIndexExtensions
    {
        public static string ToTStampTriggerWaveForm(this WaveformIndex index)
        {
            switch (index)
            {
                case WaveformIndex.A:
                    return "TStampTriggerWaveForm" + "A";
                case WaveformIndex.B:
                    return "TStampTriggerWaveForm" + "B";
                default:
                    // Any index other than A or B throws instead of producing a name.
                    throw new System.ArgumentOutOfRangeException("index");
            }
        }
    }
}
