/*
 * Converts a device's raw register bytes to numbers and display text and back, builds and sends
 * request packets during polling, and unpacks the replies into registers. Other code marks
 * registers with SetRequest or GetRequest; Poll turns those marks into Send flags on packets
 * through the RegPktInfos table, fills each flagged packet and hands it to SBPProtocol. Receive
 * matches the reply's message type to a packet index, copies bytes at each register's GetOffset
 * into the registers, clears the request and Send flags, runs callbacks and logs any status code.
 * Event-log, trip-log and wave packets fetch one entry per request, chosen by a selector byte that
 * is matched on reply. The wave methods expose registers 0x1d3 to 0x1d9 as 64-sample waveforms
 * with a sample-index axis.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.IO.Ports;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Base.Datatypes;

using Siemens.Automation.PMC.Comm;

#endregion

namespace Siemens.Automation.PMC.Driver.SEA
{
    public partial class DDISBEC : DDI
	{
        /// <summary>
        /// Static, so every DDISBEC instance shares it; indexed by register number, it gives each
        /// register's template info, and Poll reads its Size to know how many bytes of OutValue to
        /// pack.
        /// </summary>
        public static RegInfoList RegInfos;

        /// <summary>
        /// Static per-register routing table: SetPkt and GetPkt give the packet index that writes
        /// or reads a register, and SetOffset and GetOffset its byte position in that packet's
        /// data; a GetOffset of -1 makes Receive clear the request without copying any bytes.
        /// </summary>
        public static RegPktInfoList RegPktInfos;


        // Methods
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            // Picks the display format from the register's type code; type codes not handled here
            // fall through to the base class. string.Format is called without a format provider,
            // so the decimal separator follows the current culture.
            switch (R.Info.Type)
            {
                case 15:
                    // Two decimals, matching dValue's divide-by-100 for this type, so a raw 1234
                    // shows as 12.34.
                    Buf = string.Format("{0:F2}", V);
                    return;

                case 0x10:
                    // Exactly 100 prints as a bare number; otherwise the sign chooses the word,
                    // which agrees with dValue returning a negative value when the second raw byte
                    // is non-zero.
                    if (V == 100.0)
                    {
                        Buf = "100";
                    }
                    else if (V < 0.0)
                    {
                        // The byte cast truncates toward zero, so -85.7 gives "Lag 85"; zero
                        // itself takes the else branch and prints "Lead 0".
                        Buf = "Lag " + ((byte) (-V));
                    }
                    else
                    {
                        Buf = "Lead " + ((byte) V);
                    }
                    return;

                case 0x11:
                    // One decimal, matching the divide-by-10 scaling of this type in dValue and
                    // Setd.
                    Buf = string.Format("{0:F1}", V);
                    return;

                case 0x12:
                case 0x13:
                    // Three decimals suit the divide-by-1000 scale that dValue uses when the scale
                    // byte is neither 1 nor 2.
                    Buf = string.Format("{0:F3}", V);
                    return;

                case 0x17:
                    // Only an exact 0.0 reads as "Open"; any other value, including a negative
                    // one, reads as "Closed".
                    if (V == 0.0)
                    {
                        Buf = "Open";
                    }
                    else
                    {
                        Buf = "Closed";
                    }
                    return;

                case 0x25:
                    // Format F0 rounds to a whole number instead of truncating, so 12.6 prints as
                    // "13".
                    Buf = string.Format("{0:F0}", V);
                    return;

                case 40:
                    // Uses the default numeric format plus a percent sign; the value is not
                    // multiplied by 100, so 42 prints as "42 %".
                    Buf = string.Format("{0} %", V);
                    return;

                case 0x18:
                case 0x19:
                    // The ushort cast truncates first, so a value such as 0.7 becomes 0 and prints
                    // "Inactive".
                    if (((ushort) V) > 0)
                    {
                        Buf = "Active";
                    }
                    else
                    {
                        Buf = "Inactive";
                    }
                    return;
            }
            // Reached only for type codes without a case above, because every case returns.
            base.SprintfdValue(R, V, out Buf);
        }
	    
        public override double dValue(Register R)
        {
            // Decodes the register's raw Value bytes into a double according to its type code; the
            // scale factors here must match the ones Setd uses when encoding, or a written value
            // will read back wrong.
            switch (R.Info.Type)
            {
                case 15:
                    // Hundredths: a raw ushort of 1234 gives 12.34.
                    return (((double) R.ushortValue())/100.0);

                case 0x10:
                    // Byte 0 holds the magnitude and byte 1 is a sign flag; for example bytes {30,
                    // 1} give -30 and {30, 0} give 30.
                    if (R.Value[1] != 0)
                    {
                        return -R.Value[0];
                    }
                    return R.Value[0];

                case 0x11:
                    return (((double) R.ushortValue())/10.0);

                case 0x12:
                    // Byte 5 equal to zero marks a negative reading, which is read as a signed
                    // int; otherwise it is read as unsigned. Byte 4 picks the scale in both
                    // branches: 1 leaves the value as is, 2 multiplies by 1000, and any other
                    // value divides by 1000.
                    if (R.Value[5] == 0)
                    {
                        switch (R.Value[4])
                        {
                            case 1:
                                return -((double) R.intValue());

                            case 2:
                                return (-((double) R.intValue())*1000.0);
                        }
                        // With a scale byte of 0, an intValue of 2500 gives -2.5.
                        return (-((double) R.intValue())/1000.0);
                    }
                    switch (R.Value[4])
                    {
                        case 1:
                            return ((double) R.uintValue());

                        case 2:
                            return (((double) R.uintValue())*1000.0);
                    }
                    // With a scale byte of 0, a uintValue of 2500 gives 2.5; with a scale byte of
                    // 2 the same raw value gives 2,500,000.
                    return (((double) R.uintValue())/1000.0);

                case 0x13:
                    // Same scale-byte rule as the unsigned branch of type 0x12, with no sign byte.
                    switch (R.Value[4])
                    {
                        case 1:
                            return ((double) R.uintValue());

                        case 2:
                            return (((double) R.uintValue())*1000.0);
                    }
                    return (((double) R.uintValue())/1000.0);

                case 0x17:
                    // A single raw byte; SprintfdValue shows 0 as "Open" and anything else as
                    // "Closed".
                    return R.Value[0];

                case 0x25:
                    // Low byte first: bytes {0x34, 0x12} give 0x1234, which is 4660.
                    return (R.Value[0] + (R.Value[1]*0x100));

                case 40:
                    return R.Value[0];

                case 0x18:
                case 0x19:
                    // SprintfdValue turns any non-zero value of these types into "Active".
                    return R.ushortValue();

                case 0x1f:
                case 0x20:
                    // These types hold one byte, which is also the byte Setd writes for them.
                    return R.Value[0];
            }
            // Type codes not handled above are decoded by the base class.
            return base.dValue(R);
        }

        public override void Setd(Register R, double V)
        {
            // An eight-byte buffer starting at zero, so any byte the encoding below leaves alone
            // is sent as 0.
            byte[] buffer = new byte[8];
            switch (R.Info.Type)
            {
                case 0x1c:
                case 0x1f:
                case 0x20:
                case 0x21:
                case 0x23:
                case 0x24:
                    // One-byte types store the value truncated to a byte in position 0, so 3.9 is
                    // stored as 3.
                    buffer[0] = (byte) V;
                    break;
                case 0x22:
                    // Whole-int type: the double is truncated to int before SetInt packs it.
                    SetInt(ref buffer, (int) V);
                    break;
                case 0x11:
                    // Adding 0.5 before truncation rounds non-negative inputs to the nearest
                    // tenth: 12.36 becomes 123.6 + 0.5 = 124.1, stored as 124 and read back by
                    // dValue as 12.4.
                    SetUShort(ref buffer, (ushort) ((V*10.0) + 0.5));
                    break;
                case 15:
                    // Same rounding in hundredths: 1.234 becomes 123.4 + 0.5 = 123.9, stored as
                    // 123 and read back as 1.23.
                    SetUShort(ref buffer, (ushort) ((V*100.0) + 0.5));
                    break;
                default:
                    // Other types are encoded by the base class, and the early return keeps R.Set
                    // from also being called here with an empty buffer.
                    base.Setd(R, V);
                    return;
            }
            // Hands the encoded bytes to the register; Poll later copies OutValue into the packet
            // named by RegPktInfos SetPkt.
            R.Set(buffer);
        }

        public override void SetCustomNaming(Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
        {
            // A new RegisterInfo is built from the shared static entry and then renamed, so the
            // new name is set on this device's register object and not on the RegInfos entry that
            // all instances read.
            RegisterInfo info = new RegisterInfo(RegInfos[RegID]);
            info.Name = Name;
            Regs[RegID].Info = info;
            // Scale and offset are narrowed from double to float both here and in the database
            // call below, so both stores hold the same float precision.
            Regs[RegID].Scale = (float) Scale;
            Regs[RegID].Offset = (float) Offset;
            // When UseAEM_DB is false the custom name, scale and offset are kept only on this
            // in-memory register.
            if (UseAEM_DB)
            {
                new DAL.Registers().SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float) Scale, (float) Offset);
            }
        }

        public override void Poll()
        {
            // Each call marks which packets to send, fills each marked packet and sends it. The
            // Send flags it sets stay set until Receive clears them on a matching reply, so a
            // packet that gets no reply is sent again on the next call.
            this.LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                int i;
                int pkt;
                bool eventEntrySelected;
                int reg;
                bool tripEntrySelected;
                bool waveSelected;
                DateTime now = DateTime.Now;
                // LastTimeSetTick starts out as a tick count; if it is still 0 this gives year 1,
                // which makes the first Poll send the clock packet.
                DateTime lastTimeSet = new DateTime(this.LastTimeSetTick);
                // Resends the clock packet 0x10 whenever more than an hour has passed since the
                // last one was built.
                if (lastTimeSet.AddHours(1.0) < now)
                {
                    this.Pkts[0x10].Send = true;
                }
                for (i = 0; i < this.NumRegs; i++)
                {
                    // The packet index from RegPktInfos is range-checked against NumPkts, so a
                    // register without a set packet (for example -1) is skipped and does not index
                    // outside Pkts.
                    if (this.Regs[i].SetRequest && ((RegPktInfos[i].SetPkt >= 0) && (RegPktInfos[i].SetPkt < this.NumPkts)))
                    {
                        this.Pkts[RegPktInfos[i].SetPkt].Send = true;
                    }
                    // A register with ContinGet above zero flags its get packet on every pass,
                    // even after its GetRequest has been cleared by a reply.
                    if ((this.Regs[i].GetRequest || (this.Regs[i].ContinGet > 0)) && ((RegPktInfos[i].GetPkt >= 0) && (RegPktInfos[i].GetPkt < this.NumPkts)))
                    {
                        this.Pkts[RegPktInfos[i].GetPkt].Send = true;
                    }
                }
                // Packet 0x5c is flagged on every pass; its reply is where Receive compares
                // register 0x11f to find out whether the event log needs reading again.
                this.Pkts[0x5c].Send = true;
                // While packet 8 is flagged, both the clock packet and packet 0x5c are held back
                // for this pass, so packet 8 is the only routine traffic besides requests made by
                // registers.
                if (this.Pkts[8].Send)
                {
                    this.Pkts[0x10].Send = false;
                    this.Pkts[0x5c].Send = false;
                }
                for (pkt = 0; pkt < this.NumPkts; pkt++)
                {
                    if (this.Pkts[pkt].Send)
                    {
                        SBPPacket packet = new SBPPacket();
                        // The data buffer is always 1000 bytes; the number of bytes sent is taken
                        // from Len, which comes from the PktInfos table.
                        packet.Data = new byte[0x3e8];
                        packet.DevT = 242;
                        // The message type here is the same key Receive uses to match a reply back
                        // to this packet index.
                        packet.MsgT = PktInfos[pkt].MsgT;
                        packet.Len = PktInfos[pkt].Len;
                        // The address is cast to a byte, so only its low 8 bits go into the
                        // packet.
                        packet.Addr = (byte) this.Address;
                        // Response is set true here, so the check below never clears the flag; the
                        // flag is cleared instead by Receive, or straight away for packets 6 and
                        // 7.
                        packet.Response = true;
                        packet.Name = this.Name;
                        packet.DeviceType = DeviceTypes.AKD_II;
                        if (!packet.Response)
                        {
                            this.Pkts[pkt].Send = false;
                        }
                        // Every register whose SetPkt is this packet has its pending OutValue
                        // copied in at SetOffset for its Size in bytes, whether or not that
                        // register asked for a set.
                        for (reg = 0; reg < this.NumRegs; reg++)
                        {
                            if (RegPktInfos[reg].SetPkt == pkt)
                            {
                                memcpy(ref packet.Data, (int) RegPktInfos[reg].SetOffset, this.Regs[reg].OutValue, (int) RegInfos[reg].Size);
                                // SetRequest is cleared as soon as the bytes are packed, before
                                // the device replies.
                                this.Regs[reg].SetRequest = false;
                            }
                        }
                        switch (pkt)
                        {
                            case 0x10:
                                // Six bytes of local time in the order year, month, day, hour,
                                // minute, second; the year is reduced modulo 100, so a year ending
                                // in 07 is sent as 7.
                                packet.Data[0] = (byte) (now.Year % 100);
                                packet.Data[1] = (byte) now.Month;
                                packet.Data[2] = (byte) now.Day;
                                packet.Data[3] = (byte) now.Hour;
                                packet.Data[4] = (byte) now.Minute;
                                packet.Data[5] = (byte) now.Second;
                                // Stored only when the clock packet is built, so the one-hour
                                // check above restarts from this moment.
                                this.LastTimeSetTick = now.Ticks;
                                break;

                            case 90:
                                // Data[0] selects which event-log entry is read. Entry 0 covers
                                // the registers from 0x120 to 0x131, and entries 1 to 9 each cover
                                // nine registers in sequence up to 386. When a later entry is
                                // requested while an earlier one is already selected, the packet
                                // is sent with the earlier selector before Data[0] is overwritten,
                                // so each selected entry goes out in its own send and the last one
                                // goes out through the common SendPacket after the switch.
                                eventEntrySelected = false;
                                // The entry-0 group holds 18 registers; no send happens inside
                                // this loop because nothing is selected before it.
                                for (reg = 0x120; reg < 0x132; reg++)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        packet.Data[0] = 0;
                                        eventEntrySelected = true;
                                    }
                                }
                                reg = 0x132;
                                while (reg < 0x13b)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        // Sends the entry selected so far before moving on to the
                                        // next one; Receive reads the selector back from the reply
                                        // and updates only that entry's registers.
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 1;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 0x13b;
                                while (reg < 324)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 2;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 324;
                                while (reg < 333)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 3;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 333;
                                while (reg < 342)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 4;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 342;
                                while (reg < 351)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 5;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 351;
                                while (reg < 360)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 6;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 360;
                                while (reg < 369)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 7;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 369;
                                while (reg < 378)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 8;
                                        eventEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 378;
                                // The last group runs from 378 to 386 inclusive, which is the same
                                // range Receive computes for entry 9 (0x129 + 9 × 9 = 378).
                                while (reg <= 386)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (eventEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 9;
                                    }
                                    reg++;
                                }
                                break;

                            case 0x5b:
                                // Works like the event-log selection with Data[0] as the trip-log
                                // selector: entry 0 covers the 21 registers from 0x183 to 0x197,
                                // and entries 1 to 4 each cover 13 registers up to 0x1cb.
                                tripEntrySelected = false;
                                for (reg = 0x183; reg < 0x198; reg++)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        packet.Data[0] = 0;
                                        tripEntrySelected = true;
                                    }
                                }
                                reg = 0x198;
                                while (reg < 0x1a5)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (tripEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 1;
                                        tripEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 0x1a5;
                                while (reg < 0x1b2)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (tripEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 2;
                                        tripEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 0x1b2;
                                while (reg < 0x1bf)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (tripEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 3;
                                        tripEntrySelected = true;
                                    }
                                    reg++;
                                }
                                reg = 0x1bf;
                                while (reg < 0x1cc)
                                {
                                    if (this.Regs[reg].GetRequest)
                                    {
                                        if (tripEntrySelected)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 4;
                                    }
                                    reg++;
                                }
                                break;

                            case 0x5d:
                                // Each of the seven wave registers from 0x1d3 to 0x1d9 maps to
                                // selector 0 to 6 in the same order that Receive and WaveGetRegNum
                                // use.
                                waveSelected = false;
                                if (this.Regs[0x1d3].GetRequest)
                                {
                                    packet.Data[0] = 0;
                                    waveSelected = true;
                                }
                                if (this.Regs[0x1d4].GetRequest)
                                {
                                    if (waveSelected)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 1;
                                    waveSelected = true;
                                }
                                if (this.Regs[0x1d5].GetRequest)
                                {
                                    if (waveSelected)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 2;
                                    waveSelected = true;
                                }
                                if (this.Regs[0x1d6].GetRequest)
                                {
                                    if (waveSelected)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 3;
                                    waveSelected = true;
                                }
                                if (this.Regs[0x1d7].GetRequest)
                                {
                                    if (waveSelected)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 4;
                                    waveSelected = true;
                                }
                                if (this.Regs[0x1d8].GetRequest)
                                {
                                    if (waveSelected)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 5;
                                    waveSelected = true;
                                }
                                if (this.Regs[0x1d9].GetRequest)
                                {
                                    if (waveSelected)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 6;
                                }
                                break;

                            case 6:
                                // Command packet: byte 0 holds a fixed code and byte 1 repeats the
                                // device address; the reply is logged by Receive as opening the
                                // breaker.
                                packet.Data[0] = 11;
                                packet.Data[1] = (byte) this.Address;
                                // Cleared while the packet is being built, so this command is sent
                                // once and is not repeated on later passes if no reply comes.
                                this.Pkts[pkt].Send = false;
                                break;

                            case 7:
                                // Same layout as packet 6 with its own fixed code; the reply is
                                // logged as closing the breaker.
                                packet.Data[0] = 12;
                                packet.Data[1] = (byte) this.Address;
                                this.Pkts[pkt].Send = false;
                                break;

                            // Packet 0x5c carries no payload beyond whatever register bytes were
                            // packed above.
                            case 0x5c:
                                break;
                        }
                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception is logged and swallowed, so the packets left in this pass are
                // skipped and the next Poll starts again from the Send flags that are still set.
                this.LogWriteEntry(LogLevel.DEBUG, "Error in DDISBEC.Poll " + exception.Message, EventLogEntryType.Error);
            }
        }

        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            string action;
            int openStatus;
            int reg;
            int setStatus;
            int pkt;
            bool found;
            int eventEntry;
            int firstReg;
            int endReg;
            int eventCallbackReg;
            int tripEntry;
            int eventReg;
            int tripCallbackReg;
            int eventLogReg;
            int tripReg;
            int waveReg;
            int pktReg;
            // Errors are only logged at DEBUG level here; base.Receive runs first and its handling
            // decides whether Failed is set.
            this.LogWriteEntry(LogLevel.DEBUG, "DDISBEC: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            base.Receive(Pkt, Err, P1, P2, Frm);
            // Nothing is decoded if the device is marked failed.
            if (!this.Failed)
            {
                found = false;
                // The loop increments pkt once more after the match, so it is decremented below.
                // If there is no match, the device is marked failed.
                for (pkt = 0; !found && (pkt < this.NumPkts); pkt++)
                {
                    if (PktInfos[pkt].MsgT == Pkt.MsgT)
                    {
                        found = true;
                    }
                }
                if (found)
                {
                    pkt--;
                }
                else
                {
                    this.Failed = true;
                    return;
                }
                // Event-log, trip-log and wave replies return from inside their cases with their
                // own callbacks; only packet 0x5c and the default path reach the shared flag
                // clearing and status handling after this switch.
                switch (pkt)
                {
                    case 90:
                        // The Send flag is cleared before the entry number is checked, so an
                        // out-of-range reply still stops the request from repeating.
                        this.Pkts[pkt].Send = false;
                        eventEntry = Pkt.Data[3];
                        // The reply's entry number picks a block of nine registers: entry 3 gives
                        // 0x129 + 27 = 324 up to 332, which is the range Poll checks for selector
                        // 3. Entry 0 is widened to start at 0x120 so that it covers all 18
                        // registers up to 0x131.
                        firstReg = 0x129 + (eventEntry * 9);
                        endReg = firstReg + 9;
                        if (eventEntry == 0)
                        {
                            firstReg = 0x120;
                        }
                        // The entry comes from a byte, so it is never negative; anything above 9
                        // would index past the event registers and is rejected.
                        if ((eventEntry < 0) || (eventEntry > 9))
                        {
                            this.LogWriteEntry(LogLevel.ALWAYS, "Invalid event entry received from SB EC", EventLogEntryType.Information);
                            return;
                        }
                        // All registers of the entry are written before any callback runs, so a
                        // callback that reads a neighbouring register sees data from this same
                        // reply.
                        for (eventReg = firstReg; eventReg < endReg; eventReg++)
                        {
                            this.Regs[eventReg].Valuememcpy(Pkt.Data, (int) RegPktInfos[eventReg].GetOffset, (int) this.Regs[eventReg].Info.Size);
                            this.Regs[eventReg].ValueSet = true;
                            this.Regs[eventReg].GetRequest = false;
                        }
                        for (eventCallbackReg = firstReg; eventCallbackReg < endReg; eventCallbackReg++)
                        {
                            this.Regs[eventCallbackReg].DoCallBacks();
                        }
                        return;

                    case 0x5b:
                        this.Pkts[pkt].Send = false;
                        // The trip entry number comes from byte 1, whereas the event entry number
                        // comes from byte 3.
                        tripEntry = Pkt.Data[1];
                        // Blocks of 13 registers: entry 2 gives 0x18b + 26 = 0x1a5 up to 0x1b1.
                        // Entry 0 starts at 0x183 so that it covers all 21 registers up to 0x197.
                        firstReg = 0x18b + (tripEntry * 13);
                        endReg = firstReg + 13;
                        if (tripEntry == 0)
                        {
                            firstReg = 0x183;
                        }
                        if ((tripEntry < 0) || (tripEntry > 4))
                        {
                            this.LogWriteEntry(LogLevel.ALWAYS, "Invalid trip entry received from SB EC", EventLogEntryType.Information);
                            return;
                        }
                        for (tripReg = firstReg; tripReg < endReg; tripReg++)
                        {
                            this.Regs[tripReg].Valuememcpy(Pkt.Data, (int) RegPktInfos[tripReg].GetOffset, (int) this.Regs[tripReg].Info.Size);
                            this.Regs[tripReg].ValueSet = true;
                            this.Regs[tripReg].GetRequest = false;
                        }
                        for (tripCallbackReg = firstReg; tripCallbackReg < endReg; tripCallbackReg++)
                        {
                            this.Regs[tripCallbackReg].DoCallBacks();
                        }
                        return;

                    case 0x5d:
                        this.Pkts[pkt].Send = false;
                        // Byte 1 selects one of the seven wave registers: 0 gives 0x1d3 and 6
                        // gives 0x1d9; larger values are rejected before Regs is indexed.
                        waveReg = Pkt.Data[1] + 0x1d3;
                        if (Pkt.Data[1] > 6)
                        {
                            this.LogWriteEntry(LogLevel.ALWAYS, "Invalid wave ID from SB EC", EventLogEntryType.Information);
                            return;
                        }
                        // The register's bytes are copied only if its GetPkt is this packet and it
                        // has a GetOffset; GetRequest is cleared and callbacks run whenever the
                        // packet matches, even without a copy.
                        if (RegPktInfos[waveReg].GetPkt == pkt)
                        {
                            if (RegPktInfos[waveReg].GetOffset != -1)
                            {
                                this.Regs[waveReg].Valuememcpy(Pkt.Data, (int) RegPktInfos[waveReg].GetOffset, (int) this.Regs[waveReg].Info.Size);
                                this.Regs[waveReg].ValueSet = true;
                            }
                            this.Regs[waveReg].GetRequest = false;
                            this.Regs[waveReg].DoCallBacks();
                        }
                        return;

                    case 0x5c:
                        // Register 0x11f is compared with bytes 6 and 7 of the reply before the
                        // copy loop below, so if this packet also fills 0x11f the comparison uses
                        // the value from the previous reply.
                        if (this.Regs[0x11f].ValueValid())
                        {
                            if (UShort(Pkt.Data, 6) != UShort(this.Regs[0x11f].Value))
                            {
                                // A changed value asks for event entry 0 again, because register
                                // 0x120 is one of the registers Poll checks when selecting entry 0
                                // in the event-log packet.
                                this.Regs[0x120].GetRequest = true;
                            }
                            else
                            {
                                // When nothing has changed, the stored event registers are marked
                                // as set and every register read by packet 90 gets its callbacks,
                                // so listeners are told about the log without it being fetched
                                // again.
                                this.Regs[0x120].ValueSet = true;
                                for (eventLogReg = 0; eventLogReg < this.NumRegs; eventLogReg++)
                                {
                                    if (RegPktInfos[eventLogReg].GetPkt == 90)
                                    {
                                        this.Regs[eventLogReg].DoCallBacks();
                                    }
                                }
                            }
                        }
                        // Copies this packet's registers the same way as the default path, after
                        // the event-log check above.
                        for (reg = 0; reg < this.NumRegs; reg++)
                        {
                            if (RegPktInfos[reg].GetPkt == pkt)
                            {
                                if (RegPktInfos[reg].GetOffset != -1)
                                {
                                    this.Regs[reg].Valuememcpy(Pkt.Data, (int) RegPktInfos[reg].GetOffset, (int) this.Regs[reg].Info.Size);
                                    this.Regs[reg].ValueSet = true;
                                }
                                this.Regs[reg].GetRequest = false;
                            }
                        }
                        break;

                    default:
                        // Any other reply updates every register whose GetPkt is this packet
                        // index; registers with GetOffset -1 only have their request cleared.
                        for (pktReg = 0; pktReg < this.NumRegs; pktReg++)
                        {
                            if (RegPktInfos[pktReg].GetPkt == pkt)
                            {
                                if (RegPktInfos[pktReg].GetOffset != -1)
                                {
                                    this.Regs[pktReg].Valuememcpy(Pkt.Data, (int) RegPktInfos[pktReg].GetOffset, (int) this.Regs[pktReg].Info.Size);
                                    this.Regs[pktReg].ValueSet = true;
                                }
                                this.Regs[pktReg].GetRequest = false;
                            }
                        }
                        break;
                }
                // Clearing Send here stops Poll from resending the packet, unless a register is
                // still requesting it or has ContinGet set.
                this.Pkts[pkt].Send = false;
                // Callbacks run only after every register of the packet has been updated.
                for (pktReg = 0; pktReg < this.NumRegs; pktReg++)
                {
                    if (RegPktInfos[pktReg].GetPkt == pkt)
                    {
                        this.Regs[pktReg].DoCallBacks();
                    }
                }
                // The label names the command that a set, clear or breaker reply answers, and the
                // status messages below start with it.
                action = "WinPM: SB EC";
                switch (pkt)
                {
                    case 0x42:
                        action = "SB EC Setting RS-485 baud rate";
                        break;

                    case 9:
                        action = "SB EC Setting address";
                        break;

                    case 3:
                        action = "SB EC Setting device type";
                        break;

                    case 4:
                        action = "SB EC Setting catalog number";
                        break;

                    case 14:
                        action = "SB EC Setting physical configuration";
                        break;

                    case 15:
                        action = "SB EC Setting demand configuration";
                        break;

                    case 0x10:
                        action = "SB EC Setting clock";
                        break;

                    case 0x11:
                        action = "SB EC Setting password";
                        break;

                    case 0x12:
                        action = "SB EC Setting RS-232 baud rate";
                        break;

                    case 10:
                        action = "SB EC Setting LSI setpoints";
                        break;

                    case 12:
                        action = "SB EC Setting GF setpoint";
                        break;

                    case 0x19:
                        action = "SB EC Setting over cur. alarm";
                        break;

                    case 0x1a:
                        action = "SB EC Setting over gnd alarm";
                        break;

                    case 0x1b:
                        action = "SB EC Setting amp dmd alarm";
                        break;

                    case 0x1c:
                        action = "SB EC Setting kW  alarm";
                        break;

                    case 0x1d:
                        action = "SB EC Setting kWD alarm";
                        break;

                    case 30:
                        action = "SB EC Setting kVA alarm";
                        break;

                    case 0x1f:
                        action = "SB EC Setting kVAR alarm";
                        break;

                    case 0x20:
                        action = "SB EC Setting PF Ld alarm";
                        break;

                    case 0x21:
                        action = "SB EC Setting PF Lg alarm";
                        break;

                    case 0x22:
                        action = "SB EC Setting THD alarm";
                        break;

                    case 0x2d:
                        action = "SB EC Setting neutral over cur. prot relay";
                        break;

                    case 0x2e:
                        action = "SB EC Setting cur. unbal. prot relay";
                        break;

                    case 0x2f:
                        action = "SB EC Setting under volt prot relay";
                        break;

                    case 0x30:
                        action = "SB EC Setting volt unbal. prot relay";
                        break;

                    case 0x31:
                        action = "SB EC Setting over volt prot relay";
                        break;

                    case 50:
                        action = "SB EC Setting over rev. power prot relay";
                        break;

                    case 0x33:
                        action = "SB EC Setting over freq. prot relay";
                        break;

                    case 0x34:
                        action = "SB EC Setting under freq. prot relay";
                        break;

                    case 0x3d:
                        action = "SB EC Clearing event log";
                        break;

                    case 0x3e:
                        action = "SB EC Clearing min/max log";
                        break;

                    case 0x3f:
                        action = "SB EC Clearing trip log";
                        break;

                    case 0x40:
                        action = "SB EC Clearing energy";
                        break;

                    case 0x41:
                        action = "SB EC Clearing demand";
                        break;

                    case 0x5f:
                        action = "SB EC Setting serial number";
                        break;

                    case 0x62:
                        action = "SB EC Clearing maint. counters";
                        break;

                    case 6:
                        action = "SB EC Opening breaker";
                        break;

                    case 7:
                        action = "SB EC Closing breaker";
                        break;
                }
                switch (pkt)
                {
                    case 3:
                    case 4:
                    case 9:
                    case 10:
                    case 12:
                    case 14:
                    case 15:
                    case 0x11:
                    case 0x12:
                    case 0x19:
                    case 0x1a:
                    case 0x1b:
                    case 0x1c:
                    case 0x1d:
                    case 30:
                    case 0x1f:
                    case 0x20:
                    case 0x21:
                    case 0x22:
                    case 0x2d:
                    case 0x2e:
                    case 0x2f:
                    case 0x30:
                    case 0x31:
                    case 50:
                    case 0x33:
                    case 0x34:
                    case 0x3d:
                    case 0x3e:
                    case 0x3f:
                    case 0x40:
                    case 0x41:
                    case 0x42:
                    case 0x5f:
                    case 0x62:
                        // Byte 1 of a set or clear reply is a status code; the four codes listed
                        // are logged with the action label, and any other code is not logged.
                        setStatus = Pkt.Data[1];
                        switch (setStatus)
                        {
                            case 0:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Invalid data", EventLogEntryType.Information);
                                return;

                            case 0xad:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Local operator has priority", EventLogEntryType.Information);
                                return;

                            case 0xee:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": EEPROM write error", EventLogEntryType.Information);
                                return;

                            case 0xff:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Not available in Standard model", EventLogEntryType.Information);
                                return;
                        }
                        // A status code other than those above is taken as success and nothing is
                        // logged.
                        return;

                    case 6:
                        // Open-command replies share two of the codes used by set replies but log
                        // different wording; codes not listed are not logged.
                        openStatus = Pkt.Data[1];
                        switch (openStatus)
                        {
                            case 0xad:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Local operator has priority", EventLogEntryType.Information);
                                return;

                            case 0xee:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Error occurred on open", EventLogEntryType.Information);
                                return;

                            case 0xff:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Remote operation disabled", EventLogEntryType.Information);
                                return;
                        }
                        return;

                    case 7:
                        // The close reply has its own code for a missing remote-close capability;
                        // codes not listed are not logged.
                        switch (Pkt.Data[1])
                        {
                            case 0xad:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Local operator has priority", EventLogEntryType.Information);
                                return;

                            case 0xce:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": No remote close capability", EventLogEntryType.Information);
                                return;

                            case 0xff:
                                this.LogWriteEntry(LogLevel.ALWAYS, action + ": Remote operation disabled", EventLogEntryType.Information);
                                return;
                        }
                        break;
                }
            }
        }

        public override bool WaveInterface()
        {
            // Reports that this driver provides waveforms through the wave methods below.
            return true;
        }

        public override bool WaveDateAxis()
        {
            // The waveform's horizontal axis is the sample index, built by WaveData for phase 0,
            // and not a date.
            return false;
        }

        public override string WavePhaseName(int Phase)
        {
            // Phase 0 is the sample-index axis, phases 1 to 3 are volts, phase 4 has no data, and
            // phases 5 to 8 are amps; any other number falls back to the axis name.
            switch (Phase)
            {
                case 0:
                    return "Data Point Count";

                case 1:
                    return "Volts Phase A";

                case 2:
                    return "Volts Phase B";

                case 3:
                    return "Volts Phase C";

                case 4:
                    return "Not available";

                case 5:
                    return "Amps Phase A";

                case 6:
                    return "Amps Phase B";

                case 7:
                    return "Amps Phase C";

                case 8:
                    return "Amps Neutral";
            }
            return "Data Point Count";
        }

        public override bool WavePhaseAvail(int Phase)
        {
            // Phase 4 is the only phase reported as unavailable, matching WaveData returning null
            // and WaveGetRegNum returning -1 for it.
            if (Phase == 4)
            {
                return false;
            }
            return true;
        }

        public override int WaveBufferCount()
        {
            // One capture buffer; the Buffer arguments of the time methods are ignored.
            return 1;
        }

        public override int WaveSampleCnt(int Wave, int Phase)
        {
            // Every wave and phase has 64 samples, which is the array size WaveData returns.
            return 0x40;
        }

        public override double[] WaveData(int Wave, int Phase)
        {
            // Phases 1 to 3 map to offsets 0 to 2 and phases 5 to 8 map to offsets 3 to 6, added
            // to 0x1d3 to pick the register, which is the same mapping as in WaveGetRegNum. A
            // phase outside 0 to 8 keeps the initial offset of 1 and returns register 0x1d4's
            // samples.
            double[] samples = new double[0x40];
            int waveOffset = 1;
            switch (Phase)
            {
                case 0:
                {
                    // The axis phase is just 0 to 63, so each sample is plotted against its index.
                    for (int j = 0; j < 0x40; j++)
                    {
                        samples[j] = j;
                    }
                    return samples;
                }
                case 1:
                {
                    waveOffset = 0;
                    break;
                }
                case 2:
                {
                    waveOffset = 1;
                    break;
                }
                case 3:
                {
                    waveOffset = 2;
                    break;
                }
                case 4:
                {
                    // Returns null rather than an array, so callers must check WavePhaseAvail or
                    // handle null.
                    return null;
                }
                case 5:
                {
                    waveOffset = 3;
                    break;
                }
                case 6:
                {
                    waveOffset = 4;
                    break;
                }
                case 7:
                {
                    waveOffset = 5;
                    break;
                }
                case 8:
                {
                    waveOffset = 6;
                    break;
                }
            }
            for (int i = 0; i < 0x40; i++)
            {
                // Each sample is a 16-bit signed value read at position i × 2 in the register, so
                // the 64 samples span 128 bytes.
                samples[i] = this.Regs[waveOffset + 0x1d3].shortValue(i * 2);
            }
            // For the four current phases (offsets 3 to 6), when register 0x52 holds a valid
            // value, a wave whose peak is under 3% of that value is replaced with zeros.
            if (this.Regs[0x52].ValueValid() && (((waveOffset == 3) || (waveOffset == 4)) || ((waveOffset == 5) || (waveOffset == 6))))
            {
                // The peak starts at 0 and looks only at positive samples, so a wave with no
                // positive sample has a peak of 0 and is zeroed whenever the threshold is
                // positive.
                double peak = 0.0;
                for (int m = 0; m < 0x40; m++)
                {
                    if (samples[m] > peak)
                    {
                        peak = samples[m];
                    }
                }
                // If register 0x52 reads 1200 the threshold is 36, so a wave peaking at 30 is
                // returned as all zeros while one peaking at 40 is kept.
                if (peak < (this.Regs[0x52].dValue()*0.03))
                {
                    for (int k = 0; k < 0x40; k++)
                    {
                        samples[k] = 0.0;
                    }
                }
            }
            return samples;
        }

        public override double WaveStartTime(int Buffer)
        {
            // The start time is the moment WaveTrigger recorded, converted by DateTimeToUInt.
            return DateTimeToUInt(this.TriggerTime);
        }

        public override double WaveEndTime(int Buffer)
        {
            // The end time is the start plus the reciprocal of register 0x58: a value of 60 adds
            // 1/60, about 0.0167. A value of 0 makes the double division give infinity.
            return (DateTimeToUInt(this.TriggerTime) + (1.0/this.Regs[0x58].dValue()));
        }

        public override double WaveTriggerTime(int Buffer)
        {
            return DateTimeToUInt(this.TriggerTime);
        }

        public override bool WaveTriggerSupported()
        {
            return true;
        }

        public override void WaveTrigger(int Buffer, int Type)
        {
            // Flags packet 0x5e and then asks for an immediate poll and higher priority for this
            // address, so the capture request goes out without waiting for the normal poll cycle.
            this.Pkts[0x5e].Send = true;
            this.PollNow();
            this.P.HighPriority(this.Address);
            // The trigger time is taken after the requests are issued and is what the start, end
            // and trigger time methods report.
            this.TriggerTime = DateTime.Now;
        }

        public override int WaveGetRegNum(int Phase, int Type, int Buffer)
        {
            // Phase 0, and any phase not listed, leaves regNum at 0, while phase 4 returns -1; the
            // other phases use the same register mapping as WaveData.
            int regNum = 0;
            switch (Phase)
            {
                case 1:
                {
                    regNum = 0x1d3;
                    break;
                }
                case 2:
                {
                    regNum = 0x1d4;
                    break;
                }
                case 3:
                {
                    regNum = 0x1d5;
                    break;
                }
                case 4:
                {
                    return -1;
                }
                case 5:
                {
                    regNum = 0x1d6;
                    break;
                }
                case 6:
                {
                    regNum = 0x1d7;
                    break;
                }
                case 7:
                {
                    regNum = 0x1d8;
                    break;
                }
                case 8:
                {
                    regNum = 0x1d9;
                    break;
                }
            }
            return regNum;
        }
    }
}
