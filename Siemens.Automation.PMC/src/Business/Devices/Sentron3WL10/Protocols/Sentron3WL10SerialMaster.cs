/*
 * Modbus master for the device that sends login, logout and abort as action commands. Each command
 * is one multi-register write to the caller's address, and the method returns only the call state
 * of that write. The three commands differ only in the first ActionCommand value; the second value
 * is always 0.
 */
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Serial;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols
{
    internal class Sentron3WL10SerialMaster : ModbusSerialMaster, ISentron3WL10CommunicationMaster
    {
        public Sentron3WL10SerialMaster(byte slaveId, IModbusTransport transport)
            : base(slaveId, transport) { }

        /// <summary>
        /// The write goes through the ICommunicationMaster interface, and only its CallState
        /// reaches the caller.
        /// </summary>
        public CallStateEnum Login(IAddress loginAddress)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(loginAddress, new ActionCommand((ushort)0x4, (ushort)0)).CallState;
        }

        public CallStateEnum Logout(IAddress logoutAddress)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(logoutAddress, new ActionCommand((ushort)0x6, (ushort)0)).CallState;
        }

        /// <summary>
        /// The parameter name is kept as declared. Any address can be passed, and the abort command
        /// is written to it.
        /// </summary>
        public CallStateEnum Abort(IAddress logoutAddress)
        {
            return ((ICommunicationMaster)this).WriteMultipleRegisters(logoutAddress, new ActionCommand((ushort)0x5, (ushort)0)).CallState;
        }
    }
}
