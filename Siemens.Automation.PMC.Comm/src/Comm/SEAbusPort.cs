/*
 * Runs a receive state machine for a bus protocol whose replies carry a four-byte header (sync,
 * device type, message type, length byte), sometimes preceded by two preamble bytes.
 * GetResponseInfo sets how many bytes the first read takes and which state handles it. RxLen, or
 * Rx4720Len for follow-on packets, checks the sync byte, finds the header even when preamble bytes
 * are missing, and asks for length plus one more bytes. RxPacket or Rx4720Packet copies those
 * bytes into a RawPacket, collects multi-packet frames for device types 0xf5 and 0xac in the
 * shared PktFrame buffer, and hands packet and frame to CallBack. RxAckNack checks a 14-byte
 * acknowledgement instead. The preamble fields carry results from each length state to its packet
 * state, so a length state must always run first.
 */
using System;

namespace Siemens.Automation.PMC.Comm
{

	// **************************************************************************
	// SEAbusPort Class
	// **************************************************************************
	public partial class SEAbusPort : Port
	{
        // Class constants
        const int		MAX_ISGS_SAMPLES = 878;      // maximum number of raw samples

        // Class Variables
        // 9200 setpoints
        Int16 PTPri9200 =		480;
        Int16 PTSec9200 =		120;
        Int16 CTPri9200 =		5000;
        Int16 CTSec9200 =		5;
        byte VScale9200 =       3;
        byte AScale9200 =		3;
        byte ANScale9200 =		3;
        byte PScale9200 =		3;
        Int16 NumDmd9200 =		15;
        Int16 DmdLen9200 =		1;
        Int16 RTSDelay9200 =	20;
        /// <summary>
        /// Number of preamble bytes (0, 1 or 2) that the last length state found missing. The
        /// packet states shift the copied data by this amount.
        /// </summary>
        int IONMissingPreamble;
        /// <summary>
        /// IONExtraByte0 and IONExtraByte1 hold data bytes that were already read along with a
        /// short header. They become Data[0] and Data[1] of the next packet.
        /// </summary>
        byte IONExtraByte0;
        byte IONExtraByte1;
        UInt16 Wave = 0xa400;

        UInt32 Wh_9230 =	375891;
        UInt32 MaxW_9230 =	1432;
        UInt16 Intvl_9230 =	60;
        UInt16 Config_9230 =	0xffff;
        UInt16 SAB1_9230 =		0xffff;
        UInt16 SAB2_9230 =		0xffff;
        UInt16 FullScale_9230 = 2000;
        UInt16 Dec_9230 =		2;
        UInt16 Lim1_9230 =		0;
        UInt16 Lim2_9230 =		0;
        UInt16 Lim1Neg_9230 =	0;
        UInt16 Lim2Neg_9230 =	0;
        UInt16 Del1_9230 =		0;
        UInt16 Del2_9230 =		0;
        UInt16 R1L1_9230 =		0xffff;
        UInt16 R1L2_9230 =		0xffff;
        UInt16 R2L1_9230 =		0xffff;
        UInt16 R2L2_9230 =		0xffff;

        Int16 Pickup51 =    1;
        Byte Curve51 =      0;
        Byte TD51 =         0;
        Byte Sense51 =      0;
        Int16 TripMatrix51 = 1;
        Byte Wave151 =      0;
        Byte Wave251 =      0;
        Byte ct_phase_sec =     5;
        Int16 ct_phase_pri =    1200;
        Byte ct_neut_sec =      5;
        Int16 ct_neut_pri =     1200;
        Byte vt_mode =          1;
        int vt_pri =            6900;
        Byte vt_sec =           2;
        Byte nom_freq = 1;
        Byte phase_seq = 0;
        Byte phase_inv = 0;
        Byte breaker_con = 0;

        UInt32 Buf0TrigTime;
        UInt32 Buf1TrigTime;

        byte ISGS_Brkr;
        int S7LastEvent;
        int S7EventCtr = 0;
        Random Rand = new System.Random();

        /// <summary>
        /// Indexed [2, 8, MAX_ISGS_SAMPLES].
        /// </summary>
        Int16[,,] Waves = new Int16[2, 8, MAX_ISGS_SAMPLES];
        byte[] S7Events = new byte[70];
        Int16[] S7Ctrs = new Int16[8];
        byte[] S7Out = new byte[8];
        Int16[] S7AnalogIns = new Int16[16];
        byte[] S7Pulse = new byte[10];

        UInt16 KwHrPP = 1125;
        Int32 KwHrOffset = 0;
        Int32 PeakKwD = 1207;
        UInt16 DmdInt = 30;

