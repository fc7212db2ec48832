using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class PeriodicalIdentityCheckerArgs : EventArgs
    {
        public string Identifier { get; set; }

        public string OnlineValue { get; set; }

        public string OfflineValue { get; set; }

        public Device Device { get; set; }
    }

    /// <summary>
    /// Watches identity channels while runtime runs and raises BreakerIsChanged once when a live
    /// value differs from the stored property.
    /// </summary>
    public class PeriodicalIdentityChecker : IPeriodicalIdentityChecker
    {
        #region Classes

        private class PeriodicalIdentityCheckerData
        {
            public IRuntimeInfo RuntimeChannel { get; set; }

            public IChannel Channel { get; set; }

            public IProperty Property { get; set; }
        }

        #endregion

        #region Fields

        private readonly Device m_Device;
        /// <summary>
        /// Empty in this base class, so it checks nothing unless a subclass overrides
        /// ChannelToProperty.
        /// </summary>
        private static readonly Dictionary<string, string> m_ChannelToProperty = new Dictionary<string, string>();
        private bool m_CheckIsActive;

        protected virtual Dictionary<string, string> ChannelToProperty => m_ChannelToProperty;

        private readonly Dictionary<string, PeriodicalIdentityCheckerData> m_CheckedInChannels =
            new Dictionary<string, PeriodicalIdentityCheckerData>();

        #endregion

        #region Events

        public event EventHandler<PeriodicalIdentityCheckerArgs> BreakerIsChanged;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The handler added here is removed by UnregisterChannels, after which the runtime no longer
        /// keeps a reference to the checker.
        /// </summary>
        protected PeriodicalIdentityChecker(Device device)
        {
            m_Device = device;
            m_CheckIsActive = Runtime.Runtime.Running;
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += InstanceOnAfterRuntimeModeChanged;
        }

        #endregion

        #region Methods

        private void CheckBreakerIsChanged(object sender, ChannelValueEventArgs channelValueEventArgs)
        {
            if (!m_CheckIsActive)
            {
                return;
            }

            if (FeatureToggle.SkipDeviceValidation.IsActive)
            {
                return;
            }

            var channelToCheck = channelValueEventArgs.Channel.Name;

            //Supporting information whether the checker info was subscribed for this channel
            if (!m_CheckedInChannels.ContainsKey(channelToCheck))
            {
                return;
            }

            var propertyValue = GetPropertyValue(m_CheckedInChannels[channelToCheck].Property.Value);
            var channelValue = GetChannelValue(channelValueEventArgs);
            // An empty live value means no data yet and is not treated as a mismatch.
            if (channelValue.Equals(string.Empty))
            {
                return;
            }

            //If the value of the property does not match the value of the channel, 
            //branch to informing about the unsatisfied conditions.
            //Additionally, needed is lock, in order to prevent from sending multiple times in a row
            if (channelValue.Equals(propertyValue))
            {
                return;
            }

            // Disabling checks before raising the event makes it fire once; checking resumes only
            // after a runtime mode change or a new registration sets the flag again.
            m_CheckIsActive = false;
            BreakerChanged(m_CheckedInChannels[channelToCheck].Property.Text, propertyValue, channelValue);
        }

        /// <summary>
        /// Channels missing a property, channel or runtime info are skipped. Call
        /// UnregisterChannels before calling this again, because the Clear here drops earlier
        /// registrations without checking them out.
        /// </summary>
        public void RegisterChannels()
        {
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= InstanceOnAfterRuntimeModeChanged;
            Runtime.Runtime.Instance.AfterRuntimeModeChanged += InstanceOnAfterRuntimeModeChanged;
            m_CheckIsActive = Runtime.Runtime.Running;
            m_CheckedInChannels.Clear();

            foreach (var channelName in ChannelToProperty.Keys)
            {
                var cmData = new PeriodicalIdentityCheckerData();
                //Retrieve the properties based on the map
                cmData.Property = m_Device.ParameterSetProperties.Get<IProperty>(ChannelToProperty[channelName]);
                if (null == cmData.Property)
                {
                    continue;
                }

                //Find the channel in parameter set based on the channel name stored in the dictionary
                cmData.Channel = m_Device.ParameterSetChannels.Get<IChannel>(channelName);
                if (null == cmData.Channel)
                {
                    continue;
                }

                cmData.RuntimeChannel = cmData.Channel.GetRuntimeInfoBase();
                if (null == cmData.RuntimeChannel)
                {
                    continue;
                }

                cmData.RuntimeChannel.CheckIn(this.CheckBreakerIsChanged, false);
                Runtime.Runtime.Instance.RegisterChannel(cmData.RuntimeChannel, true, 1);

                m_CheckedInChannels.Add(channelName, cmData);
            }
        }

        public void UnregisterChannels()
        {
            foreach (var data in m_CheckedInChannels.Values)
            {
                data.RuntimeChannel.CheckOut(CheckBreakerIsChanged);
                Runtime.Runtime.Instance.UnregisterChannel(data.RuntimeChannel);
            }

            m_CheckedInChannels.Clear();
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= InstanceOnAfterRuntimeModeChanged;
        }

        protected virtual string GetChannelValue(ChannelValueEventArgs args)
        {
            return args?.Value.ToString() ?? String.Empty;
        }

        protected virtual string GetPropertyValue(IParameterSetItemValue val)
        {
            return val?.ToSaveString() ?? String.Empty;
        }

        private void BreakerChanged(string name, string propertyValue, string channelValue)
        {
            BreakerIsChanged?.Invoke(this, new PeriodicalIdentityCheckerArgs
            {
                Identifier = name,
                OnlineValue = channelValue,
                OfflineValue = propertyValue,
                Device = m_Device
            });
        }

        private void InstanceOnAfterRuntimeModeChanged(object sender, RuntimeEventArgs runtimeEventArgs)
        {
            m_CheckIsActive = runtimeEventArgs.Running;
        }

        #endregion
    }
}
