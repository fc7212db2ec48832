using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
	/// <summary>
	/// Both bits can be raised together as 3. Test each bit separately instead of comparing for
	/// equality.
	/// </summary>
	[Flags]
	public enum DeviceConfigurationChangedFlags
	{
		/// <summary>
		/// PMC-Server -> (on the) GSConnector
		///    ConnectToRuntime()        sets     MeasuringMedium.CreateDefaultMeasuringPoint  
		///    ConnectToRuntime()        call     AddMMPointsToMediumAfterDeviceConfigIsDownloaded  
		///    ConnectToRuntime()        call     OnDeviceConfigurationChanged()  - with DeviceConfigurationChangedFlags.CreateDefaultMeasuringPoints
		///    
		/// DeviceConfigurationChangedFlags.UpdateConfiguration
		///   is not set - if the server connects another device to a slot in the GSConnector 
		///   then all created MeasuringPoints have to be destroyed first.
		///   All use and create ReadMeasuredValuesManager for this new connection. 
		/// </summary>
		CreateDefaultMeasuringPoints = 1,

		/// <summary>
		/// edt
		/// </summary>
		UpdateConfiguration = 2,
		ExternalPropertyChanged = 4,
	}

}
