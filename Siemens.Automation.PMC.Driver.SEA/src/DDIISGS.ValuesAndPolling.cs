using System;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Comm;
using System.Security;
using System.Security.Policy;
using System.Threading;
using System.Text;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Siemens.Automation.PMC.Driver.SEA.Utils;

using Driver.LORVILIX;

namespace Siemens.Automation.PMC.Driver.SEA {
public partial class DDIISGS : DDI {

// Define register information

// Define packet register information
static public RegPktInfoList RegPktInfos;

// Packet info contains transaction types, and send and receive number of bytes

private int NextWavePt = 0;

public override void SprintfdValue(Register R, double V, out String Buf) {
    StringBuilder SB = new StringBuilder();
    switch (R.Info.Type) {
    case 4:
    case 5:
        // A value at the type's maximum is shown as "Overflow": Int32.MaxValue for 32-bit types 4
        // and 5, and Int16.MaxValue for 16-bit types 2 and 3.
        if (V == Int32.MaxValue) {
            Buf = "Overflow";
        } else
            base.SprintfdValue(R, V, out Buf);
        break;
    case 2:
    case 3:
        if (V == Int16.MaxValue) {
            Buf = "Overflow";
        } else
            base.SprintfdValue(R, V, out Buf);
        break;
    case 34:    // 16 bits: Open or closed
        // Each status type reads one bit of the low status byte. The same bit masks are used in
        // dValue, so the two switches must stay matched.
        if ((((byte) V) & 0x01) != 0)
            Buf = "Open";
        else
            Buf = "Closed";
        break;
    case 35:    // 16 bits: Startup Status
        if ((((byte) V) & 0x02) != 0)
            Buf = "Failed";
        else
            Buf = "OK";
        break;
    case 36:    // 16 bits: Checksum
        if ((((byte) V) & 0x04) != 0)
            Buf = "Failed";
        else
            Buf = "OK";
        break;
    case 37:    // 16 bits: Setting roster
        if ((((byte) V) & 0x08) != 0)
            Buf = "Failed";
        else
            Buf = "OK";
        break;
    case 43:    // 16 bits: Relay trouble
        if ((((byte) V) & 0x10) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 44:    // 16 bits: Phase undervoltage pickup
        if ((((byte) V) & 0x20) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 45:    // 16 bits: Trip alarm
        if ((((byte) V) & 0x40) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 46:    // 16 bits: Thermal warning
        if ((((byte) V) & 0x80) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 38:    // 16 bits: Voltage error
        if ((((byte) V) & 0x01) != 0)
            Buf = "Failed";
        else
            Buf = "OK";
        break;
    case 39:    // 16 bits: Phase rotation error
        if ((((byte) V) & 0x02) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 47:    // 16 bits: OC
        if ((((byte) V) & 0x04) != 0)
            Buf = "On";
        else
            Buf = "Off";
        break;
    case 48:    // 16 bits: Any trip
        if ((((byte) V) & 0x08) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 49:    // 16 bits: Phase A trip
        if ((((byte) V) & 0x10) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 50:    // 16 bits: Phase B trip
        if ((((byte) V) & 0x20) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 51:    // 16 bits: Phase C trip
        if ((((byte) V) & 0x40) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 52:    // 16 bits: Ground trip
        if ((((byte) V) & 0x80) != 0)
            Buf = "Active";
        else
            Buf = "Inactive";
        break;
    case 40:    // 16 bits: Exists.  something exists
        if ((((byte) V) & 0x01) != 0)
            Buf = "Yes";
        else
            Buf = "No";
        break;
    case 41:    // 16 bits: Auto-close enabled
        if ((((byte) V) & 0x02) != 0)
            Buf = "Yes";
        else
            Buf = "No";
        break;
    case 42:    // 16 bits: Auto-close Lockout
        if ((((byte) V) & 0x04) != 0)
            Buf = "Yes";
        else
            Buf = "No";
        break;
    case 26: // Power Factor Direction Register
        // A value of 100 means unity power factor and carries no direction. A negative value is
        // shown as Lag, for example -85 as "Lag 85", and a positive value as Lead.
        if (V == 100) {
            Buf = "100";
        } else  if (V < 0) {
            Buf = String.Format("Lag {0:F0}", -V);
        } else {
            Buf = String.Format("Lead {0:F0}", V);
        }
        break;
    case 27: // Special for ISGS - %Relay Trouble
        Buf = String.Format("{0:F1}", V);
        break;
    case 33: // Event code name 
        if (V == -1.0) {
            Buf = "None";
        } else  if ((V < 0) || (V > 205)) { // Index out of bounds so display Read Only variable (an integer) as text
            Buf = String.Format("{0}", (short)V);
        } else {
            EventNamesStruct E = EventNames[(int)((short)V)];
            Buf = String.Format("{0}", E.coming_name);
        }
        break;
    case 57: // Time Stamp 
    case 58: // Time Stamp 
    case 59: // Current Data Points
    case 60: // Voltage Data Points
    case 61: // Wattage Data Points
        Buf = String.Format("{0:F1}", V);
        break;
    
    default:
        base.SprintfdValue(R, V, out Buf);
        break;
    }
}
public override double dValue(Register R) {
    switch(R.Info.Type) {
    case 25:
        return R.uintValue();
    case 15:    // uchar
    case 16:    // uchar
    case 17:    // uchar
    case 21:    // uchar
        return R.Value[0];

    case 19:    // W
    case 20:    // VA
    case 22:    // PF
    case 29:    // Frequency
    case 30:    // Frequency
    case 31:    // Frequency
        // These measurement types always read back as a fixed 999.999, whatever bytes the register
        // holds.
        return (999.999);
        
    case 28: // Nominal frequency.  Can be set to 60 or 50.
        if (R.Value[0] != 0) {
            return 60;  // 1 means 60 Hz
        } else
            return 50;  // 0 means 50 Hz
    case 26:    // PF direction: signed chart 
        return(sbyte)R.Value[0];
    case 27: // Special for ISGS - %Relay Trouble
        return R.shortValue() / 10.0; // Display data points as tenths of a percent
    case 33: // Event code
        return R.shortValue(1);
    case 34: // Open or closed
        return R.Value[0]&0x01;
    case 35: // Startup status
        return R.Value[0]&0x02;
    case 36: // Checksum
        return R.Value[0]&0x04;
    case 37: // Setting roster
        return R.Value[0]&0x08;
    case 43: // Relay trouble
        return R.Value[0]&0x10;
    case 44: // Phase undervoltage pickup
        return R.Value[0]&0x20;
    case 45: // Trip alarm
        return R.Value[0]&0x40;
    case 46: // Thermal warning
        return R.Value[0]&0x80;
    case 38: // Voltage error
        return R.Value[0]&0x01;
    case 39: // Phase rotation error
        return R.Value[0]&0x02;
    case 47: // OC
        return R.Value[0]&0x04;
    case 48: // Any trip
        return R.Value[0]&0x08;
    case 49: // Phase A trip
        return R.Value[0]&0x10;
    case 50: // Phase B trip
        return R.Value[0]&0x20;
    case 51: // Phase C trip
        return R.Value[0]&0x40;
    case 52: // Ground trip
        return R.Value[0]&0x80;
    case 58: // Current Point Count
        return R.uintValue() / 10.0; // Display data points as tenths of a percent
    case 57: // Voltage Point Count
        return R.ushortValue() / 10.0; // Display data points as tenths of a percent
    case 59: // Current Data Points
    	float CkConversion = 1; 
    	// The current scale comes from register 46 over the rating in register 47, which is 5 A
    	// when nonzero and otherwise 1 A. For example, 400/5 times a raw 125 gives 80×125/10 =
    	// 1000. Without valid settings the factor stays 1.
    	if (Regs[46].ValueValid() && Regs[47].ValueValid()) {
    	  if (Regs[47].Value[0] != 0) { // A 1 means 5 Amps.
    	      CkConversion = Regs[46].ushortValue()/5.0F;
    	  } else {
    	      CkConversion = Regs[46].ushortValue()/1.0F;
    	  }
    	}
        return (CkConversion * R.ushortValue()) / 10.0F; // Display data points 
    case 60: // Voltage Data Points
    	float VkConversion = 1.0F;
    	// The voltage scale comes from register 48, divided by 5 when register 49 is nonzero. The
    	// raw data point is read as signed.
    	if (Regs[48].ValueValid() && Regs[49].ValueValid()) {
    	  if (Regs[49].Value[0] != 0) {
    	      VkConversion = Regs[48].ushortValue()/5.0F;
    	  } else {
    	      VkConversion = Regs[48].ushortValue();
    	  }
    	}
    	return (VkConversion * R.shortValue()) / 10.0F; // Display data points 
    case 61: // Wattage Data Points
    	float WkConversion = 1.0F;
    	// The power scale is register 50 divided by 120 by default. When register 51 is valid, its
    	// value 1 selects 115, 2 selects 120, and 3 selects the divisor byte in register 52.
    	if (Regs[50].ValueValid()) {
    	  WkConversion = ((float)Regs[50].uintValue()/120.0F);
    	  if (Regs[51].ValueValid()) {
    	    switch(Regs[51].Value[0]) {
    	      case 1: WkConversion = ((float)Regs[50].uintValue())/115.0F; break;
    	      case 2: WkConversion = ((float)Regs[50].uintValue())/120.0F; break;
    	      case 3: if (Regs[52].ValueValid() && Regs[52].Value[0] != 0) WkConversion = ((float)Regs[50].uintValue())/Regs[52].Value[0]; break;
            }
    	  }
        }
        return (WkConversion * R.uintValue()) / 10.0F; // Display data points 
    default:
        return base.dValue(R);
    }
}

public override void Setd(Register R, double V) { //input to Register
    byte[] NV = new byte[8];
    switch(R.Info.Type) {
    case 15:    // uchar
    case 16:    // uchar
    case 17:    // uchar
    case 21:    // uchar
    case 28:    // nominal frequency
        NV[0] = (byte)V;
        break;
    case 26:    // PF direction: signed char
        SetShort(ref NV, 0, (short)V);
        break;
    case 27:    // Special for ISGS - %Relay Trouble
        // The value is stored in tenths, matching dValue's division by 10. For example, 12.3 is
        // stored as 123.
        SetUShort(ref NV, 0, (ushort)(V * 10)); 
        break;
    default:
        base.Setd(R, V); 
        return;
    }
    R.Set(NV);
}

public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset) {
    // The register info is copied before renaming, so the shared static RegInfos entry is left
    // unchanged for other devices.
    RegisterInfo RInfo = new RegisterInfo(RegInfos[RegID]);
    RInfo.Name = Name;
    Regs[RegID].Info = RInfo;
    Regs[RegID].Scale = (float)Scale;
    Regs[RegID].Offset = (float)Offset;
    if (this.UseAEM_DB) {
        DAL.Registers objRegisters = new DAL.Registers();
        objRegisters.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
        objRegisters = null;
    }
    return;
}

public override void Poll() {
    LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
    try {
        DateTime Now = DateTime.Now;
        // LastTimeSetTick holds DateTime ticks. A tick value of 0 reads as the year 1, so the
        // clock packet is sent on the first poll.
        DateTime LastSet = new DateTime(LastTimeSetTick);
        if (LastSet.AddHours(1.0) < Now)
            Pkts[3].Send = true;    // Resend time packet once an hour.

        for (int i = 0; i < NumRegs; i++) {
            if (Regs[i].SetRequest) {
                if ((RegPktInfos[i].SetPkt >= 0) && (RegPktInfos[i].SetPkt < NumPkts))
                    Pkts[RegPktInfos[i].SetPkt].Send = true;
            }
            if (Regs[i].GetRequest || Regs[i].ContinGet > 0) {
                if ((RegPktInfos[i].GetPkt >= 0) && (RegPktInfos[i].GetPkt < NumPkts))
                    Pkts[RegPktInfos[i].GetPkt].Send = true;
            }
        }
        SBPPacket P;
        P = new SBPPacket();
        P.Data = new byte[1000];
        P.DevT = (byte)DevType.ISGS;
        P.Addr = (byte)Address;
        P.Name = this.Name;
        if (Pkts[81].Send) {
            if (!ReadingWaveI) { // Waves are four parts - waves and info A & B
                // read it
                P.MsgT = PktInfos[81].MsgT;
                P.Len = PktInfos[81].Len;
                P.Response = true;
                // WaveIRead is toggled on every pass, even when nothing gets sent, so the A and B
                // headers are checked alternately. Registers 267..274 belong to header A and
                // 283..290 to header B, 16 registers apart.
                WaveIRead = (byte)((WaveIRead == 0) ? 1 : 0); // Reverse existing state of WaveIRead
                bool AnyRequests = false;
                int WaveARB = WaveIRead * 16;
                for (int i = 267 + WaveARB; (i <= (274 + WaveARB)) && (AnyRequests == false); ++i) {
                    if (Regs[i].GetRequest == true) {
                        // Get waves and header info "I"
                        P.Data[0] = WaveIRead;
                        AnyRequests = true;
                        ReadingWaveI = true;
                    }
                }
                if (AnyRequests == true) // Only send when wave header info was requested
                    S.SendPacket(P, LCB, this, P, TypeName);
            }
        }
        Pkts[81].Send = false;
        if (Pkts[82].Send && !ReadingWaveB) {
            P.Response = true;
            byte OriginalWAVEB = WaveBRead;
            bool AnyRequests = false;
            int Rn = 0;
            do {
                // Get waves and wave header info "B"
                if ((WaveBRead = (byte)(WaveBRead + 1)) > 14)
                    WaveBRead = 0;
                if (WaveBRead >= 8) {
                    Rn = 291 + (WaveBRead % 8);
                } else {
                    Rn = 275 + (WaveBRead % 8);
                }
                P.Data[0] = (byte)(WaveBRead /  8);
                if (Regs[Rn].GetRequest == true) {
                    P.Data[1] = (byte)(WaveBRead % 8);
                    // This keeps WaveIRead on the same half as the B request. When the header
                    // reply (case 81) arrives, Receive then picks the matching point-count
                    // register, 269 or 285.
                    WaveIRead = (byte)(WaveBRead /  8);
                    AnyRequests = true;
                    ReadingWaveB = true;
                }
            } while ((WaveBRead != OriginalWAVEB) && (AnyRequests == false));
            if (AnyRequests == true) { // Only send when wave data was requested
                P.MsgT = PktInfos[81].MsgT;
                P.Len = PktInfos[81].Len;
                S.SendPacket(P, LCB, this, P, TypeName);
            }
        }
        Pkts[82].Send = false;

        if (Pkts[3].Send) {  // Set the time to now
            P.MsgT = PktInfos[3].MsgT;
            P.Len = PktInfos[3].Len;
            P.Response = true;
            // Send current time to device's real time clock
            P.Data[0] = (byte)(Now.Year - 1900);
            P.Data[1] = (byte)Now.Month;
            P.Data[2] = (byte)Now.Day;
            P.Data[3] = (byte)Now.Hour;
            P.Data[4] = (byte)Now.Minute;
            P.Data[5] = (byte)Now.Second;
            S.SendPacket(P, LCB, this, P, TypeName);
            Pkts[3].Send = false;

            LastTimeSetTick = Now.Ticks;
        }
        // Alarm bits & relay trouble
        if (Pkts[88].Send == true) {
            // A request for the alarm packet is turned into a status 61 read. The alarm packet
            // itself is sent only from Receive, when status 61 reports relay trouble.
            Pkts[88].Send = false;
            Pkts[61].Send = true;
        }

        if (Pkts[87].Send) {
            if (!ReadingTrip) {
                // read it
                P.MsgT = PktInfos[87].MsgT;
                P.Len = PktInfos[87].Len;
                P.Response = PktInfos[87].Response;
                byte OriginalTRIP = TripRead;
                bool AnyRequests = false;
                do {
                    // Get trips
                    if ((TripRead = (byte)(TripRead + 1)) > 7)
                        TripRead = 0;
                    // The reply handler in Receive (case 87) uses this same TripRead to place the
                    // data. The two must stay in step, which ReadingTrip ensures by blocking a new
                    // request until the reply has been handled.
                    int TripRCalc = TripRead * 23;
                    for (int i = 403 + TripRCalc; i <= (425 + TripRCalc); ++i) {
                        if (Regs[i].GetRequest == true) {
                            P.Data[0] = TripRead;
                            AnyRequests = true;
                            ReadingTrip = true;
                        }
                    }
                } while ((TripRead != OriginalTRIP) && (AnyRequests == false));
                if (AnyRequests == true) { // Only send when a trip record was requested
                    S.SendPacket(P, LCB, this, P, TypeName); // Get trips
                }
            }
        }
        Pkts[87].Send = false;
        {
            // Registers 252..256 each drive a command packet 66..70 as a pulse. The command is
            // sent with 1, status packet 61 is read twice, and then the command is sent again with
            // 0. Only after that are both flags cleared, so the main packet loop does not resend
            // it.
            for (int i = 252; i <= 256; i++) {  // Send registers to change settings
                if (Regs[i].SetRequest) {
                    int Offset = (int) i-252;
                    P.MsgT = PktInfos[66+Offset].MsgT;
                    P.Len = PktInfos[66+Offset].Len;
                    P.Response = PktInfos[66+Offset].Response;
                    P.Data[0] = 1;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P.MsgT = PktInfos[61].MsgT;
                    P.Len = PktInfos[61].Len;
                    P.Response = PktInfos[61].Response;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P.MsgT = PktInfos[66+Offset].MsgT;
                    P.Len = PktInfos[66+Offset].Len;
                    P.Response = PktInfos[66+Offset].Response;
                    P.Data[0] = 0;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    Pkts[66+Offset].Send = false;
                    Regs[i].SetRequest = false;
                }
            }
        }
        for (int i = 0; i < NumPkts; i++) {
            if (Pkts[i].Send) {
                P.MsgT = PktInfos[i].MsgT;
                P.Len = PktInfos[i].Len;
                P.Response = PktInfos[i].Response;
                if (!P.Response)
                    Pkts[i].Send = false;
                // Command packets 66..70 are one-shot. They are cleared here even when they expect
                // a response, so they never repeat.
                if ((i >= 66) && (i <= 70))
                    Pkts[i].Send = false;
                for (int j = 0; j < NumRegs; j++) {
                    if ((RegPktInfos[j].SetPkt == i) && Regs[j].SetRequest) {
                        // The register's bytes are copied first. The fixed command codes set below
                        // for certain registers then overwrite the first byte of that value.
                        memcpy(ref P.Data, (int)RegPktInfos[j].SetOffset, Regs[j].OutValue, (int)RegInfos[j].Size);
                        if (j == 257)
                            P.Data[(int)RegPktInfos[j].SetOffset] = 0x01;   // Calibrate Start bit
                        if (j == 259)
                            P.Data[(int)RegPktInfos[j].SetOffset] = 0x04;   // Select Text.  Selects "Current Text".
                        if (j == 260)
                            P.Data[(int)RegPktInfos[j].SetOffset] = 0x08;   // Select Text.  Selects "Voltage Text".
                        if (j == 261)
                            P.Data[(int)RegPktInfos[j].SetOffset] = 0x10;   // Select Text.  Selects "Breaker Text".
                        if (j == 262)
                            P.Data[(int)RegPktInfos[j].SetOffset] = 0x20;   // Select Text.  Selects "Demand Text".
                        if (j == 594)
                            P.Data[0] = 0;    // Clears User-SelectAddr 1 and 2;
                        if (!P.Response)
                            Regs[j].SetRequest = false;
                        if ((i >= 66) && (i <= 70)) {
                            Regs[j].SetRequest = false;
                        } else
                            Pkts[76].Send = true;   // PollNow to force reply
                    }
                }

                S.SendPacket(P, LCB, this, P, TypeName);
            }
        }
    } catch (Exception E) {
        LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll " + E.Message, EventLogEntryType.Error);
    }
}

public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm) {
    LogWriteEntry(LogLevel.DEBUG, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
    base.Receive(Pkt, Err, P1, P2, Frm);
    if (Failed)
        return;

    bool Found = false;
    int p;
    // The packet slot is found by message type, and the first match wins. An unknown type marks
    // the device Failed.
    for (p = 0; (!Found) && (p < NumPkts); p++)
        if (PktInfos[p].MsgT == Pkt.MsgT)
            Found = true;
    if (Found)
        p--;
    else {
        Failed = true;
        return;
    }
    switch (p) {
    case 81: {
        int start, end;
        if (WaveIRead != 0) { // Part B
            start = 283;
            end = 290;
        } else { // Part A
            start = 267;
            end = 274;
        }
        for (int i = start; i <= end; ++i) { // A part
            Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
            Regs[i].ValueSet = true;
            Regs[i].GetRequest = false;
        }

        // Wave data is fetched only after its header has arrived, because the point count in
        // register 269 or 285 sets how many blocks to ask for.
        if (!ReadingWaveI &&  ReadingWaveB) {
            // Headers "I" received and "B" requests are pending.
            SBPPacket P;
            P = new SBPPacket();
            P.Data = new byte[1000];
            P.DevT = (byte)DevType.ISGS;
            P.Addr = (byte)Address;
            P.Name = Name;
            P.Response = true;
            P.MsgT = PktInfos[82].MsgT;
            P.Len = PktInfos[82].Len;
            Int16 Point_Count;
            if (WaveIRead != 0) { // Part B
                Point_Count = Short(Regs[285].Value);
            } else { // Part A
                Point_Count = Short(Regs[269].Value);
            }


            NextWavePt = 0;

            P.Data[0] = (byte)(WaveBRead /  8);
            P.Data[1] = (byte)(WaveBRead % 8);

            // A wave capture is fetched in blocks of at most 120 points, all sent back to back.
            // For example, a Point_Count of 300 gives requests for 120 points at offset 0, 120 at
            // offset 120, and 60 at offset 240. The Data[4] count is a single byte, so it is
            // capped before it can wrap.
            do { // Loop multiple times to send smaller requests.  Seems to have
                 // problems reading all 878 points at once.
                SetShort(ref P.Data, 2, (Int16)NextWavePt); // NextWavePt = offset w/in wave array
                P.Data[4] = (byte)(Point_Count - NextWavePt);
                if((Point_Count - NextWavePt) > 120)
                    P.Data[4] = 120;    // Ask for 120 points at a time.  Device
                                        // seems to have problems with larger blocks.
                NextWavePt += P.Data[4];
                S.SendPacket(P, LCB, this, P, TypeName); // Get wave "B" data
            } while (NextWavePt < Point_Count);

            NextWavePt = 0;
        }
        ReadingWaveI = false;
        break;
        }
    case 82: {
        int Rn;
        int Point_Count;
        if (WaveBRead >= 8) {
            Rn = 291 + (WaveBRead % 8);
            Point_Count = Short(Regs[285].Value);
        } else {
            Rn = 275 + (WaveBRead % 8);
            Point_Count = Short(Regs[269].Value);
        }

        // When the device flags no data and a point count is known, WaveBRead is stepped back by
        // one, wrapping 0 to 14. The next Poll pass then starts its round-robin search on this
        // same capture again.
        if ((Pkt.Data[1] != 0) && (Point_Count != 0)) {
            // No more data points here, don't wait any longer
            if (WaveBRead == 0)
                WaveBRead = 14;
            else
                WaveBRead--;
            ReadingWaveB = false;
            return;
        }

        // The copy is made only when the register buffer can hold this block. Each point is two
        // bytes and the payload starts at Pkt.Data[2]. For example, with NextWavePt 120 and
        // Pkt.Len 245, the test is Size >= 240 + 240.
        if (Regs[Rn].Info.Size >= (NextWavePt*2) + (Pkt.Len-5)) {
            Regs[Rn].Valuememcpy(NextWavePt*2, Pkt.Data, 2, Pkt.Len-5);
        }

        // This advances by the fixed 120-point block size rather than by what was actually
        // received. Completion therefore triggers once NextWavePt reaches or passes Point_Count.
        NextWavePt += 120;
        if(NextWavePt >= Point_Count) {
            Regs[Rn].ValueSet = true;
            Regs[Rn].GetRequest = false;
            ReadingWaveB = false;
            Regs[Rn].DoCallBacks();
        }
        return;
        }
    case 87: {
        int TripRCalc = TripRead * 23;
        for (int i = 403 + TripRCalc; i <= (425 + TripRCalc); ++i) {
            Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
            Regs[i].ValueSet = true;
            Regs[i].GetRequest = false;
        }
        ReadingTrip = false;
        break;
        }
    default:
        for (int i = 0; i < NumRegs; i++) {
            if (RegPktInfos[i].GetPkt == p) {
                if (RegPktInfos[i].GetOffset != -1) {
                    Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
                    Regs[i].ValueSet = true;
                }
                Regs[i].GetRequest = false;
            }
            if (RegPktInfos[i].SetPkt == p)
                Regs[i].SetRequest = false;
        }
        break;
    }
    switch (p) {
    case 61: // Sent when STATUS_6_1 Packet is answered
        if ((Regs[45].Value[0] & 0x04) != 0) { // Bit 3: 0x04 = relay trouble.  Read Alarm Register
            SBPPacket Pb;
            Pb = new SBPPacket();
            Pb.Data = new byte[1000];
            Pb.MsgT = PktInfos[88].MsgT;
            Pb.DevT = (byte)DevType.ISGS;
            Pb.Len = PktInfos[88].Len;
            Pb.Addr = (byte)Address;
            Pb.Response = PktInfos[88].Response;
            Pb.Name = Name;
            S.SendPacket(Pb, LCB, this, Pb, TypeName);
        } else if(Short(Regs[587].Value, 1) != -1) {
            // Probably DO Configuration bit 3 for power meter card installed
            Regs[587].ValueSet = true;
            Regs[587].DoCallBacks();
        }
        break;
    case 6: // 6_1, 6_2, 6_3, 6_4, 6_5, 6_6, Alarm
        // Replies shorter than 96 bytes carry the six 15-byte alarm strings at shifted offsets.
        // Byte 15 is set to zero so each string is terminated even when all 15 bytes are used.
        if (Pkt.Len < 96) {
            // Single alarm register request returned one value at a time
            Regs[61].Valuememcpy(Pkt.Data, (int)RegPktInfos[61].GetOffset, 15);
            Regs[62].Valuememcpy(Pkt.Data, (int)RegPktInfos[62].GetOffset-1, 15);
            Regs[63].Valuememcpy(Pkt.Data, (int)RegPktInfos[63].GetOffset-2, 15);
            Regs[64].Valuememcpy(Pkt.Data, (int)RegPktInfos[64].GetOffset-3, 15);
            Regs[65].Valuememcpy(Pkt.Data, (int)RegPktInfos[65].GetOffset-4, 15);
            Regs[66].Valuememcpy(Pkt.Data, (int)RegPktInfos[66].GetOffset-5, 15);
            // Make sure a "null" appears at end of strings
            Regs[61].Value[15] = 0;
            Regs[62].Value[15] = 0;
            Regs[63].Value[15] = 0;
            Regs[64].Value[15] = 0;
            Regs[65].Value[15] = 0;
            Regs[66].Value[15] = 0;
        }
        break;
    case 88: // Device Expansion Bit 3 0x04 = PM Card, 0x02 = Potential Trans card, & 0x01 = DO card
        // A value of -1 in register 587 means no expansion data. The register is marked invalid
        // and the function returns before any callbacks run.
        if(Short(Regs[587].Value, 1) == -1) {
            Regs[587].ValueSet = false;
            Pkts[p].Send = false;
            return;
        }
        break;
    default:
        break;
    }
    // Packets are not repolled automatically. A new get request or a nonzero ContinGet has to set
    // Send again.
    Pkts[p].Send = false; // Don't automatically repoll
    for (int i = 0; i < NumRegs; i++)
        if (RegPktInfos[i].GetPkt == p)
            Regs[i].DoCallBacks();
}


public override bool WaveInterface() {
    return true;
}

public override bool WaveDateAxis() {
    return false;
}

public override string WavePhaseName(int Phase) { // Used by WaveForm page
    switch (Phase) {
    case 0: return "Data Point Count";
    case 1: return "Volts Phase A";
    case 2: return "Volts Phase B";
    case 3: return "Volts Phase C";
    case 4: return "Not available";
    case 5: return "Amps Phase A";
    case 6: return "Amps Phase B";
    case 7: return "Amps Phase C";
    case 8: return "Amps Ground";
    default:    
        return "Data Point Count";
    }
}

public override bool WavePhaseAvail(int Phase) {
    if (Phase == 4)
        return false; // Phase 4 is not available for ISGS.
    else
        return true;
}

public override int WaveBufferCount() {
    return 2;   // ISGS supports two wave forms, WAVE at 275 and WAVE_B at 291.
}

public override bool[] WaveBuffersAvail() {
    bool[] Avail = new bool[2];
    Avail[0] = true;
    Avail[1] = true;
    return Avail;
}

public override int WaveSampleCnt(int Type, int Phase, int Buffer) { // point count
    if ((Buffer < 0) || (Buffer > 1))
        return 0;
    if (Buffer == 0) {
        // When the header has not yet been read, 878 points are assumed.
        if (Regs[269].ValueValid())
            return(int)Regs[269].dValue();
        else
            return 878;
    } else {
        if (Regs[285].ValueValid())
            return(int)Regs[285].dValue();
        else
            return 878;
    }
}

public override double[] WaveData(int Type, int Phase, int Buffer) {
    if ((Buffer < 0) || (Buffer > 1))
        return null;
    int Cnt = WaveSampleCnt(Type, Phase, Buffer);
    double[] V = new double[Cnt];
    int T = 1;

    switch (Phase) {
    case 0: // X axis
        for (int i = 0; i < Cnt; ++i) {
            V[i] = i;
        }
        return V;
    case 1: T = 4; break; // Va Phase 0
    case 2: T = 5; break; // Vb Phase 1
    case 3: T = 6; break; // Vc Phase 2
    case 4: return null;  // Empty - Phase 3 is None for ISGS
    case 5: T = 0; break; // Ia Phase 4
    case 6: T = 1; break; // Ib Phase 5
    case 7: T = 2; break; // Ic Phase 6
    case 8: T = 3; break; // Ig Phase 7
    }

    // Each buffer has sixteen subbuffers made up of measurement, time and header
    // Each measure has point count,  msec, sec, min, hour, day, month, year, phase A, phase B, phase C, phase ground
    int BufMulti = 16;
    BufMulti = Buffer * BufMulti;

    for (int j = 0; j < Cnt; ++j) {
        // Each phase register holds 16-bit samples, and sample j sits at byte offset 2j. For
        // example, Buffer 1 with phase 1 reads register 16+4+275 = 295.
        V[j] = Regs[BufMulti + T + 275].shortValue(j * 2);
    }
    return V;
}

public override double WaveStartTime(int Buffer) {
    double T;
    ushort Pc;
    if (Buffer == 0) {
        T = Regs[272].dValue() + (Regs[273].dValue() / 1000); // sec + msec
        Pc = Regs[274].ushortValue();
    } else {
        T = Regs[288].dValue() + (Regs[289].dValue() / 1000); // sec + msec
        Pc = Regs[290].ushortValue();
    }
    int Cnt = WaveSampleCnt(0, 0, Buffer);
    // Start time is the trigger time minus the pre-trigger count, at 1/Cnt seconds per point. A
    // count of 0 makes Pt infinite.
    double Pt = 1.0 / Cnt;
    return (T - (Pc * Pt));
}

public override double WaveEndTime(int Buffer) {
    double T;
    if (Buffer == 0) {
        T = Regs[272].dValue() + (Regs[273].ushortValue() / 1000.0);
        Regs[274].ushortValue();
    } else {
        T = Regs[288].dValue() + (Regs[289].ushortValue() / 1000.0);
        Regs[290].ushortValue();
    }
    int Cnt = WaveSampleCnt(0, 0, Buffer);
    double Pt = 1.0 / Cnt;
    
    // Every capture is taken as exactly one second after the trigger time.
    return (T + 1.0 /*sec*/);
}

public override double WaveTriggerTime(int Buffer) {
    double T;
    if (Buffer == 0) {
        T = Regs[272].dValue() + (Regs[273].dValue() / 1000); // sec + msec
    } else {
        T = Regs[288].dValue() + (Regs[289].dValue() / 1000); // sec + msec
    }
    return T;
}

public override bool WaveTriggerSupported() {
    return true;
}

public override void WaveTrigger(int Buffer, int Type) {
    if (Buffer == 0) {
        // The trigger is a write of zero to register 263 or 264. PollNow with high priority makes
        // the write go out without waiting for the normal poll cycle.
        Regs[263].Setd(0);
    } else
    if (Buffer == 1) {
        Regs[264].Setd(0);
    } else {
        throw new Exception("Invalid ISGS waveform buffer number " + Buffer.ToString() + " selected to Trigger waveform capture.\r\nUse buffer number 0 or 1.");
    }
    PollNow();
    P.HighPriority(Address);
    return;
}

public override int WaveGetRegNum(int Phase, int Type, int Buffer) {
    int R = 0;
    if ((Buffer < 0) || (Buffer > 1))
        return -1;

    // Each buffer has sixteen subbuffers made up of measurement, time and header
    // Each measure has point count,  msec, sec, min, hour, day, month, year, phase A, phase B, phase C, phase ground
    int BufMulti = 16; 
    BufMulti = Buffer * BufMulti;
    switch (Phase) {
    case 1: R = BufMulti + 279; break; // Va Phase 0
    case 2: R = BufMulti + 280; break; // Vb Phase 1
    case 3: R = BufMulti + 281; break; // Vc Phase 2
    // Phase 4 and phase 0 get no data register here. Phase 0 returns 0 after the wait.
    case 4: return -1; // Not available for ISGS
    case 5: R = BufMulti + 275; break; // Ia Phase 4
    case 6: R = BufMulti + 276; break; // Ib Phase 5
    case 7: R = BufMulti + 277; break; // Ic Phase 6
    case 8: R = BufMulti + 278; break; // Ig Phase 7
    }

    // This blocks the calling thread until the watcher created on the point-count register signals
    // the event. It has no timeout, so it never returns if the header is never read.
    AutoResetEvent[] WaveEvents = new AutoResetEvent[1]; // Make a wait event
    AutoResetEvent WaveEvent = new AutoResetEvent(false);
    WaveEvents[0] = WaveEvent;

    int CntRnum;
    if (Buffer == 0)
        CntRnum = 269;
    else
        CntRnum = 285;
    DelegateClass DC = new DelegateClass(Regs[CntRnum], WaveEvent);
    DC.Start();
    WaitHandle.WaitAll(WaveEvents);  // Wait for all events
    return (R);
}

}//class
}//namespace
