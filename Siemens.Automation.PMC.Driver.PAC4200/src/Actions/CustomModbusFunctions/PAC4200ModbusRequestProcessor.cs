/*
 * Routes each Modbus request by its function code to a read or write handler and retries a failed
 * attempt once. It adds a password-protected write for function 0x67, which needs the master to
 * also implement IPAC4200CustomMaster. CurrentPassword is the only state kept between calls and is
 * read on every protected write, so it has to be set before such requests are processed. Any
 * exception during processing leaves the request in CommunicationFailed, and the request fields
 * are logged before and after when info logging is enabled.
 */
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Parameter;
using System;
using System.Diagnostics;
using System.Text;
using Siemens.Automation.PMC.Base.InterfacesPure;
using System.Windows.Forms;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions
{
    /// <summary>
    /// Modbus request processor for PAC4200. This custom RequestProcessor is only 
    /// needed for protected write commands ->ProcessWriteMultipleRegistersProtected. 
    /// All other requests (read only requests) are processed by the base implementation 
    /// without manipulation.
    /// </summary>
    public class PAC4200ModbusRequestProcessor : ModbusRequestProcessor
    {
        /// <summary>
        /// Password sent with every protected write; it starts at 0 and changes only through
        /// CurrentPassword.
        /// </summary>
        private ushort currentPassword = 0;
        public ushort CurrentPassword
        {
            get { return currentPassword; }
            set { currentPassword = value; }

        }

        public PAC4200ModbusRequestProcessor(IModbusMaster master)
            : base(master)
        {
        }

        /// <summary>
        /// Each handler sets mReq.RequestState itself and returns true when no further attempt is
        /// wanted; this method only decides whether to call the handler again.
        /// </summary>
        public override void ProcessSingleRequest(IRequestInfo request)
        {
            ModbusRequestInfo mReq = (ModbusRequestInfo)request;

            try
            {
                if (logger.IsInfoEnabled)
                {
                    StringBuilder sb = new StringBuilder("ProcessSingleRequest: ");
                    sb.Append("BaseAddress: ");
                    sb.Append(mReq.BaseAddress);
                    sb.Append(" NumberOfRegister: ");
                    sb.Append(mReq.NumberOfRegister);
                    sb.Append(" Functioncode: ");
                    sb.Append(mReq.FunctionCode);

                    logger.Info(sb.ToString());
                }
                
                // Counter trace: a first failure lowers it from 2 to 1 and the loop runs again,
                // and a second failure lowers it to 0 and ends the loop. A request therefore gets
                // at most two attempts, and a success sets it to 0 at once.
                int reTryNum = 2; // try it once again if it fails

                do
                {
                    switch (mReq.FunctionCode)
                    {
                        case ModbusFunctionCodeEnum.ReadHoldingRegisters0x03:
                            if (ProcessReadHoldingRegisters(request))
                                reTryNum = 0;
                            else
                                reTryNum--;

                            break;

                        case ModbusFunctionCodeEnum.ReadInputRegisters0x04:
                            if (ProcessReadInputRegisters(request))
                                reTryNum = 0;
                            else
                                reTryNum--;

                            break;

                        case ModbusFunctionCodeEnum.WriteMultipleRegisters0x10:
                            if (ProcessWriteMultipleRegisters(request))
                                reTryNum = 0;
                            else
                                reTryNum--;
                            break;
                        // Function 0x67 is handled only here, by the protected write below.
                        case ModbusFunctionCodeEnum.UserDefinedFunction0x67://MODBUS_EXCEPTION module supplies
                            if (ProcessWriteMultipleRegistersProtected(request))
                                reTryNum = 0;
                            else
                                reTryNum--;
                            break;
                        default:
                            // Unknown function codes end the loop without a second attempt.
                            mReq.RequestState = RequestStateEnum.NotSupported;
                            reTryNum = 0;
                            break;
                    }
                }
                while (reTryNum > 0);
            }
            catch (Exception)
            {
                // An exception leaves the do-while at once, so any remaining attempt is skipped.
                mReq.RequestState = RequestStateEnum.CommunicationFailed;
            }

            // Exceptions from the loop mark the request as CommunicationFailed, and this log still runs.
            if (logger.IsInfoEnabled)
            {
                StringBuilder sb = new StringBuilder("ProcessSingleRequest: ");
                sb.Append("BaseAddress: ");
                sb.Append(mReq.BaseAddress);
                sb.Append(" NumberOfRegister: ");
                sb.Append(mReq.NumberOfRegister);
                sb.Append(" Functioncode: ");
                sb.Append(mReq.FunctionCode);
                sb.Append(" RequestState: ");
                sb.Append(Enum.GetName(typeof(RequestStateEnum), mReq.RequestState));
                sb.Append(" Request object: ");
                sb.Append(mReq.RequestSource.ToString());

                logger.Info(sb.ToString());
            }
        }

        /// <summary>
        /// Returns true when the write finished or the device answered with a Modbus exception. In
        /// every other case it returns false, so ProcessSingleRequest tries once more.
        /// </summary>
        private bool ProcessWriteMultipleRegistersProtected(IRequestInfo request)
        {
            IModbusResponse resp = null;
            ModbusRequestInfo mReq = (ModbusRequestInfo)request;

            IPAC4200CustomMaster Pac4200Master = null;
            if (master is IPAC4200CustomMaster)
            {
                Pac4200Master = (IPAC4200CustomMaster)master;
            }
            else
            {
                // With a master that lacks the custom interface, false is returned, so the
                // caller's second attempt ends the same way with NotSupported.
                mReq.RequestState = RequestStateEnum.NotSupported;
                return false;
            }


            mReq.RequestState = RequestStateEnum.Processing;
            // Writes the request's transport value starting at BaseAddress, together with the
            // stored password.
            resp = Pac4200Master.WriteMultipleRegistersWithPassword(mReq.BaseAddress, mReq.RequestSource.TransportValue, this.CurrentPassword);

            switch (resp.CallState)
            {
                case CallStateEnum.Finished:
                    mReq.RequestState = RequestStateEnum.Finished;
                    return true;

                case CallStateEnum.ModbusException:
                    Trace.WriteLine(string.Format("ProcessWriteMultipleRegistersProtected:  ModbusException Adress: {0}", mReq.BaseAddress));
                    // A device exception is logged by address only and then reported as Finished
                    // with true, so it is neither retried nor shown as a failure.
                    mReq.RequestState = RequestStateEnum.Finished;//suppress the modbus exception

                    return true;

                case CallStateEnum.NetworkBroken:
                    mReq.RequestState = RequestStateEnum.CommunicationFailed;
                    return false;
            }
            // Any CallState other than the three handled above ends here and is reported as
            // Timeout.
            mReq.RequestState = RequestStateEnum.Timeout;
            return false;
        }
    }
}
