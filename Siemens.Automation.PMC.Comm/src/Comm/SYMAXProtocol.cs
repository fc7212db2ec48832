/*
 * Builds and recognizes the byte frames of a serial protocol. SendPacket turns a SYMAXPacket into
 * a framed, checksummed byte sequence and enqueues it with its callback data, and the static
 * scanners find where a frame starts and ends in received bytes. Each frame starts with 0x10 and
 * ends in 0xFE. A data frame carries 10 01, a sequence byte, hex-ASCII address digits, 10 02, the
 * payload, 10 03 and a checksum. IsValid is attached to each queued packet and uses PktLen to
 * locate the checksum, and OddEven is the only state kept between calls.
 */
using System;
using log4net;

namespace Siemens.Automation.PMC.Comm {
    public class SYMAXProtocol : Protocol {
        /// <summary>
        /// Sequence byte for the next data frame. It alternates 0x11, 0x12, 0x11 because 0x23 minus
        /// either value gives the other, which holds only while it is one of those two values.
        /// </summary>
        public byte OddEven=0x11;

        public SYMAXProtocol(Port P) : base(P) {
        }

        public void SendPacket(SYMAXPacket Pkt, LLICallback CB, Object CBP,Object CBP2, string Name) {
            ValidPacket ValidPkt = new ValidPacket();
            ValidPkt.Byte = new byte[260];
            int j = 0;
            int length = 0;

            // The second payload byte picks the frame kind: 0x11, 0x12 and 0x05 produce short
            // fixed frames that ignore the rest of Pkt. So Pkt.Data needs at least two bytes even
            // when a data frame is meant.
            if (Pkt.Data[1] == 0x11) {
                ValidPkt.Byte[0] = 0x10;
                ValidPkt.Byte[1] = 0x11;
                ValidPkt.Byte[2] = 0xfe;
                ValidPkt.Byte[3] = 0xfe;
                length = 4;
            } else if (Pkt.Data[1] == 0x12) {
                ValidPkt.Byte[0] = 0x10;
                ValidPkt.Byte[1] = 0x12;
                ValidPkt.Byte[2] = 0xfe;
                ValidPkt.Byte[3] = 0xfe;
                length = 4;
            } else if (Pkt.Data[1] == 0x05) {
                ValidPkt.Byte[0] = 0x10;
                ValidPkt.Byte[1] = 0x05;
                ValidPkt.Byte[2] = 0xfe;
                ValidPkt.Byte[3] = 0xfe;
                ValidPkt.Byte[4] = 0xfe;
                ValidPkt.Byte[5] = 0xfe;
                ValidPkt.Byte[6] = 0xfe;
                ValidPkt.Byte[7] = 0xfe;
                ValidPkt.Byte[8] = 0xfe;
                ValidPkt.Byte[9] = 0xfe;
                ValidPkt.Byte[10] = 0xfe;
                ValidPkt.Byte[11] = 0xfe;
                length = 12;
            } else {
                // Data frame example with Addr 0x2A, no route and Len 3: 10 01 seq '2' 'A' 10 02
                // d0 d1 d2 10 03 ck, then ten 0xFE, so length is 20 + Len = 23. With routing, up
                // to 14 more bytes are added, and the whole frame must fit in the 260-byte buffer.
                j = 0;
                ValidPkt.Byte[j++] = 0x10;
                ValidPkt.Byte[j++] = 0x01;
                ValidPkt.Byte[j++] = OddEven;
                // The sequence byte is toggled only after it has been written and only for data
                // frames, so short frames never change it.
                OddEven = (byte)(0x23 - OddEven);
                if (Pkt.Route) {
                    // Each route byte becomes two hex digits. Setting i to 8 ends the loop right
                    // after the byte equal to Addr, so at most eight hops (16 characters) are
                    // written, and all eight are written if none matches.
                    for (int i = 0; i < 8; ++i) {
                        ValidPkt.Byte[j] = (byte)(0x30 + (Pkt.Routes[i] / 16));
                        // 0x30 plus a nibble gives '0' to '9'. For nibbles 10 to 15 the extra 7
                        // lands on 'A' to 'F', e.g. nibble 10 gives 0x3A + 7 = 0x41.
                        if (ValidPkt.Byte[j] > 0x39) ValidPkt.Byte[j] += 7;
                        j++;
                        ValidPkt.Byte[j] = (byte)(0x30 + (Pkt.Routes[i] % 16));
                        if (ValidPkt.Byte[j] > 0x39) ValidPkt.Byte[j] += 7;
                        j++;
                        if (Pkt.Routes[i] == Pkt.Addr) i = 8;
                    }
                } else {
                    ValidPkt.Byte[j] = (byte)(0x30 + (Pkt.Addr / 16));
                    if (ValidPkt.Byte[j] > 0x39) ValidPkt.Byte[j] += 7;
                    j++;
                    ValidPkt.Byte[j] = (byte)(0x30 + (Pkt.Addr % 16));
                    if (ValidPkt.Byte[j] > 0x39) ValidPkt.Byte[j] += 7;
                    j++;
                }
                ValidPkt.Byte[j++] = 0x10;
                ValidPkt.Byte[j++] = 0x02;
                // From here j stays at the payload start plus a count of trailer bytes written, so
                // every later position is j + Pkt.Len.
                for (int i = 0; i < Pkt.Len; ++i) {
                    ValidPkt.Byte[j + i] = Pkt.Data[i];
                }
                ValidPkt.Byte[j++ + Pkt.Len] = 0x10;
                ValidPkt.Byte[j++ + Pkt.Len] = 0x03;
                ValidPkt.Byte[j + Pkt.Len] = 0x00;
                for (int i = 2; i < (Pkt.Len + j); ++i) {
                    ValidPkt.Byte[j + Pkt.Len] += ValidPkt.Byte[i];
                }
                ValidPkt.Byte[j + Pkt.Len] = (byte)(-ValidPkt.Byte[j + Pkt.Len]);
                j++;
                // Ten 0xFE bytes follow the checksum, and the scanners below stop at the first of
                // them.
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j++ + Pkt.Len] = 0xfe;
                ValidPkt.Byte[j + Pkt.Len] = 0xfe;
                // j indexes the last 0xFE relative to the payload end, so one more byte gives the
                // frame's length.
                length = j + Pkt.Len + 1;
            }
            // The frame is moved into an array of exactly length bytes, so the queued packet holds
            // no unused buffer tail.
            byte[] tmp = ValidPkt.Byte;
            ValidPkt.Byte = new byte[length];
            LLI.memcpy(ref ValidPkt.Byte, tmp, length);
            ValidPkt.CallBack = CB;
            ValidPkt.CallBackParm = CBP;
            ValidPkt.CallBackParm2 = CBP2;
            IsPktValid IV = new IsPktValid(IsValid);
            ValidPkt.IsValid = IV;
            ValidPkt.Name = Pkt.Name;
            ValidPkt.Response = Pkt.Response;
            ValidPkt.PortType = P.PortType;
            ValidPkt.DeviceType = Pkt.DeviceType;
            ValidPkt.DeviceTypeName = Name;
            P.TxPktQ.Enqueue(ValidPkt);
        }

