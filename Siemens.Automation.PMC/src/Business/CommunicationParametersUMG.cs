/*
 * Maps only the name and DeviceInterface, always reports itself as an RS-485 gateway and adds
 * slaves through the shared RS-485 helper.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersUMG : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            new PropertyMapping("Handle.Name","Name"),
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
            return true;   // UMG does not support any other gateway interface but RS485
        }

        /// <summary>
        /// Accepts the same 19 device types as the PAC4200 list, in a different order; any other
        /// type is refused.
        /// </summary>
        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return typeId == TypeId.ATC5300 || typeId == TypeId.ATC6300 || typeId == TypeId.ATC6500 || typeId == TypeId.COM100 || typeId == TypeId.COM800 ||
                   typeId == TypeId.PAC1500 || typeId == TypeId.PAC1600 || typeId == TypeId.PAC2200 || typeId == TypeId.PAC1020 || typeId == TypeId.PAC3100 ||
                   typeId == TypeId.PAC3120 || typeId == TypeId.PAC3220 || typeId == TypeId.PAC3200 || typeId == TypeId.PAC4200 || typeId == TypeId.Sentron3VL ||
                   typeId == TypeId.Sentron3WL || typeId == TypeId.Sentron3WT || typeId == TypeId.Sentron3WL10 || typeId == TypeId.Sentron3VA27;
        }

        /// <summary>
        /// Exposes the protected check to other classes in the assembly, as PAC4200 does.
        /// </summary>
        internal bool CheckIsValidGateway(TypeId typeId)
        {
            return IsValidGatewayFor(typeId);
        }
    }
}
