/*
 * Sends a Modbus request with function code 100 that asks for daily work counter records, and
 * parses the reply read from a stream. The request takes one of two shapes: a number of single
 * entries from a start date, or a sum over a start and an end date. Parse reads the header, then
 * the payload length and data identifier, then splits the payload into equal-sized records using
 * the layout that matches the identifier that came back. All helpers share the inherited network,
 * buffer and readPosition fields, and readPosition counts the bytes consumed so far. When parsing
 * fails, times out or throws, the stream is moved back by readPosition bytes and readPosition is
 * reset to zero.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using Siemens.Automation.PMC.Protocols.Modbus.Functions;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Threading;
namespace Siemens.Automation.PMC.Business.Devices.PAC4200.Modbus
{
    /// <summary>
    /// Class to handle daily work counters modbus request
    /// </summary>
    public class PAC4200DailyWorkCounters : ModbusRequest
    {

        /// <summary>
        /// Function code 100 (0x64) is the first byte of both request frames and the expected first
        /// byte of a normal reply.
        /// </summary>
        private const byte functionCode = 100;
        /// <summary>
        /// 0xE4 is 0x64 with the top bit set, which Modbus uses to mark an exception reply to that
        /// function; Parse also passes it on as the code of the exception response.
        /// </summary>
        private const byte exceptionCode = 0xE4;
        /// <summary>
        /// Second byte of both request frames.
        /// </summary>
        private const byte dataLogIdentifier = 0x02;
        /// <summary>
        /// Sent as the third byte of the Read Sum frame and matched against the reply's data
        /// identifier to choose the Read Sum record layout; the literal 0x10 plays the same part
        /// for Read Single Entries.
        /// </summary>
        private const byte dataIdentifier = 0x00;

        /// <summary>
        /// constructor used for "Read Single Entries" Daily work requests 
        /// </summary>
        /// <param name="slaveId">the slave id</param>
        /// <param name="responseTimeout">the response timeout. if 0 -> no response expected </param>
        /// <param name="dataID">the requested measurement</param>
        /// <param name="tarifStartID">the first date of the date range</param>
        /// <param name="numberOfEntries">the number of requested entries</param>
        public PAC4200DailyWorkCounters(byte slaveId, int responseTimeout, UInt64 dataID, UInt64 tarifStartID, int numberOfEntries)
            : base(slaveId, responseTimeout)
        {
            // The frame holds the function code, the log identifier, 0x10, the low byte of dataID,
            // the start as three big-endian bytes and the low byte of numberOfEntries. Dividing
            // and casting to byte keeps bits 16-23, 8-15 and 0-7, so tarifStartID 0x012345 gives
            // 0x01, 0x23, 0x45; any higher bits are dropped, as is any numberOfEntries above 255.
            byte[] cmd = new byte[8] {
                functionCode, 
                dataLogIdentifier, //data log identifier
                0x10, //data identifier
                (byte)dataID, //data identifier
                (byte)(tarifStartID/(0x01UL << 16)),//most significant byte
                (byte)(tarifStartID/(0x01U << 8)),
                (byte)(tarifStartID%(0x01U << 8)),//least significant byte
                (byte) numberOfEntries
			};

            PduFrame = cmd;
        }

        /// <summary>
        /// constructor used for "Read Sum" Daily work requests 
        /// </summary>
        /// <param name="slaveId">the slave id</param>
        /// <param name="responseTimeout">the response timeout. if 0 -> no response expected </param>
        /// <param name="dataID">the requested measurement</param>
        /// <param name="tarifStartID">the first date of the date range</param>
        /// <param name="tarifEndID">the last date of the date range</param>
        public PAC4200DailyWorkCounters(byte slaveId, int responseTimeout, UInt64 dataID, UInt64 tarifStartID, UInt64 tarifEndID)
            : base(slaveId, responseTimeout)
        {
            // Same layout as the single-entries frame, but with 0x00 as the third byte and the end
            // of the range appended as three more big-endian bytes in place of a count, giving ten
            // bytes; tarifStartID 0x000102 and tarifEndID 0x000110 end the frame with 00 01 02 00
            // 01 10.
            byte[] cmd = new byte[10] {
                functionCode, 
                dataLogIdentifier, //data log identifier
                dataIdentifier, //data identifier
                (byte)dataID, //data identifier
                (byte)(tarifStartID/(0x01UL << 16)),//most significant byte
                (byte)(tarifStartID/(0x01U << 8)),
                (byte)(tarifStartID%(0x01U << 8)),//least significant byte
                (byte)(tarifEndID/(0x01UL << 16)),//most significant byte
                (byte)(tarifEndID/(0x01U << 8)),
                (byte)(tarifEndID%(0x01U << 8))//least significant byte
			};

            PduFrame = cmd;
        }

        /// <summary>
        /// Parse the answer of the daily work counters request
        /// </summary>
        /// <param name="currNetwork">stream with the current incoming connection</param>
        /// <returns>the response</returns>
        public override IModbusResponse Parse(WriteThroughStream currNetwork)
        {
            // Stays the result when GetHeader fails, when the records come back null or when the
            // address check fails; the stream is rewound in all of those cases.
            IModbusResponse response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

            network = currNetwork;

            // Cleared only on an exception reply and on full success; while it is true, the
            // finally block rewinds the stream over every byte this call consumed.
            bool doFinally = true;

            try
            {
                // A fresh 253-byte buffer for each call; every helper writes into it at
                // readPosition.
                buffer = new byte[253];

                byte functionCode_;
                byte exceptionCode_;

                // GetHeader is inherited. Its first out value is compared with the expected codes,
                // and its second is used as the address on a normal reply or as the exception code
                // on an exception reply.
                if (GetHeader(out functionCode_, out exceptionCode_))
                {
                    byte deviceAddress;
                    switch (functionCode_)
                    {
                        case functionCode:// no exception, correct function code, use Slave Address from the response
                            {
                                // Kept for the final check against result[1], the second byte
                                // consumed.
                                deviceAddress = exceptionCode_;
                                break;
                            }
                        // Exception reply: doFinally is cleared so the consumed bytes are not
                        // rewound, and the finally block still clears network before the return
                        // completes.
                        case exceptionCode:// exception response
                            {
                                response = new ModbusResponse(PAC4200DailyWorkCounters.exceptionCode, (ModbusExceptionEnum)exceptionCode_);

                                doFinally = false;

                                return response;
                            }
                        // Any other function code returns a corruption result with doFinally still
                        // true, so the header bytes are rewound.
                        default://not correct function code, don't care about the other fields
                            {
                                response = new ModbusResponse(CallStateEnum.CorruptedDataReceived, null);

                                return response;
                            }
                    }

                    // Reads the payload length and the data identifier; exceptions there, timeouts
                    // included, are rethrown into the catch blocks below.
                    HeaderStructs headerStructs = GetData();

                    // Starts as an empty list, so an identifier other than 0x00 or 0x10 leaves
                    // zero records rather than null and can still produce a finished response.
                    IList<byte[]> records = new List<byte[]>();

                    switch (headerStructs.DataIdentifier)
                    {
                        case dataIdentifier:
                            // Either helper returns null when a record read fails, which leaves
                            // the corruption result in place.
                            records = GetRecordsReadSum(headerStructs.PayLoadLength);
                            break;
                        case 0x10:
                            records = GetRecordsReadSingleEntries(headerStructs.PayLoadLength);
                            break;
                    }

                    // Raw copy of every byte consumed by this call, header included, returned
                    // alongside the decoded records.
                    byte[] result = new byte[readPosition];
                    Array.Copy(buffer, 0, result, 0, readPosition);

                    // Requires decoded records and requires the second consumed byte to equal the
                    // address taken from the header.
                    if (records != null && result[1] == deviceAddress)
                    {
                        response = new ModbusResponseWithData<IList<byte[]>>(CallStateEnum.Finished, (ModbusExceptionEnum)0x00, result, records);
                        doFinally = false;
                    }
                }
            }
            catch (TimeoutException)
            {
                // Timeouts, including those rethrown by Records and GetData, become a Timeout
                // result; doFinally is still true, so the stream is rewound.
                response = new ModbusResponse(CallStateEnum.Timeout, null);
            }
            catch (Exception ex)
            {
                logger.Error("Exception in ReadHoldingRegistersRequest.Parse(): ", ex);

                // Other exceptions are logged and rethrown after the finally block has rewound the
                // stream.
                throw;
            }
            finally
            {
                if (doFinally)
                {
                    // A negative offset equal to the bytes consumed, so the seek returns the
                    // stream to where this call started reading.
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

                // Cleared on every path, so the request keeps no stream reference between calls.
                network = null;
            }

            return response;
        }

        /// <summary>
        /// Carries the two bytes that GetData extracts from the reply.
        /// </summary>
        private struct HeaderStructs
        {
            public byte PayLoadLength { get; set; }

            public byte DataIdentifier { get; set; }
        }

        /// <summary>
        /// Reads the entry count from the reply and splits the payload after a 7-byte offset into
        /// that many records; payLoadLength 47 with 4 entries gives (47 - 7) / 4 = 10 bytes per
        /// record.
        /// </summary>
        private IList<byte[]> GetRecordsReadSingleEntries(byte payLoadLength)
        {
            byte entries = GetNumberOfEntries();
            const byte offset = 7;
            return Records(entries, payLoadLength, offset);
        }

        /// <summary>
        /// Consumes seven bytes, then splits the payload after a 9-byte offset into a fixed ten
        /// records; payLoadLength 49 gives (49 - 9) / 10 = 4 bytes per record.
        /// </summary>
        private IList<byte[]> GetRecordsReadSum(byte payLoadLength)
        {
            SetCurrentReadPosition(7);
            const byte entries = 10;
            const byte offset = 9;
            return Records(entries, payLoadLength, offset);
        }

        private void SetCurrentReadPosition(int seek)
        {
            try
            {
                // Reads rather than seeks: up to seek bytes go into the buffer in one Read call. A
                // short read is not retried, and exceptions are logged and swallowed so parsing
                // goes on.
                int bytesReceived = this.network.Read(this.buffer, this.readPosition, seek);

                if (bytesReceived == 0)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("SetCurrentReadPosition: stream closed.");
                    }
                }
                
                // readPosition grows only by the bytes actually received, which may be fewer than
                // requested or zero.
                this.readPosition += bytesReceived;
            }
            catch (Exception ex)
            {
                logger.Error("unable to seek SetCurrentReadPosition ", ex);
            }
        }

        /// <summary>
        /// Reads entries records of (payLoadLength - offset) / entries bytes each, with integer
        /// division dropping any remainder, and returns each record as its own array.
        /// </summary>
        private IList<byte[]> Records(byte entries, byte payLoadLength, byte offset)
        {
            int k = entries;
            int size = 0;
            List<byte[]> records = new List<byte[]>();
            try
            {
                // With entries 0 the loop never runs, so the division is never reached and an
                // empty list is returned.
                for (; k > 0; k--)
                {
                    // If payLoadLength is smaller than offset, size goes negative, the while loop
                    // is skipped, and allocating temp throws OverflowException, which the catch
                    // turns into null.
                    size = ((payLoadLength - offset) / entries);
                    int bytesReceived = 0;
                    // Loops because Read may return fewer bytes than asked for; a zero return
                    // means the stream ended and aborts with EndOfStreamException.
                    while (bytesReceived < size)
                    {
                        int read = this.network.Read(this.buffer, this.readPosition + bytesReceived, size - bytesReceived);

                        if (read == 0)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("GetValues: stream closed.");
                            }
                            throw new EndOfStreamException("GetValues: stream closed.");
                        }

                        bytesReceived += read;
                    }

                    // The record is copied so that it keeps its bytes apart from the shared
                    // buffer.
                    byte[] temp = new byte[size];
                    Array.Copy(this.buffer, this.readPosition, temp, 0, size);
                    records.Add(temp);
                    this.readPosition = this.readPosition + bytesReceived;
                }
            }
            catch (Exception ex)
            {
                logger.Error("unable to get payloadlength or data identifier ", ex);
                // Timeouts go up to Parse to be reported as Timeout; any other failure, including
                // the end of the stream, yields null and so a corruption result.
                if (ex is TimeoutException) throw;
                return null;
            }
            return records;
        }

        private byte GetNumberOfEntries()
        {
             try
            {
                // A single Read of up to five bytes; the entry count is taken as the last byte
                // received.
                int bytesReceived = this.network.Read(this.buffer, this.readPosition, 5);

                if (bytesReceived == 0)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("GetValues: stream closed.");
                    }
                }
                
                this.readPosition = this.readPosition + bytesReceived;
            }
            catch (Exception ex)
            {
                logger.Error("unable to get payloadlength or data identifier ", ex);
            }
            // If nothing was read, this returns whatever byte already preceded readPosition.
            return this.buffer[this.readPosition-1];
        }

        private HeaderStructs GetData()
        {
            HeaderStructs headerStructs = new HeaderStructs();
            try
            {
                // Requests as many bytes as have already been consumed, storing them from
                // readPosition onward.
                int bytesReceived = this.network.Read(this.buffer, this.readPosition, this.readPosition);

                if (bytesReceived == 0)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("GetValues: stream closed.");
                    }
                }

                // The payload length is the last byte consumed before this read, taken before
                // readPosition advances.
                headerStructs.PayLoadLength = this.buffer[this.readPosition-1];
                this.readPosition = this.readPosition + bytesReceived;
                // The data identifier is the last byte of this read; if nothing arrived, it is the
                // same byte as the payload length.
                headerStructs.DataIdentifier = this.buffer[this.readPosition-1];
            }
            catch (Exception ex)
            {
                logger.Error("unable to get payloadlength or data identifier ", ex);
                // Unlike the other helpers, GetData rethrows its failures.
                throw;
            }
            return headerStructs;
        }
    }
}
