/*
 * Drives one digital relay over a SYMAXProtocol link as a DDI subclass. Two static tables are
 * built once and shared by every instance: one holds 145 register descriptions and the other holds
 * the device word addresses for each register. Each instance then creates its own Register objects
 * from these tables. Poll turns each register flagged with GetRequest into addresses inside read
 * packets, and each register flagged with SetRequest into a write packet of its own, doubling
 * every 0x10 byte it writes. Receive is wired as the send callback: it answers each frame, strips
 * the doubling and stores the returned words into the registers whose address ranges cover them,
 * clearing their flags. Sprintf, SprintfdValue, dValue and Setd convert between the raw big-endian
 * bytes and text or numbers by type code, and two static helpers write the register table to the
 * database or check it there.
 */
using System;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Text;

using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.DAL;

namespace Siemens.Automation.PMC.Driver.SEA {
    /// <summary>
    /// Relay driver class. RegInfos and SQDRegPktInfos are static and shared by all instances,
    /// while Regs, LinkEst and LastID belong to one device, so changes to the static tables reach
    /// every device of this type.
    /// </summary>
    [Serializable()]
    public class DDISQDDR : DDI {
        /// <summary>
        /// Type codes stored in RegisterInfo.Type. Codes 15 and up belong to this relay and are
        /// decoded in the switches below. Any code that a given switch does not list goes to the
        /// DDI base method, and that always includes the generic codes below 15. Setd lists only
        /// two codes and the formatters list all of 15 to 40.
        /// </summary>
        private enum DataTypes : ushort {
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
            TShortSwap_SQDDR = 15,
            TShortSwap2_SQDDR = 16,
            TShortSwap_1_SQDDR = 17,
            TShortSwap_2_SQDDR = 18,
            TShortSwap_OFF_SQDDR = 19,
            TIntSwap_SQDDR = 20,
            T12Char_SQDDR = 21,
            T3ByteDateTime_SQDDR = 22,
            T4Char_SQDDR = 23,
            TCTPrim_SQDDR = 24,
            TPUStatus2_SQDDR = 25,
            TPUStatus_SQDDR = 26,
            TScale_SQDDR = 27,
            TStatus_SQDDR = 28,
            TTripCause_SQDDR = 29,
            TShortSwapScaleA_SQDDR = 30,
            TShortSwapScaleC_SQDDR = 31,
            TSerNum_SQDDR = 32,
            TSelfTest_SQDDR = 33,
            TRev_SQDDR = 34,
            TPHSF_SQDDR = 35,
            TPHIPSF_SQDDR = 36,
            TGFSF_SQDDR = 37,
            TGFIPSF_SQDDR = 38,
            T16Char_SQDDR = 39,
            T6ByteDateTime_SQDDR = 40,
        }

        /// <summary>
        /// Fills slot R of the shared static table only while that slot is still null. The
        /// constructor, DBRegAdd and DBRegCheck all call InitStaticRegInfo, and repeated calls
        /// therefore leave the first entry in each slot in place instead of replacing it.
        /// </summary>
        public static new void InitStaticReg(String Name, String DDEName, int R, UInt16 Size, UInt16 Type,
            RegCategories Cat) {
            if (RegInfos[R] == null) {
                RegisterInfo RegI = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RegI;
            }
        }

        /// <summary>
        /// Creates this instance's Register for slot R, bound to the shared static description, and
        /// stores the index in RegID. InitRegInfo calls it for every slot and calls it again for
        /// any slot still null after a database error. Regs must already be allocated, which the
        /// constructor does first.
        /// </summary>
        public new void InitReg(int R) {
            Regs[R] = new Register(RegInfos[R], this);
            Regs[R].RegID = R;
        }


        /// <summary>
        /// Register indices. Each name's position must match the order of the InitStaticReg calls
        /// in InitStaticRegInfo and the order of the entries in InitRegPktInfo, because all three
        /// tables are indexed by the same number. Moving or inserting a name shifts every later
        /// register in all of them. NumRegs (145) sizes each table.
        /// </summary>
        public enum RegEnum {
            APhA_SQDDR          = 0,
            APhB_SQDDR          = 1,
            APhC_SQDDR          = 2,
            AGnd_SQDDR          = 3,
            AAvg_SQDDR          = 4,
            MNAPHA_SQDDR        = 5,
            MNAPHB_SQDDR        = 6,
            MNAPHC_SQDDR        = 7,
            MNAGND_SQDDR        = 8,
            MNAAVG_SQDDR        = 9,
            MXAPHA_SQDDR        = 10,
            MXAPHB_SQDDR        = 11,
            MXAPHC_SQDDR        = 12,
            MXAGND_SQDDR        = 13,
            MXAAVG_SQDDR        = 14,
            TAAVGD_SQDDR        = 15,
            TAPHAD_SQDDR        = 16,
            TAPHBD_SQDDR        = 17,
            TAPHCD_SQDDR        = 18,
            PTAAVGD_SQDDR       = 19,
            PTAPHAD_SQDDR       = 20,
            PTAPHBD_SQDDR       = 21,
            PTAPHCD_SQDDR       = 22,
            LRSTDT_SQDDR        = 23,
            APHAPDDT_SQDDR      = 24,
            APHBPDDT_SQDDR      = 25,
            APHCPDDT_SQDDR      = 26,
            RLPPDDT_SQDDR       = 27,
            LRSTPDDT_SQDDR      = 28,
            LCMNMXDT_SQDDR      = 29,
            LCONTPFAILDT_SQDDR  = 30,
            PRESENTDT_SQDDR     = 31,
            NOMSYSFRQ_SQDDR     = 32,
            DIGRLYADDR_SQDDR    = 33,
            DIGRLYBD_SQDDR      = 34,
            ASCALE_SQDDR        = 35,
            AGNDSCALE_SQDDR     = 36,
            PASSWORD_SQDDR      = 37,
            RLYLABEL_SQDDR      = 38,
            RLYNAME_SQDDR       = 39,
            PRODID_SQDDR        = 40,
            REVSUB_SQDDR        = 41,
            REV_SQDDR           = 42,
            SERNUM_SQDDR        = 43,
            SELFTEST_SQDDR      = 44,
            ISTAT_SQDDR         = 45,
            I1LAB_SQDDR         = 46,
            I1CNT_SQDDR         = 47,
            I1ONTM_SQDDR        = 48,
            GSTAT_SQDDR         = 49,
            IPUSTAT_SQDDR       = 50,
            LINSTPUDT_SQDDR     = 51,
            LPHTOCPUDT_SQDDR    = 52,
            LGNDFIPUDT_SQDDR    = 53,
            LGNDFOCPUDT_SQDDR   = 54,
            PAPHA5_SQDDR        = 55,
            PAPHB5_SQDDR        = 56,
            PAPHC5_SQDDR        = 57,
            LTCAUSE_SQDDR       = 58,
            LTPUSTAT_SQDDR      = 59,
            LTDT_SQDDR          = 60,
            LTAPHA_SQDDR        = 61,
            LTAPHB_SQDDR        = 62,
            LTAPHC_SQDDR        = 63,
            LTAGND_SQDDR        = 64,
            LTAAVG_SQDDR        = 65,
            LTDAAVG_SQDDR       = 66,
            LTDAPHA_SQDDR       = 67,
            LTDAPHB_SQDDR       = 68,
            LTDAPHC_SQDDR       = 69,
            LTDTL_SQDDR         = 70,
            L2TCAUSE_SQDDR      = 71,
            L2TPUSTAT_SQDDR     = 72,
            L2TDT_SQDDR         = 73,
            L2TAPHA_SQDDR       = 74,
            L2TAPHB_SQDDR       = 75,
            L2TAPHC_SQDDR       = 76,
            L2TAGND_SQDDR       = 77,
            L2TAAVG_SQDDR       = 78,
            L2TDAAVG_SQDDR      = 79,
            L2TDAPHA_SQDDR      = 80,
            L2TDAPHB_SQDDR      = 81,
            L2TDAPHC_SQDDR      = 82,
            L3TCAUSE_SQDDR      = 83,
            L3TPUSTAT_SQDDR     = 84,
            L3TDT_SQDDR         = 85,
            L3TAPHA_SQDDR       = 86,
            L3TAPHB_SQDDR       = 87,
            L3TAPHC_SQDDR       = 88,
            L3TAGND_SQDDR       = 89,
            L3TAAVG_SQDDR       = 90,
            L3TDAAVG_SQDDR      = 91,
            L3TDAPHA_SQDDR      = 92,
            L3TDAPHB_SQDDR      = 93,
            L3TDAPHC_SQDDR      = 94,
            PHCTAPR_SQDDR       = 95,
            GCTAPR_SQDDR        = 96,
            PHCDIVPHCTPR_SQDDR  = 97,
            PHIPUDIVPHCTPR_SQDDR= 98,
            GFASDIVGCTPR_SQDDR  = 99,
            GFIPUDIVGCTPR_SQDDR = 100,
            PHTOCTD_SQDDR       = 101,
            PHIPUTD_SQDDR       = 102,
            GFTOCTD_SQDDR       = 103,
            GFIPUTD_SQDDR       = 104,
            PHASET_SQDDR        = 105,
            PHSF_SQDDR          = 106,
            PHIPU_SQDDR         = 107,
            PHIPSF_SQDDR        = 108,
            GFSET_SQDDR         = 109,
            GFSF_SQDDR          = 110,
            GFIPU_SQDDR         = 111,
            GFIPSF_SQDDR        = 112,
            PHTOCC_SQDDR        = 113,
            GFTCC_SQDDR         = 114,
            AMTHLVL_SQDDR       = 115,
            TRO_SQDDR           = 116,
            ROSSR_SQDDR         = 117,
            TTSCR_SQDDR         = 118,
            PHTOCTSCR_SQDDR     = 119,
            PHIOCTSCR_SQDDR     = 120,
            GFTOCTSCR_SQDDR     = 121,
            GFIOCTSCR_SQDDR     = 122,
            ROCROC_SQDDR        = 123,
            ROCOC_SQDDR         = 124,
            TCNTRSTDT_SQDDR     = 125,
            LROPDT_SQDDR        = 126,
            LRRCDT_SQDDR        = 127,
            L2RRCDT_SQDDR       = 128,
            L3RRCDT_SQDDR       = 129,
            LOCCDT_SQDDR        = 130,
            L2OCCDT_SQDDR       = 131,
            L3OCCDT_SQDDR       = 132,
            CIP1_SQDDR          = 133,
            CIP2_SQDDR          = 134,
            CIP3_SQDDR          = 135,
            CIP4_SQDDR          = 136,
            CIP5_SQDDR          = 137,
            CIP6_SQDDR          = 138,
            CIP7_SQDDR          = 139,
            CIP8_SQDDR          = 140,
            CIP9_SQDDR          = 141,
            CI_SQDDR            = 142,
            Comm_SQDDR          = 143,
            CommF_SQDDR         = 144,
            /// <summary>
            /// These two aliases give the same values as Comm_SQDDR and CommF_SQDDR. The last two
            /// slots have no device address, and every loop in Poll and Receive stops at NumRegs -
            /// 2 so that it skips them.
            /// </summary>
            Comm                = 143,
            CommF               = 144,
            NumRegs = 145
        } ;

