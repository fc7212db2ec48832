/*
 * Maps only the name and DeviceInterface of this device type and otherwise relies entirely on the
 * inherited communication-parameter behavior, with no gateway or module overrides.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersSEM3 : CommunicationParameters
    {
        private static readonly List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>
        {
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
        };


        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }
    }
}
