/*
 * Defines the driver for one Quad4 device, which reaches the meter through a PSIProtocol on a
 * shared Port and maps 714 registers onto 61 packet slots. The constructor builds the register
 * list and the static per-register and per-packet tables, then binds Receive as the callback for
 * every packet sent. Poll turns register get and set requests into packet read and write flags and
 * sends one login packet followed by one table request per flagged slot. GotNumDispItems and
 * GotTable16 share a countdown that sets the display-item register types. The static DBRegAdd and
 * DBRegCheck write or verify the register rows for this device type in the SQL database.
 */
using Siemens.Automation.PMC.Comm;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Messaging;
using System.Text;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Driver.SEA
{

	public partial class DDIQuad4 : DDI
	{
		/// <summary>
		/// Data type codes recorded in RegisterInfo.DataType; GotTable16 picks among them from the
		/// type byte of each display-item register.
		/// </summary>
		private enum DataTypes : ushort
		{
			Char = 0,
			UChar = 1,
			Short = 2,
			UShort = 3,
			Int = 4,
			UInt = 5,
			String = 6,
			UString = 7,
			TDiscrete = 8,
			TFilter = 9,
			Float = 10,
			Double = 11,
			TBitField = 12,
			TimeType = 13,
			Other = 14,
			TASCII4_Quad4 = 15,
			TASCII2_Quad4 = 16,
			TTableList_Quad4 = 17,
			TTime6B_Quad4 = 18,
			TASCII11_Quad4 = 19,
			TDate3B_Quad4 = 20,
			THistory_Quad4 = 21,
			TASCII30_Quad4 = 22,
			TEvent_Quad4 = 23,
			TBCD8_Quad4 = 24,
			TBCDhm_Quad4 = 25,
			THex_Quad4 = 26,
			TUOM_Quad4 = 27,
			TASCII1_Quad4 = 28,
			TDouble_Quad4 = 29,
			TDispItem_Quad4 = 30,
			TDouble61_Quad4 = 31
		}

		/// <summary>Packet index for PSIPkts array.</summary>
		public enum PktEnum : int
		{
			/// <summary>
			/// Slots 0 to 11 are the packets whose PSIPktInfo entries use command 0x58 with CmdNum
			/// 0 to 11.
			/// </summary>
			X0_Quad4,
			X1_Quad4,
			X2_Quad4,
			X3_Quad4,
			X4_Quad4,
			X5_Quad4,
			X6_Quad4,
			X7_Quad4,
			X8_Quad4,
			X9_Quad4,
			X10_Quad4,
			X11_Quad4,
			/// <summary>
			/// Table n sits at slot 12 + n, so Table16_Quad4 is slot 28, and InitPktInfo fills the
			/// same slot for table n.
			/// </summary>
			Table0_Quad4,
			Table1_Quad4,
			Table2_Quad4,
			Table3_Quad4,
			Table4_Quad4,
			Table5_Quad4,
			Table6_Quad4,
			Table7_Quad4,
			Table8_Quad4,
			Table9_Quad4,
			Table10_Quad4,
			Table11_Quad4,
			Table12_Quad4,
			Table13_Quad4,
			Table14_Quad4,
			Table15_Quad4,
			Table16_Quad4,
			Table17_Quad4,
			Table18_Quad4,
			Table19_Quad4,
			Table20_Quad4,
			Table21_Quad4,
			Table22_Quad4,
			Table23_Quad4,
			Table24_Quad4,
			Table25_Quad4,
			Table26_Quad4,
			Table27_Quad4,
			Table28_Quad4,
			Table29_Quad4,
			Table30_Quad4,
			Table31_Quad4,
			Table32_Quad4,
			Table33_Quad4,
			Table34_Quad4,
			Table35_Quad4,
			Table36_Quad4,
			Table37_Quad4,
			Table38_Quad4,
			Table39_Quad4,
			Table40_Quad4,
			Table41_Quad4,
			Table42_Quad4,
			Table43_Quad4,
			Table44_Quad4,
			Table45_Quad4,
			Table46_Quad4,
			Table47_Quad4,
			Table48_Quad4,
			/// <summary>
			/// Count of slots, 61 (12 command slots plus tables 0 to 48); the constructor stores it
			/// in NumPkts and uses it to size the packet lists.
			/// </summary>
			NumPkts
		}

		// Static member variables
		public static PSIRegPktInfoList PSIRegPktInfos;
		/// <summary>
		/// Static, so every DDIQuad4 instance shares one table; InitPktInfo builds it only when it
		/// is still null.
		/// </summary>
		public static PSIPktInfoList PSIPktInfos;

		// Instance member variables
public DDIQuad4 (Port Por, int A, String N, int DevID, bool UseDB)
: base (Por, A, N, DeviceTypes.QUAD4, DevID, UseDB)
{
	// TypeName is passed with each SendPacket call in Poll.
	TypeName = "Quad4";

	S = new PSIProtocol (Por);

	// NumRegs and NumPkts have to be set before the lists are sized and the Init methods run,
	// because those methods size and loop by these counts.
	NumRegs = 714;
	NumPkts = (ushort)PktEnum.NumPkts;

	Regs = new RegisterList (NumRegs);
	InitRegInfo ();
	InitRegPktInfo ();
	InitPktInfo ();

	// Each packet Poll sends carries this delegate, so device responses arrive in Receive.
	LCB = new LLICallback (Receive);
}

/// <summary>
/// Unit-of-measure labels indexed by unit code; codes with no label hold their own number as text,
/// so index 25 returns "25" and index 1 returns "kWh".
/// </summary>
String[] UOMNames = new String[]
{
"No unit of measure defined", "kWh", "kW demand", "kvarh", "kvar demand", "degrees F", "kQ demand at 60F", "Volts squared hours", "kQ hours at 60F", "timing pulses", "Amps squared hours", "Volts", "Amps", "degrees C", "Dew point", "Amplitude", "degrees F hours", "degrees C hours", "kQh at 45 degree phase", "19", "hundred cubic feet", "cfm", "cfh", "thermal units", "psi", "25", "26", "27", "28", "29", "30", "31", "32", "33", "34", "35", "36", "37", 
"38", "39", "40", "41", "42", "43", "44", "45", "46", "47", "48", "49", "50", "51", "52", "53", "54", "55", "56", "57", "58", "59", "kW demand", "kW demand channel 1", "kW demand channel 2", "kW demand channel 3", "kW demand channel 4", "kWh all totalized", "degree F days", 
"degree C days", "kvar demand", "kVA demand", "kW demand sum, squared", "weighted variance", "sample size", "73", "74", "75", "76", "77", "78", "79", "80", "81", "kVAh", "83", "kQ demand at 45 degrees", "power factor", "PF avg between dmd resets", "thermal kVA, 10**-1/tc", 
"thermal kVA, e**-1/tc", "thermal kW, 10**-1/tc", "thermal kW, e**-1/tc", "thermal kvar, 10**-1/tc", "thermal kvar, e**-1/tc", "thermal Volts, 10**-1/tc", "thermal Volts, e**-1/tc", "thermal Amps, 10**-1/tc", "thermal Amps, e**-1/tc", "percent ratio", "Hz", "Hz hour", 
"1-second volts squared hours", "1-second amps squared hours", "1-second volts squared hours", "1-second amps squared hours", "1-second volts", "1-second amps", "1-second kWh", "1-second kvarh", "1-second kVAh", "1-second kW", "1-second kvars", "1-second kVA", 
"square root of ratio for V**2 and A**2", "sum", "2-second update kVAh", "2-second update kVA rate based on 2s kVAh", "2-second update PF", "2-second update avg PF", "2-second update percent ratio", "2-second update square root percent ratio"};

		/// <summary>
		/// Runs its body only on the call that brings DispItemCountdown to zero. For example, with
		/// NumDispItems = 3, the first two calls return early and the third processes registers 499
		/// to 501. If the countdown is already 0, the ushort decrement wraps to 65535 and the
		/// method returns.
		/// </summary>
		private void GotTable16 ()
		{
			if ((--DispItemCountdown) > 0) return;

			ushort Type;
			ushort DataType;
			for (int i = 0; i < NumDispItems; i++)
			{
                string NewName = string.Empty;
				// Byte 19 of each display-item register selects the register type and data type.
				// Code 0x01 is a double, 0x02 a signed short, 0x04 an unsigned short, 0x05 an
				// unsigned int, 0x07 a one-character ASCII value and 0x0b a six-byte time; any
				// other code falls to the default case.
				switch (Regs[499 + i].Value[19])
				{
					case 0x01:
						Type = (ushort)RegTypes.RTDOUBLE;
						DataType = (ushort)DataTypes.TDouble_Quad4;
						// A double whose bytes 21 and 22 hold 6 and 1 is typed as the TDouble61
						// variant instead of TDouble_Quad4.
						if (Regs[499 + i].Value[21] == 6 && Regs[499 + i].Value[22] == 1)
							DataType = (ushort)DataTypes.TDouble61_Quad4;
						break;

					case 0x02:
						Type = (ushort)RegTypes.RTINT;
						DataType = (ushort)DataTypes.Short;
						break;

					default:
						Type = (ushort)RegTypes.RTREAL;
						DataType = (ushort)DataTypes.Char;
						break;

					case 0x04:
						Type = (ushort)RegTypes.RTINT;
						DataType = (ushort)DataTypes.UShort;
						break;

					case 0x05:
						Type = 4;
						DataType = (ushort)DataTypes.UInt;
						break;

					case 0x07:
						Type = (ushort)RegTypes.RTREAL;
						DataType = (ushort)DataTypes.TASCII1_Quad4;
						break;

					case 0x0b:
						Type = 6;
						DataType = (ushort)DataTypes.TTime6B_Quad4;
						break;
				}
				NewName = new String (' ', 21);
				// Walks bytes 15 down to 0 of the register value and replaces trailing spaces with
				// zero bytes, stopping at the first non-space byte. For example, "kWh" followed by
				// 13 spaces has bytes 3 to 15 zeroed. The change is made in place in the register
				// value.
				int j = 15;
				bool exit = false;
				do
				{
					if (Regs[499 + i].Value[j] == ' ')
					{
						Regs[499 + i].Value[j] = (byte)0;
					}
					else
					{
						exit = true;
					}
					--j;
					if (j < 0) exit = true;
				}
				while (!exit);
				// The RegisterInfo keeps the existing DDE name, takes the type chosen above, and
				// is filed as a realtime register.
				RegisterInfo Info = new RegisterInfo (NewName, Regs[499 + i].Info.DDEName, Type, DataType, RegCategories.REG_REALTIME);
			}
		}

		private void GotNumDispItems ()
		{
			// Byte 0 of register 79 holds the display-item count, so it ranges from 0 to 255.
			// Resetting the countdown to that count makes GotTable16 do its work on the count-th
			// call after this one.
			NumDispItems = Regs[79].Value[0];
			DispItemCountdown = NumDispItems;
		}

		/// <summary>
		/// This method and the three overrides after it pass straight through to the matching DDI
		/// implementation.
		/// </summary>
		public override void Sprintf (Register R, out String Buf)
		{
			StringBuilder Str = new StringBuilder ();
			ushort Type = R.Info.Type;
			base.Sprintf (R, out Buf);
		}
		public override void SprintfdValue (Register R, double V, out String Buf)
		{
			StringBuilder Str = new StringBuilder ();
			ushort Type = R.Info.Type;
			base.SprintfdValue (R, V, out Buf);
		}

		public override double dValue (Register R)
		{
			ushort Type = R.Info.Type;

			return base.dValue (R);
		}

		public override void Setd (Register R, double V)
		{
			ushort Type = R.Info.Type;
			base.Setd (R, V);
		}

		/// <summary>Method to set custom naming for a PSI PQM register.</summary>
		/// <param name="objClientSecPerms">The AEM module security object reference.</param>
		/// <param name="RegID">The register ID.</param>
		/// <param name="Name">The new mnemonic.</param>
		/// <param name="Scale">The new scale factor.</param>
		/// <param name="Offset">The new offset.</param>
		public override void SetCustomNaming (Utils.ClientSecPerms objClientSecPerms, int RegID, String Name, double Scale, double Offset)
		{
			// The edited info goes onto this device's Regs[RegID] only; the RegInfos[RegID] slot
			// is not reassigned. Scale and offset are narrowed from double to float.
			RegisterInfo NewInfo = new RegisterInfo (RegInfos[RegID]);
			NewInfo.Name = Name;
			Regs[RegID].Info = NewInfo;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;
			// When the database is in use, the same name, scale and offset are also stored for
			// this device and register through DAL.Registers.
			if (UseAEM_DB)
			{
				DAL.Registers tblRegs = new DAL.Registers ();
				tblRegs.SetCustomRegister (objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}

		#region Poll Override
		/// <summary>
		/// Builds packet requests from register flags and sends them through the PSIProtocol.
		/// Responses come back through LCB to Receive. Any exception ends the poll and is logged at
		/// debug level.
		/// </summary>
		public override void Poll ()
		{
			LogWriteEntry (LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
			try
			{
				for (int i = 0; i < NumRegs; ++i)
				{
					if (Regs[i].SetRequest)
					{
						// A register whose Packet index is not below NumPkts has no packet slot
						// and sets no flag. Several registers can share one slot, so each slot is
						// requested at most once per poll.
						if (PSIRegPktInfos[i].Packet < NumPkts)
						{
							Pkts[PSIRegPktInfos[i].Packet].Write = true;
						}
					}
					// A register is read when a one-time get is pending or while its ContinGet
					// count is above zero.
					if (Regs[i].GetRequest || Regs[i].ContinGet > 0)
					{
						if (PSIRegPktInfos[i].Packet < NumPkts)
						{
							Pkts[PSIRegPktInfos[i].Packet].Read = true;
						}
					}
				}
				bool SendLogin = false;
				for (int i = 0; i < NumPkts; ++i)
					if (Pkts[i].Read || Pkts[i].Write)
						SendLogin = true;
				// With no slot flagged for read or write, nothing is sent, including the login
				// packet.
				if (!SendLogin)
					return;

				PSIPacket Pkt = new PSIPacket ();
				Pkt.Data = new byte[260];
				Pkt.Name = Name;
				Pkt.Response = true;
				Pkt.DeviceType = DeviceTypes.QUAD4;
				// Login packet: CMD_BI 0x58 with Cmd 0x0B. Data[0..3] carry the address and
				// Data[4..7] carry the password.
				Pkt.CMD_BI = 0x58;
				Pkt.SeqNo = 0;
				Pkt.Cmd = 0x0B;
				// The decimal address is packed two digits per byte in BCD, with the millions
				// digit added to 0xF0. For example, address 1234567 becomes F1 23 45 67. Addresses
				// of more than seven digits push Data[0] past 0xF9.
				Pkt.Data[0] = (byte)(0xf0 + (Address / 1000000));
				Pkt.Data[1] = (byte)(((Address / 100000) % 10) * 16 + (Address / 10000) % 10);
				Pkt.Data[2] = (byte)(((Address / 1000) % 10) * 16 + (Address / 100) % 10);
				Pkt.Data[3] = (byte)(((Address / 10) % 10) * 16 + Address % 10);
				// The password is split most significant byte first into Data[4] through Data[7].
				Pkt.Password = 0x30303030;
				Pkt.Data[4] = (byte)((Pkt.Password / 0x1000000) % 256);
				Pkt.Data[5] = (byte)((Pkt.Password / 0x10000) % 256);
				Pkt.Data[6] = (byte)((Pkt.Password / 0x100) % 256);
				Pkt.Data[7] = (byte)(Pkt.Password % 256);
				((PSIProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);

				// The same Pkt object carries each request after the login. Only CMD_BI, SeqNo and
				// Data[0..5] are rewritten, so Cmd, Name and Data[6..7] keep their login values.
				// Data[0] takes the table number from PSIPktInfos, so slot 28 requests table 16.
				for (int i = 0; i < NumPkts; ++i)
				{
					if (Pkts[i].Read)
					{
						// CMD_BI 0x59 is the read request used for flagged reads; it matches the
						// Cmd stored for the table slots in InitPktInfo.
						Pkt.CMD_BI = 0x59;
						Pkt.SeqNo = 0x01;
						Pkt.Data[0] = PSIPktInfos[i].Table;
						Pkt.Data[1] = 0;
						Pkt.Data[2] = 0;
						Pkt.Data[3] = 0;
						Pkt.Data[4] = 0;
						Pkt.Data[5] = 0;
						((PSIProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
					}
					if (Pkts[i].Write)
					{
						// CMD_BI 0x5A is the write request; a slot flagged for both read and write
						// sends the read first.
						Pkt.CMD_BI = 0x5A;
						Pkt.SeqNo = 0x01;
						Pkt.Data[0] = PSIPktInfos[i].Table;
						Pkt.Data[1] = 0;
						Pkt.Data[2] = 0;
						Pkt.Data[3] = 0;
						Pkt.Data[4] = 0;
						Pkt.Data[5] = 0;
						((PSIProtocol)S).SendPacket (Pkt, LCB, this, Pkt, TypeName);
					}
				}

			}
			catch (Exception Ex)
			{
				LogWriteEntry (LogLevel.DEBUG, "Error in DDI4300.Poll " + Ex.Message, EventLogEntryType.Error);
			}
		}
		#endregion // Poll Override

		/// <summary>
		/// Display-item count and countdown shared by GotNumDispItems and GotTable16.
		/// </summary>
		ushort NumDispItems;
		ushort DispItemCountdown;
		#region Receive Override
		/// <summary>
		/// Logs the error code and packet length at verbose level, then leaves response handling to
		/// DDI.Receive.
		/// </summary>
		public override void Receive (RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
		{
			LogWriteEntry (LogLevel.VERBOSE, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
			base.Receive (Pkt, Err, P1, P2, Frm);
			if (Failed)
			{
			}
		}
		#endregion // Receive Override

		#region Old Data Structure Definitions
		/// <summary>
		/// Maps one register to a table number, a byte offset and a packet slot in PktEnum; Poll
		/// uses Packet to choose which slot to flag.
		/// </summary>
		public class PSIRegPktInfo : RegPktInfo
		{
			public sbyte Table;
			public ushort Offset;
			public short Packet;

			public PSIRegPktInfo (sbyte Table, ushort Offset, short Packet)
			{
				this.Table = Table;
				this.Offset = Offset;
				this.Packet = Packet;
			}

		}

		/// <summary>
		/// Fixed-length list of register-to-packet entries. Reads rely on the array's own bounds
		/// check, while writes check the index first and throw a message that names the index and
		/// the list size.
		/// </summary>
		public class PSIRegPktInfoList
		{
			private PSIRegPktInfo[] PSIRegPktInfos;
			public int Length;
			public PSIRegPktInfoList (int Length)
			{
				PSIRegPktInfos = new PSIRegPktInfo[Length];
				this.Length = Length;
			}
			public PSIRegPktInfo this[int index]
			{
				get { return PSIRegPktInfos[index]; }
				set
				{
					if ((index >= 0) && (index < Length))
						PSIRegPktInfos[index] = value;
					else
						throw new IndexOutOfRangeException ("Attempt to add a PSIRegPktInfo past the end of the list, at index " + index + " when list size is only " + Length);
				}
			}
		}

		/// <summary>
		/// Request details for one packet slot: the command byte, the command number, the table
		/// number Poll sends in Data[0], and block and byte counts.
		/// </summary>
		public class PSIPktInfo : PktInfo
		{
			public byte Cmd;
			public byte CmdNum;
			public byte Table;
			public ushort Blocks;
			public byte Bytes;

			public PSIPktInfo (byte Cmd, byte CmdNum, byte Table, ushort Blocks, byte Bytes)
			{
				this.Cmd = Cmd;
				this.CmdNum = CmdNum;
				this.Table = Table;
				this.Blocks = Blocks;
				this.Bytes = Bytes;
			}

		}

		/// <summary>
		/// Fixed-length list of packet descriptions with the same bounds rules as
		/// PSIRegPktInfoList.
		/// </summary>
		public class PSIPktInfoList
		{
			private PSIPktInfo[] PSIPktInfos;
			public int Length;
			public PSIPktInfoList (int Length)
			{
				PSIPktInfos = new PSIPktInfo[Length];
				this.Length = Length;
			}
			public PSIPktInfo this[int index]
			{
				get { return PSIPktInfos[index]; }
				set
				{
					if ((index >= 0) && (index < Length))
						PSIPktInfos[index] = value;
					else
						throw new IndexOutOfRangeException ("Attempt to add a PSIPktInfo past the end of the list, at index " + index + " when list size is only " + Length);
				}
			}
		}
		#endregion // Old Data Structure Definitions

		#region InitPktInfo Method
		/// <summary>
		/// Fills the static packet table and creates an empty Packet for every slot in this
		/// instance. Errors are logged at ALWAYS level and are not rethrown, so the constructor
		/// carries on.
		/// </summary>
		private void InitPktInfo ()
		{
			try
			{
				// Initialize PktInfos index by real data pkts
				if (PSIPktInfos == null)
					PSIPktInfos = new PSIPktInfoList (NumPkts);

				// Initialize Pkts (loop index Pkts)
				if (Pkts == null)
					Pkts = new PacketList (NumPkts);

				// Slots 0 to 11 hold command 0x58 entries whose CmdNum equals the slot number,
				// with the table and size fields at zero.
				PSIPktInfos[0] = new PSIPktInfo (0x58, 0, 0, 0, 0);
				PSIPktInfos[0 + 1] = new PSIPktInfo (0x58, 0x01, 0, 0, 0);
				PSIPktInfos[0 + 2] = new PSIPktInfo (0x58, 0x02, 0, 0, 0);
				PSIPktInfos[0 + 3] = new PSIPktInfo (0x58, 0x03, 0, 0, 0);
				PSIPktInfos[0 + 4] = new PSIPktInfo (0x58, 0x04, 0, 0, 0);
				PSIPktInfos[0 + 5] = new PSIPktInfo (0x58, 0x05, 0, 0, 0);
				PSIPktInfos[0 + 6] = new PSIPktInfo (0x58, 0x06, 0, 0, 0);
				PSIPktInfos[0 + 7] = new PSIPktInfo (0x58, 0x07, 0, 0, 0);
				PSIPktInfos[0 + 8] = new PSIPktInfo (0x58, 0x08, 0, 0, 0);
				PSIPktInfos[0 + 9] = new PSIPktInfo (0x58, 0x09, 0, 0, 0);
				PSIPktInfos[0 + 10] = new PSIPktInfo (0x58, 0x0a, 0, 0, 0);
				PSIPktInfos[0 + 11] = new PSIPktInfo (0x58, 0x0b, 0, 0, 0);
				// Slot k * 12 + m holds table 12 * (k - 1) + m, that is slot 12 + table, for
				// tables 0 through 48. All of these use command 0x59.
				PSIPktInfos[1 * 12 + 0] = new PSIPktInfo (0x59, 0x00, 0, 1, 255);
				PSIPktInfos[1 * 12 + 1] = new PSIPktInfo (0x59, 0x00, 1, 1, 10);
				PSIPktInfos[1 * 12 + 2] = new PSIPktInfo (0x59, 0x00, 2, 1, 112);
				PSIPktInfos[1 * 12 + 3] = new PSIPktInfo (0x59, 0x00, 3, 2, 24);
				PSIPktInfos[1 * 12 + 4] = new PSIPktInfo (0x59, 0x00, 4, 4, 32);
				PSIPktInfos[1 * 12 + 5] = new PSIPktInfo (0x59, 0x00, 5, 1, 10);
				PSIPktInfos[1 * 12 + 6] = new PSIPktInfo (0x59, 0x00, 6, 1, 4);
				PSIPktInfos[1 * 12 + 7] = new PSIPktInfo (0x59, 0x00, 7, 1, 170);
				PSIPktInfos[1 * 12 + 8] = new PSIPktInfo (0x59, 0x00, 8, 2, 66);
				PSIPktInfos[1 * 12 + 9] = new PSIPktInfo (0x59, 0x00, 9, 1, 64);
				PSIPktInfos[1 * 12 + 10] = new PSIPktInfo (0x59, 0x00, 10, 1, 64);
				PSIPktInfos[1 * 12 + 11] = new PSIPktInfo (0x59, 0x00, 11, 1, 86);
				PSIPktInfos[2 * 12 + 0] = new PSIPktInfo (0x59, 0x00, 12, 1, 100);
				PSIPktInfos[2 * 12 + 1] = new PSIPktInfo (0x59, 0x00, 13, 10, 28);
				PSIPktInfos[2 * 12 + 2] = new PSIPktInfo (0x59, 0x00, 14, 2, 224);
				PSIPktInfos[2 * 12 + 3] = new PSIPktInfo (0x59, 0x00, 15, 66, 0);
				PSIPktInfos[2 * 12 + 4] = new PSIPktInfo (0x59, 0x00, 16, 14, 28);
				PSIPktInfos[2 * 12 + 5] = new PSIPktInfo (0x59, 0x00, 17, 1, 132);
				PSIPktInfos[2 * 12 + 6] = new PSIPktInfo (0x59, 0x00, 18, 1, 132);
				PSIPktInfos[2 * 12 + 7] = new PSIPktInfo (0x59, 0x00, 19, 1, 24);
				PSIPktInfos[2 * 12 + 8] = new PSIPktInfo (0x59, 0x00, 20, 1, 255);
				PSIPktInfos[2 * 12 + 9] = new PSIPktInfo (0x59, 0x00, 21, 1, 0);
				PSIPktInfos[2 * 12 + 10] = new PSIPktInfo (0x59, 0x00, 22, 1, 1);
				PSIPktInfos[2 * 12 + 11] = new PSIPktInfo (0x59, 0x00, 23, 1, 32);
				PSIPktInfos[3 * 12 + 0] = new PSIPktInfo (0x59, 0x00, 24, 2, 82);
				PSIPktInfos[3 * 12 + 1] = new PSIPktInfo (0x59, 0x00, 25, 1, 20);
				PSIPktInfos[3 * 12 + 2] = new PSIPktInfo (0x59, 0x00, 26, 2, 32);
				PSIPktInfos[3 * 12 + 3] = new PSIPktInfo (0x59, 0x00, 27, 1, 255);
				PSIPktInfos[3 * 12 + 4] = new PSIPktInfo (0x59, 0x00, 28, 1, 200);
				PSIPktInfos[3 * 12 + 5] = new PSIPktInfo (0x59, 0x00, 29, 1, 60);
				PSIPktInfos[3 * 12 + 6] = new PSIPktInfo (0x59, 0x00, 30, 1, 26);
				PSIPktInfos[3 * 12 + 7] = new PSIPktInfo (0x59, 0x00, 31, 1, 26);
				PSIPktInfos[3 * 12 + 8] = new PSIPktInfo (0x59, 0x00, 32, 1, 26);
				PSIPktInfos[3 * 12 + 9] = new PSIPktInfo (0x59, 0x00, 33, 1, 106);
				PSIPktInfos[3 * 12 + 10] = new PSIPktInfo (0x59, 0x00, 34, 1, 66);
				PSIPktInfos[3 * 12 + 11] = new PSIPktInfo (0x59, 0x00, 35, 1, 19);
				PSIPktInfos[4 * 12 + 0] = new PSIPktInfo (0x59, 0x00, 36, 1, 8);
				PSIPktInfos[4 * 12 + 1] = new PSIPktInfo (0x59, 0x00, 37, 1, 255);
				PSIPktInfos[4 * 12 + 2] = new PSIPktInfo (0x59, 0x00, 38, 1, 255);
				PSIPktInfos[4 * 12 + 3] = new PSIPktInfo (0x59, 0x00, 39, 1, 255);
				PSIPktInfos[4 * 12 + 4] = new PSIPktInfo (0x59, 0x00, 40, 1, 255);
				PSIPktInfos[4 * 12 + 5] = new PSIPktInfo (0x59, 0x00, 41, 1, 106);
				PSIPktInfos[4 * 12 + 6] = new PSIPktInfo (0x59, 0x00, 42, 1, 255);
				PSIPktInfos[4 * 12 + 7] = new PSIPktInfo (0x59, 0x00, 43, 1, 255);
				PSIPktInfos[4 * 12 + 8] = new PSIPktInfo (0x59, 0x00, 44, 1, 255);
				PSIPktInfos[4 * 12 + 9] = new PSIPktInfo (0x59, 0x00, 45, 1, 255);
				PSIPktInfos[4 * 12 + 10] = new PSIPktInfo (0x59, 0x00, 46, 1, 255);
				PSIPktInfos[4 * 12 + 11] = new PSIPktInfo (0x59, 0x00, 47, 1, 64);
				PSIPktInfos[5 * 12 + 0] = new PSIPktInfo (0x59, 0x00, 48, 1, 64);

				// Creates a new Packet for every slot. If any PSIPktInfos entry is null, it logs
				// that slot index and returns without creating the later Packets. All 61 entries
				// are assigned above, so the loop runs to the end.
				for (int i = 0; i < NumPkts; ++i)
				{
					Pkts[i] = new Packet ();
					if (PSIPktInfos[i] == null)
					{
						LogWriteEntry (LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i, EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception Ex)
			{
				LogWriteEntry (LogLevel.ALWAYS, "Error in InitPktInfo. " + Ex.Message, EventLogEntryType.Error);
			}
			return;
		}
		#endregion // InitPktInfo Method

		#region Database methods
		/// <summary>
		/// Static and independent of any device instance. It fills RegInfos with InitStaticRegInfo,
		/// writes the lookup rows, then replaces every register row for the QUAD4 type. It returns
		/// "714 registers OK" or the message of the first exception.
		/// </summary>
		public static String DBRegAdd ()
		{
			try
			{
				SqlConnection conn = DDI.GetAEM_DB_Static ();
				// A null connection returns early; an exception from Open reaches the outer catch
				// and returns its message.
				if (conn == null) return "Error opening database";
				int DevTypeID = (int)DeviceTypes.QUAD4;

				// Course registers
				InitStaticRegInfo ();

				// Perform course register addition
				conn.Open ();
				try
				{
					// Generate a SQLCommand object.
					SqlCommand command = new SqlCommand ();
					command.Connection = conn;

					// Create DataProtocol entry
					try
					{
						// Each lookup insert has its own try block, so a failing insert (for
						// example, a row that already exists) does not stop the remaining inserts
						// or the register rows.
						command.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (9, 'QUAD4');";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.

					// Create connection entries
					try
					{
						command.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (15, 9, 2, 2);";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (16, 9, 1, 1);";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (999, 'Quad4', " +
							"18014398509482500);";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (999, 15);";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.
					try
					{
						command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (999, 16);";
						command.ExecuteNonQuery ();
					}
					catch { }; // If this already exists, it's OK.


					// Now add the register entries.
					command.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + ";";
					// The old register rows for this device type are deleted first, so the loop
					// below can insert RegisterID 0 to 713 without duplicate keys.
					command.ExecuteNonQuery ();

					// One row per register. DataTypeID is always 8, and the category is converted
					// through DevMgr.RegCat2AEMCat.
					for (int RegID = 0; RegID < 714; ++RegID)
					{
						command.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, " +
							"RegTypeID) VALUES (" + DevTypeID + ", " + RegID + ", @Name, " +
							DevMgr.RegCat2AEMCat ((int)RegInfos[RegID].Category) + ", @DDEName, 8, " +
							(int)RegInfos[RegID].RegType + ");";
						command.Parameters.Clear ();
						// Name and DDEName are sent as parameters, with null stored as an empty
						// string; the parameters are cleared before each row because the command
						// object is reused.
						command.Parameters.AddWithValue ("@Name", RegInfos[RegID].Name ?? string.Empty);
						command.Parameters.AddWithValue ("@DDEName", RegInfos[RegID].DDEName ?? string.Empty);
						command.ExecuteNonQuery ();
					}

					conn.Close ();
					return 714 + " registers OK";
				}
				catch (Exception Ex)
				{
					// A failure partway through the loop leaves the rows inserted so far and
					// returns the exception message after closing the connection.
					conn.Close ();
					return Ex.Message;
				}
			}
			catch (Exception ExOuter)
			{
				return ExOuter.Message;
			}
		}

		/// <summary>
		/// Read-only counterpart of DBRegAdd. It rebuilds RegInfos, then compares the database rows
		/// for the QUAD4 type, in RegisterID order, against RegisterIDs 0 to 713. It returns the
		/// first mismatch, a shortage of rows, an exception message, or "714 registers OK".
		/// </summary>
		public static String DBRegCheck ()
		{
			try
			{
				SqlConnection conn = DDI.GetAEM_DB_Static ();
				if (conn == null) return "Error opening database";
				int DevTypeID = (int)DeviceTypes.QUAD4;

				// Course registers
				InitStaticRegInfo ();

				// Perform course register check
				conn.Open ();
				try
				{
					// Generate a SQLCommand object.
					SqlCommand command = new SqlCommand ();
					command.Connection = conn;

					// Verify register entries.
					command.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters " +
						"WHERE DevTypeID = " + DevTypeID + " ORDER BY RegisterID";
					SqlDataReader reader = command.ExecuteReader ();

					int RegID;
					// The n-th row read must have RegisterID n, so a gap in the stored IDs shows
					// up as a mismatch at the first missing ID. Rows past 713 are never read.
					for (RegID = 0; RegID < 714; ++RegID)
					{
						if (reader.Read ())
						{
							// Every column is compared, including DataTypeID 8 and the converted
							// category; a NULL Name or DDEName makes GetString throw, which the
							// catch turns into the returned message.
							if (reader.GetInt32 (0) != DevTypeID ||
								reader.GetInt32 (1) != RegID ||
								reader.GetInt32 (6) != (int)RegInfos[RegID].RegType ||
								reader.GetString (2) != RegInfos[RegID].Name ||
								reader.GetInt32 (3) != DevMgr.RegCat2AEMCat ((int)RegInfos[RegID].Category) ||
								reader.GetString (4) != RegInfos[RegID].DDEName ||
								reader.GetInt32 (5) != 8)
							{
								conn.Close ();
								return "Register mismatch at RegID = " + RegID;
							}
						}
						else
						{
							// Fewer than 714 rows ends the check at the first RegID with no
							// matching row.
							conn.Close ();
							return "Ran out of database registry entries at RegID = " + RegID;
						}
					}
				}
				catch (Exception Ex) { conn.Close (); return Ex.Message; } // A read or database error ends the check
				// Reached only after all 714 rows match.
				conn.Close ();
				return 714 + " registers OK";
			}
			catch (Exception ExOuter)
			{
				return ExOuter.Message;
			}
		}
		#endregion // Database methods

	}
}
