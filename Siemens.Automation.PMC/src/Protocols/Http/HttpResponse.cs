using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Http
{
    /// <summary>
    /// HTTP response for reading a property from a device. The response string contains
    /// the read property value and the HTTP full response is delivered in a XML document
    /// in case it may be needed.
    /// </summary>
    public class HttpResponse<T> : IModbusResponseWithData<T>
    {
        /// <summary>
        /// Contains the response string of the read request.
        /// </summary>
        public string Response { get; private set; }
        
        /// <summary>
        /// Contains the full HTTP response of the read request delivered in an XML document.
        /// </summary>
        public XDocument HttpFullResponse { get; private set; }

        /// <summary>
        /// Contains the request state.
        /// </summary>
        public CallStateEnum CallState { get; set; }

        /// <summary>
        /// Gets the exception code.
        /// </summary>
        public ModbusExceptionEnum ExceptionCode { get; private set; }

        /// <summary>
        /// The retrieved response data.
        /// </summary>
        public byte[] ResponseData { get { return System.Text.Encoding.UTF8.GetBytes(this.Response); } }

        /// <summary>
        /// The length of the PDU.
        /// </summary>
        public int ResponsePduLength { get; private set; }

        /// <summary>
        /// Contains the result of the read request.
        /// </summary>
        public T Result { get; private set; }

        /// <summary>
        /// Create new HTTP response containing the result string and the full HTTP response.
        /// </summary>
        /// <param name="response">result string</param>
        /// <param name="httpResponse">HTTP full response</param>
        public HttpResponse(string response, XDocument httpResponse)
        {
            this.Response = response;
            this.HttpFullResponse = httpResponse;
        }
    }

    public class HttpResponse : IModbusResponse
    {
        /// <summary>
        /// Contains the request state.
        /// </summary>
        public CallStateEnum CallState { get; private set; }

        /// <summary>
        /// Gets the exception code.
        /// </summary>
        public ModbusExceptionEnum ExceptionCode { get; private set; }

        /// <summary>
        /// The retrieved response data.
        /// </summary>
        public byte[] ResponseData { get; private set; }

        /// <summary>
        /// The length of the PDU.
        /// </summary>
        public int ResponsePduLength { get; private set; }
        
        public HttpResponse(CallStateEnum result)
        {
            this.CallState = result;
        }
    }

    public class HttpWriteExecutor : ICommandExecutor
    {
        private List<List<Tuple<IAddress, ActionCommand>>> m_WriteRecords;
        private HttpMaster m_Master;
        private int m_CurrentAddress;

        public int NumberOfSteps { get; private set; }
        
        public CallStateEnum? Result { get; private set; }
        
        public HttpWriteExecutor(DeviceAction deviceAction, IEnumerable<IAddress> devicePropertiesToBeWritten)
        {
            this.m_Master = (HttpMaster)deviceAction.Master;
            this.m_CurrentAddress = 0;

            this.CreateWriteRecordList(devicePropertiesToBeWritten);

            NumberOfSteps = this.m_WriteRecords.Count;
        }

        public bool Step()
        {
            if (this.m_CurrentAddress >= this.m_WriteRecords.Count)
            {
                return false;
            }

            var writeRecord = this.m_WriteRecords[this.m_CurrentAddress++];
            var modbusResponse = this.m_Master.WriteMultipleRegisters(writeRecord);
            if (modbusResponse is HttpResponse && modbusResponse.CallState == CallStateEnum.Finished)
            {
                this.Result = modbusResponse.CallState;
                return this.Result.HasValue && this.Result ==CallStateEnum.Finished;
            }

            if (modbusResponse != null && modbusResponse.CallState != CallStateEnum.Finished)
            {
                this.Result = modbusResponse.CallState;
            }

            return false;
        }

        private void CreateWriteRecordList(IEnumerable<IAddress> devicePropertiesToBeWritten)
        {
            this.m_WriteRecords = new List<List<Tuple<IAddress, ActionCommand>>>();

            foreach (IAddress address in devicePropertiesToBeWritten)
            {
                var writeRecord = this.m_WriteRecords.FirstOrDefault(x => x[0].Item1.HttpWriteUrl == address.HttpWriteUrl);

                if (writeRecord == null)
                {
                    writeRecord = new List<Tuple<IAddress, ActionCommand>>();
                    this.m_WriteRecords.Add(writeRecord);
                }

                writeRecord.Add(
                    new Tuple<IAddress, ActionCommand>(
                        address,
                        new ActionCommand(((IDeviceProperty)address).Value.ToString())));
            }
        }
    }
}
