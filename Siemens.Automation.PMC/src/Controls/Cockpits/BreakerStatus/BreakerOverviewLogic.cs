using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.Cockpits;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.BreakerStatus
{
	/// <remarks>
	/// This class implements the access for the values from the different devices.
	/// The displayed value is calculated by the <see cref="BreakerStatusLogic"/> class
	/// </remarks>
	public abstract class BreakerOverviewLogic : IDisposable
	{
		/// <summary>
		/// Channel multiplexer that collects the channels from Siemens.Automation.PMC.Business.Properties.Cockpits.IBreakerStatus interface.
		/// </summary>
		protected readonly ChannelMultiplexer m_ChannelMultiplexer;

		/// <summary>
		/// Device object for channels and display.
		/// </summary>
		protected Device m_Device;

		#region ctor

		/// <summary>
		/// Constructor for the logic object.
		/// </summary>
		protected BreakerOverviewLogic()
		{
			// The multiplexer is created once and reused across Open/Close cycles; Close clears
			// its channels rather than replacing it.
			m_ChannelMultiplexer = new ChannelMultiplexer();
		}

		#endregion ctor

		#region Event declarations

		/// <summary>
		/// Forwards the value changes of the multiplexed channels via the attached event handler
		/// </summary>
		public event ChannelValueEventHandler ChannelValueEventHandler;

		#endregion Event declarations

		#region Open / Close / Dispose

		/// <summary>
		/// Registers the status channels of the device for the given display.
		/// </summary>
		public virtual void Open(Device device, IBreakerStatus display)
		{
			// Cleared here so that a later Close or Dispose actually unregisters; the field starts
			// true so Close before any Open does nothing.
			m_IsClosed = false;
			m_Device = device;

			m_ChannelMultiplexer.AddChannel(display.ChannelStatusCBName, device, display.DoNotCareOfCommunicationState);
			m_ChannelMultiplexer.AddChannel(display.ChannelWarningTripUnitName, device, display.DoNotCareOfCommunicationState);
			m_ChannelMultiplexer.AddChannel(display.ChannelTripTripUnitName, device, display.DoNotCareOfCommunicationState);
			m_ChannelMultiplexer.AddChannel(display.ChannelSetpointsName, device, display.DoNotCareOfCommunicationState);

			// Devices tagged "FSB" get a constant value of 0 for the availability channel instead
			// of a live one, so position logic always sees "position in frame not available".
			if (device.Tags.Contains("FSB"))
			{
				m_ChannelMultiplexer.AddConstantChannel(display.ChannelPositionInFrameIsAvailableName, device,
					new ChannelValue(0, DataTransfer.ValidData, null));
			}
			else
			{
				m_ChannelMultiplexer.AddChannel(display.ChannelPositionInFrameIsAvailableName, device, display.DoNotCareOfCommunicationState);
			}

			m_ChannelMultiplexer.AddChannel(display.ChannelPositionInFrameName, device, display.DoNotCareOfCommunicationState);

			// Subscribed last, after all channels are added, so no forwarded event arrives for a
			// partly registered display.
			m_ChannelMultiplexer.ChannelValueEventHandler += AfterChannelMultiplexerValueChanged;
		}

		/// <summary>
		/// Unregisters all channels.
		/// </summary>
		public virtual void Close()
		{
			// Guards against a second Close unsubscribing and clearing twice; Dispose relies on
			// the same flag.
			if (!m_IsClosed)
			{
				m_ChannelMultiplexer.ChannelValueEventHandler -= AfterChannelMultiplexerValueChanged;
				m_ChannelMultiplexer.Clear();
				m_IsClosed = true;
			}
		}

		/// <summary>
		/// Dipose resources.
		/// </summary>
		public void Dispose()
		{
			if (!m_IsClosed)
			{
				Close();
			}
		}

		#endregion Open / Close / Dispose

		#region Private Members

		private bool m_IsClosed = true;
		#endregion Private Members

		#region Utils

		/// <summary>
		/// Determine if the channel is defined and has a valid value. A channel that is not defined
		/// is optional and counts as present.
		/// </summary>
		protected bool ChannelIsDefinedAndHasValue(string channelName, ChannelValue channelValue)
		{
			// An empty channel name means the display does not use that channel, so it must not
			// block the status calculation.
			if (string.IsNullOrEmpty(channelName))
			{
				return true;
			}
			return (channelValue != null) && (channelValue.CurrentValue.HasValue);
		}

		/// <summary>
		/// Returns all currently bound channels
		/// </summary>
		/// <returns>the enumeration of added channels</returns>
		internal IEnumerable<IRuntimeInfo> GetCheckedInChannels()
		{
			return m_ChannelMultiplexer.GetChannels();
		}

		/// <summary>
		/// Update the display strategy
		/// </summary>
		internal void UpdateDisplayStrategy(Device device, IBreakerStatus display)
		{
            // For 3VA devices with firmware below 4.3, the time-to-trip channel is dropped from
            // the multiplexer. For example, "4.2" is below (4, 3) and is removed; "4.3" keeps it.
            // FirmwareRevision must parse as a Version or this throws.
            if(device.Handle.TypeId==TypeId.Sentron3VA &&
               (new Version(device.FirmwareRevision).CompareTo(new Version(4, 3)) < 0))
            {
	            BreakerStatusBreakerCurrentBarDisplay breakerStatusBreakerCurrentBarDisplay =  display as BreakerStatusBreakerCurrentBarDisplay;
	            if (breakerStatusBreakerCurrentBarDisplay != null)
	            {
		            BreakerCurrentBarDisplay breakerCurrentBarDisplay = breakerStatusBreakerCurrentBarDisplay.Display;
					m_ChannelMultiplexer.RemoveChannel(breakerCurrentBarDisplay.ChannelTimeToTripName);
	            }
            }
		}
		#endregion Utils

		/// <summary>
		/// Re-raises with this logic object as sender so subscribers do not see the internal
		/// multiplexer.
		/// </summary>
		private void AfterChannelMultiplexerValueChanged(object sender, ChannelValueEventArgs e)
		{
			ChannelValueEventHandler?.Invoke(this, e);
		}
	}
}
