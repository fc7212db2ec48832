using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.PAC3200.Configuration;
using Resources = Siemens.Automation.PMC.Properties.Resources;

namespace Siemens.Automation.PMC.Driver.PAC3200.Model
{
    /// <summary>
    /// The configuration of one PAC3200 in a 014 project: its parameters of ParameterSet_PAC3200
    /// (kept as the configuration text); it has no actions of its own.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PAC3200ParameterConfig")]
    public class PAC3200ParameterConfig : ParameterDeviceConfig
    {
        [DataMember(Name = "PAC3200ParameterProvider")]
        private PAC3200PropertyProvider parameterProvider = new PAC3200PropertyProvider();

        [NonSerialized]
        private DeviceActionProvider actionProvider = new DeviceActionProvider();

        protected override PropertyProvider Parameters
        {
            get { return parameterProvider; }
        }

        public override string Configuration
        {
            get { return SerializerHelpers.SerializeObjectToDataContract(parameterProvider); }
            set { parameterProvider = (PAC3200PropertyProvider)SerializerHelpers.DeserializeObjectFromDataContract(typeof(PAC3200PropertyProvider), value); }
        }

        public override IDeviceActionProvider ActionProvider
        {
            get { return actionProvider; }
        }

        public override OnlineHelpInfo OnlineHelp()
        {
            return parameterProvider.OnlineHelp(Resources.strDefaultHelpKey);
        }
    }
}