        /// <summary>
        /// Shared static descriptions (name, DDE name, byte size, type code, category) used by all
        /// instances. The table is created on the first InitStaticRegInfo call and is not rebuilt
        /// afterwards.
        /// </summary>
        public static RegInfoList RegInfos;

        /// <summary>
        /// Device addressing for one register. RegNum is the first device word address, and Type is
        /// the number of consecutive two-byte words read from RegNum, RegNum + 2 and so on, as Poll
        /// and Receive use it. Type 0 means no words at all.
        /// </summary>
        public class SQDRegPktInfo : RegPktInfo {
            public Int16 RegNum;
            public Int16 Type;

            public SQDRegPktInfo(Int16 RegNum, Int16 Type) {
                this.RegNum = RegNum;
                this.Type = Type;
            }
        }
        /// <summary>
        /// Fixed-length array wrapper. The setter throws an exception naming the index and the
        /// length when the index falls outside 0 to Length - 1. The getter relies on the array's
        /// own IndexOutOfRangeException.
        /// </summary>
        public class SQDRegPktInfoList {
            SQDRegPktInfo[] SQDRegPktInfos;
            public int Length;

            public SQDRegPktInfo this[int index] {
                get {
                    return SQDRegPktInfos[index];
                }
                set {
                    if (index >= 0 && index < Length) {
                        SQDRegPktInfos[index] = value;
                    } else {
                        throw new IndexOutOfRangeException("Attempt to add a SQDRegPktInfo past the end of the list, at index " + index + " when list size is only " + Length);
                    }
                }
            }

            public SQDRegPktInfoList(int Length) {
                SQDRegPktInfos = new SQDRegPktInfo[Length];
                this.Length = Length;
            }
        }

        /// <summary>
        /// Shared address table, built once by the first instance's InitRegPktInfo. Entry i always
        /// describes register i of RegEnum.
        /// </summary>
        public static SQDRegPktInfoList SQDRegPktInfos;

        /// <summary>
        /// Set to true by Poll before each batch and by the handshake branch in Receive. While it
        /// is false, a reply to a packet whose second byte is 5 is handled as a link handshake
        /// rather than as data.
        /// </summary>
        private bool LinkEst;
        /// <summary>
        /// Sequence byte of the last accepted frame. Receive flips it to 35 - LastID, so once the
        /// handshake has run it alternates between 17 and 18.
        /// </summary>
        private byte LastID;


