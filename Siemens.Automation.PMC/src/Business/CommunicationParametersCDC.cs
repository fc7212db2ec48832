/*
 * Makes this device type a gateway for four slave types: AUXCOM, SMARTFUSE, MCBEM and MCBAFDDEM.
 * It always reports itself as configured as a gateway, but CanBeConfiguredAsGateway accepts it
 * only while its own device interface is Ethernet. AddSlave links a slave of one of those types to
 * this handle and routes the slave's communication through it. CheckIsValidGateway exposes the
 * protected type check to other internal callers.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.UDC;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business
{
    internal class CommunicationParametersCDC : CommunicationParameters
    {
        /// <summary>
        /// Static and shared by all instances. Besides identity and firmware, it pairs
        /// Tcp.MacAddress with the MACAddress parameter.
        /// </summary>
        private static readonly List<PropertyMapping> s_PropertyMappings;

        static CommunicationParametersCDC()
        {
            s_PropertyMappings = new List<PropertyMapping>
                                     {
                                            new PropertyMapping("Handle.Name", "Name"),
                                            new PropertyMapping("DeviceInterface", "DeviceInterface"),
                                            new PropertyMapping("OrderNumber", "OrderNumber"),
                                            new PropertyMapping("SerialNumber", "SerialNumber"),
                                            new PropertyMapping("FirmwareRevision", "FirmwareVersion"),
                                            new PropertyMapping("Tcp.MacAddress", "MACAddress")
                                     };
        }

        protected override bool IsConfiguredAsGateway()
        {
            return true;
        }

        protected override bool IsValidGatewayFor(TypeId typeId)
        {
            return typeId == TypeId.AUXCOM
                   || typeId == TypeId.SMARTFUSE
                   || typeId == TypeId.MCBEM
                   || typeId == TypeId.MCBAFDDEM;
        }

        /// <summary>
        /// Checks if the input device type  is a Valid gateway .
        /// </summary>
        /// <returns>true if the input device type is Valid gateway .</returns>
        internal bool CheckIsValidGateway(TypeId typeId)
        {
            // Just forwards to IsValidGatewayFor, so the answer is true only for the four listed
            // types.
            return IsValidGatewayFor(typeId);
        }

        protected override IEnumerable<PropertyMapping> GetPropertyMappings()
        {
            return s_PropertyMappings;
        }

        protected override bool CanBeConfiguredAsGateway(out System.Func<string> errorMsgGenerator)
        {
            // Callers always receive a non-null delegate. The error text is built only when the
            // delegate is invoked, and Handle.ObjectId is read at that moment.
            errorMsgGenerator = () => "";
            if (DeviceInterface != DeviceInterfaceProtocol.Ethernet)
            {
                errorMsgGenerator = () => string.Format(Resource.ErrorMsgInvalidGatewayDeviceInterface_CAT_MESSAGE, Handle.ObjectId);
                return false;
            }
            return true;
        }

        protected override void AddSlave(IProjectItemHandle slaveHandle, bool isForce)
        {

            // These are the same four types IsValidGatewayFor accepts; a slave of any other type
            // is left untouched without an error.
            if (slaveHandle.TypeId == TypeId.AUXCOM ||
                slaveHandle.TypeId == TypeId.SMARTFUSE ||
                slaveHandle.TypeId == TypeId.MCBAFDDEM ||
                slaveHandle.TypeId == TypeId.MCBEM)
            {

                // The slave's gateway parent becomes this handle, and IsAdjusted is cleared before
                // its PC and device interfaces are overwritten.
                slaveHandle.GatewayParentId = Handle.ObjectId;

                slaveHandle.IsAdjusted = false;

                //set OverPowerCenter1000 communication
                slaveHandle.Communication.PCInterface = "OverPowerCenter1000";
                slaveHandle.Communication.DeviceInterface = 9;
            }
        }

    }
}
