/*
 * Maps only the name, firmware and DeviceInterface for this device, which always counts as an
 * RS-485 gateway and adds slaves through the shared RS-485 helper.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersThirdPartyDevice : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            new PropertyMapping("Handle.Name","Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
        };
        
        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
 
        protected override void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {
            AddSlaveRs485(slaveHandle, isForce);
        }

        protected override bool IsConfiguredAsGateway()
        {
            return true;   // ThirdPartyDevice does not support any other gateway interface but RS485
        }

        /// <summary>
        /// No parameter is changed for any module; with a handle present it is only marked not
        /// adjusted so it is updated later.
        /// </summary>
        protected override void ConfigureModule(int module, bool isForce)
        {
            if (!Handle.IsNotNull())
            {
                return;
            }
           
            Handle.IsAdjusted = false; // dirty, needs updating
        }
    }
}
