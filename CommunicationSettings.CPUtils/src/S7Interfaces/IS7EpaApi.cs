namespace CommunicationSettings.CPUtils.S7Interfaces
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Implemented by the S7EpaApiWrapper assembly that S7EpaApiWrapper loads beside this one.
	/// </summary>
	public interface IS7EpaApi
	{
		int CreateTemporaryLogDevice(string logDevice, out string temporaryLogDevice);

		int DeleteTemporaryLogDevice(string temporaryLogDevice);

		int DeletePGIPAddress(string logDevice, int index);

		void EditModem(IntPtr hwnd, int modemId);

		void EditModemLocations(IntPtr hwnd);

		EthernetDeviceDetails GetDeviceDetails(string hardwareId, string adapter, int index);

		int GetIePgAddressTable(string logDevice, out List<IePgAddress> pgAddresses);

		ModemInfo GetModemInfo(string logDevice);

		List<string> GetMostSpecializedList(string logDevice, string parameter);

		int GetParameterDescription(string logDevice, string parameter, out ParameterDescription description);

		int LogDeviceSetBusparams(string logDevice, string busParameters);

		int SetModemInfo(string logDevice, string lastModem, string lastLocation, List<LocationInfo> locations, bool useCallback);
	}
}
