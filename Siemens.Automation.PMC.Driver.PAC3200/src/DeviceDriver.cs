using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Interfaces;
using IDeviceRuntime = Siemens.Automation.PMC.Base.Interfaces.IDeviceRuntime;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Base of the drivers of 013's generation (016's DeviceDriver serves 014's): the catalog
    /// entries and the image. The driver itself names 013's IDeviceDriver, so that 013's
    /// DeviceDriverFactory, which creates every type of a plugin that has the interface, finds
    /// the driver and not this base.
    /// </summary>
    public abstract class DeviceDriver
    {
        protected List<DriverInfo> driverInfos = new List<DriverInfo>();

        public IList<DriverInfo> DriverInfos
        {
            get { return driverInfos; }
        }

        public Image DeviceImage { get; set; }

        public abstract IDeviceConfig GetNewDeviceConfig(DriverInfo forInfo);

        public virtual IDeviceConfig GetNewDeviceConfig(IScanResult forResult)
        {
            return GetNewDeviceConfig(forResult.DriverInfo);
        }

        public abstract IPLCConfig GetNewPLCConfig(DriverInfo forInfo);

        public abstract IMeasuringDeviceConfig GetNewMeasuringDeviceConfig(DriverInfo forInfo);

        public abstract ISwitchingDeviceConfig GetNewSwitchingDeviceConfig(DriverInfo forInfo);

        public abstract IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig);

        public abstract IDeviceModuleConfig GetNewDeviceModuleConfig(DriverInfo forInfo);

        public virtual Image GetImage(DriverInfo driverInfo)
        {
            return DeviceImage;
        }

        public abstract IDeviceScanner GetScanner();
    }
}
