using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
    public class ChannelWatcher : IDisposable
    {
        private readonly ICockpitValueInfo m_Channel;
        private ChannelValue m_CurrentValue;
        private string m_ChannelName;
        private bool m_IsDisposed;
        /// <summary>
        /// Watch the communication channel and receive a notification
        /// when a new value is available. Keep the value in a small
        /// copy to be accessed by the subscribers. In case of an
        /// device error or offline device the value is deleted.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="channelName"></param>
        /// <param name="doNotCareOfCommunicationState"></param>
        public ChannelWatcher(ICockpitValueInfo channel, string channelName, bool doNotCareOfCommunicationState) {
            // Channel and name are set before registering because check-in may deliver a value
            // immediately to the handler, which uses them.
            m_Channel = channel;
            m_ChannelName = channelName;
            RegisterChannel(doNotCareOfCommunicationState);
        }
        public ChannelWatcher(ICockpitValueInfo channel, string channelName, ChannelValue channelValue) {
            m_Channel = channel;
            m_ChannelName = channelName;
            // Constant watchers keep this value for their lifetime since nothing updates it.
            m_CurrentValue = channelValue;
        }

        /// <summary>
        /// The requester is notified when the channel value changes.
        /// </summary>
        public event ChannelValueEventHandler ChannelValueEventHandler;



        /// <summary>
        /// Return the channel that is read continuously
        /// </summary>
        public ICockpitValueInfo Channel {
            get {
                return m_Channel;
            }
        }

        /// <summary>
        /// Return the value from the last sampling of the watched channel
        /// </summary>
        public ChannelValue CurrentValue {
            get {
                return m_CurrentValue;
            }
        }


        /// <summary>
        /// Cleanup
        /// </summary>
        public void Dispose() {
            if (!m_IsDisposed) {
                // The flag makes repeated Dispose calls check out only once.
                m_IsDisposed = true;
                UnregisterChannel();
            }
        }

        /// <summary>
        /// Check in at the channel
        /// </summary>
        /// <param name="doNotCareOfCommunicationState"></param>
        private void RegisterChannel(bool doNotCareOfCommunicationState) {
            IRuntimeInfo runtimeInfo = Channel as IRuntimeInfo;

            // Only cyclically updated runtime channels deliver values; others are neither checked
            // in nor out, and their value stays null.
            if (runtimeInfo != null && Channel.IsUpdatedCyclic) {
                runtimeInfo.CheckIn(AfterChannelValueChanged, doNotCareOfCommunicationState);
            }
        }

        /// <summary>
        /// Check out at the channel
        /// </summary>
        private void UnregisterChannel() {
            IRuntimeInfo runtimeInfo = Channel as IRuntimeInfo;

            // Uses the same condition as registering, so check-out pairs exactly with a prior
            // check-in.
            if (runtimeInfo != null && Channel.IsUpdatedCyclic) {
                runtimeInfo.CheckOut(AfterChannelValueChanged);
            }
        }

        /// <summary>
        /// Triggered by the channel. Notify all subscribers about the new value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AfterChannelValueChanged(object sender, ChannelValueEventArgs e) {
            double? value = e.Value;

            // An offline reading is stored as null so displays do not show a stale value as
            // current.
            if (e.DataTransfer == DataTransfer.Offline) {
                value = null;
            }

            m_CurrentValue = new ChannelValue(value, e.DataTransfer, e.RawData);

            // Copying the delegate avoids a race with a subscriber removing itself between the
            // null test and the call.
            var evt = ChannelValueEventHandler;

            if (evt != null) {
                evt(this, e);
            }
        }
    }
}
