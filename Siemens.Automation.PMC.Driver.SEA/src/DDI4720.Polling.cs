/*
 * Packs values written to 4720 registers into four little-endian bytes and, on each Poll, turns
 * pending register requests into SBPPacket messages sent through S.SendPacket with LCB. Poll first
 * maps special request flags onto the registers the device serves. It then queues record reads,
 * starts at most one wave read, and writes the clock when it is more than an hour stale. Finally
 * it batches pending writes, then pending reads, per qualifier 0 to 15 into the shared packet RP.
 * All request state lives on the Regs entries (GetRequest, SetRequest, OutValue, ContinGet), which
 * Setd and Poll both read and change.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.DAL;


namespace Siemens.Automation.PMC.Driver.SEA
{
  public partial class DDI4720 : DDI
  {

    #region ArbRegUtil
    /// <summary>
    /// Chooses the byte layout from R.Info.Type and stores the result with R.Set. Types this switch
    /// does not handle go to base.Setd, which returns before R.Set is reached here.
    /// </summary>
    public override void Setd(Register R, double V)
    {	//Set a float value
      // Only the first four bytes are filled; the rest stay zero.
      byte[] b = new byte[8];
      switch (R.Info.Type)
      {
        case 15:
          // Unsigned 32-bit little-endian: V is truncated toward zero, then split into bytes by
          // repeated division by 256.
          b[0] = (byte)((long)V % 256);
          b[1] = (byte)((long)V / 256 % 256);
          b[2] = (byte)((long)V / 0x10000 % 256);
          b[3] = (byte)((long)V / 0x1000000 % 256);
          break;
        case 16:
          // Two-decimal fixed point: V=12.34 rounds to 1234, giving b[0]=210 and b[1]=4, because
          // 4*256+210=1234.
          b[0] = (byte)((long)Math.Round(V * 100.0) % 256);
          b[1] = (byte)((long)Math.Round(V * 100.0) / 256 % 256);
          b[2] = (byte)((long)Math.Round(V * 100.0) / 0x10000 % 256);
          b[3] = (byte)((long)Math.Round(V * 100.0) / 0x1000000 % 256);
          break;
        #region Baud rate
        // Maps the baud rate to a small device code, stored in b[0] with the upper bytes zero.
        case 19:	//BAUD RATE special code conversion
          switch ((int)V)
          {
            case 1200: b[0] = 1; break;
            case 2400: b[0] = 2; break;
            case 4800:
            // Any unlisted rate, 4800 included, falls back to code 3.
            default:
              b[0] = 3; break;
            case 9600: b[0] = 4; break;
            case 19200: b[0] = 5; break;
          }
          b[1] = 0;
          b[2] = 0;
          b[3] = 0;
          break;
        #endregion
        case 17:
        case 18:
        case 20:
        case 21:
        case 22:
        case 23:
        case 24:
        case 25:
        case 26:
        case 27:
        case 28:
        case 29:
        case 30:
        case 31:
          b[0] = (byte)((long)V % 256);
          b[1] = (byte)((long)V / 256 % 256);
          b[2] = (byte)((long)V / 0x10000 % 256);
          b[3] = (byte)((long)V / 0x1000000 % 256);
          break;
        case 32:
          // Type 32 fills the low 16 bits of a 32-bit register. If a write is already pending, the
          // upper bytes come from OutValue so the other half is kept.
          if (R.SetRequest)
          {
            b[0] = R.OutValue[0];
            b[1] = R.OutValue[1];
            b[2] = R.OutValue[2];
            b[3] = R.OutValue[3];
          }
          else
          {
            b[0] = (byte)((long)V % 256);
            b[1] = (byte)((long)V / 256 % 256);
            b[2] = (byte)((long)V / 0x10000 % 256);
            b[3] = (byte)((long)V / 0x1000000 % 256);
          }
          // Overwrites the low two bytes with V taken as a 16-bit value.
          b[0] = (byte)((short)V % 256);
          b[1] = (byte)((short)V >> 8);
          // Registers 662-664 pair one-to-one with 665-667, and the combined four bytes go to both
          // registers of the pair.
          if (R == Regs[662]) Regs[665].Set(b);
          if (R == Regs[663]) Regs[666].Set(b);
          if (R == Regs[664]) Regs[667].Set(b);
          break;
        // Type 33 is the mirror of type 32: it writes V into the upper two bytes and keeps bytes
        // 0-1 from the pending OutValue.
        case 33:
          if (R.SetRequest)
          {
            b[0] = R.OutValue[0];
            b[1] = R.OutValue[1];
            b[2] = R.OutValue[2];
            b[3] = R.OutValue[3];
          }
          else
          {
            b[0] = (byte)((long)V % 256);
            b[1] = (byte)((long)V / 256 % 256);
            b[2] = (byte)((long)V / 0x10000 % 256);
            b[3] = (byte)((long)V / 0x1000000 % 256);
          }
          b[2] = (byte)((short)V % 256);
          b[3] = (byte)((short)V >> 8);
          if (R == Regs[665]) Regs[662].Set(b);
          if (R == Regs[666]) Regs[663].Set(b);
          if (R == Regs[667]) Regs[664].Set(b);
          break;
        // Returns here so R.Set(b) below is skipped and the base class alone handles the value.
        default:
          base.Setd(R, V);
          return;
      }
      R.Set(b);
    } //setd
    #endregion

    private RegisterInfo GetRegInfo4720(int i)
    {
      // InitRegInfo is called before RegInfos is indexed.
      InitRegInfo();
      return RegInfos[i];
    }
    public override void SetCustomNaming(Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
    {
      // A new RegisterInfo built from RegInfos[RegID] takes the custom name and is assigned only
      // to Regs[RegID]. RegInfos[RegID] is not reassigned.
      RegisterInfo newRI = new RegisterInfo(RegInfos[RegID]);
      newRI.Name = Name;
      Regs[RegID].Info = newRI;
      Regs[RegID].Scale = (float)Scale;
      Regs[RegID].Offset = (float)Offset;
      // The custom name, scale and offset are stored through Registers only when UseAEM_DB is set;
      // otherwise they stay on the in-memory register.
      if (UseAEM_DB)
      {
        Registers objReg = new Registers();
        objReg.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
      };
    }

    public override void Poll()
    {
      LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
      try
      {
        // A single timestamp is used both for the staleness check and for the clock value written
        // below.
        DateTime DTNow = DateTime.Now;
        //Check to see if the clock needs setting
        DateTime LastTimeSet = new DateTime(LastTimeSetTick);
        // If LastTimeSetTick is 0, this is DateTime.MinValue, so the first poll always requests a
        // clock write on register 477.
        if (LastTimeSet.AddHours(1) < DTNow)
        {
          Regs[477].SetRequest = true;
        }
        //Translate special requests into legal 4720 Register files
        if (Regs[669].GetRequest)
        {
          // A read request on 669 becomes a read of 668, and the 669 flag is cleared.
          Regs[668].GetRequest = true;
          Regs[669].GetRequest = false;
        }

        // Writes to 505/508, 506/509 and 507/510 become writes of 1 or 2 to 511, 512 and 513. If
        // both registers of a pair are pending, the later check wins, so 511 receives 2.
        if (Regs[505].SetRequest)
        {
          Regs[505].SetRequest = false;
          Regs[511].SetRequest = true;
          Regs[511].OutValue[0] = 1;
          Regs[511].OutValue[1] = 0;
          Regs[511].OutValue[2] = 0;
          Regs[511].OutValue[3] = 0;
        }
        if (Regs[508].SetRequest)
        {
          Regs[508].SetRequest = false;
          Regs[511].SetRequest = true;
          Regs[511].OutValue[0] = 2;
          Regs[511].OutValue[1] = 0;
          Regs[511].OutValue[2] = 0;
          Regs[511].OutValue[3] = 0;
        }

        if (Regs[506].SetRequest)
        {
          Regs[506].SetRequest = false;
          Regs[512].SetRequest = true;
          Regs[512].OutValue[0] = 1;
          Regs[512].OutValue[1] = 0;
          Regs[512].OutValue[2] = 0;
          Regs[512].OutValue[3] = 0;
        }
        if (Regs[509].SetRequest)
        {
          Regs[509].SetRequest = false;
          Regs[512].SetRequest = true;
          Regs[512].OutValue[0] = 2;
          Regs[512].OutValue[1] = 0;
          Regs[512].OutValue[2] = 0;
          Regs[512].OutValue[3] = 0;
        }

        if (Regs[507].SetRequest)
        {
          Regs[507].SetRequest = false;
          Regs[513].SetRequest = true;
          Regs[513].OutValue[0] = 1;
          Regs[513].OutValue[1] = 0;
          Regs[513].OutValue[2] = 0;
          Regs[513].OutValue[3] = 0;
        }
        if (Regs[510].SetRequest)
        {
          Regs[510].SetRequest = false;
          Regs[513].SetRequest = true;
          Regs[513].OutValue[0] = 2;
          Regs[513].OutValue[1] = 0;
          Regs[513].OutValue[2] = 0;
          Regs[513].OutValue[3] = 0;
        }
        SBPPacket RP;
        RP = new SBPPacket();
        // RP is reused for every send below. Its header bytes Data[0..3], Addr and Data[4] are
        // changed during sends and restored afterwards.
        RP.Data = new byte[1000];
        RP.DevT = 245;
        RP.MsgT = 0;
        RP.Data[0] = 0x40;
        RP.Data[1] = 0x8F;
        RP.Data[2] = 0x0C;
        RP.Data[3] = 0;
        RP.Addr = (byte)Address;
        RP.Response = true;
        RP.Name = Name;
        RP.DeviceType = DeviceTypes.AE900;	//Override device type for 4720/AE900


        int ss_offset;
        for (ss_offset = 686; ss_offset <= 693; ss_offset++)
        {
          // CLI runs from 0 to 7 as ss_offset runs from 686 to 693; for example, 688 gives CLI 2.
          int CLI = ss_offset - (693 - 7);
          if (SSRecNs != null)
            lock (SSRecNs[CLI])
            {
              // The list is locked while it is read so its record numbers cannot change during the
              // loop.
              if (Regs[ss_offset].GetRequest)
              { //determine the outstanding requested records
                // One 13-byte packet is sent per outstanding record number. The GetRequest flag of
                // ss_offset is left as it is.
                for (int j = 0; j < SSRecNs[CLI].Count; j++)
                {
                  uint RecN = (uint)SSRecNs[CLI][j];
                  SBPPacket PP;
                  PP = new SBPPacket();
                  PP.Data = new byte[13];
                  PP.DevT = 245;
                  PP.MsgT = 0;
                  PP.Data[0] = 0x40; PP.Data[1] = 0x85; PP.Data[2] = 0x0C; PP.Data[3] = 0x0;
                  PP.Data[4] = (byte)0x05;
                  PP.Addr = (byte)Address;
                  PP.Response = true;
                  PP.Name = Name;

                  // Data[5..6] holds the length 12 little-endian, and Len is that length plus one.
                  PP.Data[5] = 12; PP.Data[6] = 0;
                  PP.Data[7] = (byte)CLI;
                  PP.Data[8] = 0xA1;	//CL16:SubCls

                  PP.Len = (byte)(PP.Data[5] + 1);
                  PP.Data[9] = 1; PP.Data[10] = 0;
                  int PreOffset = 2;
                  int retRegister = 670 + CLI * PreOffset;
                  UShort(Regs[retRegister].Value, 0);
                  UShort(Regs[retRegister].Value, 2);
                  // The record number goes in bytes 11-12, low byte first: RecN 300 gives 44 and
                  // 1.
                  PP.Data[11] = (byte)(RecN % 256);
                  PP.Data[12] = (byte)(RecN / 256);
                  S.SendPacket(PP, LCB, this, PP, TypeName);
                }
              }
            }
        }
        //Setup to find next wave read request
        int i = LastWaveRead;
        ReadingWave = false;
        // Scans forward from LastWaveRead so the wave requests are served in turn, one per poll.
        RP.Data[4] = 6;	//Reads
        do
        {
          // Registers 863 to 894 are treated as a ring, so after 894 the scan continues at 863.
          i = i + 1; if (i > 894) i = 863;
          if (Regs[i].GetRequest)
          {
            // 863-870 and 879-886 map to waves 0-7, while 871-878 and 887-894 all map to wave 8.
            int wave;
            if (i >= 879)
            {
              if (i >= 887)
              {
                wave = 8;
              }
              else
              {
                wave = i - 879;
              }
            }
            else
            {
              if (i >= 871)
              {
                wave = 8;
              }
              else
              {
                wave = i - 863;
              }
            }
            // Each wave index raises a read on one of registers 854-862; for example, i=881 gives
            // wave 2 and a read of 856.
            Regs[wave + 854].GetRequest = true;
            ReadingWave = true;
            LastWaveRead = i;
            // For the upper half of the ring, a value of 1 is also written to register 895+wave,
            // sent immediately as a single entry of length 12.
            if (i >= 879) //Do the setup transfers
            {
              Regs[wave + 895].SetRequest = true;
              Regs[wave + 895].OutValue[0] = 1;
              Regs[wave + 895].OutValue[1] = 0;
              Regs[wave + 895].OutValue[2] = 0;
              Regs[wave + 895].OutValue[3] = 0;
              RP.Data[7] = RegPktInfos[wave + 895].Instance;
              RP.Data[8] = RegPktInfos[wave + 895].ClassSubClass;
              RP.Data[9] = 0x0;
              RP.Data[10] = 0x0;
              RP.Data[11] = 0x0;
              RP.Data[12] = 0x0;
              RP.Data[5] = 12; RP.Data[6] = 0;
              RP.Len = 13;
              S.SendPacket(RP, LCB, this, RP, TypeName);
            }
          }
        } while (i != LastWaveRead && !ReadingWave);
        if (Regs[477].SetRequest)
        {
          // The clock write goes to address 0xFF with Data[2] and the qualifier set to 0. Both
          // Addr and Data[2] are restored after the send.
          RP.Addr = 0xFF;
          RP.Data[4] = 0;
          RP.Data[2] = 0;
          ushort Offset;
          Offset = 6;
          RP.Data[1 + Offset] = RegPktInfos[477].Instance;
          RP.Data[2 + Offset] = RegPktInfos[477].ClassSubClass;
          uint SetTime = DDI.DateTimeToUInt(DTNow);
          Regs[477].OutValue[0] = (byte)(SetTime % 256);
          Regs[477].OutValue[1] = (byte)(SetTime / 256 % 256);
          Regs[477].OutValue[2] = (byte)(SetTime / 0x10000 % 0x100);
          Regs[477].OutValue[3] = (byte)(SetTime / 0x1000000 % 0x100);
          for (int j = 0; j < Regs[477].Info.Size; j++)
          {
            RP.Data[3 + Offset + j] = (byte)Regs[477].OutValue[j];
          }
          // With a 4-byte time value the entry ends at 6+2+4=12, so Len becomes 13.
          Offset += (ushort)(2 + Regs[477].Info.Size);
          RP.Data[5] = (byte)(Offset % 256);
          RP.Data[6] = (byte)(Offset / 256);
          RP.Len = (byte)(RP.Data[5] + 1);
          S.SendPacket(RP, LCB, this, RP, TypeName);
          LastTimeSetTick = DTNow.Ticks;
          Regs[477].SetRequest = false;
          RP.Addr = (byte)Address;
          RP.Data[2] = 0x0C;
        }
        // Field sizes for the consecutive registers that make up one block entry: the setup list
        // sums to 68 and the block list to 20, matching Size below.
        int[] SetupFieldSizes = { 4, 4, 4, 8, 8, 4, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 4, 8 };
        int[] BlockFieldSizes = { 2, 2, 4, 4, 2, 2, 2, 2 };
        // Write pass: for each qualifier, every register with a pending write and that qualifier
        // is appended as instance, class/subclass and data bytes.
        for (byte Qual = 0; Qual < 16; Qual++)
        {
          i = 0;
          ushort Offset;
          Offset = 6;
          ushort TotalOffset = 6;
          bool found = false;
          int MaxLen = 240;
          RP.Data[4] = (byte)Qual;
          do
          {
            if (Regs[i].SetRequest && (byte)Qual == RegPktInfos[i].Qualifier)
            {
              int[] FieldSizes = null;
              int Size;
              // For qualifier 2, registers 670-853 are 68-byte entries and 526-661 are 20-byte
              // entries. From 694 onward, and for 526-661, the bytes are gathered from the
              // following registers.
              if (i >= 670 && i <= 853 && Qual == 2)
              {
                Size = 68;
                if (i >= 694) FieldSizes = SetupFieldSizes;
              }
              else if (i >= 526 && i <= 661 && Qual == 2)
              {
                Size = 20;
                FieldSizes = BlockFieldSizes;
              }
              else
              {
                Size = Regs[i].Info.Size;
              }
              // The packet is flushed before an entry would pass the 1000-byte buffer or a running
              // total of 4000 bytes.
              if ((Offset + 2 + Size > 1000) || (TotalOffset + 2 + Size > 4000))
              {
                SetUShort(ref RP.Data, 5, Offset);
                // A body longer than MaxLen is sent in frames of MaxLen+1 bytes with MsgT 32 and a
                // count ORed into Data[0]. For example, Offset 500 sends frames marked 2 and 1,
                // then a final frame of 21 bytes.
                while (Offset > MaxLen)
                {
                  RP.Data[0] |= (byte)(Offset / (MaxLen + 7));
                  RP.MsgT = 32;
                  RP.Len = (byte)(MaxLen + 1);
                  S.SendPacket(RP, LCB, this, RP, TypeName);
                  Offset = (ushort)(Offset - MaxLen);
                  // Shifts the unsent bytes down so the next frame starts at Data[1].
                  memcpy(ref RP.Data, 1, RP.Data, MaxLen + 1, 1000 - MaxLen - 1);
                  RP.Data[0] = 0;
                  RP.MsgT = 0;
                }
                RP.Len = (byte)(Offset + 1);
                S.SendPacket(RP, LCB, this, RP, TypeName);
                RP.Data[0] = 0x40;
                RP.Data[1] = 0x8F;
                RP.Data[2] = 0x0C;
                RP.Data[3] = 0;
                RP.Data[4] = (byte)Qual;
                Offset = 6;
                TotalOffset = 6;
              }
              found = true;
              RP.Data[1 + Offset] = RegPktInfos[i].Instance;
              RP.Data[2 + Offset] = RegPktInfos[i].ClassSubClass;
              if (FieldSizes != null)
              {
                int Pos = 3 + Offset;
                for (int k = 0; k < FieldSizes.Length; k++)
                {
                  memcpy(ref RP.Data, Pos, Regs[i + k].OutValue, 0, FieldSizes[k]);
                  Pos += FieldSizes[k];
                }
                // Skips the registers just packed into this entry, as i++ below adds the last
                // step.
                i += FieldSizes.Length - 1;
              }
              else
              {
                memcpy(ref RP.Data, 3 + Offset, Regs[i].OutValue, 0, Size);
              }
              Offset += (ushort)(2 + Size);
              TotalOffset += (ushort)(2 + Size);
            }
            i++;
          } while (i < NumRegs);

          // Sends whatever remains for this qualifier using the same framing, then restores the
          // header for the next qualifier.
          if (found)
          {
            SetUShort(ref RP.Data, 5, Offset);
            RP.Len = (byte)(RP.Data[5] + 1);
            while (Offset > MaxLen)
            {
              RP.Data[0] |= (byte)(Offset / (MaxLen + 7));
              RP.MsgT = 32;
              RP.Response = true;
              RP.Len = (byte)(MaxLen + 1);
              S.SendPacket(RP, LCB, this, RP, TypeName);
              Offset = (ushort)(Offset - MaxLen);
              memcpy(ref RP.Data, 1, RP.Data, MaxLen + 1, 1000 - MaxLen - 1);
              RP.Data[0] = 0;
              RP.MsgT = 0;
              RP.Len = (byte)(Offset + 1);
            }
            RP.Response = true;
            S.SendPacket(RP, LCB, this, RP, TypeName);
            RP.Data[0] = 0x40;
            RP.Data[1] = 0x8F;
            RP.Data[2] = 0x0C;
            RP.Data[3] = 0;
          }
        }

        // Read pass: the header switches to 0x85 in Data[1], and entries carry only instance and
        // class/subclass, without data.
        RP.DevT = 245;
        RP.MsgT = 0;
        RP.Data[0] = 0x40;
        RP.Data[1] = 0x85;
        RP.Data[2] = 0x0C;
        RP.Data[3] = 0;
        RP.Addr = (byte)Address;
        RP.Response = true;
        RP.Name = Name;




        for (byte Qual = 0; Qual < 16; Qual++)
        {
          i = 0;
          ushort Offset;
          Offset = 6;
          ushort TotalOffset = 6;
          bool found = false;
          do
          {
            // A register is read while it has a one-time request or a ContinGet count above zero.
            // The scan stops before the wave registers, which start at 863.
            if (Regs[i].GetRequest || Regs[i].ContinGet > 0)
            {
              if ((byte)Qual == RegPktInfos[i].Qualifier)
              {
                SEAbusConfig CBusMode = P.Config;
                // The packet is flushed when the request bytes pass 250 or the expected reply
                // passes 4000, or 250 when bus mode is 1.
                if (((Offset + 2) > 250) || (TotalOffset + 2 + Regs[i].Info.Size > 4000) || ((CBusMode.Mode == 1) && (TotalOffset + 2 + Regs[i].Info.Size > 250)))
                {
                  RP.Data[5] = (byte)(Offset % 256);
                  RP.Data[6] = (byte)(Offset / 256);
                  RP.Len = (byte)(RP.Data[5] + 1);
                  S.SendPacket(RP, LCB, this, RP, TypeName);
                  Offset = 6;
                  TotalOffset = 6;
                }
                found = true;
                RP.Data[4] = (byte)Qual;
                RP.Data[1 + Offset] = RegPktInfos[i].Instance;
                RP.Data[2 + Offset] = RegPktInfos[i].ClassSubClass;
                Offset += 2;
                // TotalOffset counts the reply size, two header bytes plus Info.Size per entry,
                // while Offset counts only the request bytes.
                TotalOffset += (ushort)(2 + Regs[i].Info.Size);

                // One qualifier-2 entry reads a whole block, so every GetRequest in that block of
                // MAX_SSREG_4720 registers is cleared and later members are skipped in this scan.
                if (i >= 694 && i <= 853 && Qual == 2)
                {
                  int BaseBlock = (i - 694) / MAX_SSREG_4720;
                  for (int m = 694 + (BaseBlock * MAX_SSREG_4720); m < 694 + (BaseBlock * MAX_SSREG_4720) + MAX_SSREG_4720; m++)
                  {
                    Regs[m].GetRequest = false;
                  }
                }
                // Registers 526-573 and 574-661 are grouped in blocks of 8; for example, i=530
                // clears 526-533.
                if (i >= 526 && i <= 573 && Qual == 2)
                {
                  int BaseBlock = (i - 526) / 8;
                  for (int m = 526 + (BaseBlock * 8); m < 526 + (BaseBlock * 8) + 8; m++)
                  {
                    Regs[m].GetRequest = false;
                  }
                }
                if (i >= 574 && i <= 661 && Qual == 2)
                {
                  int BaseBlock = (i - 574) / 8;
                  for (int m = 574 + (BaseBlock * 8); m < 574 + (BaseBlock * 8) + 8; m++)
                  {
                    Regs[m].GetRequest = false;
                  }
                }
              }
            }
            i++;
          } while (i < 863);
          if (found)
          {
            RP.Data[5] = (byte)(Offset % 256);
            RP.Data[6] = (byte)(Offset / 256);
            RP.Len = (byte)(RP.Data[5] + 1);
            S.SendPacket(RP, LCB, this, RP, TypeName);
          }
        }
      }
      catch (Exception EDDI)
      {
        // Any exception ends this poll early and is logged; later steps of the same poll are not
        // run.
        LogWriteEntry(LogLevel.DEBUG, "Error in DDI4720.Poll " + EDDI.Message, EventLogEntryType.Error);
      }
    }


  }

}
