/*
 * Loads the 3WL parameter set from its XML file and maps its properties onto Modbus and RS485
 * settings. GetDeviceConnector turns each active, addressed property into a connector that reads
 * with function 0x03 and writes with 0x10 at the property's address minus one, converting values
 * with one shared big-endian converter. GetRS485Interface builds the serial connection from the
 * baud-rate, bit-settings, Modbus-address, PC-interface and protocol properties. SetRS485Interface
 * writes baud rate, bit settings and address back, so a round trip keeps those three when parity
 * and stop bits form one of the four known combinations.
 */
using System;
using System.IO.Ports;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Driver.Helpers.Converter;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Base.InterfacesPure;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;
using Siemens.Automation.PMC.Base.Properties;
using Siemens.Automation.PMC.Base.Util;


namespace Siemens.Automation.PMC.Driver.Sentron3WL.Configuration
{
    /// <summary>
    /// Represents a set of properties which are stored in the parameter setting file.
    /// It creates all Property-Objects for a 3WL device and assigns to it 
    /// their 'Write'- and 'Read'-address.It is made sure that every property gets
    /// the right converter to display its content the right way.
    /// </summary>
    public class Sentron3WLParameterSet : ParameterSet
    {
        #region private static Members
        /// <summary>
        /// StandardTypeConverter is used to convert every type to Big-Endian or to other way around.
        /// </summary>
        private static System.ComponentModel.TypeConverter StandardTypeConverter = new BigEndianConverter();
        #endregion

