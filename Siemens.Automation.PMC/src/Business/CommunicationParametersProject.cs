/*
 * Represents the project node rather than a device: only its name is mapped, it reports itself as
 * not TCP, it never counts as a configured gateway and it accepts no device type as a slave.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersProject : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            new PropertyMapping("Handle.Name","Name")
        };

        internal override bool IsTcp => false;

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected override bool IsConfiguredAsGateway()
        {
            return false;
        }

        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return false;
        }
    }
}
