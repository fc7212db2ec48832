/// \ingroup SEADDI
//@{
//****************************************************************************
//@{
// Driver: 	DDI3600.cs
//----------------------------------------------------------------------------
// Description:This is a class derived from the DDI class.  It describes a 
//   3600V3 Electronic Transducer device driver interface.
//****************************************************************************
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Drives one 3600 meter over the SBE protocol. Static tables shared by every instance describe
	/// 98 registers, where each one is read from or written to in which packet, and the message
	/// type and length of 12 packet kinds; each instance builds its own Register objects and packet
	/// flags on top of them. Poll turns pending get and set requests into outgoing packets, and
	/// Receive matches each reply by message type, copies bytes into registers, finishes setup
	/// writes and decodes status bits before firing callbacks. Formatting overrides render the
	/// meter's own encodings, and two static methods write and verify the register definitions in
	/// the SQL database.
	/// </summary>
	[Serializable]
	public class DDI3600 :  DDI
	{
		/// <summary>
		/// Type codes stored in each RegisterInfo and switched on by Sprintf and SprintfdValue;
		/// only the five 3600-specific codes get their own handling here, every other code falls
		/// through to the base formatting.
		/// </summary>
		private enum DataTypes : ushort 
		{
			Char,		// 0
			UChar,		// 1
			Short,		// 2
			UShort,		// 3
			Int,		// 4
			UInt,		// 5
			String,		// 6
			UString,	// 7
			TDiscrete,	// 8
			TFilter,	// 9
			Float,		// 10
			Double,		// 11
			TBitField,	// 12
			TimeType,	// 13
			Other,		// 14
			/// <summary>
			/// These continue from Other without explicit values, so they take 15 to 19; inserting
			/// a member above them shifts the codes that InitStaticRegInfo stores and the Sprintf
			/// cases compare against.
			/// </summary>
			TInt4B_3600,
			TFloatPF_3600,
			TFloatFreq_3600,
			TRelay1_3600,
			TimeStamp_3600
		}

		/// <summary>
		/// Positions index both PktInfos and the per-device Pkts list, and InitRegPktInfo refers to
		/// some of them by bare number (1 WriteSetup, 2 SetBaud, 3 SetAddr, 4 SetTimeDate, 6
		/// RTMMWReset, 7 ClearKwHr, 8 ClearKVarHr, 11 Control), so reordering silently remaps those
		/// registers.
		/// </summary>
		public enum PktEnum : int
		{
			ReqSetup_3600, // Request setup info
			WriteSetup_3600, // Write setup info
			SetBaud_3600, // Set the meter device Baud Rate
			SetAddr_3600, // Set the meter device Address
			SetTimeDate_3600, // Set the meter Time Stamp
			RTMMWOReset_3600, // Get realtime, minimum, and maximum data - zero reset of min max
			RTMMWReset_3600, // Get realtime, minimum, and maximum data - reset min max values
			ClearKwHr_3600, // Clear the Kw Hr accumulation register
			ClearKVarHr_3600, // Clear the KVar Hr accumulation register
			ReqStatus_3600, // Request Status
			ReqRT_3600, // Request Realtime data
			Control_3600, // Control the relay and resets
			/// <summary>
			/// Must stay last: its value, 12, sizes the packet lists and bounds every packet loop.
			/// </summary>
			NumPkts // Number of packets
		}

		/// <summary>
		/// Each position is the index into RegInfos, RegPktInfos and Regs and is also the
		/// RegisterID stored in SEA_DTRegisters; DBRegCheck compares database row r with entry r,
		/// so reordering makes stored rows mismatch.
		/// </summary>
		public enum RegEnum : int 
		{
			APhA_3600, // 0
			APhB_3600, // 1
			APhC_3600, // 2
			AAvg_3600, // 3
			VPhA_3600, // 4
			VPhB_3600, // 5
			VPhC_3600, // 6
			VAvg_3600, // 7
			Kw_3600, // 8
			KVa_3600, // 9
			KVar_3600, // 10
			KwD_3600, // 11
			PF_3600, // 12
			Freq_3600, // 13
			KwHr_3600, // 14
			KVarHr_3600, // 15, KVarHr
			Relay1Stat_3600,  // 16
			Discrete1_3600,  // 17
			Discrete2_3600,  // 18
			Discrete3_3600,  // 19
			Discrete4_3600,  // 20
			NewMinMax_3600, // 21 MinMax available
			DiscreteCount_3600, // 22
			VScale_3600, // 23
			VMode_3600, // 24
			AScale_3600, // 25
			DemPerLen_3600, // 26
			NumDemPer_3600, // 27
			Baud_3600, // 28
			Addr_3600, // 29
			Day_3600, // 30
			Hour_3600, // 31
			Minute_3600, // 32
			Second_3600, // 33
			MinVPhA_3600, // 34 min
			MinVPhB_3600, // 35
			MinVPhC_3600, // 36
			MinVAvg_3600, // 37
			MinAPhA_3600, // 38
			MinAPhB_3600, // 39
			MinAPhC_3600, // 40
			MinAAvg_3600, // 41
			MinKw_3600, // 42
			MinKVa_3600, // 43
			MinKVar_3600, // 44
			MinKwD_3600, // 45
			MinPF_3600, // 46
			MinFreq_3600, // 47
			MinTVPhA_3600, // 48 min time
			MinTVPhB_3600, // 49
			MinTVPhC_3600, // 50
			MinTVAvg_3600, // 51
			MinTAPhA_3600, // 52
			MinTAPhB_3600, // 53
			MinTAPhC_3600, // 54
			MinTAAvg_3600, // 55
			MinTKw_3600, // 56
			MinTKVa_3600, // 57
			MinTKVar_3600, // 58
			MinTKwD_3600, // 59
			MinTPF_3600, // 60
			MinTFreq_3600, // 61
			MaxVPhA_3600, // 62 max
			MaxVPhB_3600, // 63
			MaxVPhC_3600, // 64
			MaxVAvg_3600, // 65
			MaxAPhA_3600, // 66
			MaxAPhB_3600, // 67
			MaxAPhC_3600, // 68
			MaxAAvg_3600, // 69
			MaxKw_3600, // 70
			MaxKVa_3600, // 71
			MaxKVar_3600, // 72
			MaxKwD_3600, // 73
			MaxPF_3600, // 74
			MaxFreq_3600, // 75
			
			MaxTVPhA_3600, // 76 max time
			MaxTVPhB_3600, // 77
			MaxTVPhC_3600, // 78
			MaxTVAvg_3600, // 79
			MaxTAPhA_3600, // 80
			MaxTAPhB_3600, // 81
			MaxTAPhC_3600, // 82
			MaxTAAvg_3600, // 83
			MaxTKw_3600, // 84
			MaxTKVa_3600, // 85
			MaxTKVar_3600, // 86
			MaxTKwD_3600, // 87
			MaxTPF_3600, // 88
			MaxTFreq_3600, // 89
			CmdResetMM_3600, // 90 Command Reset Min Max
			CmdClearKwHr_3600, // 91 Command Clear Kw Hr 
			CmdClearKVarHr_3600, // 92 Command Clear KVar Hr 
			CmdClearDiscrete_3600, // 93, Command Clear Discrete 1
			Relay1Op_3600, // 94 Control and Set Initial Relay state to Open 
			Relay1Rel_3600, // 95 Control and Set Initial Relay state to Released
			Comm_3600, // 96 Communications status
			CommF_3600, // 97 Communications status with filter
			/// <summary>
			/// Aliases that repeat the values 96 and 97; InitStaticRegInfo uses these names for the
			/// two communication-status registers.
			/// </summary>
			Comm = 96,
			CommF = 97,

			/// <summary>
			/// Set explicitly to 98 because the aliases above would otherwise confuse the count;
			/// every register loop and list size depends on it matching the number of distinct
			/// slots.
			/// </summary>
			NumRegs = 98
		}
		
		/// <summary>
		/// Shared by all 3600 devices in the process; a device that renames a register gets its own
		/// RegisterInfo built from the shared entry rather than changing this one.
		/// </summary>
		public static RegInfoList RegInfos;
		/// <summary>
		/// Built once per process by InitRegPktInfo, which returns early when it is already set.
		/// </summary>
		public static RegPktInfoList RegPktInfos;
		/// <summary>
		/// Holds the message type and length of each PktEnum packet; Poll uses them for outgoing
		/// headers and Receive matches replies against MsgT.
		/// </summary>
		public static PktInfoList PktInfos;

		
		/// <summary>
		/// Fills a slot only when it is still empty, so the repeated calls from every constructor,
		/// DBRegAdd and DBRegCheck keep the first entry. Size is the byte count Receive copies from
		/// a reply and Poll copies into a write buffer; the command registers pass 0.
		/// </summary>
		public static void InitStaticReg(string Name,string DDEName, int R, UInt16 Size, UInt16 Type, RegCategories Cat)
		{
			if(RegInfos[R] == null) 
			{
				RegisterInfo Ri = new RegisterInfo(Name,DDEName, Size, Type, Cat);
				RegInfos[R] = Ri;
			}
		}
		/// <summary>
		/// Creates this device's Register around the shared RegisterInfo for slot R and records the
		/// index on it, so later code can get back from a Register to its table row.
		/// </summary>
		public void InitReg(int R)
		{
			Register Reg = new Register(RegInfos[R],this);
			Regs[R] = Reg;
			Reg.RegID = R;
		}
		/// <summary>
		/// Static so the database helpers can build the register table without a device. Errors are
		/// written to the Application event log instead of being thrown, and the loop at the end
		/// reports the first slot left empty.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			int N = (int)RegEnum.NumRegs;
			try
			{
                // Created only on the first call; later calls reuse the list, and InitStaticReg
                // then skips every slot already filled.
                if (RegInfos == null)
                {
                    RegInfos = new RegInfoList(N);
                }
                InitStaticReg("Amps Phase A", "APhA", (int)RegEnum.APhA_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B", "APhB", (int)RegEnum.APhB_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C", "APhC", (int)RegEnum.APhC_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Average", "AAvg", (int)RegEnum.AAvg_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase A", "VPhA", (int)RegEnum.VPhA_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase B", "VPhB", (int)RegEnum.VPhB_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C", "VPhC", (int)RegEnum.VPhC_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Average", "VAvg", (int)RegEnum.VAvg_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("kW Total", "Kw", (int)RegEnum.Kw_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Total", "KVa", (int)RegEnum.KVa_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Total", "KVar", (int)RegEnum.KVar_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_REALTIME);
                InitStaticReg("kW Demand", "KwD", (int)RegEnum.KwD_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_REALTIME);
                // Power factor is a single byte that Sprintf decodes into a lead or lag reading;
                // Freq is two bytes in tenths.
                InitStaticReg("Power Factor", "PF", (int)RegEnum.PF_3600, 1, (UInt16)DataTypes.TFloatPF_3600, RegCategories.REG_REALTIME);
                InitStaticReg("Frequency", "Freq", (int)RegEnum.Freq_3600, 2, (UInt16)DataTypes.TFloatFreq_3600, RegCategories.REG_REALTIME);
                // The two energy counters are four bytes each and are printed as two halves by the
                // TInt4B_3600 formatting case.
                InitStaticReg("kWh", "KwHr", (int)RegEnum.KwHr_3600, 4, (UInt16)DataTypes.TInt4B_3600, RegCategories.REG_REALTIME);
                InitStaticReg("kvarh", "KVarHr", (int)RegEnum.KVarHr_3600, 4, (UInt16)DataTypes.TInt4B_3600, RegCategories.REG_REALTIME);

                // Binary status registers carry a two-entry value-to-text map. Receive reduces the
                // raw status byte to 0 or 1 for each of these, so the StrValues 1 and 0 line up
                // with the decoded value.
                InitStaticReg("Relay Output", "RelayStat", (int)RegEnum.Relay1Stat_3600, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Relay1Stat_3600].NumStrings = 2;
                RegInfos[(int)RegEnum.Relay1Stat_3600].Strings = new string[2];
                RegInfos[(int)RegEnum.Relay1Stat_3600].StrValues = new int[2];
                RegInfos[(int)RegEnum.Relay1Stat_3600].Strings[0] = "Operated";
                RegInfos[(int)RegEnum.Relay1Stat_3600].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Relay1Stat_3600].Strings[1] = "Released";
                RegInfos[(int)RegEnum.Relay1Stat_3600].StrValues[1] = 0;

                InitStaticReg("Discrete Input 1", "Discrete1", (int)RegEnum.Discrete1_3600, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Discrete1_3600].NumStrings = 2;
                RegInfos[(int)RegEnum.Discrete1_3600].Strings = new string[2];
                RegInfos[(int)RegEnum.Discrete1_3600].StrValues = new int[2];
                RegInfos[(int)RegEnum.Discrete1_3600].Strings[0] = "On";
                RegInfos[(int)RegEnum.Discrete1_3600].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Discrete1_3600].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Discrete1_3600].StrValues[1] = 0;

                InitStaticReg("Discrete Input 2", "Discrete2", (int)RegEnum.Discrete2_3600, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Discrete2_3600].NumStrings = 2;
                RegInfos[(int)RegEnum.Discrete2_3600].Strings = new string[2];
                RegInfos[(int)RegEnum.Discrete2_3600].StrValues = new int[2];
                RegInfos[(int)RegEnum.Discrete2_3600].Strings[0] = "On";
                RegInfos[(int)RegEnum.Discrete2_3600].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Discrete2_3600].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Discrete2_3600].StrValues[1] = 0;

                InitStaticReg("Discrete Input 3", "Discrete3", (int)RegEnum.Discrete3_3600, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Discrete3_3600].NumStrings = 2;
                RegInfos[(int)RegEnum.Discrete3_3600].Strings = new string[2];
                RegInfos[(int)RegEnum.Discrete3_3600].StrValues = new int[2];
                RegInfos[(int)RegEnum.Discrete3_3600].Strings[0] = "On";
                RegInfos[(int)RegEnum.Discrete3_3600].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Discrete3_3600].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Discrete3_3600].StrValues[1] = 0;

                InitStaticReg("Discrete Input 4", "Discrete4", (int)RegEnum.Discrete4_3600, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Discrete4_3600].NumStrings = 2;
                RegInfos[(int)RegEnum.Discrete4_3600].Strings = new string[2];
                RegInfos[(int)RegEnum.Discrete4_3600].StrValues = new int[2];
                RegInfos[(int)RegEnum.Discrete4_3600].Strings[0] = "On";
                RegInfos[(int)RegEnum.Discrete4_3600].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Discrete4_3600].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Discrete4_3600].StrValues[1] = 0;

                // Read from byte 40 of the realtime reply; DiscreteCount below comes from byte 44
                // of the same reply.
                InitStaticReg("Min/Max Status", "NewMinMax", (int)RegEnum.NewMinMax_3600, 1, (UInt16)DataTypes.Other, RegCategories.REG_STATUS);
                InitStaticReg("Discrete 1 Count", "DiscreteCount", (int)RegEnum.DiscreteCount_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                // Setup registers 23 to 29 are read from the setup reply and written through the
                // WriteSetup, SetBaud or SetAddr packets, as laid out in InitRegPktInfo.
                InitStaticReg("Volt Scale", "VScale", (int)RegEnum.VScale_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Volt Mode", "VMode", (int)RegEnum.VMode_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Amp Scale", "AScale", (int)RegEnum.AScale_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Demand Period Length", "DemPerLen", (int)RegEnum.DemPerLen_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Number of Demand Periods", "NumDemPer", (int)RegEnum.NumDemPer_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Baud Rate", "Baud", (int)RegEnum.Baud_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Address", "Addr", (int)RegEnum.Addr_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_CONFIG);
                // Day is two bytes, Hour, Minute and Second one byte each, matching the
                // realtime-reply offsets 48, 50, 51 and 52; they are written through SetTimeDate,
                // which Poll fills from the PC clock rather than from these registers.
                InitStaticReg("Day", "Day", (int)RegEnum.Day_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Hour", "Hour", (int)RegEnum.Hour_3600, 1, (UInt16)DataTypes.UChar, RegCategories.REG_REALTIME);
                InitStaticReg("Minute", "Minute", (int)RegEnum.Minute_3600, 1, (UInt16)DataTypes.UChar, RegCategories.REG_REALTIME);
                InitStaticReg("Second", "Second", (int)RegEnum.Second_3600, 1, (UInt16)DataTypes.UChar, RegCategories.REG_REALTIME);

                // Minimum and maximum values, and their time stamps below, are all read from the
                // RTMMWOReset_3600 reply; none of them has a packet to write.
                InitStaticReg("Minimum Volt PhA", "MinVPhA", (int)RegEnum.MinVPhA_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt PhB", "MinVPhB", (int)RegEnum.MinVPhB_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt PhC", "MinVPhC", (int)RegEnum.MinVPhC_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt Avg", "MinVAvg", (int)RegEnum.MinVAvg_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp PhA", "MinAPhA", (int)RegEnum.MinAPhA_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp PhB", "MinAPhB", (int)RegEnum.MinAPhB_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp PhC", "MinAPhC", (int)RegEnum.MinAPhC_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp Avg", "MinAAvg", (int)RegEnum.MinAAvg_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kW", "MinKw", (int)RegEnum.MinKw_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kVA", "MinKVA", (int)RegEnum.MinKVa_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar", "MinKVar", (int)RegEnum.MinKVar_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kW Demand", "MinKwD", (int)RegEnum.MinKwD_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Power Factor", "MinPF", (int)RegEnum.MinPF_3600, 1, (UInt16)DataTypes.TFloatPF_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Frequency", "MinFreq", (int)RegEnum.MinFreq_3600, 2, (UInt16)DataTypes.TFloatFreq_3600, RegCategories.REG_MINMAX);

                // Time stamps are four bytes each, but the TimeStamp_3600 formatting case only
                // shows the first two.
                InitStaticReg("Minimum Volt PhA Time", "MinTVPhA", (int)RegEnum.MinTVPhA_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt PhB Time", "MinTVPhB", (int)RegEnum.MinTVPhB_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt PhC Time", "MinTVPhC", (int)RegEnum.MinTVPhC_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volt Avg Time", "MinTVAvg", (int)RegEnum.MinTVAvg_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp PhA Time", "MinTAPhA", (int)RegEnum.MinTAPhA_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp PhB Time", "MinTAPhB", (int)RegEnum.MinTAPhB_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp PhC Time", "MinTAPhC", (int)RegEnum.MinTAPhC_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amp Avg Time", "MinTAAvg", (int)RegEnum.MinTAAvg_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kW Time", "MinTKw", (int)RegEnum.MinTKw_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kVA Time", "MinTKVa", (int)RegEnum.MinTKVa_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kvar Time", "MinTKVar", (int)RegEnum.MinTKVar_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum kW Dmd Time", "MinTKwD", (int)RegEnum.MinTKwD_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Power Factor Time", "MinTPF", (int)RegEnum.MinTPF_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Frequency Time", "MinTFreq", (int)RegEnum.MinTFreq_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Volt PhA", "MaxVPhA", (int)RegEnum.MaxVPhA_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt PhB", "MaxVPhB", (int)RegEnum.MaxVPhB_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt PhC", "MaxVPhC", (int)RegEnum.MaxVPhC_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt Avg", "MaxVAvg", (int)RegEnum.MaxVAvg_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp PhA", "MaxAPhA", (int)RegEnum.MaxAPhA_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp PhB", "MaxAPhB", (int)RegEnum.MaxAPhB_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp PhC", "MaxAPhC", (int)RegEnum.MaxAPhC_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp Avg", "MaxAAvg", (int)RegEnum.MaxAAvg_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kW", "MaxKw", (int)RegEnum.MaxKw_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kVA", "MaxKVa", (int)RegEnum.MaxKVa_3600, 2, (UInt16)DataTypes.UShort, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar", "MaxKVar", (int)RegEnum.MaxKVar_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kW Dmd", "MaxKwD", (int)RegEnum.MaxKwD_3600, 2, (UInt16)DataTypes.Short, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Power Factor", "MaxPF", (int)RegEnum.MaxPF_3600, 1, (UInt16)DataTypes.TFloatPF_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Frequency", "MaxFreq", (int)RegEnum.MaxFreq_3600, 2, (UInt16)DataTypes.TFloatFreq_3600, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Volt PhA Time", "MaxTVPhA", (int)RegEnum.MaxTVPhA_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt PhB Time", "MaxTVPhB", (int)RegEnum.MaxTVPhB_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt PhC Time", "MaxTVPhC", (int)RegEnum.MaxTVPhC_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volt Avg Time", "MaxTVAvg", (int)RegEnum.MaxTVAvg_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp PhA Time", "MaxTAPhA", (int)RegEnum.MaxTAPhA_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp PhB Time", "MaxTAPhB", (int)RegEnum.MaxTAPhB_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp PhC Time", "MaxTAPhC", (int)RegEnum.MaxTAPhC_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amp Avg Time", "MaxTAAvg", (int)RegEnum.MaxTAAvg_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kW Time", "MaxTKw", (int)RegEnum.MaxTKw_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kVA Time", "MaxTKVa", (int)RegEnum.MaxTKVa_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kvar Time", "MaxTKVar", (int)RegEnum.MaxTKVar_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum kW Dmd Time", "MaxTKwD", (int)RegEnum.MaxTKwD_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Power Factor Time", "MaxTPF", (int)RegEnum.MaxTPF_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Frequency Time", "MaxTFreq", (int)RegEnum.MaxTFreq_3600, 4, (UInt16)DataTypes.TimeStamp_3600, RegCategories.REG_MINMAX);

                // Command registers have size 0 and hold no data; Poll acts only on their
                // SetRequest flag, mapping each to its own packet.
                InitStaticReg("Reset Min/Max", "CmdResetMM", (int)RegEnum.CmdResetMM_3600, 0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Clear kWh", "CmdClearKwHr", (int)RegEnum.CmdClearKwHr_3600, 0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Clear kvarh", "CmdClearKVarHr", (int)RegEnum.CmdClearKVarHr_3600, 0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Clear Discrete", "CmdClearDiscrete", (int)RegEnum.CmdClearDiscrete_3600, 0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Open Relay", "RelayOp", (int)RegEnum.Relay1Op_3600, 0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Close Relay", "RelayRel", (int)RegEnum.Relay1Rel_3600, 0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);

                // Communication-status registers have no packet in RegPktInfos, so nothing in this
                // class fills them from a reply.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm, 1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Comm].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm].BitMasks = new UInt16[2];
                RegInfos[(int)RegEnum.Comm].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm].BitMasks[0] = 0x00FF;
                RegInfos[(int)RegEnum.Comm].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm].BitMasks[1] = 0x00FF;

                // Same two-state map as Comm, but typed TFilter instead of TDiscrete.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF, 1, (UInt16)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF].BitMasks = new UInt16[2];
                RegInfos[(int)RegEnum.CommF].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF].BitMasks[0] = 0x00FF;
                RegInfos[(int)RegEnum.CommF].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF].BitMasks[1] = 0x00FF;
            }
			catch (Exception ex)
			{
				// A failed registration stops the remaining entries, but nothing is thrown to the
				// caller; the slot check below then reports where the table stops.
				EventLog eventLog = new EventLog("Application");
				eventLog.Source = "Access Energy Manager DDI";
				eventLog.WriteEntry ("Error in InitStaticRegInfo. "  + ex.Message , EventLogEntryType.Error);
				eventLog.Dispose();
			}
			// Runs even after an exception, so a partly built table is logged with the index of
			// its first empty slot and the method returns at that point.
			for(int R = 0; R < N; R++) 
			{
				if(RegInfos[R] == null) 
				{
					EventLog eventLog = new EventLog("Application");
					eventLog.Source = "Access Energy Manager DDI";
					eventLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + R , EventLogEntryType.Error);
					eventLog.Dispose();
					return;
				}
			}
		}
		/// <summary>
		/// Builds this device's registers in three steps: shared table, nameable flags and
		/// per-register objects, then custom names, scales and offsets from the database. The
		/// database steps run only when UseAEM_DB is true.
		/// </summary>
		private void InitRegInfo()
		{
			try
			{
				InitStaticRegInfo();
				Registers registers = null;
				ClientSecPerms CSP = null;
				if (UseAEM_DB == true)
				{
					CSP = new ClientSecPerms();
					registers = new Registers();
					// mark nameable registers
					SqlDataReader NameableListReader = registers.GetNameableRegisterList(CSP, DevID);
					try
					{
					// Column 0 is the register index; an index of 98 or above would throw and land
					// in the catch below.
					while (NameableListReader.Read())
					{
						int RegID = NameableListReader.GetInt32(0);
						RegInfos [RegID].Nameable = true;
					}
					}
					finally
					{
						NameableListReader.Close();
					}
				}
				// Registers must exist before the custom step below, which writes into Regs by
				// index.
				for (int N = 0 ; N < NumRegs ; N++) 
				{
					InitReg (N);
				}
				if (UseAEM_DB == true)
				{
					// Assign custom names, scaling, and offsets.
					SqlDataReader customListReader = registers.GetCustomRegisterList(CSP, DevID);
					try
					{
					while (customListReader.Read())
					{
						// Columns 0 to 3 are index, name, scale and offset. The name goes onto a
						// new RegisterInfo built from the shared one, so the rename stays with
						// this device while Scale and Offset go onto its Register.
						int RegID = customListReader.GetInt32(0);
						string Name = customListReader.GetString(1);
						float Scale = customListReader.GetFloat(2);
						float Offset = customListReader.GetFloat(3);
						RegisterInfo ri = new RegisterInfo(RegInfos[RegID]);
						ri.Name = Name;  // Custom name
						this.Regs[RegID].Info = ri;
						Regs[RegID].Scale = Scale;
						Regs[RegID].Offset = Offset;
					}
					}
					finally
					{
						customListReader.Close();
					}
				}
			}
			catch (Exception ex)
			{
				// After any failure, fills every Regs slot that is still null so that Poll and
				// Receive, which index all NumRegs entries without null checks, can still run.
				this.LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. "  + ex.Message , EventLogEntryType.Error);
				for (int N = 0 ; N < NumRegs ; N++) 
				{
					if (Regs[N] == null)
					{
						InitReg (N);
					}
				}
			}
		}
		/// <summary>
		/// Maps each register to a packet and byte offset for reading and for writing. Judging by
		/// how Poll and Receive use the entries, each one reads as set packet, set offset, get
		/// packet, get offset, with -1 meaning none.
		/// </summary>
		private void InitRegPktInfo()
		{
			try
			{
				// Shared table, built only once per process.
				if(RegPktInfos != null) 
				{
					return;
				}
				// Registers 0 to 22 are read only, from the ReqRT_3600 reply at the byte offset
				// given; for example volts phase A is at 4 and amps phase A at 12, and kW (8) sits
				// at 22 after kVA at 20.
				RegPktInfos = new RegPktInfoList((int)RegEnum.NumRegs);
				// new-old
				RegPktInfos[0] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 12 );
				RegPktInfos[1] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 14 );
				RegPktInfos[2] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 16 );
				RegPktInfos[3] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 18 );
				RegPktInfos[4] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 04 );
				RegPktInfos[5] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 06 );
				RegPktInfos[6] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 08 );
				RegPktInfos[7] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 10 );
				RegPktInfos[8] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 22 );
				RegPktInfos[9] = new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 20 );
				RegPktInfos[10]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 24 );
				RegPktInfos[11]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 26 );
				RegPktInfos[12]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 28 );
				RegPktInfos[13]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 30 );
				RegPktInfos[14]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 32 );
				RegPktInfos[15]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 36 );
				// Registers 16 to 20 all copy the same byte 42; Receive then masks a different bit
				// for each of them.
				RegPktInfos[16]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 42 );
				RegPktInfos[17]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 42 );
				RegPktInfos[18]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 42 );
				RegPktInfos[19]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 42 );
				RegPktInfos[20]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 42 );
				RegPktInfos[21]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 40 );
				RegPktInfos[22]= new RegPktInfo(-1,(short) 0, (short)PktEnum.ReqRT_3600 , 44 );
				// new-new
				RegPktInfos[23]= new RegPktInfo( 1,(short) 0, (short)PktEnum.ReqSetup_3600 , 4 );
				// Registers 23 to 27 are written through packet 1, WriteSetup_3600, at offsets 0,
				// 2, 4, 6 and 8. These sit four bytes before where the ReqSetup_3600 reply holds
				// the same values (4 to 12), and Receive relies on this pairing when it merges a
				// write.
				RegPktInfos[24]= new RegPktInfo( 1,(short) 2, (short)PktEnum.ReqSetup_3600 , 6 );
				RegPktInfos[25]= new RegPktInfo( 1,(short) 4, (short)PktEnum.ReqSetup_3600 , 8 );
				RegPktInfos[26]= new RegPktInfo( 1,(short) 6, (short)PktEnum.ReqSetup_3600 , 10 );
				RegPktInfos[27]= new RegPktInfo( 1,(short) 8, (short)PktEnum.ReqSetup_3600 , 12 );
				// Baud goes out in packet 2, SetBaud_3600, at offset 0; the address entry after it
				// uses packet 3 and is read from offset 0 of the setup reply.
				RegPktInfos[28]= new RegPktInfo( 2,(short) 0, (short)PktEnum.ReqSetup_3600 , 14 );
				RegPktInfos[29]= new RegPktInfo( 3,(short) 0, (short)PktEnum.ReqSetup_3600 , 0 );	// note different packet base
				// The clock registers name packet 4, SetTimeDate_3600, as their set packet, so a
				// set request on them triggers a clock push from the PC time in Poll.
				RegPktInfos[30]= new RegPktInfo( 4,(short) 0, (short)PktEnum.ReqRT_3600 , 48 );
				RegPktInfos[31]= new RegPktInfo( 4,(short) 2, (short)PktEnum.ReqRT_3600 , 50 );
				RegPktInfos[32]= new RegPktInfo( 4,(short) 4, (short)PktEnum.ReqRT_3600 , 51 );
				RegPktInfos[33]= new RegPktInfo( 4,(short) 6, (short)PktEnum.ReqRT_3600 , 52 );
				// new-old
				RegPktInfos[34]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 40 );	//MinRT
				// Min/max registers 34 to 89 step through the RTMMWOReset_3600 reply two bytes
				// apart from 40 to 150, except that each kW/kVA pair is swapped (for example 42
				// reads 58 and 43 reads 56), matching the realtime layout.
				RegPktInfos[35]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 42 );
				RegPktInfos[36]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 44 );
				RegPktInfos[37]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 46 );
				RegPktInfos[38]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 48 );
				RegPktInfos[39]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 50 );
				RegPktInfos[40]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 52 );
				RegPktInfos[41]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 54 );
				RegPktInfos[42]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 58 );
				RegPktInfos[43]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 56 );
				RegPktInfos[44]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 60 );
				RegPktInfos[45]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 62 );
				RegPktInfos[46]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 64 );
				RegPktInfos[47]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 66 );
				RegPktInfos[48]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 68 );
				RegPktInfos[49]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 70 );
				RegPktInfos[50]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 72 );
				RegPktInfos[51]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 74 );
				RegPktInfos[52]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 76 );
				RegPktInfos[53]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 78 );
				RegPktInfos[54]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 80 );
				RegPktInfos[55]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 82 );
				RegPktInfos[56]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 86 );
				RegPktInfos[57]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 84 );
				RegPktInfos[58]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 88 );
				RegPktInfos[59]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 90 );
				RegPktInfos[60]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 92 );
				RegPktInfos[61]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 94 );
				RegPktInfos[62]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 96 );
				RegPktInfos[63]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 98 );
				RegPktInfos[64]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 100 );
				RegPktInfos[65]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 102 );
				RegPktInfos[66]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 104 );
				RegPktInfos[67]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 106 );
				RegPktInfos[68]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 108 );
				RegPktInfos[69]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 110 );
				RegPktInfos[70]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 114 );
				RegPktInfos[71]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 112 );
				RegPktInfos[72]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 116 );
				RegPktInfos[73]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 118 );
				RegPktInfos[74]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 120 );
				RegPktInfos[75]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 122 );
				RegPktInfos[76]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 124 );
				RegPktInfos[77]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 126 );
				RegPktInfos[78]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 128 );
				RegPktInfos[79]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 130 );
				RegPktInfos[80]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 132 );
				RegPktInfos[81]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 134 );
				RegPktInfos[82]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 136 );
				RegPktInfos[83]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 138 );
				RegPktInfos[84]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 142 );
				RegPktInfos[85]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 140 );
				RegPktInfos[86]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 144 );
				RegPktInfos[87]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 146 );
				RegPktInfos[88]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 148 );
				RegPktInfos[89]= new RegPktInfo(-1,(short) 0, (short)PktEnum.RTMMWOReset_3600 , 150 );
				// Command registers 90 to 95 only name a set packet (6, 7, 8 and 11) and no get
				// packet, so a request sends a packet and never waits for data; 93, 94 and 95
				// share Control_3600.
				RegPktInfos[90]= new RegPktInfo( 6,0, -1, -1 );
				RegPktInfos[91]= new RegPktInfo( 7,0, -1, -1 );
				RegPktInfos[92]= new RegPktInfo( 8,0, -1, -1 );
				RegPktInfos[93]= new RegPktInfo(11,0, -1, -1 );
				RegPktInfos[94]= new RegPktInfo(11,0, -1, -1 );
				RegPktInfos[95]= new RegPktInfo(11,0, -1, -1 );
				// The two communication registers have no packet in either direction.
				RegPktInfos[96]= new RegPktInfo(-1,0, -1, 0 );
				RegPktInfos[97]= new RegPktInfo(-1,0, -1, 0 );
				// Logs the first unfilled slot and stops; the table stays in place, so later
				// constructors will not retry.
				for(int N = 0; N < NumRegs; N++) 
				{
					if(RegPktInfos[N] == null) 
					{
						LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + N , EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception ex)
			{
				this.LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. "  + ex.Message , EventLogEntryType.Error);
			}
		}
		/// <summary>
		/// PktInfos is rebuilt on every call, while Pkts is this device's list of Send flags. Each
		/// slot gets a fresh Packet, so a new device starts with no packets pending.
		/// </summary>
		private void InitPktInfo()
		{
			try
			{
				if(PktInfos == null) 
				{
					PktInfos = new PktInfoList((int)PktEnum.NumPkts);
				}
				if(Pkts == null) 
				{
					Pkts = new PacketList((int)PktEnum.NumPkts);
				}
				// Each PktInfo pairs a message type with a length; Receive takes the first
				// PktInfos entry whose MsgT equals the reply's, so two packets with the same type
				// would resolve to the lower index.
				PktInfos[(int)PktEnum.ReqSetup_3600]	    = new PktInfo(0x83,0x00);
				PktInfos[(int)PktEnum.WriteSetup_3600]	    = new PktInfo(0x85,0x0a);
				PktInfos[(int)PktEnum.SetBaud_3600]			= new PktInfo(0x8a,0x02);
				PktInfos[(int)PktEnum.SetAddr_3600]			= new PktInfo(0xee,0x04);
				PktInfos[(int)PktEnum.SetTimeDate_3600]		= new PktInfo(0xbc,0x0a);
				PktInfos[(int)PktEnum.RTMMWOReset_3600]		= new PktInfo(0xcc,0x00);
				PktInfos[(int)PktEnum.RTMMWReset_3600]		= new PktInfo(0xd9,0x00);
				PktInfos[(int)PktEnum.ClearKwHr_3600]		= new PktInfo(0xb6,0x00);
				PktInfos[(int)PktEnum.ClearKVarHr_3600]		= new PktInfo(0xcf,0x00);
				PktInfos[(int)PktEnum.ReqStatus_3600]		= new PktInfo(0xa1,0x00);
				PktInfos[(int)PktEnum.ReqRT_3600]			= new PktInfo(0xec,0x00);
				PktInfos[(int)PktEnum.Control_3600]			= new PktInfo(0x6d,0x02);
				// Creates the Packet for slot N before checking its PktInfo, so on an early
				// return, slots after N are left unset.
				for(int N = 0; N < NumPkts; N++) 
				{
					Pkts[N] = new Packet();
					if(PktInfos[N] == null) 
					{
						LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + N , EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception ex)
			{
				this.LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. "  + ex.Message , EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// NumRegs, NumPkts and Regs must be set before the Init calls, which loop over NumRegs and
		/// write into Regs; InitRegInfo must also run before anything reads a Register.
		/// </summary>
		public DDI3600(  Port Por , int  A, string N, int DevID,  bool UseDB) : base( Por ,  A,  N, DeviceTypes.SEA_3600,  DevID,  UseDB)
		{
			TypeName = "3600";
			// All packets for this device go through this protocol object on the given port.
			S = new SBEProtocol( Por );
			NumRegs = (int)RegEnum.NumRegs;
			NumPkts = (int)PktEnum.NumPkts;
			Regs = new RegisterList( NumRegs );
			InitRegInfo();
			InitRegPktInfo();
			InitPktInfo();
			// Poll passes this delegate with every SendPacket, which is how replies reach Receive.
			LCB = new LLICallback(Receive);
		}
    
		/// <summary>
		/// Formats the raw bytes of a register; types not handled here go to the base class.
		/// </summary>
		public override void Sprintf(Register R, out string Buf)
		{
			switch(R.Info.Type) 
			{
				case (UInt16)DataTypes.TFloatPF_3600:
					// Byte 100 (0x64) prints as "100". Above 127 the byte is treated as negative
					// and printed as Lead, so 246 prints "Lead 10"; otherwise it prints as Lag, so
					// 90 prints "Lag 90".
					if(R.Value[0] == 0x64) 
					{
						Buf = "100";
						return;
					}
					// make signed
					if(R.Value[0] > 127) 
					{
						Buf = string.Format("Lead {0}",256 - R.Value[0]);
					}
					else
					{
						Buf = string.Format("Lag {0}",R.Value[0]);
					}
					return;
				case (UInt16)DataTypes.TFloatFreq_3600:
					// The value is held in tenths: 600 prints "60.0".
					Buf = string.Format("{0:F1}",((double)R.shortValue())/10.0);
					return;
				case (UInt16)DataTypes.TimeStamp_3600:
					// Prints the first two bytes as two-digit fields: bytes 10 and 11 print
					// "10:11".
					Buf = string.Format("{0:D2}:{1:D2}",R.Value[0],R.Value[1]);
					return;
				case (UInt16)DataTypes.TInt4B_3600:
					// When R.shortValue(2) is non-zero it is printed before R.shortValue() padded
					// to four digits, so 2 and 5 print "20005"; otherwise only shortValue() is
					// printed, e.g. "5".
					if(R.shortValue(2) != 0)
						Buf = string.Format("{0}{1:D4}",R.shortValue(2),R.shortValue());
					else
						Buf = string.Format("{0}",R.shortValue());
					return;
				default:
					base.Sprintf(R, out Buf);
					return;
			}
		}
		/// <summary>
		/// Formats an already converted double V for a register; the TFloatPF_3600 sign rule here
		/// is the reverse of the one in Sprintf.
		/// </summary>
		public override void SprintfdValue(Register R, double  V, out string Buf)
		{
			switch(R.Info.Type) 
			{
				case (UInt16)DataTypes.TFloatPF_3600:
					// Exactly 100 prints "100"; -12 prints "Lag 12"; 8 prints "Lead 8", with no
					// decimals.
					if(V == 100)
					{
						Buf = "100";
					}
					else if(V < 0.0)
					{
						Buf = string.Format("Lag {0:F0}",-V);
					}
					else
					{
						Buf = string.Format("Lead {0:F0}",V);
					}
					return;
				case (UInt16)DataTypes.TFloatFreq_3600:
					Buf = string.Format("{0:F1}",V);
					return;
				case (UInt16)DataTypes.TimeStamp_3600:
					// Splits V into its low and high bytes: 2826 gives 2826 % 256 = 10 and 2826 /
					// 256 = 11, printing "10:11".
					UInt16	a = (UInt16)V;
					Buf = string.Format("{0:D2}:{1:D2}",a%256,a/256);
					return;
				case (UInt16)DataTypes.TInt4B_3600:
					// Splits V at 65536: 131077 gives 2 and 5, printing "20005"; unlike Sprintf,
					// the high part is always printed, so 5 prints "00005".
					UInt32	b = (UInt32)V;
					Buf = string.Format("{0}{1:D4}",b/65536,b%65536);
					return;
				default:
					base.SprintfdValue(R,V, out Buf);
					return;
			}
		}
		/// <summary>
		/// Has no 3600-specific case; it is kept as the place to add one, and every type currently
		/// uses the base conversion.
		/// </summary>
		public override double  dValue(Register R)
		{
			switch(R.Info.Type) 
			{
				default:
					return base.dValue(R);
			}
		}
		/// <summary>
		/// Like dValue, every type currently goes to the base setter.
		/// </summary>
		public override void Setd(Register R, double  V)
		{
			switch(R.Info.Type) 
			{
				default:
					base.Setd(R, V);
					return;
			}
		}
		/// <summary>
		/// Renames and rescales one register for this device on a new RegisterInfo built from the
		/// shared one, then stores the same values in the database when UseAEM_DB is set. Scale and
		/// Offset are narrowed to float in both places.
		/// </summary>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			RegisterInfo ri = new RegisterInfo(RegInfos[RegID]);
			ri.Name = Name;  
			this.Regs[RegID].Info = ri;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			if (UseAEM_DB == true)
			{
				Registers registers = new Registers();
				registers.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}
		/// <summary>
		/// Sends one batch of requests. The first loop turns pending register requests into packet
		/// Send flags, and the second builds and sends each flagged packet. Packets that expect a
		/// reply keep their flag until Receive clears it, so an unanswered request is repeated on
		/// the next Poll.
		/// </summary>
		public override void Poll()
		{
			this.LogWriteEntry(LogLevel.DEBUG ,"Poll ()" , EventLogEntryType.Information);

			try
			{ 
				// One Now value is used for both the hourly check and the time packet, so
				// LastTimeSetTick matches the values that were sent.
				DateTime Now = DateTime.Now;
				DateTime LastTimeSent = new DateTime(this.LastTimeSetTick);
				// Re-flags the clock packet once more than an hour has passed since
				// LastTimeSetTick.
				if (LastTimeSent.AddHours(1.0) < Now)
				{
					// it has been more than 1 hour since last time set, so resend it.
					Pkts[(int)PktEnum.SetTimeDate_3600].Send = true;
				}

				// First mark all packets that are needed
				for(int R = 0; R < NumRegs ; R++)
				{
					// A register whose set or get packet is -1 is skipped by the range checks, so
					// command and status registers without a packet never flag anything.
					if(Regs[R].SetRequest && RegPktInfos[R].SetPkt >= 0 && RegPktInfos[R].SetPkt < NumPkts) 
					{
						Pkts[RegPktInfos[R].SetPkt].Send = true;
					}
					// A register with ContinGet above zero is requested on every Poll even after
					// its GetRequest has been cleared.
					if ((Regs[R].GetRequest || Regs[R].ContinGet > 0)) 
					{
						if(RegPktInfos[R].GetPkt >= 0 && RegPktInfos[R].GetPkt < NumPkts) 
						{
							Pkts[RegPktInfos[R].GetPkt].Send = true;
						}
					}
				}
				// form and send packets needed
				for(int p = 0; p < NumPkts ; p++)
				{
					// Packets are sent in PktEnum order; each send passes TxPkt twice as user
					// data, and Receive gets it back as P1 and P2.
					if(Pkts[p].Send) 
					{
						SBEPacket TxPkt;
						TxPkt = new SBEPacket();
						TxPkt.Data = new byte[255];
						TxPkt.DevT = 253;
						TxPkt.MsgT = PktInfos[p].MsgT;
						TxPkt.Len = PktInfos[p].Len;
						TxPkt.Addr = (ushort)Address;
						TxPkt.Name = Name;
						TxPkt.DeviceType = DeviceTypes.SEA_3600;
						// This first switch fills packet-specific data, clears the register
						// requests that the packet satisfies, and marks fire-and-forget packets
						// with Response false and their Send flag cleared.
						switch(p)
						{
							// The reset request is cleared here, but the packet keeps Send set and
							// expects a reply; Receive clears its flag when the reply arrives.
							case (int)PktEnum.RTMMWReset_3600:
								Regs[(int)RegEnum.CmdResetMM_3600].SetRequest = false;
								break;
							case (int)PktEnum.ClearKwHr_3600:
								Pkts[p].Send = false; Regs[(int)RegEnum.CmdClearKwHr_3600].SetRequest = false;
								TxPkt.Response = false;
								break;
							case (int)PktEnum.ClearKVarHr_3600:
								Pkts[p].Send = false; Regs[(int)RegEnum.CmdClearKVarHr_3600].SetRequest = false;
								TxPkt.Response = false;
								break;
							// Only one control action is sent per Poll, in the order clear
							// discrete, operate relay, release relay. Any others keep their
							// SetRequest, so the first loop flags Control again on the next Poll.
							case (int)PktEnum.Control_3600:
								if(Regs[(int)RegEnum.CmdClearDiscrete_3600].SetRequest) 
								{
									TxPkt.Data[0] = 0x01; TxPkt.Data[1] = 0x01;Regs[(int)RegEnum.CmdClearDiscrete_3600].SetRequest = false;
								}
								else if(Regs[(int)RegEnum.Relay1Op_3600].SetRequest) 
								{
									TxPkt.Data[0] = 0x02; TxPkt.Data[1] = 0x02;Regs[(int)RegEnum.Relay1Op_3600].SetRequest = false;
								}
								else if(Regs[(int)RegEnum.Relay1Rel_3600].SetRequest) 
								{
									TxPkt.Data[0] = 0x03; TxPkt.Data[1] = 0x03;Regs[(int)RegEnum.Relay1Rel_3600].SetRequest = false;
								}
								Pkts[p].Send = false; TxPkt.Response = false;
								break;
							// The address packet carries the characters 'I' and 'D' followed by
							// the two bytes of the new address.
							case (int)PktEnum.SetAddr_3600:
								TxPkt.Data[0] = (byte)'I';TxPkt.Data[1] = (byte)'D';
								DDI.memcpy(ref TxPkt.Data, 2, Regs[(int)RegEnum.Addr_3600].OutValue,2);
								Pkts[p].Send = false;TxPkt.Response = false;
								break;
							// Copies every register that has a pending write for this packet into
							// its set offset; only Baud maps here, at offset 0.
							case (int)PktEnum.SetBaud_3600:
								for(int r = 0; r < NumRegs; r++)
								{
									if(RegPktInfos[r].SetPkt == p && Regs[r].SetRequest) 
									{
										DDI.memcpy(ref TxPkt.Data, RegPktInfos[r].SetOffset, Regs[r].OutValue, RegInfos[r].Size);
										Regs[r].SetRequest = false;
									}
								}
								Pkts[p].Send = false; TxPkt.Response = false;
								break;
							// Every other packet expects a reply, so its Send flag stays set until
							// Receive clears it.
							default:
								TxPkt.Response = true;
								break;
						}
						// This second switch adjusts two packets after the generic setup.
						switch(p)
						{
							// A setup write is first sent as a setup read: the header is swapped
							// for ReqSetup_3600, and Receive builds the real WriteSetup packet
							// from the reply, so fields not being changed are written back as they
							// were read.
							case (int)PktEnum.WriteSetup_3600:
								TxPkt.MsgT = PktInfos[(int)PktEnum.ReqSetup_3600].MsgT;
								TxPkt.Len = PktInfos[(int)PktEnum.ReqSetup_3600].Len;
								break;
							// The clock packet is filled from the PC time (day at the start of the
							// buffer, then hour, minute and second at bytes 2 to 4) and is sent
							// without expecting a reply.
							case (int)PktEnum.SetTimeDate_3600:
								DDI.SetShort(ref TxPkt.Data, (short)Now.Day);
								TxPkt.Data[2] = (byte)Now.Hour;
								TxPkt.Data[3] = (byte)Now.Minute;
								TxPkt.Data[4] = (byte)Now.Second;
								Pkts[p].Send = false;
								TxPkt.Response = false;
								LastTimeSetTick = Now.Ticks; // Remember tick it we sent
								break;
						}
						((SBEProtocol)S).SendPacket(TxPkt, LCB, this, TxPkt, TypeName);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged only at DEBUG level, and the remaining packets of this pass
				// are not sent.
				this.LogWriteEntry(LogLevel.DEBUG ,"Error in DDI3600.Poll " + ex.Message, EventLogEntryType.Error);
			}
		}
	/// <summary>
	/// Handles one reply: finds which packet it answers, copies register bytes, completes a pending
	/// setup write, decodes status bits, clears the packet's Send flag and fires callbacks for that
	/// packet's registers.
	/// </summary>
	public override void  Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
	{
		this.LogWriteEntry(LogLevel.INFO ,"DDI3600: Receive called.  Err = " 
			+ Err + " Pkt.Len = " + Pkt.Len ,EventLogEntryType.Information);

		// The base class decides Failed from Err; a failed reply leaves every flag untouched, so
		// the request is repeated on the next Poll.
		base.Receive(Pkt, Err, P1, P2, Frm);
		if(this.Failed) 
		{
			return;
		}
		bool	Found = false;
		int		p = 0;
		// Takes the first packet whose MsgT matches. The loop increments p once more after the
		// match, which is why p is decremented below.
		for(;!Found && p < NumPkts; p++)
		{
			if(PktInfos[p].MsgT == Pkt.MsgT) 
			{
				Found = true;
			}
		}
		if(Found) 
		{
			// Brings p back to the matching index; for a setup reply p goes from 1 to 0.
			p--;
		}
		else
		{
			// A message type that matches no packet marks the device failed without touching any
			// register.
			this.Failed = true;
			return;
		}
		switch(p)
		{
			case (int)PktEnum.ReqSetup_3600:
				for(int R = 0; R < NumRegs; R++)
				{
					if(RegPktInfos[R].GetPkt == p) 
					{
						if(RegPktInfos[R].GetOffset != -1)
						{
							Regs[R].Valuememcpy(Pkt.Data, (int)RegPktInfos[R].GetOffset, (int)Regs[R].Info.Size);
							// While a setup write is pending, the read values are copied but not
							// yet marked valid and the get request is kept, because the write that
							// follows will change them.
							if(!Pkts[(int)PktEnum.WriteSetup_3600].Send) 
							{
								Regs[R].ValueSet = true;
							}
						}
						if(!Pkts[(int)PktEnum.WriteSetup_3600].Send) 
						{
							Regs[R].GetRequest = false;
						}
					}
				}
				break;
			// For every other reply, each register read from this packet takes its bytes, becomes
			// valid, and has its get request cleared.
			default:
				for(int R = 0; R < NumRegs; R++)
				{
					if(RegPktInfos[R].GetPkt == p) 
					{
						if(RegPktInfos[R].GetOffset != -1)
						{
							Regs[R].Valuememcpy(Pkt.Data, (int)RegPktInfos[R].GetOffset, (int)Regs[R].Info.Size);
							Regs[R].ValueSet = true;
						}
						Regs[R].GetRequest = false;
					}
				}
				break;
		}
		// Completes the setup write begun in Poll: it sends the real WriteSetup packet and does
		// not expect a reply.
		if(p == (int)PktEnum.ReqSetup_3600 && Pkts[(int)PktEnum.WriteSetup_3600].Send)
		{
			Pkts[(int)PktEnum.WriteSetup_3600].Send = false;
			SBEPacket	TxPkt;
			TxPkt = new SBEPacket();
			TxPkt.Data = new byte[255];
			TxPkt.DevT = 253;
			TxPkt.MsgT = PktInfos[(int)PktEnum.WriteSetup_3600].MsgT;
			TxPkt.Len = PktInfos[(int)PktEnum.WriteSetup_3600].Len;
			TxPkt.Addr = (ushort)Address;
			TxPkt.Response = false;
			TxPkt.Name = Name;
			for(int r = 0; r < NumRegs; r++)
			{
				// Only registers that are both written through WriteSetup and read from ReqSetup
				// (23 to 27) are merged into the write buffer.
				if(RegPktInfos[r].SetPkt ==(int)PktEnum.WriteSetup_3600 && RegPktInfos[r].GetPkt ==(int)PktEnum.ReqSetup_3600) 
				{
					if(Regs[r].SetRequest) 
					{
						// A pending new value goes out from OutValue; otherwise the current device
						// value is copied from its read offset in this reply into its write
						// offset, so it is sent back unchanged.
						DDI.memcpy(ref TxPkt.Data, RegPktInfos[r].SetOffset, Regs[r].OutValue, RegInfos[r].Size);
					}
					else
					{
						DDI.memcpy(ref TxPkt.Data, RegPktInfos[r].SetOffset, Pkt.Data, RegPktInfos[r].GetOffset,RegInfos[r].Size);
					}
					Regs[r].SetRequest = false;
				}
			}
			((SBEProtocol)S).SendPacket(TxPkt, LCB, this, TxPkt, TypeName);
			// Returning here skips the bit decoding, the clearing of this reply's Send flag and
			// the callbacks below.
			return;
		}
		switch(p)
		{
			// Registers 16 to 20 all hold byte 42 of the realtime reply; each is reduced to 0 or 1
			// by its own bit. For example, a byte of 0x24 gives relay 1, discrete 1 on, and
			// discretes 2, 3 and 4 off.
			case (int)PktEnum.ReqRT_3600:
				if((Regs[(int)RegEnum.Relay1Stat_3600].Value[0]&0x04) != 0)
				{
					Regs[(int)RegEnum.Relay1Stat_3600].Value[0] = 1;
				}
				else
				{
					Regs[(int)RegEnum.Relay1Stat_3600].Value[0] = 0;
				}
				if((Regs[(int)RegEnum.Discrete1_3600].Value[0]&0x20) != 0)
				{
					Regs[(int)RegEnum.Discrete1_3600].Value[0] = 1;
				}
				else
				{
					Regs[(int)RegEnum.Discrete1_3600].Value[0] = 0;
				}
				if((Regs[(int)RegEnum.Discrete2_3600].Value[0]&0x40) != 0)
				{
					Regs[(int)RegEnum.Discrete2_3600].Value[0] = 1;
				}
				else
				{
					Regs[(int)RegEnum.Discrete2_3600].Value[0] = 0;
				}
				if((Regs[(int)RegEnum.Discrete3_3600].Value[0]&0x80) != 0)
				{
					Regs[(int)RegEnum.Discrete3_3600].Value[0] = 1;
				}
				else
				{
					Regs[(int)RegEnum.Discrete3_3600].Value[0] = 0;
				}
				if((Regs[(int)RegEnum.Discrete4_3600].Value[0]&0x01) != 0)
				{
					Regs[(int)RegEnum.Discrete4_3600].Value[0] = 1;
				}
				else
				{
					Regs[(int)RegEnum.Discrete4_3600].Value[0] = 0;
				}
				break;
		}
		// Clears the flag so Poll stops resending this packet, then notifies listeners of every
		// register read from it, including registers whose bytes did not change.
		Pkts[p].Send = false;
		for(int R = 0; R < NumRegs; R++)
		{
			if(RegPktInfos[R].GetPkt ==p) 
			{
				Regs[R].DoCallBacks();
			}
		}
	}
	/// <summary>
	/// Writes the 3600 register definitions into the database and returns a status string rather
	/// than throwing. Lookup rows are seeded first, then all register rows for this device type are
	/// replaced.
	/// </summary>
	public static string DBRegAdd()
	{
		try 
		{
			// A null connection is reported as text; any exception from Open or later is also
			// returned as its message.
			SqlConnection conn = DDI.GetAEM_DB_Static();
			if(conn == null) 
			{
				return "Error opening database";
			}
			int		DevTypeID = (int)DeviceTypes.SEA_3600;
			// Makes sure the static table exists, since this runs without a device instance.
			InitStaticRegInfo();
			conn.Open();
			try 
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				try 
				{
					// Each seed insert has its own try and an empty catch, so a failing insert,
					// such as one for a row that already exists, does not stop the rest.
					cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (0, '3600-S1', 511);";
					cmd.ExecuteNonQuery();
				}
        catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (0, 1);";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				try
				{	
					cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (0, 2);";
					cmd.ExecuteNonQuery();
				}
				catch 
				{
				}
				// Deletes every existing register row for this device type before inserting the
				// full set again, so the table ends up matching RegInfos.
				cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + ";";
				cmd.ExecuteNonQuery();
				for(int r = 0; r < (int)RegEnum.NumRegs; r++) 
				{
					cmd.Parameters.Clear();
					// Parameters are cleared on each pass because the same command object is
					// reused. DataTypeID is the fixed value 8, which DBRegCheck expects for every
					// row.
					cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" 
						+ "@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
					cmd.Parameters.AddWithValue("@DevTypeID", DevTypeID);
					cmd.Parameters.AddWithValue("@RegisterID", r);
					cmd.Parameters.AddWithValue("@Name", DDI3600.RegInfos[r].Name ?? "");
					cmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)DDI3600.RegInfos[r].Category));
					cmd.Parameters.AddWithValue("@DDEName", DDI3600.RegInfos[r].DDEName ?? "");
					cmd.Parameters.AddWithValue("@RegTypeID", (int)DDI3600.RegInfos[r].RegType);
					cmd.ExecuteNonQuery();
				}
				conn.Close();
				// On success, reports the number of registers written, e.g. "98 registers OK".
				return ((int)RegEnum.NumRegs) + " registers OK";
			}
			catch (Exception ex) 
			{
				conn.Close();
				return ex.Message;
			}
		}
		catch (Exception ex) 
		{
			return ex.Message;
		}
	}
	/// <summary>
	/// Compares the database rows for this device type against RegInfos in index order and returns
	/// a text result: the first mismatch, a shortage of rows, an exception message, or the success
	/// count.
	/// </summary>
	public static string DBRegCheck()
	{
		try 
		{
			SqlConnection conn = DDI.GetAEM_DB_Static();
			if(conn == null) 
			{
				return "Error opening database";
			}
			int		DevTypeID = (int)DeviceTypes.SEA_3600;
			InitStaticRegInfo();
			conn.Open();
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			// Ordering by RegisterID lets row r be compared with entry r without matching IDs.
			cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE" +
				" DevTypeID = " + DevTypeID + " ORDER BY RegisterID";
			SqlDataReader rdr;
			try 
			{
				rdr = cmd.ExecuteReader();
				// Rows are consumed one per index; if the row for register 5 is missing, the row
				// for 6 arrives at r = 5 and is reported as a mismatch at 5. Extra rows beyond 98
				// are never read.
				for(int r = 0; r < (int)RegEnum.NumRegs; r++) 
				{
					if(rdr.Read()) 
					{
						int DevT = rdr.GetInt32(0);
						int RegID = rdr.GetInt32(1);
						String RegName = rdr.GetString(2);
						int CategoryID = rdr.GetInt32 (3);
						String DDEName = rdr.GetString(4);
						int DataTypeID = rdr.GetInt32 (5);
						int RegTypeID = rdr.GetInt32 (6);
						// Every column must match: device type, index, register type, name,
						// category (mapped through RegCat2AEMCat), DDE name, and the fixed data
						// type 8.
						if(		DevT != DevTypeID 
							||	RegID != r 
							|| 	RegTypeID != (int)DDI3600.RegInfos[r].RegType
							||	RegName != DDI3600.RegInfos[r].Name
							||	CategoryID != DevMgr.RegCat2AEMCat((int)DDI3600.RegInfos[r].Category)
							||	DDEName != DDI3600.RegInfos[r].DDEName 
							||	DataTypeID != 8)
						{
							conn.Close ();
							return "Register mismatch at RegID = " + r;
						}
					}
					else
					{
						// Fewer rows than registers are reported at the first index with no row.
						conn.Close ();
						return "Ran out of database registry entries at RegID = " + r;
					}
				}
			}
			catch (Exception ex)
			{
				conn.Close ();
				return ex.Message;
			}
			conn.Close ();
			// Reaching here means all 98 rows matched in order.
			return ((int)RegEnum.NumRegs) + " registers OK";
		}
		catch (Exception ex) 
		{
			return ex.Message;
		}
	}
	}
}
//@}
