/*
 * Implements the driver for the SCOR relay: it describes each relay value as a register, groups
 * registers into fixed-layout packets, polls those packets over SBIProtocol and turns the reply
 * bytes into text and numbers. Three static tables are shared by every instance: RegInfos (name,
 * size, type and category per register), RegPktInfos (the packet and byte offset of each register)
 * and PktInfos (message type, length and access class per packet). The constructor builds these
 * tables and this device's Regs and Pkts lists. Poll then turns each register's GetRequest or
 * SetRequest flag into batched read (0x41) or write (0x43) requests. Receive is called back with
 * the original request and walks the same block list to copy reply bytes into registers and clear
 * the flags. The static DBRegAdd and DBRegCheck write or verify the database register rows against
 * RegInfos.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Driver.SEA.DAL;



/*
 * These routines implement the "Device Driver Interface" (DDI) for the SCOR relay.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// A register's RegEnum value indexes RegInfos, RegPktInfos and Regs, and it is also the
    /// RegisterID stored in the database, so those tables and the byte layouts below must be
    /// changed together.
    /// </summary>
    [Serializable()]
    public class DDISCOR : DDI
    {
        /// <summary>
        /// Type codes stored in RegisterInfo.Type. The SCOR-specific codes select cases in Sprintf,
        /// SprintfdValue, dValue and Setd, and every other code falls through to the base class.
        /// DBRegAdd writes TDiscrete as the data type of every register, not the code given here.
        /// </summary>
        enum DataTypes : ushort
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
            TSWVer_SCOR = 15,
            TProtVer_SCOR = 16,
            TSer_SCOR = 17,
            TTime_SCOR = 18,
            TFail_SCOR = 19,
            TTarget_SCOR = 20,
            TPickup_SCOR = 21,
            TOutput_SCOR = 22,
            TBrkr_SCOR = 23,
            TRelay_SCOR = 24,
            TTap_SCOR = 25,
            T100ths_SCOR = 26,
            TGndTrip_SCOR = 27,
            TCurve_SCOR = 28,
            TRange_SCOR = 29,
            TEnable_SCOR = 30,
            TTime32_SCOR = 31,
            T3B_SCOR = 32,
            TEvent_SCOR = 33,
            THWVer_SCOR = 34,
            TStyle_SCOR = 35
        }
        /// <summary>
        /// Register IDs. Order matters: the value is the index into RegInfos, RegPktInfos and Regs,
        /// and DBRegAdd stores it as RegisterID. Inserting or moving a member therefore renumbers
        /// the database rows and makes DBRegCheck report a mismatch.
        /// </summary>
        public enum RegEnum
        {
            APhA_SCOR,
            APhB_SCOR,
            APhC_SCOR,
            AvgAmp_SCOR,
            APhN_SCOR,
            APhADmd1_SCOR,
            APhBDmd1_SCOR,
            APhCDmd1_SCOR,
            TimeDmd1_SCOR,
            APhADmd2_SCOR,
            APhBDmd2_SCOR,
            APhCDmd2_SCOR,
            TimeDmd2_SCOR,
            APhADmd3_SCOR,
            APhBDmd3_SCOR,
            APhCDmd3_SCOR,
            TimeDmd3_SCOR,
            APhADmd4_SCOR,
            APhBDmd4_SCOR,
            APhCDmd4_SCOR,
            TimeDmd4_SCOR,
            Pickup_SCOR,
            Target_SCOR,
            Brkr_SCOR,
            DmdPer_SCOR,
            Avail_SCOR,
            HWVer_SCOR,
            SW_SCOR,
            SWProt_SCOR,
            Serial_SCOR,
            Time_SCOR,
            Outage_SCOR,
            Baud_SCOR,
            Addr_SCOR,
            Style_SCOR,
            CmdFact_SCOR,
            CmdRestart_SCOR,
            CmdRstAmp_SCOR,
            CmdRstDmd_SCOR,
            CmdClose_SCOR,
            CmdEEPROM1_SCOR,
            CmdEEPROM2_SCOR,
            CmdTime_SCOR,
            CmdInst1_SCOR,
            CmdRstBF_SCOR,
            CmdStat_SCOR,
            Secure_SCOR,
            MaxAPhA_SCOR,
            MaxAPhATime_SCOR,
            MaxAPhB_SCOR,
            MaxAPhBTime_SCOR,
            MaxAPhC_SCOR,
            MaxAPhCTime_SCOR,
            MaxAPhG_SCOR,
            MaxAPhGTime_SCOR,
            MinAPhA_SCOR,
            MinAPhATime_SCOR,
            MinAPhB_SCOR,
            MinAPhBTime_SCOR,
            MinAPhC_SCOR,
            MinAPhCTime_SCOR,
            MinAPhG_SCOR,
            MinAPhGTime_SCOR,
            MMRst_SCOR,
            MaxAPhADmd_SCOR,
            MaxAPhADmdT_SCOR,
            MaxAPhBDmd_SCOR,
            MaxAPhBDmdT_SCOR,
            MaxAPhCDmd_SCOR,
            MaxAPhCDmdT_SCOR,
            MinAPhADmd_SCOR,
            MinAPhADmdT_SCOR,
            MinAPhBDmd_SCOR,
            MinAPhBDmdT_SCOR,
            MinAPhCDmd_SCOR,
            MinAPhCDmdT_SCOR,
            BFail_SCOR,
            Diag_SCOR,
            CalPhALow_SCOR,
            CalPhBLow_SCOR,
            CalPhCLow_SCOR,
            CalPhGLow_SCOR,
            CalPhAHi_SCOR,
            CalPhBHi_SCOR,
            CalPhCHi_SCOR,
            CalPhGHi_SCOR,
            Output_SCOR,
            Poll_SCOR,
            PollR_SCOR,
            PickupPhA_SCOR,
            PickupPhACur_SCOR,
            PickupPhAT_SCOR,
            PickupPhB_SCOR,
            PickupPhBCur_SCOR,
            PickupPhBT_SCOR,
            PickupPhC_SCOR,
            PickupPhCCur_SCOR,
            PickupPhCT_SCOR,
            PickupPhG_SCOR,
            PickupPhGCur_SCOR,
            PickupPhGT_SCOR,
            PickupR_SCOR,
            PhTapSet_SCOR,
            GndTapSet_SCOR,
            PhTDial_SCOR,
            GndTDial_SCOR,
            PhTapCal_SCOR,
            GndTapCal_SCOR,
            Inst1Ph_SCOR,
            Inst2Ph_SCOR,
            Inst1Gnd_SCOR,
            Inst2Gnd_SCOR,
            GTrip_SCOR,
            PhCurve_SCOR,
            GndCurve_SCOR,
            PhRange_SCOR,
            GndRange_SCOR,
            FailEn_SCOR,
            PhCTPri_SCOR,
            PhCTSec_SCOR,
            GndCTPri_SCOR,
            GndCTSec_SCOR,
            FaultPhA_SCOR,
            FaultPhB_SCOR,
            FaultPhC_SCOR,
            FaultGnd_SCOR,
            FaultTot_SCOR,
            Relay_SCOR,
            EventRNum_SCOR,
            EventRSize_SCOR,
            EventRFmt_SCOR,
            Event1_SCOR,
            Event2_SCOR,
            Event3_SCOR,
            Event4_SCOR,
            Event5_SCOR,
            Event6_SCOR,
            Event7_SCOR,
            Event8_SCOR,
            Event9_SCOR,
            Event10_SCOR,
            Event11_SCOR,
            Event12_SCOR,
            Event13_SCOR,
            Event14_SCOR,
            Event15_SCOR,
            Event16_SCOR,
            Event17_SCOR,
            Event18_SCOR,
            Event19_SCOR,
            Event20_SCOR,
            Comm_SCOR,
            CommF_SCOR,
            /// <summary>
            /// Comm and CommF are aliases of the two entries above and add no slots, so NumRegs is
            /// one past CommF_SCOR.
            /// </summary>
            Comm = Comm_SCOR,
            CommF = CommF_SCOR,
            NumRegs
        }
        /// <summary>
        /// Access classes compared with PktInfo.RegType in Poll. A read-only packet is never
        /// written and only logs an error. A secured packet also queues the ReqSecure_SCOR write
        /// ahead of the batch. A read-write packet is written directly.
        /// </summary>
        const int SCOR_RO = 1;
        const int SCOR_RW = 2;
        const int SCOR_S = 3;
        /// <summary>
        /// Packet indexes into PktInfos and Pkts. The first argument of each RegPktInfo names one
        /// of these by number; for example 12 is ReqPhAmp_SCOR and 62 is ReqCmdReg_SCOR.
        /// Renumbering here means renumbering every RegPktInfo.
        /// </summary>
        public enum PktEnum
        {
            ReqZero_SCOR,
            ReqAvail_SCOR,
            ReqHW_SCOR,
            ReqSW_SCOR,
            ReqSerial_SCOR,
            ReqTime_SCOR,
            ReqOutage_SCOR,
            ReqBaud_SCOR,
            ReqAddr_SCOR,
            ReqStyle_SCOR,
            ReqCmdStat_SCOR,
            ReqSecure_SCOR,
            ReqPhAmp_SCOR,
            ReqAvgAmp_SCOR,
            ReqDmdPer_SCOR,
            ReqDmd_SCOR,
            ReqMMAmp_SCOR,
            ReqMMRst_SCOR,
            ReqMMDmd_SCOR,
            ReqBFail_SCOR,
            ReqDiag_SCOR,
            ReqTarget_SCOR,
            ReqLED_SCOR,
            ReqCalib_SCOR,
            ReqOutput_SCOR,
            ReqPoll_SCOR,
            ReqPollR_SCOR,
            ReqPickup_SCOR,
            ReqPickupR_SCOR,
            ReqTapSet_SCOR,
            ReqTDial_SCOR,
            ReqTapCal_SCOR,
            ReqInst_SCOR,
            ReqGTrip_SCOR,
            ReqCurve_SCOR,
            ReqRange_SCOR,
            ReqFailEn_SCOR,
            ReqCTPT_SCOR,
            ReqBrkr_SCOR,
            ReqFault_SCOR,
            ReqRelay_SCOR,
            ReqEventR_SCOR,
            ReqEvent101_SCOR,
            ReqEvent102_SCOR,
            ReqEvent103_SCOR,
            ReqEvent104_SCOR,
            ReqEvent105_SCOR,
            ReqEvent106_SCOR,
            ReqEvent107_SCOR,
            ReqEvent108_SCOR,
            ReqEvent109_SCOR,
            ReqEvent110_SCOR,
            ReqEvent111_SCOR,
            ReqEvent112_SCOR,
            ReqEvent113_SCOR,
            ReqEvent114_SCOR,
            ReqEvent115_SCOR,
            ReqEvent116_SCOR,
            ReqEvent117_SCOR,
            ReqEvent118_SCOR,
            ReqEvent119_SCOR,
            ReqEvent120_SCOR,
            ReqCmdReg_SCOR,
            NumPkts
        }

        /// <summary>
        /// Upper bound that Poll applies to the summed block lengths of one request, counted from a
        /// starting total of 8.
        /// </summary>
        const int MAX_SCOR_PKT_LEN = 96;
        /// <summary>
        /// Shared by every DDISCOR instance. InitStaticRegInfo fills it once, and entries are not
        /// replaced afterwards because InitStaticReg only fills empty slots.
        /// </summary>
        public static RegInfoList RegInfos;
        /// <summary>
        /// Static map from register ID to packet index and byte offset. The first InitRegPktInfo
        /// call builds it and later instances reuse it.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        /// <summary>
        /// Static per-packet MsgT, Len and RegType table. InitPktInfo refills its entries on every
        /// construction.
        /// </summary>
        public static PktInfoList PktInfos;
        /// <summary>
        /// Latch used by Receive: once a write reply carries status 5 or 6, this instance logs no
        /// further write-error messages.
        /// </summary>
        bool Warned;
        /// <summary>
        /// Creates the shared RegisterInfo for slot R only while the slot is still null. Repeated
        /// calls from each constructor and from the database helpers therefore keep the first
        /// description and allocate nothing new.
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
        /// Creates this device's Register for ID R around the shared RegInfos entry and records the
        /// ID on it. InitRegInfo calls this for every ID, and again for any slot still null after
        /// an error.
        /// </summary>
        public void InitReg(int R)
        {
            Register Reg = new Register(RegInfos[R], this);
            Regs[R] = Reg;
            Reg.RegID = R;
        }


        /// <summary>
        /// Builds the static register descriptions. Calling it repeatedly is harmless for the
        /// registers because of the null check in InitStaticReg. The Comm and CommF string tables
        /// at the end, however, get new arrays on every call. Errors go to the Application event
        /// log, and then each slot is checked so that the lowest missing index is reported.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            // A local constant, because this static method has no instance whose NumRegs it could
            // read.
            const int NumRegs = (int)RegEnum.NumRegs;
            try
            {
                // The list is allocated only on the first call; later calls reuse it.
                if (RegInfos == null)
                {
                    RegInfos = new RegInfoList(NumRegs);
                }
                // Arguments are display name, DDE name, register ID, size in bytes, DataTypes code
                // and category. The size must match the bytes the register occupies at its packet
                // offset in InitRegPktInfo, because Poll and Receive copy exactly that many bytes.
                InitStaticReg("Amps Phase A", "APhA", (int)RegEnum.APhA_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);

                InitStaticReg("Amps Phase B", "APhB", (int)RegEnum.APhB_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);

                InitStaticReg("Amps Phase C", "APhC", (int)RegEnum.APhC_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);

                InitStaticReg("Amps Average", "AvgAmp", (int)RegEnum.AvgAmp_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);

                InitStaticReg("Amps Ground", "APhN", (int)RegEnum.APhN_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);

                InitStaticReg("Amp PhA Demand 1", "APhADmd1", (int)RegEnum.APhADmd1_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhB Demand 1", "APhBDmd1", (int)RegEnum.APhBDmd1_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhC Demand 1", "APhCDmd1", (int)RegEnum.APhCDmd1_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                // TTime32_SCOR values take four packed bytes, which Sprintf and dValue decode bit
                // by bit.
                InitStaticReg("Demand 1 Time", "TimeDmd1", (int)RegEnum.TimeDmd1_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhA Demand 2", "APhADmd2", (int)RegEnum.APhADmd2_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhB Demand 2", "APhBDmd2", (int)RegEnum.APhBDmd2_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhC Demand 2", "APhCDmd2", (int)RegEnum.APhCDmd2_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Demand 2 Time", "TimeDmd2", (int)RegEnum.TimeDmd2_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhA Demand 3", "APhADmd3", (int)RegEnum.APhADmd3_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhB Demand 3", "APhBDmd3", (int)RegEnum.APhBDmd3_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhC Demand 3", "APhCDmd3", (int)RegEnum.APhCDmd3_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Demand 3 Time", "TimeDmd3", (int)RegEnum.TimeDmd3_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhA Demand 4", "APhADmd4", (int)RegEnum.APhADmd4_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhB Demand 4", "APhBDmd4", (int)RegEnum.APhBDmd4_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Amp PhC Demand 4", "APhCDmd4", (int)RegEnum.APhCDmd4_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_DEMAND);

                InitStaticReg("Demand 4 Time", "TimeDmd4", (int)RegEnum.TimeDmd4_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_DEMAND);

                // Pickup and Target are declared as two bytes, but their formatters read only
                // Value[0].
                InitStaticReg("Pickup", "Pickup", (int)RegEnum.Pickup_SCOR, 2, (ushort)DataTypes.TPickup_SCOR, RegCategories.REG_REALTIME);

                InitStaticReg("Target", "Target", (int)RegEnum.Target_SCOR, 2, (ushort)DataTypes.TTarget_SCOR, RegCategories.REG_REALTIME);

                // One byte. Sprintf treats 1 as Closed and any other value as Open.
                InitStaticReg("Breaker Position", "Brkr", (int)RegEnum.Brkr_SCOR, 1, (ushort)DataTypes.TBrkr_SCOR, RegCategories.REG_REALTIME);

                InitStaticReg("Demand Periods", "DmdPer", (int)RegEnum.DmdPer_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                // Thirty-two bytes, the whole ReqAvail_SCOR block.
                InitStaticReg("Available Registers", "Avail", (int)RegEnum.Avail_SCOR, 32, (ushort)DataTypes.UString, RegCategories.REG_CONFIG);

                InitStaticReg("Hardware Version", "HWVer", (int)RegEnum.HWVer_SCOR, 2, (ushort)DataTypes.THWVer_SCOR, RegCategories.REG_CONFIG);

                // SW and SWProt are five bytes each. They sit back to back in packet 3 at offsets
                // 0 and 5 and fill its 10-byte block.
                InitStaticReg("Software Version", "SW", (int)RegEnum.SW_SCOR, 5, (ushort)DataTypes.TSWVer_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Protocol Version", "SWProt", (int)RegEnum.SWProt_SCOR, 5, (ushort)DataTypes.TProtVer_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Serial Number", "Serial", (int)RegEnum.Serial_SCOR, 12, (ushort)DataTypes.TSer_SCOR, RegCategories.REG_CONFIG);

                // Time and Outage share the seven-byte TTime_SCOR layout. Poll writes Time from
                // the host clock.
                InitStaticReg("Time", "Time", (int)RegEnum.Time_SCOR, 7, (ushort)DataTypes.TTime_SCOR, RegCategories.REG_REALTIME);

                InitStaticReg("Outage", "Outage", (int)RegEnum.Outage_SCOR, 7, (ushort)DataTypes.TTime_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Baud Rate", "Baud", (int)RegEnum.Baud_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Address", "Addr", (int)RegEnum.Addr_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Style", "Style", (int)RegEnum.Style_SCOR, 11, (ushort)DataTypes.TStyle_SCOR, RegCategories.REG_CONFIG);

                // The command registers are one byte each. All except CmdStat map to offset 0 of
                // packet 62.
                InitStaticReg("CmdFact", "CmdFact", (int)RegEnum.CmdFact_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdRestart", "CmdRestart", (int)RegEnum.CmdRestart_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdRstAmp", "CmdRstAmp", (int)RegEnum.CmdRstAmp_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdRstDmd", "CmdRstDmd", (int)RegEnum.CmdRstDmd_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdClose", "CmdClose", (int)RegEnum.CmdClose_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);

                InitStaticReg("CmdEEPROM1", "CmdEEPROM1", (int)RegEnum.CmdEEPROM1_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);

                InitStaticReg("CmdEEPROM2", "CmdEEPROM2", (int)RegEnum.CmdEEPROM2_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);

                InitStaticReg("CmdTime", "CmdTime", (int)RegEnum.CmdTime_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdInst1", "CmdInst1", (int)RegEnum.CmdInst1_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdRstBF", "CmdRstBF", (int)RegEnum.CmdRstBF_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("CmdStat", "CmdStat", (int)RegEnum.CmdStat_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                // Category REG_NA. Poll writes the secure packet with a fixed value of 500 rather
                // than from this register.
                InitStaticReg("Secure Timer", "Secure", (int)RegEnum.Secure_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_NA);

                InitStaticReg("Maximum Amp PhA", "MaxAPhA", (int)RegEnum.MaxAPhA_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhA Time", "MaxAPhATime", (int)RegEnum.MaxAPhATime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhB", "MaxAPhB", (int)RegEnum.MaxAPhB_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhB Time", "MaxAPhBTime", (int)RegEnum.MaxAPhBTime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhC", "MaxAPhC", (int)RegEnum.MaxAPhC_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhC Time", "MaxAPhCTime", (int)RegEnum.MaxAPhCTime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhG", "MaxAPhG", (int)RegEnum.MaxAPhG_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhG Time", "MaxAPhGTime", (int)RegEnum.MaxAPhGTime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhA", "MinAPhA", (int)RegEnum.MinAPhA_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhA Time", "MinAPhATime", (int)RegEnum.MinAPhATime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhB", "MinAPhB", (int)RegEnum.MinAPhB_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhB Time", "MinAPhBTime", (int)RegEnum.MinAPhBTime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhC", "MinAPhC", (int)RegEnum.MinAPhC_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhC Time", "MinAPhCTime", (int)RegEnum.MinAPhCTime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhG", "MinAPhG", (int)RegEnum.MinAPhG_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhG Time", "MinAPhGTime", (int)RegEnum.MinAPhGTime_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                // With size 0, Poll and Receive copy no bytes for this register. Writing its
                // packet still adds the whole 48-byte ReqMMRst_SCOR block to the request.
                InitStaticReg("MMRst", "MMRst", (int)RegEnum.MMRst_SCOR, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);

                InitStaticReg("Maximum Amp PhA Dmd", "MaxAPhADmd", (int)RegEnum.MaxAPhADmd_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhA DmdT", "MaxAPhADmdT", (int)RegEnum.MaxAPhADmdT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhB Dmd", "MaxAPhBDmd", (int)RegEnum.MaxAPhBDmd_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhB DmdT", "MaxAPhBDmdT", (int)RegEnum.MaxAPhBDmdT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhC Dmd", "MaxAPhCDmd", (int)RegEnum.MaxAPhCDmd_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Maximum Amp PhC DmdT", "MaxAPhCDmdT", (int)RegEnum.MaxAPhCDmdT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhA Dmd", "MinAPhADmd", (int)RegEnum.MinAPhADmd_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhA DmdT", "MinAPhADmdT", (int)RegEnum.MinAPhADmdT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhB Dmd", "MinAPhBDmd", (int)RegEnum.MinAPhBDmd_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhB DmdT", "MinAPhBDmdT", (int)RegEnum.MinAPhBDmdT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhC Dmd", "MinAPhCDmd", (int)RegEnum.MinAPhCDmd_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_MINMAX);

                InitStaticReg("Minimum Amp PhC DmdT", "MinAPhCDmdT", (int)RegEnum.MinAPhCDmdT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_MINMAX);

                InitStaticReg("Breaker Failure", "BFail", (int)RegEnum.BFail_SCOR, 1, (ushort)DataTypes.TFail_SCOR, RegCategories.REG_STATUS);

                InitStaticReg("Diagnostic", "Diag", (int)RegEnum.Diag_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_STATUS);

                InitStaticReg("CalPhALow", "CalPhALow", (int)RegEnum.CalPhALow_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhBLow", "CalPhBLow", (int)RegEnum.CalPhBLow_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhCLow", "CalPhCLow", (int)RegEnum.CalPhCLow_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhGLow", "CalPhGLow", (int)RegEnum.CalPhGLow_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhAHi", "CalPhAHi", (int)RegEnum.CalPhAHi_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhBHi", "CalPhBHi", (int)RegEnum.CalPhBHi_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhCHi", "CalPhCHi", (int)RegEnum.CalPhCHi_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("CalPhGHi", "CalPhGHi", (int)RegEnum.CalPhGHi_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Output Status", "Output", (int)RegEnum.Output_SCOR, 1, (ushort)DataTypes.TOutput_SCOR, RegCategories.REG_CONFIG);

                // Poll and PollR are four raw bytes of type Other and are left to the base
                // formatter.
                InitStaticReg("Poll", "Poll", (int)RegEnum.Poll_SCOR, 4, (ushort)DataTypes.Other, RegCategories.REG_CONFIG);

                InitStaticReg("PollR", "PollR", (int)RegEnum.PollR_SCOR, 4, (ushort)DataTypes.Other, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhA", "PickupPhA", (int)RegEnum.PickupPhA_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhACur", "PickupPhACur", (int)RegEnum.PickupPhACur_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhAT", "PickupPhAT", (int)RegEnum.PickupPhAT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhB", "PickupPhB", (int)RegEnum.PickupPhB_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhBCur", "PickupPhBCur", (int)RegEnum.PickupPhBCur_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhBT", "PickupPhBT", (int)RegEnum.PickupPhBT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhC", "PickupPhC", (int)RegEnum.PickupPhC_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhCCur", "PickupPhCCur", (int)RegEnum.PickupPhCCur_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhCT", "PickupPhCT", (int)RegEnum.PickupPhCT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhG", "PickupPhG", (int)RegEnum.PickupPhG_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhGCur", "PickupPhGCur", (int)RegEnum.PickupPhGCur_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Pickup PhGT", "PickupPhGT", (int)RegEnum.PickupPhGT_SCOR, 4, (ushort)DataTypes.TTime32_SCOR, RegCategories.REG_CONFIG);

                // Twenty-eight bytes, covering the whole ReqPickupR_SCOR block.
                InitStaticReg("Pickup R", "PickupR", (int)RegEnum.PickupR_SCOR, 28, (ushort)DataTypes.Other, RegCategories.REG_CONFIG);

                InitStaticReg("Phase Tap Set", "PhTapSet", (int)RegEnum.PhTapSet_SCOR, 1, (ushort)DataTypes.TTap_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Ground Tap Set", "GndTapSet", (int)RegEnum.GndTapSet_SCOR, 1, (ushort)DataTypes.TTap_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Phase Time Dial", "PhTDial", (int)RegEnum.PhTDial_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Ground Time Dial", "GndTDial", (int)RegEnum.GndTDial_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Phase Tap Calibration", "PhTapCal", (int)RegEnum.PhTapCal_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                InitStaticReg("Ground Tap Calibration", "GndTapCal", (int)RegEnum.GndTapCal_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);

                // T100ths_SCOR is a 16-bit count that Sprintf prints with two decimals.
                InitStaticReg("Inst1 Phase", "Inst1Ph", (int)RegEnum.Inst1Ph_SCOR, 2, (ushort)DataTypes.T100ths_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Inst2 Phase", "Inst2Ph", (int)RegEnum.Inst2Ph_SCOR, 2, (ushort)DataTypes.T100ths_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Inst1 Ground", "Inst1Gnd", (int)RegEnum.Inst1Gnd_SCOR, 2, (ushort)DataTypes.T100ths_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Inst2 Ground", "Inst2Gnd", (int)RegEnum.Inst2Gnd_SCOR, 2, (ushort)DataTypes.T100ths_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Ground Trip", "GTrip", (int)RegEnum.GTrip_SCOR, 1, (ushort)DataTypes.TGndTrip_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Phase Curve", "PhCurve", (int)RegEnum.PhCurve_SCOR, 1, (ushort)DataTypes.TCurve_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Ground Curve", "GndCurve", (int)RegEnum.GndCurve_SCOR, 1, (ushort)DataTypes.TCurve_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Phase Range", "PhRange", (int)RegEnum.PhRange_SCOR, 1, (ushort)DataTypes.TRange_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Ground Range", "GndRange", (int)RegEnum.GndRange_SCOR, 1, (ushort)DataTypes.TRange_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Breaker Fail Enable", "FailEn", (int)RegEnum.FailEn_SCOR, 1, (ushort)DataTypes.TEnable_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Phase CT Primary", "PhCTPri", (int)RegEnum.PhCTPri_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Phase CT Secondary", "PhCTSec", (int)RegEnum.PhCTSec_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Ground CT Primary", "GndCTPri", (int)RegEnum.GndCTPri_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                InitStaticReg("Ground CT Secondary", "GndCTSec", (int)RegEnum.GndCTSec_SCOR, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);

                // Fault counters are three-byte little-endian integers (T3B_SCOR). Packet 39 holds
                // five of them back to back, 15 bytes in all.
                InitStaticReg("Fault PhA", "FaultPhA", (int)RegEnum.FaultPhA_SCOR, 3, (ushort)DataTypes.T3B_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Fault PhB", "FaultPhB", (int)RegEnum.FaultPhB_SCOR, 3, (ushort)DataTypes.T3B_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Fault PhC", "FaultPhC", (int)RegEnum.FaultPhC_SCOR, 3, (ushort)DataTypes.T3B_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Fault Gnd", "FaultGnd", (int)RegEnum.FaultGnd_SCOR, 3, (ushort)DataTypes.T3B_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Fault Total", "FaultTot", (int)RegEnum.FaultTot_SCOR, 3, (ushort)DataTypes.T3B_SCOR, RegCategories.REG_CONFIG);

                InitStaticReg("Relay", "Relay", (int)RegEnum.Relay_SCOR, 1, (ushort)DataTypes.TRelay_SCOR, RegCategories.REG_CONFIG);

                // The event-log header registers come from the three-byte packet 41 at offsets 0,
                // 1 and 2.
                InitStaticReg("Trip RNum", "EventRNum", (int)RegEnum.EventRNum_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip RSize", "EventRSize", (int)RegEnum.EventRSize_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip RFmt", "EventRFmt", (int)RegEnum.EventRFmt_SCOR, 1, (ushort)DataTypes.UChar, RegCategories.REG_EVENT_LOG);

                // Each trip record is 16 bytes and has its own packet: 42 for Trip 1 through 61
                // for Trip 20.
                InitStaticReg("Trip 1", "Event1", (int)RegEnum.Event1_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 2", "Event2", (int)RegEnum.Event2_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 3", "Event3", (int)RegEnum.Event3_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 4", "Event4", (int)RegEnum.Event4_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 5", "Event5", (int)RegEnum.Event5_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 6", "Event6", (int)RegEnum.Event6_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 7", "Event7", (int)RegEnum.Event7_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 8", "Event8", (int)RegEnum.Event8_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 9", "Event9", (int)RegEnum.Event9_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 10", "Event10", (int)RegEnum.Event10_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 11", "Event11", (int)RegEnum.Event11_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 12", "Event12", (int)RegEnum.Event12_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 13", "Event13", (int)RegEnum.Event13_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 14", "Event14", (int)RegEnum.Event14_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 15", "Event15", (int)RegEnum.Event15_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 16", "Event16", (int)RegEnum.Event16_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 17", "Event17", (int)RegEnum.Event17_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 18", "Event18", (int)RegEnum.Event18_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 19", "Event19", (int)RegEnum.Event19_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                InitStaticReg("Trip 20", "Event20", (int)RegEnum.Event20_SCOR, 16, (ushort)DataTypes.TEvent_SCOR, RegCategories.REG_EVENT_LOG);

                // Comm gets a two-entry string table: value 1 shows as Ok and 0 as FAIL, each
                // under mask 0xff. Sprintf has no TDiscrete or TFilter case, so both Comm
                // registers are formatted by base.Sprintf.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm_SCOR, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Comm_SCOR].NumStrings = 2;
                // These arrays are rebuilt on every call and replace the ones already attached to
                // the shared entry.
                RegInfos[(int)RegEnum.Comm_SCOR].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm_SCOR].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm_SCOR].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.Comm_SCOR].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm_SCOR].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm_SCOR].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.Comm_SCOR].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm_SCOR].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm_SCOR].BitMasks[1] = 0xff;


                // CommF repeats the same two strings for the TFilter type.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF_SCOR, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);

                RegInfos[(int)RegEnum.CommF_SCOR].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF_SCOR].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF_SCOR].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF_SCOR].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.CommF_SCOR].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF_SCOR].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF_SCOR].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.CommF_SCOR].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF_SCOR].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF_SCOR].BitMasks[1] = 0xff;
            }
            catch (Exception Ex)
            {
                // An exception here can leave later slots null. It is written straight to the
                // Application event log, and the loop below then names the first slot left empty.
                System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog("Application");
                eventLog.Source = "Access Energy Manager DDI";
                eventLog.WriteEntry("Error in InitStaticRegInfo. " + Ex.Message, System.Diagnostics.EventLogEntryType.Error);
                eventLog.Dispose();
            }
            // Stops at the first null slot, so only the lowest missing ID is logged.
            for (int i = 0; i < NumRegs; i++)
            {
                if (RegInfos[i] == null)
                {
                    System.Diagnostics.EventLog eventLog1 = new System.Diagnostics.EventLog("Application");
                    eventLog1.Source = "Access Energy Manager DDI";
                    eventLog1.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, System.Diagnostics.EventLogEntryType.Error);
                    eventLog1.Dispose();
                    return;
                }
            }
        }

        /// <summary>
        /// Builds this device's register list in a fixed order. First come the shared descriptions.
        /// With the database enabled, the Nameable flag is then set on the shared entries. Next one
        /// Register is created per ID, and last the custom name, scale and offset are applied to
        /// each register listed in the database. Any exception is logged and missing Registers are
        /// created, so Regs ends with no null slots.
        /// </summary>
        void InitRegInfo()
        {
            try
            {
                // Initialize the Regs one time
                InitStaticRegInfo();
                Registers objRegisters = null;
                ClientSecPerms objClientSecPerms = null;

                // Without the database both passes are skipped, and registers are built only from
                // RegInfos.
                if (UseAEM_DB)
                {
                    objClientSecPerms = new ClientSecPerms();
                    objRegisters = new Registers();

                    // The first column of each row is a register ID used directly as an index. An
                    // ID outside 0 to NumRegs-1 throws and ends in the outer catch.
                    SqlDataReader objSqlDataReader = objRegisters.GetNameableRegisterList(objClientSecPerms, DevID);

                    try
                    {
                    while (objSqlDataReader.Read())
                    {
                        int iRegID = objSqlDataReader.GetInt32(0);
                        // Sets the flag on the static entry, so it applies to every SCOR instance
                        // sharing RegInfos.
                        RegInfos[iRegID].Nameable = true;
                    }
                    }
                    finally
                    {
                        // The reader is closed even when a row fails, before the second query
                        // reuses the same Registers object.
                        objSqlDataReader.Close();
                    }
                }

                // Runs after the Nameable pass, so every Register is created from entries that
                // have already been flagged.
                for (int I = 0; I < NumRegs; I++) InitReg(I);

                // Overlay the Names from the database
                if (UseAEM_DB)
                {
                    // Columns are register ID, name, scale and offset, read as int, string, float
                    // and float.
                    SqlDataReader objSqlDataReader = objRegisters.GetCustomRegisterList(objClientSecPerms, DevID);
                    try
                    {
                    while (objSqlDataReader.Read())
                    {
                        int iRegID = objSqlDataReader.GetInt32(0);
                        string strName = objSqlDataReader.GetString(1);
                        float fltScale = objSqlDataReader.GetFloat(2);
                        float fltOffset = objSqlDataReader.GetFloat(3);
                        // The custom name goes on a new RegisterInfo built from the shared one and
                        // attached only to this device's register. RegInfos itself is not
                        // reassigned.
                        RegisterInfo objRegisterInfo = new RegisterInfo(RegInfos[iRegID]);
                        objRegisterInfo.Name = strName;
                        Regs[iRegID].Info = objRegisterInfo;
                        Regs[iRegID].Scale = fltScale;
                        Regs[iRegID].Offset = fltOffset;
                    }
                    }
                    finally
                    {
                        objSqlDataReader.Close();
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + Ex.Message, System.Diagnostics.EventLogEntryType.Error);
                // Creates only the slots not yet built and keeps registers that were already
                // created or renamed. Without this, AEMSetup and Poll would index null entries.
                for (int I = 0; I < NumRegs; I++) if (Regs[I] == null) InitReg(I);
            }
        }

        /// <summary>
        /// Builds the static register-to-packet map once; later instances return at the first
        /// check. Each RegPktInfo takes a PktEnum index and the register's byte offset inside that
        /// packet's data block. The final loop logs the first ID left unmapped.
        /// </summary>
        void InitRegPktInfo()
        {
            try
            {
                if (RegPktInfos != null) return;
                // Sized from the instance NumRegs, which the constructor sets before calling this.
                RegPktInfos = new RegPktInfoList(NumRegs);
                //	                 Name				PktID					Offset
                RegPktInfos[(int)RegEnum.APhA_SCOR] = new RegPktInfo(12, 0);
                // Packet 12 (ReqPhAmp_SCOR, 8 bytes) holds four 2-byte currents: A at 0, B at 2, C
                // at 4 and ground at 6.
                RegPktInfos[(int)RegEnum.APhB_SCOR] = new RegPktInfo(12, 2);
                RegPktInfos[(int)RegEnum.APhC_SCOR] = new RegPktInfo(12, 4);
                RegPktInfos[(int)RegEnum.AvgAmp_SCOR] = new RegPktInfo(13, 0);
                RegPktInfos[(int)RegEnum.APhN_SCOR] = new RegPktInfo(12, 6);
                // Packet 15 (ReqDmd_SCOR) repeats a 10-byte group per demand set: three 2-byte
                // currents, then a 4-byte time. Set 2 therefore starts at 10 and set 4 at 30, and
                // TimeDmd4 at 36 ends the 40-byte block.
                RegPktInfos[(int)RegEnum.APhADmd1_SCOR] = new RegPktInfo(15, 0);
                RegPktInfos[(int)RegEnum.APhBDmd1_SCOR] = new RegPktInfo(15, 2);
                RegPktInfos[(int)RegEnum.APhCDmd1_SCOR] = new RegPktInfo(15, 4);
                RegPktInfos[(int)RegEnum.TimeDmd1_SCOR] = new RegPktInfo(15, 6);
                RegPktInfos[(int)RegEnum.APhADmd2_SCOR] = new RegPktInfo(15, 10);
                RegPktInfos[(int)RegEnum.APhBDmd2_SCOR] = new RegPktInfo(15, 12);
                RegPktInfos[(int)RegEnum.APhCDmd2_SCOR] = new RegPktInfo(15, 14);
                RegPktInfos[(int)RegEnum.TimeDmd2_SCOR] = new RegPktInfo(15, 16);
                RegPktInfos[(int)RegEnum.APhADmd3_SCOR] = new RegPktInfo(15, 20);
                RegPktInfos[(int)RegEnum.APhBDmd3_SCOR] = new RegPktInfo(15, 22);
                RegPktInfos[(int)RegEnum.APhCDmd3_SCOR] = new RegPktInfo(15, 24);
                RegPktInfos[(int)RegEnum.TimeDmd3_SCOR] = new RegPktInfo(15, 26);
                RegPktInfos[(int)RegEnum.APhADmd4_SCOR] = new RegPktInfo(15, 30);
                RegPktInfos[(int)RegEnum.APhBDmd4_SCOR] = new RegPktInfo(15, 32);
                RegPktInfos[(int)RegEnum.APhCDmd4_SCOR] = new RegPktInfo(15, 34);
                RegPktInfos[(int)RegEnum.TimeDmd4_SCOR] = new RegPktInfo(15, 36);
                RegPktInfos[(int)RegEnum.Pickup_SCOR] = new RegPktInfo(22, 0);
                RegPktInfos[(int)RegEnum.Target_SCOR] = new RegPktInfo(21, 0);
                RegPktInfos[(int)RegEnum.Brkr_SCOR] = new RegPktInfo(38, 0);
                RegPktInfos[(int)RegEnum.DmdPer_SCOR] = new RegPktInfo(14, 0);
                RegPktInfos[(int)RegEnum.Avail_SCOR] = new RegPktInfo(1, 0);
                RegPktInfos[(int)RegEnum.HWVer_SCOR] = new RegPktInfo(2, 0);
                RegPktInfos[(int)RegEnum.SW_SCOR] = new RegPktInfo(3, 0);
                RegPktInfos[(int)RegEnum.SWProt_SCOR] = new RegPktInfo(3, 5);
                RegPktInfos[(int)RegEnum.Serial_SCOR] = new RegPktInfo(4, 0);
                RegPktInfos[(int)RegEnum.Time_SCOR] = new RegPktInfo(5, 0);
                RegPktInfos[(int)RegEnum.Outage_SCOR] = new RegPktInfo(6, 0);
                RegPktInfos[(int)RegEnum.Baud_SCOR] = new RegPktInfo(7, 0);
                RegPktInfos[(int)RegEnum.Addr_SCOR] = new RegPktInfo(8, 0);
                RegPktInfos[(int)RegEnum.Style_SCOR] = new RegPktInfo(9, 0);
                // Every command register shares offset 0 of packet 62. If several have SetRequest
                // in one Poll, each copies its OutValue into the same byte in register order, so
                // the highest set ID wins.
                RegPktInfos[(int)RegEnum.CmdFact_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdRestart_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdRstAmp_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdRstDmd_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdClose_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdEEPROM1_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdEEPROM2_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdTime_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdInst1_SCOR] = new RegPktInfo(62, 0);
                RegPktInfos[(int)RegEnum.CmdRstBF_SCOR] = new RegPktInfo(62, 0);
                // CmdStat is read from packet 10 (ReqCmdStat_SCOR) instead.
                RegPktInfos[(int)RegEnum.CmdStat_SCOR] = new RegPktInfo(10, 0);
                RegPktInfos[(int)RegEnum.Secure_SCOR] = new RegPktInfo(11, 0);
                // Packet 16 (48 bytes) holds eight 2-byte values at 0 to 14 in the order max A, B,
                // C, G then min A, B, C, G. Their 4-byte times follow at 16 to 44 in the same
                // order. For example, MinAPhB is the sixth value, so its time is at 16 + 5*4 = 36.
                RegPktInfos[(int)RegEnum.MaxAPhA_SCOR] = new RegPktInfo(16, 0);
                RegPktInfos[(int)RegEnum.MaxAPhATime_SCOR] = new RegPktInfo(16, 16);
                RegPktInfos[(int)RegEnum.MaxAPhB_SCOR] = new RegPktInfo(16, 2);
                RegPktInfos[(int)RegEnum.MaxAPhBTime_SCOR] = new RegPktInfo(16, 20);
                RegPktInfos[(int)RegEnum.MaxAPhC_SCOR] = new RegPktInfo(16, 4);
                RegPktInfos[(int)RegEnum.MaxAPhCTime_SCOR] = new RegPktInfo(16, 24);
                RegPktInfos[(int)RegEnum.MaxAPhG_SCOR] = new RegPktInfo(16, 6);
                RegPktInfos[(int)RegEnum.MaxAPhGTime_SCOR] = new RegPktInfo(16, 28);
                RegPktInfos[(int)RegEnum.MinAPhA_SCOR] = new RegPktInfo(16, 8);
                RegPktInfos[(int)RegEnum.MinAPhATime_SCOR] = new RegPktInfo(16, 32);
                RegPktInfos[(int)RegEnum.MinAPhB_SCOR] = new RegPktInfo(16, 10);
                RegPktInfos[(int)RegEnum.MinAPhBTime_SCOR] = new RegPktInfo(16, 36);
                RegPktInfos[(int)RegEnum.MinAPhC_SCOR] = new RegPktInfo(16, 12);
                RegPktInfos[(int)RegEnum.MinAPhCTime_SCOR] = new RegPktInfo(16, 40);
                RegPktInfos[(int)RegEnum.MinAPhG_SCOR] = new RegPktInfo(16, 14);
                RegPktInfos[(int)RegEnum.MinAPhGTime_SCOR] = new RegPktInfo(16, 44);
                RegPktInfos[(int)RegEnum.MMRst_SCOR] = new RegPktInfo(17, 0);
                // These take their bytes from the min/max demand packet.
                RegPktInfos[(int)RegEnum.MaxAPhADmd_SCOR] = new RegPktInfo(18, 0);
                // Packet 18 (36 bytes) uses the same scheme for the three phases only: six values
                // at 0 to 10 and their times at 12 to 32.
                RegPktInfos[(int)RegEnum.MaxAPhADmdT_SCOR] = new RegPktInfo(18, 12);
                RegPktInfos[(int)RegEnum.MaxAPhBDmd_SCOR] = new RegPktInfo(18, 2);
                RegPktInfos[(int)RegEnum.MaxAPhBDmdT_SCOR] = new RegPktInfo(18, 16);
                RegPktInfos[(int)RegEnum.MaxAPhCDmd_SCOR] = new RegPktInfo(18, 4);
                RegPktInfos[(int)RegEnum.MaxAPhCDmdT_SCOR] = new RegPktInfo(18, 20);
                RegPktInfos[(int)RegEnum.MinAPhADmd_SCOR] = new RegPktInfo(18, 6);
                RegPktInfos[(int)RegEnum.MinAPhADmdT_SCOR] = new RegPktInfo(18, 24);
                RegPktInfos[(int)RegEnum.MinAPhBDmd_SCOR] = new RegPktInfo(18, 8);
                RegPktInfos[(int)RegEnum.MinAPhBDmdT_SCOR] = new RegPktInfo(18, 28);
                RegPktInfos[(int)RegEnum.MinAPhCDmd_SCOR] = new RegPktInfo(18, 10);
                RegPktInfos[(int)RegEnum.MinAPhCDmdT_SCOR] = new RegPktInfo(18, 32);
                RegPktInfos[(int)RegEnum.BFail_SCOR] = new RegPktInfo(19, 0);
                RegPktInfos[(int)RegEnum.Diag_SCOR] = new RegPktInfo(20, 0);
                // Packet 23 (16 bytes) holds four low calibration words, then four high ones, in
                // the order A, B, C, G.
                RegPktInfos[(int)RegEnum.CalPhALow_SCOR] = new RegPktInfo(23, 0);
                RegPktInfos[(int)RegEnum.CalPhBLow_SCOR] = new RegPktInfo(23, 2);
                RegPktInfos[(int)RegEnum.CalPhCLow_SCOR] = new RegPktInfo(23, 4);
                RegPktInfos[(int)RegEnum.CalPhGLow_SCOR] = new RegPktInfo(23, 6);
                RegPktInfos[(int)RegEnum.CalPhAHi_SCOR] = new RegPktInfo(23, 8);
                RegPktInfos[(int)RegEnum.CalPhBHi_SCOR] = new RegPktInfo(23, 10);
                RegPktInfos[(int)RegEnum.CalPhCHi_SCOR] = new RegPktInfo(23, 12);
                RegPktInfos[(int)RegEnum.CalPhGHi_SCOR] = new RegPktInfo(23, 14);
                RegPktInfos[(int)RegEnum.Output_SCOR] = new RegPktInfo(24, 0);
                RegPktInfos[(int)RegEnum.Poll_SCOR] = new RegPktInfo(25, 0);
                RegPktInfos[(int)RegEnum.PollR_SCOR] = new RegPktInfo(26, 0);
                // Packet 27 (28 bytes) has one flag byte per phase at 0 to 3. After that comes a
                // 6-byte group per phase, a 2-byte current and a 4-byte time, starting at 4, 10,
                // 16 and 22.
                RegPktInfos[(int)RegEnum.PickupPhA_SCOR] = new RegPktInfo(27, 0);
                RegPktInfos[(int)RegEnum.PickupPhACur_SCOR] = new RegPktInfo(27, 4);
                RegPktInfos[(int)RegEnum.PickupPhAT_SCOR] = new RegPktInfo(27, 6);
                RegPktInfos[(int)RegEnum.PickupPhB_SCOR] = new RegPktInfo(27, 1);
                RegPktInfos[(int)RegEnum.PickupPhBCur_SCOR] = new RegPktInfo(27, 10);
                RegPktInfos[(int)RegEnum.PickupPhBT_SCOR] = new RegPktInfo(27, 12);
                RegPktInfos[(int)RegEnum.PickupPhC_SCOR] = new RegPktInfo(27, 2);
                RegPktInfos[(int)RegEnum.PickupPhCCur_SCOR] = new RegPktInfo(27, 16);
                RegPktInfos[(int)RegEnum.PickupPhCT_SCOR] = new RegPktInfo(27, 18);
                RegPktInfos[(int)RegEnum.PickupPhG_SCOR] = new RegPktInfo(27, 3);
                RegPktInfos[(int)RegEnum.PickupPhGCur_SCOR] = new RegPktInfo(27, 22);
                RegPktInfos[(int)RegEnum.PickupPhGT_SCOR] = new RegPktInfo(27, 24);
                RegPktInfos[(int)RegEnum.PickupR_SCOR] = new RegPktInfo(28, 0);
                // Phase and ground settings share two-byte packets, phase at offset 0 and ground
                // at offset 1.
                RegPktInfos[(int)RegEnum.PhTapSet_SCOR] = new RegPktInfo(29, 0);
                RegPktInfos[(int)RegEnum.GndTapSet_SCOR] = new RegPktInfo(29, 1);
                RegPktInfos[(int)RegEnum.PhTDial_SCOR] = new RegPktInfo(30, 0);
                RegPktInfos[(int)RegEnum.GndTDial_SCOR] = new RegPktInfo(30, 1);
                RegPktInfos[(int)RegEnum.PhTapCal_SCOR] = new RegPktInfo(31, 0);
                RegPktInfos[(int)RegEnum.GndTapCal_SCOR] = new RegPktInfo(31, 1);
                // Packet 32 (8 bytes) holds Inst1 and Inst2 for phase, then Inst1 and Inst2 for
                // ground.
                RegPktInfos[(int)RegEnum.Inst1Ph_SCOR] = new RegPktInfo(32, 0);
                RegPktInfos[(int)RegEnum.Inst2Ph_SCOR] = new RegPktInfo(32, 2);
                RegPktInfos[(int)RegEnum.Inst1Gnd_SCOR] = new RegPktInfo(32, 4);
                RegPktInfos[(int)RegEnum.Inst2Gnd_SCOR] = new RegPktInfo(32, 6);
                RegPktInfos[(int)RegEnum.GTrip_SCOR] = new RegPktInfo(33, 0);
                RegPktInfos[(int)RegEnum.PhCurve_SCOR] = new RegPktInfo(34, 0);
                RegPktInfos[(int)RegEnum.GndCurve_SCOR] = new RegPktInfo(34, 1);
                RegPktInfos[(int)RegEnum.PhRange_SCOR] = new RegPktInfo(35, 0);
                RegPktInfos[(int)RegEnum.GndRange_SCOR] = new RegPktInfo(35, 1);
                RegPktInfos[(int)RegEnum.FailEn_SCOR] = new RegPktInfo(36, 0);
                // Packet 37 maps four 2-byte CT values at 0, 2, 4 and 6. Its declared length is
                // 12, so bytes 8 to 11 belong to no register.
                RegPktInfos[(int)RegEnum.PhCTPri_SCOR] = new RegPktInfo(37, 0);
                RegPktInfos[(int)RegEnum.PhCTSec_SCOR] = new RegPktInfo(37, 2);
                RegPktInfos[(int)RegEnum.GndCTPri_SCOR] = new RegPktInfo(37, 4);
                RegPktInfos[(int)RegEnum.GndCTSec_SCOR] = new RegPktInfo(37, 6);
                // Five 3-byte counters at offsets 0, 3, 6, 9 and 12 fill packet 39's 15 bytes.
                RegPktInfos[(int)RegEnum.FaultPhA_SCOR] = new RegPktInfo(39, 0);
                RegPktInfos[(int)RegEnum.FaultPhB_SCOR] = new RegPktInfo(39, 3);
                RegPktInfos[(int)RegEnum.FaultPhC_SCOR] = new RegPktInfo(39, 6);
                RegPktInfos[(int)RegEnum.FaultGnd_SCOR] = new RegPktInfo(39, 9);
                RegPktInfos[(int)RegEnum.FaultTot_SCOR] = new RegPktInfo(39, 12);
                RegPktInfos[(int)RegEnum.Relay_SCOR] = new RegPktInfo(40, 0);
                RegPktInfos[(int)RegEnum.EventRNum_SCOR] = new RegPktInfo(41, 0);
                RegPktInfos[(int)RegEnum.EventRSize_SCOR] = new RegPktInfo(41, 1);
                RegPktInfos[(int)RegEnum.EventRFmt_SCOR] = new RegPktInfo(41, 2);
                // Each trip record sits alone at offset 0 of its own packet.
                RegPktInfos[(int)RegEnum.Event1_SCOR] = new RegPktInfo(42, 0);
                RegPktInfos[(int)RegEnum.Event2_SCOR] = new RegPktInfo(43, 0);
                RegPktInfos[(int)RegEnum.Event3_SCOR] = new RegPktInfo(44, 0);
                RegPktInfos[(int)RegEnum.Event4_SCOR] = new RegPktInfo(45, 0);
                RegPktInfos[(int)RegEnum.Event5_SCOR] = new RegPktInfo(46, 0);
                RegPktInfos[(int)RegEnum.Event6_SCOR] = new RegPktInfo(47, 0);
                RegPktInfos[(int)RegEnum.Event7_SCOR] = new RegPktInfo(48, 0);
                RegPktInfos[(int)RegEnum.Event8_SCOR] = new RegPktInfo(49, 0);
                RegPktInfos[(int)RegEnum.Event9_SCOR] = new RegPktInfo(50, 0);
                RegPktInfos[(int)RegEnum.Event10_SCOR] = new RegPktInfo(51, 0);
                RegPktInfos[(int)RegEnum.Event11_SCOR] = new RegPktInfo(52, 0);
                RegPktInfos[(int)RegEnum.Event12_SCOR] = new RegPktInfo(53, 0);
                RegPktInfos[(int)RegEnum.Event13_SCOR] = new RegPktInfo(54, 0);
                RegPktInfos[(int)RegEnum.Event14_SCOR] = new RegPktInfo(55, 0);
                RegPktInfos[(int)RegEnum.Event15_SCOR] = new RegPktInfo(56, 0);
                RegPktInfos[(int)RegEnum.Event16_SCOR] = new RegPktInfo(57, 0);
                RegPktInfos[(int)RegEnum.Event17_SCOR] = new RegPktInfo(58, 0);
                RegPktInfos[(int)RegEnum.Event18_SCOR] = new RegPktInfo(59, 0);
                RegPktInfos[(int)RegEnum.Event19_SCOR] = new RegPktInfo(60, 0);
                RegPktInfos[(int)RegEnum.Event20_SCOR] = new RegPktInfo(61, 0);
                // Index -1 marks registers with no packet. Every range check in Poll skips them,
                // and Receive never matches them.
                RegPktInfos[(int)RegEnum.Comm_SCOR] = new RegPktInfo(-1, 0);
                RegPktInfos[(int)RegEnum.CommF_SCOR] = new RegPktInfo(-1, 0);
                // Poll reads RegPktInfos[i] for every ID, so a null entry throws there and aborts
                // that poll. This check reports only the lowest unmapped ID.
                for (int I = 0; I < NumRegs; I++)
                {
                    if (RegPktInfos[I] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + I, System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + Ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Fills the static PktInfos table and allocates this device's Packet flags; the entries
        /// are recreated on every construction. ReqAvail_SCOR (1, 32, 1) carries the 32-byte Avail
        /// register, and Poll's secure write sends MsgT 0x10 for ReqSecure_SCOR (16, 2, 2). The
        /// arguments therefore read as MsgT, Len and RegType, with RegType matching SCOR_RO,
        /// SCOR_RW or SCOR_S.
        /// </summary>
        void InitPktInfo()
        {
            try
            {
                if (PktInfos == null)
                {
                    PktInfos = new PktInfoList(NumPkts);
                }
                // Pkts is allocated only when absent; its entries are replaced in the loop below
                // on every call.
                if (Pkts == null)
                {
                    Pkts = new PacketList(NumPkts);
                }
                // No register maps to index 0, so Poll never flags this packet.
                PktInfos[(int)PktEnum.ReqZero_SCOR] = new PktInfo(0, 0, 2);
                PktInfos[(int)PktEnum.ReqAvail_SCOR] = new PktInfo(1, 32, 1);
                PktInfos[(int)PktEnum.ReqHW_SCOR] = new PktInfo(2, 2, 1);
                PktInfos[(int)PktEnum.ReqSW_SCOR] = new PktInfo(3, 10, 1);
                PktInfos[(int)PktEnum.ReqSerial_SCOR] = new PktInfo(4, 12, 1);
                PktInfos[(int)PktEnum.ReqTime_SCOR] = new PktInfo(5, 7, 2);
                PktInfos[(int)PktEnum.ReqOutage_SCOR] = new PktInfo(6, 7, 2);
                // Entries whose third value is 3 (SCOR_S), such as baud, address and the
                // protection settings below, make Poll send the secure write before the batch.
                PktInfos[(int)PktEnum.ReqBaud_SCOR] = new PktInfo(7, 2, 3);
                PktInfos[(int)PktEnum.ReqAddr_SCOR] = new PktInfo(8, 1, 3);
                PktInfos[(int)PktEnum.ReqStyle_SCOR] = new PktInfo(9, 11, 1);
                PktInfos[(int)PktEnum.ReqCmdStat_SCOR] = new PktInfo(11, 1, 1);
                // MsgT 16 (0x10) and two bytes, matching the block Poll builds by hand.
                PktInfos[(int)PktEnum.ReqSecure_SCOR] = new PktInfo(16, 2, 2);
                PktInfos[(int)PktEnum.ReqPhAmp_SCOR] = new PktInfo(20, 8, 1);
                PktInfos[(int)PktEnum.ReqAvgAmp_SCOR] = new PktInfo(21, 2, 1);
                PktInfos[(int)PktEnum.ReqDmdPer_SCOR] = new PktInfo(25, 1, 2);
                // Forty bytes: the four demand groups laid out in InitRegPktInfo.
                PktInfos[(int)PktEnum.ReqDmd_SCOR] = new PktInfo(26, 40, 1);
                PktInfos[(int)PktEnum.ReqMMAmp_SCOR] = new PktInfo(30, 48, 1);
                PktInfos[(int)PktEnum.ReqMMRst_SCOR] = new PktInfo(31, 48, 2);
                PktInfos[(int)PktEnum.ReqMMDmd_SCOR] = new PktInfo(36, 36, 1);
                PktInfos[(int)PktEnum.ReqBFail_SCOR] = new PktInfo(50, 1, 2);
                PktInfos[(int)PktEnum.ReqDiag_SCOR] = new PktInfo(51, 2, 2);
                // The Pickup register maps to index 22 (ReqLED_SCOR), not to ReqPickup_SCOR.
                PktInfos[(int)PktEnum.ReqTarget_SCOR] = new PktInfo(52, 2, 1);
                PktInfos[(int)PktEnum.ReqLED_SCOR] = new PktInfo(53, 2, 1);
                PktInfos[(int)PktEnum.ReqCalib_SCOR] = new PktInfo(54, 16, 1);
                PktInfos[(int)PktEnum.ReqOutput_SCOR] = new PktInfo(55, 1, 1);
                PktInfos[(int)PktEnum.ReqPoll_SCOR] = new PktInfo(56, 4, 2);
                PktInfos[(int)PktEnum.ReqPollR_SCOR] = new PktInfo(57, 4, 2);
                PktInfos[(int)PktEnum.ReqPickup_SCOR] = new PktInfo(58, 28, 2);
                PktInfos[(int)PktEnum.ReqPickupR_SCOR] = new PktInfo(59, 28, 2);
                PktInfos[(int)PktEnum.ReqTapSet_SCOR] = new PktInfo(61, 2, 1);
                PktInfos[(int)PktEnum.ReqTDial_SCOR] = new PktInfo(62, 2, 3);
                PktInfos[(int)PktEnum.ReqTapCal_SCOR] = new PktInfo(63, 2, 3);
                PktInfos[(int)PktEnum.ReqInst_SCOR] = new PktInfo(64, 8, 3);
                PktInfos[(int)PktEnum.ReqGTrip_SCOR] = new PktInfo(65, 1, 3);
                PktInfos[(int)PktEnum.ReqCurve_SCOR] = new PktInfo(66, 2, 3);
                PktInfos[(int)PktEnum.ReqRange_SCOR] = new PktInfo(67, 2, 1);
                PktInfos[(int)PktEnum.ReqFailEn_SCOR] = new PktInfo(68, 1, 3);
                PktInfos[(int)PktEnum.ReqCTPT_SCOR] = new PktInfo(81, 12, 3);
                PktInfos[(int)PktEnum.ReqBrkr_SCOR] = new PktInfo(91, 1, 1);
                PktInfos[(int)PktEnum.ReqFault_SCOR] = new PktInfo(92, 15, 3);
                PktInfos[(int)PktEnum.ReqRelay_SCOR] = new PktInfo(93, 1, 3);
                // Receive maps a reply block back to the first entry with a matching MsgT, so the
                // MsgT value decides which packet's registers receive the bytes.
                PktInfos[(int)PktEnum.ReqEventR_SCOR] = new PktInfo(100, 3, 1);
                PktInfos[(int)PktEnum.ReqEvent101_SCOR] = new PktInfo(101, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent102_SCOR] = new PktInfo(102, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent103_SCOR] = new PktInfo(103, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent104_SCOR] = new PktInfo(104, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent105_SCOR] = new PktInfo(105, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent106_SCOR] = new PktInfo(106, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent107_SCOR] = new PktInfo(107, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent108_SCOR] = new PktInfo(108, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent109_SCOR] = new PktInfo(109, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent110_SCOR] = new PktInfo(120, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent111_SCOR] = new PktInfo(121, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent112_SCOR] = new PktInfo(122, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent113_SCOR] = new PktInfo(123, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent114_SCOR] = new PktInfo(124, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent115_SCOR] = new PktInfo(125, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent116_SCOR] = new PktInfo(126, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent117_SCOR] = new PktInfo(127, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent118_SCOR] = new PktInfo(128, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent119_SCOR] = new PktInfo(129, 16, 1);
                PktInfos[(int)PktEnum.ReqEvent120_SCOR] = new PktInfo(120, 16, 1);
                // Index 62 carries every command register except CmdStat. Its RegType 3 puts it in
                // the secured class.
                PktInfos[(int)PktEnum.ReqCmdReg_SCOR] = new PktInfo(10, 1, 3);
                // Creates the Packet for each index before checking its info. On the first missing
                // entry it logs and returns, and the remaining Pkts slots are left unallocated.
                for (int I = 0; I < NumPkts; I++)
                {
                    Pkts[I] = new Packet();
                    if (PktInfos[I] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + I, System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + Ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Marks the registers that the first Poll reads. Receive clears GetRequest after a
        /// successful read, so these reads happen once unless ContinGet keeps them going. Receive
        /// fills every register of a packet it reads. TimeDmd2 to TimeDmd4 and the CT secondaries
        /// therefore arrive with their packets even though they are not listed.
        /// </summary>
        void AEMSetup()
        {
            Regs[(int)RegEnum.PhCTPri_SCOR].GetRequest = true;
            Regs[(int)RegEnum.GndCTPri_SCOR].GetRequest = true;
            Regs[(int)RegEnum.DmdPer_SCOR].GetRequest = true;
            Regs[(int)RegEnum.FaultPhA_SCOR].GetRequest = true;
            Regs[(int)RegEnum.FaultPhB_SCOR].GetRequest = true;
            Regs[(int)RegEnum.FaultPhC_SCOR].GetRequest = true;
            Regs[(int)RegEnum.FaultGnd_SCOR].GetRequest = true;
            Regs[(int)RegEnum.FaultTot_SCOR].GetRequest = true;
            // CmdEEPROM1 lives in packet 62, so this also reads the shared command block.
            Regs[(int)RegEnum.CmdEEPROM1_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhA_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhB_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhC_SCOR].GetRequest = true;
            Regs[(int)RegEnum.AvgAmp_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhN_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhADmd1_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhBDmd1_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhCDmd1_SCOR].GetRequest = true;
            Regs[(int)RegEnum.TimeDmd1_SCOR].GetRequest = true;
            Regs[(int)RegEnum.Pickup_SCOR].GetRequest = true;
            Regs[(int)RegEnum.Target_SCOR].GetRequest = true;
            Regs[(int)RegEnum.Brkr_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhADmd2_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhBDmd2_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhCDmd2_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhADmd3_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhBDmd3_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhCDmd3_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhADmd4_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhBDmd4_SCOR].GetRequest = true;
            Regs[(int)RegEnum.APhCDmd4_SCOR].GetRequest = true;
        }

        /// <summary>
        /// The call order matters. NumRegs and NumPkts must be set before any list is sized. Regs
        /// must exist before InitRegInfo fills it. AEMSetup needs the Registers already built. LCB
        /// is the callback Poll hands to SendPacket.
        /// </summary>
        public DDISCOR(Comm.Port Por, int A, string N, int DevID, bool UseDB)
            : base(Por, A, N, DeviceTypes.SCOR, DevID, UseDB)
        {
            TypeName = "SCOR";
            // Transport for every request that Poll builds.
            S = new SBIProtocol(Por);
            // Both counts come from the enums' sentinel members, so a member added before a
            // sentinel grows every list. Each table below still needs an entry, or its check logs
            // an error.
            NumRegs = (int)RegEnum.NumRegs;
            NumPkts = (int)PktEnum.NumPkts;
            Regs = new RegisterList(NumRegs);
            InitRegInfo();
            InitRegPktInfo();
            InitPktInfo();
            AEMSetup();
            // Poll passes LCB with each request, so every reply reaches Receive on this instance.
            LCB = new LLICallback(Receive);
        }


        /// <summary>
        /// Turns the pickup byte into text using only bits 0-2 (phases A, B, C) and bit 6 (ground),
        /// mask 0x47; other bits are ignored. Example: 0x85 &amp; 0x47 = 0x05 sets bits A and C and
        /// gives 'Timing phase A,C'. A masked value of 0 gives 'Inactive'.
        /// </summary>
        static void SCOR_dds_pu(byte pickup, out string Buf)
        {
            switch (pickup & 0x47)
            {
                case 1:
                    Buf = "Timing phase A";
                    break;
                case 2:
                    Buf = "Timing phase B";
                    break;
                case 3:
                    Buf = "Timing phase A,B";
                    break;
                case 4:
                    Buf = "Timing phase C";
                    break;
                case 5:
                    Buf = "Timing phase A,C";
                    break;
                case 6:
                    Buf = "Timing phase B,C";
                    break;
                case 7:
                    Buf = "Timing phase A,B,C";
                    break;
                case 0x40:
                    Buf = "Timing Gnd";
                    break;
                case 0x41:
                    Buf = "Timing phase A,Gnd";
                    break;
                case 0x42:
                    Buf = "Timing phase B,Gnd";
                    break;
                case 0x43:
                    Buf = "Timing phase A,B,Gnd";
                    break;
                case 0x44:
                    Buf = "Timing phase C,Gnd";
                    break;
                case 0x45:
                    Buf = "Timing phase A,C,Gnd";
                    break;
                case 0x46:
                    Buf = "Timing phase B,C,Gnd";
                    break;
                case 0x47:
                    Buf = "Timing phase A,B,C,Gnd";
                    break;
                default:
                    Buf = "Inactive";
                    break;
            }
        }

        /// <summary>
        /// Builds the target text from two fields. Bits 1-3 (mask 0x0e) give the element: bit 1
        /// Inst 2, bit 2 Inst 1, bit 3 Time. The high nibble gives the phases: 0x10 A, 0x20 B, 0x40
        /// C, 0x80 ground. Example 0x5C: 0x0c selects 'Time, Inst 1 ' and 0x50 selects 'Phase A,C',
        /// which join as 'Time, Inst 1 Phase A,C'. Bit 0 is ignored, and a field of 0 contributes
        /// an empty string.
        /// </summary>
        static void SCOR_dds_tar(byte target, out string Buf)
        {
            string S1, S2;
            switch (target & 0x0e)
            {
                case 2:
                    S1 = "Inst 2 ";
                    break;
                case 4:
                    S1 = "Inst 1 ";
                    break;
                case 6:
                    S1 = "Inst 1,2 ";
                    break;
                case 8:
                    S1 = "Time ";
                    break;
                case 10:
                    S1 = "Time, Inst 2 ";
                    break;
                case 12:
                    S1 = "Time, Inst 1 ";
                    break;
                case 14:
                    S1 = "Time, Inst 1,2 ";
                    break;
                default:
                    S1 = "";
                    break;
            }
            switch (target & 0xf0)
            {
                case 0x10:
                    S2 = "Phase A";
                    break;
                case 0x20:
                    S2 = "Phase B";
                    break;
                case 0x30:
                    S2 = "Phase A,B";
                    break;
                case 0x40:
                    S2 = "Phase C";
                    break;
                case 0x50:
                    S2 = "Phase A,C";
                    break;
                case 0x60:
                    S2 = "Phase B,C";
                    break;
                case 0x70:
                    S2 = "Phase A,B,C";
                    break;
                case 0x80:
                    S2 = "Ground";
                    break;
                case 0x90:
                    S2 = "Phase A,Gnd";
                    break;
                case 0xa0:
                    S2 = "Phase B,Gnd";
                    break;
                case 0xb0:
                    S2 = "Phase A,B,Gnd";
                    break;
                case 0xc0:
                    S2 = "Phase C,Gnd";
                    break;
                case 0xd0:
                    S2 = "Phase A,C,Gnd";
                    break;
                case 0xe0:
                    S2 = "Phase B,C,Gnd";
                    break;
                case 0xf0:
                    S2 = "Phase A,B,C,Gnd";
                    break;
                default:
                    S2 = "";
                    break;
            }
            Buf = string.Format("{0}{1}", S1, S2);
        }

        /// <summary>
        /// Formats a register's raw Value bytes according to its DataTypes code. Types without a
        /// case here, including the plain numeric ones, go to base.Sprintf.
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TFail_SCOR:
                    // Only bit 3 (0x08) is tested; a byte with any other bits set still reads as
                    // Normal.
                    if ((R.Value[0] & 0x8) > 0) Buf = "Breaker failure";
                    else Buf = "Normal";
                    break;
                case (ushort)DataTypes.TTarget_SCOR:
                    SCOR_dds_tar(R.Value[0], out Buf);
                    break;
                case (ushort)DataTypes.TPickup_SCOR:
                    SCOR_dds_pu(R.Value[0], out Buf);
                    break;
                case (ushort)DataTypes.TOutput_SCOR:
                    string strINST2, strINST1, strTimed, strBrkrFail;
                    // Each set bit adds a word followed by a space: 0x02 INST2, 0x04 INST1, 0x08
                    // Timed, 0x10 Brkr Fail. For 0x0C the text is 'INST1 Timed '; 0 gives an empty
                    // string.
                    if ((R.Value[0] & 0x02) > 0) strINST2 = "INST2 "; else strINST2 = "";
                    if ((R.Value[0] & 0x04) > 0) strINST1 = "INST1 "; else strINST1 = "";
                    if ((R.Value[0] & 0x08) > 0) strTimed = "Timed "; else strTimed = "";
                    if ((R.Value[0] & 0x10) > 0) strBrkrFail = "Brkr Fail "; else strBrkrFail = "";
                    Buf = string.Format("{0}{1}{2}{3}", strINST2, strINST1, strTimed, strBrkrFail);
                    break;
                case (ushort)DataTypes.TRelay_SCOR:
                    // Codes above 3 keep the empty string set here.
                    Buf = "";
                    switch (R.Value[0])
                    {
                        case 0: Buf = "Not installed"; break;
                        case 1: Buf = "Breaker control"; break;
                        case 2: Buf = "INST #2"; break;
                        case 3: Buf = "Ground trip"; break;
                    }
                    break;
                case (ushort)DataTypes.TTap_SCOR:
                    // Adds the byte to the character code of 'A', so 0 gives 'A' and 2 gives 'C'.
                    Buf = ((char)(R.Value[0] + 'A')).ToString();
                    break;
                case (ushort)DataTypes.TGndTrip_SCOR:
                    {
                        // Bit 0 enables the feature, bits 1-2 choose the source and bit 3 the
                        // output. Example 0x0B: enabled; 0x0B & 0x06 = 2 gives 'from 50G '; bit 3
                        // is set, giving 'out INST2'. The result is 'Enabled from 50G out INST2'.
                        if ((R.Value[0] & 0x1) == 0) Buf = "Disabled";
                        else
                        {
                            string strA;
                            switch (R.Value[0] & 0x06)
                            {
                                case 0:
                                    strA = "";
                                    break;
                                case 2:
                                    strA = "from 50G ";
                                    break;
                                case 4:
                                    strA = "from 51G ";
                                    break;
                                case 6:
                                    strA = "from 50G & 51G ";
                                    break;
                                default:
                                    strA = "";
                                    break;
                            }
                            string strB;
                            if ((R.Value[0] & 0x08) > 0)
                                strB = "out INST2";
                            else
                                strB = "out Timed, INST1";
                            Buf = string.Format("Enabled {0}{1}", strA, strB);
                        }
                        break;
                    }
                case (ushort)DataTypes.TCurve_SCOR:
                    {
                        // Index 0 is a blank placeholder so that curve codes 1 to 16 index the
                        // table directly.
                        string[] strStr =
                        {
"",
"b1 - Short inverse",
"b2 - Int inverse",
"b3 - Definite time",
"b4 - Moderately inverse",
"b5 - Inverse",
"b6 - Very inverse",
"b7 - Extremely inverse",
"b8 - I squared t",
"c1 - I squared t limit #1",
"c2 - I squared t limit #2",
"c3 - I squared t limit #3",
"c4 - I squared t limit #4",
"c5 - I squared t limit #5",
"c6 - I squared t limit #6",
"c7 - I squared t limit #7",
"c8 - I squared t limit #8"
                        };
                        Buf = "";
                        // Codes 0 and above 16 give an empty string instead of indexing out of
                        // range.
                        if ((R.Value[0] <= 16) && (R.Value[0] > 0))
                            Buf = string.Format("{0}", strStr[R.Value[0]]);
                        break;
                    }
                case (ushort)DataTypes.TRange_SCOR:
                    // Any nonzero byte shows as Hi.
                    if (R.Value[0] == 0)
                        Buf = "Lo";
                    else
                        Buf = "Hi";
                    break;
                case (ushort)DataTypes.TEnable_SCOR:
                    if (R.Value[0] == 0)
                        Buf = "Disabled";
                    else
                        Buf = "Enabled";
                    break;
                // Decodes the packed four-byte time. Value[0] bits 0-1 pick the fraction
                // 25/50/75/00 and bits 2-7 the seconds. Value[1] bits 0-5 are the minutes and bits
                // 6-7 the low two hour bits. Value[2] bits 0-2 are the high hour bits and bits 3-7
                // the day. Value[3] holds the month in its low nibble and the year's last digit in
                // its high nibble.
                case (ushort)DataTypes.TTime32_SCOR:
                    {
                        string strS;
                        switch (R.Value[0] & 0x3)
                        {
                            case 0: strS = "25"; break;
                            case 1: strS = "50"; break;
                            case 2: strS = "75"; break;
                            case 3: default: strS = "00"; break;
                        }

                        // Only the last digit of the year is stored, so the tens digit always
                        // comes from the current host year.
                        int iYear = (int)((System.DateTime.Now.Year % 100) / 10);
                        // Example bytes 29 8F 4A 57 (hex): fraction 1 gives '50', seconds are
                        // 0x28>>2 = 10, minutes 0x0F = 15, hour 2 + (2<<2) = 10, day 0x48>>3 = 9,
                        // month 7, year digit 5. The text is '10:15:10.50 7/9/' followed by the
                        // current tens digit and 5.
                        Buf = string.Format("{0}:{1:D2}:{2:D2}.{3} {4}/{5}/{6}{7}",
                            ((R.Value[1] & 0xc0) >> 6) + ((R.Value[2] & 0x07) << 2),
                             R.Value[1] & 0x3f,
                            (R.Value[0] & 0xfc) >> 2,
                             strS,
                            R.Value[3] & 0x0f,
                             (R.Value[2] & 0xf8) >> 3,
                            iYear,
                             (R.Value[3] & 0xf0) >> 4);

                        break;
                    }
                case (ushort)DataTypes.T3B_SCOR:
                    // Little-endian 24-bit count: bytes 10 27 00 (hex) give 0x2710 = 10000.
                    Buf = string.Format("{0}", R.Value[0] + R.Value[1] * 0x100 + R.Value[2] * 0x10000);
                    break;
                case (ushort)DataTypes.T100ths_SCOR:
                    // Signed 16-bit hundredths; a raw 1250 prints as 12.50.
                    Buf = string.Format("{0:F2}", R.shortValue() / 100.0);
                    break;
                case (ushort)DataTypes.TBrkr_SCOR:
                    if (R.Value[0] == 1)
                    {
                        Buf = "Closed";
                    }
                    else
                    {
                        Buf = "Open";
                    }
                    break;
                case (ushort)DataTypes.THWVer_SCOR:
                    // Two bytes printed as major.minor; 3 and 1 give 3.1.
                    Buf = string.Format("{0}.{1}", R.Value[0], R.Value[1]);
                    break;
                case (ushort)DataTypes.TSWVer_SCOR: // SW_SCOR, SWProt_SCOR
                case (ushort)DataTypes.TProtVer_SCOR:
                    // Two version bytes, then three date bytes, printed as v0.v1 v2/v3/v4 with no
                    // padding.
                    Buf = string.Format("{0}.{1} {2}/{3}/{4}", R.Value[0], R.Value[1],
                         R.Value[2], R.Value[3], R.Value[4]);
                    break;
                case (ushort)DataTypes.TSer_SCOR: //Serial_SCOR
                    // Printed as text from the first 12 bytes; the style case below uses 11.
                    Buf = string.Format("{0}", R.stringValue(0, 12));
                    break;
                case (ushort)DataTypes.TTime_SCOR: //Time_SCOR
                    // Uses the seven-byte layout Poll writes: year, month, day, hour, minute,
                    // second and a seventh byte that Poll sets to 0. It prints as hour:mm:ss.xx
                    // month/day/yy, with the year padded to two digits.
                    Buf = string.Format("{0}:{1:D2}:{2:D2}.{3:D2} {4}/{5}/{6:D2}",
                                             R.Value[3], R.Value[4], R.Value[5], R.Value[6],
                                             R.Value[1], R.Value[2], R.Value[0]);
                    break;
                case (ushort)DataTypes.TStyle_SCOR:
                    Buf = string.Format("{0}", R.stringValue(0, 11));
                    break;
                // A 16-byte trip record: four 16-bit values at offsets 0, 2, 4 and 6, then the
                // same packed time as TTime32_SCOR in bytes 8-11. The result is 'v0/v1/v2 v3G'
                // followed by that time.
                case (ushort)DataTypes.TEvent_SCOR:
                    {
                        string strS;
                        switch (R.Value[8] & 0x3)
                        {
                            case 0: strS = "25"; break;
                            case 1: strS = "50"; break;
                            case 2: strS = "75"; break;
                            case 3: default: strS = "00"; break;
                        }

                        // Same decade rule as TTime32_SCOR: the tens digit comes from the host
                        // clock.
                        int iYear = (int)((System.DateTime.Now.Year % 100) / 10);
                        string strT = string.Format("{0}:{1:D2}:{2:D2}.{3} {4}/{5}/{6}{7}",
                            ((R.Value[9] & 0xc0) >> 6) + ((R.Value[10] & 0x07) << 2),
                             R.Value[9] & 0x3f,
                             (R.Value[8] & 0xfc) >> 2,
                            strS,
                             R.Value[11] & 0x0f,
                             (R.Value[10] & 0xf8) >> 3,
                            iYear,
                             (R.Value[11] & 0xf0) >> 4);

                        Buf = string.Format("{0}/{1}/{2} {3}G {4}", R.shortValue(0),
                                                     R.shortValue(2), R.shortValue(4),
                                                     R.shortValue(6), strT);
                        break;
                    }
                default:
                    base.Sprintf(R, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Formats a double value instead of raw bytes, using the same rules as Sprintf for pickup
        /// and breaker. For pickup, V is truncated to a byte before masking.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TPickup_SCOR:
                    SCOR_dds_pu((byte)V, out Buf);
                    break;
                case (ushort)DataTypes.TBrkr_SCOR:
                    if (V == 1)
                    {
                        Buf = "Closed";
                    }
                    else
                    {
                        Buf = "Open";
                    }
                    break;
                default:
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Returns a register's numeric value. Pickup and breaker give their raw first byte,
        /// T3B_SCOR gives the 24-bit count, and TTime32_SCOR gives the packed time converted
        /// through DateTimeToUInt. Other types use base.dValue.
        /// </summary>
        public override double dValue(Register R)
        {
            int iYear;
            DateTime Date;
            double dRet;
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TPickup_SCOR:
                    // Returns the whole byte, so bits that the pickup text formatter masks off are
                    // kept here.
                    return R.Value[0];
                case (ushort)DataTypes.TBrkr_SCOR:
                    return R.Value[0];
                case (ushort)DataTypes.TTime32_SCOR:
                    try
                    {
                        // Year is the current decade plus the stored digit. With the example bytes
                        // shown under Sprintf, the time becomes decade plus 5, month 7, day 9,
                        // 10:15:10. The fraction in bits 0-1 of Value[0] is dropped.
                        iYear = ((System.DateTime.Now.Year / 10) * 10) + ((R.Value[3] & 0xf0) >> 4);
                        DateTime tempcast;
                        tempcast = new System.DateTime(iYear, R.Value[3] & 0x0f,
                            (R.Value[2] & 0xf8) >> 3,
                            ((R.Value[1] & 0xc0) >> 6) + ((R.Value[2] & 0x07) << 2),
                            R.Value[1] & 0x3f,
                            (R.Value[0] & 0xfc) >> 2);
                        Date = tempcast;
                        dRet = DateTimeToUInt(Date);
                    }
                    catch
                    {
                        // An impossible date, such as month 0 or day 0, makes the DateTime
                        // constructor throw, and the value becomes 0.
                        dRet = 0;
                    }
                    break;
                case (ushort)DataTypes.T3B_SCOR:
                    return R.Value[0] + R.Value[1] * 0x100 + R.Value[2] * 0x10000;
                default:
                    return base.dValue(R);
            }
            // Reached only from the TTime32_SCOR case; every other case returns directly.
            return dRet;
        }

        /// <summary>
        /// For the SCOR types, encodes V into an 8-byte buffer and hands it to R.Set. Other types
        /// go to base.Setd and return without R.Set being called here.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            byte[] Buf = new byte[8];
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TTap_SCOR:
                case (ushort)DataTypes.TCurve_SCOR:
                case (ushort)DataTypes.TGndTrip_SCOR:
                case (ushort)DataTypes.TRelay_SCOR:
                    // One-byte codes: V is truncated to a byte.
                    Buf[0] = (byte)V;
                    break;
                case (ushort)DataTypes.T100ths_SCOR:
                    // V is written as a 16-bit integer with no scaling applied in this method.
                    SetShort(ref Buf, (short)V);
                    break;
                case (ushort)DataTypes.T3B_SCOR:
                    // Splits V into three little-endian bytes. For V = 10000: 10000 % 256 = 16
                    // (0x10); 10000/256 = 39.06, which the byte cast truncates to 39 (0x27); the
                    // third byte is 0. This is the inverse of the T3B_SCOR read.
                    Buf[0] = (byte)(V % 0x100);
                    Buf[1] = (byte)((V / 0x100) % 0x100);
                    Buf[2] = (byte)((V / 0x10000) % 0x100);
                    break;
                default:
                    base.Setd(R, V);
                    return;
            }
            R.Set(Buf);
        }

        /// <summary>
        /// Creates a fresh request frame with a 255-byte data buffer, addressed to this device.
        /// Data[0] and Data[1] are fixed header bytes. Poll puts the block count in Data[2] and
        /// appends block headers from Data[3]. Response starts true.
        /// </summary>
        SBIPacket GetNewPkt()
        {
            SBIPacket Pkt = new SBIPacket();
            Pkt.Data = new byte[255];
            Pkt.DevT = 0xfa;
            Pkt.Addr = (byte)Address;
            Pkt.Data[0] = 0x00;
            Pkt.Data[1] = 0x01;
            Pkt.Response = true;
            Pkt.Name = Name;
            Pkt.DeviceType = DeviceTypes.SCOR;
            return Pkt;
        }

        /// <summary>
        /// Renames and rescales one register of this device at run time. With the database enabled,
        /// it also stores the same values through Registers.SetCustomRegister.
        /// </summary>
        public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name,
            double Scale, double Offset)
        {
            // The new name is attached only to this device's register; the shared RegInfos entry
            // keeps its own name.
            RegisterInfo ri = new RegisterInfo(RegInfos[RegID]);
            ri.Name = Name;
            Regs[RegID].Info = ri;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            if (this.UseAEM_DB)
            {
                Registers objRegisters = new Registers();
                objRegisters.SetCustomRegister(objClientSecPerms, this.DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }

        /// <summary>
        /// Builds and sends this poll's requests in three stages: an optional secure write, one or
        /// more batched writes (MsgT 0x43), then one or more batched reads (0x41). Receive clears
        /// most of the flags set here; only the Time write clears its own. Any exception is logged
        /// at DEBUG level and skips the remaining stages.
        /// </summary>
        public override void Poll()
        {
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information);
            try
            {
                DateTime Now = DateTime.Now;
                DateTime tempBy = new DateTime(LastTimeSetTick);
                // Requests a clock write once the last one is more than an hour old.
                // LastTimeSetTick is updated when the Time block is actually packed below.
                if (tempBy.AddHours(1) < Now)
                    Regs[(int)RegEnum.Time_SCOR].SetRequest = true;
                int i;
                // See which packets need to be written or read
                for (i = 0; i < NumRegs; i++)
                {
                    // A set request marks its packet for writing only when the register has a real
                    // packet index; -1 entries are skipped.
                    if (Regs[i].SetRequest && (RegPktInfos[i].RegPkt >= 0) && (RegPktInfos[i].RegPkt < NumPkts))
                    {
                        // A secured packet also forces the secure write, and its own write is
                        // still queued below.
                        if (PktInfos[RegPktInfos[i].RegPkt].RegType == SCOR_S)
                            Pkts[(int)PktEnum.ReqSecure_SCOR].Write = true;
                        // Read-only packets are not written. The register's SetRequest stays set,
                        // so this error is logged again on each poll while it remains set.
                        if (PktInfos[RegPktInfos[i].RegPkt].RegType == SCOR_RO)       // Read Only
                            LogWriteEntry(LogLevel.ALWAYS, "Attempting to write read-only register", System.Diagnostics.EventLogEntryType.Error);
                        else
                            Pkts[RegPktInfos[i].RegPkt].Write = true;
                    }
                    // A ContinGet above zero keeps the packet on the read list every poll, even
                    // after Receive clears GetRequest.
                    if (Regs[i].GetRequest || Regs[i].ContinGet > 0)
                    {
                        if ((RegPktInfos[i].RegPkt >= 0) && (RegPktInfos[i].RegPkt < NumPkts))
                            Pkts[RegPktInfos[i].RegPkt].Read = true;
                    }
                }

                // Send the writes
                SBIPacket Pkt = GetNewPkt();
                // Hand-built write of the ReqSecure_SCOR block: count 1 in Data[2], length 2 and
                // MsgT 0x10 in Data[3..4], then the value 500 from Data[5], 7 bytes in all. It is
                // sent with Response false. CmdEEPROM1 is then queued with 0x0d, but packet 62 is
                // only flagged for writing here if another command register already flagged it;
                // otherwise that value goes out on the next poll.
                if (Pkts[(int)PktEnum.ReqSecure_SCOR].Write)
                {
                    Pkt.Response = false;
                    Pkt.MsgT = 0x43;
                    Pkt.Data[1] = 0x0;
                    Pkt.Data[2] = 0x1;
                    Pkt.Data[3] = 0x2;
                    Pkt.Data[4] = 0x10;  //Hard coded to magic register numbers for now
                    SetShort(ref Pkt.Data, 5, 500);
                    Pkt.Len = 7;
                    S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    Pkts[(int)PktEnum.ReqSecure_SCOR].Write = false;
                    Regs[(int)RegEnum.CmdEEPROM1_SCOR].SetRequest = true;
                    Regs[(int)RegEnum.CmdEEPROM1_SCOR].OutValue[0] = 0x0d;
                }
                // Write batch: 67 is the same 0x43 write message. WP is where the next (Len, MsgT)
                // header pair goes and DataP is where the next data block goes. TotLen counts
                // toward MAX_SCOR_PKT_LEN from a base of 8. Data[1] and Response are reset because
                // the secure write changed them.
                Pkt.MsgT = 67;
                byte WP = 3;
                byte DataP = 3;
                byte TotLen = 8;
                Pkt.Data[2] = 0;
                bool ToDo = false;
                Pkt.Response = true;
                Pkt.Data[1] = 1;
                for (i = 0; i < NumPkts; i++)
                {
                    if (Pkts[i].Write)
                    {
                        // The clock block is filled from Now when it is packed: year % 100, month,
                        // day, hour, minute, second, and 0.
                        if (i == (int)PktEnum.ReqTime_SCOR)  //Time
                        {
                            Regs[(int)RegEnum.Time_SCOR].OutValue[0] = (byte)(Now.Year % 100);
                            Regs[(int)RegEnum.Time_SCOR].OutValue[1] = (byte)Now.Month;
                            Regs[(int)RegEnum.Time_SCOR].OutValue[2] = (byte)Now.Day;
                            Regs[(int)RegEnum.Time_SCOR].OutValue[3] = (byte)Now.Hour;
                            Regs[(int)RegEnum.Time_SCOR].OutValue[4] = (byte)Now.Minute;
                            Regs[(int)RegEnum.Time_SCOR].OutValue[5] = (byte)Now.Second;
                            Regs[(int)RegEnum.Time_SCOR].OutValue[6] = 0;
                            LastTimeSetTick = Now.Ticks;
                        }
                        // Starts a new frame when the data would pass byte 90 or the total would
                        // exceed 96. The filled frame is sent first and the counters are reset.
                        if ((DataP + 2 + PktInfos[i].Len > 90) || (TotLen + PktInfos[i].Len > MAX_SCOR_PKT_LEN))
                        {
                            Pkt.Len = DataP;
                            S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
                            Pkt = GetNewPkt();
                            Pkt.MsgT = 0x43;
                            WP = 3;
                            DataP = 3;
                            TotLen = 8;
                            Pkt.Data[2] = 0;
                        }
                        ToDo = true;
                        // Opens a two-byte gap after the existing headers by moving all packed
                        // data two bytes right. Example: after a Time block (Len 7, MsgT 5), the
                        // headers are at 3-4 and the data at 5-11. Adding Baud (Len 2, MsgT 7)
                        // moves that data to 7-13, writes 2 and 7 at 5-6, and places Baud's bytes
                        // at 14-15.
                        for (int j = DataP - 1; j >= WP; j--)
                            Pkt.Data[j + 2] = Pkt.Data[j];
                        DataP += 2;
                        Pkt.Data[2]++;
                        Pkt.Data[WP++] = PktInfos[i].Len;
                        Pkt.Data[WP++] = PktInfos[i].MsgT;
                        // Copies the OutValue of each register in this packet whose SetRequest is
                        // set to DataP plus its offset, RegInfos[j].Size bytes each. Bytes of the
                        // block that no set register covers are not written here.
                        for (int j = 0; j < NumRegs; j++)
                        {
                            if ((RegPktInfos[j].RegPkt >= 0) && (RegPktInfos[j].RegPkt < NumPkts) &&
                                 (Pkts[RegPktInfos[j].RegPkt].Write) && Regs[j].SetRequest)
                                if (i == RegPktInfos[j].RegPkt)
                                    memcpy(ref Pkt.Data, DataP + RegPktInfos[j].Offset, Regs[j].OutValue,
                                            RegInfos[j].Size);
                        }
                        DataP += PktInfos[i].Len;
                        TotLen += PktInfos[i].Len;
                        // Time is the only packet whose flags are cleared at send time. For the
                        // others, Receive clears them when the write reply arrives.
                        if (i == (int)PktEnum.ReqTime_SCOR)
                        {
                            Regs[(int)RegEnum.Time_SCOR].SetRequest = false;
                            Pkts[(int)PktEnum.ReqTime_SCOR].Write = false;
                        }
                    }
                }
                // Sends the last, partly filled frame only if at least one block was packed.
                if (ToDo)
                {
                    Pkt.Len = DataP;
                    S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    Pkt = GetNewPkt();
                }

                // Send the reads
                Pkt.MsgT = 0x41;
                // Read batch: each requested packet adds only a (Len, MsgT) header pair at WP,
                // because a read carries no data. TotLen still counts the expected reply size, so
                // one reply stays within 96 bytes.
                WP = 3;
                TotLen = 8;
                Pkt.Data[2] = 0;
                ToDo = false;
                for (i = 0; i < NumPkts; i++)
                {
                    if (Pkts[i].Read)
                    {
                        // Example: ReqPhAmp_SCOR (8) and ReqDmd_SCOR (40) bring TotLen to 8 + 8 +
                        // 40 = 56. Adding ReqMMAmp_SCOR (48) would make 104 > 96, so the first two
                        // are sent and the min/max read starts a new frame.
                        if ((WP + 2 > 90) || (TotLen + PktInfos[i].Len > MAX_SCOR_PKT_LEN))
                        {
                            Pkt.Len = WP;
                            S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
                            Pkt = GetNewPkt();
                            Pkt.MsgT = 0x41;
                            WP = 3;
                            TotLen = 8;
                            Pkt.Data[2] = 0;
                        }
                        ToDo = true;
                        Pkt.Data[2]++;
                        Pkt.Data[WP++] = PktInfos[i].Len;
                        Pkt.Data[WP++] = PktInfos[i].MsgT;
                        TotLen += PktInfos[i].Len;
                    }
                }
                if (ToDo)
                {
                    Pkt.Len = WP;
                    S.SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    Pkt = GetNewPkt();
                }
            }
            catch (Exception Ex)
            {
                LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll " + Ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Handles the reply to one request sent by Poll. The request frame's Data[2] block count
        /// and its (Len, MsgT) pairs from Data[3] describe the reply layout, and RP walks the reply
        /// data from byte 3 by each block's Len. A write reply (0x43) clears the set flags of the
        /// block's registers; a read reply (0x41) copies bytes into them. Both clear the packet's
        /// Read and Write flags.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            uint Level = 1;
            LogWriteEntry((LogLevel)Level, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, System.Diagnostics.EventLogEntryType.Information);
            // If Failed is set after base.Receive, the reply is ignored and all flags stay set, so
            // the next Poll requests the same packets again.
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (Failed)
                return;

            // P2 is expected to be the request frame that Poll passed to SendPacket together with
            // the callback.
            SBIPacket Req = (SBIPacket)P2;
            byte RP = 3;
            for (int i = 0; i < Req.Data[2]; i++)
            {
                // Stops before indexing past the 255-byte request buffer.
                if ((4 + i * 2) >= 255)
                {
                    return;
                }
                // Finds the packet index by linear search on MsgT, taking the first PktInfos entry
                // that matches. A MsgT missing from the table marks the exchange as failed and
                // stops processing.
                byte MsgT = Req.Data[4 + i * 2];
                bool Found = false;
                int j = 0;
                while (!Found && j < NumPkts)
                {
                    if (PktInfos[j].MsgT == MsgT)
                        Found = true;
                    j++;
                }
                if (Found)
                    j--;
                else
                {
                    Failed = true;
                    return;
                }
                // Handles each register whose RegPkt is this packet; Comm registers with -1 never
                // match.
                for (int k = 0; k < NumRegs; k++)
                {
                    if (RegPktInfos[k].RegPkt == j && Pkt.MsgT == 0x43)
                    {
                        string Buf1;
                        Buf1 = "Error writing SCOR '" + Name + "' register: " + Regs[k].Info.Name;
                        if (!Warned)
                        {
                            // The status byte for block i is at Data[3 + i]. Warned becomes true
                            // only for codes 5 and 6, so other codes neither log nor latch. After
                            // the first 5 or 6, this instance logs no more write errors.
                            Warned = (Pkt.Data[3 + i] == 5 || Pkt.Data[3 + i] == 6);
                            switch (Pkt.Data[3 + i])
                            {
                                case 5:
                                    LogWriteEntry(LogLevel.ALWAYS, Buf1 + " - Register not supported", System.Diagnostics.EventLogEntryType.Information);
                                    break;
                                case 6:
                                    LogWriteEntry(LogLevel.ALWAYS, Buf1 + " - Jumper in wrong position", System.Diagnostics.EventLogEntryType.Information);
                                    break;
                            }
                        }
                        // The write counts as finished whatever the status byte holds, so a
                        // rejected value is not sent again.
                        Regs[k].SetRequest = false;
                        Pkts[j].Write = false;
                    }
                    if (RegPktInfos[k].RegPkt == j && Pkt.MsgT == 0x41)
                    {
                        // Copies Info.Size bytes starting at the block's start plus the register's
                        // offset. Example: when packets 12 and 13 are read together, RP is 3 for
                        // the first block, so APhB comes from bytes 5-6. RP then becomes 11, and
                        // AvgAmp comes from bytes 11-12.
                        Regs[k].Valuememcpy(Pkt.Data, RP + RegPktInfos[k].Offset, (int)Regs[k].Info.Size);
                        Regs[k].ValueSet = true;
                        Regs[k].GetRequest = false;
                        // Callbacks run after ValueSet, so listeners see the new bytes.
                        Regs[k].DoCallBacks();
                    }
                }
                // RP advances by the packet's Len for write replies as well.
                RP += PktInfos[j].Len;
                // Both flags are cleared on either reply. Register SetRequest flags are untouched
                // by a read reply, so a pending write is flagged again on the next Poll.
                if (j >= 0 && j < NumPkts)
                {
                    Pkts[j].Write = false;
                    Pkts[j].Read = false;
                }
            }
        }

        /// <summary>
        /// Writes this device type's register list to the SQL database. Lookup rows are inserted
        /// one at a time with their errors swallowed, so rows that already exist do not stop it.
        /// Then all SEA_DTRegisters rows for the type are deleted, and one row per register ID is
        /// inserted from RegInfos. Returns 'N registers OK' or the exception message.
        /// </summary>
        public static string DBRegAdd()
        {
            try
            {
                // Open database. If fails, just return.
                SqlConnection cnDBConn = GetAEM_DB_Static();
                // A null connection is reported as returned text rather than thrown.
                if (cnDBConn == null)
                    return ("Error opening database");

                // Local constants stand in for the instance members that this static method cannot
                // reach.
                const int DevID = (int)DeviceTypes.SCOR;
                const int NumRegs = (int)RegEnum.NumRegs;

                // Initialize the Regs one time
                InitStaticRegInfo();

                // Open Database
                cnDBConn.Open();
                try
                {
                    SqlCommand cmDB;
                    cmDB = new SqlCommand();
                    cmDB.Connection = cnDBConn;

                    // Each lookup insert has its own empty catch, so one failing insert, whether a
                    // duplicate or any other error, does not stop the next.
                    try
                    {
                        // SEA_EProtocols Table
                        cmDB.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_EConnectivities Table
                        cmDB.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_EConnectivities Table
                        cmDB.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_EPortTableIDs Table
                        cmDB.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_EPortTableIDs Table
                        cmDB.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_ConnectionTypes Table
                        cmDB.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_ConnectionTypes Table
                        cmDB.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_DeviceTypes Table
                        cmDB.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (4, 'SCOR', 1315051091192185348);";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_DevConnections Table
                        cmDB.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (4, 1);";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // SEA_DevConnections Table
                        cmDB.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (4, 2);";
                        cmDB.ExecuteNonQuery();
                    }
                    catch { }

                    // SEA_DTRegisters (Clear)
                    cmDB.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevID.ToString() + ";";
                    // This delete is not wrapped. A failure here goes to the catch below and
                    // returns the message without inserting any register rows.
                    cmDB.ExecuteNonQuery();

                    // SEA_DTRegisters (For each register)
                    for (int i = 0; i < NumRegs; i++)
                    {
                        // Parameters are cleared on each pass because the same command object is
                        // reused. DataTypeID is TDiscrete for every register, and CategoryID is
                        // mapped through DevMgr.RegCat2AEMCat.
                        cmDB.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES "
                            + "(@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, @DataTypeID, @RegTypeID);";
                        cmDB.Parameters.Clear();
                        cmDB.Parameters.AddWithValue("@DevTypeID", DevID);
                        cmDB.Parameters.AddWithValue("@RegisterID", i);
                        cmDB.Parameters.AddWithValue("@Name", RegInfos[i].Name);
                        cmDB.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[i].Category));
                        cmDB.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName);
                        cmDB.Parameters.AddWithValue("@DataTypeID", (int)DataTypes.TDiscrete);
                        cmDB.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[i].RegType);
                        cmDB.ExecuteNonQuery();
                    }
                    cnDBConn.Close();
                    // The reported count is NumRegs, one row per register ID.
                    return (NumRegs.ToString() + " registers OK");
                }
                catch (Exception Ex)
                {
                    // An error after the connection opened closes it before returning the message.
                    // Errors before it opened are returned by the outer catch.
                    cnDBConn.Close();
                    return (Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                return (Ex.Message);
            }
        }

        /// <summary>
        /// Checks the stored register rows for this device type against RegInfos, one position at a
        /// time in RegisterID order. Returns 'N registers OK', the first mismatching ID, the ID
        /// where rows ran out, or an exception message. Rows beyond NumRegs are not examined.
        /// </summary>
        public static string DBRegCheck()
        {
            try
            {
                SqlConnection cnDBConn = GetAEM_DB_Static();
                if (cnDBConn == null)
                    return ("Error opening database");

                const int DevID = (int)DeviceTypes.SCOR;
                const int NumRegs = (int)RegEnum.NumRegs;

                // Initialize the Regs one time
                InitStaticRegInfo();

                // Open Database
                cnDBConn.Open();
                try
                {
                    SqlCommand cmDB;
                    SqlDataReader drDB;

                    cmDB = new SqlCommand();
                    cmDB.Connection = cnDBConn;

                    // SEA_DTRegisters (For each register)
                    cmDB.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = "
                        + DevID.ToString() + " ORDER BY RegisterID";
                    // Rows are ordered by RegisterID so they can be compared in step with the loop
                    // index.
                    drDB = cmDB.ExecuteReader();

                    //
                    // Cycle through the registers
                    //
                    for (int iRegID = 0; iRegID < NumRegs; iRegID++)
                    {
                        // Row n must describe register ID n, so a missing ID shifts every later
                        // row and is reported at the first gap.
                        if (drDB.Read())
                        {
                            int iGetDevTypeID = drDB.GetInt32(0);
                            int iGetRegisterID = drDB.GetInt32(1);
                            string strName = drDB.GetString(2);
                            int iCategoryID = drDB.GetInt32(3);
                            string strDDEName = drDB.GetString(4);
                            int iDataTypeID = drDB.GetInt32(5);
                            int iRegTypeID = drDB.GetInt32(6);

                            // Every field must match, including a DataTypeID equal to TDiscrete as
                            // DBRegAdd writes it. The first difference returns immediately.
                            if ((iGetDevTypeID == DevID)  //Correct Device?
                                 && (iGetRegisterID == iRegID)  //Correct Register?
                                 && (iRegTypeID == (int)RegInfos[iRegID].RegType)
                                 && (strName == RegInfos[iRegID].Name)
                                 && (iCategoryID == DevMgr.RegCat2AEMCat((int)RegInfos[iRegID].Category))
                                 && (strDDEName == RegInfos[iRegID].DDEName)
                                 && (iDataTypeID == (int)DataTypes.TDiscrete))
                            {
                                // Yes it is
                                ;
                            }
                            else
                            {
                                // No
                                cnDBConn.Close();
                                return ("Register mismatch at RegID = " + iRegID.ToString());
                            }

                        }
                        else
                        {     // Ran out of database entries
                            cnDBConn.Close();
                            return ("Ran out of database registry entries at RegID = " + iRegID.ToString());
                        }
                    } // for each reg
                }
                catch (Exception Ex)
                {
                    cnDBConn.Close();
                    return (Ex.Message);
                }
                // Reached only when all NumRegs rows matched.
                cnDBConn.Close();
                return (NumRegs.ToString() + " registers OK");
            }
            catch (Exception Ex)
            {
                return (Ex.Message);
            }
        }
    }
}
