/*
 * Views a Device as Bluetooth LE device info, giving null when it does not implement that
 * interface.
 */
using Siemens.Automation.PMC.Protocols.Bluetooth.Interface;

namespace Siemens.Automation.PMC.Business.Devices
{
	public static class DeviceExtensions
	{
		public static IBluetoothLEDeviceInfo GetBluetoothLeDeviceInfo(this Device device)
		{
			return device as IBluetoothLEDeviceInfo;
		}
	}
}