        Int32 VMode4720 = 0;
        Int32 VScale4720 = 480;
        Int32 VAuxFull4720 = 120;
        Int32 VAuxZero4720 = 0;
        Int32 AScale4720 = 1000;
        Int32 I4Scale4720 = 100;
        Int32 DPL4720 = 1;
        Int32 NDP4720 = 15;
        Int32 IOutRng4720 = 1;
        Int32 IOutKey4720 = 0;
        Int32 IOutFull4720 = 100;
        Int32 IOutZero4720 = 0;
        Int32 PRot4720 = 1;
        Int32 Freq4720 = 1;
        Int32 Com4720 = 1;
        Int32 RTS4720 = 1;
        Int32 Relay1State4720 = 0;
        Int32 Relay2State4720 = 0;
        Int32 Relay3State4720 = 0;
        Int32 Log4720 = 1;
        Int32 Slide1Key4720 = 0x4301;
        Int32 Slide2Key4720 = 0x4302;
        Int32 Slide3Key4720 = 0x4303;
        Int32 Slide4Key4720 = 0x4304;
        Int32 Slide5Key4720 = 0x4305;
        Int32 Slide6Key4720 = 0x4306;
        Int32 Slide7Key4720 = 0x4307;
        Int32 Slide8Key4720 = 0x4308;
        Int32 Slide9Key4720 = 0x4309;
        Int32 Slide10Key4720 = 0x430A;
        Int32 I2TAmps14720 = 1;
        Int32 I2TAmps24720 = 2;
        Int32 I2TAmps34720 = 3;
        Int32 I2TAmps44720 = 4;
        Int32 I2TAmps54720 = 5;
        Int32 I2TAmps64720 = 6;
        Int32 I2TAmps74720 = 7;
        Int32 I2TAmps84720 = 8;
        Int32 I2TTime14720 = 1;
        Int32 I2TTime24720 = 2;
        Int32 I2TTime34720 = 3;
        Int32 I2TTime44720 = 4;
        Int32 I2TTime54720 = 5;
        Int32 I2TTime64720 = 6;
        Int32 I2TTime74720 = 7;
        Int32 I2TTime84720 = 8;
        Int32 I2TPoints4720 = 8;
        Int32 I2TTap4720 = 1000;
        Int32 Relay14720 = 0x150001;
        Int32 Relay24720 = 0x160002;
        Int32 Relay34720 = 0x170003;
        Int32 KwHr4720 = 43125962;
        Int32 KVarHr4720 = 89230;
        Int32 KVaHr4720 = 44178246;
        Int32 LastInput1 = 0;
        Int32 LastInput2 = 0;
        Int32 LastInput3 = 0;
        Int32 LastInput4 = 0;
        Int32 I1Cntr4720 = 0;
        Int32 I2Cntr4720 = 0;
        Int32 I3Cntr4720 = 0;
        Int32 I4Cntr4720 = 0;
        Int32 Relay1Cntr4720 = 0;
        Int32 Relay2Cntr4720 = 0;
        Int32 Relay3Cntr4720 = 0;
        bool Set4720Defaults;

        byte[] Group = new byte[512];
        byte[] Snapshot = new byte[544];
        byte[] HSSetpoint = new byte[120];
        byte[] Setpoint = new byte[220];
        int RecDepth = 3;

        UInt32 PTPri_PAC3200S = 480;
        UInt32 PTSec_PAC3200S = 120;
        UInt32 CTPri_PAC3200S = 1000;
        UInt32 CTSec_PAC3200S = 5;

        Int16 PW9200 = 0;
        Int16 VoltMode9200;
        Int16 V1Pol9200;
        Int16 V2Pol9200;
        Int16 V3Pol9200;
        Int16 I1Pol9200;
        Int16 I2Pol9200;
        Int16 I3Pol9200;
        Int16 KtOut19200;
        Int16 KtOut29200;
        Int16 KtIRDA9200;
        Int16 Out1Mode9200;
        Int16 Out2Mode9200;
        Int16 OutIRDAMode9200;
        Int16 DispScroll9200;
        Int16 DispRefresh9200;
		
		// Class Methods

        // **********************************************************************
        // SEAbusPort
        // **********************************************************************
        public SEAbusPort(ConnectionTypes ConnectionType)
            : base(ConnectionType)
        {
            // Starts with no missing-preamble offset, so the first packet copy is not shifted.
            PortType = PortTypes.SEAbus;
            IONMissingPreamble = 0;
        }

