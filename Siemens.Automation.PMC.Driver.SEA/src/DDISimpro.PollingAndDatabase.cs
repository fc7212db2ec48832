/*
 * Polls a device over Modbus, stores the replies in the driver's register table, and writes this
 * device type's register list into the SEA database tables. Poll flags every address with a
 * pending get in a 65536-entry map and groups nearby addresses into read packets. It also groups
 * consecutive function 16 sets into write packets, sends the other sets one per packet, and writes
 * the clock into auto time and date registers at most once an hour. Receive rebuilds each reply's
 * address range from the request packet and copies every returned word into the registers spanning
 * that address. It sends event and wave block words into the slot named by LastEvent or LastWave.
 * DBRegAdd rewrites the rows for 896 registers, and DBRegCheck compares them row by row with
 * RegInfos.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Messaging;
using System.Text;

using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.DOM;

namespace Siemens.Automation.PMC.Driver.SEA
{
	public partial class DDISimpro : DDI
    {
        //******************************************************************
        //***** Global Tables
        //******************************************************************
		
        public static RegPktInfoList MBRegPktInfos;

        //******************************************************************
        //***** Modbus Class Variables
        //******************************************************************
		
        public class MBRegPktInfo : RegPktInfo
        {
            /// <summary>
            /// First Modbus address the register occupies, with the 30001 or 40001 base included;
            /// Poll subtracts those bases when it builds packets and Receive adds them back.
            /// </summary>
            public ushort RegNum = 0;
            public byte ReadFn;
            /// <summary>
            /// Function code used to set the register; Poll batches registers whose WriteFn is 16
            /// and sends any other pending set alone with this value as its function code.
            /// </summary>
            public byte WriteFn;
            /// <summary>
            /// Not a data type here but the count of extra 16-bit words after RegNum: Poll flags
            /// RegNum through RegNum + Type, and Receive treats word index k == Type as the last
            /// word. Example: RegNum 40100 with Type 1 spans 40100 and 40101.
            /// </summary>
            public int Type;

            public MBRegPktInfo(ushort RN, byte R, byte W, short T)
            {
                RegNum = RN;
                ReadFn = R;
                WriteFn = W;
                Type = T;
            }
        }

        /// <summary>
        /// While PendingEvent is nonzero, Receive stores event block words into slot LastEvent
        /// (slots 1 to 14, 23 registers apart), then clears PendingEvent and moves LastEvent to the
        /// next slot, wrapping from 14 to 1.
        /// </summary>
        private int LastEvent = -1;
        private int PendingEvent = 0;

        /// <summary>
        /// Wave counterpart of the event pair: while PendingWave is nonzero, Receive stores into
        /// slot LastWave (1 to 196, one register apart), then clears PendingWave and advances
        /// LastWave, wrapping from 196 to 1.
        /// </summary>
        private int LastWave = -1;
        private int PendingWave = 0;

        // Data types
        private enum DataTypes : ushort
        {
            /// <summary>
            /// Compared with RegInfos[i].Type; in this file only TMB_AutoTime and TMB_AutoDate are
            /// tested, to find the registers Poll writes the clock into.
            /// </summary>
            Char			=     0,
            UChar			=     1,
            Short			=     2,
            UShort			=     3,
            Int				=     4,
            UInt			=     5,
            String			=     6,
            UString			=     7,
            TDiscrete		=     8,
            TFilter			=     9,
            Float			=    10,
            Double			=    11,
            TBitField		=    12,
            TimeType		=    13,
            Other			=    14,
            TMB_16_1		=    15,
            TMB_16_2		=    16,
            TMBF21_469      =    17,
            TMB_TIME_SIMPRO =    18,
            TMB_DATE_SIMPRO =    19,
            TMB_TEMP_SIMPRO =    20,
            TMB_MAXMIN_VALUE_SIMPRO = 21,
            TMotorStat_Simpro = 22,
            TTripTar_Simpro =    23,
            TAlarmTar_Simpro =   24,
            TLockout_Simpro =    25,
            TStr1_Simpro    =    26,
            TRelayWord_Simpro =  27,
            TMMShort_Simpro =    28,
            TMMUShort_Simpro =   29,
            TMB_NoSwapString =   30,
            TMB_AutoDate  =      31,
            TMB_AutoTime  =      32,
            TMBF22_PQM =         3022
        }

        //****************************************************************************
        // Poll
        //****************************************************************************
        public override void
        Poll()
        {
            LogWriteEntry(DDI.LogLevel.DEBUG, "Poll ()",
                EventLogEntryType.Information);

            // Any exception abandons the remaining steps of this poll and is only logged; packets
            // already handed to SendPacket stay sent.
            try
            {
                // A fresh packet is fetched after every send, so a packet already given to
                // SendPacket is not changed again; New is also passed as a later argument, and
                // Receive casts P2 back to ModbusPacket to read the request's start and count.
                ModbusPacket New = GetNewPkt(Name, true, (byte)Address);

                // Indexed by the Modbus address itself (30001 or 40001 style), so only entries
                // 30000 to 65535 are used.
                bool[] r = new bool[65536];

                int i;
                for (i = 30000; i < 65536; i++)
                    r[i] = false;

                // The two jumps skip indices 370 to 691 and 695 to 890 (2272 - 1580 = 692, 2275 -
                // 1580 = 695, 2471 - 1580 = 891), the same ranges passed to EventRead and WaveRead
                // below; the last two registers are left out of every scan.
                for (i = 0; i < (NumRegs - 2); i++)
                {
                    if (i == 370)
                        i = 2272 - 1580;

                    if (i == (2275 - 1580))
                        i = 2471 - 1580;

                    // A register is read when a single get is requested or ContinGet is positive;
                    // every word of its span is flagged, so a multi-word register is always
                    // requested whole.
                    if (Regs[i].GetRequest || Regs[i].ContinGet > 0)
                    {
                        int j;
                        for (j = 0; j <= ((MBRegPktInfo)(MBRegPktInfos[i])).Type; j++)
                            if ((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum + j) < 65537)
                                r[((MBRegPktInfo)(MBRegPktInfos[i])).RegNum + j] = true;
                    }
                }

                // Fourteen calls cover 370 to 691 in slots of 23 registers, numbered 1 to 14 like
                // LastEvent in Receive.
                EventRead(370, 392, 1);
                EventRead(393, 415, 2);
                EventRead(416, 438, 3);
                EventRead(439, 461, 4);
                EventRead(462, 484, 5);
                EventRead(485, 507, 6);
                EventRead(508, 530, 7);
                EventRead(531, 553, 8);
                EventRead(554, 576, 9);
                EventRead(577, 599, 10);
                EventRead(600, 622, 11);
                EventRead(623, 645, 12);
                EventRead(646, 668, 13);
                EventRead(669, 691, 14);
                
                // One call per index from 695 to 890, numbered 1 to 196 like LastWave in Receive.
                for (i = 695; i <= 890; i++)
                    WaveRead(i, (i - 695) + 1);


                //*********************************************
                //**** First do the discrete inputs
                //*********************************************

                int StartDI = -1;
                int EndDI = -1;
                // This pass scans addresses 40000 and up with base 40001 and leaves MsgT as
                // GetNewPkt set it; Receive decodes function 3 replies with the same 40001 base.
                i = 40000;

                for (; i < 65536; i++)
                    if (r[i])
                    {
                        // A run grows while the next flagged address is at most 4 past the last
                        // one, so up to three unflagged filler addresses are read and Receive
                        // skips their words. It is cut when the gap is larger or the run already
                        // spans 60; the test runs before the new address is added, so a packet can
                        // cover up to 64 words. Example: flagged 40010, 40012 and 40020 send
                        // offset 9, count 3 and open a new run at 40020.
                        if (StartDI == -1)		// Currently not collecting
                            StartDI = i;
                        else						// currently collecting
                        {
                            // See if we should stop collecting and run
                            if (((i - EndDI) > 4) || ((EndDI - StartDI) >= 60))
                            {
                                // build packet and send it off
                                New.Data[0] = (byte)((StartDI - 40001) / 256);
                                New.Data[1] = (byte)((StartDI - 40001) % 256);
                                New.Data[2] = (byte)((EndDI - StartDI + 1) / 256);
                                New.Data[3] = (byte)((EndDI - StartDI + 1) % 256);

                                S.SendPacket(New, LCB, this, New, TypeName);
                                New = GetNewPkt(Name, true, (byte)Address);

                                StartDI = i;
                            }
                        }
                        EndDI = i;
                    }

                // Sends the run still open when the scan reaches the end of the address range.
                if (StartDI != -1)
                {
                    if (EndDI == -1)
                        EndDI = StartDI;

                    // Bytes 0-1 carry the zero-based start address and bytes 2-3 the word count,
                    // high byte first, as Receive reads them back.
                    New.Data[0] = (byte)((StartDI - 40001) / 256);
                    New.Data[1] = (byte)((StartDI - 40001) % 256);
                    New.Data[2] = (byte)((EndDI - StartDI + 1) / 256);
                    New.Data[3] = (byte)((EndDI - StartDI + 1) % 256);

                    S.SendPacket(New, LCB, this, New, TypeName);
                    New = GetNewPkt(Name, true, (byte)Address);
                }


                //******************************************************
                //**** Now do the input registers
                //******************************************************

                StartDI = -1; EndDI = -1; i = 30000;
                // Same run building over 30000 to 39999 with base 30001 and function 4; the span
                // limit of 50 lets a packet cover up to 54 words.
                for (; i < 40000; i++)
                    if (r[i])
                    {
                        if (StartDI == -1)		// Currently not collecting
                            StartDI = i;
                        else						// currently collecting
                        {
                            // See if we should stop collecting and run
                            if (((i - EndDI) > 4) || ((EndDI - StartDI) >= 50))
                            {
                                // build packet and send it off

                                New.Data[0] = (byte)((StartDI - 30001) / 256);
                                New.Data[1] = (byte)((StartDI - 30001) % 256);
                                New.Data[2] = (byte)((EndDI - StartDI + 1) / 256);
                                New.Data[3] = (byte)((EndDI - StartDI + 1) % 256);

                                // Function 4 is set on every packet in this pass because each one
                                // comes new from GetNewPkt.
                                New.MsgT = 4;

                                S.SendPacket(New, LCB, this, New, TypeName);
                                New = GetNewPkt(Name, true, (byte)Address);

                                StartDI = i;
                            }
                        }
                        EndDI = i;
                    }

                if (StartDI != -1)
                {
                    if (EndDI == -1)
                        EndDI = StartDI;

                    New.Data[0] = (byte)((StartDI - 30001) / 256);
                    New.Data[1] = (byte)((StartDI - 30001) % 256);
                    New.Data[2] = (byte)((EndDI - StartDI + 1) / 256);
                    New.Data[3] = (byte)((EndDI - StartDI + 1) % 256);

                    New.MsgT = 4;

                    S.SendPacket(New, LCB, this, New, TypeName);
                    New = GetNewPkt(Name, true, (byte)Address);
                }

                // Clear read registers for holding registers
                for (i = 40000; i < 65536; i++)
                    r[i] = false;


                //***************************************************************
                //**** Collect holding registers to be written with function 16
                //***************************************************************

                for (i = 0; i < (NumRegs - 2); i++)
                {
                    // The write scans skip the same event and wave index ranges as the read scan
                    // above.
                    if (i == 370)
                        i = 2272 - 1580;

                    if (i == (2275 - 1580))
                        i = 2471 - 1580;

                    // The map was cleared only from 40000 up because this pass scans only that
                    // range. Clearing SetRequest here keeps batched function 16 registers out of
                    // the single-write pass below.
                    if (Regs[i].SetRequest && ((MBRegPktInfo)(MBRegPktInfos[i])).WriteFn == 16)
                    {
                        Regs[i].SetRequest = false;

                        int j;
                        for (j = 0; j <= ((MBRegPktInfo)(MBRegPktInfos[i])).Type; j++)
                            if ((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum + j) < 65537)
                                r[((MBRegPktInfo)(MBRegPktInfos[i])).RegNum + j] = true;
                    }
                }
                // The packet left over from the read passes is switched to function 16; each later
                // packet gets 16 again right after GetNewPkt.
                New.MsgT = 16;


                // HOLDING REGISTERS
                StartDI = -1; EndDI = -1; i = 40000;
                for (; i < 65536; i++)
                    if (r[i])
                    {
                        // Writes batch only consecutive addresses, because a gap above 1 cuts the
                        // run and every word between start and end is written; the limit of 60
                        // allows up to 61 words.
                        if (StartDI == -1)		// Currently not collecting
                            StartDI = i;
                        else						// currently collecting
                        {
                            // See if we should stop collecting and run
                            if (((i - EndDI) > 1) || ((EndDI - StartDI) >= 60))
                            {
                                // build packet and send it off

                                New.Data[0] = (byte)((StartDI - 40001) / 256);
                                New.Data[1] = (byte)((StartDI - 40001) % 256);
                                New.Data[2] = (byte)((EndDI - StartDI + 1) / 256);
                                New.Data[3] = (byte)((EndDI - StartDI + 1) % 256);

                                // Byte 4 is the data byte count, two per word, and Len counts the
                                // five header bytes plus the data. Example: 40100-40101 gives
                                // offset 99, count 2, byte 4 = 4 and Len 9.
                                New.Data[4] = (byte)((EndDI - StartDI + 1) * 2);
                                New.Len = (byte)(5 + New.Data[4]);

                                int j;
                                int count = 5;
                                // Each address is matched by exact RegNum among function 16
                                // registers; the first match's two OutValue bytes go at the next
                                // slot, and setting k to NumRegs ends the search, so count
                                // advances two bytes per matched address.
                                for (j = StartDI; j <= EndDI; j++)
                                {
                                    int k;
                                    for (k = 0; k < (NumRegs - 2); k++)
                                        if ((((MBRegPktInfo)(MBRegPktInfos[k])).WriteFn == 16)
                                            && (((MBRegPktInfo)(MBRegPktInfos[k])).RegNum == j))
                                        {
                                            memcpy(ref New.Data, count, Regs[k].OutValue, 2);
                                            k = NumRegs;
                                            count += 2;
                                        }
                                }

                                S.SendPacket(New, LCB, this, New, TypeName);
                                New = GetNewPkt(Name, true, (byte)Address);
                                // The fresh packet is reset to function 16 with an empty byte
                                // count before the next run starts at address i.
                                New.MsgT = 16;
                                New.Data[4] = 0;
                                New.Len = 5;
                                StartDI = i;
                            }
                        }
                        EndDI = i;
                    }

                // The final run is built the same way as the runs cut inside the loop.
                if (StartDI != -1)
                {
                    if (EndDI == -1)
                        EndDI = StartDI;

                    New.Data[0] = (byte)((StartDI - 40001) / 256);
                    New.Data[1] = (byte)((StartDI - 40001) % 256);
                    New.Data[2] = (byte)((EndDI - StartDI + 1) / 256);
                    New.Data[3] = (byte)((EndDI - StartDI + 1) % 256);

                    New.Data[4] = (byte)((EndDI - StartDI + 1) * 2);
                    New.Len = (byte)(5 + New.Data[4]);

                    int j;
                    int count = 5;
                    // Same lookup as in the loop: each address takes the OutValue of the first
                    // function 16 register whose RegNum equals it.
                    for (j = StartDI; j <= EndDI; j++)
                    {
                        int k;
                        for (k = 0; k < (NumRegs - 2); k++)
                            if ((((MBRegPktInfo)(MBRegPktInfos[k])).WriteFn == 16) &&
                                (((MBRegPktInfo)(MBRegPktInfos[k])).RegNum == j))
                            {
                                memcpy(ref New.Data, count, Regs[k].OutValue, 2);
                                k = NumRegs;
                                count += 2;
                            }
                    }

                    S.SendPacket(New, LCB, this, New, TypeName);
                    New = GetNewPkt(Name, true, (byte)Address);
                }


                //***************************************************************
                //**** Check for singles (with no reading potential)
                //***************************************************************

                for (i = 0; i < (NumRegs - 2); i++)
                {
                    if (i == 370)
                        i = 2272 - 1580;

                    if (i == (2275 - 1580))
                        i = 2471 - 1580;

                    // Function 16 sets were cleared above, so this pass sends each remaining set
                    // on its own, using the register's WriteFn as the function code.
                    if (Regs[i].SetRequest)
                    {
                        Regs[i].SetRequest = false;
                        New.MsgT = ((MBRegPktInfo)(MBRegPktInfos[i])).WriteFn;

                        // The address goes first, as in the batched packets, sent zero-based with
                        // the 40001 base subtracted as it is in the batches.
                        New.Data[0] = (byte)((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum - 40001) / 256);
                        New.Data[1] = (byte)((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum - 40001) % 256);
                        // The value follows with its bytes swapped.
                        New.Data[2] = Regs[i].OutValue[1];
                        New.Data[3] = Regs[i].OutValue[0];

                        // Len 4 is the two address bytes plus the two value bytes; no count or
                        // byte-count field is sent.
                        New.Len = 4;

                        S.SendPacket(New, LCB, this, New, TypeName);
                        New = GetNewPkt(Name, true, (byte)Address);
                    }
                }



                // Compares the current local time with LastTimeSetTick. In this method
                // LastTimeSetTick changes only when a time or date register is written, so with no
                // such register the hour test passes on every poll.
                DateTime N = DateTime.Now;
                DateTime double_date = new DateTime(LastTimeSetTick);

                if (((TimeSpan)(N - double_date)).TotalHours > 1)
                {
                    // This scan has no block skips and picks registers by RegInfos[i].Type rather
                    // than by their MBRegPktInfo.
                    for (i = 0; i < (NumRegs - 2); i++)
                    {
                        if (RegInfos[i].Type == (int)DataTypes.TMB_AutoTime)
                        {
                            // Each clock write is one function 16 packet for two registers (bytes
                            // 2-3 = 2) carrying four data bytes (byte 4 = 4): hour, minute, second
                            // and a zero byte.
                            New.MsgT = 16;

                            New.Data[0] = (byte)((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum - 40001) / 256);
                            New.Data[1] = (byte)((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum - 40001) % 256);

                            New.Data[2] = 0;
                            New.Data[3] = 2;

                            New.Data[4] = 4;

                            New.Data[5] = (byte)N.Hour;
                            New.Data[6] = (byte)N.Minute;
                            New.Data[7] = (byte)N.Second;
                            New.Data[8] = 0;

                            New.Len = 9;

                            S.SendPacket(New, LCB, this, New, TypeName);
                            New = GetNewPkt(Name, true, (byte)Address);
                            // The tick is saved after each send, but every matching register is
                            // still written in this pass because the hour test ran once before the
                            // loop.
                            LastTimeSetTick = N.Ticks;
                        }
                        
                        else if (RegInfos[i].Type == (int)DataTypes.TMB_AutoDate && i != 3226)
                        {
                            // Date registers take month and day, then the year high byte first;
                            // register index 3226 is left out by the test above.
                            New.MsgT = 16;

                            New.Data[0] = (byte)((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum - 40001) / 256);
                            New.Data[1] = (byte)((((MBRegPktInfo)(MBRegPktInfos[i])).RegNum - 40001) % 256);

                            New.Data[2] = 0;
                            New.Data[3] = 2;

                            New.Data[4] = 4;

                            New.Data[5] = (byte)N.Month;
                            New.Data[6] = (byte)N.Day;
                            New.Data[7] = (byte)(N.Year / 256);
                            New.Data[8] = (byte)(N.Year % 256);

                            New.Len = 9;

                            S.SendPacket(New, LCB, this, New, TypeName);
                            New = GetNewPkt(Name, true, (byte)Address);
                            LastTimeSetTick = N.Ticks;
                        }
                    }
                }



            }
            catch (System.Exception ex)
            {
                // Logged at DEBUG level with the Error entry type; the poll simply ends.
                LogWriteEntry(DDI.LogLevel.DEBUG, "Error in DDISimpro.Poll "
                    + ex.Message, EventLogEntryType.Error);
            }
        }

        //****************************************************************************
        // Receive
        //****************************************************************************
        public override void
        Receive(
            RawPacket Pkt,
            uint Err,
            object P1,
            object P2,
            byte[] Frm
        )
        {
            LogWriteEntry(DDI.LogLevel.DEBUG,
                "DDISimpro: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len,
                EventLogEntryType.Information);

            int i, j;
            UInt32 Start, End;
            ModbusPacket New;


            // Call base driver functionality
            base.Receive(Pkt, Err, P1, P2, Frm);
            // The base class handles the reply first; when Failed is set afterwards, nothing is
            // decoded.
            if (Failed)
                return;


            // Recover Pkt
            New = (ModbusPacket)P2;

            // A function code with the high bit set is a Modbus exception response, which carries
            // no register words.
            if ((Pkt.MsgT & 128) != 0)
                return;

            Start = 0;
            End = 0;

            // Start and End are rebuilt from the request packet, since the reply data read below
            // holds only register words. Example: offset 9 and count 3 in a function 3 request
            // give Start 40010 and End 40012.
            switch (Pkt.MsgT)
            {
                case 3:
                    Start = (uint)(40001 + New.Data[0] * 256 + New.Data[1]);
                    End = (uint)(Start + New.Data[2] * 256 + New.Data[3] - 1);
                    break;
                case 4:
                    Start = (uint)(30001 + New.Data[0] * 256 + New.Data[1]);
                    End = (uint)(Start + New.Data[2] * 256 + New.Data[3] - 1);
                    break;
            }

            switch (Pkt.MsgT)
            {
                case 3:
                case 4:
                    // count is the byte index of the next word in Pkt.Data; it advances by two for
                    // every address, including filler addresses that match no register, so words
                    // stay aligned with the request.
                    int count = 0;

                    for (i = (int)Start; i <= End; i++)
                    {
                        // Stops when fewer than two bytes remain for this address, so a short
                        // reply leaves later registers unchanged with GetRequest still set.
                        if (count + 1 >= Pkt.Len)
                            return;
                        // The jumps skip indices 393 to 691 and 709 to 890, so only the first
                        // event slot (370-392) and wave entries 695-708 are visited; event and
                        // wave words are decoded through those entries' addresses and stored at an
                        // offset below.
                        for (j = 0; j < (NumRegs - 2); j++)
                        {
                            if (j == 393)
                                j = 2272 - 1580;

                            if (j == 709)
                                j = 2471 - 1580;

                            // k is the word's index inside register j's span, and the address
                            // belongs to j when 0 <= k <= Type; every register that spans the
                            // address takes the word, since the scan does not stop at a match
                            // outside the wave branch.
                            if (i >= ((MBRegPktInfo)(MBRegPktInfos[j])).RegNum)
                            {
                                int k;
                                if ((k = i - ((MBRegPktInfo)(MBRegPktInfos[j])).RegNum) <= ((MBRegPktInfo)(MBRegPktInfos[j])).Type)
                                {
                                    ushort Value = (ushort)(Pkt.Data[count] * 256
                                                     + Pkt.Data[count + 1]);

                                    // While an event is pending, the word goes to slot LastEvent:
                                    // EventOffset moves index j by 23 per slot. Example: LastEvent
                                    // 3 gives offset 46, so a word matched on 375 is stored in
                                    // 421. With no pending event, the word falls through to the
                                    // plain branches and lands in register j itself.
                                    if ((j >= 370 && j <= 691) && PendingEvent != 0)
                                    {
                                        int EventOffset = 23 * (LastEvent - 1);

                                        // Size is in bytes, so word k needs (k + 1) * 2 bytes; a
                                        // register that is too small logs and is not written, but
                                        // can still be completed below.
                                        if (RegInfos[j + EventOffset].Size >= (k + 1) * 2)
                                        {
                                            Regs[j + EventOffset].ValueSetUShort(k * 2, Value);
                                        }
                                        else
                                        {
                                            LogWriteEntry(DDI.LogLevel.DEBUG, "DDISimpro.Receive: Register size too small."
                                                + "  " + Regs[j + EventOffset].Info.Name, EventLogEntryType.Error);
                                        }

                                        // Completion tests the Type of the offset slot; its last
                                        // word marks the register set, clears GetRequest and runs
                                        // callbacks. Index 392, the last of the first slot, also
                                        // ends the pending event and moves LastEvent on, wrapping
                                        // from 14 to 1.
                                        if (((MBRegPktInfo)MBRegPktInfos[j + EventOffset]).Type == k)
                                        {
                                            Regs[j + EventOffset].ValueSet = true;
                                            Regs[j + EventOffset].GetRequest = false;
                                            Regs[j + EventOffset].DoCallBacks();
                                            if (j == 392)
                                            {
                                                // Turn off Event
                                                PendingEvent = 0;
                                                if (++LastEvent > 14)
                                                    LastEvent = 1;
                                            }
                                        }
                                    }
                                    else if ((j >= 695 && j <= 890) && PendingWave != 0)
                                    {
                                        // Wave entries are one register apart, so the offset is
                                        // LastWave - 1; after the first matching entry, setting j
                                        // to 891 ends the register scan for this word.
                                        int WaveOffset = LastWave - 1;

                                        if (RegInfos[j + WaveOffset].Size >= (k + 1) * 2)
                                        {
                                            Regs[j + WaveOffset].ValueSetUShort(k * 2, Value);
                                        }
                                        else
                                        {
                                            LogWriteEntry(DDI.LogLevel.DEBUG, "DDISimpro.Receive: Register size too small."
                                                + "  " + Regs[j + WaveOffset].Info.Name, EventLogEntryType.Error);
                                        }

                                        if (((MBRegPktInfo)MBRegPktInfos[j + WaveOffset]).Type == k)
                                        {
                                            Regs[j + WaveOffset].ValueSet = true;
                                            Regs[j + WaveOffset].GetRequest = false;
                                            Regs[j + WaveOffset].DoCallBacks();
                                            // A completed wave entry ends the pending wave and
                                            // moves LastWave to the next entry, wrapping from 196
                                            // to 1.
                                            PendingWave = 0;
                                            if (++LastWave > 196)
                                                LastWave = 1;
                                        }

                                        j = 891;
                                    }
                                    else if (((MBRegPktInfo)MBRegPktInfos[j]).Type != 0)
                                    {
                                        // Multi-word registers take each word at byte offset k * 2
                                        // and complete only on their last word, so a register
                                        // split across two replies is marked set only by the reply
                                        // holding its last word.
                                        if (RegInfos[j].Size >= (k + 1) * 2)
                                        {
                                            Regs[j].ValueSetUShort(k * 2, Value);
                                        }
                                        else
                                        {
                                            LogWriteEntry(DDI.LogLevel.DEBUG, "DDISimpro.Receive: Register size too small."
                                                + "  " + Regs[j].Info.Name, EventLogEntryType.Error);
                                        }

                                        if (((MBRegPktInfo)MBRegPktInfos[j]).Type == k)
                                        {
                                            Regs[j].ValueSet = true;
                                            Regs[j].GetRequest = false;
                                            Regs[j].DoCallBacks();
                                        }
                                    }
                                    else
                                    {
                                        // Single-word registers are stored as a signed short when
                                        // Size is 2; other sizes get no value but are still marked
                                        // set and run their callbacks.
                                        if (RegInfos[j].Size == 2)
                                        {
                                            Regs[j].ValueSetShort((short)Value);
                                        }
                                        Regs[j].ValueSet = true;
                                        Regs[j].GetRequest = false;
                                        Regs[j].DoCallBacks();
                                    }
                                }
                            }
                        }
                        count += 2;
                    }
                    break;
                case 8:     // Diagnostics
                    // A function 8 reply counts as a loopback success only with zero length and
                    // the first three data bytes zero; it is logged at DEBUG with the Error entry
                    // type.
                    if (Pkt.Len == 0 &&
                        Pkt.Data[0] == 0 &&
                        Pkt.Data[1] == 0 &&
                        Pkt.Data[2] == 0)
                    {
                        LogWriteEntry(DDI.LogLevel.DEBUG, "DDISimpro.Receive:  Modbus loopback test succeeded!", EventLogEntryType.Error);
                    }
                    break;
                // Write acknowledgements need no handling, because Poll cleared SetRequest when it
                // built the write.
                case 5:     // Function 5
                case 6:     // Function 6
                case 7:     // Function 7
                case 16:    // Function 16
                    break;
                default:
                    break;
            }
        }

        //****************************************************************************
        // DBRegAdd
        //****************************************************************************
        public static string
        DBRegAdd()
        {
            try
            {
                // A null connection returns an error text; other failures also come back as the
                // exception message instead of being thrown.
                SqlConnection con = DDI.GetAEM_DB_Static();
                if (con == null)
                {
                    return "Error opening database";
                }

                int DevTypeID = (int)DeviceTypes.Simpro;

                // InitStaticRegInfo runs before any RegInfos entry is read in the loop below.
                InitStaticRegInfo();

                con.Open();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;

                    // insert miscellaneous table entries
                    try
                    {
                        // Each lookup row is inserted inside its own try with an empty catch, so a
                        // failure such as a duplicate key is ignored and the next insert still
                        // runs.
                        cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (2, 'Modbus');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        // Connection type 4 pairs protocol 2 (Modbus) with connectivity 2
                        // (Ethernet) and port table 2 (SEA_EthernetInfo); type 3 pairs it with COM
                        // and SEA_CommPortInfo.
                        cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (4, 2, 2, 2);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (3, 2, 1, 1);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        // The device type row uses the DeviceTypes.Simpro value as its ID and is
                        // linked below to both connection types.
                        cmd.CommandText = "INSERT INTO SEA_DeviceTypes"
                                  + " (DevTypeID, Name, Capabilities)"
                                  + " VALUES (" + DevTypeID + ", 'Simpro 100', 511);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_DevConnections"
                                  + " (DeviceTypeID, ConnectionTypeID)"
                                  + " VALUES (" + DevTypeID + ", 4);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_DevConnections"
                                  + " (DeviceTypeID, ConnectionTypeID)"
                                  + " VALUES (" + DevTypeID + ", 3);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { }

                    // Register rows are deleted and fully rewritten. A failure here or in the loop
                    // is not swallowed and reaches the catch below; no transaction is used, so
                    // rows inserted before the failure stay.
                    cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + ";";
                    cmd.ExecuteNonQuery();

                    int i;
                    // Writes a fixed 896 registers with IDs 0 to 895 and DataTypeID 8 on every
                    // row, the values DBRegCheck expects.
                    for (i = 0; i < 896; i++)
                    {
                        cmd.CommandText = "INSERT INTO SEA_DTRegisters"
                              + " (DevTypeID, RegisterID, Name, CategoryID, DDEName,"
                              + " DataTypeID, RegTypeID)"
                              + " VALUES ("
                              + DevTypeID + ", "
                              + i + ", @Name, "
                              + DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) + ", @DDEName, "
                              + 8
                              + ", " + (int)RegInfos[i].RegType + ");";
                        // cmd is reused, so its parameters are cleared each pass; null names are
                        // sent as empty strings.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@Name", RegInfos[i].Name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName ?? string.Empty);

                        cmd.ExecuteNonQuery();
                    }

                    con.Close();
                    return (896).ToString() + " registers OK";
                }
                catch (System.Exception ex)
                {
                    // Closes the connection opened above and returns the exception text in place
                    // of the success count.
                    con.Close();
                    return ex.Message;
                }

            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        //****************************************************************************
        // DBRegCheck
        //****************************************************************************
        public static string
        DBRegCheck()
        {
            try
            {
                // Returns an error text for a null connection; any other failure comes back as the
                // exception message.
                SqlConnection con = DDI.GetAEM_DB_Static();
                if (con == null)
                {
                    return "Error opening database";
                }

                int DevTypeID = (int)DeviceTypes.Simpro;

                InitStaticRegInfo();

                con.Open();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    // Rows are ordered by RegisterID, so the nth row read must be register n; a
                    // missing ID shifts every later row and is reported as a mismatch.
                    cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName,"
                                  + " DataTypeID, RegTypeID FROM SEA_DTRegisters"
                                  + " WHERE DevTypeID = " + DevTypeID + " ORDER BY RegisterID";

                    SqlDataReader r = cmd.ExecuteReader();

                    int i;
                    for (i = 0; i < 896; i++)
                    {
                        // Every field must equal what DBRegAdd writes from RegInfos, including
                        // DataTypeID 8; the first difference returns its register index, and rows
                        // beyond the 896th are not read.
                        if (r.Read())
                        {
                            // GetInt32 and GetString throw on a NULL column, and the catch below
                            // returns that message.
                            int devTypeID = r.GetInt32(0);
                            int regID = r.GetInt32(1);
                            string regName = r.GetString(2);
                            int catID = r.GetInt32(3);
                            string ddeName = r.GetString(4);
                            int dataType = r.GetInt32(5);
                            int regType = r.GetInt32(6);
                            
                            if (devTypeID == DevTypeID && regID == i && regType == (int)RegInfos[i].RegType && regName == RegInfos[i].Name
                                && catID == DevMgr.RegCat2AEMCat((int)RegInfos[i].Category) && ddeName == RegInfos[i].DDEName && dataType == 8)
                                continue;
                            else
                            {
                                con.Close();
                                return "Register mismatch at RegID = " + i;
                            }
                        }
                        else
                        {
                            con.Close();
                            // The table holds fewer than 896 rows for this device type.
                            return "Ran out of database registry entries at RegID = " + i;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    con.Close();
                    return ex.Message;
                }

                // All 896 rows matched, so the connection is closed and the same success text as
                // DBRegAdd is returned.
                con.Close();
                return (896).ToString() + " registers OK";
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }
	}
}
