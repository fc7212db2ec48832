using System;
using System.Collections.Generic;

using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Official interface for an IDeviceAction
	/// </summary>
	public interface IDeviceAction
	{
		/// <summary>
		/// The name of this IDeviceAction
		/// </summary>
		string Name { get; }

		/// <summary>
		/// The localized name
		/// </summary>
		string LocalizedName { get; }

		/// <summary>
		/// Prepare the IDeviceAction if possible
		/// </summary>
		/// <returns>true if the IDeviceAction is now prepared</returns>
		bool Prepare();

		/// <summary>
		/// Synchronously executes the action
		/// </summary>
		/// <returns>true if no errors occured</returns>
		bool Execute();

		/// <summary>
		/// The parameters of this action
		/// </summary>
		IDictionary<string, DeviceActionParameter> Parameters { get; }
		/// <summary>
		/// The action type 
		/// </summary>
		DeviceActionTypeEnum Type { get; }
		/// <summary>
		/// The actions ongoing status
		/// </summary>
		DeviceActionStateEnum State { get; set; }
		/// <summary>
		/// The actions execution timeout
		/// </summary>
		TimeSpan Timeout { get; }
		/// <summary>
		/// The actions abort timeout
		/// </summary>
		TimeSpan AbortTimeout { get; }
	}
}
