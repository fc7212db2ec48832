using Siemens.Automation.PMC.Business.Devices.CDC.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.CDC.Action
{
    /// <summary>
    /// The CDC overview's ping of a paired end device: the BDS action the overview runs, with the CDC's
    /// device check and Modbus master.
    /// </summary>
    public class PingBreaker : BDS.Action.PingBreaker
    {
        public PingBreaker(Device device, string actionText)
            : base(device, actionText)
        {
        }

        public override bool DeviceValidation()
        {
            IMData displayData;
            return CheckDeviceType("7KN Powercenter 1000", out displayData);
        }

        protected override ICommunicationMaster CreateTcpMaster(byte modbusAddress, IModbusTransport transport)
        {
            return new CDCModbusTcpMaster((byte)Device.Handle.Communication.ModbusAddress, transport, Device);
        }
    }
}
