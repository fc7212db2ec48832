using System.Drawing;
using System.Resources;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
	/// <summary>
	/// Provides the methods to get a new configuration for a device (real or virtual).
	/// </summary>
	public interface IDeviceDriver : IDriverInfoProvider
	{
        /// <summary>
        /// Creates a new IDeviceConfig for the given driver info.
        /// </summary>
        /// <param name="forInfo">Tells the driver, which type of device to create.</param>
        IDeviceConfig GetNewDeviceConfig(DriverInfo forInfo);

		/// <summary>
		/// Just after scanning for a new device,
		/// the drivers configuration can be initialized from the scan-results,
		/// that hold a reference to the appropriate driver.
		/// </summary>
		/// <param name="forResult">Scan result to build from.</param>
		/// <returns>The configuration.</returns>
		IDeviceConfig GetNewDeviceConfig(IScanResult forResult);


        /// <summary>
        /// Releases the DeviceRuntime.
        /// </summary>
        /// <param name="deviceRuntime">Runtime instance to release.</param>
        void ReleaseDeviceRuntime(IDeviceRuntime deviceRuntime);


		/// <summary>
		/// Gets a runtime instance for the given device configuration.
		/// </summary>
		IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig);

        /// <summary>
        /// Creates a new IDeviceModuleConfig for the given driver info.
        /// </summary>
        /// <param name="forInfo">Tells the driver, which type of device module to create.</param>
        IDeviceModuleConfig GetNewDeviceModuleConfig(DriverInfo forInfo);

        Image GetImage(DriverInfo driverInfo);

		IDeviceScanner GetScanner();

        bool IsSerialGateway();

        bool HasRS485Interface();

        bool HasEthernetInterface();

        RS485Interface GetRS485Interface();
    }
}
