using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;

namespace Siemens.Automation.PMC.Business.Devices.MCCB
{
    /// <summary>
    /// Modbus RTU master for a breaker reached through its BDS: writes are delayed-acknowledged
    /// by the BDS through the acknowledge register the action sets.
    /// </summary>
    public class BDSModbusSerialMaster : ModbusSerialMaster
    {
        public BDSModbusSerialMaster(byte slaveId, IModbusTransport transport)
            : base(slaveId, transport)
        {
        }
    }
}
