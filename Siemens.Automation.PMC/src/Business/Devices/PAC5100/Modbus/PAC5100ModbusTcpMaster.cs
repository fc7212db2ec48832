using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;

namespace Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus
{
    /// <summary>
    /// Modbus TCP master of the PAC5100/PAC5200: besides the plain register access it sends the
    /// device's message commands (see <see cref="PAC5100MessageIds"/>), e.g. the login to the second
    /// security level and the logout.
    /// </summary>
    public class PAC5100ModbusTcpMaster : ModbusTcpMaster
    {
        public PAC5100ModbusTcpMaster(byte slaveId, IModbusTransport transport)
            : base(slaveId, transport)
        {
        }

        /// <summary>
        /// The command (SetParameter) parameter writes go through.
        /// </summary>
        public IAddress WriteCommand { get; set; }

        public CallStateEnum LoginToSecondLevel(IAddress command)
        {
            return SendCommand(command);
        }

        public CallStateEnum Logout(IAddress command)
        {
            return SendCommand(command);
        }

        /// <summary>
        /// The message id of the command (its PreSelectorId) is written to the command's register.
        /// </summary>
        private CallStateEnum SendCommand(IAddress command)
        {
            return ((ICommunicationMaster)this).WriteSingleRegister(command, new ActionCommand(command.PreSelectorId)).CallState;
        }
    }
}
