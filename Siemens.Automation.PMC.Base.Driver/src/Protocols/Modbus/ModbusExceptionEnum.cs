namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// This is an enumeration of error-codes that can be returned from a modbus request.
    /// </summary>
    public enum ModbusExceptionEnum : byte
    {
        /// <summary>
        /// The value was not available - this is not a standard modbus error message.
        /// </summary>
        NotAvailable = 0x00,
        /// <summary>
        /// The function code received in the query is not an allowable action for the server (or slave). 
        /// This may be because the function code is only applicable to newer devices, and was not implemented in the unit selected. 
        /// It could also indicate that the server (or slave) is in the wrong state to process a request of this type, for example 
        /// because it is unconfigured and is being asked to return register values.
        /// </summary>
        IllegalFunction = 0x01,
        /// <summary>
        /// The data address received in the query is not an allowable address for the server (or slave). 
        /// More specifically, the combination of reference number and transfer length is invalid. 
        /// For a controller with 100 registers, a request with offset 96 and length 4 would succeed, a request with offset 96 and length 5 
        /// will generate exception 02.
        /// </summary>
        IllegalDataAddress = 0x02,
        /// <summary>
        /// A value contained in the query data field is not an allowable value for the server (or slave).
        /// This indicates a fault in the structure of the remainder of a complex request, such as an incorrect implied length. 
        /// It specifically does NOT mean that a data item submitted for storage in a register has a value outside the expectation of the application program, 
        /// since the MODBUS protocol is unaware of the significance of any particular value of any particular register.
        /// </summary>
        IllegalDataValue = 0x03,
        /// <summary>
        /// An unrecoverable error occurred while the server (or slave) was attempting to perform the requested action
        /// </summary>
        SlaveDeviceFailure = 0x04,
        /// <summary>
        /// Specialized use in conjunction with programming commands.
        /// The server (or slave) has accepted the request and is processing it, but a long duration of time will be required to do so.
        /// This response is returned to prevent a timeout error from occurring in the client (or master).
        /// The client (or master) can next issue a Poll Program Complete message to determine if processing is completed
        /// </summary>
        Acknowledge = 0x05,
        /// <summary>
        /// Specialized use in conjunction with programming commands.
        /// The server (or slave) is engaged in processing a long-duration program command, the client (or master) should retransmit the message later when the server (or slave) is free.
        /// </summary>
        SlaveDeviceBusy = 0x06,
        /// <summary>
        /// Specialized use in conjunction with function codes 20 and 21 and reference type 6, to indicate that the extended file area failed to pass a consistency check.
        /// The server (or slave) attempted to read record file, but detected a parity error in the memory.
        /// </summary>
        MemoryParityError = 0x08,
        /// <summary>
        /// Specialized use in conjunction with gateways, indicates that the gateway was unable to allocate an internal communication path from the input port to the output port for processing the request. 
        /// Usually means the gateway is misconfigured or overloaded.
        /// </summary>
        GatewayPathUnavailable = 0x0A,
        /// <summary>
        /// Specialized use in conjunction with gateways, indicates that no response was obtained from the target device. 
        /// Usually means that the device is not present on the network.
        /// </summary>
        GatewayTargetDeviceFailedToRespond = 0x0B
    }
}
