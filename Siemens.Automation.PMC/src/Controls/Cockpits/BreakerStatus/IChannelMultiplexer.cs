using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;
using System.Collections.Generic;


namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// Collects channels from devices into one set addressed by channel name; value changes arrive
    /// through a single event.
    /// </summary>
    public interface IChannelMultiplexer
    {
        event Siemens.Automation.PMC.Business.Devices.ChannelValueEventHandler ChannelValueEventHandler;

        /// <summary>
        /// Returns the current value of a channel that was added under this name.
        /// </summary>
        ChannelValue this[string channelName] { get; }

        /// <summary>
        /// Adds specified channel
        /// </summary>
        /// <param name="doNotCareOfCommunicationState">If true communication state is not taken into account</param>
        bool AddChannel( string channelName, Device device, bool doNotCareOfCommunicationState );

        /// <summary>
        /// Adds device independent channels
        /// </summary>
        bool AddConstantChannel(string channelName, Device device, ChannelValue channelValue);

        /// <summary>
        /// Removes specified channel
        /// </summary>
        bool RemoveChannel(string channelName);

        /// <summary>
        /// Removes all channels
        /// </summary>
        void Clear();

        /// <summary>
        /// Lists the channels that are currently registered.
        /// </summary>
        IEnumerable<IRuntimeInfo> GetChannels();
    }
}
