using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums.DeviceActions;
using Siemens.Automation.PMC.Base.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions
{
    /// <summary>
    /// This action takes the Ethernet and RS485 interfaces given in its parameters into the
    /// parameter set and downloads the configuration, so the device answers on them.
    /// </summary>
    internal class ChangeActiveConnAction : DownloadConfigurationAction
    {
        public ChangeActiveConnAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type)
            : base(name, localizedName, menuName, type)
        {
        }

        public ChangeActiveConnAction(string name, string localizedName, string menuName, DeviceActionTypeEnum type, TimeSpan timeout)
            : base(name, localizedName, menuName, type, timeout)
        {
        }

        public override bool Execute()
        {
            if (Parameters["EthernetInterface"].Value is EthernetInterface)
                ParameterSet.SetEthernetInterface((EthernetInterface)Parameters["EthernetInterface"].Value);
            if (Parameters["RS485Interface"].Value is RS485Interface)
                ParameterSet.SetRS485Interface((RS485Interface)Parameters["RS485Interface"].Value);
            return base.Execute();
        }
    }
}
