/*
 * Logs one pass or fail result per device property, taking the properties in list order.
 * Afterwards it reports whether none of them passed.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
	public class TrackableDeviceProperties
	{
		private readonly IEnumerable<IDeviceProperty> m_DeviceProperties;
		private readonly DeviceActionLogger m_ResultLogger;
		private IDeviceProperty m_CurrentProperty;
		private bool m_IsAllFailed;

		public IEnumerable<IDeviceProperty> DeviceProperties => m_DeviceProperties;

		public TrackableDeviceProperties(IEnumerable<IDeviceProperty> deviceProperties, ILog logger)
		{
			m_ResultLogger = new DeviceActionLogger(logger);
			m_DeviceProperties = deviceProperties;
			m_IsAllFailed = true;
		}

		/// <summary>
		/// Each call moves a cursor one step, from the first property onward. Past the last
		/// property the result is dropped and the next call starts over at the first.
		/// </summary>
		public void TrackResult(int currentDeviceProperty, bool result)
		{
			if (m_CurrentProperty == null)
			{
				m_CurrentProperty = m_DeviceProperties.FirstOrDefault();
			}
			else
			{
				// Searches by reference on every call. A property object listed twice sends the
				// cursor back to the slot after its first occurrence.
				m_CurrentProperty = m_DeviceProperties.SkipWhile(x => x != m_CurrentProperty).Skip(1).FirstOrDefault();
			}

			if (m_CurrentProperty == null)
				return;

			m_ResultLogger.SaveUploadResult(result, m_CurrentProperty);

			if (result)
			{
				m_IsAllFailed = false;
			}
		}

		/// <summary>
		/// Returns true when no result was true, including when none was tracked.
		/// </summary>
		public bool EvaluateAllResultsFor()
		{
			m_ResultLogger.LogUploadResults();
			return m_IsAllFailed;
		}
	}
}
