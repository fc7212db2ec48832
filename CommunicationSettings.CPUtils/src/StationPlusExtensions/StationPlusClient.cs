namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Provides support for interaction with Station+ engineering interface.
	/// </summary>
	public class StationPlusClient : DisposableObject
	{
		private EIManagementClass m_EiManagement;
		private int m_SessionKey;
		private string m_QueuePath;
		private object m_Comset;

		/// <summary>
		/// Reads the stations info from the Station+ server, removes non-connected stations and returns the <see cref="List{StationInfo}"/>.
		/// </summary>
		/// <returns>The list of stations information.</returns>
		/// <exception cref="InvalidOperationException">Object has disposed.</exception>
		public List<StationInfo> ReadStationsInfo()
		{
			if (IsDisposed)
			{
				throw new InvalidOperationException("Object has disposed.");
			}

			List<StationInfo> result;
			lock (SyncRoot)
			{
				// A zero session key means Connect was never called or the client was disposed.
				if (m_SessionKey == 0)
				{
					throw new InvalidOperationException("Connect the client before reading stations info.");
				}

				Array output = new object[0];
				ComsetProxy.readConfiguration(m_SessionKey, ref output);

				// Station-Info Key-Value par enumeration
				var validPairs = output.Cast<object>().Select((item, index) => new { Value = item, Index = index });

				// Sublist for one Key-Value pair
				var groupedPairs = validPairs.GroupBy(pair => pair.Index / 3, pair => pair.Value,
													  (index, items) => { var listItems = items.ToList();  return new StationInfo(listItems[0] as string, listItems[2] as string); });
				result = groupedPairs.ToList();
			}

			return result;
		}

		private ICOMSET ComsetProxy
		{
			get { return (ICOMSET)m_Comset; }
		}

		/// <summary>
		/// Disposes the allocated resources.
		/// </summary>
		protected override void DisposeAction()
		{
			if (m_SessionKey != 0)
			{
				try
				{
					// The session is ended before the COM objects are released; a remaining
					// reference count only logs, and the fields are cleared regardless.
					m_EiManagement.disconnect("ComSet", m_SessionKey);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("Error at disposing station plus COM client.\n" + e);
				}

				try
				{
									
					if (Marshal.ReleaseComObject(m_Comset) != 0)
					{
						Console.Error.WriteLine("Couldn't release COMSET COM object.");
					}
					
					if (Marshal.ReleaseComObject(m_EiManagement) != 0)
					{
						Console.Error.WriteLine("Couldn't release EI Management COM object.");
					}
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("Error at disposing station plus COM client.\n" + e);
				}

				m_EiManagement = null;
				m_Comset = null;
				m_SessionKey = 0;
			}
		}

		/// <summary>
		/// Connects to the Station+ server.
		/// </summary>
		/// <exception cref="System.Runtime.InteropServices.COMException">Server request error.</exception>
		public void Connect()
		{
			m_EiManagement = new EIManagementClass();
			m_Comset = new object();
			m_QueuePath = string.Empty;

			// On success the server fills the COMSET object, the session key and the queue path
			// through the ref arguments.
			m_EiManagement.connect("ComSet", ref m_Comset, ref m_SessionKey, ref m_QueuePath);
		}
	}
}
