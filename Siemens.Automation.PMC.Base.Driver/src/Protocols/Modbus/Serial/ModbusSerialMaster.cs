/*
 * Sends Modbus requests to one slave over a shared transport and returns the responses. Each
 * implemented call builds a request from the current slave id and response timeout. While holding
 * transportLock, it starts the request with BeginRequest and at once waits on it with EndRequest,
 * so calls from several threads go out one at a time. Read calls return the transport's response
 * in its typed form when its CallState is Finished and otherwise wrap it with empty data. The
 * NoResponse writes pass a timeout of 0, and disposing the master disposes the transport and
 * clears the field.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial
{
    /// <summary>
    /// Represents a serial master.
    /// </summary>
    public class ModbusSerialMaster : IModbusSerialMaster, IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so the transport is disposed at most once, even when Dispose is
        /// called repeatedly.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Owned by this master: Dispose disposes it and then sets the field to null.
        /// </summary>
        protected IModbusTransport transport;
        protected byte slaveId;
        /// <summary>
        /// Passed as the timeout to every request except the NoResponse writes, which pass 0.
        /// </summary>
        protected int responseTimeout = 4000;
        /// <summary>
        /// Serializes every BeginRequest/EndRequest pair and the Transport getter, so only one
        /// request is in progress at a time.
        /// </summary>
        protected Object transportLock = new Object();

        /// <summary>
        /// The timeout keeps its default of 4000 until ResponseTimeout is set.
        /// </summary>
        public ModbusSerialMaster(byte slaveId, IModbusTransport transport)
        {
            this.slaveId = slaveId;
            this.transport = transport;
        }

        #region IModbusMaster Members

        public IModbusTransport Transport
        {
            get
            {
                // Because it takes the lock, this getter waits for any request that is running to
                // finish.
                lock (transportLock)
                {
                    return transport;
                }
            }
        }

        /// <summary>
        /// Not locked; a new value takes effect when the next request is built.
        /// </summary>
        public int ResponseTimeout
        {
            get { return responseTimeout; }
            set { responseTimeout = value; }
        }

        /// <summary>
        /// Not locked either; it is read when each request object is created, so a change applies
        /// from the next call on.
        /// </summary>
        public byte SlaveId
        {
            get { return slaveId; }
            set { slaveId = value; }
        }

        #endregion IModbusMaster Members

        #region IModbusSerialMaster Members

        public IModbusResponseWithData<byte> ReadExceptionStatus()
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<UInt16> Diagnostics(
            DiagnosticsSubFuncCodeEnum subFunctionCode, UInt16 sentData)
        {
            IModbusResponse response = null;

            lock (transportLock)
            {
                // EndRequest follows BeginRequest inside the same lock, so this call blocks until
                // the transport completes the request, and no other request can interleave with
                // it.
                IAsyncResult result = transport.BeginRequest(
                    new DiagnosticsRequest(slaveId, responseTimeout, subFunctionCode, sentData), null);
                response = transport.EndRequest(result);
            }

            // Only a Finished response is cast, which requires the transport to return an object
            // implementing IModbusResponseWithData<UInt16>; otherwise the cast throws
            // InvalidCastException. Any other state is wrapped with data 0, so callers still
            // receive the original response's details in a typed result.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<UInt16>)response;
            }
            else
            {
                return new ModbusResponseWithData<UInt16>(response, 0);
            }
        }

        public IModbusResponseWithData<UInt16> GetCommEventCounter()
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<byte[]> GetCommEventLog()
        {
            throw new NotImplementedException();
        }

        public IModbusResponseWithData<byte[]> ReportSlaveID()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IModbusMaster Members

        public IModbusResponseWithData<UInt16[]> ReadHoldingRegisters(
            UInt16 startAddress, UInt16 numOfValues)
        {
            IModbusResponse response = null;

            lock (transportLock)
            {
                IAsyncResult result = transport.BeginRequest(
                    new ReadHoldingRegistersRequest(
                        slaveId, responseTimeout, startAddress, numOfValues), null);
                response = transport.EndRequest(result);
            }

            // Reads that did not finish yield null data, so callers must check CallState before
            // using the values.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<UInt16[]>)response;
            }
            else
            {
                return new ModbusResponseWithData<UInt16[]>(response, null);
            }
        }

        /// <summary>
        /// Writes return the transport's response unchanged, without a CallState check.
        /// </summary>
        public IModbusResponse WriteMultipleRegisters(
            UInt16 startAddress, UInt16[] values)
        {
            IModbusResponse response = null;
            lock (transportLock)
            {
                IAsyncResult result = transport.BeginRequest(
                    new WriteMultipleRegistersRequest(
                        slaveId, responseTimeout, startAddress, values), null);
                response = transport.EndRequest(result);
            }
            return response;
        }

        public IModbusResponse WriteMultipleRegistersNoResponse(
            UInt16 startAddress, UInt16[] values)
        {
            IModbusResponse response = null;
            lock (transportLock)
            {
                // A timeout of 0 is passed instead of responseTimeout. The request is still
                // completed through EndRequest inside the lock.
                IAsyncResult result = transport.BeginRequest(
                    new WriteMultipleRegistersRequest(
                        slaveId, 0, startAddress, values), null);
                response = transport.EndRequest(result);
            }
            return response;
        }

        public IModbusResponseWithData<bool[]> ReadCoils(UInt16 startAddress, UInt16 numOfValues)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Read discrete inputs
        /// </summary>
        /// <param name="startAddress">Starting address</param>
        /// <param name="numOfValues">Number of values</param>
        /// <returns>IModbusResponseWithData<bool[]></returns>
        public IModbusResponseWithData<bool[]> ReadDiscreteInputs(UInt16 startAddress, UInt16 numOfValues)
        {
            IModbusResponse response = null;

            lock (transportLock)
            {
                IAsyncResult result = transport.BeginRequest(
                    new ReadDiscreteInputsRequest(
                        slaveId, responseTimeout, startAddress, numOfValues), null);
                response = transport.EndRequest(result);
            }

            // Same pattern as ReadHoldingRegisters, with bool[] data on success and null
            // otherwise.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<bool[]>)response;
            }
            else
            {
                return new ModbusResponseWithData<bool[]>(response, null);
            }
        }

        public IModbusResponseWithData<UInt16[]> ReadInputRegisters(
           UInt16 startAddress, UInt16 numOfValues)
        {
            IModbusResponse response = null;

            lock (transportLock)
            {
                IAsyncResult result = transport.BeginRequest(
                    new ReadInputRegistersRequest(
                        slaveId, responseTimeout, startAddress, numOfValues), null);
                response = transport.EndRequest(result);
            }

            // The only difference from ReadHoldingRegisters is the request type; the result
            // handling is the same.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<UInt16[]>)response;
            }
            else
            {
                return new ModbusResponseWithData<UInt16[]>(response, null);
            }
        }
        
        public IModbusResponse WriteSingleCoil(UInt16 address, bool value)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteSingleCoilNoResponse(UInt16 address, bool value)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteSingleRegister(UInt16 address, UInt16 value)
        {
            IModbusResponse response = null;
            lock (transportLock)
            {
                IAsyncResult result = transport.BeginRequest(
                    new WriteSingleRegisterRequest(
                        slaveId, responseTimeout, address, value), null);
                response = transport.EndRequest(result);
            }
            return response;
        }

        public IModbusResponse WriteSingleRegisterNoResponse(UInt16 address, UInt16 value)
        {
            IModbusResponse response = null;
            lock (transportLock)
            {
                // Like WriteMultipleRegistersNoResponse, this passes 0 as the timeout but still
                // waits on EndRequest.
                IAsyncResult result = transport.BeginRequest(
                    new WriteSingleRegisterRequest(
                        slaveId, 0, address, value), null);
                response = transport.EndRequest(result);
            }
            return response;
        }
    
        public IModbusResponse WriteMultipleCoils(UInt16 startAddress, bool[] values)
        {
            throw new NotImplementedException();
        }

        public IModbusResponse WriteMultipleCoilsNoResponse(UInt16 startAddress, bool[] values)
        {
            throw new NotImplementedException();
        }

        #endregion IModbusMaster Members

        #region ModbusEncapsulatedInterface

        public IModbusResponseWithData<IList<byte[]>> ReadDeviceIdentification(byte objectID, byte category)
        {
            IModbusResponse response = null;

            lock (transportLock)
            {
                IAsyncResult result = transport.BeginRequest(
                    new ReadDeviceIdentificationRequest(slaveId, responseTimeout, objectID, category), null);
                response = transport.EndRequest(result);
            }

            // A finished response carries the identification objects as a list of byte arrays; any
            // other state gives a null list.
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }
            else
            {
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed only after Dispose(true) has released the transport.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Not virtual, so a subclass cannot extend the cleanup by overriding this method.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Release managed resources
                    if (transport != null)
                    {
                        transport.Dispose();
                    }
                }

                // Cleared whether or not disposing is true; from then on the Transport getter
                // returns null.
                transport = null;

                // Set the flag to true
                disposed = true;
            }
        }

        #endregion
    }
}
