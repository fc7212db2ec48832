using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// All IDeviceConfig classes implement this interface
	/// </summary>
    public interface IDeviceConfig : IMeasuringPointConfigProvider, IMessageConfigProvider, IDeviceModuleConfigProvider, IProjectElement
	{
		/// <summary>
		/// The device name
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// The device ID
		/// </summary>
		int ID { get; set; }
		/// <summary>
		/// The device configuration
		/// </summary>
		string Configuration { get; set; }
		/// <summary>
		/// The device parameter provider
		/// </summary>
		IDeviceParameterProvider ParameterProvider { get; }
        /// <summary>
        /// The device action provider
        /// </summary>
        IDeviceActionProvider ActionProvider { get; }
		/// <summary>
		/// Provides access to the corresponding device online
		/// </summary>
		IOnlineDevice OnlineDevice { get; }
		/// <summary>
		/// Provides access to the device connection
		/// </summary>
		Connection Connection { get; set; }
		/// <summary>
		/// Should this device be used during simulation?
		/// </summary>
		bool Active { get; set; }
		/// <summary>
		/// The amount of points blocked by this device
		/// </summary>
		int LicensePoints { get; }
		/// <summary>
		/// The device demo mode
		/// </summary>
		DeviceDemoModeEnum DemoMode { get; set; }
		/// <summary>
		/// Returns the IConfigurationControl for this IDeviceConfig
		/// </summary>
		IConfigurationControl[] GetDeviceConfigurationControl();
		/// <summary>
		/// Returns the IConfigurationControl for this IDeviceConfig
		/// </summary>
		IConfigurationControl[] GetMeasuringPointConfigurationControls(int idFromProvider);
		/// <summary>
		/// Provides access to the project specific online help
		/// </summary>
		/// <returns>the online help info</returns>
		OnlineHelpInfo OnlineHelp();
		/// <summary>
		/// Notifies about configuration property changes.
        /// Customer modules should implement event interface which is derived from System.EventArgs.
		/// </summary>
		event System.EventHandler< DeviceConfigurationChangedEventArgs  > PropertyChanged;

		/// <summary>
		/// Business object that stands for this device in the object model.
		/// </summary>
		BusinessObject GetBusinessObject();
	}
}