        // **********************************************************************
        // GetResponseInfo
        // **********************************************************************
        // Passes back what is expected from the reply for a transaction
        // and the current state
        public override void GetResponseInfo(ValidPacket Pkt,
            ref int nRcvLen,
            ref RcvState RS)
        {
            // If no response requested, indicate as much.
            if (!Pkt.Response)
            {
                // A packet that expects no reply gets an unknown state and a zero receive length.
                RS = RcvState.State_Unknown;
                nRcvLen = 0;
                return;
            }

            // Pass back the expected response length.
            RS = RcvState.State_RxLen;
            // Replies to 0xac requests are read six bytes at a time: room for two 0xbb preamble
            // bytes plus the four-byte header, which RxLen then finds.
            if (Pkt.Byte[1] == 0xac)
            {
                nRcvLen = 6;
            }
            else if (Pkt.Byte[1] == 0xb7 && Pkt.Byte[2] == 0x0 && Pkt.Byte[4] == 0x0)
            {
                // A 0xb7 request with zero bytes 2 and 4 also reads six bytes. This leaves room
                // for the two 0xaa bytes that RxLen accepts before the header.
                nRcvLen = 6;
            }
            else
            {
                // Any other request reads only the bare four-byte header.
                nRcvLen = 4;
            }

            if (Pkt.Byte[1] == 0xac)
            {
                // When the low six bits of byte 8 are nonzero, the reply is a fixed 14-byte
                // acknowledgement handled by RxAckNack. Rx4720Packet treats the same field as the
                // number of packets still to come.
                if ((Pkt.Byte[8] & 0x3f) != 0)
                {
                    RS = RcvState.State_RxAckNack;
                    nRcvLen = 14;
                }
            }
        }

        // **********************************************************************
        // SendAck
        // **********************************************************************
        void SendAck(ushort Src, ushort Dst, byte Tran)
        {
            // Builds a 12-byte acknowledgement: sync 20, type 0xac, message type 0xe0, length 7
            // (so 7 + 1 = 8 bytes follow), two address words, the transaction byte, a zero and a
            // CRC.
            ValidPacket Pkt = new ValidPacket();

            Pkt.Byte = new byte[12];
            Pkt.CallBack = null;
            Pkt.Byte[0] = 20;
            Pkt.Byte[1] = 0xac;
            Pkt.Byte[2] = 0xe0;
            Pkt.Byte[3] = 0x07;
            // Words are stored low byte first, so a Dst of 0x1234 becomes 0x34 then 0x12. Callers
            // pass the received packet's first address word as Src and its second as Dst, so the
            // two words trade places in the acknowledgement.
            Pkt.Byte[4] = (byte)(Dst % 256);
            Pkt.Byte[5] = (byte)(Dst / 256);
            Pkt.Byte[6] = (byte)(Src % 256);
            Pkt.Byte[7] = (byte)(Src / 256);
            Pkt.Byte[8] = Tran;
            Pkt.Byte[9] = 0;
            Protocol BP = new Protocol(this);
            // Crc16 is called with 2 and 8, which leaves out the sync and device-type bytes. The
            // 16-bit result goes low byte first into bytes 10 and 11.
            UInt16 crc = BP.Crc16(Pkt.Byte, 2, 8);
            Pkt.Byte[10] = (byte)(crc % 256);
            Pkt.Byte[11] = (byte)(crc / 256);

            // The outgoing bytes are reported to the monitor before they are sent.
            MonitorSend(DateTime.Now, Environment.TickCount, (uint)Pkt.Byte.Length,
                Pkt.Byte, 0, false, (byte)MonitorSupport.CommProtocol.ION, "ION", null,
                true, false);

            Send(Pkt.Byte, 0, RcvState.State_Rx4720Len);
            LogWriteEntry(LogLevel.INFO, "SEAbusPort.SendAck",
                System.Diagnostics.EventLogEntryType.Information);
        }

