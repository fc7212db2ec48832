using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;

namespace Siemens.Automation.PMC.Base.Driver
{
    /// <summary>
    /// The configuration of one device in a project whose parameters come from its parameter set:
    /// the name is its "Name" parameter, the interfaces are those of the set. A driver's config
    /// holds its typed providers (the parameters kept as the configuration text) and its help.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class ParameterDeviceConfig : DeviceConfigBase, IDeviceConfig
    {
        private int id;

        protected abstract PropertyProvider Parameters { get; }

        public string Name
        {
            get
            {
                Property property;
                return Parameters.TryGetParameter("Name", out property) ? property.ConvertToString() : string.Empty;
            }
            set
            {
                Property property;
                if (Parameters.TryGetParameter("Name", out property))
                    property.Value = value;
            }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public abstract string Configuration { get; set; }

        public IPropertyProvider ParameterProvider
        {
            get { return Parameters; }
        }

        public abstract IDeviceActionProvider ActionProvider { get; }

        public Datatypes.Drivers.Connection.Connection Connection { get; set; }

        public bool Active { get; set; }

        public int LicensePoints
        {
            get { return 1; }
        }

        public Datatypes.Enums.DeviceDemoModeEnum DemoMode { get; set; }

        public event EventHandler<DeviceConfigurationChangedEventArgs> PropertyChanged;

        public IConfigurationControl[] GetDeviceConfigurationControl()
        {
            return new IConfigurationControl[0];
        }

        public IConfigurationControl[] GetMeasuringPointConfigurationControls(int idFromProvider)
        {
            return new IConfigurationControl[0];
        }

        public abstract OnlineHelpInfo OnlineHelp();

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
            return Parameters.ParameterSet.HasRS485Interface();
        }

        public virtual bool HasEthernetInterface()
        {
            return false;
        }

        public RS485Interface GetRS485Interface()
        {
            return Parameters.ParameterSet.GetRS485Interface();
        }

        public virtual EthernetInterface GetEthernetInterface()
        {
            return null;
        }

        public virtual CommunicationType GetCommunicationType()
        {
            return CommunicationType.Serial;
        }
    }
}
