/*
 * Exposes a channel's minimum and maximum limits through IChannelDescriptor by reading them from
 * the wrapped IChannel on every access, so later changes to the channel show through.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class ChannelDescriptor : IChannelDescriptor
    {
        private readonly IChannel m_Channel;

        int IChannelDescriptor.MinLimit
        {
            get { return m_Channel.MinLimit; }
        }

        int IChannelDescriptor.MaxLimit
        {
            get { return m_Channel.MaxLimit; }
        }

        public ChannelDescriptor(IChannel channel)
        {
            m_Channel = channel;
        }
    }
}
