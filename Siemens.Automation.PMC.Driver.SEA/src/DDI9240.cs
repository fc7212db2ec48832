/*
 * Drives one model of three-phase electrical meter over a packet protocol. It maps 143 numbered
 * registers onto eleven read, set and command packets: currents, voltages, power, energy, demand,
 * min/max, settings, commands and link status. It decodes raw reply bytes into text and doubles,
 * and writes or checks the register table in a SQL Server database. Three static tables (register
 * info, register-to-packet map and packet info) are built once per process and shared by every
 * instance, while the constructor builds each device's own Register and Packet lists. Poll marks
 * and sends packets for registers with pending get or set requests, and Receive matches each reply
 * by message type, copies its bytes into registers and clears the marks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;
namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Device driver interface for the EI 9240 power meter
	/// </summary>
	[Serializable]
	public class DDI9240 : DDI
	{
		/// <summary>
		/// Shared by every instance and indexed by RegEnum; InitStaticRegInfo fills each entry only
		/// while it is empty. Per-device renames copy an entry rather than edit it, but the
		/// Nameable flag set in InitRegInfo is written straight into the shared entry.
		/// </summary>
		public static RegInfoList RegInfos;               //!< Static registry info class for each register. @ref Driver\RegInfo.cs
		/// <summary>
		/// For each register, holds the packet and byte offset used to write it and the packet and
		/// byte offset it is read from, with -1 meaning no packet. Built once per process;
		/// InitRegPktInfo returns at once when it already exists.
		/// </summary>
		public static RegPktInfoList RegPktInfos;         //!< List of which packets hold which registers. @ref Driver\RegInfo.cs
		/// <summary>
		/// Message type and payload length for each PktEnum slot. Receive finds a reply's slot by
		/// searching this list for the first matching message type, so two slots with the same type
		/// would leave the later one unreachable.
		/// </summary>
		public static PktInfoList PktInfos;               //!< List of packet info. @ref Driver\RegInfo.cs
		/// <summary>
		/// Slot numbers index PktInfos, the per-device Pkts list and the GetPkt and SetPkt fields
		/// of RegPktInfos, and NumPkts (11) sizes those lists, so a member can only be moved
		/// together with all of those tables.
		/// </summary>
		public enum PktEnum :int                          //!< Enumeration of packets.
		{
			ReqSetup_9240 = 0,
			ReqInst_9240 = 1,
			ReqAvg_9240 = 2,
			ReqStatus_9240 = 3,
			ReqMax_9240 = 4,
			ReqMin_9240 = 5,
			ReqRMax_9240 = 6,
			ReqRMin_9240 = 7,
			/// <summary>
			/// Poll never sends this slot's own message: marking it makes Poll send a status read
			/// instead, and Receive builds the actual set packet from that reply.
			/// </summary>
			SetStatus_9240 = 8,
			/// <summary>
			/// The two command packets have length 0, and Poll clears the matching command
			/// register's SetRequest as soon as the packet is sent.
			/// </summary>
			ResetMinMax_9240 = 9,
			ClearWh_9240 = 10,
			NumPkts
		}
		/// <summary>
		/// Register IDs index RegInfos, RegPktInfos and Regs, and are stored in the database as
		/// RegisterID and compared by DBRegCheck, so renumbering a member changes what existing
		/// rows refer to.
		/// </summary>
		public enum RegEnum :int                          //!< Enumeration of registers.
		{
			APhA_9240 = 0,
			APhB_9240 = 1,
			APhC_9240 = 2,
			ANeu_9240 = 3,
			VPhA_9240 = 4,
			VPhB_9240 = 5,
			VPhC_9240 = 6,
			VPhAB_9240 = 7,
			VPhBC_9240 = 8,
			VPhCA_9240 = 9,
			kWA_9240 = 10,
			kWB_9240 = 11,
			kWC_9240 = 12,
			kW_9240 = 13,
			kVAA_9240 = 14,
			kVAB_9240 = 15,
			kVAC_9240 = 16,
			kVA_9240 = 17,
			kVARA_9240 = 18,
			kVARB_9240 = 19,
			kVARC_9240 = 20,
			kVAR_9240 = 21,
			PFA_9240 = 22,
			PFB_9240 = 23,
			PFC_9240 = 24,
			PF_9240 = 25,
			Freq_9240 = 26,
			kWh_9240 = 27,
			RkWh_9240 = 28,
			Profile_9240 = 29,
			Name_9240 = 30,
			SWVersion_9240 = 31,
			AVersion_9240 = 32,
			DVersion_9240 = 33,
			AlarmStat_9240 = 34,
			APhADmd_9240 = 35,
			APhBDmd_9240 = 36,
			APhCDmd_9240 = 37,
			ANeuDmd_9240 = 38,
			VPhADmd_9240 = 39,
			VPhBDmd_9240 = 40,
			VPhCDmd_9240 = 41,
			VPhABDmd_9240 = 42,
			VPhBCDmd_9240 = 43,
			VPhCADmd_9240 = 44,
			kWDmd_9240 = 45,
			kVADmd_9240 = 46,
			kVARDmd_9240 = 47,
			PFDmd_9240 = 48,
			FreqDmd_9240 = 49,
			kWhDmd_9240 = 50,
			RkWhDmd_9240 = 51,
			Addr_9240 = 52,
			Interval_9240 = 53,
			Baud_9240 = 54,
			Config_9240 = 55,
			VoltScale_9240 = 56,
			AmpScale_9240 = 57,
			VoltDec_9240 = 58,
			AmpDec_9240 = 59,
			WattDec_9240 = 60,
			MaxAPhA_9240 = 61,
			MaxAPhB_9240 = 62,
			MaxAPhC_9240 = 63,
			MaxANeu_9240 = 64,
			MaxVPhA_9240 = 65,
			MaxVPhB_9240 = 66,
			MaxVPhC_9240 = 67,
			MaxVPhAB_9240 = 68,
			MaxVPhBC_9240 = 69,
			MaxVPhCA_9240 = 70,
			MaxkWA_9240 = 71,
			MaxkWB_9240 = 72,
			MaxkWC_9240 = 73,
			MaxkW_9240 = 74,
			MaxkVAA_9240 = 75,
			MaxkVAB_9240 = 76,
			MaxkVAC_9240 = 77,
			MaxkVA_9240 = 78,
			MaxkVARA_9240 = 79,
			MaxkVARB_9240 = 80,
			MaxkVARC_9240 = 81,
			MaxkVAR_9240 = 82,
			MaxPFA_9240 = 83,
			MaxPFB_9240 = 84,
			MaxPFC_9240 = 85,
			MaxPF_9240 = 86,
			MaxFreq_9240 = 87,
			MinAPhA_9240 = 88,
			MinAPhB_9240 = 89,
			MinAPhC_9240 = 90,
			MinANeu_9240 = 91,
			MinVPhA_9240 = 92,
			MinVPhB_9240 = 93,
			MinVPhC_9240 = 94,
			MinVPhAB_9240 = 95,
			MinVPhBC_9240 = 96,
			MinVPhCA_9240 = 97,
			MinkWA_9240 = 98,
			MinkWB_9240 = 99,
			MinkWC_9240 = 100,
			MinkW_9240 = 101,
			MinkVAA_9240 = 102,
			MinkVAB_9240 = 103,
			MinkVAC_9240 = 104,
			MinkVA_9240 = 105,
			MinkVARA_9240 = 106,
			MinkVARB_9240 = 107,
			MinkVARC_9240 = 108,
			MinkVAR_9240 = 109,
			MinPFA_9240 = 110,
			MinPFB_9240 = 111,
			MinPFC_9240 = 112,
			MinPF_9240 = 113,
			MinFreq_9240 = 114,
			RMaxkWA_9240 = 115,
			RMaxkWB_9240 = 116,
			RMaxkWC_9240 = 117,
			RMaxkW_9240 = 118,
			RMaxkVARA_9240 = 119,
			RMaxkVARB_9240 = 120,
			RMaxkVARC_9240 = 121,
			RMaxkVAR_9240 = 122,
			RMaxPFA_9240 = 123,
			RMaxPFB_9240 = 124,
			RMaxPFC_9240 = 125,
			RMaxPF_9240 = 126,
			RMinkWA_9240 = 127,
			RMinkWB_9240 = 128,
			RMinkWC_9240 = 129,
			RMinkW_9240 = 130,
			RMinkVARA_9240 = 131,
			RMinkVARB_9240 = 132,
			RMinkVARC_9240 = 133,
			RMinkVAR_9240 = 134,
			RMinPFA_9240 = 135,
			RMinPFB_9240 = 136,
			RMinPFC_9240 = 137,
			RMinPF_9240 = 138,
			CmdResetMinMax_9240 = 139,
			CmdClearkWh_9240 = 140,
			Comm_9240 = 141,
			CommF_9240 = 142,
			/// <summary>
			/// Comm and CommF are aliases with the values 141 and 142, so they add no slots;
			/// NumRegs takes the next value after CommF, which is 143.
			/// </summary>
			Comm = Comm_9240,
			CommF = CommF_9240,
			NumRegs
		};
		/// <summary>
		/// Type codes stored in RegisterInfo.Type and switched on by the formatting and conversion
		/// methods. Values are positional (Char is 0, TPF_9240 is 15), so inserting a member shifts
		/// every later code, and any code not handled below falls through to the base-class method.
		/// </summary>
		private enum DataTypes : ushort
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
			TPF_9240,
			TWh_9240,
			TProfile_9240,
			TName_9240,
			TAlarm_9240,
			TConfig_9240,
			TShort_9240,
			TUShort_9240,
			TVolt_9240,
			TAmp_9240,
			TWatt_9240,
			TUShort100_9240,
			TSWVer_9240,
			TDVer_9240
		}
		/// <summary>
		/// Creates the shared RegisterInfo for slot R only when the slot is empty, so the first
		/// definition wins and repeat calls change nothing. Size is the number of bytes Receive
		/// later copies out of a reply into this register.
		/// </summary>
		public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
		{
			if (RegInfos[R] == null)
			{
				RegisterInfo RI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
				RegInfos[R] = RI;
			}
		}
		/// <summary>
		/// Builds this device's Register for slot R from the shared info, stores it in Regs and
		/// records its index as RegID. Regs must already exist, which the constructor ensures
		/// before calling InitRegInfo.
		/// </summary>
		public void InitReg(int R)
		{
			// The Register takes the shared info for slot R and this driver as its owner.
			Register Reg = new Register(RegInfos[R], this);
			Regs[R] = Reg;
			Reg.RegID = R;
		}
		/// <summary>
		/// Fills the shared register table; DBRegAdd and DBRegCheck also call it before touching
		/// the database. An exception is written to the Windows Application event log rather than
		/// thrown, which can leave the table partly filled, and the final loop then logs the first
		/// empty slot. A repeat call only reassigns the label arrays of the two link-status
		/// registers; every other entry is kept.
		/// </summary>
		public static void InitStaticRegInfo()                                    //!< Static registry info
		{
			int MAX_REG = (int)RegEnum.NumRegs;
			try
			{
				if (RegInfos == null)                                             // If this is not null, then the Static Register info has already been done.
				{
					RegInfos = new RegInfoList(MAX_REG);
				}
				// Static registry information
				InitStaticReg("Amps Phase A", "APhA", (int)RegEnum.APhA_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_REALTIME);
				// Current and voltage readings are 2-byte unsigned values whose decimal places
				// come from the AmpDec and VoltDec registers when they are formatted or converted.
				InitStaticReg("Amps Phase B", "APhB", (int)RegEnum.APhB_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C", "APhC", (int)RegEnum.APhC_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Amps Neutral", "ANeu", (int)RegEnum.ANeu_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase A", "VPhA", (int)RegEnum.VPhA_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase B", "VPhB", (int)RegEnum.VPhB_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase C", "VPhC", (int)RegEnum.VPhC_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase AB", "VPhAB", (int)RegEnum.VPhAB_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase BC", "VPhBC", (int)RegEnum.VPhBC_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase CA", "VPhCA", (int)RegEnum.VPhCA_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_REALTIME);
	              
				// kW, kVA and kvar all use the TWatt type: 2 bytes read as signed, so negative
				// power can be shown, with the decimal count taken from WattDec.
				InitStaticReg("kW Phase A", "kWA", (int)RegEnum.kWA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kW Phase B", "kWB", (int)RegEnum.kWB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kW Phase C", "kWC", (int)RegEnum.kWC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kW", "kW", (int)RegEnum.kW_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kVA Phase A", "kVAA", (int)RegEnum.kVAA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kVA Phase B", "kVAB", (int)RegEnum.kVAB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kVA Phase C", "kVAC", (int)RegEnum.kVAC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kVA", "kVA", (int)RegEnum.kVA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kvar Phase A", "kVARA", (int)RegEnum.kVARA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kvar Phase B", "kVARB", (int)RegEnum.kVARB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kvar Phase C", "kVARC", (int)RegEnum.kVARC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kvar", "kVAR", (int)RegEnum.kVAR_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_REALTIME);

				// Power factor is a signed 2-byte count of tenths of a percent: 1000 or -1000
				// means unity, and the sign picks Lead or Lag in Sprintf.
				InitStaticReg("Power Factor Phase A", "PFA", (int)RegEnum.PFA_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Power Factor Phase B", "PFB", (int)RegEnum.PFB_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Power Factor Phase C", "PFC", (int)RegEnum.PFC_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_REALTIME);
				InitStaticReg("Power Factor", "PF", (int)RegEnum.PF_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_REALTIME);
				// Frequency arrives in hundredths, so a raw 6000 formats as 60.00.
				InitStaticReg("Frequency", "Freq", (int)RegEnum.Freq_9240, 2, (ushort)DataTypes.TUShort100_9240, RegCategories.REG_REALTIME);
				// Energy totals are 12 bytes of ASCII digits rather than a binary number, and are
				// divided by 1000 when decoded.
				InitStaticReg("kWh Import", "kWh", (int)RegEnum.kWh_9240, 12, (ushort)DataTypes.TWh_9240, RegCategories.REG_REALTIME);
				InitStaticReg("kWh Export", "kWhRev", (int)RegEnum.RkWh_9240, 12, (ushort)DataTypes.TWh_9240, RegCategories.REG_REALTIME);
	    
				// Profile is a 12-byte bit field and Name a 20-byte ASCII text padded with zero
				// bytes; both are read from the setup packet.
				InitStaticReg("Profile", "Profile", (int)RegEnum.Profile_9240, 12, (ushort)DataTypes.TProfile_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Name", "Name", (int)RegEnum.Name_9240, 20, (ushort)DataTypes.TName_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Software Version", "SWVersion", (int)RegEnum.SWVersion_9240, 2, (ushort)DataTypes.TSWVer_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Analog Version", "AVersion", (int)RegEnum.AVersion_9240, 2, (ushort)DataTypes.TShort_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Digital Version", "DVersion", (int)RegEnum.DVersion_9240, 2, (ushort)DataTypes.TDVer_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Alarm Status", "AlarmStat", (int)RegEnum.AlarmStat_9240, 2, (ushort)DataTypes.TAlarm_9240, RegCategories.REG_CONFIG);
	    
				// Demand registers reuse the instantaneous types, so they follow the same decimal
				// settings, but they are read from the average packet.
				InitStaticReg("Amps Phase A Demand", "APhADmd", (int)RegEnum.APhADmd_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Amps Phase B Demand", "APhBDmd", (int)RegEnum.APhBDmd_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Amps Phase C Demand", "APhCDmd", (int)RegEnum.APhCDmd_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Amps Neutral Demand", "ANeuDmd", (int)RegEnum.ANeuDmd_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Volts Phase A Demand", "VPhADmd", (int)RegEnum.VPhADmd_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Volts Phase B Demand", "VPhBDmd", (int)RegEnum.VPhBDmd_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Volts Phase C Demand", "VPhCDmd", (int)RegEnum.VPhCDmd_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Volts Phase AB Demand", "VPhABDmd", (int)RegEnum.VPhABDmd_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Volts Phase BC Demand", "VPhBCDmd", (int)RegEnum.VPhBCDmd_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Volts Phase CA Demand", "VPhCADmd", (int)RegEnum.VPhCADmd_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("kW Demand", "kWDmd", (int)RegEnum.kWDmd_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("kVA Demand", "kVADmd", (int)RegEnum.kVADmd_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("kVAR Demand", "kVARDmd", (int)RegEnum.kVARDmd_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_DEMAND);
				InitStaticReg("PF Demand", "PFDmd", (int)RegEnum.PFDmd_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Freq Demand", "FreqDmd", (int)RegEnum.FreqDmd_9240, 2, (ushort)DataTypes.TUShort100_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Watt hour Demand", "WhDmd", (int)RegEnum.kWhDmd_9240, 12, (ushort)DataTypes.TWh_9240, RegCategories.REG_DEMAND);
				InitStaticReg("Reverse Watt hour Demand", "RWhDmd", (int)RegEnum.RkWhDmd_9240, 12, (ushort)DataTypes.TWh_9240, RegCategories.REG_DEMAND);
	    
				// These settings are written through the status set packet. Address and the three
				// decimal counts are single bytes, and VoltDec, AmpDec and WattDec steer the
				// formatting of every volt, amp and watt register.
				InitStaticReg("Address", "Addr", (int)RegEnum.Addr_9240, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
				InitStaticReg("Interval", "Interval", (int)RegEnum.Interval_9240, 2, (ushort)DataTypes.TShort_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Baud", "Baud", (int)RegEnum.Baud_9240, 2, (ushort)DataTypes.TShort_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Config", "Config", (int)RegEnum.Config_9240, 2, (ushort)DataTypes.TConfig_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Scale", "VoltScale", (int)RegEnum.VoltScale_9240, 2, (ushort)DataTypes.TShort_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Amp Scale", "AmpScale", (int)RegEnum.AmpScale_9240, 2, (ushort)DataTypes.TShort_9240, RegCategories.REG_CONFIG);
				InitStaticReg("Volt Decimal Places", "VoltDec", (int)RegEnum.VoltDec_9240, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
				InitStaticReg("Amp Decimal Places", "AmpDec", (int)RegEnum.AmpDec_9240, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
				InitStaticReg("Watt Decimal Places", "WattDec", (int)RegEnum.WattDec_9240, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
	    
				// Max and Min registers repeat the instantaneous set of readings, read from the
				// max and min packets at the same offsets.
				InitStaticReg("Max A Ph A", "MaxAPhA", (int)RegEnum.MaxAPhA_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);  
				InitStaticReg("Max A Ph B", "MaxAPhB", (int)RegEnum.MaxAPhB_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max A Ph C", "MaxAPhC", (int)RegEnum.MaxAPhC_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max A Neu", "MaxANeu", (int)RegEnum.MaxANeu_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max V Ph A", "MaxVPhA", (int)RegEnum.MaxVPhA_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max V Ph B", "MaxVPhB", (int)RegEnum.MaxVPhB_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max V Ph C", "MaxVPhC", (int)RegEnum.MaxVPhC_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max V Ph AB", "MaxVPhAB", (int)RegEnum.MaxVPhAB_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max V Ph BC", "MaxVPhBC", (int)RegEnum.MaxVPhBC_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max V Ph CA", "MaxVPhCA", (int)RegEnum.MaxVPhCA_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kW A", "MaxkWA", (int)RegEnum.MaxkWA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kW B", "MaxkWB", (int)RegEnum.MaxkWB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kW C", "MaxkWC", (int)RegEnum.MaxkWC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kW", "MaxkW", (int)RegEnum.MaxkW_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVA A", "MaxkVAA", (int)RegEnum.MaxkVAA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVA B", "MaxkVAB", (int)RegEnum.MaxkVAB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVA C", "MaxkVAC", (int)RegEnum.MaxkVAC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVA", "MaxkVA", (int)RegEnum.MaxkVA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVAR A", "MaxkVARA", (int)RegEnum.MaxkVARA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVAR B", "MaxkVARB", (int)RegEnum.MaxkVARB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVAR C", "MaxkVARC", (int)RegEnum.MaxkVARC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max kVAR", "MaxkVAR", (int)RegEnum.MaxkVAR_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max PF A", "MaxPFA", (int)RegEnum.MaxPFA_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max PF B", "MaxPFB", (int)RegEnum.MaxPFB_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max PF C", "MaxPFC", (int)RegEnum.MaxPFC_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max PF", "MaxPF", (int)RegEnum.MaxPF_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Freq", "MaxFreq", (int)RegEnum.MaxFreq_9240, 2, (ushort)DataTypes.TUShort100_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min A Ph A", "MinAPhA", (int)RegEnum.MinAPhA_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min A Ph B", "MinAPhB", (int)RegEnum.MinAPhB_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min A Ph C", "MinAPhC", (int)RegEnum.MinAPhC_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min A Neu", "MinANeu", (int)RegEnum.MinANeu_9240, 2, (ushort)DataTypes.TAmp_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min V Ph A", "MinVPhA", (int)RegEnum.MinVPhA_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min V Ph B", "MinVPhB", (int)RegEnum.MinVPhB_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min V Ph C", "MinVPhC", (int)RegEnum.MinVPhC_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min V Ph AB", "MinVPhAB", (int)RegEnum.MinVPhAB_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min V Ph BC", "MinVPhBC", (int)RegEnum.MinVPhBC_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min V Ph CA", "MinVPhCA", (int)RegEnum.MinVPhCA_9240, 2, (ushort)DataTypes.TVolt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kW A", "MinkWA", (int)RegEnum.MinkWA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kW B", "MinkWB", (int)RegEnum.MinkWB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kW C", "MinkWC", (int)RegEnum.MinkWC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kW", "MinkW", (int)RegEnum.MinkW_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVA A", "MinkVAA", (int)RegEnum.MinkVAA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVA B", "MinkVAB", (int)RegEnum.MinkVAB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVA C", "MinkVAC", (int)RegEnum.MinkVAC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVA", "MinkVA", (int)RegEnum.MinkVA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVAR A", "MinkVARA", (int)RegEnum.MinkVARA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVAR B", "MinkVARB", (int)RegEnum.MinkVARB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVAR C", "MinkVARC", (int)RegEnum.MinkVARC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min kVAR", "MinkVAR", (int)RegEnum.MinkVAR_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min PF A", "MinPFA", (int)RegEnum.MinPFA_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min PF B", "MinPFB", (int)RegEnum.MinPFB_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min PF C", "MinPFC", (int)RegEnum.MinPFC_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min PF", "MinPF", (int)RegEnum.MinPF_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Freq", "MinFreq", (int)RegEnum.MinFreq_9240, 2, (ushort)DataTypes.TUShort100_9240, RegCategories.REG_MINMAX);
				// Reverse max and min registers cover only power, reactive power and power factor,
				// and live in their own two packets.
				InitStaticReg("Max Reverse kW A", "RMaxkWA", (int)RegEnum.RMaxkWA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kW B", "RMaxkWB", (int)RegEnum.RMaxkWB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kW C", "RMaxkWC", (int)RegEnum.RMaxkWC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kW", "RMaxkW", (int)RegEnum.RMaxkW_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kVAR A", "RMaxkVARA", (int)RegEnum.RMaxkVARA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kVAR B", "RMaxkVARB", (int)RegEnum.RMaxkVARB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kVAR C", "RMaxkVARC", (int)RegEnum.RMaxkVARC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse kVAR", "RMaxkVAR", (int)RegEnum.RMaxkVAR_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse PF A", "RMaxPFA", (int)RegEnum.RMaxPFA_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse PF B", "RMaxPFB", (int)RegEnum.RMaxPFB_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse PF C", "RMaxPFC", (int)RegEnum.RMaxPFC_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Max Reverse PF", "RMaxPF", (int)RegEnum.RMaxPF_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kW A", "RMinkWA", (int)RegEnum.RMinkWA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kW B", "RMinkWB", (int)RegEnum.RMinkWB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kW C", "RMinkWC", (int)RegEnum.RMinkWC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kW", "RMinkW", (int)RegEnum.RMinkW_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kVAR A", "RMinkVARA", (int)RegEnum.RMinkVARA_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kVAR B", "RMinkVARB", (int)RegEnum.RMinkVARB_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kVAR C", "RMinkVARC", (int)RegEnum.RMinkVARC_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse kVAR", "RMinkVAR", (int)RegEnum.RMinkVAR_9240, 2, (ushort)DataTypes.TWatt_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse PF A", "RMinPFA", (int)RegEnum.RMinPFA_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse PF B", "RMinPFB", (int)RegEnum.RMinPFB_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse PF C", "RMinPFC", (int)RegEnum.RMinPFC_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
				InitStaticReg("Min Reverse PF", "RMinPF", (int)RegEnum.RMinPF_9240, 2, (ushort)DataTypes.TPF_9240, RegCategories.REG_MINMAX);
	    
				// Command registers have size 0 and type Other, so nothing is copied into them;
				// setting one only marks its command packet for Poll.
				InitStaticReg("Reset Min/Max", "RstMM", (int)RegEnum.CmdResetMinMax_9240, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
				InitStaticReg("Clear kWh", "ClrkWh", (int)RegEnum.CmdClearkWh_9240, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
				// Link-status register, a one-byte discrete value labelled through the tables
				// below: 1 shows "Ok" and 0 shows "FAIL", both with mask 0xff over the whole byte.
				InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm_9240, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
				RegInfos[(int)RegEnum.Comm_9240].NumStrings = 2;
				RegInfos[(int)RegEnum.Comm_9240].Strings = new string[2];
				RegInfos[(int)RegEnum.Comm_9240].StrValues = new int[2];
				RegInfos[(int)RegEnum.Comm_9240].BitMasks = new ushort[2];
				RegInfos[(int)RegEnum.Comm_9240].Strings[0] = "Ok";
				RegInfos[(int)RegEnum.Comm_9240].StrValues[0] = 1;
				RegInfos[(int)RegEnum.Comm_9240].BitMasks[0] = 0xff;
				RegInfos[(int)RegEnum.Comm_9240].Strings[1] = "FAIL";
				RegInfos[(int)RegEnum.Comm_9240].StrValues[1] = 0;
				RegInfos[(int)RegEnum.Comm_9240].BitMasks[1] = 0xff;
	      
				// Filtered link status with the same two labels. Neither link-status register is
				// mapped to a packet in RegPktInfos, so Receive never copies reply data into them.
				InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF_9240, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
				RegInfos[(int)RegEnum.CommF_9240].NumStrings = 2;
				RegInfos[(int)RegEnum.CommF_9240].Strings = new string[2];
				RegInfos[(int)RegEnum.CommF_9240].StrValues = new int[2];
				RegInfos[(int)RegEnum.CommF_9240].BitMasks = new ushort[2];
				RegInfos[(int)RegEnum.CommF_9240].Strings[0] = "Ok";
				RegInfos[(int)RegEnum.CommF_9240].StrValues[0] = 1;
				RegInfos[(int)RegEnum.CommF_9240].BitMasks[0] = 0xff;
				RegInfos[(int)RegEnum.CommF_9240].Strings[1] = "FAIL";
				RegInfos[(int)RegEnum.CommF_9240].StrValues[1] = 0;
				RegInfos[(int)RegEnum.CommF_9240].BitMasks[1] = 0xff;
			}
			catch (Exception e)
			{
				// Logged under a fixed source name in the Application log; the exception is not
				// rethrown, so a partly built table stays in place.
				System.Diagnostics.EventLog EL = new System.Diagnostics.EventLog("Application");
				EL.Source = "Access Energy Manager DDI";
				EL.WriteEntry ("Error in InitStaticRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				EL.Dispose();
			}
	                      
			// Reports only the first empty slot and stops. DBRegAdd and DBRegCheck would throw on
			// reaching that slot and return the exception text as their message.
			for (int i=0; i<MAX_REG; i++)
			{
				if (RegInfos[i] == null)
				{
					System.Diagnostics.EventLog EL = new System.Diagnostics.EventLog("Application");
					EL.Source = "Access Energy Manager DDI";
					EL.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, System.Diagnostics.EventLogEntryType.Error);
					EL.Dispose();
					return;
				}
			}
		}
		/// <summary>
		/// Builds this device's registers in order: the shared table, Nameable flags from the
		/// database, one Register per slot, then custom names, scales and offsets from the
		/// database. The Registers must exist before the custom step writes into them. On any
		/// exception the error is logged and every slot still null gets a default Register, so
		/// later loops over Regs do not meet empty slots.
		/// </summary>
		private void InitRegInfo()                                                //!< Registers and registry table for EI-9240 DDI
		{
			try
			{
				InitStaticRegInfo();

				DAL.Registers ObjRegister = null;
				ClientSecPerms ObjSecPerms = null;

				if (this.UseAEM_DB == true)
				{
					ObjSecPerms = new ClientSecPerms();
					ObjRegister = new DAL.Registers(); 
					// The first column of each row is a register ID used directly as an index, so
					// an out-of-range value throws and lands in the outer catch.
					SqlDataReader reader1 = ObjRegister.GetNameableRegisterList(ObjSecPerms, DevID); 
					try
					{
					while (reader1.Read() ==true)
					{
						int Y = reader1.GetInt32(0);
						// This writes the shared entry, so the flag applies to every device of
						// this type in the process, not only this one.
						RegInfos[Y].Nameable = true;
					}
					}
					finally
					{
						// Closing in finally releases the reader even when a row fails to index.
						reader1.Close();
					}
				}

				// One Register per slot up to NumRegs, which the constructor sets before calling
				// this method.
				for (int R=0;R<this.NumRegs;R++)
				{
					InitReg(R);
				}
				//Custom Register

				if (this.UseAEM_DB == true)
				{
					// Rows carry register ID, name, scale and offset; GetFloat needs the last two
					// columns to be stored as single-precision values.
					SqlDataReader reader2 = ObjRegister.GetCustomRegisterList(ObjSecPerms, DevID); 
					try
					{

					while (reader2.Read())
					{
						int RId = reader2.GetInt32(0);
						string strName = reader2.GetString(1);
						float CScale = reader2.GetFloat(2);
						float COffset = reader2.GetFloat(3);

						// A renamed copy of the shared info keeps the change on this device only;
						// scale and offset go on the Register itself and feed every decoder below.
						RegisterInfo CustomRI =  new RegisterInfo(RegInfos[RId]);
						CustomRI.Name = strName;
						Regs[RId].Info = CustomRI;
						Regs[RId].Scale = CScale;
						Regs[RId].Offset = COffset;
					}
					}
					finally
					{
						reader2.Close();
					}
				}
			}
			catch (Exception e)
			{
				// Fallback keeps every register slot filled, so the device can still be polled
				// with default names and scaling.
				LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
				for (int R=0;R<this.NumRegs;R++)
					if (Regs[R]==null)
						InitReg(R);
			}
		}
		/// <summary>
		/// Builds the shared register-to-packet map once per process. Each entry gives the packet
		/// and byte offset for writing, then the packet and byte offset for reading, with -1 as a
		/// packet meaning none. Offsets are positions in the reply data and must leave room for the
		/// register's Size: kWh at 55 spans bytes 55 to 66, so export kWh starts at 67. An
		/// exception or an empty slot is logged, not thrown.
		/// </summary>
		private void InitRegPktInfo()
		{
			try
			{
				if (RegPktInfos!=null)
				{
					return;
				}
				RegPktInfos=new RegPktInfoList(NumRegs);
				RegEnum Rx = RegEnum.NumRegs;
				// Instantaneous packet layout: phase voltages at 1 to 11, currents at 13 to 19,
				// totals for kW, kvar, kVA, PF and frequency at 21 to 29, per-phase kW, kvar, kVA
				// and PF from 31 to 53, then the two 12-byte energy totals. Every 2-byte field
				// starts at an odd offset.
				RegPktInfos[(int)(Rx = RegEnum.APhA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 13);
				RegPktInfos[(int)(Rx = RegEnum.APhB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 15);
				RegPktInfos[(int)(Rx = RegEnum.APhC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 17);
				RegPktInfos[(int)(Rx = RegEnum.ANeu_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 19);
				RegPktInfos[(int)(Rx = RegEnum.VPhA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 1);
				RegPktInfos[(int)(Rx = RegEnum.VPhB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 3);
				RegPktInfos[(int)(Rx = RegEnum.VPhC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 5);
				RegPktInfos[(int)(Rx = RegEnum.VPhAB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 7);
				RegPktInfos[(int)(Rx = RegEnum.VPhBC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 9);
				RegPktInfos[(int)(Rx = RegEnum.VPhCA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 11);
				RegPktInfos[(int)(Rx = RegEnum.kWA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 31);
				RegPktInfos[(int)(Rx = RegEnum.kWB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 33);
				RegPktInfos[(int)(Rx = RegEnum.kWC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 35);
				RegPktInfos[(int)(Rx = RegEnum.kW_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 21);
				RegPktInfos[(int)(Rx = RegEnum.kVAA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 43);
				RegPktInfos[(int)(Rx = RegEnum.kVAB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 45);
				RegPktInfos[(int)(Rx = RegEnum.kVAC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 47);
				RegPktInfos[(int)(Rx = RegEnum.kVA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 25);
				RegPktInfos[(int)(Rx = RegEnum.kVARA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 37);
				RegPktInfos[(int)(Rx = RegEnum.kVARB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 39);
				RegPktInfos[(int)(Rx = RegEnum.kVARC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 41);
				RegPktInfos[(int)(Rx = RegEnum.kVAR_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 23);
				RegPktInfos[(int)(Rx = RegEnum.PFA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 49);
				RegPktInfos[(int)(Rx = RegEnum.PFB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 51);
				RegPktInfos[(int)(Rx = RegEnum.PFC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 53);
				RegPktInfos[(int)(Rx = RegEnum.PF_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 27);
				RegPktInfos[(int)(Rx = RegEnum.Freq_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 29);
				RegPktInfos[(int)(Rx = RegEnum.kWh_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 55);
				RegPktInfos[(int)(Rx = RegEnum.RkWh_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqInst_9240), 67);
				// Setup packet: Profile fills bytes 1 to 12 and Name 13 to 32, so the version and
				// alarm words start at 33.
				RegPktInfos[(int)(Rx = RegEnum.Profile_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqSetup_9240), 1);
				RegPktInfos[(int)(Rx = RegEnum.Name_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqSetup_9240), 13);
				RegPktInfos[(int)(Rx = RegEnum.SWVersion_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqSetup_9240), 33);
				RegPktInfos[(int)(Rx = RegEnum.AVersion_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqSetup_9240), 35);
				RegPktInfos[(int)(Rx = RegEnum.DVersion_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqSetup_9240), 37);
				RegPktInfos[(int)(Rx = RegEnum.AlarmStat_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqSetup_9240), 39);
				// The average packet reuses the instantaneous offsets up to frequency at 29, then
				// places the two energy totals at 31 and 43 instead of the per-phase values.
				RegPktInfos[(int)(Rx = RegEnum.APhADmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 13);
				RegPktInfos[(int)(Rx = RegEnum.APhBDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 15);
				RegPktInfos[(int)(Rx = RegEnum.APhCDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 17);
				RegPktInfos[(int)(Rx = RegEnum.ANeuDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 19);
				RegPktInfos[(int)(Rx = RegEnum.VPhADmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 1);
				RegPktInfos[(int)(Rx = RegEnum.VPhBDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 3);
				RegPktInfos[(int)(Rx = RegEnum.VPhCDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 5);
				RegPktInfos[(int)(Rx = RegEnum.VPhABDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 7);
				RegPktInfos[(int)(Rx = RegEnum.VPhBCDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 9);
				RegPktInfos[(int)(Rx = RegEnum.VPhCADmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 11);
				RegPktInfos[(int)(Rx = RegEnum.kWDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 21);
				RegPktInfos[(int)(Rx = RegEnum.kVADmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 25);
				RegPktInfos[(int)(Rx = RegEnum.kVARDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 23);
				RegPktInfos[(int)(Rx = RegEnum.PFDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 27);
				RegPktInfos[(int)(Rx = RegEnum.FreqDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 29);
				RegPktInfos[(int)(Rx = RegEnum.kWhDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 31);
				RegPktInfos[(int)(Rx = RegEnum.RkWhDmd_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqAvg_9240), 43);
				// Status settings are read from and written to the same offsets, which lets
				// Receive copy unchanged fields from the status reply straight into the set
				// packet. The layout fills bytes 0 to 13, with the three one-byte decimal counts
				// at 11, 12 and 13, matching the set packet's length of 14.
				RegPktInfos[(int)(Rx = RegEnum.Addr_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 0, (short)(PktEnum.ReqStatus_9240), 0);
				RegPktInfos[(int)(Rx = RegEnum.Interval_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 1, (short)(PktEnum.ReqStatus_9240), 1);
				RegPktInfos[(int)(Rx = RegEnum.Baud_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 3, (short)(PktEnum.ReqStatus_9240), 3);
				RegPktInfos[(int)(Rx = RegEnum.Config_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 5, (short)(PktEnum.ReqStatus_9240), 5);
				RegPktInfos[(int)(Rx = RegEnum.VoltScale_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 7, (short)(PktEnum.ReqStatus_9240), 7);
				RegPktInfos[(int)(Rx = RegEnum.AmpScale_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 9, (short)(PktEnum.ReqStatus_9240), 9);
				RegPktInfos[(int)(Rx = RegEnum.VoltDec_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 11, (short)(PktEnum.ReqStatus_9240), 11);
				RegPktInfos[(int)(Rx = RegEnum.AmpDec_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 12, (short)(PktEnum.ReqStatus_9240), 12);
				RegPktInfos[(int)(Rx = RegEnum.WattDec_9240)]= new RegPktInfo((short)(PktEnum.SetStatus_9240), 13, (short)(PktEnum.ReqStatus_9240), 13);
				// Max and min packets mirror the instantaneous offsets one for one.
				RegPktInfos[(int)(Rx = RegEnum.MaxAPhA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 13);
				RegPktInfos[(int)(Rx = RegEnum.MaxAPhB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 15);
				RegPktInfos[(int)(Rx = RegEnum.MaxAPhC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 17);
				RegPktInfos[(int)(Rx = RegEnum.MaxANeu_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 19);
				RegPktInfos[(int)(Rx = RegEnum.MaxVPhA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 1);
				RegPktInfos[(int)(Rx = RegEnum.MaxVPhB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 3);
				RegPktInfos[(int)(Rx = RegEnum.MaxVPhC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 5);
				RegPktInfos[(int)(Rx = RegEnum.MaxVPhAB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 7);
				RegPktInfos[(int)(Rx = RegEnum.MaxVPhBC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 9);
				RegPktInfos[(int)(Rx = RegEnum.MaxVPhCA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 11);
				RegPktInfos[(int)(Rx = RegEnum.MaxkWA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 31);
				RegPktInfos[(int)(Rx = RegEnum.MaxkWB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 33);
				RegPktInfos[(int)(Rx = RegEnum.MaxkWC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 35);
				RegPktInfos[(int)(Rx = RegEnum.MaxkW_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 21);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVAA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 43);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVAB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 45);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVAC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 47);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 25);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVARA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 37);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVARB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 39);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVARC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 41);
				RegPktInfos[(int)(Rx = RegEnum.MaxkVAR_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 23);
				RegPktInfos[(int)(Rx = RegEnum.MaxPFA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 49);
				RegPktInfos[(int)(Rx = RegEnum.MaxPFB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 51);
				RegPktInfos[(int)(Rx = RegEnum.MaxPFC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 53);
				RegPktInfos[(int)(Rx = RegEnum.MaxPF_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 27);
				RegPktInfos[(int)(Rx = RegEnum.MaxFreq_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMax_9240), 29);
				RegPktInfos[(int)(Rx = RegEnum.MinAPhA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 13);
				RegPktInfos[(int)(Rx = RegEnum.MinAPhB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 15);
				RegPktInfos[(int)(Rx = RegEnum.MinAPhC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 17);
				RegPktInfos[(int)(Rx = RegEnum.MinANeu_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 19);
				RegPktInfos[(int)(Rx = RegEnum.MinVPhA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 1);
				RegPktInfos[(int)(Rx = RegEnum.MinVPhB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 3);
				RegPktInfos[(int)(Rx = RegEnum.MinVPhC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 5);
				RegPktInfos[(int)(Rx = RegEnum.MinVPhAB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 7);
				RegPktInfos[(int)(Rx = RegEnum.MinVPhBC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 9);
				RegPktInfos[(int)(Rx = RegEnum.MinVPhCA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 11);
				RegPktInfos[(int)(Rx = RegEnum.MinkWA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 31);
				RegPktInfos[(int)(Rx = RegEnum.MinkWB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 33);
				RegPktInfos[(int)(Rx = RegEnum.MinkWC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 35);
				RegPktInfos[(int)(Rx = RegEnum.MinkW_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 21);
				RegPktInfos[(int)(Rx = RegEnum.MinkVAA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 43);
				RegPktInfos[(int)(Rx = RegEnum.MinkVAB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 45);
				RegPktInfos[(int)(Rx = RegEnum.MinkVAC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 47);
				RegPktInfos[(int)(Rx = RegEnum.MinkVA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 25);
				RegPktInfos[(int)(Rx = RegEnum.MinkVARA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 37);
				RegPktInfos[(int)(Rx = RegEnum.MinkVARB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 39);
				RegPktInfos[(int)(Rx = RegEnum.MinkVARC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 41);
				RegPktInfos[(int)(Rx = RegEnum.MinkVAR_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 23);
				RegPktInfos[(int)(Rx = RegEnum.MinPFA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 49);
				RegPktInfos[(int)(Rx = RegEnum.MinPFB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 51);
				RegPktInfos[(int)(Rx = RegEnum.MinPFC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 53);
				RegPktInfos[(int)(Rx = RegEnum.MinPF_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 27);
				RegPktInfos[(int)(Rx = RegEnum.MinFreq_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqMin_9240), 29);
				// Reverse packets start with total kW, kvar and PF at 1, 3 and 5, followed by the
				// per-phase kW, kvar and PF values from 7 to 23.
				RegPktInfos[(int)(Rx = RegEnum.RMaxkWA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 7);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkWB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 9);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkWC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 11);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkW_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 1);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkVARA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 13);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkVARB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 15);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkVARC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 17);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxkVAR_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 3);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxPFA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 19);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxPFB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 21);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxPFC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 23);
	            RegPktInfos[(int)(Rx = RegEnum.RMaxPF_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMax_9240), 5);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkWA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 7);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkWB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 9);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkWC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 11);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkW_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 1);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkVARA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 13);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkVARB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 15);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkVARC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 17);
	            RegPktInfos[(int)(Rx = RegEnum.RMinkVAR_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 3);
	            RegPktInfos[(int)(Rx = RegEnum.RMinPFA_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 19);
	            RegPktInfos[(int)(Rx = RegEnum.RMinPFB_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 21);
	            RegPktInfos[(int)(Rx = RegEnum.RMinPFC_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 23);
	            RegPktInfos[(int)(Rx = RegEnum.RMinPF_9240)]= new RegPktInfo(-1, 0, (short)(PktEnum.ReqRMin_9240), 5);
	            // Commands have a write packet and no read packet, so Poll sends them only on a
	            // set request and clears that request as it sends.
	            RegPktInfos[(int)(Rx = RegEnum.CmdResetMinMax_9240)]= new RegPktInfo((short)(PktEnum.ResetMinMax_9240), 0, -1, 0);
	            RegPktInfos[(int)(Rx = RegEnum.CmdClearkWh_9240)]= new RegPktInfo((short)(PktEnum.ClearWh_9240), 0, -1, 0);
	            // Link-status registers have neither packet, so Poll sends nothing for them.
	            RegPktInfos[(int)(Rx = RegEnum.Comm_9240)]= new RegPktInfo(-1, 0, -1, 0);
	            RegPktInfos[(int)(Rx = RegEnum.CommF_9240)]= new RegPktInfo(-1, 0, -1, 0);
				// Logs the first unset slot and stops. RegPktInfos is no longer null at that
				// point, so a later instance will not rebuild the map.
				for (int R=0; R<NumRegs; R++)
				{
					if (RegPktInfos[R]==null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + R, EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception E)
			{
				LogWriteEntry (DDI.LogLevel.ALWAYS, "Error in InitRegPktInfo. " + E.Message, EventLogEntryType.Error);
			}
		}
    
	    /// <summary>
	    /// Fills the message-type and length table and creates this device's Packet objects.
	    /// PktInfos itself is shared and created once, but every instance rebuilds its entries,
	    /// while Pkts belongs to the device. Read requests have length 0, and the set packet's
	    /// length of 14 matches the status layout in InitRegPktInfo.
	    /// </summary>
	    private void InitPktInfo()
	    {
			try
			{
				if (PktInfos == null)
				{
					PktInfos = new PktInfoList(NumPkts);
				}
	                                                                // Initialize the packet information
				if (Pkts == null)
				{
					Pkts = new PacketList(NumPkts);
				}
				PktEnum Rx = PktEnum.NumPkts;
				PktInfos[(int)(Rx = PktEnum.ReqSetup_9240)] = new PktInfo ( 0x11, 0);
				PktInfos[(int)(Rx = PktEnum.ReqInst_9240)]=new PktInfo( 0x12,0);
				PktInfos[(int)(Rx = PktEnum.ReqAvg_9240)] = new PktInfo ( 0x13, 0);
				PktInfos[(int)(Rx = PktEnum.ReqStatus_9240)]=new PktInfo( 0x21,0);
				PktInfos[(int)(Rx = PktEnum.ReqMax_9240)]=new PktInfo( 0x22,0);
				PktInfos[(int)(Rx = PktEnum.ReqMin_9240)]=new PktInfo( 0x23,0);
	            PktInfos[(int)(Rx = PktEnum.ReqRMax_9240)] = new PktInfo ( 0x24, 0);
	            PktInfos[(int)(Rx = PktEnum.ReqRMin_9240)] = new PktInfo ( 0x25,0);

				PktInfos[(int)(Rx = PktEnum.SetStatus_9240)]=new PktInfo( 0x31,14);
				PktInfos[(int)(Rx = PktEnum.ResetMinMax_9240)]=new PktInfo( 0x38,0);
				PktInfos[(int)(Rx = PktEnum.ClearWh_9240)]=new PktInfo( 0x39,0);

				// Each Packet is created before the info check, so slots up to and including the
				// first missing info get a Packet and any later slots stay null.
				for (int P=0; P<NumPkts; P++)
				{
					Pkts[P] = new Packet();
					if (PktInfos[P] == null)
					{
						LogWriteEntry(DDI.LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + P, EventLogEntryType.Error);
						return;
					}
				}
			}
			catch (Exception E)
			{
				LogWriteEntry (DDI.LogLevel.ALWAYS, "Error in InitPktInfo. " + E.Message, EventLogEntryType.Error);
			}
		}
		/// <summary>
		/// Construction order matters: the counts must be set before the lists are sized, Regs must
		/// exist before InitRegInfo fills it, and the reply callback is bound last. The constructor
		/// arguments go to the base class along with this device type.
		/// </summary>
		public DDI9240(Port Por, int A, string N, int DevID, bool UseDB) : base (Por, A, N, DeviceTypes.DevTypeEI9240, DevID, UseDB)
		{
			TypeName = "9240";				// This needs to match the protocol type in the Device Manager config file
			// Protocol object over the same port; Poll and Receive send every packet through it.
			S = new SBIProtocol(Por);
			// Both counts size Regs and Pkts and bound every loop in the methods below.
			NumRegs = (int)RegEnum.NumRegs;   // Set the number of registers and packets
			NumPkts = (int)PktEnum.NumPkts;
			Regs = new RegisterList(NumRegs); // Create a list to hold the registers
			this.InitRegInfo();               // Initialize register info
			this.InitRegPktInfo();
			this.InitPktInfo();               // Initialize packet info
			// Callback handed to each SendPacket call so that replies reach Receive.
			LCB = new LLICallback(this.Receive);
		}
		/// <summary>
		/// Turns a register's raw bytes into display text by its type. Multi-byte numbers are
		/// big-endian, with Value[0] as the high byte, and numeric types apply the Register's Scale
		/// and Offset. Volt, amp and watt values also take their decimal count from this device's
		/// VoltDec, AmpDec or WattDec register, so they follow whatever those registers last
		/// received. Types not handled here go to the base class.
		/// </summary>
		public override void Sprintf(Register R, out string Buf)       //!< Converts register value to string
		{
			int i;
			double d, fq;
			float S;
			int sr;
			float TS;
			switch (R.Info.Type) 
			{
				// Each set bit adds a label followed by a space, so the text ends with a space and
				// is empty when no bit is set. Bits are tested in 4-byte groups, each from its
				// highest-indexed byte downward: bytes 3 to 0, then 7 to 4, then 11 and 10. For
				// example, Value[3] = 0x82 with all else zero gives "VAN IA ".
				case (ushort)DataTypes.TProfile_9240:  // BitField
					Buf = "";
					if ((R.Value[3] & 0x80) != 0) {
						Buf = Buf + "VAN ";
					}
					if ((R.Value[3] & 0x40) != 0) {
						Buf = Buf + "VBN ";
					}
					if ((R.Value[3] & 0x20) != 0) {
						Buf = Buf + "VCN ";
					}
					if ((R.Value[3] & 0x10) != 0) {
						Buf = Buf + "VAB ";
					}
					if ((R.Value[3] & 0x08) != 0) {
						Buf = Buf + "VBC ";
					}
					if ((R.Value[3] & 0x04) != 0) {
						Buf = Buf + "VCA ";
					}
					if ((R.Value[3] & 0x02) != 0) {
						Buf = Buf + "IA ";
					}
					if ((R.Value[3] & 0x01) != 0) {
						Buf = Buf + "IB ";
					}
					if ((R.Value[2] & 0x80) != 0) {
						Buf = Buf + "IC ";
					}
					if ((R.Value[2] & 0x40) != 0) {
						Buf = Buf + "IN ";
					}
					if ((R.Value[2] & 0x20) != 0) {
						Buf = Buf + "W ";
					}
					if ((R.Value[2] & 0x10) != 0) {
						Buf = Buf + "VAR ";
					}
					if ((R.Value[2] & 0x08) != 0) {
						Buf = Buf + "VA ";
					}
					if ((R.Value[2] & 0x04) != 0) {
						Buf = Buf + "PF ";
					}
					if ((R.Value[2] & 0x02) != 0) {
						Buf = Buf + "FQ ";
					}
					if ((R.Value[1] & 0x80) != 0) {
						Buf = Buf + "WA ";
					}
					if ((R.Value[1] & 0x40) != 0) {
						Buf = Buf + "WB ";
					}
					if ((R.Value[1] & 0x20) != 0) {
						Buf = Buf + "WC ";
					}
					if ((R.Value[1] & 0x10) != 0) {
						Buf = Buf + "VARA ";
					}
					if ((R.Value[1] & 0x08) != 0) {
						Buf = Buf + "VARB ";
					}
					if ((R.Value[1] & 0x04) != 0) {
						Buf = Buf + "VARC ";
					}
					if ((R.Value[1] & 0x02) != 0) {
						Buf = Buf + "VAA ";
					}
					if ((R.Value[1] & 0x01) != 0) {
						Buf = Buf + "VAB ";
					}
					if ((R.Value[0] & 0x80) != 0) {
						Buf = Buf + "VAC ";
					}
					if ((R.Value[0] & 0x40) != 0) {
						Buf = Buf + "PFA ";
					}
					if ((R.Value[0] & 0x20) != 0) {
						Buf = Buf + "PFB ";
					}
					if ((R.Value[0] & 0x10) != 0) {
						Buf = Buf + "PFC ";
					}
					if ((R.Value[7] & 0x80) != 0) {
						Buf = Buf + "KFVA ";
					}
					if ((R.Value[7] & 0x40) != 0) {
						Buf = Buf + "KFVB ";
					}
					if ((R.Value[7] & 0x20) != 0) {
						Buf = Buf + "KFVC ";
					}
					if ((R.Value[7] & 0x10) != 0) {
						Buf = Buf + "KFIA ";
					}
					if ((R.Value[7] & 0x08) != 0) {
						Buf = Buf + "KFIB ";
					}
					if ((R.Value[7] & 0x04) != 0) {
						Buf = Buf + "KFIC ";
					}
					if ((R.Value[6] & 0x08) != 0) {
						Buf = Buf + "Wh ";
					}
					if ((R.Value[6] & 0x04) != 0) {
						Buf = Buf + "varh ";
					}
					if ((R.Value[6] & 0x02) != 0) {
						Buf = Buf + "VAh ";
					}
					if ((R.Value[5] & 0x80) != 0) {
						Buf = Buf + "THDVA ";
					}
					if ((R.Value[5] & 0x40) != 0) {
						Buf = Buf + "THDVB ";
					}
					if ((R.Value[5] & 0x20) != 0) {
						Buf = Buf + "THDVC ";
					}
					if ((R.Value[5] & 0x10) != 0) {
						Buf = Buf + "THDIA ";
					}
					if ((R.Value[5] & 0x08) != 0) {
						Buf = Buf + "THDIB ";
					}
					if ((R.Value[5] & 0x04) != 0) {
						Buf = Buf + "THDIC ";
					}
	                 
					if ((R.Value[4] & 0x80) != 0) {
						Buf = Buf + "HarVA ";
					}
					if ((R.Value[4] & 0x40) != 0) {
						Buf = Buf + "HarVB ";
					}
					if ((R.Value[4] & 0x20) != 0) {
						Buf = Buf + "HarVC ";
					}
					if ((R.Value[4] & 0x10) != 0) {
						Buf = Buf + "HarIA ";
					}
					if ((R.Value[4] & 0x08) != 0) {
						Buf = Buf + "HarIB ";
					}
					if ((R.Value[4] & 0x04) != 0) {
						Buf = Buf + "HarIC ";
					}
					if ((R.Value[11] & 0x80) != 0) {
						Buf = Buf + "Lim1 ";
					}
					if ((R.Value[11] & 0x40) != 0) {
						Buf = Buf + "Lim2 ";
					}
					if ((R.Value[11] & 0x08) != 0) {
						Buf = Buf + "Rel1 ";
					}
					if ((R.Value[11] & 0x04) != 0) {
						Buf = Buf + "Rel2 ";
					}
					if ((R.Value[11] & 0x02) != 0) {
						Buf = Buf + "Rel3 ";
					}
					if ((R.Value[10] & 0x80) != 0) {
						Buf = Buf + "KYZ1 ";
					}
					if ((R.Value[10] & 0x40) != 0) {
						Buf = Buf + "KYZ2 ";
					}
					if ((R.Value[10] & 0x20) != 0) {
						Buf = Buf + "Sie1 ";
					}
					if ((R.Value[10] & 0x02) != 0) {
						Buf = Buf + "Sie2 ";
					}
					if ((R.Value[10] & 0x01) != 0) {
						Buf = Buf + "Sie3 ";
					}
					break;
				// The text stops at the first zero byte within the 20; bytes 'M', '1', 0 give
				// "M1", and with no zero byte all 20 bytes are used.
				case (ushort)DataTypes.TName_9240:  // ascii string
					int dl=20;
					for (i=0;i<20;i++) {
						if (R.Value[i]==0) {
							dl=i;
							break;
						}
					}
					Buf = System.Text.Encoding.ASCII.GetString(R.Value,0,dl);
					break;
				// The prefix depends on R.shortValue() being non-zero. After it comes one label
				// per set bit of byte 1 and of the low three bits of byte 0, each followed by a
				// space.
				case (ushort)DataTypes.TAlarm_9240:
					if (R.shortValue() != 0) {
						Buf = "Alarm: ";
					}
					else {
						Buf = "No alarms";
					}
					if ((R.Value[1] & 0x80) != 0) {
						Buf = Buf + "Calibration Ratio ";
					}	
					if ((R.Value[1] & 0x40) != 0) {
						Buf = Buf + "Full Scale ";
					}
					if ((R.Value[1] & 0x20) != 0) {
						Buf = Buf + "Programming Data ";
					}
					if ((R.Value[1] & 0x10) != 0) {
						Buf = Buf + "Communication Settings ";
					}
					if ((R.Value[1] & 0x08) != 0) {
						Buf = Buf + "Clipped Data ";
					}
					if ((R.Value[1] & 0x04) != 0) {
						Buf = Buf + "XRAM Fail ";
					}
					if ((R.Value[1] & 0x02) != 0) {
						Buf = Buf + "EDC Calibration ";
					}
					if ((R.Value[1] & 0x01) != 0) {
						Buf = Buf + "RDC Calibration ";
					}
					if ((R.Value[0] & 0x04) != 0) {
						Buf = Buf + "EEPROM Page 1 ";
					}
					if ((R.Value[0] & 0x02) != 0) {
						Buf = Buf + "EEPROM Page 2 ";
					}
					if ((R.Value[0] & 0x01) != 0) {
						Buf = Buf + "EEPROM Page 3 ";
					}
					break;
				// Shows the settings word as labels: the set bits of byte 1 first, then byte 0,
				// each followed by a space, so a zero word gives an empty string.
				case (ushort)DataTypes.TConfig_9240:
					Buf = "";
					if ((R.Value[1] & 0x80) != 0) {
						Buf = Buf + "KV ";
					}
					if ((R.Value[1] & 0x40) != 0) {
						Buf = Buf + "KA ";
					}
					if ((R.Value[1] & 0x20) != 0) {
						Buf = Buf + "MW ";
					}
					if ((R.Value[1] & 0x10) != 0) {
						Buf = Buf + "REV ";
					}
					if ((R.Value[1] & 0x08) != 0) {
						Buf = Buf + "LZ ";
					}
					if ((R.Value[1] & 0x04) != 0) {
						Buf = Buf + "RST ";
					}
					if ((R.Value[1] & 0x01) != 0) {
						Buf = Buf + "DLT ";
					}
					if ((R.Value[0] & 0x80) != 0) {
						Buf = Buf + "AVG ";
					}
					if ((R.Value[0] & 0x20) != 0) {
						Buf = Buf + "ASCII ";
					}
					if ((R.Value[0] & 0x10) != 0) {
						Buf = Buf + "MOD ";
					}
					if ((R.Value[0] & 0x08) != 0) {
						Buf = Buf + "RLY1 ";
					}
					if ((R.Value[0] & 0x04) != 0) {
						Buf = Buf + "RLY2 ";
					}
					if ((R.Value[0] & 0x02) != 0) {
						Buf = Buf + "COM ";
					}
					if ((R.Value[0] & 0x01) != 0) {
						Buf = Buf + "DC ";
					}
					break;
				// A big-endian count of hundredths: bytes 0x01, 0x2D give 301, shown as "3.01".
				case (ushort)DataTypes.TSWVer_9240:
					i = R.Value[0]*256 + R.Value[1];
					Buf = string.Format("{0}.{1:D2}",(ushort)i/100,(ushort)i%100);
					break;
				// The same kind of word in tenths: bytes 0x00, 0x7B give 123, shown as "12.3".
				case (ushort)DataTypes.TDVer_9240:
					i = R.Value[0]*256 + R.Value[1];
					Buf = string.Format("{0}.{1:D1}",(ushort)i/10,(ushort)i%10);
					break;
				case (ushort)DataTypes.TShort_9240:      // short
					// Signed 16-bit value, big-endian (high byte first), scaled and offset. Adding
					// 0.5 and flooring rounds to the nearest whole number, e.g. 2.6 → 3 and
					// -2.6 → -3.
					Buf = string.Format ("{0}", (short)Math.Floor(R.Scale*(R.Offset+(short)(R.Value[0]*256+R.Value[1]))+0.5));
					break;

				// The cast to ushort truncates, so adding 0.5 first rounds non-negative results to
				// the nearest whole number; a scaled 299.6 gives 300.
				case (ushort)DataTypes.TUShort_9240:      // ushort
					Buf = string.Format ("{0}", (ushort)(R.Scale*(R.Offset+(ushort)(R.Value[0]*256+R.Value[1]))+0.5));
					break;
				// The raw count is divided by 100 before Offset is added, so Offset is in display
				// units: raw 5998 with Scale 1 and Offset 0 gives "59.98".
				case (ushort)DataTypes.TUShort100_9240:	//ushort/100
					fq = R.Scale*(R.Offset+(ushort)(R.Value[0]*256+R.Value[1])/100.0);
					Buf = string.Format ("{0:F2}", fq);
					break;
				case (ushort)DataTypes.TWh_9240:                // Wh
					d = Convert.ToDouble(System.Text.Encoding.ASCII.GetString(R.Value,0,10))/1000.0;
					Buf = string.Format("{0:F3}", R.Scale*(R.Offset+d));
					break;
				// Raw bytes are unsigned. The VoltDec byte picks a divisor of 1, 10, 100 or 1000
				// and the same number of decimals, and any value above 3 takes the no-division
				// branch. Example: bytes 0x04, 0xB0 (1200) with VoltDec 1 give "120.0".
				case (ushort)DataTypes.TVolt_9240:      // Volts
					S = (R.Value[0]*256+R.Value[1]);
					switch (Regs[(int)RegEnum.VoltDec_9240].Value[0])
					{
						case 0:
						default:
							Buf = string.Format("{0:F0}", (float)(R.Scale*(R.Offset+S)));
							break;
						case 1:
							Buf = string.Format("{0:F1}", (float)(R.Scale*(R.Offset+S/10.0)));
							break;
						case 2:
							Buf = string.Format("{0:F2}", (float)(R.Scale*(R.Offset+S/100.0)));
							break;
						case 3:
							Buf = string.Format("{0:F3}", (float)(R.Scale*(R.Offset+S/1000.0)));
							break;
					}
					break;
				// Signed tenths of a percent. Scale and Offset act on the raw count, and the
				// result is truncated to int. Plus or minus 1000 shows "100.0"; -853 shows "Lag
				// 085.3" and 853 "Lead 085.3", with the whole part padded to three digits.
				case (ushort)DataTypes.TPF_9240:      // PF
					sr = (short) (R.Value[0]*256+R.Value[1]);
					sr = (int) (R.Scale*(R.Offset+sr));
					if (sr == 1000 || sr == -1000)
					{
						Buf = "100.0";
					}
					else if (sr < 0)
					{
						Buf = string.Format("Lag {0:D3}.{1}",(int) (-sr/10),(int) (-sr%10));
					}
					else 
					{
						Buf = string.Format("Lead {0:D3}.{1}",(int) (sr/10),(int) (sr%10));
					}
					break;
				// Same scheme as volts, unsigned, with AmpDec choosing the divisor: bytes 0x00,
				// 0x7D (125) with AmpDec 2 give "1.25".
				case (ushort)DataTypes.TAmp_9240:      // Amps
					TS = R.Value[0]*256+R.Value[1];
					switch (Regs[(int)RegEnum.AmpDec_9240].Value[0])
					{
						case 0:
						default:
							Buf = string.Format("{0:F0}", (float) (R.Scale*(R.Offset+TS)));
							break;
						case 1:
							Buf = string.Format("{0:F1}", (float) (R.Scale*(R.Offset+TS/10.0)));
							break;
						case 2:
							Buf = string.Format("{0:F2}", (float) (R.Scale*(R.Offset+TS/100.0)));
							break;
						case 3:
							Buf = string.Format("{0:F3}", (float) (R.Scale*(R.Offset+TS/1000.0)));
							break;
					}
					break;
				// Read as signed, so reverse power shows as negative: bytes 0xFF, 0x38 (-200) with
				// WattDec 1 give "-20.0".
				case (ushort)DataTypes.TWatt_9240:      // Watts, VAs, VARs
					float TWatt = (short) (R.Value[0]*256+R.Value[1]);
					switch (Regs[(int)RegEnum.WattDec_9240].Value[0])
					{
						case 0:
						default:
							Buf = string.Format("{0:F0}", (float) (R.Scale*(R.Offset+TWatt)));
							break;
						case 1:
							Buf = string.Format("{0:F1}", (float) (R.Scale*(R.Offset+TWatt/10.0)));
							break;
						case 2:
							Buf = string.Format("{0:F2}", (float) (R.Scale*(R.Offset+TWatt/100.0)));
							break;
						case 3:
							Buf = string.Format("{0:F3}", (float) (R.Scale*(R.Offset+TWatt/1000.0)));
							break;
					}
					break;
				default:
					base.Sprintf(R, out Buf);
					break;
			}
		}
		/// <summary>
		/// Formats a value that is already scaled, such as one returned by dValue, with the same
		/// decimal rules as Sprintf, without reading the raw bytes. Types not handled here go to
		/// the base class.
		/// </summary>
		public override void SprintfdValue(Register R, double V, out string Buf)      //!< Converts a double value to a string
		{
			Buf = "";
			switch (R.Info.Type)
			{
				case (ushort)DataTypes.TPF_9240:                // PF
					// V is a percentage here. -100 and 100 print "100.0", and other values print
					// the magnitude with one decimal after Lag or Lead, so -85.3 gives "Lag 85.3",
					// without the zero padding Sprintf adds.
					if (V < 0)
					{
						if (V == -100)
						{
							Buf = "100.0";
						}
						else
						{
							Buf = string.Format("Lag {0:F1}",(float) (-V));
						}
					}
					else
					{
						if (V == 100)
						{
							Buf = "100.0";
						}
						else
						{
							Buf = string.Format("Lead {0:F1}",(float) (V));
						}
					}
					break;
				// The cast truncates toward zero, so 12.9 prints "12".
				case (ushort)DataTypes.TShort_9240:         // Short - temp, level
					Buf = string.Format ("{0}", (short)V);
					break;
				case (ushort)DataTypes.TUShort_9240:        // UShort - interval
					Buf = string.Format ("{0}", (ushort)V);
					break;
				// The value is already in hertz and is printed with two decimals.
				case (ushort)DataTypes.TUShort100_9240:      // UShort/100.0 - freq
					Buf = string.Format("{0:F2}", V);
					break;
				case (ushort)DataTypes.TWh_9240:                // Wh
					Buf = string.Format("{0:F3}", V);
					break;
				// The decimal count is read from this device's VoltDec byte at the time of the
				// call, as in Sprintf.
				case (ushort)DataTypes.TVolt_9240:              // Volt
					switch (Regs[(int)RegEnum.VoltDec_9240].Value[0])
					{
						case 0:
						default:
							Buf = string.Format("{0:F0}", (float) V);
							break;
						case 1:
							Buf = string.Format("{0:F1}", (float) V);
							break;
						case 2:
							Buf = string.Format("{0:F2}", (float) V);
							break;
						case 3:
							Buf = string.Format("{0:F3}", (float) V);
							break;
					}
					break;
				case (ushort)DataTypes.TAmp_9240:      // Amps
					switch (Regs[(int)RegEnum.AmpDec_9240].Value[0])
					{
						case 0:
						default:
							Buf = string.Format("{0:F0}", (float) V);
							break;
						case 1:
							Buf = string.Format("{0:F1}", (float) V);
							break;
						case 2:
							Buf = string.Format("{0:F2}", (float) V);
							break;
						case 3:
							Buf = string.Format("{0:F3}", (float) V);
							break;
					}
					break;
				case (ushort)DataTypes.TWatt_9240:      // Watt, VAR, VAR hr
					switch (Regs[(int)RegEnum.WattDec_9240].Value[0])
					{
						case 0:
						default:
							Buf = string.Format("{0:F0}", (float) V);
							break;
						case 1:
							Buf = string.Format("{0:F1}", (float) V);
							break;
						case 2:
							Buf = string.Format("{0:F2}", (float) V);
							break;
						case 3:
							Buf = string.Format("{0:F3}", (float) V);
							break;
					}
					break;
				// Bit-field and text types have no numeric form and leave the empty string set at
				// the start.
				case (ushort)DataTypes.TProfile_9240:
				case (ushort)DataTypes.TName_9240:
				case (ushort)DataTypes.TAlarm_9240:
				case (ushort)DataTypes.TConfig_9240:
					break;
				default:
					base.SprintfdValue(R, V, out Buf);
					break;
			}
		}
		/// <summary>
		/// Returns a register's scaled numeric value. Power factor comes back in percent (raw
		/// tenths divided by 10), the unit SprintfdValue expects. Volt, amp and watt values follow
		/// the current decimal settings, and bit-field and text types return 0.
		/// </summary>
		public override double dValue(Register R)         //!< Returns a double value of a register
		{
			switch (R.Info.Type)
			{
				case (ushort)DataTypes.TPF_9240:                // PF
					// Offset is added after dividing by 10, so it is in percent: raw -853 with
					// Scale 1 and Offset 0 returns -85.3.
					return ((double)(R.Scale  * (R.Offset + (short)(R.Value[0]*256+R.Value[1])/10.0)));
				case (ushort)DataTypes.TShort_9240:                // short - temp, level
					return ((double)R.Scale * (double)(R.Offset+(short)(R.Value[0]*256+R.Value[1])));
				case (ushort)DataTypes.TUShort_9240:           // UInt16 - interval
					return ((double)R.Scale * (double)(R.Offset+(ushort)(R.Value[0]*256+R.Value[1])));
				case (ushort)DataTypes.TUShort100_9240:             // Uint16 / 100.0 - freq
					// Raw hundredths: 6000 with Scale 1 and Offset 0 returns 60.0.
					return (R.Scale*(R.Offset+(R.Value[0]*256+R.Value[1])/100.0));
				case (ushort)DataTypes.TWh_9240:                // Wh
					// Reads all twelve ASCII characters as an integer and divides by 1000:
					// "000001234567" returns 1234.567. Any character that does not parse as an
					// integer makes Convert.ToInt64 throw to the caller.
					return (R.Scale * (R.Offset + (Convert.ToInt64(System.Text.Encoding.ASCII.GetString(R.Value,0,12))/1000.0)));
				case (ushort)DataTypes.TVolt_9240:              // Volt
					// Every branch returns, so control never reaches the next case label. Raw 1200
					// with VoltDec 1, Scale 1 and Offset 0 returns 120.0.
					switch (Regs[(int)RegEnum.VoltDec_9240].Value[0])
					{
						case 0:
						default:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/1.0));
						case 1:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/10.0));
						case 2:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/100.0));
						case 3:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/1000.0));
					}
				case (ushort)DataTypes.TAmp_9240:      // Amps
					switch (Regs[(int)RegEnum.AmpDec_9240].Value[0])
					{
						case 0:
						default:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/1.0));
						case 1:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/10.0));
						case 2:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/100.0));
						case 3:
							return (R.Scale * (R.Offset + (R.Value[0]*256+R.Value[1])/1000.0));
					}
				case (ushort)DataTypes.TWatt_9240:      // Watt, VA, VAR, VAR hr
					switch (Regs[(int)RegEnum.WattDec_9240].Value[0])
					{
						case 0:
						default:
							// Here the same watt bytes are read as signed, so a reading such as
							// 0xFF38 gives -200, as in Sprintf.
							return (R.Scale * (R.Offset + (short)(R.Value[0]*256+R.Value[1])/1.0));
						case 1:
							return (R.Scale * (R.Offset + (short)(R.Value[0]*256+R.Value[1])/10.0));
						case 2:
							return (R.Scale * (R.Offset + (short)(R.Value[0]*256+R.Value[1])/100.0));
						case 3:
							return (R.Scale * (R.Offset + (short)(R.Value[0]*256+R.Value[1])/1000.0));
					}
				// These types have no numeric value and report 0.
				case (ushort)DataTypes.TProfile_9240:           // Profile bit field
				case (ushort)DataTypes.TName_9240:              // String - Name
				case (ushort)DataTypes.TAlarm_9240:
				case (ushort)DataTypes.TConfig_9240:
					return (0);
				default:
					return base.dValue(R);
			}
		}
		/// <summary>
		/// Writes a raw value from a double for the two 16-bit setting types. V is only cast, so
		/// Scale and Offset are not undone and any fraction is dropped. Text and bit-field types
		/// are written as eight zero bytes, and every other type goes to the base class.
		/// </summary>
		public override void Setd(Register R, double V)       // !< Set the value of Register R to the double V
		{
			Byte[] data = new Byte[8];
			switch (R.Info.Type)
			{
				case (ushort)DataTypes.TShort_9240:
					// Only bytes 2 and 3 are filled. Copying byte 3 to 0 and byte 2 to 1 puts the
					// pair at the front in the reverse of the order SetShort wrote it; the
					// decoders above take Value[0] as the high byte.
					DDI.SetShort (ref data, 2, (short) V);
					data[0] = data[3];
					data[1] = data[2];
					R.Set (data);
					break;
				case (ushort)DataTypes.TUShort_9240:
					DDI.SetUShort (ref data, 2, (ushort) V);
					data[0] = data[3];
					data[1] = data[2];
					R.Set (data);
					break;
				// These types are cleared to eight zero bytes, whatever V is.
				case (ushort)DataTypes.TProfile_9240:
				case (ushort)DataTypes.TName_9240:
				case (ushort)DataTypes.TAlarm_9240:
				case (ushort)DataTypes.TConfig_9240:
					R.Set (data);
					break;
				default:
					base.Setd (R, V);
					break;
			}
		}
		/// <summary>
		/// Renames and rescales one register for this device only by giving it a renamed copy of
		/// the shared info. When database use is on, it also stores the settings so that
		/// InitRegInfo applies them again when a driver for this device ID is next built. Scale and
		/// Offset are narrowed to float both in memory and in the database.
		/// </summary>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			RegisterInfo CustomRI =  new RegisterInfo(RegInfos[RegID]);
			CustomRI.Name = Name;
			Regs[RegID].Info = CustomRI;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			if (this.UseAEM_DB == true)
			{
				DAL.Registers ObjReg = new DAL.Registers();
				ObjReg.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}
		/// <summary>
		/// Works in two passes: first, every register with a pending set, a pending get or a
		/// positive ContinGet marks its packet; then each marked packet is sent. The bounds checks
		/// skip the -1 entries of read-only, command and link-status registers. Send flags are
		/// cleared in Receive, not here, so a packet stays marked until its reply is handled.
		/// Errors are logged at debug level and not rethrown.
		/// </summary>
		public override void Poll()                     //!< Handles packet polling based on register access
		{			
			LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
			try 
			{	
				// This function gets called by the Device manager when this device is to be polled. Set up the first order of 
				//    requests and send them out.
				// The Regs[] and Pkts[] are data structures that hold data from packets - a list of all Registers (Regs[]) (with their  
				//   current values), and a list of all Packets (Pkts[]) (with their current values).	

				for (int i=0; i<NumRegs; i++) 
				{
					if (Regs[i].SetRequest == true) 
					{
						if (RegPktInfos[i].SetPkt>=0 && RegPktInfos[i].SetPkt<NumPkts) 
						{
							Pkts[RegPktInfos[i].SetPkt].Send = true;
						}
					}
					// A ContinGet above zero requests the register on every poll, even without a
					// new get request.
					if (Regs[i].GetRequest == true || Regs[i].ContinGet>0) 
					{
						if (RegPktInfos[i].GetPkt>=0 && RegPktInfos[i].GetPkt<NumPkts) 
						{
							Pkts[RegPktInfos[i].GetPkt].Send = true;
						}
					}
	                
				}
				for (int i=0; i<NumPkts; i++)
				{
					if (Pkts[i].Send == true) 
					{
						SBIPacket SBImsg = new SBIPacket();                                             // Declare and initialize a new packet
						SBImsg.Data = new byte[255];                                                    //   to the device
						// A fixed device-type byte and this device's address cast to a byte, so
						// only the low 8 bits of Address are sent.
						SBImsg.DevT = 0xef;
						SBImsg.MsgT = PktInfos[i].MsgT;
						SBImsg.Len = PktInfos[i].Len;
						SBImsg.Addr = (byte)Address;
						SBImsg.Response = true;                          //    N->P packet
						SBImsg.Name = Name; 
						SBImsg.DeviceType = DeviceTypes.DevTypeEI9240;
						// A pending settings change goes out as a status read, and Receive builds
						// the set packet from that reply. Command packets clear their register's
						// SetRequest here as they are sent.
						switch(i)
						{
							case (int)PktEnum.SetStatus_9240:
								SBImsg.MsgT = PktInfos[(int)PktEnum.ReqStatus_9240].MsgT;
								SBImsg.Len = PktInfos[(int)PktEnum.ReqStatus_9240].Len;
								break;
							case (int)PktEnum.ResetMinMax_9240:
								Regs[(int)RegEnum.CmdResetMinMax_9240].SetRequest = false;
								break;
							case (int)PktEnum.ClearWh_9240:
								Regs[(int)RegEnum.CmdClearkWh_9240].SetRequest = false;
								break;
						}
						// This driver and the packet itself are passed as the two callback
						// arguments, and the reply comes back through LCB to Receive.
						S.SendPacket(SBImsg, this.LCB, this, SBImsg, this.TypeName);               // Send the packet
					}
				}
			}
			catch (Exception E)
			{
				LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll " + E.Message, EventLogEntryType.Error);
			}
		}
		/// <summary>
		/// Replaces the register's info with a new one that carries the given name and keeps the
		/// DDE name, size, type and category; SwitchBack restores whatever info the caller saved
		/// beforehand.
		/// </summary>
		private void SwitchName(Register R, string Name)
		{
			R.Info = new RegisterInfo(Name, R.Info.DDEName, R.Info.Size, R.Info.Type, R.Info.Category);
		}
		private void SwitchBack(Register R, RegisterInfo RI)
		{
			R.Info = RI;
		}
		/// <summary>
		/// Handles a reply once the base class has checked the error: the reply's message type
		/// selects the packet slot, the mapped registers take their bytes, and their callbacks run.
		/// A status reply that arrives while a settings change is pending produces the set packet
		/// instead. An unknown message type sets Failed and changes nothing.
		/// </summary>
		public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)       // !< Handles received packets 
	    {                                                                                          // Accepts a packet, an error code, and two arguments.
	    	int sev = (int) LogLevel.MSG;                                                          // Message logged is at Msg severity
			LogWriteEntry((LogLevel)sev, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
		     
	   		base.Receive(Pkt, Err, P1, P2, Frm);                                                   // Returns any error condition, and exits if command timed out or an error occurred
			if (Failed) {
				return;
			}
		     
			bool Found = false;                                                                     // Ensure that the packets received are ones that we sent a request for
			int i=0;
			// Stops at the first slot whose message type matches. The loop increments i once more
			// after the match, so i is stepped back below: type 0x21 matches slot 3, the loop
			// exits with i = 4, and the decrement gives 3, the status read.
			for (; !Found && i<NumPkts; i++) 
			{
				if (PktInfos[i].MsgT == Pkt.MsgT) 
				{
					Found = true;
				}
			}
			if (Found) 
			{
				i--;
			}
			else 
			{
				// A reply with no matching message type counts as a failure and leaves every
				// register untouched.
				Failed = true;
				return;
			}			    
			switch(i)
			{
				// The set packet has its own message type (0x31), so its reply takes the default
				// branch, where registers written through it lose their SetRequest.
				case (int)PktEnum.ReqStatus_9240:                                                     
					for (int j=0; j<NumRegs; j++) 
					{							// if we requested a status packet, extract the data from the packet into each register and if we are not sending the
						if (RegPktInfos[j].GetPkt == i) 
						{                               //    settings back out, then the register is set and can be read, reset the get request condition
							if (RegPktInfos[j].GetOffset != -1) 
							{
								// Copies Info.Size bytes from the reply, starting at the
								// register's read offset.
								Regs[j].Valuememcpy(Pkt.Data, RegPktInfos[j].GetOffset, Regs[j].Info.Size);
								// While a change is pending, values are copied but not marked
								// valid and the get requests stay open, so they are read again
								// after the write.
								if (! Pkts[(int) PktEnum.SetStatus_9240].Send) 
								{
									Regs[j].ValueSet = true;
								}
							}
							if (! Pkts[(int) PktEnum.SetStatus_9240].Send) 
							{
								Regs[j].GetRequest = false;
							}
						}					
					}
					// Read-modify-write: fields with a pending set take the register's OutValue,
					// and every other status field is copied from the reply just received, so
					// settings nobody changed are written back as they were.
					if (Pkts[(int)PktEnum.SetStatus_9240].Send == true)           // if the send flag is on then we want to set some values, so create a new packet,
					{                                                             //    copy each register value to it and send the new packet
						SBIPacket SBIMsg = new SBIPacket();
						SBIMsg.Data = new byte[255];
						SBIMsg.DevT = 0xef;
						SBIMsg.MsgT=PktInfos[(int)PktEnum.SetStatus_9240].MsgT;
						SBIMsg.Len=PktInfos[(int)PktEnum.SetStatus_9240].Len;
						SBIMsg.Addr = (byte)Address;
						SBIMsg.Response = true;
						SBIMsg.Name = Name; 
						for (int j=0; j<NumRegs; j++) 
						{
							// Only registers read from the status packet and written through the
							// set packet take part here: the nine settings registers.
							if (RegPktInfos[j].SetPkt == (int)PktEnum.SetStatus_9240 && RegPktInfos[j].GetPkt == (int)PktEnum.ReqStatus_9240) 
							{
								if (Regs[j].SetRequest) 
								{
									DDI.memcpy(ref SBIMsg.Data, RegPktInfos[j].SetOffset, Regs[j].OutValue, RegInfos[j].Size);
								}
								else 
								{
									DDI.memcpy(ref SBIMsg.Data, RegPktInfos[j].SetOffset, Pkt.Data, RegPktInfos[j].GetOffset, RegInfos[j].Size);
								}
							}
						}
						// The status reply itself is passed as the callback's second argument.
						S.SendPacket(SBIMsg, this.LCB, this, Pkt, this.TypeName);
						Regs[(int) RegEnum.Addr_9240].DoCallBacks();		// do address callback in case address is changed
						Regs[(int) RegEnum.VoltDec_9240].Poll();          // update iumm dec places
						Regs[(int) RegEnum.AmpDec_9240].Poll();
						Regs[(int) RegEnum.WattDec_9240].Poll();
						// Returning here skips clearing Send and the callbacks below. The status
						// read stays marked, so the next Poll requests the status again and reads
						// back the written values. The set packet's mark is cleared when its own
						// reply arrives.
						return;
					}
					break;
				default:
					// Reply to a read, average, min/max or command packet: mapped registers take
					// their bytes and are marked valid, and registers that use this packet for
					// writing have their SetRequest cleared.
					for (int j=0; j<NumRegs; j++) 
					{
						if (RegPktInfos[j].GetPkt == i) 
						{                               //    N->P packet
							if (RegPktInfos[j].GetOffset != -1) 
							{
								Regs[j].Valuememcpy(Pkt.Data, RegPktInfos[j].GetOffset, Regs[j].Info.Size);
								Regs[j].ValueSet = true;
							}
							Regs[j].GetRequest = false;
						}
						if (RegPktInfos[j].SetPkt == i) {
							Regs[j].SetRequest = false;
						}
					}                                					
					break;
			}

			// Clears the mark set in Poll and runs the callbacks of every register read from this
			// packet.
			Pkts[i].Send = false;
			for (int j=0; j<NumRegs; j++) 
			{
				if (RegPktInfos[j].GetPkt == i) 
				{
					Regs[j].DoCallBacks();
				}
			}
		}
		/// <summary>
		/// Prepares the database for this device type. It inserts fixed rows into the lookup
		/// tables, each in its own try with an empty catch so that rows which already exist are
		/// skipped silently. It then deletes this type's register rows and inserts one row per
		/// register from the static table. Failures come back as a message string instead of an
		/// exception, and success returns the count, "143 registers OK".
		/// </summary>
		public static string DBRegAdd()
		{
			SqlCommand AEM_DBCmd;
		    SqlConnection AEM_DBCon;
			
			try
		    {
		        // A null connection from the helper is reported as a message rather than an
		        // exception.
		        AEM_DBCon = DDI.GetAEM_DB_Static();
		        if(AEM_DBCon == null)
		        {
		            return "Error opening database";
		        }
		        int DevTypeID = (int)DeviceTypes.DevTypeEI9240;
				// The static table must be complete before the loop reads each entry's name,
				// category, DDE name and type; an empty slot would throw and become the returned
				// message.
				InitStaticRegInfo();
		        AEM_DBCon.Open();
		
		        try
		        {
		            AEM_DBCmd = new SqlCommand();               // Create an SQL command to add the register records to the database
		            AEM_DBCmd.Connection = AEM_DBCon;
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch
		            { }
		            try 
		            {
		                // The device-type row uses the literal ID 9000 and a Capabilities value of
		                // 511, and both connection rows that follow refer to the same ID.
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (9000, 'EI 9240', 511);";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch 
		            { }
		            try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (9000, 1);";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch 
		            { }
		             try 
		            {
		                AEM_DBCmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (9000, 2);";
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            catch 
		            { }
					// Deleting first makes the method repeatable: a second run leaves one row per
					// register instead of duplicates or key errors.
					AEM_DBCmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID;";
					AEM_DBCmd.Parameters.Clear();
					AEM_DBCmd.Parameters.AddWithValue("@DevTypeID", DevTypeID);
		            AEM_DBCmd.ExecuteNonQuery();
		            // One row per register ID from 0 to 142. The parameters are cleared each time
		            // because the same names are added again.
		            for (int i=0; i<(int)RegEnum.NumRegs; i++) 
					{
						// DataTypeID is the constant 8 for every register, and DBRegCheck expects
						// that same value.
						AEM_DBCmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" 
									+ "@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
						AEM_DBCmd.Parameters.Clear();
						AEM_DBCmd.Parameters.AddWithValue("@DevTypeID", DevTypeID);
						AEM_DBCmd.Parameters.AddWithValue("@RegisterID", i);
						AEM_DBCmd.Parameters.AddWithValue("@Name", RegInfos[i].Name);
						// The device manager converts the driver's category to the database
						// category code, and DBRegCheck applies the same conversion when
						// comparing.
						AEM_DBCmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int) RegInfos[i].Category));
						AEM_DBCmd.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName);
						AEM_DBCmd.Parameters.AddWithValue("@RegTypeID", (int) RegInfos[i].RegType);
		                AEM_DBCmd.ExecuteNonQuery();
		            }
		            AEM_DBCon.Close();
		        }
		        catch (Exception Err)
		        {
		            // The connection is closed before the error message is returned.
		            AEM_DBCon.Close();
		            return Err.Message;
		        }
			}
		    catch (Exception E)
		    {
		        return E.Message;
		    }
			return ((int)RegEnum.NumRegs).ToString()+" registers OK";
		}

		/// <summary>
		/// Compares this device type's database rows, ordered by RegisterID, with the static table
		/// position by position. It returns at the first difference, or when the rows run out,
		/// naming the register ID. Rows beyond the last register are not examined. An exception
		/// comes back as its message, and success returns "143 registers OK".
		/// </summary>
		public static string DBRegCheck()
		{
			try
	        {
	            SqlConnection AEM_DBCon = DDI.GetAEM_DB_Static();
	            if(AEM_DBCon == null)
	            {
	                return "Error opening database";
	            }
				int DevTypeID = (int)DeviceTypes.DevTypeEI9240;
	            InitStaticRegInfo();
	            AEM_DBCon.Open();
	            try 
				{
	                SqlCommand AEM_DBCmd = new SqlCommand();              // Create an SQL command to read the register records from the database
	                AEM_DBCmd.Connection = AEM_DBCon;
					// Parameterized by device type; ordering by RegisterID is what lets the loop
					// compare row n with register n.
					AEM_DBCmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " 
						+ "@DevTypeID ORDER BY RegisterID";
					AEM_DBCmd.Parameters.AddWithValue("@DevTypeID", DevTypeID);
	                SqlDataReader RegReader = AEM_DBCmd.ExecuteReader();
	                for (int i=0; i<(int)RegEnum.NumRegs; i++) 
					{
	                    if (RegReader.Read()) 
						{
	                        int DevID = RegReader.GetInt32(0);
	                        int RegID = RegReader.GetInt32(1);
	                        string Name = RegReader.GetString(2);
	                        int Cat = RegReader.GetInt32(3);
	                        string DDEName = RegReader.GetString(4);
	                        int DataType = RegReader.GetInt32(5);
		                    int RegType = RegReader.GetInt32(6);
	                        // A row matches only when device type, position, register type, name,
	                        // converted category, DDE name and the fixed data type 8 all agree.
	                        // Because RegID must equal the loop index, a gap in the stored IDs
	                        // shows as a mismatch at the gap.
	                        if (DevID != DevTypeID || RegID != i || RegType != (int) RegInfos[i].RegType || Name != RegInfos[i].Name 
		                        || Cat != DevMgr.RegCat2AEMCat((int) RegInfos[i].Category) || DDEName != RegInfos[i].DDEName || DataType != 8) 
							{
	                            AEM_DBCon.Close();
	                            return "Register mismatch at RegID = " + i;
							}
						}
						else 
						{
	                        AEM_DBCon.Close();
	                        // The table holds fewer rows than there are registers.
	                        return "Ran out of database registry entries at RegID = " + i;
						}
	                }
	            }
	            catch (Exception Err) { AEM_DBCon.Close(); return Err.Message; }
	            AEM_DBCon.Close();
			}
	        catch (Exception E)
	        {
	            return E.Message;
	        }
	        return ((int)RegEnum.NumRegs).ToString()+" registers OK";
		}
	}
}
