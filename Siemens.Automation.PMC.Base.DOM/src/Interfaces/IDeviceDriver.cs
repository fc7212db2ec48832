/*
 * Device driver plugin. It lists its DriverInfo entries and, for each entry, creates new
 * configurations for generic, PLC, measuring and switching devices and device modules. It also
 * builds a device config from a scan result and a runtime from a config, and provides an image and
 * a network scanner.
 */
using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Interface implemented by device driver plugins.
	/// </summary>
	public interface IDeviceDriver
	{
		IList<DriverInfo> DriverInfos { get; }
		IDeviceConfig GetNewDeviceConfig(DriverInfo forInfo);
		IDeviceConfig GetNewDeviceConfig(IScanResult forResult);
		IPLCConfig GetNewPLCConfig(DriverInfo forInfo);
		IMeasuringDeviceConfig GetNewMeasuringDeviceConfig(DriverInfo forInfo);
		ISwitchingDeviceConfig GetNewSwitchingDeviceConfig(DriverInfo forInfo);
		IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig);
		IDeviceModuleConfig GetNewDeviceModuleConfig(DriverInfo forInfo);
		Image GetImage(DriverInfo driverInfo);
		IDeviceScanner GetScanner();
	}
}
