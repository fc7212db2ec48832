/*
 * Exposes the communication-master interface over a UDC HTTP client. The constructor builds one
 * context from the host and port; that context is shared by every value read. Read requests get a
 * ModbusReadExecutor. ReadHoldingRegisters fetches a property from "parameters" or a channel from
 * "datapoints" and picks the entry whose key matches the address's SourceId. It then turns that
 * value into registers by its declared format, or into one register per character. Missing data
 * comes back as a Timeout response with an empty register array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.UDC.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.UdcClient.Clients;
using Siemens.Automation.PMC.UdcClient.Contexts;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.UdcClient.Models.Responses.JsonToResponse;
using Siemens.Automation.PMC.UdcClient.UriProviding;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Modbus
{
    public class UDCCustomHttpMaster : ICommunicationMaster
    {
        /// <summary>
        /// Created once in the constructor; each UdcValueReader built in ReadHoldingRegisters
        /// receives it.
        /// </summary>
        private IContext m_Context;

        public UDCCustomHttpMaster(string HostAddress, string HttpPort)
        {
            CreateContext(HostAddress, HttpPort);
        }

        private void CreateContext(string HostAddress, string HttpPort)
        {
            // The scheme is always plain http. The port string is inserted as given, without
            // checking it.
            var client = new Client { HostAddress = string.Format("http://{0}:{1}", HostAddress, HttpPort) };
            client.Init();
            // The converters listed here decide which JSON response shapes the context can turn
            // into DTOs, such as items, problems, values and jobs.
            var jsonToResponseDto = new JsonToDtoConverter(new IJsonToSpecificDto[]
            {
                new JsonToItemConverter(),
                new JsonToItemsConverter(),
                new JsonToProblemConverter(),
                new JsonToInvalidParameterConverter(),
                new JsonToValuesConverter(),
                new JsonToDtoMessagesConverter(),
                new JsonToJobsConverter()
            });
            m_Context = new Context(client, new UriProvider(), jsonToResponseDto);
        }


        public bool IsStopped
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public int ResponseTimeout
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public byte SlaveId
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IModbusTransport Transport
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only suppresses finalization; this method releases nothing else.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only Read requests get an executor; every other request type returns null, so callers
        /// must handle a null executor.
        /// </summary>
        public ICommandExecutor GetExecutor(Protocols.Parameter.RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            if (commandType == Protocols.Parameter.RequestTypeEnum.Read)
            {
                return CreateReader(data, deviceAction);
            }

            return null;
        }

        private ICommandExecutor CreateReader(IEnumerable<IAddress> data, DeviceAction deviceAction)
        {
            return new ModbusReadExecutor(data, deviceAction);
        }

        public IModbusResponseWithData<bool[]> ReadCoils(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<IEnumerable<byte[]>> ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord = null)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<IList<byte[]>> ReadDeviceIdentification(byte objectID, byte category)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<bool[]> ReadDiscreteInputs(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<byte[]> ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<ushort[]> ReadFileRecord(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<ushort[]> ReadInputRegisters(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<IList<byte[]>> ReadLoadProfileMemory(uint objectId, byte numberOfRecords, byte dataIdentifier)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse ReadWriteMultipleRegisters(IAddress writeAddress, IAddress readAddress, ushort[] datatoWrite)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<byte[]> ReportSlaveID()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does nothing; the HTTP context needs no resume step here.
        /// </summary>
        public void ResumeCommunication()
        {
        }

        /// <summary>
        /// Does nothing; no HTTP exchange is paused by this call.
        /// </summary>
        public void StopCommunication()
        {
        }

        public IModbusResponse WriteFile(SystemFileFileId fileId, ActionCommand command, Func<uint, uint, bool> callback)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteMultipleCoils(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteMultipleCoilsNoResponse(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteMultipleRegisters(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteMultipleRegistersNoResponse(IAddress startAddress, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteSingleCoil(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteSingleCoilNoResponse(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteSingleRegister(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// ICommunicationMaster reference.
        /// </summary>
        IModbusResponseWithData<ushort[]> ICommunicationMaster.ReadHoldingRegisters(IAddress startAddress)
        {
            // Null when the address is not a channel. The catch below uses it to decide whether a
            // parse failure becomes a Timeout.
            var channelItem = startAddress as IChannel;

            IDictionary<string, ValueDto> valuesDictionary;

            var p = startAddress as IProperty;
            
            // The property test comes first, so an address that is a property is read from
            // "parameters" even if it is also a channel.
            if (p != null)
            {
                var valueReader = new UdcValueReader(m_Context, "parameters");
                valuesDictionary = valueReader.Read((IParameterSetItem)p);
            }
            else
            {
                var channels = new List<Channel>();

                // Finds the channel by name in the device's shared parameter set. If no name
                // matches, FirstOrDefault yields a default pair, so c is null and a null entry is
                // added to the list.
                var c = (Channel)UDCDevice.ParameterSet.DictionaryChannels.Where(x => x.Value.Name == channelItem.Name).FirstOrDefault().Value;

                channels.Add(c);
                var valueReader = new UdcValueReader(m_Context, "datapoints");
                valuesDictionary = valueReader.Read(channels);
            }


            // A null dictionary skips to the Timeout result at the end of the method.
            if (valuesDictionary != null)
            {
                // If no key matches SourceId, the result is a default pair and jsonResponse.Value
                // is null, which is reported as a Timeout with no registers.
                var jsonResponse = valuesDictionary.FirstOrDefault(x => x.Key.ToString() == startAddress.SourceId.ToString());
                if (jsonResponse.Value == null)
                {
                    return new ModbusResponseWithData<ushort[]>(new ModbusResponse(CallStateEnum.Timeout), new ushort[0] { });
                }
                // The ASCII bytes of the value text are kept as the response data on both success
                // paths below.
                var modbusResponse = new ModbusResponse(CallStateEnum.Finished, System.Text.Encoding.ASCII.GetBytes(jsonResponse.Value.Value));

                try
                {
                    // A value that the typed conversion rejects is caught here. A channel number
                    // that fails to parse is reported as a Timeout with no registers; otherwise
                    // execution falls through to the per-character form below.
                    return new ModbusResponseWithData<ushort[]>(modbusResponse, ParseJsonDataToUShort(startAddress, jsonResponse.Value));
                }
                catch (Exception ex)
                {
                   ex.ToString();
                   // For properties, or for channel exceptions of other types, execution falls
                   // through to the per-character result.
                   if (channelItem != null && (ex is FormatException || ex is OverflowException))
                   {
                       return new ModbusResponseWithData<ushort[]>(new ModbusResponse(CallStateEnum.Timeout), new ushort[0] { });
                   }
                }

                // Each UTF-16 character becomes one register, so "AB" gives {65, 66}. This line is
                // not reached when the typed conversion returns null without throwing; that null
                // is returned above as the data instead.
                return new ModbusResponseWithData<ushort[]>(modbusResponse, jsonResponse.Value.Value.ToCharArray().Select(c => (ushort)c).ToArray());
            }

            return new ModbusResponseWithData<ushort[]>(new ModbusResponse(CallStateEnum.Timeout), new ushort[0] { });
        }

        /// <summary>
        /// Returns null for formats that no case below handles.
        /// </summary>
        private ushort[] ParseJsonDataToUShort(IAddress startAddress, ValueDto jsonResponse)
        {
            ushort[] transportValue = null;

            var channelItem = startAddress as IChannel;

            var propertyItem = startAddress as IProperty;

            if (channelItem != null)
            {
                switch (channelItem.MeasurementFormatType)
                {
                    case MeasurementFormatType.Integer16:
                        // A null or empty value gives 0 for the integer formats. The text is
                        // parsed with the current culture, unlike the float case. For example,
                        // "-5" becomes -5 before conversion.
                        transportValue = TransportValueConverter.Int16ToTransportValue(!string.IsNullOrEmpty(jsonResponse.Value) ? short.Parse(jsonResponse.Value) : (short)0);
                        break;
                    case (MeasurementFormatType.Integer32):
                        transportValue = TransportValueConverter.Int32ToTransportValue(!string.IsNullOrEmpty(jsonResponse.Value) ? int.Parse(jsonResponse.Value) : 0);
                        break;
                    case (MeasurementFormatType.Unsigned16):
                        transportValue = TransportValueConverter.UInt16ToTransportValue(!string.IsNullOrEmpty(jsonResponse.Value) ? ushort.Parse(jsonResponse.Value) : (ushort)0);
                        break;
                    case (MeasurementFormatType.TextTimeStamp):
                        // The length passed is taken from DisplayValue, not from Value.
                        transportValue = TransportValueConverter.TextToTransportValue(jsonResponse.Value, jsonResponse.DisplayValue.Length);
                        break;
                    case MeasurementFormatType.Float:
                        // Invariant culture reads "1.5" as 1.5 on any locale. An empty value is
                        // not defaulted here, so it throws FormatException, which the caller turns
                        // into a Timeout for channels.
                        transportValue = TransportValueConverter.FloatToTransportValue(float.Parse(jsonResponse.Value, CultureInfo.InvariantCulture));
                        break;
                    // Any other measurement format leaves the result null.
                    default:
                        break;
                }
            }
            else
            {

                switch (propertyItem.Format)
                {
                    case PropertyFormat.IPAddress:
                        transportValue = TransportValueConverter.IPAddressToTransportValue(jsonResponse.Value);
                        break;
                    case PropertyFormat.Text:
                    case PropertyFormat.MLFB:
                        // MaxValue is truncated to an int and passed as the text length; for
                        // example, 20.0 passes 20.
                        transportValue = TransportValueConverter.TextToTransportValue(jsonResponse.Value, (int)propertyItem.MaxValue);
                        break;
                    case PropertyFormat.MACAddress:
                        transportValue = TransportValueConverter.MACAddressToTransportValue(jsonResponse.Value);
                        break;
                }
            }


            // Property formats other than IP address, text, MLFB and MAC address also leave this
            // null.
            return transportValue;
        }
    }
}
