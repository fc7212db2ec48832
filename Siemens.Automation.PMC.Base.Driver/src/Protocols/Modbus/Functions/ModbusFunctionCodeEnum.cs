namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus.Functions
{
    /// <summary>
    /// This is an enumeration of the most common modbus functions. 
    /// The unused ranges are represented as a function for all values 65-72 and 100-110 as defined in the specification.
    /// </summary>
    public enum ModbusFunctionCodeEnum: byte 
    {
        /// <summary>
        /// Read Coils (0x01)
        /// </summary>
        ReadCoils0x01 = 0x01,
        /// <summary>
        /// Read Discrete Inputs (0x02)
        /// </summary>
        ReadDiscreteInputs0x02 = 0x02, 
        /// <summary>
        /// Read Holding Registers (0x03)
        /// </summary>
        ReadHoldingRegisters0x03 = 0x03,
	    /// <summary>
        /// Read Input Registers (0x04)
        /// </summary>
        ReadInputRegisters0x04 = 0x04,
	    /// <summary>
        /// Write Single Coil (0x05)
        /// </summary>
        WriteSingleCoil0x05 = 0x05,
	    /// <summary>
        /// Write Single Register (0x06)
        /// </summary>
        WriteSingleRegister0x06 = 0x06,
	    /// <summary>
        /// Read Exception Status (0x07)
        /// </summary>
        ReadExceptionStatus0x07 = 0x07, 
        /// <summary>
        /// Diagnostics (0x08)
        /// </summary>
        Diagnostics0x08 = 0x08, 
        /// <summary>
        /// Get Comm Event Counter (0x0B)
        /// </summary>
        GetCommEventCounter0x0B= 0x0B,
	    /// <summary>
        /// Get Comm Event Log (0x0C)
        /// </summary>
        GetCommEventLog0x0C = 0x0C,
	    /// <summary>
        /// Write Multiple Coils (0x0F)
        /// </summary>
        WriteMultipleCoils0x0F = 0x0F,
	    /// <summary>
        /// Write Multiple registers (0x10)
        /// </summary>
        WriteMultipleRegisters0x10 = 0x10,
	    /// <summary>
        /// Report Slave ID (0x11)
        /// </summary>
        ReportSlaveID0x11 = 0x11,
	    /// <summary>
        /// Read File Record (0x14)
        /// </summary>
        ReadFileRecord0x14 = 0x14,
	    /// <summary>
        /// Write File Record (0x15)
        /// </summary>
        WriteFileRecord0x15 = 0x15,
	    /// <summary>
        /// Mask Write register (0x16)
        /// </summary>
        MaskWriteRegister0x16 = 0x16,
	    /// <summary>
        /// Read/Write Multiple registers (0x17)
        /// </summary>
        ReadWriteMultipleRegisters0x17= 0x17,
	    /// <summary>
        /// Read FIFO Queue (0x18)
        /// </summary>
        ReadFifoQueue0x18 = 0x18,
	    /// <summary>
        /// Encapsulated Interface Transport (0x2B)
        /// </summary>
        EncapsulatedInterfaceTransport0x2B = 0x2B,
	    /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x41 = 0x41,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x42 = 0x42,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x43 = 0x43,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x44 = 0x44,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x45 = 0x45,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x46 = 0x46,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x47 = 0x47,
        /// <summary>
        /// User function 65-72
        /// </summary>
        UserDefinedFunction0x48 = 0x48,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x64 = 0x64,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x65 = 0x65,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x66 = 0x66,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x67 = 0x67,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x68 = 0x68,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x69 = 0x69,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x6A = 0x6A,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x6B = 0x6B,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x6C = 0x6C,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x6D = 0x6D,
        /// <summary>
        /// User function 100-110
        /// </summary>
        UserDefinedFunction0x6E = 0x6E
    }
}