        // **********************************************************************
        // RxLen
        // **********************************************************************
        // Called when the receive length has been satisfied.  Determines how
        // many more bytes are required to complete the entire message.
        public override void RxLen(UInt32 Err, UInt32 numBytes)
        {
            // Runs once the first read sized by GetResponseInfo has finished.
            string sTemp;
            if (numBytes == 4)
            {
                sTemp = string.Format(": {0:X2} {1:X2} {2:X2} {3:X2}", RxBuffer[0], RxBuffer[1], RxBuffer[2], RxBuffer[3]);
                LogWriteEntry(LogLevel.INFO, "SEAbus: RxLen called.  Err = " + Err + " numBytes = " + numBytes + sTemp,
                    System.Diagnostics.EventLogEntryType.Information);
            }
            else
            {
                LogWriteEntry(LogLevel.INFO, "SEAbus: RxLen called.  Err = " + Err + " numBytes = " + numBytes,
                    System.Diagnostics.EventLogEntryType.Information);
            }

            // Validate synchronization byte.
            if (ReqPkt.Byte[1] == 0xac)
            {
                // A 0xac reply passes if any of its first three bytes is 20. This allows the sync
                // byte to sit at offset 2, 1 or 0, depending on how many preamble bytes arrived.
                if (RxBuffer[0] != 20 && RxBuffer[1] != 20 && RxBuffer[2] != 20)
                {
                    Err = 1;
                }
            }
            else if (ReqPkt.Byte[1] == 0xb7 && RxBuffer[0] == 0xaa && RxBuffer[1] == 0xaa)
            {
                // Bytes 0 and 1 are already known to be 0xaa here, so this test in effect requires
                // byte 2 to be 39.
                if (RxBuffer[0] != 39 && RxBuffer[1] != 39 && RxBuffer[2] != 39)
                {
                    Err = 1;
                }
            }
            else
            {
                // The first byte must equal 59 minus Config.Sync; for example, a Config.Sync of 20
                // requires 39.
                if (RxBuffer[0] != (59 - Config.Sync))
                {
                    Err = 1;
                }
            }

            // If a comm or packet error has occurred, as indicated by a non-zero 
            // Err parameter, then pass back a boolean error response, and exit.
            if (Err != 0)
            {
                LogWriteEntry(LogLevel.INFO, "SEAbusPort::RxLen Err=1",
                    System.Diagnostics.EventLogEntryType.Information);
                // Even on error the client is completed: the timeout timer is rearmed, and
                // CallBack gets an empty RawPacket (Len 0, 267-byte Data) with a zero-length
                // frame.
                Status.DataErrorCount += 1;

                byte[] Frame = new byte[0];
                SetT(Config.Ta, (int)RcvState.State_Timeout);
                RawPacket IP = new RawPacket();
                IP.Data = new byte[267];
                IP.Len = 0;
                CallBack(IP, Err, CallBackParm, CallBackParm2, Frame);
                return;
            }

            if (ReqPkt.Byte[1] == 0xac)
            {
                // The header position depends on how many 0xbb bytes arrived. With both present,
                // the header is at bytes 2 to 5 and no data bytes were read early.
                if (RxBuffer[0] == 0xbb)
                {
                    if (RxBuffer[1] == 0xbb)
                    {
                        IONMissingPreamble = 0;
                        IncomingPkt.Sync = RxBuffer[2];
                        IncomingPkt.DevT = RxBuffer[3];
                        IncomingPkt.MsgT = RxBuffer[4];
                        // The length byte is one less than the number of bytes after the header.
                        // SendAck's length of 7 is followed by 8 bytes, which is why Len + 1 bytes
                        // are requested next.
                        IncomingPkt.Len = RxBuffer[5];
                    }
                    else
                    {
                        // With one 0xbb byte, the header is at bytes 1 to 4, and byte 5 is already
                        // the first data byte, so it is kept.
                        IONMissingPreamble = 1;
                        IONExtraByte0 = RxBuffer[5];
                        IncomingPkt.Sync = RxBuffer[1];
                        IncomingPkt.DevT = RxBuffer[2];
                        IncomingPkt.MsgT = RxBuffer[3];
                        IncomingPkt.Len = RxBuffer[4];
                    }
                }
                else
                {
                    // With no preamble, the header is at bytes 0 to 3, and bytes 4 and 5 are the
                    // first two data bytes.
                    IONMissingPreamble = 2;
                    IONExtraByte0 = RxBuffer[4];
                    IONExtraByte1 = RxBuffer[5];
                    IncomingPkt.Sync = RxBuffer[0];
                    IncomingPkt.DevT = RxBuffer[1];
                    IncomingPkt.MsgT = RxBuffer[2];
                    IncomingPkt.Len = RxBuffer[3];
                }
            }
            else if (ReqPkt.Byte[1] == 0xb7 && RxBuffer[0] == 0xaa && RxBuffer[1] == 0xaa)
            {
                // After the 0xaa 0xaa prefix the header sits at bytes 2 to 5.
                IONMissingPreamble = 0;
                IncomingPkt.Sync = RxBuffer[2];
                IncomingPkt.DevT = RxBuffer[3];
                IncomingPkt.MsgT = RxBuffer[4];
                IncomingPkt.Len = RxBuffer[5];
            }
            else
            {
                // A plain four-byte read holds just the header.
                IONMissingPreamble = 0;
                IncomingPkt.Sync = RxBuffer[0];
                IncomingPkt.DevT = RxBuffer[1];
                IncomingPkt.MsgT = RxBuffer[2];
                IncomingPkt.Len = RxBuffer[3];
            }

            // Read the rest of the packet.
            ByteReceipt(IncomingPkt.Len + 1, RcvState.State_RxPacket);
        }

