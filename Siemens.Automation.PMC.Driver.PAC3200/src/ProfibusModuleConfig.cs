/*
 * Represents the device's Profibus slot module. Its constructor creates a
 * ProfibusModuleParameterProvider and routes that provider's ConfigurationChanged event to
 * OnParameterProviderChanged. Setting Configuration first stores the text through the base class
 * and then has the provider relocalize its parameters. The module always reports
 * Slot1ModuleType.Profibus, and its explicit interface members hand out the provider, the driver
 * info and one business object created with the instance.
 */
namespace Siemens.Automation.PMC.Driver.PAC3200
{
    using System;
    using System.Windows.Forms;
    using Siemens.Automation.PMC.Base.Datatypes;
    using Siemens.Automation.PMC.Base.Datatypes.Drivers;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Events;
    using Siemens.Automation.PMC.Base.Driver;

    /// <summary>
    /// Plug-in Für den PAC3200 im Einschubmodus
    /// </summary>
    public class ProfibusModuleConfig : DeviceModuleConfig, Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig
    {
        public ProfibusModuleConfig(DriverInfo di)
            : base(di)
        {
            parameterProvider = new ProfibusModuleParameterProvider();
            // Subscribing right after the provider is created means every configuration change it
            // raises reaches this module for the module's whole life.
            parameterProvider.ConfigurationChanged += new EventHandler<ParameterProviderChangedEventArgs>(this.OnParameterProviderChanged);
        }

        public override string Configuration
        {
            get
            {
                return base.Configuration;
            }
            set
            {
                base.Configuration = value;
                // The as cast gives null when parameterProvider holds another type; localization
                // is then skipped instead of throwing.
                ProfibusModuleParameterProvider prov = this.parameterProvider as ProfibusModuleParameterProvider;
                if (prov != null)
                    prov.LocalizeParameters();
            }
        }

        public override Slot1ModuleType DeviceModuleType
        {
            get
            {
                return Slot1ModuleType.Profibus;
            }
        }

        /// <summary>
        /// 013's view of the module, as the PAC3200's configuration keeps it: the module's parameters.
        /// </summary>
        Siemens.Automation.PMC.Base.Interfaces.IDeviceParameterProvider Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig.ParameterProvider
        {
            // The as cast returns null unless the provider derives from DeviceParameterProvider.
            get { return parameterProvider as Siemens.Automation.PMC.Base.Driver.Util.DeviceParameterProvider; }
        }

        DriverInfo Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig.DriverInfo
        {
            get { return ((Siemens.Automation.PMC.Base.InterfacesPure.IDeviceModuleConfig)this).DriverInfo; }
        }

        private readonly Siemens.Automation.PMC.Base.DOM.Framework.BusinessObject businessObject = new ModuleBusinessObject();

        Siemens.Automation.PMC.Base.DOM.Framework.BusinessObject Siemens.Automation.PMC.Base.Interfaces.IDeviceModuleConfig.GetBusinessObject()
        {
            return businessObject;
        }
    }
}
