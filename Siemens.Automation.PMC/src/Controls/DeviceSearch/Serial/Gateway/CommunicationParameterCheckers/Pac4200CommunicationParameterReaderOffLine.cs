/*
 * Supplies a PAC4200's RS485 module settings without contacting the device. It returns two sets of
 * values for comparison: the handle's communication settings and the per-slot values stored in the
 * device's parameter properties. Module presence comes from the handle's slot flags.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers
{
    class Pac4200CommunicationParameterReaderOffLine : IPac4200CommunicationParameterReader
    {
        private readonly IProjectItemHandle m_Pac4200Handle;

        internal Pac4200CommunicationParameterReaderOffLine(IProjectItemHandle pac4200Handle)
        {
            m_Pac4200Handle = pac4200Handle;
        }

        IRs485Parameters IPac4200CommunicationParameterReader.ReadRs485ModuleSettings(int slotNumber)
        {
            // The first argument holds the handle's values and the second the property values for
            // the requested slot.
            return new Rs485ParametersTwoSources(GetRsParameterFromHandle(slotNumber), GetRsParameterFromProperties(slotNumber));
        }

        bool IPac4200CommunicationParameterReader.IsRs485ModuleOnSlot(int slotNumber)
        {
            // Slot 1 checks the Slot1 flag; every other slot number falls through to Slot2, and a
            // value of 1 means the module is plugged in.
            return slotNumber == 1 ? m_Pac4200Handle.Communication.Slot1 == 1 : m_Pac4200Handle.Communication.Slot2 == 1;
        }


        private Rs485Parameters GetRsParameterFromHandle(int slotNumber)
        {
            // Baud rate, format and protocol come from the handle's RS485 data, but the Modbus
            // address comes from the handle's communication settings.
            var serialMasterPortData = m_Pac4200Handle.Communication.Rs485;
            return new Rs485Parameters(serialMasterPortData.BaudRate, serialMasterPortData.Format, serialMasterPortData.Protocol,
                m_Pac4200Handle.Communication.ModbusAddress);
        }

        private Rs485Parameters GetRsParameterFromProperties(int slotNumber)
        {
            PAC4200Device device = m_Pac4200Handle.GetBody<PAC4200Device>();
            // Property names embed the slot number; for slot 2 this reads
            // "Slot2_PacRS485_BaudRate", and the other three values follow the same pattern.
            var baudRate = device.ParameterSetProperties.Get<IProperty>(string.Format("Slot{0}_PacRS485_BaudRate", slotNumber)).Value.ToBaudRate();
            Format format = device.ParameterSetProperties.Get<IProperty>(string.Format("Slot{0}_PacRS485_BitSettings", slotNumber)).Value.ToBitSettings();
            int protocol = device.ParameterSetProperties.Get<IProperty>(string.Format("Slot{0}_PacRS485_Protocol", slotNumber)).Value.ToInt();
            var modbusAddress = device.ParameterSetProperties.Get<IProperty>(string.Format("Slot{0}_PacRS485_Address", slotNumber)).Value.ToInt();
            // The protocol is stored as an integer and cast directly to the enum, so an unknown
            // number becomes an unnamed enum value rather than an error.
            return new Rs485Parameters(baudRate, format, (SerialProtocolType) protocol, modbusAddress);
        }

    }
}