        /// <summary>
        /// Fills the shared static table once per process, in RegEnum order, by advancing i after
        /// each call. An exception stops the filling and is written to the Application event log.
        /// The check loop that follows then logs the first slot that is still null.
        /// </summary>
        public static void InitStaticRegInfo() {
            int i;

            // A static method cannot read the instance NumRegs field, so the count is taken from
            // the enum.
            const int NumRegs = (int)RegEnum.NumRegs;
            try {
                // The table is created only on the first call. Later calls reuse it, and
                // InitStaticReg skips the slots that are already filled.
                if (RegInfos == null) RegInfos = new RegInfoList((int)NumRegs);

                i = (int)RegEnum.APhA_SQDDR;
                // At each call, i must equal the matching RegEnum value, so adding or removing a
                // line here moves every later register. Size is given in bytes: 2 for one word, 4
                // for two words, 6 for the three-word date/time types, and 12 or 16 for the longer
                // types.
                InitStaticReg			("Amps Phase A", "APhA", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR		,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Amps Phase B", "APhB", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR		,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Amps Phase C", "APhC", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR		,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Amps Gnd", "AGnd", i, 2, (int)DataTypes.TShortSwapScaleC_SQDDR			,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Amps Avg", "AAvg", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR			,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Min Amps Phase A", "MNAPHA", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR	,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Min Amps Phase B", "MNAPHB", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR	,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Min Amps Phase C", "MNAPHC", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR	,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Min Amps Gnd", "MNAGND", i, 2, (int)DataTypes.TShortSwapScaleC_SQDDR		,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Min Amps Avg", "MNAAVG", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR		,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Max Amps Phase A", "MXAPHA", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR	,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Max Amps Phase B", "MXAPHB", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR	,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Max Amps Phase C", "MXAPHC", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR	,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Max Amps Gnd", "MXAGND", i, 2, (int)DataTypes.TShortSwapScaleC_SQDDR		,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Max Amps Avg", "MXAAVG", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR		,RegCategories.REG_MINMAX);
                i++; InitStaticReg		("Thrm Amps Avg Dmd", "TAAVGD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Thrm Amps Phase A Dmd", "TAPHAD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Thrm Amps Phase B Dmd", "TAPHBD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Thrm Amps Phase C Dmd", "TAPHCD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Thrm Amps Avg Dmd", "PTAAVGD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Thrm Amps Phase A Dmd", "PTAPHAD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Thrm Amps Phase B Dmd", "PTAPHBD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Thrm Amps Phase C Dmd", "PTAPHCD", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                // Six-byte date/time registers are read as three words. They match the Type 3
                // entries in InitRegPktInfo, such as 3598 for this slot.
                i++; InitStaticReg		("Last Restart D/T", "LRSTDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);

                i++; InitStaticReg		("Amps Ph A Pk Dmd D/T", "APHAPDDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Amps Ph B Pk Dmd D/T", "APHBPDDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Amps Ph C Pk Dmd D/T", "APHCPDDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);

                i++; InitStaticReg		("kW Peak Dmd D/T", "RLPPDDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Rst Pk Dmd D/T", "LRSTPDDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Clr Min/Max Inst D/T", "LCMNMXDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Cont Pwr Fail D/T", "LCONTPFAILDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR, RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Date / Time", "PRESENTDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Nominal Frequency", "NOMSYSFRQ", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Address", "DIGRLYADDR", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Baud Rate", "DIGRLYBD", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Amps Scale", "ASCALE", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Amps Gnd Scale", "AGNDSCALE", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Password", "PASSWORD", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Relay Label", "RLYLABEL", i, 4, (int)DataTypes.T4Char_SQDDR,RegCategories.REG_CONFIG);
                // Sixteen bytes are read as eight words, starting at 4082 with Type 8 in the
                // address table.
                i++; InitStaticReg		("Relay Nameplate", "RLYNAME", i, 16, (int)DataTypes.T16Char_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Product ID Num", "PRODID", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);

                i++; InitStaticReg		("Software Rev Sublevel", "REVSUB", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Software Rev", "REV", i, 2, (int)DataTypes.TRev_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Serial Number", "SERNUM", i, 4, (int)DataTypes.TSerNum_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Self Test Results", "SELFTEST", i, 2, (int)DataTypes.TSelfTest_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Input Stat", "ISTAT", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Input 1 label", "I1LAB", i, 4, (int)DataTypes.T4Char_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Input 1 Count", "I1CNT", i, 4, (int)DataTypes.TIntSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Input 1 Ttl ON Time", "I1ONTM", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("General Stat", "GSTAT", i, 2, (int)DataTypes.TStatus_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Inst PU Stat", "IPUSTAT", i, 2, (int)DataTypes.TPUStatus_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Inst PU D/T", "LINSTPUDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Ph Time O/C PU D/T", "LPHTOCPUDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Gnd Fault Inst PU D/T", "LGNDFIPUDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Gnd Fault O/C PU D/T", "LGNDFOCPUDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Amps Phase A 5 min blk", "PAPHA5", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Amps Phase B 5 min blk", "PAPHB5", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Pk Amps Phase C 5 min blk", "PAPHC5", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Cause", "LTCAUSE", i, 2, (int)DataTypes.TTripCause_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip PU Stat", "LTPUSTAT", i, 2, (int)DataTypes.TPUStatus2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Date/Time", "LTDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Amps PhA", "LTAPHA", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Amps PhB", "LTAPHB", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Amps PhC", "LTAPHC", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Amps Gnd", "LTAGND", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Amps Avg", "LTAAVG", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Dmnd Amps Avg", "LTDAAVG", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Dmnd Amps PhA", "LTDAPHA", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Dmnd Amps PhB", "LTDAPHB", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Trip Dmnd Amps PhC", "LTDAPHC", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                // Twelve bytes are read as six words, starting at 6258 with Type 6, and are
                // decoded through T6ByteDateTime_SQDDR.
                i++; InitStaticReg		("Last Trip D/T Int", "LTDTL", i, 12, (int)DataTypes.T6ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                // The DDE names from here on begin with a digit, while the RegEnum names begin
                // with L2 or L3. The two are tied together only by their position.
                i++; InitStaticReg		("2nd Last Trip Cause", "2LTCAUSE", i, 2, (int)DataTypes.TTripCause_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip PU Stat", "2LTPUSTAT", i, 2, (int)DataTypes.TPUStatus2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip D/T", "2LTDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Amps PhA", "2LTAPHA", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Amps PhB", "2LTAPHB", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Amps PhC", "2LTAPHC", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Amps Gnd", "2LTAGND", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Amps Avg", "2LTAAVG", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Dmnd Amps Avg", "2LTDAAVG", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Dmnd Amps PhA", "2LTDAPHA", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Dmnd Amps PhB", "2LTDAPHB", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Trip Dmnd Amps PhC", "2LTDAPHC", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Cause", "3LTCAUSE", i, 2, (int)DataTypes.TTripCause_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip PU Stat", "3LTPUSTAT", i, 2, (int)DataTypes.TPUStatus2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip D/T", "3LTDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Amps PhA", "3LTAPHA", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Amps PhB", "3LTAPHB", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Amps PhC", "3LTAPHC", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Amps Gnd", "3LTAGND", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Amps Avg", "3LTAAVG", i, 2, (int)DataTypes.TShortSwap_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Dmnd Amps Avg", "3LTDAAVG", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Dmnd Amps PhA", "3LTDAPHA", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Dmnd Amps PhB", "3LTDAPHB", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Trip Dmnd Amps PhC", "3LTDAPHC", i, 2, (int)DataTypes.TShortSwapScaleA_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Phase CT Primary", "PHCTAPR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_CONFIG);
                // Ground CT primary uses TCTPrim_SQDDR, which shows three special signed codes as
                // text.
                i++; InitStaticReg		("Ground CT Primary", "GCTAPR", i, 2, (int)DataTypes.TCTPrim_SQDDR ,RegCategories.REG_CONFIG);
                // The TShortSwap_OFF type shows Protection Off when the high bit of the word is
                // set.
                i++; InitStaticReg		("Ph Cur/Ph CT Primary", "PHCDIVPHCTPR", i, 2, (int)DataTypes.TShortSwap_OFF_SQDDR,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Ph Inst PU/Ph CT Primary", "PHIPUDIVPHCTPR", i, 2, (int)DataTypes.TShortSwap_OFF_SQDDR ,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Ground Amps Set/Gnd CT Primary", "GFASDIVGCTPR", i, 2, (int)DataTypes.TShortSwap_OFF_SQDDR ,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Ground Inst PU/Gnd CT Primary", "GFIPUDIVGCTPR", i, 2, (int)DataTypes.TShortSwap_OFF_SQDDR ,RegCategories.REG_CONFIG);
                i++; InitStaticReg		("Ph Time O/C Time Dly", "PHTOCTD", i, 2, (int)DataTypes.TShortSwap_2_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph inst PU Time Dly", "PHIPUTD", i, 2, (int)DataTypes.TShortSwap_2_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ground Time O/C Time Delay", "GFTOCTD", i, 2, (int)DataTypes.TShortSwap_2_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ground Inst PU Time Delay", "GFIPUTD", i, 2, (int)DataTypes.TShortSwap_2_SQDDR ,RegCategories.REG_REALTIME);
                // Each settings register here is scaled in dValue by the low byte of the
                // scale-factor register right after it. PHASET uses PHSF, PHIPU uses PHIPSF, GFSET
                // uses GFSF and GFIPU uses GFIPSF.
                i++; InitStaticReg		("Ph Amps Settings", "PHASET", i, 2, (int)DataTypes.TPHSF_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph Scale Factor", "PHSF", i, 2, (int)DataTypes.TScale_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph Inst PU", "PHIPU", i, 2, (int)DataTypes.TPHIPSF_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph IP Scale Factor", "PHIPSF", i, 2, (int)DataTypes.TScale_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Gnd Flt Setting", "GFSET", i, 2, (int)DataTypes.TGFSF_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("GF Scale Factor", "GFSF", i, 2, (int)DataTypes.TScale_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("GF Inst PU", "GFIPU", i, 2, (int)DataTypes.TGFIPSF_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("GF IP Scale Factor", "GFIPSF", i, 2, (int)DataTypes.TScale_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph Time O/C Curve", "PHTOCC", i, 4, (int)DataTypes.T4Char_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("GF Time Current Curve", "GFTCC", i, 4, (int)DataTypes.T4Char_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ammeter Threshold Lvl", "AMTHLVL", i, 2, (int)DataTypes.TShortSwap_2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Total Relay Ops", "TRO", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Relay Ops Since Soft Rst", "ROSSR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Total Trip Since Cnt Rst", "TTSCR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph Time O/C Trip Count", "PHTOCTSCR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ph Inst O/C Trip Count", "PHIOCTSCR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ground Time O/C Trip Count", "GFTOCTSCR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Ground Inst O/C Trip Count", "GFIOCTSCR", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Num Rly Out Contact Rsts Over Comms", "ROCROC", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Num Rly Open Commands Over Comms", "ROCOC", i, 2, (int)DataTypes.TShortSwap_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Trip Counter Last Reset", "TCNTRSTDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Rly Op D/T", "LROPDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last Rly Rst Comms D/T", "LRRCDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last Rly Rst Comms D/T", "2LRRCDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last Rly Rst Comms D/T", "3LRRCDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Last OpenCmd Comms D/T", "LOCCDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("2nd Last OpenCmd Comms D/T", "2LOCCDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("3rd Last OpenCmd Comms D/T", "3LOCCDT", i, 6, (int)DataTypes.T3ByteDateTime_SQDDR ,RegCategories.REG_REALTIME);
                // Poll writes its hourly clock values into CIP1 to CIP6 and then writes to CI.
                i++; InitStaticReg		("Cmd I/F Parm 1 ", "CIP1", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 2 ", "CIP2", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 3 ", "CIP3", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 4 ", "CIP4", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 5 ", "CIP5", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 6 ", "CIP6", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 7 ", "CIP7", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 8 ", "CIP8", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Cmd I/F Parm 9 ", "CIP9", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                i++; InitStaticReg		("Command Interface", "CI", i, 2, (int)DataTypes.TShortSwap2_SQDDR,RegCategories.REG_REALTIME);
                // Comm and CommF are one-byte status registers with no device address. Their
                // two-entry string tables give value 1 the label Ok and value 0 the label FAIL,
                // each with mask 0xff. These tables are reassigned on every call, even when
                // InitStaticReg kept the existing entry.
                i++; InitStaticReg		("Communications Status", "Comm", i, 1, (int)DataTypes.TDiscrete ,RegCategories.REG_BINARY_STAT);
                RegInfos[i].NumStrings=2;
                RegInfos[i].Strings=new String[RegInfos[i].NumStrings];
                RegInfos[i].StrValues=new int[RegInfos[i].NumStrings];
                RegInfos[i].BitMasks=new ushort[RegInfos[i].NumStrings];
                RegInfos[i].Strings[0]="Ok"; RegInfos[i].StrValues[0]=1; RegInfos[i].BitMasks[0]=0xff;
                RegInfos[i].Strings[1]="FAIL"; RegInfos[i].StrValues[1]=0; RegInfos[i].BitMasks[1]=0xff;
                i++; InitStaticReg		("Communications Status Filtered", "CommF", i, 1, (int)DataTypes.TFilter ,RegCategories.REG_BINARY_STAT);
                RegInfos[i].NumStrings=2;
                RegInfos[i].Strings=new String[RegInfos[i].NumStrings];
                RegInfos[i].StrValues=new int[RegInfos[i].NumStrings];
                RegInfos[i].BitMasks=new ushort[RegInfos[i].NumStrings];
                RegInfos[i].Strings[0]="Ok"; RegInfos[i].StrValues[0]=1; RegInfos[i].BitMasks[0]=0xff;
                RegInfos[i].Strings[1]="FAIL"; RegInfos[i].StrValues[1]=0; RegInfos[i].BitMasks[1]=0xff;
            } catch (Exception e) {
                // A static method has no instance logger, so the error is written straight to the
                // Application event log.
                EventLog Log = new EventLog("Application");
                Log.Source = "Access Energy Manager DDI";
                Log.WriteEntry("Error in InitStaticRegInfo. " + e.Message, EventLogEntryType.Error);
                Log.Dispose();
            }

            // Reports only the first null slot. Because the slots are filled in order, this is
            // where an exception stopped the filling.
            for (i = 0; i < NumRegs; i++) {
                if (RegInfos[i] == null) {
                    EventLog Log = new EventLog("Application");
                    Log.Source = "Access Energy Manager DDI";
                    Log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, EventLogEntryType.Error);
                    Log.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// Loads the static table, marks registers that can be renamed, creates the instance
        /// registers, then applies custom names, scales and offsets from the database. A database
        /// error is logged, registers created before it stay in use, and the rest are then created
        /// with the defaults.
        /// </summary>
        private void InitRegInfo() {
            int i;
            try {
                // The static table comes first, because the loops below index RegInfos.
                InitStaticRegInfo();

                Registers Regis = null;
                ClientSecPerms objClientSecPerms = null;
                // Regis and objClientSecPerms are created only under this flag. The second
                // database block below runs under the same flag, so it always finds them set.
                if (this.UseAEM_DB) {
                    objClientSecPerms = new ClientSecPerms();
                    Regis = new Registers();
                    // The first column of each row is used directly as a RegInfos index with no
                    // range check. An id outside 0 to 144 throws, and the catch at the end then
                    // handles it.
                    SqlDataReader sqlreader = Regis.GetNameableRegisterList(objClientSecPerms, this.DevID);
                    try {
                    while (sqlreader.Read()) {
                        int RegID = sqlreader.GetInt32(0);
                        // Nameable is set on the shared static entry, so every instance sees it,
                        // and nothing in this method clears it again.
                        RegInfos[RegID].Nameable = true;
                    }
                    } finally {
                        sqlreader.Close();
                    }
                }

                // Every Register must exist before custom names are applied, because the
                // custom-register query below writes into Regs.
                for (i = 0; i < NumRegs; i++) {
                    InitReg(i);
                }
                if (this.UseAEM_DB) {
                    // Columns in order: register index, display name, scale, offset. Scale and
                    // offset are read as float.
                    SqlDataReader sqlreader = Regis.GetCustomRegisterList(objClientSecPerms, this.DevID);
                    try {
                    while (sqlreader.Read()) {
                        int RegID = sqlreader.GetInt32(0);
                        String RegName = sqlreader.GetString(1);
                        float RegScale = sqlreader.GetFloat(2);
                        float RegOffset = sqlreader.GetFloat(3);

                        // The custom name is put on a new RegisterInfo built from the static
                        // entry. The shared RegInfos entry keeps its original name for the other
                        // instances.
                        RegisterInfo RegI = new RegisterInfo(RegInfos[RegID]);
                        RegI.Name = RegName;
                        Regs[RegID].Info = RegI;
                        Regs[RegID].Scale = RegScale;
                        Regs[RegID].Offset = RegOffset;
                    }
                    } finally {
                        sqlreader.Close();
                    }
                }
            } catch (Exception e) {
                // The fallback loop creates a default Register for each slot the failure left
                // null. Slots created before the failure keep whatever custom settings they
                // already received.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
                for (i = 0; i < NumRegs; i++) {
                    if (Regs[i] == null) InitReg(i);
                }
            }
        }

        /// <summary>
        /// Builds the shared address table once, and later instances return at the null check.
        /// Entry i must describe RegEnum register i, so the entries follow enum order even where
        /// the addresses do not rise. For example, CI at 15398 comes after CIP9 at 15416.
        /// </summary>
        private void InitRegPktInfo() {
            int i;
            try {
                if (SQDRegPktInfos != null) return;

                // NumRegs here is the instance field, which the constructor sets before it calls
                // this method.
                SQDRegPktInfos = new SQDRegPktInfoList(NumRegs);
                i = 0;
                // Addresses step by 2, just as Poll and Receive step by 2 for each word. A gap,
                // such as 2010 between 2008 and 2012, is a word that no register in this table
                // reads.
                SQDRegPktInfos[i] = new SQDRegPktInfo(2004, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2006, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2008, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2012, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2014, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(2404, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2406, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2408, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2412, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2414, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(2804, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2806, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2808, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2812, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(2814, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(3398, 1); i++; //Thermal demand
                SQDRegPktInfos[i] = new SQDRegPktInfo(3400, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3402, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3404, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(3414, 1); i++; //Peaks
                SQDRegPktInfos[i] = new SQDRegPktInfo(3416, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3418, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3420, 1); i++;

                // Each Type 3 entry is read as three words to fill a six-byte date/time register.
                // For example, 3598 is read as 3598, 3600 and 3602.
                SQDRegPktInfos[i] = new SQDRegPktInfo(3598, 3); i++; //Restart Date/Time
                SQDRegPktInfos[i] = new SQDRegPktInfo(3604, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3610, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3616, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3622, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3628, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3634, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3658, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(3682, 3); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(4030, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4032, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4034, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4038, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4042, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4054, 1); i++;
                // RLYLABEL spans two words and RLYNAME spans eight, which covers their 4 and 16
                // bytes.
                SQDRegPktInfos[i] = new SQDRegPktInfo(4078, 2); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4082, 8); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(4168, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4184, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4186, 1); i++;
                // SERNUM spans two words to fill its 4 bytes, which Sprintf then joins low word
                // first.
                SQDRegPktInfos[i] = new SQDRegPktInfo(4190, 2); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(4238, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(4798, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4802, 2); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4806, 2); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(4810, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6038, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6040, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6042, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6048, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6054, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6060, 3); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6078, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6080, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6082, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6200, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6202, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6204, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6210, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6212, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6214, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6218, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6220, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6248, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6250, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6252, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6254, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6258, 6); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6278, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6280, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6282, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6288, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6290, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6292, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6296, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6298, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6326, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6328, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6330, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6332, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6338, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6340, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6342, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6348, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6350, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6352, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6356, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6358, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6386, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6388, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6390, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6392, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6438, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6440, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6442, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6444, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6446, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6448, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6450, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6452, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6454, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6456, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6458, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6460, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6462, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6464, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6466, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6468, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6470, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6472, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6474, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6478, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6498, 1); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(6638, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6640, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6642, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6644, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6646, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6648, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6650, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6652, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6654, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6656, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6662, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6668, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6674, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6680, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6686, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6692, 3); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(6698, 3); i++;

                SQDRegPktInfos[i] = new SQDRegPktInfo(15400, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15402, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15404, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15406, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15408, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15410, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15412, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15414, 1); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(15416, 1); i++;
                // CI's address is below CIP1's, but the entry must still sit at index 142.
                SQDRegPktInfos[i] = new SQDRegPktInfo(15398, 1); i++;
                //Comm, CommF
                SQDRegPktInfos[i] = new SQDRegPktInfo(0, 0); i++;
                SQDRegPktInfos[i] = new SQDRegPktInfo(0, 0); i++;

                // Logs the first slot still null, which happens when the entries above are fewer
                // than NumRegs.
                for (i = 0; i < NumRegs; i++) {
                    if (SQDRegPktInfos[i] == null) {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i, EventLogEntryType.Error);
                        break;
                    }
                }
            } catch (Exception e) {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Flags a fixed set of present-value, demand and last-trip registers so the next Poll
        /// reads them. Each flag stays set until Receive stores that register's last word.
        /// </summary>
        private void AEMSetup() {
            Regs[(int)RegEnum.APhA_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.APhB_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.APhC_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.AAvg_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.TAAVGD_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.PTAAVGD_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.AGnd_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.LTCAUSE_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.LTDT_SQDDR].GetRequest = true;
        }

        /// <summary>
        /// The order of these steps matters. NumRegs and the Regs list must exist before
        /// InitRegInfo creates registers, and all tables must exist before AEMSetup and the flag
        /// settings below index Regs.
        /// </summary>
        public DDISQDDR(Siemens.Automation.PMC.Comm.Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, Siemens.Automation.PMC.Comm.DeviceTypes.SQDDR, DevID, UseDB) {
            TypeName = "Digital Relay";
            // S becomes the SYMAXProtocol object that Poll casts back to send packets and whose
            // OddEven value Receive reads and sets.
            S = new Siemens.Automation.PMC.Comm.SYMAXProtocol(Por);
            NumRegs = (int)RegEnum.NumRegs;
            Regs = new RegisterList(NumRegs);
            InitRegInfo();
            InitRegPktInfo();
            AEMSetup();
            // LCB is passed with every SendPacket call, so replies to this device's packets arrive
            // in Receive.
            LCB = new LLICallback(this.Receive);
            // Regs[35] and Regs[36] are ASCALE_SQDDR and AGNDSCALE_SQDDR. The current-scaled types
            // show no scale in Sprintf, and dValue returns 0 for them, until these registers hold
            // valid values.
            Regs[35].GetRequest = true;
            Regs[36].GetRequest = true;
            // The four scale-factor registers are read because dValue and SprintfdValue for
            // PHASET, PHIPU, GFSET and GFIPU check them.
            Regs[(int)RegEnum.PHSF_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.PHIPSF_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.GFSF_SQDDR].GetRequest = true;
            Regs[(int)RegEnum.GFIPSF_SQDDR].GetRequest = true;
            // The handshake branch in Receive runs only while LinkEst is false.
            LinkEst = false;
            LastID = 123;
        }

        /// <summary>
        /// Turns a register's raw bytes into display text by type code. Value[0] holds the high
        /// byte and Value[1] the low byte of each word. This matches how Setd writes the bytes and
        /// how the flag tests line up with SprintfdValue, where Value[0] &amp; 0x80 corresponds to
        /// 0x8000.
        /// </summary>
        public override void Sprintf(Register R, out string Buf) {
            ushort VType = R.Info.Type;
            switch (VType) {
                case (int)DataTypes.TShortSwap_SQDDR:
                    Buf = string.Format("{0}", R.ushortValueSwap());
                    break;
                case (int)DataTypes.TShortSwap2_SQDDR:
                    Buf = string.Format("{0}", R.shortValueSwap());
                    break;
                case (int)DataTypes.TShortSwap_OFF_SQDDR:
                    // When the high bit of the word is set, the text reads Protection Off.
                    // Otherwise the word is shown as an unsigned number.
                    if ((R.Value[0] & 0x80) != 0) {
                        Buf = "Protection Off";
                    } else {
                        Buf = string.Format("{0}", R.ushortValueSwap());
                    }
                    break;
                case (int)DataTypes.TShortSwap_1_SQDDR:
                    // One implied decimal place, so a word of 1234 shows as 123.4.
                    Buf = string.Format("{0:F1}", (double)R.ushortValueSwap() / 10);
                    break;
                case (int)DataTypes.TShortSwap_2_SQDDR:
                    // Two implied decimal places, so a word of 250 shows as 2.50.
                    Buf = string.Format("{0:F2}", (double)R.ushortValueSwap() / 100);
                    break;
                case (int)DataTypes.TIntSwap_SQDDR:
                case (int)DataTypes.TSerNum_SQDDR:
                    // The low word comes first. For example, words 1 and 2 give 1 + 2 * 65536 =
                    // 131073. The 65536u literal keeps the arithmetic unsigned.
                    Buf = string.Format("{0}", R.ushortValueSwap() + R.ushortValueSwap(2) * 65536u);
                    break;
                case (int)DataTypes.T4Char_SQDDR:
                    // The characters are taken straight from the register bytes. Here
                    // T16Char_SQDDR shows all 16, while SprintfdValue can show only the first
                    // four.
                    Buf = R.stringValue(0,4);
                    break;
                case (int)DataTypes.T12Char_SQDDR:
                    Buf = R.stringValue(0,12);
                    break;
                case (int)DataTypes.T16Char_SQDDR:
                    Buf = R.stringValue(0,16);
                    break;
                case (int)DataTypes.T3ByteDateTime_SQDDR:
                    // Six single bytes are shown in the form a/bb/cccc d:ee:ff. The third byte is
                    // offset by 1900 and printed with four digits, and the second, fifth and sixth
                    // bytes are padded to two digits.
                    Buf = string.Format("{0}/{1:D2}/{2:D4} {3}:{4:D2}:{5:D2}",
                        R.Value[0], R.Value[1], R.Value[2] + 1900, R.Value[3], R.Value[4], R.Value[5]);
                    break;
                case (int)DataTypes.T6ByteDateTime_SQDDR:
                    // Only odd-index bytes plus bytes 10 and 11 are used. The fields come from
                    // Value[9], then Value[7], then Value[10] * 256 + Value[11] as the four-digit
                    // field, then Value[5], Value[3] and Value[1]. For example, bytes 1 and 2 at
                    // positions 10 and 11 give 258.
                    Buf = string.Format("{0}/{1:D2}/{2:D4} {3}:{4:D2}:{5:D2}",
                        R.Value[9], R.Value[7], R.Value[10] * 256 + R.Value[11], R.Value[5], R.Value[3], R.Value[1]);
                    break;
                case (int)DataTypes.TScale_SQDDR:
                    // A signed power-of-ten exponent from -3 to 5 is shown as its factor. The
                    // default label shares case 0, so any other exponent also shows 1.
                    short s = R.shortValueSwap();
                    switch (s) {
                        case (-3):
                            Buf = "0.001";
                            break;
                        case (-2):
                            Buf = "0.01";
                            break;
                        case (-1):
                            Buf = "0.1";
                            break;
                        default:
                        case (0):
                            Buf = "1";
                            break;
                        case (1):
                            Buf = "10";
                            break;
                        case (2):
                            Buf = "100";
                            break;
                        case (3):
                            Buf = "1000";
                            break;
                        case (4):
                            Buf = "10000";
                            break;
                        case (5):
                            Buf = "100000";
                            break;
                    }
                    break;
                case (int)DataTypes.TCTPrim_SQDDR:
                    {
                        // A signed word with three special codes. Any other value is printed as a
                        // signed number.
                        short val = R.shortValueSwap();
                        switch (val) {
                            case (-30):
                                Buf = "30 A CSH sensor";
                                break;
                            case (-20):
                                Buf = "2 A CSH sensor";
                                break;
                            case 0:
                                Buf = "GFCT=PHCT";
                                break;
                            default:
                                Buf = string.Format("{0}", R.shortValueSwap());
                                break;
                        }
                    }
                    break;
                case (int)DataTypes.TPUStatus_SQDDR:
                    // Flag words build a comma-separated list. Each flag adds ", " only when text
                    // is already present, and a word with none of the listed bits gives an empty
                    // string. For example, a low byte of 0x06 gives "in pickup, Ph Prot Inst".
                    Buf = "";
                    if ((R.Value[1] & 2) != 0) {
                        Buf = "in pickup";
                    }
                    if ((R.Value[1] & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Inst";
                    }
                    if ((R.Value[1] & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Time O/C";
                    }
                    if ((R.Value[1] & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Inst";
                    }
                    if ((R.Value[1] & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Time O/C";
                    }
                    if ((R.Value[0] & 0x80) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "data invalid";
                    }
                    break;
                case (int)DataTypes.TPUStatus2_SQDDR:
                    // Same bit layout as TPUStatus_SQDDR, except that bit 0x02 of the low byte
                    // reads "valid data".
                    Buf = "";
                    if ((R.Value[1] & 2) != 0) {
                        Buf = "valid data";
                    }
                    if ((R.Value[1] & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Inst";
                    }
                    if ((R.Value[1] & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Time O/C";
                    }
                    if ((R.Value[1] & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Inst";
                    }
                    if ((R.Value[1] & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Time O/C";
                    }
                    if ((R.Value[0] & 0x80) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "data invalid";
                    }
                    break;
                case (int)DataTypes.TStatus_SQDDR:
                    // Checks low-byte bits 0x02 to 0x40 and high-byte bits 0x01, 0x02, 0x04 and
                    // 0x80. For example, Value = {0x01, 0x02} gives "rly tripped, trip latched".
                    Buf = "";
                    if ((R.Value[1] & 2) != 0) {
                        Buf = "rly tripped";
                    }
                    if ((R.Value[1] & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "last trip invalid";
                    }
                    if ((R.Value[1] & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "rly parm set mode";
                    }
                    if ((R.Value[1] & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "req. verification";
                    }
                    if ((R.Value[1] & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "ph prot";
                    }
                    if ((R.Value[1] & 0x40) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "gnd flt prot";
                    }
                    if ((R.Value[0] & 0x01) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "trip latched";
                    }
                    if ((R.Value[0] & 0x02) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "jumper B";
                    }
                    if ((R.Value[0] & 0x04) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "jumper A";
                    }
                    if ((R.Value[0] & 0x80) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "microp. prot";
                    }
                    break;
                case (int)DataTypes.TTripCause_SQDDR:
                    // Same layout and labels as TPUStatus2_SQDDR.
                    Buf = "";
                    if ((R.Value[1] & 2) != 0) {
                        Buf = "valid data";
                    }
                    if ((R.Value[1] & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Inst";
                    }
                    if ((R.Value[1] & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Time O/C";
                    }
                    if ((R.Value[1] & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Inst";
                    }
                    if ((R.Value[1] & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Time O/C";
                    }
                    if ((R.Value[0] & 0x80) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "data invalid";
                    }
                    break;
                case (int)DataTypes.TShortSwapScaleA_SQDDR:
                    // Regs[35] is ASCALE_SQDDR, and only its low byte is checked. A raw word of
                    // 123 shows 123 with scale byte 0, 1230 with byte 1, and "Scale out of range"
                    // with any other byte. An unread scale register gives "no scale".
                    if (Regs[35].ValueValid()) {
                        byte eScale = Regs[(int)RegEnum.ASCALE_SQDDR].Value[1];
                        switch (eScale) {
                            case 0:// * 10 A
                                Buf = string.Format("{0}", R.ushortValueSwap());
                                break;
                            case 1:// * 100 A
                                Buf = string.Format("{0}", R.ushortValueSwap()*10);
                                break;
                            default:
                                Buf = "Scale out of range";
                                break;
                        }
                    }
                    else { Buf = "no scale"; }
                    break;
                case (int)DataTypes.TShortSwapScaleC_SQDDR:
                    // Works the same way using Regs[36], which is AGNDSCALE_SQDDR, for the
                    // ground-current type.
                    if (Regs[36].ValueValid()) {
                        switch (Regs[36].Value[1]) {
                            case 0:
                                Buf = string.Format("{0}", R.ushortValueSwap());
                                break;
                            case 1:
                                Buf = string.Format("{0}", R.ushortValueSwap()*10);
                                break;
                            default:
                                Buf = "Scale out of range";
                                break;
                        }
                    }
                    else {
                        Buf = "no scale";
                    }
                    break;
                case (int)DataTypes.TSelfTest_SQDDR:
                    // Bit 0x01 picks the prefix, so the text is never empty and every later flag
                    // follows a comma. For example, a low byte of 0x03 gives "Error:, RT Clock",
                    // and 0x02 gives "No Errors, RT Clock".
                    Buf = "";
                    if ((R.Value[1] & 1) != 0) {
                        Buf = "Error:";
                    } else {
                        Buf = "No Errors";
                    }
                    if ((R.Value[1] & 2) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "RT Clock";
                    }
                    if ((R.Value[1] & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "8031RAM";
                    }
                    if ((R.Value[1] & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "comms EEPROM";
                    }
                    if ((R.Value[1] & 0x80) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "comms UART";
                    }
                    if ((R.Value[0] & 0x04) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "serial EEPROM";
                    }
                    if ((R.Value[0] & 0x40) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "B/M Mon Active";
                    }
                    break;
                case (int)DataTypes.TRev_SQDDR:
                    // A zero word shows n/a. Otherwise the decimal value is split into hundreds
                    // and remainder, each padded to two digits, so 312 shows as 03:12.
                    if (R.Value[0] == 0 && R.Value[1] == 0) {
                        Buf = "n/a";
                    } else {
                        Buf = string.Format("{0:D2}:{1:D2}", R.ushortValueSwap() / 100, R.ushortValueSwap() % 100);
                    }
                    break;
                case (int)DataTypes.TPHSF_SQDDR:
                case (int)DataTypes.TPHIPSF_SQDDR:
                case (int)DataTypes.TGFSF_SQDDR:
                case (int)DataTypes.TGFIPSF_SQDDR:
                    {
                        // 0xFFFF marks the setting as off. Any other word is shown raw, without
                        // the scale that dValue applies.
                        if (R.Value[0] == 255 && R.Value[1] == 255) {
                            Buf = "off";
                        }
                        else Buf = string.Format("{0}", R.ushortValueSwap());
                    }
                    break;
                default:
                    // Generic codes below 15 are formatted by the DDI base.
                    base.Sprintf(R, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Formats a number V, as dValue produces it, by type code instead of reading raw bytes.
        /// Flag types test the whole 16-bit value, so the flags that Sprintf reads from Value[0]
        /// appear here as 0x100 to 0x8000. Scaled types print V as given and check only whether the
        /// scale register is valid.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf) {
            ushort VType = R.Info.Type;
            switch (VType) {
                case (int)DataTypes.TShortSwap_SQDDR:
                    // The ushort and short casts cut off any fractional part of V before printing.
                    Buf = string.Format("{0}", (ushort)V);
                    break;
                case (int)DataTypes.TShortSwap2_SQDDR:
                    Buf = string.Format("{0}", (short)V);
                    break;
                case (int)DataTypes.TShortSwap_OFF_SQDDR:
                    // A negative V, which dValue returns for a word with the high bit set, shows
                    // Protection Off.
                    if (V < 0) {
                        Buf = "Protection Off";
                    } else {
                        Buf = string.Format("{0}", (ushort)V);
                    }
                    break;
                case (int)DataTypes.TShortSwap_1_SQDDR:
                    Buf = string.Format("{0:F1}", V);
                    break;
                case (int)DataTypes.TShortSwap_2_SQDDR:
                    Buf = string.Format("{0:F2}", V);
                    break;
                case (int)DataTypes.TIntSwap_SQDDR:
                case (int)DataTypes.TSerNum_SQDDR:
                    Buf = string.Format("{0}", (uint)V);
                    break;
                case (int)DataTypes.T4Char_SQDDR:
                    // V is unpacked high byte first into four ASCII characters. This reverses the
                    // packing dValue uses for T4Char_SQDDR, which is first word * 65536 + second
                    // word.
                    byte[] B4=new byte[4];
                    {
                        B4[0]=(byte)((uint)V>>24);
                        B4[1]=(byte)(((uint)V>>16)&0xff);
                        B4[2]=(byte)(((uint)V>>8)&0xff);
                        B4[3]=(byte)((uint)V&0xff);
                        Buf = System.Text.Encoding.ASCII.GetString(B4);
                        break;
                    }
                case (int)DataTypes.T16Char_SQDDR:
                    // dValue packs only the first two words of a T16Char_SQDDR register, so only
                    // four characters can be recovered here, and "..." is appended after them.
                    byte[] B16 = new byte[4];
                    {
                        B16[0] = (byte)((uint)V >> 24);
                        B16[1] = (byte)(((uint)V >> 16) & 0xff);
                        B16[2] = (byte)(((uint)V >> 8) & 0xff);
                        B16[3] = (byte)((uint)V & 0xff);
                        Buf = System.Text.Encoding.ASCII.GetString(B16) + "...";
                        break;
                    }
                case (int)DataTypes.TScale_SQDDR:
                    short s = (short)V;
                    switch (s) {
                        case (-3):
                            Buf = "0.001";
                            break;
                        case (-2):
                            Buf = "0.01";
                            break;
                        case (-1):
                            Buf = "0.1";
                            break;
                        default:
                        case (0):
                            Buf = "1";
                            break;
                        case (1):
                            Buf = "10";
                            break;
                        case (2):
                            Buf = "100";
                            break;
                        case (3):
                            Buf = "1000";
                            break;
                        case (4):
                            Buf = "10000";
                            break;
                        case (5):
                            Buf = "100000";
                            break;
                    }
                    break;
                case (int)DataTypes.TCTPrim_SQDDR:
                    // The special codes are matched on the signed value. Any other value is
                    // printed through a ushort cast.
                    Buf = "";
                    switch ((short)V) {
                        case (short)(-30):
                            Buf = "30 A CSH sensor";
                            break;
                        case -20:
                            Buf = "2 A CSH sensor";
                            break;
                        case 0:
                            Buf = "GFCT=PHCT";
                            break;
                        default:
                            Buf = string.Format("{0}", (ushort)V);
                            break;
                    }
                    break;
                case (int)DataTypes.TPUStatus_SQDDR:
                    Buf = "";
                    // Same labels and order as Sprintf, with "data invalid" on bit 0x8000.
                    if (((ushort)V & 2) != 0) {
                        Buf = "in pickup";
                    }
                    if (((ushort)V & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Inst";
                    }
                    if (((ushort)V & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Time O/C";
                    }
                    if (((ushort)V & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Inst";
                    }
                    if (((ushort)V & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Time O/C";
                    }
                    if (((ushort)V & 0x8000) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "data invalid";
                    }
                    break;
                case (int)DataTypes.TPUStatus2_SQDDR:
                    Buf = "";
                    if (((ushort)V & 2) != 0) {
                        Buf = "valid data";
                    }
                    if (((ushort)V & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Inst";
                    }
                    if (((ushort)V & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Time O/C";
                    }
                    if (((ushort)V & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Inst";
                    }
                    if (((ushort)V & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Time O/C";
                    }
                    if (((ushort)V & 0x8000) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "data invalid";
                    }
                    break;
                case (int)DataTypes.TStatus_SQDDR:
                    Buf = "";
                    // Same labels as Sprintf. Here the high-byte flags are tested as 0x100, 0x200,
                    // 0x400 and 0x8000.
                    if (((ushort)V & 2) != 0) {
                        Buf = "rly tripped";
                    }
                    if (((ushort)V & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "last trip invalid";
                    }
                    if (((ushort)V & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "rly parm set mode";
                    }
                    if (((ushort)V & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "req. verification";
                    }
                    if (((ushort)V & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "ph prot";
                    }
                    if (((ushort)V & 0x40) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "gnd flt prot";
                    }
                    if (((ushort)V & 0x100) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "trip latched";
                    }
                    if (((ushort)V & 0x200) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "jumper B";
                    }
                    if (((ushort)V & 0x400) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "jumper A";
                    }
                    if (((ushort)V & 0x8000) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "microp. prot";
                    }
                    break;
                case (int)DataTypes.TTripCause_SQDDR:
                    Buf = "";
                    if (((ushort)V & 2) != 0) {
                        Buf = "valid data";
                    }
                    if (((ushort)V & 4) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Inst";
                    }
                    if (((ushort)V & 8) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Ph Prot Time O/C";
                    }
                    if (((ushort)V & 0x10) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Inst";
                    }
                    if (((ushort)V & 0x20) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "Gnd Flt Time O/C";
                    }
                    if (((ushort)V & 0x8000) != 0) {
                        if (Buf != "") Buf += ", ";
                        Buf += "data invalid";
                    }
                    break;
                case (int)DataTypes.TShortSwapScaleA_SQDDR:
                    // dValue has already applied the current scale, so the number is printed only
                    // truncated to a ushort.
                    Buf = string.Format("{0}", (ushort)V);
                    break;
                case (int)DataTypes.TShortSwapScaleC_SQDDR:
                    Buf = string.Format("{0}", (ushort)V);
                    break;
                case (int)DataTypes.TSelfTest_SQDDR:
                    Buf = "";
                    // Same prefix rule as in Sprintf, with serial EEPROM at 0x400 and B/M Mon
                    // Active at 0x4000.
                    if (((ushort)V & 1) != 0) {
                        Buf = "Error:";
                    } else {
                        Buf = "No Errors";
                    }
                    if (((ushort)V & 2) != 0) {
                        if (Buf != "") Buf = Buf + ", ";
                        Buf = Buf + "RT Clock";
                    }
                    if (((ushort)V & 8) != 0) {
                        if (Buf != "") Buf = Buf + ", ";
                        Buf = Buf + "8031RAM";
                    }
                    if (((ushort)V & 0x20) != 0) {
                        if (Buf != "") Buf = Buf + ", ";
                        Buf = Buf + "comms EEPROM";
                    }
                    if (((ushort)V & 0x80) != 0) {
                        if (Buf != "") Buf = Buf + ", ";
                        Buf = Buf + "comms UART";
                    }
                    if (((ushort)V & 0x400) != 0) {
                        if (Buf != "") Buf = Buf + ", ";
                        Buf = Buf + "serial EEPROM";
                    }
                    if (((ushort)V & 0x4000) != 0) {
                        if (Buf != "") Buf = Buf + ", ";
                        Buf = Buf + "B/M Mon Active";
                    }
                    break;
                case (int)DataTypes.TRev_SQDDR:
                    // Same n/a rule and hundreds split as Sprintf, taken from the number. For
                    // example, 1205 shows as 12:05.
                    if ((ushort)V == 0) {
                        Buf = "n/a";
                    } else {
                        Buf = string.Format("{0:D2}:{1:D2}", (ushort)V / 100, (ushort)V  % 100);
                    }
                    break;
                case (int)DataTypes.TPHSF_SQDDR:
                    // The scale-factor register only decides between a number and "no scale" here,
                    // because its factor is already applied in dValue.
                    if (Regs[(int)RegEnum.PHSF_SQDDR].ValueValid()) {
                        Buf = string.Format("{0}", (uint)V);
                    }
                    else Buf = "no scale";
                    break;
                case (int)DataTypes.TPHIPSF_SQDDR:
                    if (Regs[(int)RegEnum.PHIPSF_SQDDR].ValueValid()) {
                        Buf = string.Format("{0}", (uint)V);
                    }
                    else
                        Buf = "no scale";
                    break;
                case (int)DataTypes.TGFSF_SQDDR:
                    if (Regs[(int)RegEnum.GFSF_SQDDR].ValueValid()) {
                        // Scale byte 254 means dValue divided by 100, so two decimals are shown.
                        // Byte 0 shows an integer, and any other byte shows "Scale out of range".
                        byte t = Regs[(int)RegEnum.GFSF_SQDDR].Value[1];
                        switch (t) {
                            case 0:
                                Buf = string.Format("{0}", (uint)V);
                                break;
                            case 254:
                                Buf = string.Format("{0:F2}", V);
                                break;
                            default:
                                Buf = "Scale out of range";
                                break;
                        }
                    }
                    else Buf = "no scale";
                    break;
                case (int)DataTypes.TGFIPSF_SQDDR:
                    if (Regs[(int)RegEnum.GFIPSF_SQDDR].ValueValid()) {
                        // Scale bytes 0 and 1 print integers and byte 254 prints two decimals,
                        // matching the three scale bytes that dValue converts for this type.
                        switch (Regs[(int)RegEnum.GFIPSF_SQDDR].Value[1]) {
                            case 0: case 1:
                                Buf = string.Format("{0}", (uint)V);
                                break;
                            case 254:
                                Buf = string.Format("{0:F2}", V);
                                break;
                            default:
                                Buf = "Scale out of range";
                                break;
                        }
                    }
                    else Buf = "no scale";
                    break;
                default:
                    // Generic codes are handled by the DDI base.
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Converts a register's raw bytes to a number by type code. The scaled types read the low
        /// byte of another register. Most of them return 0 while that register is unread or holds a
        /// scale byte they do not handle.
        /// </summary>
        public override double dValue(Register R) {
            switch (R.Info.Type) {
                case (int)DataTypes.TShortSwap_SQDDR:
                    return R.ushortValueSwap();
                case (int)DataTypes.TShortSwap2_SQDDR:
                    return R.shortValueSwap();
                case (int)DataTypes.TShortSwap_1_SQDDR:
                    return (double)R.ushortValueSwap() / 10;
                case (int)DataTypes.TShortSwap_2_SQDDR:
                    return (double)R.ushortValueSwap() / 100;
                case (int)DataTypes.TShortSwap_OFF_SQDDR:
                    // Casting through short makes a word with the high bit set negative, which
                    // SprintfdValue then shows as Protection Off. For example, 0x8005 becomes
                    // -32763.
                    return (double)(short)R.ushortValueSwap();
                case (int)DataTypes.TIntSwap_SQDDR:
                case (int)DataTypes.TSerNum_SQDDR:
                    // The first word is multiplied by 10000 and the second word added. For
                    // example, words 12 and 345 give 120345.
                    return (double)R.ushortValueSwap()*10000 + (double)R.ushortValueSwap(2);
                case (int)DataTypes.T3ByteDateTime_SQDDR:
                case (int)DataTypes.T12Char_SQDDR:
                    // Six bytes are packed big-endian into one number of up to 48 bits, which a
                    // double holds exactly. For example, bytes {0,0,0,0,1,2} give 258. For
                    // T12Char_SQDDR only the first six bytes are used.
                    return (double)(((double)R.Value[0] * 65536 * 65536 * 256) +
                        ((double)R.Value[1] * 65536 * 65536) +
                        ((double)R.Value[2] * 65536 * 256) +
                        ((double)R.Value[3] * 65536) +
                        ((double)R.Value[4] * 256) +
                        (double)R.Value[5]);
                case (int)DataTypes.T6ByteDateTime_SQDDR:
                    // Six big-endian words are chained by multiplying by 65536 at each step, with
                    // the first word most significant.
                    return ((((((double)R.ushortValueSwap()
                        * 65536) + (double)R.ushortValueSwap(2))
                        * 65536 + (double)R.ushortValueSwap(4))
                        * 65536 + (double)R.ushortValueSwap(6))
                        * 65536 + (double)R.ushortValueSwap(8))
                        * 65536 + (double)R.ushortValueSwap(10);
                case (int)DataTypes.T4Char_SQDDR:
                case (int)DataTypes.T16Char_SQDDR:
                    // The first two words form one number with the first word high. For
                    // T16Char_SQDDR this keeps only the first four characters, which SprintfdValue
                    // unpacks.
                    return (double)(((double)R.ushortValueSwap() * 65536)
                        + (double)R.ushortValueSwap(2));
                case (int)DataTypes.TScale_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TCTPrim_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TPUStatus_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TPUStatus2_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TStatus_SQDDR:
                    // TStatus_SQDDR is read as signed, so a word with flag 0x8000 gives a negative
                    // number.
                    return (double)R.shortValueSwap();
                case (int)DataTypes.TTripCause_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TShortSwapScaleA_SQDDR:
                    // Scale byte 0 returns the raw word and byte 1 returns the word times 10. Any
                    // other byte, or an ASCALE that is not yet valid, returns 0.
                    if (Regs[35].ValueValid()) {// ASCALE
                        byte eScale = Regs[(int)RegEnum.ASCALE_SQDDR].Value[1];
                        switch (eScale) {
                            case 0: // * 10A
                                return R.ushortValueSwap();
                            case 1: // * 100A
                                return (double)R.ushortValueSwap() * 10;
                        }
                    }
                    return 0d;
                case (int)DataTypes.TShortSwapScaleC_SQDDR:
                    if (Regs[36].ValueValid()) {
                        // Unlike ASCALE, an unknown scale byte here falls into the default branch
                        // shared with case 0 and returns the raw word.
                        byte a = Regs[36].Value[1];
                        switch (a) {
                            case 1:
                                return (double)R.ushortValueSwap() * 10;
                            case 0:
                            default:
                                return R.ushortValueSwap();
                        }
                    }
                    return 0d;
                case (int)DataTypes.TSelfTest_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TRev_SQDDR:
                    return (double)R.ushortValueSwap();
                case (int)DataTypes.TPHSF_SQDDR:
                    // Scale byte 0 gives the raw word and byte 1 gives the word times 10. Other
                    // bytes give 0, which SprintfdValue still prints as a number.
                    if (Regs[(int)RegEnum.PHSF_SQDDR].ValueValid()) {
                        byte a = Regs[(int)RegEnum.PHSF_SQDDR].Value[1];
                        switch (a) {
                            case 1:
                                return (double)R.ushortValueSwap() * 10;
                            case 0:
                                return (double)R.ushortValueSwap();
                            default:
                                return 0d;
                        }
                    }
                    return 0d;
                case (int)DataTypes.TPHIPSF_SQDDR:
                    if (Regs[(int)RegEnum.PHIPSF_SQDDR].ValueValid()) {
                        byte a = Regs[(int)RegEnum.PHIPSF_SQDDR].Value[1];
                        switch (a) {
                            case 1:
                                return (double)R.ushortValueSwap() * 10;
                            case 0:
                                return (double)R.ushortValueSwap();
                            default:
                                return 0d;
                        }
                    }
                    return 0d;
                case (int)DataTypes.TGFSF_SQDDR:
                    // Scale byte 254 divides by 100, so 250 becomes 2.5. Byte 1 is not handled for
                    // this type and returns 0.
                    if (Regs[(int)RegEnum.GFSF_SQDDR].ValueValid()) {
                        byte a = Regs[(int)RegEnum.GFSF_SQDDR].Value[1];
                        switch (a) {
                            case 0:
                                return (double)R.ushortValueSwap();
                            case 254:
                                return ((double)R.ushortValueSwap() / 100);
                            default:
                                return 0d;
                        }
                    }
                    return 0d;
                case (int)DataTypes.TGFIPSF_SQDDR:
                    if (Regs[(int)RegEnum.GFIPSF_SQDDR].ValueValid()) {
                        // This type handles scale bytes 0, 1 and 254. For example, 250 with byte 1
                        // gives 2500.
                        byte a = Regs[(int)RegEnum.GFIPSF_SQDDR].Value[1];
                        switch (a) {
                            case 1:
                                return (double)R.ushortValueSwap() * 10;
                            case 0:
                                return (double)R.ushortValueSwap();
                            case 254:
                                return ((double)R.ushortValueSwap() / 100);
                            default:
                                return 0d;
                        }
                    }
                    return 0d;
                default:
                    return base.dValue(R);
            }
        }

        /// <summary>
        /// Writes a number into a register as two big-endian bytes, but only for the two plain word
        /// types. Every other type goes to the DDI base, which returns before the local R.Set. The
        /// 8-byte buffer is passed whole to R.Set.
        /// </summary>
        public override void Setd(Register R, double V) {
            byte[] outBuff=new byte[8];
            switch (R.Info.Type) {
                case (int)DataTypes.TShortSwap_SQDDR:
                    // The high byte is written first. For example, 300 gives 0x01 then 0x2C.
                    outBuff[0] = (byte)((ushort)V / 256);
                    outBuff[1] = (byte)((ushort)V % 256);
                    break;
                case (int)DataTypes.TShortSwap2_SQDDR:
                    // The arithmetic shift keeps the sign in the high byte, and the negative
                    // remainder wraps when cast to byte. For example, -2 gives 0xFF then 0xFE.
                    outBuff[0] = (byte)((short)V >> 8);
                    outBuff[1] = (byte)((short)V % 256);
                    break;
                default:
                    base.Setd(R, V);
                    return;
            }
            R.Set(outBuff);
        }

        /// <summary>
        /// Returns a fresh read packet with Data[0] = 0x04, Data[1] = 0x01 and Len = 2, with
        /// addresses appended from Data[2]. A new packet is needed after each send because the sent
        /// packet is passed as P2 to SendPacket. Receive reads that packet back to learn which
        /// addresses were asked for.
        /// </summary>
        private SYMAXPacket GetPkt(int Address, string Name) {
            SYMAXPacket Pkt = new SYMAXPacket();
            // 255 bytes hold one packet. Poll sends before Len can exceed 254, because it flushes
            // once Len passes 250 and a single address adds at most four bytes.
            Pkt.Data = new byte[255];
            Pkt.Addr = (byte)Address;
            Pkt.Response = true;
            Pkt.Name = Name;

            Pkt.Data[0] = 0x04;
            Pkt.Data[1] = 0x01;
            Pkt.Len = 2;
            Pkt.DeviceType = DeviceTypes.SQDDR;
            Pkt.Route = Route;
            Pkt.Routes = Routes;

            return Pkt;
        }

        /// <summary>
        /// Applies a custom name, scale and offset to this instance's register at once. It stores
        /// them in the database only when UseAEM_DB is set. The name goes on a new RegisterInfo
        /// built from the shared entry, so RegInfos keeps its original names.
        /// </summary>
        public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset) {
            RegisterInfo RegI = new RegisterInfo(RegInfos[RegID]);
            RegI.Name = Name;
            Regs[RegID].Info = RegI;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;
            if (this.UseAEM_DB) {
                Registers Regis = new Registers();
                Regis.SetCustomRegister(objClientSecPerms, this.DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }

        /// <summary>
        /// Runs one poll cycle. It queues an hourly clock write, sends the two scale registers,
        /// sends read packets for every register flagged with GetRequest, and then sends one write
        /// packet per register flagged with SetRequest. Replies reach Receive through LCB, and
        /// Receive clears the flags. Any exception is logged at DEBUG level and ends the cycle.
        /// </summary>
        public override void Poll() {
            SYMAXPacket Pkt;
            int i;
            int intPkt;
            int RegsInPkt;
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try {
                Pkt = GetPkt((int)Address, Name);

                DateTime dtTime = DateTime.Now;
                // LastTimeSetTick holds the ticks of the last clock write. The time fields are
                // queued again only when strictly more than one hour has passed since then.
                DateTime dtLast = new DateTime(LastTimeSetTick);
                if (dtLast.AddHours(1) < dtTime) {
                    // Registers 133 to 138 are CIP1 to CIP6, each written with a high byte of 0
                    // and the time field in the low byte. The year in 138 is split into Year / 256
                    // and Year % 256. Register 142 is CI, which is queued last with its two bytes.
                    // All seven are sent by the write loop later in this same cycle.
                    Regs[133].OutValue[0] = 0; Regs[133].OutValue[1] = (byte)dtTime.Second; Regs[133].SetRequest = true;
                    Regs[134].OutValue[0] = 0; Regs[134].OutValue[1] = (byte)dtTime.Minute; Regs[134].SetRequest = true;
                    Regs[135].OutValue[0] = 0; Regs[135].OutValue[1] = (byte)dtTime.Hour; Regs[135].SetRequest = true;
                    Regs[136].OutValue[0] = 0; Regs[136].OutValue[1] = (byte)dtTime.Day; Regs[136].SetRequest = true;
                    Regs[137].OutValue[0] = 0; Regs[137].OutValue[1] = (byte)dtTime.Month; Regs[137].SetRequest = true;
                    Regs[138].OutValue[0] = (byte)(dtTime.Year / 256); Regs[138].OutValue[1] = (byte)(dtTime.Year % 256); Regs[138].SetRequest = true;
                    Regs[142].OutValue[0] = 5; Regs[142].OutValue[1] = 30; Regs[142].SetRequest = true;
                    LastTimeSetTick = dtTime.Ticks;
                }


                // The link is marked established before any send, so the handshake branch in
                // Receive never applies to replies to this cycle.
                LinkEst = true;
                RegsInPkt = 0;

                // ASCALE and AGNDSCALE go out first in a packet of their own, and they are
                // included again in the main loop while still flagged. No 0x10 doubling is done
                // here, because their addresses 4038 (0x0FC6) and 4042 (0x0FCA) contain no 0x10
                // byte.
                for (i = (int)RegEnum.ASCALE_SQDDR; i <= (int)RegEnum.AGNDSCALE_SQDDR; i++) {
                    if (Regs[i].GetRequest) {
                        Pkt.Data[2 + RegsInPkt * 2] = (byte)(SQDRegPktInfos[i].RegNum / 256);
                        Pkt.Data[3 + RegsInPkt * 2] = (byte)(SQDRegPktInfos[i].RegNum % 256);
                        RegsInPkt++;
                        Pkt.Len += 2;
                    }
                }
                if (RegsInPkt != 0) {
                    // Each packet carries the protocol's current OddEven value as its ID, and
                    // Receive compares the third byte of the reply with it.
                    Pkt.ID = ((SYMAXProtocol)S).OddEven;
                    ((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    Pkt = GetPkt((int)Address, Name);
                }

                RegsInPkt = 0;
                // RegsInPkt counts addresses rather than registers, and intPkt counts the extra
                // 0x10 bytes inserted. The next address is therefore written at 2 + RegsInPkt * 2
                // + intPkt.
                intPkt = 0;
                //Poll GetOR
                for (i = 0; i < NumRegs - 2; i++) {
                    // Stopping at NumRegs - 2 keeps Comm and CommF out of every request. A
                    // register of Type n adds n addresses, RegNum, RegNum + 2 and so on. For
                    // example, LRSTDT adds 3598, 3600 and 3602.
                    if (Regs[i].GetRequest) {
                        for (int j = 0; j < SQDRegPktInfos[i].Type; j++) {
                            // Any address byte equal to 0x10 is written twice, and the packet
                            // grows by one byte. Receive undoes this doubling in the reply and
                            // steps over it when re-reading this packet.
                            Pkt.Data[2 + RegsInPkt * 2 + intPkt] = (byte)((SQDRegPktInfos[i].RegNum + j * 2) / 256);
                            if (Pkt.Data[2 + RegsInPkt * 2 + intPkt] == 0x10) {
                                Pkt.Data[2 + RegsInPkt * 2 + intPkt + 1] = 0x10;
                                intPkt++;
                                Pkt.Len++;
                            }
                            Pkt.Data[3 + RegsInPkt * 2 + intPkt] = (byte)((SQDRegPktInfos[i].RegNum + j * 2) % 256);
                            // For example, 3600 is 0x0E10, so its low byte is doubled and that
                            // address takes three bytes in the packet.
                            if (Pkt.Data[3 + RegsInPkt * 2 + intPkt] == 0x10) {
                                Pkt.Data[3 + RegsInPkt * 2 + intPkt + 1] = 0x10;
                                intPkt++;
                                Pkt.Len++;
                            }
                            RegsInPkt++;
                            Pkt.Len += 2;
                            // The packet is sent once it holds 128 addresses or grows past 250
                            // bytes, and filling continues in a fresh packet. A multi-word
                            // register can be split across two packets, since Receive handles each
                            // word separately.
                            if ((RegsInPkt >= 128) || (Pkt.Len > 250)) {
                                Pkt.ID = ((SYMAXProtocol)S).OddEven;
                                ((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                                Pkt = GetPkt((int)Address, Name);
                                RegsInPkt = 0;
                                intPkt = 0;
                            }
                        }
                    }
                }
                // Sends the partial packet that remains after the loop.
                if (RegsInPkt != 0) {
                    Pkt.ID = ((SYMAXProtocol)S).OddEven;
                    ((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    Pkt = GetPkt((int)Address, Name);
                }
                //Send sets
                for (i = 0; i < NumRegs - 2; i++) {
                    // Each flagged write gets its own packet: 0x02, 0x01, the address, Info.Size
                    // bytes from OutValue, then 0xff 0xff, with 0x10 doubling applied throughout.
                    // SetRequest is cleared only by Receive on an ACK or NAK reply, so a write
                    // with no answer is sent again on the next Poll.
                    if (Regs[i].SetRequest) {
                        intPkt = 0;
                        // 0x02 replaces the read code 0x04 set by GetPkt, and Data[1] keeps its
                        // 0x01.
                        Pkt.Data[0] = 0x02;
                        Pkt.Data[2 + intPkt] = (byte)(SQDRegPktInfos[i].RegNum / 256);
                        if (Pkt.Data[2 + intPkt] == 0x10) {
                            Pkt.Data[2 + intPkt + 1] = 0x10;
                            intPkt++;
                        }
                        Pkt.Data[3 + intPkt] = (byte)(SQDRegPktInfos[i].RegNum % 256);
                        if (Pkt.Data[3 + intPkt] == 0x10) {
                            Pkt.Data[3 + intPkt + 1] = 0x10;
                            intPkt++;
                        }
                        for (int j = 0; j < Regs[i].Info.Size; j++) {
                            Pkt.Data[4 + j + intPkt] = Regs[i].OutValue[j];
                            if (Pkt.Data[4 + j + intPkt] == 0x10) {
                                Pkt.Data[4 + j + intPkt + 1] = 0x10;
                                intPkt++;
                            }
                        }
                        // For example, CIP1 at 15400 (0x3C28) with OutValue {0, 16} has its 16
                        // doubled. The trailing 0xff bytes then land at Data[7] and Data[8], and
                        // Len = 6 + 1 + 2 = 9.
                        Pkt.Data[4 + intPkt + Regs[i].Info.Size] = 0xff;
                        Pkt.Data[5 + intPkt + Regs[i].Info.Size] = 0xff;
                        Pkt.Len = (byte)(6 + intPkt + Regs[i].Info.Size);
                        Pkt.ID = ((SYMAXProtocol)S).OddEven;
                        ((SYMAXProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                        Pkt = GetPkt((int)Address, Name);
                    }
                }
            } catch (Exception e) {
                // An exception ends the cycle early, and any flags not yet sent stay set for the
                // next Poll.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDISQDDR.Poll " + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Handles one reply frame. The base class runs first, and this method stops if the device
        /// is then marked Failed. Otherwise the frame is answered, its 0x10 doubling is removed,
        /// and its contents are matched against the request packet P2 that Poll sent.
        /// </summary>
        public override void Receive(RawPacket Pkt, UInt32 Err, object P1, object P2, byte[] Frm) {
            LogWriteEntry(LogLevel.HIGH, "DDISQDDR: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (Failed) return;

            // P2 is the packet Poll passed to SendPacket. Its Data lists the requested addresses,
            // still in escaped form.
            SYMAXPacket Pkt1 = (SYMAXPacket)P2;
            // Handshake while no link is marked. The reply must start with 16. A second byte of 18
            // or 21 sets OddEven to 17, and 17 sets it to 18. LastID then becomes the other value
            // of the pair: with OddEven 17, LastID is 35 - 17 = 18.
            if (LinkEst == false && Pkt1.Data[1] == 5) {
                if (Pkt.Data[0] == 16 && Pkt.Data[1] == 18) {
                    ((SYMAXProtocol)S).OddEven = 17;
                }
                if (Pkt.Data[0] == 16 && Pkt.Data[1] == 21) {
                    ((SYMAXProtocol)S).OddEven = 17;
                }
                if (Pkt.Data[0] == 16 && Pkt.Data[1] == 17) {
                    ((SYMAXProtocol)S).OddEven = 18;
                }
                LastID = (byte)(35 - ((SYMAXProtocol)S).OddEven);
                LinkEst = true;

                return;
            }

            // The answer frame is 0x10, a sequence byte, 0xfe, 0xfe, sent straight on the port
            // through P.Send.
            SYMAXPacket Pkt2 = new SYMAXPacket();
            Pkt2.Data = new Byte[260];
            Pkt2.Addr = (byte)Address;
            Pkt2.Response = false;
            Pkt2.Name = Name;
            Pkt2.Data[0] = 0x10;
            Pkt2.Data[1] = (byte)(35 - LastID);
            Pkt2.Data[2] = 0xfe;
            Pkt2.Data[3] = 0xfe;
            Pkt2.Len = 4;
            // When the reply's third byte differs from the ID its request was sent with, the
            // answer carries 0x15 in the sequence position, LastID flips to its partner, and the
            // frame is dropped. Otherwise the reply's byte is sent back and becomes LastID.
            if (Pkt.Data[2] != Pkt1.ID) {
                Pkt2.Data[1] = 0x15;
                P.Send(Pkt2.Data, Pkt2.Len, RcvState.rsNil);
                LastID = (byte)(35 - LastID);
                return;
            } else {
                LastID = Pkt.Data[2];
                Pkt2.Data[1] = LastID;
                P.Send(Pkt2.Data, Pkt2.Len, RcvState.rsNil);
            }

            // Finds where the data starts. The scan looks for 0x10 followed by 0x02 and starts
            // just after that pair. A 0x10 followed by 0x11 or 0x12 ends the scan, and so does
            // reaching 281 bytes, in which case i stays 7. Any other byte after a 0x10 sends Step
            // back to 0.
            int i = 7;
            ushort Step = 0;
            for (ulong j = 0; j < 281; j++) {
                switch (Step) {
                    case 0:
                        if (Pkt.Data[j] == 0x10) {
                            Step = 1;
                        }
                        break;
                    case 1:
                        if (Pkt.Data[j] == 2) {
                            i = (int)(j + 1);
                            // Setting j to 999 ends the for loop at once.
                            j = 999;
                        } else if (Pkt.Data[j] == 0x11) {
                            j = 999;
                        } else if (Pkt.Data[j] == 0x12) {
                            j = 999;
                        } else {
                            Step = 0;
                        }
                        break;
                }
            }
            // Collapses each doubled 0x10 pair up to the 0x10 0x03 pair or offset 265, so that the
            // data words sit at fixed offsets from i. memcpy is called with source q + 1 and
            // destination q for the rest of the buffer.
            int q = i;
            while (((Pkt.Data[q] != 0x10) || (Pkt.Data[q + 1] != 0x03)) && q < 265) {
                if ((Pkt.Data[q] == 0x10) && (Pkt.Data[q + 1] == 0x10)) {
                    memcpy(ref Pkt.Data, q, Pkt.Data, q + 1, 266 - q);
                }
                q++;
            }

            UInt16 RegNum;
            // m counts the doubled 0x10 bytes met while re-reading the request addresses from
            // Pkt1, which is still in escaped form.
            int m = 0;
            // The byte at i is the reply code. The 0x80 and 0xa2 codes both clear SetRequest on
            // every register whose address equals the first address in the request. Since each
            // write packet carries one register, that is the register written. Any other code is
            // ignored.
            switch (Pkt.Data[i]) {
                case 0x80: //NAK
                    RegNum = (UInt16)(Pkt1.Data[2 + m] * 256);
                    if (Pkt1.Data[2 + m] == 0x10) m++;
                    RegNum += Pkt1.Data[3 + m];
                    for (int s = 0; s < NumRegs - 2; s++) {
                        if (SQDRegPktInfos[s].RegNum == RegNum) {
                            Regs[s].SetRequest = false;
                        }
                    }
                    break;
                case 0x8a:
                    // Read reply. The loop walks the request's addresses two bytes at a time, with
                    // m stepping over doubled bytes, and takes the matching data word from i + 2 +
                    // j * 2 in the reply, which now has no doubled bytes.
                    for (int j = 0; (2 + j * 2 + m) < Pkt1.Len; j++) {
                        RegNum = (UInt16)(Pkt1.Data[2 + j * 2 + m] * 256);
                        if (Pkt1.Data[2 + j * 2 + m] == 0x10) m++;
                        RegNum += Pkt1.Data[3 + j * 2 + m];
                        if (Pkt1.Data[3 + j * 2 + m] == 0x10) m++;
                        for (int s = 0; s < NumRegs - 2; s++) {
                            // A register takes the word when its range from RegNum up to RegNum +
                            // Type * 2 holds the address and the byte offset plus one is below
                            // Info.Size. For example, LRSTDT at 3598 with Type 3 and Size 6 takes
                            // 3598, 3600 and 3602 at offsets 0, 2 and 4, because 1, 3 and 5 are
                            // all below 6.
                            if (SQDRegPktInfos[s].RegNum <= RegNum &&
                                ((SQDRegPktInfos[s].RegNum + (SQDRegPktInfos[s].Type * 2)) > RegNum) &&
                                ((RegNum - SQDRegPktInfos[s].RegNum + 1) < Regs[s].Info.Size)) {
                                Regs[s].ValueSetUShort(RegNum - SQDRegPktInfos[s].RegNum, DDI.UShort(Pkt.Data, i + 2 + j * 2));
                                // The register's last word completes it: its read request clears,
                                // it is marked as set, and its callbacks run. For LRSTDT this
                                // happens at 3602, which is 3598 + (3 - 1) * 2.
                                if (SQDRegPktInfos[s].RegNum + ((SQDRegPktInfos[s].Type - 1) * 2) == RegNum) {
                                    Regs[s].GetRequest = false;
                                    Regs[s].ValueSet = true;
                                    Regs[s].DoCallBacks();
                                }
                            }
                        }
                    }
                    break;
                case 0xa2: //ACK
                    // Same lookup as the 0x80 case, applied to the written register's address.
                    RegNum = (UInt16)(Pkt1.Data[2 + m] * 256);
                    if (Pkt1.Data[2 + m] == 0x10) m++;
                    RegNum += Pkt1.Data[3 + m];
                    for (int s = 0; s < NumRegs - 2; s++) {
                        if (SQDRegPktInfos[s].RegNum == RegNum) {
                            Regs[s].SetRequest = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes this device type's lookup rows and its full register list to the database. It
        /// returns a status string rather than throwing. Each seed insert runs in its own try with
        /// an empty catch, so a row that already exists, or any other failed insert, does not stop
        /// the inserts after it.
        /// </summary>
        public static string DBRegAdd() {
            try {
                SqlConnection cnnAEM_DB;
                cnnAEM_DB = DDI.GetAEM_DB_Static();
                // A null connection is reported as a string and the method returns before opening
                // anything.
                if (cnnAEM_DB == null) return "Error opening database";
                Int32 DevTypeID = (int)DeviceTypes.SQDDR;

                // The static table must be filled before its names and categories are written.
                InitStaticRegInfo();
                cnnAEM_DB.Open();

                try {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cnnAEM_DB;

                    try {
                        cmd.CommandText = ("INSERT INTO SEA_EProtocols (ID, Label) VALUES (5, 'SYMAX');");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (8, 5, 1, 1);");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (9, 5, 2, 2);");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (602, 'Digital Relay', 18014398509482500);");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (602, 8);");
                        cmd.ExecuteNonQuery();
                    } catch { }
                    try {
                        cmd.CommandText = ("INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (602, 9);");
                        cmd.ExecuteNonQuery();
                    } catch { }

                    // All rows for this device type are removed and rewritten in RegEnum order, so
                    // each stored RegisterID equals the array index that DBRegCheck compares
                    // against.
                    cmd.CommandText = ("DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + ";");
                    cmd.ExecuteNonQuery();

                    for (int i = 0; i < (int)RegEnum.NumRegs; i++) {
                        cmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" +
                            "@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
                        // The parameters are cleared on each pass because the same SqlCommand is
                        // reused for every row.
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@DevTypeID", DevTypeID);
                        cmd.Parameters.AddWithValue("@RegisterID", i);
                        cmd.Parameters.AddWithValue("@Name", RegInfos[i].Name);
                        cmd.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[i].Category));
                        cmd.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName);
                        cmd.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[i].RegType);
                        cmd.ExecuteNonQuery();
                    }
                    cnnAEM_DB.Close();
                    return ((int)RegEnum.NumRegs).ToString() + " registers OK";
                } catch (Exception e) {
                    // A failure while writing closes the connection and returns the message. Rows
                    // already inserted remain, because no transaction wraps the inserts.
                    cnnAEM_DB.Close();
                    return (e.Message);
                }
            } catch (Exception e) {
                return e.Message;
            }
        }
        /// <summary>
        /// Compares the stored register rows for this device type with the static table in
        /// RegisterID order. It returns the first mismatch, a shortage of rows, an error message,
        /// or the OK count.
        /// </summary>
        public static string DBRegCheck() {
            try {
                SqlConnection cnnAEM_DB = DDI.GetAEM_DB_Static();
                if (cnnAEM_DB == null) return "Error opening database";

                Int32 DevTypeID = (int)DeviceTypes.SQDDR;

                RegEnum r;
                string Name;
                int Cat;
                string DDEName;
                int Type;
                int RegType;

                InitStaticRegInfo();
                cnnAEM_DB.Open();

                try {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cnnAEM_DB;
                    cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + " ORDER BY RegisterID";
                    SqlDataReader sqlreader = cmd.ExecuteReader();
                    // Row k must describe register k, so a gap or a reordered id fails at the
                    // first wrong position. Rows beyond NumRegs are never read.
                    for (int i = 0; i < (int)RegEnum.NumRegs; i++) {
                        if (sqlreader.Read()) {
                            DevTypeID = sqlreader.GetInt32(0);
                            r = (RegEnum)sqlreader.GetInt32(1);
                            Name = sqlreader.GetString(2);
                            Cat = sqlreader.GetInt32(3);
                            DDEName = sqlreader.GetString(4);
                            Type = sqlreader.GetInt32(5);
                            RegType = sqlreader.GetInt32(6);

                            // All seven columns must agree. DataTypeID must be 8, as DBRegAdd
                            // writes it, and the category must match after mapping through
                            // DevMgr.RegCat2AEMCat.
                            if (DevTypeID != (int)DeviceTypes.SQDDR ||
                                (int)r != i ||
                                RegType != (int)RegInfos[i].RegType ||
                                Name != RegInfos[i].Name ||
                                Cat != (DevMgr.RegCat2AEMCat((int)RegInfos[i].Category)) ||
                                DDEName != RegInfos[i].DDEName ||
                                Type != 8)
                            {

                                cnnAEM_DB.Close();
                                return "Register mismatch at RegID = " + i.ToString();
                            }
                        } else {
                            cnnAEM_DB.Close();
                            return "Ran out of database registry entries at RegID = " + i.ToString();
                        }
                    }
                } catch (Exception e) {
                    cnnAEM_DB.Close();
                    return (e.Message);
                }
                cnnAEM_DB.Close();
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            } catch (Exception e) {
                return e.Message;
            }
        }
    }
}
