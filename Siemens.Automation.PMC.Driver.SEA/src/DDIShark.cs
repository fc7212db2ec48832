/*
 * Drives a Shark 100 meter over Modbus. Two static tables, built once and shared by every
 * instance, describe each logical register. The first holds its name, DDE name, byte size, display
 * type and category. The second holds its one-based Modbus address, read and write function and
 * extra word count. Each instance wraps these in its own Register objects, optionally renamed and
 * scaled from the database, and flags an initial set of reads. Poll batches pending get and set
 * flags into read and preset packets, and wraps settings writes in a password, checksum and
 * terminate sequence. Receive copies reply words back and drives the checksum step.
 */
using System;
using System.Text;
using System.Diagnostics;

using System.Messaging;

using System.Runtime.InteropServices;

using Siemens.Automation.PMC.Comm;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// The class is marked serializable, but RegInfos and MBRegInfos are static fields, so they are
    /// never part of an instance's serialized state and are rebuilt by the first constructor call
    /// in a process.
    /// </summary>
    [Serializable]
	public class DDIShark : DDI
	{
        /// <summary>
        /// Display and decode codes stored in RegisterInfo.Type. Sprintf, SprintfdValue and dValue
        /// switch on these numbers, so renumbering an entry changes how every register declared
        /// with it is printed and converted. InitStaticRegInfo writes the codes into the shared
        /// table as plain ushort values.
        /// </summary>
        enum DataTypes : ushort
		{
			Char	= 0,
			UChar	= 1,
			Short	= 2,
			UShort	= 3,
			Int		= 4,
			UInt	= 5,
			String	= 6,
			UString = 7,
			/// <summary>
			/// Used by the Comm register, together with the two named states attached to it in
			/// InitStaticRegInfo; no case in this class handles it, so it reaches the base DDI
			/// formatting.
			/// </summary>
			TDiscrete = 8,
			/// <summary>
			/// Used by the CommF register, which carries the same two states as Comm.
			/// </summary>
			TFilter = 9,
			Float	= 10,
			Double	= 11,
			TBitField = 12,
			TimeType = 13,
			Other	= 14,
			/// <summary>
			/// Codes from here up to 47 have cases in this class; every code below 15 falls through
			/// to the base DDI methods.
			/// </summary>
			TMB_Float_Shark	= 15,
			TMB_UInt16_Shark	= 16,
			TMB_UInt32_Shark	= 17,
			TMB_Int16_Shark	= 18,
			TMB_Int32_Shark	= 19,
			TMB_ASCII_Shark	= 20,
			TMB_MType_Shark	= 21,
			TMB_MStat_Shark	= 22,
			TMB_LStat_Shark	= 23,
			TMB_TSince_Shark	= 24,
			TMB_CTm_Shark		= 25,
			TMB_CTd_Shark		= 26,
			TMB_PTm_Shark		= 27,
			TMB_PTh_Shark		= 28,
			TMB_DmdInt_Shark	= 29,
			TMB_DmdType_Shark	= 30,
			TMB_DmdSubInt_Shark	= 31,
			TMB_PEFmt1_Shark	= 32,
			TMB_PEFmt2_Shark	= 33,
			TMB_PEFmt3_Shark	= 34,
			TMB_PEFmt4_Shark	= 35,
			TMB_OpMode_Shark	= 36,
			TMB_UserFlags_Shark	= 37,
			TMB_COMDelay_Shark	= 38,
			TMB_COMProt_Shark	= 39,
			TMB_COMBaud_Shark	= 40,
			TMB_10thPercent_Shark	= 41,
			TMB_SecVLN_Shark	= 42,
			TMB_SecA_Shark	= 43,
			TMB_SecPwr_Shark	= 44,
			TMB_SecPF_Shark		= 45,
			TMB_SecFreq_Shark	= 46,
			TMB_SecVLL_Shark	= 47
		};

		// Holds basic information about a list of registers
		public class RegInfoModbus
		{
			/// <summary>
			/// One-based address. Poll sends RegNum - 1 as the packet start and Receive adds 1
			/// back, so Name at 1 goes out as start address 0.
			/// </summary>
			public UInt16 RegNum;	// Modbus register number
			/// <summary>
			/// Poll batches only registers whose ReadFn is 3 (holding registers) or 4 (input
			/// registers); a register with any other value is never read by Poll.
			/// </summary>
			public Byte ReadFn;		// Modbus read function 
			/// <summary>
			/// Poll writes a register only when WriteFn equals the preset-multiple-registers
			/// function; every Modbus-backed entry in the table uses 0x10.
			/// </summary>
			public Byte WriteFn;	//  write function 
			/// <summary>
			/// Example: a float at RegNum 1000 with Type 1 occupies words 1000 and 1001, and a
			/// 16-byte string with Type 7 occupies eight words. A value of -1 makes the j &lt;=
			/// Type loops in Poll run zero times.
			/// </summary>
			public int Type;		// number of additional Modbus registers used by this register
            /// <summary>
            /// T arrives as a short and is widened into the int field, so the -1 used for the two
            /// communications entries is kept as -1.
            /// </summary>
            public RegInfoModbus(UInt16 RN, Byte R, Byte W, short T) {
				RegNum		= RN;
				ReadFn		= R;
				WriteFn		= W;
				Type		= T;
			}
		}

        // Holds a list of register info.  As the number of registers grows, we should optimize this for quick access.
        public class MBRegInfoList
        {
            /// <summary>
            /// Backing array sized once by the constructor; each slot stays null until
            /// InitMBRegInfo assigns it.
            /// </summary>
            private RegInfoModbus[] MBRegInfos;
            /// <summary>
            /// Fixed capacity used only by the setter's bounds check; the array never grows.
            /// </summary>
            private Int32 Length;
            public RegInfoModbus this[Int32 index]
            {
                // Reads go straight to the array, so a bad index raises the runtime's own
                // exception and an unassigned slot returns null.
                get { return MBRegInfos[index]; }
                set
                {
                    // Writes are checked against Length first and raise an exception naming the
                    // bad index and the size; the valid range is 0 to Length - 1.
                    if (index < 0 || index >= Length)
                        throw new IndexOutOfRangeException("Attempt to add a MBRegisterInfo past the end of the list, at index " + index + " when list size is only " + Length);
                    else
                        MBRegInfos[index] = value;
                }
            }
            /// <summary>
            /// Allocates every slot at once. InitMBRegInfo passes RegEnum.NumRegs, so each enum
            /// index has a slot.
            /// </summary>
            public MBRegInfoList(Int32 Length)
            {
                MBRegInfos = new RegInfoModbus[Length];
                this.Length = Length;
            }
        }

		// Holds basic information about a list of registers
		static RegInfoList		RegInfos;

		// Holds Modbus specific information about a list of registers
		static MBRegInfoList	MBRegInfos;

        // Password used for programmable settings updates
        public ushort PW;
        /// <summary>
        /// ConfigRead sets this field. It is false, with PW reset to 5555, when the database PW
        /// column is NULL, and true when a value is stored. ConfigWrite uses it to choose between
        /// storing PW and writing NULL. Poll sends PW in the settings-update write whether or not
        /// this flag is set.
        /// </summary>
        public bool PWEn;

        // Programmable settings update in progress
        private bool ProgSetUpdate;
        /// <summary>
        /// Receive stamps this time when it writes the checksum back to the meter during a settings
        /// update. Poll waits until more than five seconds have passed since then before it sends
        /// the terminate write.
        /// </summary>
        private DateTime ProgSetUpdate_CSMWriteTime;

		// Register enumeration
		public enum RegEnum : Int32
		{
			/// <summary>
			/// Each value is the index shared by RegInfos, MBRegInfos and Regs, counted from 0 in
			/// declaration order. Inserting or moving an entry shifts every later index. That
			/// includes the literal 123 that Poll uses for CalcProgChecksum_Shark and the
			/// RegisterID rows that DBRegAdd stores.
			/// </summary>
			VPhA_Shark = 0,
			VPhB_Shark,
			VPhC_Shark,
			VPhAB_Shark,
			VPhBC_Shark,
			VPhCA_Shark,
			APhA_Shark,
			APhB_Shark,
			APhC_Shark,
			ANeu_Shark,
			Freq_Shark,
			PF_Shark,
			kW_Shark,
			kvar_Shark,
			kVA_Shark,
			kWPosDmd_Shark,
			kvarPosDmd_Shark,
			kWNegDmd_Shark,
			kvarNegDmd_Shark,
			kVADmd_Shark,
			PFPosDmd_Shark,
			PFNegDmd_Shark,
			kWhDel_Shark,
			kWhRec_Shark,
			kWhNet_Shark,
			kWhTot_Shark,
			kvarhPos_Shark,
			kvarhNeg_Shark,
			kvarhNet_Shark,
			kvarhTot_Shark,
			kVAhTot_Shark,
			APhADmd_Shark,
			APhBDmd_Shark,
			APhCDmd_Shark,
			VPhABAngle_Shark,
			VPhBCAngle_Shark,
			VPhCAAngle_Shark,
			APhAAngle_Shark,
			APhBAngle_Shark,
			APhCAngle_Shark,
			V1THD_Shark,
			V2THD_Shark,
			V3THD_Shark,
			I1THD_Shark,
			I2THD_Shark,
			I3THD_Shark,
			I1Harm0_Shark,
			I1Harm1_Shark,
			I1Harm2_Shark,
			I1Harm3_Shark,
			I1Harm4_Shark,
			I1Harm5_Shark,
			I1Harm6_Shark,
			I1Harm7_Shark,
			V1Harm0_Shark,
			V1Harm1_Shark,
			V1Harm2_Shark,
			V1Harm3_Shark,
			I2Harm0_Shark,
			I2Harm1_Shark,
			I2Harm2_Shark,
			I2Harm3_Shark,
			I2Harm4_Shark,
			I2Harm5_Shark,
			I2Harm6_Shark,
			I2Harm7_Shark,
			V2Harm0_Shark,
			V2Harm1_Shark,
			V2Harm2_Shark,
			V2Harm3_Shark,
			I3Harm0_Shark,
			I3Harm1_Shark,
			I3Harm2_Shark,
			I3Harm3_Shark,
			I3Harm4_Shark,
			I3Harm5_Shark,
			I3Harm6_Shark,
			I3Harm7_Shark,
			V3Harm0_Shark,
			V3Harm1_Shark,
			V3Harm2_Shark,
			V3Harm3_Shark,
			MinVPhA_Shark,
			MinVPhB_Shark,
			MinVPhC_Shark,
			MinVPhAB_Shark,
			MinVPhBC_Shark,
			MinVPhCA_Shark,
			MinAPhADmd_Shark,
			MinAPhBDmd_Shark,
			MinAPhCDmd_Shark,
			MinkWPosDmd_Shark,
			MinkvarPosDmd_Shark,
			MinkWNegDmd_Shark,
			MinkvarNegDmd_Shark,
			MinkVADmd_Shark,
			MinPFPosDmd_Shark,
			MinPFNegDmd_Shark,
			MinFreq_Shark,
			MaxVPhA_Shark,
			MaxVPhB_Shark,
			MaxVPhC_Shark,
			MaxVPhAB_Shark,
			MaxVPhBC_Shark,
			MaxVPhCA_Shark,
			MaxAPhADmd_Shark,
			MaxAPhBDmd_Shark,
			MaxAPhCDmd_Shark,
			MaxkWPosDmd_Shark,
			MaxkvarPosDmd_Shark,
			MaxkWNegDmd_Shark,
			MaxkvarNegDmd_Shark,
			MaxkVADmd_Shark,
			MaxPFPosDmd_Shark,
			MaxPFNegDmd_Shark,
			MaxFreq_Shark,
			MeterStatus_Shark,
			LimitsStatus_Shark,
			TimeSinceReset_Shark,
			ResetMinMax_Shark,
			ResetEnergy_Shark,
			InitProgUpdate_Shark,
			TermProgUpdate_Shark,
			/// <summary>
			/// Index 123; Poll refers to this register by that literal number as well as by name.
			/// </summary>
			CalcProgChecksum_Shark,
			ProgChecksum_Shark,
			WritePW_Shark,
			InitFirmwareProg_Shark,
			Restart_Shark,
			Secure_Shark,
			/// <summary>
			/// ReadConfig requests every register from here through Limit8_InLow_Shark, indices 129
			/// to 193, so an entry added inside that span joins the configuration read.
			/// </summary>
			CTMult_Shark,
			CTDen_Shark,
			CTNum_Shark,
			PTNum_Shark,
			PTDen_Shark,
			PTMult_Shark,
			PTMode_Shark,
			DmdInt_Shark,
			DmdType_Shark,
			DmdSubInt_Shark,
			PwrScale_Shark,
			EnergyDigits_Shark,
			EnergyScale_Shark,
			EnergyDigDec_Shark,
			OpModeScrn_Shark,
			Flags_Shark,
			FullScaleA_Shark,
			Designation_Shark,
			COM1Delay_Shark,
			COM1Prot_Shark,
			COM1Baud_Shark,
			COM2Delay_Shark,
			COM2Prot_Shark,
			COM2Baud_Shark,
			COM2Addr_Shark,
			Limit1_ID_Shark,
			Limit1_OutHigh_Shark,
			Limit1_InHigh_Shark,
			Limit1_OutLow_Shark,
			Limit1_InLow_Shark,
			Limit2_ID_Shark,
			Limit2_OutHigh_Shark,
			Limit2_InHigh_Shark,
			Limit2_OutLow_Shark,
			Limit2_InLow_Shark,
			Limit3_ID_Shark,
			Limit3_OutHigh_Shark,
			Limit3_InHigh_Shark,
			Limit3_OutLow_Shark,
			Limit3_InLow_Shark,
			Limit4_ID_Shark,
			Limit4_OutHigh_Shark,
			Limit4_InHigh_Shark,
			Limit4_OutLow_Shark,
			Limit4_InLow_Shark,
			Limit5_ID_Shark,
			Limit5_OutHigh_Shark,
			Limit5_InHigh_Shark,
			Limit5_OutLow_Shark,
			Limit5_InLow_Shark,
			Limit6_ID_Shark,
			Limit6_OutHigh_Shark,
			Limit6_InHigh_Shark,
			Limit6_OutLow_Shark,
			Limit6_InLow_Shark,
			Limit7_ID_Shark,
			Limit7_OutHigh_Shark,
			Limit7_InHigh_Shark,
			Limit7_OutLow_Shark,
			Limit7_InLow_Shark,
			Limit8_ID_Shark,
			Limit8_OutHigh_Shark,
			Limit8_InHigh_Shark,
			Limit8_OutLow_Shark,
			Limit8_InLow_Shark,
			SecSanity_Shark,
			SecVoltsA_Shark,
			SecVoltsB_Shark,
			SecVoltsC_Shark,
			SecAmpsA_Shark,
			SecAmpsB_Shark,
			SecAmpsC_Shark,
			Seckw_Shark,
			Seckvar_Shark,
			SeckVA_Shark,
			SecPF_Shark,
			SecFreq_Shark,
			SecVoltsAB_Shark,
			SecVoltsBC_Shark,
			SecVoltsCA_Shark,
			SecCTNum_Shark,
			SecCTMult_Shark,
			SecCTDen_Shark,
			SecPTNum_Shark,
			SecPTMult_Shark,
			SecPTDen_Shark,
			SeckWhPos_Shark,
			SeckWhNeg_Shark,
			SeckvarhPos_Shark,
			SeckvarhNeg_Shark,
			SeckVAh_Shark,
			SecAmpsN_Shark,
			SecResetEnergy_Shark,
			Name_Shark,
			SerialNum_Shark,
			DevType_Shark,
			FirmwareVer_Shark,
			MapVer_Shark,
			Config_Shark,
			ASICVer_Shark,
			GEPartNum_Shark,
			/// <summary>
			/// Index 230. Comm and CommF have no Modbus address (RegNum 0, Type -1) and must stay
			/// last before NumRegs, because Poll and Receive scan only up to NumRegs - 2 and so
			/// never touch them.
			/// </summary>
			Comm,
			CommF, 
			/// <summary>
			/// Count of entries, 232 with the list above. It sizes every per-register table and
			/// bounds the loops in DBRegAdd and DBRegCheck.
			/// </summary>
			NumRegs	// Must be last
		};

        /// <summary>
        /// Fills a shared RegInfos slot only while it is still null, so the first call for an index
        /// wins. Later calls from other constructors or from the database helpers leave that slot
        /// as it is. R is a RegEnum index and must be below NumRegs.
        /// </summary>
        static void InitStaticReg(String Name, String DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            if (RegInfos[R] == null) {
                RegisterInfo RegInfo = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RegInfo;
            }
        }

        /// <summary>
        /// Same first-call-wins rule, adding an explicit RegTypes value; the table uses this
        /// overload for the ASCII string registers and the two communications status registers.
        /// </summary>
        static void InitStaticReg(String Name, String DDEName, int R, ushort Size, ushort Type, RegCategories Cat, RegTypes RT)
        {
            if (RegInfos[R] == null) {
                RegisterInfo RegInfo = new RegisterInfo(Name, DDEName, Size, Type, Cat, RT);
                RegInfos[R] = RegInfo;
            }
        }


		/// <summary>
		/// Creates this instance's Register over the shared RegisterInfo for index R and records R
		/// as its RegID. It replaces any register already held in Regs[R].
		/// </summary>
		void InitReg(int R)
		{
			Register Reg = new Register(RegInfos[R], this);
			Regs[R] = Reg;
            Reg.RegID = R;
		}

        // Initializes the static portion of the register info, should only be run once
        // This allows for faster device add time or majorly memory use saving by having a
        // ton of devices with the same register info
        static void InitStaticRegInfo()
        {
            // Num is 232; it sizes the table and bounds the completeness check at the end of this
            // method.
            int Num = (int)RegEnum.NumRegs;
            try
            {

                // This null check makes the table one per process. The first caller allocates it,
                // and every later caller reuses it, whether that is a device constructor, DBRegAdd
                // or DBRegCheck.
                if (RegInfos == null)
                {
                    RegInfos = new RegInfoList(Num);
                }
                //R, Name, DDEName, Size, Type (format used to print it)
                InitStaticReg("Volts Phase A", "VPhA", (int)RegEnum.VPhA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                // Size is in bytes and matches the word count in InitMBRegInfo. Floats span two
                // words for 4 bytes, most single-word values use 2 bytes, and the 16-byte strings
                // span eight words.
                InitStaticReg("Volts Phase B", "VPhB", (int)RegEnum.VPhB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C", "VPhC", (int)RegEnum.VPhC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase AB", "VPhAB", (int)RegEnum.VPhAB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase BC", "VPhBC", (int)RegEnum.VPhBC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase CA", "VPhCA", (int)RegEnum.VPhCA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase A", "APhA", (int)RegEnum.APhA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B", "APhB", (int)RegEnum.APhB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C", "APhC", (int)RegEnum.APhC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Neutral", "ANeu", (int)RegEnum.ANeu_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Frequency", "Freq", (int)RegEnum.Freq_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Power Factor", "PF", (int)RegEnum.PF_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Watts", "W", (int)RegEnum.kW_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("var", "var", (int)RegEnum.kvar_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("VA", "VA", (int)RegEnum.kVA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Positive Watt Demand", "kWPosDmd", (int)RegEnum.kWPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Positive var Demand", "kvarPosDmd", (int)RegEnum.kvarPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Negative Watt Demand", "kWNegDmd", (int)RegEnum.kWNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Negative var Demand", "kvarNegDmd", (int)RegEnum.kvarNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("VA Demand", "VADmd", (int)RegEnum.kVADmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Positive PF Demand", "PFPosDmd", (int)RegEnum.PFPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Negative PF Demand", "PFNegDmd", (int)RegEnum.PFNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                // The energy accumulators use the signed 32-bit type, so Sprintf and dValue read
                // them through intValueSwap rather than as floats.
                InitStaticReg("Wh Delivered", "kWhDel", (int)RegEnum.kWhDel_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Wh Received", "kWhRec", (int)RegEnum.kWhRec_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Wh Net", "kWhNet", (int)RegEnum.kWhNet_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Wh Total", "kWhTot", (int)RegEnum.kWhTot_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("varh Positive", "kvarhPos", (int)RegEnum.kvarhPos_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("varh Negative", "kvarhNeg", (int)RegEnum.kvarhNeg_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("varh Net", "kvarhNet", (int)RegEnum.kvarhNet_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("varh Total", "kvarhTot", (int)RegEnum.kvarhTot_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("VAh Total", "VAhTot", (int)RegEnum.kVAhTot_Shark, 4, (ushort)DataTypes.TMB_Int32_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase A Demand", "APhADmd", (int)RegEnum.APhADmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B Demand", "APhBDmd", (int)RegEnum.APhBDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C Demand", "APhCDmd", (int)RegEnum.APhCDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_REALTIME);
                // Angles, THD and harmonics are single-word unsigned values. Sprintf prints them
                // as the raw integer plus Offset, times Scale, truncated to UInt16.
                InitStaticReg("Volts Phase AB Angle", "VPhABAng", (int)RegEnum.VPhABAngle_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase BC Angle", "VPhBCAng", (int)RegEnum.VPhBCAngle_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase CA Angle", "VPhCAAng", (int)RegEnum.VPhCAAngle_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase A Angle", "APhAAng", (int)RegEnum.APhAAngle_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B Angle", "APhBAng", (int)RegEnum.APhBAngle_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C Angle", "APhCAng", (int)RegEnum.APhCAngle_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V1 THD", "V1THD", (int)RegEnum.V1THD_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V2 THD", "V2THD", (int)RegEnum.V2THD_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V3 THD", "V3THD", (int)RegEnum.V3THD_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 THD", "I1THD", (int)RegEnum.I1THD_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 THD", "I2THD", (int)RegEnum.I2THD_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 THD", "I3THD", (int)RegEnum.I3THD_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 0", "I1H0", (int)RegEnum.I1Harm0_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 1", "I1H1", (int)RegEnum.I1Harm1_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 2", "I1H2", (int)RegEnum.I1Harm2_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 3", "I1H3", (int)RegEnum.I1Harm3_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 4", "I1H4", (int)RegEnum.I1Harm4_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 5", "I1H5", (int)RegEnum.I1Harm5_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 6", "I1H6", (int)RegEnum.I1Harm6_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I1 Harmonic 7", "I1H7", (int)RegEnum.I1Harm7_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V1 Harmonic 0", "V1H0", (int)RegEnum.V1Harm0_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V1 Harmonic 1", "V1H1", (int)RegEnum.V1Harm1_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V1 Harmonic 2", "V1H2", (int)RegEnum.V1Harm2_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V1 Harmonic 3", "V1H3", (int)RegEnum.V1Harm3_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 0", "I2H0", (int)RegEnum.I2Harm0_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 1", "I2H1", (int)RegEnum.I2Harm1_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 2", "I2H2", (int)RegEnum.I2Harm2_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 3", "I2H3", (int)RegEnum.I2Harm3_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 4", "I2H4", (int)RegEnum.I2Harm4_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 5", "I2H5", (int)RegEnum.I2Harm5_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 6", "I2H6", (int)RegEnum.I2Harm6_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I2 Harmonic 7", "I2H7", (int)RegEnum.I2Harm7_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V2 Harmonic 0", "V2H0", (int)RegEnum.V2Harm0_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V2 Harmonic 1", "V2H1", (int)RegEnum.V2Harm1_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V2 Harmonic 2", "V2H2", (int)RegEnum.V2Harm2_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V2 Harmonic 3", "V2H3", (int)RegEnum.V2Harm3_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 0", "I3H0", (int)RegEnum.I3Harm0_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 1", "I3H1", (int)RegEnum.I3Harm1_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 2", "I3H2", (int)RegEnum.I3Harm2_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 3", "I3H3", (int)RegEnum.I3Harm3_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 4", "I3H4", (int)RegEnum.I3Harm4_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 5", "I3H5", (int)RegEnum.I3Harm5_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 6", "I3H6", (int)RegEnum.I3Harm6_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("I3 Harmonic 7", "I3H7", (int)RegEnum.I3Harm7_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V3 Harmonic 0", "V3H0", (int)RegEnum.V3Harm0_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V3 Harmonic 1", "V3H1", (int)RegEnum.V3Harm1_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V3 Harmonic 2", "V3H2", (int)RegEnum.V3Harm2_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                InitStaticReg("V3 Harmonic 3", "V3H3", (int)RegEnum.V3Harm3_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_REALTIME);
                // Minimum and maximum readings carry REG_MINMAX; DBRegAdd maps this category
                // through DevMgr.RegCat2AEMCat before storing it.
                InitStaticReg("Minimum Volts Phase A", "MinVPhA", (int)RegEnum.MinVPhA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volts Phase B", "MinVPhB", (int)RegEnum.MinVPhB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volts Phase C", "MinVPhC", (int)RegEnum.MinVPhC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volts Phase AB", "MinVPhAB", (int)RegEnum.MinVPhAB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volts Phase BC", "MinVPhBC", (int)RegEnum.MinVPhBC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Volts Phase CA", "MinVPhCA", (int)RegEnum.MinVPhCA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amps Phase A Demand", "MinAPhADmd", (int)RegEnum.MinAPhADmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amps Phase B Demand", "MinAPhBDmd", (int)RegEnum.MinAPhBDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Amps Phase C Demand", "MinAPhCDmd", (int)RegEnum.MinAPhCDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Watts Positive Demand", "MinWPosDmd", (int)RegEnum.MinkWPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum var Positive Demand", "MinvarPosDmd", (int)RegEnum.MinkvarPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Watts Negative Demand", "MinWNegDmd", (int)RegEnum.MinkWNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum var Negative Demand", "MinvarNegDmd", (int)RegEnum.MinkvarNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum VA Demand", "MinVADmd", (int)RegEnum.MinkVADmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Power Factor Positive Demand", "MinPFPosDmd", (int)RegEnum.MinPFPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Power Factor Negative Demand", "MinPFNegDmd", (int)RegEnum.MinPFNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Minimum Frequency", "MinFreq", (int)RegEnum.MinFreq_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volts Phase A", "MaxVPhA", (int)RegEnum.MaxVPhA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volts Phase B", "MaxVPhB", (int)RegEnum.MaxVPhB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volts Phase C", "MaxVPhC", (int)RegEnum.MaxVPhC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volts Phase AB", "MaxVPhAB", (int)RegEnum.MaxVPhAB_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volts Phase BC", "MaxVPhBC", (int)RegEnum.MaxVPhBC_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Volts Phase CA", "MaxVPhCA", (int)RegEnum.MaxVPhCA_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amps Phase A Demand", "MaxAPhADmd", (int)RegEnum.MaxAPhADmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amps Phase B Demand", "MaxAPhBDmd", (int)RegEnum.MaxAPhBDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Amps Phase C Demand", "MaxAPhCDmd", (int)RegEnum.MaxAPhCDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Watts Positive Demand", "MaxWPosDmd", (int)RegEnum.MaxkWPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum var Positive Demand", "MaxvarPosDmd", (int)RegEnum.MaxkvarPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Watts Negative Demand", "MaxWNegDmd", (int)RegEnum.MaxkWNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum var Negative Demand", "MaxvarNegDmd", (int)RegEnum.MaxkvarNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum VA Demand", "MaxVADmd", (int)RegEnum.MaxkVADmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Power Factor Positive Demand", "MaxPFPosDmd", (int)RegEnum.MaxPFPosDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Power Factor Negative Demand", "MaxPFNegDmd", (int)RegEnum.MaxPFNegDmd_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                InitStaticReg("Maximum Frequency", "MaxFreq", (int)RegEnum.MaxFreq_Shark, 4, (ushort)DataTypes.TMB_Float_Shark, RegCategories.REG_MINMAX);
                // The configuration registers start here with REG_CONFIG. Most use a bit-field
                // type whose decoding is in Sprintf and dValue, not in the stored value itself.
                InitStaticReg("Meter Status", "MeterStatus", (int)RegEnum.MeterStatus_Shark, 2, (ushort)DataTypes.TMB_MStat_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limits Status", "LimitsStatus", (int)RegEnum.LimitsStatus_Shark, 2, (ushort)DataTypes.TMB_LStat_Shark, RegCategories.REG_CONFIG);
                // Four bytes read as two words. Sprintf divides the value by 250 and splits the
                // result into days, hours, minutes and seconds.
                InitStaticReg("Time Since Reset", "TimeSinceReset", (int)RegEnum.TimeSinceReset_Shark, 4, (ushort)DataTypes.TMB_TSince_Shark, RegCategories.REG_CONFIG);
                // The two reset commands sit at 20000 and 20001, below the range that makes Poll
                // open a settings update. The password, firmware, restart and secure commands that
                // follow sit above it.
                InitStaticReg("Reset MinMax", "ResetMinMax", (int)RegEnum.ResetMinMax_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Reset Energy", "ResetEnergy", (int)RegEnum.ResetEnergy_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Initiate Prog Update", "InitProgUpdate", (int)RegEnum.InitProgUpdate_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Terminate Prog Update", "TermProgUpdate", (int)RegEnum.TermProgUpdate_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Calc Prog Set Checksum", "CalcProgChecksum", (int)RegEnum.CalcProgChecksum_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Prog. Set. Checksum", "ProgChecksum", (int)RegEnum.ProgChecksum_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Write Password", "WritePW", (int)RegEnum.WritePW_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Initiate Firmware Prog", "InitFirmwareProg", (int)RegEnum.InitFirmwareProg_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Restart", "Restart", (int)RegEnum.Restart_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secure", "Secure", (int)RegEnum.Secure_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                // CT multiplier and denominator share Modbus word 30000. Their types pick
                // different bytes of the same reply: Value[1] for the multiplier and Value[0] for
                // the denominator.
                InitStaticReg("CT Multiplier", "CTMult", (int)RegEnum.CTMult_Shark, 2, (ushort)DataTypes.TMB_CTm_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("CT Denominator", "CTDen", (int)RegEnum.CTDen_Shark, 2, (ushort)DataTypes.TMB_CTd_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("CT Numerator", "CTNum", (int)RegEnum.CTNum_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("PT Numerator", "PTNum", (int)RegEnum.PTNum_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("PT Denominator", "PTDen", (int)RegEnum.PTDen_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                // PT multiplier and volt mode share word 30004. The multiplier combines Value[0]
                // with the high nibble of Value[1], and the mode uses the low nibble of Value[1].
                InitStaticReg("PT Multiplier", "PTMult", (int)RegEnum.PTMult_Shark, 2, (ushort)DataTypes.TMB_PTm_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Volt Mode", "VoltMode", (int)RegEnum.PTMode_Shark, 2, (ushort)DataTypes.TMB_PTh_Shark, RegCategories.REG_CONFIG);
                // Demand interval, type and subintervals all come from word 30005, each through
                // its own bit mask in Sprintf and dValue.
                InitStaticReg("Demand Interval", "DmdI", (int)RegEnum.DmdInt_Shark, 2, (ushort)DataTypes.TMB_DmdInt_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Demand Type", "DmdT", (int)RegEnum.DmdType_Shark, 2, (ushort)DataTypes.TMB_DmdType_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Demand Subintervals", "DmdSI", (int)RegEnum.DmdSubInt_Shark, 2, (ushort)DataTypes.TMB_DmdSubInt_Shark, RegCategories.REG_CONFIG);
                // Power scale and the three energy format fields share word 30006 and are told
                // apart only by their type codes.
                InitStaticReg("Power Scale", "PwrScl", (int)RegEnum.PwrScale_Shark, 2, (ushort)DataTypes.TMB_PEFmt1_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Energy Digits", "EnDig", (int)RegEnum.EnergyDigits_Shark, 2, (ushort)DataTypes.TMB_PEFmt2_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Energy Scale", "EnScl", (int)RegEnum.EnergyScale_Shark, 2, (ushort)DataTypes.TMB_PEFmt3_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Energy Digits after Decimal", "EnDec", (int)RegEnum.EnergyDigDec_Shark, 2, (ushort)DataTypes.TMB_PEFmt4_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Operating Mode Screen Enables", "OpModeScrn", (int)RegEnum.OpModeScrn_Shark, 2, (ushort)DataTypes.TMB_OpMode_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Settings Flags", "Flags", (int)RegEnum.Flags_Shark, 2, (ushort)DataTypes.TMB_UserFlags_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Full Scale Current", "FullScaleA", (int)RegEnum.FullScaleA_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                // Sixteen-byte ASCII with RegTypes.String. Sprintf stops at the first zero byte or
                // after 16 characters.
                InitStaticReg("Designation", "Designation", (int)RegEnum.Designation_Shark, 16, (ushort)DataTypes.TMB_ASCII_Shark, RegCategories.REG_CONFIG, RegTypes.String);
                // Each COM port's reply delay, protocol and baud share one word: 30025 for COM1
                // and 30026 for COM2.
                InitStaticReg("COM1 Reply Delay", "COM1D", (int)RegEnum.COM1Delay_Shark, 2, (ushort)DataTypes.TMB_COMDelay_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("COM1 Protocol", "COM1P", (int)RegEnum.COM1Prot_Shark, 2, (ushort)DataTypes.TMB_COMProt_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("COM1 Baud Rate", "COM1B", (int)RegEnum.COM1Baud_Shark, 2, (ushort)DataTypes.TMB_COMBaud_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("COM2 Reply Delay", "COM2D", (int)RegEnum.COM2Delay_Shark, 2, (ushort)DataTypes.TMB_COMDelay_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("COM2 Protocol", "COM2P", (int)RegEnum.COM2Prot_Shark, 2, (ushort)DataTypes.TMB_COMProt_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("COM2 Baud Rate", "COM2B", (int)RegEnum.COM2Baud_Shark, 2, (ushort)DataTypes.TMB_COMBaud_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("COM2 Address", "COM2Addr", (int)RegEnum.COM2Addr_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 ID", "Limit1_ID", (int)RegEnum.Limit1_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                // Limit thresholds are signed tenths of a percent, so a raw 955 prints as 95.5% of
                // full scale with Scale 1.
                InitStaticReg("Limit 1 Out High", "Limit1_OutHigh", (int)RegEnum.Limit1_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 In High", "Limit1_InHigh", (int)RegEnum.Limit1_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Out Low", "Limit1_OutLow", (int)RegEnum.Limit1_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 In Low", "Limit1_InLow", (int)RegEnum.Limit1_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 ID", "Limit2_ID", (int)RegEnum.Limit2_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Out High", "Limit2_OutHigh", (int)RegEnum.Limit2_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 In High", "Limit2_InHigh", (int)RegEnum.Limit2_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Out Low", "Limit2_OutLow", (int)RegEnum.Limit2_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 In Low", "Limit2_InLow", (int)RegEnum.Limit2_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 ID", "Limit3_ID", (int)RegEnum.Limit3_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Out High", "Limit3_OutHigh", (int)RegEnum.Limit3_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 In High", "Limit3_InHigh", (int)RegEnum.Limit3_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Out Low", "Limit3_OutLow", (int)RegEnum.Limit3_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 In Low", "Limit3_InLow", (int)RegEnum.Limit3_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 ID", "Limit4_ID", (int)RegEnum.Limit4_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Out High", "Limit4_OutHigh", (int)RegEnum.Limit4_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 In High", "Limit4_InHigh", (int)RegEnum.Limit4_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Out Low", "Limit4_OutLow", (int)RegEnum.Limit4_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 In Low", "Limit4_InLow", (int)RegEnum.Limit4_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 ID", "Limit5_ID", (int)RegEnum.Limit5_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Out High", "Limit5_OutHigh", (int)RegEnum.Limit5_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 In High", "Limit5_InHigh", (int)RegEnum.Limit5_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Out Low", "Limit5_OutLow", (int)RegEnum.Limit5_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 In Low", "Limit5_InLow", (int)RegEnum.Limit5_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 6 ID", "Limit6_ID", (int)RegEnum.Limit6_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 6 Out High", "Limit6_OutHigh", (int)RegEnum.Limit6_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 6 In High", "Limit6_InHigh", (int)RegEnum.Limit6_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 6 Out Low", "Limit6_OutLow", (int)RegEnum.Limit6_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 6 In Low", "Limit6_InLow", (int)RegEnum.Limit6_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 7 ID", "Limit7_ID", (int)RegEnum.Limit7_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 7 Out High", "Limit7_OutHigh", (int)RegEnum.Limit7_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 7 In High", "Limit7_InHigh", (int)RegEnum.Limit7_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 7 Out Low", "Limit7_OutLow", (int)RegEnum.Limit7_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 7 In Low", "Limit7_InLow", (int)RegEnum.Limit7_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 8 ID", "Limit8_ID", (int)RegEnum.Limit8_ID_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 8 Out High", "Limit8_OutHigh", (int)RegEnum.Limit8_OutHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 8 In High", "Limit8_InHigh", (int)RegEnum.Limit8_InHigh_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 8 Out Low", "Limit8_OutLow", (int)RegEnum.Limit8_OutLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 8 In Low", "Limit8_InLow", (int)RegEnum.Limit8_InLow_Shark, 2, (ushort)DataTypes.TMB_10thPercent_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Sanity", "SecSanity", (int)RegEnum.SecSanity_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                // Secondary readings are raw unsigned words. Sprintf rescales them around a
                // midpoint of 2047, while dValue returns the raw word times Scale.
                InitStaticReg("Secondary: Volts A", "SecVoltsA", (int)RegEnum.SecVoltsA_Shark, 2, (ushort)DataTypes.TMB_SecVLN_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Volts B", "SecVoltsB", (int)RegEnum.SecVoltsB_Shark, 2, (ushort)DataTypes.TMB_SecVLN_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Volts C", "SecVoltsC", (int)RegEnum.SecVoltsC_Shark, 2, (ushort)DataTypes.TMB_SecVLN_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Amps A", "SecAmpsA", (int)RegEnum.SecAmpsA_Shark, 2, (ushort)DataTypes.TMB_SecA_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Amps B", "SecAmpsB", (int)RegEnum.SecAmpsB_Shark, 2, (ushort)DataTypes.TMB_SecA_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Amps C", "SecAmpsC", (int)RegEnum.SecAmpsC_Shark, 2, (ushort)DataTypes.TMB_SecA_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kw", "Seckw", (int)RegEnum.Seckw_Shark, 2, (ushort)DataTypes.TMB_SecPwr_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kvar", "Seckvar", (int)RegEnum.Seckvar_Shark, 2, (ushort)DataTypes.TMB_SecPwr_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kVA", "SeckVA", (int)RegEnum.SeckVA_Shark, 2, (ushort)DataTypes.TMB_SecPwr_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: PF", "SecPF", (int)RegEnum.SecPF_Shark, 2, (ushort)DataTypes.TMB_SecPF_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Freq", "SecFreq", (int)RegEnum.SecFreq_Shark, 2, (ushort)DataTypes.TMB_SecFreq_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Volts AB", "SecVoltsAB", (int)RegEnum.SecVoltsAB_Shark, 2, (ushort)DataTypes.TMB_SecVLL_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Volts BC", "SecVoltsBC", (int)RegEnum.SecVoltsBC_Shark, 2, (ushort)DataTypes.TMB_SecVLL_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Volts CA", "SecVoltsCA", (int)RegEnum.SecVoltsCA_Shark, 2, (ushort)DataTypes.TMB_SecVLL_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: CT Num", "SecCTNum", (int)RegEnum.SecCTNum_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: CT Mult", "SecCTMult", (int)RegEnum.SecCTMult_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: CT Den", "SecCTDen", (int)RegEnum.SecCTDen_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: PT Num", "SecPTNum", (int)RegEnum.SecPTNum_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: PT Mult", "SecPTMult", (int)RegEnum.SecPTMult_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: PT Den", "SecPTDen", (int)RegEnum.SecPTDen_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kWh Pos", "SeckWhPos", (int)RegEnum.SeckWhPos_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kWh Neg", "SeckWhNeg", (int)RegEnum.SeckWhNeg_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kvarh Pos", "SeckvarhPos", (int)RegEnum.SeckvarhPos_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kvarh Neg", "SeckvarhNeg", (int)RegEnum.SeckvarhNeg_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: kVAh", "SeckVAh", (int)RegEnum.SeckVAh_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Amps N", "SecAmpsN", (int)RegEnum.SecAmpsN_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Secondary: Reset Energy", "SecResetEnergy", (int)RegEnum.SecResetEnergy_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Name", "Name", (int)RegEnum.Name_Shark, 16, (ushort)DataTypes.TMB_ASCII_Shark, RegCategories.REG_CONFIG, RegTypes.String);
                InitStaticReg("Serial Number", "SerialNum", (int)RegEnum.SerialNum_Shark, 16, (ushort)DataTypes.TMB_ASCII_Shark, RegCategories.REG_CONFIG, RegTypes.String);
                // Sprintf decodes bit 0 of Value[0] as the transducer flag and the low three bits
                // of Value[1] as the V-switch number.
                InitStaticReg("Device Type", "DevType", (int)RegEnum.DevType_Shark, 2, (ushort)DataTypes.TMB_MType_Shark, RegCategories.REG_CONFIG);
                // Eight bytes are declared, but InitMBRegInfo reads two words, so Receive fills
                // only the first four bytes.
                InitStaticReg("Firmware Version", "FirmwareVer", (int)RegEnum.FirmwareVer_Shark, 8, (ushort)DataTypes.TMB_ASCII_Shark, RegCategories.REG_CONFIG, RegTypes.String);
                InitStaticReg("Map Version", "MapVer", (int)RegEnum.MapVer_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("Configuration", "Config", (int)RegEnum.Config_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("ASIC Version", "ASICVer", (int)RegEnum.ASICVer_Shark, 2, (ushort)DataTypes.TMB_UInt16_Shark, RegCategories.REG_CONFIG);
                InitStaticReg("GE Part Number", "GEPartNum", (int)RegEnum.GEPartNum_Shark, 16, (ushort)DataTypes.TMB_ASCII_Shark, RegCategories.REG_CONFIG, RegTypes.String);
                // Comm holds no Modbus data. It is a discrete status with two named states, whose
                // strings, values and masks are attached right below.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT, RegTypes.String);
                // These arrays are replaced on every call to this method, unlike the InitStaticReg
                // entries, which are set only once.
                RegInfos[(int)RegEnum.Comm].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm].BitMasks = new ushort[2];
                // State table: value 1 is labelled Ok and value 0 FAIL, each with mask 0xFF.
                RegInfos[(int)RegEnum.Comm].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm].BitMasks[0] = 0xFF;
                RegInfos[(int)RegEnum.Comm].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm].BitMasks[1] = 0xFF;
                // CommF repeats the same two states under the TFilter type.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT, RegTypes.String);
                RegInfos[(int)RegEnum.CommF].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.CommF].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF].BitMasks[0] = 0xFF;
                RegInfos[(int)RegEnum.CommF].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF].BitMasks[1] = 0xFF;
            } // try
            catch (Exception ex) {
                // This static method has no instance, so it cannot use LogWriteEntry. Errors go to
                // the Windows Application event log under a fixed source name instead.
                EventLog el = new EventLog("Application");
                el.Source = "Access Energy Manager DDI";
                el.WriteEntry("Error in InitStaticRegInfo. " + ex.Message, EventLogEntryType.Error);
                el.Dispose();
            }
            // The check reports only the first null slot and then stops, so a second gap shows up
            // only after the first is filled. The method returns normally either way.
            for (int i = 0; i < Num; i++) {
                if (RegInfos[i] == null) {
                    EventLog el = new EventLog("Application");
                    el.Source = "Access Energy Manager DDI";
                    el.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, EventLogEntryType.Error);
                    el.Dispose();
                    break;
                }
            }
        }

		// Initializes the static RegInfo portion, and creates individual register classes
		// based on that information.
		// Should be complete when function is done.
		void InitRegInfo()
		{
            // Builds the per-device layer over the static table. The database steps run only when
            // UseAEM_DB is set; otherwise every register keeps the default name, Scale and Offset.
            try {
                InitStaticRegInfo(); // Static RegInfo
                // dal and objClientSecPerms are created in the first database block and reused by
                // the second. Both blocks test the same UseAEM_DB flag, so the second never sees
                // them null.
                Registers dal = null;
                ClientSecPerms objClientSecPerms = null;
                // A register ID from the database indexes the static table directly. An ID at or
                // beyond NumRegs throws, and the outer catch then only creates missing registers.
                if (UseAEM_DB) {
                    objClientSecPerms = new ClientSecPerms();
                    dal = new Registers();
                    // Each row names a register of this device that may be renamed; column 0 is
                    // the RegEnum index.
                    SqlDataReader oDBReader = dal.GetNameableRegisterList(objClientSecPerms, DevID);
                    try {
                    while (oDBReader.Read()) {
                        Int32 iRegID = oDBReader.GetInt32(0);
                        // Nameable is set on the shared static RegisterInfo, so it holds for every
                        // instance that refers to that entry, not only this device.
                        RegInfos[iRegID].Nameable = true;
                    }
                    } finally {
                        oDBReader.Close();
                    }
                }
                // Every register must exist before the custom list below runs, because that list
                // writes straight into Regs by index.
                for (Int32 R = 0; R < NumRegs; R++) {
                    InitReg(R);
                }

                // Individual RegInfo
                if (UseAEM_DB) {
                    // Per-device overrides: column 1 is the display name, and columns 2 and 3 are
                    // the float Scale and Offset that Sprintf and dValue apply.
                    SqlDataReader oDBReader = dal.GetCustomRegisterList(objClientSecPerms, DevID);
                    try {
                    while (oDBReader.Read()) {
                        Int32 iRegID = oDBReader.GetInt32(0);
                        String sRegName = oDBReader.GetString(1);
                        float Scale = oDBReader.GetFloat(2);
                        float Offset = oDBReader.GetFloat(3);
                        // A new RegisterInfo is built from the shared entry and renamed, then
                        // assigned to this register alone. RegInfos[iRegID] itself is not
                        // reassigned, so other devices keep the default name.
                        RegisterInfo RegInfo = new RegisterInfo(RegInfos[iRegID]);
                        RegInfo.Name = sRegName;
                        Regs[iRegID].Info = RegInfo;
                        Regs[iRegID].Scale = Scale;
                        Regs[iRegID].Offset = Offset;
                    }
                    } finally {
                        oDBReader.Close();
                    }
                }
            }
            catch (Exception ex) {
                // The failure is logged through the instance logger at the ALWAYS level.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + ex.Message, EventLogEntryType.Error);
                // Only null slots are created here, so registers built before the failure keep any
                // custom name and scaling already applied to them.
                for (Int32 R = 0; R < NumRegs; R++) {
                    if (Regs[R] == null) InitReg(R);
                }
            }
		}

        // Init Modbus Reg Info, static.  Protocol specific
        // The last argument is the number of additional Modbus registers the value spans
		void InitMBRegInfo()
		{
			// The table is static and built only on the first constructor call; later instances
			// return at the guard below.
			try {
                if (MBRegInfos != null)
                    return;
				// Entries follow RegEnum order with RegNum, read function 3, write function 0x10
				// and the extra word count. Several logical registers share one word (30000,
				// 30004, 30005, 30006, 30025, 30026), and each decodes its own bits of it. The two
				// communications entries use 0, 0, 0, -1, so nothing reads or writes them.
				MBRegInfos = new MBRegInfoList((int)RegEnum.NumRegs);
                // Volts Phase A
                MBRegInfos[(int)RegEnum.VPhA_Shark] = new RegInfoModbus(1000, 3, 0x10, 1);
                // Volts Phase B
                MBRegInfos[(int)RegEnum.VPhB_Shark] = new RegInfoModbus(1002, 3, 0x10, 1);
				// Volts Phase C
                MBRegInfos[(int)RegEnum.VPhC_Shark] = new RegInfoModbus(1004, 3, 0x10, 1);
				// Volts Phase AB
                MBRegInfos[(int)RegEnum.VPhAB_Shark] = new RegInfoModbus(1006, 3, 0x10, 1);
				// Volts Phase BC
                MBRegInfos[(int)RegEnum.VPhBC_Shark] = new RegInfoModbus(1008, 3, 0x10, 1);
				// Volts Phase CA
                MBRegInfos[(int)RegEnum.VPhCA_Shark] = new RegInfoModbus(1010, 3, 0x10, 1);
				// Amps Phase A  
                MBRegInfos[(int)RegEnum.APhA_Shark] = new RegInfoModbus(1012, 3, 0x10, 1);
				// Amps Phase B  
                MBRegInfos[(int)RegEnum.APhB_Shark] = new RegInfoModbus(1014, 3, 0x10, 1);
				// Amps Phase C  
                MBRegInfos[(int)RegEnum.APhC_Shark] = new RegInfoModbus(1016, 3, 0x10, 1);
				// Amps Neutral 
                MBRegInfos[(int)RegEnum.ANeu_Shark] = new RegInfoModbus(1028, 3, 0x10, 1);
				// Frequency
                MBRegInfos[(int)RegEnum.Freq_Shark] = new RegInfoModbus(1026, 3, 0x10, 1);
				// Power Factor
                MBRegInfos[(int)RegEnum.PF_Shark] = new RegInfoModbus(1024, 3, 0x10, 1);
				// Watts
                MBRegInfos[(int)RegEnum.kW_Shark] = new RegInfoModbus(1018, 3, 0x10, 1);
				// var
                MBRegInfos[(int)RegEnum.kvar_Shark] = new RegInfoModbus(1020, 3, 0x10, 1);
				// VA
                MBRegInfos[(int)RegEnum.kVA_Shark] = new RegInfoModbus(1022, 3, 0x10, 1);
				// Positive Watt Demand  
                MBRegInfos[(int)RegEnum.kWPosDmd_Shark] = new RegInfoModbus(2006, 3, 0x10, 1);
				// Positive var Demand   
                MBRegInfos[(int)RegEnum.kvarPosDmd_Shark] = new RegInfoModbus(2008, 3, 0x10, 1);
				// Negative Watt Demand  
                MBRegInfos[(int)RegEnum.kWNegDmd_Shark] = new RegInfoModbus(2010, 3, 0x10, 1);
				// Negative var Demand   
                MBRegInfos[(int)RegEnum.kvarNegDmd_Shark] = new RegInfoModbus(2012, 3, 0x10, 1);
				// VA Demand 
                MBRegInfos[(int)RegEnum.kVADmd_Shark] = new RegInfoModbus(2014, 3, 0x10, 1);
				// Positive PF Demand    
                MBRegInfos[(int)RegEnum.PFPosDmd_Shark] = new RegInfoModbus(2016, 3, 0x10, 1);
				// Negative PF Demand
                MBRegInfos[(int)RegEnum.PFNegDmd_Shark] = new RegInfoModbus(2018, 3, 0x10, 1);
				// Wh Delivered  
                MBRegInfos[(int)RegEnum.kWhDel_Shark] = new RegInfoModbus(1100, 3, 0x10, 1);
				// Wh Received   
                MBRegInfos[(int)RegEnum.kWhRec_Shark] = new RegInfoModbus(1102, 3, 0x10, 1);
				// Wh Net
                MBRegInfos[(int)RegEnum.kWhNet_Shark] = new RegInfoModbus(1104, 3, 0x10, 1);
				// Wh Total  
                MBRegInfos[(int)RegEnum.kWhTot_Shark] = new RegInfoModbus(1106, 3, 0x10, 1);
				// varh Positive 
                MBRegInfos[(int)RegEnum.kvarhPos_Shark] = new RegInfoModbus(1108, 3, 0x10, 1);
				// varh Negative 
                MBRegInfos[(int)RegEnum.kvarhNeg_Shark] = new RegInfoModbus(1110, 3, 0x10, 1);
				// varh Net  
                MBRegInfos[(int)RegEnum.kvarhNet_Shark] = new RegInfoModbus(1112, 3, 0x10, 1);
				// varh Total
                MBRegInfos[(int)RegEnum.kvarhTot_Shark] = new RegInfoModbus(1114, 3, 0x10, 1);
				// VAh Total 
                MBRegInfos[(int)RegEnum.kVAhTot_Shark] = new RegInfoModbus(1116, 3, 0x10, 1);
				// Amps Phase A Demand
                MBRegInfos[(int)RegEnum.APhADmd_Shark] = new RegInfoModbus(2000, 3, 0x10, 1);
				// Amps Phase B Demand
                MBRegInfos[(int)RegEnum.APhBDmd_Shark] = new RegInfoModbus(2002, 3, 0x10, 1);
				// Amps Phase C Demand   
                MBRegInfos[(int)RegEnum.APhCDmd_Shark] = new RegInfoModbus(2004, 3, 0x10, 1);
				// Volts Phase AB Angle
                MBRegInfos[(int)RegEnum.VPhABAngle_Shark] = new RegInfoModbus(4100, 3, 0x10, 0);
				// Volts Phase BC Angle  
                MBRegInfos[(int)RegEnum.VPhBCAngle_Shark] = new RegInfoModbus(4101, 3, 0x10, 0);
				// Volts Phase CA Angle  
                MBRegInfos[(int)RegEnum.VPhCAAngle_Shark] = new RegInfoModbus(4102, 3, 0x10, 0);
				// Amps Phase A Angle
                MBRegInfos[(int)RegEnum.APhAAngle_Shark] = new RegInfoModbus(4103, 3, 0x10, 0);
				// Amps Phase B Angle
                MBRegInfos[(int)RegEnum.APhBAngle_Shark] = new RegInfoModbus(4104, 3, 0x10, 0);
				// Amps Phase C Angle
                MBRegInfos[(int)RegEnum.APhCAngle_Shark] = new RegInfoModbus(4105, 3, 0x10, 0);
				// V1 THD  
                MBRegInfos[(int)RegEnum.V1THD_Shark] = new RegInfoModbus(4000, 3, 0x10, 0);
				// V2 THD  
                MBRegInfos[(int)RegEnum.V2THD_Shark] = new RegInfoModbus(4001, 3, 0x10, 0);
				// V3 THD  
                MBRegInfos[(int)RegEnum.V3THD_Shark] = new RegInfoModbus(4002, 3, 0x10, 0);
				// I1 THD  
                MBRegInfos[(int)RegEnum.I1THD_Shark] = new RegInfoModbus(4003, 3, 0x10, 0);
				// I2 THD  
                MBRegInfos[(int)RegEnum.I2THD_Shark] = new RegInfoModbus(4004, 3, 0x10, 0);
				// I3 THD  
                MBRegInfos[(int)RegEnum.I3THD_Shark] = new RegInfoModbus(4005, 3, 0x10, 0);
				// I1 Harmonic 0 
                MBRegInfos[(int)RegEnum.I1Harm0_Shark] = new RegInfoModbus(4006, 3, 0x10, 0);
				// I1 Harmonic 1 
                MBRegInfos[(int)RegEnum.I1Harm1_Shark] = new RegInfoModbus(4007, 3, 0x10, 0);
				// I1 Harmonic 2 
                MBRegInfos[(int)RegEnum.I1Harm2_Shark] = new RegInfoModbus(4008, 3, 0x10, 0);
				// I1 Harmonic 3 
                MBRegInfos[(int)RegEnum.I1Harm3_Shark] = new RegInfoModbus(4009, 3, 0x10, 0);
				// I1 Harmonic 4 
                MBRegInfos[(int)RegEnum.I1Harm4_Shark] = new RegInfoModbus(4010, 3, 0x10, 0);
				// I1 Harmonic 5 
                MBRegInfos[(int)RegEnum.I1Harm5_Shark] = new RegInfoModbus(4011, 3, 0x10, 0);
				// I1 Harmonic 6 
                MBRegInfos[(int)RegEnum.I1Harm6_Shark] = new RegInfoModbus(4012, 3, 0x10, 0);
				// I1 Harmonic 7 
                MBRegInfos[(int)RegEnum.I1Harm7_Shark] = new RegInfoModbus(4013, 3, 0x10, 0);
				// V1 Harmonic 0 
                MBRegInfos[(int)RegEnum.V1Harm0_Shark] = new RegInfoModbus(4014, 3, 0x10, 0);
				// V1 Harmonic 1 
                MBRegInfos[(int)RegEnum.V1Harm1_Shark] = new RegInfoModbus(4015, 3, 0x10, 0);
				// V1 Harmonic 2 
                MBRegInfos[(int)RegEnum.V1Harm2_Shark] = new RegInfoModbus(4016, 3, 0x10, 0);
				// V1 Harmonic 3 
                MBRegInfos[(int)RegEnum.V1Harm3_Shark] = new RegInfoModbus(4017, 3, 0x10, 0);
				// I2 Harmonic 0 
                MBRegInfos[(int)RegEnum.I2Harm0_Shark] = new RegInfoModbus(4018, 3, 0x10, 0);
				// I2 Harmonic 1 
                MBRegInfos[(int)RegEnum.I2Harm1_Shark] = new RegInfoModbus(4019, 3, 0x10, 0);
				// I2 Harmonic 2  
                MBRegInfos[(int)RegEnum.I2Harm2_Shark] = new RegInfoModbus(4020, 3, 0x10, 0);
				// I2 Harmonic 3 
                MBRegInfos[(int)RegEnum.I2Harm3_Shark] = new RegInfoModbus(4021, 3, 0x10, 0);
				// I2 Harmonic 4 
                MBRegInfos[(int)RegEnum.I2Harm4_Shark] = new RegInfoModbus(4022, 3, 0x10, 0);
				// I2 Harmonic 5 
                MBRegInfos[(int)RegEnum.I2Harm5_Shark] = new RegInfoModbus(4023, 3, 0x10, 0);
				// I2 Harmonic 6 
                MBRegInfos[(int)RegEnum.I2Harm6_Shark] = new RegInfoModbus(4024, 3, 0x10, 0);
				// I2 Harmonic 7 
                MBRegInfos[(int)RegEnum.I2Harm7_Shark] = new RegInfoModbus(4025, 3, 0x10, 0);
				// V2 Harmonic 0 
                MBRegInfos[(int)RegEnum.V2Harm0_Shark] = new RegInfoModbus(4026, 3, 0x10, 0);
				// V2 Harmonic 1 
                MBRegInfos[(int)RegEnum.V2Harm1_Shark] = new RegInfoModbus(4027, 3, 0x10, 0);
				// V2 Harmonic 2 
                MBRegInfos[(int)RegEnum.V2Harm2_Shark] = new RegInfoModbus(4028, 3, 0x10, 0);
				// V2 Harmonic 3 
                MBRegInfos[(int)RegEnum.V2Harm3_Shark] = new RegInfoModbus(4029, 3, 0x10, 0);
				// I3 Harmonic 0 
                MBRegInfos[(int)RegEnum.I3Harm0_Shark] = new RegInfoModbus(4030, 3, 0x10, 0);
				// I3 Harmonic 1 
                MBRegInfos[(int)RegEnum.I3Harm1_Shark] = new RegInfoModbus(4031, 3, 0x10, 0);
				// I3 Harmonic 2 
                MBRegInfos[(int)RegEnum.I3Harm2_Shark] = new RegInfoModbus(4032, 3, 0x10, 0);
				// I3 Harmonic 3 
                MBRegInfos[(int)RegEnum.I3Harm3_Shark] = new RegInfoModbus(4033, 3, 0x10, 0);
				// I3 Harmonic 4 
                MBRegInfos[(int)RegEnum.I3Harm4_Shark] = new RegInfoModbus(4034, 3, 0x10, 0);
				// I3 Harmonic 5 
                MBRegInfos[(int)RegEnum.I3Harm5_Shark] = new RegInfoModbus(4035, 3, 0x10, 0);
				// I3 Harmonic 6 
                MBRegInfos[(int)RegEnum.I3Harm6_Shark] = new RegInfoModbus(4036, 3, 0x10, 0);
				// I3 Harmonic 7 
                MBRegInfos[(int)RegEnum.I3Harm7_Shark] = new RegInfoModbus(4037, 3, 0x10, 0);
				// V3 Harmonic 0 
                MBRegInfos[(int)RegEnum.V3Harm0_Shark] = new RegInfoModbus(4038, 3, 0x10, 0);
				// V3 Harmonic 1 
                MBRegInfos[(int)RegEnum.V3Harm1_Shark] = new RegInfoModbus(4039, 3, 0x10, 0);
				// V3 Harmonic 2 
                MBRegInfos[(int)RegEnum.V3Harm2_Shark] = new RegInfoModbus(4040, 3, 0x10, 0);
				// V3 Harmonic 3 
                MBRegInfos[(int)RegEnum.V3Harm3_Shark] = new RegInfoModbus(4041, 3, 0x10, 0);
				// Minimum Volts Phase A
                MBRegInfos[(int)RegEnum.MinVPhA_Shark] = new RegInfoModbus(3000, 3, 0x10, 1);
				// Minimum Volts Phase B
                MBRegInfos[(int)RegEnum.MinVPhB_Shark] = new RegInfoModbus(3002, 3, 0x10, 1);
				// Minimum Volts Phase C
                MBRegInfos[(int)RegEnum.MinVPhC_Shark] = new RegInfoModbus(3004, 3, 0x10, 1);
				// Minimum Volts Phase AB  
                MBRegInfos[(int)RegEnum.MinVPhAB_Shark] = new RegInfoModbus(3006, 3, 0x10, 1);
				// Minimum Volts Phase BC  
                MBRegInfos[(int)RegEnum.MinVPhBC_Shark] = new RegInfoModbus(3008, 3, 0x10, 1);
				// Minimum Volts Phase CA  
                MBRegInfos[(int)RegEnum.MinVPhCA_Shark] = new RegInfoModbus(3010, 3, 0x10, 1);
				// Minimum Amps Phase A Demand
                MBRegInfos[(int)RegEnum.MinAPhADmd_Shark] = new RegInfoModbus(3012, 3, 0x10, 1);
				// Minimum Amps Phase B Demand
                MBRegInfos[(int)RegEnum.MinAPhBDmd_Shark] = new RegInfoModbus(3014, 3, 0x10, 1);
				// Minimum Amps Phase C Demand  
                MBRegInfos[(int)RegEnum.MinAPhCDmd_Shark] = new RegInfoModbus(3016, 3, 0x10, 1);
				// Minimum Watts Positive Demand  
                MBRegInfos[(int)RegEnum.MinkWPosDmd_Shark] = new RegInfoModbus(3018, 3, 0x10, 1);
				// Minimum var Positive Demand   
                MBRegInfos[(int)RegEnum.MinkvarPosDmd_Shark] = new RegInfoModbus(3020, 3, 0x10, 1);
				// Minimum Watts Negative Demand  
                MBRegInfos[(int)RegEnum.MinkWNegDmd_Shark] = new RegInfoModbus(3022, 3, 0x10, 1);
				// Minimum var Negative Demand   
                MBRegInfos[(int)RegEnum.MinkvarNegDmd_Shark] = new RegInfoModbus(3024, 3, 0x10, 1);
				// Minimum VA Demand 
                MBRegInfos[(int)RegEnum.MinkVADmd_Shark] = new RegInfoModbus(3026, 3, 0x10, 1);
				// Minimum Power Factor Positive Demand
                MBRegInfos[(int)RegEnum.MinPFPosDmd_Shark] = new RegInfoModbus(3028, 3, 0x10, 1);
				// Minimum Power Factor Negative Demand
                MBRegInfos[(int)RegEnum.MinPFNegDmd_Shark] = new RegInfoModbus(3030, 3, 0x10, 1);
				// Minimum Frequency 
                MBRegInfos[(int)RegEnum.MinFreq_Shark] = new RegInfoModbus(3032, 3, 0x10, 1);
				// Maximum Volts Phase A
                MBRegInfos[(int)RegEnum.MaxVPhA_Shark] = new RegInfoModbus(3100, 3, 0x10, 1);
				// Maximum Volts Phase B
                MBRegInfos[(int)RegEnum.MaxVPhB_Shark] = new RegInfoModbus(3102, 3, 0x10, 1);
				// Maximum Volts Phase C 
                MBRegInfos[(int)RegEnum.MaxVPhC_Shark] = new RegInfoModbus(3104, 3, 0x10, 1);
				// Maximum Volts Phase AB  
                MBRegInfos[(int)RegEnum.MaxVPhAB_Shark] = new RegInfoModbus(3106, 3, 0x10, 1);
				// Maximum Volts Phase BC  
                MBRegInfos[(int)RegEnum.MaxVPhBC_Shark] = new RegInfoModbus(3108, 3, 0x10, 1);
				// Maximum Volts Phase CA  
                MBRegInfos[(int)RegEnum.MaxVPhCA_Shark] = new RegInfoModbus(3110, 3, 0x10, 1);
				// Maximum Amps Phase A Demand
                MBRegInfos[(int)RegEnum.MaxAPhADmd_Shark] = new RegInfoModbus(3112, 3, 0x10, 1);
				// Maximum Amps Phase B Demand
                MBRegInfos[(int)RegEnum.MaxAPhBDmd_Shark] = new RegInfoModbus(3114, 3, 0x10, 1);
				// Maximum Amps Phase C Demand  
                MBRegInfos[(int)RegEnum.MaxAPhCDmd_Shark] = new RegInfoModbus(3116, 3, 0x10, 1);
				// Maximum Watts Positive Demand 
                MBRegInfos[(int)RegEnum.MaxkWPosDmd_Shark] = new RegInfoModbus(3118, 3, 0x10, 1);
				// Maximum var Positive Demand   
                MBRegInfos[(int)RegEnum.MaxkvarPosDmd_Shark] = new RegInfoModbus(3120, 3, 0x10, 1);
				// Maximum Watts Negative Demand  
                MBRegInfos[(int)RegEnum.MaxkWNegDmd_Shark] = new RegInfoModbus(3122, 3, 0x10, 1);
				// Maximum var Negative Demand  
                MBRegInfos[(int)RegEnum.MaxkvarNegDmd_Shark] = new RegInfoModbus(3124, 3, 0x10, 1);
				// Maximum VA Demand 
                MBRegInfos[(int)RegEnum.MaxkVADmd_Shark] = new RegInfoModbus(3126, 3, 0x10, 1);
				// Maximum Power Factor Positive Demand
                MBRegInfos[(int)RegEnum.MaxPFPosDmd_Shark] = new RegInfoModbus(3128, 3, 0x10, 1);
				// Maximum Power Factor Negative Demand
                MBRegInfos[(int)RegEnum.MaxPFNegDmd_Shark] = new RegInfoModbus(3130, 3, 0x10, 1);
				// Maximum Frequency 
                MBRegInfos[(int)RegEnum.MaxFreq_Shark] = new RegInfoModbus(3132, 3, 0x10, 1);
				// Meter Status
                MBRegInfos[(int)RegEnum.MeterStatus_Shark] = new RegInfoModbus(5000, 3, 0x10, 0);
				// Limits Status
                MBRegInfos[(int)RegEnum.LimitsStatus_Shark] = new RegInfoModbus(5001, 3, 0x10, 0);
				// Time Since Reset
                MBRegInfos[(int)RegEnum.TimeSinceReset_Shark] = new RegInfoModbus(5002, 3, 0x10, 1);
				// Reset MinMax
                MBRegInfos[(int)RegEnum.ResetMinMax_Shark] = new RegInfoModbus(20000, 3, 0x10, 0);
				// Reset Energy
                MBRegInfos[(int)RegEnum.ResetEnergy_Shark] = new RegInfoModbus(20001, 3, 0x10, 0);
				// Initiate Prog Set Update
                MBRegInfos[(int)RegEnum.InitProgUpdate_Shark] = new RegInfoModbus(22000, 3, 0x10, 0);
				// Terminate Prog Set Update
                MBRegInfos[(int)RegEnum.TermProgUpdate_Shark] = new RegInfoModbus(22001, 3, 0x10, 0);
				// Calculate Prog Set Checksum
                MBRegInfos[(int)RegEnum.CalcProgChecksum_Shark] = new RegInfoModbus(22002, 3, 0x10, 0);
				// Prog Set Checksum
                MBRegInfos[(int)RegEnum.ProgChecksum_Shark] = new RegInfoModbus(22003, 3, 0x10, 0);
				// Write Password
                MBRegInfos[(int)RegEnum.WritePW_Shark] = new RegInfoModbus(22004, 3, 0x10, 0);
				// Initiate Firmware Prog. 
                MBRegInfos[(int)RegEnum.InitFirmwareProg_Shark] = new RegInfoModbus(23000, 3, 0x10, 0);
				// Restart   
                MBRegInfos[(int)RegEnum.Restart_Shark] = new RegInfoModbus(25000, 3, 0x10, 0);
				// Secure    
                MBRegInfos[(int)RegEnum.Secure_Shark] = new RegInfoModbus(26000, 3, 0x10, 11);
				// CT Multiplier 
                MBRegInfos[(int)RegEnum.CTMult_Shark] = new RegInfoModbus(30000, 3, 0x10, 0);
				// CT Denominator
                MBRegInfos[(int)RegEnum.CTDen_Shark] = new RegInfoModbus(30000, 3, 0x10, 0);
				// CT Numerator  
                MBRegInfos[(int)RegEnum.CTNum_Shark] = new RegInfoModbus(30001, 3, 0x10, 0);
				// PT Numerator  
                MBRegInfos[(int)RegEnum.PTNum_Shark] = new RegInfoModbus(30002, 3, 0x10, 0);
				// PT Denominator
                MBRegInfos[(int)RegEnum.PTDen_Shark] = new RegInfoModbus(30003, 3, 0x10, 0);
				// PT Multiplier
                MBRegInfos[(int)RegEnum.PTMult_Shark] = new RegInfoModbus(30004, 3, 0x10, 0);
				// Volt Mode 
                MBRegInfos[(int)RegEnum.PTMode_Shark] = new RegInfoModbus(30004, 3, 0x10, 0);
				// Demand Interval
                MBRegInfos[(int)RegEnum.DmdInt_Shark] = new RegInfoModbus(30005, 3, 0x10, 0);
				// Demand Type   
                MBRegInfos[(int)RegEnum.DmdType_Shark] = new RegInfoModbus(30005, 3, 0x10, 0);
				// Demand Subintervals
                MBRegInfos[(int)RegEnum.DmdSubInt_Shark] = new RegInfoModbus(30005, 3, 0x10, 0);
				// Power Format
                MBRegInfos[(int)RegEnum.PwrScale_Shark] = new RegInfoModbus(30006, 3, 0x10, 0);
				// Energy Digits 
                MBRegInfos[(int)RegEnum.EnergyDigits_Shark] = new RegInfoModbus(30006, 3, 0x10, 0);
				// Energy Scale  
                MBRegInfos[(int)RegEnum.EnergyScale_Shark] = new RegInfoModbus(30006, 3, 0x10, 0);
				// Energy Digits after Decimal
                MBRegInfos[(int)RegEnum.EnergyDigDec_Shark] = new RegInfoModbus(30006, 3, 0x10, 0);
				// Operating Mode Screen Enables
                MBRegInfos[(int)RegEnum.OpModeScrn_Shark] = new RegInfoModbus(30007, 3, 0x10, 0);
				// Settings Flags
                MBRegInfos[(int)RegEnum.Flags_Shark] = new RegInfoModbus(30015, 3, 0x10, 0);
				// Full Scale Current
                MBRegInfos[(int)RegEnum.FullScaleA_Shark] = new RegInfoModbus(30016, 3, 0x10, 0);
				// Designation   
                MBRegInfos[(int)RegEnum.Designation_Shark] = new RegInfoModbus(30017, 3, 0x10, 7);
				// COM1 Reply Delay
                MBRegInfos[(int)RegEnum.COM1Delay_Shark] = new RegInfoModbus(30025, 3, 0x10, 0);
				// COM1 Protocol 
                MBRegInfos[(int)RegEnum.COM1Prot_Shark] = new RegInfoModbus(30025, 3, 0x10, 0);
				// COM1 Baud Rate
                MBRegInfos[(int)RegEnum.COM1Baud_Shark] = new RegInfoModbus(30025, 3, 0x10, 0);
				// COM2 Reply Delay
                MBRegInfos[(int)RegEnum.COM2Delay_Shark] = new RegInfoModbus(30026, 3, 0x10, 0);
				// COM2 Protocol
                MBRegInfos[(int)RegEnum.COM2Prot_Shark] = new RegInfoModbus(30026, 3, 0x10, 0);
				// COM2 Baud Rate
                MBRegInfos[(int)RegEnum.COM2Baud_Shark] = new RegInfoModbus(30026, 3, 0x10, 0);
				// COM2 Address
                MBRegInfos[(int)RegEnum.COM2Addr_Shark] = new RegInfoModbus(30027, 3, 0x10, 0);
				// Limit 1 ID
                MBRegInfos[(int)RegEnum.Limit1_ID_Shark] = new RegInfoModbus(30028, 3, 0x10, 0);
				// Limit 1 Out High
                MBRegInfos[(int)RegEnum.Limit1_OutHigh_Shark] = new RegInfoModbus(30029, 3, 0x10, 0);
				// Limit 1 In High
                MBRegInfos[(int)RegEnum.Limit1_InHigh_Shark] = new RegInfoModbus(30030, 3, 0x10, 0);
				// Limit 1 Out Low
                MBRegInfos[(int)RegEnum.Limit1_OutLow_Shark] = new RegInfoModbus(30031, 3, 0x10, 0);
				// Limit 1 In Low
                MBRegInfos[(int)RegEnum.Limit1_InLow_Shark] = new RegInfoModbus(30032, 3, 0x10, 0);
				// Limit 2 ID
                MBRegInfos[(int)RegEnum.Limit2_ID_Shark] = new RegInfoModbus(30033, 3, 0x10, 0);
				// Limit 2 Out High
                MBRegInfos[(int)RegEnum.Limit2_OutHigh_Shark] = new RegInfoModbus(30034, 3, 0x10, 0);
				// Limit 2 In High
                MBRegInfos[(int)RegEnum.Limit2_InHigh_Shark] = new RegInfoModbus(30035, 3, 0x10, 0);
				// Limit 2 Out Low
                MBRegInfos[(int)RegEnum.Limit2_OutLow_Shark] = new RegInfoModbus(30036, 3, 0x10, 0);
				// Limit 2 In Low
                MBRegInfos[(int)RegEnum.Limit2_InLow_Shark] = new RegInfoModbus(30037, 3, 0x10, 0);
				// Limit 3 ID
                MBRegInfos[(int)RegEnum.Limit3_ID_Shark] = new RegInfoModbus(30038, 3, 0x10, 0);
				// Limit 3 Out High
                MBRegInfos[(int)RegEnum.Limit3_OutHigh_Shark] = new RegInfoModbus(30039, 3, 0x10, 0);
				// Limit 3 In High
                MBRegInfos[(int)RegEnum.Limit3_InHigh_Shark] = new RegInfoModbus(30040, 3, 0x10, 0);
				// Limit 3 Out Low
                MBRegInfos[(int)RegEnum.Limit3_OutLow_Shark] = new RegInfoModbus(30041, 3, 0x10, 0);
				// Limit 3 In Low
                MBRegInfos[(int)RegEnum.Limit3_InLow_Shark] = new RegInfoModbus(30042, 3, 0x10, 0);
				// Limit 4 ID
                MBRegInfos[(int)RegEnum.Limit4_ID_Shark] = new RegInfoModbus(30043, 3, 0x10, 0);
				// Limit 4 Out High
                MBRegInfos[(int)RegEnum.Limit4_OutHigh_Shark] = new RegInfoModbus(30044, 3, 0x10, 0);
				// Limit 4 In High
                MBRegInfos[(int)RegEnum.Limit4_InHigh_Shark] = new RegInfoModbus(30045, 3, 0x10, 0);
				// Limit 4 Out Low
                MBRegInfos[(int)RegEnum.Limit4_OutLow_Shark] = new RegInfoModbus(30046, 3, 0x10, 0);
				// Limit 4 In Low
                MBRegInfos[(int)RegEnum.Limit4_InLow_Shark] = new RegInfoModbus(30047, 3, 0x10, 0);
				// Limit 5 ID
                MBRegInfos[(int)RegEnum.Limit5_ID_Shark] = new RegInfoModbus(30048, 3, 0x10, 0);
				// Limit 5 Out High
                MBRegInfos[(int)RegEnum.Limit5_OutHigh_Shark] = new RegInfoModbus(30049, 3, 0x10, 0);
				// Limit 5 In High
                MBRegInfos[(int)RegEnum.Limit5_InHigh_Shark] = new RegInfoModbus(30050, 3, 0x10, 0);
				// Limit 5 Out Low
                MBRegInfos[(int)RegEnum.Limit5_OutLow_Shark] = new RegInfoModbus(30051, 3, 0x10, 0);
				// Limit 5 In Low
                MBRegInfos[(int)RegEnum.Limit5_InLow_Shark] = new RegInfoModbus(30052, 3, 0x10, 0);
				// Limit 6 ID
                MBRegInfos[(int)RegEnum.Limit6_ID_Shark] = new RegInfoModbus(30053, 3, 0x10, 0);
				// Limit 6 Out High
                MBRegInfos[(int)RegEnum.Limit6_OutHigh_Shark] = new RegInfoModbus(30054, 3, 0x10, 0);
				// Limit 6 In High
                MBRegInfos[(int)RegEnum.Limit6_InHigh_Shark] = new RegInfoModbus(30055, 3, 0x10, 0);
				// Limit 6 Out Low
                MBRegInfos[(int)RegEnum.Limit6_OutLow_Shark] = new RegInfoModbus(30056, 3, 0x10, 0);
				// Limit 6 In Low
                MBRegInfos[(int)RegEnum.Limit6_InLow_Shark] = new RegInfoModbus(30057, 3, 0x10, 0);
				// Limit 7 ID
                MBRegInfos[(int)RegEnum.Limit7_ID_Shark] = new RegInfoModbus(30058, 3, 0x10, 0);
				// Limit 7 Out High
                MBRegInfos[(int)RegEnum.Limit7_OutHigh_Shark] = new RegInfoModbus(30059, 3, 0x10, 0);
				// Limit 7 In High
                MBRegInfos[(int)RegEnum.Limit7_InHigh_Shark] = new RegInfoModbus(30060, 3, 0x10, 0);
				// Limit 7 Out Low
                MBRegInfos[(int)RegEnum.Limit7_OutLow_Shark] = new RegInfoModbus(30061, 3, 0x10, 0);
				// Limit 7 In Low
                MBRegInfos[(int)RegEnum.Limit7_InLow_Shark] = new RegInfoModbus(30062, 3, 0x10, 0);
				// Limit 8 ID
                MBRegInfos[(int)RegEnum.Limit8_ID_Shark] = new RegInfoModbus(30063, 3, 0x10, 0);
				// Limit 8 Out High
                MBRegInfos[(int)RegEnum.Limit8_OutHigh_Shark] = new RegInfoModbus(30064, 3, 0x10, 0);
				// Limit 8 In High
                MBRegInfos[(int)RegEnum.Limit8_InHigh_Shark] = new RegInfoModbus(30065, 3, 0x10, 0);
				// Limit 8 Out Low
                MBRegInfos[(int)RegEnum.Limit8_OutLow_Shark] = new RegInfoModbus(30066, 3, 0x10, 0);
				// Limit 8 In Low
                MBRegInfos[(int)RegEnum.Limit8_InLow_Shark] = new RegInfoModbus(30067, 3, 0x10, 0);
				// Secondary: Sanity
                MBRegInfos[(int)RegEnum.SecSanity_Shark] = new RegInfoModbus(40001, 3, 0x10, 0);
				// Secondary: Volts A
                MBRegInfos[(int)RegEnum.SecVoltsA_Shark] = new RegInfoModbus(40002, 3, 0x10, 0);
				// Secondary: Volts B
                MBRegInfos[(int)RegEnum.SecVoltsB_Shark] = new RegInfoModbus(40003, 3, 0x10, 0);
				// Secondary: Volts C
                MBRegInfos[(int)RegEnum.SecVoltsC_Shark] = new RegInfoModbus(40004, 3, 0x10, 0);
				// Secondary: Amps A
                MBRegInfos[(int)RegEnum.SecAmpsA_Shark] = new RegInfoModbus(40005, 3, 0x10, 0);
				// Secondary: Amps B 
                MBRegInfos[(int)RegEnum.SecAmpsB_Shark] = new RegInfoModbus(40006, 3, 0x10, 0);
				// Secondary: Amps C 
                MBRegInfos[(int)RegEnum.SecAmpsC_Shark] = new RegInfoModbus(40007, 3, 0x10, 0);
				// Secondary: kw
                MBRegInfos[(int)RegEnum.Seckw_Shark] = new RegInfoModbus(40008, 3, 0x10, 0);
				// Secondary: kvar   
                MBRegInfos[(int)RegEnum.Seckvar_Shark] = new RegInfoModbus(40009, 3, 0x10, 0);
				// Secondary: kVA       
                MBRegInfos[(int)RegEnum.SeckVA_Shark] = new RegInfoModbus(40010, 3, 0x10, 0);
				// Secondary: Power Factor
                MBRegInfos[(int)RegEnum.SecPF_Shark] = new RegInfoModbus(40011, 3, 0x10, 0);
				// Secondary: Frequency
                MBRegInfos[(int)RegEnum.SecFreq_Shark] = new RegInfoModbus(40012, 3, 0x10, 0);
				// Secondary: Volts AB
                MBRegInfos[(int)RegEnum.SecVoltsAB_Shark] = new RegInfoModbus(40013, 3, 0x10, 0);
				// Secondary: Volts BC
                MBRegInfos[(int)RegEnum.SecVoltsBC_Shark] = new RegInfoModbus(40014, 3, 0x10, 0);
				// Secondary: Volts CA 
                MBRegInfos[(int)RegEnum.SecVoltsCA_Shark] = new RegInfoModbus(40015, 3, 0x10, 0);
				// Secondary: CT Num
                MBRegInfos[(int)RegEnum.SecCTNum_Shark] = new RegInfoModbus(40016, 3, 0x10, 0);
				// Secondary: CT Mult 
                MBRegInfos[(int)RegEnum.SecCTMult_Shark] = new RegInfoModbus(40017, 3, 0x10, 0);
				// Secondary: CT Den
                MBRegInfos[(int)RegEnum.SecCTDen_Shark] = new RegInfoModbus(40018, 3, 0x10, 0);
				// Secondary: PT Num    
                MBRegInfos[(int)RegEnum.SecPTNum_Shark] = new RegInfoModbus(40019, 3, 0x10, 0);
				// Secondary: PT Mult  
                MBRegInfos[(int)RegEnum.SecPTMult_Shark] = new RegInfoModbus(40020, 3, 0x10, 0);
				// Secondary: PT Den 
                MBRegInfos[(int)RegEnum.SecPTDen_Shark] = new RegInfoModbus(40021, 3, 0x10, 0);
				// Secondary: kWh Pos 
                MBRegInfos[(int)RegEnum.SeckWhPos_Shark] = new RegInfoModbus(40022, 3, 0x10, 1);
				// Secondary: kWh Neg 
                MBRegInfos[(int)RegEnum.SeckWhNeg_Shark] = new RegInfoModbus(40024, 3, 0x10, 1);
				// Secondary: kvarh Pos 
                MBRegInfos[(int)RegEnum.SeckvarhPos_Shark] = new RegInfoModbus(40026, 3, 0x10, 1);
				// Secondary: kvarh Neg 
                MBRegInfos[(int)RegEnum.SeckvarhNeg_Shark] = new RegInfoModbus(40028, 3, 0x10, 1);
				// Secondary: kVAh      
                MBRegInfos[(int)RegEnum.SeckVAh_Shark] = new RegInfoModbus(40030, 3, 0x10, 1);
				// Secondary: Amps N
                MBRegInfos[(int)RegEnum.SecAmpsN_Shark] = new RegInfoModbus(40032, 3, 0x10, 0);
				// Secondary: Reset Energy
                MBRegInfos[(int)RegEnum.SecResetEnergy_Shark] = new RegInfoModbus(40100, 3, 0x10, 0);
				// Name
                MBRegInfos[(int)RegEnum.Name_Shark] = new RegInfoModbus(1, 3, 0x10, 7);
				// Serial Number
                MBRegInfos[(int)RegEnum.SerialNum_Shark] = new RegInfoModbus(9, 3, 0x10, 7);
				// Device Type
                MBRegInfos[(int)RegEnum.DevType_Shark] = new RegInfoModbus(17, 3, 0x10, 0);
				// Firmware Version
                MBRegInfos[(int)RegEnum.FirmwareVer_Shark] = new RegInfoModbus(18, 3, 0x10, 1);
				// Map Version
                MBRegInfos[(int)RegEnum.MapVer_Shark] = new RegInfoModbus(20, 3, 0x10, 0);
				// Configuration Register
                MBRegInfos[(int)RegEnum.Config_Shark] = new RegInfoModbus(21, 3, 0x10, 0);
				// ASIC Version
                MBRegInfos[(int)RegEnum.ASICVer_Shark] = new RegInfoModbus(22, 3, 0x10, 0);
				// GE Part Number
                MBRegInfos[(int)RegEnum.GEPartNum_Shark] = new RegInfoModbus(40, 3, 0x10, 7);
                // Communications Status
                MBRegInfos[(int)RegEnum.Comm] = new RegInfoModbus(0, 0, 0, -1);
                // Filtered Communications Status
                MBRegInfos[(int)RegEnum.CommF] = new RegInfoModbus(0, 0, 0, -1);
			} // try 
			catch (Exception ex) {
				// MBRegInfos was assigned before the entries were filled. After a failure here,
				// later constructors still return at the guard and do not rebuild the table.
				LogWriteEntry (LogLevel.ALWAYS, "Error in InitMBRegInfoShark. " + ex.Message, EventLogEntryType.Error);
			}
		}
		// Port is already open
		// Don't go through the entire browse menu for just one device on a port, use Address to get to it directly
		// Address is passed as argument Adr, should be between 0 and 247
		// Name is passed as argument Nam, up to 31 characters, to be displayed.
		// 
        public DDIShark(Port Por, int A, string N, int DevID, bool UseDB)
            : base(Por, A, N, DeviceTypes.SHARK100, DevID, UseDB)
        {
            // TypeName is passed as the label with every packet this class sends.
            TypeName = "Shark 100";
			S = new ModbusProtocol (Por);
			// NumRegs is 232, including the two communications registers that Poll and Receive
			// skip.
			NumRegs = (int)RegEnum.NumRegs;
			// Regs must exist before InitRegInfo, which fills it by index.
			Regs = new RegisterList (NumRegs);
			InitRegInfo ();	// Semi static RegInfo
			// This must run before the first Poll, which reads MBRegInfos for every register
			// index.
			InitMBRegInfo ();
            // AEMSetup only sets GetRequest flags; nothing goes to the meter until Poll runs.
            AEMSetup();
			// LCB routes each reply to Receive; Poll and Receive pass it with every packet they
			// send.
			LCB = new LLICallback (Receive);
            // The default password stays in place until ConfigRead loads a stored one.
            PW = 5555;
            PWEn = false;
		}

        // Requests a read of the configuration registers (CT multiplier through the last limit)
        private void ReadConfig()
        {
            // Indices 129 to 193 are 65 registers covering Modbus words 30000 to 30067. Poll sends
            // them as two reads, 30000-30007 and 30015-30067, because the gap from 30007 to 30015
            // is more than four words.
            for (int R = (int)RegEnum.CTMult_Shark; R <= (int)RegEnum.Limit8_InLow_Shark; R++) {
                // GetRequest is one-shot: Receive clears it once the register's last word arrives,
                // and Poll keeps asking until then.
                Regs[R].GetRequest = true;
            }
        }

        // This registers stuff needed to get stuff going in the driver
        private void AEMSetup()
        {
            // The configuration reads come first, then the realtime, energy and demand readings.
            // With the addresses in InitMBRegInfo these become three more reads: 1000-1029,
            // 1100-1117 and 2000-2019. That makes five packets on the first poll.
            ReadConfig();
            Regs[(int)RegEnum.VPhA_Shark].GetRequest = true;
            Regs[(int)RegEnum.VPhB_Shark].GetRequest = true;
            Regs[(int)RegEnum.VPhC_Shark].GetRequest = true;
            Regs[(int)RegEnum.VPhAB_Shark].GetRequest = true;
            Regs[(int)RegEnum.VPhBC_Shark].GetRequest = true;
            Regs[(int)RegEnum.VPhCA_Shark].GetRequest = true;
            Regs[(int)RegEnum.APhA_Shark].GetRequest = true;
            Regs[(int)RegEnum.APhB_Shark].GetRequest = true;
            Regs[(int)RegEnum.APhC_Shark].GetRequest = true;
            Regs[(int)RegEnum.ANeu_Shark].GetRequest = true;
            Regs[(int)RegEnum.Freq_Shark].GetRequest = true;
            Regs[(int)RegEnum.PF_Shark].GetRequest = true;
            Regs[(int)RegEnum.kW_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvar_Shark].GetRequest = true;
            Regs[(int)RegEnum.kVA_Shark].GetRequest = true;
            Regs[(int)RegEnum.kWPosDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvarPosDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.kWNegDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvarNegDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.kVADmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.PFPosDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.PFNegDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.kWhDel_Shark].GetRequest = true;
            Regs[(int)RegEnum.kWhRec_Shark].GetRequest = true;
            Regs[(int)RegEnum.kWhNet_Shark].GetRequest = true;
            Regs[(int)RegEnum.kWhTot_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvarhPos_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvarhNeg_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvarhNet_Shark].GetRequest = true;
            Regs[(int)RegEnum.kvarhTot_Shark].GetRequest = true;
            Regs[(int)RegEnum.kVAhTot_Shark].GetRequest = true;
            Regs[(int)RegEnum.APhADmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.APhBDmd_Shark].GetRequest = true;
            Regs[(int)RegEnum.APhCDmd_Shark].GetRequest = true;
        }

        // Currently, handling of UseAEM_DB is better located in the various Calls in DDI.cs instead
        // of here.  Future implementations may want it here, as this seems to work only when DDI is new'ed
        public override void SetCustomNaming(ClientSecPerms objClientSecPerms, Int32 RegID, String Name, double Scale, double Offset)
        {
            // A fresh RegisterInfo built from the shared entry carries the new name for this
            // register only; RegInfos is left as it was.
            RegisterInfo RegInfo = new RegisterInfo(RegInfos[RegID]);
            RegInfo.Name = Name;
            Regs[RegID].Info = RegInfo;
            // Scale and Offset are narrowed to float, the precision the register and the database
            // call keep.
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            // The in-memory change applies even without the database. With it, the same values are
            // stored, so InitRegInfo loads them again for a new instance of this device.
            if (UseAEM_DB) {
                Registers dal = new Registers();
                dal.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }

        // Sprintf - print a string based on the TYPE of data
        public override void Sprintf(Register R, out String Buf)
        {
            // Every path assigns Buf, including the catch, which returns the exception text
            // instead of throwing to the caller.
            try {
                    int i;
                // Starting empty lets the ASCII case append characters one at a time.
                Buf = "";
                switch (R.Info.Type) {
                case ((ushort)DataTypes.TMB_Float_Shark) :   // 15
                    // Offset is added before Scale multiplies, so raw 120.0 with Offset 0.5 and
                    // Scale 2 prints 241.
                    Buf = String.Format("{0}", (R.floatValueSwap() + R.Offset) * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_Int16_Shark) :   // 18
                    // The float result is cast back to Int16, dropping any fraction. Raw 100 with
                    // Offset 0 and Scale 1.5 prints 150.
                    Buf = String.Format("{0}", (Int16)((R.shortValueSwap() + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_UInt16_Shark) :   // 16
                    // Same Offset-then-Scale rule, truncated to an unsigned 16-bit value.
                    Buf = String.Format("{0}", (UInt16)((R.ushortValueSwap() + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_Int32_Shark) :   // 19
                    // Energy counters: the signed 32-bit value plus Offset, times Scale, truncated
                    // back to Int32.
                    Buf = String.Format("{0}", (Int32)((R.intValueSwap() + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_UInt32_Shark) :   // 17
                    Buf = String.Format("{0}", (UInt32)((R.uintValueSwap() + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_ASCII_Shark) :   // 20
                        // Copies bytes as characters until Size is reached or a zero byte appears,
                        // so a 16-byte name with no zero prints all 16 characters.
                        for (i=0; (i < R.Info.Size) && (R.Value[i] != 0); i++) 
                            Buf += Convert.ToChar(R.Value[i]);
                    break;
                case ((ushort)DataTypes.TMB_MType_Shark) :   // 21
                    // Bit 0 of the first byte adds the transducer prefix, and the low three bits
                    // of the second byte give the V-switch number. Bytes 0x01 and 0x03 print
                    // "Transducer, V-switch 3".
                    if ((R.Value[0] & 0x01)==1)
                        Buf = "Transducer, ";
                    else
                        Buf = "";
                    Buf = Buf + String.Format("V-switch {0}", ((UInt16)(R.Value[1] & 0x07)));
                    break;
                case ((ushort)DataTypes.TMB_MStat_Shark) :   // 22
                    // Six low bits all set means every EEPROM block passed. Any other pattern
                    // shows the failed block bits of the first byte.
                    if ((R.Value[0] & 0x3F) == 0x3F)
                        Buf = "EEPROM Ok";
                    else
                        Buf = "EEPROM Failure: " + (R.Value[0] & 0x3F);
                    // The state comes from the whole second byte; codes other than the five listed
                    // print as Undefined followed by their number.
                    Buf = Buf + ", State: ";
                    switch ((R.Value[1] & 0xFF))
                    {
                        case 0x01: Buf = Buf + "1=Run"; break;
                        case 0x02: Buf = Buf + "2=Limp"; break;
                        case 0x0A: Buf = Buf + "10=Prog Set Update via buttons"; break;
                        case 0x0B: Buf = Buf + "11=Prog Set Update via IrDA"; break;
                        case 0x0C: Buf = Buf + "12=Prog Set Update via COM2"; break;
                        default: Buf = Buf + "Undefined: " + (R.Value[1] & 0xFF); break;
                    }
                    break;
                case ((ushort)DataTypes.TMB_LStat_Shark) :   // 23
                    // Both bytes print as two-digit hex, so 0x0A and 0xFF give "SP1: 0Ah  SP2:
                    // FFh".
                    Buf = String.Format("SP1: {0:X2}h  SP2: {1:X2}h", R.Value[0], R.Value[1]);
                    break;
                case ((ushort)DataTypes.TMB_TSince_Shark) :   // 24
                    {
                        // The register's double value is divided by 250 and truncated to whole
                        // seconds. Example: 25,000,000 gives 100000 s, printed as "1 days,
                        // 03:46:40".
                        UInt64 s = (UInt64)((double)R.dValue() / 250.0);
                        Buf = String.Format ("{0} days, {1:D2}:{2:D2}:{3:D2}", s / 86400, (s / 3600) % 24, (s / 60) % 60, s % 60);
                        break;
                    }
                case ((ushort)DataTypes.TMB_CTm_Shark): // 25
                    // The multiplier is the second byte of word 30000 and the denominator, in the
                    // next case, is the first byte. The two registers therefore read different
                    // halves of the same reply word.
                    Buf = String.Format("{0}", R.Value[1] * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_CTd_Shark): // 26
                    // The first byte of word 30000, times Scale.
                    Buf = String.Format("{0}", R.Value[0] * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_PTm_Shark): // 27
                    // A twelve-bit value: the first byte plus the high nibble of the second byte
                    // moved up four bits. Bytes 0x10 and 0x20 give 16 + 512 = 528.
                    Buf = String.Format("{0}", (R.Value[0] + ((R.Value[1] & 0xF0) << 4)) * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_PTh_Shark): // 28
                    // Only the low nibble of the second byte selects the volt mode; the high
                    // nibble belongs to the PT multiplier.
                    switch ((R.Value[1] & 0x0F))
                    {
                    case 0x00: Buf = "3 element Wye"; break;
                    case 0x01: Buf = "Delta 2CTs"; break;
                    case 0x03: Buf = "2.5 element Wye"; break;
                    default:   Buf = "Undefined: " + (R.Value[1] & 0x0F); break;
                    }
                    break;
                case ((ushort)DataTypes.TMB_DmdInt_Shark): // 29
                    // The interval is the low six bits of the first byte of word 30005, so values
                    // run from 0 to 63 before Scale.
                    Buf = String.Format("{0}", (R.Value[0] & 0x3F) * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_DmdType_Shark): // 30
                    // Bit 7 of the second byte chooses rolling over block; dValue returns the same
                    // bit as 0 or 1.
                    if ((R.Value[1] & 0x80) == 0) Buf = "Block";
                    else Buf = "Rolling";
                    break;
                case ((ushort)DataTypes.TMB_DmdSubInt_Shark): // 31
                    // Low three bits of the second byte of word 30005, so 0 to 7 before Scale.
                    Buf = String.Format("{0}", (R.Value[1] & 0x07) * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_PEFmt1_Shark): // 32
                    // High nibble of the first byte of word 30006; codes other than 0, 3, 6 and 8
                    // print as Undefined.
                    switch ((R.Value[0] & 0xF0) >> 4)
                    {
                    case 0x0: Buf = "units"; break;
                    case 0x3: Buf = "kilo"; break;
                    case 0x6: Buf = "mega"; break;
                    case 0x8: Buf = "auto"; break;
                    default:  Buf = "Undefined: " + ((R.Value[0] & 0xF0) >> 4); break;
                    }
                    break;
                case ((ushort)DataTypes.TMB_PEFmt2_Shark): // 33
                    // The digit count is the low two bits plus 5, so field values 0 to 3 print as
                    // 5 to 8 with Scale 1.
                    Buf = String.Format("{0}", ((R.Value[0] & 0x03) + 5) * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_PEFmt3_Shark): // 34
                    // Bits 4 to 6 of the second byte; only 0, 3 and 6 have names.
                    switch ((R.Value[1] & 0x70) >> 4)
                    {
                    case 0x0: Buf = "units"; break;
                    case 0x3: Buf = "kilo"; break;
                    case 0x6: Buf = "mega"; break;
                    default:  Buf = "Undefined: " + ((R.Value[1] & 0x70) >> 4); break;
                    }
                    break;
                case ((ushort)DataTypes.TMB_PEFmt4_Shark): // 35
                    // Low three bits of the second byte of word 30006, times Scale.
                    Buf = String.Format("{0}", (R.Value[1] & 0x07) * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_OpMode_Shark): // 36
                    // The whole second byte of word 30007, times Scale.
                    Buf = String.Format("{0}", R.Value[1] * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_UserFlags_Shark): // 37
                    // The whole word, times Scale and truncated to 16 bits, printed as four hex
                    // digits.
                    Buf = String.Format("{0:X4}", (UInt16)(R.ushortValueSwap() * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_COMDelay_Shark): // 38
                    // The low nibble of the first byte counts 50 ms steps, so a nibble of 3 with
                    // Scale 1 prints "150 ms".
                    Buf = String.Format("{0} ms", (R.Value[0] & 0x0F) * 50 * R.Scale);
                    break;
                case ((ushort)DataTypes.TMB_COMProt_Shark): // 39
                    // Bits 4 to 6 of the second byte of the COM word; only 1, 2 and 3 have names.
                    switch ((R.Value[1] & 0x70) >> 4)
                    {
                    case 0x1: Buf = "Modbus RTU"; break;
                    case 0x2: Buf = "Modbus ASCII"; break;
                    case 0x3: Buf = "DNP"; break;
                    default:  Buf = "Undefined: " + ((R.Value[1] & 0x70) >> 4); break;
                    }
                    break;
                case ((ushort)DataTypes.TMB_COMBaud_Shark): // 40
                    // Low three bits of the second byte. Only 1, 2, 4 and 6 have a rate; any other
                    // code, including 0, prints as Undefined.
                    switch (R.Value[1] & 0x07)
                        {
                            case 0x1: Buf = "9600"; break;
                            case 0x2: Buf = "19200"; break;
                            case 0x4: Buf = "38400"; break;
                            case 0x6: Buf = "57600"; break;
                            default:  Buf = "Undefined: " + (R.Value[1] & 0x07); break;
                    }
                    break;
                case ((ushort)DataTypes.TMB_10thPercent_Shark): // 41
                    // Signed tenths of a percent: raw 955 with Scale 1 prints "95.5% of full
                    // scale", and a negative raw value prints as a negative percentage.
                    Buf = String.Format("{0:F1}% of full scale", ((float)R.shortValueSwap() * 0.1 * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_SecVLN_Shark): // 42
                    // Raw words map linearly around 2047: 2047 gives 0, 4094 gives 150 and 0 gives
                    // -150, before Offset and Scale are applied.
                    Buf = String.Format("{0}", (float)(((double)(150) * ((double)R.ushortValueSwap() - 2047.0) / 2047.0 + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_SecA_Shark): // 43
                    // The same mapping with a span of 10, so raw 4094 gives 10 and raw 0 gives
                    // -10.
                    Buf = String.Format("{0}", (float)(((double)(10) * ((double)(R.ushortValueSwap()) - 2047.0) / 2047.0 + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_SecPwr_Shark): // 44
                    // The same mapping with a span of 3000, so raw 3070 gives about 1499.
                    Buf = String.Format("{0}", (float)(((double)(3000) * ((double)(R.ushortValueSwap()) - 2047.0) / 2047.0 + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_SecPF_Shark): // 45
                    // The raw word minus 2047, divided by 1000, so raw 3047 gives 1.0 and raw 1047
                    // gives -1.0.
                    Buf = String.Format("{0}", (float)(((((double)(R.ushortValueSwap()) - 2047.0) / 1000.0) + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_SecFreq_Shark): // 46
                    // Linear from 45 at raw 0 to 75 at raw 4095, so raw 2047 gives about 60.
                    Buf = String.Format("{0}", (float)((45.0 + ((double)R.ushortValueSwap() / 4095.0) * 30.0 + R.Offset) * R.Scale));
                    break;
                case ((ushort)DataTypes.TMB_SecVLL_Shark): // 47
                    // A span of 300; the subtraction from 2047 is done in integers before the
                    // division by 2047.0.
                    Buf = String.Format("{0}", (float)(((double)(300) * (R.ushortValueSwap() - 2047) / 2047.0 + R.Offset) * R.Scale));
                    break;
                default:
                    // Any other type code, including the two communications types, uses the base
                    // formatting.
                    base.Sprintf(R, out Buf);
                    break;
                }
            }
            catch (Exception e) {
                // The message replaces the output, so callers see the error text where the value
                // would appear.
                Buf = "Exception in Sprintf, " + e.Message;
            }
        }

        // sprintfdValue - print a string based on the TYPE of data, using the double value instead of the register.
        public override void SprintfdValue(Register R, double V, out String Buf)
        {
            // Formats a value already computed elsewhere, so no Offset or Scale is applied here.
            try {
                switch (R.Info.Type) {
                case ((ushort)DataTypes.TMB_Float_Shark):   // 15
                    Buf = String.Format("{0}", V);
                    break;
                case ((ushort)DataTypes.TMB_Int16_Shark):   // 18
                    // The casts drop the fraction, so V = -3.7 prints -3 for the Int16 type.
                    Buf = String.Format("{0}", (Int16)V);
                    break;
                case ((ushort)DataTypes.TMB_UInt16_Shark):   // 16
                    Buf = String.Format("{0}", (UInt16)V);
                    break;
                case ((ushort)DataTypes.TMB_Int32_Shark):   // 19
                    Buf = String.Format("{0}", (Int32)V);
                    break;
                case ((ushort)DataTypes.TMB_UInt32_Shark):   // 17
                    Buf = String.Format("{0}", (UInt32)V);
                    break;
                default:
                    // Bit-field, string and secondary types are not handled here and go to the
                    // base method.
                    base.SprintfdValue(R, V, out Buf);
                    break;
                }
            }
            catch (Exception e) {
                Buf = "Exception in SprintfdValue, " + e.Message;
            }
        }

        // dValue - converts a Register to a double
        public override double dValue(Register R)
        {
            // Returns the numeric value times Scale. Unlike Sprintf it never adds Offset, and for
            // the secondary types it returns the raw word rather than the rescaled reading.
            switch (R.Info.Type) {
            case ((ushort)DataTypes.TMB_Float_Shark):   // 15
                // Float registers: the swapped float times Scale.
                return R.floatValueSwap() * R.Scale;
            case ((ushort)DataTypes.TMB_Int16_Shark):   // 18
                return R.shortValueSwap() * R.Scale;
            case ((ushort)DataTypes.TMB_UInt16_Shark):   // 16
            case ((ushort)DataTypes.TMB_MType_Shark):   // 21
            case ((ushort)DataTypes.TMB_MStat_Shark):   // 22
            case ((ushort)DataTypes.TMB_LStat_Shark):   // 23
            case ((ushort)DataTypes.TMB_OpMode_Shark):   // 36
            case ((ushort)DataTypes.TMB_UserFlags_Shark):   // 37
            case ((ushort)DataTypes.TMB_SecVLN_Shark):   // 42
            case ((ushort)DataTypes.TMB_SecA_Shark):   // 43
            case ((ushort)DataTypes.TMB_SecPwr_Shark):   // 44
            case ((ushort)DataTypes.TMB_SecPF_Shark):   // 45
            case ((ushort)DataTypes.TMB_SecFreq_Shark):   // 46
            case ((ushort)DataTypes.TMB_SecVLL_Shark):   // 47
                // All of these return the whole unsigned word, so status and flag types give their
                // raw 16 bits and secondary types give the count before Sprintf's rescaling.
                return R.ushortValueSwap() * R.Scale;
            case ((ushort)DataTypes.TMB_Int32_Shark):   // 19
                // Signed 32-bit energy counters times Scale.
                return R.intValueSwap() * R.Scale;
            case ((ushort)DataTypes.TMB_UInt32_Shark):   // 17
            case ((ushort)DataTypes.TMB_TSince_Shark):   // 24
                // Time since reset returns the raw count, not divided by 250 as Sprintf does, and
                // passes through float on the way.
                return (float)R.uintValueSwap() * R.Scale;
            case ((ushort)DataTypes.TMB_10thPercent_Shark):   // 41
                // Signed tenths, so raw 955 returns 95.5 with Scale 1.
                return ((float)R.shortValueSwap() * 0.1 * R.Scale);
            case ((ushort)DataTypes.TMB_CTm_Shark):   // 25
                // The same byte choices as Sprintf: Value[1] for the multiplier and Value[0] for
                // the denominator.
                return R.Value[1] * R.Scale;
            case ((ushort)DataTypes.TMB_CTd_Shark):   // 26
                return R.Value[0] * R.Scale;
            case ((ushort)DataTypes.TMB_PTm_Shark):   // 27
                // The same twelve-bit combination as Sprintf: bytes 0x10 and 0x20 give 528.
                return (R.Value[0] + ((R.Value[1] & 0xF0) << 4)) * R.Scale;
            case ((ushort)DataTypes.TMB_PTh_Shark):   // 28
                // The volt mode code itself (0, 1 or 3 for the named modes), times Scale.
                return (R.Value[1] & 0x0F) * R.Scale;
            case ((ushort)DataTypes.TMB_DmdInt_Shark):   // 29
                return ((R.Value[0] & 0x3F) * R.Scale);
            case ((ushort)DataTypes.TMB_DmdType_Shark):   // 30
                // Returns 0 for block and 1 for rolling, times Scale.
                return (((R.Value[1] & 0x80) >> 7) * R.Scale);
            case ((ushort)DataTypes.TMB_DmdSubInt_Shark):   // 31
                return ((R.Value[1] & 0x07) * R.Scale);
            case ((ushort)DataTypes.TMB_PEFmt1_Shark):   // 32
                return (((R.Value[0] & 0xF0) >> 4) * R.Scale);
            case ((ushort)DataTypes.TMB_PEFmt2_Shark):   // 33
                // The digit count itself, 5 to 8, matching the number Sprintf prints.
                return (((R.Value[0] & 0x03) + 5) * R.Scale);
            case ((ushort)DataTypes.TMB_PEFmt3_Shark):   // 34
                return (((R.Value[1] & 0x70) >> 4) * R.Scale);
            case ((ushort)DataTypes.TMB_PEFmt4_Shark):   // 35
                return ((R.Value[1] & 0x07) * R.Scale);
            case ((ushort)DataTypes.TMB_COMDelay_Shark):   // 38
                // Returns the raw nibble, not the 50 ms multiple that Sprintf prints.
                return ((R.Value[0] & 0x0F) * R.Scale);
            case ((ushort)DataTypes.TMB_COMProt_Shark):   // 39
                return (((R.Value[1] & 0x70) >> 4) * R.Scale);
            case ((ushort)DataTypes.TMB_COMBaud_Shark):   // 40
                // Returns the baud code, not the rate; Sprintf holds the mapping from code to
                // rate.
                return ((R.Value[1] & 0x07) * R.Scale);
            default:
                // Types without a case here use the base conversion.
                return base.dValue(R);
            }
        }

        /// <summary>
        /// Encodes V into a byte buffer by type and hands it to R.Set. Each 16-bit word is written
        /// high byte first, so V = 1000 gives bytes 3 and 232.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            // Eight bytes are allocated for every type; only the first two or four are filled and
            // the rest stay zero.
            Byte[] Val = new Byte[8];
            switch (R.Info.Type) {
            case ((ushort)DataTypes.TMB_UInt32_Shark):
                // fall through
            case ((ushort)DataTypes.TMB_Int32_Shark):
                // The low word is taken as V cast to UInt16, which wraps modulo 65536. The high
                // word divides by 65536, so the two halves together hold the whole value.
                // This layout is what the write path sends.
                Val[0] = (byte)(((UInt16)V) / 256);
                Val[1] = (byte)(((UInt16)V) % 256);
                // Bytes 2 and 3 hold the high word, again high byte first; V = 1000 gives 3, 232,
                // 0, 0.
                Val[2] = (byte)((((UInt32)(V / 65536.0)) / 256));
                Val[3] = (byte)((((UInt32)(V / 65536.0)) % 256));
                break;
            case ((ushort)DataTypes.TMB_UInt16_Shark):
                // fall through
            case ((ushort)DataTypes.TMB_Int16_Shark):
                // One word only, high byte first.
                Val[0] = (byte)(((UInt16)V) / 256);
                Val[1] = (byte)(((UInt16)V) % 256);
                break;
            default:
                // Every other type, including the bit-field and status types, is written as a
                // single 16-bit word built the same way.
                Val[0] = (byte)(((UInt16)V) / 256);
                Val[1] = (byte)(((UInt16)V) % 256);
                break;
            }
            // The buffer goes to the register's Set; Poll later copies the register's OutValue
            // into a preset packet.
            R.Set(Val);
        }

        /// <summary>
        /// Builds a fresh request packet for this meter: 260 data bytes, read-holding-registers by
        /// default, and Len 4 for the start and count fields. Callers switch MsgT and Len for input
        /// reads and preset writes.
        /// </summary>
        ModbusPacket GetNewPkt (String Name, Boolean Resp, Byte Address)
        {
            ModbusPacket MBPkt = new ModbusPacket();
            MBPkt.Data = new Byte[260];
            MBPkt.Name = Name;
            MBPkt.Response = Resp;
            MBPkt.Addr = Address;
            MBPkt.MsgT = (byte)(TModbusFunctions.eReadHoldingRegisters);
            // Len 4 covers the two start bytes and two count bytes; writes raise it to 5 plus the
            // byte count.
            MBPkt.Len = 4;
            MBPkt.DeviceType = DeviceTypes.SHARK100;
            return MBPkt;
        }

        // ConfigRead
        // Reads the programmable settings password from the database
        public override void ConfigRead()
        {
            // The base configuration loads first; the mode test below reads its result.
            base.ConfigRead();
            SEAbusConfig Cfg = P.Config;
            // Config mode 1 skips the password lookup entirely and leaves PW and PWEn as they
            // were.
            if (Cfg.Mode == 1) {
                return;
            }

            SqlConnection objSQLCon = null;
            try {
                    // A null connection returns at once and leaves the defaults unchanged.
                    objSQLCon = GetAEM_DB();
                    if (objSQLCon == null) {
                        return;
                    }
                objSQLCon.Open();
                try {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = objSQLCon;
                    cmd.CommandText = "SELECT PW FROM SEA_Devices WHERE DeviceID = @DevID";
                    cmd.Parameters.AddWithValue("@DevID", DevID);

                    SqlDataReader dr = cmd.ExecuteReader();
                    // The result of Read is not checked. If no row matches, reading column 0
                    // throws, the inner catch logs it, and PW is left unchanged.
                    dr.Read();
                    // NULL in the column means no stored password, so PWEn becomes false and PW
                    // goes back to 5555.
                    if (dr.IsDBNull(0)) {
                        PWEn = false;
                        PW = 5555;
                    } else {
                        PWEn = true;
                        String sPW = dr.GetString(0);
                        // The column is text. Convert.ToUInt16 throws on non-numeric text or on
                        // values above 65535, and the inner catch logs it. By then PWEn has
                        // already been set to true.
                        PW = Convert.ToUInt16(sPW);
                    }
                    cmd.Cancel();
                    dr.Close();
                }
                catch (Exception ex) {
                    LogWriteEntry(LogLevel.ALWAYS, "Error in DDIShark.ConfigRead: " + ex.Message, EventLogEntryType.Error);
                }
                // This close is reached after both success and a logged failure in the inner
                // block.
                objSQLCon.Close();
            }
            catch (Exception ex) {
                // Failures getting or opening the connection are swallowed without logging.
                String Dummy = ex.Message;
            }
        }

        // ConfigWrite
        // Call if a value in the DDI is updated
        public override void ConfigWrite()
        {
            // Base settings are written first, then this device's password column.
            base.ConfigWrite();

            try {
                SqlConnection objSQLCon = GetAEM_DB();
                if (objSQLCon == null) {
                    return;
                }
                objSQLCon.Open();
                try {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = objSQLCon;
                    // With PWEn set, the password is stored as its decimal text, matching the
                    // string parse in ConfigRead. Without it the column is set to NULL, which
                    // ConfigRead reads back as the 5555 default.
                    if (PWEn) {
                        cmd.CommandText = "UPDATE SEA_Devices SET PW=@PW WHERE DeviceID=@DevID";
                        cmd.Parameters.AddWithValue("@PW", PW.ToString());
                    } else {
                        cmd.CommandText = "UPDATE SEA_Devices SET PW=NULL WHERE DeviceID=@DevID";
                    }
                    // The device parameter is added after the branch so that both statements bind
                    // it.
                    cmd.Parameters.AddWithValue("@DevID", DevID);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex) {
                    LogWriteEntry(LogLevel.ALWAYS, "Error in DDIShark.ConfigWrite: " + ex.Message, EventLogEntryType.Error);
                }
                objSQLCon.Close();
            }
            catch (Exception ex) {
                // Connection failures are swallowed; only failures of the update itself are
                // logged.
                ex.ToString();
            }
        }

		// PollAll
		// Find registers that are requested, build any Modbus packet
		// neccesary, and send up to the Port.
		public override void Poll()
        {
            // Each call sends reads for every pending register. It then sends either the pending
            // writes or, while a settings update is open, the terminate step. GetRequest flags
            // stay set until Receive clears them, so a lost reply is retried on the next poll.
            LogWriteEntry (LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try {
                // Each sent packet is also passed as the callback context from which Receive reads
                // the request range, so a new packet is made after every send.
                ModbusPacket InPkt = GetNewPkt(Name, true, (byte)Address);
				// One flag per Modbus address from 0 to 65535 for holding-register reads; Needed4
				// covers input-register addresses up to 9999.
				Boolean[] Needed = new Boolean [65536];	// Requested
                Boolean[] Needed4 = new Boolean [10000];	// Requested (function 4)
				int i;
                // Go through the list of registers getting all of the requests and being register file
                for(i=0; i < NumRegs-2; i++) {
                    // A register is read when a one-shot GetRequest is pending or ContinGet is
                    // above zero. The loop bound leaves out the last two indices, Comm and CommF.
                    if (Regs[i].GetRequest || Regs[i].ContinGet > 0) {
                        if (MBRegInfos[i].ReadFn == (byte)(TModbusFunctions.eReadHoldingRegisters)) {  // 3
							// Marks RegNum through RegNum + Type, every word the register spans.
							for (int j = 0; j <= MBRegInfos[i].Type; j++)
                                if (MBRegInfos[i].RegNum + j <= 65535)
                                    Needed[MBRegInfos[i].RegNum + j] = true;
						}
						else if (MBRegInfos[i].ReadFn == (byte)(TModbusFunctions.eReadInputRegisters)) {  // 4
							// Input-register spans are marked only below 10000, the size of
							// Needed4.
							for (int j = 0; j <= MBRegInfos[i].Type; j++)
								if (MBRegInfos[i].RegNum + j <= 9999)
									Needed4 [MBRegInfos[i].RegNum + j] = true;
						}
					}
				}
				// Runs are built greedily in address order.
				int st = -1, en = -1;		// start and end of run
				for(i=0; i <= 65535; i++) {
					if (Needed [i]) {
                        // A run is closed when the next needed address is more than 4 past the
                        // last one, so up to three unused words in between are read anyway. A run
                        // is also closed once en - st has reached 60, which caps it at 61 words.
                        // Example: needed 1000-1029 then 1100 gives 1100 - 1029 = 71, which closes
                        // the first run.
                        if (st == -1)
							st = i;		// New run
						else if (en != -1 && ((i - en) > 4 || (en - st) >= 60)) {
                            // The packet carries a zero-based start (st - 1) and a word count,
                            // each high byte first. The run 1000-1029 gives bytes 3, 231, 0, 30.
                            InPkt.Data [0] = (byte)((st-1)/256);
                            InPkt.Data [1] = (byte)((st-1)%256);
                            InPkt.Data [2] = (byte)((en-st+1)/256);
                            InPkt.Data [3] = (byte)((en-st+1)%256);
                            ((ModbusProtocol)S).SendPacket (InPkt, LCB, this, InPkt, TypeName);
                            InPkt = GetNewPkt(Name, true, (byte)Address);
                            // The address that broke the run opens the next one.
                            st = i;
						}
						// en always tracks the last needed address, so the count includes any
						// skipped gap words.
						en = i;
					}
				}
				// The final run is still open after the loop and is flushed here the same way.
				if (st != -1) {
					if (en == -1)
						en = st;
                    InPkt.Data [0] = (byte)((st-1)/256);
                    InPkt.Data [1] = (byte)((st-1)%256);
                    InPkt.Data [2] = (byte)((en-st+1)/256);
                    InPkt.Data [3] = (byte)((en-st+1)%256);
                    ((ModbusProtocol)S).SendPacket (InPkt, LCB, this, InPkt, TypeName);
                    InPkt = GetNewPkt(Name, true, (byte)Address);
                }
				  
				st = -1; en = -1;		// start and end of run
				// Input-register runs merge by the same gap rule but close once en - st reaches
				// 50, giving at most 51 words, and are sent with MsgT switched to function 4.
				for(i=0; i < 9999; i++) {
					if (Needed4 [i]) {
						if (st == -1)
							st = i;		// New run
						else if (en != -1 && ((i - en) > 4 || (en - st) >= 50)) {
                            InPkt.Data [0] = (byte)(((st-1))/256);	// First Element
                            InPkt.Data [1] = (byte)(((st-1))%256);
                            InPkt.Data [2] = (byte)((en-st+1)/256);		// Length
                            InPkt.Data [3] = (byte)((en-st+1)%256);
                            InPkt.MsgT = (byte)(TModbusFunctions.eReadInputRegisters);		// Send as input read
                            ((ModbusProtocol)S).SendPacket (InPkt, LCB, this, InPkt, TypeName);
                            InPkt = GetNewPkt(Name, true, (byte)Address);
                            st = i;
						}
						en = i;
					}
				}
				if (st != -1) {
					if (en == -1)
						en = st;
                    InPkt.Data [0] = (byte)((st-1)/256);	// First Element
                    InPkt.Data [1] = (byte)((st-1)%256);
                    InPkt.Data [2] = (byte)((en-st+1)/256);	// Length
                    InPkt.Data [3] = (byte)((en-st+1)%256);
                    InPkt.MsgT = (byte)(TModbusFunctions.eReadInputRegisters);	// Send as input read
                    ((ModbusProtocol)S).SendPacket (InPkt, LCB, this, InPkt, TypeName);
                    InPkt = GetNewPkt (Name, true, (byte)Address);
                }
				// Writes are gathered only outside a settings update. While one is open, the else
				// branch only waits to terminate it, and SetRequest flags stay pending.
				if (!ProgSetUpdate) {
                    Boolean[] SetNeeded = new Boolean [65536];	// Requested
                    Boolean SNeeded = false;      // do we need to set anything?
					for(i=0; i < NumRegs-2; i++) {
                        // A register is written when SetRequest is set and its write function is
                        // preset-multiple-registers; its span RegNum..RegNum+Type is marked.
                        if (Regs [i].SetRequest && MBRegInfos [i].WriteFn == (byte)(TModbusFunctions.ePresetMultipleRegisters)) {
							for (int j = 0; j <= MBRegInfos [i].Type; j++) {
								if (MBRegInfos [i].RegNum + j < 65536) {
									SetNeeded [MBRegInfos [i].RegNum + j] = true;
                                    SNeeded = true;
                                    // Any write into 22004 up to 39999 opens a settings update,
                                    // and the flag is raised here before anything is sent. That
                                    // range covers the password, firmware, restart and secure
                                    // commands and the 30000-range settings. The reset commands at
                                    // 20000 and 20001 and the 40000-range secondary registers are
                                    // written without it.
                                    if (MBRegInfos[i].RegNum >= 22004 && MBRegInfos[i].RegNum < 40000) {
                                        ProgSetUpdate = true;
                                    }
                                }
                            }
						}
					}
                    InPkt.MsgT = (byte)(TModbusFunctions.ePresetMultipleRegisters);
                    // The update opens by writing PW into word 22000, the Initiate Prog Update
                    // entry: start bytes 0x55EF, which is zero-based 21999, count 1, two data
                    // bytes. With PW 5555 the data bytes are 21 and 179.
                    if(ProgSetUpdate) {
                        // Write 0x55EF @ 0x16, 1, 2, password
                        InPkt.Data [0] = 0x55;
                        InPkt.Data [1] = 0xEF;
                        InPkt.Data [2] = 0x00;
                        InPkt.Data [3] = 0x01;
                        InPkt.Data [4] = 2;
                        // Len is the five header bytes (start, count, byte count) plus the data, 7
                        // here.
                        InPkt.Len = (byte)(5 + InPkt.Data [4]);
                        InPkt.Data [5] = (byte)(PW / 256);	// Password
                        InPkt.Data [6] = (byte)(PW % 256);
                        ((ModbusProtocol)S).SendPacket (InPkt, LCB, this, InPkt, TypeName);
                        // The next packet is reset to an empty preset so that the write runs below
                        // start from Len 5.
                        InPkt = GetNewPkt (Name, true, (byte)Address);
                        InPkt.MsgT = (byte)(TModbusFunctions.ePresetMultipleRegisters);
                        InPkt.Data [4] = 0;
                        InPkt.Len = 5;
                    }
					st = -1; en = -1;		// start and end of run
                    if (SNeeded) {
                        // Only words 20000 to 40099 are scanned for writes. Runs must be
                        // contiguous, so even a one-word gap closes a run. A run also closes once
                        // en - st reaches 11, so one preset carries at most 12 words.
                        for (i = 20000; i < 40100; i++) {
                            if (SetNeeded[i]) {
                                if (st == -1)
                                    st = i;		// New run
                                else if (en != -1 && ((i - en) > 1 || (en - st) >= 11)) {
                                    // The header holds the zero-based start, the word count, then
                                    // the byte count (twice the words); Len is 5 plus the bytes.
                                    // Run 30028-30032 gives start bytes 117 and 75, count 5, 10
                                    // bytes and Len 15.
                                    InPkt.Data[0] = (byte)((st - 1) / 256);
                                    InPkt.Data[1] = (byte)((st - 1) % 256);
                                    InPkt.Data[2] = (byte)((en - st + 1) / 256);
                                    InPkt.Data[3] = (byte)((en - st + 1) % 256);
                                    InPkt.Data[4] = (byte)((en - st + 1) * 2);
                                    InPkt.Len = (byte)(5 + InPkt.Data[4]);
                                    int pd;
                                    // pd walks the data area just after the five header bytes.
                                    pd = 5;
                                    // Several logical registers share one Modbus address (30000,
                                    // 30004, 30005, 30006, 30025, 30026). Only the first requested
                                    // match in enum order supplies the packed bytes, and every
                                    // requested match has SetRequest cleared.
                                    for (int j = st; j <= en; j++) {
                                        Boolean Found = false;
                                        // Each word gets a full scan for registers whose RegNum
                                        // equals it. A multi-word register matches only at its
                                        // first word, and its whole Size is copied there. Its
                                        // following words then match nothing and add no bytes.
                                        for (int k = 0; k < NumRegs - 2; k++) {
                                            if (Regs[k].SetRequest && MBRegInfos[k].WriteFn == (byte)TModbusFunctions.ePresetMultipleRegisters && MBRegInfos[k].RegNum == j) {
                                                Regs[k].SetRequest = false;
                                                if (!Found) {
                                                    DDI.memcpy(ref InPkt.Data, pd, Regs[k].OutValue, (int)Regs[k].Info.Size);
                                                    // pd advances by the register's byte Size, not by
                                                    // two, so the packed data follows each register's
                                                    // declared length.
                                                    pd += Regs[k].Info.Size;
                                                    Found = true;
                                                }
                                            }
                                        }
                                    }
                                    ((ModbusProtocol)S).SendPacket(InPkt, LCB, this, InPkt, TypeName);
                                    InPkt = GetNewPkt(Name, true, (byte)Address);
                                    // The fresh packet is turned back into an empty preset before
                                    // the next run is filled.
                                    InPkt.MsgT = (byte)(TModbusFunctions.ePresetMultipleRegisters);
                                    InPkt.Data[4] = 0;
                                    InPkt.Len = 5;
                                    st = i;
                                }
                                en = i;
                            }
                        }
                    }
                    // The last open run of writes is flushed the same way.
                    if (st != -1) {
                        if (en == -1)
                            en = st;
                        InPkt.Data[0] = (byte)((st - 1) / 256);
                        InPkt.Data[1] = (byte)((st - 1) % 256);
                        InPkt.Data[2] = (byte)((en - st + 1) / 256);
                        InPkt.Data[3] = (byte)((en - st + 1) % 256);
                        InPkt.Data[4] = (byte)((en - st + 1) * 2);
                        InPkt.Len = (byte)(5 + InPkt.Data[4]);
                        int pd;
                        pd = 5;
                        for (int j = st; j <= en; j++) {
                            Boolean Found = false;
                            for (i = 0; i < NumRegs - 2; i++) {
                                // This last run checks SetRequest before copying, as the loop
                                // above does. Registers sharing an address are handled the
                                // same way in both.
                                if (Regs[i].SetRequest && MBRegInfos[i].WriteFn == (byte)TModbusFunctions.ePresetMultipleRegisters && MBRegInfos[i].RegNum == j) {
                                    Regs[i].SetRequest = false;
                                    if (!Found) {
                                        DDI.memcpy(ref InPkt.Data, pd, Regs[i].OutValue, (int)Regs[i].Info.Size);
                                        pd += Regs[i].Info.Size;
                                        Found = true;
                                    }
                                }
                            }
                        }
                        ((ModbusProtocol)S).SendPacket(InPkt, LCB, this, InPkt, TypeName);
                        InPkt = GetNewPkt(Name, true, (byte)Address);
                    }
                    // After the writes, the checksum register is marked unset and requested; index
                    // 123 is CalcProgChecksum_Shark. A one-word read of word 22002 (start bytes
                    // 0x55F1) is also sent at once, with the packet's default read function.
                    // Receive answers that reply by writing the checksum back.
                    if (ProgSetUpdate) {
                        Regs[123].ValueSet = false;
                        Regs[123].GetRequest = true;
                        InPkt = GetNewPkt(Name, true, (byte)Address);
                        InPkt.Data[0] = 0x55;
                        InPkt.Data[1] = 0xF1;
                        InPkt.Data[2] = 0x00;
                        InPkt.Data[3] = 1;
                        ((ModbusProtocol)S).SendPacket(InPkt, LCB, this, InPkt, TypeName);
                    }
                }
                else {
                    // ValueSet on the checksum register turns true only after the read sent above
                    // has been answered. That is also when Receive stamped
                    // ProgSetUpdate_CSMWriteTime.
                    if (Regs[(int)RegEnum.CalcProgChecksum_Shark].ValueSet) {
                        // Give the other devices 5 seconds of read requests to automatically set the terminate prog set request
                        if(System.DateTime.Now.Subtract( ProgSetUpdate_CSMWriteTime).TotalSeconds > 5)
						{
                            InPkt = GetNewPkt(Name, true, (byte)Address);
                            InPkt.MsgT = (byte)(TModbusFunctions.ePresetMultipleRegisters);
                            InPkt.Data [4] = 0;
                            InPkt.Len = 5;
                            // The terminate step writes 0xFFFF to word 22001, the Terminate Prog
                            // Update entry (start bytes 0x55F0, count 1, two data bytes).
                            InPkt.Data[0] = 0x55;
                            InPkt.Data[1] = 0xF0;
                            InPkt.Data[2] = 0x00;
                            InPkt.Data[3] = 1;
                            InPkt.Data[4] = 2;
                            InPkt.Len = (byte)(5 + InPkt.Data[4]);
                            InPkt.Data[5] = (byte)(0xFF);
                            InPkt.Data[6] = (byte)(0xFF);
                            ((ModbusProtocol)S).SendPacket(InPkt, LCB, this, InPkt, TypeName);
                            // Clearing the flag lets the next Poll gather writes again.
                            ProgSetUpdate = false;
                            // To be sure everything's ok, read the status config.
                            ReadConfig();
                        }
                    }
                }
            } 
			catch(Exception ex) {
                // Errors from any step are logged only at DEBUG level; pending flags stay as they
                // were for the next call.
                LogWriteEntry (LogLevel.DEBUG, "Error in DDIShark.Poll " + ex.Message, EventLogEntryType.Error);
			}
		}

		// What to do with a return message
        public override void Receive(RawPacket Pkt, UInt32 Err, Object P1, Object P2, Byte[] Frm)
        {
            // Every reply is logged at the ALWAYS level with its error code and length.
            LogWriteEntry(LogLevel.ALWAYS, "DDIShark: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            try {
                // The base handles the reply first and sets Failed. On failure nothing here runs,
                // and pending GetRequest flags stay set for the next poll.
                base.Receive (Pkt, Err, P1, P2, Frm);
				if (Failed)
					return;
                // P2 is the request packet that was passed to SendPacket; its first four bytes
                // give the range that was asked for.
                ModbusPacket InPkt = (ModbusPacket)P2;
                // A reply with the error bit set in its function code is logged and dropped,
                // leaving every register of that run still requested.
                if ((Pkt.MsgT & (byte)TModbusFunctions.eMBError) != 0)  // Modbus error
				{                    
						LogWriteEntry(LogLevel.DEBUG, "DDIShark: Receive found Modbus exception code " + Pkt.Len, EventLogEntryType.Error);
						return;
				}
				
				// calculate start and end of run in Modbus terms
				UInt64 st = 0, en = 0;
				switch (Pkt.MsgT) {
				case (byte)TModbusFunctions.eReadHoldingRegisters:
					// The request's zero-based start is turned back into the one-based RegNum
					// form. Bytes 3, 231 with count 0, 30 give st 1000 and en 1029.
					st = (ulong)(1 + (ulong)InPkt.Data[0] * 256 + InPkt.Data[1]);
					en = (ulong)(st + (ulong)InPkt.Data [2] * 256 + InPkt.Data [3] - 1);
					break;
				case (byte)TModbusFunctions.eReadInputRegisters:
					st = (ulong)(1 + InPkt.Data[0] * 256 + InPkt.Data[1]);
					en = (ulong)(st + (ulong)InPkt.Data [2] * 256 + InPkt.Data [3] - 1);
					break;
				}

				// Preset replies match neither read case here, so apart from the base handling
				// they are ignored.
				switch (Pkt.MsgT) {
				case (byte)TModbusFunctions.eReadHoldingRegisters:
				case (byte)TModbusFunctions.eReadInputRegisters:
                    int i, j;
					// pd indexes the reply payload and advances two bytes per requested word,
					// including gap words that no register claims.
					int pd = 0;
                    for (j = (int)st; j <= (int)en; j++)
					{
						// This stops when the reply runs out of data. The comparison requires a
						// whole word left, so reads stay inside the payload.
						if (pd + 2 > Pkt.Len)
							return;
                        // Every register whose span RegNum..RegNum+Type contains word j receives
                        // that word. Registers sharing a word, such as CTMult and CTDen at 30000,
                        // therefore each get the same two bytes.
                        for (i = 0; i < NumRegs - 2; i++)
						{
							if (j >= MBRegInfos[i].RegNum) {
								int rr;
								// rr is the word's position inside the register; its two bytes go
								// to Value[rr*2] and Value[rr*2+1].
								if ((rr = j - MBRegInfos[i].RegNum) <= MBRegInfos[i].Type) {
                                    LogWriteEntry(LogLevel.ALWAYS, "DDIShark.Receive reading register " + j + " into " + Regs[i].Info.Name, EventLogEntryType.Information);
									if (MBRegInfos[i].Type != 0) {
                                        // A word is copied only when Size has room for it;
                                        // otherwise an error is logged and that word is skipped.
                                        if (RegInfos[i].Size >= (rr + 1) * 2) {
                                            Regs[i].Value[rr * 2] = Pkt.Data[pd];
                                            Regs[i].Value[rr * 2 + 1] = Pkt.Data[pd + 1];
                                        }
                                        else
                                        {
                                            LogWriteEntry(LogLevel.ALWAYS, "DDIShark.Receive: Register size too small.  Register: " + Regs[i].Info.Name, EventLogEntryType.Error);
                                        }
										// The register counts as read only when its last word (rr
										// == Type) arrives, so a reply cut short leaves it
										// requested for the next poll.
										if ((int)MBRegInfos[i].Type == rr) {
											Regs[i].ValueSet = true;
											Regs[i].GetRequest = false;
											Regs[i].DoCallBacks ();
										}
									}
									else { // single Modbus register
                                        // A single-word register of 2 bytes takes the word into
                                        // its first two bytes.
                                        if (RegInfos[i].Size == 2 && MBRegInfos[i].Type == 0) {
                                            Regs[i].Value[rr * 2] = Pkt.Data[pd];
                                            Regs[i].Value[rr * 2 + 1] = Pkt.Data[pd + 1];
                                            LogWriteEntry(LogLevel.DEBUG, "DDIShark.Receive: Copied " + (Regs[i].Value[rr * 2] + Regs[i].Value[rr * 2 + 1] * 256) + " into register " + Regs[i].Info.Name, EventLogEntryType.Information);
                                        }
                                        else if (RegInfos[i].Size == 4 && MBRegInfos[i].Type == 1) {
                                            Regs[i].Value[rr * 2] = Pkt.Data[pd];
                                            Regs[i].Value[rr * 2 + 1] = Pkt.Data[pd + 1];
                                            if ((Regs[i].Value[rr * 2 + 1] & 0x80) != 0) {
                                                Regs[i].Value[rr * 2 + 2] = 0xff;
                                                Regs[i].Value[rr * 2 + 3] = 0xff;
                                            }
                                            else {
                                                Regs[i].Value[rr * 2 + 2] = 0;
                                                Regs[i].Value[rr * 2 + 3] = 0;
                                            }
                                        }
										// Single-word registers are marked set, unrequested and
										// notified as soon as their one word arrives.
										Regs[i].ValueSet = true;
										Regs[i].GetRequest = false;
										Regs[i].DoCallBacks ();
                                        LogWriteEntry(LogLevel.ALWAYS, "DDIShark.Receive did callbacks for Modbus Reg #" + j + " value " + Regs[i].Value[0] + Regs[i].Value[1] * 256 + " copied into " + Regs[i].Info.Name, EventLogEntryType.Information);
									}
								}
							}
						}
						pd += 2;
						// During a settings update, once word 22002 has been stored, its value is
						// written back to word 22003 (start bytes 0x55F2) as the settings
						// checksum. The time is recorded for Poll's five-second wait.
						if (j == 22002 && ProgSetUpdate)	// Calc prog set checksum
						{
                            // The checksum goes through dValue, so the register's Scale applies,
                            // and the result is truncated to 16 bits.
                            UInt16 nnn = (UInt16)dValue(Regs[(int)RegEnum.CalcProgChecksum_Shark]);
                            ModbusPacket OutPkt = GetNewPkt(Name, true, (byte)Address);
                            OutPkt.MsgT = (byte)TModbusFunctions.ePresetMultipleRegisters;
							OutPkt.Data [4] = 0;
							OutPkt.Len = 5;
                            OutPkt.Data[0] = 0x55;
                            OutPkt.Data[1] = 0xF2;
                            OutPkt.Data[2] = 0x00;
                            OutPkt.Data[3] = 1;
                            OutPkt.Data[4] = 2;
                            OutPkt.Len = (byte)(5 + OutPkt.Data[4]);
                            // The checksum is written high byte first, like every other word this
                            // class sends.
                            OutPkt.Data[5] = (byte)(nnn / 256);
                            OutPkt.Data[6] = (byte)(nnn % 256);
                            ((ModbusProtocol)S).SendPacket(OutPkt, LCB, this, Pkt, TypeName);
                            ProgSetUpdate_CSMWriteTime = System.DateTime.Now;
                        }
					}
					break;
				case (byte)TModbusFunctions.eMBDiagnostic:
                    // A diagnostic reply counts as a loopback success only when its length and
                    // first three data bytes are all zero.
                    if (Pkt.Len == 0 && Pkt.Data[0] == 0 && Pkt.Data[1] == 0 && Pkt.Data[2] == 0)
						LogWriteEntry (LogLevel.ALWAYS, "DDIShark.Receive: Modbus loopback test succeeded!", EventLogEntryType.Information);
					break;
				}
            }
            catch (Exception ex) {
                // Decoding errors are logged at DEBUG level and the rest of the reply is dropped.
                LogWriteEntry (LogLevel.DEBUG, "Error in DDIShark.Receive: " + ex.Message, EventLogEntryType.Error);
            }

        }

    	/// <summary>
    	/// Static catalogue writer. It makes sure the lookup rows exist and replaces every
    	/// SEA_DTRegisters row for device type 404 with one row per RegEnum value. It then marks
    	/// the default registers. It returns status text instead of throwing: the count followed by
    	/// "registers OK", or an error message.
    	/// </summary>
    	public static String DBRegAdd()
		{
			try
			{
                SqlConnection objSQLCon = DDI.GetAEM_DB_Static();
                if (objSQLCon == null) {
                    // With no connection the method returns a message; nothing is written.
                    return "Error opening database";
                }
				Int32 eDev = 404;	// Shark 100
				Int32 E;
                // The static table is built here too, so this method works even when no device
                // instance exists.
                InitStaticRegInfo();

				objSQLCon.Open();
				try {
				SqlCommand objCommand;
				objCommand = new SqlCommand();
				objCommand.Connection = objSQLCon;
				
				// Pre-database type defines
				try {
                    // Each lookup insert has its own empty catch, so a failing insert is ignored
                    // and the next one still runs.
                    objCommand.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (2, 'Modbus RTU');";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (8, 'Modbus TCP');";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
                    objCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				// Connection Types
                try {
                    // Each connection type joins a protocol (2 or 8) with a connectivity and port
                    // table (1 or 2) inserted above; types 3, 4, 13 and 14 are the four
                    // combinations.
                    objCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (3, 2, 1, 1);";
                    objCommand.ExecuteNonQuery();
                }
                catch {
                }
                try {
                    objCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (4, 2, 2, 2);";
                    objCommand.ExecuteNonQuery();
                }
                catch {
                }
                try {
                    objCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (13, 8, 1, 1);";
                    objCommand.ExecuteNonQuery();
                }
                catch {
                }
                try {
                    objCommand.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (14, 8, 2, 2);";
                    objCommand.ExecuteNonQuery();
                }
				catch {
				}
				
				// Add Device Type
				try {
					objCommand.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (404, 'Shark 100', 1423137482249080000);";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					// Links device type 404 to each of the four connection types, again ignoring
					// any insert that fails.
					objCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (404, 3);";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (404, 4);";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (404, 13);";
					objCommand.ExecuteNonQuery();
				} catch {
				}
				try {
					objCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (404, 14);";
					objCommand.ExecuteNonQuery();
				} catch {
				}

				// Delete all old registers (there probably aren't any)
				objCommand.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID";
				// Rows for this device type are deleted before inserting, so each run leaves
				// exactly the rows for the current table.
				objCommand.Parameters.Clear();
				objCommand.Parameters.AddWithValue("@DevTypeID", eDev);
				objCommand.ExecuteNonQuery();
				// Add all registers
                for (E = 0; E < (Int32)RegEnum.NumRegs; E++) {
                    // DataTypeID is always written as 8, the same value DBRegCheck expects.
                    objCommand.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
                    objCommand.Parameters.Clear();
                    objCommand.Parameters.AddWithValue("@DevTypeID", eDev);
                    objCommand.Parameters.AddWithValue("@RegisterID", E);
                    objCommand.Parameters.AddWithValue("@Name", RegInfos[E].Name);
                    // The category goes through DevMgr.RegCat2AEMCat, the same mapping DBRegCheck
                    // applies when comparing.
                    objCommand.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[E].Category));
                    objCommand.Parameters.AddWithValue("@DDEName", RegInfos[E].DDEName);
                    objCommand.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[E].RegType);
                    objCommand.ExecuteNonQuery();
				}
                // Parameters are cleared because the two updates below build their SQL from enum
                // integers instead.
                objCommand.Parameters.Clear();
                // Set some of the registers as defaults
                // Realtime registers
                objCommand.CommandText = "UPDATE SEA_DTRegisters SET DefRTReg=1 WHERE DevTypeID = " + eDev + " AND RegisterID IN (" + (Int32)RegEnum.APhA_Shark + ", " + (Int32)RegEnum.APhB_Shark + ", " + (Int32)RegEnum.APhC_Shark + ", " + (Int32)RegEnum.VPhA_Shark + ", " + (Int32)RegEnum.VPhB_Shark + ", " + (Int32)RegEnum.VPhC_Shark + ", " + (Int32)RegEnum.VPhAB_Shark + ", " + (Int32)RegEnum.VPhBC_Shark + ", " + (Int32)RegEnum.VPhCA_Shark + ", " + (Int32)RegEnum.Freq_Shark + ", " + (Int32)RegEnum.PF_Shark + ", " + (Int32)RegEnum.kW_Shark + ", " + (Int32)RegEnum.kVA_Shark + ", " + (Int32)RegEnum.kWhDel_Shark + ", " + (Int32)RegEnum.kWhRec_Shark + ", " + (Int32)RegEnum.kWhNet_Shark + ", " + (Int32)RegEnum.kWhTot_Shark + ")";
                objCommand.ExecuteNonQuery();
                // Only kW and kVA get the DefSDReg flag.
                objCommand.CommandText = "UPDATE SEA_DTRegisters SET DefSDReg=1 WHERE DevTypeID = " + eDev + " AND RegisterID IN (" + (Int32)RegEnum.kW_Shark + ", " + (Int32)RegEnum.kVA_Shark + ")";
                objCommand.ExecuteNonQuery();

				objSQLCon.Close();
                // The reported count is NumRegs, 232, the number of register rows inserted.
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
				}
				catch (Exception ex)
				{
					// Any failure after opening closes the connection and returns the exception
					// text.
					objSQLCon.Close();
					return ex.Message;
				}
			}
			catch (Exception e)
			{
				return(e.Message);
			}
		}


		// Check a register entry vs the DDI file.  Fix discrepancies in the DDI file.
        public static String DBRegCheck()
        {
            // Compares the stored catalogue with the static table and reports the first
            // difference; it writes nothing to the database.
            try {
                SqlConnection objSQLCon = DDI.GetAEM_DB_Static();
                if (objSQLCon == null) {
                    return "Error opening database";
                }
                Int32 eDev = 404;	// Shark 100
                 // Builds the static table if no device has done so yet, so the comparison has
                 // something to compare against.
                 InitStaticRegInfo();

                objSQLCon.Open();

                try {
                SqlCommand objCommand;
                objCommand = new SqlCommand();
                objCommand.Connection = objSQLCon;

                // Rows are ordered by RegisterID so that the nth row lines up with RegEnum value
                // n.
                objCommand.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = @DevTypeID ORDER BY RegisterID";
                objCommand.Parameters.AddWithValue("@DevTypeID", eDev);
                SqlDataReader dr = objCommand.ExecuteReader();
                // Rows are matched by position, so a missing ID shifts every later row and shows
                // up as a mismatch. Rows after the last register are not examined.
                for (Int32 E = 0; E < (Int32)RegEnum.NumRegs; E++) {
                    // One record per possible register
                    if (dr.Read()) {
                        Int32 D = dr.GetInt32(0);
                        Int32 R = dr.GetInt32(1);
                        String N = dr.GetString(2);
                        Int32 C = dr.GetInt32(3);
                        String DDE = dr.GetString(4);
                        Int32 T = dr.GetInt32(5);
                        Int32 X = dr.GetInt32(6);
                        // A row passes only if device type, register ID, register type, name,
                        // mapped category, DDE name and DataTypeID 8 all equal what DBRegAdd
                        // writes.
                        if (D == eDev && R == E && X == (int)RegInfos[E].RegType)
                            if (N == RegInfos[E].Name)
                                if (C == DevMgr.RegCat2AEMCat((int)RegInfos[E].Category))
                                    if (DDE == RegInfos[E].DDEName)
                                        if (T == 8)
                                            continue;
                        // If it gets here then there is a mismatch, and return an error string
                        objSQLCon.Close ();
                            // The first mismatching index is reported and checking stops there.
                            return "Register mismatch at RegID = " + E;
                    }
                    else {
                        objSQLCon.Close ();
                           // Fewer rows than registers is reported with the first index that had
                           // no row.
                           return "Ran out of database registry entries at RegID = " + E;
                    }
                }
                }
                catch (Exception ex) {
                    objSQLCon.Close();
                    return ex.Message;
                }
                objSQLCon.Close();
                // Reached only when every one of the 232 registers matched its row.
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            }
            catch (Exception e)
            {
                // Failures getting or opening the connection come back as the exception text.
                return (e.Message);
            }
        }
    }
}