        // **********************************************************************
        // RxPacket
        // **********************************************************************
        // Called after the complete packet has been received.
        // Verifies validity of packet, does additional RX'ing for the rest
        // of a frame, or does the actual return to the client.
        public override void RxPacket(UInt32 Err, UInt32 numBytes)
        {
            // Runs once the Len + 1 bytes requested after the header are in RxBuffer. Unlike the
            // length states, an incoming error is counted and logged here, but parsing still goes
            // on.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("SEAbusPort.RxPacket: Err=" + Err + " numBytes=" + numBytes + ": ");
            RawPacket Pkt = new RawPacket();
            byte[] Frame;

            if (Err != 0)
            {
                LogWriteEntry(LogLevel.INFO, sb.ToString(), System.Diagnostics.EventLogEntryType.Information);
                Status.DataErrorCount += 1;
            }

            Pkt.Data = new byte[267];
            Pkt.Sync = IncomingPkt.Sync;
            Pkt.DevT = IncomingPkt.DevT;
            Pkt.MsgT = IncomingPkt.MsgT;
            Pkt.Len = IncomingPkt.Len;
            // The carried bytes go in first. The copy below starts at offset IONMissingPreamble,
            // so they survive only in the slots it skips. For example, with one preamble byte
            // missing, Data[0] is IONExtraByte0 and RxBuffer[0] lands in Data[1].
            Pkt.Data[0] = IONExtraByte0;
            Pkt.Data[1] = IONExtraByte1;

            // Only Len + 1 minus IONMissingPreamble bytes are taken from RxBuffer, because the
            // rest of the packet's data was read with the header.
            if ((Pkt.Len + 1 - IONMissingPreamble) > 0)
            {
                for (int i = 0; (i < Pkt.Len + 1 - IONMissingPreamble); i++)
                {
                    Pkt.Data[i + IONMissingPreamble] = RxBuffer[i];
                }
            }

            sb.AppendFormat("{0:X2} {1:X2} {2:X2} {3:X2} [", IncomingPkt.Sync, IncomingPkt.DevT, IncomingPkt.MsgT, IncomingPkt.Len);
            for (int i = 0; (i <= Pkt.Len); i++)
            {
                sb.AppendFormat("{0:X2} ", Pkt.Data[i]);
            }
            LogWriteEntry(LogLevel.INFO, sb.ToString(), System.Diagnostics.EventLogEntryType.Information);

            // A null IsValid accepts every packet. A rejected packet gets no callback here;
            // instead a 1000 timer is armed in State_Delay and the method returns.
            if (IsValid != null && !IsValid(Pkt))
            {
                Status.DataErrorCount += 1;
                Err = (UInt32)Faults.Invalid_Data;
                LogWriteEntry(LogLevel.DEBUG, "Protocol error.", System.Diagnostics.EventLogEntryType.Error);
                SetT(1000, (int)RcvState.State_Delay);
                return;
            }

            // The port and PktFrame stay locked while the frame buffer is filled and copied out.
            lock (this)
            {
                lock (PktFrame)
                {
                    // A 0xf5 packet starts a frame: its first Len - 3 data bytes are copied, and
                    // PktFrameEnd marks where they end.
                    if (Pkt.DevT == 0xf5)
                    {
                        if (Pkt.Len > 3)
                        {
                            for (int i = 0; i < Pkt.Len - 3; i++)
                            {
                                PktFrame[i] = Pkt.Data[i];
                            }

                            PktFrameEnd = (UInt16)(Pkt.Len - 3);
                        }
                        // Data[6] and Data[7] form a little-endian frame length. If that length
                        // plus 5 exceeds Len, the frame continues; for example, Len 100 with a
                        // length of 300 gives 305 > 100. The next four-byte header is then read in
                        // State_Rx4720Len and the callback waits.
                        if (((Pkt.Data[6] + (Pkt.Data[7] * 256)) + 5) > Pkt.Len)
                        {
                            ByteReceipt(4, RcvState.State_Rx4720Len);
                            return;
                        }
                    }
                    else if (Pkt.DevT == 0xac)
                    {
                        // For 0xac the payload offset comes from bits 1 and 2 of Data[10]: 0 gives
                        // 0, 0x2 and 0x6 give 2, and 0x4 gives 8.
                        int dstart;
                        dstart = 0;
                        if ((Pkt.Data[10] & 0x6) == 0x2)
                        {
                            dstart = 2;
                        }
                        if ((Pkt.Data[10] & 0x6) == 0x4)
                        {
                            dstart = 8;
                        }
                        if ((Pkt.Data[10] & 0x6) == 0x6)
                        {
                            dstart = 2;
                        }
                        // Frame data starts at Data[30 + dstart], and a Len of 31 + dstart or less
                        // carries none. For example, dstart 8 and Len 50 copy 11 bytes, Data[38]
                        // through Data[48].
                        if (Pkt.Len > 29 + dstart)
                        {
                            if (Pkt.Len > 31 + dstart)
                            {
                                for (int i = 0; i < (Pkt.Len - 31 - dstart); i++)
                                {
                                    PktFrame[i] = Pkt.Data[30 + dstart + i];
                                }

                                PktFrameEnd = (UInt16)(Pkt.Len - 31 - dstart);
                            }
                            else
                            {
                                PktFrameEnd = 0;
                            }

                            // When message-type bit 0x20 is set, SendAck is called with the
                            // packet's two address words and its transaction byte Data[4].
                            if ((IncomingPkt.MsgT & 0x20) != 0)
                            {
                                SendAck((UInt16)(Pkt.Data[0] + (Pkt.Data[1] * 256)),
                                    (UInt16)(Pkt.Data[2] + (Pkt.Data[3] * 256)), Pkt.Data[4]);
                            }
                            // Nonzero low six bits in Data[4] mean more packets follow. A six-byte
                            // header is read in State_Rx4720Len, and the callback is left to
                            // Rx4720Packet.
                            if ((Pkt.Data[4] & 0x3f) != 0)
                            {
                                ByteReceipt(6, RcvState.State_Rx4720Len);
                                return;
                            }
                        }
                        else
                        {
                            PktFrameEnd = 0;
                        }
                    }

                    // Frame gets its own copy of the first PktFrameEnd bytes, so later packets can
                    // refill the shared buffer.
                    Status.RxPacketCount += 1;
                    Frame = new byte[PktFrameEnd];
                    memcpy(ref Frame, PktFrame, PktFrameEnd);
                }
            }

            // The timeout timer is rearmed before the client receives the packet, the error code
            // and the frame.
            SetT(Config.Ta, (int)RcvState.State_Timeout);
            CallBack(Pkt, Err, CallBackParm, CallBackParm2, Frame);
        }
		
