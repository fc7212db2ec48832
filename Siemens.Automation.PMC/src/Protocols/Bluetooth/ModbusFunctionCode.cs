/*
 * Byte constants for the standard Modbus function codes 1, 3, 6 and 16, plus 108 for file
 * transfer, which falls in the user-defined range.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public static class ModbusFunctionCode
    {
        public const byte READ_COIL = 1;
        public const byte READ_HOLDING_REGISTERS = 3;
        public const byte WRITE_MULTIPLE_REGISTERS = 16;
        public const byte WRITE_SINGLE_REGISTER = 6;

        public const byte FILE_TRANSFER = 108;
        /// <summary>
        /// These opcodes number the steps of a file transfer, from initiating a read or write
        /// through packets to termination. They reuse the bytes 1 and 3 of READ_COIL and
        /// READ_HOLDING_REGISTERS, so they form a separate numbering.
        /// </summary>
        public const byte OPCODE_INITIATE_FILE_READING = 1;
        public const byte OPCODE_READ_FILE_PACKET = 2;
        public const byte OPCODE_INITIATE_FILE_WRITING = 3;
        public const byte OPCODE_WRITE_FILE_PACKET = 4;
        public const byte OPCODE_TERMINATE_FILE_TRANSACTION = 5;
    }
}
