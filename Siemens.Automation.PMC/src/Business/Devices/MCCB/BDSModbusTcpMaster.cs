using Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// Modbus TCP master for a breaker reached through its BDS: writes are delayed-acknowledged
    /// by the BDS through the acknowledge register the action sets; the breaker's load profile is
    /// read by the PAC's load profile function, as the BDS's Profibus master reads it.
    /// </summary>
    public class BDSModbusTcpMaster : PAC4200ModbusTcpMaster
    {
        public BDSModbusTcpMaster(byte slaveId, IModbusTransport transport)
            : base(slaveId, transport)
        {
        }
    }
}
