/*
 * Registers the 3WL as a measuring-device driver and creates its configurations and runtimes. The
 * constructor publishes one DriverInfo tied to the driver GUID and a separate driver-info GUID,
 * taking the catalog name, description and manufacturer from resources. Creating and releasing
 * runtimes is handed to static methods of Sentron3WLDeviceRuntime. At driver level it reports
 * neither an Ethernet nor an RS485 interface, whereas Sentron3WLParameterSet answers
 * HasRS485Interface with true and builds the RS485 settings per device.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Siemens.Automation.PMC.Driver.Sentron3WL.Model;
using Siemens.Automation.PMC.Base.Properties;
using log4net;
using System.Reflection;
using Resources = Siemens.Automation.PMC.Properties.Resources;
using IDeviceRuntime = Siemens.Automation.PMC.Base.Datatypes.Drivers.IDeviceRuntime;

namespace Siemens.Automation.PMC.Driver.Sentron3WL
{
    public class Sentron3WLDriver : DeviceDriver
    {
        /// <summary>
        /// The public static GUID identifies the driver, and the instance GUID, which differs only
        /// in its last digit, identifies its DriverInfo.
        /// </summary>
        public readonly static Guid DeviceDriverGuid3WL = new Guid("C3EC8AB7-A2BB-401c-A4CE-FCF03C32F300");
        private readonly Guid DeviceDriverInfoGuid3WL = new Guid("C3EC8AB7-A2BB-401c-A4CE-FCF03C32F301");
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Construction

        public Sentron3WLDriver()
        {
            driverInfos = new System.Collections.Generic.List<DriverInfo>();
            driverInfos.Add(new DriverInfo("OrderID_3WL" //driver name displayed in the device selection dialog
                                                , Sentron3WLDriver.DeviceDriverGuid3WL // driver Id
                                                , this.DeviceDriverInfoGuid3WL // driver info Id
                                                , Resources.str3WLName // catalog device name displayed in the device selection dialog
                                                , Resources.str3WLDescription // tooltip displayed in the device selection dialog
                                                , Resources.str3WLDeviceManufacturer //Manufacturer
                                                , Resources.str3WLDeviceManufacturer //Vendor
                                                , new Version("0.0.0.1") //Version
                                                , null //Image
                                                , DeviceEntityTypeEnum.MeasuringDevice ///device type
                                                ));

            DeviceImage = Resources.icon_3WL;
        }
        #endregion


        /// <summary>
        /// Declares, weather this driver can behave as serial gateway. If so, its serial interface (other side)
        /// can be used to connect to other serial devices.
        /// </summary>
        public override bool IsSerialGateway()
        {
            return false;
        }


        /// <summary>
        /// The DriverInfo argument is ignored; every call returns a new Sentron3WLConfig.
        /// </summary>
        public override IDeviceConfig GetNewDeviceConfig(DriverInfo di)
        {
            return new Sentron3WLConfig();
        }
        public override void ReleaseDeviceRuntime(IDeviceRuntime deviceRuntime)
        {
            Sentron3WLDeviceRuntime.ReleaseSentron3WLDeviceRuntime(deviceRuntime);
        }

        public override IDeviceRuntime GetNewDeviceRuntimeFromModel(IDeviceConfig deviceConfig)
        {
            // A null configuration throws ArgumentNullException before the runtime factory is
            // reached.
            if (deviceConfig == null)
                throw new ArgumentNullException("deviceConfig");

            return Sentron3WLDeviceRuntime.CreateSentron3WLDeviceRuntime(deviceConfig);
        }

        public override bool HasEthernetInterface()
        {
            return false;
        }

        public override bool HasRS485Interface()
        {
            return false;
        }

        public override Siemens.Automation.PMC.Base.Properties.RS485Interface GetRS485Interface()
        {
            return null;
        }
    }

}
