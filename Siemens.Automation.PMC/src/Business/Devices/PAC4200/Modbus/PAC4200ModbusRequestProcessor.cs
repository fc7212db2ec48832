/*
 * Runs one Modbus request for a PAC4200 device. It dispatches on the function code: read holding,
 * read input and write multiple go to base-class handlers, and user-defined function 0x67 goes to
 * a password-protected write. Each handler returns true when its outcome is final and false when
 * another attempt may help, and ProcessSingleRequest makes at most two attempts on that basis. The
 * protected write needs the master to implement IPAC4200CustomMaster, and it sends
 * CurrentPassword, which callers set beforehand and which is 0 by default.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Parameter;
using Siemens.Automation.PMC.Protocols.Parameter;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    public class PAC4200ModbusRequestProcessor : ModbusRequestProcessor
    {
        #region Properties

        /// <summary>
        /// Sent with every protected write; a change applies to requests processed after it.
        /// </summary>
        public ushort CurrentPassword { get; set; }

        #endregion

        #region Constructor

        public PAC4200ModbusRequestProcessor(Protocols.Modbus.ICommunicationMaster master)
            : base(master)
        {
        }

        #endregion

        #region ModbusRequestProcessor Members

        /// <summary>
        /// Records its outcome in requestInfo.RequestState rather than returning it, and exceptions
        /// raised while processing are logged, not thrown.
        /// </summary>
        public override void ProcessSingleRequest(IRequestInfo request)
        {
            ModbusRequestInfo requestInfo = (ModbusRequestInfo)request;

            try
            {
                // Start and end messages are built only when advanced logging and info logging are
                // both on.
                if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
                {
                    StringBuilder message = new StringBuilder("ProcessSingleRequest --> Start: Tag: ");
                    message.Append(requestInfo.RequestSource.Tag);
                    message.Append(" BaseAddress: ");
                    message.Append(((Protocols.IAddress)requestInfo).RegisterAddress);
                    message.Append(" NumberOfRegister: ");
                    message.Append(((Protocols.IAddress)requestInfo).Count);
                    message.Append(" Functioncode: ");
                    message.Append(requestInfo.FunctionCode);
                    logger.Info(message.ToString());
                }

                // Trace: a first false gives 1 and a second attempt, a second false gives 0 and
                // the loop stops; any true sets 0 at once.
                int resendCounter = 2;
                do
                {
                    switch (requestInfo.FunctionCode)
                    {
                        case ModbusFunctionCodeEnum.ReadHoldingRegisters0x03:
                            if (ProcessReadHoldingRegisters(request))
                                resendCounter = 0;
                            else
                                resendCounter--;
                            break;
                        case ModbusFunctionCodeEnum.ReadInputRegisters0x04:
                            if (ProcessReadInputRegisters(request))
                                resendCounter = 0;
                            else
                                resendCounter--;
                            break;
                        case ModbusFunctionCodeEnum.WriteMultipleRegisters0x10:
                            if (ProcessWriteMultipleRegisters(request))
                                resendCounter = 0;
                            else
                                resendCounter--;
                            break;
                        case ModbusFunctionCodeEnum.UserDefinedFunction0x67:
                            // Function 0x67 is routed to the password-protected write.
                            if (ProcessWriteMultipleRegistersProtected(request))
                                resendCounter = 0;
                            else
                                resendCounter--;
                            break;
                        default:
                            // unknown type, mark this request as not supported
                            requestInfo.RequestState = RequestStateEnum.NotSupported;
                            // An unsupported code is final, so there is no retry.
                            resendCounter = 0;
                            break;
                    }
                }
                while (resendCounter > 0);
            }
            catch (Exception ex)
            {
                // RequestState keeps whatever value the last handler set before the exception, and
                // the end log below is still written.
                logger.Error("Exception when processing single request:", ex);
            }

            if (PowerManagement.AdvancedLogging && logger.IsInfoEnabled)
            {
                StringBuilder message = new StringBuilder("ProcessSingleRequest <-- End: Tag:");
                message.Append(requestInfo.RequestSource.Tag);
                message.Append(" BaseAddress: ");
                message.Append(((Protocols.IAddress)requestInfo).RegisterAddress);
                message.Append(" NumberOfRegister: ");
                message.Append(((Protocols.IAddress)requestInfo).Count);
                message.Append(" Functioncode: ");
                message.Append(requestInfo.FunctionCode);
                message.Append(" RequestState: ");
                message.Append(Enum.GetName(typeof(RequestStateEnum), requestInfo.RequestState));
                message.Append(" Request object: ");
                message.Append(requestInfo.RequestSource);
                logger.Info(message.ToString());
            }
        }

        /// <summary>
        /// Returns true when the outcome is final, and false for a timeout, a broken or corrupted
        /// exchange, or a master without password support.
        /// </summary>
        private bool ProcessWriteMultipleRegistersProtected(IRequestInfo request)
        {
            ModbusRequestInfo requestInfo = (ModbusRequestInfo)request; 
            IPAC4200CustomMaster pac4200master = null;
            if (master is IPAC4200CustomMaster)
            {
                pac4200master = (IPAC4200CustomMaster)master;
            }
            else
            {
                // Falls through to return false, so the outer loop calls again once and gets the
                // same NotSupported state.
                requestInfo.RequestState = RequestStateEnum.NotSupported;
            }
            if (pac4200master != null)
            {
                // Marks the request as in progress while the blocking write runs.
                requestInfo.RequestState = RequestStateEnum.Processing;
                Protocols.Modbus.IModbusResponse response =
                    pac4200master.WriteMultipleRegistersWithPassword(((Protocols.IAddress)requestInfo).RegisterAddress,
                                                                     requestInfo.RequestSource.TransportValue,
                                                                     CurrentPassword);
                switch (response.CallState)
                {
                    case Protocols.Modbus.CallStateEnum.Finished:
                        requestInfo.RequestState = RequestStateEnum.Finished;
                        // A successful write ends the retry loop.
                        return true;

                    case Protocols.Modbus.CallStateEnum.ModbusException:
                        // A Modbus exception is a definite answer from the device, so it is not
                        // retried, but the write did not take place.
                        requestInfo.RequestState = RequestStateEnum.CommunicationFailed;
                        return true;

                    case Protocols.Modbus.CallStateEnum.Timeout:
                        requestInfo.RequestState = RequestStateEnum.Timeout;
                        // A timeout returns false, so the caller may try again.
                        return false;

                    case Protocols.Modbus.CallStateEnum.StoppedByUser:
                        requestInfo.RequestState = RequestStateEnum.CancelledByUser;
                        // Cancellation by the user is final.
                        return true;

                    case Protocols.Modbus.CallStateEnum.CorruptedDataReceived:
                    case Protocols.Modbus.CallStateEnum.NetworkBroken:
                        // These break out of the switch so that they reach the CommunicationFailed
                        // assignment below and return false, which allows a retry.
                        break;
                }
                // Also reached by any call state the switch does not list.
                requestInfo.RequestState = RequestStateEnum.CommunicationFailed;
            }

            return false;
        }

        #endregion
    }
}
