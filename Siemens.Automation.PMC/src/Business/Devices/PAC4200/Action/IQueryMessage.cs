/*
 * Returns a Message for a 32-bit unsigned object id.
 */
using System;
using Siemens.Automation.PMC.Data;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Action
{
	public interface IQueryMessage
	{
		Message GetMessage(System.UInt32 oid);
	}
}
