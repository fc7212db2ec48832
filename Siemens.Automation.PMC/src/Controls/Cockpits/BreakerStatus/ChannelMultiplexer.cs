using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    /// <summary>
    /// When multiple control are provided to the cockpit, most of the controls need the same set of channels to run. To improve the performance
    /// this class is used to multiplex most of the channels used by the cockpits.
    /// This class keeps track of some of the most frequently used channels; this class takes care of the fact that multiple request for
    /// the same channel has to be multiplexed to a single value at runtime.
    /// By using the connection a property refers to, the multiplexer can tell whether there is already a request for the value. If so this class does not
    /// create a new connection and updates all subscribed clients whenever the value changes.
    /// In order to provide all values, all sub per way scripts must
    /// be parsed (recursively) to find all referenced channels. At the moment this is only done for the basic controls for performance reasons.
    /// Because a cockpit can contain multiple BaseBreakerStatus controls a new multiplexer is created for every control.
    /// </summary>
    public class ChannelMultiplexer : IChannelMultiplexer
    {

        /// <summary>
        /// Provide a value for a specific channel. The channel has to exist (see AddChannel)
        /// </summary>
        /// <param name="channelName"></param>
        /// <returns></returns>
        public ChannelValue this[string channelName]
        {
            get {
                ChannelValue result = null;
                // An unknown name yields null rather than throwing; a constant channel returns its
                // fixed value, a watched one returns null until its first update arrives.
                lock (m_Lock) {
                    if (m_Channels.ContainsKey(channelName)) {
                        result = m_Channels[channelName].CurrentValue;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Return all the values that are currently hold in all channels
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ChannelValue> Values() {
            // The query is evaluated under the lock into a snapshot list, so a concurrent add or
            // remove does not affect enumeration by the caller.
            lock (m_Lock) {
                var channelValueList = (from x in m_Channels select x.Value.CurrentValue).ToList();
                return channelValueList;
            }
        }

        /// <summary>
        /// Add a channel to our list of channels. When the channel already exists
        /// nothing changes. The (internal) watcher will be notified when a new value
        /// becomes available for a specific channel. These channels/watchers are used
        /// when no value is provided by the calling cockpit.
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="device"></param>
        /// <param name="doNotCareOfCommunicationState"></param>
        /// <returns>True when channel was added, false when channel was known</returns>
        public bool AddChannel(string channelName, Device device, bool doNotCareOfCommunicationState)
        {

            var result = false;
            lock (m_Lock) {

                // Null or empty names are ignored and reported as not added, so callers can pass
                // optional channel names unchecked.
                if (!string.IsNullOrEmpty(channelName)) {
                    // A null device or a name the device does not define gives no channel, which
                    // also returns false instead of adding a placeholder.
                    ICockpitValueInfo channel = GetChannelForName(channelName, device);

                    // The first request for a name wins; a later request with another device or
                    // flag is dropped, so one watcher serves every display using that name.
                    if (channel != null && !m_Channels.ContainsKey(channelName)) {
                        m_Channels[channelName] = new ChannelWatcher(channel, channelName, doNotCareOfCommunicationState);
                        // Subscribing after construction means an update raised during check-in is
                        // stored in the watcher but not forwarded to our subscribers.
                        m_Channels[channelName].ChannelValueEventHandler += AfterChannelValueChanged;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Provide a constant value for the channel to be used
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="device"></param>
        /// <param name="channelValue"></param>
        /// <returns></returns>
        public bool AddConstantChannel(string channelName, Device device, ChannelValue channelValue)
        {
            var result = false;

            lock (m_Lock) {

                if (!string.IsNullOrEmpty(channelName)) {
                    ICockpitValueInfo channel = GetChannelForName(channelName, device);

                    // If the name is already watched live, the constant is not applied and the
                    // live value keeps being used.
                    if (channel != null && !m_Channels.ContainsKey(channelName)) {
                        // No handler is attached because a constant watcher is never checked in
                        // and never raises changes.
                        m_Channels[channelName] = new ChannelWatcher(channel, channelName, channelValue);
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The requester is notified when a channel value changes.
        /// </summary>
        public event ChannelValueEventHandler ChannelValueEventHandler;

        /// <summary>
        /// Remove the Channel from our list. Stop watching the connection.
        /// Close the connection if it's no longer needed.
        /// </summary>
        /// <param name="channelName"></param>
        /// <returns></returns>
        public bool RemoveChannel(string channelName)
        {
            var result = false;

            lock (m_Lock) {

                if (m_Channels.ContainsKey(channelName)) {
                    // Detach before disposing so a final update during check-out does not reach
                    // subscribers for a channel that is being removed.
                    m_Channels[channelName].ChannelValueEventHandler -= AfterChannelValueChanged;
                    m_Channels[channelName].Dispose();
                    m_Channels.Remove(channelName);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Stops the watching the connections
        /// </summary>
        public void Clear()
        {
            lock (m_Lock) {

                // Unlike RemoveChannel, handlers stay attached here; the disposed watchers are
                // dropped from the dictionary, so they become unreachable through it.
                foreach (var channel in m_Channels) {
                    channel.Value.Dispose();
                }

                m_Channels.Clear();
            }
        }

        /// <summary>
        /// Gets all the channels with the information needed to check in for communication errors
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IRuntimeInfo> GetChannels() {

            // Only channels that are also IChannel take part; constant or non-channel values are
            // skipped when checking communication errors.
            var channels =
                from runtimeBase in m_Channels.Values.Select(x => x.Channel).OfType<IChannel>()
                select runtimeBase.GetRuntimeInfoBase();

            // Different channel names can map to the same runtime info; duplicates are removed by
            // its Name, so each connection is checked once.
            var channelsCheckedByName = channels.Distinct(new DelegateComparer<IRuntimeInfo>(
                    (x, y) => x.Name.Equals(y.Name),
                    x => x.Name.GetHashCode()));

            return channelsCheckedByName;
        }

        /// <summary>
        /// Read the current value for the device and the name
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="device"></param>
        /// <returns></returns>
        private ICockpitValueInfo GetChannelForName(string channelName, Device device) {
            if (device == null) {
                return null;
            }
            var channel = device.ParameterSetChannels.Get<ICockpitValueInfo>(channelName);
            return channel;
        }

        /// <summary>
        /// Triggered by the watcher. Notify all subscribers about the new value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AfterChannelValueChanged(object sender, ChannelValueEventArgs e) {
            if (ChannelValueEventHandler != null) {
                // Forwards the original event arguments, so subscribers see the raw value even
                // when the watcher stored null for an offline device.
                ChannelValueEventHandler(this, e);
            }
        }

        private readonly Dictionary<string, ChannelWatcher> m_Channels = new Dictionary<string, ChannelWatcher>();
        private readonly object m_Lock = new object();
    }
}