        // **********************************************************************
        // Rx4720Len
        // **********************************************************************
        public override void Rx4720Len(UInt32 Err, UInt32 numBytes)
        {
            // Header state for follow-on packets of a frame. It matches RxLen without the 0xaa
            // 0xaa case, and it checks the sync byte before logging.
            byte[] PktBuff = RxBuffer;

            // Validate synchronization byte.
            if (ReqPkt.Byte[1] == 0xac)
            {
                // As in RxLen, a 20 in any of the first three bytes passes, covering two, one or
                // no preamble bytes.
                if (PktBuff[0] != 20 && PktBuff[1] != 20 && PktBuff[2] != 20)
                {
                    Err = 1;
                }
            }
            else
            {
                // Without the 0xac rule, the first byte must be 59 minus Config.Sync.
                if (PktBuff[0] != (59 - Config.Sync))
                {
                    Err = 1;
                }
            }

            // If a comm or packet error has occurred, as indicated by a non-zero 
            // Err parameter, then pass back a boolean error response, and exit.
            if (Err != 0)
            {
                LogWriteEntry(LogLevel.INFO, "SEAbusPort::Rx4720Len Err=1",
                    System.Diagnostics.EventLogEntryType.Information);
                Status.DataErrorCount += 1;

                // On error the partly built frame is not delivered: CallBack gets an empty packet
                // and a zero-length frame.
                byte[] Frame = new byte[0];
                SetT(Config.Ta, (int)RcvState.State_Timeout);
                RawPacket IP = new RawPacket();
                IP.Data = new byte[267];
                IP.Len = 0;
                CallBack(IP, Err, CallBackParm, CallBackParm2, Frame);
                return;
            }
            if (numBytes == 4)
            {
                string sTemp;
                sTemp = string.Format(": {0:X2} {1:X2} {2:X2} {3:X2}", RxBuffer[0], RxBuffer[1], RxBuffer[2], RxBuffer[3]);
                LogWriteEntry(LogLevel.INFO, "SEAbus: Rx4270Len called.  Err = " + Err + " numBytes = " + numBytes + sTemp,
                    System.Diagnostics.EventLogEntryType.Information);
            }
            else
            {
                LogWriteEntry(LogLevel.INFO, "SEAbus: Rx4720Len called.  Err = " + Err + " numBytes = " + numBytes,
                    System.Diagnostics.EventLogEntryType.Information);
            }

            if (ReqPkt.Byte[1] == 0xac)
            {
                // Same preamble handling as RxLen: two 0xbb bytes put the header at 2 to 5; a
                // single 0xbb puts it at 1 to 4 with one data byte carried; none puts it at 0 to 3
                // with two carried.
                if (RxBuffer[0] == 0xbb)
                {
                    if (RxBuffer[1] == 0xbb)
                    {
                        IONMissingPreamble = 0;
                        IncomingPkt.Sync = RxBuffer[2];
                        IncomingPkt.DevT = RxBuffer[3];
                        IncomingPkt.MsgT = RxBuffer[4];
                        IncomingPkt.Len = RxBuffer[5];
                    }
                    else
                    {
                        IONMissingPreamble = 1;
                        IONExtraByte0 = RxBuffer[5];
                        IncomingPkt.Sync = RxBuffer[1];
                        IncomingPkt.DevT = RxBuffer[2];
                        IncomingPkt.MsgT = RxBuffer[3];
                        IncomingPkt.Len = RxBuffer[4];
                    }
                }
                else
                {
                    IONMissingPreamble = 2;
                    IONExtraByte0 = RxBuffer[4];
                    IONExtraByte1 = RxBuffer[5];
                    IncomingPkt.Sync = RxBuffer[0];
                    IncomingPkt.DevT = RxBuffer[1];
                    IncomingPkt.MsgT = RxBuffer[2];
                    IncomingPkt.Len = RxBuffer[3];
                }
            }
            else
            {
                // Other device types read a bare header at bytes 0 to 3.
                IncomingPkt.Sync = RxBuffer[0];
                IncomingPkt.DevT = RxBuffer[1];
                IncomingPkt.MsgT = RxBuffer[2];
                IncomingPkt.Len = RxBuffer[3];
            }

            // Read the rest of the packet.
            ByteReceipt(IncomingPkt.Len + 1, RcvState.State_Rx4720Packet);
        }

