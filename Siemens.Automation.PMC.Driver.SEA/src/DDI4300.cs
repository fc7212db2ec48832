/*
 * Drives one kind of metering device over the SBP packet protocol. Static tables give each of its
 * 38 registers a name, size, data type and category, and record where that register sits in which
 * read or write packet; each instance builds its own Register objects from these tables. The
 * constructor fills the tables, applies per-device names, scales and offsets from the database
 * when enabled, and marks the setup and real-time registers for a first read. Poll turns register
 * flags into packets and sends them in PktEnum order; Receive matches each reply by message type,
 * copies bytes into registers by offset, clears the flags and runs callbacks. A setup write is
 * done as read-modify-write, and two static helpers write or check the register list in the
 * database.
 */
using System;
using System.Text;
using System.Diagnostics;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver;
using Siemens.Automation.PMC.Driver.SEA.Utils;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// The three tables RegInfos, RegPktInfos and PktInfos are static and shared by every instance,
    /// while Regs and Pkts come from DDI and belong to each instance. All of them are indexed by
    /// the RegEnum and PktEnum values below, so the order of those members is part of the packet
    /// mapping.
    /// </summary>
    [Serializable] public class DDI4300 : DDI
    {
        // Data Type Definitions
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
            /// <summary>
            /// These three types, values 15 to 17 by declaration order, are the only ones this
            /// class formats, converts or sets itself. Every other Type value goes to the DDI base
            /// methods, so inserting a member above them shifts the numbers the overrides switch
            /// on.
            /// </summary>
            TFloatPF_4300,
            TFloatFreq_4300,
            TSWRev_4300
        }
        // These configuration enumerations are used internally by the DDI
        // It is a handy way to keep track of your registers.  Users do not need to know these define numbers.
        public enum PktEnum
	    {
		/// <summary>
		/// Each value indexes PktInfos and Pkts, and Poll sends flagged packets in this order. The
		/// first arguments 1, 2, 3 and 5 used in InitRegPktInfo match WriteSetup_4300, ReqRTW_4300,
		/// ClearKwHr_4300 and SetAddress_4300.
		/// </summary>
		ReqSetup_4300,
		WriteSetup_4300,
		ReqRTW_4300,
		ClearKwHr_4300,
		ReqCommVer_4300,
		SetAddress_4300,
		ReqAddress_4300,
		ReqRTWO_4300,
		NumPkts
	    };
        public enum RegEnum
	    {
		    /// <summary>
		    /// Each value is a register ID. It indexes RegInfos, RegPktInfos and Regs, and it is
		    /// the RegisterID that DBRegAdd writes and DBRegCheck compares, so reordering or
		    /// inserting members renumbers stored registers. NumRegs counts the 38 real members.
		    /// </summary>
		    APhA_4300,
		    APhB_4300,
		    APhC_4300,
		    AAvg_4300,
		    VPhA_4300,
		    VPhB_4300,
		    VPhC_4300,
		    VAvgLN_4300,
		    VPhAB_4300,
		    VPhBC_4300,
		    VPhCA_4300,
		    VAvgLL_4300,
		    Kw_4300,
		    KVa_4300,
		    KVar_4300,
		    KwD_4300,
		    PF_4300,
		    Freq_4300,
		    KwHr_4300,
		    MaxKwD_4300,
		    SWRev_4300,
		    HWRev_4300,
		    Model_4300,
		    PTPri_4300,
		    PTSec_4300,
		    CTPri_4300,
		    Baud_4300,
		    VMode_4300,
		    PW_4300,
		    DemPerLen_4300,
		    NumDemPer_4300,
		    Contrast_4300,
		    CmdResetMax_4300,
		    CmdClearKwHr_4300,
		    CommVer_4300,
		    Addr_4300,
		    Comm_4300,
		    CommF_4300,
		    NumRegs
        };
        // Static info for the instantiated class
        // These may be moved to member data
        public static RegInfoList RegInfos;
        /// <summary>
        /// Because these are static, one table per process serves every DDI4300 instance.
        /// RegPktInfos is built only by the first constructor, while each constructor reassigns the
        /// PktInfos entries.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        public static PktInfoList PktInfos;

        /// <summary>
        /// Slot R is filled only while it is still null. A repeated call, from another constructor
        /// or from DBRegAdd or DBRegCheck, therefore keeps the first RegisterInfo and any flags
        /// already set on it, such as Nameable.
        /// </summary>
        public static void InitStaticReg(String Name, String DDEName, int R, UInt16 Size, UInt16 Type, RegCategories Cat)
        {
            if (RegInfos[R] == null)
            {
                RegisterInfo RegInfo = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = RegInfo;
            }
        }
        /// <summary>
        /// Gives this instance its own Register for ID R on top of the shared static RegisterInfo.
        /// The Register uses that shared info until custom naming gives it a new RegisterInfo.
        /// </summary>
        public void InitReg(int R)
        {
            Register Reg = new Register(RegInfos[R], this);
            Regs[R] = Reg;
            Reg.RegID = R;
        }
        /// <summary>
        /// Can be called repeatedly: the list is created once and existing entries are kept. The
        /// Strings, StrValues and BitMasks arrays of the two status registers are assigned outside
        /// that null test, so every call replaces them.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            int Num = (int) RegEnum.NumRegs;

            try
            {
                if (RegInfos == null)
                {
                    RegInfos = new RegInfoList(Num);
                }
                // Size is the number of bytes Receive copies from a reply: 4 for voltages, power
                // and energy, 2 for currents and most setup values, and 1 for single-byte
                // settings. Type picks the path taken in Sprintf, dValue and Setd.
                InitStaticReg("Volts Phase A", "VPhALN", (int)RegEnum.VPhA_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase B", "VPhBLN", (int)RegEnum.VPhB_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C", "VPhCLN", (int)RegEnum.VPhC_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts LN Avg", "VPhAvgLN", (int)RegEnum.VAvgLN_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase AB", "VPhABLL", (int)RegEnum.VPhAB_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase BC", "VPhBCLL", (int)RegEnum.VPhBC_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase CA", "VPhCALL", (int)RegEnum.VPhCA_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Volts LL Avg", "VPhAvgLL", (int)RegEnum.VAvgLL_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase A", "APhA", (int)RegEnum.APhA_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B", "APhB", (int)RegEnum.APhB_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C", "APhC", (int)RegEnum.APhC_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Avg", "APhAvg", (int)RegEnum.AAvg_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_REALTIME);
                InitStaticReg("kW Total", "kW", (int)RegEnum.Kw_4300, 4, (ushort)DataTypes.Int, RegCategories.REG_REALTIME);
                InitStaticReg("kVA Total", "kVA", (int)RegEnum.KVa_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                InitStaticReg("kvar Total", "kvar", (int)RegEnum.KVar_4300, 4, (ushort)DataTypes.Int, RegCategories.REG_REALTIME);
                InitStaticReg("kW Demand", "kWDmd", (int)RegEnum.KwD_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_REALTIME);
                // Both are 2-byte values in tenths, so a raw 600 for Freq reads as 60.0. PF uses
                // the lead/lag encoding that Sprintf and dValue decode.
                InitStaticReg("Power Factor", "PF", (int)RegEnum.PF_4300, 2, (ushort)DataTypes.TFloatPF_4300, RegCategories.REG_REALTIME);
                InitStaticReg("Frequency", "Freq", (int)RegEnum.Freq_4300, 2, (ushort)DataTypes.TFloatFreq_4300, RegCategories.REG_REALTIME);
                InitStaticReg("Peak kW Demand", "MaxKwD", (int)RegEnum.MaxKwD_4300, 4, (ushort)DataTypes.Int, RegCategories.REG_REALTIME);
                InitStaticReg("kWh", "kWh", (int)RegEnum.KwHr_4300, 4, (ushort)DataTypes.Int, RegCategories.REG_REALTIME);
                InitStaticReg("Software Revision", "SWRev", (int)RegEnum.SWRev_4300, 2, (ushort)DataTypes.TSWRev_4300, RegCategories.REG_CONFIG);
                InitStaticReg("Hardware Revision", "HWRev", (int)RegEnum.HWRev_4300, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Model", "Model", (int)RegEnum.Model_4300, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("PT Primary", "PTPri", (int)RegEnum.PTPri_4300, 4, (ushort)DataTypes.UInt, RegCategories.REG_CONFIG);
                InitStaticReg("PT Secondary", "PTSec", (int)RegEnum.PTSec_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("CT Primary", "CTPri", (int)RegEnum.CTPri_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Baud Rate", "Baud", (int)RegEnum.Baud_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Volt Mode", "VoltMode", (int)RegEnum.VMode_4300, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Password", "Password", (int)RegEnum.PW_4300, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Demand Period Length", "DmdPerLen", (int)RegEnum.DemPerLen_4300, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Number of Demand Periods", "NumDmdPer", (int)RegEnum.NumDemPer_4300, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Contrast", "Contrast", (int)RegEnum.Contrast_4300, 1, (ushort)DataTypes.Char, RegCategories.REG_CONFIG);
                // With size 0, Receive copies no bytes for the two command registers. They only
                // carry a SetRequest, which Poll turns into the ReqRTW_4300 or ClearKwHr_4300
                // packet.
                InitStaticReg("Reset Peak kW", "CmdResetMax", (int)RegEnum.CmdResetMax_4300, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Reset kWh", "CmdClearKwHr", (int)RegEnum.CmdClearKwHr_4300, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Communication Version", "CommVer", (int)RegEnum.CommVer_4300, 2, (ushort)DataTypes.Other, RegCategories.REG_REALTIME);
                InitStaticReg("Address", "Addr", (int)RegEnum.Addr_4300, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm_4300, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                // Two-entry text table for the 1-byte status: value 1 shows "Ok" and value 0 shows
                // "FAIL", each with bit mask 0xff.
                RegInfos[(int)RegEnum.Comm_4300].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm_4300].Strings = new String[2];
                RegInfos[(int)RegEnum.Comm_4300].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm_4300].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.Comm_4300].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm_4300].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm_4300].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.Comm_4300].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm_4300].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm_4300].BitMasks[1] = 0xff;
                // Same two-state table as Comm_4300, for the filtered status register whose Type
                // is TFilter.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF_4300, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF_4300].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF_4300].Strings = new String[2];
                RegInfos[(int)RegEnum.CommF_4300].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF_4300].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.CommF_4300].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF_4300].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF_4300].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.CommF_4300].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF_4300].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF_4300].BitMasks[1] = 0xff;

            }
            catch (Exception e)
            {
                // An exception stops every registration after it. The message goes straight to the
                // Application event log, and the loop below then reports the first ID left
                // unfilled.
                EventLog AppLog = new EventLog("Application");
                AppLog.Source = "Access Energy Manager DDI";
                AppLog.WriteEntry("Error in InitStaticRegInfo. " + e.Message, EventLogEntryType.Error);
                AppLog.Dispose();
            }
            // Only the first null slot is reported, and then the method returns. Nothing is
            // thrown, so callers continue with the list as it stands.
            for (int i = 0; i < Num; i++)
            {
                if (RegInfos[i] == null)
                {
                    EventLog AppLog = new EventLog("Application");
                    AppLog.Source = "Access Energy Manager DDI";
                    AppLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, EventLogEntryType.Error);
                    AppLog.Dispose();
                    return;
                }
            }
        }

        /// <summary>
        /// The order of steps matters. Static info comes first, then Nameable flags on the shared
        /// entries, then one Register per ID, and last the custom overrides, which index Regs and
        /// so need it filled. The database steps run only when UseAEM_DB is true.
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                InitStaticRegInfo();

                SEA.DAL.Registers objReg = null;
                ClientSecPerms objClientSecPerms = null;

                if (UseAEM_DB)
                {
                    objClientSecPerms = new ClientSecPerms();


                    objReg = new SEA.DAL.Registers();

                    // Column 0 of each row is a register ID for this DevID and is used directly as
                    // an index. An ID outside 0..37 throws and ends in the outer catch.
                    System.Data.SqlClient.SqlDataReader oRdr = objReg.GetNameableRegisterList(objClientSecPerms, this.DevID);
                    try
                    {
                    while (oRdr.Read())
                    {
                        int iRegID = oRdr.GetInt32(0);
                        // Nameable is set on the static RegisterInfo, so every instance sharing
                        // that entry sees it. Nothing here clears it.
                        RegInfos[iRegID].Nameable = true;
                    }
                    }
                    finally
                    {
                        oRdr.Close();
                    }
                }
                // Every slot must be filled before the custom pass, which writes into
                // Regs[iRegID].
                for (int i = 0; i < NumRegs; i++)
                {
                    InitReg(i);
                }
                if (UseAEM_DB)
                {

                    // Each row gives register ID, custom name, scale and offset. They are handled
                    // as in SetCustomNaming, but nothing is written back to the database.
                    System.Data.SqlClient.SqlDataReader oRdr = objReg.GetCustomRegisterList(objClientSecPerms, this.DevID);
                    try
                    {
                    while (oRdr.Read())
                    {

                        int iRegID = oRdr.GetInt32(0);
                        string strName = oRdr.GetString(1);
                        float Scale = oRdr.GetFloat(2);
                        float Offset = oRdr.GetFloat(3);

                        // The name is set on a new RegisterInfo built from the shared entry, so
                        // the static entry's Name is not assigned here.
                        RegisterInfo RegInfo = new RegisterInfo(RegInfos[iRegID]);
                        RegInfo.Name = strName;
                        Regs[iRegID].Info = RegInfo;
                        Regs[iRegID].Scale = Scale;
                        Regs[iRegID].Offset = Offset;
                    }
                    }
                    finally
                    {
                        oRdr.Close();
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
                // On any failure, the remaining null Regs slots are filled so that the loops over
                // Regs in AEMSetup, Poll and Receive find a Register at every index. Registers
                // that already got custom info keep it.
                for (int i = 0; i < NumRegs; i++)
                {
                    if (Regs[i] == null)
                    {
                        InitReg(i);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the register-to-packet map once per process. Poll and Receive read each entry as
        /// SetPkt/SetOffset and GetPkt/GetOffset, and they act only on indices within 0..NumPkts-1,
        /// so -1 means no packet. NumRegs must already be set by the constructor.
        /// </summary>
        private void InitRegPktInfo()
        {
            try
            {
                // Later constructors return here and reuse the table the first one built.
                if (RegPktInfos != null) return; // Static already initialized for this DDI Type
                RegPktInfos = new RegPktInfoList(NumRegs);

                // Real-time values are read from the ReqRTWO_4300 reply at these byte offsets. The
                // eight voltages sit at 3, 7, ..., 31 in 4-byte steps, then kW at 35, kW demand at
                // 39, peak demand at 43 and kWh at 47.
                RegPktInfos[(int)RegEnum.VPhA_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 3);
                RegPktInfos[(int)RegEnum.VPhB_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 7);
                RegPktInfos[(int)RegEnum.VPhC_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 11);
                RegPktInfos[(int)RegEnum.VAvgLN_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 15);
                RegPktInfos[(int)RegEnum.VPhAB_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 19);
                RegPktInfos[(int)RegEnum.VPhBC_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 23);
                RegPktInfos[(int)RegEnum.VPhCA_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 27);
                RegPktInfos[(int)RegEnum.VAvgLL_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 31);
                // Currents follow at 51 to 57 in 2-byte steps, then frequency at 59, kVA at 61 and
                // kvar at 65. PF comes from bytes 1-2.
                RegPktInfos[(int)RegEnum.APhA_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 51); 
                RegPktInfos[(int)RegEnum.APhB_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 53);
                RegPktInfos[(int)RegEnum.APhC_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 55);
                RegPktInfos[(int)RegEnum.AAvg_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 57);
                RegPktInfos[(int)RegEnum.Kw_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 35);
                RegPktInfos[(int)RegEnum.KVa_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 61);
                RegPktInfos[(int)RegEnum.KVar_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 65);
                RegPktInfos[(int)RegEnum.KwD_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 39);
                RegPktInfos[(int)RegEnum.PF_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 1);
                RegPktInfos[(int)RegEnum.Freq_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 59);
                RegPktInfos[(int)RegEnum.MaxKwD_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 43);
                RegPktInfos[(int)RegEnum.KwHr_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqRTWO_4300, 47);
                // Setup fields are read from the ReqSetup_4300 reply. Entries whose first argument
                // is -1 are read-only; the others also have a write offset in the WriteSetup_4300
                // packet.
                RegPktInfos[(int)RegEnum.SWRev_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_4300, 1);
                RegPktInfos[(int)RegEnum.HWRev_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_4300, 3);
                RegPktInfos[(int)RegEnum.Model_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_4300, 4);
                // Write offsets pack the writable fields end to end: PTPri 0-3, PTSec 4-5, CTPri
                // 6-7, Baud 8-9, VMode 10, DemPerLen 11 and NumDemPer 12. That makes 13 bytes, the
                // Len InitPktInfo gives WriteSetup_4300. The password at read offset 16 has no
                // write slot.
                RegPktInfos[(int)RegEnum.PTPri_4300] = new RegPktInfo(1, 0, (int)PktEnum.ReqSetup_4300, 5);
                RegPktInfos[(int)RegEnum.PTSec_4300] = new RegPktInfo(1, 4, (int)PktEnum.ReqSetup_4300, 9);
                RegPktInfos[(int)RegEnum.CTPri_4300] = new RegPktInfo(1, 6, (int)PktEnum.ReqSetup_4300, 11);
                RegPktInfos[(int)RegEnum.Baud_4300] = new RegPktInfo(1, 8, (int)PktEnum.ReqSetup_4300, 13);
                RegPktInfos[(int)RegEnum.VMode_4300] = new RegPktInfo(1, 10, (int)PktEnum.ReqSetup_4300, 15);
                RegPktInfos[(int)RegEnum.PW_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_4300, 16);
                RegPktInfos[(int)RegEnum.DemPerLen_4300] = new RegPktInfo(1, 11, (int)PktEnum.ReqSetup_4300, 18);
                RegPktInfos[(int)RegEnum.NumDemPer_4300] = new RegPktInfo(1, 12, (int)PktEnum.ReqSetup_4300, 19);
                RegPktInfos[(int)RegEnum.Contrast_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_4300, 20);
                // The two commands have a set packet (ReqRTW_4300 and ClearKwHr_4300) but no get
                // packet. Poll sends them only on SetRequest, and Receive never copies bytes for
                // them or runs their callbacks.
                RegPktInfos[(int)RegEnum.CmdResetMax_4300] = new RegPktInfo(2, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CmdClearKwHr_4300] = new RegPktInfo(3, 0, -1, 0);
                // CommVer and Addr share the ReqCommVer_4300 reply at offsets 1 and 0. Addr also
                // writes through SetAddress_4300, whose data byte Poll fills from OutValue[0].
                RegPktInfos[(int)RegEnum.CommVer_4300] = new RegPktInfo(-1, 0, (int)PktEnum.ReqCommVer_4300, 1);
                RegPktInfos[(int)RegEnum.Addr_4300] = new RegPktInfo(5, 0, (int)PktEnum.ReqCommVer_4300, 0);
                // These two status registers have no packet at all, so this class's Poll and
                // Receive never fill them.
                RegPktInfos[(int)RegEnum.Comm_4300] = new RegPktInfo(-1, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CommF_4300] = new RegPktInfo(-1, 0, -1, 0);
                
                // Only the first missing entry is logged. The table stays assigned with that null
                // in it, and the guard above stops later constructors from rebuilding it.
                for (int i = 0; i < NumRegs; i++)
                {
                    if (RegPktInfos[i] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i, EventLogEntryType.Error);
                        return;
                    }
                }
            } 
            catch (Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Gives each packet a message type and data length, and gives this instance fresh Packet
        /// objects. Their Send flags carry Poll's decisions until a reply clears them.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                if (PktInfos == null)
                {
                    PktInfos = new PktInfoList(NumPkts);
                }
                if (Pkts == null)
                {
                    Pkts = new PacketList(NumPkts);
                }
                // Receive takes the first entry whose type matches a reply, so a duplicate type
                // would hide the later packet. Type 1 also serves the read before a setup write,
                // and type 32 replaces 255 when Address is 0.
                PktInfos[(int)PktEnum.ReqSetup_4300] = new PktInfo((byte)1, (byte)0);
                PktInfos[(int)PktEnum.WriteSetup_4300] = new PktInfo((byte)2, (byte)13);
                PktInfos[(int)PktEnum.ReqRTWO_4300] = new PktInfo((byte)3, (byte)0);
                PktInfos[(int)PktEnum.ClearKwHr_4300] = new PktInfo((byte)5, (byte)0);
                PktInfos[(int)PktEnum.ReqCommVer_4300] = new PktInfo((byte)255, (byte)0);
                PktInfos[(int)PktEnum.SetAddress_4300] = new PktInfo((byte)33, (byte)1);
                PktInfos[(int)PktEnum.ReqAddress_4300] = new PktInfo((byte)32, (byte)0);
                PktInfos[(int)PktEnum.ReqRTW_4300] = new PktInfo((byte)4, (byte)0);

                // Every Packet is replaced here, which drops any earlier Send flags. If Pkts was
                // already allocated, the same list is reused.
                for (int i = 0; i < NumPkts; i++)
                {
                    Pkts[i] = new Packet();
                    if (PktInfos[i] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i, EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + e.Message, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Marks the writable setup values and all real-time values for one read, so the first Poll
        /// sends ReqSetup_4300 and ReqRTWO_4300. Receive clears each GetRequest when it copies the
        /// reply, so later reads need GetRequest set again or a non-zero ContinGet.
        /// </summary>
        private void AEMSetup()
        {
            Regs[(int)RegEnum.PTPri_4300].GetRequest = true;
            Regs[(int)RegEnum.PTSec_4300].GetRequest = true;
            Regs[(int)RegEnum.VMode_4300].GetRequest = true;
            Regs[(int)RegEnum.CTPri_4300].GetRequest = true;
            Regs[(int)RegEnum.DemPerLen_4300].GetRequest = true;
            Regs[(int)RegEnum.NumDemPer_4300].GetRequest = true;
            Regs[(int)RegEnum.VPhA_4300].GetRequest = true;
            Regs[(int)RegEnum.VPhB_4300].GetRequest = true;
            Regs[(int)RegEnum.VPhC_4300].GetRequest = true;
            Regs[(int)RegEnum.VAvgLN_4300].GetRequest = true;
            Regs[(int)RegEnum.VPhAB_4300].GetRequest = true;
            Regs[(int)RegEnum.VPhBC_4300].GetRequest = true;
            Regs[(int)RegEnum.VPhCA_4300].GetRequest = true;
            Regs[(int)RegEnum.VAvgLL_4300].GetRequest = true;
            Regs[(int)RegEnum.APhA_4300].GetRequest = true;
            Regs[(int)RegEnum.APhB_4300].GetRequest = true;
            Regs[(int)RegEnum.APhC_4300].GetRequest = true;
            Regs[(int)RegEnum.AAvg_4300].GetRequest = true;
            Regs[(int)RegEnum.Kw_4300].GetRequest = true;
            Regs[(int)RegEnum.KVa_4300].GetRequest = true;
            Regs[(int)RegEnum.KVar_4300].GetRequest = true;
            Regs[(int)RegEnum.KwD_4300].GetRequest = true;
            Regs[(int)RegEnum.PF_4300].GetRequest = true;
            Regs[(int)RegEnum.Freq_4300].GetRequest = true;
            Regs[(int)RegEnum.MaxKwD_4300].GetRequest = true;
            Regs[(int)RegEnum.KwHr_4300].GetRequest = true;
        }
        // Constructor
        public DDI4300(Siemens.Automation.PMC.Comm.Port Por, int A, String N, int DevID, bool UseDB): base(Por, A, N, DeviceTypes.DEVTYPE_DDI_4300, DevID, UseDB)
        {
            // NumRegs, NumPkts and Regs must be set before the Init calls, which size the tables
            // and fill Regs from them. AEMSetup must come after InitRegInfo because it indexes
            // Regs.
            TypeName = "4300";
            S = new SBPProtocol(Por);
	        NumRegs = (int)RegEnum.NumRegs;
	        NumPkts = (int)PktEnum.NumPkts;
	        Regs = new RegisterList(NumRegs);
	        // Init Register Info
	        InitRegInfo();
	        // Init Register PktInfo
	        InitRegPktInfo();
	        // Init Pkt Info
	        InitPktInfo();
	        // Init AEM parameters
	        AEMSetup();
	        // The callback passed to SendPacket in Poll and Receive, so replies come back through
	        // Receive.
	        LCB = new LLICallback(Receive);
	    }
        /// <summary>
        /// Formats the raw bytes of the three device-specific types and hands every other type to
        /// the base.
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
            StringBuilder Sb = new StringBuilder();
            ushort Type = R.Info.Type;
            switch (Type)
            {
                case (ushort)DataTypes.TFloatPF_4300:
                    // Raw PF is in tenths, with 100.0 as the unity point. Raw 985 gives 98.5 and
                    // shows "Lag 98.5"; raw 1015 gives 101.5 and shows "Lead 98.5" (200 - 101.5);
                    // raw 1000 shows "100.0".
                    if ((R.shortValue() / 10.0) >= 100)
                    {
                        if ((R.shortValue() / 10.0) == 100)
                        {
                            Sb.Append("100.0");
                        } else
                        {
                            Sb.AppendFormat("Lead {0:F1}", (200.0 - R.shortValue() / 10.0));
                        }
                    }
                    else
                    {
                        Sb.AppendFormat("Lag {0:F1}", R.shortValue() / 10.0);
                    }
                    break;
                case (ushort)DataTypes.TFloatFreq_4300:
                    Sb.AppendFormat("{0:F1}", R.shortValue() / 10.0);
                    break;
                case (ushort)DataTypes.TSWRev_4300:
                    Sb.AppendFormat("V{0:X1}.{1:X1}.{2:X1}.{3:X1}", (byte)((R.Value[1]&0xf0)>>4), (byte)(R.Value[1]&0xf), (byte)((R.Value[0]&0xf0)>>4), (byte)(R.Value[0]&0xf));
                    break;
                default:
                    // Returns at once because the base call has already assigned Buf; falling
                    // through would overwrite it with the empty builder.
                    base.Sprintf(R, out Buf);
                    return;
            }
            Buf = Sb.ToString();
        }
        /// <summary>
        /// Formats a value that is already converted. For PF a negative V means lag and a positive
        /// V means lead, the same signs dValue produces.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            StringBuilder Sb = new StringBuilder();
            ushort Type = R.Info.Type;
            switch (Type)
            {
                case (ushort)DataTypes.TFloatPF_4300:
                    if (V < 0)
                    {
                        // dValue turns raw 1000 into -100, so -100 prints as unity "100.0", the
                        // same as +100. V = -98.5 prints "Lag 98.5".
                        if (V == -100) // special case
                            Sb.Append("100.0");
                        else
                            Sb.AppendFormat("Lag {0:F1}", -V);
                    }
                    else
                    {
                        if (V == 100) // special case
                            Sb.Append("100.0");
                        else
                            Sb.AppendFormat("Lead {0:F1}", V);
                    }
                    break;
                case (ushort)DataTypes.TFloatFreq_4300:
                    Sb.AppendFormat("{0:F1}", V);
                    break;
                case (ushort)DataTypes.TSWRev_4300:
                    Sb.AppendFormat("V{0:X1}.{1:X1}.{2:X1}.{3:X1}", (byte)( (((ushort)V) & 0xf000)>>12), (byte)((((ushort)V) & 0x0f00)>>8), (byte)((((ushort)V) & 0x00f0)>>4), (byte)(((ushort)V) & 0xf));
                    break;
                default:
                    base.SprintfdValue(R, V, out Buf);
                    return;
            }
            Buf = Sb.ToString();
        }
        /// <summary>
        /// Turns PF into a signed percentage, lead positive and lag negative. Raw 1015 gives 98.5
        /// and raw 985 gives -98.5. Raw 1000 gives -100, because only values above 100 count as
        /// lead.
        /// </summary>
        public override double dValue(Register R)
        {
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TFloatPF_4300:
                    if (R.shortValue() / 10f > 100) // lead
                        return 200.0 - R.shortValue() / 10f;
                    else // lag
                        return -(R.shortValue() / 10f);
                // Frequency is the raw tenths divided by ten, so raw 601 gives 60.1.
                case (ushort)DataTypes.TFloatFreq_4300:
                    return R.shortValue() / 10f;
                default:
                    return base.dValue(R);
            }
        }
        /// <summary>
        /// For PF and frequency, stores V times ten as a 2-byte value through R.Set, scaled as
        /// given with no lead/lag mapping. Every other type goes to the base.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            Byte[] Out = new Byte[8];
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TFloatPF_4300:
                case (ushort)DataTypes.TFloatFreq_4300:
                    // The low byte comes first. V = 60.0 gives 600, so Out[0] = 88 and Out[1] = 2,
                    // and the other six bytes of Out stay 0.
                    Out[0] = (byte)(((short)(V * 10)) % 256);
                    Out[1] = (byte)(((short)(V * 10)) / 256);
                    break;
                default:
                    base.Setd(R, V);
                    return;
            }
            R.Set(Out);
        }
		/// <summary>
		/// Applies a custom name, scale and offset to one register of this device at once, and
		/// stores them in the database only when UseAEM_DB is true.
		/// </summary>
		public override void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, String Name, double Scale, double Offset)
        {
            // RegID is used as an index with no range check. The rename is made on a new
            // RegisterInfo built from the shared entry, so the static entry's Name is not
            // assigned.
            RegisterInfo RegInfo = new RegisterInfo(RegInfos[RegID]);
            RegInfo.Name = Name;
            Regs[RegID].Info = RegInfo;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;

            // Save custom names, scale and offset to the database
            if (UseAEM_DB == true)
            {

                SEA.DAL.Registers objReg = new SEA.DAL.Registers();
                objReg.SetCustomRegister(objClientSecPerms, this.DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }
        // Poll
        // Priority on setup requests.  Priority is determined by the order send requests are processed.
        public override void Poll()
        {
            // Works in two passes. First every register's flags mark packets in Pkts, so many
            // registers share one packet; then each marked packet is sent in PktEnum order. Poll
            // never clears a packet's Send flag, so a packet stays marked until Receive clears it.
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                // Determine packets to be sent
                for (int i = 0; i < NumRegs; i++)
                {
                    // A write marks its register's set packet. For setup registers that is
                    // WriteSetup_4300, which goes out as a setup read first.
                    if (Regs[i].SetRequest && RegPktInfos[i].SetPkt >= 0 && RegPktInfos[i].SetPkt < NumPkts)
                    {
                        Pkts[RegPktInfos[i].SetPkt].Send = true;
                    }
                    // if Get or Continuous get is required then request packet
                    if (Regs[i].GetRequest || Regs[i].ContinGet != 0)
                    {
                        // A non-zero ContinGet keeps the register polled on every call, since
                        // Receive clears only GetRequest.
                        if (RegPktInfos[i].GetPkt >= 0 && RegPktInfos[i].GetPkt < NumPkts)
                        {
                            Pkts[RegPktInfos[i].GetPkt].Send = true;
                        }
                    }
                }

                // Send  packets
                for (int i = 0; i < NumPkts; i++)
                {
                    // Each send builds a new SBPPacket with a 260-byte data buffer, device type
                    // 246, and this packet's message type and length. Response is true for every
                    // packet sent here, unlike the setup write that Receive builds.
                    if (Pkts[i].Send)
                    {
                        SBPPacket Pkt = new SBPPacket();
                        Pkt.Data = new byte[260];
                        Pkt.DevT = 246; 
                        Pkt.MsgT = PktInfos[i].MsgT;
                        Pkt.Len = PktInfos[i].Len;
                        Pkt.Addr = (byte)Address;
                        Pkt.Response = true;
                        Pkt.Name = Name;
                        Pkt.DeviceType = DeviceTypes.DEVTYPE_DDI_4300;
                        switch (i)
                        {
                            // The reply carries ReqSetup_4300's type 1, so Receive handles it in
                            // the ReqSetup branch. Finding WriteSetup_4300 still marked there,
                            // Receive builds and sends the write.
                            case (int)PktEnum.WriteSetup_4300: // Request entire setup before writing it
                                Pkt.MsgT = PktInfos[(int)PktEnum.ReqSetup_4300].MsgT;
                                Pkt.Len = PktInfos[(int)PktEnum.ReqSetup_4300].Len;
                                break;
                            // Only CmdResetMax_4300 marks this packet, so its SetRequest is
                            // cleared as soon as the packet is sent, without waiting for a reply.
                            case (int)PktEnum.ReqRTW_4300: // Reset peak kW
                                Regs[(int)RegEnum.CmdResetMax_4300].SetRequest = false;
                                break;
                            case (int)PktEnum.ClearKwHr_4300: // Clear KwHr
                                Regs[(int)RegEnum.CmdClearKwHr_4300].SetRequest = false;
                                break;
                            // The new address byte goes from OutValue[0] into the one-byte data
                            // field (Len 1), and the request is cleared on send.
                            case (int)PktEnum.SetAddress_4300: // Set Address
                                Pkt.Data[0] = Regs[(int)RegEnum.Addr_4300].OutValue[0];
                                Regs[(int)RegEnum.Addr_4300].SetRequest = false;
                                break;
                            // With Address 0, the packet goes out with ReqAddress_4300's type 32
                            // instead of 255, and Receive files that reply under ReqCommVer_4300.
                            case (int)PktEnum.ReqCommVer_4300:
                                if (Address == 0) // Request the address instead of the version
                                {
                                    Pkt.MsgT = PktInfos[(int)PktEnum.ReqAddress_4300].MsgT;
                                }
                                break;
                            default:
                                break;
                        }
                        // Send it
                        ((SBPProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the whole poll. Packets not yet sent keep their Send flags for
                // the next call.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll " + e.Message, EventLogEntryType.Error);
            }
        }
        // Receive
        public override void Receive(RawPacket Pkt, UInt32 Err, Object P1, Object P2, Byte[] Frm)
        {
            // Handles one reply. It finds the packet by message type, copies each mapped
            // register's bytes from Pkt.Data at its GetOffset, and marks values set and GetRequest
            // done. It then clears the packet's Send flag and runs callbacks for the registers
            // that packet reads.
            bool PktFnd = false;
            int P = 0;

            LogWriteEntry(LogLevel.DEBUG,
                                "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len,
                                EventLogEntryType.Information);
            // The base handler runs first. If Failed is set afterwards, nothing is copied, and
            // Send flags and callbacks are left as they are.
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (Failed) return;
            // Get and set commands have been combined into packet 1 so there is no response required for setting values
            // Find pkt in table
            PktFnd = false;
            // A linear search for the first PktInfos entry with the reply's MsgT. P++ runs once
            // more after the match, so P-- below restores the index. Example: MsgT 3 matches at P
            // = 7 (ReqRTWO_4300), the loop leaves P = 8, and P-- gives 7.
            for (P = 0; !PktFnd && P < NumPkts; P++)
            {
                if (PktInfos[P].MsgT == Pkt.MsgT)
                    PktFnd = true;
            }
            if (PktFnd)
                P--;
            else
            {
                // An unknown message type sets Failed, and the reply is otherwise dropped.
                Failed = true;
                return;
            }
            // Process packets.
            switch (P)
            {
                // Serves both a plain setup read and the read that comes before a setup write.
                // Registers mapped to ReqSetup_4300 get their bytes in both cases, but ValueSet
                // and GetRequest change only when no write is pending.
                case (int)PktEnum.ReqSetup_4300:
                    // Request Entire Setup
                    for (int i = 0; i < NumRegs; i++)
                    {
                        if (RegPktInfos[i].GetPkt == P)
                        {
                            for (int j = 0; j < Regs[i].Info.Size; j++)
                            {
                                Regs[i].Value[j] = Pkt.Data[RegPktInfos[i].GetOffset + j];
                            }
                            if (!Pkts[(int)PktEnum.WriteSetup_4300].Send)
                            {
                                Regs[i].ValueSet = true;
                            }
                            // !! SBP doesn't send acks so set here
                            if (!Pkts[(int)PktEnum.WriteSetup_4300].Send)
                                Regs[i].GetRequest = false;
                        }
                    }
                    // Read-modify-write: for each writable setup register, a pending SetRequest
                    // supplies OutValue; otherwise the bytes just read are copied from GetOffset
                    // to SetOffset. Fields not being changed are thus written back with the
                    // device's current values. Example: PTPri read from bytes 5-8 lands at 0-3.
                    if (Pkts[(int)PktEnum.WriteSetup_4300].Send)
                    {
                        Pkts[(int)PktEnum.WriteSetup_4300].Send = false;
                        SBPPacket Pkt2 = new SBPPacket();
                        Pkt2.Data = new byte[260];
                        Pkt2.DevT = 246;
                        Pkt2.MsgT = PktInfos[(int)PktEnum.WriteSetup_4300].MsgT;
                        Pkt2.Len = PktInfos[(int)PktEnum.WriteSetup_4300].Len;
                        Pkt2.Addr = (byte)Address;
                        // Sent with Response false, unlike Poll's packets. Its Len is the 13 bytes
                        // that the set offsets fill.
                        Pkt2.Response = false;
                        Pkt2.Name = Name;
                        for (int i = 0; i < NumRegs; i++)
                        {
                            if (RegPktInfos[i].SetPkt == (int)PktEnum.WriteSetup_4300 && RegPktInfos[i].GetPkt == (int)PktEnum.ReqSetup_4300)
                            {
                                if (Regs[i].SetRequest)
                                {
                                    for (int j = 0; j < Regs[i].Info.Size; j++)
                                    {
                                        Pkt2.Data[RegPktInfos[i].SetOffset + j] = Regs[i].OutValue[j];
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < Regs[i].Info.Size; j++)
                                    {
                                        Pkt2.Data[RegPktInfos[i].SetOffset + j] = Pkt.Data[RegPktInfos[i].GetOffset + j];
                                    }
                                }
                                // Every writable setup register's request is cleared once its
                                // bytes are placed, whether or not it had one pending.
                                Regs[i].SetRequest = false;
                            }
                        }
                        ((SBPProtocol)S).SendPacket(Pkt2, LCB, this, Pkt2, TypeName);
                        // Leaves without the common tail below: Pkts[ReqSetup_4300].Send is not
                        // cleared, and no callbacks run for this reply.
                        return;
                    }
                    break;
                case (int)PktEnum.ReqRTW_4300:
                // ReqRTW_4300 shares this branch, but no register lists it as GetPkt. For its
                // reply, only the length test below and the Send reset apply.
                case (int)PktEnum.ReqRTWO_4300:
                    // Request Real Time Data
                    // Set Get Requests and value set for all desired registers
                    for (int i = 0; i < NumRegs; i++)
                    {
                        if (RegPktInfos[i].GetPkt == P)
                        {
                            for (int j = 0; j < Regs[i].Info.Size; j++)
                            {
                                Regs[i].Value[j] = Pkt.Data[RegPktInfos[i].GetOffset + j];
                            }
                            Regs[i].ValueSet = true;
                            Regs[i].GetRequest = false;
                        }
                    }
                    // A short packet does not hold all values, so kVA, kvar and frequency are cleared.
                    if (Pkt.Len <= 64)
                    {
                        // The zeroed bytes are those of kVA (reply offset 61), kvar (65) and
                        // frequency (59). They were copied in above and are cleared afterwards,
                        // while ValueSet stays true.
                        Regs[(int)RegEnum.KVa_4300].Value[0] = 0;
                        Regs[(int)RegEnum.KVa_4300].Value[1] = 0;
                        Regs[(int)RegEnum.KVa_4300].Value[2] = 0;
                        Regs[(int)RegEnum.KVa_4300].Value[3] = 0;
                        Regs[(int)RegEnum.KVar_4300].Value[0] = 0;
                        Regs[(int)RegEnum.KVar_4300].Value[1] = 0;
                        Regs[(int)RegEnum.KVar_4300].Value[2] = 0;
                        Regs[(int)RegEnum.KVar_4300].Value[3] = 0;
                        Regs[(int)RegEnum.Freq_4300].Value[0] = 0;
                        Regs[(int)RegEnum.Freq_4300].Value[1] = 0;
                    }
                    break;
                // The address reply is filed under ReqCommVer_4300. P is changed so that CommVer
                // and Addr (offsets 1 and 0) are copied, and the tail clears ReqCommVer_4300's
                // Send and runs its callbacks.
                case (int)PktEnum.ReqAddress_4300:
                    P = (int)PktEnum.ReqCommVer_4300;
                    for (int i = 0; i < NumRegs; i++)
                    {                     
                        if (RegPktInfos[i].GetPkt == P)
                        {                      
                            for (int j = 0; j < Regs[i].Info.Size; j++)
                            {                           
                                Regs[i].Value[j] = Pkt.Data[RegPktInfos[i].GetOffset + j];
                            }
                            Regs[i].ValueSet = true;
                            Regs[i].GetRequest = false;
                        }
                    }
                    break;
                default: 
                    // Other known types copy whatever registers list them as GetPkt. Of
                    // ClearKwHr_4300, ReqCommVer_4300, WriteSetup_4300 and SetAddress_4300, only
                    // ReqCommVer_4300 has any.
                    for (int i = 0; i < NumRegs; i++)
                    {
                        if (RegPktInfos[i].GetPkt == P)
                        {
                            for (int j = 0; j < Regs[i].Info.Size; j++)
                            {
                                Regs[i].Value[j] = Pkt.Data[RegPktInfos[i].GetOffset + j];
                            }
                            Regs[i].ValueSet = true;
                            Regs[i].GetRequest = false;
                        }
                    }
                    break;
            }
            // Common tail: the packet's Send is cleared so Poll does not send it again. Every
            // register this packet reads runs its callbacks, whether or not its value changed.
            Pkts[P].Send = false;
            for (int i = 0; i < NumRegs; i++)
            {
                if (RegPktInfos[i].GetPkt == P)
                    Regs[i].DoCallBacks();
            }
        }
        /// <summary>
        /// Static setup helper. It seeds the protocol, connectivity, port-table, connection-type,
        /// device-type and device-connection rows, then replaces this type's rows in
        /// SEA_DTRegisters from RegInfos. It returns a status string instead of throwing.
        /// </summary>
        public static String DBRegAdd()
        {
            try
            {
                System.Data.SqlClient.SqlConnection objConn = DDI.GetAEM_DB_Static();
                if (objConn == null)
                    return "Error opening database";
                int DevTypeID = (int)DeviceTypes.DEVTYPE_DDI_4300;
                InitStaticRegInfo();
                objConn.Open();
                try
                {
                    System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();
                    oCmd.Connection = objConn;
                    try
                    {
                        // Each seed insert has its own try with an empty catch, so one that fails,
                        // for example because the row already exists, does not stop the rest.
                        oCmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }
                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }
                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }
                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (9, '4300', 1315051091192185348);";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (9, 1);";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    try
                    {
                        oCmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (9, 2);";
                        oCmd.ExecuteNonQuery();
                    }
                    catch (Exception e2) { }

                    // The register rows are deleted and written again on every run. Unlike the
                    // seed inserts, a failure here goes to the catch below, which closes the
                    // connection and returns the message.
                    oCmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + ";";
                    oCmd.ExecuteNonQuery();
                    for (int R = 0; R < (int)RegEnum.NumRegs; R++)
                    {
                        // Numbers are joined into the SQL text, while names go through parameters,
                        // with null stored as an empty string. DataTypeID is always 8, and
                        // CategoryID is the register's category mapped by DevMgr.RegCat2AEMCat.
                        oCmd.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" +
                            DevTypeID + ", " + R + ", @Name, " + DevMgr.RegCat2AEMCat((int)RegInfos[R].Category) + ", @DDEName, 8, " + 
                            ((int)RegInfos[R].RegType)  + ");";
                        oCmd.Parameters.Clear();
                        oCmd.Parameters.AddWithValue("@Name", RegInfos[R].Name ?? String.Empty);
                        oCmd.Parameters.AddWithValue("@DDEName", RegInfos[R].DDEName ?? String.Empty);
                        oCmd.ExecuteNonQuery();
                    }
                    objConn.Close();
                    // On success the text is "38 registers OK".
                    return (int)RegEnum.NumRegs + " registers OK";
                }
                catch (Exception e)
                {
                    objConn.Close();
                    return e.Message;
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        /// <summary>
        /// Compares this type's SEA_DTRegisters rows, ordered by RegisterID, with RegInfos and
        /// reports the first difference as text. The fields and mappings checked must match the
        /// ones DBRegAdd writes.
        /// </summary>
        public static String DBRegCheck()
        {
            try
            {
                System.Data.SqlClient.SqlConnection objConn = DDI.GetAEM_DB_Static();
                if (objConn == null)
                    return "Error opening database";
                int DevTypeID = (int)DeviceTypes.DEVTYPE_DDI_4300;
                InitStaticRegInfo();
                objConn.Open();
                try
                {

                    System.Data.SqlClient.SqlCommand oCmd = new System.Data.SqlClient.SqlCommand();

                    oCmd.Connection = objConn;

                    oCmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID + " ORDER BY RegisterID";

                    System.Data.SqlClient.SqlDataReader oRdr = oCmd.ExecuteReader();

                    // Reads one row per register ID from 0 to 37. Rows after the 38th are never
                    // read, so extra rows do not fail the check.
                    for (int R = 0; R < (int)RegEnum.NumRegs; R++)
                    {
                        if (oRdr.Read())
                        {
                            int DestDevTypeID = oRdr.GetInt32(0);
                            int DestRegisterID = oRdr.GetInt32(1);
                            String DestName = oRdr.GetString(2);
                            int DestCategoryID = oRdr.GetInt32(3);
                            String DestDDEName = oRdr.GetString(4);
                            int DestDataTypeID = oRdr.GetInt32(5);
                            int DestRegTypeID = oRdr.GetInt32(6);
                            // A row matches only if its RegisterID equals the loop index. A gap in
                            // the stored IDs therefore reports a mismatch at the first missing ID.
                            if (DestDevTypeID == DevTypeID && DestRegisterID == R && DestRegTypeID == (int)RegInfos[R].RegType
                                && DestName == RegInfos[R].Name && DestCategoryID == DevMgr.RegCat2AEMCat((int)RegInfos[R].Category)
                                && DestDDEName == RegInfos[R].DDEName && DestDataTypeID == 8)
                            {
                                continue;
                            }
                            objConn.Close();
                            return "Register mismatch at RegID = " + R;
                        }
                        objConn.Close();
                        // With fewer rows than registers, the message names the first ID that has
                        // no row.
                        return "Ran out of database registry entries at RegID = " + R;
                     }
                }
                catch (Exception e1)
                {
                    objConn.Close();
                    return e1.Message;
                }
                objConn.Close();
                return (int)RegEnum.NumRegs + " registers OK";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    };
};
