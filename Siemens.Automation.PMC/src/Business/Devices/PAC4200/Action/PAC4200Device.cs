/*
 * Declares the delegate type for receiving events and a plain struct that holds one record of
 * timestamp, duration, voltage, phases and event id.
 */
using System;
using Siemens.Automation.PMC;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.BDS.Action;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Data;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Devices.PAC5100;
using System.Security.Cryptography;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
    public delegate void EventReceiveEventHandler(Device sender, EventReceiveEventArgs e);

	/// <summary>
	/// The fields are internal, so only code in this assembly can set them. A default instance
	/// holds DateTime.MinValue and zeros in every other field.
	/// </summary>
	public struct m_PqData {
		internal DateTime m_timestamp;
		internal float m_duration;
		internal float m_voltage;
		internal uint m_phases;
		internal ushort m_eventID;
	}
}
