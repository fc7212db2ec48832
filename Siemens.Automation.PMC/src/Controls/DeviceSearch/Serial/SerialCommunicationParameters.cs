using System;
using System.Globalization;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// A serial line setting together with the Modbus address a device answered on. Kept in the
    /// last-known-good list, stored as one string (see ToString and CreateFromXmlNode).
    /// </summary>
    public class SerialCommunicationParameters
    {
        public SerialPortParameters SerialPortParameters { get; private set; }

        public int ModbusAddress { get; private set; }

        private SerialCommunicationParameters(SerialPortParameters serialPortParameters, int modbusAddress)
        {
            SerialPortParameters = serialPortParameters;
            ModbusAddress = modbusAddress;
        }

        public static SerialCommunicationParameters Create(SerialPortParameters serialPortParameters, int modbusAddress)
        {
            return new SerialCommunicationParameters(serialPortParameters, modbusAddress);
        }

        /// <summary>
        /// Factory settings of the PAC RS485 modules: 19200 baud, 8N2, Modbus RTU, address 126.
        /// </summary>
        public static SerialCommunicationParameters CreatePacModuleDefaultSerialCommunicationParameters(PCInterfacePortData portData)
        {
            return Create(new SerialPortParameters(portData, BaudRate.BaudRate19200, Format.Format8N2, SerialProtocolType.ModbusRTU), 126);
        }

        /// <summary>
        /// Factory settings of a breaker reached through the test device: 38400 baud, 8E1, Modbus RTU, address 11.
        /// </summary>
        public static SerialCommunicationParameters CreateTdDefaultSerialCommunicationParameters(PCInterfacePortData portData)
        {
            return Create(new SerialPortParameters(portData, BaudRate.BaudRate38400, Format.Format8E1, SerialProtocolType.ModbusRTU), 11);
        }

        public static SerialCommunicationParameters CreateATC5300DefaultSerialCommunicationParameters(PCInterfacePortData portData)
        {
            return Create(new SerialPortParameters(portData, BaudRate.BaudRate9600, Format.Format8N1, SerialProtocolType.ModbusRTU), 1);
        }

        public static SerialCommunicationParameters CreateATC6300PAC1600DefaultSerialCommunicationParameters(PCInterfacePortData portData)
        {
            return Create(new SerialPortParameters(portData, BaudRate.BaudRate9600, Format.Format8N1, SerialProtocolType.ModbusRTU), 1);
        }

        /// <summary>
        /// Reads the string written by ToString: port name, port label, port type, baud rate,
        /// format, protocol and Modbus address, separated by ';'.
        /// </summary>
        public static SerialCommunicationParameters CreateFromXmlNode(string value)
        {
            string[] parts = value.Split(';');
            if (parts.Length != 7)
            {
                throw new FormatException("Invalid serial communication parameters: " + value);
            }

            var portData = new PCInterfacePortData(parts[0], parts[1], (CommPortType)Enum.Parse(typeof(CommPortType), parts[2]));
            var portParameters = new SerialPortParameters(portData, BaudRate.FromStorageString(parts[3]), Format.FromStorageString(parts[4]), (SerialProtocolType)Enum.Parse(typeof(SerialProtocolType), parts[5]));
            return Create(portParameters, int.Parse(parts[6], CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            PCInterfacePortData portData = SerialPortParameters.PcInterfacePortData;
            return string.Join(";", portData.Name, portData.FriendlyName, portData.CommPortType, SerialPortParameters.BaudRate.ToStorageString(),
                SerialPortParameters.Format.ToStorageString(), SerialPortParameters.SerialProtocolType, ModbusAddress.ToString(CultureInfo.InvariantCulture));
        }

        public override bool Equals(object obj)
        {
            var other = obj as SerialCommunicationParameters;
            return other != null && ModbusAddress == other.ModbusAddress && Equals(SerialPortParameters, other.SerialPortParameters);
        }

        public override int GetHashCode()
        {
            return SerialPortParameters.GetHashCode() ^ ModbusAddress;
        }
    }
}
