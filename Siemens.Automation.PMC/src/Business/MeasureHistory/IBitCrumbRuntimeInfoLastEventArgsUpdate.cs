/*
 * Lets an implementer take in the latest channel value event arguments through UpdateData.
 */
namespace Siemens.Automation.PMC.Business.MeasureHistory
{
    using Siemens.Automation.PMC.Business.Devices;

    public interface IBitCrumbRuntimeInfoLastEventArgsUpdate
    {
        void UpdateData(ChannelValueEventArgs e);
    }
}
