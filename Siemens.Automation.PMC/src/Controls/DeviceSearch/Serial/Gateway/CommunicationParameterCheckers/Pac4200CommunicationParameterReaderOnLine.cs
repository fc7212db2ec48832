/*
 * Reads a PAC4200's RS485 module settings live over Modbus TCP from the IP address stored in its
 * handle, using the configured timeout. Baud rate, bit format, protocol and Modbus address are
 * read from holding registers chosen by slot number. Each raw value is converted through the
 * device body. Module presence, by contrast, is taken from the stored parameter properties and not
 * from the network.
 */
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils.Converter;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers
{
    internal class Pac4200CommunicationParameterReaderOnLine : IPac4200CommunicationParameterReader
    {
        public int TimeoutMillisecs { get; private set; }
        private readonly IProjectItemHandle m_Pac4200Handle;

        public Pac4200CommunicationParameterReaderOnLine(IProjectItemHandle pac4200Handle, int timeoutMillisecs)
        {
            m_Pac4200Handle = pac4200Handle;
            TimeoutMillisecs = timeoutMillisecs;
        }

        IRs485Parameters IPac4200CommunicationParameterReader.ReadRs485ModuleSettings(int slotNumber)
        {
            Device device = m_Pac4200Handle.GetBody<Device>();
            try
            {
                // Port 502 is the standard Modbus TCP port; the transport lives only for this one
                // set of reads and is disposed afterwards.
                using (var transport = ModbusFactory.CreateModbusTcpTransport(m_Pac4200Handle.Communication.Tcp.HostAddress.IpAddress, 502, TimeoutMillisecs))
                {
                    return ReadRs485ModuleSettings(slotNumber, device, transport);
                }
            }
            catch (System.NotSupportedException)
            {
                // A NotSupportedException from the transport or the reads yields the empty
                // parameter set rather than propagating; other exceptions still escape.
                return Rs485Parameters.Empty;
            }

        }

        bool IPac4200CommunicationParameterReader.IsRs485ModuleOnSlot(int slotNumber)
        {
            // Reads the stored "SlotN_PluggedModule" property, so no connection is opened; only
            // the value 1 counts as present.
            return m_Pac4200Handle.GetBody<Device>().ParameterSetProperties.Get<IProperty>(string.Format("Slot{0}_PluggedModule", slotNumber)).Value.ToInt() == 1;
        }

        private Rs485Parameters ReadRs485ModuleSettings(int slotNumber, Device device, ModbusTcpTransport transport)
        {
            // Slot 1 uses one block of register addresses and any other slot number uses the
            // second block; each value spans two registers.
            var baudRate = device.BaudrateFromInt(ReadValueFromDevice(transport, (ushort) (slotNumber == 1 ? 0xF62D : 0xF63D), 2));
            Format format = device.BitSettingsFromInt(ReadValueFromDevice(transport, (ushort) (slotNumber == 1 ? 0xF62F : 0xF63F), 2));
            // The protocol number is turned into text and parsed back through the storage-string
            // conversion to get the enum.
            SerialProtocolType protocol = (
                ReadValueFromDevice(transport, (ushort) (slotNumber == 1 ? 0xF629 : 0xF639), 2).ToString()).FromStorageString();
            var modbusaddress = ReadValueFromDevice(transport, (ushort) (slotNumber == 1 ? 0xF62B : 0xF63B), 2);
            return new Rs485Parameters(baudRate, format, protocol, modbusaddress);
        }

        private int ReadValueFromDevice(IModbusTransport transport, ushort registerAddress, ushort registerCount)
        {
            IModbusResponse response = transport.ReadHoldingRegisters(502, TimeoutMillisecs, registerAddress,
                    registerCount);
            if (response == null)
            {
                // A null response gives -1, which is passed on to the converters like any other
                // value.
                return -1;
            }
            // The first two bytes of the response data are dropped and the rest is read
            // big-endian; for example, 00 00 25 80 gives 9600.
            return new BigEndianByteArray(response.ResponseData.Skip(2).ToArray()).ToInt();
        }

    }
}
