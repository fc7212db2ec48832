/*
 * Drives the device this code names 9230 through SBIProtocol. It defines 32 registers and 16
 * packet types, polls the device by sending request packets, copies reply bytes into registers,
 * and turns raw bytes into text and numbers. Three static tables are shared by every instance: the
 * register definitions, a map from each register to the packet that writes it and the packet and
 * offset that read it, and the message type and length of each packet. The constructor must build
 * these tables before Poll and Receive run, because both index them by register and packet number.
 * A status write runs as read, merge, write: Poll sends a status read, then Receive merges the
 * pending values into the reply and sends the write. The static DBRegAdd and DBRegCheck write the
 * register list to the SQL Server database and verify it there.
 */
using System;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA {
    /// <summary>
    /// Driver for one device at one address. Per-instance state is the register list and the packet
    /// Send flags; the definitions live in the static tables below.
    /// </summary>
    [Serializable]
    public class DDI9230 : DDI {
        /// <summary>
        /// Indexes PktInfos and Pkts. Receive maps a reply back to one of these indexes by matching
        /// its message type, and Poll loops over the indexes from 0 to NumPkts-1.
        /// </summary>
        public enum PktEnum {
        ReqStatus_9230=0,
        ReqSetup_9230=1,
        ReqInst_9230=2,
        ReqAvg_9230=3,
        ReqAll_9230=4,
        ReqMax_9230=5,
        ReqRMax_9230=6,
        ReqWh_9230=7,
        ReqRWh_9230=8,
        SetStatus_9230=9,
        ResetMax_9230=10,
        ResetRMax_9230=11,
        ClearWh_9230=12,
        ClearRWh_9230=13,
        ResetMaxRMax_9230=14,
        ClearWhRWh_9230=15,
        /// <summary>
        /// NumPkts must equal the number of real entries, because it sizes the packet lists and
        /// bounds every packet loop.
        /// </summary>
        NumPkts=16 // Keep this entry last
        }
        /// <summary>
        /// Indexes RegInfos, RegPktInfos and Regs. The value is also the RegisterID written to the
        /// database, so reordering entries changes the layout DBRegCheck expects.
        /// </summary>
        public enum RegEnum {
            kW_9230=0,
            kWDmd_9230=1,
            kWh_9230=2,
            RkWh_9230=3,
            MaxkW_9230=4,
            RMaxkW_9230=5,
            Profile_9230=6,
            Name_9230=7,
            SWVersion_9230=8,
            DVersion_9230=9,
            Addr_9230=10,
            Interval_9230=11,
            Baud_9230=12,
            Config_9230=13,
            SABLim1_9230=14,
            SABLim2_9230=15,
            WattScale_9230=16,
            Limit1_9230=17,
            Limit2_9230=18,
            Limit1R_9230=19,
            Limit2R_9230=20,
            WattDec_9230=21,
            Relay1Limit1_9230=22,
            Relay1Limit2_9230=23,
            Relay2Limit1_9230=24,
            Relay2Limit2_9230=25,
            Relay1Del_9230=26,
            Relay2Del_9230=27,
            CmdResetMinMax_9230=28,
            CmdClearkWh_9230=29,
            Comm_9230=30,
            CommF_9230=31,
            /// <summary>
            /// Comm and CommF are aliases with the same values as Comm_9230 and CommF_9230, so they
            /// add no slots.
            /// </summary>
            Comm=RegEnum.Comm_9230,
            CommF=RegEnum.CommF_9230,
            /// <summary>
            /// NumRegs is 32, one past the last distinct index, and sizes every register table.
            /// </summary>
            NumRegs=32 // Keep this entry last
        }
        /// <summary>
        /// Value formats, stored as a ushort in RegisterInfo.Type. Types with no case in the
        /// Sprintf, SprintfdValue, dValue or Setd overrides go to the base class; this includes
        /// every type up to Other.
        /// </summary>
        private enum DataTypes : ushort {
            // The following types require no additional processing
            Char=0,
            UChar=1,
            Short=2,
            UShort=3,
            Int=4,
            UInt=5,
            String=6,
            UString=7,
            TDiscrete=8,
            TFilter=9,
            Float=10,
            Double=11,
            TBitField=12,
            TimeType=13,
            Other=14,
            // And the following require special processing
            TPF_9230=15,
            TWh_9230=16,
            TProfile_9230=17,
            TName_9230=18,
            TAlarm_9230=19,
            TConfig_9230=20,
            TShort_9230=21,
            TUShort_9230=22,
            TVolt_9230=23,
            TAmp_9230=24,
            TWatt_9230=25,
            TUShort100_9230=26,
            TSWVer_9230=27,
            TDVer_9230=28,
        }
        /// <summary>
        /// Register definitions shared by all instances and built once by InitStaticRegInfo.
        /// Per-instance renaming works on a copy and leaves the entry here as it is.
        /// </summary>
        public static RegInfoList RegInfos;
        /// <summary>
        /// Shared map from each register index to the packet that writes it and the packet that
        /// reads it, with a byte offset for each. A packet of -1 means none.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        /// <summary>
        /// Shared message type and length for each packet, indexed by PktEnum.
        /// </summary>
        public static PktInfoList PktInfos;
        /// <summary>
        /// Fills a slot only when it is empty. Repeated calls from every constructor and from the
        /// static database methods therefore keep the first definition. Size is the byte count
        /// Receive copies out of a reply, and Type is a DataTypes value.
        /// </summary>
        public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat) {
            if (RegInfos[R]==null) {
                RegisterInfo RI;
                RI=new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R]=RI;
            }
        }
        /// <summary>
        /// Creates this instance's Register for index R, bound to the shared definition, so
        /// RegInfos[R] must already exist. RegID records the index on the register.
        /// </summary>
        public void InitReg(int R) {
            Register Reg;
            Reg=new Register(RegInfos[R], this);
            Regs[R]=Reg;
            Reg.RegID=R;
        }
        /// <summary>
        /// Builds RegInfos for all 32 registers. It is called from the constructor and also from
        /// DBRegAdd and DBRegCheck, which have no instance. Failures are written to the Windows
        /// Application event log and are not thrown.
        /// </summary>
        public static void InitStaticRegInfo() {
            const int Num=(int)RegEnum.NumRegs;
            try {
                // The table is created only once; later calls just skip the slots that are already
                // filled.
                if (RegInfos==null) {RegInfos=new RegInfoList(Num);}
                // Watt registers hold two signed bytes whose decimal places come from WattDec. The
                // energy registers hold 10 ASCII characters; Sprintf shows how both are decoded.
                InitStaticReg("kW", "kW", (int)RegEnum.kW_9230, 2, (ushort)DataTypes.TWatt_9230, RegCategories.REG_REALTIME);
                InitStaticReg("kW Demand", "kWDmd", (int)RegEnum.kWDmd_9230, 2, (ushort)DataTypes.TWatt_9230, RegCategories.REG_DEMAND);
                InitStaticReg("kW Hours", "kWh", (int)RegEnum.kWh_9230, 10, (ushort)DataTypes.TWh_9230, RegCategories.REG_REALTIME);
                InitStaticReg("Reverse kW Hours", "RevkWh", (int)RegEnum.RkWh_9230, 10, (ushort)DataTypes.TWh_9230, RegCategories.REG_REALTIME);
                InitStaticReg("Max kW Demand", "MaxkW", (int)RegEnum.MaxkW_9230, 2, (ushort)DataTypes.TWatt_9230, RegCategories.REG_MINMAX);
                InitStaticReg("Max Reverse kW Demand", "RMaxkW", (int)RegEnum.RMaxkW_9230, 2, (ushort)DataTypes.TWatt_9230, RegCategories.REG_MINMAX);
                InitStaticReg("Profile", "Profile", (int)RegEnum.Profile_9230, 12, (ushort)DataTypes.TProfile_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Name", "Name", (int)RegEnum.Name_9230, 20, (ushort)DataTypes.TName_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Software Version", "SWVersion", (int)RegEnum.SWVersion_9230, 2, (ushort)DataTypes.TSWVer_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Digital Version", "DVersion", (int)RegEnum.DVersion_9230, 2, (ushort)DataTypes.TDVer_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Address", "Addr", (int)RegEnum.Addr_9230, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Interval", "Interval", (int)RegEnum.Interval_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Baud", "Baud", (int)RegEnum.Baud_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Config", "Config", (int)RegEnum.Config_9230, 2, (ushort)DataTypes.TConfig_9230, RegCategories.REG_CONFIG);
                InitStaticReg("SABLim1", "SABLim1", (int)RegEnum.SABLim1_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("SABLim2", "SABLim2", (int)RegEnum.SABLim2_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Watt Scale", "WattScale", (int)RegEnum.WattScale_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1", "Limit1", (int)RegEnum.Limit1_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2", "Limit2", (int)RegEnum.Limit2_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Reverse", "Limit1R", (int)RegEnum.Limit1R_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Reverse", "Limit2R", (int)RegEnum.Limit2R_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Watt Decimal Places", "WattDec", (int)RegEnum.WattDec_9230, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 1 Limit 1", "R1Limit1", (int)RegEnum.Relay1Limit1_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 1 Limit 2", "R1Limit2", (int)RegEnum.Relay1Limit2_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Limit 1", "R2Limit1", (int)RegEnum.Relay2Limit1_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Limit 2", "R2Limit2", (int)RegEnum.Relay2Limit2_9230, 2, (ushort)DataTypes.TShort_9230, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 1 Delay", "R1Delay", (int)RegEnum.Relay1Del_9230, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Relay 2 Delay", "R2Delay", (int)RegEnum.Relay2Del_9230, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
                // Command registers carry no data (size 0). Setting one only asks Poll to send the
                // matching reset or clear packet.
                InitStaticReg("Reset Max/RMax", "RstMM", (int)RegEnum.CmdResetMinMax_9230, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
                InitStaticReg("Clear kWh/RkWh", "ClrkWh", (int)RegEnum.CmdClearkWh_9230, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
                // The two communications registers only map a value to text: 1 shows as Ok and 0
                // as FAIL, each with mask 0x00ff. These arrays are rebuilt on every call, even
                // when the entry already existed.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm_9230, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.Comm_9230].NumStrings=2;
                RegInfos[(int)RegEnum.Comm_9230].Strings=new string[2];
                RegInfos[(int)RegEnum.Comm_9230].StrValues=new int[2];
                RegInfos[(int)RegEnum.Comm_9230].BitMasks=new ushort[2];
                RegInfos[(int)RegEnum.Comm_9230].Strings[0]="Ok";
                RegInfos[(int)RegEnum.Comm_9230].StrValues[0]=1;
                RegInfos[(int)RegEnum.Comm_9230].BitMasks[0]=0x00ff;
                RegInfos[(int)RegEnum.Comm_9230].Strings[1]="FAIL";
                RegInfos[(int)RegEnum.Comm_9230].StrValues[1]=0;
                RegInfos[(int)RegEnum.Comm_9230].BitMasks[1]=0x00ff;
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF_9230, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF_9230].NumStrings=2;
                RegInfos[(int)RegEnum.CommF_9230].Strings=new string[2];
                RegInfos[(int)RegEnum.CommF_9230].StrValues=new int[2];
                RegInfos[(int)RegEnum.CommF_9230].BitMasks=new ushort[2];
                RegInfos[(int)RegEnum.CommF_9230].Strings[0]="Ok";
                RegInfos[(int)RegEnum.CommF_9230].StrValues[0]=1;
                RegInfos[(int)RegEnum.CommF_9230].BitMasks[0]=0x00ff;
                RegInfos[(int)RegEnum.CommF_9230].Strings[1]="FAIL";
                RegInfos[(int)RegEnum.CommF_9230].StrValues[1]=0;
                RegInfos[(int)RegEnum.CommF_9230].BitMasks[1]=0x00ff;
            } catch (Exception ex) {
                System.Diagnostics.EventLog Log=new System.Diagnostics.EventLog("Application");
                Log.Source="Access Energy Manager DDI";
                Log.WriteEntry("Error in InitStaticRegInfo. "+ex.Message, System.Diagnostics.EventLogEntryType.Error);
                Log.Dispose();
            }
            // Stops at the first missing index, so a call reports only one gap.
            for (int i=0; i<Num; i++) {
                if (RegInfos[i]==null){
                    System.Diagnostics.EventLog Log=new System.Diagnostics.EventLog("Application");
                    Log.Source="Access Energy Manager DDI";
                    Log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: "+i, System.Diagnostics.EventLogEntryType.Error);
                    Log.Dispose();
                    return;
                }
            }
        }
        /// <summary>
        /// Builds this instance's registers. With the database enabled, it first flags nameable
        /// registers in the shared RegInfos, which affects every instance. It then creates all
        /// registers and finally applies this device's custom names, scales and offsets. Custom
        /// values need the Register objects to exist, so that read must come after the creation
        /// loop.
        /// </summary>
        private void InitRegInfo() {
            try {
                InitStaticRegInfo();
                DAL.Registers DALRegs=null;
                Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms=null;
                if (UseAEM_DB) {
                    objClientSecPerms=new Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms();
                    DALRegs=new DAL.Registers();
                    // The first column of each row is a register index. An index of 32 or more
                    // throws an exception, which the catch below handles.
                    SqlDataReader dr=DALRegs.GetNameableRegisterList(objClientSecPerms, DevID);
                    try {
                    while (dr.Read()) {
                        int mRegID=dr.GetInt32(0);
                        RegInfos[mRegID].Nameable=true;
                    }
                    } finally {
                        dr.Close();
                    }
                }
                for (int i=0; i<NumRegs; i++) {
                    InitReg(i);
                }
                if (UseAEM_DB) {
                    SqlDataReader dr=DALRegs.GetCustomRegisterList(objClientSecPerms, DevID);
                    try {
                    while (dr.Read()) {
                        int RegID=dr.GetInt32(0);
                        string Name=dr.GetString(1);
                        float Scale=dr.GetFloat(2);
                        float Offset=dr.GetFloat(3);
                        // Copies the shared definition before renaming it, so other devices of
                        // this type keep the default name.
                        RegisterInfo NewInfo=new RegisterInfo(RegInfos[RegID]);
                        NewInfo.Name=Name;
                        Regs[RegID].Info=NewInfo;
                        // Scale and Offset belong to this register instance. Sprintf and dValue
                        // apply them as Scale * (Offset + raw).
                        Regs[RegID].Scale=Scale;
                        Regs[RegID].Offset=Offset;
                    }
                    } finally {
                        dr.Close();
                    }
                }
            } catch (Exception ex) {
                // Whatever failed, each register that is still null is created with defaults, so
                // the register list is complete even after a database error.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. "+ex.Message, System.Diagnostics.EventLogEntryType.Error);
                for (int i=0; i<NumRegs; i++) {
                    if (Regs[i]==null) InitReg(i);
                }
            }
        }
        /// <summary>
        /// Builds the shared register-to-packet map; once it exists, later instances return at
        /// once. In each entry the first pair is the packet that writes the register and its write
        /// offset, and the second pair is the packet that reads it and its read offset. Example: kW
        /// reads two bytes at offset 1 of ReqAll_9230, and Baud is written and read at offset 3 of
        /// the status block.
        /// </summary>
        private void InitRegPktInfo() {
            try {
                if (RegPktInfos!=null) {return;}
                RegPktInfos=new RegPktInfoList(NumRegs);
                // Measured values are only read. kW, demand and the two max values sit at offsets
                // 1, 3, 5 and 7 of the ReqAll_9230 reply. The two 10-byte energy strings start at
                // 9 and 19, so together they fill bytes 9 to 28.
                RegPktInfos[(int)RegEnum.kW_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqAll_9230, 1);
                RegPktInfos[(int)RegEnum.kWDmd_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqAll_9230, 3);
                RegPktInfos[(int)RegEnum.kWh_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqAll_9230, 9);
                RegPktInfos[(int)RegEnum.RkWh_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqAll_9230, 19);
                RegPktInfos[(int)RegEnum.MaxkW_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqAll_9230, 5);
                RegPktInfos[(int)RegEnum.RMaxkW_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqAll_9230, 7);
                // The setup reply holds the 12-byte profile at offset 1 and the 20-byte name at
                // bytes 13 to 32, followed by the two versions at 33 and 35.
                RegPktInfos[(int)RegEnum.Profile_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqSetup_9230, 1);
                RegPktInfos[(int)RegEnum.Name_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqSetup_9230, 13);
                RegPktInfos[(int)RegEnum.SWVersion_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqSetup_9230, 33);
                RegPktInfos[(int)RegEnum.DVersion_9230]=new RegPktInfo(-1, 0, (short)PktEnum.ReqSetup_9230, 35);
                // Status registers are read from ReqStatus_9230 (index 0) and written through
                // SetStatus_9230 at the same offset, so the status reply can serve as the body of
                // the write. The offsets run from 0 to 31 with no gaps, 32 bytes in all, which
                // matches the 0x20 given to SetStatus_9230.
                RegPktInfos[(int)RegEnum.Addr_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 0, 0, 0);
                RegPktInfos[(int)RegEnum.Interval_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 1, 0, 1);
                RegPktInfos[(int)RegEnum.Baud_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 3, 0, 3);
                RegPktInfos[(int)RegEnum.Config_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 5, 0, 5);
                RegPktInfos[(int)RegEnum.SABLim1_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 7, 0, 7);
                RegPktInfos[(int)RegEnum.SABLim2_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 9, 0, 9);
                RegPktInfos[(int)RegEnum.WattScale_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 11, 0, 11);
                RegPktInfos[(int)RegEnum.Limit1_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 13, 0, 13);
                RegPktInfos[(int)RegEnum.Limit2_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 15, 0, 15);
                RegPktInfos[(int)RegEnum.Limit1R_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 17, 0, 17);
                RegPktInfos[(int)RegEnum.Limit2R_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 19, 0, 19);
                RegPktInfos[(int)RegEnum.WattDec_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 21, 0, 21);
                RegPktInfos[(int)RegEnum.Relay1Limit1_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 22, 0, 22);
                RegPktInfos[(int)RegEnum.Relay1Limit2_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 24, 0, 24);
                RegPktInfos[(int)RegEnum.Relay2Limit1_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 26, 0, 26);
                RegPktInfos[(int)RegEnum.Relay2Limit2_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 28, 0, 28);
                RegPktInfos[(int)RegEnum.Relay1Del_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 30, 0, 30);
                RegPktInfos[(int)RegEnum.Relay2Del_9230]=new RegPktInfo((short)PktEnum.SetStatus_9230, 31, 0, 31);
                // The two commands have a write packet only and are never read.
                RegPktInfos[(int)RegEnum.CmdResetMinMax_9230]=new RegPktInfo((short)PktEnum.ResetMaxRMax_9230, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CmdClearkWh_9230]=new RegPktInfo((short)PktEnum.ClearWhRWh_9230, 0, -1, 0);
                // The communications registers have no packet in either direction, so Poll never
                // sends anything for them.
                RegPktInfos[(int)RegEnum.Comm_9230]=new RegPktInfo(-1, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CommF_9230]=new RegPktInfo(-1, 0, -1, 0);
                // Reports only the first empty slot.
                for (int i=0; i<NumRegs; i++) {
                    if (RegPktInfos[i]==null) {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: "+i, System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            } catch (Exception ex) {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. "+ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Fills the shared packet table and gives this instance a fresh Packet in each slot, so a
        /// new instance starts with no pending sends. Unlike the register map, PktInfos entries are
        /// replaced on every construction.
        /// </summary>
        private void InitPktInfo() {
            const int Num=(int)PktEnum.NumPkts;
            try {
                if (PktInfos==null) {
                    PktInfos=new PktInfoList(Num);
                }
                if (Pkts==null) {
                    Pkts=new PacketList(Num);
                }
                // The order must follow PktEnum, because Receive turns a reply's message type back
                // into the index where that type is found here.
                PktInfos[(int)PktEnum.ReqStatus_9230]=new PktInfo(0x21, 0x00);
                PktInfos[(int)PktEnum.ReqSetup_9230]=new PktInfo(0x11, 0x00);
                PktInfos[(int)PktEnum.ReqInst_9230]=new PktInfo(0x12, 0x00);
                PktInfos[(int)PktEnum.ReqAvg_9230]=new PktInfo(0x13, 0x00);
                PktInfos[(int)PktEnum.ReqAll_9230]=new PktInfo(0x14, 0x00);
                PktInfos[(int)PktEnum.ReqMax_9230]=new PktInfo(0x22, 0x00);
                PktInfos[(int)PktEnum.ReqRMax_9230]=new PktInfo(0x24, 0x00);
                PktInfos[(int)PktEnum.ReqWh_9230]=new PktInfo(0x26, 0x00);
                PktInfos[(int)PktEnum.ReqRWh_9230]=new PktInfo(0x27, 0x00);
                // SetStatus_9230 is the only entry whose second value is nonzero: 0x20, which is
                // 32, the size of the status block.
                PktInfos[(int)PktEnum.SetStatus_9230]=new PktInfo(0x31, 0x20);
                PktInfos[(int)PktEnum.ResetMax_9230]=new PktInfo(0x32, 0x00);
                PktInfos[(int)PktEnum.ResetRMax_9230]=new PktInfo(0x34, 0x00);
                PktInfos[(int)PktEnum.ClearWh_9230]=new PktInfo(0x36, 0x00);
                PktInfos[(int)PktEnum.ClearRWh_9230]=new PktInfo(0x37, 0x00);
                PktInfos[(int)PktEnum.ResetMaxRMax_9230]=new PktInfo(0x38, 0x00);
                PktInfos[(int)PktEnum.ClearWhRWh_9230]=new PktInfo(0x39, 0x00);
                for (int i=0; i<NumPkts; i++) {
                    Pkts[i]=new Packet();
                    if (PktInfos[i]==null) {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: "+i, System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            } catch (Exception ex) {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. "+ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// The order of steps matters. The counts must be set before the register and packet loops
        /// run, Regs must exist before InitRegInfo fills it, and the packet map must be built
        /// before any Poll. The device type passed to the base class is SEA_EI9240_1, the same
        /// value the database methods use.
        /// </summary>
        public DDI9230(Port Por, int A, string N, int DevID, bool UseDB)
        : base(Por, A, N, DeviceTypes.SEA_EI9240_1, DevID, UseDB) {
            TypeName="9230";
            S=new SBIProtocol(Por);
            NumRegs=(int)RegEnum.NumRegs;
            NumPkts=(int)PktEnum.NumPkts;
            Regs=new RegisterList(NumRegs);
            InitRegInfo();
            InitRegPktInfo();
            InitPktInfo();
            // Receive is passed to the protocol with every packet sent, so replies come back to
            // this instance.
            LCB=new LLICallback(Receive);
            // Requests WattDec on the first poll. The watt registers take their decimal places
            // from its value, so they cannot be scaled correctly until it has been read.
            Regs[(int)RegEnum.WattDec_9230].GetRequest=true;
        }
        /// <summary>
        /// Turns a register's raw bytes into display text; custom types are decoded here and the
        /// rest go to the base class. Scale and Offset are applied as Scale * (Offset + raw), so
        /// the offset is in device units before scaling.
        /// </summary>
        public override void Sprintf(Register R, out string Buf) {
            double Tmp;
            int Mult;
            switch ((DataTypes)R.Info.Type) {
                case DataTypes.TWh_9230:
                    try {
                        Tmp=Convert.ToDouble(System.Text.Encoding.ASCII.GetString(R.Value, 0, 10))/100;
                    } catch {
                        Tmp=0;
                    }
                    // WattDec adds 0 to 3 further decimal places. Example: the text 0001234567
                    // gives 12345.67, and with WattDec 2 this becomes 123.4567, printed with four
                    // decimals. Any value above 3 is treated as 0.
                    Mult=Regs[(int)RegEnum.WattDec_9230].Value[0];
                    switch (Mult) {
                        case 0:
                        default:
                            Buf=string.Format("{0:F2}", (float)(R.Scale* (R.Offset+Tmp)));
                            break;
                        case 1:
                            Buf=string.Format("{0:F3}", (float)(R.Scale* (R.Offset+Tmp/10)));
                            break;
                        case 2:
                            Buf=string.Format("{0:F4}", (float)(R.Scale* (R.Offset+Tmp/100)));
                            break;
                        case 3:
                            Buf=string.Format("{0:F5}", (float)(R.Scale* (R.Offset+Tmp/1000)));
                            break;
                    }
                    break;
                // The profile bytes are bit flags, and within each four-byte group the higher byte
                // is read first: 3, 2, 1, 0, then 7 down to 4, then 11 and 10. Each set bit
                // appends a word and a space, so the text ends with a space and is empty when no
                // bit is set. Bytes 8 and 9 are not read.
                case DataTypes.TProfile_9230:
                    Buf="";
                    if ((R.Value[3]&0x80)!=0) {Buf=Buf+"VAN ";}
                    if ((R.Value[3]&0x40)!=0) {Buf=Buf+"VBN ";}
                    if ((R.Value[3]&0x20)!=0) {Buf=Buf+"VCN ";}
                    if ((R.Value[3]&0x10)!=0) {Buf=Buf+"VAB ";}
                    if ((R.Value[3]&0x08)!=0) {Buf=Buf+"VBC ";}
                    if ((R.Value[3]&0x04)!=0) {Buf=Buf+"VCA ";}
                    if ((R.Value[3]&0x02)!=0) {Buf=Buf+"IA ";}
                    if ((R.Value[3]&0x01)!=0) {Buf=Buf+"IB ";}
                    if ((R.Value[2]&0x80)!=0) {Buf=Buf+"IC ";}
                    if ((R.Value[2]&0x40)!=0) {Buf=Buf+"IN ";}
                    if ((R.Value[2]&0x20)!=0) {Buf=Buf+"W ";}
                    if ((R.Value[2]&0x10)!=0) {Buf=Buf+"VAR ";}
                    if ((R.Value[2]&0x08)!=0) {Buf=Buf+"VA ";}
                    if ((R.Value[2]&0x04)!=0) {Buf=Buf+"PF ";}
                    if ((R.Value[2]&0x02)!=0) {Buf=Buf+"FQ ";}
                    if ((R.Value[1]&0x80)!=0) {Buf=Buf+"WA ";}
                    if ((R.Value[1]&0x40)!=0) {Buf=Buf+"WB ";}
                    if ((R.Value[1]&0x20)!=0) {Buf=Buf+"WC ";}
                    if ((R.Value[1]&0x10)!=0) {Buf=Buf+"VARA ";}
                    if ((R.Value[1]&0x08)!=0) {Buf=Buf+"VARB ";}
                    if ((R.Value[1]&0x04)!=0) {Buf=Buf+"VARC ";}
                    if ((R.Value[1]&0x02)!=0) {Buf=Buf+"VAA ";}
                    if ((R.Value[1]&0x01)!=0) {Buf=Buf+"VAB ";}
                    if ((R.Value[0]&0x80)!=0) {Buf=Buf+"VAC ";}
                    if ((R.Value[0]&0x40)!=0) {Buf=Buf+"PFA ";}
                    if ((R.Value[0]&0x20)!=0) {Buf=Buf+"PFB ";}
                    if ((R.Value[0]&0x10)!=0) {Buf=Buf+"PFC ";}
                    if ((R.Value[7]&0x80)!=0) {Buf=Buf+"KFVA ";}
                    if ((R.Value[7]&0x40)!=0) {Buf=Buf+"KFVB ";}
                    if ((R.Value[7]&0x20)!=0) {Buf=Buf+"KFVC ";}
                    if ((R.Value[7]&0x10)!=0) {Buf=Buf+"KFIA ";}
                    if ((R.Value[7]&0x08)!=0) {Buf=Buf+"KFIB ";}
                    if ((R.Value[7]&0x04)!=0) {Buf=Buf+"KFIC ";}
                    if ((R.Value[6]&0x08)!=0) {Buf=Buf+"Wh ";}
                    if ((R.Value[6]&0x04)!=0) {Buf=Buf+"varh ";}
                    if ((R.Value[6]&0x02)!=0) {Buf=Buf+"VAh ";}
                    if ((R.Value[5]&0x80)!=0) {Buf=Buf+"THDVA ";}
                    if ((R.Value[5]&0x40)!=0) {Buf=Buf+"THDVB ";}
                    if ((R.Value[5]&0x20)!=0) {Buf=Buf+"THDVC ";}
                    if ((R.Value[5]&0x10)!=0) {Buf=Buf+"THDIA ";}
                    if ((R.Value[5]&0x08)!=0) {Buf=Buf+"THDIB ";}
                    if ((R.Value[5]&0x04)!=0) {Buf=Buf+"THDIC ";}
                    if ((R.Value[4]&0x80)!=0) {Buf=Buf+"HarVA ";}
                    if ((R.Value[4]&0x40)!=0) {Buf=Buf+"HarVB ";}
                    if ((R.Value[4]&0x20)!=0) {Buf=Buf+"HarVC ";}
                    if ((R.Value[4]&0x10)!=0) {Buf=Buf+"HarIA ";}
                    if ((R.Value[4]&0x08)!=0) {Buf=Buf+"HarIB ";}
                    if ((R.Value[4]&0x04)!=0) {Buf=Buf+"HarIC ";}
                    if ((R.Value[11]&0x80)!=0) {Buf=Buf+"Lim1 ";}
                    if ((R.Value[11]&0x40)!=0) {Buf=Buf+"Lim2 ";}
                    if ((R.Value[11]&0x08)!=0) {Buf=Buf+"Rel1 ";}
                    if ((R.Value[11]&0x04)!=0) {Buf=Buf+"Rel2 ";}
                    if ((R.Value[11]&0x02)!=0) {Buf=Buf+"Rel3 ";}
                    if ((R.Value[10]&0x80)!=0) {Buf=Buf+"KYZ1 ";}
                    if ((R.Value[10]&0x40)!=0) {Buf=Buf+"KYZ2 ";}
                    if ((R.Value[10]&0x20)!=0) {Buf=Buf+"Sie1 ";}
                    if ((R.Value[10]&0x02)!=0) {Buf=Buf+"Sie2 ";}
                    if ((R.Value[10]&0x01)!=0) {Buf=Buf+"Sie3 ";}
                    break;
                // The name is up to 20 ASCII bytes and ends at the first zero byte. Example: bytes
                // 'P', '1', 0 give P1; with no zero byte, all 20 bytes are used.
                case DataTypes.TName_9230:
                    int NumBytes=20;
                    for (int i=0; i<20; i++) {
                        if (R.Value[i]==0) {
                            NumBytes=i;
                            break;
                        }
                    }
                    Buf=System.Text.Encoding.ASCII.GetString(R.Value, 0, NumBytes);
                    break;
                // The prefix depends on shortValue as a whole, while the words come from the bits
                // of byte 1 and the three low bits of byte 0. A nonzero value with no listed bit
                // set therefore shows only the prefix.
                case DataTypes.TAlarm_9230:
                    if (R.shortValue()!=0) {
                        Buf="Alarm: ";
                    } else {
                        Buf="No alarms";
                    }
                    if ((R.Value[1]&0x80)!=0) {Buf=Buf+"Calibration Ratio ";}
                    if ((R.Value[1]&0x40)!=0) {Buf=Buf+"Full Scale ";}
                    if ((R.Value[1]&0x20)!=0) {Buf=Buf+"Programming Data ";}
                    if ((R.Value[1]&0x10)!=0) {Buf=Buf+"Communication Settings ";}
                    if ((R.Value[1]&0x08)!=0) {Buf=Buf+"Clipped Data ";}
                    if ((R.Value[1]&0x04)!=0) {Buf=Buf+"XRAM Fail ";}
                    if ((R.Value[1]&0x02)!=0) {Buf=Buf+"EDC Calibration ";}
                    if ((R.Value[1]&0x01)!=0) {Buf=Buf+"RDC Calibration ";}
                    if ((R.Value[0]&0x04)!=0) {Buf=Buf+"EEPROM Page 1 ";}
                    if ((R.Value[0]&0x02)!=0) {Buf=Buf+"EEPROM Page 2 ";}
                    if ((R.Value[0]&0x01)!=0) {Buf=Buf+"EEPROM Page 3 ";}
                    break;
                // Config flags. Bit 0x20 of byte 1 (MW) is the same bit Receive uses to switch the
                // power registers to megawatt names.
                case DataTypes.TConfig_9230:
                    Buf="";
                    if ((R.Value[1]&0x80)!=0) {Buf=Buf+"KV ";}
                    if ((R.Value[1]&0x40)!=0) {Buf=Buf+"KA ";}
                    if ((R.Value[1]&0x20)!=0) {Buf=Buf+"MW ";}
                    if ((R.Value[1]&0x10)!=0) {Buf=Buf+"REV ";}
                    if ((R.Value[1]&0x08)!=0) {Buf=Buf+"LZ ";}
                    if ((R.Value[1]&0x04)!=0) {Buf=Buf+"RST ";}
                    if ((R.Value[1]&0x01)!=0) {Buf=Buf+"DLT ";}
                    if ((R.Value[0]&0x80)!=0) {Buf=Buf+"AVG ";}
                    if ((R.Value[0]&0x20)!=0) {Buf=Buf+"ASCII ";}
                    if ((R.Value[0]&0x10)!=0) {Buf=Buf+"MOD ";}
                    if ((R.Value[0]&0x08)!=0) {Buf=Buf+"RLY1 ";}
                    if ((R.Value[0]&0x04)!=0) {Buf=Buf+"RLY2 ";}
                    if ((R.Value[0]&0x02)!=0) {Buf=Buf+"COM ";}
                    if ((R.Value[0]&0x01)!=0) {Buf=Buf+"DC ";}
                    break;
                case DataTypes.TSWVer_9230:
                    // A big-endian 16-bit value with two implied decimals. Example: bytes 0x01,
                    // 0x3B give 315, shown as 3.15; bytes 0x01, 0x2C give 300, shown as 3.00.
                    Buf=string.Format("{0}.{1:D2}", ((R.Value[0]*256+R.Value[1])/100), ((R.Value[0]*256+R.Value[1])%100));
                    break;
                case DataTypes.TDVer_9230:
                    // The same layout with one implied decimal: bytes 0x00, 0x7B give 123, shown
                    // as 12.3.
                    Buf=string.Format("{0}.{1:D1}", ((R.Value[0]*256+R.Value[1])/10), ((R.Value[0]*256+R.Value[1])%10));
                    break;
                case DataTypes.TShort_9230:
                    // This is a signed big-endian value. Adding 0.5 and flooring rounds to the
                    // nearest whole number, e.g. 2.6 gives 3 and -2.6 gives -3.
                    Buf=string.Format("{0}", (short)Math.Floor(R.Scale*(R.Offset+(Int16)(R.Value[0]*256+R.Value[1]))+0.5));
                    break;
                case DataTypes.TUShort_9230:
                    // An unsigned big-endian value. Casting after adding 0.5 rounds non-negative
                    // results to the nearest whole number, so 4.6 gives 5.
                    Buf=string.Format("{0}", (ushort)(R.Scale*(R.Offset+(UInt16)(R.Value[0]*256+R.Value[1]))+0.5));
                    break;
                case DataTypes.TUShort100_9230:
                    // An unsigned big-endian value with two implied decimals: bytes 0x04, 0xD2
                    // (1234) give 12.34 before Scale and Offset.
                    double Tmp2=R.Scale*(R.Offset+(((R.Value[0]*256+R.Value[1]))/100.0));
                    Buf=string.Format("{0:F2}", Tmp2);
                    break;
                case DataTypes.TWatt_9230:
                    // Signed big-endian watts, so bytes 0xFF, 0xFE give -2. WattDec picks both the
                    // divisor and the printed decimals: bytes 0x04, 0xD2 (1234) print as 1234,
                    // 123.4, 12.34 or 1.234 for WattDec 0 to 3. Any other WattDec prints as for 0.
                    Int16 Tmp3 = (Int16)(R.Value[0] * 256 + R.Value[1]);
                    switch (Regs[(int)RegEnum.WattDec_9230].Value[0]) {
                        case 0:
                        default:
                            Buf = string.Format("{0:F0}", (float)(R.Scale * (R.Offset + Tmp3)));
                            break;
                        case 1:
                            Buf = string.Format("{0:F1}", (float)(R.Scale * (R.Offset + Tmp3 / 10.0)));
                            break;
                        case 2:
                            Buf = string.Format("{0:F2}", (float)(R.Scale * (R.Offset + Tmp3 / 100.0)));
                            break;
                        case 3:
                            Buf = string.Format("{0:F3}", (float)(R.Scale * (R.Offset + Tmp3 / 1000.0)));
                            break;
                    }
                    break;
                default:
                    base.Sprintf(R, out Buf);
                    break;
            }
        }
        /// <summary>
        /// Formats a value that is already a number, such as a result of dValue. The profile, name,
        /// alarm and config types have no numeric form and give an empty string. The TShort and
        /// TUShort casts truncate instead of rounding, so 2.9 prints as 2.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf) {
            Buf="";
            switch ((DataTypes)R.Info.Type) {
                case DataTypes.TWh_9230:
                    // Five decimals match dValue, which returns energy with five implied decimals.
                    Buf=string.Format("{0:F5}", V);
                    break;
                case DataTypes.TProfile_9230:
                    break;
                case DataTypes.TName_9230:
                    break;
                case DataTypes.TAlarm_9230:
                    break;
                case DataTypes.TConfig_9230:
                    break;
                case DataTypes.TShort_9230:
                    Buf=string.Format("{0}", (short)V);
                    break;
                case DataTypes.TUShort_9230:
                    Buf=string.Format("{0}", (ushort)V);
                    break;
                case DataTypes.TUShort100_9230:
                    Buf=string.Format("{0:F2}", V);
                    break;
                case DataTypes.TWatt_9230:
                    // The number of decimals follows the current WattDec register, as in Sprintf.
                    switch (Regs[(int)RegEnum.WattDec_9230].Value[0]) {
                        case 0:
                        default:
                            Buf = string.Format("{0:F0}", (float)V);
                            break;
                        case 1:
                            Buf = string.Format("{0:F1}", (float)V);
                            break;
                        case 2:
                            Buf = string.Format("{0:F2}", (float)V);
                            break;
                        case 3:
                            Buf = string.Format("{0:F3}", (float)V);
                            break;
                    }
                    break;
                default:
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }
        /// <summary>
        /// Returns a register's value as a number after Scale and Offset. The flag and text types
        /// return 0, and other types go to the base class.
        /// </summary>
        public override double dValue(Register R) {
            switch ((DataTypes)R.Info.Type) {
                case DataTypes.TWh_9230:
                    double Tmp=Convert.ToDouble(System.Text.Encoding.ASCII.GetString(R.Value, 0, 10))/100000;
                    return R.Scale*(R.Offset+Tmp);
                case DataTypes.TShort_9230:
                    // The signed and unsigned cases read the same two big-endian bytes
                    // differently: 0xFF, 0xFF is -1 as TShort and 65535 as TUShort.
                    return (double)R.Scale * ((Int16)(R.Value[0] * 256 + R.Value[1]) + R.Offset);
                case DataTypes.TUShort_9230:
                    return (double)R.Scale * ((UInt16)(R.Value[0] * 256 + R.Value[1]) + R.Offset);
                case DataTypes.TUShort100_9230:
                    return (double)R.Scale * (((R.Value[0] * 256 + R.Value[1]) / 100.0) + R.Offset);
                case DataTypes.TWatt_9230:
                    // The result passes through float, so it has only float precision even though
                    // the method returns double.
                    float Tmp3=(Int16)(R.Value[0]*256+R.Value[1]);
                    switch (Regs[(int)RegEnum.WattDec_9230].Value[0]) {
                        case 0:
                        default:
                            return (float)(R.Scale * (R.Offset + Tmp3 / 1.0));
                        case 1:
                            return (float)(R.Scale * (R.Offset + Tmp3 / 10.0));
                        case 2:
                            return (float)(R.Scale * (R.Offset + Tmp3 / 100.0));
                        case 3:
                            return (float)(R.Scale * (R.Offset + Tmp3 / 1000.0));
                    }
                case DataTypes.TProfile_9230:
                case DataTypes.TName_9230:
                case DataTypes.TAlarm_9230:
                case DataTypes.TConfig_9230:
                    return 0;
                default:
                    return base.dValue(R);
            }
        }

        /// <summary>
        /// Turns a number into raw bytes in an eight-byte buffer and stores them with R.Set; the
        /// cast truncates V. For TShort and TUShort, SetShort or SetUShort writes bytes 2 and 3,
        /// and those two bytes are then copied in reverse order into bytes 0 and 1. Sprintf and
        /// dValue read byte 0 as the high byte.
        /// </summary>
        public override void Setd(Register R, double V) {
            byte[] Data=new byte[2*4]; // Support at most 4 16 bit values
            switch ((DataTypes)R.Info.Type) {
                case DataTypes.TShort_9230:
                    SetShort(ref Data, 2, (Int16)V);
                    Data[0]=Data[3];
                    Data[1]=Data[2];
                    // The goto reuses the store step. The profile, name, alarm and config types
                    // store the buffer as created, all zero.
                    goto case DataTypes.TProfile_9230;
                case DataTypes.TUShort_9230:
                    SetUShort(ref Data, 2, (UInt16) V);
                    Data[0]=Data[3];
                    Data[1]=Data[2];
                    goto case DataTypes.TProfile_9230;
                case DataTypes.TProfile_9230:
                case DataTypes.TName_9230:
                case DataTypes.TAlarm_9230:
                case DataTypes.TConfig_9230:
                    R.Set(Data);
                    break;
                default:
                    base.Setd(R, V);
                    break;
            }
        }
        /// <summary>
        /// Renames one register of this device and sets its Scale and Offset, narrowed to float.
        /// The shared definition is copied, so other devices keep their names. With the database
        /// enabled, the same values are saved for this device, and InitRegInfo applies them again
        /// at the next construction.
        /// </summary>
        public override void SetCustomNaming(Siemens.Automation.PMC.Driver.SEA.Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset) {
            RegisterInfo NewInfo=new RegisterInfo(RegInfos[RegID]);
            NewInfo.Name=Name;
            Regs[RegID].Info=NewInfo;
            Regs[RegID].Scale=(float)Scale;
            Regs[RegID].Offset=(float)Offset;
            if (UseAEM_DB) {
                DAL.Registers DALRegs=new DAL.Registers();
                DALRegs.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }
        /// <summary>
        /// Marks which packets to send from each register's request flags, then sends every marked
        /// packet. Receive clears a packet's Send flag when its reply arrives, so a packet that
        /// gets no reply is sent again on the next poll. Errors are logged at debug level only.
        /// </summary>
        public override void Poll() {
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information);
            try {
                for (int i=0; i<NumRegs; i++) {
                    // The range check skips registers whose packet is -1: the measured values have
                    // no write packet, and the communications registers have neither.
                    if ((Regs[i].SetRequest)&&(RegPktInfos[i].SetPkt>=0)&&(RegPktInfos[i].SetPkt<NumPkts)) {
                        Pkts[RegPktInfos[i].SetPkt].Send=true;
                    }
                    // A ContinGet above zero keeps a register being read on each poll, while
                    // GetRequest asks for a single read that Receive clears.
                    if (Regs[i].GetRequest||Regs[i].ContinGet>0) {
                        if ((RegPktInfos[i].GetPkt>=0)&&(RegPktInfos[i].GetPkt<NumPkts)) {
                            Pkts[RegPktInfos[i].GetPkt].Send=true;
                        }
                    }
                }
                for (int Pkt=0; Pkt<NumPkts; Pkt++) {
                    if (Pkts[Pkt].Send) {
                        SBIPacket P;
                        P=new SBIPacket();
                        P.Data=new byte[255];
                        P.DevT=238;
                        P.MsgT=PktInfos[Pkt].MsgT;
                        P.Len=PktInfos[Pkt].Len;
                        P.Addr=(byte)Address;
                        P.Response=true;
                        P.Name=Name;
                        P.DeviceType=DeviceTypes.SEA_EI9240_1;
                        switch ((PktEnum)Pkt) {
                            // A pending status write is sent as a status read, so that Receive can
                            // merge the current 32-byte block with the new values before sending
                            // the actual write.
                            case PktEnum.SetStatus_9230:
                                P.MsgT=PktInfos[(int)PktEnum.ReqStatus_9230].MsgT;
                                P.Len=PktInfos[(int)PktEnum.ReqStatus_9230].Len;
                                break;
                            // Commands fire once: their request is cleared as soon as the packet
                            // is sent, not when the reply arrives.
                            case PktEnum.ResetMaxRMax_9230:
                                Regs[(int)RegEnum.CmdResetMinMax_9230].SetRequest=false;
                                break;
                            case PktEnum.ClearWhRWh_9230:
                                Regs[(int)RegEnum.CmdClearkWh_9230].SetRequest=false;
                                break;
                        }
                        ((SBIProtocol)S).SendPacket(P, LCB, this, P, TypeName);
                    }
                }
            } catch (Exception ex) {
                LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll "+ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Replaces Info with a renamed copy, so the shared definition in RegInfos stays unchanged.
        /// </summary>
        private void SwitchName(Register R, string Name) {
            R.Info=new RegisterInfo(Name, R.Info.DDEName, R.Info.Size, R.Info.Type, R.Info.Category);
        }
        /// <summary>
        /// Puts back the given definition. Receive passes the shared RegInfos entry, which also
        /// replaces any custom name set through SetCustomNaming.
        /// </summary>
        private void SwitchBack(Register R, RegisterInfo RI) {
            R.Info=RI;
        }
        /// <summary>
        /// Handles one reply. After the base class has processed it, the reply is matched to a
        /// packet by message type, and an unknown type sets Failed. A status reply either completes
        /// a read or, when a status write is pending, drives that write. Other replies copy bytes
        /// into each register read from that packet and clear the requests they satisfy. Finally
        /// the packet's Send flag is cleared and callbacks run for the registers it feeds.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm) {
            const LogLevel LL=LogLevel.INFORMATION;
            LogWriteEntry(LL, "DDI4300: Receive called.  Err = "+Err+" Pkt.Len = "+Pkt.Len, System.Diagnostics.EventLogEntryType.Information);
            base.Receive(Pkt, Err, P1, P2, Frm);
            // Failed is checked after the base class has processed the reply; when it is set, no
            // register is updated.
            if (Failed) {
                return;
            }
            bool Found=false;
            int MatchingPkt=0;
            // Searches for the first packet with the reply's message type. The loop steps one past
            // the match, so the index is moved back by one afterwards. Example: message type 0x14
            // stops with MatchingPkt at 5, which becomes 4, ReqAll_9230.
            while ((!Found)&&(MatchingPkt<NumPkts)) {
                if (PktInfos[MatchingPkt].MsgT==Pkt.MsgT) {
                    Found=true;
                }
                MatchingPkt++;
            }
            if (Found) {
                MatchingPkt--;
            } else {
                // A reply that matches no packet marks the device failed and updates nothing.
                Failed=true;
                return;
            }
            switch ((PktEnum)MatchingPkt) {
                // The status reply is also the first step of a status write, because Poll sends a
                // pending SetStatus_9230 as a ReqStatus_9230.
                case PktEnum.ReqStatus_9230:
                    for (int i=0; i<NumRegs; i++) {
                        if (RegPktInfos[i].GetPkt==MatchingPkt) {
                            if (RegPktInfos[i].GetOffset!=-1) {
                                // Values are copied in either case. While a write is pending, they
                                // are not marked as set and the read requests stay open, so these
                                // registers are read again after the write.
                                Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
                                if (!Pkts[(int)PktEnum.SetStatus_9230].Send) {
                                    Regs[i].ValueSet=true;
                                }
                            }
                            if (!Pkts[(int)PktEnum.SetStatus_9230].Send) {
                                Regs[i].GetRequest=false;
                            }
                        }
                    }
                    // Source is used only as the name of the write packet below.
                    string Source="N/A";
                    // Bit 0x20 of the second Config byte selects megawatt naming. The six power
                    // registers are renamed to match, and they are restored from the shared
                    // definitions when the bit clears.
                    if ((Regs[(int)RegEnum.Config_9230].Value[1]&0x20)!=0) {
                        if (Regs[(int)RegEnum.kW_9230].Info.Name!="MW") {
                            SwitchName(Regs[(int)RegEnum.kW_9230], "MW");
                        }
                        if (Regs[(int)RegEnum.kWDmd_9230].Info.Name!="MW Demand") {
                            SwitchName(Regs[(int)RegEnum.kWDmd_9230], "MW Demand");
                        }
                        if (Regs[(int)RegEnum.kWh_9230].Info.Name!="MW Hours") {
                            SwitchName(Regs[(int)RegEnum.kWh_9230], "MW Hours");
                        }
                        if (Regs[(int)RegEnum.RkWh_9230].Info.Name!="Reverse MW Hours") {
                            SwitchName(Regs[(int)RegEnum.RkWh_9230], "Reverse MW Hours");
                        }
                        if (Regs[(int)RegEnum.MaxkW_9230].Info.Name!="Max MW Demand") {
                            SwitchName(Regs[(int)RegEnum.MaxkW_9230], "Max MW Demand");
                        }
                        if (Regs[(int)RegEnum.RMaxkW_9230].Info.Name!="Max Reverse MW Demand") {
                            SwitchName(Regs[(int)RegEnum.RMaxkW_9230], "Max Reverse MW Demand");
                        }
                    } else {
                        if (Regs[(int)RegEnum.kW_9230].Info.Name=="MW") {
                            SwitchBack(Regs[(int)RegEnum.kW_9230], RegInfos[(int)RegEnum.kW_9230]);
                        }
                        if (Regs[(int)RegEnum.kWDmd_9230].Info.Name=="MW Demand") {
                            SwitchBack(Regs[(int)RegEnum.kWDmd_9230], RegInfos[(int)RegEnum.kWDmd_9230]);
                        }
                        if (Regs[(int)RegEnum.kWh_9230].Info.Name=="MW Hours") {
                            SwitchBack(Regs[(int)RegEnum.kWh_9230], RegInfos[(int)RegEnum.kWh_9230]);
                        }
                        if (Regs[(int)RegEnum.RkWh_9230].Info.Name=="Reverse MW Hours") {
                            SwitchBack(Regs[(int)RegEnum.RkWh_9230], RegInfos[(int)RegEnum.RkWh_9230]);
                        }
                        if (Regs[(int)RegEnum.MaxkW_9230].Info.Name=="Max MW Demand") {
                            SwitchBack(Regs[(int)RegEnum.MaxkW_9230], RegInfos[(int)RegEnum.MaxkW_9230]);
                        }
                        if (Regs[(int)RegEnum.RMaxkW_9230].Info.Name=="Max Reverse MW Demand") {
                            SwitchBack(Regs[(int)RegEnum.RMaxkW_9230], RegInfos[(int)RegEnum.RMaxkW_9230]);
                        }
                    }
                    // Builds the 32-byte write from the reply. Each status register contributes
                    // its pending OutValue if it has a set request; otherwise it contributes the
                    // bytes just read, so registers that are not being changed are written back as
                    // they were. Sizes come from the shared RegInfos, not from the per-instance
                    // Info, which may be a renamed copy.
                    if (Pkts[(int)PktEnum.SetStatus_9230].Send) {
                        SBIPacket P;
                        P=new SBIPacket();
                        P.Data=new byte[255];
                        P.DevT=238;
                        P.MsgT=PktInfos[(int)PktEnum.SetStatus_9230].MsgT;
                        P.Len=PktInfos[(int)PktEnum.SetStatus_9230].Len;
                        P.Addr=(byte)Address;
                        P.Response=true;
                        P.Name=Source;
                        for (int i=0; i<NumRegs; i++) {
                            if ((RegPktInfos[i].SetPkt==(int)PktEnum.SetStatus_9230)&&(RegPktInfos[i].GetPkt==(int)PktEnum.ReqStatus_9230)) {
                                if (Regs[i].SetRequest) {
                                    memcpy(ref P.Data, (int)RegPktInfos[i].SetOffset, Regs[i].OutValue, (int)RegInfos[i].Size);
                                } else {
                                    memcpy(ref P.Data, (int)RegPktInfos[i].SetOffset, Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)RegInfos[i].Size);
                                }
                            }
                        }
                        ((SBIProtocol)S).SendPacket(P, LCB, this, P, TypeName);
                        // The early return skips clearing Send flags and the usual callbacks.
                        // ReqStatus_9230 stays flagged, so the next poll reads the block again.
                        // The status write requests are cleared only when a reply with
                        // SetStatus_9230's message type reaches the default branch. Address
                        // callbacks run right after the write is sent.
                        Regs[(int)RegEnum.Addr_9230].DoCallBacks();
                        Regs[(int)RegEnum.WattDec_9230].Poll();
                        return;
                    }
                    break;
                default:
                    // For every other reply, registers read from this packet get fresh values and
                    // lose their read request, and registers written by it lose their write
                    // request. This is where the SetStatus_9230 reply clears the status write
                    // requests.
                    for (int i=0; i<NumRegs; i++) {
                        if (RegPktInfos[i].GetPkt==MatchingPkt) {
                            if (RegPktInfos[i].GetOffset!=-1) {
                                Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
                                Regs[i].ValueSet=true;
                            }
                            Regs[i].GetRequest=false;
                        }
                        if (RegPktInfos[i].SetPkt==MatchingPkt) {
                            Regs[i].SetRequest=false;
                        }
                    }
                    break;
            }
            // Send is cleared here and not in Poll, so a packet that got no reply goes out again
            // on the next poll.
            Pkts[MatchingPkt].Send=false;
            // Callbacks run only for registers read from this packet, so with the tables above, a
            // reply to a write or a command triggers none.
            for (int i=0; i<NumRegs; i++) {
                if (RegPktInfos[i].GetPkt==MatchingPkt) {
                    Regs[i].DoCallBacks();
                }
            }
        }
        /// <summary>
        /// Writes this device type into the database: first lookup rows for protocol, connectivity,
        /// port tables, connection types and the device type, then the full register list. Each
        /// lookup insert has its own try, so a row that already exists does not stop the rest. The
        /// result comes back as a message string, and failures are not thrown.
        /// </summary>
        public static string DBRegAdd() {
            try {
                SqlConnection SQLConn=GetAEM_DB_Static();
                // The static connection helper can return null, which is reported as a message.
                if (SQLConn==null) return "Error opening database";
                int DevType=(int)DeviceTypes.SEA_EI9240_1;
                // Register names and categories come from the shared definitions, so these are
                // built first.
                InitStaticRegInfo();
                SQLConn.Open();
                try {
                    SqlCommand dCMD=new SqlCommand();
                    dCMD.Connection=SQLConn;
                    // First add Type and Port information for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        dCMD.ExecuteNonQuery();
                    } catch {} // doesn't matter if this fails, it is for uniqueness

                    try {
                        dCMD.CommandText="INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (9001, 'EI 9230', 511);";
                        dCMD.ExecuteNonQuery();
                    } catch {
                    } // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (9001, 1);";
                        dCMD.ExecuteNonQuery();
                    } catch {
                    } // doesn't matter if this fails, it is for uniqueness
                    try {
                        dCMD.CommandText="INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (9001, 2);";
                        dCMD.ExecuteNonQuery();
                    } catch {
                    } // doesn't matter if this fails, it is for uniqueness
                    // Deleting this device type's rows before inserting keeps a single set of
                    // registers, however often this runs.
                    dCMD.CommandText="DELETE FROM SEA_DTRegisters WHERE DevTypeID = "+DevType.ToString()+";";
                    dCMD.ExecuteNonQuery();
                    for (int i=0; i<(int)RegEnum.NumRegs; i++) {
                        // Rows are written in index order, with RegisterID equal to the RegEnum
                        // value; this is the order and content DBRegCheck compares. DataTypeID is
                        // TDiscrete for each row, and DBRegCheck expects that value. Parameters
                        // are cleared on each pass because the same command object is reused.
                        dCMD.CommandText="INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, @DataTypeID, @RegTypeID);";
                        dCMD.Parameters.Clear();
                        dCMD.Parameters.AddWithValue("@DevTypeID", DevType);
                        dCMD.Parameters.AddWithValue("@RegisterID", i);
                        dCMD.Parameters.AddWithValue("@Name", RegInfos[i].Name);
                        // DevMgr.RegCat2AEMCat translates the category into the database's
                        // category numbers.
                        dCMD.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat(((int)(RegInfos[i].Category))));
                        dCMD.Parameters.AddWithValue("@DDEName", RegInfos[i].DDEName);
                        dCMD.Parameters.AddWithValue("@DataTypeID", (int)DataTypes.TDiscrete);
                        dCMD.Parameters.AddWithValue("@RegTypeID", (int)(RegInfos[i].RegType));
                        dCMD.ExecuteNonQuery();
                    }
                    SQLConn.Close();
                    // On success the message gives the register count: 32 registers OK.
                    return ((int)RegEnum.NumRegs).ToString()+" registers OK";
                } catch (Exception ex) {
                    SQLConn.Close();
                    return ex.Message;
                }
            } catch (Exception ex) {
                return ex.Message;
            }
        }
        /// <summary>
        /// Reads this device type's register rows ordered by RegisterID and compares row i with
        /// register i on every column. It stops at the first mismatch, or when the rows run out
        /// before 32; rows after the 32nd are not read. Returns 32 registers OK on success and a
        /// message naming the failing index otherwise.
        /// </summary>
        public static string DBRegCheck() {
            try {
                SqlConnection SQLConn=GetAEM_DB_Static();
                if (SQLConn==null) return "Error opening database";
                int DevType=(int)DeviceTypes.SEA_EI9240_1;
                InitStaticRegInfo();
                SQLConn.Open();
                try {
                    SqlCommand dCMD=new SqlCommand();
                    dCMD.Connection=SQLConn;
                    // ORDER BY RegisterID lets each row's position stand for its register index in
                    // the loop below.
                    dCMD.CommandText="SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = "+DevType.ToString()+" ORDER BY RegisterID";
                    SqlDataReader dr = dCMD.ExecuteReader();
                    for (int i=0; i<(int)RegEnum.NumRegs; i++) {
                        if (dr.Read()) {
                            int DevTypeID=dr.GetInt32(0);
                            int RegisterID=dr.GetInt32(1);
                            string Name=dr.GetString(2);
                            int CategoryID=dr.GetInt32(3);
                            string DDEName=dr.GetString(4);
                            int DataTypeID=dr.GetInt32(5);
                            int RegTypeID=dr.GetInt32(6);
                            // All seven columns must match what DBRegAdd writes, including
                            // TDiscrete as the data type and the category as translated by
                            // DevMgr.RegCat2AEMCat.
                            if (
                                (DevTypeID==DevType)&&
                                (RegisterID==i)&&
                                (RegTypeID==(int)(RegInfos[i].RegType))&&
                                (Name==RegInfos[i].Name)&&
                                (CategoryID== DevMgr.RegCat2AEMCat(((int)RegInfos[i].Category)))&&
                                (DDEName==RegInfos[i].DDEName)&&
                                (DataTypeID==(UInt16)DataTypes.TDiscrete)
                                ) {
                                    // Eveything is OK, so just continue
                            } else {
                                SQLConn.Close();
                                return "Register mismatch at RegID = "+ i.ToString();
                            }
                        } else { // We have not reached the end of the registers in the database
                            SQLConn.Close();
                            return "Ran out of database registry entries at RegID = "+i.ToString();
                        }
                    }
                } catch (Exception ex) {
                    SQLConn.Close();
                    return ex.Message;
                }
                SQLConn.Close();
                return ((int)RegEnum.NumRegs).ToString()+" registers OK";
            } catch (Exception ex) {
                return ex.Message;
            }
        }
    }
}
