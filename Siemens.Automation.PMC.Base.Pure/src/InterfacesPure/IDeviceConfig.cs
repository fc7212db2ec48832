using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers.Connection;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// This is the device configuration class, which means that instanes of this 
    /// class will be associated with an instance of a DeviceDriver.
    /// </summary>
    public interface IDeviceConfig : IDeviceModuleConfigProvider, IConfig
	{
        IDeviceActionProvider ActionProvider
        {
            get;
        }
        
        Connection Connection
        {
            get; set;
        }

        bool Active
        {
            get; set;
        }

        int LicensePoints
        {
            get;
        }

        /// <summary>
        /// Defines, wheather a device is in Demo Mode or not
        /// </summary>
        DeviceDemoModeEnum DemoMode
        {
            get; set;
        }

        IConfigurationControl[] GetDeviceConfigurationControl();

        IConfigurationControl[] GetMeasuringPointConfigurationControls(int idFromProvider);

        OnlineHelpInfo OnlineHelp();

        /// <summary>
        /// The property changed event uses parameter of type <see cref="DeviceConfigurationChangedEventArgs"/>
        /// This event is fired if a configuration setting of a device changes
        /// </summary>
        event EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged;

        BusinessObject GetBusinessObject();

        bool IsSerialGateway();

        bool HasRS485Interface();

        bool HasEthernetInterface();

        RS485Interface GetRS485Interface();

        EthernetInterface GetEthernetInterface();

        CommunicationType GetCommunicationType();
    }
}
