/*
 * Carries out Modbus requests one after another against an ICommunicationMaster. ProcessRequests
 * walks the list in order and passes each item to ProcessSingleRequest, which picks a handler by
 * function code and calls it again after a failure. Each handler marks the request Processing and
 * calls the master; holding-register reads go through a ModbusFunctionCaller instead. The handler
 * then maps the returned call state to a RequestStateEnum and returns whether that outcome is
 * final. Read results are stored in the request source's TransportValue, and writes take their
 * data from it. Log lines are written only when advanced logging and info level are both on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Protocols.Parameter;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Protocols.Modbus.Parameter
{
    public class ModbusRequestProcessor : IRequestProcessor
    {
        /// <summary>
        /// One logger, named after this class, shared by every instance.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Protected so that subclasses overriding ProcessSingleRequest can use the same master.
        /// </summary>
        protected ICommunicationMaster master;

        /// <summary>
        /// Used only for holding-register reads; the other handlers call the master directly.
        /// </summary>
        private ModbusFunctionCaller m_ModbusFunctionCaller = new ModbusFunctionCaller();

        public ModbusRequestProcessor(ICommunicationMaster master)
        {
            this.master = master;
        }

        /// <summary>
        /// Each request is handled to the end, retries included, before the next one starts. A
        /// request that ends in Timeout or CommunicationFailed does not stop the rest of the list.
        /// </summary>
        public void ProcessRequests(IList<IRequestInfo> requests)
        {
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder("ProcessRequests: ");
                sb.Append(requests.Count);
                sb.Append(" requests to process...");
                logger.Info(sb.ToString());
            }

            foreach (IRequestInfo request in requests)
            {
                ProcessSingleRequest(request);
            }

            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                logger.Info("ProcessRequests: processing done.");
            }
        }

        public virtual void ProcessSingleRequest(IRequestInfo request)
        {
            // Every item must be a ModbusRequestInfo, otherwise this cast throws
            // InvalidCastException.
            ModbusRequestInfo info = (ModbusRequestInfo)request;
            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder("ProcessSingleRequest --> Start: Tag: ");
                sb.Append(info.RequestSource.Tag);
                sb.Append(", BaseAddress: ");
                sb.Append(((IAddress)info).RegisterAddress);
                sb.Append(", NumberOfRegister: ");
                sb.Append(((IAddress)info).Count);
                sb.Append(", Functioncode: ");
                sb.Append(info.FunctionCode);
                logger.Info(sb.ToString());
            }

            // Allows at most two attempts. A handler that returns true sets retries to 0 and ends
            // the loop; false takes one off. Trace: the first attempt times out and retries goes
            // from 2 to 1, so the loop runs again; the second attempt fails too and retries goes
            // from 1 to 0, so the request is left as Timeout or CommunicationFailed.
            int retries = 2;

            do
            {
                switch (info.FunctionCode)
                {
                    case ModbusFunctionCodeEnum.ReadHoldingRegisters0x03:
                        if (ProcessReadHoldingRegisters(request))
                            retries = 0;
                        else
                            retries--;
                        break;

                    case ModbusFunctionCodeEnum.ReadInputRegisters0x04:
                        if (ProcessReadInputRegisters(request))
                            retries = 0;
                        else
                            retries--;
                        break;

                    case ModbusFunctionCodeEnum.WriteMultipleRegisters0x10:
                        if (ProcessWriteMultipleRegisters(request))
                            retries = 0;
                        else
                            retries--;
                        break;

                    case ModbusFunctionCodeEnum.WriteSingleRegister0x06:
                        if (ProcessWriteSingleRegister(request))
                            retries = 0;
                        else
                            retries--;
                        break;

                    // A function code with no handler is marked NotSupported at once and is not
                    // tried again.
                    default:
                        info.RequestState = RequestStateEnum.NotSupported;
                        retries = 0;
                        break;
                }
            } while (retries > 0);

            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder("ProcessSingleRequest <---- End: Tag: ");
                sb.Append(info.RequestSource.Tag);
                sb.Append(", RequestState: ");
                sb.Append(Enum.GetName(typeof(RequestStateEnum), info.RequestState));
                sb.Append(", Request object: ");
                sb.Append(info.RequestSource.ToString());
                logger.Info(sb.ToString());
            }
        }

        /// <summary>
        /// Returns true when the outcome is final (success, Modbus exception, user stop). Returns
        /// false when another attempt may help (timeout or any other failure).
        /// </summary>
        protected bool ProcessReadHoldingRegisters(IRequestInfo request)
        {
            ModbusRequestInfo modbusRequest = (ModbusRequestInfo)request;
            modbusRequest.RequestState = RequestStateEnum.Processing;
            // Passes the ReadHoldingRegisters3 descriptor to the shared caller instead of calling
            // a master method directly.
            IModbusResponseWithData<ushort[]> modbusFunctionResponse = m_ModbusFunctionCaller.Read<ushort[]>(master, modbusRequest, ModbusFunctionCodes.ReadHoldingRegisters3);

            switch (modbusFunctionResponse.CallState)
            {
                case CallStateEnum.Finished:
                    // The registers that were read are given to the requesting object; the request
                    // itself keeps no data.
                    modbusRequest.RequestSource.TransportValue = modbusFunctionResponse.Result;
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                // A Modbus exception reply still counts as Finished and is not retried, but
                // TransportValue is left unchanged.
                case CallStateEnum.ModbusException:
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.Timeout:
                    modbusRequest.RequestState = RequestStateEnum.Timeout;
                    return false;

                // A user stop returns true, so the cancelled request is not sent again.
                case CallStateEnum.StoppedByUser:
                    modbusRequest.RequestState = RequestStateEnum.CancelledByUser;
                    return true;

                // Any other call state is treated as a communication failure, which allows one
                // more attempt.
                default:
                    modbusRequest.RequestState = RequestStateEnum.CommunicationFailed;
                    return false;
            }
        }

        protected bool ProcessReadInputRegisters(IRequestInfo request)
        {
            ModbusRequestInfo modbusRequest = (ModbusRequestInfo)request;
            modbusRequest.RequestState = RequestStateEnum.Processing;
            // The master reads the input registers directly; the state mapping below is the same
            // as for holding registers.
            IModbusResponseWithData<ushort[]> modbusFunctionResponse = master.ReadInputRegisters(modbusRequest);

            switch (modbusFunctionResponse.CallState)
            {
                case CallStateEnum.Finished:
                    modbusRequest.RequestSource.TransportValue = modbusFunctionResponse.Result;
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.ModbusException:
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.Timeout:
                    modbusRequest.RequestState = RequestStateEnum.Timeout;
                    return false;

                case CallStateEnum.StoppedByUser:
                    modbusRequest.RequestState = RequestStateEnum.CancelledByUser;
                    return true;

                default:
                    modbusRequest.RequestState = RequestStateEnum.CommunicationFailed;
                    return false;
            }
        }

        protected bool ProcessWriteMultipleRegisters(IRequestInfo request)
        {
            ModbusRequestInfo modbusRequest = (ModbusRequestInfo)request;
            modbusRequest.RequestState = RequestStateEnum.Processing;
            // The whole TransportValue of the source is sent as the register data.
            ActionCommand command = new ActionCommand(modbusRequest.RequestSource.TransportValue);
            var modbusFunctionResponse = master.WriteMultipleRegisters(modbusRequest, command);

            switch (modbusFunctionResponse.CallState)
            {
                case CallStateEnum.Finished:
                    // A successful write stores nothing back; the source keeps the values it sent.
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.ModbusException:
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.Timeout:
                    modbusRequest.RequestState = RequestStateEnum.Timeout;
                    return false;

                case CallStateEnum.StoppedByUser:
                    modbusRequest.RequestState = RequestStateEnum.CancelledByUser;
                    return true;

                default:
                    modbusRequest.RequestState = RequestStateEnum.CommunicationFailed;
                    return false;
            }
        }

        protected bool ProcessWriteSingleRegister(IRequestInfo request)
        {
            ModbusRequestInfo modbusRequest = (ModbusRequestInfo)request;
            modbusRequest.RequestState = RequestStateEnum.Processing;
            // Only the first element of TransportValue is written; any further values are ignored.
            ActionCommand command = new ActionCommand(modbusRequest.RequestSource.TransportValue[0]);
            var modbusFunctionResponse = master.WriteSingleRegister(modbusRequest, command);

            switch (modbusFunctionResponse.CallState)
            {
                case CallStateEnum.Finished:
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.ModbusException:
                    modbusRequest.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.Timeout:
                    modbusRequest.RequestState = RequestStateEnum.Timeout;
                    return false;

                case CallStateEnum.StoppedByUser:
                    modbusRequest.RequestState = RequestStateEnum.CancelledByUser;
                    return true;

                default:
                    modbusRequest.RequestState = RequestStateEnum.CommunicationFailed;
                    return false;
            }
        }
    }
}
