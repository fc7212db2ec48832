using System.Collections.Generic;
using System.Globalization;

using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Provider for IDeviceAction instances
	/// </summary>
	public interface IDeviceActionProvider
	{
		/// <summary>
		/// Returns the device actions
		/// </summary>
		/// <returns>the actions</returns>
		IEnumerator<IDeviceAction> GetActions();

		/// <summary>
		/// Returns the device action of a specific type
		/// </summary>
		/// <param name="type">the device action type</param>
		/// <returns>the actions</returns>
		IEnumerator<IDeviceAction> GetActionsByType(DeviceActionTypeEnum type);

		/// <summary>
		/// The language in which parameter name and description are to be presented
		/// </summary>
		CultureInfo CultureInfo { get; set; }
	}
}
