/*
 * Implements a power meter driver on top of DDI: static tables describe every register (name, DDE
 * name, byte size, type code, category) and its device address and word count, and each instance
 * wraps them in its own Register list. The constructor builds these in a fixed order (Register
 * list, InitRegInfo, InitRegPktInfo, AEMSetup) and routes replies to Receive. Poll turns registers
 * flagged with GetRequest or SetRequest into SYMAXProtocol packets, and Receive matches each reply
 * against the packet that was sent, stores the returned words and clears the flags. Sprintf,
 * SprintfdValue, dValue and Setd convert between the stored big-endian bytes, numbers and text,
 * with three scale registers deciding how amps, volts and power values are scaled. The static
 * DBRegAdd and DBRegCheck write and verify this device type's register rows in the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Diagnostics;

using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Every RegEnum value indexes three parallel tables: the static RegInfos, the static
	/// SQDRegPktInfos and the per-device Regs list. A register's slot must therefore agree across
	/// the enum, InitStaticRegInfo and InitRegPktInfo.
	/// </summary>
	[Serializable()]
	public class DDISQDPM : DDI 
	{
		/// <summary>
		/// Type codes stored in RegisterInfo.Type. Sprintf, SprintfdValue, dValue and Setd switch
		/// on them. Codes below 15 have no case of their own here, so apart from Setd's default
		/// branch they are handled by the base DDI methods.
		/// </summary>
		private enum DataTypes : ushort {
			Char					= 0,
			UChar					= 1,
			Short					= 2,
			UShort					= 3,
			Int						= 4,
			UInt					= 5,
			String					= 6,
			UString					= 7,
			TDiscrete				= 8,
			TFilter					= 9,
			Float					= 10,
			Double					= 11,
			TBitField				= 12,
			TimeType				= 13,
			Other					= 14,
			TShortSwap_SQDPM		= 15,
			TShortSwap2_SQDPM		= 16,
			TShortSwap2_2_SQDPM		= 17,
			TShortSwap_1_SQDPM		= 18,
			TShortSwap_3_SQDPM		= 19,
			TShortSwap_4_SQDPM		= 20,
			TXXIntSwap_SQDPM		= 21,
			TXXIntSwap2_SQDPM		= 22,
			T4Char_SQDPM			= 23,
			T3ByteDateTime_SQDPM	= 24,
			TScale_SQDPM			= 25,
			TPowerFactor_SQDPM		= 26,
			/// <summary>
			/// The ScaleA, ScaleD and ScaleE variants take their power-of-ten exponent from the
			/// ASF, VSF and KSCALE registers respectively, so they cannot be decoded until those
			/// registers hold a valid value.
			/// </summary>
			TShortSwapScaleA_SQDPM	= 27,
			TShortSwapScaleD_SQDPM	= 28,
			TShortSwapScaleE_SQDPM	= 29,
			T16Char_SQDPM			= 30,
			TOpMode_SQDPM			= 31,
			TMethod_SQDPM			= 32,
			TIDNUM_SQDPM			= 33,
			TSysConn_SQDPM			= 34
		}

		/// <summary>
		/// Each value is both the slot of a register in the tables and the RegisterID that DBRegAdd
		/// writes and DBRegCheck compares against.
		/// </summary>
		public enum RegEnum{
			APhA_SQDPM		= 0,
			APhB_SQDPM		= 1,
			APhC_SQDPM		= 2,
			ANeut_SQDPM	= 3,
			VPhA_SQDPM		= 4,
			VPhB_SQDPM		= 5,		
			VPhC_SQDPM		= 6,
			VPhAB_SQDPM	= 7,
			VPhBC_SQDPM	= 8,
			VPhCA_SQDPM	= 9,
			PFA_SQDPM		= 10,
			PFB_SQDPM		= 11,
			PFC_SQDPM		= 12,
			PFAvg_SQDPM	= 13,
			kWA_SQDPM		= 14,
			kWB_SQDPM		= 15,
			kWC_SQDPM		= 16,
			kW_SQDPM		= 17,
			kvarA_SQDPM	= 18,
			kvarB_SQDPM	= 19,
			kvarC_SQDPM	= 20,
			kvar_SQDPM	= 21,
			kVAA_SQDPM		= 22,
			kVAB_SQDPM	= 23,
			kVAC_SQDPM	= 24,
			kVA_SQDPM	= 25,
			Freq_SQDPM	= 26,
			UpInt_SQDPM	= 27,
			THDAmpA_SQDPM	= 28,
			THDAmpB_SQDPM	= 29,
			THDAmpC_SQDPM	= 30,
			THDVoltA_SQDPM	= 31,
			THDVoltB_SQDPM	= 32,
			THDVoltC_SQDPM	= 33,
			APhARMS_SQDPM		= 34,
			APhAAngle_SQDPM	= 35,
			APhBRMS_SQDPM		= 36,
			APhBAngle_SQDPM	= 37,
			APhCRMS_SQDPM		= 38,
			APhCAngle_SQDPM	= 39,
			VPhARMS_SQDPM		= 40,
			VPhAAngle_SQDPM	= 41,
			VPhBRMS_SQDPM		= 42,
			VPhBAngle_SQDPM	= 43,
			VPhCRMS_SQDPM		= 44,
			VPhCAngle_SQDPM	= 45,
			VPhABRMS_SQDPM	= 46,
			VPhABAngle_SQDPM	= 47,
			VPhBCRMS_SQDPM		= 48,
			VPhBCAngle_SQDPM	= 49,
			VPhCARMS_SQDPM		= 50,
			VPhCAAngle_SQDPM	= 51,
			kVAh_SQDPM			= 52,
			kWh_SQDPM			= 53,
			kvarh_SQDPM		= 54,
			APhADmd_SQDPM		= 55,
			APhBDmd_SQDPM		= 56,
			APhCDmd_SQDPM		= 57,
			ANeuDmd_SQDPM		= 58,
			APhAPDmd_SQDPM	= 59,
			APhBPDmd_SQDPM	= 60,
			APhCPDmd_SQDPM	= 61,
			ANeuPDmd_SQDPM	= 62,
			kWD_SQDPM			= 63,
			kvarD_SQDPM		= 64,
			kVAD_SQDPM		= 65,
			kWPD_SQDPM			= 66,
			PFAVGPRL_SQDPM	= 67,
			PRCPD_SQDPM		= 68,
			PFAVGPRC_SQDPM	= 69,
			PAPPD_SQDPM	= 70,
			PFAVFPAP_SQDPM	= 71,
			LRSTDT_SQDPM		= 72,
			APhAPDDT_SQDPM	= 73,
			APhBPDDT_SQDPM	= 74,
			APhCPDDT_SQDPM	= 75,
			kWPDDT_SQDPM		= 76,
			LRSTPDDT_SQDPM	= 77,
			LCLRPDDT_SQDPM	= 78,
			LCLRACEDT_SQDPM	= 79,
			LCPFDT_SQDPM		= 80,
			Date_SQDPM			= 81,
			CalTime_SQDPM		= 82,

			PRCDDT_SQDPM	= 83,
			PAPDDT_SQDPM	= 84,
			PANEUTDDT_SQDPM	= 85,

			SYSCONN_SQDPM	= 86,
			CTPri_SQDPM		= 87,
			CTSec_SQDPM		= 88,
			PTPri_SQDPM		= 89,
			PTPriSF_SQDPM	= 90,
			PTSec_SQDPM		= 91,
			APhACF_SQDPM		= 92,
			APhBCF_SQDPM		= 93,
			APhCCF_SQDPM		= 94,
			VPhACF_SQDPM		= 95,
			VPhBCF_SQDPM		= 96,
			VPhCCF_SQDPM		= 97,
			NomFreq_SQDPM		= 98,
			ASF_SQDPM			= 99,
			VSF_SQDPM			= 100,
			KSCALE_SQDPM		= 101,
			CMDPASS_SQDPM		= 102,
			MSTPASS_SQDPM		= 103,
			RESETPASS_SQDPM	= 104,
			LIMACC_SQDPM		= 105,
			PMLAB_SQDPM		= 106,
			PMNMP_SQDPM		= 107,
			PDMND_SQDPM		= 108,
			OPMODE_SQDPM		= 109,
			EACCM_SQDPM		= 110,
			PIDNUM_SQDPM		= 111,
			PMOSM_SQDPM		= 112,
			PMOSD_SQDPM		= 113,
			PMRS_SQDPM			= 114,

			CIP1_SQDPM			= 115,
			CIP2_SQDPM			= 116,
			CIP3_SQDPM			= 117,
			CIP4_SQDPM			= 118,
			CIP5_SQDPM			= 119,
			CIP6_SQDPM			= 120,
			CIP7_SQDPM			= 121,
			CIP8_SQDPM			= 122,
			CIP9_SQDPM			= 123,
			CI_SQDPM			= 124,

			Comm_SQDPM = 125,
			CommF_SQDPM = 126,


			/// <summary>
			/// Comm and CommF repeat the values of Comm_SQDPM and CommF_SQDPM, so either name
			/// reaches the same slot. These two are the last registers before NumRegs, which is why
			/// Poll and Receive loop only up to NumRegs - 2.
			/// </summary>
			Comm = 125,
			CommF = 126,
			/// <summary>
			/// NumRegs also sizes RegInfos, SQDRegPktInfos and each device's Regs list.
			/// </summary>
			NumRegs					= 127 // The first unused register number.  Each register may be comprised of multiple points
		}		
		/// <summary>
		/// struct to hold SQD Register Packet Information (extention of RegPktInfo, which is a generic Register Packet handling class)
		/// </summary>
		public class SQDRegPktInfo : RegPktInfo {
			/// <summary>
			/// Addresses step by two per word: word j of a register is requested at RegNum + j*2,
			/// and Receive maps reply words back using the same step.
			/// </summary>
			public short RegNum;		// Register is supplemented with a 09xx RequestCode.  This is the value. 0xxshort
			public short Type;			// indicates how many (short) values are in this Register. 1, 2, 3, or 4 short.

			public SQDRegPktInfo( short RegNum, short Type) {
				this.RegNum = RegNum;
				this.Type = Type;
			}
		}

		/// <summary>
		/// Fixed-size array wrapper indexed by RegEnum values. Writes outside 0..Length-1 throw
		/// with the index and size in the message. Reads rely on the array's own bounds check, and
		/// a slot never assigned reads as null, which InitRegPktInfo checks for.
		/// </summary>
		public class SQDRegPktInfoList  
		{
			private SQDRegPktInfo[] SQDRegPktInfos;
			public int Length;

			public SQDRegPktInfoList( int Length) {
				SQDRegPktInfos = new SQDRegPktInfo[ Length];
				this.Length = Length;
			}

			public SQDRegPktInfo this[int index]
			{
				get
				{
					return SQDRegPktInfos[index];
				}
				set
				{
					if( index >= 0 && index < Length)
					{
						SQDRegPktInfos[index] = value;
					}
					else
					{
						throw new IndexOutOfRangeException("Attempt to add a SQDRegPktInfo past the end of the list, at index " + 
							index + " when list size is only " + Length);
					}
				}
			}
		}

		/// <summary>
		/// Shared by every instance in the process. InitRegInfo sets Nameable flags directly on
		/// these entries, and each device's Register objects wrap them until a custom name swaps in
		/// a copy for that device alone.
		/// </summary>
		public static RegInfoList RegInfos;				// Contains a list of RegisterInfo structures
		/// <summary>
		/// Built by the first instance's InitRegPktInfo and reused unchanged by every later
		/// instance.
		/// </summary>
		public static SQDRegPktInfoList SQDRegPktInfos;		// Contains a list of SQDRegPktInfo structures
		/// <summary>
		/// ID of the last reply accepted by Receive. It is echoed back to the meter, and it flips
		/// to its partner value when a reply arrives with an unexpected ID.
		/// </summary>
		private byte LastID;

		/// <summary>
		/// Only fills an empty slot. Repeated calls from the constructor, DBRegAdd and DBRegCheck
		/// therefore keep the first RegisterInfo made for a slot, along with any flags later set on
		/// it, instead of replacing it.
		/// </summary>
		public static void InitStaticReg( string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
		{
			if (RegInfos[ R] == null)
			{
				RegisterInfo RInfo = new RegisterInfo( Name, DDEName, Size, Type, Cat);
				RegInfos[ R] = RInfo;
			}
		}

		/// <summary>
		/// Creates the device's Register for slot R around the shared RegisterInfo and records R as
		/// its RegID. RegInfos[R] must already exist, which the check at the end of
		/// InitStaticRegInfo looks for.
		/// </summary>
		public void InitReg( int R)
		{
			Register reg = new Register( RegInfos[ R], this);
			Regs[ R] = reg;
			reg.RegID = R;
		}

		/// <summary>
		/// Can run many times: the list is created only once and each entry is kept once made. Size
		/// is the byte count of the value and equals twice the word count given for the same slot
		/// in InitRegPktInfo, e.g. 8 bytes for the four-word energy registers and 6 for the
		/// three-word time registers.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			int NumRegs = (int) RegEnum.NumRegs;

			try {
				if (RegInfos == null) {
					RegInfos = new RegInfoList(NumRegs);
				}

			////////////////////////////////////////// Realtime ////////////////////////
				InitStaticReg("Amps Phase A",				"APHA",		 	(int)RegEnum.APhA_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B",				"APHB",		 	(int)RegEnum.APhB_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C",				"APHC",		 	(int)RegEnum.APhC_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Neutral",				"ANEUT",		(int)RegEnum.ANeut_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase A",				"VAN",			(int)RegEnum.VPhA_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase B",				"VBN",			(int)RegEnum.VPhB_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase C",				"VCN",			(int)RegEnum.VPhC_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase AB",				"VAB",			(int)RegEnum.VPhAB_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase BC",				"VBC",			(int)RegEnum.VPhBC_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase CA",				"VCA",			(int)RegEnum.VPhCA_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Phase A",					"PFA",			(int)RegEnum.PFA_SQDPM,		2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Phase B",					"PFB",			(int)RegEnum.PFB_SQDPM,		2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Phase C",					"PFC",			(int)RegEnum.PFC_SQDPM,		2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Total Avg",				"PFAvg",		(int)RegEnum.PFAvg_SQDPM,	2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kW Phase A",					"RLPA",			(int)RegEnum.kWA_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kW Phase B",					"RLPB",			(int)RegEnum.kWB_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kW Phase C",					"RLPC",			(int)RegEnum.kWC_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kW Total",					"RLPTOT",		(int)RegEnum.kW_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Phase A",				"RCPA",			(int)RegEnum.kvarA_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Phase B",				"RCPB",			(int)RegEnum.kvarB_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Phase C",				"RCPC",			(int)RegEnum.kvarC_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Total",					"PCPTOT",		(int)RegEnum.kvar_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kVA Phase A",				"APPA",			(int)RegEnum.kVAA_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kVA Phase B",				"APPB",			(int)RegEnum.kVAB_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kVA Phase C",				"APPC",			(int)RegEnum.kVAC_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kVA Total",					"APPTOT",		(int)RegEnum.kVA_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Frequency",					"FREQ",			(int)RegEnum.Freq_SQDPM,		2,(ushort)DataTypes.TShortSwap2_2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Update Interval",			"UPDINT",		(int)RegEnum.UpInt_SQDPM,	2,(ushort)DataTypes.TShortSwap_3_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("THD Phase A Amps",			"THDAA",		(int)RegEnum.THDAmpA_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("THD Phase B Amps",			"THDAB",		(int)RegEnum.THDAmpB_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("THD Phase C Amps",			"THDAC",		(int)RegEnum.THDAmpC_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("THD Phase A Volts",			"THDVA",		(int)RegEnum.THDVoltA_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("THD Phase B Volts",			"THDVB",		(int)RegEnum.THDVoltB_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("THD Phase C Volts",			"THDVC",		(int)RegEnum.THDVoltC_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase A RMS Mag",		"APHARM",		(int)RegEnum.APhARMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase A Angle",			"APHAANG",		(int)RegEnum.APhAAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B RMS Mag",		"APHBRM",		(int)RegEnum.APhBRMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B Angle",			"APHBANG",		(int)RegEnum.APhBAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C RMS Mag",		"APHCRM",		(int)RegEnum.APhCRMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C Angle",			"APHCANG",		(int)RegEnum.APhCAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase A RMS Mag",		"VPHARM",		(int)RegEnum.VPhARMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase A Angle",		"VPHAANG",		(int)RegEnum.VPhAAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase B RMS Mag",		"VPHBRM",		(int)RegEnum.VPhBRMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase B Angle",		"VPHBANG",		(int)RegEnum.VPhBAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase C RMS Mag",		"VPHCRM",		(int)RegEnum.VPhCRMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase C Angle",		"VPHCANG",		(int)RegEnum.VPhCAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase AB RMS Mag",		"VPHARM",		(int)RegEnum.VPhABRMS_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase AB Angle",		"VPHAANG",		(int)RegEnum.VPhABAngle_SQDPM,	2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase BC RMS Mag",		"VPHBRM",		(int)RegEnum.VPhBCRMS_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase BC Angle",		"VPHBANG",		(int)RegEnum.VPhBCAngle_SQDPM, 2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase CA RMS Mag",		"VPHCRM",		(int)RegEnum.VPhCARMS_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleD_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Volts Phase CA Angle",		"VPHCANG",		(int)RegEnum.VPhCAAngle_SQDPM,2,(ushort)DataTypes.TShortSwap_1_SQDPM,RegCategories.REG_REALTIME);

				// The energy registers span four words. TXXIntSwap is unsigned, while TXXIntSwap2
				// takes its sign from the top word.
				InitStaticReg("kVA Hours",					"APAE",			(int)RegEnum.kVAh_SQDPM,		8,(ushort)DataTypes.TXXIntSwap_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kW Hours Net",				"RLAE",			(int)RegEnum.kWh_SQDPM,		8,(ushort)DataTypes.TXXIntSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Hours Net",				"RCAE",			(int)RegEnum.kvarh_SQDPM,	8,(ushort)DataTypes.TXXIntSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase A Dmd",			"APhAD",		(int)RegEnum.APhADmd_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B Dmd",			"APhBD",		(int)RegEnum.APhBDmd_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C Dmd",			"APhCD",		(int)RegEnum.APhCDmd_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Neutral Dmd",			"AND",			(int)RegEnum.ANeuDmd_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase A Peak Dmd",		"APhAPD",		(int)RegEnum.APhAPDmd_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase B Peak Dmd",		"APhBPD",		(int)RegEnum.APhBPDmd_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Phase C Peak Dmd",		"APhCPD",		(int)RegEnum.APhCPDmd_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps Neutral Peak Dmd",		"APKNEUT",		(int)RegEnum.ANeuPDmd_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleA_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kWD Total",					"RLPDT",		(int)RegEnum.kWD_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kvar Dmd Total",				"RCPDT",		(int)RegEnum.kvarD_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kVA Dmd Total",				"APPDT",		(int)RegEnum.kVAD_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Peak kW Dmd Total",			"PRLPDT",		(int)RegEnum.kWPD_SQDPM,		2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Avg at Peak Real",		"PFAVGPRL",		(int)RegEnum.PFAVGPRL_SQDPM,	2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Peak kvar Dmd",				"PRCPD",		(int)RegEnum.PRCPD_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Avg at Peak Reactive",	"PFAVGPRC",		(int)RegEnum.PFAVGPRC_SQDPM,	2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Peak kVA Dmd",				"PAPPD",		(int)RegEnum.PAPPD_SQDPM,	2,(ushort)DataTypes.TShortSwapScaleE_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("PF Avg at Peak Apparent",	"PFAVFPAP",		(int)RegEnum.PFAVFPAP_SQDPM,	2,(ushort)DataTypes.TPowerFactor_SQDPM,RegCategories.REG_REALTIME);
				// Time registers hold six bytes, one each for month, day, years since 1900, hour,
				// minute and second. This is the same layout Poll writes into Date_SQDPM.
				InitStaticReg("Last Restart Time",			"LRSTDT",		(int)RegEnum.LRSTDT_SQDPM,		6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps A Peak Dmd Time",		"APHAPDDT",		(int)RegEnum.APhAPDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps B Peak Dmd Time",		"APHBPDDT",		(int)RegEnum.APhBPDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Amps C Peak Dmd Time",		"APHCPDDT",		(int)RegEnum.APhCPDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("kW Peak Dmd Time",			"RLPPDDT",		(int)RegEnum.kWPDDT_SQDPM,		6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Last Reset Peak Dmd Time",	"LRSTPDDT",		(int)RegEnum.LRSTPDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Last Cleared Peak Dmd Time",	"LCLRPDDT",		(int)RegEnum.LCLRPDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Last Cleared Acc Energy Time","LCLRACEDT",	(int)RegEnum.LCLRACEDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Last Control Pwr Fail Time",	"LCPFDT",		(int)RegEnum.LCPFDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Date / Time",				"PRESENTDT",		 (int)RegEnum.Date_SQDPM,		6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Calibration Time",			"CALDT",		(int)RegEnum.CalTime_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Peak Reac Dmd Time",			"PRCDDT",		(int)RegEnum.PRCDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Peak Appr Dmd Time",			"PAPDDT",		(int)RegEnum.PAPDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Peak Amps Neut Dmd Time",	"PANEUTDDT",	(int)RegEnum.PANEUTDDT_SQDPM,	6,(ushort)DataTypes.T3ByteDateTime_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("System Conn.",				"SYSCONN",		(int)RegEnum.SYSCONN_SQDPM,	2,(ushort)DataTypes.TSysConn_SQDPM,RegCategories.REG_REALTIME);

			////////////////////////////////////////// Configuration ////////////////////////
				InitStaticReg("CT Primary",					"CTPRIMRAT",	(int)RegEnum.CTPri_SQDPM,		2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("CT Secondary",				"CTSECRAT",		(int)RegEnum.CTSec_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("PT Primary",					"PTPRIMRAT",	(int)RegEnum.PTPri_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("PT Primary Scale Factor",	"PTPRIMSF",		(int)RegEnum.PTPriSF_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("PT Secondary Ratio",			"PTSECRAT",		(int)RegEnum.PTSec_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Amps Ph A Corr Factor",		"APHACF",		(int)RegEnum.APhACF_SQDPM,	2,(ushort)DataTypes.TShortSwap_4_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Amps Ph B Corr Factor",		"APHBCF",		(int)RegEnum.APhBCF_SQDPM,	2,(ushort)DataTypes.TShortSwap_4_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Amps Ph C Corr Factor",		"APHCCF",		(int)RegEnum.APhCCF_SQDPM,	2,(ushort)DataTypes.TShortSwap_4_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Volts Ph A Corr Factor",		"VPHACF",		(int)RegEnum.VPhACF_SQDPM,	2,(ushort)DataTypes.TShortSwap_4_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Volts Ph B Corr Factor",		"VPHBCF",		(int)RegEnum.VPhBCF_SQDPM,	2,(ushort)DataTypes.TShortSwap_4_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Volts Ph C Corr Factor",		"VPHCCF",		(int)RegEnum.VPhCCF_SQDPM,	2,(ushort)DataTypes.TShortSwap_4_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Nominal System Frequency",	"NONSYSFREQ",		(int)RegEnum.NomFreq_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				// Sprintf and dValue read these three registers to decode every ScaleA, ScaleD and
				// ScaleE register. For that reason the constructor flags them for polling and Poll
				// requests them first.
				InitStaticReg("Amps Scale Factor",			"ASF",			(int)RegEnum.ASF_SQDPM,			2,(ushort)DataTypes.TScale_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Volts Scale Factor",			"VSF",			(int)RegEnum.VSF_SQDPM,			2,(ushort)DataTypes.TScale_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Scale kW,kvar,kVA",			"KSCALE",		(int)RegEnum.KSCALE_SQDPM,		2,(ushort)DataTypes.TScale_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Command Password",			"CMDPASS",		(int)RegEnum.CMDPASS_SQDPM,	2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Master Password",			"MSTPASS",		(int)RegEnum.MSTPASS_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Reset Access Password",		"RESETPASS",	(int)RegEnum.RESETPASS_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Ltd Acc Disable Bmsk",		"LIMACC",		(int)RegEnum.LIMACC_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				// Sizes 4 and 16 are byte and character counts, matching two and eight words in
				// InitRegPktInfo.
				InitStaticReg("Power Meter Label",			"PMLAB",		(int)RegEnum.PMLAB_SQDPM,		4,(ushort)DataTypes.T4Char_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Power Meter NameP",	"PMNMP",			(int)RegEnum.PMNMP_SQDPM,	16,(ushort)DataTypes.T16Char_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Power Demand",				"PDMND",		(int)RegEnum.PDMND_SQDPM,	2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Operating Mode",				"OPMODE",		(int)RegEnum.OPMODE_SQDPM,	2,(ushort)DataTypes.TOpMode_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Energy Accum Method",		"EACCM",		(int)RegEnum.EACCM_SQDPM,	2,(ushort)DataTypes.TMethod_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("Prod ID Num",				"PIDNUM",		(int)RegEnum.PIDNUM_SQDPM,	2,(ushort)DataTypes.TIDNUM_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("PMOS-M Rev",					"PMOSM",		 (int)RegEnum.PMOSM_SQDPM,		2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("PMOS-D Rev",					"PMOSD",		 (int)RegEnum.PMOSD_SQDPM,		2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				InitStaticReg("PMRS Rev",					"PMRS",			 (int)RegEnum.PMRS_SQDPM,		2,(ushort)DataTypes.TShortSwap_SQDPM,RegCategories.REG_CONFIG);
				// The command interface register and its nine parameters sit under the
				// configuration heading but are filed in the realtime category.
				InitStaticReg("Command Interface",	"CI",				(int)RegEnum.CI_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 1 ",	"CIP1",		 (int)RegEnum.CIP1_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 2 ",	"CIP2",		 (int)RegEnum.CIP2_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 3 ",	"CIP3",		 (int)RegEnum.CIP3_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 4 ",	"CIP4",		 (int)RegEnum.CIP4_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 5 ",	"CIP5",		 (int)RegEnum.CIP5_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 6 ",	"CIP6",		 (int)RegEnum.CIP6_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 7 ",	"CIP7",		 (int)RegEnum.CIP7_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 8 ",	"CIP8",		 (int)RegEnum.CIP8_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);
				InitStaticReg("Cmd I/F Parm 9 ",	"CIP9",		 (int)RegEnum.CIP9_SQDPM,		2,(ushort)DataTypes.TShortSwap2_SQDPM,RegCategories.REG_REALTIME);

			////////////////////////////////////////// Diagnostics ////////////////////////
				InitStaticReg("Communications Status",			"Comm",			 (int)RegEnum.Comm_SQDPM,		1,(ushort)DataTypes.TDiscrete,RegCategories.REG_BINARY_STAT);
				// These arrays are rebuilt on every call, even when InitStaticReg kept the
				// existing entry.
				RegInfos[ (int)RegEnum.Comm_SQDPM].NumStrings = 2;
				RegInfos[ (int)RegEnum.Comm_SQDPM].Strings = new string[ 2];
				RegInfos[ (int)RegEnum.Comm_SQDPM].StrValues = new int[ 2];
				RegInfos[ (int)RegEnum.Comm_SQDPM].BitMasks = new ushort[ 2];
				RegInfos[ (int)RegEnum.Comm_SQDPM].Strings[0] = "Ok";
					RegInfos[ (int)RegEnum.Comm_SQDPM].StrValues[0] = 1;
					RegInfos[ (int)RegEnum.Comm_SQDPM].BitMasks[0] = 0xFF;
				RegInfos[ (int)RegEnum.Comm_SQDPM].Strings[1] = "FAIL";
					RegInfos[ (int)RegEnum.Comm_SQDPM].StrValues[1] = 0;
					RegInfos[ (int)RegEnum.Comm_SQDPM].BitMasks[1] = 0xFF;

				InitStaticReg("Communications Status Filtered",	"CommF",	 (int)RegEnum.CommF_SQDPM,		1,(ushort)DataTypes.TFilter,RegCategories.REG_BINARY_STAT);
				RegInfos[ (int)RegEnum.CommF_SQDPM].NumStrings = 2;
				RegInfos[ (int)RegEnum.CommF_SQDPM].Strings = new string[ 2];
				RegInfos[ (int)RegEnum.CommF_SQDPM].StrValues = new int[ 2];
				RegInfos[ (int)RegEnum.CommF_SQDPM].BitMasks = new ushort[ 2];
				RegInfos[ (int)RegEnum.CommF_SQDPM].Strings[0] = "Ok";
				RegInfos[ (int)RegEnum.CommF_SQDPM].StrValues[0] = 1;
				RegInfos[ (int)RegEnum.CommF_SQDPM].BitMasks[0] = 0xFF;
				RegInfos[ (int)RegEnum.CommF_SQDPM].Strings[1] = "FAIL";
				RegInfos[ (int)RegEnum.CommF_SQDPM].StrValues[1] = 0;
				RegInfos[ (int)RegEnum.CommF_SQDPM].BitMasks[1] = 0xFF;

			}
			catch(Exception Ex)
			{
				// A failure part-way through is written to the Application event log, and the
				// entries after the failing call stay empty. The check below then reports the
				// first empty slot.
				EventLog log = new EventLog("Application");
				log.Source = "Access Energy Manager DDI";
				log.WriteEntry("Error in InitStaticRegInfo. " + Ex.Message, EventLogEntryType.Error);
				log.Dispose();
			}
			// Stops at the first missing entry and logs its index. The method returns without
			// raising in every case, so the caller carries on.
			for( int R = 0; R < NumRegs; R++)
			{
				if (RegInfos[R] == null)
				{
					EventLog log = new EventLog("Application");
					log.Source = "Access Energy Manager DDI";
					log.WriteEntry( "InitStaticRegInfo: Not all RegInfo classes initialized: " + 
						R, EventLogEntryType.Error);
					log.Dispose();
					return;
				}
			}
		}

		/// <summary>
		/// Order matters here. Nameable flags are set on the shared RegInfos before InitReg wraps
		/// them. Custom names, scales and offsets are applied after InitReg because they replace
		/// the per-device Register.Info with a copy. Database errors are logged and leave whatever
		/// part was already built; registers not built yet are then created with the defaults.
		/// </summary>
		private void InitRegInfo()
		{
			try {
				InitStaticRegInfo();
				Registers regs = null;										// DB class
				ClientSecPerms objClientSecPerms	= null;					// DB parameter
				// Get registers to default to viewable (in the OPC Full tree)
				if( UseAEM_DB) {
					objClientSecPerms = new ClientSecPerms();
					regs = new Registers();
					// The first column of each row is a register index. The flag is set on the
					// shared RegInfos entry, so it applies to every device of this type in the
					// process, not just this one.
					SqlDataReader dataReader = regs.GetNameableRegisterList(objClientSecPerms, DevID );
					try {
					while (dataReader.Read()) {
						int RegID = dataReader.GetInt32( 0);
						RegInfos[ RegID].Nameable = true;
					}
					} finally {
						dataReader.Close();
					}
				}
				for(int i = 0; i < NumRegs; i++) {
					InitReg( i);
				}
				if( UseAEM_DB) {
					// Get custom register values to possibly override RegInfo structure
					SqlDataReader dataReader = regs.GetCustomRegisterList(objClientSecPerms, DevID );
					try {
					while (dataReader.Read()) {
						int RegID = dataReader.GetInt32( 0);
						string A = dataReader.GetString( 1);
						float B = dataReader.GetFloat( 2);
						float C = dataReader.GetFloat( 3);
						RegisterInfo RInfo = new RegisterInfo( RegInfos[RegID]);
						RInfo.Name = A;
						Regs[ RegID].Info = RInfo;
						Regs[ RegID].Scale = B;
						Regs[ RegID].Offset = C;
					}
					} finally {
						dataReader.Close();
					}
				}
			}
			catch(Exception Ex)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + Ex.Message, 
					EventLogEntryType.Error);
				for(int i = 0; i < NumRegs; i++) {
					if (Regs[i] == null) InitReg( i);
				}
			}
		}

		/// <summary>
		/// Reads the instance NumRegs field, so it must run after the constructor has set it.
		/// Because the table is static, later instances return at once and share the first build.
		/// </summary>
		private void InitRegPktInfo()
		{
			try {
				if( SQDRegPktInfos != null)
					return;
				SQDRegPktInfos = new SQDRegPktInfoList( NumRegs);
				// Add an entry to the SQDRegPktInfo array for every Register
				SQDRegPktInfos[(int)RegEnum.APhA_SQDPM]		=	new SQDRegPktInfo(0x07d4, 1 );
				SQDRegPktInfos[(int)RegEnum.APhB_SQDPM]		=	new SQDRegPktInfo(0x07d6, 1 );
				SQDRegPktInfos[(int)RegEnum.APhC_SQDPM]		=	new SQDRegPktInfo(0x07d8, 1 );
				SQDRegPktInfos[(int)RegEnum.ANeut_SQDPM]	=	new SQDRegPktInfo(0x07da, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhA_SQDPM]		=	new SQDRegPktInfo(0x07f2, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhB_SQDPM]		=	new SQDRegPktInfo(0x07f4, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhC_SQDPM]		=	new SQDRegPktInfo(0x07f6, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhAB_SQDPM]	=	new SQDRegPktInfo(0x07ea, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhBC_SQDPM]	=	new SQDRegPktInfo(0x07ec, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhCA_SQDPM]	=	new SQDRegPktInfo(0x07ee, 1 );
				SQDRegPktInfos[(int)RegEnum.PFA_SQDPM]		=	new SQDRegPktInfo(0x080c, 1 );
				SQDRegPktInfos[(int)RegEnum.PFB_SQDPM]		=	new SQDRegPktInfo(0x080e, 1 );
				SQDRegPktInfos[(int)RegEnum.PFC_SQDPM]		=	new SQDRegPktInfo(0x0810, 1 );
				SQDRegPktInfos[(int)RegEnum.PFAvg_SQDPM]	=	new SQDRegPktInfo(0x0812, 1 );
				SQDRegPktInfos[(int)RegEnum.kWA_SQDPM]		=	new SQDRegPktInfo(0x081c, 1 );
				SQDRegPktInfos[(int)RegEnum.kWB_SQDPM]		=	new SQDRegPktInfo(0x081e, 1 );
				SQDRegPktInfos[(int)RegEnum.kWC_SQDPM]		=	new SQDRegPktInfo(0x0820, 1 );
				SQDRegPktInfos[(int)RegEnum.kW_SQDPM]		=	new SQDRegPktInfo(0x0822, 1 );
				SQDRegPktInfos[(int)RegEnum.kvarA_SQDPM]	=	new SQDRegPktInfo(0x0824, 1 );
				SQDRegPktInfos[(int)RegEnum.kvarB_SQDPM]	=	new SQDRegPktInfo(0x0826, 1 );
				SQDRegPktInfos[(int)RegEnum.kvarC_SQDPM]	=	new SQDRegPktInfo(0x0828, 1 );
				SQDRegPktInfos[(int)RegEnum.kvar_SQDPM]		=	new SQDRegPktInfo(0x082a, 1 );
				SQDRegPktInfos[(int)RegEnum.kVAA_SQDPM]		=	new SQDRegPktInfo(0x082c, 1 );
				SQDRegPktInfos[(int)RegEnum.kVAB_SQDPM]		=	new SQDRegPktInfo(0x082e, 1 );
				SQDRegPktInfos[(int)RegEnum.kVAC_SQDPM]		=	new SQDRegPktInfo(0x0830, 1 );
				SQDRegPktInfos[(int)RegEnum.kVA_SQDPM]		=	new SQDRegPktInfo(0x0832, 1 );
				SQDRegPktInfos[(int)RegEnum.Freq_SQDPM]		=	new SQDRegPktInfo(0x07d0, 1 );
				SQDRegPktInfos[(int)RegEnum.UpInt_SQDPM]	=	new SQDRegPktInfo(0x07ce, 1 );
				SQDRegPktInfos[(int)RegEnum.THDAmpA_SQDPM]	=	new SQDRegPktInfo(0x0834, 1 );
				SQDRegPktInfos[(int)RegEnum.THDAmpB_SQDPM]	=	new SQDRegPktInfo(0x0836, 1 );
				SQDRegPktInfos[(int)RegEnum.THDAmpC_SQDPM]	=	new SQDRegPktInfo(0x0838, 1 );
				SQDRegPktInfos[(int)RegEnum.THDVoltA_SQDPM]	=	new SQDRegPktInfo(0x083c, 1 );
				SQDRegPktInfos[(int)RegEnum.THDVoltB_SQDPM]	=	new SQDRegPktInfo(0x083e, 1 );
				SQDRegPktInfos[(int)RegEnum.THDVoltC_SQDPM]	=	new SQDRegPktInfo(0x0840, 1 );
				SQDRegPktInfos[(int)RegEnum.APhARMS_SQDPM]	=	new SQDRegPktInfo(0x086a, 1 );
				SQDRegPktInfos[(int)RegEnum.APhAAngle_SQDPM]	=	new SQDRegPktInfo(0x086c, 1 );
				SQDRegPktInfos[(int)RegEnum.APhBRMS_SQDPM]	=	new SQDRegPktInfo(0x086e, 1 );
				SQDRegPktInfos[(int)RegEnum.APhBAngle_SQDPM]	=	new SQDRegPktInfo(0x0870, 1 );
				SQDRegPktInfos[(int)RegEnum.APhCRMS_SQDPM]	=	new SQDRegPktInfo(0x0872, 1 );
				SQDRegPktInfos[(int)RegEnum.APhCAngle_SQDPM]	=	new SQDRegPktInfo(0x0874, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhARMS_SQDPM]	=	new SQDRegPktInfo(0x087e, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhAAngle_SQDPM]	=	new SQDRegPktInfo(0x0880, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhBRMS_SQDPM]	=	new SQDRegPktInfo(0x0882, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhBAngle_SQDPM]	=	new SQDRegPktInfo(0x0884, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhCRMS_SQDPM]	=	new SQDRegPktInfo(0x0886, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhCAngle_SQDPM]	=	new SQDRegPktInfo(0x0888, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhABRMS_SQDPM]	=	new SQDRegPktInfo(0x088a, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhABAngle_SQDPM]	=	new SQDRegPktInfo(0x088c, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhBCRMS_SQDPM]	=	new SQDRegPktInfo(0x088e, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhBCAngle_SQDPM]=	new SQDRegPktInfo(0x0890, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhCARMS_SQDPM]	=	new SQDRegPktInfo(0x0892, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhCAAngle_SQDPM]=	new SQDRegPktInfo(0x0894, 1 );

				// Multi-word entries reserve consecutive even addresses: 0x0ca0 with 4 words
				// covers 0x0ca0, 0x0ca2, 0x0ca4 and 0x0ca6.
				SQDRegPktInfos[(int)RegEnum.kVAh_SQDPM]		=	new SQDRegPktInfo(0x0ca0, 4 );
				SQDRegPktInfos[(int)RegEnum.kWh_SQDPM]		=	new SQDRegPktInfo(0x0ca8, 4 );
				SQDRegPktInfos[(int)RegEnum.kvarh_SQDPM]	=	new SQDRegPktInfo(0x0cb0, 4 );
				SQDRegPktInfos[(int)RegEnum.APhADmd_SQDPM]	=	new SQDRegPktInfo(0x0d48, 1 );
				SQDRegPktInfos[(int)RegEnum.APhBDmd_SQDPM]	=	new SQDRegPktInfo(0x0d4a, 1 );
				SQDRegPktInfos[(int)RegEnum.APhCDmd_SQDPM]	=	new SQDRegPktInfo(0x0d4c, 1 );
				SQDRegPktInfos[(int)RegEnum.ANeuDmd_SQDPM]	=	new SQDRegPktInfo(0x0d4e, 1 );
				SQDRegPktInfos[(int)RegEnum.APhAPDmd_SQDPM]	=	new SQDRegPktInfo(0x0d58, 1 );
				SQDRegPktInfos[(int)RegEnum.APhBPDmd_SQDPM]	=	new SQDRegPktInfo(0x0d5a, 1 );
				SQDRegPktInfos[(int)RegEnum.APhCPDmd_SQDPM]	=	new SQDRegPktInfo(0x0d5c, 1 );
				SQDRegPktInfos[(int)RegEnum.ANeuPDmd_SQDPM]	=	new SQDRegPktInfo(0x0d5e, 1 );
				SQDRegPktInfos[(int)RegEnum.kWD_SQDPM]		=	new SQDRegPktInfo(0x0d84, 1 );
				SQDRegPktInfos[(int)RegEnum.kvarD_SQDPM]	=	new SQDRegPktInfo(0x0d86, 1 );
				SQDRegPktInfos[(int)RegEnum.kVAD_SQDPM]		=	new SQDRegPktInfo(0x0d88, 1 );
				SQDRegPktInfos[(int)RegEnum.kWPD_SQDPM]		=	new SQDRegPktInfo(0x0d8a, 1 );
				SQDRegPktInfos[(int)RegEnum.PFAVGPRL_SQDPM]	=	new SQDRegPktInfo(0x0d8c, 1 );
				SQDRegPktInfos[(int)RegEnum.PRCPD_SQDPM]	=	new SQDRegPktInfo(0x0d92, 1 );
				SQDRegPktInfos[(int)RegEnum.PFAVGPRC_SQDPM]	=	new SQDRegPktInfo(0x0d94, 1 );
				SQDRegPktInfos[(int)RegEnum.PAPPD_SQDPM]	=	new SQDRegPktInfo(0x0d9a, 1 );
				SQDRegPktInfos[(int)RegEnum.PFAVFPAP_SQDPM]	=	new SQDRegPktInfo(0x0d9c, 1 );
				SQDRegPktInfos[(int)RegEnum.LRSTDT_SQDPM]	=	new SQDRegPktInfo(0x0e0e, 3 );
				SQDRegPktInfos[(int)RegEnum.APhAPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e14, 3 );
				SQDRegPktInfos[(int)RegEnum.APhBPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e1a, 3 );
				SQDRegPktInfos[(int)RegEnum.APhCPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e20, 3 );
				SQDRegPktInfos[(int)RegEnum.kWPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e26, 3 );
				SQDRegPktInfos[(int)RegEnum.LRSTPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e2c, 3 );
				SQDRegPktInfos[(int)RegEnum.LCLRPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e3e, 3 );
				SQDRegPktInfos[(int)RegEnum.LCLRACEDT_SQDPM]	=	new SQDRegPktInfo(0x0e44, 3 );
				SQDRegPktInfos[(int)RegEnum.LCPFDT_SQDPM]	=	new SQDRegPktInfo(0x0e4a, 3 );
				SQDRegPktInfos[(int)RegEnum.Date_SQDPM]		=	new SQDRegPktInfo(0x0e62, 3 );
				SQDRegPktInfos[(int)RegEnum.CalTime_SQDPM]	=	new SQDRegPktInfo(0x0e68, 3 );
				SQDRegPktInfos[(int)RegEnum.PRCDDT_SQDPM]	=	new SQDRegPktInfo(0x0e80, 3 );
				SQDRegPktInfos[(int)RegEnum.PAPDDT_SQDPM]	=	new SQDRegPktInfo(0x0e86, 3 );
				SQDRegPktInfos[(int)RegEnum.PANEUTDDT_SQDPM]=	new SQDRegPktInfo(0x0ea4, 3 );

				SQDRegPktInfos[(int)RegEnum.SYSCONN_SQDPM]	=	new SQDRegPktInfo(0x0fa0, 1 );
				SQDRegPktInfos[(int)RegEnum.CTPri_SQDPM]		=	new SQDRegPktInfo(0x0fa2, 1 );
				SQDRegPktInfos[(int)RegEnum.CTSec_SQDPM]	=	new SQDRegPktInfo(0x0fa4, 1 );
				SQDRegPktInfos[(int)RegEnum.PTPri_SQDPM]	=	new SQDRegPktInfo(0x0faa, 1 );
				SQDRegPktInfos[(int)RegEnum.PTPriSF_SQDPM]	=	new SQDRegPktInfo(0x0fac, 1 );
				SQDRegPktInfos[(int)RegEnum.PTSec_SQDPM]	=	new SQDRegPktInfo(0x0fae, 1 );
				SQDRegPktInfos[(int)RegEnum.APhACF_SQDPM]	=	new SQDRegPktInfo(0x0fb0, 1 );
				SQDRegPktInfos[(int)RegEnum.APhBCF_SQDPM]	=	new SQDRegPktInfo(0x0fb2, 1 );
				SQDRegPktInfos[(int)RegEnum.APhCCF_SQDPM]	=	new SQDRegPktInfo(0x0fb4, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhACF_SQDPM]	=	new SQDRegPktInfo(0x0fb8, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhBCF_SQDPM]	=	new SQDRegPktInfo(0x0fba, 1 );
				SQDRegPktInfos[(int)RegEnum.VPhCCF_SQDPM]	=	new SQDRegPktInfo(0x0fbc, 1 );
				SQDRegPktInfos[(int)RegEnum.NomFreq_SQDPM]	=	new SQDRegPktInfo(0x0fbe, 1 );
				SQDRegPktInfos[(int)RegEnum.ASF_SQDPM]		=	new SQDRegPktInfo(0x0fc6, 1 );
				SQDRegPktInfos[(int)RegEnum.VSF_SQDPM]		=	new SQDRegPktInfo(0x0fcc, 1 );
				SQDRegPktInfos[(int)RegEnum.KSCALE_SQDPM]	=	new SQDRegPktInfo(0x0fce, 1 );
				SQDRegPktInfos[(int)RegEnum.CMDPASS_SQDPM]	=	new SQDRegPktInfo(0x0fd6, 1 );
				SQDRegPktInfos[(int)RegEnum.MSTPASS_SQDPM]	=	new SQDRegPktInfo(0x0fd8, 1 );
				SQDRegPktInfos[(int)RegEnum.RESETPASS_SQDPM]	=	new SQDRegPktInfo(0x0fdc, 1 );
				SQDRegPktInfos[(int)RegEnum.LIMACC_SQDPM]	=	new SQDRegPktInfo(0x0fde, 1 );
				SQDRegPktInfos[(int)RegEnum.PMLAB_SQDPM]	=	new SQDRegPktInfo(0x0fee, 2 );
				SQDRegPktInfos[(int)RegEnum.PMNMP_SQDPM]	=	new SQDRegPktInfo(0x0ff2, 8 );
				// The high byte of 0x1038 is 0x10, so Poll doubles that byte when it puts this
				// address into a packet, and Receive skips the extra byte when it reads the
				// address back.
				SQDRegPktInfos[(int)RegEnum.PDMND_SQDPM]	=	new SQDRegPktInfo(0x1038, 1 );
				SQDRegPktInfos[(int)RegEnum.OPMODE_SQDPM]	=	new SQDRegPktInfo(0x1040, 1 );
				SQDRegPktInfos[(int)RegEnum.EACCM_SQDPM]	=	new SQDRegPktInfo(0x1042, 1 );
				SQDRegPktInfos[(int)RegEnum.PIDNUM_SQDPM]	=	new SQDRegPktInfo(0x1048, 1 );
				SQDRegPktInfos[(int)RegEnum.PMOSM_SQDPM]	=	new SQDRegPktInfo(0x1054, 1 );
				SQDRegPktInfos[(int)RegEnum.PMOSD_SQDPM]	=	new SQDRegPktInfo(0x1056, 1 );
				SQDRegPktInfos[(int)RegEnum.PMRS_SQDPM]	=	new SQDRegPktInfo(0x1058, 1 );

				SQDRegPktInfos[(int)RegEnum.CI_SQDPM]	=	new SQDRegPktInfo(0x3c26, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP1_SQDPM]	=	new SQDRegPktInfo(0x3c28, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP2_SQDPM]	=	new SQDRegPktInfo(0x3c2a, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP3_SQDPM]	=	new SQDRegPktInfo(0x3c2c, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP4_SQDPM]	=	new SQDRegPktInfo(0x3c2e, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP5_SQDPM]	=	new SQDRegPktInfo(0x3c30, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP6_SQDPM]	=	new SQDRegPktInfo(0x3c32, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP7_SQDPM]	=	new SQDRegPktInfo(0x3c34, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP8_SQDPM]	=	new SQDRegPktInfo(0x3c36, 1 );
				SQDRegPktInfos[(int)RegEnum.CIP9_SQDPM]	=	new SQDRegPktInfo(0x3c38, 1 );

				// Comm and CommF get address 0 and no words. Poll and Receive stop before these
				// last two slots, so these entries never reach the wire.
				SQDRegPktInfos[(int)RegEnum.Comm]			=	new SQDRegPktInfo(0,0);
				SQDRegPktInfos[(int)RegEnum.CommF]			=	new SQDRegPktInfo(0,0);

				// Logs the first slot left empty and returns without raising, so construction
				// continues.
				for(int i = 0; i < NumRegs; i++) {
					if (SQDRegPktInfos[i] == null) {
						LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + 
							i, EventLogEntryType.Error);
						return;
					}
				}
			}
			catch(Exception Ex)
			{
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + Ex.Message, 
					EventLogEntryType.Error);
			}
		}

        /// <summary>
        /// Marks the registers Poll requests from the start by setting GetRequest. It indexes Regs
        /// directly, so it must run after InitRegInfo has built them. Registers not listed here are
        /// read only when something else sets their GetRequest.
        /// </summary>
        private void AEMSetup() {

			Regs[(int)RegEnum.APhA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.APhB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.APhC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VPhA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VPhB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VPhC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kW_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kVA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kvar_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kWD_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.PFAvg_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.Freq_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kWh_SQDPM].GetRequest = true;

			Regs[(int)RegEnum.ANeut_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VPhAB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VPhBC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VPhCA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.PFA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.PFB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.PFC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kWA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kWB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kWC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kvarA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kvarB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kvarC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kVAA_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kVAB_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kVAC_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kVAh_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kvarh_SQDPM].GetRequest = true;

			Regs[(int)RegEnum.kVAD_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.kvarD_SQDPM].GetRequest = true;
		}

        /// <summary>
        /// The call order matters: Regs must exist before InitRegInfo fills it, InitRegPktInfo
        /// reads NumRegs, and AEMSetup needs the built Regs. LCB is the callback handed to every
        /// SendPacket in Poll, so replies come back to Receive.
        /// </summary>
        public DDISQDPM(Siemens.Automation.PMC.Comm.Port Por, int A, string N, int DevID, bool UseDB) : 
                        base(Por, A, N, DeviceTypes.PowerMeter, DevID, UseDB)
        {
			TypeName = "Power Monitor";
            S = new SYMAXProtocol(Por);
            NumRegs = (int) RegEnum.NumRegs;
            Regs = new RegisterList(NumRegs);
			InitRegInfo();
			InitRegPktInfo();
            AEMSetup();
            LCB = new LLICallback(Receive);
			// Set up for polling on the amps, volts and power scale factors
			Regs[(int)RegEnum.ASF_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.VSF_SQDPM].GetRequest = true;
			Regs[(int)RegEnum.KSCALE_SQDPM].GetRequest = true;
			// Starting value for the reply ID pairing in Receive; it is replaced by the ID of the
			// first reply that matches.
			LastID = 123;
        }

        // Convert from a register to an ascii string
		public override void Sprintf(Register R, out string Buf)
		{
			// Turns the raw big-endian bytes in R.Value into display text, by type. Adding 0.5
			// before an integer cast rounds non-negative results to the nearest whole number: raw
			// 1234 with Scale 1 and Offset 0 gives 1234.5, which prints as 1234.
			switch((DataTypes) R.Info.Type) {
				case DataTypes.TShortSwap_SQDPM:
					Buf = String.Format("{0}", (uint) (R.Scale * (R.Offset + R.ushortValueSwap()) + 0.5));			// Adding one to truncate
					break;
				case DataTypes.TShortSwapScaleA_SQDPM:
					// The amps exponent is byte 1 of ASF, the low byte of its word, so 0xff is -1
					// (tenths) and 0xfe is -2 (hundredths). Any other value prints a whole number.
					// When ASF.ValueValid() is false, the text is "no scale".
					if( Regs[(int)RegEnum.ASF_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.ASF_SQDPM].Value[1]) {
							case 0:
							default:
								Buf = String.Format("{0}", (uint) (R.Scale * (R.Offset + R.ushortValueSwap()) + 0.5));			// Adding one to truncate
								break;
							case 0xff:
								Buf = String.Format("{0:F1}", (float) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10.0) + 0.5));	// Adding one to truncate
								break;
							case 0xfe:
								Buf = String.Format("{0:F2}", (float) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/100.0) + 0.5));	// Adding one to truncate
								break;
						}
					} else {
						Buf = "no scale";
					}
					break;
				case DataTypes.TShortSwapScaleD_SQDPM:
					// Volts exponents 1 and 2 multiply the raw word by 10 and 100: raw 48 with a
					// VSF low byte of 1 prints 480. 0xff divides by ten, and any other value
					// prints the word unscaled.
					if( Regs[(int)RegEnum.VSF_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.VSF_SQDPM].Value[1]) {
							case 2:
								Buf = String.Format("{0}", (uint) (R.Scale * (R.Offset + R.ushortValueSwap()*100) + 0.5));			// Adding one to truncate
								break;
							case 1:
								Buf = String.Format("{0}", (uint) (R.Scale * (R.Offset + R.ushortValueSwap()*10) + 0.5));			// Adding one to truncate
								break;
							case 0:
							default:
								Buf = String.Format("{0}", (uint) (R.Scale * (R.Offset + R.ushortValueSwap()) + 0.5));			// Adding one to truncate
								break;
							case 0xff:
								Buf = String.Format("{0:F1}", (float) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10.0) + 0.5));	// Adding one to truncate
								break;
						}
					} else {
						Buf = "no scale";
					}
					break;
				case DataTypes.TShortSwapScaleE_SQDPM:
					// Power registers are signed, hence shortValueSwap and Math.Floor. With KSCALE
					// 0, raw 0xFFFD is -3, and -3 + 0.5 = -2.5; Floor gives -3 where a plain int
					// cast would give -2. Exponents 1 to 3 multiply, while 0xff, 0xfe and 0xfd
					// divide by 10, 100 and 1000.
					if( Regs[(int)RegEnum.KSCALE_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.KSCALE_SQDPM].Value[1]) {
							case 3:
								Buf = String.Format("{0}", (int) Math.Floor(R.Scale * (R.Offset + R.shortValueSwap()*1000) + 0.5));			// Adding one to truncate
								break;
							case 2:
								Buf = String.Format("{0}", (int) Math.Floor(R.Scale * (R.Offset + R.shortValueSwap()*100) + 0.5));			// Adding one to truncate
								break;
							case 1:
								Buf = String.Format("{0}", (int) Math.Floor(R.Scale * (R.Offset + R.shortValueSwap()*10) + 0.5));			// Adding one to truncate
								break;
							case 0:
							default:
								Buf = String.Format("{0}", (int) Math.Floor(R.Scale * (R.Offset + R.shortValueSwap()) + 0.5));			// Adding one to truncate
								break;
							case 0xff:
								Buf = String.Format("{0:F1}", (float) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/10.0) + 0.5));	// Adding one to truncate
								break;
							case 0xfe:
								Buf = String.Format("{0:F2}", (float) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/100.0) + 0.5));	// Adding one to truncate
								break;
							case 0xfd:
								Buf = String.Format("{0:F3}", (float) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/1000.0) + 0.5));	// Adding one to truncate
								break;
						}
					} else {
						Buf = "no scale";
					}
					break;
				case DataTypes.TShortSwap2_SQDPM:
					Buf = String.Format("{0}", (int) Math.Floor(R.Scale * (R.Offset + R.shortValueSwap()) + 0.5));			// Adding one to truncate
					break;
				// No rounding term here. Raw 6000 with Scale 1 and Offset 0 prints as 60.00.
				case DataTypes.TShortSwap2_2_SQDPM:
					Buf = String.Format("{0:F2}", (float) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/100.0)));
					break;
				case DataTypes.TShortSwap_1_SQDPM:
					Buf = String.Format("{0:F1}", (float) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10.0) + 0.5));	// Adding one to truncate
					break;
				case DataTypes.TShortSwap_3_SQDPM:
					Buf = String.Format("{0:F3}", (float) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/1000.0) + 0.5));	// Adding one to truncate
					break;
				case DataTypes.TShortSwap_4_SQDPM:
					Buf = String.Format("{0:F4}", (float) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10000.0) + 0.5));	// Adding one to truncate
					break;
				// Four words act as base-10000 digits, with the word at byte offset 6 the most
				// significant. Words 0, 0, 12 and 3456 at offsets 6, 4, 2 and 0 give A = 123456,
				// which is then divided by 1000 and shown with three decimals.
				case DataTypes.TXXIntSwap_SQDPM:
					double A = ((((((((double)(R.ushortValueSwap(6)*10000) + (double)R.ushortValueSwap(4)))*10000) + (double)R.ushortValueSwap(2)))*10000) + (double)R.ushortValueSwap());
					Buf = String.Format("{0:F3}", (float) (R.Scale * (R.Offset + A/1000) + 0.5));	// Adding one to truncate
					break;
				case DataTypes.TXXIntSwap2_SQDPM:
					double B;
					// The digits are the same as TXXIntSwap, but bit 7 of byte 6, the top bit of
					// the most significant word, marks a negative total. The magnitude uses the
					// absolute value of that word read as signed, and the sum is then negated.
					if ((R.Value[6] & 0x80) != 0) {
						B =  (((((double)(Math.Abs(R.shortValueSwap(6))*10000) + (double)R.ushortValueSwap(4)))*10000) + (double)R.ushortValueSwap(2))*10000 + (double)R.ushortValueSwap(0);
						B = B * -1;
					} else {
						B =  (((((double)(Math.Abs(R.shortValueSwap(6))*10000) + (double)R.ushortValueSwap(4)))*10000) + (double)R.ushortValueSwap(2))*10000 + (double)R.ushortValueSwap(0);
					}
					Buf = String.Format("{0:F3}", (float) (R.Scale * (R.Offset + B/1000) + 0.5));	// Adding one to truncate
					break;
				case DataTypes.T4Char_SQDPM:
					Buf = R.stringValue(0,4);
					break;
				case DataTypes.T3ByteDateTime_SQDPM:
					// The bytes are month, day, years since 1900, hour, minute and second, so the
					// text reads month/day/year h:mm:ss. The year is byte 2 plus 1900 and prints
					// in full despite the D2 format.
					Buf = String.Format("{0}/{1:D2}/{2:D2} {3}:{4:D2}:{5:D2}",
						R.Value[0],
						R.Value[1],
						R.Value[2]+1900,
						R.Value[3],
						R.Value[4],
						R.Value[5]);
					break;
				case DataTypes.TScale_SQDPM:
					// The scale word is a signed power of ten from -3 to 5; any other value prints
					// as 1.
					switch(R.shortValueSwap()) {
						case -3:
							Buf = "0.001";
							break;
						case -2:
							Buf = "0.01";
							break;
						case -1:
							Buf = "0.1";
							break;
						case 0:
						default:
							Buf = "1";
							break;
						case 1:
							Buf = "10";
							break;
						case 2:
							Buf = "100";
							break;
						case 3:
							Buf = "1000";
							break;
						case 4:
							Buf = "10000";
							break;
						case 5:
							Buf = "100000";
							break;
					}
					break;
				case DataTypes.TPowerFactor_SQDPM:
					// Bit 7 of byte 0 selects Lag, and the magnitude is the low two bits of byte 0
					// joined with byte 1, in thousandths. Bytes 0x83 and 0xE8 give 3*256 + 232 =
					// 1000, which prints as 1.000 Lag.
					if( (R.Value[0] & 0x80) != 0)
						Buf = String.Format("{0:F3} Lag", (short)(((R.Value[0]&0x3)*256+R.Value[1]))/1000.0);
					else 
						Buf = String.Format("{0:F3} Lead", (short)(((R.Value[0]&0x3)*256+R.Value[1]))/1000.0);
					break;
				case DataTypes.T16Char_SQDPM:
					Buf = R.stringValue(0,16);
					break;
				case DataTypes.TOpMode_SQDPM:
					// Appends one label per bit, each chosen by whether the bit is set: bits 0, 1,
					// 4, 6 and 7 of the low byte and bit 4 of the high byte, joined with commas.
					Buf = "";
					if ((R.Value[1]&0x1) != 0)
						Buf = Buf + "Alt";
					else 
						Buf = Buf + "CM1"; 
					if ((R.Value[1]&0x2) != 0)
						Buf = Buf + ", + Hrm";
					else 
						Buf = Buf + ", Fund";
					if ((R.Value[1]&0x10) != 0)
						Buf = Buf + ", Setup Dis";
					else 
						Buf = Buf + ", Setup En"; 
					if ((R.Value[1]&0x40) != 0)
						Buf = Buf + ", No Prty";
					else 
						Buf = Buf + ", Even Prty"; 
					if ((R.Value[1]&0x80) != 0)
						Buf = Buf + ", Mod/Jbus";
					else
						Buf = Buf + ", POWERLOGIC"; 
					if ((R.Value[0]&0x10) != 0)
						Buf = Buf + ", thd";
					else 
						Buf = Buf + ", THD";  
					break;
				case DataTypes.TMethod_SQDPM:
					// Values 0 to 3 of the low byte name the accumulation method; any other value
					// gives an empty string.
					switch(R.Value[1]) {
						case 0:
							Buf = "Absolute";
							break;
						case 1:
							Buf = "Signed";
							break;
						case 2:
							Buf = "In Only";
							break;
						case 3:
							Buf = "Out Only";
							break;
						default:
							Buf = "";
							break;
					}
					break;
				case DataTypes.TIDNUM_SQDPM:
					// Only the low byte is compared here, while SprintfdValue compares the whole
					// word against 0x1e1 and 0x1e2.
					switch(R.Value[1]) {
						case 0xe1:
							Buf = "model 600 power meter";
							break;
						case 0xe2:
							Buf = "model 620 power meter";
							break;
						default:
							Buf = "";
							break;
					}
					break;
				case DataTypes.TSysConn_SQDPM:
					// Any low byte other than 31 or 40 falls into the branch shared with 30,
					// including values not listed.
					switch(R.Value[1]) {
						case 30:
						default:
							Buf = "3-wire calculated B phase";
							break;
						case 31:
							Buf = "3-wire metered B phase";
							break;
						case 40:
							Buf = "4-wire Wye";
							break;
					}
					break;
				default:
					// Generic codes, such as the TDiscrete and TFilter codes used by Comm and
					// CommF, are formatted by DDI.
					base.Sprintf( R, out Buf);
					break;
			}
		}
	
        // Convert from a register to an ascii string, using a double as a basis
		public override void SprintfdValue(Register R, double V, out string Buf)
		{
			// Formats the given number V rather than R's raw bytes, and applies no Scale or
			// Offset. The type, and for scaled types the current exponent, decide only the number
			// format. Scaled types print an empty string, not "no scale", when their scale
			// register is not valid.
			switch((DataTypes) R.Info.Type) {
				case DataTypes.TShortSwap_SQDPM:
				case DataTypes.TShortSwap2_SQDPM:
					Buf = String.Format("{0}", (short) V);
					break;
				case DataTypes.TShortSwapScaleA_SQDPM:
					if( Regs[(int)RegEnum.ASF_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.ASF_SQDPM].Value[1]) {
							case 0:
							default:
								Buf = String.Format("{0}", (ushort) V);
								break;
							case 0xff:
								Buf = String.Format("{0:F1}", V);
								break;
							case 0xfe:
								Buf = String.Format("{0:F2}", V);
								break;
						}
					} else {
						Buf = "";
					}
					break;
				case DataTypes.TShortSwapScaleD_SQDPM:
					if( Regs[(int)RegEnum.VSF_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.VSF_SQDPM].Value[1]) {
							// Exponents 1 and 2 print V as an unsigned int, since a word
							// multiplied by 10 or 100 can exceed 65535. Exponent 0 and unknown
							// exponents cast to ushort.
							case 1:
							case 2:							// some meters set for 1, some for 2?
								Buf = String.Format("{0}", (uint) V);
								break;
							case 0:
							default:
								Buf = String.Format("{0}", (ushort) V);
								break;
							case 0xff:
								Buf = String.Format("{0:F1}", V);
								break;
						}
					} else {
						Buf = "";
					}
					break;
				case DataTypes.TShortSwapScaleE_SQDPM:
					if( Regs[(int)RegEnum.KSCALE_SQDPM].ValueValid()) {
						// Exponents 1 to 3 print V as an int, while exponent 0 and unknown
						// exponents cast it to short. The fractional exponents 0xff, 0xfe and 0xfd
						// keep one, two and three decimals.
						switch( Regs[(int)RegEnum.KSCALE_SQDPM].Value[1]) {
							case 1:							// some meters set for 1, some for 0?
							case 2:							// some meters set for 1, some for 0?
							case 3:							// some meters set for 1, some for 0?
								Buf = String.Format("{0}", (int) V);
								break;
							case 0:
							default:
								Buf = String.Format("{0}", (short) V);
								break;
							case 0xff:
								Buf = String.Format("{0:F1}", V);
								break;
							case 0xfe:
								Buf = String.Format("{0:F2}", V);
								break;
							case 0xfd:
								Buf = String.Format("{0:F3}", V);
								break;
						}
					} else {
						Buf = "";
					}
					break;
				case DataTypes.TShortSwap_1_SQDPM:
					Buf = String.Format("{0:F1}", V);
					break;
				case DataTypes.TShortSwap2_2_SQDPM:
					Buf = String.Format("{0:F2}", V);
					break;
				case DataTypes.TShortSwap_3_SQDPM:
					Buf = String.Format("{0:F3}", V);
					break;
				case DataTypes.TShortSwap_4_SQDPM:
					Buf = String.Format("{0:F4}", V);
					break;
				// dValue returns the undivided digit total for these types, while Sprintf divides
				// by 1000, so the two outputs differ by that factor.
				case DataTypes.TXXIntSwap_SQDPM:
					Buf = String.Format("{0:F0}", V);
					break;
				case DataTypes.TXXIntSwap2_SQDPM:
					Buf = String.Format("{0:F0}", V);
					break;
				case DataTypes.T4Char_SQDPM:
					// V is read as four packed ASCII bytes, most significant first. This matches
					// dValue, which packs the first two words as word0*65536 + word1: with Scale 1
					// and Offset 0, words 0x4142 and 0x4344 give 0x41424344, which prints as ABCD.
					Buf = Encoding.ASCII.GetString(new byte[] {(byte)((uint)V >> 24), 
						(byte)(((uint)V >> 16) & 0xff), 
						(byte)(((uint)V >> 8) & 0xff), 
						(byte)((uint)V & 0xff)}
						);
					break;
				case DataTypes.TScale_SQDPM:
					switch((short) V) {
						case -3:
							Buf = "0.001";
							break;
						case -2:
							Buf = "0.01";
							break;
						case -1:
							Buf = "0.1";
							break;
						case 0:
						default:
							Buf = "1";
							break;
						case 1:
							Buf = "10";
							break;
						case 2:
							Buf = "100";
							break;
						case 3:
							Buf = "1000";
							break;
						case 4:
							Buf = "10000";
							break;
						case 5:
							Buf = "100000";
							break;
					}
					break;
				case DataTypes.TPowerFactor_SQDPM:
					// A negative V means Lag. This matches dValue, which negates the value when
					// bit 7 of byte 0 is set.
					Buf = String.Format("{0:F3} {1}", V, V < 0 ? "Lag" : "Lead");
					break;
				case DataTypes.T16Char_SQDPM:
					// Only the first four characters can be recovered from V, because dValue packs
					// just two words; "..." marks the remainder.
					Buf = Encoding.ASCII.GetString(new byte[] {(byte)((uint)V >> 24), 
						(byte)(((uint)V >> 16) & 0xff), 
						(byte)(((uint)V >> 8) & 0xff), 
						(byte)((uint)V & 0xff)}
						) + "...";
					break;
				case DataTypes.TOpMode_SQDPM:
					Buf = "";
					// Uses the same labels as Sprintf, read from V as a signed word. The high-byte
					// flag is bit 12 (0x1000) here, the same bit as byte 0's 0x10 there. Word
					// 0x1011 sets bits 0, 4 and 12.
					if (((short)V & 0x1) != 0)
						Buf = Buf + "Alt";
					else 
						Buf = Buf + "CM1"; 
					if (((short)V & 0x2) != 0)
						Buf = Buf + ", + Hrm";
					else 
						Buf = Buf + ", Fund";
					if (((short)V & 0x10) != 0)
						Buf = Buf + ", Setup Dis";
					else 
						Buf = Buf + ", Setup En"; 
					if (((short)V & 0x40) != 0)
						Buf = Buf + ", No Prty";
					else 
						Buf = Buf + ", Even Prty"; 
					if (((short)V & 0x80) != 0)
						Buf = Buf + ", Mod/Jbus";
					else
						Buf = Buf + ", POWERLOGIC"; 
					if (((short)V & 0x1000) != 0)
						Buf = Buf + ", thd";
					else 
						Buf = Buf + ", THD";  
					break;
				case DataTypes.TMethod_SQDPM:
					switch((short)V) {
						case 0:
							Buf = "Absolute";
							break;
						case 1:
							Buf = "Signed";
							break;
						case 2:
							Buf = "In Only";
							break;
						case 3:
							Buf = "Out Only";
							break;
						default:
							Buf = "";
							break;
					}
					break;
				case DataTypes.TIDNUM_SQDPM:
					switch((short)V) {
						// The whole word is compared here, so the high byte must be 1 for a label
						// to appear.
						case 0x1e1:
							Buf = "model 600 power meter";
							break;
						case 0x1e2:
							Buf = "model 620 power meter";
							break;
						default:
							Buf = "";
							break;
					}
					break;
				default:
					base.SprintfdValue( R, V, out Buf);
					break;
			}
		}

		/// <summary>
		/// Returns the register as a number with Scale and Offset applied, except TShortSwap, which
		/// returns the raw unsigned word. Scaled types return 0.0 when their exponent register is
		/// not valid. Any type without a case here is handled by DDI.
		/// </summary>
		public override double dValue(Register R)
		{		// convert from the current register to a double
			switch((DataTypes) R.Info.Type) {
				case DataTypes.TShortSwap_SQDPM:
					return R.ushortValueSwap();
				case DataTypes.TShortSwapScaleA_SQDPM:
					// The exponent choices and formulas are the same as in Sprintf, returned
					// before any text formatting.
					if( Regs[(int)RegEnum.ASF_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.ASF_SQDPM].Value[1]) {
							case 0:
							default:
								return (double) (R.Scale * (R.Offset + R.ushortValueSwap()) + 0.5);			// Adding one to truncate
							case 0xff:
								return (double) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10.0) + 0.5) ;	// Adding one to truncate
							case 0xfe:
								return (double) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/100.0) + 0.5);	// Adding one to truncate
						}
					}
					return 0.0;
				case DataTypes.TShortSwapScaleD_SQDPM:
					if( Regs[(int)RegEnum.VSF_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.VSF_SQDPM].Value[1]) {
							case 2:
								return (double) (R.Scale * (R.Offset + R.ushortValueSwap()*100.0) + 0.5);			// Adding one to truncate
							case 1:
								return (double) (R.Scale * (R.Offset + R.ushortValueSwap()*10.0) + 0.5);			// Adding one to truncate
							case 0:
							default:
								return (double) (R.Scale * (R.Offset + R.ushortValueSwap()) + 0.5);			// Adding one to truncate
							case 0xff:
								return (double) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10.0) + 0.5);	// Adding one to truncate
						}
					}
					return 0.0;
				case DataTypes.TShortSwapScaleE_SQDPM:
					if( Regs[(int)RegEnum.KSCALE_SQDPM].ValueValid()) {
						switch( Regs[(int)RegEnum.KSCALE_SQDPM].Value[1]) {
							case 3:
								return (double) (R.Scale * (R.Offset + R.shortValueSwap()*1000.0) + 0.5);			// Adding one to truncate
							case 2:
								return (double) (R.Scale * (R.Offset + R.shortValueSwap()*100.0) + 0.5);			// Adding one to truncate
							case 1:
								return (double) (R.Scale * (R.Offset + R.shortValueSwap()*10.0) + 0.5);			// Adding one to truncate
							case 0:
							default:
								return (double) (R.Scale * (R.Offset + R.shortValueSwap()) + 0.5);			// Adding one to truncate
							case 0xff:
								return (double) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/10.0) + 0.5);	// Adding one to truncate
							case 0xfe:
								return (double) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/100.0) + 0.5);	// Adding one to truncate
							case 0xfd:
								return (double) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/1000.0) + 0.5);	// Adding one to truncate
						}
					}
					return 0.0;
				// The flag and code types reuse the signed word path so SprintfdValue can recover
				// the bits with (short)V. Word 0x1011 with Scale 1 and Offset 0 gives 4113.5, and
				// the cast to short drops the fraction to 4113.
				case DataTypes.TShortSwap2_SQDPM:
				case DataTypes.TOpMode_SQDPM:
				case DataTypes.TMethod_SQDPM:
				case DataTypes.TIDNUM_SQDPM:
					return (double) (R.Scale * (R.Offset + R.shortValueSwap() + 0.5));			// Adding one to truncate
				case DataTypes.TShortSwap2_2_SQDPM:
					return (double) (R.Scale * (R.Offset + ((float)R.shortValueSwap())/100.0));
				case DataTypes.TShortSwap_1_SQDPM:
					return (double) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10.0) + 0.5);	// Adding one to truncate
				case DataTypes.TShortSwap_3_SQDPM:
					return (double) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/1000.0) + 0.5);	// Adding one to truncate
				case DataTypes.TShortSwap_4_SQDPM:
					return (double) (R.Scale * (R.Offset + ((float)R.ushortValueSwap())/10000.0) + 0.5);	// Adding one to truncate
				case DataTypes.TScale_SQDPM:
					return (double) (R.Scale * (R.Offset + R.shortValueSwap()) + 0.5);			// Adding one to truncate
				case DataTypes.TPowerFactor_SQDPM:
					// The sign comes from bit 7 of byte 0, and the magnitude from the low ten bits
					// in thousandths, as in Sprintf.
					if((R.Value[0] & 0x80) != 0)
						return (double) (R.Scale * (R.Offset + ((float)(short)(((R.Value[0]&0x3)*256)+R.Value[1]))/1000.0 * -1) + 0.5);
					return (double) (R.Scale * (R.Offset + ((float)(short)(((R.Value[0]&0x3)*256)+R.Value[1]))/1000.0) + 0.5);
				case DataTypes.T4Char_SQDPM:
				case DataTypes.T16Char_SQDPM:
					// Packs the first two words into one 32-bit number, which SprintfdValue splits
					// back into characters.
					return (double) (R.Scale * (R.Offset + ((double)R.ushortValueSwap()*65536.0+(double)R.ushortValueSwap(2)) + 0.5));	// Adding one to truncate
				case DataTypes.T3ByteDateTime_SQDPM:
					// Packs the words at byte offsets 0, 2 and 4 as word0 * 2^32 + word1 * 2^16 +
					// word2, keeping all six bytes in order within one number.
					return (double) (R.Scale * (R.Offset + ((double)R.ushortValueSwap()*65536.0+(double)R.ushortValueSwap(2))*65536.0 + (double)R.ushortValueSwap(4)) + 0.5);	// Adding one to truncate
				case DataTypes.TXXIntSwap_SQDPM:
					// Unlike Sprintf, the digit total is not divided by 1000 here.
					return (double) (R.Scale * (R.Offset + (((((((double)(R.ushortValueSwap(6)*10000) + (double)R.ushortValueSwap(4)))*10000) + (double)R.ushortValueSwap(2)))*10000) + (double)R.ushortValueSwap()) + 0.5);	// Adding one to truncate
				case DataTypes.TXXIntSwap2_SQDPM:
					// When bit 7 of byte 6 is set, the magnitude is subtracted from Offset.
					// Otherwise the total is built from the unsigned top word, as for TXXIntSwap.
					if ((R.Value[6] & 0x80) != 0) {
						return (double) (R.Scale * (R.Offset - ((((((double)(Math.Abs(R.shortValueSwap(6))*10000) + (double)R.ushortValueSwap(4)))*10000) + (double)R.ushortValueSwap(2))*10000 + (double)R.ushortValueSwap())) + 0.5);	// Adding one to truncate
					} else {
						return (double) (R.Scale * (R.Offset + (((((((double)(R.ushortValueSwap(6)*10000) + (double)R.ushortValueSwap(4)))*10000) + (double)R.ushortValueSwap(2)))*10000) + (double)R.ushortValueSwap()) + 0.5);	// Adding one to truncate
					}
			}
			return base.dValue( R);
		}

		/// <summary>
		/// Encodes V into the first two bytes of an 8-byte buffer, high byte first, and passes the
		/// buffer to R.Set; the other six bytes stay zero. Every type without its own case,
		/// including the scaled ones, goes through the unsigned default branch.
		/// </summary>
		public override void Setd(Register R, double V)
		{
			byte [] NewVal = new byte[8];	// the registers will actually read as, perhaps, 4 for a short measurement

			switch((DataTypes) R.Info.Type) {
				case DataTypes.TShortSwap_SQDPM:
				default:
					NewVal[0] = (byte) (((ushort)V) / 256);
					NewVal[1] = (byte) (((ushort)V) % 256);
					break;
				case DataTypes.TShortSwap2_SQDPM:
					// Signed encoding: the arithmetic shift keeps the sign in the high byte, so -2
					// gives 0xFF and 0xFE.
					NewVal[0] = (byte) (((short)V) >> 8 );
					NewVal[1] = (byte) (((short)V) % 256);
					break;
				case DataTypes.TShortSwap_4_SQDPM:
					// Stores V in ten-thousandths, matching dValue's division by 10000. For
					// example, 0.5 becomes 5000, stored as bytes 19 and 136 (0x13, 0x88).
					NewVal[0] = (byte) (((short)(V * 10000)) / 256);
					NewVal[1] = (byte) (((short)(V * 10000)) % 256);
					break;
			}
			R.Set(NewVal);
		}

		/// <summary>
		/// Starts a fresh request packet for this device: a 255-byte buffer with a two-byte header,
		/// Len 2, and the device's route. Poll appends addresses from index 2 and replaces byte 0
		/// for writes. A new packet is needed after each send because the sent one comes back to
		/// Receive as P2.
		/// </summary>
		private SYMAXPacket GetPkt( int Address, String Name)
		{
			SYMAXPacket Pkt;
			Pkt = new SYMAXPacket();
			Pkt.Data = new byte[255];
			Pkt.Addr = (byte) Address; 
			Pkt.Response = true;
			Pkt.Name = Name;

			Pkt.Data[0] = 0x04;
			Pkt.Data[1] = 0x01;
			Pkt.Len = 2;
			Pkt.DeviceType = DeviceTypes.PowerMeter;
			Pkt.Route = Route;
			Pkt.Routes = Routes;
			return Pkt;
		}

		/// <summary>
		/// Applies a name, scale and offset to this device's register at once, through a copy of
		/// the shared RegisterInfo so other devices keep the default name. The values are stored
		/// only when the database is in use; otherwise the change lasts only for this object.
		/// </summary>
		public override void SetCustomNaming( ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset) 
		{
			RegisterInfo RegInfo = new RegisterInfo( RegInfos[RegID]);
			RegInfo.Name = Name;
			Regs[ RegID].Info = RegInfo;
			Regs[ RegID].Scale = (float)Scale;
			Regs[ RegID].Offset = (float)Offset;
			if( UseAEM_DB) {
				Registers regs = new Registers();
				regs.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
			}
		}

        /// <summary>
        /// Runs one polling round. It stages an hourly clock write, sends the scale factor reads
        /// first, then all other pending reads in as few packets as the limits allow, then one
        /// packet per pending write. Only Receive clears GetRequest and SetRequest, so any request
        /// not yet answered is built again on the next call.
        /// </summary>
        public override void Poll()
        {
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try {
                SYMAXPacket Pkt = GetPkt((int) Address, Name);

				// Set the time and date every hour
				DateTime T = DateTime.Now;
				// LastTimeSetTick holds the ticks of the last clock write. Once more than an hour
				// has passed, the local time is written into Date_SQDPM's OutValue in the six-byte
				// layout Sprintf reads, and the write loop below sends it.
				DateTime LT = new DateTime(LastTimeSetTick);
				if (LT.AddHours(1) < T) {
					Regs[(int)RegEnum.Date_SQDPM].OutValue[0] = (byte) T.Month;
					Regs[(int)RegEnum.Date_SQDPM].OutValue[1] = (byte) T.Day;
					Regs[(int)RegEnum.Date_SQDPM].OutValue[2] = (byte) (T.Year - 1900);
					Regs[(int)RegEnum.Date_SQDPM].OutValue[3] = (byte) T.Hour;
					Regs[(int)RegEnum.Date_SQDPM].OutValue[4] = (byte) T.Minute;
					Regs[(int)RegEnum.Date_SQDPM].OutValue[5] = (byte) T.Second;
					Regs[(int)RegEnum.Date_SQDPM].SetRequest = true;
					LastTimeSetTick = T.Ticks;
				}

				int i, j;

				// Scale factors go out in their own packet
				int NReads = 0;
				// ASF, VSF and KSCALE are adjacent in RegEnum, so this range covers exactly those
				// three. Their addresses contain no 0x10 byte, so no doubling is needed here. They
				// are requested again in the main loop below if their GetRequest is still set.
				for( i = (int)RegEnum.ASF_SQDPM; i <= (int)RegEnum.KSCALE_SQDPM; i++) {
					if( Regs[i].GetRequest) {
						Pkt.Data[2+NReads*2]   = (byte) (SQDRegPktInfos[ i].RegNum / 256);
						Pkt.Data[3+NReads*2]   = (byte) (SQDRegPktInfos[ i].RegNum % 256);
						NReads++;
						Pkt.Len += 2;
					}
				}
				if( NReads != 0) {
					// OddEven supplies the packet ID. Receive compares byte 2 of the reply with
					// this ID before using the data.
					Pkt.ID = ((SYMAXProtocol)S).OddEven;
					((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
					Pkt = GetPkt((int) Address, Name);
				}

				NReads = 0;
				int Handling = 0;
				// Stops before Comm and CommF. Word j of register i is requested at RegNum + j*2,
				// as two address bytes, high byte first.
				for( i = 0; i < NumRegs - 2; i++) {
					if( Regs[i].GetRequest) {
						for( j = 0; j < SQDRegPktInfos[ i].Type; j++) {
							Pkt.Data[2+NReads*2+Handling] = (byte) ((SQDRegPktInfos[i].RegNum + j*2) / 256);
							// A byte equal to 0x10 is sent twice. Handling counts the extra bytes,
							// so Len and all later offsets shift by one; 0x1038, for example, goes
							// out as 0x10 0x10 0x38. Receive skips the same extra byte when it
							// reads the addresses back.
							if( Pkt.Data[2+NReads*2+Handling] == 0x10) {
								Pkt.Data[2+NReads*2+Handling+1] = 0x10;
								Handling++;
								Pkt.Len++;
							}
							Pkt.Data[3+NReads*2+Handling] = (byte) ((SQDRegPktInfos[i].RegNum + j*2) % 256);
							if( Pkt.Data[3+NReads*2+Handling] == 0x10) {
								Pkt.Data[3+NReads*2+Handling+1] = 0x10;
								Handling++;
								Pkt.Len++;
							}
							NReads++;
							Pkt.Len += 2;
							// Flushes the packet at 128 addresses or once Len passes 250. Len is
							// at most 250 before a word is added and a word needs at most four
							// bytes, so the highest index written is 253, inside the 255-byte
							// buffer.
							if(( NReads >= 128) || ( Pkt.Len > 250)) {
								Pkt.ID = ((SYMAXProtocol)S).OddEven;
								((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
								Pkt = GetPkt((int) Address, Name);
								NReads = 0;
								Handling = 0;
							}
						}
					}
				}
				if( NReads != 0) {
					Pkt.ID = ((SYMAXProtocol)S).OddEven;
					((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
					Pkt = GetPkt((int) Address, Name);
				}
				// Each pending write goes in its own packet: byte 0 becomes 0x02, followed by the
				// address and the register's Size bytes of OutValue, each 0x10 doubled, then two
				// 0xff bytes. A Size 2 register with no doubling gives Len 6 + 0 + 2 = 8.
				for( i = 0; i < NumRegs - 2; i++) {
					// SetRequest stays set until Receive handles reply code 128 for this address,
					// so the write is sent again on every poll until then.
					if( Regs[i].SetRequest) {
						Handling = 0;
						Pkt.Data[0] = 0x02;
						Pkt.Data[2+Handling] = (byte) (SQDRegPktInfos[ i].RegNum / 256);
						if( Pkt.Data[2+Handling] == 0x10) {
							Pkt.Data[2+Handling+1] = 0x10;
							Handling++;
						}
						Pkt.Data[3+Handling] = (byte) (SQDRegPktInfos[ i].RegNum % 256);
						if( Pkt.Data[3+Handling] == 0x10) {
							Pkt.Data[3+Handling+1] = 0x10;
							Handling++;
						}
						for( j = 0; j < Regs[i].Info.Size; j++) {
							Pkt.Data[4+j+Handling] = Regs[i].OutValue[j];
							if( Pkt.Data[4+j+Handling] == 0x10) {
								Pkt.Data[4+j+Handling+1] = 0x10;
								Handling++;
							}
						}
						Pkt.Data[4+Handling+Regs[i].Info.Size] = 0xff;
						Pkt.Data[5+Handling+Regs[i].Info.Size] = 0xff;
						Pkt.Len = (byte) (6+Handling+Regs[i].Info.Size);
						Pkt.ID = ((SYMAXProtocol)S).OddEven;
						((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
						Pkt = GetPkt((int) Address, Name);
					}
				}
            }
            catch(Exception Ex)
            {
                // Errors are logged at DEBUG level only, and the rest of the round is dropped.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDISQDPM.Poll " + Ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Called through LCB with the raw reply and, as P2, the packet Poll sent. After base
        /// handling it answers the meter, checks the reply ID, finds and unescapes the payload,
        /// then uses the addresses in the sent packet to place each returned word into its
        /// register.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
			LogWriteEntry(LogLevel.DEBUG, 
				"DDISQDPM: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, 
				EventLogEntryType.Information);
			base.Receive(Pkt, Err, P1, P2, Frm);
			// When Failed is set after the base handling, the reply is not processed.
			if( Failed)
				return;

			int i;
			SYMAXPacket OutPkt = (SYMAXPacket) P2 ;
			SYMAXPacket InPkt;
			// The answer to the meter goes out directly through P.Send, not through SendPacket,
			// with Response false and a fixed four-byte length.
			InPkt = new SYMAXPacket();
			InPkt.Data = new byte[260];
			InPkt.Addr = (byte) Address; 
			InPkt.Response = false;
			InPkt.Name = Name;

			InPkt.Data[0] = 0x10;
			InPkt.Data[1] = (byte) (35 - LastID);
			InPkt.Data[2] = 0xfe;
			InPkt.Data[3] = 0xfe;
			InPkt.Len = 4;
			// A reply whose ID at byte 2 differs from the one Poll sent is not processed. The
			// meter is answered with 35 - LastID, so that IDs 17 and 18 swap, and LastID flips to
			// that value.
			if( Pkt.Data[2] != OutPkt.ID) {
				InPkt.ID = ((SYMAXProtocol)S).OddEven;
				P.Send( InPkt.Data, InPkt.Len, RcvState.eRx);
				LastID = (byte) (35 - LastID);
				return;
			}
			// On a match, the reply's ID is echoed back and kept for the next exchange.
			LastID = Pkt.Data[2];
			InPkt.Data[1] = LastID;
			P.Send( InPkt.Data, InPkt.Len, RcvState.eRx);

			// Find the data for this transaction (follows DLE STX)
			int RealAnswer = 7;
			ushort State = 0;
			// State 1 means the previous byte was 0x10. A following 0x02 sets RealAnswer just past
			// it, while 0x11 or 0x12 ends the search and leaves RealAnswer at 7, as does scanning
			// 281 bytes without a match. Setting k to 999 is what ends the loop.
			for( uint k = 0; k < 281; k++) {
				switch( State) {
					case 0:
						if( Pkt.Data[k] == 0x10)
							State = 1;
						break;
					case 1:
						if( Pkt.Data[k] == 0x02) {
							RealAnswer = (int) k + 1;
							k = 999;
						} else if( Pkt.Data[k] == 0x11) {
							k = 999;
						} else if( Pkt.Data[k] == 0x12) {
							k = 999;
						} else {
							State = 0;
						}
						break;
				}
			}

			int Pos = RealAnswer;
			// From the payload start up to a 0x10 0x03 pair, or index 265, each doubled 0x10 is
			// collapsed by DDI.memcpy, which moves the bytes from Pos+1 onward down to Pos. This
			// makes the word offsets used below match the unescaped data.
			while( (Pkt.Data[Pos] != 0x10 || Pkt.Data[Pos+1] != 0x03) && Pos < 265) {
				if( Pkt.Data[Pos] == 0x10 && Pkt.Data[Pos+1] == 0x10)
					DDI.memcpy( ref Pkt.Data, Pos, Pkt.Data, Pos+1, 266 - Pos);
				Pos++;
			}

			int Handling = 0;
			// The byte at the payload start is a reply code. Code 128 is handled as a write
			// acknowledgement, which clears SetRequest, and code 138 as read data; other codes are
			// ignored.
			switch( Pkt.Data[RealAnswer]) {
				case 128:
					ushort Register;
					// Rebuilds the written address from the sent packet, skipping the extra byte
					// when its high byte was 0x10, then clears SetRequest on every register that
					// starts at that address.
					Register = (ushort) (OutPkt.Data[2+Handling]*256);
					if( OutPkt.Data[2+Handling] == 0x10) {
						Handling++;
					}
					Register += (ushort) (OutPkt.Data[3+Handling]);
				
					for( i = 0; i < NumRegs - 2; i++) {
						if( SQDRegPktInfos[i].RegNum == Register) {
							Regs[i].SetRequest = false;
						}
					}
					break;
				case 138:				// all this stuff here assumes that the data is in ushort order, and in the proper order.
					// Walks the addresses in the sent packet in order; the word for the j-th
					// address is at RealAnswer + 2 + j*2 in the reply. Handling skips the doubled
					// bytes of the sent packet so each address is rebuilt correctly.
					for( int j = 0; (2+j*2+Handling) < OutPkt.Len; j++) {
						Register = (ushort) (OutPkt.Data[2+j*2+Handling] * 256);
						if( OutPkt.Data[2+j*2+Handling] == 0x10) {
							Handling++;
						}
						Register += (ushort) (OutPkt.Data[3+j*2+Handling]);
						if( OutPkt.Data[3+j*2+Handling] == 0x10) {
							Handling++;
						}
						for( i = 0; i < NumRegs - 2; i++) {
							// A word is stored when its address falls in the register's range
							// [RegNum, RegNum + Type*2) and its byte offset plus one is below
							// Size. For kWh_SQDPM (0x0ca8, 4 words, 8 bytes), addresses 0x0ca8 to
							// 0x0cae land at offsets 0, 2, 4 and 6.
							if( SQDRegPktInfos[i].RegNum <= Register &&
								(SQDRegPktInfos[i].RegNum + SQDRegPktInfos[i].Type*2) > Register &&
								(Register - SQDRegPktInfos[i].RegNum + 1) < Regs[i].Info.Size) {
								Regs[i].ValueSetUShort( Register - SQDRegPktInfos[i].RegNum, DDI.UShort( Pkt.Data, (RealAnswer + 2 + j*2)));
								// The last word completes the register: 0x0cae for kWh_SQDPM, or
								// RegNum itself for one-word registers. Only then is GetRequest
								// cleared, the value marked set and the callbacks run, so a partly
								// received multi-word value triggers no callbacks here.
								if( SQDRegPktInfos[i].RegNum + (SQDRegPktInfos[i].Type-1)*2 == Register)
								{
									Regs[i].GetRequest = false;
									Regs[i].ValueSet = true;
									Regs[i].DoCallBacks();
								}
							}
						}
					}
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Seeds the protocol, connectivity, port table, connection type, device type and device
		/// connection rows for this device type, then writes a fresh set of register rows built
		/// from RegInfos. It returns status text rather than throwing: a register count on success,
		/// otherwise the error message.
		/// </summary>
		public static string DBRegAdd()
		{
			try {

				SqlConnection conSEA = DDI.GetAEM_DB_Static();
				if (conSEA == null)
					return "Error opening database";

				int DevType = (int)DeviceTypes.PowerMeter;
				int i;

				// RegInfos must be built before the loop below reads names and categories from it,
				// because this static method can run without any device instance.
				InitStaticRegInfo();
				conSEA.Open();
				try {
					SqlCommand cmdSEA = new SqlCommand();
					cmdSEA.Connection = conSEA;

					// Each seed insert has its own try with an empty catch, so an insert that
					// fails does not stop the ones after it.
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (5, 'SYMAX');";
						cmdSEA.ExecuteNonQuery();
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
						cmdSEA.ExecuteNonQuery();
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
						cmdSEA.ExecuteNonQuery();
					}
					catch {
					}

					try {
						cmdSEA.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
						cmdSEA.ExecuteNonQuery(); 
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
						cmdSEA.ExecuteNonQuery(); 
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (8, 5, 1, 1);";
						cmdSEA.ExecuteNonQuery(); 
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (9, 5, 2, 2);";
						cmdSEA.ExecuteNonQuery(); 
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (" + DevType + ", 'Power Meter', 18014398509482500);";
						cmdSEA.ExecuteNonQuery();
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" + DevType + ", " + 8 + ");";
						cmdSEA.ExecuteNonQuery();
					}
					catch {
					}
					try {
						cmdSEA.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" + DevType + ", 9);";
						cmdSEA.ExecuteNonQuery();
					}
					catch {
					}

					// Existing register rows for this device type are deleted first, so a rerun
					// leaves exactly one row per register.
					cmdSEA.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevType + ";";
					cmdSEA.ExecuteNonQuery();

					for( i = 0; i < (int)RegEnum.NumRegs; i++) {
						// Numeric parts are concatenated into the SQL text, while the name and DDE
						// name go in as parameters. DataTypeID is always 8, the value DBRegCheck
						// expects. The parameters are cleared on each pass because the same
						// command object is reused.
						cmdSEA.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" + 
							DevType + ", " +
							i + ", @Name, " + 
							DevMgr.RegCat2AEMCat( (int) RegInfos[i].Category) + ", @DDEName, 8, " +
							(int) RegInfos[i].RegType + ");";
						cmdSEA.Parameters.Clear();
						cmdSEA.Parameters.AddWithValue("@Name", RegInfos[i].Name ?? "");
						cmdSEA.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName ?? "");
						cmdSEA.ExecuteNonQuery();
					}		
					
					conSEA.Close();
					return (int)RegEnum.NumRegs + " registers OK";
				}
				catch(Exception Ex)
				{
					conSEA.Close();
					return Ex.Message;
				}
			}
			catch(Exception Ex)
			{
				// The outer catch covers failures from getting the connection or from
				// InitStaticRegInfo before the connection is opened.
				return Ex.Message;
			}
		}

		/// <summary>
		/// Compares database register rows in RegisterID order against RegInfos. It reports the
		/// first mismatch or missing row. Errors inside the inner block are returned as their
		/// message.
		/// </summary>
		public static string DBRegCheck()
		{

			try {

				SqlConnection conSEA = DDI.GetAEM_DB_Static();
				if (conSEA == null)
					return "Error opening database";

				int DevType = (int)DeviceTypes.PowerMeter;
				int i;

				// RegInfos must be built so the comparisons below have values even when no device
				// instance exists.
				InitStaticRegInfo();
				conSEA.Open();
				try {
					SqlCommand cmdSEA = new SqlCommand();
					cmdSEA.Connection = conSEA;

					cmdSEA.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters "+
						"WHERE DevTypeID = " + DevType + " ORDER BY RegisterID";
					SqlDataReader dataReader = cmdSEA.ExecuteReader();
					for( i = 0; i < (int)RegEnum.NumRegs; i++) {
						if( dataReader.Read())
						{
							int D = dataReader.GetInt32( 0);
							int R = dataReader.GetInt32( 1);
							String A = dataReader.GetString( 2);
							int B = dataReader.GetInt32( 3);
							String C = dataReader.GetString( 4);
							int E = dataReader.GetInt32( 5);
							int F = dataReader.GetInt32( 6);
							// Every column must match: device type, RegisterID equal to the loop
							// index, register type, name, mapped category, DDE name, and
							// DataTypeID 8 as written by DBRegAdd. Rows after the last register
							// index are never read.
							if(( D == DevType) && ( R == i) && (F == (int) RegInfos[i].RegType) && ( A == RegInfos[i].Name) &&
								( B == DevMgr.RegCat2AEMCat((int) RegInfos[i].Category))  && ( C == RegInfos[i].DDEName) && ( E == 8)) {
								continue;
							} else {
								conSEA.Close();
								return "Register mismatch at RegID = " + i;
							}
						}
						else
						{
							conSEA.Close();
							return "Ran out of database registry entries at RegID = " + i;
						}
					}		
					
				}
				catch(Exception Ex)
				{
					conSEA.Close();
					return Ex.Message;
				}
				// Reached only when all NumRegs rows matched in order.
				conSEA.Close();
				return (int)RegEnum.NumRegs + " registers OK";
			}
			catch(Exception Ex)
			{
				return Ex.Message;
			}
		}
    }
}
