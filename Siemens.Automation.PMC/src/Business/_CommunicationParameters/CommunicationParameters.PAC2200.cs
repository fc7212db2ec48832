/*
 * Communication parameters for this device type, with ten mappings including the TCP MAC address
 * and DHCP setting. There are also two checks that reject it as a slave under a TCP gateway other
 * than UDC.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business._CommunicationParameters
{
    class CommunicationParametersPAC2200 : CommunicationParameters
    {
        readonly static List<PropertyMapping> s_PropertyMappings = new List<PropertyMapping>()
        {
            new PropertyMapping("Handle.Name", "Name"),
            new PropertyMapping("Firmware", "Firmware"),
            new PropertyMapping("FirmwareRevision", "FirmwareRevision"),
            new PropertyMapping("DeviceInterface", "DeviceInterface"),
            new PropertyMapping("OrderNumber", "OrderNumber"),
            new PropertyMapping("SerialNumber", "SerialNumber"),
            new PropertyMapping("PlantIdentifier", "PlantIdentifier"),
            new PropertyMapping("LocationIdentifier", "LocationIdentifier"),
            new PropertyMapping("Tcp.MacAddress", "MACAddress"),
            new PropertyMapping("Tcp.Dhcp", "DHCP"),
        };

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        /// <summary>
        /// The out message is assigned first so every path sets it, and an accepted device gets an
        /// empty message. The message is a delegate, so the resource text is read only if a caller
        /// invokes it. Rejection needs all three conditions: a gateway type that is not Empty, not
        /// UDC, and a device using TCP. For example, TypeId.UDC always passes.
        /// </summary>
        protected override bool CanBeConfiguredAsSlave(out Func<string> errorMsg, TypeId gatewayType)
        {
            errorMsg = () => "";
            if (gatewayType != TypeId.Empty && gatewayType != TypeId.UDC && IsTcp)
            {
                errorMsg = () => Resource.
                    PAC2200_CannotBeSetAsSlaveDevice_CAT_MESSAGE;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same rule as CanBeConfiguredAsSlave, but to the gateway this device
        /// currently sits under. The gateway type is read from the handle's gateway parent through
        /// ToNotNull, and the message is returned as plain text.
        /// </summary>
        protected override bool IsConfiguredAsSlave(out string errorMsg)
        {
            errorMsg = "";
            TypeId gatewayType = Handle.GetGatewayParent().ToNotNull().TypeId;
            if (gatewayType != TypeId.Empty && gatewayType != TypeId.UDC && IsTcp)
            {
                errorMsg = Resource.
                    PAC2200_CannotBeSetAsSlaveDevice_CAT_MESSAGE;
                return false;
            }
            return true;
        }
    }
}
