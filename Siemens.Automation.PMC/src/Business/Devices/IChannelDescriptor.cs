/*
 * Gives a channel's integer minimum and maximum limits.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IChannelDescriptor
    {
        int MinLimit { get; }
        int MaxLimit { get; }
    }
}
