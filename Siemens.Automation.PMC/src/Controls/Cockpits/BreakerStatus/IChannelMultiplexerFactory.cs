/*
 * Creates IChannelMultiplexer instances, so callers never name a concrete multiplexer type.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public interface IChannelMultiplexerFactory
    {
        IChannelMultiplexer Create();
    }
}
