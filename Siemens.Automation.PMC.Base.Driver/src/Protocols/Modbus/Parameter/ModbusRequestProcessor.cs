using System.Collections.Generic;
using System.Reflection;
using log4net;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.InterfacesPure;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter
{
    /// <summary>
    /// Runs requests one after another over the master and stores each outcome in the request's state.
    /// </summary>
    public class ModbusRequestProcessor : IRequestProcessor
    {
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected IModbusMaster master;

        public ModbusRequestProcessor(IModbusMaster master)
        {
            this.master = master;
        }

        public void ProcessRequests(IList<IRequestInfo> requests)
        {
            foreach (IRequestInfo request in requests)
            {
                ProcessSingleRequest(request);
            }
        }

        public virtual void ProcessSingleRequest(IRequestInfo request)
        {
            ModbusRequestInfo mReq = (ModbusRequestInfo)request;
            int reTryNum = 2;
            do
            {
                bool done;
                switch (mReq.FunctionCode)
                {
                    case ModbusFunctionCodeEnum.ReadHoldingRegisters0x03:
                        done = ProcessReadHoldingRegisters(request);
                        break;
                    case ModbusFunctionCodeEnum.ReadInputRegisters0x04:
                        done = ProcessReadInputRegisters(request);
                        break;
                    case ModbusFunctionCodeEnum.WriteMultipleRegisters0x10:
                        done = ProcessWriteMultipleRegisters(request);
                        break;
                    default:
                        mReq.RequestState = RequestStateEnum.NotSupported;
                        done = true;
                        break;
                }
                reTryNum = done ? 0 : reTryNum - 1;
            }
            while (reTryNum > 0);
        }

        protected bool ProcessReadHoldingRegisters(IRequestInfo request)
        {
            ModbusRequestInfo mReq = (ModbusRequestInfo)request;
            mReq.RequestState = RequestStateEnum.Processing;
            return Finish(mReq, master.ReadHoldingRegisters(mReq.BaseAddress, mReq.NumberOfRegister));
        }

        protected bool ProcessReadInputRegisters(IRequestInfo request)
        {
            ModbusRequestInfo mReq = (ModbusRequestInfo)request;
            mReq.RequestState = RequestStateEnum.Processing;
            return Finish(mReq, master.ReadInputRegisters(mReq.BaseAddress, mReq.NumberOfRegister));
        }

        protected bool ProcessWriteMultipleRegisters(IRequestInfo request)
        {
            ModbusRequestInfo mReq = (ModbusRequestInfo)request;
            mReq.RequestState = RequestStateEnum.Processing;
            return Finish(mReq, master.WriteMultipleRegisters(mReq.BaseAddress, mReq.RequestSource.TransportValue));
        }

        /// <summary>
        /// Stores the outcome; true when no retry is wanted. A read result becomes the source's transport value,
        /// an exception response is a protocol error and is not retried.
        /// </summary>
        private static bool Finish(ModbusRequestInfo mReq, IModbusResponse response)
        {
            switch (response.CallState)
            {
                case CallStateEnum.Finished:
                    IModbusResponseWithData<ushort[]> data = response as IModbusResponseWithData<ushort[]>;
                    if (data != null)
                    {
                        mReq.RequestSource.TransportValue = data.Result;
                    }
                    mReq.RequestState = RequestStateEnum.Finished;
                    return true;
                case CallStateEnum.ModbusException:
                    mReq.RequestState = RequestStateEnum.ProtocolError;
                    return true;
                case CallStateEnum.Timeout:
                    mReq.RequestState = RequestStateEnum.Timeout;
                    return false;
                default:
                    mReq.RequestState = RequestStateEnum.CommunicationFailed;
                    return false;
            }
        }
    }
}
