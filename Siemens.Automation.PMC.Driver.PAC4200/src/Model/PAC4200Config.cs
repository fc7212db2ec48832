using System;
using System.Runtime.Serialization;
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
    /// and its actions; it is reached over the Ethernet interface of its set.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PAC4200Config")]
    public class PAC4200Config : ParameterDeviceConfig
    {
        [DataMember(Name = "PAC4200ParameterProvider")]
        private PAC4200PropertyProvider parameterProvider = new PAC4200PropertyProvider();

        [NonSerialized]
        private PAC4200ActionProvider actionProvider = new PAC4200ActionProvider();

        protected override PropertyProvider Parameters
        {
            get { return parameterProvider; }
        }

        public override string Configuration
        {
            get { return SerializerHelpers.SerializeObjectToDataContract(parameterProvider); }
            set { parameterProvider = (PAC4200PropertyProvider)SerializerHelpers.DeserializeObjectFromDataContract(typeof(PAC4200PropertyProvider), value); }
        }

        public override IDeviceActionProvider ActionProvider
        {
            get { return actionProvider; }
        }

        public override OnlineHelpInfo OnlineHelp()
        {
            return parameterProvider.OnlineHelp(Resources.strDefaultHelpKey);
        }

        public override bool HasEthernetInterface()
        {
            return parameterProvider.ParameterSet.HasEthernetInterface();
        }

        public override EthernetInterface GetEthernetInterface()
        {
            return parameterProvider.ParameterSet.GetEthernetInterface();
        }

        public override CommunicationType GetCommunicationType()
        {
            return CommunicationType.Tcp;
        }
    }
}
