/*
 * A is 0 and therefore the default, and B is 1.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public enum WaveformIndex
    {
        A,
        B
    }
}