        #region public static Methods
        /// <summary>
        /// The serializer is built for the derived type, so the XML is read as a
        /// Sentron3WLParameterSet, while the result is typed as the base ParameterSet.
        /// </summary>
        static public ParameterSet Open(string filename)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Sentron3WLParameterSet));
            return ParameterSet.Open(filename, serializer);
        }
        #endregion

        #region abstract ParameterSet Methods Implementation
        public override DeviceConnector GetDeviceConnector(Property property)
        {
            // A property with address 0, or one that is inactive, gets no connector and null is
            // returned.
            if (property.ParameterAddress != 0 && property.IsActive)
            {
                System.Collections.Generic.Dictionary<RequestTypeEnum, ModbusFunctionCodeEnum> readWriteActions = new System.Collections.Generic.Dictionary<RequestTypeEnum, ModbusFunctionCodeEnum>();
                if (property.CanReadModbus)
                {
                    readWriteActions.Add(RequestTypeEnum.Read, ModbusFunctionCodeEnum.ReadHoldingRegisters0x03);
                }
                if (property.CanWriteModbus)
                {
                    readWriteActions.Add(RequestTypeEnum.Write, ModbusFunctionCodeEnum.WriteMultipleRegisters0x10);
                }

                // A property that can neither be read nor written over Modbus also gets null.
                if (readWriteActions.Count == 0) return null;

                DeviceConnector deviceConnector = new DeviceConnector();

                deviceConnector.Property = property;

                deviceConnector.ValueConverter = StandardTypeConverter;
                // Every value travels as uint through the shared converter, whatever the
                // property's own type is.
                deviceConnector.ValueType = typeof(uint);
                // ParameterAddress is treated as one-based and the request address as zero-based,
                // so ParameterAddress 10 gives start register 9. Convert.ToUInt16 throws
                // OverflowException for any result outside 0 to 65535.
                deviceConnector.RequestInfoProvider = new ModbusRequestInfoProvider(Convert.ToUInt16(property.ParameterAddress - 1), Convert.ToUInt16(property.RegisterCount), readWriteActions);
                deviceConnector.RequestInfoProvider.RequestSource = deviceConnector;

                return deviceConnector;
            }
            else
            {
                return null;
            }
        }

        public override bool HasRS485Interface()
        {
            return true;
        }

        public override RS485Interface GetRS485Interface()
        {
            string rs485KnetAddressPropertyName = null;
            string bitSettingPropertyName = null;
            string rs485AddressProertyName = null;

            string protocolPropertyName = null;

            // These property names must exist in the parameter set. The indexer is used without
            // checks, and the casts expect ints for baud rate and address and strings for bit
            // settings and PC interface.
            rs485KnetAddressPropertyName = "CommunicationBaudRate";
            bitSettingPropertyName = "CommunicationBitSettings";
            rs485AddressProertyName = "ModbusAddress";

            protocolPropertyName = "CommunicationProtocol";

            if (rs485KnetAddressPropertyName != null)
            {
                RS485Interface result = new RS485Interface();

                Property baudProperty = this[rs485KnetAddressPropertyName];
                result.BaudRate = (int)baudProperty.Value;
                result.BaudRateText = baudProperty.ConvertToString();
                Property bitSettingsProperty = this[bitSettingPropertyName];

                result.DataBits = 8;
                result.BitSettingsText = bitSettingsProperty.ConvertToString();
                // Maps the bit-settings text to parity and stop bits; for example, "8E1" gives
                // Even parity and one stop bit. Any other text leaves Parity and StopBits as
                // RS485Interface initialised them.
                switch ((string)bitSettingsProperty.Value)
                {
                    case "8N2":
                        {
                            result.Parity = Parity.None;
                            result.StopBits = StopBits.Two;
                            break;
                        }
                    case "8E1":
                        {
                            result.Parity = Parity.Even;
                            result.StopBits = StopBits.One;
                            break;
                        }
                    case "8O1":
                        {
                            result.Parity = Parity.Odd;
                            result.StopBits = StopBits.One;
                            break;
                        }
                    case "8N1":
                        {
                            result.Parity = Parity.None;
                            result.StopBits = StopBits.One;
                            break;
                        }
                }

                Property modbusProperty = this[rs485AddressProertyName];
                result.Address = (int)modbusProperty.Value;

                Property pcInterfaceProperty = this["PCInterface"];

                // The PC interface decides how the line is reached. "Ethernet" returns null and
                // discards the interface built so far. "OverSerialGateway" takes the gateway
                // device's Ethernet interface and port. Any other value is used as the COM port
                // name.
                switch ((string)pcInterfaceProperty.Value)
                {
                    case "Ethernet":
                        {
                            return null;
                        }
                    case "OverSerialGateway":
                        {
                            SerialGateway serialGatewayProperty = this["SerialGateway"] as SerialGateway;

                            // The gateway device is found by the integer id in the SerialGateway
                            // property. If the project has no such device, or the device has no
                            // parameter set, the gateway fields stay unset and the result is still
                            // returned.
                            IDeviceConfig serialGatewayDevice = Project.GetDeviceConfig((int)serialGatewayProperty.Value);
                            if (serialGatewayDevice != null)
                            {
                                ParameterSet ps = serialGatewayDevice.ParameterProvider.ParameterSet;
                                if (ps != null)
                                {
                                    result.GatewayInterface = ps.GetEthernetInterface();
                                    result.PortSerialGateway = ps.GetPortSerialGateway();
                                }
                            }
                            break;
                        }
                    default:
                        {
                            result.ComPort = (string)pcInterfaceProperty.Value;
                            break;
                        }
                }

                // Both the protocol value and its display text come from the CommunicationProtocol
                // property, which is expected to be a SerialProtocol.
                SerialProtocol serialProtocol = this[protocolPropertyName] as SerialProtocol;
                result.Protocol = (SerialProtocolType)serialProtocol.Value;
                result.ProtocolText = serialProtocol.ConvertToString();

                return result;
            }
            else
            {
                return null;
            }
        }

        public override void SetRS485Interface(RS485Interface rs485Interface)
        {
            string rs485KnetAddressPropertyName = null;
            string bitSettingPropertyName = null;
            string rs485AddressProertyName = null;

            rs485KnetAddressPropertyName = "CommunicationBaudRate";
            bitSettingPropertyName = "CommunicationBitSettings";
            rs485AddressProertyName = "ModbusAddress";

            if (rs485KnetAddressPropertyName != null)
            {
                Property baudProperty = this[rs485KnetAddressPropertyName];
                // Baud rate and address are always written; the PC interface and protocol
                // properties are not touched here.
                baudProperty.Value = rs485Interface.BaudRate;

                // Bit settings change only for 8 data bits with one of the four known
                // combinations. For example, Odd parity with two stop bits leaves the stored
                // string unchanged.
                if (rs485Interface.DataBits == 8)
                {
                    Property bitSettingsProperty = this[bitSettingPropertyName];

                    if (rs485Interface.Parity == Parity.None && rs485Interface.StopBits == StopBits.Two)
                    {
                        bitSettingsProperty.Value = "8N2";
                    }
                    else if (rs485Interface.Parity == Parity.Even && rs485Interface.StopBits == StopBits.One)
                    {
                        bitSettingsProperty.Value = "8E1";
                    }
                    else if (rs485Interface.Parity == Parity.Odd && rs485Interface.StopBits == StopBits.One)
                    {
                        bitSettingsProperty.Value = "8O1";
                    }
                    else if (rs485Interface.Parity == Parity.None && rs485Interface.StopBits == StopBits.One)
                    {
                        bitSettingsProperty.Value = "8N1";
                    }
                }

                Property modbusProperty = this[rs485AddressProertyName];
                modbusProperty.Value = rs485Interface.Address;
            }
        }
        #endregion
    }
}
