/*
 * Handles the receive side of a command-and-reply exchange on this port and, in demo mode, builds
 * canned replies. GetResponseInfo stores bytes 1 to 4 of the outgoing packet in CD, INST, COMM and
 * SCOMM. RxAckNack then reads the one-byte reply, picks how many 10-byte frames to expect, and
 * uses ByteReceipt to hand off to RxFirst; RxFirst either finishes or asks RxPacket for the
 * remaining frames. Each finished exchange restarts the timer with SetT and reports through
 * CallBack with a RawPacket holding the 6 payload bytes of every frame. Several command codes have
 * follow-up packets in TxPktQ, which RxFirst or RxSubnetFirst send after a matching reply, or
 * which are dropped on failure. GetDemoData writes replies as ASCII hex fields and shares
 * configuration through static fields with every instance.
 */
using System;
using System.Text;

namespace Siemens.Automation.PMC.Comm
{
    /// <summary>
    /// The receive handlers run one after another for a single exchange and pass state through
    /// instance fields, not parameters, so GetResponseInfo, RxAckNack, RxFirst and RxPacket must
    /// run in that order for one packet.
    /// </summary>
    public class INCOMPort : Port
    {
        /// <summary>
        /// Used only by the waveform generator in GetDemoData.
        /// </summary>
        private const double PI = 3.14159265358979;
        /// <summary>
        /// Set by GetResponseInfo from the outgoing packet and read by RxAckNack to choose between
        /// RxSubnetFirst and RxFirst.
        /// </summary>
        private bool SubnetworkPkt;
        /// <summary>
        /// Bytes 1 to 4 of the packet most recently sent, as ASCII characters; RxAckNack and
        /// RxFirst compare them with command codes to set MsgCnt and to decide which queued
        /// follow-ups to send or drop.
        /// </summary>
        private byte CD, INST, COMM, SCOMM;
        /// <summary>
        /// Number of 10-byte frames expected in the reply, counting the first frame. A value of -1
        /// means RxFirst takes the count from the reply's own header, and RxFirst clamps the value
        /// to 1..63 before using it.
        /// </summary>
        private int MsgCnt;
        /// <summary>
        /// Count of continuation frames whose payload GetDemoData has stored in DemoData since the
        /// last new command; it is reset to 0 whenever a command packet arrives.
        /// </summary>
        private int DataCnt;
        /// <summary>
        /// First 10 bytes of the last demo command; its bytes 2 to 4 select how later continuation
        /// frames are answered.
        /// </summary>
        private byte[] DemoLastCmdPkt = new byte[10];
        /// <summary>
        /// Payloads of continuation frames, 6 bytes each at offset 6 * DataCnt, kept in the order
        /// received, so each two-digit field is read back by swapping its pair.
        /// </summary>
        private byte[] DemoData = new byte[267];

        /// <summary>
        /// Timer settings and command bytes start at defaults, and First is allocated here so
        /// RxFirst and RxPacket have a 10-byte buffer to copy into and out of.
        /// </summary>
        public INCOMPort(ConnectionTypes ConnectionType)
            : base(ConnectionType)
        {
            PortType = PortTypes.INCOM;
            UpdateName();
            Config.Ta = 1;      // Receive processing delay for PM-II.
            Config.Tc = 1000;	// Time Limit on Demo INCOM Packet Responses.
            CD = 0; INST = 0; COMM = 0; SCOMM = 0;
            First = new byte[10];
        }

        // This must be called before a Send() in order to put the correct SEAbus response state in 
        // Async.RxState based on the packet we just sent.  It tells us how many bytes to expect back
        // and sets the appropriate RS for Port.Send().
        public override void GetResponseInfo(ValidPacket Pkt, ref int nRcvLen, ref RcvState RS)
        {
            // Replies to a response packet, or to a packet whose CD is '0', are one byte long.
            // Otherwise nRcvLen stays as the caller passed it; for example, Byte[1] == '1' with
            // Response false leaves it unchanged.
            if (Pkt.Response || Pkt.Byte[1] == '0')
                nRcvLen = 1;

            // Every exchange starts with the one-byte acknowledgement, whatever the packet.
            RS = RcvState.State_RxAckNack;

            SubnetworkPkt = Pkt.Subnetworked;

            // Stored here because RxAckNack, RxFirst and RxSubnetFirst read these bytes after the
            // reply arrives. Sending without calling this method first leaves the codes of the
            // previous packet in place.
            CD = Pkt.Byte[1];
            INST = Pkt.Byte[2];
            COMM = Pkt.Byte[3];
            SCOMM = Pkt.Byte[4];
        }

        // Received the first Ack/Nak byte.
        public override void RxAckNack(uint Err, uint numBytes)
        {
            try
            {
                if (RxBuffer[0] == ACK)
                    LogWriteEntry(LogLevel.DEBUG, "INCOM RxAckNack called.  ACK received.  "
                    + "Err = " + Err + " numBytes = " + numBytes
                    + "\nCD = " + CD + " INST = " + INST + " COMM = " + COMM + " SCOMM = " + SCOMM,
                        System.Diagnostics.EventLogEntryType.Information);
                else if (RxBuffer[0] == NAK)
                    LogWriteEntry(LogLevel.DEBUG, "INCOM RxAckNack called.  NACK received.  "
                    + "Err = " + Err + " numBytes = " + numBytes,
                        System.Diagnostics.EventLogEntryType.Error);
                else
                    LogWriteEntry(LogLevel.DEBUG, "INCOM RxAckNack called.  " + RxBuffer[0] + "  received.  "
                    + "Err = " + Err + " numBytes = " + numBytes,
                        System.Diagnostics.EventLogEntryType.Error);

                // Buf refers to the same array as RxBuffer; arrays are reference types, so no copy
                // is made.
                byte[] Buf = RxBuffer;
                StopT();	// Timer1ISR() sets SendFlag to 3 to ask for a receive timeout.
                // A transport error ends the exchange here. The callback gets an empty RawPacket
                // and zero-length data along with Err, and the timer is restarted with Config.Ta.
                if (Err != 0)
                {
                    ++Status.DataErrorCount;
                    byte[] Data = new byte[0];
                    SetT(Config.Ta, 1);
                    CallBack(new RawPacket(), Err, CallBackParm, CallBackParm2, Data);
                    return;
                }

                if (Buf[0] == ACK)
                {
                    // With CD '1' and INST '3', the expected frame count comes from COMM and
                    // SCOMM, and any other INST under CD '1' keeps the default of one frame. Other
                    // CD values leave MsgCnt at whatever it held before. Example: COMM '0' with
                    // SCOMM '5' gives 4, so RxFirst reads one frame and RxPacket reads 30 more
                    // bytes.
                    if (CD == (byte)'1')
                    {
                        MsgCnt = 1;
                        if (INST == (byte)'3')
                        {
                            switch (COMM)
                            {
                                case (byte)'0':
                                    // SCOMM codes not listed keep the default of 1.
                                    switch (SCOMM)
                                    {
                                        case (byte)'0':
                                            MsgCnt = 1;
                                            break;
                                        case (byte)'2':
                                            MsgCnt = 1;
                                            break;
                                        case (byte)'3':
                                            MsgCnt = 1;
                                            break;
                                        case (byte)'4':
                                            MsgCnt = 1;
                                            break;
                                        case (byte)'5':
                                            MsgCnt = 4;
                                            break;
                                        case (byte)'6':
                                            MsgCnt = 3;
                                            break;
                                        case (byte)'7':
                                            MsgCnt = 3;
                                            break;
                                        case (byte)'8':
                                            MsgCnt = 3;
                                            break;
                                        case (byte)'9':
                                            MsgCnt = 3;
                                            break;
                                        case (byte)'A':
                                            MsgCnt = 1;
                                            break;
                                        case (byte)'B':
                                            MsgCnt = 5;
                                            break;
                                        case (byte)'C':
                                            MsgCnt = 4;
                                            break;
                                        case (byte)'F':
                                            // -1 defers the count to the header of the first reply
                                            // frame, which RxFirst decodes.
                                            MsgCnt = -1;
                                            break;
                                    }
                                    break;
                                case (byte)'5':
                                    // COMM '5' expects 20 frames whatever SCOMM is.
                                    MsgCnt = 20;
                                    break;
                                case (byte)'A':
                                    // SCOMM codes not listed under COMM 'A' keep the default of 1.
                                    switch (SCOMM)
                                    {
                                        case (byte)'3':
                                            MsgCnt = 2;
                                            break;
                                        case (byte)'4':
                                            MsgCnt = 10;
                                            break;
                                        case (byte)'5':
                                            MsgCnt = 10;
                                            break;
                                        case (byte)'6':
                                            MsgCnt = 10;
                                            break;
                                        case (byte)'7':
                                            MsgCnt = 1;
                                            break;
                                    }
                                    break;
                                case (byte)'C':
                                    // COMM 'C' with any SCOMM takes the count from the reply
                                    // header.
                                    MsgCnt = -1;
                                    break;
                            }
                        }
                    }
                    // A CD '0' packet that is not a response expects nothing after the
                    // acknowledgement. The exchange ends with the timer restart, and no callback
                    // is made.
                    if ((CD == (byte)'0') && !ReqPkt.Response)
                    {
                        SetT(Config.Ta, 1); return;
                    }

                    // For subnetworked packets, the 3 D 1 command is answered by a 10-byte frame
                    // that RxSubnetFirst uses only as a signal to send the next queued packet.
                    // Every other packet reads its reply through RxFirst.
                    if (SubnetworkPkt)
                    {
                        if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'D') && (SCOMM == (byte)'1'))
                        {
                            LogWriteEntry(LogLevel.DEBUG, "INCOM RxAckNack Awaiting 10 byte response to 3 D 1 packet, going to RxSubnetFirst",
                                System.Diagnostics.EventLogEntryType.Information);
                            ByteReceipt(10, RcvState.State_RxSubnetFirst);
                        }
                        else
                        {
                            LogWriteEntry(LogLevel.DEBUG, "INCOM RxAckNack Awaiting 10 byte response to normal subnetwork packet, going to RxFirst",
                                System.Diagnostics.EventLogEntryType.Information);
                            ByteReceipt(10, RcvState.State_RxFirst); // a request packet was sent on our behalf.
                        }
                    }
                    else
                    {
                        LogWriteEntry(LogLevel.DEBUG, "INCOM RxAckNack Awaiting 10 byte response to normal packet, going to RxFirst",
                                System.Diagnostics.EventLogEntryType.Information);
                        ByteReceipt(10, RcvState.State_RxFirst); // a request packet was sent on our behalf.
                    }
                    // This return keeps the NAK and error handling below from running after an
                    // ACK.
                    return;
                }
                