        /// <summary>
        /// PktLen returns the index of the first 0xFE after the checksum, so Data[Len-1] is the
        /// checksum and the sum covers indices 2 through Len-2, as in SendPacket. Results of 3 or
        /// less are accepted without a checksum test, e.g. the 2 returned for 10 11 FE and the 0
        /// returned when no end is found.
        /// </summary>
        public override bool IsValid(RawPacket Pkt) {
            byte Cksum = 0;

            uint Len = SYMAXProtocol.PktLen(Pkt);

            if (Len <= 3) return true;
            for (int i = 2; i < (Len - 1); ++i) {
                Cksum += Pkt.Data[i];
            }
            Cksum = (byte)(-Cksum);
            if (Cksum != Pkt.Data[Len - 1]) return false;
            return true;
        }

        /// <summary>
        /// Scans the first 281 bytes as a state machine. State 1 goes to 2 after 0x03 or straight
        /// to 3 after 0x11 or 0x12. State 2 skips the checksum byte, and state 3 returns the index
        /// if that byte is 0xFE, else restarts. The result is the terminator's index, not a count,
        /// e.g. 2 for 10 11 FE. A result of 0 means no end was found; it cannot be a real index,
        /// since a terminator needs two bytes before it.
        /// </summary>
        public static ushort PktLen(RawPacket Pkt) {
            byte State = 0;

            for (ushort i = 0; i < 281; ++i) {
                switch (State) {
                        //Looking for start pattern
                    case 0:
                        if (Pkt.Data[i] == 0x10) {
                            State = 1;
                        }
                        break;
                        // Looking for embedded response packet or start of packet
                    case 1:
                        // A second 0x10 here sends the state back to 0 without being taken as a
                        // new start, so 10 10 03 is not matched at that point.
                        if (Pkt.Data[i] == 0x03) {
                            State = 2;
                        } else if (Pkt.Data[i] == 0x11) {
                            State = 3;
                        } else if (Pkt.Data[i] == 0x12) {
                            State = 3;
                        } else {
                            State = 0;
                        }
                        break;
                        // Discard this character
                    case 2:
                        State = 3;
                        break;
                        // Looking for end of packet pattern
                    case 3:
                        if (Pkt.Data[i] != 0xfe) {
                            State = 0;
                        } else {
                            return i;
                        }
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same scan as PktLen, over a ValidPacket's Byte array and at most 260 positions.
        /// </summary>
        public static ushort ValidPktLen(ValidPacket Pkt) {
            byte State = 0;

            for (ushort i = 0; i < 260; ++i) {
                switch (State) {
                        //Looking for start pattern
                    case 0:
                        if (Pkt.Byte[i] == 0x10) {
                            State = 1;
                        }
                        break;
                        // Looking for embedded response packet or start of packet
                    case 1:
                        if (Pkt.Byte[i] == 0x03) {
                            State = 2;
                        } else if (Pkt.Byte[i] == 0x11) {
                            State = 3;
                        } else if (Pkt.Byte[i] == 0x12) {
                            State = 3;
                        } else {
                            State = 0;
                        }
                        break;
                        // Discard this character
                    case 2:
                        State = 3;
                        break;
                        // Looking for end of packet pattern
                    case 3:
                        if (Pkt.Byte[i] != 0xfe) {
                            State = 0;
                        } else
                            return i;
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Matches only frames ended by 10 03, checksum, 0xFE.
        /// </summary>
        public static ushort CharPktLen(byte[] Pkt, int PktLen) {
            return CharPktLen(Pkt, PktLen, false);
        }

        /// <summary>
        /// Same scan over the first PktLen bytes of a plain array. The 10 11 and 10 12 short frames
        /// end a match only when OrACK is true.
        /// </summary>
        public static ushort CharPktLen(byte[] Pkt, int PktLen, bool OrACK) {
            byte State = 0;

            for (ushort i = 0; i < PktLen; ++i) {
                switch (State) {
                        //Looking for start pattern
                    case 0:
                        if (Pkt[i] == 0x10) {
                            State = 1;
                        }
                        break;
                        // Looking for embedded response packet or start of packet
                    case 1:
                        if (Pkt[i] == 0x03) {
                            State = 2;
                        } else if (OrACK && Pkt[i] == 0x11) {
                            State = 3;
                        } else if (OrACK && Pkt[i] == 0x12) {
                            State = 3;
                        } else {
                            State = 0;
                        }
                        break;
                        // Discard this character
                    case 2:
                        State = 3;
                        break;
                        // Looking for end of packet pattern
                    case 3:
                        if (Pkt[i] != 0xfe) {
                            State = 0;
                        } else {
                            return i;
                        }
                        break;
                }
            }
            return 0;
        }

        public static int CharPktStartOffset(byte[] Pkt, int PktLen) {
            return CharPktStartOffset(Pkt, PktLen, false);
        }

        /// <summary>
        /// Returns the index of the 0x10 that begins the first 10 01 pair, or also 10 11 or 10 12
        /// when OrACK is set; bytes FE 10 01 give 1. Returns -1 when none is found among the first
        /// PktLen bytes.
        /// </summary>
        public static int CharPktStartOffset(byte[] Pkt, int PktLen, bool OrACK) {
            byte State = 0;

            for (int i = 0; i < PktLen; ++i) {
                switch (State) {
                        //Looking for start pattern
                    case 0:
                        if (Pkt[i] != 0x10) {
                            State = 0; // Unnecessary
                        } else {
                            State = 1;
                        }
                        break;
                        // Looking for embedded response packet or start of packet
                    case 1:
                        if (Pkt[i] == 0x01) {
                            return i - 1;
                        } else if (OrACK && Pkt[i] == 0x11) {
                            return i - 1;
                        } else if (OrACK && Pkt[i] == 0x12) {
                            return i - 1;
                        }
                        State = 0;
                        break;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the index of the 0x10 in the first 10 11, 10 12, 10 15 or 10 16 pair, or -1. A
        /// data frame's 10 01 is passed over.
        /// </summary>
        public static int CharPktEmbeddedResponseOffset(byte[] Pkt, int PktLen) {
            byte State = 0;

            for (int i = 0; i < PktLen; ++i) {
                switch (State) {
                        //Looking for start pattern
                    case 0:
                        if (Pkt[i] != 0x10) {
                            State = 0; // Unnecessary
                        } else {
                            State = 1;
                        }
                        break;
                        // Looking for embedded response packet or start of packet
                    case 1:
                        if ((Pkt[i] == 0x11) || (Pkt[i] == 0x12) || 
                         (Pkt[i] == 0x15) || (Pkt[i] == 0x16)) { 
                            return i - 1;
                        }
                        State = 0;
                        break;
                }
            }
            return -1;
        }

    }
}
