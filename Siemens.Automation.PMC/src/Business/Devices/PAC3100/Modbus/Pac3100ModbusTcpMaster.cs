/*
 * Adds a write-multiple-registers call to the TCP Modbus master that sends a
 * Pac3100BlWriteMultipleRegistersRequest over the shared transport.
 */
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Business.Devices.PAC3100.Modbus
{
    public class Pac3100ModbusTcpMaster : ModbusTcpMaster, IPac3100ModbusMaster
    {
        public Pac3100ModbusTcpMaster(byte slaveId, IModbusTransport transport) : base(slaveId, transport) { }

        public IModbusResponse WriteMultipleRegistersBLBug(ushort startAddress, ushort[] values)
        {
            IModbusResponse response;
            // Holding the lock across BeginRequest and EndRequest keeps one request at a time on
            // this master's transport.
            lock (mTransportLock)
            {
                // The address is shifted down by one, so 1 becomes 0; an input of 0 wraps to
                // 65535.
                var request = new Pac3100BlWriteMultipleRegistersRequest(mSlaveId, mResponseTimeout, (ushort)(startAddress - 1), values);
                var asyncResult = mTransport.BeginRequest(request, null);
                response = mTransport.EndRequest(asyncResult);
            }
            return response;
        }
    }
}