                // A NAK counts as no response and restarts the timer with Config.Ta. Any other
                // byte counts as a data error and waits 2000 before the next send. Neither branch
                // calls CallBack; the exchange ends with the timer restart.
                if (Buf[0] == NAK)
                {
                    ++Status.NoResponseCount; Err = 4; SetT(Config.Ta, 1);
                }
                else
                {
                    ++Status.DataErrorCount; Err = 5; SetT(2000, 1);
                }
                // After a failed acknowledgement, the packets that belong to a multi-step command
                // are removed from TxPktQ: one for 0 F, D 0 and C F, and up to three for D 8 and F
                // B. Each Dequeue is guarded by a Count check, so a shorter queue is simply
                // emptied.
                if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'0') && (SCOMM == (byte)'F'))
                {                    
                    if (TxPktQ.Count > 0)   // SDI Setup request - Get Port Name
                        TxPktQ.Dequeue();
                }
                else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'D') && (SCOMM == (byte)'8'))
                {
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                }
                else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'D') && (SCOMM == (byte)'0'))
                {
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                }
                else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'C') && (SCOMM == (byte)'F'))
                { 
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                }
                else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'F') && (SCOMM == (byte)'B'))
                {
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                    if (TxPktQ.Count > 0)
                        TxPktQ.Dequeue();
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged at ALWAYS level and not rethrown, and the steps after
                // the throw point are skipped.
                LogWriteEntry(LogLevel.ALWAYS, "INCOM RxAckNack EXCEPTION: " + ex.ToString(),
                        System.Diagnostics.EventLogEntryType.Information);
            }
        }

        // Received 10 bytes in response to a subnetworked read response packet.
        public override void RxSubnetFirst(uint Err, uint numBytes)
        {
            // Reached after the 10-byte frame that answers a subnetworked 3 D 1 packet. The
            // content of that frame is not read; its arrival triggers sending the next packet in
            // TxPktQ. If the queue is empty, nothing is sent and the timer is not restarted.
            LogWriteEntry(LogLevel.DEBUG, "INCOM RxSubnetFirst called.  "
                + "Err = " + Err + " numBytes = " + numBytes,
                        System.Diagnostics.EventLogEntryType.Information);

            if (TxPktQ.Count > 0)
            {
                // The dequeued packet becomes the current request. Its callback, parameters,
                // validator and name replace those of the previous one before anything is sent,
                // because RxAckNack and RxFirst read them from the base fields.
                ValidPacket P = (ValidPacket)TxPktQ.Dequeue();

                CallBack = P.CallBack;
                CallBackParm = P.CallBackParm;
                CallBackParm2 = P.CallBackParm2;
                IsValid = P.IsValid;
                Status.Name = P.Name;

                int c = 0;
                RcvState G = RcvState.State_Unknown;

                // GetResponseInfo also reloads CD, INST, COMM and SCOMM from the new packet here;
                // c and G are used only in the log message below.
                GetResponseInfo(P, ref c, ref G);	// dig in and determine what the Port can tell us about our expected message.

                ReqPkt = P;

                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    int i;

                    // In demo mode, a response packet or one with CD '0' is treated as command
                    // '1', with SCOMM taken from byte 7 instead of byte 4. This overrides what
                    // GetResponseInfo just stored.
                    if ((Config.Mode == (int)ConnectionModes.ModeDemo) && ((P.Response) || (P.Byte[1] == (byte)'0')))
                    {
                        CD = (byte)'1';
                        INST = P.Byte[2];
                        COMM = P.Byte[3];
                        SCOMM = P.Byte[7];	// this works now for our simple request packets.
                    }

                    // Builds a hex dump for the log; for example, bytes 2 and 49 become " 02 31".
                    for (i = 0; i < P.Byte.Length; i++)
                        sb.AppendFormat(" {0:X2}", P.Byte[i]);

                    if (P.Response)
                        LogWriteEntry(LogLevel.INFORMATION, "Sent a " + P.Byte.Length + " byte packet:\r\n"
                            + sb.ToString() + "\r\nAwaiting " + c + " bytes coming back to " + G.ToString()
                            + "\r\nResponse = " + P.Response,
                            System.Diagnostics.EventLogEntryType.Information);
                    else
                        LogWriteEntry(LogLevel.INFORMATION, "Sent a " + P.Byte.Length + " byte packet:\r\n"
                            + sb.ToString()
                            + "\r\nResponse = " + P.Response,
                            System.Diagnostics.EventLogEntryType.Information);

                    // Both receive pointers are reset so the reply to this packet is collected
                    // from the start of the buffers.
                    RxBufferPtr = 0;
                    SocketRxBufferPtr = 0;
                    // If Send fails, the callback state is cleared so no earlier callback fires
                    // later, and the timer is restarted with Config.Ta.
                    if (!Send(P.Byte, 1, RcvState.State_RxAckNack))
                    {
                        CallBack = null;
                        CallBackParm = null;
                        CallBackParm2 = null;
                        IsValid = null;
                        SetT(Config.Ta, 1);
                    }
                }
            }
        }

        // Received 10 chars response. Saves the first 10 bytes of the response.
        byte[] First;
        /// <summary>
        /// Handles the first 10-byte frame of a reply. Pkt starts with the whole frame so IsValid
        /// can check it, First keeps the frame for RxPacket and for the header fields read below,
        /// and Data is a separate copy handed to the callback. Byte 1 of the frame selects the
        /// outcome: '2' may trigger a queued follow-up, '1' ends the exchange with error 7 once the
        /// frame passes IsValid, and '0' with MsgCnt -1 makes bytes 2 and 3 the frame count.
        /// </summary>
        public override void RxFirst(uint Err, uint numBytes)
        {
            LogWriteEntry(LogLevel.DEBUG, "INCOM RxFirst called.  "
                + "Err = " + Err + " numBytes = " + numBytes,
                        System.Diagnostics.EventLogEntryType.Information);

            // Buf is the same array as RxBuffer, not a copy.
            byte[] Buf = RxBuffer;
            RawPacket Pkt = new RawPacket();
            Pkt.Data = new byte[777];
            // Pkt.Data is sized 777 although only its first 10 bytes are filled at this point.
            memcpy(ref Pkt.Data, Buf, 10);
            Pkt.Len = 10;
            // RxPacket reads First later, so First holds this frame until the next call to
            // RxFirst.
            memcpy(ref First, Buf, 10);
            byte[] Data = new byte[10];		// this one really needs to make a copy.
            memcpy(ref Data, First, 10);

            // As in RxAckNack, a transport error ends the exchange, but here the callback still
            // receives the 10 bytes that arrived.
            if (Err != 0)
            {
                ++Status.DataErrorCount;
                SetT(Config.Ta, 1);
                CallBack(Pkt, Err, CallBackParm, CallBackParm2, Data);
                return;
            }

            // For 0 F and C F, a '2' reply sends the next queued packet at once, and MsgCnt -1
            // makes that packet's reply take its count from its header. Only CallBackParm2 is
            // taken from the new packet, so CallBack, CallBackParm and IsValid remain those of the
            // first step. If the queue is empty, or the command is any other, a '2' reply falls
            // through to the checks below.
            if (Buf[1] == '2')
            {
                if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'0') && (SCOMM == (byte)'F'))
                {
                    if (TxPktQ.Count > 0)   // SDI Setup request - Get Port Name
                    {
                        ValidPacket P = (ValidPacket)TxPktQ.Dequeue();
                        MsgCnt = -1;
                        CD = P.Byte[1];
                        INST = P.Byte[2];
                        COMM = P.Byte[3];
                        SCOMM = P.Byte[4];
                        ReqPkt = P;
                        CallBackParm2 = P.CallBackParm2;
                        // No timer is restarted here; the exchange continues in RxAckNack with the
                        // reply to the follow-up.
                        Send(P.Byte, 1, RcvState.State_RxAckNack);
                        return;
                    }
                }
                else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'C') && (SCOMM == (byte)'F'))
                {
                    if (TxPktQ.Count > 0)
                    {
                        ValidPacket P = (ValidPacket)TxPktQ.Dequeue();
                        MsgCnt = -1;
                        CD = P.Byte[1];
                        INST = P.Byte[2];
                        COMM = P.Byte[3];
                        SCOMM = P.Byte[4];
                        ReqPkt = P;
                        CallBackParm2 = P.CallBackParm2;
                        Send(P.Byte, 1, RcvState.State_RxAckNack);
                        return;
                    }
                } 
            }

                // Any other reply drops the queued follow-ups of a multi-step request, so they
                // are not sent without their first step.
                if (Buf[1] != '2')
                {
                    if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'0') && (SCOMM == (byte)'F'))
                    {
                        if (TxPktQ.Count > 0)   // SDI Setup request - Get Port Name
                            TxPktQ.Dequeue();
                    }
                    else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'D') && (SCOMM == (byte)'8'))
                    {
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                    }
                    else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'D') && (SCOMM == (byte)'0'))
                    {
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                    }
                    else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'C') && (SCOMM == (byte)'F'))
                    {
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                    }
                    else if ((CD == (byte)'1') && (INST == (byte)'3') && (COMM == (byte)'F') && (SCOMM == (byte)'B'))
                    {
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                        if (TxPktQ.Count > 0)
                            TxPktQ.Dequeue();
                    }
                }

                // IsValid sees only the first frame, with Len 10. A failure counts a data error
                // and ends the exchange without a callback.
                if ((IsValid != null)  && (!IsValid(Pkt)))
                {
                    ++Status.DataErrorCount;
                    Err = 3;
                    LogWriteEntry(LogLevel.DEBUG, "Protocol error.", System.Diagnostics.EventLogEntryType.Error);

                    SetT(Config.Ta, 1);
                    return;
                }

            // The count is two ASCII hex digits, the low digit in byte 2 and the high digit in
            // byte 3, plus one for this frame; subtracting '7' maps 'A'..'F' to 10..15. Example:
            // bytes '4' and '1' give 4 + 16 * 1 + 1 = 21 frames, so RxPacket waits for 200 more
            // bytes. Letters are expected in uppercase.
            if ((First[1] == '0') && (MsgCnt == -1))
            {
                if (First[2] <= '9')
                    if (First[3] <= '9')
                        MsgCnt = First[2] - '0' + 16 * (First[3] - '0') + 1;
                    else
                        MsgCnt = First[2] - '0' + 16 * (First[3] - '7') + 1;

                else
                    if (First[3] <= '9')
                        MsgCnt = First[2] - '7' + 16 * (First[3] - '0') + 1;
                    else
                        MsgCnt = First[2] - '7' + 16 * (First[3] - '7') + 1;
            }

            // Clamping keeps the wait between 1 and 63 frames. A -1 that is still set when byte 1
            // is not '0' becomes 1, so the exchange ends with this frame.
            if (MsgCnt > 63)//extended header response
                MsgCnt = 63;
            if (MsgCnt < 1)
                MsgCnt = 1;
            // A frame that starts with the byte value 2, followed by '2', '3', '1' and a fifth
            // byte other than '0', ends the exchange at once. That fifth byte becomes the error
            // code passed to the callback.
            if ((Pkt.Data[0] == 2) && (Pkt.Data[1] == '2')  && (Pkt.Data[2] == '3') && (Pkt.Data[3] == '1') && (Pkt.Data[4] != '0'))
            {
                MsgCnt = 1;
                ++Status.DataErrorCount;
                Err = Pkt.Data[4];
            }
            // On completion, the timer is stopped, payload bytes 2 to 7 of First are moved to the
            // front of Pkt.Data with Len set to 6, and the timer is restarted with Config.Ta
            // before the callback. Unlike the error paths above, this path skips the callback when
            // it is null.
            if ((MsgCnt == 1) || (First[1] == '1'))//We Got Our Response
            {
                StopT();
                if (First[1] == '1')
                {
                    ++Status.DataErrorCount;
                    Err = 7;
                }
                memcpy(ref Pkt.Data, First, 2, 6);
                Pkt.Len = 6;
                SetT(Config.Ta, 1);
                if (CallBack != null)
                {
                    CallBack( Pkt, Err, CallBackParm, CallBackParm2, Data);                
                }
            }
            else
            {
                // The remaining frames arrive in one read of (MsgCnt - 1) * 10 bytes; for example,
                // MsgCnt 4 asks for 30 bytes, which RxPacket handles.
                ByteReceipt((uint)((MsgCnt - 1) * 10), RcvState.State_RxPacket);
            }
        }

        /// <summary>
        /// Handles the frames that follow the first one. The reply is rejected if any frame carries
        /// the error pattern that RxFirst checks. Otherwise every frame is validated with IsValid,
        /// and the 6 payload bytes of First and of each following frame are joined into one packet
        /// for the callback. Data again carries a copy of the first frame.
        /// </summary>
        public override void RxPacket(uint Err, uint numBytes)
        {
            LogWriteEntry(LogLevel.DEBUG, "INCOM RxPacket called.  "
                + "Err = " + Err + " numBytes = " + numBytes,
                        System.Diagnostics.EventLogEntryType.Information);

            byte[] Buf = RxBuffer;
            RawPacket Pkt = new RawPacket();
            byte[] Data = new byte[10];
            memcpy(ref Data, First, 10); // this one really needs to make a copy 
            int i, j;

            // Only whole frames are checked: with numBytes 25, the frames at offsets 0 and 10 are
            // examined and the last 5 bytes are not. The loop does not stop at a match; it only
            // sets Err to 1.
            for (i = 1; ((i * 10) <= numBytes); i++)
            {
                if ((Buf[(i - 1) * 10] == 2) && (Buf[(i - 1) * 10 + 1] == '2') && (Buf[(i - 1) * 10 + 2] == '3') && (Buf[(i - 1) * 10 + 3] == '1') && (Buf[(i - 1) * 10 + 4] != '0'))
                {
                    Err = 1;
                }
            }

            // Err here is either the transport error passed in or the 1 set above. The callback
            // gets a RawPacket with nothing filled in, since Pkt.Data is assigned only below.
            if (Err != 0)
            {
                ++Status.DataErrorCount;
                SetT(Config.Ta, 1);
                CallBack(Pkt, Err, CallBackParm, CallBackParm2, Data);
                return;
            }

            // The 777-byte buffer is larger than the 378 bytes that 63 frames produce.
            Pkt.Data = new byte[777];
            // Frame i is copied to the front of Pkt.Data and validated on its own. Every frame
            // in Buf, from offset 0 on, is validated here, since RxFirst checked only the first
            // frame. The bound 267 keeps copies within the demo-sized area.
            for (i = 0; (i * 10) < numBytes; i++)
            {
                if ((i * 10 + 10) < 267) memcpy(ref Pkt.Data, Buf, i * 10, 10);
                if ((IsValid != null) && (!IsValid(Pkt)))
                {
                    ++Status.DataErrorCount;
                    Err = 3;
                    LogWriteEntry(LogLevel.DEBUG, "Protocol error.", System.Diagnostics.EventLogEntryType.Error);
                    SetT(Config.Ta, 1);
                    return;
                }
            }
            // The payload is assembled only after validation because validation reuses the front
            // of Pkt.Data. The first frame's payload now goes to offset 0, overwriting whatever
            // frame was validated last.
            memcpy(ref Pkt.Data, First, 2, 6);
            // Frame j, at Buf offset (j - 1) * 10, contributes its bytes 2 to 7 at Pkt.Data offset
            // j * 6. Example: for j = 2, the frame starts at Buf offset 10, so Buf bytes 12..17
            // land at Pkt.Data 12..17.
            for (j = 1; (j * 10) <= numBytes; j++)
            {
                if ((j * 6 + 6) < 777) memcpy(ref Pkt.Data, j * 6, Buf, (j * 10) + 2 - 10, 6);
            }

            // The maximum of 63 frames gives a length of 378.
            Pkt.Len = (short)(((numBytes) / 10) * 6 + 6);

            // The timer restarts before the callback, as in RxFirst.
            SetT(Config.Ta, 1);
            CallBack(Pkt, Err, CallBackParm, CallBackParm2, Data); // process the long packet
        }

        /// <summary>
        /// Writes a value as three hex byte pairs, six characters from Offset onward, so
        /// consecutive calls step by 6. The pairs are the low byte and then the high byte of the
        /// value cast to ushort, followed by a flag byte that always has 0x40 and adds 0x80 when
        /// Val is negative. The cast drops any fraction. Example: 1050 is 0x041A, giving
        /// '1','A','0','4','4','0'.
        /// </summary>
        void AddFloat24(byte[] Pkt, int Offset, float Val)
        {
            sprintf02X(ref Pkt, Offset, (byte)((((ushort)Val) % 256)));
            sprintf02X(ref Pkt, Offset + 2, (byte)((((ushort)Val) / 256)));
            byte Temp = 0;
            if (Val < 0) Temp |= 0x80;
            Temp |= 0x40;
            sprintf02X(ref Pkt, Offset + 4, Temp);
        }

        /// <summary>
        /// Writes Value as two uppercase ASCII hex digits at Offset, high nibble first; 0x30 is '0'
        /// and 0x41 is 'A'. Example: 0xB5 writes 'B' and then '5'. The array needs room for both
        /// Data[Offset] and Data[Offset + 1].
        /// </summary>
        void sprintf02X(ref byte[] Data, int Offset, byte Value)
        {
            if ((Value / 0x10) >= 0x0A)
                Data[Offset] = (byte)(((Value / 0x10) - 0x0A) + 0x41);
            else
                Data[Offset] = (byte)((Value / 0x10) + 0x30);

            if ((Value % 0x10) >= 0x0A)
                Data[Offset + 1] = (byte)(((Value % 0x10) - 0x0A) + 0x41);
            else
                Data[Offset + 1] = (byte)((Value % 0x10) + 0x30);
        }

        /// <summary>
        /// Reverses sprintf02X, reading Data[0] as the high digit and Data[1] as the low digit. Any
        /// byte at or above 0x41 is read as a letter, so letters must be uppercase. Example:
        /// '3','C' gives 0x3C, which is 60. The zero byte that callers put after the digits is
        /// never read.
        /// </summary>
        void sscanf02X(byte[] Data, ref byte Val)
        {
            if (Data[0] >= 0x41)
                Val = (byte)((Data[0] - 0x41 + 0x0A) * 0x10);
            else
                Val = (byte)((Data[0] - 0x30) * 0x10);

            if (Data[1] >= 0x41)
                Val += (byte)(Data[1] - 0x41 + 0x0A);
            else
                Val += (byte)(Data[1] - 0x30);
        }

        /// <summary>
        /// Reads four hex digits, most significant first: the first byte is built, multiplied by
        /// 0x100, and the second byte is added. Example: '0','1','E','0' gives 0x01E0, which is
        /// 480.
        /// </summary>
        void sscanf04X(byte[] Data, ref int Val)
        {
            if (Data[0] >= 0x41)
                Val = (Data[0] - 0x41 + 0x0A) * 0x10;
            else
                Val = (Data[0] - 0x30) * 0x10;

            if (Data[1] >= 0x41)
                Val += (Data[1] - 0x41 + 0x0A);
            else
                Val += (Data[1] - 0x30);

            Val *= 0x100;

            if (Data[2] >= 0x41)
                Val += (Data[2] - 0x41 + 0x0A) * 0x10;
            else
                Val += (Data[2] - 0x30) * 0x10;

            if (Data[3] >= 0x41)
                Val += (Data[3] - 0x41 + 0x0A);
            else
                Val += (Data[3] - 0x30);
        }

        /// <summary>
        /// Uses the same scheme over eight digits, multiplying by 0x100 after each byte pair.
        /// Example: '0','0','0','0','0','3','E','8' gives 1000.
        /// </summary>
        void sscanf08X(byte[] Data, ref int Val)
        {
            if (Data[0] >= 0x41)
                Val = (Data[0] - 0x41 + 0x0A) * 0x10;
            else
                Val = (Data[0] - 0x30) * 0x10;

            if (Data[1] >= 0x41)
                Val += (Data[1] - 0x41 + 0x0A);
            else
                Val += (Data[1] - 0x30);

            Val *= 0x100;

            if (Data[2] >= 0x41)
                Val += (Data[2] - 0x41 + 0x0A) * 0x10;
            else
                Val += (Data[2] - 0x30) * 0x10;

            if (Data[3] >= 0x41)
                Val += (Data[3] - 0x41 + 0x0A);
            else
                Val += (Data[3] - 0x30);

            Val *= 0x100;

            if (Data[4] >= 0x41)
                Val += (Data[4] - 0x41 + 0x0A) * 0x10;
            else
                Val += (Data[4] - 0x30) * 0x10;

            if (Data[5] >= 0x41)
                Val += (Data[5] - 0x41 + 0x0A);
            else
                Val += (Data[5] - 0x30);

            Val *= 0x100;

            if (Data[6] >= 0x41)
                Val += (Data[6] - 0x41 + 0x0A) * 0x10;
            else
                Val += (Data[6] - 0x30) * 0x10;

            if (Data[7] >= 0x41)
                Val += (Data[7] - 0x41 + 0x0A);
            else
                Val += (Data[7] - 0x30);
        }

        /// <summary>
        /// Produces demo-mode replies in P.Data as two-digit hex fields. A packet whose byte 1 is
        /// '1' is a new command: it is saved in DemoLastCmdPkt and answered from its bytes 2 to 4.
        /// Any other packet is a continuation: its 6 payload bytes are stored in DemoData and
        /// answered according to the saved command. The tick count t varies the values between
        /// calls; for example, 1036 + t % 30 stays within 1036..1065.
        /// </summary>
        protected override void GetDemoData(ref RawPacket P, int DType, string DeviceTypeName)
        {
            int i;
            int t = System.Environment.TickCount;
            byte sig;
            int j;

            // These are taken before the branch so continuation frames use the saved command; a
            // new command reloads them below.
            byte SecondDemoReqCmd = DemoLastCmdPkt[2];
            byte ThirdDemoReqCmd = DemoLastCmdPkt[3];
            byte FourthDemoReqCmd = DemoLastCmdPkt[4];

            byte[] TempBfr = new byte[7];

            if (P.Data[1] == '1')
            {
                DataCnt = 0;
                memcpy(ref DemoLastCmdPkt, P.Data, 10);
                SecondDemoReqCmd = DemoLastCmdPkt[2];
                ThirdDemoReqCmd = DemoLastCmdPkt[3];
                FourthDemoReqCmd = DemoLastCmdPkt[4];
                // 3 0 0 replies with 6 bytes and a count of 0 at offset 4, and 3 0 1 with 12
                // bytes. For 3 0 5 through 3 0 A, P.Len is not set here and keeps the value it
                // came with.
                if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '0'))
                {
                    P.Len = 6;
                    sprintf02X(ref P.Data, 4, 0);				       // CNT
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '1'))
                {
                    P.Len = 12;
                    sprintf02X(ref P.Data, 0, 1);					// DEVICE NUMBER
                    sprintf02X(ref P.Data, 2, 8);				    // SEABUS REQUEST
                    sprintf02X(ref P.Data, 4, 0);					// CNT
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '5'))
                {
                    // Each measurement is a six-character AddFloat24 field, so fields sit 6 apart.
                    AddFloat24(P.Data, 0, 1036 + t % 30);	// I1
                    AddFloat24(P.Data, 6, 1024 + t % 20);	// I2
                    AddFloat24(P.Data, 12, 1048 + t % 40);	// I0
                    AddFloat24(P.Data, 18, 45 + t % 5);    // FREQ
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '6'))
                {
                    AddFloat24(P.Data, 0, 276 + t % 5);	// AB
                    AddFloat24(P.Data, 6, 277 + t % 5); 	// BC
                    AddFloat24(P.Data, 12, 278 + t % 5);	// CA
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '7'))
                {
                    AddFloat24(P.Data, 0, 118 + t % 4);	// AN
                    AddFloat24(P.Data, 6, 120 + t % 4);	// BN
                    AddFloat24(P.Data, 12, 121 + t % 4);	// CN
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '8'))
                {
                    AddFloat24(P.Data, 0, 5000 + t % 10);	// 3PA
                    AddFloat24(P.Data, 6, 5000 + t % 10);	// 3PAR
                    AddFloat24(P.Data, 12, 283500 + t % 10000);	// 3PAP
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == '9'))
                {
                    AddFloat24(P.Data, 0, 60f);	// FREQ
                    AddFloat24(P.Data, 6, 5000 + t % 10);	// 3PA
                    AddFloat24(P.Data, 12, 91 + t % 10);	// 3PF
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == 'A'))
                {
                    AddFloat24(P.Data, 0, 283500 + t % 10000);	// PHRACT_A
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '5'))
                {
                    // From here on, the value at offset 0 and P.Len satisfy P.Len = value * 6 + 6;
                    // for example, 20 gives 126. Values in this block are plain integers written
                    // low byte first as separate hex pairs, without the flag byte that AddFloat24
                    // adds.
                    P.Len = 126;
                    sprintf02X(ref P.Data, 0, 20);

                    sprintf02X(ref P.Data, 16, (byte)(((1036 + t % 30) % 256))); //I1
                    sprintf02X(ref P.Data, 18, (byte)(((1036 + t % 30) / 256)));
                    sprintf02X(ref P.Data, 20, 0);
                    sprintf02X(ref P.Data, 22, 0);
                    sprintf02X(ref P.Data, 24, (byte)(((1024 + t % 20) % 256))); //I2
                    sprintf02X(ref P.Data, 26, (byte)(((1024 + t % 20) / 256)));
                    sprintf02X(ref P.Data, 28, 0);
                    sprintf02X(ref P.Data, 30, 0);
                    sprintf02X(ref P.Data, 32, (byte)(((1048 + t % 40) % 256))); //I0
                    sprintf02X(ref P.Data, 34, (byte)(((1048 + t % 40) / 256)));
                    sprintf02X(ref P.Data, 36, 0);
                    sprintf02X(ref P.Data, 38, 0);
                    sprintf02X(ref P.Data, 40, (byte)(((276 + t % 5) % 256))); //AB
                    sprintf02X(ref P.Data, 42, (byte)(((276 + t % 5) / 256)));
                    sprintf02X(ref P.Data, 44, 0);
                    sprintf02X(ref P.Data, 46, 0);
                    sprintf02X(ref P.Data, 48, (byte)(((277 + t % 5) % 256))); //BC
                    sprintf02X(ref P.Data, 50, (byte)(((277 + t % 5) / 256)));
                    sprintf02X(ref P.Data, 52, 0);
                    sprintf02X(ref P.Data, 54, 0);
                    sprintf02X(ref P.Data, 56, (byte)(((278 + t % 5) % 256))); //CA
                    sprintf02X(ref P.Data, 58, (byte)(((278 + t % 5) / 256)));
                    sprintf02X(ref P.Data, 60, 0);
                    sprintf02X(ref P.Data, 62, 0);
                    sprintf02X(ref P.Data, 64, (byte)(((118 + t % 4) % 256))); //AN
                    sprintf02X(ref P.Data, 66, (byte)(((118 + t % 4) / 256)));
                    sprintf02X(ref P.Data, 68, 0);
                    sprintf02X(ref P.Data, 70, 0);
                    sprintf02X(ref P.Data, 72, (byte)(((120 + t % 4) % 256))); //BN
                    sprintf02X(ref P.Data, 74, (byte)(((120 + t % 4) / 256)));
                    sprintf02X(ref P.Data, 76, 0);
                    sprintf02X(ref P.Data, 78, 0);
                    sprintf02X(ref P.Data, 80, (byte)(((121 + t % 4) % 256))); //CN
                    sprintf02X(ref P.Data, 82, (byte)(((121 + t % 4) / 256)));
                    sprintf02X(ref P.Data, 84, 0);
                    sprintf02X(ref P.Data, 86, 0);

                    sprintf02X(ref P.Data, 90, (byte)(((5000 + t % 10) % 256))); //3PA
                    sprintf02X(ref P.Data, 92, (byte)(((5000 + t % 10) / 256)));
                    sprintf02X(ref P.Data, 94, 0);
                    sprintf02X(ref P.Data, 96, (byte)(((5000 + t % 10) % 256)));//3PAR
                    sprintf02X(ref P.Data, 98, (byte)(((5000 + t % 10) / 256)));
                    sprintf02X(ref P.Data, 100, 0);
                    sprintf02X(ref P.Data, 102, (byte)(((5000 + t % 10) % 256)));//3PF
                    sprintf02X(ref P.Data, 104, (byte)(((5000 + t % 10) / 256)));
                    sprintf02X(ref P.Data, 106, 0);
                    sprintf02X(ref P.Data, 108, (byte)(60));//FREQ
                    sprintf02X(ref P.Data, 110, 0);
                    sprintf02X(ref P.Data, 112, 0);
                    // P1P spans three bytes. For t % 1000 of 0, 2835000 is 0x2B4238, written as
                    // 38, 42 and 2B.
                    sprintf02X(ref P.Data, 114, (byte)(((2835000 + t % 1000) % 256)));//P1P
                    sprintf02X(ref P.Data, 116, (byte)(((2835000 + t % 1000) / 256) % 256));
                    sprintf02X(ref P.Data, 118, (byte)(((2835000 + t % 1000) / 65536)));
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == 'C') && (FourthDemoReqCmd == '9'))
                {
                    // 3 C 9 reports the demo configuration from the static fields, which a 3 F 9
                    // upload in the continuation branch overwrites. The offsets match the ones
                    // that branch reads, for example Freq at 12 and PTPri as four pairs at 24 to
                    // 31.
                    P.Len = 258;
                    sprintf02X(ref P.Data, 0, 42);

                    //put ID info here, skip 12 bytes
                    sprintf02X(ref P.Data, 12, Freq); //Rated Freq
                    sprintf02X(ref P.Data, 14, SysCfg);	// SYSTEM_CFG

                    sprintf02X(ref P.Data, 16, (byte)(LNRat % 256)); //LN_RATED
                    sprintf02X(ref P.Data, 18, (byte)(LNRat / 256));
                    sprintf02X(ref P.Data, 20, (byte)(LLRat % 256)); //LL_RATED
                    sprintf02X(ref P.Data, 22, (byte)(LLRat / 256));

                    sprintf02X(ref P.Data, 24, (byte)(PTPri % 256)); //PH_PRI
                    sprintf02X(ref P.Data, 26, (byte)(PTPri / 256));
                    sprintf02X(ref P.Data, 28, (byte)(PTPri / 65536 % 256));
                    sprintf02X(ref P.Data, 30, (byte)(PTPri / 65536 / 256));

                    sprintf02X(ref P.Data, 32, (byte)(CTPri % 256)); //PH_CT
                    sprintf02X(ref P.Data, 34, (byte)(CTPri / 256));

                    sprintf02X(ref P.Data, 36, kWDIntLen);//kW_D_INT_LGTH
                    sprintf02X(ref P.Data, 38, ADIntLen);//A_D_INT_LGTH

                    sprintf02X(ref P.Data, 42, kWDNumInt);	// kW_D_NUM_INT

                    sprintf02X(ref P.Data, 212, (byte)(GndCTPri % 256));//GND_CT_RAT_PRI
                    sprintf02X(ref P.Data, 214, (byte)(GndCTPri / 256));
                    sprintf02X(ref P.Data, 236, CTSec);//CT_GND_PRI
                    sprintf02X(ref P.Data, 238, PTSec);//PT_GND_PRI
                }
                // SEA-bus Motor Order Event
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == 'C') && (FourthDemoReqCmd == 'C'))
                {
                    // 3 C C returns a 258-byte reply with a few fixed fields; offsets not written
                    // keep whatever P.Data held when it came in.
                    P.Len = 258;
                    sprintf02X(ref P.Data, 0, 42);

                    sprintf02X(ref P.Data, 6, 12);
                    sprintf02X(ref P.Data, 8, 64);
                    sprintf02X(ref P.Data, 18, 12);

                    sprintf02X(ref P.Data, 20, 0x12);
                    sprintf02X(ref P.Data, 22, 0x05);
                    sprintf02X(ref P.Data, 24, 0x31);
                    sprintf02X(ref P.Data, 26, 0x10);
                    sprintf02X(ref P.Data, 28, 0x20);
                }
                // Swapping each adjacent pair over bytes 0 to 265 puts every two-digit field
                // written above low digit first. The sscanf calls in the continuation branch undo
                // this order by reversing each pair into TempBfr. The swap runs for every new
                // command, including commands that match no branch above.
                for (i = 0; i < 265; i += 2)
                {
                    byte b;
                    b = P.Data[i]; P.Data[i] = P.Data[i + 1]; P.Data[i + 1] = b;
                }
                // Byte 266 is set to 1 for every new command; in the continuation branch it is set
                // only once a reply is complete.
                P.Data[266] = 1;
            }
            else
            {
                byte ByteCnt;
                // DataCnt counts stored payloads, so the first continuation lands at DemoData
                // offset 0, the second at 6, and so on.
                memcpy(ref DemoData, 6 * DataCnt, P.Data, 2, 6);
                DataCnt++;

                // 3 0 F answers with one event block, chosen by the number in the first two
                // payload digits, which are stored low digit first.
                if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == '0') && (FourthDemoReqCmd == 'F'))
                {
                    sig = 0;
                    TempBfr[0] = DemoData[1];
                    TempBfr[1] = DemoData[0];
                    TempBfr[2] = 0;
                    sscanf02X(TempBfr, ref sig);
                    // A number outside 3 to 12 writes no event block, but the pair swap and the
                    // marker below still run.
                    switch (sig)
                    {
                        case 3:		// General Info E. 1NOR0C03
                            P.Len = 42;
                            sprintf02X(ref P.Data, 0, 6);	    // EVENT NUMBER

                            AddFloat24(P.Data, 6, 1036 + t % 30);		// I1
                            AddFloat24(P.Data, 12, 1024 + t % 20);		// I2
                            AddFloat24(P.Data, 18, 1048 + t % 40);		// I0
                            AddFloat24(P.Data, 24, 37 + t % 10);		// IGND
                            AddFloat24(P.Data, 30, 55 + t % 10);		// IAVG
                            AddFloat24(P.Data, 36, 1036 + t % 30);		// I5
                            break;
                        case 4:	// General Voltage Info A. 1NOR0C04
                            P.Len = 30;
                            sprintf02X(ref P.Data, 0, 4);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 276 + t % 5);		// AB
                            AddFloat24(P.Data, 12, 277 + t % 5);		// BC
                            AddFloat24(P.Data, 18, 278 + t % 5);		// CA
                            AddFloat24(P.Data, 24, 277 + t % 5);		// AVG
                            break;
                        case 5:	// General Voltage Info B. 1NOR0C05
                            P.Len = 36;
                            sprintf02X(ref P.Data, 0, 5);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 118 + t % 4);		// AN
                            AddFloat24(P.Data, 12, 120 + t % 4);		// BN
                            AddFloat24(P.Data, 18, 121 + t % 4);		// CN
                            AddFloat24(P.Data, 24, 120 + t % 4);		// AVG
                            AddFloat24(P.Data, 30, 122 + t % 4);
                            break;
                        case 6:	// Motor MW VAr PF PA Info A. 1NOR0C06
                            P.Len = 54;
                            sprintf02X(ref P.Data, 0, 8);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);			// 3PA
                            AddFloat24(P.Data, 12, 5000 + t % 10);		// 3PAR
                            AddFloat24(P.Data, 18, 5000 + t % 10);		// 3PAP
                            AddFloat24(P.Data, 24, (float)((90 + t % 10) / 100.0));			// 3PF
                            AddFloat24(P.Data, 30, (float)((90 + t % 10) / 100.0));		// ACTUAL_PF_A;
                            AddFloat24(P.Data, 36, 60);		// FREQ;
                            AddFloat24(P.Data, 42, 12 + t % 10);		// I2/I1;
                            AddFloat24(P.Data, 48, 21 + t % 10);		// I2/IP;
                            break;
                        case 7:	// Motor PA Info B, 1NOR0C07
                            P.Len = 96;
                            sprintf02X(ref P.Data, 0, 15);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);			// 1PA
                            AddFloat24(P.Data, 12, 5000 + t % 10);		// 2PA
                            AddFloat24(P.Data, 18, 5000 + t % 10);		// 3PA
                            AddFloat24(P.Data, 24, 5000 + t % 10);		// AVG_PA
                            AddFloat24(P.Data, 30, 5000 + t % 10);		// MAX_PHASE_DEV
                            AddFloat24(P.Data, 36, 5000 + t % 10);		// A_RATIO_UP
                            AddFloat24(P.Data, 42, 5000 + t % 10);		// A_RATIO_SS
                            AddFloat24(P.Data, 48, 5000 + t % 10);		// 3PU
                            AddFloat24(P.Data, 54, 5000 + t % 10);		// ACT_RATIO
                            AddFloat24(P.Data, 60, 5000 + t % 10);		// 3PUG
                            AddFloat24(P.Data, 66, 5000 + t % 10);		// POS_SEQS
                            AddFloat24(P.Data, 72, 5000 + t % 10);		// NEG_SEQS
                            AddFloat24(P.Data, 78, 5000 + t % 10);		// ZRO_SEQS
                            AddFloat24(P.Data, 84, 5000 + t % 10);		// UNBALV
                            AddFloat24(P.Data, 90, 5000 + t % 10);		// RTD_MAX_TEMP
                            break;
                        case 8:	// MotorInfoA, 1NOR0C08
                            P.Len = 78;
                            sprintf02X(ref P.Data, 0, 12);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);		// START_1PA
                            AddFloat24(P.Data, 12, 5000 + t % 10);		// START_2PA
                            AddFloat24(P.Data, 18, 5000 + t % 10);		// START_3PA
                            AddFloat24(P.Data, 24, 5000 + t % 10);		// START_AVG_PA
                            AddFloat24(P.Data, 30, 5000 + t % 10);		// MAX_START_PHASE
                            AddFloat24(P.Data, 36, 5000 + t % 10);		// START_A_RATIO
                            AddFloat24(P.Data, 42, 5000 + t % 10);		// START_3PU
                            AddFloat24(P.Data, 48, 5000 + t % 10);		// ACT_S_RATIO
                            AddFloat24(P.Data, 54, 5000 + t % 10);		// 3PUG
                            AddFloat24(P.Data, 60, 5000 + t % 10);		// POS_SEQS
                            AddFloat24(P.Data, 66, 5000 + t % 10);		// NEG_SEQS
                            AddFloat24(P.Data, 72, 5000 + t % 10);		// ZRO_SEQS
                            break;
                        case 9:	// MotorInfoB, 1NOR0C09
                            P.Len = 66;
                            sprintf02X(ref P.Data, 0, 10);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);		// START_1PA
                            AddFloat24(P.Data, 12, 5000 + t % 10);		// START_2PA
                            AddFloat24(P.Data, 18, 5000 + t % 10);		// START_3PA
                            AddFloat24(P.Data, 24, 5000 + t % 10);		// START_AVG_PA
                            AddFloat24(P.Data, 30, 5000 + t % 10);		// MAX_START_PHASE
                            AddFloat24(P.Data, 36, 5000 + t % 10);		// START_A_RATIO
                            AddFloat24(P.Data, 42, 5000 + t % 10);		// START_PA
                            AddFloat24(P.Data, 48, 5000 + t % 10);		// START_PAR
                            AddFloat24(P.Data, 54, 5000 + t % 10);		// POS_S_SEQS
                            AddFloat24(P.Data, 60, 5000 + t % 10);		// NEG_S_SEQS
                            break;
                        case 10:	// MotARBInfoA, 1NOR0C0A
                            P.Len = 54;
                            sprintf02X(ref P.Data, 0, 8);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);		// 3PF
                            AddFloat24(P.Data, 12, 5000 + t % 10);		// ACTUAL_PF_A
                            AddFloat24(P.Data, 18, 5000 + t % 10);		// FREQ
                            AddFloat24(P.Data, 24, 5000 + t % 10);		// I2_I1
                            AddFloat24(P.Data, 30, 5000 + t % 10);		// I2_IP
                            AddFloat24(P.Data, 36, 5000 + t % 10);		// FREQ
                            AddFloat24(P.Data, 42, 5000 + t % 10);		// MIN_RMS_V
                            AddFloat24(P.Data, 48, 5000 + t % 10);		// MAX_RMS_V
                            break;
                        case 11:	// MotARBInfoB, 1NOR0C0B
                            P.Len = 102;
                            sprintf02X(ref P.Data, 0, 16);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);	// MIN_AN
                            AddFloat24(P.Data, 12, 5000 + t % 10);	// MAX_AN
                            AddFloat24(P.Data, 18, 5000 + t % 10);	// MIN_BN
                            AddFloat24(P.Data, 24, 5000 + t % 10);	// MAX_BN
                            AddFloat24(P.Data, 30, 5000 + t % 10);	// MIN_CN
                            AddFloat24(P.Data, 36, 5000 + t % 10);	// MAX_CN
                            AddFloat24(P.Data, 42, 5000 + t % 10);	// MIN_AB
                            AddFloat24(P.Data, 48, 5000 + t % 10);	// MAX_AB
                            AddFloat24(P.Data, 54, 5000 + t % 10);	// MIN_BC
                            AddFloat24(P.Data, 60, 5000 + t % 10);	// MAX_BC 
                            AddFloat24(P.Data, 66, 5000 + t % 10);	// MIN_CA
                            AddFloat24(P.Data, 72, 5000 + t % 10);	// MAX_CA
                            AddFloat24(P.Data, 78, 5000 + t % 10);	// MIN_NEG_I2
                            AddFloat24(P.Data, 84, 5000 + t % 10);	// MAX_NEG_I2
                            AddFloat24(P.Data, 90, 5000 + t % 10);	// GND_CURR
                            AddFloat24(P.Data, 96, 5000 + t % 10);	// CHANGE_GND
                            break;
                        case 12:	// MotARBInfoC, 1NOR0C0C
                            P.Len = 102;
                            sprintf02X(ref P.Data, 0, 16);	// EVENT NUMBER

                            AddFloat24(P.Data, 6, 5000 + t % 10);	// MIN_V_1
                            AddFloat24(P.Data, 12, 5000 + t % 10);	// MAX_V_1
                            AddFloat24(P.Data, 18, 5000 + t % 10);	// MIN_I_1
                            AddFloat24(P.Data, 24, 5000 + t % 10);	// MAX_I_1
                            AddFloat24(P.Data, 30, 5000 + t % 10);	// MIN_V_2
                            AddFloat24(P.Data, 36, 5000 + t % 10);	// MAX_V_2
                            AddFloat24(P.Data, 42, 5000 + t % 10);	// MIN_I_2
                            AddFloat24(P.Data, 48, 5000 + t % 10);	// MAX_I_2
                            AddFloat24(P.Data, 54, 5000 + t % 10);	// MIN_V_3
                            AddFloat24(P.Data, 60, 5000 + t % 10);	// MAX_V_3
                            AddFloat24(P.Data, 66, 5000 + t % 10);	// MIN_I_3
                            AddFloat24(P.Data, 72, 5000 + t % 10);	// MAX_I_3
                            AddFloat24(P.Data, 78, 5000 + t % 10);	// MIN_V_4
                            AddFloat24(P.Data, 84, 5000 + t % 10);	// MAX_V_4
                            AddFloat24(P.Data, 90, 5000 + t % 10);	// MIN_I_4
                            AddFloat24(P.Data, 96, 5000 + t % 10);	// MAX_I_4
                            break;
                    }
                    for (j = 0; j < 265; j += 2)
                    {
                        byte b;
                        b = P.Data[j]; P.Data[j] = P.Data[j + 1]; P.Data[j + 1] = b;
                    }
                    P.Data[266] = 1;
                }
                else if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == 'C') && (FourthDemoReqCmd == 'F'))
                {
                    // The waveform request carries three numbers, each stored low digit first:
                    // WfmNum in payload bytes 0 and 1, WvbNum in bytes 2 and 3, and PktNum in
                    // bytes 4 and 5.
                    byte WfmNum = 0, WvbNum = 0, PktNum = 0;
                    TempBfr[0] = DemoData[5];
                    TempBfr[1] = DemoData[4];
                    TempBfr[2] = 0;
                    sscanf02X(TempBfr, ref PktNum);
                    TempBfr[0] = DemoData[3];
                    TempBfr[1] = DemoData[2];
                    TempBfr[2] = 0;
                    sscanf02X(TempBfr, ref WvbNum);
                    TempBfr[0] = DemoData[1];
                    TempBfr[1] = DemoData[0];
                    TempBfr[2] = 0;
                    sscanf02X(TempBfr, ref WfmNum);

                    P.Len = 258;
                    sprintf02X(ref P.Data, 0, 42);

                    // Packet 1 with WfmNum 1 and WvbNum 1 is the header. The trigger time and date
                    // are written as BCD; for example, hour 14 becomes 1 * 16 + 4 = 0x14 and is
                    // written as '1','4'. The year is stored as its offset from 2000.
                    if (WfmNum == 1 && WvbNum == 1 && PktNum == 1)
                    {
                        sprintf02X(ref P.Data, 2, 0);
                        sprintf02X(ref P.Data, 4, 0);
                        sprintf02X(ref P.Data, 6, 0);

                        sprintf02X(ref P.Data, 8, (byte)((DateTime.Now.Hour / 10) * 16 + (DateTime.Now.Hour % 10)));				// TRIG_TIME
                        sprintf02X(ref P.Data, 10, (byte)((DateTime.Now.Minute / 10) * 16 + (DateTime.Now.Minute % 10)));
                        sprintf02X(ref P.Data, 12, (byte)((DateTime.Now.Second / 10) * 16 + (DateTime.Now.Second % 10)));
                        sprintf02X(ref P.Data, 14, (byte)((DateTime.Now.Month / 10) * 16 + (DateTime.Now.Month % 10)));					// TRIG_DATE
                        sprintf02X(ref P.Data, 16, (byte)((DateTime.Now.Day / 10) * 16 + (DateTime.Now.Day % 10)));
                        sprintf02X(ref P.Data, 18, (byte)((((DateTime.Now.Year - 2000) / 10) * 16 + ((DateTime.Now.Year - 2000) % 10))));

                        // TRIG_SAMPLE 480000 is 0x075300, so its four pairs, lowest byte first,
                        // are 00, 53, 07 and 00.
                        i = 480000;										// TRIG_SAMPLE
                        sprintf02X(ref P.Data, 126, (byte)(i % 256));
                        sprintf02X(ref P.Data, 128, (byte)((i / 256)));
                        sprintf02X(ref P.Data, 130, (byte)((i / 65536) % 256));
                        sprintf02X(ref P.Data, 132, (byte)((i / 65536) / 256));

                        i = 1000;										// POST_TRIG_SA
                        sprintf02X(ref P.Data, 134, (byte)(i % 256));
                        sprintf02X(ref P.Data, 136, (byte)((i / 256)));
                        sprintf02X(ref P.Data, 138, (byte)((i / 65536) % 256));
                        sprintf02X(ref P.Data, 140, (byte)((i / 65536) / 256));

                        sprintf02X(ref P.Data, 150, (byte)((PTPri) % 256));
                        sprintf02X(ref P.Data, 152, (byte)((PTPri / 256)));
                        sprintf02X(ref P.Data, 154, (byte)((PTPri / 65536) % 256));
                        sprintf02X(ref P.Data, 156, (byte)((PTPri / 65536) / 256));

                        sprintf02X(ref P.Data, 158, (byte)((CTPri) % 256));
                        sprintf02X(ref P.Data, 160, (byte)((CTPri / 256)));
                    }
                    else if (PktNum == 2)
                    {
                        // Packet 2 carries 64 samples at 32 per cycle, which is two full cycles.
                        // Each 16-bit sample is two pairs, 4 characters apart, starting at offset
                        // 2. WfmNum shifts the window by 64 samples, and WvbNum shifts the phase
                        // by 2 * PI / 3 per step. The amplitude is 10000.
                        for (i = 0; i < 64; i++) // FREQ==60Hz, SAMPLES PER CYCLE==32
                        {
                            double Temp = Math.Sin(((float)(i + (WfmNum - 1) * 64) / 32) * 2 * PI + 2 * PI / 3 * (float)WvbNum) * 10000;
                            sprintf02X(ref P.Data, 2 + i * 4, (byte)((ushort)Temp % 256));
                            sprintf02X(ref P.Data, 4 + i * 4, (byte)((ushort)Temp / 256));
                        }
                    }
                    else if (PktNum == 3)
                    {
                        // Packet 3 uses 128 samples per cycle, so its 64 samples span half a
                        // cycle; the layout is the same as for packet 2. Any other PktNum leaves
                        // the payload area as it came.
                        for (i = 0; i < 64; i++)// FREQ==60Hz, SAMPLES PER CYCLE==128
                        {
                            double Temp = Math.Sin(((float)(i + (WfmNum - 1) * 64) / 128) * 2 * PI + 2 * PI / 3 * (float)WvbNum) * 10000;
                            sprintf02X(ref P.Data, 2 + i * 4, (byte)((ushort)Temp % 256));
                            sprintf02X(ref P.Data, 4 + i * 4, (byte)((ushort)Temp / 256));
                        }
                    }

                    for (j = 0; j < 265; j += 2)
                    {
                        byte b;
                        b = P.Data[j]; P.Data[j] = P.Data[j + 1]; P.Data[j + 1] = b;
                    }
                    P.Data[266] = 1;
                }
                else
                {
                    // Other commands accumulate frames until DataCnt reaches the count held in the
                    // first two digits of the first stored payload. Until then P.Data is returned
                    // without the swap or the marker. Example: a count of 3 completes on the third
                    // continuation.
                    ByteCnt = 0;
                    TempBfr[0] = DemoData[1];
                    TempBfr[1] = DemoData[0];
                    TempBfr[2] = 0;
                    sscanf02X(TempBfr, ref ByteCnt);
                    if (DataCnt >= ByteCnt)
                    {
                        // 3 F 9 uploads configuration. Each field is read from DemoData at the
                        // offset 3 C 9 writes, with its digit order fully reversed into CfgBfr,
                        // and stored in the static fields, so later 3 C 9 replies on any instance
                        // report it. Example: LNRat stored as '0','E','1','0' at 16..19 reads back
                        // as 0x01E0, which is 480.
                        if ((SecondDemoReqCmd == '3') && (ThirdDemoReqCmd == 'F') && (FourthDemoReqCmd == '9'))
                        {
                            byte[] CfgBfr = new byte[9];
                            CfgBfr[0] = DemoData[13];
                            CfgBfr[1] = DemoData[12];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref Freq);
                            CfgBfr[0] = DemoData[15];
                            CfgBfr[1] = DemoData[14];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref SysCfg);
                            CfgBfr[0] = DemoData[19];
                            CfgBfr[1] = DemoData[18];
                            CfgBfr[2] = DemoData[17];
                            CfgBfr[3] = DemoData[16];
                            CfgBfr[4] = 0;
                            sscanf04X(CfgBfr, ref LNRat);
                            CfgBfr[0] = DemoData[23];
                            CfgBfr[1] = DemoData[22];
                            CfgBfr[2] = DemoData[21];
                            CfgBfr[3] = DemoData[20];
                            CfgBfr[4] = 0;
                            sscanf04X(CfgBfr, ref LLRat);
                            CfgBfr[0] = DemoData[31];
                            CfgBfr[1] = DemoData[30];
                            CfgBfr[2] = DemoData[29];
                            CfgBfr[3] = DemoData[28];
                            CfgBfr[4] = DemoData[27];
                            CfgBfr[5] = DemoData[26];
                            CfgBfr[6] = DemoData[25];
                            CfgBfr[7] = DemoData[24];
                            CfgBfr[8] = 0;
                            sscanf08X(CfgBfr, ref PTPri);
                            CfgBfr[0] = DemoData[35];
                            CfgBfr[1] = DemoData[34];
                            CfgBfr[2] = DemoData[33];
                            CfgBfr[3] = DemoData[32];
                            CfgBfr[4] = 0;
                            sscanf04X(CfgBfr, ref CTPri);
                            CfgBfr[0] = DemoData[37];
                            CfgBfr[1] = DemoData[36];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref kWDIntLen);
                            CfgBfr[0] = DemoData[39];
                            CfgBfr[1] = DemoData[38];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref ADIntLen);
                            CfgBfr[0] = DemoData[43];
                            CfgBfr[1] = DemoData[42];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref kWDNumInt);
                            CfgBfr[0] = DemoData[215];
                            CfgBfr[1] = DemoData[214];
                            CfgBfr[2] = DemoData[213];
                            CfgBfr[3] = DemoData[212];
                            CfgBfr[4] = 0;
                            sscanf04X(CfgBfr, ref GndCTPri);
                            CfgBfr[0] = DemoData[237];
                            CfgBfr[1] = DemoData[236];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref CTSec);
                            CfgBfr[0] = DemoData[239];
                            CfgBfr[1] = DemoData[238];
                            CfgBfr[2] = 0;
                            sscanf02X(CfgBfr, ref PTSec);
                        }
                        // As in the new-command branch, the swap puts P.Data in low-digit-first
                        // order; here it runs only for a completed multi-frame command.
                        for (i = 0; i < 265; i += 2)
                        {
                            byte b;
                            b = P.Data[i]; P.Data[i] = P.Data[i + 1]; P.Data[i + 1] = b;
                        }
                        P.Data[266] = 1;
                    }
                }
            }
        }

        /// <summary>
        /// The demo configuration is shared by all instances because these fields are static: 3 C 9
        /// replies read them, and 3 F 9 uploads replace them.
        /// </summary>
        private static byte Freq = 60;
        private static byte SysCfg = 0;
        private static int LNRat = 480;
        private static int LLRat = 277;
        private static int PTPri = 480;
        private static int CTPri = 1000;
        private static int GndCTPri = 50;
        private static byte kWDIntLen = 143;
        private static byte kWDNumInt = 4;
        private static byte ADIntLen = 15;
        private static byte CTSec = 5;
        private static byte PTSec = 4;
    }//end class
}
