/*
 * Byte constants for Modbus exception codes carried in error responses. Values 1 to 11 are the
 * standard codes, and 7 and 9 are not defined here. Values 241 to 244 lie outside the standard set
 * and name file-transfer faults: truncated or out-of-order packets and write-protected or locked
 * files.
 */
namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    public static class ModbusExceptionCode
    {
        public const byte ILLEGAL_FUNCTION = 1;
        public const byte ILLEGAL_DATA_ADDRESS = 2;
        public const byte ILLEGAL_DATA_VALUE = 3;
        public const byte SLAVE_DEVICE_FAILURE = 4;
        public const byte ACKNOWLEDGE = 5;
        public const byte SLAVE_DEVICE_BUSY = 6;
        public const byte MEMORY_PARITY_ERROR = 8;
        public const byte GATEWAY_PATH_UNAVAIABLE = 10;
        public const byte GATEWAY_TARGET_DEVICE_FAILED_TO_RESPOND = 11;
        public const byte TRUNCATED_PACKET = 241;
        public const byte FILE_WRITE_PROTECTED = 242;
        public const byte PACKETS_OUT_OF_ORDER = 243;
        public const byte FILE_LOCKED = 244;
    }
}
