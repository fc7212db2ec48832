/*
 * Picks the Modbus function code for reading or writing an address and sends the call to the
 * matching ICommunicationMaster method. Read and Write compare the codes the address lists in
 * SupportedModbusFunctions.Code against two fixed preference lists. When the address lists no
 * codes, they use the caller's default code instead. ExecuteRead and ExecuteWrite then map the
 * chosen code to a single master call. The preference lists are only read, so the order of their
 * entries decides which supported code wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class ModbusFunctionCaller
    {
        /// <summary>
        /// Order of reading fallback levels.
        /// </summary>
        private readonly List<ModbusFunctionCodes> s_OrderOfResolutionReading = new List<ModbusFunctionCodes> {
            ModbusFunctionCodes.ReadHoldingRegisters3, 
            ModbusFunctionCodes.ReadInputRegisters4, 
            ModbusFunctionCodes.ReadDescreteInputs2, 
            ModbusFunctionCodes.ReadFileRecord20 };

        /// <summary>
        /// Writing of modbus registers. See IEC61850-90-11:2016 / 6.13.4.7.3 Behavior of the client: e.g. “Write_Reg”
        /// </summary>
        private readonly List<ModbusWriteCode> s_OrderOfResolutionWriting = new List<ModbusWriteCode>() {
            //Command.Length == 1
            new ModbusWriteCode(ModbusFunctionCodes.WriteSingleRegister6, ModbusWriteCode.NumberOfRegistersAccepted.One), 
            new ModbusWriteCode(ModbusFunctionCodes.WriteSingleCoil5, ModbusWriteCode.NumberOfRegistersAccepted.One),

            //Command.Length > 0 AND Command.Length <= 123
            new ModbusWriteCode(ModbusFunctionCodes.WriteMultipleRegisters16, ModbusWriteCode.NumberOfRegistersAccepted.Any),
            new ModbusWriteCode(ModbusFunctionCodes.WriteMultipleCoils15, ModbusWriteCode.NumberOfRegistersAccepted.Any),
        };

        /// <summary>
        /// Detemrines which function code is used for reading.
        /// </summary>
        internal IModbusResponseWithData<T> Read<T>(ICommunicationMaster master, IAddress address, ModbusFunctionCodes defaultCode)
        {
            // A null argument yields null rather than a response object, so callers must check for
            // null as well as the call state.
            if (master == null || address == null)
            {
                return null;
            }

            //No specific Function Code? Just return default
            if (address.SupportedModbusFunctions.Code == 0)
            {
                // A code of zero means the address lists no functions, so the caller's default
                // code is used unchanged.
                return ExecuteRead<T>(master, address, defaultCode);
            }

            // HasFlag is true when every bit of the list entry is set in the address's code, and
            // the first match in list order wins. For example, an address that supports both
            // holding and input registers is read with ReadHoldingRegisters3. FirstOrDefault
            // yields the zero enum value when nothing matches.
            var code = s_OrderOfResolutionReading.FirstOrDefault(x => address.SupportedModbusFunctions.Code.HasFlag(x));
            if (code != 0)
            {
                return ExecuteRead<T>(master, address, code);
            }
            // If the address lists functions but none of the four read codes, the default code is
            // not tried. A NetworkBroken response with an empty payload and default(T) data is
            // returned instead.
            return new ModbusResponseWithData<T>(new ModbusResponse(CallStateEnum.NetworkBroken, new byte[0]), default(T));
        }
        
        /// <summary>
        /// Determines which function code is used for writing.
        /// </summary>
        internal IModbusResponse Write(ICommunicationMaster master, IAddress address, ActionCommand command, ModbusFunctionCodes defaultCode, bool waitForResponse = true)
        {
            if (master == null || address == null)
            {
                return null;
            }
            // Starting from the default keeps it in effect when the address lists no functions or
            // none of the allowed write codes.
            var code = defaultCode;
            if (address.SupportedModbusFunctions.Code != 0)
            {
                var modbusWriteCode = s_OrderOfResolutionWriting.Where(x =>
                    {
                        // For a single-register address every entry passes, since both One and Any
                        // compare at least One. For example, an address listing
                        // WriteSingleRegister6 and WriteMultipleRegisters16 gets code 6 because it
                        // comes first.
                        if (address.Count == 1)
                        {
                            return x.SupportsMultipleRegister >= ModbusWriteCode.NumberOfRegistersAccepted.One;
                        }
                        // For any other count only the Any entries, 16 and 15, pass. For example,
                        // a three-register address that lists only WriteSingleRegister6 finds no
                        // match and keeps the default code.
                        return x.SupportsMultipleRegister >= ModbusWriteCode.NumberOfRegistersAccepted.Any;
                    })
                    .FirstOrDefault(x => address.SupportedModbusFunctions.Code.HasFlag(x.ModbusCode));
                if (modbusWriteCode != null)
                {
                    code = modbusWriteCode.ModbusCode;
                }
            }

            return ExecuteWrite(master, address, command, code, waitForResponse);
        }
        /// <summary>
        /// Execute a modbus read call.
        /// </summary>
        protected virtual IModbusResponseWithData<T> ExecuteRead<T>(ICommunicationMaster master, IAddress address, ModbusFunctionCodes defaultCode)
        {
            switch (defaultCode)
            {
                case ModbusFunctionCodes.ReadHoldingRegisters3:
                    // The as cast yields null instead of throwing when the master's response is
                    // not an IModbusResponseWithData of the requested T.
                    return master.ReadHoldingRegisters(address) as IModbusResponseWithData<T>;
                case ModbusFunctionCodes.ReadInputRegisters4:
                    return master.ReadInputRegisters(address) as IModbusResponseWithData<T>;
                case ModbusFunctionCodes.ReadDescreteInputs2:
                    return master.ReadDiscreteInputs(address) as IModbusResponseWithData<T>;
                case ModbusFunctionCodes.ReadFileRecord20:
                    return master.ReadFileRecord(address) as IModbusResponseWithData<T>;
                // Read passes the default code through unchecked when the address lists no
                // functions, so a default outside the four read codes ends here.
                default:
                    throw new NotImplementedException(string.Format("ModbusFunctionCaller.Read(): function code: {0} is not yet implemented", defaultCode));
            }
        }

        /// <summary>
        /// Execute a modbus write call.
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        protected virtual IModbusResponse ExecuteWrite(ICommunicationMaster master, IAddress address, ActionCommand command, ModbusFunctionCodes modbusFunctionCode, bool waitForResponse)
        {
            // The flag chooses between the master calls that wait for a response and their
            // NoResponse counterparts. Both switches cover the same four codes.
            if (waitForResponse)
            {
                switch (modbusFunctionCode)
                {
                    case ModbusFunctionCodes.WriteSingleRegister6:
                        return master.WriteSingleRegister(address, command);
                    case ModbusFunctionCodes.WriteMultipleRegisters16:
                        return master.WriteMultipleRegisters(address, command);
                    case ModbusFunctionCodes.WriteSingleCoil5:
                        return master.WriteSingleCoil(address, command);
                    case ModbusFunctionCodes.WriteMultipleCoils15:
                        return master.WriteMultipleCoils(address, command);
                    default:
                        throw new NotImplementedException(string.Format("ModbusFunctionCaller.Write(): function code: {0} is not yet implemented", modbusFunctionCode));
                }
            }
            
            switch (modbusFunctionCode)
            {
                case ModbusFunctionCodes.WriteSingleRegister6:
                    return master.WriteSingleRegisterNoResponse(address, command);
                case ModbusFunctionCodes.WriteMultipleRegisters16:
                    return master.WriteMultipleRegistersNoResponse(address, command);
                case ModbusFunctionCodes.WriteSingleCoil5:
                    return master.WriteSingleCoilNoResponse(address, command);
                case ModbusFunctionCodes.WriteMultipleCoils15:
                    return master.WriteMultipleCoilsNoResponse(address, command);
                default:
                    throw new NotImplementedException(string.Format("ModbusFunctionCaller.Write(): function code: {0} is not yet implemented", modbusFunctionCode));
            }
        }

        protected class ModbusWriteCode
        {
            /// <summary>
            /// The numeric values order the two levels, and the &gt;= filter in Write relies on
            /// this: Any (2) also meets a One requirement, while One does not meet Any.
            /// </summary>
            public enum NumberOfRegistersAccepted
            {
                One=1,
                Any=2
            };
            /// <summary>
            /// The setters are private, so each entry is fixed by its constructor.
            /// </summary>
            public NumberOfRegistersAccepted SupportsMultipleRegister { get; private set; }
            public ModbusFunctionCodes ModbusCode { get; private set; }
            public ModbusWriteCode(ModbusFunctionCodes modbusCode, NumberOfRegistersAccepted supportsMultipleRegister)
            {
                SupportsMultipleRegister = supportsMultipleRegister;
                ModbusCode = modbusCode;
            }
        }
    }
}
