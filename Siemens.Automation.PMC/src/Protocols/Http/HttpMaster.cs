/*
 * Serves ICommunicationMaster over HTTP by turning register reads and writes into URL requests on
 * an HttpRequestDispatcher, which Create hands out per address and Release gives back in Dispose.
 * Each read or write sent this way first returns CancelByUser once StopCommunication has set the
 * cancel flag. It then connects the dispatcher if needed and reports NetworkBroken when connecting
 * or the request fails. Reads fetch the property's read URL, possibly redirected through the
 * custom URL map, and return the selected item value and the full XML reply. Writes send
 * name=value form content to the property's write URL.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Parameter;

using System.Xml.Linq;

namespace Siemens.Automation.PMC.Protocols.Http
{
    public class HttpMaster : ICommunicationMaster, IDisposable
    {
        /// <summary>
        /// Obtained from HttpRequestDispatcher.Create for m_Address; Dispose releases it under the
        /// same address.
        /// </summary>
        private HttpRequestDispatcher m_Dispatcher = null;
        private string m_Address = null;
        /// <summary>
        /// Set by StopCommunication and cleared only by Connect; while it is set, every HTTP read
        /// and write returns CancelByUser without contacting the device.
        /// </summary>
        private bool m_Canceled = false;
        /// <summary>
        /// Keyed by a read URL or by the part before '%' in a write URL. The value is the address
        /// whose read URL is used instead, or whose DeviceProperty supplies the write URL template
        /// in GenerateWriteURL.
        /// </summary>
        private Dictionary<string, IAddress> m_URLMap = new Dictionary<string, IAddress>();

        public HttpMaster(string address, string password, int timeout)
        {
            this.m_Address = address;
            m_Dispatcher = HttpRequestDispatcher.Create(address, password, timeout);
        }

        /// <summary>
        /// Define a Custom URL - because in SOME special cases the Http URL is not really a unique ID
        /// </summary>
        /// <param name="fromURL"></param>
        /// <param name="toURL"></param>
        public void DefineCustomURL(string fromURL, IAddress toURL)
        {
            // A later definition for the same URL replaces the earlier one.
            if (m_URLMap.ContainsKey(fromURL))
            {
                m_URLMap[fromURL] = toURL;
            }
            else
            {
                m_URLMap.Add(fromURL, toURL);
            }
        }

        public bool Connect()
        {
            // Clears an earlier StopCommunication before connecting, so requests are served again.
            this.m_Canceled = false;
            return m_Dispatcher.Connect();
        }

        public bool PasswordProtected
        {
            get { return m_Dispatcher.PasswordProtected; }
        }

        public string SerialNumber
        {
            get { return m_Dispatcher.SerialNumber; }
        }

        public void Dispose()
        {
            // remove from holder dictionary
            HttpRequestDispatcher.Release(m_Address);
        }


        public bool IsStopped
        {
            get { return m_Canceled; }
        }

        /// <summary>
        /// Read yields an HttpReadExecutor, which groups properties by read URL; SingleWrite yields
        /// an HttpWriteExecutor; any other request type throws ArgumentOutOfRangeException.
        /// </summary>
        public ICommandExecutor GetExecutor(RequestTypeEnum commandType, DeviceAction deviceAction, IEnumerable<IAddress> data)
        {
            switch (commandType)
            {
                case RequestTypeEnum.Read:
                    return new HttpReadExecutor(deviceAction, data);
                case RequestTypeEnum.SingleWrite:
                    return new HttpWriteExecutor(deviceAction, data);
                default:
                    throw new ArgumentOutOfRangeException("commandType");
            }
        }
        #region ICommunicationMaster Members
        #region transport
        public void StopCommunication()
        {
            this.m_Canceled = true;
        }

        public void ResumeCommunication()
        {
            throw new NotImplementedException();
        }

        public IModbusTransport Transport { get; private set; }

        public int ResponseTimeout
        {
            get;
            set;
        }

        public byte SlaveId
        {
            get;
            set;
        }
        #endregion

        #region read/write singles relevant in HTTP

        /// <summary>
        /// Members with no HTTP counterpart throw NotImplementedException; only
        /// ReadHoldingRegisters, ReadInputRegisters, both WriteSingleRegister overloads and the
        /// list form of WriteMultipleRegisters send requests.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> ReadDeviceIdentification(byte objectID, byte category)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<bool[]> ReadCoils(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<bool[]> ReadDiscreteInputs(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// HttpReadExecutor calls this once per read URL, treats an empty Response as NetworkBroken
        /// and takes each property's value from HttpFullResponse by XPath.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadHoldingRegisters(IAddress startAddress)
        {
            if (m_Canceled)
            {
                return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.CancelByUser };
            }

            if (!m_Dispatcher.Connected)
            {
                // try to connect when not already done
                if (m_Dispatcher.Connect() == false)
                    return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.NetworkBroken };
            }

            // A custom URL defined for this read URL replaces only the URL; the property path
            // still comes from startAddress.
            IAddress deviceProperty = m_URLMap.ContainsKey(startAddress.HttpReadUrl) ? m_URLMap[startAddress.HttpReadUrl] : startAddress;

            string itemValue;
            XDocument fullResponse;
            // Every occurrence of "amp;" is removed from the URL, so "&amp;" becomes "&".
            if (m_Dispatcher.Read(deviceProperty.HttpReadUrl.Replace("amp;", ""), startAddress.HttpPropertyPath, out itemValue, out fullResponse) == false)
            {
                return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.NetworkBroken };
            }

            return new HttpResponse<ushort[]>(itemValue, fullResponse) { CallState = CallStateEnum.Finished };
        }

        public IModbusResponseWithData<ushort[]> ReadFileRecord(IAddress startAddress)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Follows the same steps as ReadHoldingRegisters.
        /// </summary>
        public IModbusResponseWithData<ushort[]> ReadInputRegisters(IAddress startAddress)
        {
            if (m_Canceled)
            {
                return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.CancelByUser };
            }

            if (!m_Dispatcher.Connected)
            {
                // try to connect when not already done
                if (m_Dispatcher.Connect() == false)
                    return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.NetworkBroken };
            }

            IAddress deviceProperty = m_URLMap.ContainsKey(startAddress.HttpReadUrl) ? m_URLMap[startAddress.HttpReadUrl] : startAddress;

            string itemValue;
            XDocument fullResponse;
            if (m_Dispatcher.Read(deviceProperty.HttpReadUrl.Replace("amp;", ""), startAddress.HttpPropertyPath, out itemValue, out fullResponse) == false)
            {
                return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.NetworkBroken };
            }

            return new HttpResponse<ushort[]>(itemValue, fullResponse) { CallState = CallStateEnum.Finished };
        }

        public IModbusResponseWithData<byte[]> ReadFile(SystemFileFileId fileId, Func<uint, uint, bool> callback)
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<IEnumerable<byte[]>> ReadDataLog(DataLogId id, uint startOid, uint endOid, int slot, Func<byte[], double, bool> processRecord = null)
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

        /// <summary>
        /// Writes a single value into the device
        /// </summary>
        /// <param name="address">the address of the value to write</param>
        /// <param name="command">the value as ActionCommand</param>
        /// <param name="service">HTTP service</param>
        public IModbusResponse WriteSingleRegister(IAddress address, ActionCommand command, string service)
        {
            if (m_Canceled)
            {
                return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.CancelByUser };
            }

            if (!m_Dispatcher.Connected)
            {
                // try to connect when not already done
                if (!m_Dispatcher.Connect())
                {
                    return new HttpResponse(CallStateEnum.NetworkBroken);
                }
            }

            // need the last part of the http path
            var urls = address.HttpPropertyPath.Split('/');
            // Example: the property path a/b/speed and a command whose string form is 42 give the
            // body speed=42. The body is not URL-encoded.
            string content = string.Format("{0}={1}", urls[urls.Length - 1], command);

            // The URL comes from GenerateWriteURL, and service is passed to the dispatcher as
            // given; the overload without it passes PUT.
            if (m_Dispatcher.Write(GenerateWriteURL(address), content, service, null) == false)
            {
                return new HttpResponse(CallStateEnum.NetworkBroken);
            }

            return new HttpResponse(CallStateEnum.Finished);
        }

        public IModbusResponse WriteSingleRegister(IAddress address, ActionCommand command)
        {
            return WriteSingleRegister(address, command, "PUT");
        }

        public IModbusResponse WriteSingleRegisterNoResponse(IAddress address, ActionCommand command)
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

        public IModbusResponse WriteFile(SystemFileFileId fileId, ActionCommand command, Func<uint, uint, bool> callback)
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
        /// Sends all values in one request. Each entry adds name=value, using the last segment of
        /// its property path, joined by '&amp;', for example speed=42&amp;mode=1. The list must
        /// hold at least one entry, because the write URL is taken from the first entry only.
        /// </summary>
        public IModbusResponse WriteMultipleRegisters(List<Tuple<IAddress, ActionCommand>> addresses)
        {
            if (m_Canceled)
            {
                return new HttpResponse<ushort[]>(null, null) { CallState = CallStateEnum.CancelByUser };
            }

            if (!m_Dispatcher.Connected)
            {
                // try to connect when not already done
                if (m_Dispatcher.Connect() == false)
                {
                    return new HttpResponse(CallStateEnum.NetworkBroken);
                }
            }

            // Stays null until the first entry, so '&' goes only between pairs.
            StringBuilder sb = null;
            // generate httpaddress string with parameter
            foreach (var tuple in addresses)
            {
                if (sb == null)
                {
                    sb = new StringBuilder();
                }
                else
                {
                    sb.Append("&");
                }

                // need the last part of the http path
                var urls = tuple.Item1.HttpPropertyPath.Split('/');
                sb.Append(string.Format("{0}={1}", urls[urls.Length - 1], tuple.Item2));
            }

            string content = string.Empty;
            if (sb != null)
            {
                content = sb.ToString();
            }

            // for the URL the first one is used!
            if (m_Dispatcher.Write(GenerateWriteURL(addresses[0].Item1), content, "PUT", null) == false)
            {
                return new HttpResponse(CallStateEnum.NetworkBroken);
            }

            return new HttpResponse(CallStateEnum.Finished);
        }

        #endregion
        #endregion

        #region private methods
        /// <summary>
        /// A write URL without '%' is returned as it is. Otherwise the part before the first '%'
        /// must be a key of the custom URL map whose value is a
        /// ParameterSetItemInstanceDeviceProperty, and the address must be one too. The write URL
        /// of that entry's DeviceProperty then gets "{index}" replaced by the part after the first
        /// '%'. Example: base%3 looks up base and turns .../{index} into .../3; any further '%'
        /// parts are ignored.
        /// </summary>
        private string GenerateWriteURL(IAddress address)
        {
            string[] urls = address.HttpWriteUrl.Split('%');
            // not defined as a special variant, return the standard URL of the Item
            if (urls.Length == 1)
            {
                return address.HttpWriteUrl;
            }
            var parameterSetDeviceProperty = m_URLMap[urls[0]] as ParameterSetItemInstanceDeviceProperty;
            var parameterSetItemInstanceDeviceProperty = address as ParameterSetItemInstanceDeviceProperty;
            // it's a special case - make it happen
            string newSpecial = parameterSetDeviceProperty.DeviceProperty.HttpWriteUrl.Replace("{index}", urls[1]);
            string originalWriteURL = parameterSetItemInstanceDeviceProperty.HttpWriteUrl;
            // The new URL is stored on the address only to read it back through its HttpWriteUrl
            // getter, and then the original is restored. The address keeps its own URL, and the
            // returned string is what the getter gives for the new value.
            parameterSetItemInstanceDeviceProperty.HttpWriteUrl = newSpecial;
            string response = parameterSetItemInstanceDeviceProperty.HttpWriteUrl;
            parameterSetItemInstanceDeviceProperty.HttpWriteUrl = originalWriteURL;
            return response;   
        }
        #endregion
    }
}
