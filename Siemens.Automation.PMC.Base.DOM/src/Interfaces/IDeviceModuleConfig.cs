/*
 * Configuration of a device module: name, ID, driver info, configuration string, active flag,
 * parameter provider, license points, demo mode, module type and business object, with a
 * PropertyChanged event carrying configuration change arguments.
 */
using System;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IDeviceModuleConfig
    {
        string Name {get; set;}
        int ID { get; set; }
        DriverInfo DriverInfo { get; }
        string Configuration { get; set; }
        bool Active { get; set; }
        IDeviceParameterProvider ParameterProvider { get; }
        int LicensePoints { get; }
        DeviceDemoModeEnum DemoMode { get; set; }
        event System.EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged;
        BusinessObject GetBusinessObject();
        Slot1ModuleType DeviceModuleType { get; }
    }
}
