using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// Modbus TCP master for a breaker reached through its BDS: writes are delayed-acknowledged
    /// by the BDS through the acknowledge register the action sets.
    /// </summary>
    public class BDSModbusTcpMaster : ModbusTcpMaster
    {
        public BDSModbusTcpMaster(byte slaveId, IModbusTransport transport)
            : base(slaveId, transport)
        {
        }
    }
}
