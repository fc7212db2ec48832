using System;
using System.Net.NetworkInformation;
using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// This is the device configuration class, which means that instanes of this 
    /// class will be associated with an instance of a DeviceModuleDriver.
    /// </summary>
    public interface IDeviceModuleConfig
    {
        string Name
        {
            get;
            set;
        }

        int ID
        {
            get;
            set;
        }

        DriverInfo DriverInfo
        {
            get;
        }

        string Configuration
        {
            get;
            set;
        }

        bool Active
        {
            get;
            set;
        }

        IPropertyProvider ParameterProvider
        {
            get;
        }

        int LicensePoints
        {
            get;
        }

        /// <summary>
        /// Defines, wheather a DeviceModule is in Demo Mode or not
        /// </summary>
        DeviceDemoModeEnum DemoMode
        {
            get; set;
        }

        /// <summary>
        /// The property changed event uses parameter of type <see cref="DeviceConfigurationChangedEventArgs"/>
        /// This event is fired if a configuration setting of a device module changes
        /// </summary>
        event EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged;

        BusinessObject GetBusinessObject();

        Slot1ModuleType DeviceModuleType { get; }
    }
}
