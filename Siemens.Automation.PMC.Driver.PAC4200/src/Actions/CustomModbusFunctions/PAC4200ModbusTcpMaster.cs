using Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Driver.PAC4200.Actions.CustomModbusFunctions
{
    /// <summary>
    /// The PAC4200's own functions (event and load profile memory, password writes) over Modbus
    /// TCP: the requests are the same; the TCP transport frames them.
    /// </summary>
    public class PAC4200ModbusTcpMaster : PAC4200ModbusSerialMaster
    {
        public PAC4200ModbusTcpMaster(byte unitId, ModbusTcpTransport transport)
            : base(unitId, transport)
        {
        }
    }
}
