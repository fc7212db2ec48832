/*
 * Frames Modbus responses for a Port in either TCP or serial form, and also answers requests
 * locally with generated demo data. GetResponseInfo sets how long the header of a response is.
 * RxLen parses that header into IncomingPkt and works out how many bytes remain; it then either
 * delivers the frame through CallBack at once or passes the count to ByteReceipt with RxPacket as
 * the next step. RxPacket copies the body into a RawPacket, runs the optional IsValid check and
 * delivers it. GetDemoData builds replies for read, single-write and multi-register-write
 * requests, and keeps writable settings in the instance fields so a later read returns what an
 * earlier write stored. ModbusTCP decides which framing every receive step uses.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO.Ports;
using System.Net.Sockets;

namespace Siemens.Automation.PMC.Comm
{
    /// <summary>
    /// Overrides Port's receive steps and demo responder. IncomingPkt, RxBuffer, Status, CallBack
    /// and its two parameters are not declared here, and they carry the parsed header from RxLen
    /// into RxPacket.
    /// </summary>
    public class ModbusPort : Port
    {
        /// <summary>
        /// When true, responses are parsed with the 9-byte TCP header and no CRC. When false, they
        /// are parsed with the 3-byte serial header and a trailing 2-byte CRC. Every receive step
        /// reads this flag, so it must stay the same from GetResponseInfo through RxPacket for one
        /// frame.
        /// </summary>
        public bool ModbusTCP = false;
        /// <summary>
        /// Register images for the exact 9200 device name in GetDemoData. A function 16 request
        /// writes them and function 3 or 4 reads them back at the same addresses, so demo settings
        /// persist for the life of the port. Fields without an initializer start at zero.
        /// </summary>
        private Int16 PW9200 = 0;
        private Int16 VoltMode9200;
        private Int16 V1Pol9200;
        private Int16 V2Pol9200;
        private Int16 V3Pol9200;
        private Int16 I1Pol9200;
        private Int16 I2Pol9200;
        private Int16 I3Pol9200;
        private Int16 NumDmd9200;
        private Int16 DmdLen9200;
        private Int16 KtOut19200;
        private Int16 KtOut29200;
        private Int16 KtIRDA9200;
        private Int16 Out1Mode9200;
        private Int16 Out2Mode9200;
        private Int16 OutIRDAMode9200;
        private Int16 RTSDelay9200;
        private Int16 DispScroll9200;
        private Int16 DispRefresh9200;

        /// <summary>
        /// Shares register 30003 with PTMult_Shark and fills the low nibble of its second byte, so
        /// only values 0 to 15 survive a write followed by a read.
        /// </summary>
        private byte VoltMode_Shark = 0;
        /// <summary>
        /// Read back at register 4 and replaced by a write to register 4. It is a byte, so only one
        /// byte of the written value is kept.
        /// </summary>
        private byte Options9200 = 0xD;
        /// <summary>
        /// Defaults returned at registers 4001 to 4004 until a function 16 request overwrites them.
        /// </summary>
        private Int16 PTPri9200 = 480;
        private Int16 PTSec9200 = 120;
        private Int16 CTPri9200 = 5000;
        private Int16 CTSec9200 = 5;
        /// <summary>
        /// Writes to 4011 to 4014 keep only the low byte of each value, and reads widen it back to
        /// a short.
        /// </summary>
        private byte VScale9200 = 3;
        private byte AScale9200 = 3;
        private byte ANScale9200 = 3;
        private byte PScale9200 = 3;

        /// <summary>
        /// Packed into the two bytes of register 29999, CTDen_Shark first and CTMult_Shark second.
        /// The read and write cases use the same order, so a write followed by a read returns the
        /// same two bytes.
        /// </summary>
        private byte CTMult_Shark = 1;
        private byte CTDen_Shark = 5;
        /// <summary>
        /// Returned big-endian at 30000 to 30002, and written back from the high and low bytes of
        /// the request.
        /// </summary>
        private UInt16 CTNum_Shark = 100;
        private UInt16 PTNum_Shark = 120;
        private UInt16 PTDen_Shark = 120;
        /// <summary>
        /// Split across register 30003: the low 8 bits go in the first byte and bits 8 to 11 go in
        /// the high nibble of the second byte, so only values up to 4095 round-trip. Example: 513
        /// goes out as 01 and 0x20 plus VoltMode_Shark, and writing those bytes back gives 1 +
        /// (0x20 &lt;&lt; 4) = 513.
        /// </summary>
        private UInt16 PTMult_Shark = 1;

        /// <summary>
        /// Marks the port as Modbus before UpdateName runs, and passes ConnectionType to Port
        /// unchanged.
        /// </summary>
        public ModbusPort(ConnectionTypes ConnectionType) : base(ConnectionType)
        {
            PortType = PortTypes.Modbus;
            UpdateName();
        }

  
        /// <summary>
        /// Chooses the first receive step for a packet. A response gets the header length to read
        /// next and State_RxLen, so that RxLen parses it; anything else gets State_Unknown and zero
        /// bytes. Only Pkt.Response is read.
        /// </summary>
        public override void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RS)
        {
            if (Pkt.Response)
            {
                RS = RcvState.State_RxLen;
                if (ModbusTCP)
                {
                    // Nine bytes hold the TCP header (transaction ID, protocol ID, length, unit),
                    // the function byte and the byte after it. That last byte is the byte count
                    // for reads or the code for exceptions.
                    nRcvLen = 9;
                }
                else
                {
                    // Address, function and byte count; RxLen derives the rest of the frame from
                    // the byte count.
                    nRcvLen = 3;
                }
            }
            else
            {
                RS = RcvState.State_Unknown;
                nRcvLen = 0;
            }
        }

        /// <summary>
        /// Runs once the header asked for by GetResponseInfo has arrived. It fills IncomingPkt from
        /// RxBuffer and computes rcvLenExpected, the number of bytes still to read. Three TCP cases
        /// end the frame here through CallBack: an exception, a bad length and a frame with no
        /// body. Every other case asks ByteReceipt for the rest of the frame.
        /// </summary>
        public override void RxLen(uint Err, uint numBytes)
        {
            int rcvLenExpected;
            StringBuilder sB;
            sB = new StringBuilder(String.Format("ModbusPort.RxLen: {0} bytes Addr {1:X2} MsgT {2:X2} Len {3:X2}", numBytes, RxBuffer[0], RxBuffer[1], RxBuffer[2]));
            LogWriteEntry(Port.LogLevel.DEBUG, sB.ToString()+"  Err = " + Err, EventLogEntryType.Information);
            // A nonzero Err is only counted here; the header is still parsed and Err travels on
            // with the packet.
            if (Err != 0)
            {
                Status.DataErrorCount++;
            }
            if (ModbusTCP)
            {
                // Bytes 0-1 hold the transaction ID and bytes 4-5 the length, both big-endian;
                // bytes 2-3 are skipped. Example: 00 07 in bytes 4-5 gives Len 7.
                IncomingPkt.TransactionID = (UInt16)(RxBuffer[0] * 256 + RxBuffer[1]);
                IncomingPkt.Len = (Int16)(RxBuffer[4] * 256 + RxBuffer[5]);
                IncomingPkt.Sync = RxBuffer[6];
                IncomingPkt.MsgT = RxBuffer[7];
                IncomingPkt.DevT = RxBuffer[8];
                // Len counts the unit byte and everything after it, and three of those bytes
                // (unit, function, next byte) are already in the 9-byte header. Example: a read of
                // two registers has Len 7, made of unit, function, count and 4 data bytes, which
                // leaves 4 bytes to read. A Len below 3 makes the result negative, and the range
                // check below catches that.
                rcvLenExpected = IncomingPkt.Len - 3;
            }
            else
            {
                // Serial header order is address, function, then byte count; the address is kept
                // in Sync.
                IncomingPkt.Sync = RxBuffer[0];
                IncomingPkt.MsgT = RxBuffer[1];
                IncomingPkt.Len = RxBuffer[2];
                // Len is the byte count, and the data plus 2 CRC bytes are still to come. Example:
                // a byte count of 4 leaves 6 bytes.
                rcvLenExpected = IncomingPkt.Len + 2;
            }
            // Bit 7 of the function byte marks an exception reply; the function code is kept with
            // that bit set.
            if ((IncomingPkt.MsgT & 0x80) != 0)
            {
                if (ModbusTCP)
                {
                    // In TCP the exception code already sits in the header as DevT, so the reply
                    // is delivered now with an all-zero data array and no further reads. Err is
                    // passed through unchanged, so the caller recognises the exception by MsgT.
                    RawPacket Pkt = new RawPacket();
                    byte[] sendData = new byte[0];
                    Status.DataErrorCount++;
                    LogWriteEntry(Port.LogLevel.DEBUG, "Modbus TCP exception code " + IncomingPkt.MsgT + " received", EventLogEntryType.Error);
                    Pkt.Data = new byte[267];
                    
                    SetT(Config.Ta, 1);
                    Pkt.TransactionID = IncomingPkt.TransactionID;
                    Pkt.DevT = IncomingPkt.DevT;
                    Pkt.MsgT = IncomingPkt.MsgT;
                    CallBack(Pkt, Err, CallBackParm, CallBackParm2, sendData);
                    return;
                }
                else
                {
                    // In serial form the third header byte was the exception code, so only the 2
                    // CRC bytes remain.
                    rcvLenExpected = 2;
                }
            }
            else if (!ModbusTCP)
            {
                // Only reads (2, 3 and 4) keep the length taken from the byte count. Every other
                // serial function is taken to echo a fixed 5 more bytes after the 3-byte header,
                // which means 8 bytes in all.
                switch (IncomingPkt.MsgT)
                {
                    case 2:
                    case 3:
                    case 4:
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    default:
                        rcvLenExpected = 5;
                        break;
                }
            }
            
            // Checks the TCP length before any further read is requested. A negative remaining
            // count, or a Len above 267 (the size of every RawPacket.Data built here), ends the
            // frame with Err 3 and an empty packet.
            if (ModbusTCP && (rcvLenExpected < 0 || IncomingPkt.Len > 267))
            {
                RawPacket Pkt = new RawPacket();
                byte[] sendData = new byte[0];
                Status.DataErrorCount++;
                LogWriteEntry(Port.LogLevel.DEBUG, "Modbus TCP length " + IncomingPkt.Len + " out of range", EventLogEntryType.Error);
                Pkt.Data = new byte[267];
                Err = 0x3; // Invalid Packet
                SetT(Config.Ta, 1);
                Pkt.TransactionID = IncomingPkt.TransactionID;
                Pkt.DevT = IncomingPkt.DevT;
                Pkt.MsgT = IncomingPkt.MsgT;
                CallBack(Pkt, Err, CallBackParm, CallBackParm2, sendData);
                return;
            }

            // A TCP Len of exactly 3 means the header held the whole frame, so it is delivered
            // without another read.
            if (ModbusTCP && (rcvLenExpected == 0))
            {
                // The protocol ID bytes are not kept, so the log prints 00 00 in their place.
                sB = new StringBuilder("ModbusPort.RxPacket: Err=" + Err + " numBytes=9: ");
                sB.AppendFormat("{0:X2} {1:X2} 00 00 {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}", IncomingPkt.TransactionID / 256, IncomingPkt.TransactionID % 256, IncomingPkt.Len / 256, IncomingPkt.Len % 256, IncomingPkt.Sync, IncomingPkt.MsgT, IncomingPkt.DevT);
                LogWriteEntry(LogLevel.INFO, sB.ToString(), EventLogEntryType.Information);
                Status.RxPacketCount++;

                RawPacket P;
                SetT(Config.Ta, 1);
                P = new RawPacket();
                P.Data = new byte[267];
                P.TransactionID = IncomingPkt.TransactionID;
                // The packet carries the header fields unchanged, so the caller can match
                // TransactionID against its request.
                P.Len = IncomingPkt.Len;
                P.Sync = IncomingPkt.Sync;
                P.MsgT = IncomingPkt.MsgT;
                P.DevT = IncomingPkt.DevT;
                // The byte after the function byte, already parsed as DevT, is also placed in
                // Data[0] as the only data byte.
                P.Data[0] = RxBuffer[8];
                byte[] sendData = new byte[0];
                CallBack(P, Err, CallBackParm, CallBackParm2, sendData);
            }
            else
            {
                // Requests the remaining bytes. When they arrive, RxPacket runs and reads the
                // header fields that are still held in IncomingPkt.
                ByteReceipt(rcvLenExpected, RcvState.State_RxPacket);
            }
        }

        /// <summary>
        /// Last receive step. It builds a RawPacket from IncomingPkt and the body bytes, logs them,
        /// runs the optional IsValid check and ends with exactly one CallBack. This happens even
        /// when Err is nonzero, in which case the packet keeps its default fields and zeroed data.
        /// </summary>
        public override void RxPacket(uint Err, uint numBytes)
        {
            StringBuilder sB;
            byte[] sendData;
            sB = new StringBuilder("ModbusPort.RxPacket: Err=" + Err + " numBytes=" + numBytes + ": ");
            RawPacket P;
            P = new RawPacket();
            // 267 matches the TCP length ceiling in RxLen, and the copy below is clamped to this
            // size.
            P.Data = new byte[267];

            // On a receive error nothing is copied, and only the log and the error counter record
            // the failure.
            if (Err != 0)
            {
                LogWriteEntry(LogLevel.INFO, sB.ToString(), EventLogEntryType.Information);
                Status.DataErrorCount++;
            }
            else
            {

                // The header values come from IncomingPkt, which RxLen filled for this same frame.
                P.Sync = IncomingPkt.Sync;
                P.MsgT = IncomingPkt.MsgT;
                P.Len = IncomingPkt.Len;
                if (ModbusTCP)
                {
                    P.TransactionID = IncomingPkt.TransactionID;
                    // Only the TCP header carries these two fields, so serial packets do not set
                    // them here.
                    P.DevT = IncomingPkt.DevT;
                }
                int i;
                // i is the number of body bytes copied from the start of RxBuffer. Serial reads
                // copy the byte count plus 2 CRC bytes, other serial functions copy the fixed 5
                // bytes that RxLen asked for, and TCP copies Len bytes for every function.
                switch (P.MsgT)
                {
                    case 0x02:
                    case 3:
                    case 4:
                        if (ModbusTCP)
                        {
                            i = P.Len;
                        }
                        else
                        {
                            // Example: a serial byte count of 4 copies 6 bytes, four data bytes
                            // followed by the low and high CRC bytes.
                            i = P.Len + 2;
                        }
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    default:
                        if (ModbusTCP)
                        {
                            i = P.Len;
                        }
                        else
                        {
                            i = 5;
                        }
                        break;
                }

                // Keeps the copy inside Data, so a length above 267 cannot run past the array.
                if (i > P.Data.Length)
                {
                    i = P.Data.Length;
                }

                for (int j = 0; j < i; j++)
                {
                    P.Data[j] = RxBuffer[j];
                }

                // TCP logs the rebuilt header, serial logs the three header bytes, and both then
                // log the i copied bytes.
                if (ModbusTCP)
                {
                    sB.AppendFormat("{0:X2} {1:X2} 00 00 {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} - ", IncomingPkt.TransactionID / 256, IncomingPkt.TransactionID % 256, IncomingPkt.Len / 256, IncomingPkt.Len % 256, IncomingPkt.Sync, IncomingPkt.MsgT, IncomingPkt.DevT);
                }
                else
                {
                    sB.AppendFormat("{0:X2} {1:X2} {2:X2} ", IncomingPkt.Sync, IncomingPkt.MsgT, IncomingPkt.Len);
                }
                for (int j = 0; j < i; j++)
                {
                    sB.AppendFormat("{0:X2} ", P.Data[j]);
                }
                LogWriteEntry(LogLevel.INFO, sB.ToString(), EventLogEntryType.Information);
                // IsValid is optional. When it is set and rejects the packet, Err becomes 3 and
                // the packet is still delivered with that error.
                if (IsValid != null)
                {
                    if (!IsValid(P))
                    {
                        Status.DataErrorCount++;
                        Err = 0x3; // Invalid Packet
                        LogWriteEntry(LogLevel.DEBUG, "Modbus protocol error (e.g. checksum)", EventLogEntryType.Error);
                    }
                }
            }
            // Counted on every delivery, including failed ones.
            Status.RxPacketCount++;
            sendData = new byte[0];
            SetT(Config.Ta, 1);
            CallBack(P, Err, CallBackParm, CallBackParm2, sendData);
        }

        /// <summary>
        /// Builds a reply in place in P from the request bytes in P.Data, choosing values by
        /// function code and DeviceTypeName. Reads (3, 4) fill register values and then a CRC.
        /// Single writes (5, 6, 8) shift the request into echo form, and multi-register writes (16)
        /// store the values in the instance fields and then shift the same way. Other function
        /// codes leave P.Data as it was.
        /// </summary>
        protected override void GetDemoData(ref RawPacket P, int DType, string DeviceTypeName)
        {
            // Sampled once so that every register in one reply is built from the same tick value.
            int tickCnt = Environment.TickCount;
            int nData;
            int nReg;
            // Header fields are taken before the loop overwrites P.Data from index 0. Reads then
            // replace Len. The write cases keep request byte 2 as Len, and with the five shifted
            // bytes that makes the 8-byte echo that RxLen expects for non-read functions.
            P.Sync = P.Data[0];
            P.MsgT = P.Data[1];
            P.Len = P.Data[2];
            switch (P.Data[1])
            {
                case 3:
                case 4:
                    int addr;
                    // Start address and count are copied into locals now, because the register
                    // loop writes over bytes 2 to 5. Example: 00 63 00 04 asks for 4 registers
                    // starting at 99.
                    addr = P.Data[2] * 256 + P.Data[3];
                    nReg = P.Data[4] * 256 + P.Data[5];
                    // Two bytes per register, so 4 registers give Len 8.
                    P.Len = (byte)(nReg * 2);
                    // nData counts registers from addr, and the value bytes for register nData
                    // start at 2 * nData in P.Data. At most 120 registers are filled.
                    for (nData = 0; (nData < nReg && nData < 120); nData++)
                    {
                        // The exact name 9200 gets one short per register. Addresses without a
                        // case, and the cases that only break, leave whatever bytes P.Data already
                        // held at that position.
                        if (DeviceTypeName == "9200")
                        {
                            switch (addr + nData)
                            {
                                case 147:   //39348
                                case 148:
                                case 149:
                                case 150:
                                case 151:
                                case 152:
                                case 4023:
                                case 4024:
                                case 4025:  
                                    break;
                                case 99:    //40100
                                    // Each live value is a base plus the tick count modulo a small
                                    // number. With a non-negative tick count, 474 + tickCnt % 7
                                    // stays between 474 and 480, and values change between polls.
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(474 + tickCnt % 7));
                                    break;
                                case 100:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(471 + tickCnt % 9));
                                    break;
                                case 101:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(473 + tickCnt % 9));
                                    break;
                                case 102:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(475 + tickCnt % 4));
                                    break;
                                case 103:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(269 + tickCnt % 7));
                                    break;
                                case 104:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(266 + tickCnt % 9));
                                    break;
                                case 105:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(268 + tickCnt % 9));
                                    break;
                                case 106:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(270 + tickCnt % 4));
                                    break;
                                case 107:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(45 + tickCnt % 7));
                                    break;
                                case 108:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(36 + tickCnt % 17));
                                    break;
                                case 109:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(31 + tickCnt % 21));
                                    break;
                                case 110:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(37 + tickCnt % 15));
                                    break;
                                case 111:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(32 + tickCnt % 5));
                                    break;
                                case 112:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(43 + tickCnt % 5));
                                    break;
                                case 113:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(4 + tickCnt % 7));
                                    break;
                                case 114:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(60 * 100));   //A
                                    break;
                                case 115:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)((95 + tickCnt % 5) * 100));   //A
                                    break;
                                case 116:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)((95 + tickCnt % 5) * 100));   //A
                                    break;
                                case 117:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)((95 + tickCnt % 5) * 100));   //A
                                    break;
                                case 118:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)((95 + tickCnt % 5) * 100));   //A
                                    break;
                                case 119:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(16 + tickCnt % 5));   //MWh
                                    break;
                                case 120:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(2 + tickCnt % 5));   //MWh
                                    break;
                                case 121:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(19 + tickCnt % 5));      //MWh
                                    break;
                                case 122:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(16 + tickCnt % 5));      //MWh
                                    break;
                                case 123:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(16 + tickCnt % 5));      //MWh
                                    break;
                                case 124:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(171 + tickCnt % 5));      //MVARh
                                    break;
                                case 125:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(1 + tickCnt % 5));      //MVARh
                                    break;
                                case 126:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(2 + tickCnt % 5));      //MVARh
                                    break;
                                case 127:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(2 + tickCnt % 5));      //MVARh
                                    break;
                                case 128:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(16 + tickCnt % 15));    //MVAh
                                    break;
                                case 129:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(16 + tickCnt % 15));    //MVAh
                                    break;
                                case 130:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(17 + tickCnt % 15));    //MVAh
                                    break;
                                case 131:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(16 + tickCnt % 15));    //MVAh
                                    break;
                                case 132:
                                    // tickCnt % 1 is always zero, so this register always reads
                                    // 21.
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(21 + tickCnt % 1));         
                                    break;
                                case 133:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(21 + tickCnt % 5));        
                                    break;
                                case 134:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(17 + tickCnt % 5));             
                                    break;
                                case 135:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(29));
                                    break;
                                case 136:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(23));
                                    break;
                                case 137:
                                    // Registers 137 and 138 split one counter into low and high
                                    // 16-bit words. Example: tickCnt 100000 gives 200000, so 3392
                                    // and 3.
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2 % 65536));     //MWh       EVT_MWH
                                    break;
                                case 138:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2 / 65536));     //MWh       EVT_MWH
                                    break;
                                case 139:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)0);     //EVT_MVARH
                                    break;
                                case 140:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));      //EVT_MVARH
                                    break;
                                case 141:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_MVAH
                                    break;
                                case 142:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));      //EVT_MVAH
                                    break;
                                case 143:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));      //EV_AH
                                    break;
                                case 144:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));      //EV_AH
                                    break;
                                case 145:
                                    // Same split with an offset of 1234: tickCnt 100000 gives
                                    // 201234, so 4626 and 3.
                                    SetShortSwap(ref P.Data, 2 * nData, (short)((tickCnt * 2 + 1234) % 65536));     //WH   EV_WH
                                    break;
                                case 146:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)((tickCnt * 2 + 1234) / 65536));     //WH   EV_WH
                                    break;
                                case 153:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(32 + tickCnt % 5));   //Hz
                                    break;
                                case 154:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(32 + tickCnt % 5));   //Hz
                                    break;
                                case 155:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(32 + tickCnt % 5));   //Hz
                                    break;
                                case 156:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(43));      //Hz
                                    break;
                                case 157:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(43));      //Hz
                                    break;
                                case 158:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(43));      //Hz
                                    break;
                                case 159:
                                    // The doubled tick count is divided by 3 before the split.
                                    // Example: tickCnt 99000 gives 66000, so 464 and 1; the next
                                    // four registers repeat the same pair.
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2/3 % 65536));     //EVT_HQ
                                    break;
                                case 160:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2/3 / 65536));     //EVT_HQ
                                    break;
                                case 161:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2 / 3 % 65536));     //EVT_HD
                                    break;
                                case 162:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2 / 3 / 65536));     //EVT_HD
                                    break;
                                case 163:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2 / 3 % 65536));     //EVT_ASIGM
                                    break;
                                case 164:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(tickCnt * 2 / 3 / 65536));     //EVT_ASIGM
                                    break;
                                case 165:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_LV
                                    break;
                                case 166:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_LV
                                    break;
                                case 167:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_SEC
                                    break;
                                case 168:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_SEC
                                    break;
                                case 169:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_MIN
                                    break;
                                case 170:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //EVT_MIN
                                    break;
                                // Registers 4 and 5 come before the live block, and register 4
                                // returns the byte held in Options9200.
                                case 4:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(Options9200));     //Options
                                    break;
                                case 5:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(0));     //Options2
                                    break;
                                case 3999:  //define addr=43999
                                    // From here to 4028, each register returns the field that
                                    // function 16 writes at the same address, so demo settings
                                    // read back as written.
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(PW9200));  
                                    break;
                                case 4000:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(VoltMode9200));  
                                    break;
                                case 4001:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(PTPri9200));  
                                    break;
                                case 4002:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(PTSec9200));  
                                    break;
                                case 4003:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(CTPri9200));  
                                    break;
                                case 4004:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(CTSec9200));  
                                    break;
                                case 4005:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(V1Pol9200));  
                                    break;
                                case 4006:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(V2Pol9200));  
                                    break;
                                case 4007:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(V3Pol9200));  
                                    break;
                                case 4008:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(I1Pol9200));  
                                    break;
                                case 4009:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(I2Pol9200));  
                                    break;
                                case 4010:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(I3Pol9200));  
                                    break;
                                case 4011:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(VScale9200));  
                                    break;
                                case 4012:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(AScale9200));  
                                    break;
                                case 4013:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(ANScale9200));  
                                    break;
                                case 4014:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(PScale9200));  
                                    break;
                                case 4015:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(NumDmd9200));  
                                    break;
                                case 4016:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(DmdLen9200));  
                                    break;
                                case 4017:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(KtOut19200));  
                                    break;
                                case 4018:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(KtOut29200));  
                                    break;
                                case 4019:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(KtIRDA9200));  
                                    break;
                                case 4020:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(Out1Mode9200));  
                                    break;
                                case 4021:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(Out2Mode9200));  
                                    break;
                                case 4022:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(OutIRDAMode9200));  
                                    break;
                                case 4026:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(RTSDelay9200));  
                                    break;
                                case 4027:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(DispScroll9200));  
                                    break;
                                case 4028:
                                    SetShortSwap(ref P.Data, 2 * nData, (short)(DispRefresh9200));  
                                    break;
                            }
                        }
                        else if (DeviceTypeName.StartsWith("Shark"))
                        {
                            // This prefix branch writes SetFloatSwap values at addresses that step
                            // by two: 999 to 1027, 1099 to 1115 and 2005 to 2017. The register
                            // between each pair has no case.
                            switch (addr + nData)
                            {
                                case 999:
                                    SetFloatSwap(ref P.Data, 2 * nData, 477 + tickCnt % 7);
                                    break;
                                case 1001:
                                    SetFloatSwap(ref P.Data, 2 * nData, 477 + tickCnt % 9);
                                    break;
                                case 1003:
                                    SetFloatSwap(ref P.Data, 2 * nData, 477 + tickCnt % 9);
                                    break;
                                case 1005:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(274 + tickCnt % 7));
                                    break;
                                case 1007:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(274 + tickCnt % 9));
                                    break;
                                case 1009:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(274 + tickCnt % 9));
                                    break;
                                case 1011:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(1345 + tickCnt % 7));
                                    break;
                                case 1013:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(1316 + tickCnt % 17));
                                    break;
                                case 1015:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(1321 + tickCnt % 21));
                                    break;
                                case 1027:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(34 + tickCnt % 7));
                                    break;
                                case 1025:
                                    // tickCnt / 100 % 2 is 0 or 1, so the value alternates between
                                    // 59.99 and 60.00 every 100 ticks.
                                    SetFloatSwap(ref P.Data, 2 * nData, (float)(59.99 + tickCnt / 100 % 2 / 100.0));   
                                    break;
                                case 1023:
                                    // Example: tickCnt % 5 of 3 gives 98 / 100 = 0.98.
                                    SetFloatSwap(ref P.Data, 2 * nData, (float)((95.0 + tickCnt % 5) / 100.0));    //f
                                    break;
                                case 1017:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(632 + tickCnt % 15));               // PF A_PF
                                    break;
                                case 1019:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(21 + tickCnt % 5));                 // PF B_PF
                                    break;
                                case 1021:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(647 + tickCnt % 15));                // PF C_PF
                                    break;



                                case 2005:
                                    SetFloatSwap(ref P.Data, 2 * nData, 662);                // EVT_MWH_P
                                    break;
                                case 2007:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(37));
                                    break;
                                case 2009:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(0));
                                    break;
                                case 2011:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(0));
                                    break;
                                case 2013:
                                    SetFloatSwap(ref P.Data, 2 * nData, (short)(687));
                                    break;
                                case 2015:
                                    SetFloatSwap(ref P.Data, 2 * nData, (float)(.97));
                                    break;
                                case 2017:
                                    SetFloatSwap(ref P.Data, 2 * nData, (float)(.97));
                                    break;


                                case 1099:
                                    // The sum is integer arithmetic before it becomes a float.
                                    // Example: tickCnt 123456 gives 1234 + 23456 = 24690.
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_A_VAh
                                    break;
                                case 1101:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_B_VAh
                                    break;
                                case 1103:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_C_VAh
                                    break;
                                case 1105:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_A_VAh(+)
                                    break;
                                case 1107:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_B_VAh(+)
                                    break;
                                case 1109:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       //  VAh Var_C_VAh(+)
                                    break;
                                case 1111:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_A_VAh(-)
                                    break;
                                case 1113:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_B_VAh(-)
                                    break;
                                case 1115:
                                    SetFloatSwap(ref P.Data, 2 * nData, tickCnt / 100 + tickCnt % 50000);       // VAh Var_C_VAh(-)
                                    break;



                                // Registers 29999 to 30003 return the settings fields that the
                                // function 16 cases with the same addresses write.
                                case 29999:
                                    // Two bytes are set directly, CTDen_Shark first and
                                    // CTMult_Shark second, which is the order the write case reads
                                    // them.
                                    P.Data[2 * nData+1] = CTMult_Shark;
                                    P.Data[2 * nData] = CTDen_Shark;
                                    break;
                                case 30000:
                                    SetUShortSwap(ref P.Data, 2 * nData, CTNum_Shark);
                                    break;
                                case 30001:
                                    SetUShortSwap(ref P.Data, 2 * nData, PTNum_Shark);
                                    break;
                                case 30002:
                                    SetUShortSwap(ref P.Data, 2 * nData, PTDen_Shark);
                                    break;
                                case 30003:
                                    P.Data[2 * nData] = (byte)(PTMult_Shark % 256);
                                    // The high nibble of the second byte carries PTMult_Shark/256.
                                    // The write handler at case 30003 below undoes this
                                    // packing.
                                    P.Data[2 * nData + 1] = (byte)((PTMult_Shark / 256 << 4) + VoltMode_Shark);
                                    break;
                            }
                        }
                        else if (DeviceTypeName.StartsWith("Nexus"))
                        {
                            // This prefix branch uses SetIntSwap at odd addresses from 179 to 227.
                            // The values up to 201 are scaled by 65536, a fixed-point form with 16
                            // fraction bits, while 203 to 227 are passed as plain integers.
                            switch (addr + nData)
                            {
                                case 179:
                                    // Example: tickCnt % 11000 of 2500 gives 477.5, which is sent
                                    // as 477.5 * 65536 = 31293440.
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((475f + (tickCnt % 11000) / 1000f) * 65536f));   //Freq
                                    break;
                                case 181:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((475f + (tickCnt % 11000) / 1000f) * 65536f));   //Freq2
                                    break;
                                case 183:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((475f + (tickCnt % 11000) / 1000f) * 65536f));   //Freq3
                                    break;
                                case 185:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((71 + tickCnt % 5) * 65536.0));   //PFa
                                    break;
                                case 187:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((1345f + (tickCnt % 2100) / 100f) * 65536f));   //UV_A
                                    break;
                                case 189:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((1316f + (tickCnt % 1700) / 100f) * 65536f));   //UV_B
                                    break;
                                case 191:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((1321f + (tickCnt % 700) / 100f) * 65536f));   //UV_C
                                    break;
                                case 193:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((37 + tickCnt % 3) * 65536.0));   //degC
                                    break;
                                case 195:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((41 + tickCnt % 2) * 65536.0));   //NoneSpecified
                                    break;
                                case 197:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((274f + (tickCnt % 800) / 100f) * 65536f));   //PhA
                                    break;
                                case 199:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((274f + (tickCnt % 800) / 100f) * 65536f));   //PhB
                                    break;
                                case 201:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)((274f + (tickCnt % 800) / 100f) * 65536f));   //PhC
                                    break;
                                case 203:
                                    // The remainder is divided by 3 in integer arithmetic and then
                                    // by 100.0, and the int cast drops the fraction. Example:
                                    // tickCnt % 1500 of 900 gives 645 + 3.00 = 648.
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(645.0 + (tickCnt % 1500) / 3 / 100.0));   //I_A
                                    break;
                                case 205:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(647.0 + (tickCnt % 1500) / 3 / 100.0));   //I_B
                                    break;
                                case 207:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(646.0 + (tickCnt % 1500) / 3 / 100.0));   //I_C
                                    break;
                                case 209:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(647.0 + (tickCnt % 1500) / 100.0));   //I_N
                                    break;
                                case 211:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(22.0 + (tickCnt % 500) / 3 / 100.0));   //MW_A
                                    break;
                                case 213:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(21.0 + (tickCnt % 500) / 3 / 100.0));   //MW_B
                                    break;
                                case 215:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(20.0 + (tickCnt % 600) / 3 / 100.0));   //MW_C
                                    break;
                                case 217:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(21.0 + (tickCnt % 500) / 100.0));   //MW
                                    break;
                                case 219:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(632.0 + (tickCnt % 1500) / 3 / 100.0));   //MVA_A
                                    break;
                                case 221:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(632.0 + (tickCnt % 1500) / 3 / 100.0));   //MVA_B
                                    break;
                                case 223:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(632.0 + (tickCnt % 1500) / 3 / 100.0));   //MVA_C
                                    break;
                                case 225:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(632.0 + (tickCnt % 1500) / 100.0));   //MVA
                                    break;
                                case 227:
                                    SetIntSwap(ref P.Data, 2 * nData, (int)(59.99 + tickCnt / 100 % 2 / 100.0));   //Pref
                                    break;
                                
                            }
                        }
                        else if (DeviceTypeName == "3720")
                        {
                            // Writes the same 4-byte big-endian value at 4 * nData for each
                            // register counted. Example: tickCnt % 100 of 55 gives 12400, which is
                            // bytes 00 00 30 70.
                            P.Data[4 * nData] = (byte)((12345 + tickCnt % 100) / 0x1000000);
                            P.Data[4 * nData + 1] = (byte)((12345 + tickCnt % 100) / 0x10000 % 0x100);
                            P.Data[4 * nData + 2] = (byte)((12345 + tickCnt % 100) / 0x100 % 0x100);
                            P.Data[4 * nData + 3] = (byte)((12345 + tickCnt % 100) % 0x100);
                            
                        }
                        else
                        {
                            // Any other device name gets the address plus nData plus tickCnt %
                            // 100, big-endian. Example: addr 10, nData 2 and remainder 7 give 19,
                            // which is bytes 00 13.
                            P.Data[2 * nData] = (byte)((addr + nData + tickCnt % 100) / 256);
                            P.Data[2 * nData + 1] = (byte)((addr + nData + tickCnt % 100) % 256);
                        }
                    }

                    // Checksum (for normal_Modbus)
                    ValidPacket vPkt = new ValidPacket();
                    // The CRC input is rebuilt as address, function, byte count and up to 250 data
                    // bytes in a 255-byte buffer.
                    vPkt.Byte = new byte[255];
                    vPkt.Byte[0] = P.Sync;
                    vPkt.Byte[1] = P.MsgT;
                    vPkt.Byte[2] = (byte)(P.Len);
                    for (int i = 0; i < P.Len && i < 250; i++)
                    {
                        vPkt.Byte[3 + i] = P.Data[i];
                    }
                    ModbusProtocol mPort = new ModbusProtocol(this);
                    // Crc16 covers the 3 header bytes plus Len data bytes. The result is stored
                    // low byte first, directly after the 2 * nReg data bytes. Example: 4 registers
                    // give an 11-byte input, with the CRC at Data[8] and Data[9].
                    UInt16 crc16 = mPort.Crc16(vPkt.Byte,3 + P.Len);
                    P.Data[2 * nReg] = (byte)(crc16 % 0x100);
                    P.Data[2 * nReg + 1] = (byte)(crc16 / 0x100);

                    break;

                case 5:
                case 6:
                case 8:
                    // For single writes the reply is an echo: Len already holds request byte 2,
                    // and bytes 3 to 7 move down to 0 to 4. That gives the five bytes RxPacket
                    // copies for these functions. Function 7 is not listed here and leaves the
                    // request bytes in place.
                    P.Data[0] = P.Data[3];
                    P.Data[1] = P.Data[4];
                    P.Data[2] = P.Data[5];
                    P.Data[3] = P.Data[6];
                    P.Data[4] = P.Data[7];
                    break;

                case 16:
                    // Start address and count for the multi-register write. The values start at
                    // byte 7, two bytes each, high byte first.
                    int addr16 = P.Data[2] * 256 + P.Data[3];
                    int nReg16 = P.Data[4] * 256 + P.Data[5];
                    // Each register nData takes its value from byte 7 + 2 * nData as the high byte
                    // and byte 8 + 2 * nData as the low byte. Example: bytes 01 E0 give 480. At
                    // most 120 registers are stored.
                    for (nData = 0; (nData < nReg16 && nData < 120); nData++)
                    {
                        if (DeviceTypeName == "9200")
                        {
                            switch (addr16 + nData)
                            {
                                // These three addresses accept nothing, in step with the read
                                // side, which also skips them.
                                case 4023:
                                case 4024:
                                case 4025:  
                                    break;
                                case 4:
                                    // Takes the byte at index 8, the low byte of the first value
                                    // in the request, whatever nData is.
                                    Options9200 = P.Data[8];  
                                    break;
                                case 3999:  //define addr=43999
                                    PW9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4000:
                                    VoltMode9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4001:
                                    PTPri9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4002:
                                    PTSec9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4003:
                                    CTPri9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4004:
                                    CTSec9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4005:
                                    V1Pol9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4006:
                                    V2Pol9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4007:
                                    V3Pol9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4008:
                                    I1Pol9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4009:
                                    I2Pol9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4010:
                                    I3Pol9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4011:
                                    // Only the low byte is kept, because the scale fields are
                                    // bytes.
                                    VScale9200 = (byte)(P.Data[8 + 2 * nData]);  
                                    break;
                                case 4012:
                                    AScale9200 = (byte)(P.Data[8 + 2 * nData]);  
                                    break;
                                case 4013:
                                    ANScale9200 = (byte)(P.Data[8 + 2 * nData]);  
                                    break;
                                case 4014:
                                    PScale9200 = (byte)(P.Data[8 + 2 * nData]);  
                                    break;
                                case 4015:
                                    NumDmd9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4016:
                                    DmdLen9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4017:
                                    KtOut19200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4018:
                                    KtOut29200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4019:
                                    KtIRDA9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4020:
                                    Out1Mode9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4021:
                                    Out2Mode9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4022:
                                    OutIRDAMode9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4026:
                                    RTSDelay9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4027:
                                    DispScroll9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                                case 4028:
                                    DispRefresh9200 = (short)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);  
                                    break;
                            }
                        }
                        else if (DeviceTypeName.StartsWith("Shark"))
                        {
                            // Writes to 29999 through 30003 update the fields that the read side
                            // returns.
                            switch (addr16 + nData)
                            {

                                case 29999:
                                    // The first byte of the value goes to CTDen_Shark and the
                                    // second to CTMult_Shark, in the same order the read case
                                    // writes them.
                                    CTMult_Shark = (byte)(P.Data[7 + 2 * nData + 1]);
                                    CTDen_Shark = (byte)(P.Data[7 + 2 * nData]);
                                    break;
                                case 30000:
                                    CTNum_Shark = (UInt16)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);
                                    break;
                                case 30001:
                                    PTNum_Shark = (UInt16)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);
                                    break;
                                case 30002:
                                    PTDen_Shark = (UInt16)(P.Data[8 + 2 * nData] + P.Data[7 + 2 * nData] * 256);
                                    break;
                                case 30003:
                                    // The high nibble of the second byte is shifted on its own before it is added.
                                    PTMult_Shark = (UInt16)(P.Data[7 + 2 * nData] + ((P.Data[8 + 2 * nData] & 0xF0) << 4));
                                    VoltMode_Shark = (byte)(P.Data[8 + 2 * nData] & 0x0F);
                                    break;
                            }
                        }
                    }

                    // After storing, the request shifts into the same five-byte form as the
                    // single-write cases, and P.Len still holds request byte 2.
                    P.Data[0] = P.Data[3];
                    P.Data[1] = P.Data[4];
                    P.Data[2] = P.Data[5];
                    P.Data[3] = P.Data[6];
                    P.Data[4] = P.Data[7];
                    break;
            }
        }
    }
}