        // **********************************************************************
        // Rx4720Packet
        // **********************************************************************
        public override void Rx4720Packet(UInt32 Err, UInt32 numBytes)
        {
            // Handles each follow-on packet. It appends the payload to PktFrame, then either waits
            // for another header or completes the frame through CallBack.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("SEAbusPort.Rx4720Packet: Err=" + Err + " numBytes=" + numBytes + ": ");
            RawPacket Pkt = new RawPacket();
            byte[] Frame;

            Pkt.Data = new byte[267];
            lock (PktFrame)
            {

                // With an incoming error nothing is parsed, but the callback still runs with an
                // empty packet and whatever PktFrame already holds.
                if (Err != 0)
                {
                    Status.DataErrorCount += 1;
                }
                else
                {
                    Pkt.Sync = IncomingPkt.Sync;
                    Pkt.DevT = IncomingPkt.DevT;
                    Pkt.MsgT = IncomingPkt.MsgT;
                    Pkt.Len = IncomingPkt.Len;
                    Pkt.Data[0] = IONExtraByte0;
                    Pkt.Data[1] = IONExtraByte1;

                    // Iterate through expected data.

                    if ((Pkt.Len + 1 - IONMissingPreamble) > 0)
                    {
                        for (int i = 0; (i < Pkt.Len + 1 - IONMissingPreamble); i++)
                        {
                            Pkt.Data[i + IONMissingPreamble] = RxBuffer[i];
                        }
                    }

                    sb.AppendFormat("{0:X2} {1:X2} {2:X2} {3:X2} [", IncomingPkt.Sync, IncomingPkt.DevT, IncomingPkt.MsgT, IncomingPkt.Len);
                    for (int i = 0; (i <= Pkt.Len); i++)
                    {
                        sb.AppendFormat("{0:X2} ", Pkt.Data[i]);
                    }
                    LogWriteEntry(LogLevel.INFO, sb.ToString(), System.Diagnostics.EventLogEntryType.Information);

                    // Unlike RxPacket, a failed IsValid check only sets Err; appending and the
                    // callback still go ahead.
                    if (IsValid != null && !IsValid(Pkt))
                    {
                        Status.DataErrorCount += 1;
                        Err = (UInt32)Faults.Invalid_Data;
                    }
                    
                    if (Pkt.DevT == 0xf5)
                    {
                        // A 0xf5 payload runs from Data[2] to Data[Len - 4], which is Len - 5
                        // bytes; for example, Len 40 appends 35. If that would run past PktFrame,
                        // nothing is appended and Err becomes Invalid_Data.
                        int nCopy = IncomingPkt.Len - 5;
                        if (nCopy > 0 && PktFrameEnd + nCopy > PktFrame.Length)
                        {
                            Status.DataErrorCount += 1;
                            Err = (UInt32)Faults.Invalid_Data;
                        }
                        else
                        {
                            int i;
                            for (i = 2; i < IncomingPkt.Len - 3; i++)
                            {
                                PktFrame[PktFrameEnd + (i - 2)] = Pkt.Data[i];
                            }

                            // The loop index ends at Len - 3, or stays at 2 when nothing is
                            // copied, so PktFrameEnd grows by exactly the bytes appended.
                            PktFrameEnd += (UInt16)(i - 2);
                            // The frame is complete once PktFrameEnd - 2 reaches the little-endian
                            // length in PktFrame[6] and PktFrame[7]. For example, a length of 300
                            // with PktFrameEnd 250 gives 248 < 300, so another four-byte header is
                            // read.
                            if ((PktFrameEnd - 2) < (Int16)((PktFrame[6] + (PktFrame[7] * 256))))
                            {
                                ByteReceipt(4, RcvState.State_Rx4720Len);
                                return;
                            }
                        }
                    }
                    else if (Pkt.DevT == 0xac)
                    {
                        // A 0xac payload is Len - 7 bytes starting at Data[6], with the same
                        // overflow check. For example, Len 60 appends 53 bytes, Data[6] through
                        // Data[58].
                        int nCopy = Pkt.Len - 7;
                        if (nCopy > 0 && PktFrameEnd + nCopy > PktFrame.Length)
                        {
                            Status.DataErrorCount += 1;
                            Err = (UInt32)Faults.Invalid_Data;
                        }
                        else
                        {
                            if (nCopy > 0)
                            {
                                for (int i = 0; i < nCopy; i++)
                                {
                                    PktFrame[PktFrameEnd + i] = Pkt.Data[6 + i];
                                }

                                PktFrameEnd += (UInt16)nCopy;
                            }

                            // Acknowledged exactly as in RxPacket when message-type bit 0x20 is
                            // set.
                            if ((IncomingPkt.MsgT & 0x20) != 0)
                            {
                                SendAck((UInt16)(Pkt.Data[0] + (Pkt.Data[1] * 256)),
                                    (UInt16)(Pkt.Data[2] + (Pkt.Data[3] * 256)), Pkt.Data[4]);
                            }

                            // Nonzero low six bits in Data[4] mean another packet follows, so a
                            // six-byte header read is queued and the callback waits.
                            if ((Pkt.Data[4] & 0x3f) != 0)
                            {
                                ByteReceipt(6, RcvState.State_Rx4720Len);
                                LogWriteEntry(LogLevel.INFO, "SEAbusPort.Rx4720Packet awaiting next packet " +
                                    "in frame", System.Diagnostics.EventLogEntryType.Information);
                                return;
                            }
                            // On the last packet, the whole assembled frame is logged in hex.
                            string sTemp;
                            sTemp = "SEAbusPort.Rx4720Packet " +
                            "Received ION response " +
                            "FRAME: ";
                            sb = new System.Text.StringBuilder(sTemp);
                            for (int i = 0; (i < PktFrameEnd); i++)
                            {
                                sb.AppendFormat("{0:X2} ", PktFrame[i]);
                            }
                            LogWriteEntry(LogLevel.INFO, sb.ToString(), System.Diagnostics.EventLogEntryType.Information);
                        }

                    }
                }

                // Complete frames, error packets and rejected overflows all reach this point. Each
                // delivers PktFrame up to PktFrameEnd.
                Status.RxPacketCount += 1;
                Frame = new byte[PktFrameEnd];
                memcpy(ref Frame, PktFrame, PktFrameEnd);
            }

            // The timeout timer is rearmed before the client callback.
            SetT(Config.Ta, (int)RcvState.State_Timeout);
            CallBack(Pkt, Err, CallBackParm, CallBackParm2, Frame);
        }
	
