/*
 * Communication parameters for this device type, with a static table pairing left-hand names with
 * right-hand names. Dotted paths such as Handle.Name are included, and FirmwareRevision is paired
 * with FirmwareVersion.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business._CommunicationParameters
{
    class CommunicationParametersAUXCOM : CommunicationParameters
    {
        readonly static List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>()
        {
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "OrderNumber"),
            new PropertyMapping("SerialNumber", "SerialNumber"),
            new PropertyMapping("FirmwareRevision", "FirmwareVersion"),
        };
    }
}
