/*
 * Keeps a device's message log in step with one event-offset channel, reading all events or only
 * new ones when its value changes. A static time per device ID, shared by all instances, is stored
 * on unregister during runtime and when runtime stops. Register and a runtime restart force a full
 * read if more than 30 seconds have passed since that time, or if no time is stored.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
	internal class ATC5300MessageOnlineHandler : MessageOnlineHandlerBase
	{
		#region Variables

		readonly DisplayControl m_DisplayControl;

		/// <summary>
		/// Keyed by device.ID.ToString(); every read and write goes through GetLastOnlineTime or
		/// SetLastOnlineTime under a lock on this dictionary.
		/// </summary>
		private static readonly Dictionary<string, DateTime> sWentToOffline = new Dictionary<string, DateTime>();

		/// <summary>
		/// Only ReadAllEvents in HandleMessageCounterChanged clears it.
		/// </summary>
		private bool m_AfterOfflineToOnline = false;
		#endregion

		#region Construction

		internal ATC5300MessageOnlineHandler(DisplayControl displayControl, Device device)
		{
			m_DisplayControl = displayControl;
			m_Device = device;
		}

		#endregion


		#region Overrides of MessageOnlineHandlerBase

		public override IEnumerable<IRuntimeInfo> GetCheckedInChannels()
		{
			yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>("MostRecentEventOffsetChannel");
		}

		public override void Register(MessageEventHandler handler)
		{
			base.Register(handler);
			DateTime lastOnlineTime = GetLastOnlineTime(m_Device);
			// Example: stored 10:00:00, registered 10:00:45, and 45 s exceeds 30 s, so the flag is
			// set. With no entry the default DateTime also makes this true. This never clears the
			// flag.
			if(DateTime.Now > lastOnlineTime + new TimeSpan(0,0,30))
			{
				m_AfterOfflineToOnline = true;
			}
			Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
		}

		public override void Unregister(MessageEventHandler handler)
		{
			base.Unregister(handler);
			// Recording only while runtime runs lets a re-register within 30 seconds skip the full
			// read.
			if (Runtime.Runtime.Running)
			{
				SetLastOnlineTime(m_Device);
			}
			Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
		}

		protected override void RegisterChannels()
		{
			GetCheckedInChannels().CheckIn(MessageCounterChanged);
		}


		protected override void UnRegisterChannels()
		{
			GetCheckedInChannels().CheckOut(MessageCounterChanged);
		}


		protected override void HandleMessageCounterChanged(Object sender, ChannelValueEventArgs e)
		{
			m_DisplayControl.CheckCommunicationError();

			if (e.DataTransfer == DataTransfer.ValidData)
			{
				if (m_AfterOfflineToOnline || MessageLogEntries.Count == 0)
				{
					ReadAllEvents();
					m_AfterOfflineToOnline = false;
					LastEventValue = e.Value;
				}
				else
				{
					// An incremental update runs only when the value differs from LastOID and
					// moves more than 0.0001 from the last handled value.
					if (LastOID != (uint) e.Value && Math.Abs(LastEventValue - e.Value) > 0.0001)
					{
						UpdateMessagesFromDevice();
						LastEventValue = e.Value;
					}
				}
			}
		}

		internal void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
		{
			if (e.Device == m_Device)
			{
				if (!e.Running)
				{
					SetLastOnlineTime(m_Device);
				}
				else
				{
					DateTime lastOnlineTime = GetLastOnlineTime(m_Device);
					// The default DateTime returned for a missing entry has zero ticks, so a
					// device with no stored time always rereads.
					if (lastOnlineTime.Ticks > 0)
					{
						m_AfterOfflineToOnline = DateTime.Now > lastOnlineTime + new TimeSpan(0, 0, 30);
					}
					else
					{
						m_AfterOfflineToOnline = true;
					}
				}
			}
		}

		private static DateTime GetLastOnlineTime(Device device)
		{
			lock (sWentToOffline)
			{
				if (sWentToOffline.ContainsKey(device.ID.ToString()))
				{
					return sWentToOffline[device.ID.ToString()];
				}
				return new DateTime();
			}
		}

		private static void SetLastOnlineTime(Device device)
		{
			lock (sWentToOffline)
			{
				if (sWentToOffline.ContainsKey(device.ID.ToString()))
				{
					sWentToOffline[device.ID.ToString()] = DateTime.Now;
				}
				else
				{
					sWentToOffline.Add(device.ID.ToString(),DateTime.Now);
				}
			}
		}
		#endregion
	}
}
