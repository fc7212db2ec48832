using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC4200.Actions;
using Siemens.Automation.PMC.Driver.PAC4200.Configuration;
using Resources = Siemens.Automation.PMC.Properties.Resources;

namespace Siemens.Automation.PMC.Driver.PAC4200.Model
{
    /// <summary>
    /// The configuration of one PAC4200 in a project: its parameters (kept as the configuration text)
    /// and its actions.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PAC4200Config")]
    public class PAC4200Config : DeviceConfigBase, IDeviceConfig
    {
        [DataMember(Name = "PAC4200ParameterProvider")]
        private PAC4200PropertyProvider parameterProvider = new PAC4200PropertyProvider();

        private int id;

        [NonSerialized]
        private PAC4200ActionProvider actionProvider = new PAC4200ActionProvider();

        public string Name
        {
            get
            {
                Property property;
                return parameterProvider.TryGetParameter("Name", out property) ? property.ConvertToString() : string.Empty;
            }
            set
            {
                Property property;
                if (parameterProvider.TryGetParameter("Name", out property))
                    property.Value = value;
            }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Configuration
        {
            get { return SerializerHelpers.SerializeObjectToDataContract(parameterProvider); }
            set { parameterProvider = (PAC4200PropertyProvider)SerializerHelpers.DeserializeObjectFromDataContract(typeof(PAC4200PropertyProvider), value); }
        }

        public IPropertyProvider ParameterProvider
        {
            get { return parameterProvider; }
        }

        public IDeviceActionProvider ActionProvider
        {
            get { return actionProvider; }
        }

        public Base.Datatypes.Drivers.Connection.Connection Connection { get; set; }

        public bool Active { get; set; }

        public int LicensePoints
        {
            get { return 1; }
        }

        public Base.Datatypes.Enums.DeviceDemoModeEnum DemoMode { get; set; }

        public event EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged;

        public IConfigurationControl[] GetDeviceConfigurationControl()
        {
            return new IConfigurationControl[0];
        }

        public IConfigurationControl[] GetMeasuringPointConfigurationControls(int idFromProvider)
        {
            return new IConfigurationControl[0];
        }

        public OnlineHelpInfo OnlineHelp()
        {
            return parameterProvider.OnlineHelp(Resources.strDefaultHelpKey);
        }

        public BusinessObject GetBusinessObject()
        {
            return this;
        }

        public bool IsSerialGateway()
        {
            return false;
        }

        public bool HasRS485Interface()
        {
            return parameterProvider.ParameterSet.HasRS485Interface();
        }

        public bool HasEthernetInterface()
        {
            return parameterProvider.ParameterSet.HasEthernetInterface();
        }

        public RS485Interface GetRS485Interface()
        {
            return parameterProvider.ParameterSet.GetRS485Interface();
        }

        public EthernetInterface GetEthernetInterface()
        {
            return parameterProvider.ParameterSet.GetEthernetInterface();
        }

        public CommunicationType GetCommunicationType()
        {
            return CommunicationType.Tcp;
        }
    }
}
