using System;
using System.Runtime.Serialization;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Driver.Sentron3WL.Actions;
using Siemens.Automation.PMC.Driver.Sentron3WL.Configuration;
using Resources = Siemens.Automation.PMC.Properties.Resources;

namespace Siemens.Automation.PMC.Driver.Sentron3WL.Model
{
    /// <summary>
    /// The configuration of one 3WL in a project: its parameters (kept as the configuration text)
    /// and its actions. The breaker is reached over its RS485 interface only.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Sentron3WLConfig")]
    public class Sentron3WLConfig : ParameterDeviceConfig
    {
        [DataMember(Name = "Sentron3WLParameterProvider")]
        private Sentron3WLPropertyProvider parameterProvider = new Sentron3WLPropertyProvider();

        [NonSerialized]
        private Sentron3WLActionProvider actionProvider = new Sentron3WLActionProvider();

        protected override PropertyProvider Parameters
        {
            get { return parameterProvider; }
        }

        public override string Configuration
        {
            get { return SerializerHelpers.SerializeObjectToDataContract(parameterProvider); }
            set { parameterProvider = (Sentron3WLPropertyProvider)SerializerHelpers.DeserializeObjectFromDataContract(typeof(Sentron3WLPropertyProvider), value); }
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
