using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Driver.PAC3200.Model;
using Resources = Siemens.Automation.PMC.Properties.Resources;
using IDeviceRuntime = Siemens.Automation.PMC.Base.Datatypes.Drivers.IDeviceRuntime;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Registers the PAC3200 for 014's projects (2.0, .spl) under the GUIDs of PAC3200DeviceDriver,
    /// which serves 013's: the device factory of each generation finds the driver of its own
    /// IDeviceDriver, and a device converted from a 1.x project keeps its driver GUID.
    /// </summary>
    public class PAC3200Driver : Siemens.Automation.PMC.Base.Driver.DeviceDriver
    {
        private readonly Guid DeviceDriverInfoGuidPAC3200 = new Guid("2F9D4D6B-EAF9-4c67-99D8-D9D08FA05AAD");

        public PAC3200Driver()
        {
            driverInfos = new List<DriverInfo>();
            driverInfos.Add(new DriverInfo("7KM2112-0BA00-3AA0", PAC3200DeviceDriver.DeviceDriverGuidPAC3200, DeviceDriverInfoGuidPAC3200,
                Resources.strPAC3200Name, Resources.strPAC3200Description, Resources.strPAC3200DeviceManufacturer,
                Resources.strPAC3200DriverManufacturer, new Version("0.0.0.1"), null, DeviceEntityTypeEnum.MeasuringDevice));
            DeviceImage = Resources.icon_PAC3200;
        }

        public override IDeviceConfig GetNewDeviceConfig(DriverInfo di)
        {
            return new PAC3200ParameterConfig();
        }

        public override void ReleaseDeviceRuntime(IDeviceRuntime deviceRuntime)
        {
        }

        /// <summary>
        /// Only 013's projects reach a PAC3200 online (PAC3200DeviceDriver's SEA runtime).
        /// </summary>
        public override IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig)
        {
            throw new NotSupportedException("A PAC3200 of a 2.0 project has no runtime.");
        }
    }
}
