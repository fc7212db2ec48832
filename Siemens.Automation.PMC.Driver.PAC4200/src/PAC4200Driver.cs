using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;
using Siemens.Automation.PMC.Driver.PAC4200.Model;
using Resources = Siemens.Automation.PMC.Properties.Resources;
using IDeviceRuntime = Siemens.Automation.PMC.Base.Datatypes.Drivers.IDeviceRuntime;

namespace Siemens.Automation.PMC.Driver.PAC4200
{
    /// <summary>
    /// Registers the PAC4200 measuring device; the device factory finds it by its IDeviceDriver.
    /// </summary>
    public class PAC4200Driver : DeviceDriver
    {
        public static readonly Guid DeviceDriverGuidPAC4200 = new Guid("C3EC8AB7-A2BB-401c-A4CE-FCF03C32F420");
        private readonly Guid DeviceDriverInfoGuidPAC4200 = new Guid("C3EC8AB7-A2BB-401c-A4CE-FCF03C32F421");

        public PAC4200Driver()
        {
            driverInfos = new List<DriverInfo>();
            driverInfos.Add(new DriverInfo(PAC4200OrderID.OrderID, DeviceDriverGuidPAC4200, DeviceDriverInfoGuidPAC4200,
                Resources.strPAC4200Name, Resources.strPAC4200Description, Resources.strPAC4200DeviceManufacturer,
                Resources.strPAC4200DriverManufacturer, new Version("0.0.0.1"), null, DeviceEntityTypeEnum.MeasuringDevice));
        }

        public override IDeviceConfig GetNewDeviceConfig(DriverInfo di)
        {
            return new PAC4200Config();
        }

        public override void ReleaseDeviceRuntime(IDeviceRuntime deviceRuntime)
        {
            PAC4200DeviceRuntime.ReleasePAC4200DeviceRuntime(deviceRuntime);
        }

        public override IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig)
        {
            if (deviceConfig == null)
                throw new ArgumentNullException("deviceConfig");

            return PAC4200DeviceRuntime.CreatePAC4200DeviceRuntime(deviceConfig);
        }

        public override bool HasEthernetInterface()
        {
            return true;
        }
    }
}
