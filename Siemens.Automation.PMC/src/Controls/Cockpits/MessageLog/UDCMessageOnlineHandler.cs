/*
 * Keeps a device's message log in step with one counter channel, named in the constructor. The
 * first valid value on an empty log reads all events, and later values fetch only updates. Unlike
 * the ATC5300 handler, it keeps no offline timestamps.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
#region Class UDCMessageOnlineHandler

	internal class UDCMessageOnlineHandler : MessageOnlineHandlerBase
	{
		readonly DisplayControl m_DisplayControl;
		readonly String m_ChannelName;

		#region Construction

		internal UDCMessageOnlineHandler(DisplayControl displayControl, Device device, String name)
		{
			m_Device = device;
			m_DisplayControl = displayControl;
			m_ChannelName = name;
		}

		#endregion


		#region Overrides of MessageOnlineHandlerBase

		public override IEnumerable<IRuntimeInfo> GetCheckedInChannels()
		{
			yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_ChannelName);
		}


		protected override void HandleMessageCounterChanged(Object sender, ChannelValueEventArgs e)
		{
			// Runs on every notification, including invalid data, before the value is examined.
			m_DisplayControl.CheckCommunicationError();

			if (e.DataTransfer == DataTransfer.ValidData)
			{
				if (MessageLogEntries.Count == 0)
				{
					ReadAllEvents();
					LastEventValue = e.Value;
				}
				else
				{
					// Skips values equal to LastOID or within 0.0001 of the last handled value.
					if (LastOID != (uint) e.Value && Math.Abs(LastEventValue - e.Value) > 0.0001)
					{
						UpdateMessagesFromDevice();
						LastEventValue = e.Value;
					}
				}
			}
		}

		protected override void RegisterChannels()
		{
			GetCheckedInChannels().CheckIn(MessageCounterChanged);
		}


		protected override void UnRegisterChannels()
		{
			GetCheckedInChannels().CheckOut(MessageCounterChanged);
		}

		#endregion
	}

#endregion
}
