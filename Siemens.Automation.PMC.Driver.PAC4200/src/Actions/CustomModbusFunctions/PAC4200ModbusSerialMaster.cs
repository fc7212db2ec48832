using System;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions
{
    /// <summary>
    /// Modbus serial master with PAC4200 specific functions
    /// </summary>
    public class PAC4200ModbusSerialMaster :
        Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Serial.ModbusSerialMaster, 
        IPAC4200CustomMaster
    {
        #region Constructor
        /// <summary>
        /// Creates the master for the given slave
        /// </summary>
        /// <param name="slaveId">Slave id</param>
        /// <param name="transport">Modbus transport</param>
        public PAC4200ModbusSerialMaster(byte slaveId, IModbusTransport transport):
            base(slaveId, transport)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Public method to read event memory records
        /// </summary>
        /// <returns>IModbusResponse object containing connection state and result</returns>
        /// 
        public IModbusResponseWithData<IList<byte[]>> ReadEventMemory(uint objectId, byte numberOfRecords)
        {
            IModbusResponse response;
            // Holding transportLock across both BeginRequest and EndRequest keeps each request and
            // its reply as one exchange on the shared serial line, so concurrent callers cannot
            // interleave frames.
            lock (transportLock)
            {
                IAsyncResult asyncResult = transport.BeginRequest(new PAC4200EventMemoryRequest(this.slaveId, this.responseTimeout, objectId, numberOfRecords), null);

                // EndRequest blocks until the transport completes, so this method is synchronous
                // despite the Begin/End pair.
                response = transport.EndRequest(asyncResult);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                // A successful response must carry the record list; otherwise this cast throws
                // InvalidCastException.
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }
            else
            {
                // On failure the original call state is kept and the data is null, so callers must
                // check CallState before reading the records.
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
        }

        /// <summary>
        /// Same flow as ReadEventMemory, but the object id is a ulong here.
        /// </summary>
        public IModbusResponseWithData<IList<byte[]>> ReadLoadProfileMemory(ulong objectId, byte numberOfRecords)
        {
            IModbusResponse response;
            lock (transportLock)
            {
                IAsyncResult asyncResult = transport.BeginRequest(new PAC4200LoadProfileMemoryRequest(this.slaveId, this.responseTimeout, objectId, numberOfRecords), null);

                response = transport.EndRequest(asyncResult);
            }
            if (response.CallState == CallStateEnum.Finished)
            {
                return (IModbusResponseWithData<IList<byte[]>>)response;
            }
            else
            {
                return new ModbusResponseWithData<IList<byte[]>>(response, null);
            }
        }

        /// <summary>
        /// Public method to write multiple registers with a retrieved password
        /// </summary>
        /// <param name="password">Password</param>
        /// <param name="startAddress">Start address</param>
        /// <param name="values">Values</param>
        /// <returns>IModbusResponse object containing connection state and result</returns>
        public IModbusResponse WriteMultipleRegistersWithPassword(ushort startAddress, ushort[] values, ushort password)
        {
            IModbusResponse response;
            lock (transportLock)
            {
                IAsyncResult asyncResult = transport.BeginRequest(new PAC4200WriteMultiRegsPasswordRequest(this.slaveId, this.responseTimeout, startAddress, values, password), null);

                response = transport.EndRequest(asyncResult);
            }

            // A write has no payload, so the transport response is returned unchanged whatever its
            // call state.
            return response;
        }

        /// <summary>
        /// Public method to write multiple registers with a retrieved password
        /// Response is not waited
        /// </summary>
        /// <param name="password">Password</param>
        /// <param name="startAddress">Start address</param>
        /// <param name="values">Values</param>
        /// <returns>IModbusResponse object containing connection state and result</returns>
        public IModbusResponse WriteMultipleRegistersWithPasswordNoResponse(ushort startAddress, ushort[] values, ushort password)
        {
            IModbusResponse response;
            lock (transportLock)
            {
                // The only difference from WriteMultipleRegistersWithPassword is the 0 passed in
                // place of responseTimeout; EndRequest is still called under the lock.
                IAsyncResult asyncResult = transport.BeginRequest(new PAC4200WriteMultiRegsPasswordRequest(this.slaveId, 0, startAddress, values, password), null);

                response = transport.EndRequest(asyncResult);
            }

            return response;
        }
        #endregion
    }
}
