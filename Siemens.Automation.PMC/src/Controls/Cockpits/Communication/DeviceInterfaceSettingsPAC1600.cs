/*
 * Builds serial settings whose property set depends on the device variant stored in the handle's
 * raw body. It also narrows the Modbus address limit and the protocol choices for this device. The
 * constructor forces Serial and picks either the COM1 or the COM2 properties.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Controls.Cockpits.Communication
{
    public class DeviceInterfaceSettingsPAC1600 : DeviceInterfaceSettings
    {
        /// <summary>
        /// The upper limit is the MaxValue of COM1_Address in the PAC1600 type's parameter set, so
        /// it is the same for every variant, including those configured on COM2.
        /// </summary>
        internal override int ModbusAddressMaxValue
        {
            get
            {
                return Convert.ToInt32(((Business.Properties.Property)TypeId.PAC1600.GetParameterSet().DictionaryProperties["COM1_Address"]).MaxValue);
            }
        }
        internal DeviceInterfaceSettingsPAC1600(IProjectItemHandle handle, InterfaceKind pcInterface)
            : base(handle)
        {
            if (pcInterface == InterfaceKind.Ethernet)
            {
                IsGatewayRequired = true;
            }

            this.InterfaceKind = InterfaceKind.Serial;

            string handleVariant = Handle.GetRawBody().ParameterSetProperties.Get<Business.Properties.IProperty>("Variant").Value.ToString();
            // Variant 7KT1665 uses the COM2 entries, 7KT1661 and 7KT1682 use COM1, and any other
            // variant gets no port properties.
            if (handleVariant == "7KT1665")
            {
                AddProperty("COM2_Address", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM2_BaudRate", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM2_DataFormat", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM2_StopBits", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM2_Protocol", false, false, PropertyCategoryEnum.UseParent);
            }
            else if (handleVariant == "7KT1661" || handleVariant == "7KT1682")
            {
                AddProperty("COM1_Address", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM1_BaudRate", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM1_DataFormat", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM1_StopBits", false, false, PropertyCategoryEnum.UseParent);
                AddProperty("COM1_Protocol", false, false, PropertyCategoryEnum.UseParent);
            }
        }

        /// <summary>
        /// overModule is ignored; the list holds only the ModbusRTU and ModbusAscii entries of
        /// SerialProtocol.
        /// </summary>
        internal override IEnumerable<Tuple<string, SerialProtocolType>> GetProtocols(bool overModule = false)
        {
            return GetDropDownEntries("SerialProtocol", SerialProtocolType.ModbusRTU, SerialProtocolType.ModbusAscii);
        }
    }
}
