/*
 * Chooses the response builder for a received frame from its function code in byte 1 and, for file
 * transactions, from the op code in byte 2. Exception replies are recognised by the function code
 * plus the 0x80 offset, and each gets an ExceptionResponseBuilder. The factory only selects a
 * builder and leaves reading the fields to the builder's TryBuildFromRawBytes. An unknown function
 * or op code yields null rather than an exception.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Protocols.Bluetooth.ModbusFrames.ModbusFrameBuilders
{
    public static class ModbusResponseBuilderFactory
    {
        private const byte READ_HOLDING_REGISTERS_FUNCTION_CODE = 3;
        private const byte WRITE_SINGLE_REGISTER_FUNCTION_CODE = 6;
        private const byte WRITE_MULTIPLE_REGISTERS_FUNCTION_CODE = 16;
        private const byte FILE_TRANSACTION_FUNCTION_CODE = 108;

        private const byte INITIATE_FILE_READING_OP_CODE = 1;
        private const byte READ_FILE_PACKET_OP_CODE = 2;
        private const byte INITIATE_FILE_WRITING_OP_CODE = 3;
        private const byte WRITE_FILE_PACKET_OP_CODE = 4;
        private const byte TERMINATE_FILE_TRANSACTION_OP_CODE = 5;

        public static ModbusFrameBuilder CreateBuilder(List<byte> buffer)
        {
            // Five bytes is the smallest frame, and it also guarantees that index 2 exists for the
            // op-code lookup below.
            if (buffer.Count < ModbusFrame.MINIMUM_SIZE)
            {
                throw new ArgumentException("ModbusResponseBuilderFactory, buffer size less then 5");
            }

            byte functionCode = buffer[1];

            switch (functionCode)
            {
                case READ_HOLDING_REGISTERS_FUNCTION_CODE:
                    return new ReadHoldingRegistersResponseBuilder();

                // Matches 3 + 0x80 = 0x83. The ExceptionCode set here is the function code byte;
                // when the builder parses the frame, FillConcreteFrameValuesFromRawBytes replaces
                // it with the byte at index 2.
                case READ_HOLDING_REGISTERS_FUNCTION_CODE + ModbusUtilities.EXCEPTION_FUNCTION_CODE_OFFSET:
                    return new ExceptionResponseBuilder { ExceptionCode = functionCode };

                case WRITE_SINGLE_REGISTER_FUNCTION_CODE:
                    return new WriteSingleRegisterResponseBuilder();

                case WRITE_SINGLE_REGISTER_FUNCTION_CODE + ModbusUtilities.EXCEPTION_FUNCTION_CODE_OFFSET:
                    return new ExceptionResponseBuilder();

                case WRITE_MULTIPLE_REGISTERS_FUNCTION_CODE:
                    return new WriteMultipleRegistersResponseBuilder();

                case WRITE_MULTIPLE_REGISTERS_FUNCTION_CODE + ModbusUtilities.EXCEPTION_FUNCTION_CODE_OFFSET:
                    return new ExceptionResponseBuilder();

                case FILE_TRANSACTION_FUNCTION_CODE:
                    return CreateFileTransactionBuilder(buffer[2]);

                // 108 + 0x80 = 236, which still fits in a byte, so this case can match.
                case FILE_TRANSACTION_FUNCTION_CODE + ModbusUtilities.EXCEPTION_FUNCTION_CODE_OFFSET:
                    return new ExceptionResponseBuilder();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Op codes 1 to 5 each map to one builder; any other value gives null, which CreateBuilder
        /// passes on.
        /// </summary>
        private static ModbusFrameBuilder CreateFileTransactionBuilder(byte opCode)
        {
            switch (opCode)
            {
                case INITIATE_FILE_READING_OP_CODE:
                    return new InitiateFileReadingResponseBuilder();

                case READ_FILE_PACKET_OP_CODE:
                    return new ReadFilePacketResponseBuilder();

                case INITIATE_FILE_WRITING_OP_CODE:
                    return new InitiateFileWritingResponseBuilder();

                case WRITE_FILE_PACKET_OP_CODE:
                    return new WriteFilePacketResponseBuilder();

                case TERMINATE_FILE_TRANSACTION_OP_CODE:
                    return new TerminateFileTransactionResponseBuilder();


                default:
                    return null;
            }
        }
    }
}
