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
        public static RegInfoList RegInfos;

        public static RegPktInfoList RegPktInfos;


        // Methods
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            switch (R.Info.Type)
            {
                case 15:
                    Buf = string.Format("{0:F2}", V);
                    return;

                case 0x10:
                    if (V == 100.0)
                    {
                        Buf = "100";
                    }
                    else if (V < 0.0)
                    {
                        Buf = "Lag " + ((byte) (-V));
                    }
                    else
                    {
                        Buf = "Lead " + ((byte) V);
                    }
                    return;

                case 0x11:
                    Buf = string.Format("{0:F1}", V);
                    return;

                case 0x12:
                case 0x13:
                    Buf = string.Format("{0:F3}", V);
                    return;

                case 0x17:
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
                    Buf = string.Format("{0:F0}", V);
                    return;

                case 40:
                    Buf = string.Format("{0} %", V);
                    return;

                case 0x18:
                case 0x19:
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
            base.SprintfdValue(R, V, out Buf);
        }
	    
        /// <summary>
        /// Converts the raw register bytes to a number according to the register type code. Types
        /// not handled here fall through to the base driver.
        /// </summary>
        public override double dValue(Register R)
        {
            // The type codes match those in SprintfdValue, so a value read here comes back in the
            // units that formatting expects. Changing a scale on one side alone would show wrong
            // figures.
            switch (R.Info.Type)
            {
                case 15:
                    // The raw value is hundredths, so 1234 becomes 12.34. Setd reverses this by
                    // multiplying by 100.
                    return (((double) R.ushortValue())/100.0);

                case 0x10:
                    // Byte 1 is a sign flag and byte 0 is the magnitude. For example, bytes {20,
                    // 1} give -20 and {20, 0} give 20. SprintfdValue shows these as "Lag 20" and
                    // "Lead 20".
                    if (R.Value[1] != 0)
                    {
                        return -R.Value[0];
                    }
                    return R.Value[0];

                case 0x11:
                    // The raw value is tenths, so 1234 becomes 123.4. Setd reverses this by
                    // multiplying by 10.
                    return (((double) R.ushortValue())/10.0);

                case 0x12:
                    // Byte 5 is a sign flag here, and zero means negative, unlike type 0x10. In
                    // that case the value is read as signed and then negated.
                    if (R.Value[5] == 0)
                    {
                        // Byte 4 selects the scale. 1 means no scaling, 2 means times 1000, and
                        // anything else means divided by 1000. For example, a raw 5000 with byte 4
                        // equal to 0 gives 5.0.
                        switch (R.Value[4])
                        {
                            case 1:
                                return -((double) R.intValue());

                            case 2:
                                return (-((double) R.intValue())*1000.0);
                        }
                        return (-((double) R.intValue())/1000.0);
                    }
                    switch (R.Value[4])
                    {
                        case 1:
                            return ((double) R.uintValue());

                        case 2:
                            return (((double) R.uintValue())*1000.0);
                    }
                    return (((double) R.uintValue())/1000.0);

                case 0x13:
                    // This uses the same scale selector as type 0x12 but has no sign flag, so the
                    // value is always read as unsigned.
                    switch (R.Value[4])
                    {
                        case 1:
                            return ((double) R.uintValue());

                        case 2:
                            return (((double) R.uintValue())*1000.0);
                    }
                    return (((double) R.uintValue())/1000.0);

                case 0x17:
                    return R.Value[0];

                case 0x25:
                    // The value is little-endian over two bytes. For example, {0x34, 0x12} gives
                    // 0x1234, which is 4660.
                    return (R.Value[0] + (R.Value[1]*0x100));

                case 40:
                    return R.Value[0];

                case 0x18:
                case 0x19:
                    return R.ushortValue();

                case 0x1f:
                case 0x20:
                    return R.Value[0];
            }
            return base.dValue(R);
        }

        /// <summary>
        /// Encodes V into an 8-byte buffer laid out for the register type and stores it with R.Set.
        /// The byte-wide types keep only the low byte of the cast, so any value above 255 is
        /// truncated.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            byte[] buffer = new byte[8];
            switch (R.Info.Type)
            {
                case 0x1c:
                case 0x1f:
                case 0x20:
                case 0x21:
                case 0x23:
                case 0x24:
                    buffer[0] = (byte) V;
                    break;
                case 0x22:
                    SetInt(ref buffer, (int) V);
                    break;
                case 0x11:
                    // Adding 0.5 rounds to the nearest tenth rather than truncating. For example,
                    // 12.34 becomes 123.9, which is cast to 123. Negative or very large inputs do
                    // not fit in a ushort.
                    SetUShort(ref buffer, (ushort) ((V*10.0) + 0.5));
                    break;
                case 15:
                    // Rounds to hundredths. For example, 1.005 becomes 101.
                    SetUShort(ref buffer, (ushort) ((V*100.0) + 0.5));
                    break;
                default:
                    base.Setd(R, V);
                    return;
            }
            R.Set(buffer);
        }

        public override void SetCustomNaming(Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
        {
            // The shared static RegInfos entry is copied before renaming. This keeps a custom name
            // on one device from changing the name on every device of this type.
            RegisterInfo info = new RegisterInfo(RegInfos[RegID]);
            info.Name = Name;
            Regs[RegID].Info = info;
            Regs[RegID].Scale = (float) Scale;
            Regs[RegID].Offset = (float) Offset;
            // The new name and scaling are saved to the database only when it is in use. Otherwise
            // they last only for the lifetime of this object.
            if (UseAEM_DB)
            {
                new DAL.Registers().SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float) Scale, (float) Offset);
            }
        }

        /// <summary>
        /// Marks each packet that needs sending, then builds and sends one request per marked
        /// packet. Register set values are copied into the packet before any packet-specific fields
        /// are filled in.
        /// </summary>
        public override void Poll()
        {
            this.LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                int i;
                int num2;
                bool flag;
                int num3;
                bool flag2;
                bool flag3;
                DateTime now = DateTime.Now;
                DateTime time2 = new DateTime(this.LastTimeSetTick);
                // Requests a clock set once more than an hour has passed since the last one.
                // LastTimeSetTick starts at 0 (year 1), which makes the very first poll send it as
                // well.
                if (time2.AddHours(1.0) < now)
                {
                    this.Pkts[0x10].Send = true;
                }
                for (i = 0; i < this.NumRegs; i++)
                {
                    // A register's packet is used only when its index is within range. A negative
                    // SetPkt or GetPkt means the register has no such packet.
                    if (this.Regs[i].SetRequest && ((RegPktInfos[i].SetPkt >= 0) && (RegPktInfos[i].SetPkt < this.NumPkts)))
                    {
                        this.Pkts[RegPktInfos[i].SetPkt].Send = true;
                    }
                    if ((this.Regs[i].GetRequest || (this.Regs[i].ContinGet > 0)) && ((RegPktInfos[i].GetPkt >= 0) && (RegPktInfos[i].GetPkt < this.NumPkts)))
                    {
                        this.Pkts[RegPktInfos[i].GetPkt].Send = true;
                    }
                }
                // Packet 0x5c is requested on every poll. Its reply is compared against register
                // 0x11f in Receive to decide whether the event log must be re-read.
                this.Pkts[0x5c].Send = true;
                // While packet 8 is pending, the clock set and packet 0x5c are held back for this
                // poll.
                if (this.Pkts[8].Send)
                {
                    this.Pkts[0x10].Send = false;
                    this.Pkts[0x5c].Send = false;
                }
                for (num2 = 0; num2 < this.NumPkts; num2++)
                {
                    if (this.Pkts[num2].Send)
                    {
                        SBPPacket packet = new SBPPacket();
                        // The buffer is sized at 1000 bytes to cover every packet layout. The
                        // actual length sent is taken from PktInfos.
                        packet.Data = new byte[0x3e8];
                        packet.DevT = 242;
                        packet.MsgT = PktInfos[num2].MsgT;
                        packet.Len = PktInfos[num2].Len;
                        packet.Addr = (byte) this.Address;
                        packet.Response = true;
                        packet.Name = this.Name;
                        packet.DeviceType = DeviceTypes.AKD_II;
                        // Response was set to true just above, so this clear never happens here.
                        // Pending packets keep Send set until Receive clears it.
                        if (!packet.Response)
                        {
                            this.Pkts[num2].Send = false;
                        }
                        for (num3 = 0; num3 < this.NumRegs; num3++)
                        {
                            // Copies every register that is written through this packet into its
                            // own offset and drops its pending set request. The packet-specific
                            // code below can then overwrite bytes 0 to 5.
                            if (RegPktInfos[num3].SetPkt == num2)
                            {
                                memcpy(ref packet.Data, (int) RegPktInfos[num3].SetOffset, this.Regs[num3].OutValue, (int) RegInfos[num3].Size);
                                this.Regs[num3].SetRequest = false;
                            }
                        }
                        switch (num2)
                        {
                            case 0x10:
                                // The clock is sent as six bytes: two-digit year, month, day,
                                // hour, minute and second. For example, 2024 is sent as 24.
                                packet.Data[0] = (byte) (now.Year % 100);
                                packet.Data[1] = (byte) now.Month;
                                packet.Data[2] = (byte) now.Day;
                                packet.Data[3] = (byte) now.Hour;
                                packet.Data[4] = (byte) now.Minute;
                                packet.Data[5] = (byte) now.Second;
                                // The time is recorded when the packet is built, not when the unit
                                // acknowledges it. A failed send therefore still postpones the
                                // next clock set by one hour.
                                this.LastTimeSetTick = now.Ticks;
                                break;

                            // The event log is read one entry at a time. Byte 0 is the entry
                            // index, registers 0x120 to 0x131 belong to entry 0, and each later
                            // entry covers 9 registers. Whenever a further requested entry is
                            // found, the previously selected entry is sent first. The last
                            // selected entry is sent by the common SendPacket after the switch.
                            case 90:
                                flag = false;
                                for (num3 = 0x120; num3 < 0x132; num3++)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        packet.Data[0] = 0;
                                        flag = true;
                                    }
                                }
                                num3 = 0x132;
                                while (num3 < 0x13b)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 1;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 0x13b;
                                while (num3 < 324)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 2;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 324;
                                while (num3 < 333)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 3;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 333;
                                while (num3 < 342)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 4;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 342;
                                while (num3 < 351)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 5;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 351;
                                while (num3 < 360)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 6;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 360;
                                while (num3 < 369)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 7;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 369;
                                while (num3 < 378)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 8;
                                        flag = true;
                                    }
                                    num3++;
                                }
                                num3 = 378;
                                // The final range includes 386, so entry 9 covers registers 378 to
                                // 386. This matches the 9 registers per entry that Receive
                                // expects.
                                while (num3 <= 386)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 9;
                                    }
                                    num3++;
                                }
                                break;

                            // The trip log follows the same one-entry-per-request scheme.
                            // Registers 0x183 to 0x197 belong to entry 0, and each of entries 1 to
                            // 4 covers 13 registers.
                            case 0x5b:
                                flag2 = false;
                                for (num3 = 0x183; num3 < 0x198; num3++)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        packet.Data[0] = 0;
                                        flag2 = true;
                                    }
                                }
                                num3 = 0x198;
                                while (num3 < 0x1a5)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag2)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 1;
                                        flag2 = true;
                                    }
                                    num3++;
                                }
                                num3 = 0x1a5;
                                while (num3 < 0x1b2)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag2)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 2;
                                        flag2 = true;
                                    }
                                    num3++;
                                }
                                num3 = 0x1b2;
                                while (num3 < 0x1bf)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag2)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 3;
                                        flag2 = true;
                                    }
                                    num3++;
                                }
                                num3 = 0x1bf;
                                while (num3 < 0x1cc)
                                {
                                    if (this.Regs[num3].GetRequest)
                                    {
                                        if (flag2)
                                        {
                                            ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                        }
                                        packet.Data[0] = 4;
                                    }
                                    num3++;
                                }
                                break;

                            // Each waveform register, 0x1d3 to 0x1d9, is fetched separately, with
                            // byte 0 set to the wave index 0 to 6. Receive maps the index back to
                            // register 0x1d3 plus the index.
                            case 0x5d:
                                flag3 = false;
                                if (this.Regs[0x1d3].GetRequest)
                                {
                                    packet.Data[0] = 0;
                                    flag3 = true;
                                }
                                if (this.Regs[0x1d4].GetRequest)
                                {
                                    if (flag3)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 1;
                                    flag3 = true;
                                }
                                if (this.Regs[0x1d5].GetRequest)
                                {
                                    if (flag3)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 2;
                                    flag3 = true;
                                }
                                if (this.Regs[0x1d6].GetRequest)
                                {
                                    if (flag3)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 3;
                                    flag3 = true;
                                }
                                if (this.Regs[0x1d7].GetRequest)
                                {
                                    if (flag3)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 4;
                                    flag3 = true;
                                }
                                if (this.Regs[0x1d8].GetRequest)
                                {
                                    if (flag3)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 5;
                                    flag3 = true;
                                }
                                if (this.Regs[0x1d9].GetRequest)
                                {
                                    if (flag3)
                                    {
                                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                                    }
                                    packet.Data[0] = 6;
                                }
                                break;

                            // The breaker open and close commands clear Send as soon as they are
                            // built. This means they are sent only once even if no reply arrives.
                            case 6:
                                packet.Data[0] = 11;
                                packet.Data[1] = (byte) this.Address;
                                this.Pkts[num2].Send = false;
                                break;

                            case 7:
                                packet.Data[0] = 12;
                                packet.Data[1] = (byte) this.Address;
                                this.Pkts[num2].Send = false;
                                break;

                            case 0x5c:
                                break;
                        }
                        ((SBPProtocol) this.S).SendPacket(packet, this.LCB, this, packet, this.TypeName);
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception ends the poll with nothing more sent. It is logged only at DEBUG
                // level.
                this.LogWriteEntry(LogLevel.DEBUG, "Error in DDISBEC.Poll " + exception.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Matches the reply to a packet slot by message type, stores register values, runs
        /// callbacks, and logs any error code the unit returns for set and command packets.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            string str;
            int num;
            int num2;
            int num3;
            int num4;
            bool flag;
            int num5;
            int num6;
            int num7;
            int num8;
            int num9;
            int num10;
            int num11;
            int num12;
            int num13;
            int num14;
            int num15;
            this.LogWriteEntry(LogLevel.DEBUG, "DDISBEC: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (!this.Failed)
            {
                flag = false;
                // The loop increments num4 once more after the match, so it is decremented below.
                // If there is no match, the device is marked failed.
                for (num4 = 0; !flag && (num4 < this.NumPkts); num4++)
                {
                    if (PktInfos[num4].MsgT == Pkt.MsgT)
                    {
                        flag = true;
                    }
                }
                if (flag)
                {
                    num4--;
                }
                else
                {
                    this.Failed = true;
                    return;
                }
                switch (num4)
                {
                    case 90:
                        this.Pkts[num4].Send = false;
                        // For event-log replies, byte 3 is the entry index. Registers run from
                        // 0x129 plus 9 times the index, for 9 registers. For example, index 2
                        // gives 0x13b up to 0x144. Index 0 is widened to start at 0x120, so it
                        // covers 18 registers.
                        num5 = Pkt.Data[3];
                        num6 = 0x129 + (num5 * 9);
                        num7 = num6 + 9;
                        if (num5 == 0)
                        {
                            num6 = 0x120;
                        }
                        // An index is a byte and can never be negative. Any index above 9 is
                        // rejected before registers are touched.
                        if ((num5 < 0) || (num5 > 9))
                        {
                            this.LogWriteEntry(LogLevel.ALWAYS, "Invalid event entry received from SB EC", EventLogEntryType.Information);
                            return;
                        }
                        // All values are stored before any callback runs, so each callback sees
                        // the whole entry filled in.
                        for (num10 = num6; num10 < num7; num10++)
                        {
                            this.Regs[num10].Valuememcpy(Pkt.Data, (int) RegPktInfos[num10].GetOffset, (int) this.Regs[num10].Info.Size);
                            this.Regs[num10].ValueSet = true;
                            this.Regs[num10].GetRequest = false;
                        }
                        for (num8 = num6; num8 < num7; num8++)
                        {
                            this.Regs[num8].DoCallBacks();
                        }
                        // Returns early, which skips the common Send clear, the callbacks and the
                        // error-code logging below.
                        return;

                    case 0x5b:
                        this.Pkts[num4].Send = false;
                        num9 = Pkt.Data[1];
                        // For trip-log replies, byte 1 is the entry index. The registers are 0x18b
                        // plus 13 times the index, for 13 registers. For example, index 1 gives
                        // 0x198 up to 0x1a5. Index 0 starts at 0x183.
                        num6 = 0x18b + (num9 * 13);
                        num7 = num6 + 13;
                        if (num9 == 0)
                        {
                            num6 = 0x183;
                        }
                        if ((num9 < 0) || (num9 > 4))
                        {
                            this.LogWriteEntry(LogLevel.ALWAYS, "Invalid trip entry received from SB EC", EventLogEntryType.Information);
                            return;
                        }
                        for (num13 = num6; num13 < num7; num13++)
                        {
                            this.Regs[num13].Valuememcpy(Pkt.Data, (int) RegPktInfos[num13].GetOffset, (int) this.Regs[num13].Info.Size);
                            this.Regs[num13].ValueSet = true;
                            this.Regs[num13].GetRequest = false;
                        }
                        for (num11 = num6; num11 < num7; num11++)
                        {
                            this.Regs[num11].DoCallBacks();
                        }
                        return;

                    case 0x5d:
                        this.Pkts[num4].Send = false;
                        // The wave index in byte 1 selects one register, 0x1d3 plus the index.
                        // Indexes above 6 are rejected.
                        num14 = Pkt.Data[1] + 0x1d3;
                        if (Pkt.Data[1] > 6)
                        {
                            this.LogWriteEntry(LogLevel.ALWAYS, "Invalid wave ID from SB EC", EventLogEntryType.Information);
                            return;
                        }
                        if (RegPktInfos[num14].GetPkt == num4)
                        {
                            if (RegPktInfos[num14].GetOffset != -1)
                            {
                                this.Regs[num14].Valuememcpy(Pkt.Data, (int) RegPktInfos[num14].GetOffset, (int) this.Regs[num14].Info.Size);
                                this.Regs[num14].ValueSet = true;
                            }
                            this.Regs[num14].GetRequest = false;
                            this.Regs[num14].DoCallBacks();
                        }
                        return;

                    case 0x5c:
                        // Register 0x11f holds the previous value of bytes 6 and 7 of this reply.
                        // When they differ, the event log has changed, so entry 0 is requested
                        // again. When they match, the already stored event registers are marked
                        // current and their callbacks are run.
                        if (this.Regs[0x11f].ValueValid())
                        {
                            if (UShort(Pkt.Data, 6) != UShort(this.Regs[0x11f].Value))
                            {
                                this.Regs[0x120].GetRequest = true;
                            }
                            else
                            {
                                this.Regs[0x120].ValueSet = true;
                                for (num12 = 0; num12 < this.NumRegs; num12++)
                                {
                                    if (RegPktInfos[num12].GetPkt == 90)
                                    {
                                        this.Regs[num12].DoCallBacks();
                                    }
                                }
                            }
                        }
                        // The registers for this packet are stored only after the comparison
                        // above. The comparison must therefore see the old value of 0x11f.
                        for (num2 = 0; num2 < this.NumRegs; num2++)
                        {
                            if (RegPktInfos[num2].GetPkt == num4)
                            {
                                // A GetOffset of -1 means the register belongs to the packet but
                                // carries no data in the reply. Its request is still cleared.
                                if (RegPktInfos[num2].GetOffset != -1)
                                {
                                    this.Regs[num2].Valuememcpy(Pkt.Data, (int) RegPktInfos[num2].GetOffset, (int) this.Regs[num2].Info.Size);
                                    this.Regs[num2].ValueSet = true;
                                }
                                this.Regs[num2].GetRequest = false;
                            }
                        }
                        break;

                    default:
                        for (num15 = 0; num15 < this.NumRegs; num15++)
                        {
                            if (RegPktInfos[num15].GetPkt == num4)
                            {
                                if (RegPktInfos[num15].GetOffset != -1)
                                {
                                    this.Regs[num15].Valuememcpy(Pkt.Data, (int) RegPktInfos[num15].GetOffset, (int) this.Regs[num15].Info.Size);
                                    this.Regs[num15].ValueSet = true;
                                }
                                this.Regs[num15].GetRequest = false;
                            }
                        }
                        break;
                }
                this.Pkts[num4].Send = false;
                for (num15 = 0; num15 < this.NumRegs; num15++)
                {
                    if (RegPktInfos[num15].GetPkt == num4)
                    {
                        this.Regs[num15].DoCallBacks();
                    }
                }
                // This label is only used as a prefix for the error-code log lines below.
                str = "WinPM: SB EC";
                switch (num4)
                {
                    case 0x42:
                        str = "SB EC Setting RS-485 baud rate";
                        break;

                    case 9:
                        str = "SB EC Setting address";
                        break;

                    case 3:
                        str = "SB EC Setting device type";
                        break;

                    case 4:
                        str = "SB EC Setting catalog number";
                        break;

                    case 14:
                        str = "SB EC Setting physical configuration";
                        break;

                    case 15:
                        str = "SB EC Setting demand configuration";
                        break;

                    case 0x10:
                        str = "SB EC Setting clock";
                        break;

                    case 0x11:
                        str = "SB EC Setting password";
                        break;

                    case 0x12:
                        str = "SB EC Setting RS-232 baud rate";
                        break;

                    case 10:
                        str = "SB EC Setting LSI setpoints";
                        break;

                    case 12:
                        str = "SB EC Setting GF setpoint";
                        break;

                    case 0x19:
                        str = "SB EC Setting over cur. alarm";
                        break;

                    case 0x1a:
                        str = "SB EC Setting over gnd alarm";
                        break;

                    case 0x1b:
                        str = "SB EC Setting amp dmd alarm";
                        break;

                    case 0x1c:
                        str = "SB EC Setting kW  alarm";
                        break;

                    case 0x1d:
                        str = "SB EC Setting kWD alarm";
                        break;

                    case 30:
                        str = "SB EC Setting kVA alarm";
                        break;

                    case 0x1f:
                        str = "SB EC Setting kVAR alarm";
                        break;

                    case 0x20:
                        str = "SB EC Setting PF Ld alarm";
                        break;

                    case 0x21:
                        str = "SB EC Setting PF Lg alarm";
                        break;

                    case 0x22:
                        str = "SB EC Setting THD alarm";
                        break;

                    case 0x2d:
                        str = "SB EC Setting neutral over cur. prot relay";
                        break;

                    case 0x2e:
                        str = "SB EC Setting cur. unbal. prot relay";
                        break;

                    case 0x2f:
                        str = "SB EC Setting under volt prot relay";
                        break;

                    case 0x30:
                        str = "SB EC Setting volt unbal. prot relay";
                        break;

                    case 0x31:
                        str = "SB EC Setting over volt prot relay";
                        break;

                    case 50:
                        str = "SB EC Setting over rev. power prot relay";
                        break;

                    case 0x33:
                        str = "SB EC Setting over freq. prot relay";
                        break;

                    case 0x34:
                        str = "SB EC Setting under freq. prot relay";
                        break;

                    case 0x3d:
                        str = "SB EC Clearing event log";
                        break;

                    case 0x3e:
                        str = "SB EC Clearing min/max log";
                        break;

                    case 0x3f:
                        str = "SB EC Clearing trip log";
                        break;

                    case 0x40:
                        str = "SB EC Clearing energy";
                        break;

                    case 0x41:
                        str = "SB EC Clearing demand";
                        break;

                    case 0x5f:
                        str = "SB EC Setting serial number";
                        break;

                    case 0x62:
                        str = "SB EC Clearing maint. counters";
                        break;

                    case 6:
                        str = "SB EC Opening breaker";
                        break;

                    case 7:
                        str = "SB EC Closing breaker";
                        break;
                }
                switch (num4)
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
                        // For set and clear replies, byte 1 is a status code. The codes 0, 0xad,
                        // 0xee and 0xff are logged, and any other value is treated as success.
                        num3 = Pkt.Data[1];
                        switch (num3)
                        {
                            case 0:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Invalid data", EventLogEntryType.Information);
                                return;

                            case 0xad:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Local operator has priority", EventLogEntryType.Information);
                                return;

                            case 0xee:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": EEPROM write error", EventLogEntryType.Information);
                                return;

                            case 0xff:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Not available in Standard model", EventLogEntryType.Information);
                                return;
                        }
                        return;

                    case 6:
                        // For breaker open and close replies, 0xee and 0xce mean different things
                        // depending on the command, so each has its own table.
                        num = Pkt.Data[1];
                        switch (num)
                        {
                            case 0xad:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Local operator has priority", EventLogEntryType.Information);
                                return;

                            case 0xee:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Error occurred on open", EventLogEntryType.Information);
                                return;

                            case 0xff:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Remote operation disabled", EventLogEntryType.Information);
                                return;
                        }
                        return;

                    case 7:
                        switch (Pkt.Data[1])
                        {
                            case 0xad:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Local operator has priority", EventLogEntryType.Information);
                                return;

                            case 0xce:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": No remote close capability", EventLogEntryType.Information);
                                return;

                            case 0xff:
                                this.LogWriteEntry(LogLevel.ALWAYS, str + ": Remote operation disabled", EventLogEntryType.Information);
                                return;
                        }
                        break;
                }
            }
        }

        public override bool WaveInterface()
        {
            return true;
        }

        public override bool WaveDateAxis()
        {
            return false;
        }

        public override string WavePhaseName(int Phase)
        {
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
            if (Phase == 4)
            {
                return false;
            }
            return true;
        }

        public override int WaveBufferCount()
        {
            return 1;
        }

        /// <summary>
        /// Each waveform has a fixed 64 samples, which matches the loop counts in WaveData.
        /// </summary>
        public override int WaveSampleCnt(int Wave, int Phase)
        {
            return 0x40;
        }

        /// <summary>
        /// Phase 0 returns the sample indexes 0 to 63 as an x-axis. Phases 1 to 3 and 5 to 8 are
        /// mapped to wave registers 0x1d3 to 0x1d9. Phase 4 has no data and returns null. Any other
        /// phase falls back to offset 1, which is Volts Phase B.
        /// </summary>
        public override double[] WaveData(int Wave, int Phase)
        {
            double[] numArray = new double[0x40];
            int num = 1;
            switch (Phase)
            {
                case 0:
                {
                    for (int j = 0; j < 0x40; j++)
                    {
                        numArray[j] = j;
                    }
                    return numArray;
                }
                case 1:
                {
                    num = 0;
                    break;
                }
                case 2:
                {
                    num = 1;
                    break;
                }
                case 3:
                {
                    num = 2;
                    break;
                }
                case 4:
                {
                    return null;
                }
                case 5:
                {
                    num = 3;
                    break;
                }
                case 6:
                {
                    num = 4;
                    break;
                }
                case 7:
                {
                    num = 5;
                    break;
                }
                case 8:
                {
                    num = 6;
                    break;
                }
            }
            for (int i = 0; i < 0x40; i++)
            {
                // Each sample is a signed 16-bit value at byte offset i*2 in the wave register.
                numArray[i] = this.Regs[num + 0x1d3].shortValue(i * 2);
            }
            // This applies only to the current waves, offsets 3 to 6. If the highest sample is
            // below 3% of register 0x52, the wave is zeroed. For example, with 0x52 equal to 800,
            // a peak below 24 is cleared. Only positive peaks are compared.
            if (this.Regs[0x52].ValueValid() && (((num == 3) || (num == 4)) || ((num == 5) || (num == 6))))
            {
                double num3 = 0.0;
                for (int m = 0; m < 0x40; m++)
                {
                    if (numArray[m] > num3)
                    {
                        num3 = numArray[m];
                    }
                }
                if (num3 < (this.Regs[0x52].dValue()*0.03))
                {
                    for (int k = 0; k < 0x40; k++)
                    {
                        numArray[k] = 0.0;
                    }
                }
            }
            return numArray;
        }

        public override double WaveStartTime(int Buffer)
        {
            return DateTimeToUInt(this.TriggerTime);
        }

        public override double WaveEndTime(int Buffer)
        {
            // The end time is one cycle after the trigger, computed as 1 divided by register 0x58.
            // A zero value in that register would give an infinite end time.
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
            // Requests the capture and polls at once with high priority. The trigger time is taken
            // after the request, not when the unit actually captures.
            this.Pkts[0x5e].Send = true;
            this.PollNow();
            this.P.HighPriority(this.Address);
            this.TriggerTime = DateTime.Now;
        }

        /// <summary>
        /// Phases 1 to 3 and 5 to 8 map to the same registers that WaveData reads. Phase 4 returns
        /// -1, and any other phase returns 0.
        /// </summary>
        public override int WaveGetRegNum(int Phase, int Type, int Buffer)
        {
            int num = 0;
            switch (Phase)
            {
                case 1:
                {
                    num = 0x1d3;
                    break;
                }
                case 2:
                {
                    num = 0x1d4;
                    break;
                }
                case 3:
                {
                    num = 0x1d5;
                    break;
                }
                case 4:
                {
                    return -1;
                }
                case 5:
                {
                    num = 0x1d6;
                    break;
                }
                case 6:
                {
                    num = 0x1d7;
                    break;
                }
                case 7:
                {
                    num = 0x1d8;
                    break;
                }
                case 8:
                {
                    num = 0x1d9;
                    break;
                }
            }
            return num;
        }
    }
}
