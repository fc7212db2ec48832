/*
 * Drives one device that reports currents, voltages, power, energy, trips and events over a packet
 * protocol. Every value is an indexed register, and three static tables shared by all instances
 * describe the registers, the packets, and which packet and byte offset sets or reads each
 * register. The constructor fills those tables, builds this device's Register objects and flags
 * the first values to fetch. Poll turns register SetRequest and GetRequest flags into packet Send
 * flags and transmits them; Receive copies reply bytes back into registers and runs callbacks. The
 * formatting overrides turn the device encodings into text or numbers, and DBRegAdd and DBRegCheck
 * write or verify the register list in a SQL Server table.
 */
using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Per-device state lives in the inherited Regs and Pkts lists, while the three table fields
	/// below are static, so every instance of this class in the process shares one set of register,
	/// mapping and packet definitions.
	/// </summary>
	[Serializable]
	public class DDI3CP:DDI
	{
		/// <summary>
		/// Bits of the breaker-target word. tar_print, PrintTrip, PrintTripTar, PrintTripData and
		/// GetTripLabelsAndValues mask that word with 0xf87a, which keeps exactly the ten bits
		/// CUTAR, VUTAR, GTAR, NZTAR, LTTAR, UVTAR, OVTAR, UFTAR, OFTAR and RPTAR, and then switch
		/// on the result, so a word with two of these bits set matches no single case.
		/// </summary>
		public const ushort DSTAR = 0x0004;
		public const ushort CUTAR = 0x0002;
		public const ushort VUTAR = 0x0008;
		public const ushort UVTAR = 0x0800;
		public const ushort OVTAR = 0x1000;
		public const ushort UFTAR = 0x2000;
		public const ushort OFTAR = 0x4000;
		public const ushort RPTAR = 0x8000;
		/// <summary>
		/// This group mixes status bits (LTPU, ZOUT, STTRIP, STITRIP) with further target bits
		/// (GTAR, NZTAR, LTTAR). Numbers repeat across groups, for example ZIN and CUTAR are both
		/// 0x0002, so each constant only has meaning against the word it is tested on.
		/// </summary>
		public const ushort LTPU = 0x0001;
		public const ushort ZIN = 0x0002;
		public const ushort ZOUT = 0x0004;
		public const ushort PHWT = 0x0008;
		public const ushort GTAR = 0x0010;
		public const ushort NZTAR = 0x0020;
		public const ushort LTTAR = 0x0040;
		public const ushort WDTAR = 0x0080;
		public const ushort STRESET = 0x0100;
		public const ushort STTRIP = 0x0200;
		public const ushort STITRIP = 0x0400;
		/// <summary>
		/// A third set of single-bit values that again reuses 0x0001 to 0x0200; like the groups
		/// above, each one is meaningful only for the byte or word it is compared with.
		/// </summary>
		public const ushort BPOSITION = 0x0001;
		public const ushort IN2 = 0x0002;
		public const ushort CRESET = 0x0004;
		public const ushort CCLOSE = 0x0008;
		public const ushort CPHWT = 0x0010;
		public const ushort CZSI = 0x0020;
		public const ushort CTRIP = 0x0040;
		public const ushort TFAIL = 0x0080;
		public const ushort STMM = 0x0100;
		public const ushort RTRIP = 0x0200;
		/// <summary>
		/// Shared register descriptions indexed by RegEnum; filled by InitStaticRegInfo and read by
		/// InitReg, Poll for sizes, and the database helpers.
		/// </summary>
		public static RegInfoList RegInfos;
		/// <summary>
		/// Shared register-to-packet mapping indexed by RegEnum; InitRegPktInfo builds it only
		/// while it is still null, so it is built once per process.
		/// </summary>
		public static RegPktInfoList RegPktInfos;
		/// <summary>
		/// Shared packet descriptions indexed by PktEnum; InitPktInfo writes its entries again
		/// every time an instance is constructed.
		/// </summary>
		public static PktInfoList PktInfos;
		/// <summary>
		/// Creates the description for register R only when its slot is still empty. The first call
		/// therefore wins, and later calls of InitStaticRegInfo, including those from DBRegAdd and
		/// DBRegCheck, leave existing entries and any flags set on them, such as Nameable,
		/// untouched.
		/// </summary>
		public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
		{
			if (RegInfos[R] == null)
			{
				RegisterInfo aInfo = new RegisterInfo(Name, DDEName, Size, Type, Cat);
				RegInfos[R] = aInfo;
			}
		}
		/// <summary>
		/// Display-type codes stored in RegisterInfo.Type as plain ushort values. The switches in
		/// Sprintf, SprintfdValue, dValue and Setd compare against them and pass any other code to
		/// the base class. Because each code is a member's position, inserting a member shifts
		/// every later code.
		/// </summary>
		enum DataTypes : ushort
		{
			Char,
				UChar,
				Short,
				UShort,
				Int,
				UInt,
				String,
				UString,
				TDiscrete,
				TFilter,
				Float,
				Double,
				TBitField,
				TimeType,
				Other,
				TFloatFreq_3CP,
				TPF_3CP,
				TAuxOutput_3CP,
				TBrkrPosition_3CP,
				TTarget_3CP,
				TPickup_3CP,
				TWatchdog_3CP,
				TripEntry_3CP,
				TEvent_3CP,
				TripTar_3CP,
				TripData_3CP,
				TripTime_3CP,
				TPCN_3CP,
				TErrCode_3CP,
				TPUChar_3CP,
				TPUShort_3CP,
				TYear_3CP,
				/// <summary>
				/// TripLabel1_3CP to TripLabel5_3CP must stay consecutive: Sprintf derives the
				/// label number as Type minus TripLabel1_3CP, so TripLabel3_3CP gives 2 and selects
				/// the third label.
				/// </summary>
				TripLabel1_3CP,
				TripLabel2_3CP,
				TripLabel3_3CP,
				TripLabel4_3CP,
				TripLabel5_3CP,
				/// <summary>
				/// TripValue1_3CP to TripValue5_3CP must stay consecutive for the same reason:
				/// Sprintf computes the value number as Type minus TripValue1_3CP.
				/// </summary>
				TripValue1_3CP,
				TripValue2_3CP,
				TripValue3_3CP,
				TripValue4_3CP,
				TripValue5_3CP
		}
		/// <summary>
		/// Register IDs for this device type. A member's position is its index into RegInfos,
		/// RegPktInfos and Regs, and DBRegAdd writes it as RegisterID, which DBRegCheck compares
		/// one by one, so reordering members changes the stored IDs.
		/// </summary>
		public enum RegEnum
		{
			APhA_3CP,
				APhB_3CP,
				APhC_3CP,
				AAvg_3CP,
				AGnd_3CP,
				ANeu_3CP,
				VPhA_3CP,
				VPhB_3CP,
				VPhC_3CP,
				VAvgLN_3CP,
				VPhAB_3CP,
				VPhBC_3CP,
				VPhCA_3CP,
				VAvgLL_3CP,
				Kw_3CP,
				KVa_3CP,
				KVar_3CP,
				KwD_3CP,
				PF_3CP,
				Freq_3CP,
				KwHr_3CP,
				RKwHr_3CP,
				KVarHr_3CP,
				Aux_3CP,
				Watchdog_3CP,
				Pickup_3CP,
				Target_3CP,
				Brkr_3CP,
				ComStat_3CP,
				BrkrStat_3CP,
				AlarmStat_3CP,
				PhaseSensor_3CP,
				GndSensor_3CP,
				VScale_3CP,
				PCN_3CP,
				PCNId_3CP,
				Year_3CP,
				Month_3CP,
				Day_3CP,
				Hour_3CP,
				Minute_3CP,
				Second_3CP,
				Addr_3CP,
				Baud_3CP,
				BrkrCntr_3CP,
				KwDLength_3CP,
				KwDPeriod_3CP,
				VMode_3CP,
				PRot_3CP,
				PInv_3CP,
				PW_3CP,
				Cal1_3CP,
				Cal2_3CP,
				CommVer_3CP,
				Prot_AmpUnbal_3CP,
				Prot_AmpUnbalTime_3CP,
				Prot_AmpUnbalEnable_3CP,
				Prot_VoltUnbal_3CP,
				Prot_VoltUnbalTime_3CP,
				Prot_VoltUnbalEnable_3CP,
				Prot_UnderVolt_3CP,
				Prot_UnderVoltTime_3CP,
				Prot_UnderVoltEnable_3CP,
				Prot_OverVolt_3CP,
				Prot_OverVoltTime_3CP,
				Prot_OverVoltEnable_3CP,
				Prot_UnderFreq_3CP,
				Prot_UnderFreqTime_3CP,
				Prot_UnderFreqEnable_3CP,
				Prot_OverFreq_3CP,
				Prot_OverFreqTime_3CP,
				Prot_OverFreqEnable_3CP,
				Prot_RevPower_3CP,
				Prot_RevPowerTime_3CP,
				Prot_RevPowerEnable_3CP,
				SP_OverCurrent_3CP,
				SP_OverCurrentTime_3CP,
				SP_OverCurrentEnable_3CP,
				SP_OverGround_3CP,
				SP_OverGroundTime_3CP,
				SP_OverGroundEnable_3CP,
				SP_OverNeutral_3CP,
				SP_OverNeutralTime_3CP,
				SP_OverNeutralEnable_3CP,
				SP_AmpUnbal_3CP,
				SP_AmpUnbalTime_3CP,
				SP_AmpUnbalEnable_3CP,
				SP_VoltUnbal_3CP,
				SP_VoltUnbalTime_3CP,
				SP_VoltUnbalEnable_3CP,
				SP_UnderVolt_3CP,
				SP_UnderVoltTime_3CP,
				SP_UnderVoltEnable_3CP,
				SP_OverVolt_3CP,
				SP_OverVoltTime_3CP,
				SP_OverVoltEnable_3CP,
				SP_UnderFreq_3CP,
				SP_UnderFreqTime_3CP,
				SP_UnderFreqEnable_3CP,
				SP_OverFreq_3CP,
				SP_OverFreqTime_3CP,
				SP_OverFreqEnable_3CP,
				SP_RevPower_3CP,
				SP_RevPowerTime_3CP,
				SP_RevPowerEnable_3CP,
				SP_OverKw_3CP,
				SP_OverKwTime_3CP,
				SP_OverKwEnable_3CP,
				SP_OverKwD_3CP,
				SP_OverKwDTime_3CP,
				SP_OverKwDEnable_3CP,
				SP_OverKVar_3CP,
				SP_OverKVarTime_3CP,
				SP_OverKVarEnable_3CP,
				SP_OverKVa_3CP,
				SP_OverKVaTime_3CP,
				SP_OverKVaEnable_3CP,
				SP_PF1_3CP,
				SP_PF2_3CP,
				SP_PFTime_3CP,
				SP_PFEnable_3CP,
				CmdTrip_3CP,
				CmdClose_3CP,
				CmdOpenAux_3CP,
				CmdCloseAux_3CP,
				TripEnable_3CP,
				CloseEnable_3CP,
				AuxEnable_3CP,
				ClearEventLog_3CP,
				ClearMinMax_3CP,
				ClearTripLog_3CP,
				ClearTargets_3CP,
				ClearKwHr_3CP,
				ClearKVarHr_3CP,
				ClearKwD_3CP,
				ClearAlarmLog_3CP,
				MinAPhA_3CP,
				MinAPhB_3CP,
				MinAPhC_3CP,
				MinAGnd_3CP,
				MinANeu_3CP,
				MinAAvg_3CP,
				MinVPhA_3CP,
				MinVPhB_3CP,
				MinVPhC_3CP,
				MinVAvgLN_3CP,
				MinVPhAB_3CP,
				MinVPhBC_3CP,
				MinVPhCA_3CP,
				MinVAvgLL_3CP,
				MinKw_3CP,
				MinKVa_3CP,
				MinKVar_3CP,
				MinKwD_3CP,
				MinPF_3CP,
				MinFreq_3CP,
				MaxAPhA_3CP,
				MaxAPhB_3CP,
				MaxAPhC_3CP,
				MaxAGnd_3CP,
				MaxANeu_3CP,
				MaxAAvg_3CP,
				MaxVPhA_3CP,
				MaxVPhB_3CP,
				MaxVPhC_3CP,
				MaxVAvgLN_3CP,
				MaxVPhAB_3CP,
				MaxVPhBC_3CP,
				MaxVPhCA_3CP,
				MaxVAvgLL_3CP,
				MaxKw_3CP,
				MaxKVa_3CP,
				MaxKVar_3CP,
				MaxKwD_3CP,
				MaxPF_3CP,
				MaxFreq_3CP,
				/// <summary>
				/// Each of the three trip blocks has the same 23-entry layout. GetTripRegs relies
				/// on TripN_3CP being followed directly by its five value registers and on the
				/// labels sitting 15 to 19 entries after it; for example, Trip1Label1_3CP minus
				/// Trip1_3CP is 15.
				/// </summary>
				Trip1Tar_3CP,
				Trip1Data_3CP,
				Trip1Time_3CP,
				Trip1_3CP,
				Trip1Value1_3CP,
				Trip1Value2_3CP,
				Trip1Value3_3CP,
				Trip1Value4_3CP,
				Trip1Value5_3CP,
				Trip1Com_3CP,
				Trip1Brkr_3CP,
				Trip1Y_3CP,
				Trip1M_3CP,
				Trip1D_3CP,
				Trip1h_3CP,
				Trip1m_3CP,
				Trip1s_3CP,
				Trip1t_3CP,
				Trip1Label1_3CP,
				Trip1Label2_3CP,
				Trip1Label3_3CP,
				Trip1Label4_3CP,
				Trip1Label5_3CP,
				Trip2Tar_3CP,
				Trip2Data_3CP,
				Trip2Time_3CP,
				Trip2_3CP,
				Trip2Value1_3CP,
				Trip2Value2_3CP,
				Trip2Value3_3CP,
				Trip2Value4_3CP,
				Trip2Value5_3CP,
				Trip2Com_3CP,
				Trip2Brkr_3CP,
				Trip2Y_3CP,
				Trip2M_3CP,
				Trip2D_3CP,
				Trip2h_3CP,
				Trip2m_3CP,
				Trip2s_3CP,
				Trip2t_3CP,
				Trip2Label1_3CP,
				Trip2Label2_3CP,
				Trip2Label3_3CP,
				Trip2Label4_3CP,
				Trip2Label5_3CP,
				Trip3Tar_3CP,
				Trip3Data_3CP,
				Trip3Time_3CP,
				Trip3_3CP,
				Trip3Value1_3CP,
				Trip3Value2_3CP,
				Trip3Value3_3CP,
				Trip3Value4_3CP,
				Trip3Value5_3CP,
				Trip3Com_3CP,
				Trip3Brkr_3CP,
				Trip3Y_3CP,
				Trip3M_3CP,
				Trip3D_3CP,
				Trip3h_3CP,
				Trip3m_3CP,
				Trip3s_3CP,
				Trip3t_3CP,
				Trip3Label1_3CP,
				Trip3Label2_3CP,
				Trip3Label3_3CP,
				Trip3Label4_3CP,
				Trip3Label5_3CP,
				/// <summary>
				/// Event-log registers: NumEvents_3CP and the separate event fields are read from
				/// the same reply as the whole Event_3CP entry.
				/// </summary>
				NumEvents_3CP,
				Event_3CP,
				EventCode_3CP,
				EventMin_3CP,
				EventSec_3CP,
				EventV1_3CP,
				EventV2_3CP,
				EventV3_3CP,
				EventV4_3CP,
				Alarm_3CP,
				ErrorCode_3CP,
				Comm_3CP,
				CommF_3CP,
				/// <summary>
				/// Comm and CommF are aliases for the two members above, not new IDs. NumRegs
				/// continues from CommF, so it equals CommF_3CP plus one and counts every real
				/// register.
				/// </summary>
				Comm = Comm_3CP,
				CommF = CommF_3CP,
				NumRegs
		}
		/// <summary>
		/// Packet indices for PktInfos and Pkts. InitRegPktInfo refers to these positions by raw
		/// numbers (for example 75 is CmdReset_3CP and 76 is ReqRealtime_3CP), so moving a member
		/// here silently breaks that table.
		/// </summary>
		public enum PktEnum
		{
			/// <summary>
			/// Index 0. Registers whose get packet is 0 are filled from this packet's reply, and
			/// Receive also falls back to index 0 when a min/max reply carries an unknown sub-code.
			/// </summary>
			ReqSettings_3CP,
			SetAddr_3CP,
			GetAddr_3CP,
			SetBaud_3CP,
			SetSensor_3CP,
			SetVScale_3CP,
			SetTime_3CP,
			SetCalib_3CP,
			ReqCalib_3CP,
			SetPCN_3CP,
			ReqCommVer_3CP,
			ReqProtAmpUnbal_3CP,
			SetProtAmpUnbal_3CP,
			ReqProtVoltUnbal_3CP,
			SetProtVoltUnbal_3CP,
			ReqProtUnderVolt_3CP,
			SetProtUnderVolt_3CP,
			ReqProtOverVolt_3CP,
			SetProtOverVolt_3CP,
			ReqProtUnderFreq_3CP,
			SetProtUnderFreq_3CP,
			ReqProtOverFreq_3CP,
			SetProtOverFreq_3CP,
			ReqProtRevPower_3CP,
			SetProtRevPower_3CP,
			ReqSPOverCurrent_3CP,
			SetSPOverCurrent_3CP,
			ReqSPOverGround_3CP,
			SetSPOverGround_3CP,
			ReqSPOverNeutral_3CP,
			SetSPOverNeutral_3CP,
			ReqSPAmpUnbal_3CP,
			SetSPAmpUnbal_3CP,
			ReqSPVoltUnbal_3CP,
			SetSPVoltUnbal_3CP,
			ReqSPUnderVolt_3CP,
			SetSPUnderVolt_3CP,
			ReqSPOverVolt_3CP,
			SetSPOverVolt_3CP,
			ReqSPUnderFreq_3CP,
			SetSPUnderFreq_3CP,
			ReqSPOverFreq_3CP,
			SetSPOverFreq_3CP,
			ReqSPRevPower_3CP,
			SetSPRevPower_3CP,
			ReqSPOverKw_3CP,
			SetSPOverKw_3CP,
			ReqSPOverKwD_3CP,
			SetSPOverKwD_3CP,
			ReqSPOverKVar_3CP,
			SetSPOverKVar_3CP,
			ReqSPOverKVa_3CP,
			SetSPOverKVa_3CP,
			ReqSPPF_3CP,
			SetSPPF_3CP,
			ReqBrkrCntr_3CP,
			SetBrkrCntr_3CP,
			ReqKwD_3CP,
			SetKwD_3CP,
			SetVMode_3CP,
			SetPRot_3CP,
			SetPInv_3CP,
			SetPW_3CP,
			ReqPW_3CP,
			/// <summary>
			/// Each Arm packet comes before its action packet. No register maps to the Arm entries;
			/// instead, Poll sends the arm message type inline just before the action.
			/// </summary>
			ArmTrip_3CP,
			Trip_3CP,
			ArmClose_3CP,
			Close_3CP,
			ArmAuxOpen_3CP,
			AuxOpen_3CP,
			ArmAuxClose_3CP,
			AuxClose_3CP,
			SetTripManual_3CP,
			SetCloseManual_3CP,
			SetAuxManual_3CP,
			/// <summary>
			/// All eight Clear registers map to this one packet; on each send Poll puts a single
			/// bit code for one of them in the first two data bytes.
			/// </summary>
			CmdReset_3CP,
			ReqRealtime_3CP,
			/// <summary>
			/// ReqMin, ReqMax and the three trip-log requests store sub-codes in MsgT; Poll
			/// replaces the message type with a common one and puts this value in the first data
			/// byte.
			/// </summary>
			ReqMin_3CP,
			ReqMax_3CP,
			ReqTripLog1_3CP,
			ReqTripLog2_3CP,
			ReqTripLog3_3CP,
			ReqEventLog_3CP,
			ReqAlarmLog_3CP,
			NumPkts
		}
		/// <summary>
		/// Fills the shared register descriptions in RegEnum order, then checks that every slot is
		/// set. A failure inside the fill is written to the Application event log instead of being
		/// thrown, so callers go on with whatever entries were created.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			int n;
			n = (int)RegEnum.NumRegs;
			try
			{
				// The list is allocated only once per process; later calls reuse it and, through
				// InitStaticReg, skip slots that already hold an entry.
				if (RegInfos == null)
					RegInfos = new RegInfoList(n);
				// Each call passes display name, short name, register ID, size in bytes, display
				// type and category. The size is the number of bytes Receive copies from a reply
				// and Poll copies into an outgoing packet.
				InitStaticReg("Amps Phase A","APhA",(int)RegEnum.APhA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B","APhB",(int)RegEnum.APhB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C","APhC",(int)RegEnum.APhC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Ground","AGnd",(int)RegEnum.AGnd_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Neutral","ANeu",(int)RegEnum.ANeu_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Avg","AAvg",(int)RegEnum.AAvg_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase A","VPhA",(int)RegEnum.VPhA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase B","VPhB",(int)RegEnum.VPhB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase C","VPhC",(int)RegEnum.VPhC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts LN Avg","VAvgLN",(int)RegEnum.VAvgLN_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase AB","VPhAB",(int)RegEnum.VPhAB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase BC","VPhBC",(int)RegEnum.VPhBC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase CA","VPhCA",(int)RegEnum.VPhCA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("Volts LL Avg","VAvgLL",(int)RegEnum.VAvgLL_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("kVA Total","KVa",(int)RegEnum.KVa_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				// kW, kW demand and kvar are signed two-byte values, while the current, voltage
				// and kVA registers above are unsigned.
				InitStaticReg("kW Total","Kw",(int)RegEnum.Kw_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_REALTIME);
				InitStaticReg("kW Demand","KwD",(int)RegEnum.KwD_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_REALTIME);
				// Energy counters are four-byte integers, so the next realtime mapping starts four
				// bytes later: kWh at offset 44, reverse kWh at 48, kvar at 52.
				InitStaticReg("kWh","KwHr",(int)RegEnum.KwHr_3CP,4,(ushort)DataTypes.Int,RegCategories.REG_REALTIME);
				InitStaticReg("kWh Reverse","RKwHr",(int)RegEnum.RKwHr_3CP,4,(ushort)DataTypes.Int,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Total","KVar",(int)RegEnum.KVar_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_REALTIME);
				InitStaticReg("kvarh","KVarHr",(int)RegEnum.KVarHr_3CP,4,(ushort)DataTypes.Int,RegCategories.REG_REALTIME);
				// Power factor and frequency use device-specific types that Sprintf decodes: power
				// factor as a signed lead/lag number and frequency as signed tenths.
				InitStaticReg("Power Factor","PF",(int)RegEnum.PF_3CP,2,(ushort)DataTypes.TPF_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Frequency","Freq",(int)RegEnum.Freq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Aux. output","Aux",(int)RegEnum.Aux_3CP,1,(ushort)DataTypes.TAuxOutput_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Watchdog","wd",(int)RegEnum.Watchdog_3CP,1,(ushort)DataTypes.TWatchdog_3CP,RegCategories.REG_REALTIME);
				// Pickup, Target and Breaker Position are four-byte values. InitRegPktInfo maps
				// all three, and the communications status, to offset 14 of the realtime reply, so
				// they read the same bytes and interpret them through different display types.
				InitStaticReg("Pickup","pickup",(int)RegEnum.Pickup_3CP,4,(ushort)DataTypes.TPickup_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Trip Target","Target",(int)RegEnum.Target_3CP,4,(ushort)DataTypes.TTarget_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Breaker Position","Brkr",(int)RegEnum.Brkr_3CP,4,(ushort)DataTypes.TBrkrPosition_3CP,RegCategories.REG_REALTIME);
				// Status registers come from the realtime reply like the measured values but use
				// the status category.
				InitStaticReg("Communications Status","ComStat",(int)RegEnum.ComStat_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_STATUS);
				InitStaticReg("Breaker Status","BrkrStat",(int)RegEnum.BrkrStat_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_STATUS);
				InitStaticReg("Alarm Status","AlarmStat",(int)RegEnum.AlarmStat_3CP,4,(ushort)DataTypes.UInt,RegCategories.REG_STATUS);
				InitStaticReg("Phase Sensor","PhaseSensor",(int)RegEnum.PhaseSensor_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Ground Sensor","GndSensor",(int)RegEnum.GndSensor_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Volt Scale","VScale",(int)RegEnum.VScale_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Product Code Number","PCN",(int)RegEnum.PCN_3CP,2,(ushort)DataTypes.TPCN_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("PCN Id","PCNId",(int)RegEnum.PCNId_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				// TYear_3CP stores the year as one byte counted from 1900; Sprintf and
				// SprintfdValue add 1900 when printing.
				InitStaticReg("Year","Year",(int)RegEnum.Year_3CP,1,(ushort)DataTypes.TYear_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Month","Month",(int)RegEnum.Month_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_REALTIME);
				InitStaticReg("Day","Day",(int)RegEnum.Day_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_REALTIME);
				InitStaticReg("Hour","Hour",(int)RegEnum.Hour_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_REALTIME);
				InitStaticReg("Minute","Minute",(int)RegEnum.Minute_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_REALTIME);
				InitStaticReg("Second","Second",(int)RegEnum.Second_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_REALTIME);
				InitStaticReg("Address","Address",(int)RegEnum.Addr_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Baud Rate","Baud",(int)RegEnum.Baud_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Breaker counter","BrkrCntr",(int)RegEnum.BrkrCntr_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_REALTIME);
				InitStaticReg("kW Demand Period Length","KwDLength",(int)RegEnum.KwDLength_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("kW Demand Periods","KwDPeriod",(int)RegEnum.KwDPeriod_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Volt Mode","VMode",(int)RegEnum.VMode_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Phase Rotation","PRot",(int)RegEnum.PRot_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Phase Inversion","PInv",(int)RegEnum.PInv_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				// Size 6 with the generic Other type. Its mapping only has a set packet, so the
				// value is written to the device but never read back.
				InitStaticReg("Password","PW",(int)RegEnum.PW_3CP,6,(ushort)DataTypes.Other,RegCategories.REG_CONFIG);
				InitStaticReg("Calibration 1","Cal1",(int)RegEnum.Cal1_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Calibration 2","Cal2",(int)RegEnum.Cal2_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Communication Version","CommVer",(int)RegEnum.CommVer_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Amp unbal. protection","ProtAmpUnbal",(int)RegEnum.Prot_AmpUnbal_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Amp unbal. time","ProtAmpUnbalTime",(int)RegEnum.Prot_AmpUnbalTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Amp unbal. enable","ProtAmpUnbalEnable",(int)RegEnum.Prot_AmpUnbalEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Volt unbal. protection","ProtVoltUnbal",(int)RegEnum.Prot_VoltUnbal_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Volt unbal. time","ProtVoltUnbalTime",(int)RegEnum.Prot_VoltUnbalTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Volt unbal. enable","ProtVoltUnbalEnable",(int)RegEnum.Prot_VoltUnbalEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under volt protection","ProtUnderVolt",(int)RegEnum.Prot_UnderVolt_3CP,2,(ushort)DataTypes.TPUShort_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under volt time","ProtUnderVoltTime",(int)RegEnum.Prot_UnderVoltTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under volt enable","ProtUnderVoltEnable",(int)RegEnum.Prot_UnderVoltEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over volt protection","ProtOverVolt",(int)RegEnum.Prot_OverVolt_3CP,2,(ushort)DataTypes.TPUShort_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over volt time","ProtOverVoltTime",(int)RegEnum.Prot_OverVoltTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over volt enable","ProtOverVoltEnable",(int)RegEnum.Prot_OverVoltEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under frequency protection","ProtUnderFreq",(int)RegEnum.Prot_UnderFreq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under frequency time","ProtUnderFreqTime",(int)RegEnum.Prot_UnderFreqTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under frequency enable","ProtUnderFreqEnable",(int)RegEnum.Prot_UnderFreqEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over frequency protection","ProtOverFreq",(int)RegEnum.Prot_OverFreq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over frequency time","ProtOverFreqTime",(int)RegEnum.Prot_OverFreqTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over frequency enable","ProtOverFreqEnable",(int)RegEnum.Prot_OverFreqEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Reverse power protection","ProtRevPower",(int)RegEnum.Prot_RevPower_3CP,2,(ushort)DataTypes.TPUShort_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Reverse power time","ProtRevPowerTime",(int)RegEnum.Prot_RevPowerTime_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Reverse power enable","ProtRevPowerEnable",(int)RegEnum.Prot_RevPowerEnable_3CP,1,(ushort)DataTypes.TPUChar_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over current setpoint","SPOverCurrent",(int)RegEnum.SP_OverCurrent_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over current time","SPOverCurrentTime",(int)RegEnum.SP_OverCurrentTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over current enable","SPOverCurrentEnable",(int)RegEnum.SP_OverCurrentEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over ground setpoint","SPOverGround",(int)RegEnum.SP_OverGround_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over ground time","SPOverGroundTime",(int)RegEnum.SP_OverGroundTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over ground enable","SPOverGroundEnable",(int)RegEnum.SP_OverGroundEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over neutral setpoint","SPOverNeutral",(int)RegEnum.SP_OverNeutral_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over neutral time","SPOverNeutralTime",(int)RegEnum.SP_OverNeutralTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over neutral enable","SPOverNeutralEnable",(int)RegEnum.SP_OverNeutralEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Amp unbal. setpoint","SPAmpUnbal",(int)RegEnum.SP_AmpUnbal_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Amp unbal. time","SPAmpUnbalTime",(int)RegEnum.SP_AmpUnbalTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Amp unbal. enable","SPAmpUnbalEnable",(int)RegEnum.SP_AmpUnbalEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Volt unbal. setpoint","SPVoltUnbal",(int)RegEnum.SP_VoltUnbal_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Volt unbal. time","SPVoltUnbalTime",(int)RegEnum.SP_VoltUnbalTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Volt unbal. enable","SPVoltUnbalEnable",(int)RegEnum.SP_VoltUnbalEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Under volt setpoint","SPUnderVolt",(int)RegEnum.SP_UnderVolt_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Under volt time","SPUnderVoltTime",(int)RegEnum.SP_UnderVoltTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Under volt enable","SPUnderVoltEnable",(int)RegEnum.SP_UnderVoltEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over volt setpoint","SPOverVolt",(int)RegEnum.SP_OverVolt_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over volt time","SPOverVoltTime",(int)RegEnum.SP_OverVoltTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over volt enable","SPOverVoltEnable",(int)RegEnum.SP_OverVoltEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Under frequency setpoint","SPUnderFreq",(int)RegEnum.SP_UnderFreq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Under frequency time","SPUnderFreqTime",(int)RegEnum.SP_UnderFreqTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Under frequency enable","SPUnderFreqEnable",(int)RegEnum.SP_UnderFreqEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over frequency setpoint","SPOverFreq",(int)RegEnum.SP_OverFreq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Over frequency time","SPOverFreqTime",(int)RegEnum.SP_OverFreqTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over frequency enable","SPOverFreqEnable",(int)RegEnum.SP_OverFreqEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Reverse power setpoint","SPRevPower",(int)RegEnum.SP_RevPower_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Reverse power time","SPRevPowerTime",(int)RegEnum.SP_RevPowerTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Reverse power enable","SPRevPowerEnable",(int)RegEnum.SP_RevPowerEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kW setpoint","SPOverkW",(int)RegEnum.SP_OverKw_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over kW time","SPOverkWTime",(int)RegEnum.SP_OverKwTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kW enable","SPOverkWEnable",(int)RegEnum.SP_OverKwEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kW Demand setpoint","SPOverkWD",(int)RegEnum.SP_OverKwD_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over kW Demand time","SPOverkWDTime",(int)RegEnum.SP_OverKwDTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kW Demand enable","SPOverkWDEnable",(int)RegEnum.SP_OverKwDEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kvar setpoint","SPOverkvar",(int)RegEnum.SP_OverKVar_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_CONFIG);
				InitStaticReg("Over kvar time","SPOverkvarTime",(int)RegEnum.SP_OverKVarTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kvar enable","SPOverkvarEnable",(int)RegEnum.SP_OverKVarEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kVA setpoint","SPOverkVA",(int)RegEnum.SP_OverKVa_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_CONFIG);
				InitStaticReg("Over kVA time","SPOverkVATime",(int)RegEnum.SP_OverKVaTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Over kVA enable","SPOverkVAEnable",(int)RegEnum.SP_OverKVaEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Power factor setpoint 1","SPPF1",(int)RegEnum.SP_PF1_3CP,2,(ushort)DataTypes.TPF_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Power factor setpoint 2","SPPF2",(int)RegEnum.SP_PF2_3CP,2,(ushort)DataTypes.TPF_3CP,RegCategories.REG_CONFIG);
				InitStaticReg("Power factor 2 time","SPPFTime",(int)RegEnum.SP_PFTime_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Power factor 2 enable","SPPFEnable",(int)RegEnum.SP_PFEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				// Commands have size 0 and carry no value of their own; Poll fills their packet
				// data itself, with the device address for the trip/close/aux actions or a bit
				// code for the clears.
				InitStaticReg("Trip breaker","Trip",(int)RegEnum.CmdTrip_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Close breaker","Close",(int)RegEnum.CmdClose_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Open aux. output","OpenAux",(int)RegEnum.CmdOpenAux_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Close aux. output","CloseAux",(int)RegEnum.CmdCloseAux_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Trip Enable","TripEnable",(int)RegEnum.TripEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Close Enable","CloseEnable",(int)RegEnum.CloseEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Aux. Enable","AuxEnable",(int)RegEnum.AuxEnable_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_CONFIG);
				InitStaticReg("Clear Event Log","ClearEventLog",(int)RegEnum.ClearEventLog_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear Min/Max","ClearMinMax",(int)RegEnum.ClearMinMax_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear Trip Log","ClearTripLog",(int)RegEnum.ClearTripLog_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear Targets","ClearTargets",(int)RegEnum.ClearTargets_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear kWh","ClearKwHr",(int)RegEnum.ClearKwHr_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear KVar Hours","ClearKVarHr",(int)RegEnum.ClearKVarHr_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear kW Demand","ClearKwD",(int)RegEnum.ClearKwD_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Clear Alarm Log","ClearAlarmLog",(int)RegEnum.ClearAlarmLog_3CP,0,(ushort)DataTypes.Other,RegCategories.REG_COMMAND);
				InitStaticReg("Minimum Amps Phase A","MinAPhA",(int)RegEnum.MinAPhA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amps Phase B","MinAPhB",(int)RegEnum.MinAPhB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amps Phase C","MinAPhC",(int)RegEnum.MinAPhC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amps Ground","MinAGnd",(int)RegEnum.MinAGnd_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amps Neutral","MinANeu",(int)RegEnum.MinANeu_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Amps Average","MinAAvg",(int)RegEnum.MinAAvg_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Phase A","MinVPhA",(int)RegEnum.MinVPhA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Phase B","MinVPhB",(int)RegEnum.MinVPhB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Phase C","MinVPhC",(int)RegEnum.MinVPhC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Avg. LN","MinVAvgLN",(int)RegEnum.MinVAvgLN_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Phase AB","MinVPhAB",(int)RegEnum.MinVPhAB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Phase BC","MinVPhBC",(int)RegEnum.MinVPhBC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Phase CA","MinVPhCA",(int)RegEnum.MinVPhCA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Volts Avg. LL","MinVAvgLL",(int)RegEnum.MinVAvgLL_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum kvA","MinKVa",(int)RegEnum.MinKVa_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum kW","MinKw",(int)RegEnum.MinKw_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum kW Dmd","MinKwD",(int)RegEnum.MinKwD_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum kvar","MinKVar",(int)RegEnum.MinKVar_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Power Factor","MinPF",(int)RegEnum.MinPF_3CP,2,(ushort)DataTypes.TPF_3CP,RegCategories.REG_MINMAX);
				InitStaticReg("Minimum Frequency","MinFreq",(int)RegEnum.MinFreq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amps Phase A","MaxAPhA",(int)RegEnum.MaxAPhA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amps Phase B","MaxAPhB",(int)RegEnum.MaxAPhB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amps Phase C","MaxAPhC",(int)RegEnum.MaxAPhC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amps Ground","MaxAGnd",(int)RegEnum.MaxAGnd_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amps Neutral","MaxANeu",(int)RegEnum.MaxANeu_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Amps Average","MaxAAvg",(int)RegEnum.MaxAAvg_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Phase A","MaxVPhA",(int)RegEnum.MaxVPhA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Phase B","MaxVPhB",(int)RegEnum.MaxVPhB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Phase C","MaxVPhC",(int)RegEnum.MaxVPhC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Avg. LN","MaxVAvgLN",(int)RegEnum.MaxVAvgLN_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Phase AB","MaxVPhAB",(int)RegEnum.MaxVPhAB_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Phase BC","MaxVPhBC",(int)RegEnum.MaxVPhBC_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Phase CA","MaxVPhCA",(int)RegEnum.MaxVPhCA_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Volts Avg. LL","MaxVAvgLL",(int)RegEnum.MaxVAvgLL_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kvA","MaxKVa",(int)RegEnum.MaxKVa_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kW","MaxKw",(int)RegEnum.MaxKw_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kW Dmd","MaxKwD",(int)RegEnum.MaxKwD_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum kvar","MaxKVar",(int)RegEnum.MaxKVar_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Power Factor","MaxPF",(int)RegEnum.MaxPF_3CP,2,(ushort)DataTypes.TPF_3CP,RegCategories.REG_MINMAX);
				InitStaticReg("Maximum Frequency","MaxFreq",(int)RegEnum.MaxFreq_3CP,2,(ushort)DataTypes.TFloatFreq_3CP,RegCategories.REG_MINMAX);
				// Trip-log registers are 21 bytes, one whole trip entry, read from offset 2 of the
				// trip-log reply. Several display types then print different parts of the same
				// bytes.
				InitStaticReg("Trip Target","LastTripTar",(int)RegEnum.Trip1Tar_3CP,21,(ushort)DataTypes.TripTar_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip Data","LastTripData",(int)RegEnum.Trip1Data_3CP,21,(ushort)DataTypes.TripData_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip Timestamp","LastTripTime",(int)RegEnum.Trip1Time_3CP,21,(ushort)DataTypes.TripTime_3CP,RegCategories.REG_LOG);
				// Unlike the rest of the trip-block registers, Trip1 is placed in the realtime
				// category.
				InitStaticReg("Trip","Trip1",(int)RegEnum.Trip1_3CP,21,(ushort)DataTypes.TripEntry_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Trip 1 Value 1","Trip1Value1",(int)RegEnum.Trip1Value1_3CP,2,(ushort)DataTypes.TripValue1_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Value 2","Trip1Value2",(int)RegEnum.Trip1Value2_3CP,2,(ushort)DataTypes.TripValue2_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Value 3","Trip1Value3",(int)RegEnum.Trip1Value3_3CP,2,(ushort)DataTypes.TripValue3_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Value 4","Trip1Value4",(int)RegEnum.Trip1Value4_3CP,2,(ushort)DataTypes.TripValue4_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Value 5","Trip1Value5",(int)RegEnum.Trip1Value5_3CP,2,(ushort)DataTypes.TripValue5_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Comm Status","Trip1Com",(int)RegEnum.Trip1Com_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Breaker Status","Trip1Brkr",(int)RegEnum.Trip1Brkr_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Year","Trip1Y",(int)RegEnum.Trip1Y_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Month","Trip1M",(int)RegEnum.Trip1M_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Day","Trip1D",(int)RegEnum.Trip1D_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Hour","Trip1h",(int)RegEnum.Trip1h_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Minute","Trip1m",(int)RegEnum.Trip1m_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Second","Trip1s",(int)RegEnum.Trip1s_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Tenths","Trip1t",(int)RegEnum.Trip1t_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 1","Trip1Lbl1",(int)RegEnum.Trip1Label1_3CP,21,(ushort)DataTypes.TripLabel1_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 2","Trip1Lbl2",(int)RegEnum.Trip1Label2_3CP,21,(ushort)DataTypes.TripLabel2_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 3","Trip1Lbl3",(int)RegEnum.Trip1Label3_3CP,21,(ushort)DataTypes.TripLabel3_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 4","Trip1Lbl4",(int)RegEnum.Trip1Label4_3CP,21,(ushort)DataTypes.TripLabel4_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 1 Label 5","Trip1Lbl5",(int)RegEnum.Trip1Label5_3CP,21,(ushort)DataTypes.TripLabel5_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Target","Trip2Tar",(int)RegEnum.Trip2Tar_3CP,21,(ushort)DataTypes.TripTar_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Data","Trip2Data",(int)RegEnum.Trip2Data_3CP,21,(ushort)DataTypes.TripData_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Timestamp","Trip2Time",(int)RegEnum.Trip2Time_3CP,21,(ushort)DataTypes.TripTime_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2","Trip2",(int)RegEnum.Trip2_3CP,21,(ushort)DataTypes.TripEntry_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Value 1","Trip2Value1",(int)RegEnum.Trip2Value1_3CP,2,(ushort)DataTypes.TripValue1_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Value 2","Trip2Value2",(int)RegEnum.Trip2Value2_3CP,2,(ushort)DataTypes.TripValue2_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Value 3","Trip2Value3",(int)RegEnum.Trip2Value3_3CP,2,(ushort)DataTypes.TripValue3_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Value 4","Trip2Value4",(int)RegEnum.Trip2Value4_3CP,2,(ushort)DataTypes.TripValue4_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Value 5","Trip2Value5",(int)RegEnum.Trip2Value5_3CP,2,(ushort)DataTypes.TripValue5_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Comm Status","Trip2Com",(int)RegEnum.Trip2Com_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Breaker Status","Trip2Brkr",(int)RegEnum.Trip2Brkr_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Year","Trip2Y",(int)RegEnum.Trip2Y_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Month","Trip2M",(int)RegEnum.Trip2M_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Day","Trip2D",(int)RegEnum.Trip2D_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Hour","Trip2h",(int)RegEnum.Trip2h_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Minute","Trip2m",(int)RegEnum.Trip2m_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Second","Trip2s",(int)RegEnum.Trip2s_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Tenths","Trip2t",(int)RegEnum.Trip2t_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 1","Trip2Lbl1",(int)RegEnum.Trip2Label1_3CP,21,(ushort)DataTypes.TripLabel1_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 2","Trip2Lbl2",(int)RegEnum.Trip2Label2_3CP,21,(ushort)DataTypes.TripLabel2_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 3","Trip2Lbl3",(int)RegEnum.Trip2Label3_3CP,21,(ushort)DataTypes.TripLabel3_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 4","Trip2Lbl4",(int)RegEnum.Trip2Label4_3CP,21,(ushort)DataTypes.TripLabel4_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 2 Label 5","Trip2Lbl5",(int)RegEnum.Trip2Label5_3CP,21,(ushort)DataTypes.TripLabel5_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Target","Trip3Tar",(int)RegEnum.Trip3Tar_3CP,21,(ushort)DataTypes.TripTar_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Data","Trip3Data",(int)RegEnum.Trip3Data_3CP,21,(ushort)DataTypes.TripData_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Timestamp","Trip3Time",(int)RegEnum.Trip3Time_3CP,21,(ushort)DataTypes.TripTime_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3","Trip3",(int)RegEnum.Trip3_3CP,21,(ushort)DataTypes.TripEntry_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Value 1","Trip3Value1",(int)RegEnum.Trip3Value1_3CP,2,(ushort)DataTypes.TripValue1_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Value 2","Trip3Value2",(int)RegEnum.Trip3Value2_3CP,2,(ushort)DataTypes.TripValue2_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Value 3","Trip3Value3",(int)RegEnum.Trip3Value3_3CP,2,(ushort)DataTypes.TripValue3_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Value 4","Trip3Value4",(int)RegEnum.Trip3Value4_3CP,2,(ushort)DataTypes.TripValue4_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Value 5","Trip3Value5",(int)RegEnum.Trip3Value5_3CP,2,(ushort)DataTypes.TripValue5_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Comm Status","Trip3Com",(int)RegEnum.Trip3Com_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Breaker Status","Trip3Brkr",(int)RegEnum.Trip3Brkr_3CP,2,(ushort)DataTypes.UShort,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Year","Trip3Y",(int)RegEnum.Trip3Y_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Month","Trip3M",(int)RegEnum.Trip3M_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Day","Trip3D",(int)RegEnum.Trip3D_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Hour","Trip3h",(int)RegEnum.Trip3h_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Minute","Trip3m",(int)RegEnum.Trip3m_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Second","Trip3s",(int)RegEnum.Trip3s_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Tenths","Trip3t",(int)RegEnum.Trip3t_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 1","Trip3Lbl1",(int)RegEnum.Trip3Label1_3CP,21,(ushort)DataTypes.TripLabel1_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 2","Trip3Lbl2",(int)RegEnum.Trip3Label2_3CP,21,(ushort)DataTypes.TripLabel2_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 3","Trip3Lbl3",(int)RegEnum.Trip3Label3_3CP,21,(ushort)DataTypes.TripLabel3_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 4","Trip3Lbl4",(int)RegEnum.Trip3Label4_3CP,21,(ushort)DataTypes.TripLabel4_3CP,RegCategories.REG_LOG);
				InitStaticReg("Trip 3 Label 5","Trip3Lbl5",(int)RegEnum.Trip3Label5_3CP,21,(ushort)DataTypes.TripLabel5_3CP,RegCategories.REG_LOG);
				// The event count is a single byte read ahead of the event entry in the same
				// reply.
				InitStaticReg("Number of Events","NumEvents",(int)RegEnum.NumEvents_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_EVENT_LOG);
				// An event is 11 bytes: code, two single bytes, then four two-byte values. This
				// matches the offsets the separate event registers use: code at 2, minute at 3,
				// second at 4, values at 5, 7, 9 and 11.
				InitStaticReg("Event","Event",(int)RegEnum.Event_3CP,11,(ushort)DataTypes.TEvent_3CP,RegCategories.REG_REALTIME);
				InitStaticReg("Event Code","EventCode",(int)RegEnum.EventCode_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event Minute","EventMin",(int)RegEnum.EventMin_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event Second","EventSec",(int)RegEnum.EventSec_3CP,1,(ushort)DataTypes.UChar,RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event Value 1","EventV1",(int)RegEnum.EventV1_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event Value 2","EventV2",(int)RegEnum.EventV2_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event Value 3","EventV3",(int)RegEnum.EventV3_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_EVENT_LOG);
				InitStaticReg("Event Value 4","EventV4",(int)RegEnum.EventV4_3CP,2,(ushort)DataTypes.Short,RegCategories.REG_EVENT_LOG);
				// Nine bytes read from offset 0 of the alarm-log reply, displayed by the base
				// class through the generic Other type.
				InitStaticReg("Alarm","Alarm",(int)RegEnum.Alarm_3CP,9,(ushort)DataTypes.Other,RegCategories.REG_STATUS);
				InitStaticReg("Error Code","ErrCode",(int)RegEnum.ErrorCode_3CP,1,(ushort)DataTypes.TErrCode_3CP,RegCategories.REG_STATUS);
				// Comm has neither a get nor a set packet in RegPktInfos, so Receive never writes
				// it. The two string entries pair discrete value 1 with Ok and 0 with FAIL, with
				// 0xff stored as the mask for both.
				InitStaticReg("Communications Status","Comm",(int)RegEnum.Comm_3CP,1,(ushort)DataTypes.TDiscrete,RegCategories.REG_BINARY_STAT);
				// These arrays are reassigned on every call, even when InitStaticReg kept an
				// earlier entry for this slot.
				RegInfos[(int)RegEnum.Comm_3CP].NumStrings = 2;
				RegInfos[(int)RegEnum.Comm_3CP].Strings = new string[2];
				RegInfos[(int)RegEnum.Comm_3CP].StrValues = new int[2];
				RegInfos[(int)RegEnum.Comm_3CP].BitMasks = new ushort[2];
				RegInfos[(int)RegEnum.Comm_3CP].Strings[0] = "Ok";
				RegInfos[(int)RegEnum.Comm_3CP].StrValues[0] = 1;
				RegInfos[(int)RegEnum.Comm_3CP].BitMasks[0] = 0xff;
				RegInfos[(int)RegEnum.Comm_3CP].Strings[1] = "FAIL";
				RegInfos[(int)RegEnum.Comm_3CP].StrValues[1] = 0;
				RegInfos[(int)RegEnum.Comm_3CP].BitMasks[1] = 0xff;
				// Same two-string setup for the filtered communications status, which uses the
				// TFilter type instead of TDiscrete.
				InitStaticReg("Communications Status Filtered","CommF",(int)RegEnum.CommF_3CP,1,(ushort)DataTypes.TFilter,RegCategories.REG_BINARY_STAT);
				RegInfos[(int)RegEnum.CommF_3CP].NumStrings = 2;
				RegInfos[(int)RegEnum.CommF_3CP].Strings = new string[2];
				RegInfos[(int)RegEnum.CommF_3CP].StrValues = new int[2];
				RegInfos[(int)RegEnum.CommF_3CP].BitMasks = new ushort[2];
				RegInfos[(int)RegEnum.CommF_3CP].Strings[0] = "Ok";
				RegInfos[(int)RegEnum.CommF_3CP].StrValues[0] = 1;
				RegInfos[(int)RegEnum.CommF_3CP].BitMasks[0] = 0xff;
				RegInfos[(int)RegEnum.CommF_3CP].Strings[1] = "FAIL";
				RegInfos[(int)RegEnum.CommF_3CP].StrValues[1] = 0;
				RegInfos[(int)RegEnum.CommF_3CP].BitMasks[1] = 0xff;
			}
			catch (Exception E)
			{
				// The method is static and has no instance logger, so it opens the Application
				// event log directly, writes one entry and disposes the log.
				System.Diagnostics.EventLog aEventLog;
				aEventLog = new System.Diagnostics.EventLog("Application");
				aEventLog.Source = "Access Energy Manager DDI";
				aEventLog.WriteEntry("Error in InitStaticRegInfo. "+E.Message,System.Diagnostics.EventLogEntryType.Error);
				aEventLog.Dispose();
			}
			// Reports only the first empty register ID and stops. A gap means a RegEnum member got
			// no InitStaticReg call, and InitReg for that ID would then receive a null
			// description.
			for(int i = 0; i < n; i++)
			{
				if (RegInfos[i] == null)
				{
					System.Diagnostics.EventLog aEventLog;
					aEventLog = new System.Diagnostics.EventLog("Application");
					aEventLog.Source = "Access Energy Manager DDI";
					aEventLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: "+i,System.Diagnostics.EventLogEntryType.Error);
					aEventLog.Dispose();
					return;
				}
			}
		}
		/// <summary>
		/// Creates this device's register for ID R from the shared description and stores it in
		/// Regs. Regs must already be allocated; the constructor does that before calling
		/// InitRegInfo.
		/// </summary>
		public void InitReg(int R)
		{
			Register aReg;
			aReg = new Register(RegInfos[R],this);
			Regs[R] = aReg;
			aReg.RegID = R;
		}
		/// <summary>
		/// Builds the per-device register list in three steps: shared descriptions, optional
		/// Nameable flags from the database, then per-register names, scales and offsets. Any
		/// exception is logged, and the fallback loop fills the empty Regs slots, so the device
		/// keeps every register even when the database cannot be read.
		/// </summary>
		private void InitRegInfo()
		{
			try
			{
				int i;

				InitStaticRegInfo();

				DAL.Registers dbRegs = null;
				Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms = null;
				// Nameable is set on the shared description before the registers are built, so it
				// applies to every device of this type in the process, not only to DevID.
				if (UseAEM_DB)
				{
					objClientSecPerms = new Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms();
					dbRegs = new DAL.Registers();
					System.Data.SqlClient.SqlDataReader rdr = dbRegs.GetNameableRegisterList(objClientSecPerms, DevID);
					try
					{
					while (rdr.Read())
					{
						int regID = rdr.GetInt32(0);
						RegInfos[regID].Nameable = true;
					}
					}
					finally
					{
						// The reader is closed in finally so a failing row does not leave it open
						// before the catch below runs.
						rdr.Close();
					}
				}

				// NumRegs is set from RegEnum.NumRegs in the constructor before this method runs.
				for(i = 0; i < NumRegs; i++)
				{
					InitReg(i);
				}

				if (UseAEM_DB)
				{
					// Each custom row replaces the register's description with a renamed copy, so
					// the shared RegInfos entry keeps its default name. It also stores the scale
					// and offset that GetTripLabelsAndValues applies as Scale * (Offset + raw).
					System.Data.SqlClient.SqlDataReader rdr = dbRegs.GetCustomRegisterList(objClientSecPerms, DevID);
					try
					{
					while (rdr.Read())
					{
						int regID = rdr.GetInt32(0);
						string name = rdr.GetString(1);
						float scale = rdr.GetFloat(2);
						float offset = rdr.GetFloat(3);
						RegisterInfo ri = new RegisterInfo(RegInfos[regID]);
						ri.Name = name;
						Regs[regID].Info = ri;
						Regs[regID].Scale = scale;
						Regs[regID].Offset = offset;
					}
					}
					finally
					{
						rdr.Close();
					}
				}
			}
			catch (Exception E)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitRegInfo. "+E.Message,System.Diagnostics.EventLogEntryType.Error);
				// Only empty slots are built here, so registers created before the failure keep
				// any custom settings already applied to them.
				for(int i = 0; i < NumRegs; i++)
				{
					if (Regs[i] == null)
					{
						InitReg(i);
					}
				}
			}
		}
		/// <summary>
		/// Builds the shared packet mapping once per process. As the indices show, each entry gives
		/// the set packet, the byte offset in its data, the get packet and the byte offset in its
		/// reply; -1 as a packet index means none. For example, Prot_AmpUnbal_3CP is set by
		/// SetProtAmpUnbal_3CP (12) at offset 0 and read from ReqProtAmpUnbal_3CP (11) at offset 2.
		/// </summary>
		private void InitRegPktInfo()
		{
			try
			{
				if (RegPktInfos != null)
					return;
				int i;
				RegPktInfos = new RegPktInfoList((int)RegEnum.NumRegs);
				// Realtime values come from the ReqRealtime_3CP reply: currents in two-byte steps
				// from offset 2, voltages from offset 22, then power, energy, power factor and
				// frequency up to offset 60.
				RegPktInfos[(int)RegEnum.APhA_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,2);
				RegPktInfos[(int)RegEnum.APhB_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,4);
				RegPktInfos[(int)RegEnum.APhC_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,6);
				RegPktInfos[(int)RegEnum.AGnd_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,8);
				RegPktInfos[(int)RegEnum.ANeu_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,10);
				RegPktInfos[(int)RegEnum.AAvg_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,12);
				RegPktInfos[(int)RegEnum.VPhA_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,22);
				RegPktInfos[(int)RegEnum.VPhB_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,24);
				RegPktInfos[(int)RegEnum.VPhC_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,26);
				RegPktInfos[(int)RegEnum.VAvgLN_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,28);
				RegPktInfos[(int)RegEnum.VPhAB_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,30);
				RegPktInfos[(int)RegEnum.VPhBC_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,32);
				RegPktInfos[(int)RegEnum.VPhCA_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,34);
				RegPktInfos[(int)RegEnum.VAvgLL_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,36);
				RegPktInfos[(int)RegEnum.KVa_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,38);
				RegPktInfos[(int)RegEnum.Kw_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,40);
				RegPktInfos[(int)RegEnum.KwD_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,42);
				RegPktInfos[(int)RegEnum.KwHr_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,44);
				RegPktInfos[(int)RegEnum.RKwHr_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,48);
				RegPktInfos[(int)RegEnum.KVar_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,52);
				RegPktInfos[(int)RegEnum.KVarHr_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,54);
				RegPktInfos[(int)RegEnum.PF_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,58);
				RegPktInfos[(int)RegEnum.Freq_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,60);
				RegPktInfos[(int)RegEnum.Aux_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,18);
				RegPktInfos[(int)RegEnum.Watchdog_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,16);
				// Pickup, Target, Breaker position and communications status all start at offset
				// 14. For realtime replies, Receive later collapses the Breaker position bytes
				// into a 0/1/2 code.
				RegPktInfos[(int)RegEnum.Pickup_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,14);
				RegPktInfos[(int)RegEnum.Target_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,14);
				RegPktInfos[(int)RegEnum.Brkr_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,14);
				RegPktInfos[(int)RegEnum.ComStat_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,14);
				RegPktInfos[(int)RegEnum.BrkrStat_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,16);
				RegPktInfos[(int)RegEnum.AlarmStat_3CP] = new RegPktInfo(-1,0,(int)PktEnum.ReqRealtime_3CP,18);
				// Configuration values are read from ReqSettings_3CP (packet 0). Phase and ground
				// sensor share SetSensor_3CP (4) at offsets 0 and 2, so sending either one carries
				// the current values of both.
				RegPktInfos[(int)RegEnum.PhaseSensor_3CP] = new RegPktInfo(4,0,0,3);
				RegPktInfos[(int)RegEnum.GndSensor_3CP] = new RegPktInfo(4,2,0,5);
				RegPktInfos[(int)RegEnum.VScale_3CP] = new RegPktInfo(5,0,0,7);
				RegPktInfos[(int)RegEnum.PCN_3CP] = new RegPktInfo(9,2,0,9);
				// The PCN Id goes out with the product code in SetPCN_3CP but is never read back.
				RegPktInfos[(int)RegEnum.PCNId_3CP] = new RegPktInfo(9,0,-1,0);
				// The clock fields map to offsets 0 to 5 of SetTime_3CP. Poll copies these
				// registers there, but its own time case then overwrites the same six bytes with
				// the host clock.
				RegPktInfos[(int)RegEnum.Year_3CP] = new RegPktInfo(6,0,0,11);
				RegPktInfos[(int)RegEnum.Month_3CP] = new RegPktInfo(6,1,0,12);
				RegPktInfos[(int)RegEnum.Day_3CP] = new RegPktInfo(6,2,0,13);
				RegPktInfos[(int)RegEnum.Hour_3CP] = new RegPktInfo(6,3,0,14);
				RegPktInfos[(int)RegEnum.Minute_3CP] = new RegPktInfo(6,4,0,15);
				RegPktInfos[(int)RegEnum.Second_3CP] = new RegPktInfo(6,5,0,16);
				// The address is set through SetAddr_3CP and read from offset 0 of the GetAddr_3CP
				// reply.
				RegPktInfos[(int)RegEnum.Addr_3CP] = new RegPktInfo(1,0,2,0);
				// Baud is write-through SetBaud_3CP and read from offset 1 of the settings reply.
				RegPktInfos[(int)RegEnum.Baud_3CP] = new RegPktInfo(3,0,0,1);
				// The breaker counter and the kW demand pair each have their own Req packet; their
				// values start at reply offset 1.
				RegPktInfos[(int)RegEnum.BrkrCntr_3CP] = new RegPktInfo(56,0,55,1);
				RegPktInfos[(int)RegEnum.KwDLength_3CP] = new RegPktInfo(58,0,57,1);
				RegPktInfos[(int)RegEnum.KwDPeriod_3CP] = new RegPktInfo(58,1,57,2);
				RegPktInfos[(int)RegEnum.VMode_3CP] = new RegPktInfo(59,0,0,9);
				RegPktInfos[(int)RegEnum.PRot_3CP] = new RegPktInfo(60,0,0,9);
				RegPktInfos[(int)RegEnum.PInv_3CP] = new RegPktInfo(61,0,0,9);
				RegPktInfos[(int)RegEnum.PW_3CP] = new RegPktInfo(62,0,-1,0);
				// Both calibration bytes travel together in SetCalib_3CP and come back from
				// ReqCalib_3CP at offsets 1 and 2.
				RegPktInfos[(int)RegEnum.Cal1_3CP] = new RegPktInfo(7,0,8,1);
				RegPktInfos[(int)RegEnum.Cal2_3CP] = new RegPktInfo(7,1,8,2);
				// Read-only: only a get packet, ReqCommVer_3CP, at reply offset 1.
				RegPktInfos[(int)RegEnum.CommVer_3CP] = new RegPktInfo(-1,0,10,1);
				// Each protection group uses a matching Set and Req packet, and every reply offset
				// is the set offset plus 2; for example, the time is at set offset 1 and reply
				// offset 3.
				RegPktInfos[(int)RegEnum.Prot_AmpUnbal_3CP] = new RegPktInfo(12,0,11,2);
				RegPktInfos[(int)RegEnum.Prot_AmpUnbalTime_3CP] = new RegPktInfo(12,1,11,3);
				RegPktInfos[(int)RegEnum.Prot_AmpUnbalEnable_3CP] = new RegPktInfo(12,2,11,4);
				RegPktInfos[(int)RegEnum.Prot_VoltUnbal_3CP] = new RegPktInfo(14,0,13,2);
				RegPktInfos[(int)RegEnum.Prot_VoltUnbalTime_3CP] = new RegPktInfo(14,1,13,3);
				RegPktInfos[(int)RegEnum.Prot_VoltUnbalEnable_3CP] = new RegPktInfo(14,2,13,4);
				// Here the threshold is two bytes, so time and enable move to set offsets 2 and 3
				// and reply offsets 4 and 5.
				RegPktInfos[(int)RegEnum.Prot_UnderVolt_3CP] = new RegPktInfo(16,0,15,2);
				RegPktInfos[(int)RegEnum.Prot_UnderVoltTime_3CP] = new RegPktInfo(16,2,15,4);
				RegPktInfos[(int)RegEnum.Prot_UnderVoltEnable_3CP] = new RegPktInfo(16,3,15,5);
				RegPktInfos[(int)RegEnum.Prot_OverVolt_3CP] = new RegPktInfo(18,0,17,2);
				RegPktInfos[(int)RegEnum.Prot_OverVoltTime_3CP] = new RegPktInfo(18,2,17,4);
				RegPktInfos[(int)RegEnum.Prot_OverVoltEnable_3CP] = new RegPktInfo(18,3,17,5);
				RegPktInfos[(int)RegEnum.Prot_UnderFreq_3CP] = new RegPktInfo(20,0,19,2);
				RegPktInfos[(int)RegEnum.Prot_UnderFreqTime_3CP] = new RegPktInfo(20,2,19,4);
				RegPktInfos[(int)RegEnum.Prot_UnderFreqEnable_3CP] = new RegPktInfo(20,3,19,5);
				RegPktInfos[(int)RegEnum.Prot_OverFreq_3CP] = new RegPktInfo(22,0,21,2);
				RegPktInfos[(int)RegEnum.Prot_OverFreqTime_3CP] = new RegPktInfo(22,2,21,4);
				RegPktInfos[(int)RegEnum.Prot_OverFreqEnable_3CP] = new RegPktInfo(22,3,21,5);
				RegPktInfos[(int)RegEnum.Prot_RevPower_3CP] = new RegPktInfo(24,0,23,2);
				RegPktInfos[(int)RegEnum.Prot_RevPowerTime_3CP] = new RegPktInfo(24,2,23,4);
				RegPktInfos[(int)RegEnum.Prot_RevPowerEnable_3CP] = new RegPktInfo(24,3,23,5);
				RegPktInfos[(int)RegEnum.SP_OverCurrent_3CP] = new RegPktInfo(26,0,25,2);
				RegPktInfos[(int)RegEnum.SP_OverCurrentTime_3CP] = new RegPktInfo(26,2,25,4);
				RegPktInfos[(int)RegEnum.SP_OverCurrentEnable_3CP] = new RegPktInfo(26,3,25,5);
				RegPktInfos[(int)RegEnum.SP_OverGround_3CP] = new RegPktInfo(28,0,27,2);
				RegPktInfos[(int)RegEnum.SP_OverGroundTime_3CP] = new RegPktInfo(28,2,27,4);
				RegPktInfos[(int)RegEnum.SP_OverGroundEnable_3CP] = new RegPktInfo(28,3,27,5);
				RegPktInfos[(int)RegEnum.SP_OverNeutral_3CP] = new RegPktInfo(30,0,29,2);
				RegPktInfos[(int)RegEnum.SP_OverNeutralTime_3CP] = new RegPktInfo(30,2,29,4);
				RegPktInfos[(int)RegEnum.SP_OverNeutralEnable_3CP] = new RegPktInfo(30,3,29,5);
				RegPktInfos[(int)RegEnum.SP_AmpUnbal_3CP] = new RegPktInfo(32,0,31,2);
				RegPktInfos[(int)RegEnum.SP_AmpUnbalTime_3CP] = new RegPktInfo(32,2,31,4);
				RegPktInfos[(int)RegEnum.SP_AmpUnbalEnable_3CP] = new RegPktInfo(32,3,31,5);
				RegPktInfos[(int)RegEnum.SP_VoltUnbal_3CP] = new RegPktInfo(34,0,33,2);
				RegPktInfos[(int)RegEnum.SP_VoltUnbalTime_3CP] = new RegPktInfo(34,2,33,4);
				RegPktInfos[(int)RegEnum.SP_VoltUnbalEnable_3CP] = new RegPktInfo(34,3,33,5);
				RegPktInfos[(int)RegEnum.SP_UnderVolt_3CP] = new RegPktInfo(36,0,35,2);
				RegPktInfos[(int)RegEnum.SP_UnderVoltTime_3CP] = new RegPktInfo(36,2,35,4);
				RegPktInfos[(int)RegEnum.SP_UnderVoltEnable_3CP] = new RegPktInfo(36,3,35,5);
				RegPktInfos[(int)RegEnum.SP_OverVolt_3CP] = new RegPktInfo(38,0,37,2);
				RegPktInfos[(int)RegEnum.SP_OverVoltTime_3CP] = new RegPktInfo(38,2,37,4);
				RegPktInfos[(int)RegEnum.SP_OverVoltEnable_3CP] = new RegPktInfo(38,3,37,5);
				RegPktInfos[(int)RegEnum.SP_UnderFreq_3CP] = new RegPktInfo(40,0,39,2);
				RegPktInfos[(int)RegEnum.SP_UnderFreqTime_3CP] = new RegPktInfo(40,2,39,4);
				RegPktInfos[(int)RegEnum.SP_UnderFreqEnable_3CP] = new RegPktInfo(40,3,39,5);
				RegPktInfos[(int)RegEnum.SP_OverFreq_3CP] = new RegPktInfo(42,0,41,2);
				RegPktInfos[(int)RegEnum.SP_OverFreqTime_3CP] = new RegPktInfo(42,2,41,4);
				RegPktInfos[(int)RegEnum.SP_OverFreqEnable_3CP] = new RegPktInfo(42,3,41,5);
				RegPktInfos[(int)RegEnum.SP_RevPower_3CP] = new RegPktInfo(44,0,43,2);
				RegPktInfos[(int)RegEnum.SP_RevPowerTime_3CP] = new RegPktInfo(44,2,43,4);
				RegPktInfos[(int)RegEnum.SP_RevPowerEnable_3CP] = new RegPktInfo(44,3,43,5);
				RegPktInfos[(int)RegEnum.SP_OverKw_3CP] = new RegPktInfo(46,0,45,2);
				RegPktInfos[(int)RegEnum.SP_OverKwTime_3CP] = new RegPktInfo(46,2,45,4);
				RegPktInfos[(int)RegEnum.SP_OverKwEnable_3CP] = new RegPktInfo(46,3,45,5);
				RegPktInfos[(int)RegEnum.SP_OverKwD_3CP] = new RegPktInfo(48,0,47,2);
				RegPktInfos[(int)RegEnum.SP_OverKwDTime_3CP] = new RegPktInfo(48,2,47,4);
				RegPktInfos[(int)RegEnum.SP_OverKwDEnable_3CP] = new RegPktInfo(48,3,47,5);
				RegPktInfos[(int)RegEnum.SP_OverKVar_3CP] = new RegPktInfo(50,0,49,2);
				RegPktInfos[(int)RegEnum.SP_OverKVarTime_3CP] = new RegPktInfo(50,2,49,4);
				RegPktInfos[(int)RegEnum.SP_OverKVarEnable_3CP] = new RegPktInfo(50,3,49,5);
				RegPktInfos[(int)RegEnum.SP_OverKVa_3CP] = new RegPktInfo(52,0,51,2);
				RegPktInfos[(int)RegEnum.SP_OverKVaTime_3CP] = new RegPktInfo(52,2,51,4);
				RegPktInfos[(int)RegEnum.SP_OverKVaEnable_3CP] = new RegPktInfo(52,3,51,5);
				// The power-factor group has two two-byte setpoints, so time and enable sit at set
				// offsets 4 and 5 (reply offsets 6 and 7).
				RegPktInfos[(int)RegEnum.SP_PF1_3CP] = new RegPktInfo(54,0,53,2);
				RegPktInfos[(int)RegEnum.SP_PF2_3CP] = new RegPktInfo(54,2,53,4);
				RegPktInfos[(int)RegEnum.SP_PFTime_3CP] = new RegPktInfo(54,4,53,6);
				RegPktInfos[(int)RegEnum.SP_PFEnable_3CP] = new RegPktInfo(54,5,53,7);
				// Commands map only to their action packet at offset 0; Poll adds the arm step.
				RegPktInfos[(int)RegEnum.CmdTrip_3CP] = new RegPktInfo(65,0,-1,0);
				RegPktInfos[(int)RegEnum.CmdClose_3CP] = new RegPktInfo(67,0,-1,0);
				RegPktInfos[(int)RegEnum.CmdOpenAux_3CP] = new RegPktInfo(69,0,-1,0);
				RegPktInfos[(int)RegEnum.CmdCloseAux_3CP] = new RegPktInfo(71,0,-1,0);
				// The enable flags each have their own set packet but are read from the settings
				// reply at offset 9, the same offset used by the volt mode, rotation, inversion
				// and product code registers.
				RegPktInfos[(int)RegEnum.TripEnable_3CP] = new RegPktInfo(72,0,0,9);
				RegPktInfos[(int)RegEnum.CloseEnable_3CP] = new RegPktInfo(73,0,0,9);
				RegPktInfos[(int)RegEnum.AuxEnable_3CP] = new RegPktInfo(74,0,0,9);
				// All clear commands share CmdReset_3CP with no get side. Poll writes the reset
				// code itself, so the offsets here carry no value.
				RegPktInfos[(int)RegEnum.ClearEventLog_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearMinMax_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearTripLog_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearTargets_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearKwHr_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearKVarHr_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearKwD_3CP] = new RegPktInfo(75,0,-1,0);
				RegPktInfos[(int)RegEnum.ClearAlarmLog_3CP] = new RegPktInfo(75,0,-1,0);
				// Minimum values come from the ReqMin_3CP reply from offset 2, in the same order
				// as the realtime block; maximum values use the same offsets in the ReqMax_3CP
				// reply.
				RegPktInfos[(int)RegEnum.MinAPhA_3CP] = new RegPktInfo(-1,0,77,2);
				RegPktInfos[(int)RegEnum.MinAPhB_3CP] = new RegPktInfo(-1,0,77,4);
				RegPktInfos[(int)RegEnum.MinAPhC_3CP] = new RegPktInfo(-1,0,77,6);
				RegPktInfos[(int)RegEnum.MinAGnd_3CP] = new RegPktInfo(-1,0,77,8);
				RegPktInfos[(int)RegEnum.MinANeu_3CP] = new RegPktInfo(-1,0,77,10);
				RegPktInfos[(int)RegEnum.MinAAvg_3CP] = new RegPktInfo(-1,0,77,12);
				RegPktInfos[(int)RegEnum.MinVPhA_3CP] = new RegPktInfo(-1,0,77,14);
				RegPktInfos[(int)RegEnum.MinVPhB_3CP] = new RegPktInfo(-1,0,77,16);
				RegPktInfos[(int)RegEnum.MinVPhC_3CP] = new RegPktInfo(-1,0,77,18);
				RegPktInfos[(int)RegEnum.MinVAvgLN_3CP] = new RegPktInfo(-1,0,77,20);
				RegPktInfos[(int)RegEnum.MinVPhAB_3CP] = new RegPktInfo(-1,0,77,22);
				RegPktInfos[(int)RegEnum.MinVPhBC_3CP] = new RegPktInfo(-1,0,77,24);
				RegPktInfos[(int)RegEnum.MinVPhCA_3CP] = new RegPktInfo(-1,0,77,26);
				RegPktInfos[(int)RegEnum.MinVAvgLL_3CP] = new RegPktInfo(-1,0,77,28);
				// kW and kVA are listed out of offset order: kVA is at 30 and kW at 32, matching
				// the realtime layout where kVA comes before kW.
				RegPktInfos[(int)RegEnum.MinKw_3CP] = new RegPktInfo(-1,0,77,32);
				RegPktInfos[(int)RegEnum.MinKVa_3CP] = new RegPktInfo(-1,0,77,30);
				RegPktInfos[(int)RegEnum.MinKVar_3CP] = new RegPktInfo(-1,0,77,36);
				RegPktInfos[(int)RegEnum.MinKwD_3CP] = new RegPktInfo(-1,0,77,34);
				RegPktInfos[(int)RegEnum.MinPF_3CP] = new RegPktInfo(-1,0,77,38);
				RegPktInfos[(int)RegEnum.MinFreq_3CP] = new RegPktInfo(-1,0,77,40);
				RegPktInfos[(int)RegEnum.MaxAPhA_3CP] = new RegPktInfo(-1,0,78,2);
				RegPktInfos[(int)RegEnum.MaxAPhB_3CP] = new RegPktInfo(-1,0,78,4);
				RegPktInfos[(int)RegEnum.MaxAPhC_3CP] = new RegPktInfo(-1,0,78,6);
				RegPktInfos[(int)RegEnum.MaxAGnd_3CP] = new RegPktInfo(-1,0,78,8);
				RegPktInfos[(int)RegEnum.MaxANeu_3CP] = new RegPktInfo(-1,0,78,10);
				RegPktInfos[(int)RegEnum.MaxAAvg_3CP] = new RegPktInfo(-1,0,78,12);
				RegPktInfos[(int)RegEnum.MaxVPhA_3CP] = new RegPktInfo(-1,0,78,14);
				RegPktInfos[(int)RegEnum.MaxVPhB_3CP] = new RegPktInfo(-1,0,78,16);
				RegPktInfos[(int)RegEnum.MaxVPhC_3CP] = new RegPktInfo(-1,0,78,18);
				RegPktInfos[(int)RegEnum.MaxVAvgLN_3CP] = new RegPktInfo(-1,0,78,20);
				RegPktInfos[(int)RegEnum.MaxVPhAB_3CP] = new RegPktInfo(-1,0,78,22);
				RegPktInfos[(int)RegEnum.MaxVPhBC_3CP] = new RegPktInfo(-1,0,78,24);
				RegPktInfos[(int)RegEnum.MaxVPhCA_3CP] = new RegPktInfo(-1,0,78,26);
				RegPktInfos[(int)RegEnum.MaxVAvgLL_3CP] = new RegPktInfo(-1,0,78,28);
				RegPktInfos[(int)RegEnum.MaxKw_3CP] = new RegPktInfo(-1,0,78,32);
				RegPktInfos[(int)RegEnum.MaxKVa_3CP] = new RegPktInfo(-1,0,78,30);
				RegPktInfos[(int)RegEnum.MaxKVar_3CP] = new RegPktInfo(-1,0,78,36);
				RegPktInfos[(int)RegEnum.MaxKwD_3CP] = new RegPktInfo(-1,0,78,34);
				RegPktInfos[(int)RegEnum.MaxPF_3CP] = new RegPktInfo(-1,0,78,38);
				RegPktInfos[(int)RegEnum.MaxFreq_3CP] = new RegPktInfo(-1,0,78,40);
				// Trip-log registers read from their trip's reply, where the 21-byte entry starts
				// at offset 2. Each field's packet offset is therefore its entry offset plus 2;
				// for example, the breaker-target word at entry offset 12 is read as Trip1Brkr_3CP
				// from packet offset 14.
				RegPktInfos[(int)RegEnum.Trip1Tar_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Data_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Time_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Value1_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Value2_3CP] = new RegPktInfo(-1,0,79,4);
				RegPktInfos[(int)RegEnum.Trip1Value3_3CP] = new RegPktInfo(-1,0,79,6);
				RegPktInfos[(int)RegEnum.Trip1Value4_3CP] = new RegPktInfo(-1,0,79,8);
				RegPktInfos[(int)RegEnum.Trip1Value5_3CP] = new RegPktInfo(-1,0,79,10);
				RegPktInfos[(int)RegEnum.Trip1Com_3CP] = new RegPktInfo(-1,0,79,12);
				RegPktInfos[(int)RegEnum.Trip1Brkr_3CP] = new RegPktInfo(-1,0,79,14);
				RegPktInfos[(int)RegEnum.Trip1Y_3CP] = new RegPktInfo(-1,0,79,16);
				RegPktInfos[(int)RegEnum.Trip1M_3CP] = new RegPktInfo(-1,0,79,17);
				RegPktInfos[(int)RegEnum.Trip1D_3CP] = new RegPktInfo(-1,0,79,18);
				RegPktInfos[(int)RegEnum.Trip1h_3CP] = new RegPktInfo(-1,0,79,19);
				RegPktInfos[(int)RegEnum.Trip1m_3CP] = new RegPktInfo(-1,0,79,20);
				RegPktInfos[(int)RegEnum.Trip1s_3CP] = new RegPktInfo(-1,0,79,21);
				RegPktInfos[(int)RegEnum.Trip1t_3CP] = new RegPktInfo(-1,0,79,22);
				// Label registers read the whole entry at offset 2; Sprintf then locates their
				// trip through GetTripRegs.
				RegPktInfos[(int)RegEnum.Trip1Label1_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Label2_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Label3_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Label4_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip1Label5_3CP] = new RegPktInfo(-1,0,79,2);
				RegPktInfos[(int)RegEnum.Trip2Tar_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Data_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Time_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Value1_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Value2_3CP] = new RegPktInfo(-1,0,80,4);
				RegPktInfos[(int)RegEnum.Trip2Value3_3CP] = new RegPktInfo(-1,0,80,6);
				RegPktInfos[(int)RegEnum.Trip2Value4_3CP] = new RegPktInfo(-1,0,80,8);
				RegPktInfos[(int)RegEnum.Trip2Value5_3CP] = new RegPktInfo(-1,0,80,10);
				RegPktInfos[(int)RegEnum.Trip2Com_3CP] = new RegPktInfo(-1,0,80,12);
				RegPktInfos[(int)RegEnum.Trip2Brkr_3CP] = new RegPktInfo(-1,0,80,14);
				RegPktInfos[(int)RegEnum.Trip2Y_3CP] = new RegPktInfo(-1,0,80,16);
				RegPktInfos[(int)RegEnum.Trip2M_3CP] = new RegPktInfo(-1,0,80,17);
				RegPktInfos[(int)RegEnum.Trip2D_3CP] = new RegPktInfo(-1,0,80,18);
				RegPktInfos[(int)RegEnum.Trip2h_3CP] = new RegPktInfo(-1,0,80,19);
				RegPktInfos[(int)RegEnum.Trip2m_3CP] = new RegPktInfo(-1,0,80,20);
				RegPktInfos[(int)RegEnum.Trip2s_3CP] = new RegPktInfo(-1,0,80,21);
				RegPktInfos[(int)RegEnum.Trip2t_3CP] = new RegPktInfo(-1,0,80,22);
				RegPktInfos[(int)RegEnum.Trip2Label1_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Label2_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Label3_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Label4_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip2Label5_3CP] = new RegPktInfo(-1,0,80,2);
				RegPktInfos[(int)RegEnum.Trip3Tar_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Data_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Time_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Value1_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Value2_3CP] = new RegPktInfo(-1,0,81,4);
				RegPktInfos[(int)RegEnum.Trip3Value3_3CP] = new RegPktInfo(-1,0,81,6);
				RegPktInfos[(int)RegEnum.Trip3Value4_3CP] = new RegPktInfo(-1,0,81,8);
				RegPktInfos[(int)RegEnum.Trip3Value5_3CP] = new RegPktInfo(-1,0,81,10);
				RegPktInfos[(int)RegEnum.Trip3Com_3CP] = new RegPktInfo(-1,0,81,12);
				RegPktInfos[(int)RegEnum.Trip3Brkr_3CP] = new RegPktInfo(-1,0,81,14);
				RegPktInfos[(int)RegEnum.Trip3Y_3CP] = new RegPktInfo(-1,0,81,16);
				RegPktInfos[(int)RegEnum.Trip3M_3CP] = new RegPktInfo(-1,0,81,17);
				RegPktInfos[(int)RegEnum.Trip3D_3CP] = new RegPktInfo(-1,0,81,18);
				RegPktInfos[(int)RegEnum.Trip3h_3CP] = new RegPktInfo(-1,0,81,19);
				RegPktInfos[(int)RegEnum.Trip3m_3CP] = new RegPktInfo(-1,0,81,20);
				RegPktInfos[(int)RegEnum.Trip3s_3CP] = new RegPktInfo(-1,0,81,21);
				RegPktInfos[(int)RegEnum.Trip3t_3CP] = new RegPktInfo(-1,0,81,22);
				RegPktInfos[(int)RegEnum.Trip3Label1_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Label2_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Label3_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Label4_3CP] = new RegPktInfo(-1,0,81,2);
				RegPktInfos[(int)RegEnum.Trip3Label5_3CP] = new RegPktInfo(-1,0,81,2);
				// Event fields come from ReqEventLog_3CP: the count at offset 1, then the 11-byte
				// event from offset 2.
				RegPktInfos[(int)RegEnum.NumEvents_3CP] = new RegPktInfo(-1,0,82,1);
				RegPktInfos[(int)RegEnum.Event_3CP] = new RegPktInfo(-1,0,82,2);
				RegPktInfos[(int)RegEnum.EventCode_3CP] = new RegPktInfo(-1,0,82,2);
				RegPktInfos[(int)RegEnum.EventMin_3CP] = new RegPktInfo(-1,0,82,3);
				RegPktInfos[(int)RegEnum.EventSec_3CP] = new RegPktInfo(-1,0,82,4);
				RegPktInfos[(int)RegEnum.EventV1_3CP] = new RegPktInfo(-1,0,82,5);
				RegPktInfos[(int)RegEnum.EventV2_3CP] = new RegPktInfo(-1,0,82,7);
				RegPktInfos[(int)RegEnum.EventV3_3CP] = new RegPktInfo(-1,0,82,9);
				RegPktInfos[(int)RegEnum.EventV4_3CP] = new RegPktInfo(-1,0,82,11);
				// The alarm register covers the alarm-log reply from its first data byte.
				RegPktInfos[(int)RegEnum.Alarm_3CP] = new RegPktInfo(-1,0,83,0);
				// The error code byte is read from offset 20 of the realtime reply.
				RegPktInfos[(int)RegEnum.ErrorCode_3CP] = new RegPktInfo(-1,0,76,20);
				// Neither side is mapped, so Poll never sends for these registers and Receive
				// never writes them.
				RegPktInfos[(int)RegEnum.Comm_3CP] = new RegPktInfo(-1,0,-1,0);
				RegPktInfos[(int)RegEnum.CommF_3CP] = new RegPktInfo(-1,0,-1,0);
				// Logs the first unmapped register and stops. Poll and Receive dereference every
				// entry, so a gap would surface there as an exception that their catch handlers
				// log.
				for(i = 0; i < NumRegs; i++)
				{
					if (RegPktInfos[i]==null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS,"InitRegPktInfo: Not all RegPktInfo classes initialized: "+i.ToString(),System.Diagnostics.EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception E)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitRegPktInfo. "+E.Message,System.Diagnostics.EventLogEntryType.Error);
			}
		}
		/// <summary>
		/// Defines every packet and puts one Packet object in each slot of this device's Pkts list,
		/// which holds the Send flags. Unlike the register tables, the PktInfos entries are rebuilt
		/// on each construction.
		/// </summary>
		void InitPktInfo()
		{
			try
			{
				if (PktInfos==null)
					PktInfos = new PktInfoList((int)PktEnum.NumPkts);
				if (Pkts==null)
					Pkts = new PacketList((int)PktEnum.NumPkts);
				// Each entry gives the message type, data length and whether a reply is expected,
				// read back in Poll as MsgT, Len and Response. The message-type values come from
				// the device protocol and are used as given.
				PktInfos[(int)PktEnum.ReqSettings_3CP] = new PktInfo(0x28,0,true);
				PktInfos[(int)PktEnum.SetAddr_3CP] = new PktInfo(0xa2,1,false);
				PktInfos[(int)PktEnum.GetAddr_3CP] = new PktInfo(0x20,0,true);
				PktInfos[(int)PktEnum.SetBaud_3CP] = new PktInfo(0xa1,2,false);
				PktInfos[(int)PktEnum.SetSensor_3CP] = new PktInfo(0xa0,4,false);
				PktInfos[(int)PktEnum.SetVScale_3CP] = new PktInfo(0xa7,2,false);
				PktInfos[(int)PktEnum.SetTime_3CP] = new PktInfo(0xaf,6,false);
				PktInfos[(int)PktEnum.SetCalib_3CP] = new PktInfo(0xa5,2,false);
				PktInfos[(int)PktEnum.ReqCalib_3CP] = new PktInfo(0x22,2,true);
				PktInfos[(int)PktEnum.SetPCN_3CP] = new PktInfo(0xa4,4,false);
				PktInfos[(int)PktEnum.ReqCommVer_3CP] = new PktInfo(0xff,0,true);
				// Each protection and setpoint Req packet shares its message type with the Set
				// that follows it. Receive's lookups take the first index with a matching type,
				// which for these pairs is the Req, because each Req is listed first.
				PktInfos[(int)PktEnum.ReqProtAmpUnbal_3CP] = new PktInfo(0xa6,1,true);
				PktInfos[(int)PktEnum.SetProtAmpUnbal_3CP] = new PktInfo(0xa6,3,false);
				PktInfos[(int)PktEnum.ReqProtVoltUnbal_3CP] = new PktInfo(0xa8,1,true);
				PktInfos[(int)PktEnum.SetProtVoltUnbal_3CP] = new PktInfo(0xa8,3,false);
				PktInfos[(int)PktEnum.ReqProtUnderVolt_3CP] = new PktInfo(0xa9,2,true);
				PktInfos[(int)PktEnum.SetProtUnderVolt_3CP] = new PktInfo(0xa9,4,false);
				PktInfos[(int)PktEnum.ReqProtOverVolt_3CP] = new PktInfo(0xaa,2,true);
				PktInfos[(int)PktEnum.SetProtOverVolt_3CP] = new PktInfo(0xaa,4,false);
				PktInfos[(int)PktEnum.ReqProtUnderFreq_3CP] = new PktInfo(0xab,2,true);
				PktInfos[(int)PktEnum.SetProtUnderFreq_3CP] = new PktInfo(0xab,4,false);
				PktInfos[(int)PktEnum.ReqProtOverFreq_3CP] = new PktInfo(0xac,2,true);
				PktInfos[(int)PktEnum.SetProtOverFreq_3CP] = new PktInfo(0xac,4,false);
				PktInfos[(int)PktEnum.ReqProtRevPower_3CP] = new PktInfo(0xad,2,true);
				PktInfos[(int)PktEnum.SetProtRevPower_3CP] = new PktInfo(0xad,4,false);
				PktInfos[(int)PktEnum.ReqSPOverCurrent_3CP] = new PktInfo(0xb0,5,true);
				PktInfos[(int)PktEnum.SetSPOverCurrent_3CP] = new PktInfo(0xb0,4,false);
				PktInfos[(int)PktEnum.ReqSPOverGround_3CP] = new PktInfo(0xb1,5,true);
				PktInfos[(int)PktEnum.SetSPOverGround_3CP] = new PktInfo(0xb1,4,false);
				PktInfos[(int)PktEnum.ReqSPOverNeutral_3CP] = new PktInfo(0xb2,5,true);
				PktInfos[(int)PktEnum.SetSPOverNeutral_3CP] = new PktInfo(0xb2,4,false);
				PktInfos[(int)PktEnum.ReqSPAmpUnbal_3CP] = new PktInfo(0xb3,4,true);
				PktInfos[(int)PktEnum.SetSPAmpUnbal_3CP] = new PktInfo(0xb3,3,false);
				PktInfos[(int)PktEnum.ReqSPVoltUnbal_3CP] = new PktInfo(0xb6,4,true);
				PktInfos[(int)PktEnum.SetSPVoltUnbal_3CP] = new PktInfo(0xb6,3,false);
				PktInfos[(int)PktEnum.ReqSPUnderVolt_3CP] = new PktInfo(0xb5,5,true);
				PktInfos[(int)PktEnum.SetSPUnderVolt_3CP] = new PktInfo(0xb5,4,false);
				PktInfos[(int)PktEnum.ReqSPOverVolt_3CP] = new PktInfo(0xb7,5,true);
				PktInfos[(int)PktEnum.SetSPOverVolt_3CP] = new PktInfo(0xb7,4,false);
				PktInfos[(int)PktEnum.ReqSPUnderFreq_3CP] = new PktInfo(0xbe,5,true);
				PktInfos[(int)PktEnum.SetSPUnderFreq_3CP] = new PktInfo(0xbe,4,false);
				PktInfos[(int)PktEnum.ReqSPOverFreq_3CP] = new PktInfo(0xbd,5,true);
				PktInfos[(int)PktEnum.SetSPOverFreq_3CP] = new PktInfo(0xbd,4,false);
				PktInfos[(int)PktEnum.ReqSPRevPower_3CP] = new PktInfo(0xb9,5,true);
				PktInfos[(int)PktEnum.SetSPRevPower_3CP] = new PktInfo(0xb9,4,false);
				PktInfos[(int)PktEnum.ReqSPOverKw_3CP] = new PktInfo(0xb8,5,true);
				PktInfos[(int)PktEnum.SetSPOverKw_3CP] = new PktInfo(0xb8,4,false);
				PktInfos[(int)PktEnum.ReqSPOverKwD_3CP] = new PktInfo(0xba,5,true);
				PktInfos[(int)PktEnum.SetSPOverKwD_3CP] = new PktInfo(0xba,4,false);
				PktInfos[(int)PktEnum.ReqSPOverKVar_3CP] = new PktInfo(0xbb,5,true);
				PktInfos[(int)PktEnum.SetSPOverKVar_3CP] = new PktInfo(0xbb,4,false);
				PktInfos[(int)PktEnum.ReqSPOverKVa_3CP] = new PktInfo(0xbc,5,true);
				PktInfos[(int)PktEnum.SetSPOverKVa_3CP] = new PktInfo(0xbc,4,false);
				PktInfos[(int)PktEnum.ReqSPPF_3CP] = new PktInfo(0xbf,7,true);
				PktInfos[(int)PktEnum.SetSPPF_3CP] = new PktInfo(0xbf,6,false);
				// The breaker counter and kW demand reads use types different from their writes.
				PktInfos[(int)PktEnum.ReqBrkrCntr_3CP] = new PktInfo(0x40,0,true);
				PktInfos[(int)PktEnum.SetBrkrCntr_3CP] = new PktInfo(0xc1,2,false);
				PktInfos[(int)PktEnum.ReqKwD_3CP] = new PktInfo(0x42,0,true);
				PktInfos[(int)PktEnum.SetKwD_3CP] = new PktInfo(0xc3,2,false);
				PktInfos[(int)PktEnum.SetVMode_3CP] = new PktInfo(0xc4,1,false);
				PktInfos[(int)PktEnum.SetPRot_3CP] = new PktInfo(0xc5,1,false);
				PktInfos[(int)PktEnum.SetPInv_3CP] = new PktInfo(0xc6,1,false);
				PktInfos[(int)PktEnum.SetPW_3CP] = new PktInfo(0xca,6,false);
				PktInfos[(int)PktEnum.ReqPW_3CP] = new PktInfo(0x4a,2,true);
				// Arm packets have no data and expect no reply; the action packet that follows
				// carries three data bytes and does expect a reply.
				PktInfos[(int)PktEnum.ArmTrip_3CP] = new PktInfo(0x5a,0,false);
				PktInfos[(int)PktEnum.Trip_3CP] = new PktInfo(0x55,3,true);
				PktInfos[(int)PktEnum.ArmClose_3CP] = new PktInfo(0x5d,0,false);
				PktInfos[(int)PktEnum.Close_3CP] = new PktInfo(0x52,3,true);
				PktInfos[(int)PktEnum.ArmAuxOpen_3CP] = new PktInfo(0x53,0,false);
				PktInfos[(int)PktEnum.AuxOpen_3CP] = new PktInfo(0x50,3,true);
				PktInfos[(int)PktEnum.ArmAuxClose_3CP] = new PktInfo(0x54,0,false);
				PktInfos[(int)PktEnum.AuxClose_3CP] = new PktInfo(0x51,3,true);
				PktInfos[(int)PktEnum.SetTripManual_3CP] = new PktInfo(0xc7,1,false);
				PktInfos[(int)PktEnum.SetCloseManual_3CP] = new PktInfo(0xc8,1,false);
				PktInfos[(int)PktEnum.SetAuxManual_3CP] = new PktInfo(0xc9,1,false);
				// Two data bytes, both filled by Poll with the same clear bit.
				PktInfos[(int)PktEnum.CmdReset_3CP] = new PktInfo(0x5c,2,true);
				PktInfos[(int)PktEnum.ReqRealtime_3CP] = new PktInfo(0x2e,1,true);
				// These MsgT values are sub-codes rather than message types. Poll sends them in
				// Data[0] under message type 0x2a for min/max or 0x2c for the trip log, which is
				// why ReqMin_3CP and ReqTripLog1_3CP can both use 0x01.
				PktInfos[(int)PktEnum.ReqMin_3CP] = new PktInfo(0x01,1,true);
				PktInfos[(int)PktEnum.ReqMax_3CP] = new PktInfo(0x02,1,true);
				PktInfos[(int)PktEnum.ReqTripLog1_3CP] = new PktInfo(0x01,1,true);
				PktInfos[(int)PktEnum.ReqTripLog2_3CP] = new PktInfo(0x02,1,true);
				PktInfos[(int)PktEnum.ReqTripLog3_3CP] = new PktInfo(0x03,1,true);
				PktInfos[(int)PktEnum.ReqEventLog_3CP] = new PktInfo(0x24,0,true);
				PktInfos[(int)PktEnum.ReqAlarmLog_3CP] = new PktInfo(0x25,0,true);
				// Replaces each slot with a new Packet. The loop stops at the first missing
				// PktInfo, so later Pkts slots keep whatever they held before.
				for(int i=0; i < (int)PktEnum.NumPkts; i++)
				{
					Pkts[i] = new Packet();
					if (PktInfos[i]==null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS,"InitPktInfo: Not all PktInfo classes initialized: "+i.ToString(),System.Diagnostics.EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception E)
			{
				LogWriteEntry(DDI.LogLevel.ALWAYS,"Error in InitPktInfo. "+E.Message,System.Diagnostics.EventLogEntryType.Error);
			}
		}
		/// <summary>
		/// Marks the registers this device fetches first: configuration values from the settings
		/// reply and the realtime values. Poll turns each GetRequest into a Send on the register's
		/// get packet, and Receive clears GetRequest when the reply arrives, so the flags set here
		/// are cleared once they are answered.
		/// </summary>
		void AEMSetup()
		{
			Regs[(int)RegEnum.PhaseSensor_3CP].GetRequest = true;
			Regs[(int)RegEnum.GndSensor_3CP].GetRequest = true;
			Regs[(int)RegEnum.VScale_3CP].GetRequest = true;
			Regs[(int)RegEnum.VMode_3CP].GetRequest = true;
			Regs[(int)RegEnum.KwDLength_3CP].GetRequest = true;
			Regs[(int)RegEnum.KwDPeriod_3CP].GetRequest = true;
			Regs[(int)RegEnum.PRot_3CP].GetRequest = true;
			Regs[(int)RegEnum.PInv_3CP].GetRequest = true;
			Regs[(int)RegEnum.BrkrCntr_3CP].GetRequest = true;
			Regs[(int)RegEnum.TripEnable_3CP].GetRequest = true;
			Regs[(int)RegEnum.CloseEnable_3CP].GetRequest = true;
			Regs[(int)RegEnum.AuxEnable_3CP].GetRequest = true;
			Regs[(int)RegEnum.APhA_3CP].GetRequest = true;
			Regs[(int)RegEnum.APhB_3CP].GetRequest = true;
			Regs[(int)RegEnum.APhC_3CP].GetRequest = true;
			Regs[(int)RegEnum.AGnd_3CP].GetRequest = true;
			Regs[(int)RegEnum.ANeu_3CP].GetRequest = true;
			Regs[(int)RegEnum.AAvg_3CP].GetRequest = true;
			Regs[(int)RegEnum.VPhA_3CP].GetRequest = true;
			Regs[(int)RegEnum.VPhB_3CP].GetRequest = true;
			Regs[(int)RegEnum.VPhC_3CP].GetRequest = true;
			Regs[(int)RegEnum.VAvgLN_3CP].GetRequest = true;
			Regs[(int)RegEnum.VPhAB_3CP].GetRequest = true;
			Regs[(int)RegEnum.VPhBC_3CP].GetRequest = true;
			Regs[(int)RegEnum.VPhCA_3CP].GetRequest = true;
			Regs[(int)RegEnum.VAvgLL_3CP].GetRequest = true;
			Regs[(int)RegEnum.KVa_3CP].GetRequest = true;
			Regs[(int)RegEnum.Kw_3CP].GetRequest = true;
			Regs[(int)RegEnum.KVar_3CP].GetRequest = true;
			Regs[(int)RegEnum.KwD_3CP].GetRequest = true;
			Regs[(int)RegEnum.PF_3CP].GetRequest = true;
			Regs[(int)RegEnum.Freq_3CP].GetRequest = true;
			Regs[(int)RegEnum.KwHr_3CP].GetRequest = true;
			Regs[(int)RegEnum.RKwHr_3CP].GetRequest = true;
			Regs[(int)RegEnum.KVarHr_3CP].GetRequest = true;
			Regs[(int)RegEnum.Aux_3CP].GetRequest = true;
			Regs[(int)RegEnum.Watchdog_3CP].GetRequest = true;
			Regs[(int)RegEnum.Pickup_3CP].GetRequest = true;
			Regs[(int)RegEnum.Target_3CP].GetRequest = true;
			Regs[(int)RegEnum.Brkr_3CP].GetRequest = true;
			Regs[(int)RegEnum.BrkrStat_3CP].GetRequest = true;
			Regs[(int)RegEnum.MaxKwD_3CP].GetRequest = true;
		}
		/// <summary>
		/// Construction order matters: Regs must exist before InitRegInfo fills it, the packet
		/// mapping and packet list must exist before Poll runs, and AEMSetup needs every register
		/// in place.
		/// </summary>
		public DDI3CP(Siemens.Automation.PMC.Comm.Port Por, int A, string N, int DevID, bool UseDB)
			:base(Por,A,N,Siemens.Automation.PMC.Comm.DeviceTypes.SEA_3CP,DevID, UseDB)
		{
			TypeName = "ST III";
			// Poll later casts this protocol object back to its type in order to send packets.
			S = new Siemens.Automation.PMC.Comm.SBIProtocol(Por);
			NumRegs = (int)RegEnum.NumRegs;
			NumPkts = (int)PktEnum.NumPkts;
			// Sized from RegEnum so every register ID has a slot before InitReg stores into it.
			Regs = new RegisterList(NumRegs);
			InitRegInfo();
			InitRegPktInfo();
			InitPktInfo();
			AEMSetup();
			// Receive is wrapped as the callback that every SendPacket call passes along.
			LCB = new Siemens.Automation.PMC.Comm.LLICallback(this.Receive);
		}
		/// <summary>
		/// Builds the pickup text from two words: s holds seven element bits (0x20, and 0x400 up to
		/// 0x8000) and b two more (1 and 4). It counts the set bits first. None leaves Inactive,
		/// one gives the full element name, and several give a list of short tags.
		/// </summary>
		private static void pu_print(short b, short s, out string msg)
		{
			msg = "Inactive";
			short i = 0;
			if ((((int)s)&(0x20))!=0)
				i++;
			if ((((int)s)&(0x400))!=0)
				i++;
			if ((((int)s)&(0x800))!=0)
				i++;
			if ((((int)s)&(0x1000))!=0)
				i++;
			if ((((int)s)&(0x2000))!=0)
				i++;
			if ((((int)s)&(0x4000))!=0)
				i++;
			if ((((int)s)&(0x8000))!=0)
				i++;
			if ((((int)b)&1)!=0)
				i++;
			if ((((int)b)&4)!=0)
				i++;
			// With exactly one bit set, only one of these assignments fires; for example s =
			// 0x0800 and b = 0 give Under voltage.
			if (i == 1)
			{
				if ((((int)s)&(0x20))!=0)
					msg = "Current unbalance";
				if ((((int)s)&(0x400))!=0)
					msg = "Volt unbalance";
				if ((((int)s)&(0x0800))!=0)
					msg = "Under voltage";
				if ((((int)s)&(0x1000))!=0)
					msg = "Over voltage";
				if ((((int)s)&(0x2000))!=0)
					msg = "Under frequency";
				if ((((int)s)&(0x4000))!=0)
					msg = "Over frequency";
				if ((((int)s)&(0x8000))!=0)
					msg = "Reverse power";
				if ((((int)b)&1)!=0)
					msg = "Inttime";
				if ((((int)b)&4)!=0)
					msg = "Short time/ground";
			}
			else if (i>1)
			{
				// With several bits set, tags are appended in fixed order, each with a leading
				// space. Example: s = 0x0820 and b = 1 give " Aunb UV LT".
				msg = "";
				if ((((int)s)&(0x20))!=0)
					msg = " Aunb";
				if ((((int)s)&(0x400))!=0)
					msg += " Vunb";
				if ((((int)s)&(0x0800))!=0)
					msg += " UV";
				if ((((int)s)&(0x1000))!=0)
					msg += " OV";
				if ((((int)s)&(0x2000))!=0)
					msg += " UHz";
				if ((((int)s)&(0x4000))!=0)
					msg += " OHz";
				if ((((int)s)&(0x8000))!=0)
					msg += " RevKW";
				if ((((int)b)&1)!=0)
					msg += " LT";
				if ((((int)b)&4)!=0)
					msg += " ST/GF";
			}
			return;
		}
		/// <summary>
		/// Turns the breaker-target word b into one upper-case label; s is consulted only when no
		/// target bit is set.
		/// </summary>
		private static void tar_print(short b, short s, out string msg)
		{
			// The mask keeps the ten target bits, so a single bit selects its label and any
			// combination falls to the empty default: b = 0x1000 gives OVER VOLTAGE, while b =
			// 0x1800 gives an empty string.
			switch (((int)b)&0xf87a)
			{
				case 0:  //Remote
				{
					// With no target bit set, ZOUT alone gives SHADOW and STTRIP alone gives
					// REMOTE; both or neither give an empty string.
					switch (((int)s)&(ZOUT|STTRIP))
					{
						case 0:
							msg = "";
							break;
						case ZOUT:
							msg = "SHADOW";
							break;
						case STTRIP:
							msg = "REMOTE";
							break;
						default:
							msg = "";
							break;
					}
					break;
				}
				case CUTAR:  //Current Unbalance
				{
					msg = "CURRENT UNBAL";
					break;
				}
				case VUTAR:  //Voltage unbalance
				{
					msg = "VOLTAGE UNBAL";
					break;
				}
				case GTAR:  //Ground fault
				{
					msg = "GROUND FAULT";
					break;
				}
				case NZTAR:  //Short Circuit
				{
					msg = "SHORT CIRCUIT";
					break;
				}
				case LTTAR:  //Overload
				{
					msg = "OVERLOAD";
					break;
				}
				case UVTAR:  //Under voltage
				{
					msg = "UNDER VOLTAGE";
					break;
				}
				case OVTAR:  //Over voltage
				{
					msg = "OVER VOLTAGE";
					break;
				}
				case UFTAR:  //Under freq.
				{
					msg = "UNDER FREQ.";
					break;
				}
				case OFTAR:  //Over freq.
				{
					msg = "OVER FREQ.";
					break;
				}
				case RPTAR:  //Reverse power
				{
					msg = "REVERSE POWER";
					break;
				}
				default:
				{
					msg = "";
					break;
				}
			}
		}
		/// <summary>
		/// Formats one event-log entry from its code byte and four signed values. Codes 0x80 and
		/// 0xF4 give an empty string, and unknown codes are reported with the code in two hex
		/// digits.
		/// </summary>
		private static void PrintEvent(byte event_code, byte not_used1, byte not_used2,
			short v1, short v2, short v3, short v4, out string Str)
		{

			Str = "";
			switch(event_code)
			{
				case 0x80:  //Relay power up
					break;
				// The 0x9x codes print a fixed inactive text and ignore the four values.
				case 0x90:  //Inttime Pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Inttime"," pickup ","Inactive");
					break;
				case 0x91:  //Short time/ground pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Short time/ground"," pickup ","Inactive");
					break;
				case 0x96:  //Current unbalance pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Current unbalance"," pickup ","Inactive");
					break;
				case 0x98:  //Voltage unbalance pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Volt unbalance"," pickup ","Inactive");
					break;
				case 0x99:  //Under voltage pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Under voltage"," pickup ","Inactive");
					break;
				case 0x9a:  //Over voltage pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Over voltage"," pickup ","Inactive");
					break;
				case 0x9b:  //Under frequency pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Under frequency"," pickup ","Inactive");
					break;
				case 0x9c:  //Over frequency pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Over frequency"," pickup ","Inactive");
					break;
				case 0x9d:  //Reverse power pickup (OBSOLETE)
					Str = string.Format("{0}{1}{2}","Reverse power"," pickup ","Inactive");
					break;
				// For the pickups that show four values, the order is phases A, B, C, then ground
				// or average.
				case 0xA0:  //Inttime pickup
					Str = string.Format("{0}{1}A {2} B {3} C {4} Gnd {5}","Inttime"," pickup ",v1,v2,v3,v4);
					break;
				case 0xA1:  //Short time/ground pickup
					Str = string.Format("{0}{1}","Short time/ground"," pickup ");
					break;
				case 0xA6:  //Current unbalance pickup
					Str = string.Format("{0}{1}A {2} B {3} C {4} Gnd {5}","Current unbalance"," pickup ",v1,v2,v3,v4);
					break;
				case 0xA8:  //Voltage unbalance pickup
					Str = string.Format("{0}{1}A {2} B {3} C {4} Avg {5}","Volt unbalance"," pickup ",v1,v2,v3,v4);
					break;
				case 0xA9:  //Under voltage pickup
					Str = string.Format("{0}{1}A {2} B {3} C {4} Avg {5}","Under voltage"," pickup ",v1,v2,v3,v4);
					break;
				case 0xAA:  //Over voltage pickup
					Str = string.Format("{0}{1}A {2} B {3} C {4} Avg {5}","Over voltage"," pickup ",v1,v2,v3,v4);
					break;
				case 0xAB:  //Under frequency pickup
					// Frequency values are in tenths: v1 = 598 prints "Under frequency pickup
					// 59.8".
					Str = string.Format("{0}{1}{2:F1}","Under frequency"," pickup ",(double)v1/10);
					break;
				case 0xAC:  //Over frequency pickup
					Str = string.Format("{0}{1}{2:F1}","Over frequency"," pickup ",(double)v1/10);
					break;
				case 0xAD:  //Reverse power pickup
					Str = string.Format("{0}{1}{2}","Reverse power"," pickup ",v1);
					break;
				case 0xB0:  //Over current setpoint active
					Str = string.Format("{0}{1}{2} A {3} B {4} C {5} Gnd {6}","over current"," setpoint ","active",v1,v2,v3,v4);
					break;
				case 0xB1:  //Over ground setpoint active
					Str = string.Format("{0}{1}{2} {3}","over ground"," setpoint ","active",v1);
					break;
				case 0xB2:  //Over neutral setpoint active
					Str = string.Format("{0}{1}{2} {3}","over neutral"," setpoint ","active",v1);
					break;
				case 0xB3:  //Current unbalance setpoint active
					Str = string.Format("{0}{1}{2} A {3} B {4} C {5} Gnd {6}","Current unbalance"," setpoint ","active",v1,v2,v3,v4);
					break;
				case 0xB5:  //Under voltage setpoint active
					Str = string.Format("{0}{1}{2} A {3} B {4} C {5} Avg {6}","Under voltage"," setpoint ","active",v1,v2,v3,v4);
					break;
				case 0xB6:  //Voltage unbalance setpoint active
					Str = string.Format("{0}{1}{2} A {3} B {4} C {5} Avg {6}","Volt unbalance"," setpoint ","active",v1,v2,v3,v4);
					break;
				case 0xB7:  //Over voltage setpoint active
					Str = string.Format("{0}{1}{2} A {3} B {4} C {5} Avg {6}","Over voltage"," setpoint ","active",v1,v2,v3,v4);
					break;
				case 0xB8:  //Over kW setpoint active
					Str = string.Format("{0}{1}{2} {3}","over Kw"," setpoint ","active",v1);
					break;
				case 0xB9:  //Reverse kW setpoint active
					Str = string.Format("{0}{1}{2} {3}","over reverse Kw"," setpoint ","active",v1);
					break;
				case 0xBA:  //Over kW demand setpoint active
					Str = string.Format("{0}{1}{2} {3}","over Kw demand"," setpoint ","active",v1);
					break;
				case 0xBB:  //Over kvar setpoint active
					// The sign of v1 picks the direction and its magnitude is printed: v1 = -120
					// ends with "Rev 120".
					if (v1 >= 0)
						Str = string.Format("{0}{1}{2}{3} {4}","over KVar"," setpoint ","active"," Fwd",v1);
					else
						Str = string.Format("{0}{1}{2}{3} {4}","over KVar"," setpoint ","active"," Rev",-v1);
					break;
				case 0xBC:  //Over kVA setpoint active
					Str = string.Format("{0}{1}{2} {3}","over KVa"," setpoint ","active",v1);
					break;
				case 0xBD:  //Over frequency setpoint active
					Str = string.Format("{0}{1}{2} {3:F1}","Over frequency"," setpoint ","active",(double)v1/10);
					break;
				case 0xBE:  //Under frequency setpoint active
					Str = string.Format("{0}{1}{2} {3:F1}","Under frequency"," setpoint ","active",(double)v1/10);
					break;
				case 0xBF:  //PF setpoint active
					// For the power-factor codes, v2 is only a lag/lead flag, and any non-zero
					// value means lag.
					if (v2 != 0)
						Str = string.Format("{0}{1}{2}{3} {4}","over PF"," setpoint ","active"," lag",v1);
					else
						Str = string.Format("{0}{1}{2}{3} {4}","over PF"," setpoint ","active"," lead",v1);
					break;
				case 0xC0:  //Output 1 closed by overcurrent
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over current");
					break;
				case 0xC1:  //Output 1 closed by Ground Fault
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over ground");
					break;
				case 0xC2:  //Output 1 closed by Neutral Ground Fault
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over neutral");
					break;
				case 0xC3:  //Output 1 closed by CurrentUnbalance
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","Current unbalance");
					break;
				case 0xC5:  //Output 1 closed by Under Voltage
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","Under voltage");
					break;
				case 0xC6:  //Output 1 closed by Voltage Unbalance
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","Volt unbalance");
					break;
				case 0xC7:  //Output 1 closed by Over Voltage
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","Over voltage");
					break;
				case 0xC8:  //Output 1 closed by Kw Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over Kw");
					break;
				case 0xC9:  //Output 1 closed by Kw Reverse power
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over reverse Kw");
					break;
				case 0xCA:  //Output 1 closed by Kw demand Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over Kw demand");
					break;
				case 0xCB:  //Output 1 closed by Lagging kvar Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over KVar");
					break;
				case 0xCC:  //Output 1 closed by kVA Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","over KVa");
					break;
				case 0xCD:  //Output 1 closed by Overfreq
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","Over frequency");
					break;
				case 0xCE:  //Output 1 closed by Underfreq
					Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","Under frequency");
					break;
				case 0xCF:  //Output 1 closed by PF
					if (v2 != 0)
						Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","PF lag");
					else
						Str = string.Format("{0}{1}{2}","Aux. relay"," closed by ","PF lead");
					break;
				case 0xD0:  //Output 1 opened by overcurrent
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over current");
					break;
				case 0xD1:  //Output 1 opened by Ground Fault
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over ground");
					break;
				case 0xD2:  //Output 1 opened by Neutral Ground Fault
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over neutral");
					break;
				case 0xD3:  //Output 1 opened by CurrentUnbalance
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","Current unbalance");
					break;
				case 0xD5:  //Output 1 opened by Under Voltage
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","Under voltage");
					break;
				case 0xD6:  //Output 1 opened by Voltage Unbalance
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","Volt unbalance");
					break;
				case 0xD7:  //Output 1 opened by Over Voltage
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","Over voltage");
					break;
				case 0xD8:  //Output 1 opened by Kw Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over Kw");
					break;
				case 0xD9:  //Output 1 opened by Kw Reverse power
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over reverse Kw");
					break;
				case 0xDA:  //Output 1 opened by Kw demand Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over Kw demand");
					break;
				case 0xDB:  //Output 1 opened by Lagging kvar Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over KVar");
					break;
				case 0xDC:  //Output 1 opened by kVA Overload
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","over KVa");
					break;
				case 0xDD:  //Output 1 opened by Overfreq
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","Over frequency");
					break;
				case 0xDE:  //Output 1 opened by Underfreq
					Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","Under frequency");
					break;
				case 0xDF:  //Output 1 opened by PF
					if (v2 != 0)
						Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","PF lag");
					else
						Str = string.Format("{0}{1}{2}","Aux. relay"," opened by ","PF lead");
					break;
				case 0xE0:  //Over current setpoint inactive
					Str = string.Format("{0}{1}{2}","over current"," setpoint ","Inactive");
					break;
				case 0xE1:  //Over ground setpoint inactive
					Str = string.Format("{0}{1}{2}","over ground"," setpoint ","Inactive");
					break;
				case 0xE2:  //Over neutral setpoint inactive
					Str = string.Format("{0}{1}{2}","over neutral"," setpoint ","Inactive");
					break;
				case 0xE3:  //Current unbalance setpoint inactive
					Str = string.Format("{0}{1}{2}","Current unbalance"," setpoint ","Inactive");
					break;
				case 0xE5:  //Under voltage setpoint inactive
					Str = string.Format("{0}{1}{2}","Under voltage"," setpoint ","Inactive");
					break;
				case 0xE6:  //Voltage unbalance setpoint inactive
					Str = string.Format("{0}{1}{2}","Volt unbalance"," setpoint ","Inactive");
					break;
				case 0xE7:  //Over voltage setpoint inactive
					Str = string.Format("{0}{1}{2}","Over voltage"," setpoint ","Inactive");
					break;
				case 0xE8:  //Over kW setpoint inactive
					Str = string.Format("{0}{1}{2}","over Kw"," setpoint ","Inactive");
					break;
				case 0xE9:  //Reverse kW setpoint inactive
					Str = string.Format("{0}{1}{2}","over reverse Kw"," setpoint ","Inactive");
					break;
				case 0xEA:  //Over kW demand setpoint inactive
					Str = string.Format("{0}{1}{2}","over Kw demand"," setpoint ","Inactive");
					break;
				case 0xEB:  //Over kvar setpoint inactive
					Str = string.Format("{0}{1}{2}","over KVar"," setpoint ","Inactive");
					break;
				case 0xEC:  //Over kVA setpoint inactive
					Str = string.Format("{0}{1}{2}","over KVa"," setpoint ","Inactive");
					break;
				case 0xED:  //Over frequency setpoint inactive
					Str = string.Format("{0}{1}{2}","Over frequency"," setpoint ","Inactive");
					break;
				case 0xEE:  //Under frequency setpoint inactive
					Str = string.Format("{0}{1}{2}","Under frequency"," setpoint ","Inactive");
					break;
				case 0xEF:  //PF setpoint inactive
					if (v2 != 0)
						Str = string.Format("{0}{1}{2}","PF"," setpoint ","(lag) inactive");
					else
						Str = string.Format("{0}{1}{2}","PF"," setpoint ","(lead) inactive");
					break;
				case 0xF0:  //Aux. relay closed remotely
					Str = string.Format("{0}{1}","Aux. relay"," closed remotely");
					break;
				case 0xF1:  //Aux. relay opened remotely
					Str = string.Format("{0}{1}","Aux. relay"," opened remotely");
					break;
				case 0xF2:  //Breaker closed
					Str = string.Format("{0}{1}","Breaker"," closed");
					break;
				case 0xF3:  //Breaker open
					Str = string.Format("{0}{1}","Breaker"," open");
					break;
				// 0xF4 leaves the string empty; Receive also marks an event whose first byte is
				// 0xF4 as not set.
				case 0xF4:
					break;
				case 0xFF:  //3CP powered up
					Str = string.Format("3CP powered up");
					break;
				// Unknown codes are printed as two upper-case hex digits, so code 0x85 ends the
				// text with 85.
				default:
					Str = string.Format("Unknown 3CP event code {0:X2}", event_code);
					break;
			}
		}
		/// <summary>
		/// Produces the full trip description: the label chosen by the target word t_br, followed
		/// by the recorded values t_1 to t_5 laid out for that kind of trip. Sprintf appends the
		/// timestamp afterwards.
		/// </summary>
		private static void PrintTrip(short t_1, short t_2, short t_3, short t_4,
			short t_5, short t_br, short t_st, out string msg)
		{
			msg = "";
			switch (t_br&0xf87a)
			{
				case CUTAR:  //Current Unbalance
					msg = string.Format("{0} A {1} B {2} C {3} Gnd {4} Neu {5}","Amp unbalance",t_1,t_2,t_3,t_4,t_5);
					break;
				case VUTAR:  //Voltage unbalance
					msg = string.Format("{0} A {1} B {2} C {3} Avg {4}","Volt unbalance",t_1,t_2,t_3,t_4);
					break;
				case GTAR:  //Ground fault
					msg = string.Format("{0} A {1} B {2} C {3} Gnd {4} Neu {5}","Ground fault",t_1,t_2,t_3,t_4,t_5);
					break;
				case NZTAR: //Short circuit
					msg = string.Format("{0} A {1} B {2} C {3} Gnd {4} Neu {5}","Short circuit",t_1,t_2,t_3,t_4,t_5);
					break;
				case LTTAR:  //Overload
					msg = string.Format("{0} A {1} B {2} C {3} Gnd {4} Neu {5}","Overload",t_1,t_2,t_3,t_4,t_5);
					break;
				case UVTAR:  //Under voltage
					msg = string.Format("{0} A {1} B {2} C {3} Avg {4}","Under voltage",t_1,t_2,t_3,t_4);
					break;
				case OVTAR:  //Over voltage
					msg = string.Format("{0} A {1} B {2} C {3} Avg {4}","Over voltage",t_1,t_2,t_3,t_4);
					break;
				case UFTAR:  //Under freq.
					// t_5 holds the frequency in tenths and is split into whole and tenth digits,
					// so 601 prints as 60.1Hz ahead of the four voltages.
					msg = string.Format("{0} {1}.{2}Hz volts A {3} B {4} C {5} Avg {6}","Under frequency",t_5/10,t_5%10,t_1,t_2,t_3,t_4);
					break;
				case OFTAR:  //Over freq.
					msg = string.Format("{0} {1}.{2}Hz volts A {3} B {4} C {5} Avg {6}","Over frequency",t_5/10,t_5%10,t_1,t_2,t_3,t_4);
					break;
				case RPTAR:  //Reverse power
					// The kvar sign selects Fwd or Rev, but the signed value itself is printed
					// unchanged.
					if (t_3>=0)
						msg = string.Format("{0} KVa {1} Kw {2} KVar {3} Fwd","Reverse power",t_1,t_2,t_3);
					else
						msg = string.Format("{0} KVa {1} Kw {2} KVar {3} Rev","Reverse power",t_1,t_2,t_3);
					break;
				// With no target bit set, the status word t_st chooses between the remote and
				// shadow texts; other combinations, including both bits set, leave the string
				// empty.
				case 0:  //Remote
				{
					switch (t_st&(ZOUT|STTRIP))
					{
						case 0:
							break;
						case STTRIP:
							msg = string.Format("A {0} B {1} C {2} Gnd {3} Neu {4}", t_1, t_2, t_3, t_4, t_5);
							break;
						case ZOUT:
							msg = string.Format("{0} A {1} B {2} C {3} Gnd {4} Neu {5}", "Shadow", t_1,t_2,t_3,t_4,t_5);
							break;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Uses the same target selection as PrintTrip but returns only the short label; only t_br
		/// and t_st change the text.
		/// </summary>
		private static void PrintTripTar(short not_used1, short not_used2, short t_3, short not_used3, 
			short not_used4, short t_br, short t_st, out string msg)
		{
			msg = "";
			switch (t_br&0xf87a)
			{
				case CUTAR:  //Current Unbalance
					msg = "Amp unbalance";
					break;
				case VUTAR:  //Voltage unbalance
					msg = "Volt unbalance";
					break;
				case GTAR:  //Ground fault
					msg = "Ground fault";
					break;
				case NZTAR: //Short circuit
					msg = "Short circuit";
					break;
				case LTTAR:  //Overload
					msg = "Overload";
					break;
				case UVTAR:  //Under voltage
					msg = "Under voltage";
					break;
				case OVTAR:  //Over voltage
					msg = "Over voltage";
					break;
				case UFTAR:  //Under freq.
					msg = "Under frequency";
					break;
				case OFTAR:  //Over freq.
					msg = "Over frequency";
					break;
				case RPTAR:  //Reverse power
					if (t_3>=0)
						msg = "Reverse power";
					else
						msg = "Reverse power";
					break;
				case 0:  //Remote
				{
					switch (t_st&(ZOUT|STTRIP))
					{
						case 0:
							break;
						case STTRIP:
							msg = "Remote";
							break;
						case ZOUT:
							msg = "Shadow";
							break;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Compact form of the trip values for the same targets, with the phases joined by slashes;
		/// for example, a current trip gives 120/118/121 G5 N2.
		/// </summary>
		private static void PrintTripData(short t_1, short t_2, short t_3, short t_4,
			short t_5, short t_br, short t_st, out string msg)
		{
			msg = "";
			switch (t_br&0xf87a)
			{
				case CUTAR:  //Current Unbalance
					msg = string.Format("{0}/{1}/{2} G{3} N{4}",t_1,t_2,t_3,t_4,t_5);
					break;
				case VUTAR:  //Voltage unbalance
					msg = string.Format("{0}/{1}/{2} Avg{3}",t_1,t_2,t_3,t_4);
					break;
				case GTAR:  //Ground fault
					msg = string.Format("{0}/{1}/{2} G{3} N{4}",t_1,t_2,t_3,t_4,t_5);
					break;
				case NZTAR: //Short circuit
					msg = string.Format("{0}/{1}/{2} G{3} N{4}",t_1,t_2,t_3,t_4,t_5);
					break;
				case LTTAR:  //Overload
					msg = string.Format("{0}/{1}/{2} G{3} N{4}",t_1,t_2,t_3,t_4,t_5);
					break;
				case UVTAR:  //Under voltage
					msg = string.Format("{0}/{1}/{2} Avg{3}",t_1,t_2,t_3,t_4);
					break;
				case OVTAR:  //Over voltage
					msg = string.Format("{0}/{1}/{2} Avg{3}",t_1,t_2,t_3,t_4);
					break;
				case UFTAR:  //Under freq.
					msg = string.Format("{0}.{1}Hz volts {2}/{3}/{4} Avg{5}",t_5/10,t_5%10,t_1,t_2,t_3,t_4);
					break;
				case OFTAR:  //Over freq.
					msg = string.Format("{0}.{1}Hz volts {2}/{3}/{4} Avg{5}",t_5/10,t_5%10,t_1,t_2,t_3,t_4);
					break;
				case RPTAR:  //Reverse power
					if (t_3>=0)
						msg = string.Format("KVa{0} Kw{1} KVar{2} Fwd",t_1,t_2,t_3);
					else
						msg = string.Format("KVa{0} Kw{1} KVar{2} Rev",t_1,t_2,t_3);
					break;
				case 0:  //Remote
				{
					switch (t_st&(ZOUT|STTRIP))
					{
						case 0:
							break;
						case STTRIP:
							msg = string.Format("{0}/{1}/{2} G{3} N{4}", t_1, t_2, t_3, t_4, t_5);
							break;
						case ZOUT:
							msg = string.Format("{0}/{1}/{2} G{3} N{4}", t_1, t_2, t_3, t_4, t_5);
							break;
					}
					break;
				}
			}
		}
		/// <summary>
		/// Works out the five label and value strings for one trip entry R from its target word and
		/// five value registers. Labels depend only on the kind of trip, values are scaled with
		/// each register's Scale and Offset, and fields that kind of trip does not use are blanked.
		/// Any exception, including one from a null register supplied by GetTripRegs, is swallowed,
		/// and the strings keep whatever they held at that point.
		/// </summary>
		void GetTripLabelsAndValues(Register R, Register RVal1, Register RVal2, Register RVal3, Register RVal4, Register RVal5,
			out string Lbl1, out string Lbl2, out string Lbl3, out string Lbl4, out string Lbl5, 
			out string Val1, out string Val2, out string Val3, out string Val4, out string Val5)
		{
			Lbl1="";Lbl2="";Lbl3="";Lbl4="";Lbl5="";Val1="";Val2="";Val3="";Val4="";Val5="";
			try
			{
				// Bytes 12 and 10 of the 21-byte entry hold the breaker-target and status words,
				// the same offsets Sprintf passes as t_br and t_st.
				ushort br =(ushort)R.ushortValue(12);
				ushort ast=(ushort)R.ushortValue(10);

				switch(br & 0xf87a)
				{
					case CUTAR:  //Current Unbalance
					case GTAR:  //Ground fault
					case NZTAR: //Short circuit
					case LTTAR:  //Overload
						Lbl1 = "Amps Phase A";
						Lbl2 = "Amps Phase B";
						Lbl3 = "Amps Phase C";
						Lbl4 = "Amps Ground";
						Lbl5 = "Amps Neutral";
						break;
					case VUTAR:  //Voltage unbalance
					case UVTAR:  //Under voltage
					case OVTAR:  //Over voltage
						Lbl1 = "Volts Phase A/AB";
						Lbl2 = "Volts Phase B/BC";
						Lbl3 = "Volts Phase C/CA";
						Lbl4 = "Volts Average";
						break;
					case UFTAR:  //Under freq.
					case OFTAR:  //Over freq.
						Lbl1 = "Frequency";
						Lbl2 = "Volts Phase A/AB";
						Lbl3 = "Volts Phase B/BC";
						Lbl4 = "Volts Phase C/CA";
						Lbl5 = "Volts Average";
						break;
					case RPTAR:  //Reverse power
						Lbl1 = "kVA";
						Lbl2 = "kW";
						Lbl3 = "kVAR";
						break;
					// With no target bit set, each listed remote/shadow combination gets current
					// labels; a status word with both bits set matches no case and keeps empty
					// labels.
					case 0:  //Remote
					{
						switch (ast & (ZOUT|STTRIP))
						{
							case 0:
							case ZOUT:
							case STTRIP:
								Lbl1 = "Amps Phase A";
								Lbl2 = "Amps Phase B";
								Lbl3 = "Amps Phase C";
								Lbl4 = "Amps Ground";
								Lbl5 = "Amps Neutral";
								break;
						}
						break;
					}
				}
				// Scaled value = Scale * (Offset + raw), rounded by adding 0.5 and truncating to
				// ushort; with Scale 2, Offset 0 and raw 60, Val1 is 120.
				Val1 = string.Format("{0}", (ushort)((RVal1.Scale)*(RVal1.Offset+RVal1.ushortValue( ))+0.5));
				Val2 = string.Format("{0}", (ushort)((RVal2.Scale)*(RVal2.Offset+RVal2.ushortValue( ))+0.5));
				Val3 = string.Format("{0}", (ushort)((RVal3.Scale)*(RVal3.Offset+RVal3.ushortValue( ))+0.5));
				Val4 = string.Format("{0}", (ushort)((RVal4.Scale)*(RVal4.Offset+RVal4.ushortValue( ))+0.5));
				Val5 = string.Format("{0}", (ushort)((RVal5.Scale)*(RVal5.Offset+RVal5.ushortValue( ))+0.5));

				// The second pass adjusts the values by kind of trip: voltage trips have no fifth
				// value, frequency trips re-read value 1 as signed tenths, and reverse power
				// re-reads kW and kvar as signed numbers and drops values 4 and 5.
				switch (br & 0xf87a)
				{
					case CUTAR:  //Current Unbalance
					case GTAR:  //Ground fault
					case NZTAR: //Short circuit
					case LTTAR:  //Overload
						break;
					case VUTAR:  //Voltage unbalance
					case UVTAR:  //Under voltage
					case OVTAR:  //Over voltage
						Val5 = "";
						break;
					case UFTAR:  //Under freq.
					case OFTAR:  //Over freq.
						short ss;
						// Signed rounding of the frequency in tenths: a scaled 600 prints as 60.0.
						ss = (short)(RVal1.Scale*(RVal1.Offset+RVal1.shortValue( ))+0.5);
						Val1 = string.Format("{0}.{1}", ss/10,ss%10);
						break;
					case RPTAR:  //Reverse power
						// Math.Floor after adding 0.5 rounds half up for negative values too, so a
						// scaled -12.4 gives -12.
						Val2 = string.Format("{0}", (short)Math.Floor((RVal2.Scale)*(RVal2.Offset+RVal2.shortValue( ))+0.5));
						Val3 = string.Format("{0}", (short)Math.Floor((RVal3.Scale)*(RVal3.Offset+RVal3.shortValue( ))+0.5));
						Val4 = "";
						Val5 = "";
						break;
					case 0:  //Remote
					{
						switch (ast & (ZOUT|STTRIP))
						{
							case 0:
							case ZOUT:
							case STTRIP:
								break;
							default:
								Val1 = "";
								Val2 = "";
								Val3 = "";
								Val4 = "";
								Val5 = "";
								break;
						}
						break;
					}
					// Any target word that is not a single known bit blanks all five values, and
					// the labels also stay empty.
					default:  //no trips.
					{
						Val1 = "";
						Val2 = "";
						Val3 = "";
						Val4 = "";
						Val5 = "";
						break;
					}
				}
			}
			catch (Exception E)
			{
				// The exception message is read and discarded; the out strings keep their current
				// contents.
				string Dummy=E.Message;
			}
		}
		/// <summary>
		/// Finds which trip block R belongs to. Offset is R's distance from its TripN_3CP entry, so
		/// each candidate TripN plus Offset is compared with R by reference. On a match, it returns
		/// that trip's entry register and its five value registers; otherwise all outputs stay
		/// null.
		/// </summary>
		void GetTripRegs(Register R, int Offset, out Register RTrip, out Register RVal1, out Register RVal2,
			out Register RVal3, out Register RVal4, out Register RVal5)
		{
			RTrip = RVal1 = RVal2 = RVal3 = RVal4 = RVal5 = null;
			int[] Trips = { (int)RegEnum.Trip1_3CP, (int)RegEnum.Trip2_3CP, (int)RegEnum.Trip3_3CP };
			foreach (int T in Trips)
			{
				// Example: R = Trip2Label3_3CP with Offset 17 matches only T = Trip2_3CP, which
				// gives RVal1 = Trip2Value1_3CP.
				if (object.ReferenceEquals(R, Regs[T+Offset]))
				{
					RTrip = Regs[T];
					RVal1 = Regs[T+1];
					RVal2 = Regs[T+2];
					RVal3 = Regs[T+3];
					RVal4 = Regs[T+4];
					RVal5 = Regs[T+5];
					return;
				}
			}
		}
		/// <summary>
		/// Formats a register's raw bytes for display according to its device-specific type and
		/// falls back to the base class for the generic types.
		/// </summary>
		public override void Sprintf(Register R, out string Buf)
		{
			Register	R1, RVal1, RVal2, RVal3, RVal4, RVal5;
			string Lbl1, Lbl2, Lbl3, Lbl4, Lbl5, Val1, Val2, Val3, Val4, Val5;
			switch (R.Info.Type)
			{
				// Frequency is a signed count of tenths, and a first byte of 0x80 marks it
				// unavailable; otherwise 600 prints as 60.0.
				case (ushort)DataTypes.TFloatFreq_3CP:  //floatfreq, 0x80 in the first byte is N/A.
					if (R.Value[0] == 0x80)
						Buf = "N/A";
					else
						Buf = string.Format("{0:F1}", (double)(R.shortValue( ))/10);
					break;
				// A single byte of 0x80 means not available; any other byte prints as an unsigned
				// number.
				case (ushort)DataTypes.TPUChar_3CP:
				{
					if (R.Value[0] == 0x80)
						Buf = "N/A";
					else
						Buf = string.Format("{0}", R.Value[0]);
					break;
				}
				// Two-byte values count as unavailable only when both bytes are 0x80.
				case (ushort)DataTypes.TPUShort_3CP:
				{
					if ((R.Value[0]==0x80)&&(R.Value[1]==0x80))
						Buf = "N/A";
					else
						Buf = string.Format("{0}", R.ushortValue( ));
					break;
				}
				// Raw 100 prints as 100. Negative values print as Lead with the sign removed and
				// positive ones as Lag, so -85 gives Lead 85.
				case (ushort)DataTypes.TPF_3CP:  //pf
				{
					if (R.shortValue()==100)
						Buf = "100";
					else if (R.shortValue() < 0)
						Buf = string.Format("Lead {0:F0}", (R.shortValue()*-1));
					else
						Buf = string.Format("Lag {0:F0}", R.shortValue());
					break;
				}
				// Any non-zero first byte is On; for realtime replies, Receive has already reduced
				// this byte to bit 0.
				case (ushort)DataTypes.TAuxOutput_3CP:  //aux output
				{
					if (R.Value[0] != 0)
						Buf = "On";
					else
						Buf = "Off";
					break;
				}
				// For realtime replies, Receive has already reduced these bytes to 0, 1 or 2; any
				// other value prints empty.
				case (ushort)DataTypes.TBrkrPosition_3CP:  //Breaker position:
				{
					switch (R.Value[0])
					{
						case 0:
							Buf = "Closed";
							break;
						case 1:
							Buf = "Open";
							break;
						case 2:
							Buf = "Tripped";
							break;
						default:
							Buf = "";
							break;
					}
					break;
				}
				// The word at byte 2 is the target word and the word at byte 0 the status word.
				case (ushort)DataTypes.TTarget_3CP:  //Breaker Target:
				{
					tar_print(R.shortValue(2),R.shortValue(),out Buf);
					break;
				}
				// Passes the same two words as the target case to pu_print, as b and s.
				case (ushort)DataTypes.TPickup_3CP:
				{
					pu_print(R.shortValue(2), R.shortValue(),out Buf);
					break;
				}
				// Only bit 0x80 of the first byte is tested.
				case (ushort)DataTypes.TWatchdog_3CP:  //watch dog: 0x80 = fail
				{
					if ((R.Value[0]&0x80)!=0)
						Buf = "Fail";
					else
						Buf = "Pass";
					break;
				}
				// The entry's words at 0 to 8 are the five values, the word at 10 is the status
				// and the word at 12 the target; PrintTripTar uses only the last two.
				case (ushort)DataTypes.TripTar_3CP:  //Breaker Trip Target:
				{
					PrintTripTar(R.shortValue(), R.shortValue(2), R.shortValue(4), R.shortValue(6),
						R.shortValue(8), R.shortValue(12), R.shortValue(10), out Buf);
					break;
				}
				case (ushort)DataTypes.TripData_3CP:  //Breaker Trip Data:
				{
					PrintTripData(R.shortValue(), R.shortValue(2), R.shortValue(4), R.shortValue(6),
						R.shortValue(8), R.shortValue(12), R.shortValue(10), out Buf);
					break;
				}
				// Timestamp bytes 14 to 20 hold the year since 1900, month, day, hour, minute,
				// second and tenths; they print as month/day/year, with 1900 added to the year.
				case (ushort)DataTypes.TripTime_3CP:  //Breaker Trip Time:
				{
					Buf = string.Format("{0:D2}/{1:D2}/{2:D4} {3}:{4:D2}:{5:D2}.{6:D2}",
						R.Value[15],R.Value[16],1900+R.Value[14],R.Value[17],R.Value[18],R.Value[19],R.Value[20]);
					break;
				}
				// PrintTrip's text is passed back in as the first argument, so the timestamp is
				// appended after it.
				case (ushort)DataTypes.TripEntry_3CP:  //Breaker Trip Log:
				{
					PrintTrip(R.shortValue(), R.shortValue(2), R.shortValue(4), R.shortValue(6),
						R.shortValue(8), R.shortValue(12), R.shortValue(10), out Buf);
					Buf = string.Format("{0} at {1:D2}/{2:D2}/{3:D4} {4}:{5:D2}:{6:D2}.{7:D2}", Buf,
						R.Value[15],R.Value[16],1900+R.Value[14],R.Value[17],R.Value[18],R.Value[19],R.Value[20]);
					break;
				}
				// Event bytes: the code at 0, two single bytes at 1 and 2 that PrintEvent does not
				// use, then four signed words at 3, 5, 7 and 9.
				case (ushort)DataTypes.TEvent_3CP:  //Event:
				{
					PrintEvent(R.Value[0], R.Value[1], R.Value[2], 
						R.shortValue(3), R.shortValue(5), R.shortValue(7), R.shortValue(9),
						out Buf); 
					break;
				}
				// Each set bit of the two product-code bytes appends a label, separated by commas;
				// a first byte of 0x05 with a zero second byte gives "CT Inv, 4-wire Wye".
				case (ushort)DataTypes.TPCN_3CP:  //Product Code Number
				{
					Buf = "";
					if ((R.Value[0]&1)!=0)
						Buf += "CT Inv";
					if ((R.Value[0]&2) != 0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "ACB";
					}
					if ((R.Value[0]&4)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "4-wire Wye";
					}
					if ((R.Value[0]&8)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "Rem. aux.";
					}
					if ((R.Value[0]&16)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "Rem. trip";
					}
					if ((R.Value[0]&32)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "Rem. close";
					}
					if ((R.Value[0]&0x40)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "Shadow";
					}
					if ((R.Value[1]&0x02)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "G";
					}
					if ((R.Value[1]&0x04)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "3C emul.";
					}
					if ((R.Value[1]&0x08)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "X";
					}
					if ((R.Value[1]&0x10)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "N";
					}
					if ((R.Value[1]&0x20)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "P";
					}
					if ((R.Value[1]&0x40)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "I";
					}
					if ((R.Value[1]&0x80)!=0)
					{
						if (Buf!="")
							Buf += ", ";
						Buf += "3CP";
					}
					break;
				}
				// Counts the five error bits first. One bit gives a full message and several give
				// short names followed by " errors", so 0x05 gives "Cal. EEPROM errors". Bits
				// above 0x10 are ignored, and 0 gives an empty string.
				case (ushort)DataTypes.TErrCode_3CP: // Error Code:
				{
					int x;
					x = 0;
					if ((R.Value[0]&0x1)!=0)
						x++;
					if ((R.Value[0]&0x2)!=0)
						x++;
					if ((R.Value[0]&0x4)!=0)
						x++;
					if ((R.Value[0]&0x8)!=0)
						x++;
					if ((R.Value[0]&0x10)!=0)
						x++;
					Buf = "";
					if (x==1)
					{
						if ((R.Value[0]&0x1)!=0)
							Buf = "Calibration error";
						if ((R.Value[0]&0x2)!=0)
							Buf = "Range error";
						if ((R.Value[0]&0x4)!=0)
							Buf = "EEPROM error";
						if ((R.Value[0]&0x8)!=0)
							Buf = "kWh, kvarh, kWd or kW overflow";
						if ((R.Value[0]&0x10)!=0)
							Buf = "Processor error";
					}
					if (x>1)
					{
						if ((R.Value[0]&0x1)!=0)
							Buf += "Cal.";
						if ((R.Value[0]&0x2)!=0)
							Buf += " Range";
						if ((R.Value[0]&0x4)!=0)
							Buf += " EEPROM";
						if ((R.Value[0]&0x8)!=0)
							Buf += " Energy";
						if ((R.Value[0]&0x10)!=0)
							Buf += " Processor";
						Buf += " errors";
					}
					break;
				}
				// The year byte counts from 1900.
				case (ushort)DataTypes.TYear_3CP:
				{
					Buf = string.Format("{0}",1900+R.Value[0]);
					break;
				}
				case (ushort)DataTypes.TripLabel1_3CP: // Trip label 1
				case (ushort)DataTypes.TripLabel2_3CP: // Trip label 2
				case (ushort)DataTypes.TripLabel3_3CP: // Trip label 3
				case (ushort)DataTypes.TripLabel4_3CP: // Trip label 4
				case (ushort)DataTypes.TripLabel5_3CP: // Trip label 5
				{
					// k is the label number, 0 to 4. The register's distance from its TripN entry
					// is 15 + k, and GetTripRegs uses that distance to find the trip.
					int k = R.Info.Type - (ushort)DataTypes.TripLabel1_3CP;
					GetTripRegs(R, (int)RegEnum.Trip1Label1_3CP - (int)RegEnum.Trip1_3CP + k,
						out R1, out RVal1, out RVal2, out RVal3, out RVal4, out RVal5);
					GetTripLabelsAndValues(R1,RVal1,RVal2,RVal3,RVal4,RVal5,
						out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, 
						out Val1, out Val2, out Val3, out Val4, out Val5);
					// Only label k is returned; the other labels are computed and discarded.
					string[] Lbls = { Lbl1, Lbl2, Lbl3, Lbl4, Lbl5 };
					Buf = Lbls[k];
					break;
				}
				case (ushort)DataTypes.TripValue1_3CP: // Trip value 1
				case (ushort)DataTypes.TripValue2_3CP: // Trip value 2
				case (ushort)DataTypes.TripValue3_3CP: // Trip value 3
				case (ushort)DataTypes.TripValue4_3CP: // Trip value 4
				case (ushort)DataTypes.TripValue5_3CP: // Trip value 5
				{
					// For values the distance is 1 + k, because Value1 comes directly after TripN.
					int k = R.Info.Type - (ushort)DataTypes.TripValue1_3CP;
					GetTripRegs(R, (int)RegEnum.Trip1Value1_3CP - (int)RegEnum.Trip1_3CP + k,
						out R1, out RVal1, out RVal2, out RVal3, out RVal4, out RVal5);
					GetTripLabelsAndValues(R1,RVal1,RVal2,RVal3,RVal4,RVal5,
						out Lbl1, out Lbl2, out Lbl3, out Lbl4, out Lbl5, 
						out Val1, out Val2, out Val3, out Val4, out Val5);
					string[] Vals = { Val1, Val2, Val3, Val4, Val5 };
					Buf = Vals[k];
					break;
				}
				default:
					base.Sprintf(R, out Buf);
					break;
			}
			return;
		}
		/// <summary>
		/// Formats a plain number V, such as one produced by dValue, for the same device types;
		/// types whose text needs the raw entry bytes return N/A.
		/// </summary>
		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			switch (R.Info.Type)
			{
				// V packs two words: the high 16 bits become b and the low 16 bits s. V = 0x10020
				// gives b = 1 and s = 0x20, and so the text " Aunb LT".
				case (ushort)DataTypes.TPickup_3CP:
					pu_print((short)((long)V/0x10000),(short)(((long)V)%0x10000),out Buf);
					break;
				// 128 (0x80), which dValue returns for an unavailable byte, prints N/A.
				case (ushort)DataTypes.TPUChar_3CP:  //index 29
				{
					if ((uint)V == 0x80)
						Buf = "N/A";
					else
						Buf = string.Format("{0}", (uint)V);
					break;
				}
				// 0x8080 means both bytes are 0x80, the same test Sprintf applies to the raw
				// bytes.
				case (ushort)DataTypes.TPUShort_3CP:
				{
					if ((ushort)V == 0x8080)
						Buf = "N/A";
					else
						Buf = string.Format("{0}", (ushort)V);
					break;
				}
				case (ushort)DataTypes.TFloatFreq_3CP:
				{
					Buf = string.Format("{0:F1}", (float)V);
					break;
				}
				// Because dValue negates the raw value, the sign is read the opposite way from
				// Sprintf: raw 85 becomes -85 here and prints as Lag 85, just as Sprintf prints
				// the raw 85.
				case (ushort)DataTypes.TPF_3CP:
				{
					if (V==100)
						Buf = "100";
					else if (V < 0)
						Buf = string.Format("Lag {0:F0}", -(float)V);
					else
						Buf = string.Format("Lead {0:F0}", (float)V);
					break;
				}
				case (ushort)DataTypes.TAuxOutput_3CP:
				{
					if (V!=0)
						Buf = "On";
					else
						Buf = "Off";
					break;
				}
				case (ushort)DataTypes.TBrkrPosition_3CP:
				{
					switch ((byte)V)
					{
						case 0:
							Buf = "Closed";
							break;
						case 1:
							Buf = "Open";
							break;
						case 2:
							Buf = "Tripped";
							break;
						default:
							Buf = "";
							break;
					}
					break;
				}
				// The number is split into target and status words the same way as the pickup
				// case.
				case (ushort)DataTypes.TTarget_3CP:
				{
					tar_print((short)((long)V/0x10000),(short)(((long)V)%0x10000),out Buf);
					break;
				}
				// A whole trip entry cannot be rebuilt from a single number.
				case (ushort)DataTypes.TripEntry_3CP:
				case (ushort)DataTypes.TripTar_3CP:
				case (ushort)DataTypes.TripData_3CP:
				case (ushort)DataTypes.TripTime_3CP:
				{
					Buf = "N/A";
					break;
				}
				case (ushort)DataTypes.TWatchdog_3CP:
				{
					if (((byte)V&0x80)!=0)
						Buf = "Fail";
					else
						Buf = "Pass";
					break;
				}
				// Prints the number itself, which dValue sets to the event code.
				case (ushort)DataTypes.TEvent_3CP:
				{
					Buf = string.Format("{0}",(long)V); 
					break;
				}
				case (ushort)DataTypes.TErrCode_3CP: // Error Code:
				{
					int x;
					x = 0;
					if (((byte)V&0x1)!=0)
						x++;
					if (((byte)V&0x2)!=0)
						x++;
					if (((byte)V&0x4)!=0)
						x++;
					if (((byte)V&0x8)!=0)
						x++;
					if (((byte)V&0x10)!=0)
						x++;
					Buf = "";
					if (x==1)
					{
						if (((byte)V&0x1)!=0)
							Buf = "Calibration error";
						if (((byte)V&0x2)!=0)
							Buf = "Range error";
						if (((byte)V&0x4)!=0)
							Buf = "EEPROM error";
						if (((byte)V&0x8)!=0)
							Buf = "kWh, kvarh, kWd or kW overflow";
						if (((byte)V&0x10)!=0)
							Buf = "Processor error";
					}
					if (x>1)
					{
						if (((byte)V&0x1)!=0)
							Buf += "Cal.";
						if (((byte)V&0x2)!=0)
							Buf += " Range";
						if (((byte)V&0x4)!=0)
							Buf += " EEPROM";
						if (((byte)V&0x8)!=0)
							Buf += " Energy";
						if (((byte)V&0x10)!=0)
							Buf += " Processor";
						Buf += " errors";
					}
					break;
				}
				// The low byte of V counts from 1900.
				case (ushort)DataTypes.TYear_3CP:
				{
					Buf = string.Format("{0}",1900+(byte)V);
					break;
				}
				default:
					base.SprintfdValue(R, V, out Buf);
					break;
			}
			return;
		}
		/// <summary>
		/// Reduces a register to one number for the device-specific types. Most return the raw byte
		/// or word, pickup and target return 0 or 1 flags, and frequency is converted to hertz.
		/// </summary>
		public override double dValue(Register R)
		{
			switch (R.Info.Type)
			{
				// Pickup is active (1) when any of the nine bits pu_print counts is set: LTPU or
				// ZOUT in the word at byte 2, or one of the seven element bits in the word at byte
				// 0.
				case (ushort)DataTypes.TPickup_3CP:
				{
					if ((R.ushortValue(2) & (LTPU|ZOUT)) != 0)
						return 1;
					if ((R.ushortValue() & (NZTAR|STITRIP|UVTAR|OVTAR|UFTAR|OFTAR|RPTAR)) != 0)
						return 1;
					return 0;
				}
				case (ushort)DataTypes.TPUChar_3CP:  //index 29
				{
					return R.Value[0];
				}
				case (ushort)DataTypes.TPUShort_3CP:
				{
					return R.ushortValue();
				}
				// Tenths to hertz, so raw 600 returns 60.0; the 0x80 unavailable marker is not
				// checked here.
				case (ushort)DataTypes.TFloatFreq_3CP:
				{
					return (double)R.shortValue()/10;
				}
				// Negated so that a lagging (positive) raw value becomes negative; SprintfdValue
				// reads the sign that way.
				case (ushort)DataTypes.TPF_3CP:
				{
					return -(double)R.shortValue();
				}
				case (ushort)DataTypes.TAuxOutput_3CP:
				{
					return R.Value[0];
				}
				case (ushort)DataTypes.TBrkrPosition_3CP:
				{
					return R.Value[0];
				}
				// Reads the device's Target register rather than R and applies the same rule
				// Receive uses for the breaker position: bit 0 of byte 0 gives 0, otherwise any
				// masked bit in byte 2 or 3 gives 1.
				case (ushort)DataTypes.TTarget_3CP:
				{	
					if ((Regs[(int)RegEnum.Target_3CP].Value[0]&0x01)!=0)
						return 0;
					if ((Regs[(int)RegEnum.Target_3CP].Value[2]&0xfa)!=0)
						return 1;
					if ((Regs[(int)RegEnum.Target_3CP].Value[3]&0xf8)!=0)
						return 1;
					return 0;
				}
				// Returns 128 on watchdog failure and 0 otherwise.
				case (ushort)DataTypes.TWatchdog_3CP:
				{
					return R.Value[0]&0x80;
				}
				case (ushort)DataTypes.TEvent_3CP:
				{
					return R.Value[0];
				}
				// Keeps only the five error bits.
				case (ushort)DataTypes.TErrCode_3CP:
				{
					return R.Value[0]&0x1f;
				}
				case (ushort)DataTypes.TYear_3CP:
				{
					return R.Value[0];
				}
				default:
					return base.dValue(R);
			}
		}
		/// <summary>
		/// Encodes V into the byte layout of the device-specific types in a zeroed 8-byte buffer
		/// and stores it with R.Set; other types are handled entirely by the base class.
		/// </summary>
		public override void Setd(Register R, double V)
		{
			//Used for I/O
			byte [] b= new byte[8];
			switch (R.Info.Type)
			{
				// Hertz to tenths with rounding, so 59.96 becomes 600.
				case (ushort)DataTypes.TFloatFreq_3CP:
				{
					DDI.SetUShort(ref b,(ushort)(V*10+0.5));
					break;
				}
				// Truncates to one byte, so 128 writes the 0x80 unavailable marker.
				case (ushort)DataTypes.TPUChar_3CP:  //index 29
				{
					b[0] = (byte)V;
					break;
				}
				case (ushort)DataTypes.TPUShort_3CP:
				{
					DDI.SetShort(ref b,(short)V);
					break;
				}
				// The value is written as given, without the sign flip dValue applies.
				case (ushort)DataTypes.TPF_3CP:
				{
					DDI.SetShort(ref b,(short)V);
					break;
				}
				default:
					base.Setd(R, V);
					// Returns here so R.Set is not called again with the unused buffer.
					return;
				}
			R.Set(b);
		}
		/// <summary>
		/// Applies a custom name, scale and offset to one register of this device and, when the
		/// database is in use, stores them so InitRegInfo restores them at the next construction.
		/// </summary>
		public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			// A renamed copy replaces the register's description, so the shared RegInfos entry and
			// other devices keep the default name.
			RegisterInfo ri = new RegisterInfo(RegInfos[RegID]);
			ri.Name = Name;
			Regs[RegID].Info = ri;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;
			if (UseAEM_DB)
			{
				DAL.Registers dbRegs = new DAL.Registers();
				dbRegs.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}

		/// <summary>
		/// One polling pass: decides which packets to send from the register flags and the clock,
		/// then builds and transmits every flagged packet. Packets that expect a reply keep their
		/// Send flag until Receive clears it, so they are sent again on later passes until
		/// answered; packets without a reply are cleared as they are sent.
		/// </summary>
		public override void Poll()
		{
			DateTime Now;
			int i;
			Siemens.Automation.PMC.Comm.SBIPacket Pkt;
			LogWriteEntry(DDI.LogLevel.DEBUG,"Poll ()",System.Diagnostics.EventLogEntryType.Information);
			try
			{
				Siemens.Automation.PMC.Comm.SBIProtocol SBI = (Siemens.Automation.PMC.Comm.SBIProtocol)S;
				Now = DateTime.Now;
				// The time packet is flagged whenever more than one hour has passed since
				// LastTimeSetTick, which the time case below updates.
				DateTime LastTimeSet = new DateTime(LastTimeSetTick);
				if (LastTimeSet.AddHours(1.0)<Now) //Not set in the last hour.
					Pkts[(int)PktEnum.SetTime_3CP].Send = true;

				// Turns set and get flags into packet Send flags through the mapping. Registers
				// with -1 or an out-of-range packet index are skipped, and several registers that
				// share a packet simply set the same flag.
				for(i=0; i < NumRegs; i++)
				{
					if(Regs[i].SetRequest==true)
					{
						if ((RegPktInfos[i].SetPkt >=0) && (RegPktInfos[i].SetPkt < NumPkts))
							Pkts[RegPktInfos[i].SetPkt].Send = true;
					}
					if (Regs[i].GetRequest || (Regs[i].ContinGet>0))
					{
						if ((RegPktInfos[i].GetPkt >=0) && (RegPktInfos[i].GetPkt < NumPkts))
							Pkts[RegPktInfos[i].GetPkt].Send = true;
					}
				}
				// While an address request is pending, the time packet is held back for this pass.
				if (Pkts[(int)PktEnum.GetAddr_3CP].Send)
				{
					Pkts[(int)PktEnum.SetTime_3CP].Send = false;
				}

				for(i=0; i < NumPkts; i++)
				{
					if (Pkts[i].Send)
					{
						// Each send gets a new 255-byte buffer that starts as zeros, so fields not
						// written below go out as zero.
						Pkt = new Siemens.Automation.PMC.Comm.SBIPacket();
						Pkt.Data = new byte[255];
						// The device-type byte, the address (truncated to a byte) and the name are
						// the same for every packet; the message type, length and reply flag come
						// from PktInfos.
						Pkt.DevT = 0xF8;
						Pkt.MsgT = PktInfos[i].MsgT;
						Pkt.Len = PktInfos[i].Len;
						Pkt.Addr = (byte)Address;
						Pkt.Response = PktInfos[i].Response;
						Pkt.Name = Name;
						Pkt.DeviceType  = Siemens.Automation.PMC.Comm.DeviceTypes.SEA_3CP;
						// No reply expected, so the flag is cleared now; packets with a reply stay
						// flagged until Receive matches the answer.
						if (!Pkt.Response)
							Pkts[i].Send = false;

						// Copies every register mapped to this set packet, not only those with
						// SetRequest, so a shared packet carries the current OutValue of its other
						// fields; for example, setting the phase sensor also sends the ground
						// sensor at offset 2.
						for (int l = 0; l < NumRegs; l++)
						{
							if (RegPktInfos[l].SetPkt == i)
							{
								DDI.memcpy(ref Pkt.Data, RegPktInfos[l].SetOffset, Regs[l].OutValue, RegInfos[l].Size);
								// All Clear registers share CmdReset_3CP, so their SetRequest
								// flags are kept here and cleared one at a time in the switch.
								if (i != (int)PktEnum.CmdReset_3CP)
								{
									Regs[l].SetRequest = false;
								}
							}
						}
						switch (i)
						{
							// Picks the first pending clear in this order and sends its bit (1, 2,
							// 4 up to 128) in both data bytes. Other pending clears stay flagged
							// and go out on later passes; if none is pending, both bytes stay 0.
							case ((int)PktEnum.CmdReset_3CP): //Reset
								if (Regs[(int)RegEnum.ClearEventLog_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearEventLog_3CP].SetRequest = false;
									Pkt.Data[0] = 1;
								}
								else if (Regs[(int)RegEnum.ClearMinMax_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearMinMax_3CP].SetRequest = false;
									Pkt.Data[0] = 2;
								}
								else if (Regs[(int)RegEnum.ClearTripLog_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearTripLog_3CP].SetRequest = false;
									Pkt.Data[0] = 4;
								}
								else if (Regs[(int)RegEnum.ClearTargets_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearTargets_3CP].SetRequest = false;
									Pkt.Data[0] = 8;													
								}
								else if (Regs[(int)RegEnum.ClearKwHr_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearKwHr_3CP].SetRequest = false;
									Pkt.Data[0] = 16;													
								}
								else if (Regs[(int)RegEnum.ClearKVarHr_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearKVarHr_3CP].SetRequest = false;
									Pkt.Data[0] = 32;													
								}
								else if (Regs[(int)RegEnum.ClearKwD_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearKwD_3CP].SetRequest = false;
									Pkt.Data[0] = 64;													
								}
								else if (Regs[(int)RegEnum.ClearAlarmLog_3CP].SetRequest)
								{
									Regs[(int)RegEnum.ClearAlarmLog_3CP].SetRequest = false;
									Pkt.Data[0] = 128;													
								}
								Pkt.Data[1] = Pkt.Data[0];
								break;
							// Protection reads go out under message type 0x26 with the specific
							// type in the first data byte; Receive maps the reply back through its
							// second data byte.
							case ((int)PktEnum.ReqProtAmpUnbal_3CP):  //Protection
							case ((int)PktEnum.ReqProtVoltUnbal_3CP):  //Protection
							case ((int)PktEnum.ReqProtUnderVolt_3CP):  //Protection
							case ((int)PktEnum.ReqProtOverVolt_3CP):  //Protection
							case ((int)PktEnum.ReqProtUnderFreq_3CP):  //Protection
							case ((int)PktEnum.ReqProtOverFreq_3CP):  //Protection
							case ((int)PktEnum.ReqProtRevPower_3CP):  //Protection
								Pkt.MsgT = 0x26;
								Pkt.Data[0] = PktInfos[i].MsgT;
								break;
							// The year is sent as an offset from 1900 and each other field as one
							// byte. The tick is stored here, so the next hourly check measures
							// from this send.
							case ((int)PktEnum.SetTime_3CP): //Send time
								Pkt.Data[0] = (byte)(Now.Year-1900);
								Pkt.Data[1] = (byte)Now.Month;
								Pkt.Data[2] = (byte)Now.Day;
								Pkt.Data[3] = (byte)Now.Hour;
								Pkt.Data[4] = (byte)Now.Minute;
								Pkt.Data[5] = (byte)Now.Second;
								LastTimeSetTick = Now.Ticks;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								// The same packet object is then reused as a realtime request
								// whose first data byte is 3, the value the realtime case also
								// uses.
								Pkt.MsgT = PktInfos[(int)PktEnum.ReqRealtime_3CP].MsgT;
								Pkt.Len = PktInfos[(int)PktEnum.ReqRealtime_3CP].Len;
								Pkt.Response = PktInfos[(int)PktEnum.ReqRealtime_3CP].Response;
								Pkt.Data[0] = 3;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								break;
							// Each of these writes is followed by a realtime request built in the
							// same packet object.
							case ((int)PktEnum.SetSensor_3CP): //Send phase sensor, with ground sensor
							case ((int)PktEnum.SetVScale_3CP): //Send Voltage Scale
							case ((int)PktEnum.SetCalib_3CP): //Calibration
							case ((int)PktEnum.SetPCN_3CP): //Product code number
							case ((int)PktEnum.SetProtAmpUnbal_3CP):  //Protection
							case ((int)PktEnum.SetProtVoltUnbal_3CP):  //Protection
							case ((int)PktEnum.SetProtUnderVolt_3CP):  //Protection
							case ((int)PktEnum.SetProtOverVolt_3CP):  //Protection
							case ((int)PktEnum.SetProtUnderFreq_3CP):  //Protection
							case ((int)PktEnum.SetProtOverFreq_3CP):  //Protection
							case ((int)PktEnum.SetProtRevPower_3CP):  //Protection
							case ((int)PktEnum.SetSPOverCurrent_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverGround_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverNeutral_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPAmpUnbal_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPVoltUnbal_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPUnderVolt_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverVolt_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPUnderFreq_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverFreq_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPRevPower_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverKw_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverKwD_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverKVar_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPOverKVa_3CP):  //SPSEttings
							case ((int)PktEnum.SetSPPF_3CP):  //SPSEttings
							case ((int)PktEnum.SetBrkrCntr_3CP): //Breaker counter
							case ((int)PktEnum.SetKwD_3CP): //Send kwD setup
							case ((int)PktEnum.SetVMode_3CP): //Voltage Mode.
							case ((int)PktEnum.SetPRot_3CP): //Rotation (A-B-C)
							case ((int)PktEnum.SetPInv_3CP): //Inversion (A-C-B)
							case ((int)PktEnum.SetPW_3CP): //Password
							case ((int)PktEnum.SetTripManual_3CP):
							case ((int)PktEnum.SetCloseManual_3CP):
							case ((int)PktEnum.SetAuxManual_3CP):
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								Pkt.MsgT = PktInfos[(int)PktEnum.ReqRealtime_3CP].MsgT;
								Pkt.Len = PktInfos[(int)PktEnum.ReqRealtime_3CP].Len;
								Pkt.Response = PktInfos[(int)PktEnum.ReqRealtime_3CP].Response;
								Pkt.Data[0] = 3;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								break;
							// Setpoint reads are wrapped in message type 0x27 the same way
							// protection reads use 0x26.
							case ((int)PktEnum.ReqSPOverCurrent_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverGround_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverNeutral_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPAmpUnbal_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPVoltUnbal_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPUnderVolt_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverVolt_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPUnderFreq_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverFreq_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPRevPower_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverKw_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverKwD_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverKVar_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPOverKVa_3CP):  //SPSEttings
							case ((int)PktEnum.ReqSPPF_3CP):  //SPSEttings
								Pkt.MsgT = 0x27;
								Pkt.Data[0] = PktInfos[i].MsgT;
								break;
							// Sends the arm message first (0x5a, the same type as ArmTrip_3CP)
							// with no data and no reply, then rebuilds the trip packet with the
							// device address in three data bytes. The Send flag is cleared, so one
							// request gives one trip attempt even though a reply is expected.
							case ((int)PktEnum.Trip_3CP):
								Pkt.MsgT = 0x5a;
								Pkt.Len = 0;
								Pkt.Response = false;
								Pkts[i].Send = false;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								Pkt.DevT = 0xF8;
								Pkt.MsgT = PktInfos[i].MsgT;
								Pkt.Len = PktInfos[i].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[i].Response;
								Pkt.Name = Name;
								Pkt.Data[0] =  (byte)Address;
								Pkt.Data[1] =  (byte)Address;
								Pkt.Data[2] =  (byte)Address;
								Pkts[i].Send = false;
								break;
							case ((int)PktEnum.Close_3CP):
								Pkt.MsgT = 0x5d;
								Pkt.Len = 0;
								Pkt.Response = false;
								Pkts[i].Send = false;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								Pkt.DevT = 0xF8;
								Pkt.MsgT = PktInfos[i].MsgT;
								Pkt.Len = PktInfos[i].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[i].Response;
								Pkt.Name = Name;
								Pkt.Data[0] =  (byte)Address;
								Pkt.Data[1] =  (byte)Address;
								Pkt.Data[2] =  (byte)Address;
								Pkts[i].Send = false;
								break;
							// AuxOpen and AuxClose follow the same arm-then-act sequence with 0x53
							// and 0x54, the types of their Arm entries.
							case ((int)PktEnum.AuxOpen_3CP):
								Pkt.MsgT = 0x53; 
								Pkt.Len = 0;
								Pkt.Response = false;
								Pkts[i].Send = false;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								Pkt.DevT = 0xF8;
								Pkt.MsgT = PktInfos[i].MsgT;
								Pkt.Len = PktInfos[i].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[i].Response;
								Pkt.Name = Name;
								Pkt.Data[0] =  (byte)Address;
								Pkt.Data[1] =  (byte)Address;
								Pkt.Data[2] =  (byte)Address;
								break;
							case ((int)PktEnum.AuxClose_3CP):
								Pkt.MsgT = 0x54; 
								Pkt.Len = 0;
								Pkt.Response = false;
								Pkts[i].Send = false;
								SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
								Pkt.DevT = 0xF8;
								Pkt.MsgT = PktInfos[i].MsgT;
								Pkt.Len = PktInfos[i].Len;
								Pkt.Addr = (byte)Address;
								Pkt.Response = PktInfos[i].Response;
								Pkt.Name = Name;
								Pkt.Data[0] =  (byte)Address;
								Pkt.Data[1] =  (byte)Address;
								Pkt.Data[2] =  (byte)Address;
								break;
							// Realtime requests always carry 3 in the first data byte.
							case ((int)PktEnum.ReqRealtime_3CP): //Realtime Data
								Pkt.Data[0] = 0x03;
								break;
							// Min and max share message type 0x2a; the sub-code 1 or 2 from
							// PktInfos goes in the first data byte.
							case ((int)PktEnum.ReqMin_3CP): //Min/Max
							case ((int)PktEnum.ReqMax_3CP): //Min/Max
								Pkt.MsgT = 0x2a;
								Pkt.Data[0] = PktInfos[i].MsgT;
								break;
							// Trip-log requests use message type 0x2c with trip number 1 to 3 as
							// the sub-code.
							case ((int)PktEnum.ReqTripLog1_3CP): //TripLog
							case ((int)PktEnum.ReqTripLog2_3CP): //TripLog
							case ((int)PktEnum.ReqTripLog3_3CP): //TripLog
								Pkt.MsgT = 0x2c;
								Pkt.Data[0] = PktInfos[i].MsgT;
								break;
						}
						// Sends the packet in whatever form the switch left it: for the time and
						// set cases that is the realtime request already sent inside the case, and
						// for the arm-then-act cases it is the action packet.
						SBI.SendPacket(Pkt,LCB, this,Pkt,TypeName);
					}
				}
			}
			catch(Exception E)
			{
				// Errors are logged at debug level and end the pass; packets still flagged wait
				// for the next Poll.
				LogWriteEntry(DDI.LogLevel.DEBUG,"Error in DDI3CP.Poll "+E.Message,System.Diagnostics.EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Handles one reply. After the base class checks it, Receive finds which packet index i
		/// the reply answers, copies the reply bytes into every register whose get packet is i,
		/// applies the realtime fix-ups, clears the packet's Send flag and runs the callbacks. A
		/// reply that matches no packet sets Failed.
		/// </summary>
		public override void Receive(Siemens.Automation.PMC.Comm.RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
		{	
			DDI.LogLevel LL = DDI.LogLevel.INFO;
			bool Found;
			int i, l;
			LogWriteEntry(LL,"DDI3CP: Receive called.  Err = "+Err.ToString() + " Pkt.Len = "+Pkt.Len.ToString(), System.Diagnostics.EventLogEntryType.Information);
			// The base class decides Failed for a bad reply, and nothing is copied in that case.
			base.Receive( Pkt,  Err,  P1,  P2,  Frm);
			if(Failed)
				return;

			i = 0;
			// i starts at 0 (ReqSettings_3CP), so a reply whose case never assigns it is treated
			// as a settings reply.
			switch (Pkt.MsgT)
			{
				case 0x26:  //Protection settings
				case 0x27:  //Setpoint settings
				{
					// Wrapped replies name the original request type in Data[1], and the first
					// PktInfos entry with that type is the Req packet; for example, 0xa6 gives
					// ReqProtAmpUnbal_3CP (11).
					Found = false;
					i = 0;
					while ((!Found)&&(i<NumPkts))
						if (PktInfos[i].MsgT == Pkt.Data[1])
							Found = true;
						else
							i++;
					if(!Found)
					{
						Failed=true;
						return;
					}
					break;
				}
				case 0x2a: //Min/max
				{
					// The sub-code, with or without 0x80 set, selects min or max; any other
					// sub-code leaves i at 0.
					switch (Pkt.Data[1])
					{
						case 1:
						case 0x81:
							i = (int)PktEnum.ReqMin_3CP;
							break;
						case 2:
						case 0x82:
							i = (int)PktEnum.ReqMax_3CP;
							break;
					}
					break;
				}
				case 0x2c:  //Trip log
					{
						switch (Pkt.Data[1])
						{
							// Trip number 0: every register of all three trip blocks is filled
							// from this one reply at its own offset. Their callbacks then run, all
							// three trip requests are cleared, and the method returns before the
							// common handling.
							case 0:
								for(l=0; l < NumRegs; l++)
								{
									if((RegPktInfos[l].GetPkt == (int)PktEnum.ReqTripLog1_3CP) ||
										(RegPktInfos[l].GetPkt == (int)PktEnum.ReqTripLog2_3CP) ||
										(RegPktInfos[l].GetPkt == (int)PktEnum.ReqTripLog3_3CP))
									{ 
										if (RegPktInfos[l].GetOffset!=-1)
										{
											Regs[l].Valuememcpy(Pkt.Data, (int)RegPktInfos[l].GetOffset, (int)Regs[l].Info.Size);
											Regs[l].ValueSet=true;
										}
										Regs[l].GetRequest=false;
									}
								}
								for(l=0; l < NumRegs; l++)
								{
									if((RegPktInfos[l].GetPkt == (int)PktEnum.ReqTripLog1_3CP) ||
										(RegPktInfos[l].GetPkt == (int)PktEnum.ReqTripLog2_3CP) ||
										(RegPktInfos[l].GetPkt == (int)PktEnum.ReqTripLog3_3CP))
									{ 
										Regs[l].DoCallBacks();
									}
								}
								Pkts[(int)PktEnum.ReqTripLog1_3CP].Send = false;
								Pkts[(int)PktEnum.ReqTripLog2_3CP].Send = false;
								Pkts[(int)PktEnum.ReqTripLog3_3CP].Send = false;
								return;
							case 1:
								i = (int)PktEnum.ReqTripLog1_3CP;
								break;
							case 2:
								i = (int)PktEnum.ReqTripLog2_3CP;
								break;
							case 3:
								i = (int)PktEnum.ReqTripLog3_3CP;
								break;
							// Any other trip number is ignored without clearing a flag, so the
							// request stays pending.
							default:
								return;
						}
						break;
					}
				case 0x24:  //Event log

					// 0x80 in the event-code position means the log has nothing to return: the
					// event register is marked set without new bytes, the request is cleared and
					// the event callbacks run.
					if (Pkt.Data[2]==0x80)   //No event returned.
					{
						Regs[(int)RegEnum.Event_3CP].ValueSet = true;
						Pkts[(int)PktEnum.ReqEventLog_3CP].Send=false;
						for(l=0; l < NumRegs; l++)
						{
							if(RegPktInfos[l].GetPkt == (int)PktEnum.ReqEventLog_3CP)
							{ 
								Regs[l].DoCallBacks();
							}
						}
							
						return;
					}
					// Otherwise the reply's own type 0x24 matches ReqEventLog_3CP.
					Found = false;
					i = 0;
					while ((!Found)&&(i<NumPkts))
						if (PktInfos[i].MsgT == Pkt.MsgT)
							Found = true;
						else
							i++;
					if(!Found)
					{
						Failed=true;
						return;
					}
					break;
				// Plain replies are matched by their own message type; for example, 0x2e gives
				// ReqRealtime_3CP (76).
				default:
					Found = false;
					i = 0;
					while ((!Found)&&(i<NumPkts))
						if (PktInfos[i].MsgT == Pkt.MsgT)
							Found = true;
						else
							i++;
					if(!Found)
					{
						Failed=true;
						return;
					}
					break;
			}
			// Only offsets inside the reply length are copied, so a short reply leaves the
			// registers beyond it unchanged and not marked set, yet their GetRequest is cleared
			// anyway.
			for(l=0; l < NumRegs; l++)
			{
				if(RegPktInfos[l].GetPkt == i)
				{ 
					if(RegPktInfos[l].GetOffset != -1)
					{
						if (RegPktInfos[l].GetOffset<Pkt.Len)
						{
							Regs[l].Valuememcpy(Pkt.Data, (int)RegPktInfos[l].GetOffset, (int)Regs[l].Info.Size);
							Regs[l].ValueSet=true;
						}
					}
					Regs[l].GetRequest=false;
				}
			}
			// An event with code 0xF4 is marked as not set, matching the empty text PrintEvent
			// gives it; this check runs for every reply.
			if (Regs[(int)RegEnum.Event_3CP].Value[0] == 0xf4)
				Regs[(int)RegEnum.Event_3CP].ValueSet = false;
			if (i==(int)PktEnum.ReqRealtime_3CP)
			{
				// Only bit 0 of the aux output is kept, which is what Sprintf reports as On or
				// Off.
				Regs[(int)RegEnum.Aux_3CP].Value[0] &= 1;
				// The four target bytes copied into the breaker register are collapsed into a
				// position code: bit 0 of byte 0 gives 0 (Closed), any masked bit in byte 2 or 3
				// gives 2 (Tripped), otherwise 1 (Open). For example, bytes 00 00 02 00 give 2.
				if ((Regs[(int)RegEnum.Brkr_3CP].Value[0] & 0x01)!=0)
					Regs[(int)RegEnum.Brkr_3CP].Value[0] = 0;
				else if ((Regs[(int)RegEnum.Brkr_3CP].Value[2]&0xfa)!=0)
					Regs[(int)RegEnum.Brkr_3CP].Value[0] = 2;
				else if ((Regs[(int)RegEnum.Brkr_3CP].Value[3]&0xf8)!=0)
					Regs[(int)RegEnum.Brkr_3CP].Value[0] = 2;
				else
					Regs[(int)RegEnum.Brkr_3CP].Value[0] = 1;
				// The other bytes are zeroed so only the code remains.
				Regs[(int)RegEnum.Brkr_3CP].Value[1] = 0;
				Regs[(int)RegEnum.Brkr_3CP].Value[2] = 0;
				Regs[(int)RegEnum.Brkr_3CP].Value[3] = 0;

			}
			// The answered packet stops being sent again, and the callbacks run only after all its
			// registers are updated.
			Pkts[i].Send = false;
			for(l=0; l < NumRegs; l++)
				if(RegPktInfos[l].GetPkt == i)
				{ 
					Regs[l].DoCallBacks();
				}

			return;
		}
		/// <summary>
		/// Writes this device type's register list to the database from the shared descriptions and
		/// returns a status message instead of throwing. Lookup rows are inserted one at a time
		/// with their errors ignored, so rows that already exist do not stop it; the register rows
		/// are then deleted and written again in full.
		/// </summary>
		public static string DBRegAdd()
		{
			try
			{
				System.Data.SqlClient.SqlConnection Conn = GetAEM_DB_Static();
				// A null connection ends the call with a message before anything else runs.
				if (Conn == null)
					return "Error opening database";

				int DevTypeId = (int)Siemens.Automation.PMC.Comm.DeviceTypes.SEA_3CP;
				// The shared descriptions supply the names, categories and short names written
				// below.
				InitStaticRegInfo();
				Conn.Open();
				System.Data.SqlClient.SqlCommand Cmd;
				int i;
				try
				{
					Cmd = new System.Data.SqlClient.SqlCommand();
					Cmd.Connection = Conn;
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						// The capabilities number is stored exactly as given.
						Cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (6, 'ST III/CP', 5926737109619573252);";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (6, 1);";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					try
					{
						Cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (6, 2);";
						Cmd.ExecuteNonQuery();
					}
					catch
					{
					}
					// Deleting first means a rerun replaces the list instead of adding duplicate
					// rows.
					Cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID;";
					Cmd.Parameters.Clear();
					Cmd.Parameters.AddWithValue("@DevTypeID", DevTypeId);
					Cmd.ExecuteNonQuery();
					for (i = 0; i < (int)RegEnum.NumRegs; i++)
					{
						// One row per RegEnum ID in order. The data type column is always 8, and
						// the category is translated through DevMgr.RegCat2AEMCat.
						Cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
						Cmd.Parameters.Clear();
						Cmd.Parameters.AddWithValue("@DevTypeID", DevTypeId);
						Cmd.Parameters.AddWithValue("@RegisterID", i);
						Cmd.Parameters.AddWithValue("@Name", RegInfos[i].Name);
						Cmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[i].Category));
						Cmd.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName);
						Cmd.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[i].RegType);
						Cmd.ExecuteNonQuery();
					}
					Conn.Close();
					return ((int)RegEnum.NumRegs).ToString() + " registers OK";
				}
				catch (Exception E)
				{
					// Any failure while writing the register rows closes the connection and
					// returns the message; no transaction is used, so rows written before the
					// failure remain.
					Conn.Close();
					return E.Message;
				}

			}
			catch (Exception E)
			{
				return E.Message;
			}
		}
		/// <summary>
		/// Compares the stored register rows with the shared descriptions in RegisterID order and
		/// reports the first mismatch or missing row; rows beyond NumRegs are not examined.
		/// </summary>
		public static string DBRegCheck()
		{
			try
			{
				System.Data.SqlClient.SqlConnection Conn = GetAEM_DB_Static();
				if (Conn == null)
					return "Error opening database";
				int DevTypeId = (int)Siemens.Automation.PMC.Comm.DeviceTypes.SEA_3CP;
				InitStaticRegInfo();
				Conn.Open();
				System.Data.SqlClient.SqlCommand Cmd;
				try
				{
					Cmd = new System.Data.SqlClient.SqlCommand();
					Cmd.Connection = Conn;
					Cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID ORDER BY RegisterID";
					Cmd.Parameters.AddWithValue("@DevTypeID", DevTypeId);
					System.Data.SqlClient.SqlDataReader rdr = Cmd.ExecuteReader();
					// Row i must carry register ID i, so a gap in the stored IDs shows up as a
					// mismatch at the first missing ID.
					for (int i = 0; i < (int)RegEnum.NumRegs; i++)
					{
						if (rdr.Read())
						{
							int devTypeId = rdr.GetInt32(0);
							int regId = rdr.GetInt32(1);
							string name = rdr.GetString(2);
							int catId = rdr.GetInt32(3);
							string ddeName = rdr.GetString(4);
							int dataTypeId = rdr.GetInt32(5);
							int regTypeId = rdr.GetInt32(6);
							// Every column must match what DBRegAdd writes, including data type 8
							// and the translated category.
							if (!((devTypeId == DevTypeId) &&
								(regId == i) &&
								(regTypeId == (int)RegInfos[i].RegType) &&
								(name == RegInfos[i].Name) &&
								(catId == DevMgr.RegCat2AEMCat((int)RegInfos[i].Category)) &&
								(ddeName == RegInfos[i].DDEName) &&
								(dataTypeId == 8)))
							{
								Conn.Close();
								return "Register mismatch at RegID = " + i.ToString();
							}
						}
						else
						{
							// Fewer stored rows than registers is reported at the first ID without
							// a row.
							Conn.Close();
							return "Ran out of database registry entries at RegID = " + i.ToString();
						}
					}
				}
				catch (Exception E)
				{
					Conn.Close();
					return E.Message;
				}
				Conn.Close();
				// Reached only when all NumRegs rows matched.
				return ((int)RegEnum.NumRegs).ToString() + " registers OK";

			}
			catch (Exception E)
			{
				return E.Message;
			}
		}
	}
}
