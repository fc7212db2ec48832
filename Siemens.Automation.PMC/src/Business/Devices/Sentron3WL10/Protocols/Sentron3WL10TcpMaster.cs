/*
 * Same login, logout and abort commands as the serial master, also built on ModbusSerialMaster.
 * Each is a single WriteMultipleRegisters call to the given address that returns its CallState.
 * Unlike the serial master, it overrides MaxRetryNumber to 1, so the base master's retry handling
 * gets a limit of one.
 */
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols
{
    internal class Sentron3WL10TcpMaster : ModbusSerialMaster, ISentron3WL10CommunicationMaster
    {
        public Sentron3WL10TcpMaster(byte slaveId, IModbusTransport transport)
            : 
            base(slaveId, transport)
        {
        }

        /// <summary>
        /// Replaces the base class retry count with 1. Whether that means one attempt or one repeat
        /// depends on how ModbusSerialMaster uses it.
        /// </summary>
        protected override int MaxRetryNumber
        {
            get
            {
                return 1;
            }
        }

        public CallStateEnum Login(IAddress loginAddress)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(loginAddress, new ActionCommand((ushort)0x4, (ushort)0)).CallState;
        }

        public CallStateEnum Logout(IAddress logoutAddress)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(logoutAddress, new ActionCommand((ushort)0x6, (ushort)0)).CallState;
        }
        public CallStateEnum Abort(IAddress logoutAddress)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(logoutAddress, new ActionCommand((ushort)0x5, (ushort)0)).CallState;
        }
    }
}