        // **********************************************************************
        // RxAckNack
        // **********************************************************************
        public override void RxAckNack(UInt32 Err, UInt32 numBytes)
        {
            // Handles the 14-byte reply that GetResponseInfo selects for 0xac requests whose byte
            // 8 has nonzero low six bits. It makes no client callback and only updates counters,
            // TxPktQ and the timer.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("SEAbusPort.RxAckNack: Err=" + Err + " numBytes=" + numBytes + ": ");
            bool OKtoConsume = true;

            // If a comm or packet error has occurred, as indicated by a non-zero 
            // Err parameter, then pass back a boolean error response, and exit.
            if (Err != 0)
            {
                LogWriteEntry(LogLevel.INFO, sb.ToString(), System.Diagnostics.EventLogEntryType.Information);
                Status.DataErrorCount += 1;
                OKtoConsume = false;
            }
            else
            {
                // Iterate through expected data.
                for (int i = 0; i <= 13; i++)
                {
                    sb.AppendFormat("{0:X2} ", RxBuffer[i]);
                }
                LogWriteEntry(LogLevel.INFO, sb.ToString(), System.Diagnostics.EventLogEntryType.Information);

                // The reply must be exactly 14 bytes.
                if (numBytes != 14)
                {
                    Status.DataErrorCount += 1;
                    OKtoConsume = false;
                }

                // Expected: two 0xbb bytes, then 20, 0xac, 0xe0 and 0x07 as in SendAck's header,
                // byte 10 equal to the request's transaction byte 8, and byte 11 zero. The address
                // and CRC bytes are not checked.
                if (RxBuffer[0] != 0xbb || RxBuffer[1] != 0xbb || RxBuffer[2] != 20 || RxBuffer[3] != 0xac || RxBuffer[4] != 0xe0
                    || RxBuffer[5] != 0x07 || RxBuffer[10] != ReqPkt.Byte[8] || RxBuffer[11] != 0)
                {
                    Status.DataErrorCount += 1;
                    OKtoConsume = false;
                }
            }

            if (OKtoConsume == false)
            {
                // On any failure, up to ReqPkt.Byte[8] & 0x3f queued packets are dequeued and
                // thrown away, stopping early if TxPktQ empties. For example, a transaction byte
                // of 0x43 drops up to 3.
                int last_msg = (ReqPkt.Byte[8] & 0x3f);

                while (last_msg-- > 0 && TxPktQ.Count > 0)
                {
                    ValidPacket v = (ValidPacket)TxPktQ.Dequeue();
                }
            }
            else
            {
                Status.RxPacketCount += 1;
            }

            // The timeout timer is rearmed whether or not the acknowledgement passed.
            SetT(Config.Ta, (int)RcvState.State_Timeout);
        }
	}
}
