/*
 * Builds a seven-byte request with function code 0x66 that carries a register address, a value and
 * a password, each as two big-endian bytes, and then writes a CRC16 into the last two positions.
 * Parse reads the header and maps the exception code 0xE6 to an exception response. For a normal
 * reply it reads three more bytes and checks that the echoed address and value match the request.
 * The inherited network, buffer and readPosition fields link Parse and CheckTail, and on
 * corruption, timeout or error the stream is rewound by readPosition bytes.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus.Util;

namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    class PAC4200WriteSingleRegPasswordRequest : ModbusRequest
    {
        /// <summary>
        /// 0x66 is the first byte of the request and must be the first byte of a normal reply.
        /// </summary>
        private const byte functionCode = 0X66;
        /// <summary>
        /// 0x66 with the top bit set, the Modbus marker of an exception reply to this function.
        /// </summary>
        private const byte exceptionCode = 0xE6;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="slaveId">the slave id</param>
        /// <param name="responseTimeout">the response timeout. if 0 -> no response expected </param>
        /// <param name="startAddress">the start address</param>
        /// <param name="value">the register value</param>
        /// <param name="password">the password</param>
        public PAC4200WriteSingleRegPasswordRequest(byte slaveId, int responseTimeout, UInt16 startAddress, UInt16 value, UInt16 password)
            : base(slaveId, responseTimeout)
        {
            // A zero timeout marks the request as expecting no reply.
            noResponse = (responseTimeout == 0) ? true : false;

            //construct pdu
            byte[] pdu = new byte[(int)7] {
                functionCode,//function code
		        (byte)(startAddress/0x100), (byte)(startAddress%0x100), //start address
		        (byte)(value/0x100), (byte)(value%0x100), //value
                (byte)(password/0x100), (byte)(password%0x100) //password
			};

            // startAddress 0x1234 is encoded as 0x12, 0x34. The CRC16 is computed over all seven
            // bytes, password included, and its two bytes are stored at indices 5 and 6, where the
            // password bytes were, so the frame stays seven bytes long.
            byte[] crc = CRC16.CalculateCrc(pdu, 0, pdu.Length);

            pdu[5] = crc[0];
            pdu[6] = crc[1];

            PduFrame = pdu;
        }

        /// <summary>
        /// Parse the answer of the write single register request
        /// packet definition: [SlaveID]-[WStartAddr]-[RStartAddr]-[No.Reg]-[CRCLSB]-[CRCMSB]
        /// packet size: 6 bytes
        /// </summary>
        /// <param name="currNetwork">stream with the current incoming connection</param>
        /// <returns>the response</returns>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Stays the result when the header read fails or the tail check does not pass.
            IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

            // Checked before any state changes, so no rewind is attempted on a null stream.
            if (currNetwork == null)
            {
                throw new ArgumentNullException("currNetwork");
            }

            network = currNetwork;

            // Cleared on an exception reply and on success; otherwise the finally block moves the
            // stream back over the consumed bytes.
            bool doFinally = true;

            try
            {
                buffer = new byte[253];

                byte functionCode_;
                byte exceptionCode_;

                if (GetHeader(out functionCode_, out exceptionCode_))
                {
                    // A mismatching function code is an exception reply when it equals 0xE6,
                    // reported without rewinding; anything else is corruption and is rewound.
                    if (functionCode_ != functionCode)
                    {
                        if (functionCode_ == exceptionCode)
                        {
                            response = new ModbusResponse(PAC4200WriteSingleRegPasswordRequest.exceptionCode, (ModbusExceptionEnum)exceptionCode_);

                            doFinally = false;
                        }
                        else
                        {
                            response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);
                        }
                    }
                    else
                    {
                        // On success the consumed bytes are kept and returned raw; a failed tail
                        // check leaves the corruption result and triggers the rewind.
                        if (CheckTail())
                        {
                            byte[] result = new byte[readPosition];

                            Array.Copy(buffer, result, readPosition);

                            response = new ModbusResponse(CallStateEnum.Finished, result);

                            doFinally = false;
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                // A timeout leaves doFinally set, so the stream is rewound before the Timeout
                // result is returned.
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception ex)
            {
                logger.Error("Exception in WriteSingleRegisterRequest.Parse(): ", ex);

                throw;
            }
            finally
            {
                if (doFinally)
                {
                    // A negative offset equal to the bytes consumed, which returns the stream to
                    // where this call began reading.
                    Int32 seek = (-readPosition);

                    if (logger.IsDebugEnabled)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(" Parse: ReadPosition: ");
                        sb.Append(readPosition);
                        sb.Append(" Seek: ");
                        sb.Append(seek);

                        logger.Debug(sb.ToString());
                    }

                    network.Seek(seek, SeekOrigin.Current);
                    readPosition = 0;
                }

                // Cleared on every path, so no stream reference survives the call.
                network = null;
            }

            return response;
        }

        /// <summary>
        /// Reads exactly three more bytes, looping over partial reads, and then checks the echoed
        /// bytes; the end of the stream returns false.
        /// </summary>
        private bool CheckTail()
        {
            int numberOfBytes = 3;   //tailsize 3 bytes to read
            int additionalBytesRead = 0;

            try
            {
                //read crc and tail
                while (numberOfBytes > 0)
                {
                    int bytesRead = network.Read(buffer, readPosition + additionalBytesRead, numberOfBytes);

                    if (bytesRead == 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetValues: stream closed.");
                        }

                        return false;
                    }

                    additionalBytesRead += bytesRead;
                    numberOfBytes -= bytesRead;
                }
            }
            finally
            {
                // Added even on an early return, so a rewind also covers a partly read tail.
                readPosition += additionalBytesRead;
            }

            //checking: start address and value
            for (int i = 1; i < 5; i++)
            {
                // Only indices 1 to 4 are compared: the reply must repeat the request's start
                // address and value bytes at the same positions.
                if (PduFrame[i] != buffer[i])
                {
                    return false;
                }
            }

            // Reached only when all three tail bytes arrived and all four echoed bytes matched.
            return true;
        }
    }
}
