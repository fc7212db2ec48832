/*
 * Drives one device type through INCOMProtocol: it turns register reads and commands into request
 * packets, and turns the replies back into numbers and display text. Three static tables are
 * shared by every object of this class. RegInfos describes each register, RegPktInfos says which
 * request and reply offset carries it, and PktInfos holds the header bytes of each request. Regs
 * and Pkts are filled for each new object. Callers set GetRequest on registers or store values
 * through Setd. Poll then turns those flags into packet Send flags and transmits the flagged
 * packets. Receive, installed as the reply callback, clears the flags and copies each register's
 * slice of the reply. Sprintf, dValue and SprintfdValue decode the stored hex characters by data
 * type, and some formulas read the CT and PT ratio registers. DBRegAdd and DBRegCheck write and
 * verify the register list in the SQL Server database from the same RegInfos table.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Messaging;
using System.Security.Cryptography;
using System.Text;
using Siemens.Automation.PMC.Driver.SEA;
using Siemens.Automation.PMC.Driver.SEA.DAL;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using System.Runtime.Remoting;

using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Runtime serialization covers instance fields only, so the static tables RegInfos,
    /// RegPktInfos and PktInfos are never part of a serialized object and are rebuilt by
    /// construction in the receiving process.
    /// </summary>
    [Serializable]
    
    public class DDIDPII : DDI
    {
        /// <summary>
        /// Master register definitions, indexed by RegEnum value and shared by every object of this
        /// class. InitStaticReg fills each slot only once. A Register points at its slot's entry
        /// until custom naming gives it a private copy.
        /// </summary>
        public static RegInfoList RegInfos;
        /// <summary>
        /// Per-register packet locations, indexed by RegEnum value. The first object to run
        /// InitRegPktInfo builds this table, and every later object returns early and reuses it as
        /// it stands.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        /// <summary>
        /// Request header bytes, indexed by PktEnum value. Unlike RegPktInfos, this list is
        /// refilled with identical entries each time an object is constructed, so a rebuild never
        /// changes what an existing object sees.
        /// </summary>
        public static PktInfoList PktInfos;

        /// <summary>
        /// Codes stored as RegisterInfo.Type and switched on in Sprintf, SprintfdValue, dValue and
        /// Setd. A code without a case in one of those methods falls through to the base class
        /// version of that method. For example, THex_DPII has a case in Sprintf but none in dValue.
        /// </summary>
        private enum DataTypes : ushort
        {
            Char = 0, UChar = 1,
            Short = 2, UShort = 3,
            Int = 4, UInt = 5,
            String = 6, UString = 7,
            TDiscrete = 8, TFilter = 9,
            Float = 10, Double = 11,
            TBitField = 12,
            TimeType = 13,  // unix time (long)  seconds since 00:00:00 Jan. 1, 1970
            Other = 14,

            /// <summary>
            /// The device codes start at 15, directly after Other. InitStaticRegInfo stores these
            /// numbers cast to UInt16, so renumbering a member changes how every register using it
            /// is decoded.
            /// </summary>
            TFloat_DPII = 15,
	        TFloatPF_DPII = 16,
	        TFloatFreq_DPII = 17,
	        TUInt24_DPII = 18,
	        TFlags_DPII = 19,
	        TCTRat_DPII = 20,
	        THertz_DPII = 21,
	        TDelay_DPII = 22,
	        TDelta_DPII = 23,
	        TOVAction_DPII = 24,
	        TUVAction_DPII = 25,
	        TPLRAction_DPII = 26,
	        TPUAction_DPII = 27,
	        TPTRat_DPII = 28,
	        TDmdWnd_DPII = 29,
	        TSync_DPII = 30,
	        TProt_DPII = 31,
	        TVolt_DPII = 32,
	        TPDisp_DPII = 33,
	        TInt24_DPII = 34,
	        TTrip_DPII = 35,
	        TAlarm_DPII = 36,
	        TCause_DPII = 37,
	        TDIP_DPII = 38,
	        TUInt_DPII = 39,
	        TInt_DPII  = 40,
	        TUShort_DPII = 41,
	        TShort_DPII = 42,
	        TUChar_DPII = 43,
	        TChar_DPII = 44,
	        TFirm_DPII = 45,
	        TShortFreq_DPII = 46,
	        TEUAmp_DPII = 47,
	        TEUVolt_DPII = 48,
	        TEUWM_DPII = 49,
	        TMWh_DPII = 50,
	        TkWh_DPII = 51,
	        THex_DPII = 52,
	        TDiv_DPII = 53,
	        TCommV_DPII = 54,
	        TPID_DPII = 55,
	        TPSt_DPII = 56
        };

        /// <summary>
        /// Indexes into PktInfos and Pkts. The members count up from 0, so ReqSlaveAction_DPII is
        /// 18 and NumPkts is 19.
        /// </summary>
        public enum PktEnum
        {
            /// <summary>
            /// The requests from here to ReqEnergy_DPII share one COMM value and differ only in
            /// SCOMM. InitPktInfo gives the exact bytes.
            /// </summary>
            ReqStat_DPII = 0,
            ReqStatWACK_DPII,
            ReqAll_DPII,
            ReqCurrent_DPII,
            ReqVoltLL_DPII,
            ReqVoltLN_DPII,
            ReqPower1_DPII,
            ReqPower2_DPII,
            ReqEnergy_DPII,
            ReqSelDisp_DPII,
            ReqShed_DPII,
            ReqRestore_DPII,
            ReqExpDBuf_DPII,
            ReqRstPkD_DPII,
            ReqRstUnit_DPII,
            ReqFLAGs_DPII,
            ReqSETPOINTs_DPII,
            ReqFactSet_DPII,
            /// <summary>
            /// This is the only packet whose sending Poll expands into one transmission per pending
            /// action register instead of a single send.
            /// </summary>
            ReqSlaveAction_DPII,
            /// <summary>
            /// NumPkts is used as the count that sizes both packet lists and bounds every packet
            /// loop, so new packet types must be added above it.
            /// </summary>
            NumPkts
        };

        /// <summary>
        /// Valid registers.
        /// </summary>
        public enum RegEnum
        {
            /// <summary>
            /// Each member's value is an index into RegInfos, RegPktInfos and Regs. DBRegAdd stores
            /// it as RegisterID, so inserting a member shifts every later ID and every stored row.
            /// </summary>
            StdAPhA_DPII = 0,
            StdAPhB_DPII,
            StdAPhC_DPII,
            StdAGnd_DPII,
            StdVPhAB_DPII,
            StdVPhBC_DPII,
            StdVPhCA_DPII,
            StdVPhA_DPII,
            StdVPhB_DPII,
            StdVPhC_DPII,
            StdkW_DPII,
            StdkWD_DPII,
            StdkWh_DPII,
            Stdkvar_DPII,
            StdPF_DPII,
            StdFreq_DPII,
            StdkWh2_DPII,
            /// <summary>
            /// The members from APhA_DPII to Energy_DPII are read from the expanded data buffer
            /// reply, ReqExpDBuf_DPII. Their current, voltage and power values depend on the CT and
            /// PT ratio registers.
            /// </summary>
            APhA_DPII,
            APhB_DPII,
            APhC_DPII,
            VPhAB_DPII,
            VPhBC_DPII,
            VPhCA_DPII,
            VPhA_DPII,
            VPhB_DPII,
            VPhC_DPII,
            ParmDisp_DPII,
            kW_DPII,
            kvar_DPII,
            PkDmd_DPII,
            Freq_DPII,
            Energy_DPII,
            /// <summary>
            /// The members from DivCode_DPII to ProdStat_DPII are all cut from the ReqStatWACK_DPII
            /// reply, in overlapping two-character windows.
            /// </summary>
            DivCode_DPII,
            CommVer_DPII,
            ProdID_DPII,
            ProdStat_DPII,
            Flags_DPII,
            /// <summary>
            /// CTPri_DPII and PTPri_DPII are multipliers inside the EU current, voltage and power
            /// formulas. The constructor requests them so that those formulas have ratios to read.
            /// </summary>
            CTPri_DPII,
            NomFreq_DPII,
            Delay_DPII,
            Delta_DPII,
            OverVAct_DPII,
            UnderVAct_DPII,
            PhLossRevAct_DPII,
            PhUnbalAct_DPII,
            PTPri_DPII,
            DmdWindow_DPII,
            SyncPulse_DPII,
            Protection_DPII,
            NomVolt_DPII,
            TripFlag_DPII,
            AlarmFlag_DPII,
            Cause_DPII,
            Firmware_DPII,
            DipSw1_DPII,
            DipSw2_DPII,
            DipSw3_DPII,
            DipSw4_DPII,
            DipSw5_DPII,
            DipSw6_DPII,
            /// <summary>
            /// The trip-record registers, from TripTripFlag_DPII to TripPF_DPII, come from the
            /// ReqFactSet_DPII reply and reuse the decoders of their live counterparts.
            /// </summary>
            TripTripFlag_DPII,
            TripAlarmFlag_DPII,
            TripCause_DPII,
            TripAPhA_DPII,
            TripAPhB_DPII,
            TripAPhC_DPII,
            TripVPhAB_DPII,
            TripVPhBC_DPII,
            TripVPhCA_DPII,
            TripVPhA_DPII,
            TripVPhB_DPII,
            TripVPhC_DPII,
            TripkW_DPII,
            TripkWD_DPII,
            TripkWh_DPII,
            TripFreq_DPII,
            Tripkvar_DPII,
            TripPF_DPII,
            /// <summary>
            /// The members from ResetAlarm_DPII to BrkrTripReset_DPII must stay contiguous and in
            /// this place. Poll walks exactly that numeric range when it builds slave action
            /// packets.
            /// </summary>
            ResetAlarm_DPII,
            ResetTrip_DPII,
            ResetPeakDmdkW_DPII,
            ResetEnergy_DPII,
            BrkrTrip_DPII,
            BrkrTripReset_DPII,
            /// <summary>
            /// The members from SelDisp_DPII to ResetUnit_DPII each map to a dedicated set packet
            /// in RegPktInfos and have no get packet.
            /// </summary>
            SelDisp_DPII,
            ShedLoad_DPII,
            RestoreLoad_DPII,
            ResetPkDmd_DPII,
            ResetUnit_DPII,
            /// <summary>
            /// Comm_DPII and CommF_DPII must stay the last two real registers, because Receive's
            /// register loop stops at NumRegs - 2 and so never matches them.
            /// </summary>
            Comm_DPII,
            CommF_DPII,
            // Retain the following 2 for backward compatibility
            Comm = 89,
            /// <summary>
            /// The members above count up from 0, so Comm_DPII is 89 and CommF_DPII is 90. Comm and
            /// CommF repeat those values as aliases.
            /// </summary>
            CommF = 90,
            /// <summary>
            /// NumRegs follows CommF = 90 and is therefore 91. It sizes RegInfos, RegPktInfos and
            /// Regs, and bounds every per-register loop, so no member may be numbered at or above
            /// it.
            /// </summary>
            NumRegs
        }

        /// <summary>
        /// Initialize an entry of class variable RegInfos.
        /// </summary>
        public static void InitStaticReg(string Name, string DDEName,
            int R, UInt16 Size, UInt16 Type, RegCategories Cat)
        {
            // Only an empty slot is filled, so the first definition of a register wins. Repeated
            // runs of InitStaticRegInfo, from later objects or from DBRegAdd and DBRegCheck, leave
            // existing entries untouched.
            if (RegInfos[R] == null)
            {
                // Size is the number of hex characters in the register's value. Type is a
                // DataTypes code cast to UInt16. Cat decides the category that DBRegAdd maps to a
                // database CategoryID.
                RegisterInfo reg_info = new RegisterInfo(Name, DDEName,
                    Size, Type, Cat);
                // The new entry is stored in the shared list, so every later Register built by
                // InitReg for this index points at this same object.
                RegInfos[R] = reg_info;
            }
        }

        /// <summary>
        /// The Register keeps a reference to the shared RegisterInfo until custom naming swaps in a
        /// copy.
        /// </summary>
        public void InitReg(int R)
        {
            // RegInfos[R] has to be filled first. InitRegInfo guarantees this by calling
            // InitStaticRegInfo before any InitReg call.
            Register reg = new Register(RegInfos[R], this);
            // This replaces any Register already in slot R with a fresh object, so values and
            // request flags held by the old one do not carry over.
            Regs[R] = reg;

            // RegID lets the register report its own index, which is also its position in
            // RegPktInfos.
            reg.RegID = R;
        }

        /// <summary>
        /// Initialize class variable RegInfos as master list of all possible
        /// registers.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            // This method fills in every register's name, DDE name, size in hex characters, data
            // type and category.
            int NumRegs = (int)RegEnum.NumRegs;

            // This data moved from registers table to here since it is too confusing
            // to set up in database manually.

            try
            {
                // The list is created once and then kept for the life of the process. Later calls
                // reuse it and only fill any slots still empty.
                if (RegInfos == null)
                {
                    // The list is sized to NumRegs, 91 slots, one per RegEnum member below
                    // NumRegs, including the two comm status registers.
                    RegInfos = new RegInfoList(NumRegs);
                }

                // Size is a count of hex characters: 6 characters decode to three bytes, mantissa
                // plus exponent. Command registers have Size 0 and carry no value.
                InitStaticReg("Amps Phase A", "StdAPhA", (int)RegEnum.StdAPhA_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                // The phase and ground currents share TFloat_DPII, the short-float layout whose
                // third byte carries the valid, base and exponent bits.
                InitStaticReg("Amps Phase B", "StdAPhB", (int)RegEnum.StdAPhB_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C", "StdAPhC", (int)RegEnum.StdAPhC_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Ground", "StdAGnd", (int)RegEnum.StdAGnd_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase AB", "StdVPhAB", (int)RegEnum.StdVPhAB_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase BC", "StdVPhBC", (int)RegEnum.StdVPhBC_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase CA", "StdVPhCA", (int)RegEnum.StdVPhCA_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase A", "StdVPhA", (int)RegEnum.StdVPhA_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase B", "StdVPhB", (int)RegEnum.StdVPhB_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C", "StdVPhC", (int)RegEnum.StdVPhC_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                // kW, peak demand, kWh and kvar use TkWh_DPII, which decodes the same short float
                // as TFloat_DPII and then divides by 1000.
                InitStaticReg("kW", "StdkW", (int)RegEnum.StdkW_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Peak kW Demand", "StdkWD", (int)RegEnum.StdkWD_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("kWh", "StdkWh", (int)RegEnum.StdkWh_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("kvar", "Stdkvar", (int)RegEnum.Stdkvar_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                // PF and frequency have their own type codes. In Sprintf this gives them two fixed
                // decimals. In dValue they decode exactly like TFloat_DPII.
                InitStaticReg("PF", "StdPF", (int)RegEnum.StdPF_DPII,
                    6, (UInt16)DataTypes.TFloatPF_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Frequency", "StdFreq", (int)RegEnum.StdFreq_DPII,
                    6, (UInt16)DataTypes.TFloatFreq_DPII, RegCategories.REG_REALTIME);
                // Alt kWh is a plain 24-bit count, assembled from three bytes by the TUInt24_DPII
                // case rather than as a short float.
                InitStaticReg("Alt kWh", "StdkWh2", (int)RegEnum.StdkWh2_DPII,
                    6, (UInt16)DataTypes.TUInt24_DPII, RegCategories.REG_REALTIME);
                // The expanded buffer currents and voltages are 8 characters, four decoded bytes.
                // Their formulas pass those bytes to UInt(u) and then scale by the CT or PT ratio.
                InitStaticReg("Exp Buf Amps Phase A", "APhA", (int)RegEnum.APhA_DPII,
                    8, (UInt16)DataTypes.TEUAmp_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Amps Phase B", "APhB", (int)RegEnum.APhB_DPII,
                    8, (UInt16)DataTypes.TEUAmp_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Amps Phase C", "APhC", (int)RegEnum.APhC_DPII,
                    8, (UInt16)DataTypes.TEUAmp_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Volts Phase AB", "VPhAB", (int)RegEnum.VPhAB_DPII,
                    8, (UInt16)DataTypes.TEUVolt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Volts Phase BC", "VPhBC", (int)RegEnum.VPhBC_DPII,
                    8, (UInt16)DataTypes.TEUVolt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Volts Phase CA", "VPhCA", (int)RegEnum.VPhCA_DPII,
                    8, (UInt16)DataTypes.TEUVolt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Volts Phase A", "VPhA", (int)RegEnum.VPhA_DPII,
                    8, (UInt16)DataTypes.TEUVolt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Volts Phase B", "VPhB", (int)RegEnum.VPhB_DPII,
                    8, (UInt16)DataTypes.TEUVolt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Volts Phase C", "VPhC", (int)RegEnum.VPhC_DPII,
                    8, (UInt16)DataTypes.TEUVolt_DPII, RegCategories.REG_REALTIME);
                // A 2-character value fills only u[0]. The TPDisp_DPII lookup compares that whole
                // byte against the codes 0 to 14.
                InitStaticReg("Parameter Displayed", "ParmDisp", (int)RegEnum.ParmDisp_DPII,
                    2, (UInt16)DataTypes.TPDisp_DPII, RegCategories.REG_REALTIME);
                // kW, kvar and peak demand in the expanded buffer are 4 characters, two bytes. The
                // TEUWM_DPII formula reads them with UShort(u) and both ratios.
                InitStaticReg("Exp Buf kW", "kW", (int)RegEnum.kW_DPII,
                    4, (UInt16)DataTypes.TEUWM_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf kvar", "kvar", (int)RegEnum.kvar_DPII,
                    4, (UInt16)DataTypes.TEUWM_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Peak kW Demand", "PkDmd", (int)RegEnum.PkDmd_DPII,
                    4, (UInt16)DataTypes.TEUWM_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf Frequency", "Freq", (int)RegEnum.Freq_DPII,
                    4, (UInt16)DataTypes.TShortFreq_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Exp Buf kWh", "Energy", (int)RegEnum.Energy_DPII,
                    4, (UInt16)DataTypes.TMWh_DPII, RegCategories.REG_REALTIME);
                // The identification values taken from the status reply are REG_CONFIG, as is
                // Firmware. Every other readable register defined here is REG_REALTIME.
                InitStaticReg("Division Code", "DivCode", (int)RegEnum.DivCode_DPII,
                    2, (UInt16)DataTypes.TDiv_DPII, RegCategories.REG_CONFIG);
                InitStaticReg("Comm Version", "CommVer", (int)RegEnum.CommVer_DPII,
                    2, (UInt16)DataTypes.TCommV_DPII, RegCategories.REG_CONFIG);
                InitStaticReg("Product ID", "ProdID", (int)RegEnum.ProdID_DPII,
                    2, (UInt16)DataTypes.TPID_DPII, RegCategories.REG_CONFIG);
                InitStaticReg("Breaker Status", "ProdStat", (int)RegEnum.ProdStat_DPII,
                    2, (UInt16)DataTypes.TPSt_DPII, RegCategories.REG_CONFIG);
                // Flags spans 4 characters, so both u[0] and u[1] are decoded. Only then do the
                // Alarm and Trip bits in u[1] exist.
                InitStaticReg("Flags", "Flags", (int)RegEnum.Flags_DPII,
                    4, (UInt16)DataTypes.TFlags_DPII, RegCategories.REG_REALTIME);
                // The registers from CT Ratio to Nominal Volt each decode one bit field of a
                // shared byte. That is why several of them are given the same offset in
                // InitRegPktInfo.
                InitStaticReg("CT Ratio", "CTPri", (int)RegEnum.CTPri_DPII,
                    2, (UInt16)DataTypes.TCTRat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Nominal Freq", "NomFreq", (int)RegEnum.NomFreq_DPII,
                    2, (UInt16)DataTypes.THertz_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Delay", "Delay", (int)RegEnum.Delay_DPII,
                    2, (UInt16)DataTypes.TDelay_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Delta", "Delta", (int)RegEnum.Delta_DPII,
                    2, (UInt16)DataTypes.TDelta_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("OverVolt Action", "OverVAct", (int)RegEnum.OverVAct_DPII,
                    2, (UInt16)DataTypes.TOVAction_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("UnderVolt Action", "UnderVAct", (int)RegEnum.UnderVAct_DPII,
                    2, (UInt16)DataTypes.TUVAction_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Phase Loss/Reversal Action", "PhLossRevAct", (int)RegEnum.PhLossRevAct_DPII,
                    2, (UInt16)DataTypes.TPLRAction_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Phase Unbalance Action", "PhUnbalAct", (int)RegEnum.PhUnbalAct_DPII,
                    2, (UInt16)DataTypes.TPUAction_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("PT Ratio", "PTPri", (int)RegEnum.PTPri_DPII,
                    2, (UInt16)DataTypes.TPTRat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Demand Window", "DmdWindow", (int)RegEnum.DmdWindow_DPII,
                    2, (UInt16)DataTypes.TDmdWnd_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Sync Pulse", "SyncPulse", (int)RegEnum.SyncPulse_DPII,
                    2, (UInt16)DataTypes.TSync_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Protection", "Protection", (int)RegEnum.Protection_DPII,
                    2, (UInt16)DataTypes.TProt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Nominal Volt", "NomVolt", (int)RegEnum.NomVolt_DPII,
                    2, (UInt16)DataTypes.TVolt_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("TripFlag", "TripFlag", (int)RegEnum.TripFlag_DPII,
                    2, (UInt16)DataTypes.TTrip_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("AlarmFlag", "AlarmFlag", (int)RegEnum.AlarmFlag_DPII,
                    2, (UInt16)DataTypes.TAlarm_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Cause", "Cause", (int)RegEnum.Cause_DPII,
                    2, (UInt16)DataTypes.TCause_DPII, RegCategories.REG_REALTIME);
                // Firmware needs 4 characters because its text and number are built from two
                // bytes, u[1] and u[0].
                InitStaticReg("Firmware", "Firmware", (int)RegEnum.Firmware_DPII,
                    4, (UInt16)DataTypes.TFirm_DPII, RegCategories.REG_CONFIG);
                // The six DIP switch registers are 2 characters each and are displayed as the raw
                // switch byte in hex.
                InitStaticReg("Dip Switch 1", "DipSw1", (int)RegEnum.DipSw1_DPII,
                    2, (UInt16)DataTypes.TDIP_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Dip Switch 2", "DipSw2", (int)RegEnum.DipSw2_DPII,
                    2, (UInt16)DataTypes.TDIP_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Dip Switch 3", "DipSw3", (int)RegEnum.DipSw3_DPII,
                    2, (UInt16)DataTypes.TDIP_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Dip Switch 4", "DipSw4", (int)RegEnum.DipSw4_DPII,
                    2, (UInt16)DataTypes.TDIP_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Dip Switch 5", "DipSw5", (int)RegEnum.DipSw5_DPII,
                    2, (UInt16)DataTypes.TDIP_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Dip Switch 6", "DipSw6", (int)RegEnum.DipSw6_DPII,
                    2, (UInt16)DataTypes.TDIP_DPII, RegCategories.REG_REALTIME);
                // DBRegCheck compares each DDE name exactly with the stored row. A change to any
                // of these strings, including the trip names that carry the _DPII suffix, needs
                // DBRegAdd to be run again.
                InitStaticReg("Trip Flag", "TripTripFlag", (int)RegEnum.TripTripFlag_DPII,
                    2, (UInt16)DataTypes.TTrip_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Alarm Flag", "TripAlarmFlag_DPII", (int)RegEnum.TripAlarmFlag_DPII,
                    2, (UInt16)DataTypes.TAlarm_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Cause", "TripCause_DPII", (int)RegEnum.TripCause_DPII,
                    2, (UInt16)DataTypes.TCause_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Amps Phase A", "TripAPhA_DPII", (int)RegEnum.TripAPhA_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Amps Phase B", "TripAPhB_DPII", (int)RegEnum.TripAPhB_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Amps Phase C", "TripAPhC_DPII", (int)RegEnum.TripAPhC_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Volts Phase AB", "TripVPhAB_DPII", (int)RegEnum.TripVPhAB_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Volts Phase BC", "TripVPhBC_DPII", (int)RegEnum.TripVPhBC_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Volts Phase CA", "TripVPhCA_DPII", (int)RegEnum.TripVPhCA_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Volts Phase A", "TripVPhA_DPII", (int)RegEnum.TripVPhA_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Volts Phase B", "TripVPhB_DPII", (int)RegEnum.TripVPhB_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Volts Phase C", "TripVPhC_DPII", (int)RegEnum.TripVPhC_DPII,
                    6, (UInt16)DataTypes.TFloat_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip kW", "TripkW_DPII", (int)RegEnum.TripkW_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip kW Demand", "TripkWD_DPII", (int)RegEnum.TripkWD_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip kWh", "TripkWh_DPII", (int)RegEnum.TripkWh_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip Frequency", "TripFreq_DPII", (int)RegEnum.TripFreq_DPII,
                    6, (UInt16)DataTypes.TFloatFreq_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip kvar", "Tripkvar_DPII", (int)RegEnum.Tripkvar_DPII,
                    6, (UInt16)DataTypes.TkWh_DPII, RegCategories.REG_REALTIME);
                InitStaticReg("Trip PF", "TripPF_DPII", (int)RegEnum.TripPF_DPII,
                    6, (UInt16)DataTypes.TFloatPF_DPII, RegCategories.REG_REALTIME);
                // Command registers use type Other, which no device case handles, so any
                // formatting or conversion of them goes to the base class methods.
                InitStaticReg("Reset Alarm", "ResetAlarm", (int)RegEnum.ResetAlarm_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Trip", "ResetTrip", (int)RegEnum.ResetTrip_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Peak Dmd kW", "ResetPeakDmdkW", (int)RegEnum.ResetPeakDmdkW_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Energy", "ResetEnergy", (int)RegEnum.ResetEnergy_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Brkr Trip", "BrkrTrip", (int)RegEnum.BrkrTrip_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Brkr Trip Reset", "BrkrTripRst", (int)RegEnum.BrkrTripReset_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                // Select Display is the only command defined with a nonzero Size, 2 characters.
                // The others all have Size 0.
                InitStaticReg("Select Display Parameter", "SelDisp", (int)RegEnum.SelDisp_DPII,
                    2, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Shed Load (Trip)", "ShedLoad", (int)RegEnum.ShedLoad_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Restore Load", "RestoreLoad", (int)RegEnum.RestoreLoad_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Peak Demand", "ResetPkDmd", (int)RegEnum.ResetPkDmd_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Unit", "ResetUnit", (int)RegEnum.ResetUnit_DPII,
                    0, (UInt16)DataTypes.Other, RegCategories.REG_COMMAND);
                // Comm is a 1-character TDiscrete status register in the binary status category.
                // None of this class's methods has a case for TDiscrete or TFilter, so the base
                // methods handle both comm registers.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm_DPII,
                    1, (UInt16)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                // The two status strings map a value of 1 to "Ok" and 0 to "FAIL". Both masks keep
                // the whole low byte.
                RegInfos[(int)RegEnum.Comm_DPII].NumStrings = 2;
                // These array assignments run on every call, not only the first. Each call
                // replaces the string, value and mask arrays on the shared entry with new arrays
                // holding the same contents.
                RegInfos[(int)RegEnum.Comm_DPII].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm_DPII].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm_DPII].BitMasks = new UInt16[2];
                RegInfos[(int)RegEnum.Comm_DPII].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm_DPII].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm_DPII].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.Comm_DPII].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm_DPII].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm_DPII].BitMasks[1] = 0xff;
                // CommF repeats the Comm definition with type TFilter and the same two strings,
                // values and masks.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF_DPII,
                    1, (UInt16)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF_DPII].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF_DPII].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF_DPII].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF_DPII].BitMasks = new UInt16[2];
                RegInfos[(int)RegEnum.CommF_DPII].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF_DPII].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF_DPII].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.CommF_DPII].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF_DPII].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF_DPII].BitMasks[1] = 0xff;
            }

            catch (Exception E)
            {
                // A failure partway through leaves the later slots empty. The check after this
                // catch then logs the first empty index it finds.
                EventLog log = new EventLog("Application");
                log.Source = "Access Energy Manager DDI";
                log.WriteEntry("Error in InitStaticRegInfo. " + E.Message, EventLogEntryType.Error);
                log.Dispose();
            }

            // Every slot from 0 to NumRegs-1 must be filled. Later code indexes RegInfos without
            // null checks.
            for (int i = 0; i < NumRegs; i++)
            {
                // The check stops at the first empty slot, logs its index and returns. Only one
                // missing entry is reported even when several are absent.
                if (RegInfos[i] == null)
                {
                    EventLog log = new EventLog("Application");
                    log.Source = "Access Energy Manager DDI";
                    log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i,
                        EventLogEntryType.Error);
                    log.Dispose();
                    return;	// Don't go on and cause null ref exception
                }
            }
         }

        /// <summary>
        /// Initialize the instance list of all possible registers.   Nameable flags and
        /// custom settings come from the Registers database table.
        /// </summary>
        private void InitRegInfo()
        {
            // Failures anywhere below are caught as a whole. The catch makes sure Regs still ends
            // up with a Register in every slot.
            try
            {
                // Static calls
                InitStaticRegInfo();

                // Database calls
                DAL.Registers objReg = null;
                ClientSecPerms objClientSecPerms = null;
                // Without the database, every register keeps its shared definition, and no
                // nameable flags or custom names, scales or offsets are applied.
                if (UseAEM_DB)
                {
                    // connect to database
                    objClientSecPerms = new ClientSecPerms();
                    // objReg and objClientSecPerms are reused for the custom settings query
                    // further down, which runs under the same UseAEM_DB condition.
                    objReg = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();

                    // Set Nameable Regs
                    SqlDataReader r = objReg.GetNameableRegisterList(objClientSecPerms, DevID);
                    try
                    {
                    // Each row's first column is a RegisterID. The flag is set on the shared
                    // RegInfos entry, so it applies to every object of this class in the process,
                    // not only to this DevID.
                    while (r.Read())
                    {
                        int RegID = r.GetInt32(0);
                        RegInfos[RegID].Nameable = true;
                    }
                    }
                    finally
                    {
                        // The reader is closed in finally, so it is released even when reading a
                        // row throws and control jumps to the outer catch.
                        r.Close();
                    }
                }

                // Registers are created after the Nameable flags are set, so each Register sees
                // them.
                for (int i = 0; i < NumRegs; i++)
                {
                    // Every slot from 0 to NumRegs - 1 gets a new Register that points at its
                    // shared entry. Custom settings are applied after this loop, on top of those
                    // entries.
                    InitReg(i);
                }

                if (UseAEM_DB)
                {
                    // Get Custom Register Settings
                    SqlDataReader r = objReg.GetCustomRegisterList(objClientSecPerms, DevID);
                    try
                    {
                    // Columns are read by position: RegisterID, custom name, scale and offset.
                    while (r.Read())
                    {
                        int RegID = r.GetInt32(0);
                        string Name = r.GetString(1);
                        // GetFloat requires a real column. A column of another type or a NULL
                        // makes it throw, which ends the loop in the outer catch with earlier rows
                        // already applied.
                        float Scale = r.GetFloat(2);
                        float Offset = r.GetFloat(3);

                        // Custom settings use a copy of the info, which keeps the shared
                        // definition unchanged.
                        RegisterInfo regInfo = new RegisterInfo(RegInfos[RegID]);
                        // Only the Name is changed on the copy. Size, Type, Category and the other
                        // fields keep the shared definition's values.
                        regInfo.Name = Name;
                        // Replacing Info affects this device's Register alone. The shared entry
                        // and other objects' registers keep the standard name.
                        Regs[RegID].Info = regInfo;
                        Regs[RegID].Scale = Scale;
                        Regs[RegID].Offset = Offset;
                    }
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
            catch (Exception E)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + E.Message, EventLogEntryType.Error);
                // Any slot still empty after a failure gets a default Register, so Regs has no
                // null entries. Registers created before the failure keep whatever custom settings
                // were applied up to that point.
                for (int i = 0; i < NumRegs; i++)
                    if (Regs[i] == null)
                        InitReg(i);
            }
        }

        /// <summary>
        /// Initialize class variable RegPktInfos as a list of where to look
        /// for each register in the returned message.
        /// </summary>
        private void InitRegPktInfo()
        {
            try
            {
                // The table is static and built once. Later instances reuse it.
                if (RegPktInfos != null)
                {
                    // Because of this early return, the table built by the first object, complete
                    // or not, is what every later object uses.
                    return;
                }   // else ...

                int NumRegs = (int)RegEnum.NumRegs;

                // The list gets one slot per register. Every slot is assigned below with a
                // CHRegPktInfo, whose short parameters accept these constant enum values.
                RegPktInfos = new RegPktInfoList(NumRegs);

                // Each entry holds the set packet, set offset, get packet and get offset. -1 means
                // no packet. Offsets are in characters into the reply data. For example, 6 skips
                // one 6-character value.
                RegPktInfos[(int)RegEnum.StdAPhA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqCurrent_DPII, (int)0);
                // The four 6-character currents sit back to back in the ReqCurrent_DPII reply, at
                // offsets 0, 6, 12 and 18.
                RegPktInfos[(int)RegEnum.StdAPhB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqCurrent_DPII, (int)6);
                RegPktInfos[(int)RegEnum.StdAPhC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqCurrent_DPII, (int)12);
                RegPktInfos[(int)RegEnum.StdAGnd_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqCurrent_DPII, (int)18);
                // Line-to-line volts use ReqVoltLL_DPII and line-to-neutral volts use
                // ReqVoltLN_DPII. Each set sits at offsets 0, 6 and 12 of its own reply.
                RegPktInfos[(int)RegEnum.StdVPhAB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqVoltLL_DPII, (int)0);
                RegPktInfos[(int)RegEnum.StdVPhBC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqVoltLL_DPII, (int)6);
                RegPktInfos[(int)RegEnum.StdVPhCA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqVoltLL_DPII, (int)12);
                RegPktInfos[(int)RegEnum.StdVPhA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqVoltLN_DPII, (int)0);
                RegPktInfos[(int)RegEnum.StdVPhB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqVoltLN_DPII, (int)6);
                RegPktInfos[(int)RegEnum.StdVPhC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqVoltLN_DPII, (int)12);
                // ReqPower1_DPII carries kW, peak demand and kWh at offsets 0, 6 and 12.
                // ReqPower2_DPII carries frequency at 0, kvar at 6 and PF at 12.
                RegPktInfos[(int)RegEnum.StdkW_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqPower1_DPII, (int)0);
                RegPktInfos[(int)RegEnum.StdkWD_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqPower1_DPII, (int)6);
                RegPktInfos[(int)RegEnum.StdkWh_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqPower1_DPII, (int)12);
                RegPktInfos[(int)RegEnum.Stdkvar_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqPower2_DPII, (int)6);
                RegPktInfos[(int)RegEnum.StdPF_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqPower2_DPII, (int)12);
                // Frequency is listed after kvar and PF here, but its offset of 0 puts it first in
                // the ReqPower2_DPII reply.
                RegPktInfos[(int)RegEnum.StdFreq_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqPower2_DPII, (int)0);
                RegPktInfos[(int)RegEnum.StdkWh2_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqEnergy_DPII, (int)0);
                // The 8-character expanded buffer values begin at offset 16, each following the
                // last. For example, APhA_DPII spans 16 to 23 and APhB_DPII starts at 24.
                RegPktInfos[(int)RegEnum.APhA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)16);
                RegPktInfos[(int)RegEnum.APhB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)24);
                RegPktInfos[(int)RegEnum.APhC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)32);
                RegPktInfos[(int)RegEnum.VPhAB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)40);
                RegPktInfos[(int)RegEnum.VPhBC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)48);
                RegPktInfos[(int)RegEnum.VPhCA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)56);
                RegPktInfos[(int)RegEnum.VPhA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)64);
                RegPktInfos[(int)RegEnum.VPhB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)72);
                RegPktInfos[(int)RegEnum.VPhC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)80);
                // ParmDisp_DPII takes the two characters at 88. The 4-character values then start
                // at 90 and step by 6, through 96, 102 and 108, to 114.
                RegPktInfos[(int)RegEnum.ParmDisp_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)88);
                RegPktInfos[(int)RegEnum.kW_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)90);
                RegPktInfos[(int)RegEnum.kvar_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)96);
                RegPktInfos[(int)RegEnum.PkDmd_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)102);
                RegPktInfos[(int)RegEnum.Freq_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)108);
                RegPktInfos[(int)RegEnum.Energy_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)114);
                // The status reply windows start at 0, 1, 2 and 4 with Size 2, so the first three
                // overlap. Each type decodes its own window and masks out its own bits.
                RegPktInfos[(int)RegEnum.DivCode_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqStatWACK_DPII, (int)0);
                RegPktInfos[(int)RegEnum.CommVer_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqStatWACK_DPII, (int)1);
                RegPktInfos[(int)RegEnum.ProdID_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqStatWACK_DPII, (int)2);
                RegPktInfos[(int)RegEnum.ProdStat_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqStatWACK_DPII, (int)4);
                // Flags_DPII reads the first 4 characters of the expanded buffer reply, ahead of
                // the shared ratio and setting bytes that start at 4.
                RegPktInfos[(int)RegEnum.Flags_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)0);
                // Several settings share one offset because each decodes different bits of the
                // same byte.
                RegPktInfos[(int)RegEnum.CTPri_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)4);
                RegPktInfos[(int)RegEnum.NomFreq_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)4);
                RegPktInfos[(int)RegEnum.Delay_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)4);
                RegPktInfos[(int)RegEnum.Delta_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)4);
                RegPktInfos[(int)RegEnum.OverVAct_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)6);
                RegPktInfos[(int)RegEnum.UnderVAct_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)6);
                RegPktInfos[(int)RegEnum.PhLossRevAct_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)6);
                RegPktInfos[(int)RegEnum.PhUnbalAct_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)6);
                RegPktInfos[(int)RegEnum.PTPri_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)8);
                RegPktInfos[(int)RegEnum.DmdWindow_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)8);
                // SyncPulse_DPII and Protection_DPII are read from the setpoints reply at offset
                // 10, the same window DipSw3_DPII uses.
                RegPktInfos[(int)RegEnum.SyncPulse_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)10);
                RegPktInfos[(int)RegEnum.Protection_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)10);
                RegPktInfos[(int)RegEnum.NomVolt_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqExpDBuf_DPII, (int)10);
                // TripFlag_DPII, AlarmFlag_DPII and Cause_DPII take consecutive 2-character slots
                // at 6, 8 and 10 of the ReqFLAGs_DPII reply.
                RegPktInfos[(int)RegEnum.TripFlag_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFLAGs_DPII, (int)6);
                RegPktInfos[(int)RegEnum.AlarmFlag_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFLAGs_DPII, (int)8);
                RegPktInfos[(int)RegEnum.Cause_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFLAGs_DPII, (int)10);
                RegPktInfos[(int)RegEnum.Firmware_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)2);
                // The six DIP switch bytes run in 2-character steps from offset 6 to offset 16 of
                // the setpoints reply.
                RegPktInfos[(int)RegEnum.DipSw1_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)6);
                RegPktInfos[(int)RegEnum.DipSw2_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)8);
                RegPktInfos[(int)RegEnum.DipSw3_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)10);
                RegPktInfos[(int)RegEnum.DipSw4_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)12);
                RegPktInfos[(int)RegEnum.DipSw5_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)14);
                RegPktInfos[(int)RegEnum.DipSw6_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqSETPOINTs_DPII, (int)16);
                // The trip record in the ReqFactSet_DPII reply holds flags at 6, 8 and 10, then
                // 6-character values from 12. The currents end with the window at 24, and the
                // voltages resume at 36.
                RegPktInfos[(int)RegEnum.TripTripFlag_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)6);
                RegPktInfos[(int)RegEnum.TripAlarmFlag_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)8);
                RegPktInfos[(int)RegEnum.TripCause_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)10);
                RegPktInfos[(int)RegEnum.TripAPhA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)12);
                RegPktInfos[(int)RegEnum.TripAPhB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)18);
                RegPktInfos[(int)RegEnum.TripAPhC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)24);
                // From TripVPhAB_DPII to TripPF_DPII the values follow in steps of 6, from 36 up
                // to 102.
                RegPktInfos[(int)RegEnum.TripVPhAB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)36);
                RegPktInfos[(int)RegEnum.TripVPhBC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)42);
                RegPktInfos[(int)RegEnum.TripVPhCA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)48);
                RegPktInfos[(int)RegEnum.TripVPhA_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)54);
                RegPktInfos[(int)RegEnum.TripVPhB_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)60);
                RegPktInfos[(int)RegEnum.TripVPhC_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)66);
                RegPktInfos[(int)RegEnum.TripkW_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)72);
                RegPktInfos[(int)RegEnum.TripkWD_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)78);
                RegPktInfos[(int)RegEnum.TripkWh_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)84);
                RegPktInfos[(int)RegEnum.TripFreq_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)90);
                RegPktInfos[(int)RegEnum.Tripkvar_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)96);
                RegPktInfos[(int)RegEnum.TripPF_DPII] = new CHRegPktInfo(-1, 0, (int)PktEnum.ReqFactSet_DPII, (int)102);
                // Slave action registers have no get packet. Their last three arguments are the
                // action bytes Poll sends in SANum.
                RegPktInfos[(int)RegEnum.ResetAlarm_DPII] = new CHRegPktInfo((int)PktEnum.ReqSlaveAction_DPII, 0, -1, 0, 0, 0, 1);
                // The reset actions each set one bit of Byte0: 1 for alarm, 2 for trip, 4 for peak
                // demand and 8 for energy. Byte2 and Byte1 stay zero.
                RegPktInfos[(int)RegEnum.ResetTrip_DPII] = new CHRegPktInfo((int)PktEnum.ReqSlaveAction_DPII, 0, -1, 0, 0, 0, 2);
                RegPktInfos[(int)RegEnum.ResetPeakDmdkW_DPII] = new CHRegPktInfo((int)PktEnum.ReqSlaveAction_DPII, 0, -1, 0, 0, 0, 4);
                RegPktInfos[(int)RegEnum.ResetEnergy_DPII] = new CHRegPktInfo((int)PktEnum.ReqSlaveAction_DPII, 0, -1, 0, 0, 0, 8);
                // The two breaker commands set Byte1 to 1. BrkrTrip sends 0, 1, 0, and
                // BrkrTripReset sends 0, 1, 1.
                RegPktInfos[(int)RegEnum.BrkrTrip_DPII] = new CHRegPktInfo((int)PktEnum.ReqSlaveAction_DPII, 0, -1, 0, 1, 0, 0);
                RegPktInfos[(int)RegEnum.BrkrTripReset_DPII] = new CHRegPktInfo((int)PktEnum.ReqSlaveAction_DPII, 0, -1, 0, 1, 0, 1);
                // These commands each have a dedicated set packet and use the four-argument
                // constructor, so their action bytes are zero and Poll sends their packet once.
                RegPktInfos[(int)RegEnum.SelDisp_DPII] = new CHRegPktInfo((int)PktEnum.ReqSelDisp_DPII, 0, -1, 0);
                RegPktInfos[(int)RegEnum.ShedLoad_DPII] = new CHRegPktInfo((int)PktEnum.ReqShed_DPII, 0, -1, 0);
                RegPktInfos[(int)RegEnum.RestoreLoad_DPII] = new CHRegPktInfo((int)PktEnum.ReqRestore_DPII, 0, -1, 0);
                RegPktInfos[(int)RegEnum.ResetPkDmd_DPII] = new CHRegPktInfo((int)PktEnum.ReqRstPkD_DPII, 0, -1, 0);
                RegPktInfos[(int)RegEnum.ResetUnit_DPII] = new CHRegPktInfo((int)PktEnum.ReqRstUnit_DPII, 0, -1, 0);
                // The comm status pseudo registers use no packet in either direction.
                RegPktInfos[(int)RegEnum.Comm_DPII] = new CHRegPktInfo(-1, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CommF_DPII] = new CHRegPktInfo(-1, 0, -1, 0);

                // This check runs only after every assignment above has succeeded. A missing slot
                // is logged and the method returns, but the table stays assigned, so later objects
                // skip the build.
                for (int i = 0; i < NumRegs; i++)
                {
                    if (RegPktInfos[i] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i,
                            EventLogEntryType.Error);
                        return;	// Don't go on and cause null ref exception
                    }
                }
            }
            catch (Exception E)
            {
                // An exception after the list was created also leaves RegPktInfos non-null, so no
                // later object retries the build.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + E.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Extends RegPktInfo with three action bytes. Poll copies them into SANum when it sends a
        /// slave action request, and Receive compares them with the SANum of the request being
        /// answered.
        /// </summary>
        public class CHRegPktInfo : RegPktInfo
        {
            /// <summary>
            /// Byte2 goes to SANum[2], Byte1 to SANum[1] and Byte0 to SANum[0]. No other mapping is
            /// used.
            /// </summary>
            public Byte Byte2;
            public Byte Byte1;
            public Byte Byte0;

            /// <summary>
            /// Without the action bytes, all three default to zero, which is also what replies to
            /// get packets are matched against.
            /// </summary>
            public CHRegPktInfo(short SP, short SO, short GP, short GO)
            {
                // SetPkt and GetPkt are PktEnum indexes, or -1 when the register has no packet in
                // that direction. Poll and Receive check the range before using them.
                SetPkt = SP;
                SetOffset = SO;
                GetPkt = GP;
                GetOffset = GO;
                Byte2 = 0;
                Byte1 = 0;
                Byte0 = 0;
            }

            /// <summary>
            /// In this file only the slave action registers use this form, and they are the only
            /// entries with nonzero action bytes.
            /// </summary>
            public CHRegPktInfo(short SP, short SO, short GP, short GO, byte B2, byte B1, byte B0)
            {
                SetPkt = SP;
                SetOffset = SO;
                GetPkt = GP;
                GetOffset = GO;
                Byte2 = B2;
                Byte1 = B1;
                Byte0 = B0;
            }
        }

        /// <summary>
        /// Initialize class variable PktInfos as a list of the packet types
        /// supported by this DDI.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                // PktInfos is static, but its entries are rebuilt on every construction. Pkts
                // belongs to this instance.
                if (PktInfos == null)
                {
                    // The list has one slot for each of the 19 PktEnum values. Every slot is
                    // assigned below before the check loop runs.
                    PktInfos = new PktInfoList((int)PktEnum.NumPkts);
                }
                if (Pkts == null)
                {
                    // Pkts is created only when missing. The loop below still puts a new Packet in
                    // every slot on each run.
                    Pkts = new PacketList((int)PktEnum.NumPkts);
                }

                // The arguments are CD, INST, COMM and SCOMM. Receive matches replies on INST,
                // COMM, SCOMM and ExpBufNum.
                PktInfos[(int)PktEnum.ReqStat_DPII] = new CHPktInfo(
                    1, 3, 0, 0);
                // The status and measurement requests share COMM 0. SCOMM tells them apart: 1 for
                // the status reply, 3 for all, and 5 to 10 for currents through energy.
                PktInfos[(int)PktEnum.ReqStatWACK_DPII] = new CHPktInfo(
                    1, 3, 0, 1);
                PktInfos[(int)PktEnum.ReqAll_DPII] = new CHPktInfo(
                    1, 3, 0, 3);
                PktInfos[(int)PktEnum.ReqCurrent_DPII] = new CHPktInfo(
                    1, 3, 0, 5);
                PktInfos[(int)PktEnum.ReqVoltLL_DPII] = new CHPktInfo(
                    1, 3, 0, 6);
                PktInfos[(int)PktEnum.ReqVoltLN_DPII] = new CHPktInfo(
                    1, 3, 0, 7);
                PktInfos[(int)PktEnum.ReqPower1_DPII] = new CHPktInfo(
                    1, 3, 0, 8);
                PktInfos[(int)PktEnum.ReqPower2_DPII] = new CHPktInfo(
                    1, 3, 0, 9);
                PktInfos[(int)PktEnum.ReqEnergy_DPII] = new CHPktInfo(
                    1, 3, 0, 10);
                // The single-purpose commands use their own COMM values, 2, 3, 4, 6 and 7, each
                // with SCOMM 0.
                PktInfos[(int)PktEnum.ReqSelDisp_DPII] = new CHPktInfo(
                    1, 3, 2, 0);
                PktInfos[(int)PktEnum.ReqShed_DPII] = new CHPktInfo(
                    1, 3, 3, 0);
                PktInfos[(int)PktEnum.ReqRestore_DPII] = new CHPktInfo(
                    1, 3, 4, 0);
                PktInfos[(int)PktEnum.ReqRstPkD_DPII] = new CHPktInfo(
                    1, 3, 6, 0);
                PktInfos[(int)PktEnum.ReqRstUnit_DPII] = new CHPktInfo(
                    1, 3, 7, 0);
                // The flags, setpoints and factory settings requests share COMM 12 and differ only
                // in SCOMM 8, 9 and 10.
                PktInfos[(int)PktEnum.ReqFLAGs_DPII] = new CHPktInfo(
                    1, 3, 12, 8);
                PktInfos[(int)PktEnum.ReqSETPOINTs_DPII] = new CHPktInfo(
                    1, 3, 12, 9);
                PktInfos[(int)PktEnum.ReqFactSet_DPII] = new CHPktInfo(
                    1, 3, 12, 10);
                // The slave action request is COMM 13, SCOMM 0. The specific action travels in
                // SANum, not in these header bytes.
                PktInfos[(int)PktEnum.ReqSlaveAction_DPII] = new CHPktInfo(
                    1, 3, 13, 0);
                // Every COMM and SCOMM pair in this table is distinct and every ExpBufNum is 0. A
                // request therefore matches exactly one entry when Receive clears Send flags.
                PktInfos[(int)PktEnum.ReqExpDBuf_DPII] = new CHPktInfo(
                    1, 3, 5, 0);

                // A Packet is created before the check, so the slots before a missing entry are
                // still usable.
                for (int i = 0; i < NumPkts; i++)
                {
                    Pkts[i] = new Packet();

                    // Entries are checked in index order. A missing PktInfo stops the loop, so
                    // later Pkts slots are not refreshed on this run.
                    if (PktInfos[i] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i,
                            EventLogEntryType.Error);
                        return;	// Don't go on and cause null ref exception
                    }
                }
            }
            catch (Exception E)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + E.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This holds the header bytes for one request type. ExpBufNum defaults to 0 and is part of
        /// reply matching.
        /// </summary>
        public class CHPktInfo : PktInfo
        {
            /// <summary>
            /// Poll copies CD, INST, COMM, SCOMM and ExpBufNum into each request. Receive matches
            /// on INST, COMM, SCOMM and ExpBufNum only, so CD plays no part in matching.
            /// </summary>
            public byte CD;
            public byte INST;
            public byte COMM;
            public byte SCOMM;
            /// <summary>
            /// ExpBufNum is both copied into the request header and compared in both of Receive's
            /// matching loops.
            /// </summary>
            public byte ExpBufNum;

            public CHPktInfo(byte CD, byte INST, byte COMM, byte SCOMM)
            {
                this.CD = CD;
                this.INST = INST;
                this.COMM = COMM;
                this.SCOMM = SCOMM;
                ExpBufNum = 0;
            }

            /// <summary>
            /// InitPktInfo uses only the four-argument constructor, so every ExpBufNum in this
            /// table is 0.
            /// </summary>
            public CHPktInfo(byte CD, byte INST, byte COMM, byte SCOMM, byte ExpBufNum)
            {
                this.CD = CD;
                this.INST = INST;
                this.COMM = COMM;
                this.SCOMM = SCOMM;
                this.ExpBufNum = ExpBufNum;
            }
        }

        /// <summary>
        /// These flags only mark registers for the next Poll. They need Regs to exist already.
        /// </summary>
        private void AEMSetup()
        {
            // The Code below will setup a single Register Poll
            Regs[(int)RegEnum.StdAPhA_DPII].GetRequest = true;
            // Together with CTPri_DPII and PTPri_DPII, which the constructor adds, these flags
            // make the first Poll send seven requests: current, both voltage sets, both power
            // sets, the status request and the expanded buffer.
            Regs[(int)RegEnum.StdAPhB_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdAPhC_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdVPhAB_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdVPhBC_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdVPhCA_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdkW_DPII].GetRequest = true;
            Regs[(int)RegEnum.Stdkvar_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdkWD_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdFreq_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdkWh_DPII].GetRequest = true;
            // ProdStat_DPII is the only status register requested here, and it alone brings the
            // ReqStatWACK_DPII request into the first poll.
            Regs[(int)RegEnum.ProdStat_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdAGnd_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdVPhA_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdVPhB_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdVPhC_DPII].GetRequest = true;
            Regs[(int)RegEnum.StdPF_DPII].GetRequest = true;
        }

	    /************** Constructor ************************/

        public DDIDPII(Port Por, int A, string N, int DevID, bool UseDB)
            : base(Por, A, N, DeviceTypes.DDI_DPII_TYPE, DevID, UseDB)
	    {
            // This string goes into every sent packet as the type name.
            TypeName = "IQ Data Plus II";  // executables look for this!

            // Messages to this device go out through the INCOM protocol on this port.
            S = new INCOMProtocol(Por);

            // NumRegs and NumPkts must be set before any Init method runs, because those methods
            // size lists and bound loops with them.
            NumRegs = (int)DDIDPII.RegEnum.NumRegs;	// From derived class
            // NumPkts is 19, the PktEnum count. InitPktInfo and both loops in Poll depend on it.
            NumPkts = (int)DDIDPII.PktEnum.NumPkts;

            // Regs is created before InitRegInfo, which fills every slot. InitRegPktInfo,
            // InitPktInfo and AEMSetup follow, each relying on what the earlier steps built.
            Regs = new RegisterList(NumRegs);

            // Init class variable RegInfos
            InitRegInfo();

            // Init class variable RegPktInfos
            InitRegPktInfo();

            // Init Pkts and PktInfos
            InitPktInfo();

            // Sets up Register Message Access
            // Must Be Done after Regs and RegPktInfos are initialized
            AEMSetup();

            // Replies to every packet sent from Poll are delivered to Receive.
            LCB = Receive;

		    // CT and PT ratios are needed to scale the expanded buffer values
            Regs[(int)RegEnum.CTPri_DPII].GetRequest = true;
            // These two flags are cleared by Receive like any other GetRequest. Until their
            // replies arrive, the EU formulas decode whatever values those ratio registers already
            // hold.
            Regs[(int)RegEnum.PTPri_DPII].GetRequest = true;
        }

	    /************** Member Functions *******************/

        /// <summary>
        /// Format the given Register to a string.  This applies rules for this device.
        /// </summary>
        /// <param name="R">Given Register to format</param>
        /// <param name="Buf">Output string buffer</param>
        public override void Sprintf(Register R, out string Buf)
        {
            // u holds the decoded bytes. Any byte not written stays zero, so a short register
            // reads zeros in every higher byte a type looks at. For example, a Size 2 TInt24_DPII
            // value sees u[2] = 0 and is treated as positive.
            byte[] u;
            // A Size 0 command register skips the loop entirely and leaves u all zero.
            u = new byte[100];
            // A one-character register holds a single nibble, which is decoded to a value from 0
            // to 15.
            if (R.Info.Size == 1)  // Char instead of Hex
            {
                // Only '0' to '9' and uppercase 'A' to 'F' give a nibble from 0 to 15. Any
                // character above '9' is treated as a letter.
                if (R.Value[0] > '9')
                {
                    u[0] = (byte)(R.Value[0] - 'A' + 10);
                }
                else
                {
                    u[0] = (byte)(R.Value[0] - '0');
                }
            }
            else
            {
                ushort i; // Current index into u
                ushort j; // Current index into R.Value

                // The loop stops once fewer than two characters remain, so an odd trailing
                // character is ignored. u is capped at 100 bytes, which allows up to 200
                // characters.
                for (i = 0, j = 0; i < 100 && (j * 2 + 1) < R.Info.Size;
                    i++, j++)
                {
                    // Each character of a pair is tested separately for letter or digit. That
                    // gives four branches, each computing low nibble plus high nibble shifted left
                    // by four.
                    if (R.Value[j * 2] > '9')
                    {
                        if (R.Value[j * 2 + 1] > '9')
                        {
                            // Register values arrive as ASCII hex characters, two per byte, low
                            // nibble first. For example the characters '3','A' give 3 + (0xA << 4)
                            // = 0xA3. Size counts characters, so a Size of 6 yields three bytes in
                            // u[0..2].
                            u[i] = (byte)(R.Value[j * 2] - 'A' + 10 + (((R.Value[j * 2 + 1] - 'A' + 10) << 4) & 0xff));
                        }
                        else
                        {
                            u[i] = (byte)(R.Value[j * 2] - 'A' + 10 + ((((R.Value[j * 2 + 1] - '0') << 4)) & 0xff));
                        }
                    }
                    else
                    {
                        if (R.Value[j * 2 + 1] > '9')
                        {
                            u[i] = (byte)(R.Value[j * 2] - '0' + ((((R.Value[j * 2 + 1] - 'A' + 10) << 4)) & 0xff));
                        }
                        else
                        {
                            u[i] = (byte)(R.Value[j * 2] - '0' + ((((R.Value[j * 2 + 1] - '0') << 4))) & 0xff);
                        }
                    }
                }
            }

            // Each case turns u, plus the register's Offset and Scale where used, into text. In
            // every case that uses them, Offset is added before Scale multiplies.
            switch (R.Info.Type)
            {
                case (UInt16)DataTypes.TFloat_DPII://		// Unsigned short_float 2.8
                    {
                        // This is the short float layout. u[0..1] hold the 16-bit mantissa. In
                        // u[2], bit 0x40 means the value is valid, bit 0x20 selects a power of
                        // ten, bit 0x80 makes the mantissa signed, and the low five bits are the
                        // exponent, with 0x10 as its sign bit.
                        short IVal = Short(u);
                        // Exp keeps the low five bits of u[2], including the exponent sign bit
                        // 0x10. The higher flag bits are tested separately below.
                        sbyte Exp = (sbyte)(u[2] & 0x1F);
                        // For example, u[2] = 0x5E has the valid bit and exponent bits 0x1E. Bit
                        // 0x10 is set, so Exp becomes 30 - 32 = -2.
                        if ((u[2] & 0x10) != 0)
                        {
                            // A set exponent sign bit also sets the upper three bits of the byte,
                            // so the 5-bit field is widened into the whole byte.
                            Exp -= 0x20;
                        }
                        // When the valid bit is clear, the text is "Invalid data" and the mantissa
                        // is not used.
                        if ((u[2] & 0x40) == 0)
                        {
                            Buf = "Invalid data";
                        }
                        else
                        {
                            // For example, in the unsigned base-two branch, mantissa 1000 with
                            // u[2] = 0x5E gives 1000 * 2^-2 = 250. With Offset 0 and Scale 1 the
                            // table below prints "250.00".
                            float fVal;
                            // Base-ten exponent. For example, a mantissa of 1234 with an exponent
                            // of 0 gives (1234 + Offset) * Scale.
                            if ((u[2] & 0x20) != 0)
                            {
                                // For example, mantissa 12345 with u[2] = 0x7E is valid and base
                                // ten with Exp -2. That gives 123.45, printed with two decimals
                                // because it is at least 100.
                                fVal = (float)
                                    (Math.Pow(10, Exp) *
                                    IVal + R.Offset) * R.Scale;
                            }
                            else if ((u[2] & 0x80) != 0)
                            {// Signed magnitude
                                // Here IVal keeps the sign it has from Short(u), so a negative
                                // mantissa gives a negative reading before Offset and Scale.
                                fVal = (float)(IVal * Math.Pow(2, Exp) + R.Offset) * R.Scale;
                            }
                            else
                            {
                                // An unsigned mantissa is reread as ushort, so 0x8000 and above
                                // count as positive.
                                fVal = (float)((ushort)IVal * Math.Pow(2, Exp)
                                    + R.Offset) * R.Scale;
                            }
                            // The number of decimals shrinks as the magnitude grows. For example,
                            // 12345.6 shows as "12346" and 9.87654 shows as "9.8765".
                            if (fVal >= 10000.0 || fVal <= -10000.0)
                                Buf = String.Format("{0:F0}", fVal);
                            else if (fVal >= 1000.0 || fVal <= -1000.0)
                                Buf = String.Format("{0:F1}", fVal);
                            else if (fVal >= 100.0 || fVal <= -100.0)
                                Buf = String.Format("{0:F2}", fVal);
                            else if (fVal >= 10.0 || fVal <= -10.0)
                                Buf = String.Format("{0:F3}", fVal);
                            else
                                Buf = String.Format("{0:F4}", fVal);
                        }
                        // Every path in this case assigns Buf, either the invalid text or one of
                        // the five formats.
                        break;
                    }
                // These two types share one decode, identical to TFloat_DPII's bit tests. Only the
                // output format differs.
                case (UInt16)DataTypes.TFloatPF_DPII:
                case (UInt16)DataTypes.TFloatFreq_DPII:
                    {
                        short IVal = Short(u);
                        sbyte Exp = (sbyte)(u[2] & 0x1F);
                        if ((u[2] & 0x10) != 0)
                        {
                            Exp -= 0x20;
                        }
                        // The valid bit is tested before the base-ten and signed bits, so an
                        // invalid reading never reaches a formula.
                        if ((u[2] & 0x40) == 0)
                        {
                            Buf = "Invalid data";
                        }
                        else if ((u[2] & 0x20) != 0)
                        {
                            // Power factor and frequency always show two decimals, whatever their
                            // magnitude.
                            Buf = String.Format("{0:F2}",
                                (float)(Math.Pow(10, Exp) * IVal + R.Offset) * R.Scale);
                        }
                        else if ((u[2] & 0x80) != 0)
                        {// Signed magnitude
                            Buf = String.Format("{0:F2}",
                                (float)(IVal * Math.Pow(2, Exp) + R.Offset) * R.Scale);
                        }
                        else
                        {
                            Buf = String.Format("{0:F2}",
                                (float)(((ushort)IVal) * Math.Pow(2, Exp) + R.Offset) * R.Scale);
                        }
                        break;
                    }
                // Offset and Scale act on the value in hertz, after the division by 100, not on
                // the raw count.
                case (UInt16)DataTypes.TShortFreq_DPII:
                    {
						// The raw value is hundredths. For example, 6000 gives "60.00" before
						// Offset and Scale are applied.
						Buf = String.Format("{0:F2}", 
                            (float)(((Short(u) / 100.0) + R.Offset) * R.Scale));
						break;
					}
                case (UInt16)DataTypes.TEUAmp_DPII://		// float with R.Scale
                    {
                        // The current is derived from the raw energy-unit value and the CT ratio
                        // register. For example, a raw value of 128,000,000 gives sqrt(1,000,000)
                        // = 1000, and 1000 * 0.00242 * 100 (CT 100:5) = 242.0 A. This only makes
                        // sense after CTPri has been read.
                        Buf = string.Format("{0:F1}",
                            (float)(Math.Sqrt(UInt(u) / 128.0) * 0.00242 *
                            dValue(Regs[(int)RegEnum.CTPri_DPII])
                            + R.Offset) * R.Scale);
                        break;
                    }
                case (UInt16)DataTypes.TEUVolt_DPII:// float with R.Scale
                    {
                        // The voltage is the square root of the raw value times the PT ratio. For
                        // example, a raw value of 14400 with PT 1:1 gives 120.0. PTPri must have
                        // been read first.
                        Buf = string.Format("{0:F1}",
                            (float)(Math.Sqrt(UInt(u)) *
                            dValue(Regs[(int)RegEnum.PTPri_DPII]) +
                            R.Offset) * R.Scale);
                        break;
                    }
                case (UInt16)DataTypes.TEUWM_DPII:// float with R.Scale
                    {
                        // Power is derived from the raw value and both ratios. For example, a raw
                        // value of 65536 with CT 100 and PT 1 gives 0.01 * 2.0352 * 100 * 1 * 1000
                        // = 2035.200.
                        Buf = string.Format("{0:F3}",
                            (float)((UShort(u) / 6553600.0) * 2.0352 * dValue(Regs[(int)RegEnum.CTPri_DPII])
                            * dValue(Regs[(int)RegEnum.PTPri_DPII]) * 1000
                            + R.Offset) * R.Scale);
                        break;
                    }
                case (UInt16)DataTypes.TMWh_DPII:// Actually, Q211.4
                    {
                        // The raw signed value is multiplied by 10. For example, 250 shows as
                        // "2500.000".
                        Buf = String.Format("{0:F3}", (float)(
                            ((Short(u) * 10.0) + R.Offset) * R.Scale));
                        break;
                    }
                case (UInt16)DataTypes.TkWh_DPII:// unsigned short with -1 for 9999
                    {
                        // The decode mirrors TFloat_DPII: the same u[2] bits choose between
                        // invalid, base ten, signed and unsigned.
                        short IVal = Short(u);
                        sbyte Exp = (sbyte)(u[2] & 0x1F);
                        if ((u[2] & 0x10) != 0)
                        {
                            Exp -= 0x20;
                        }
                        // A clear valid bit gives "Invalid data" here, while dValue returns
                        // 99999.0 for the same bytes.
                        if ((u[2] & 0x40) == 0)
                        {
                            Buf = "Invalid data";
                        }
                        else if ((u[2] & 0x20) != 0)
                        {
                            // This uses the same short-float layout as above, divided by 1000. For
                            // example, a mantissa of 1500 with an exponent of 0 shows as "1.500".
                            Buf = String.Format("{0:F3}",
                                (float)((Math.Pow(10, Exp))
                                * IVal / 1000.0 + R.Offset) * R.Scale);
                        }
                        else if ((u[2] & 0x80) != 0)
                        {	// Signed magnitude
                            // For example, u[2] = 0xC0 (valid, signed, exponent 0) with mantissa
                            // -2000 gives -2000 / 1000, printed as "-2.000".
                            Buf = String.Format("{0:F3}",
                                (float)((IVal * Math.Pow(2, Exp))
                                / 1000.0 + R.Offset) * R.Scale);
                        }
                        else
                        {
                            Buf = String.Format("{0:F3}", (float)(((ushort)IVal) * Math.Pow(2, Exp)
                                / 1000.0 + R.Offset) * R.Scale);
                        }
                        break;
                    }
                case (UInt16)DataTypes.TUInt24_DPII:    // Unsigned int w/R.Scale
                    {
                        // This is a little-endian 24-bit value. For example, the bytes 0x10 0x27
                        // 0x00 give 10000.
                        ulong i = (ulong)((u[0]) + (256 * u[1]) + (65536 * u[2]));
                        // Adding the float Offset makes the sum a float. The uint cast then drops
                        // any fraction left after Scale.
                        Buf = string.Format("{0}", (uint)((i + R.Offset) * R.Scale));
                        break;
                    }
                // UInt(u) is converted to float before Offset and Scale, then cut back to uint for
                // display.
                case (UInt16)DataTypes.TUInt_DPII:		// Unsigned int w/R.Scale
                    {
                        Buf = string.Format("{0}", (uint)((
                            (float)(UInt(u)) + R.Offset) * R.Scale));
                        break;
                    }
                case (UInt16)DataTypes.TInt_DPII:// Hex Char to ASCII Signed long Integer incl R.Scale
                    {
                        // The scaled value is truncated toward zero by the int cast before it is
                        // printed.
                        Buf = string.Format("{0}", (int)(
                            (Int(u) + R.Offset) * R.Scale));
                        break;
                    }
                case (UInt16)DataTypes.TUShort_DPII:	// Unsigned short w/R.Scale				
                    {
                        // The scaled value is cut back to ushort for display, so any fraction is
                        // dropped.
                        Buf = string.Format("{0}", (ushort)((
                            (float)(UShort(u)) + R.Offset) * R.Scale));
                        break;
                    }
                case (UInt16)DataTypes.TShort_DPII:		// Signed short w/R.Scale
                    {
                        // The result is cast to short after scaling, so any fraction is dropped.
                        Buf = string.Format("{0}", (short)
                            ((Short(u) + R.Offset) * R.Scale));
                        break;
                    }
                case (UInt16)DataTypes.TUChar_DPII:
                    {
                        // Only u[0] is read. The first two characters of the value are the whole
                        // input.
                        Buf = String.Format("{0}", (byte)((((byte)u[0]) + R.Offset) * R.Scale));
                        break;
                    }
                // u[0] is reinterpreted as sbyte before scaling, so 0xFF counts as -1.
                case (UInt16)DataTypes.TChar_DPII:		// Signed char w/R.Scale
                    {
                        Buf = String.Format("{0}", (sbyte)(
                            ((((sbyte)u[0])) + R.Offset) * R.Scale));
                        break;
                    }
                case (UInt16)DataTypes.TFirm_DPII:		// Dotted decimal
                    {
                        // The major version is in u[1] and the minor version in u[0], padded to
                        // two digits. For example, u[1] = 3 and u[0] = 5 give "3.05".
                        Buf = String.Format("{0}.{1:D2}", u[1], u[0]);
                        break;
                    }
                case (UInt16)DataTypes.THex_DPII:		// 3 Bytes of hex with spaces
                    {
                        // The first three decoded bytes are printed in u order, each as two
                        // uppercase hex digits. For example, 0x0A, 0x1B and 0x2C give "0A 1B 2C".
                        Buf = String.Format("{0:X2} {1:X2} {2:X2}", u[0], u[1], u[2]);
                        break;
                    }
                case (UInt16)DataTypes.TDiv_DPII:
                    {
                        // Only the low six bits carry the division code.
                        Buf = String.Format("{0}", (int)(u[0] & 0x3F));
                        break;
                    }
                case (UInt16)DataTypes.TCommV_DPII:
                    {
                        // The comm version sits in bits 2 to 5. For example, 0x14 gives 5.
                        Buf = String.Format("{0}", (int)((u[0] & 0x3C) >> 2));
                        break;
                    }
                case (UInt16)DataTypes.TPID_DPII:
                    {
                        // The product ID is the upper six bits. For example, 0x84 gives 33.
                        Buf = String.Format("{0}", (int)((u[0] & 0xFC) >> 2));
                        break;
                    }
                case (UInt16)DataTypes.TPSt_DPII:
                    {
                        // Breaker state is taken from the top two bits only, so all four cases are
                        // covered and the default cannot be reached.
                        int Val = u[0] & 0xC0;
                        // The masked value is compared unshifted, as 0, 0x40, 0x80 or 0xC0.
                        switch (Val)
                        {
                            case 0:
                                Buf = "Open";
                                break;
                            case 0x40:
                                Buf = "Closed";
                                break;
                            case 0x80:
                                Buf = "Tripped";
                                break;
                            case 0xC0:
                                Buf = "Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TFlags_DPII:
                    {
                        Buf = "";
                        // Bits of u[0] and u[1] are appended in this order. Each label is preceded
                        // by a space, and no bits set gives an empty string.
                        if ((u[0] & 0x80) != 0)
                            Buf = Buf + " External";
                        if ((u[0] & 0x40) != 0)
                            Buf = Buf + " ROM Failure";
                        if ((u[0] & 0x20) != 0)
                            Buf = Buf + " RAM Failure";
                        if ((u[0] & 0x10) != 0)
                            Buf = Buf + " Phase Reversal";
                        if ((u[0] & 0x08) != 0)
                            Buf = Buf + " Phase Loss";
                        if ((u[0] & 0x04) != 0)
                            Buf = Buf + " Phase Unbalance";
                        if ((u[0] & 0x02) != 0)
                            Buf = Buf + " UnderVoltage";
                        if ((u[0] & 0x01) != 0)
                            Buf = Buf + " OverVoltage";
                        // The Alarm and Trip bits come from u[1], the second pair of characters.
                        // They can only appear because Flags has a Size of 4.
                        if ((u[1] & 0x02) != 0)
                            Buf = Buf + " Alarm";
                        if ((u[1] & 0x01) != 0)
                            Buf = Buf + " Trip";
                        break;
                    }
                case (UInt16)DataTypes.TCTRat_DPII:
                    {
                        // The 5-bit code indexes a fixed CT table. Codes 19 to 31 give an empty
                        // string.
                        int Val = u[0] & 0x1F;
                        // Only the low five bits of the byte are used. The bits above them belong
                        // to the frequency, delay and wiring registers that share this byte.
                        switch (Val)
                        {
                            case 0:
                                Buf = "100:5";
                                break;
                            case 1:
                                Buf = "150:5";
                                break;
                            case 2:
                                Buf = "200:5";
                                break;
                            case 3:
                                Buf = "250:5";
                                break;
                            case 4:
                                Buf = "300:5";
                                break;
                            case 5:
                                Buf = "400:5";
                                break;
                            case 6:
                                Buf = "500:5";
                                break;
                            case 7:
                                Buf = "600:5";
                                break;
                            case 8:
                                Buf = "800:5";
                                break;
                            case 9:
                                Buf = "1000:5";
                                break;
                            case 10:
                                Buf = "1200:5";
                                break;
                            case 11:
                                Buf = "1500:5";
                                break;
                            case 12:
                                Buf = "1600:5";
                                break;
                            case 13:
                                Buf = "2000:5";
                                break;
                            case 14:
                                Buf = "2500:5";
                                break;
                            case 15:
                                Buf = "3000:5";
                                break;
                            case 16:
                                Buf = "3200:5";
                                break;
                            case 17:
                                Buf = "4000:5";
                                break;
                            case 18:
                                Buf = "5000:5";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                // CTPri_DPII, NomFreq_DPII, Delay_DPII and Delta_DPII read one shared byte. Bits 0
                // to 4 hold the CT code, 0x20 the frequency, 0x40 the delay and 0x80 the wiring.
                case (UInt16)DataTypes.THertz_DPII:
                    {
                        if ((u[0] & 0x20) != 0)
                            Buf = "50 Hz";
                        else
                            Buf = "60 Hz";
                        break;
                    }
                // A set 0x40 bit reads as "Inactive". A clear bit reads as "Delay Active".
                case (UInt16)DataTypes.TDelay_DPII:
                    {
                        if ((u[0] & 0x40) != 0)
                            Buf = "Inactive";
                        else
                            Buf = "Delay Active";
                        break;
                    }
                // A set 0x80 bit reads as "3-wire". A clear bit reads as "4-wire".
                case (UInt16)DataTypes.TDelta_DPII:
                    {
                        if ((u[0] & 0x80) != 0)
                            Buf = "3-wire";
                        else
                            Buf = "4-wire";
                        break;
                    }
                // The four action registers share the byte at offset 6, two bits each:
                // over-voltage bits 0 and 1, under-voltage 2 and 3, phase loss or reversal 4 and
                // 5, and unbalance 6 and 7.
                case (UInt16)DataTypes.TOVAction_DPII:
                    {
                        int Val = u[0] & 0x03;
                        // Two masked bits can only give 0 to 3, so the default label is never
                        // chosen. The same holds for the three action cases that follow.
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TUVAction_DPII:
                    {
                        // Shifting right by 2 brings the under-voltage pair down to 0 to 3, so the
                        // same four labels apply. The next two cases shift by 4 and 6.
                        int Val = (u[0] & 0x0C) >> 2;
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TPLRAction_DPII:
                    {
                        int Val = (u[0] & 0x30) >> 4;
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TPUAction_DPII:
                    {
                        int Val = (u[0] & 0xC0) >> 6;
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TPTRat_DPII:
                    {
                        // Codes 11 to 15 all map to 120:1.
                        int Val = u[0] & 0x0F;
                        // Only the low four bits are used. Bits 4 and 5 of the same byte belong to
                        // the demand window.
                        switch (Val)
                        {
                            case 0:
                                Buf = "1:1";
                                break;
                            case 1:
                                Buf = "2:1";
                                break;
                            case 2:
                                Buf = "4:1";
                                break;
                            case 3:
                                Buf = "5:1";
                                break;
                            case 4:
                                Buf = "20:1";
                                break;
                            case 5:
                                Buf = "30:1";
                                break;
                            case 6:
                                Buf = "35:1";
                                break;
                            case 7:
                                Buf = "40:1";
                                break;
                            case 8:
                                Buf = "55:1";
                                break;
                            case 9:
                                Buf = "60:1";
                                break;
                            case 10:
                                Buf = "70:1";
                                break;
                            case 11:
                                Buf = "120:1";
                                break;
                            case 12:
                                Buf = "120:1";
                                break;
                            case 13:
                                Buf = "120:1";
                                break;
                            case 14:
                                Buf = "120:1";
                                break;
                            case 15:
                                Buf = "120:1";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                // PTPri_DPII and DmdWindow_DPII share the byte at offset 8. For example, 0x25
                // reads as window "15", from 0x20, and PT code 5, which is "30:1".
                case (UInt16)DataTypes.TDmdWnd_DPII:
                    {
                        // The demand window is bits 4 and 5, compared unshifted.
                        int Val = u[0] & 0x30;
                        switch (Val)
                        {
                            case 0:
                                Buf = "5";
                                break;
                            case 0x10:
                                Buf = "10";
                                break;
                            case 0x20:
                                Buf = "15";
                                break;
                            case 0x30:
                                Buf = "30";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                // SyncPulse_DPII and Protection_DPII share a byte, and a set bit means disabled:
                // 0x40 for sync and 0x80 for protection.
                case (UInt16)DataTypes.TSync_DPII:
                    {
                        if ((u[0] & 0x40) != 0)
                            Buf = "Disabled";
                        else
                            Buf = "Enabled";
                        break;
                    }
                case (UInt16)DataTypes.TProt_DPII:
                    {
                        if ((u[0] & 0x80) != 0)
                            Buf = "Disabled";
                        else
                            Buf = "Enabled";
                        break;
                    }
                case (UInt16)DataTypes.TVolt_DPII:
                    {
                        // The nominal voltage pair is taken from the low three bits.
                        switch (u[0] & 0x07)
                        {
                            case 0:
                                Buf = "LN 69, LL 120";
                                break;
                            case 1:
                                Buf = "LN 120, LL 208";
                                break;
                            case 2:
                                Buf = "LN 127, LL 220";
                                break;
                            case 3:
                                Buf = "LN 138, LL 240";
                                break;
                            case 4:
                                Buf = "LN 219, LL 380";
                                break;
                            case 5:
                                Buf = "LN 240, LL 416";
                                break;
                            case 6:
                                Buf = "LN 266, LL 460";
                                break;
                            case 7:
                                Buf = "LN 332, LL 575";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                // The byte is compared whole, so no masking separates this code from any other
                // bits.
                case (UInt16)DataTypes.TPDisp_DPII:
                    {
                        // The whole byte is compared, so any value above 14 gives an empty string.
                        switch (u[0])
                        {
                            case 0:
                                Buf = "IA";
                                break;
                            case 1:
                                Buf = "IB";
                                break;
                            case 2:
                                Buf = "IC";
                                break;
                            case 3:
                                Buf = "VAB";
                                break;
                            case 4:
                                Buf = "VBC";
                                break;
                            case 5:
                                Buf = "VCA";
                                break;
                            case 6:
                                Buf = "VA";
                                break;
                            case 7:
                                Buf = "VB";
                                break;
                            case 8:
                                Buf = "VC";
                                break;
                            case 9:
                                Buf = "Watts";
                                break;
                            case 10:
                                Buf = "vars";
                                break;
                            case 11:
                                Buf = "Power Factor";
                                break;
                            case 12:
                                Buf = "Demand Watts";
                                break;
                            case 13:
                                Buf = "Frequency";
                                break;
                            case 14:
                                Buf = "Watt Hours";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TInt24_DPII:
                    {
                        // A nonzero u[2] marks the value as negative. The magnitude is the low 16
                        // bits, printed after a leading '-'.
                        if (u[2] != 0)
                        {
                            // The magnitude is scaled and cut to ushort before the minus sign is
                            // added as text.
                            Buf = string.Format("-{0}", (ushort)
                                ((UShort(u) + R.Offset) * R.Scale));
                        }
                        else
                        {
                            Buf = string.Format("{0}", (ushort)
                                ((UShort(u) + R.Offset) * R.Scale));
                        }
                        break;
                    }
                case (UInt16)DataTypes.TTrip_DPII:
                    {
                        // TripFlag_DPII and TripTripFlag_DPII both test only bit 0x01. The alarm
                        // case below does the same for its two registers.
                        if ((u[0] & 0x01) != 0)
                            Buf = "TRIP";
                        else
                            Buf = "No Trip";
                        break;
                    }
                case (UInt16)DataTypes.TAlarm_DPII:
                    {
                        if ((u[0] & 0x01) != 0)
                            Buf = "ALARM";
                        else
                            Buf = "No Alarm";
                        break;
                    }
                case (UInt16)DataTypes.TCause_DPII:
                    {
                        // An empty result means no cause bit from 0x01 to 0x40 is set. Bit 0x80 is
                        // never tested.
                        Buf = "";
                        // The cause bits run in the reverse order of the flag bits in TFlags.
                        // Several can appear at once, each preceded by a space.
                        if ((u[0] & 0x01) != 0)
                            Buf = Buf + " External";
                        if ((u[0] & 0x02) != 0)
                            Buf = Buf + " OverVoltage";
                        if ((u[0] & 0x04) != 0)
                            Buf = Buf + " UnderVoltage";
                        if ((u[0] & 0x08) != 0)
                            Buf = Buf + " Phase Unbalance";
                        if ((u[0] & 0x10) != 0)
                            Buf = Buf + " Phase Loss";
                        if ((u[0] & 0x20) != 0)
                            Buf = Buf + " Phase Reversal";
                        if ((u[0] & 0x40) != 0)
                            Buf = Buf + " RAM or ROM Failure";
                        break;
                    }
                case (UInt16)DataTypes.TDIP_DPII:
                    {
                        // Shows the switch byte as two hex digits followed by 'h'. For example,
                        // 0x0A shows as "0Ah".
                        Buf = string.Format("{0:X2}h", (byte)u[0]);
                        break;
                    }
                default:
                    {
                        // Types not handled here fall back to the generic formatting.
                        base.Sprintf(R, out Buf);	// At least check type for generic
                        break;
                    }
            };
        }

        /// <summary>
        /// Format the given double as per the given Register.
        /// </summary>
        /// <param name="R">Register specifying value format</param>
        /// <param name="Va">Number to format</param>
        /// <param name="Buf">Output string</param>
        public override void SprintfdValue(Register R, double Va, out string Buf)
        {
            // The double is cut to uint and split into four little-endian bytes, so the bit-field
            // cases can test the same bits they read from the packet. For example, 0x141 gives
            // u[0] = 0x41 and u[1] = 0x01.
            byte[] u = new byte[4];

            // The uint cast drops any fraction before the split. For example, 3.05 gives u[0] = 3
            // and zero in the higher bytes.
            u[0] = (byte)(((uint)Va) % 256);
            u[1] = (byte)((((uint)Va) >> 8) % 256);
            u[2] = (byte)((((uint)Va) >> 16) % 256);
            u[3] = (byte)((((uint)Va) >> 24) % 256);

            // The numeric types print Va with a fixed number of decimals. The bit-field types
            // relabel bits of u. Either way, Va is expected to come from dValue, which has already
            // applied Offset and Scale.
            switch (R.Info.Type)
            {

                // Unlike Sprintf's magnitude-based table, this type always gets one decimal here.
                // For example, 12.34 prints as "12.3".
                case (UInt16)DataTypes.TFloat_DPII:
                    {
                        Buf = string.Format("{0:F1}", (float)Va);
                        break;
                    }
                // PF and frequency keep two decimals, as in Sprintf.
                case (UInt16)DataTypes.TFloatPF_DPII:
                case (UInt16)DataTypes.TFloatFreq_DPII:
                    {
                        Buf = string.Format("{0:F2}", (float)Va);
                        break;
                    }
                case (UInt16)DataTypes.TShortFreq_DPII:
                    {						
						// Only the low bytes of the integer part reach Short(u). The value is not
						// divided by 100 here.
						Buf = string.Format("{0:F2}", (float) Short(u));
						break;
					}
                // dValue has already multiplied the EU current and voltage by their ratios, so
                // only the format is applied here.
                case (UInt16)DataTypes.TEUAmp_DPII:
                case (UInt16)DataTypes.TEUVolt_DPII:
                    {
                        Buf = string.Format("{0:F1}", (float)Va);
                        break;
                    }
                // These three types get three decimals, the same as in Sprintf.
                case (UInt16)DataTypes.TEUWM_DPII:
                case (UInt16)DataTypes.TMWh_DPII:
                case (UInt16)DataTypes.TkWh_DPII:
                    {
                        Buf = string.Format("{0:F3}", (float)Va);
                        break;
                    }
                // The integer types print Va after the cast. Offset and Scale are not applied a
                // second time.
                case (UInt16)DataTypes.TUInt24_DPII:    // Unsigned int w/R.Scale
                case (UInt16)DataTypes.TUInt_DPII:
                    {
                        Buf = string.Format("{0}", (uint)Va);
                        break;
                    }
                case (UInt16)DataTypes.TInt_DPII:
                    {
                        Buf = string.Format("{0}", (int)Va);
                        break;
                    }
                case (UInt16)DataTypes.TUShort_DPII:
                    {
                        Buf = string.Format("{0}", (ushort)Va);
                        break;
                    }
                case (UInt16)DataTypes.TShort_DPII:
                    {
                        Buf = string.Format("{0}", (short)Va);
                        break;
                    }
                case (UInt16)DataTypes.TUChar_DPII:
                    {
                        Buf = string.Format("{0}", (byte)Va);
                        break;
                    }
                case (UInt16)DataTypes.TChar_DPII:
                    {
                        Buf = string.Format("{0}", (sbyte)Va);
                        break;
                    }
                // dValue returns the firmware as major plus minor / 100, so two decimals bring
                // back the dotted form. For example, 3.05 prints as "3.05".
                case (UInt16)DataTypes.TFirm_DPII:		// Dotted decimal
                    {
                        Buf = string.Format("{0:F2}", (float)Va);
                        break;
                    }
                // Flags reach here as the 16-bit number from dValue. With Offset 0 and Scale 1,
                // splitting it gives back the bytes that Sprintf tests.
                case (UInt16)DataTypes.TFlags_DPII:
                    {
                        Buf = "";
                        if ((u[0] & 0x80) != 0)
                            Buf = Buf + " External";
                        if ((u[0] & 0x40) != 0)
                            Buf = Buf + " ROM Failure";
                        if ((u[0] & 0x20) != 0)
                            Buf = Buf + " RAM Failure";
                        if ((u[0] & 0x10) != 0)
                            Buf = Buf + " Phase Reversal";
                        if ((u[0] & 0x08) != 0)
                            Buf = Buf + " Phase Loss";
                        if ((u[0] & 0x04) != 0)
                            Buf = Buf + " Phase Unbalance";
                        if ((u[0] & 0x02) != 0)
                            Buf = Buf + " UnderVoltage";
                        if ((u[0] & 0x01) != 0)
                            Buf = Buf + " OverVoltage";
                        if ((u[1] & 0x02) != 0)
                            Buf = Buf + " Alarm";
                        if ((u[1] & 0x01) != 0)
                            Buf = Buf + " Trip";
                        break;
                    }
                // Any fraction is dropped by the int cast before ":5" is appended.
                case (UInt16)DataTypes.TCTRat_DPII:
                    {
                        // The value is expected to already be the CT primary returned by dValue.
                        // For example, 400 shows as "400:5".
                        Buf = string.Format("{0}:5", (int)Va);
                        break;
                    }
                // Here the text is the bare number, "50" or "60", without a unit.
                case (UInt16)DataTypes.THertz_DPII:
                    {
                        if ((u[0] & 0x20) != 0)
                            Buf = "50";
                        else
                            Buf = "60";
                        break;
                    }
                case (UInt16)DataTypes.TDelay_DPII:
                    {
                        if ((u[0] & 0x40) != 0)
                            Buf = "Inactive";
                        else
                            Buf = "Delay Active";
                        break;
                    }
                // The same 0x80 bit as in Sprintf is tested. This method labels it "No neutral"
                // when set and "Grounded neutral" when clear.
                case (UInt16)DataTypes.TDelta_DPII:
                    {
                        if ((u[0] & 0x80) != 0)
                            Buf = "No neutral";
                        else
                            Buf = "Grounded neutral";
                        break;
                    }
                // The action fields are tested with the same masks and shifts as in Sprintf,
                // applied to the low byte of the value.
                case (UInt16)DataTypes.TOVAction_DPII:
                    {
                        int Val = (u[0] & 0x03);
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TUVAction_DPII:
                    {
                        int Val = (u[0] & 0x0C) >> 2;
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TPLRAction_DPII:
                    {
                        int Val = (u[0] & 0x30) >> 4;
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TPUAction_DPII:
                    {
                        int Val = (u[0] & 0xC0) >> 6;
                        switch (Val)
                        {
                            case 0:
                                Buf = "No Action";
                                break;
                            case 1:
                                Buf = "Trip Only";
                                break;
                            case 2:
                                Buf = "Alarm Only";
                                break;
                            case 3:
                                Buf = "Trip and Alarm";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                // Any fraction is dropped by the int cast before ":1" is appended.
                case (UInt16)DataTypes.TPTRat_DPII:
                    {
                        // The value is expected to already be the PT ratio from dValue. For
                        // example, 20 shows as "20:1".
                        Buf = string.Format("{0}:1", (int)Va);
                        break;
                    }
                // The window is taken from bits 4 and 5 of the low byte, compared unshifted as in
                // Sprintf.
                case (UInt16)DataTypes.TDmdWnd_DPII:
                    {
                        int Val = u[0] & 0x30;
                        switch (Val)
                        {
                            case 0:
                                Buf = "5";
                                break;
                            case 0x10:
                                Buf = "10";
                                break;
                            case 0x20:
                                Buf = "15";
                                break;
                            case 0x30:
                                Buf = "30";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TSync_DPII:
                    {
                        if ((u[0] & 0x40) != 0)
                            Buf = "Disabled";
                        else
                            Buf = "Enabled";
                        break;
                    }
                case (UInt16)DataTypes.TProt_DPII:
                    {
                        if ((u[0] & 0x80) != 0)
                            Buf = "Disabled";
                        else
                            Buf = "Enabled";
                        break;
                    }
                case (UInt16)DataTypes.TVolt_DPII:
                    {
                        // Only the low three bits of the value's first byte choose the label. In
                        // this method, code 7 reads "Reserved".
                        switch (u[0] & 0x07)
                        {
                            case 0:
                                Buf = "LN 69, LL 120";
                                break;
                            case 1:
                                Buf = "LN 120, LL 208";
                                break;
                            case 2:
                                Buf = "LN 138, LL 240";
                                break;
                            case 3:
                                Buf = "LN 219, LL 380";
                                break;
                            case 4:
                                Buf = "LN 240, LL 416";
                                break;
                            case 5:
                                Buf = "LN 266, LL 460";
                                break;
                            case 6:
                                Buf = "LN 322, LL 575";
                                break;
                            case 7:
                                Buf = "Reserved";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                // The value's first byte is compared whole. In this method, codes 6 to 8 are
                // labeled VAN, VBN and VCN.
                case (UInt16)DataTypes.TPDisp_DPII:
                    {
                        switch (u[0])
                        {
                            case 0:
                                Buf = "IA";
                                break;
                            case 1:
                                Buf = "IB";
                                break;
                            case 2:
                                Buf = "IC";
                                break;
                            case 3:
                                Buf = "VAB";
                                break;
                            case 4:
                                Buf = "VBC";
                                break;
                            case 5:
                                Buf = "VCA";
                                break;
                            case 6:
                                Buf = "VAN";
                                break;
                            case 7:
                                Buf = "VBN";
                                break;
                            case 8:
                                Buf = "VCN";
                                break;
                            case 9:
                                Buf = "Watts";
                                break;
                            case 10:
                                Buf = "vars";
                                break;
                            case 11:
                                Buf = "Power Factor";
                                break;
                            case 12:
                                Buf = "Demand Watts";
                                break;
                            case 13:
                                Buf = "Frequency";
                                break;
                            case 14:
                                Buf = "Watt Hours";
                                break;
                            default:
                                Buf = "";
                                break;
                        }
                        break;
                    }
                case (UInt16)DataTypes.TInt24_DPII:
                    {
                        // The sign is taken from u[2], the third byte of the integer part of Va,
                        // and the printed magnitude from UShort(u).
                        if (u[2] != 0)
                        {
                            Buf = string.Format("-{0}", (ushort)(UShort(u)));
                        }
                        else
                        {
                            Buf = string.Format("{0}", (ushort)(UShort(u)));
                        }
                        break;
                    }
                case (UInt16)DataTypes.TTrip_DPII:
                    {
                        if ((u[0] & 0x01) != 0)
                            Buf = "TRIP";
                        else
                            Buf = "No Trip";
                        break;
                    }
                case (UInt16)DataTypes.TAlarm_DPII:
                    {
                        if ((u[0] & 0x01) != 0)
                            Buf = "ALARM";
                        else
                            Buf = "No Alarm";
                        break;
                    }
                case (UInt16)DataTypes.TCause_DPII:
                    {
                        Buf = "";
                        if ((u[0] & 0x01) != 0)
                            Buf = Buf + " External";
                        if ((u[0] & 0x02) != 0)
                            Buf = Buf + " OverVoltage";
                        if ((u[0] & 0x04) != 0)
                            Buf = Buf + " UnderVoltage";
                        if ((u[0] & 0x08) != 0)
                            Buf = Buf + " Phase Unbalance";
                        if ((u[0] & 0x10) != 0)
                            Buf = Buf + " Phase Loss";
                        if ((u[0] & 0x20) != 0)
                            Buf = Buf + " Phase Reversal";
                        if ((u[0] & 0x40) != 0)
                            Buf = Buf + " RAM or ROM Failure";
                        break;
                    }
                case (UInt16)DataTypes.TDIP_DPII:
                    {
                        Buf = string.Format("{0:X2}h", (byte)u[0]);
                        break;
                    }

                default:
                    {
                        // Types not handled here fall back to the generic formatting.
                        base.SprintfdValue(R, Va, out Buf);	// At least check type for generic
                        break;
                    }
            };
        }

        /// <summary>
        /// Convert the given Register buffer to a double.  This applies rules for this
        /// device.
        /// </summary>
        /// <param name="R">Given Register to convert</param>
        /// <returns>Double representing the given Register</returns>
        public override double dValue(Register R)
        {
            // The hex characters are decoded into bytes exactly as in Sprintf.
            byte[] u;
            // As in Sprintf, bytes beyond the register's Size stay zero, and a Size 0 register
            // decodes to all zeros.
            u = new byte[100];

            // A single character decodes to one nibble in u[0]. Characters are expected to be '0'
            // to '9' or uppercase 'A' to 'F'.
            if (R.Info.Size == 1)  // Char instead of Hex
            {
                if (R.Value[0] > '9') u[0] = (byte)(R.Value[0] - 'A' + 10);
                else u[0] = (byte)(R.Value[0] - '0');
            }
            else
            {
                // Each iteration turns two characters into one byte, low nibble first, until fewer
                // than two characters remain.
                for (int i = 0, j = 0; i < 100 && (j * 2 + 1) < R.Info.Size;
                    i++, j++)
                {
                    if (R.Value[j * 2] > '9')
                    {
                        if (R.Value[j * 2 + 1] > '9')
                        {
                            u[i] = (byte)(R.Value[j * 2] - 'A' + 10 + (((R.Value[j * 2 + 1] - 'A' + 10) << 4) & 0xff));
                        }
                        else
                        {
                            u[i] = (byte)(R.Value[j * 2] - 'A' + 10 + ((((R.Value[j * 2 + 1] - '0') << 4)) & 0xff));
                        }
                    }
                    else
                    {
                        if (R.Value[j * 2 + 1] > '9')
                        {
                            u[i] = (byte)(R.Value[j * 2] - '0' + ((((R.Value[j * 2 + 1] - 'A' + 10) << 4)) & 0xff));
                        }
                        else
                        {
                            u[i] = (byte)(R.Value[j * 2] - '0' + ((((R.Value[j * 2 + 1] - '0') << 4))) & 0xff);
                        }
                    }
                }
            }

            // The results feed SprintfdValue, the EU formulas' ratio lookups and any caller that
            // needs a number instead of text.
            switch (R.Info.Type)
            {
                case (UInt16)DataTypes.TFloat_DPII://		// Unsigned short_float 2.8
                case (UInt16)DataTypes.TFloatPF_DPII:
                case (UInt16)DataTypes.TFloatFreq_DPII:
                    {
                        // For example, u[2] = 0x7E with mantissa 12345 is not signed, is valid and
                        // is base ten. It returns 123.45, narrowed through float.
                        short IVal = Short(u);
                        sbyte Exp = (sbyte)(u[2] & 0x1F);
                        if ((u[2] & 0x10) != 0)
                        {
                            Exp -= 0x20;
                        }

                        // For the signed-magnitude form, the valid bit and the base-ten bit are
                        // still checked before scaling.
                        if ((u[2] & 0x80) != 0)
                        {	// Signed magnitude
                            if ((u[2] & 0x40) == 0)
                            {
                                // 99999.0 is the value returned for a reading without the valid
                                // bit. Callers cannot tell it apart from a genuine 99999.
                                return 99999.0;
                            }
                            else if ((u[2] & 0x20) != 0)
                            {
                                // The result is narrowed to float before being returned as a
                                // double, so roughly seven significant digits survive.
                                return (float)((Math.Pow(10, Exp) *
                                    IVal + R.Offset) * R.Scale);
                            }
                            else
                            {	// Signed magnitude
                                return (float)((IVal * Math.Pow(2, Exp)
                                    + R.Offset) * R.Scale);
                            }
                        }
                        else if ((u[2] & 0x40) == 0)
                        {
                            // Both branches give 99999.0 when the valid bit is clear, whatever the
                            // signed bit says.
                            return 99999.0;
                        }
                        else if ((u[2] & 0x20) != 0)
                        {
                            return (float)((Math.Pow(10, Exp) *
                                IVal + R.Offset) * R.Scale);
                        }
                        else
                        {
                            // An unsigned mantissa reread as ushort makes 0x8000 and above
                            // positive, as in Sprintf.
                            return (float)((((ushort)IVal) * Math.Pow(2, Exp)
                                + R.Offset) * R.Scale);
                        }
                    }
                case (UInt16)DataTypes.TMWh_DPII:// Actually, Q211.4
                    {
						// The raw signed value times 10, with Offset and Scale applied afterwards.
						return ((Short(u) * 10.0) + R.Offset) * R.Scale;
					}
                // The kWh short float mirrors the case above with a final division by 1000. It
                // also returns 99999.0 when the valid bit is clear.
                case (UInt16)DataTypes.TkWh_DPII:// unsigned short with -1 for 9999
                    {
                        short IVal = Short(u);
                        sbyte Exp = (sbyte)(u[2] & 0x1F);
                        if ((u[2] & 0x10) != 0)
                        {
                            Exp -= 0x20;
                        }
                        // As in the float case, the signed bit is tested first and both paths then
                        // check the valid and base-ten bits.
                        if ((u[2] & 0x80) != 0)
                        {	// Signed magnitude
                            if ((u[2] & 0x40) == 0)
                            {
                                return 99999.0;
                            }
                            else if ((u[2] & 0x20) != 0)
                            {
                                // The same layout as the float types, divided by 1000.
                                return (float)(((Math.Pow(10, Exp))
                                    * IVal / 1000.0 + R.Offset) * R.Scale);
                            }
                            else
                            {	// Signed magnitude
                                return (float)(((IVal * Math.Pow(2, Exp))
                                    / 1000.0 + R.Offset) * R.Scale);
                            }
                        }
                        else if ((u[2] & 0x40) == 0)
                        {
                            // The marker is returned as it is, without dividing by 1000, so an
                            // invalid kWh reading also reads as 99999.0.
                            return 99999.0;
                        }
                        else if ((u[2] & 0x20) != 0)
                        {
                            return (float)(((Math.Pow(10, Exp))
                                * IVal / 1000.0 + R.Offset) * R.Scale);
                        }
                        else
                        {
                            return (float)((((ushort)IVal) * Math.Pow(2, Exp)
                                / 1000.0 + R.Offset) * R.Scale);
                        }
                    }
                // Only u[2] being nonzero matters for the sign. Its value is not part of the
                // magnitude.
                case (UInt16)DataTypes.TInt24_DPII:
                    {
                        if (u[2] != 0)
                        {
                            // The sign comes from u[2] and the magnitude from the low 16 bits. For
                            // example, u[2] = 1 with 0x0064 gives -100.
                            return -1 * (ushort)((UShort(u) + R.Offset) * R.Scale);
                        }

                        return (ushort)((UShort(u) + R.Offset) * R.Scale);
                    }
                case (UInt16)DataTypes.TUInt24_DPII:    // Unsigned int w/R.Scale
                    {
                        // The 24-bit little-endian value goes through float before being cut to
                        // uint.
                        uint i = (uint)((u[0]) + (256 * u[1]) + (65536 * u[2]));
                        // The 24-bit sum goes through float for Offset and Scale, and the uint
                        // cast drops any fraction.
                        return (uint)(((float)i + R.Offset) * R.Scale);
                    }
                case (UInt16)DataTypes.TUInt_DPII:		// Unsigned int w/R.Scale
                    {
                        // UInt(u) is widened to float before scaling, then cut to uint, so
                        // fractions are lost.
                        return (uint)(((float)(UInt(u)) + R.Offset) * R.Scale);
                    }
                case (UInt16)DataTypes.TInt_DPII:// Hex Char to ASCII Signed long Integer incl R.Scale
                    {
                        // Int(u) keeps its sign, and the int cast truncates the scaled result
                        // toward zero.
                        return (int)((Int(u) + R.Offset) * R.Scale);
                    }
                // The flags register is read as a 16-bit number here, so u[0] bits are low and
                // u[1] bits are high.
                case (UInt16)DataTypes.TFlags_DPII:
                case (UInt16)DataTypes.TUShort_DPII:	// Unsigned short w/R.Scale
                    {
                        // For TFlags_DPII this number is what SprintfdValue later splits back into
                        // bytes to rebuild the flag text.
                        return (ushort)((UShort(u) + R.Offset) * R.Scale);
                    }
                case (UInt16)DataTypes.TShort_DPII:		// Signed short w/R.Scale
                    {
                        // The scaled value is cut back to short, so any fraction is dropped.
                        return (short)((Short(u) + R.Offset) * R.Scale);
                    }
                // All of these return the first decoded byte after Offset and Scale, cut back to
                // byte, so with Offset 0 and Scale 1 the raw bits survive.
                case (UInt16)DataTypes.TOVAction_DPII:
                case (UInt16)DataTypes.TUVAction_DPII:
                case (UInt16)DataTypes.TPLRAction_DPII:
                case (UInt16)DataTypes.TPUAction_DPII:
                case (UInt16)DataTypes.TDmdWnd_DPII:
                case (UInt16)DataTypes.TSync_DPII:
                case (UInt16)DataTypes.TProt_DPII:
                case (UInt16)DataTypes.TTrip_DPII:
                case (UInt16)DataTypes.TAlarm_DPII:
                case (UInt16)DataTypes.TCause_DPII:
                case (UInt16)DataTypes.TDIP_DPII:
                case (UInt16)DataTypes.TUChar_DPII:
                case (UInt16)DataTypes.THertz_DPII:
                case (UInt16)DataTypes.TDelay_DPII:
                case (UInt16)DataTypes.TDelta_DPII:
                case (UInt16)DataTypes.TPDisp_DPII:
                case (UInt16)DataTypes.TVolt_DPII:
                    {
                        // Single-byte enumerations and bit fields return their raw byte, so
                        // SprintfdValue can re-test the same bits.
                        return (byte)((((byte)u[0]) + R.Offset) * R.Scale);
                    }
                case (UInt16)DataTypes.TChar_DPII:		// Signed char w/R.Scale
                    {
                        // u[0] enters the sum as an unsigned byte value. Only the final sbyte cast
                        // decides the sign of the result.
                        return (sbyte)((u[0] + R.Offset) * R.Scale);
                    }
                case (UInt16)DataTypes.TFirm_DPII:		// Dotted decimal
                    {
                        // For example, u[1] = 3 and u[0] = 5 give 3.05.
                        return (double)(u[1] + (u[0] / 100.0));
                    }
                // For example, a raw value of 5000 gives 50.00 before Offset and Scale, narrowed
                // through float.
                case(UInt16)DataTypes.TShortFreq_DPII:
                    return (float)(((Short(u) / 100.00) + R.Offset) * R.Scale);
                case (UInt16)DataTypes.TCTRat_DPII:
                    {
                        // Returns the CT primary in amps. The EU current and power formulas
                        // multiply by this. An unknown code gives 99999.0, which would inflate
                        // those readings.
                        int Val = u[0] & 0x1F;
                        // Only the low five bits are used, as in Sprintf. Offset and Scale are not
                        // applied to a ratio.
                        switch (Val)
                        {
                            case 0:
                                return 100.0;
                            case 1:
                                return 150.0;
                            case 2:
                                return 200.0;
                            case 3:
                                return 250.0;
                            case 4:
                                return 300.0;
                            case 5:
                                return 400.0;
                            case 6:
                                return 500.0;
                            case 7:
                                return 600.0;
                            case 8:
                                return 800.0;
                            case 9:
                                return 1000.0;
                            case 10:
                                return 1200.0;
                            case 11:
                                return 1500.0;
                            case 12:
                                return 1600.0;
                            case 13:
                                return 2000.0;
                            case 14:
                                return 2500.0;
                            case 15:
                                return 3000.0;
                            case 16:
                                return 3200.0;
                            case 17:
                                return 4000.0;
                            case 18:
                                return 5000.0;
                            default:
                                // Codes 19 to 31 reach this branch and return the same 99999.0
                                // marker used for invalid readings.
                                return 99999.0;
                        }
                    }
                case (UInt16)DataTypes.TPTRat_DPII:
                    {
                        // Returns the PT ratio multiplier used by the EU voltage and power
                        // formulas.
                        int Val = u[0] & 0x0F;
                        // Only the low four bits are used. Bits 4 and 5 belong to the demand
                        // window.
                        switch (Val)
                        {
                            case 0:
                                return 1.0;
                            case 1:
                                return 2.0;
                            case 2:
                                return 4.0;
                            case 3:
                                return 5.0;
                            case 4:
                                return 20.0;
                            case 5:
                                return 30.0;
                            case 6:
                                return 35.0;
                            case 7:
                                return 40.0;
                            case 8:
                                return 55.0;
                            case 9:
                                return 60.0;
                            case 10:
                                return 70.0;
                            case 11:
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                                // Codes 11 to 15 share 120.0, the same grouping as the text table
                                // in Sprintf.
                                return 120.0;
                            default:
                                // A masked value of 0 to 15 always matches a case above, so this
                                // branch is never taken.
                                return 99999.0;
                        }
                    }
                case (UInt16)DataTypes.TEUAmp_DPII://		// float with R.Scale
                    // This repeats the Sprintf formula, so the numeric and text forms stay in
                    // step.
                    return (float)(Math.Sqrt(UInt(u) / 128.0) * 0.00242 *
                        dValue(Regs[(int)RegEnum.CTPri_DPII])
                        + R.Offset) * R.Scale;
                // For example, raw 10000 with PT code 4 (20.0) gives sqrt(10000) * 20 = 2000
                // before Offset and Scale.
                case (UInt16)DataTypes.TEUVolt_DPII:// float with R.Scale
                    return (float)(Math.Sqrt(UInt(u)) *
                        dValue(Regs[(int)RegEnum.PTPri_DPII]) +
                        R.Offset) * R.Scale;
                // Both ratio registers are decoded on every call, so the result follows whatever
                // CTPri_DPII and PTPri_DPII hold at that moment.
                case (UInt16)DataTypes.TEUWM_DPII:// float with R.Scale
                    return (float)((UShort(u) / 6553600.0) * 2.0352 * dValue(Regs[(int)RegEnum.CTPri_DPII])
                        * dValue(Regs[(int)RegEnum.PTPri_DPII]) * 1000 +
                        R.Offset) * R.Scale;
                default:
                    // Types not handled here fall back to the generic conversion.
                    return base.dValue(R);
            };
        }

        /// <summary>
        /// A SetRequest command is placed in the R register.  (obsolete)
        /// This assumes that the buffer is hex.
        /// </summary>
        /// <param name="R">Register being modified</param>
        /// <param name="V">Value to insert</param>
        public override void Setd(Register R, double V)
        {
            // u is eight zero bytes and is never written in this method. It serves only as the
            // buffer handed to R.Set below.
            byte[] u = new byte[8];
            // The request flag is set before any encoding, so Poll sees it even when the default
            // branch handles the value.
            R.SetRequest = true;
            // The number of characters written follows the type's width: eight for 32-bit, four
            // for 16-bit and two for 8-bit values. OutValue slots above those are left as they
            // were.
            switch (R.Info.Type)
            {
                // Each case converts V with a cast first, so any fraction in V is dropped before
                // encoding.
                case (UInt16)DataTypes.TInt_DPII:
                    {
                        // The value is written as eight uppercase hex digits with the least
                        // significant nibble in OutValue[0], matching the low-nibble-first order
                        // that reads decode. 0x30 gives '0' to '9' and 0x37 gives 'A' to 'F'. For
                        // example, 0x2A leaves 'A' in OutValue[0] and '2' in OutValue[1].
                        Int32 IVal = (Int32)V;
                        // Each digit is (IVal / 16^k) % 16, so OutValue[7] gets the top nibble and
                        // OutValue[0] the bottom one.
                        if ((IVal / 0x10000000) % 0x10 > 9)
                        {
                            R.OutValue[7] = (byte)(0x37 + ((IVal / 0x10000000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[7] = (byte)(0x30 + ((IVal / 0x10000000) % 0x10));
                        }
                        if ((IVal / 0x1000000) % 0x10 > 9)
                        {
                            R.OutValue[6] = (byte)(0x37 + ((IVal / 0x1000000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[6] = (byte)(0x30 + ((IVal / 0x1000000) % 0x10));
                        }
                        if ((IVal / 0x100000) % 0x10 > 9)
                        {
                            R.OutValue[5] = (byte)(0x37 + ((IVal / 0x100000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[5] = (byte)(0x30 + ((IVal / 0x100000) % 0x10));
                        }
                        if ((IVal / 0x10000) % 0x10 > 9)
                        {
                            R.OutValue[4] = (byte)(0x37 + ((IVal / 0x10000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[4] = (byte)(0x30 + ((IVal / 0x10000) % 0x10));
                        }
                        if ((IVal / 0x1000) % 0x10 > 9)
                        {
                            R.OutValue[3] = (byte)(0x37 + ((IVal / 0x1000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[3] = (byte)(0x30 + ((IVal / 0x1000) % 0x10));
                        }
                        if ((IVal / 0x100) % 0x10 > 9)
                        {
                            R.OutValue[2] = (byte)(0x37 + ((IVal / 0x100) % 0x10));
                        }
                        else
                        {
                            R.OutValue[2] = (byte)(0x30 + ((IVal / 0x100) % 0x10));
                        }
                        if ((IVal / 0x10) % 0x10 > 9)
                        {
                            R.OutValue[1] = (byte)(0x37 + ((IVal / 0x10) % 0x10));
                        }
                        else
                        {
                            R.OutValue[1] = (byte)(0x30 + ((IVal / 0x10) % 0x10));
                        }
                        if (IVal % 0x10 > 9)
                        {
                            R.OutValue[0] = (byte)(0x37 + (IVal % 0x10));
                        }
                        else
                        {
                            R.OutValue[0] = (byte)(0x30 + (IVal % 0x10));
                        }

                        break;
                    }
                case (UInt16)DataTypes.TUInt_DPII:
                    {
                        // For example, V = 3000 is 0x00000BB8, so OutValue[0..7] becomes '8', 'B',
                        // 'B', '0', '0', '0', '0', '0'.
                        uint IVal = (uint)V;
                        if ((IVal / 0x10000000) % 0x10 > 9)
                        {
                            R.OutValue[7] = (byte)(0x37 + ((IVal / 0x10000000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[7] = (byte)(0x30 + ((IVal / 0x10000000) % 0x10));
                        }
                        if ((IVal / 0x1000000) % 0x10 > 9)
                        {
                            R.OutValue[6] = (byte)(0x37 + ((IVal / 0x1000000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[6] = (byte)(0x30 + ((IVal / 0x1000000) % 0x10));
                        }
                        if ((IVal / 0x100000) % 0x10 > 9)
                        {
                            R.OutValue[5] = (byte)(0x37 + ((IVal / 0x100000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[5] = (byte)(0x30 + ((IVal / 0x100000) % 0x10));
                        }
                        if ((IVal / 0x10000) % 0x10 > 9)
                        {
                            R.OutValue[4] = (byte)(0x37 + ((IVal / 0x10000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[4] = (byte)(0x30 + ((IVal / 0x10000) % 0x10));
                        }
                        if ((IVal / 0x1000) % 0x10 > 9)
                        {
                            R.OutValue[3] = (byte)(0x37 + ((IVal / 0x1000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[3] = (byte)(0x30 + ((IVal / 0x1000) % 0x10));
                        }
                        if ((IVal / 0x100) % 0x10 > 9)
                        {
                            R.OutValue[2] = (byte)(0x37 + ((IVal / 0x100) % 0x10));
                        }
                        else
                        {
                            R.OutValue[2] = (byte)(0x30 + ((IVal / 0x100) % 0x10));
                        }
                        if ((IVal / 0x10) % 0x10 > 9)
                        {
                            R.OutValue[1] = (byte)(0x37 + ((IVal / 0x10) % 0x10));
                        }
                        else
                        {
                            R.OutValue[1] = (byte)(0x30 + ((IVal / 0x10) % 0x10));
                        }
                        if (IVal % 0x10 > 9)
                        {
                            R.OutValue[0] = (byte)(0x37 + (IVal % 0x10));
                        }
                        else
                        {
                            R.OutValue[0] = (byte)(0x30 + (IVal % 0x10));
                        }
                        break;
                    }
                case (UInt16)DataTypes.TShort_DPII:
                    {
                        // Four hex digits cover the 16-bit value.
                        short IVal = (short)V;
                        // The cast to short comes first, so V has to lie in -32768 to 32767 for
                        // the encoded digits to represent it.
                        if ((IVal / 0x1000) % 0x10 > 9)
                        {
                            R.OutValue[3] = (byte)(0x37 + ((IVal / 0x1000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[3] = (byte)(0x30 + ((IVal / 0x1000) % 0x10));
                        }
                        if ((IVal / 0x100) % 0x10 > 9)
                        {
                            R.OutValue[2] = (byte)(0x37 + ((IVal / 0x100) % 0x10));
                        }
                        else
                        {
                            R.OutValue[2] = (byte)(0x30 + ((IVal / 0x100) % 0x10));
                        }
                        if ((IVal / 0x10) % 0x10 > 9)
                        {
                            R.OutValue[1] = (byte)(0x37 + ((IVal / 0x10) % 0x10));
                        }
                        else
                        {
                            R.OutValue[1] = (byte)(0x30 + ((IVal / 0x10) % 0x10));
                        }
                        if (IVal % 0x10 > 9)
                        {
                            R.OutValue[0] = (byte)(0x37 + (IVal % 0x10));
                        }
                        else
                        {
                            R.OutValue[0] = (byte)(0x30 + (IVal % 0x10));
                        }
                        break;
                    }
                case (UInt16)DataTypes.TUShort_DPII:
                case (UInt16)DataTypes.TFirm_DPII:		// Dotted decimal
                    {
                        // The firmware value is cast to ushort, so any fraction in V is dropped
                        // before encoding.
                        ushort IVal = (ushort)V;
                        // For example, V = 48879 is 0xBEEF, so OutValue[0..3] becomes 'F', 'E',
                        // 'E', 'B'.
                        if ((IVal / 0x1000) % 0x10 > 9)
                        {
                            R.OutValue[3] = (byte)(0x37 + ((IVal / 0x1000) % 0x10));
                        }
                        else
                        {
                            R.OutValue[3] = (byte)(0x30 + ((IVal / 0x1000) % 0x10));
                        }
                        if ((IVal / 0x100) % 0x10 > 9)
                        {
                            R.OutValue[2] = (byte)(0x37 + ((IVal / 0x100) % 0x10));
                        }
                        else
                        {
                            R.OutValue[2] = (byte)(0x30 + ((IVal / 0x100) % 0x10));
                        }
                        if ((IVal / 0x10) % 0x10 > 9)
                        {
                            R.OutValue[1] = (byte)(0x37 + ((IVal / 0x10) % 0x10));
                        }
                        else
                        {
                            R.OutValue[1] = (byte)(0x30 + ((IVal / 0x10) % 0x10));
                        }
                        if (IVal % 0x10 > 9)
                        {
                            R.OutValue[0] = (byte)(0x37 + (IVal % 0x10));
                        }
                        else
                        {
                            R.OutValue[0] = (byte)(0x30 + (IVal % 0x10));
                        }
                        break;
                    }
                case (UInt16)DataTypes.TChar_DPII:
                    {
                        // Two hex digits cover one byte.
                        sbyte IVal = (sbyte)V;
                        // The cast to sbyte comes first, so V has to lie in -128 to 127 for the
                        // two digits to represent it.
                        if ((IVal / 0x10) % 0x10 > 9)
                        {
                            R.OutValue[1] = (byte)(0x37 + ((IVal / 0x10) % 0x10));
                        }
                        else
                        {
                            R.OutValue[1] = (byte)(0x30 + ((IVal / 0x10) % 0x10));
                        }
                        if (IVal % 0x10 > 9)
                        {
                            R.OutValue[0] = (byte)(0x37 + (IVal % 0x10));
                        }
                        else
                        {
                            R.OutValue[0] = (byte)(0x30 + (IVal % 0x10));
                        }
                        break;
                    }
                case (UInt16)DataTypes.TUChar_DPII:
                    {
                        byte IVal = (byte)V;
                        // For example, V = 200 is 0xC8, giving OutValue[1] = 'C' and OutValue[0] =
                        // '8'.
                        if ((IVal / 0x10) % 0x10 > 9)
                        {
                            R.OutValue[1] = (byte)(0x37 + ((IVal / 0x10) % 0x10));
                        }
                        else
                        {
                            R.OutValue[1] = (byte)(0x30 + ((IVal / 0x10) % 0x10));
                        }
                        if (IVal % 0x10 > 9)
                        {
                            R.OutValue[0] = (byte)(0x37 + (IVal % 0x10));
                        }
                        else
                        {
                            R.OutValue[0] = (byte)(0x30 + (IVal % 0x10));
                        }
                        break;
                    }
                // For these three types the register's value is handed to R.Set as zeros, and V is
                // not used.
                case (UInt16)DataTypes.TFloatPF_DPII:
                case (UInt16)DataTypes.TFloatFreq_DPII:
                case (UInt16)DataTypes.TUInt24_DPII:    // Unsigned int w
                    {
                        // These types pass an all-zero buffer to R.Set instead of encoding V.
                        R.Set(u);
                        break;
                    }
				
                default:
                    {
                        // Other types use the generic hex encoding.
                        base.Setd(R, V);
                        break;
                    }
            };
        }

        /// <summary>
        /// Changes the display name, scale and offset of one register on this object. When the
        /// database is in use, it also stores them for DevID so that InitRegInfo reapplies them at
        /// the next construction.
        /// </summary>
        public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
        {
            // The register gets a copy of the shared info, so renaming one device leaves other
            // devices' registers untouched.
            RegisterInfo regInfo = new RegisterInfo(RegInfos[RegID]);
            // Only the name differs from the shared definition. Size, Type and Category are copied
            // unchanged.
            regInfo.Name = Name;
            Regs[RegID].Info = regInfo;
            // Scale and Offset are held as float, so the double arguments lose precision here.
            Regs[RegID].Scale = (float) Scale;
            // The new Scale and Offset take effect on the next decode, because Sprintf and dValue
            // read them on every call.
            Regs[RegID].Offset = (float) Offset;

            // Without the database, the custom name lasts only as long as this instance.
            if (UseAEM_DB)
            {
                // The database write comes after the in-memory change and has no catch here. If it
                // throws, the change stays in memory and the exception reaches the caller.
                Siemens.Automation.PMC.Driver.SEA.DAL.Registers objReg = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
                objReg.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float) Scale, (float) Offset);
            }
        }

        /// <summary>
        /// Send all relevant messages for as specified in all of the Register slots.
        /// </summary>
        public override void Poll()
        {
            // This method first gathers the packets needed, then sends them.
            LogWriteEntry(LogLevel.DEBUG, "Poll ()",
                EventLogEntryType.Information);

            // Everything below runs under one catch, so an exception partway through stops any
            // remaining packets from being sent on this pass.
            try{
            int i;

            // Several registers can flag the same packet, and it is still sent once per pass,
            // because Send is a flag and not a count.
            for (i = 0; i < NumRegs; i++)
            {
                // A register asks for its set packet only when SetPkt is a valid packet index. -1
                // marks a register that has none.
                if (Regs[i].SetRequest && RegPktInfos[i].SetPkt >= 0 &&
                    RegPktInfos[i].SetPkt < NumPkts)
                {
                    // Only the packet flag is set here. The value itself is not copied into the
                    // request by this method.
                    Pkts[RegPktInfos[i].SetPkt].Send = true;

                    // Slave action requests keep their SetRequest until sent below
                    if (RegPktInfos[i].SetPkt != (int)PktEnum.ReqSlaveAction_DPII)	// Await confirm
                    {
                        Regs[i].SetRequest = false;
                    }
                }

                // ContinGet keeps a register polled after its single GetRequest has been cleared
                // by Receive.
                if (Regs[i].GetRequest || Regs[i].ContinGet > 0)
                {
                    // Registers with GetPkt -1, such as the commands and the comm status
                    // registers, never flag a get packet.
                    if (RegPktInfos[i].GetPkt >= 0 && RegPktInfos[i].GetPkt < NumPkts)
                    {
                        Pkts[RegPktInfos[i].GetPkt].Send = true;
                    }
                }
            }

            INCOMPacket TxPkt;

            // Send stays true until a reply clears it in Receive, so an unanswered packet goes out
            // again on the next Poll.
            for (i = 0; i < NumPkts; i++)
            {
                // Packets are visited in PktEnum order, so a pass sends the flagged requests from
                // ReqStat_DPII up to ReqSlaveAction_DPII in that order.
                if (Pkts[i].Send)
                {
                    TxPkt = new INCOMPacket();

                    TxPkt.SubNetworked = this.SubNetworked;
                    TxPkt.SubnetMasterAddress = this.SubnetMasterAddress;
                    // SANum and Data are new three-byte arrays, so each request starts with zeroed
                    // action bytes.
                    TxPkt.SANum = new byte[3];
                    TxPkt.Data = new byte[3];
                    TxPkt.DeviceType = DeviceTypes.DDI_DPII_TYPE;
                    // The header bytes come from the CHPktInfo at the same index, so PktInfos must
                    // be fully built before the first Poll.
                    TxPkt.CD = (byte)((CHPktInfo)PktInfos[i]).CD;
                    TxPkt.BCD = 0;
                    TxPkt.INST = ((CHPktInfo)PktInfos[i]).INST;
                    TxPkt.COMM = ((CHPktInfo)PktInfos[i]).COMM;
                    TxPkt.SCOMM = ((CHPktInfo)PktInfos[i]).SCOMM;
                    TxPkt.Addr = (byte)(Address);
                    TxPkt.Response = true; // Pkt replouts always ask for response
                    TxPkt.Name = Name;
                    TxPkt.ExpBufNum = ((CHPktInfo)PktInfos[i]).ExpBufNum;

                    // SANum stays zero for every request except slave action. Receive relies on
                    // this when it matches replies to get registers, whose action bytes are zero.
                    TxPkt.SANum[2] = 0;
                    TxPkt.SANum[1] = 0;
                    TxPkt.SANum[0] = 0;
                    int j;
                    // Only the slave action packet is handled specially. Every other flagged
                    // packet is sent once as built above.
                    switch (i)
                    {
                        // If none of the action registers has SetRequest set, this case sends
                        // nothing on this pass.
                        case (int)PktEnum.ReqSlaveAction_DPII:
                            {
                                // This relies on ResetAlarm_DPII through BrkrTripReset_DPII being
                                // contiguous in RegEnum, and those registers being the only users
                                // of the slave action packet.
                                for (j = (int)RegEnum.ResetAlarm_DPII; j <= (int)RegEnum.BrkrTripReset_DPII; j++)
                                {
                                    // Each pending action goes out in its own packet, in RegEnum
                                    // order. Its SetRequest is cleared just before the send.
                                    if (Regs[j].SetRequest)
                                    {
                                        Regs[j].SetRequest = false;

                                        // The header fields are written again for each action,
                                        // because TxPkt is rebuilt after every send and starts
                                        // without them.
                                        TxPkt.CD = (byte)((CHPktInfo)PktInfos[i]).CD;
                                        TxPkt.BCD = 0;
                                        TxPkt.INST = ((CHPktInfo)PktInfos[i]).INST;
                                        TxPkt.COMM = ((CHPktInfo)PktInfos[i]).COMM;
                                        TxPkt.SCOMM = ((CHPktInfo)PktInfos[i]).SCOMM;
                                        TxPkt.Addr = (byte)(Address);
                                        TxPkt.Response = true; // Pkt replouts always ask for response
                                        TxPkt.Name = Name;
                                        TxPkt.ExpBufNum = ((CHPktInfo)PktInfos[i]).ExpBufNum;

                                        // The three action bytes from the register's entry select
                                        // the specific action. For example, ResetTrip sends 0, 0,
                                        // 2.
                                        TxPkt.SANum[2] = ((DDIDPII.CHRegPktInfo)RegPktInfos[j]).Byte2;
                                        TxPkt.SANum[1] = ((DDIDPII.CHRegPktInfo)RegPktInfos[j]).Byte1;
                                        TxPkt.SANum[0] = ((DDIDPII.CHRegPktInfo)RegPktInfos[j]).Byte0;

                                        ((INCOMProtocol)S).SendPacket(TxPkt, LCB, this, TxPkt, TypeName);

                                        // A fresh packet is built for the next action, because the
                                        // one just passed to SendPacket is also its callback
                                        // argument.
                                        TxPkt = new INCOMPacket();

                                        // Only these fields are set on the new packet. The header
                                        // and action bytes are filled at the top of the loop if
                                        // another action is pending.
                                        TxPkt.SubNetworked = this.SubNetworked;
                                        TxPkt.SubnetMasterAddress = this.SubnetMasterAddress;
                                        TxPkt.SANum = new byte[3];
                                        TxPkt.Data = new byte[3];
                                        TxPkt.DeviceType = DeviceTypes.DDI_DPII_TYPE;
                                    }
                                }
                                break;
                            }
                        default:
                            {
                                ((INCOMProtocol)S).SendPacket(TxPkt, LCB, this, TxPkt, TypeName);
                                break;
                            }
                    }
                }
            }
            }catch(Exception e){
                // Any failure ends the current poll and is logged only at DEBUG level.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDIDPII.Poll " + e.Message, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// We don't know what type of message we received until we enter here.
        /// </summary>
        /// <param name="Pkt">Received packet of data</param>
        /// <param name="Err">Error code</param>
        /// <param name="P1">Parameter</param>
        /// <param name="P2">Parameter</param>
        /// <param name="Frm">Raw frame packet</param>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2,
            byte[] Frm)
        {
            // This method matches a reply to the packets and registers that asked for it.
            int Len = 1;
            // Len starts at 1 and is replaced by Pkt.Len once the base class has accepted the
            // exchange.
            LogWriteEntry(LogLevel.DEBUG, "DDIDPII: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len,
                EventLogEntryType.Information);

            // The base class runs first and sets Failed. A failed exchange updates no registers.
            base.Receive(Pkt, Err, P1, P2, Frm);

            if (Failed)
            {
                return;
            }

            // Len bounds which register windows can be copied from Pkt.Data in the loop below.
            Len = Pkt.Len;

            // A length below 6 is taken to be 256 more than the reported value.
            if (Len < 6)
            {
                // For example, a reported length of 2 is treated as 258.
                Len += 256;
            }

            // P2 is the request packet passed to SendPacket. Without it the reply cannot be
            // matched.
            if (P2 == null)
            {
                return;
            }

            // Both SendPacket calls in Poll pass an INCOMPacket in this position, so the cast
            // holds for replies to this class's requests.
            INCOMPacket Rx = (INCOMPacket)P2;

            int i;
            // Frames are told apart by their second byte. This check and the NACK check read
            // Frm[1] directly.
            if (Frm[1] == (int)0x31)
            {
                return;	// Ignore command echoes
            }

            // The outstanding packet is cleared before the NACK check, so a NACK also stops the
            // packet being resent.
            for (i = 0; i < NumPkts; i++)// Find any packets we have received an answer for
            {
                // Matching uses the header of the request that was sent, so the Send flag cleared
                // is the one for that request, whatever the reply frame carries.
                if (Rx.INST == ((CHPktInfo)PktInfos[i]).INST &&
                    Rx.COMM == ((CHPktInfo)PktInfos[i]).COMM &&
                    Rx.SCOMM == ((CHPktInfo)PktInfos[i]).SCOMM &&
                    Rx.ExpBufNum == ((CHPktInfo)PktInfos[i]).ExpBufNum)
                {
                    Pkts[i].Send = false;
                }
            }

            // A NACK returns after the Send flag was cleared and before any register is updated,
            // so the requesting registers keep their GetRequest.
            if (Frm[1] == (int)0x32)
            {
                return;	// Ignore NACKS
            }

            // The last two registers, Comm_DPII and CommF_DPII, have no get packet and are
            // skipped.
            for (i = 0; i < NumRegs - 2; i++)// 2 more are pseudo registers: comm stat
            {
                // A match needs the packet identity and the register's three action bytes. For get
                // registers those bytes are zero, so replies with a nonzero SANum match none of
                // them.
                if (RegPktInfos[i].GetPkt >= 0 && RegPktInfos[i].GetPkt < NumPkts &&
                    Rx.INST == ((CHPktInfo)PktInfos[RegPktInfos[i].GetPkt]).INST &&
                    Rx.COMM == ((CHPktInfo)PktInfos[RegPktInfos[i].GetPkt]).COMM &&
                    Rx.SCOMM == ((CHPktInfo)PktInfos[RegPktInfos[i].GetPkt]).SCOMM &&
                    Rx.ExpBufNum == ((CHPktInfo)PktInfos[RegPktInfos[i].GetPkt]).ExpBufNum &&
                    Rx.SANum[2] == ((DDIDPII.CHRegPktInfo)RegPktInfos[i]).Byte2 &&
                    Rx.SANum[1] == ((DDIDPII.CHRegPktInfo)RegPktInfos[i]).Byte1 &&
                    Rx.SANum[0] == ((DDIDPII.CHRegPktInfo)RegPktInfos[i]).Byte0)
                {
                    // Bytes are copied only when the register fits inside the reply. Even so, the
                    // register is marked as set and its callbacks run.
                    if (RegPktInfos[i].GetOffset + Regs[i].Info.Size <= Len)
                    {
                        // For example, a current reply with Len 24 fills StdAPhA_DPII from 0, B
                        // from 6, C from 12 and ground from 18. With Len 20, the ground window 18
                        // + 6 would pass the end, so its value is left as before.
                        Regs[i].Valuememcpy(Pkt.Data, RegPktInfos[i].GetOffset, Regs[i].Info.Size);
                    }

                    // Clearing GetRequest ends a one-time read. Registers with ContinGet above
                    // zero are flagged again by Poll regardless.
                    Regs[i].GetRequest = false;
                    // ValueSet marks the register as having received a reply, whether or not its
                    // bytes were copied above.
                    Regs[i].ValueSet = true;
                    Regs[i].DoCallBacks();
                }
            }
        }

        /// <summary>
        /// Writes this device type and its register list to the database, and returns a status
        /// string.
        /// </summary>
        public static string DBRegAdd()
        {
            // Every failure ends up as a returned message string. This method does not throw to
            // its caller.
            try
            {
                // A null connection ends the method before any statement runs.
                System.Data.SqlClient.SqlConnection conn = GetAEM_DB_Static();

                if (conn == null)
                {
                    return "Error opening database";
                }

                // The device type code doubles as the DevTypeID for every row written below.
                int DevTypeID = (int)DeviceTypes.DDI_DPII_TYPE;

                // Register info must exist before its names and categories are written below.
                InitStaticRegInfo();

                // The connection is opened only after the static register list is ready, so a
                // failed load never leaves an open connection.
                conn.Open();

                try
                {
                    // One SqlCommand is reused for every statement by replacing its CommandText.
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;

                    // Each shared lookup row is inserted on its own, and any error is ignored. A
                    // rerun against rows that already exist therefore carries on.
                    try
                    {
                        // The lookup rows use fixed IDs. Protocol 3 is the only protocol written,
                        // and the later connection types refer to it.
                        cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (3, 'INCOM');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        // Connectivity 1 and port table 1 form the COM pair. Connectivity 2 and
                        // port table 2 form the Ethernet pair.
                        cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        // Connection type 6 combines protocol 3 with connectivity 2 and port table
                        // 2, the Ethernet rows above.
                        cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (6, 3, 2, 2);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        // Connection type 5 combines protocol 3 with connectivity 1 and port table
                        // 1, the COM rows above.
                        cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (5, 3, 1, 1);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        // The capability value is written into the row as a literal number.
                        cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (" +
                            ((int)DeviceTypes.DDI_DPII_TYPE).ToString() +
                            ", 'IQ Data Plus II', 18014398509482500);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        // The device type is linked to both connection types, 6 and 5, each in its
                        // own insert that ignores errors.
                        cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" +
                            ((int)DeviceTypes.DDI_DPII_TYPE).ToString() +
                            ", 6);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" +
                            ((int)DeviceTypes.DDI_DPII_TYPE).ToString() +
                            ", 5);";
                        cmd.ExecuteNonQuery();
                    }
                    catch { };

                    // Existing register rows for this type are replaced rather than merged, so a
                    // changed RegEnum is fully rewritten.
                    cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString()
                        + ";";
                    // The delete is not guarded like the lookup inserts, so a failure here skips
                    // the register rows and returns the message.
                    cmd.ExecuteNonQuery();

                    // Rows are written in RegisterID order from 0 to 90, one INSERT each, using
                    // the shared RegInfos entries.
                    for (int RegID = 0; RegID < (int)DDIDPII.RegEnum.NumRegs; RegID++)
                    {
                        // DataTypeID is always TDiscrete, whatever the register's real type.
                        // DBRegCheck expects exactly that.
                        cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES ("
                            + DevTypeID.ToString() + ", "
                            + RegID.ToString() + ", @Name, "
                            + DevMgr.RegCat2AEMCat((int)RegInfos[RegID].Category).ToString() + ", @DDEName, "
                            + ((int)DataTypes.TDiscrete).ToString() + ", "
                            + ((int)RegInfos[RegID].RegType).ToString() + ");";
                        // Parameters are cleared before each row. Adding @Name and @DDEName again
                        // without this would give the command duplicate parameters.
                        cmd.Parameters.Clear();
                        // Names are passed as parameters, so quotes in a name cannot break the
                        // statement.
                        cmd.Parameters.AddWithValue("@Name", RegInfos[RegID].Name ?? "");
                        // A null name or DDE name is stored as an empty string instead of NULL.
                        cmd.Parameters.AddWithValue("@DDEName", RegInfos[RegID].DDEName ?? "");
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                    // The success text reports the register count, "91 registers OK".
                    return ((int)RegEnum.NumRegs).ToString() + " registers OK";
                }
                catch (Exception e)
                {
                    // Any failure after the connection opened closes it and returns the exception
                    // message instead of throwing.
                    conn.Close();
                    return e.Message;
                }
            }
            catch (Exception e)
            {
                // This catch handles failures before the inner try, such as opening the
                // connection, and returns the message.
                return e.Message;
            }
        }

        /// <summary>
        /// Compares the stored register rows with RegInfos, in RegisterID order, and returns a
        /// status string.
        /// </summary>
        public static string DBRegCheck()
        {
            try
            {
                // As in DBRegAdd, a null connection returns the error text before anything is
                // read.
                System.Data.SqlClient.SqlConnection conn = GetAEM_DB_Static();

                if (conn == null)
                {
                    return "Error opening database";
                }

                int DevTypeID = (int)DeviceTypes.DDI_DPII_TYPE;

                // The static definitions are loaded before the comparison, because every check
                // below reads RegInfos.
                InitStaticRegInfo();

                conn.Open();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;

                    // Rows come back sorted by RegisterID, so they line up with the loop index.
                    cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = "
                        + DevTypeID.ToString() + " ORDER BY RegisterID";
                    SqlDataReader reader = cmd.ExecuteReader();

                    // Rows must run 0, 1, 2 and so on with no gaps. One missing ID shifts every
                    // later comparison. Rows past NumRegs are not read.
                    for (int RegID = 0; RegID < (int)DDIDPII.RegEnum.NumRegs; RegID++)
                    {
                        // Fewer stored rows than NumRegs ends the check at the first RegID without
                        // a row.
                        if (!reader.Read())
                        {
                            conn.Close();
                            return "Ran out of database registry entries at RegID = " + RegID.ToString();
                        }
                        // Columns are read by position in the SELECT order. A NULL in any of them
                        // makes the typed getter throw, and the catch returns that message.
                        int DB_DevTypeID = reader.GetInt32(0);
                        int DB_RegisterID = reader.GetInt32(1);
                        string DB_Name = reader.GetString(2);
                        int DB_CategoryID = reader.GetInt32(3);
                        string DB_DDEName = reader.GetString(4);
                        int DB_DataTypeID = reader.GetInt32(5);
                        int DB_RegTypeID = reader.GetInt32(6);

                        // Every field written by DBRegAdd is checked, including the fixed
                        // TDiscrete data type.
                        if (DB_DevTypeID != DevTypeID
                            || DB_RegisterID != RegID
                            || DB_RegTypeID != (int)RegInfos[RegID].RegType
                            || DB_Name != RegInfos[RegID].Name
                            || DB_CategoryID != DevMgr.RegCat2AEMCat((int)RegInfos[RegID].Category)
                            || DB_DDEName != RegInfos[RegID].DDEName
                            || DB_DataTypeID != (int)DataTypes.TDiscrete)
                        {
                            // The first differing row ends the check and names its RegID. Later
                            // rows are not compared.
                            conn.Close();
                            return "Register mismatch at RegID = " + RegID.ToString();
                        }
                    }
                }
                catch (Exception e)
                {
                    conn.Close();
                    return e.Message;
                }
                // The success text matches DBRegAdd's, "91 registers OK", so the two results can
                // be compared directly.
                conn.Close();
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
