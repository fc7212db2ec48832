using System.Collections.Generic;
using System.Drawing;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.Driver
{
    /// <summary>
    /// Base of the device drivers: the catalog entries of the driver and its image; a driver
    /// overrides what its devices support.
    /// </summary>
    public abstract class DeviceDriver : IDeviceDriver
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

        public abstract void ReleaseDeviceRuntime(IDeviceRuntime deviceRuntime);

        public abstract IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig);

        public virtual IDeviceModuleConfig GetNewDeviceModuleConfig(DriverInfo forInfo)
        {
            return null;
        }

        public virtual Image GetImage(DriverInfo driverInfo)
        {
            return DeviceImage;
        }

        /// <summary>
        /// A driver without a scanner of its own is found by none.
        /// </summary>
        public virtual IDeviceScanner GetScanner()
        {
            return null;
        }

        public virtual bool IsSerialGateway()
        {
            return false;
        }

        public virtual bool HasRS485Interface()
        {
            return false;
        }

        public virtual bool HasEthernetInterface()
        {
            return false;
        }

        public virtual RS485Interface GetRS485Interface()
        {
            return null;
        }
    }
}
