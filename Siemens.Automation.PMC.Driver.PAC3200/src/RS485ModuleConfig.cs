/*
 * Configures an RS-485 slot-1 module. The constructor installs an RS485ModuleParameterProvider and
 * hooks the base class's OnParameterProviderChanged to its ConfigurationChanged event, so later
 * parameter changes are reported back through the base class. Setting Configuration hands the text
 * to the base class first and then relocalizes the provider, so names and value lists follow its
 * culture after loading. The explicit interface members expose the provider, the driver info and
 * one business object created per instance.
 */
using System;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;


namespace Siemens.Automation.PMC.Driver.PAC3200
{
    public class RS485ModuleConfig : DeviceModuleConfig, Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig
    {
        public RS485ModuleConfig(DriverInfo di) : base(di)
        {
            // Fix up the device specific parameter stuff
            parameterProvider = new RS485ModuleParameterProvider();
            // Register event method for the configuration changed event
            parameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(this.OnParameterProviderChanged);
        }

        /// <summary>
        /// Order matters in the setter: the base class applies the text first, and only then are
        /// the parameters relocalized.
        /// </summary>
        public override string Configuration
        {
            get
            {
                return base.Configuration;
            }
            set
            {
                base.Configuration = value;
                // The as cast leaves rpp null when parameterProvider is not an
                // RS485ModuleParameterProvider, and localization is then skipped instead of
                // throwing.
                RS485ModuleParameterProvider rpp = parameterProvider as RS485ModuleParameterProvider;
                if (rpp != null)
                    rpp.LocalizeParameters();
            }
        }

        public override Slot1ModuleType DeviceModuleType
        {
            get
            {
                // Fixed value, whatever the configuration holds.
                return Slot1ModuleType.RS485;
            }
        }

        /// <summary>
        /// 013's view of the module, as the PAC3200's configuration keeps it: the module's parameters.
        /// </summary>
        Siemens.Automation.PMC.Base.Interfaces.IDeviceParameterProvider Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig.ParameterProvider
        {
            // The cast yields null if parameterProvider is not a DeviceParameterProvider.
            get { return parameterProvider as Siemens.Automation.PMC.Base.Driver.Util.DeviceParameterProvider; }
        }

        DriverInfo Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig.DriverInfo
        {
            // Forwards to the DriverInfo of the pure interface through an explicit cast of this.
            get { return ((Siemens.Automation.PMC.Base.InterfacesPure.IDeviceModuleConfig)this).DriverInfo; }
        }

        /// <summary>
        /// Created once with the instance and returned unchanged by every GetBusinessObject call.
        /// </summary>
        private readonly Siemens.Automation.PMC.Base.DOM.Framework.BusinessObject businessObject = new ModuleBusinessObject();

        Siemens.Automation.PMC.Base.DOM.Framework.BusinessObject Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig.GetBusinessObject()
        {
            return businessObject;
        }
    }
}
