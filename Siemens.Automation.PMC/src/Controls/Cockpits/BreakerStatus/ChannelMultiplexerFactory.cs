/*
 * Hands out a fresh ChannelMultiplexer on every Create call through the IChannelMultiplexerFactory
 * interface.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
	public class ChannelMultiplexerFactory : IChannelMultiplexerFactory
	{
        public IChannelMultiplexer Create()
        {
            return new ChannelMultiplexer();
        }
    }
}
