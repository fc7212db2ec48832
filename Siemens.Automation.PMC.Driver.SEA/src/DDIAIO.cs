/*
 * Drives an Access I/O device over the SBD protocol using three tables indexed by register or
 * packet number. The static RegInfos table describes each register, RegPktInfos says which packet
 * writes or reads it and at which byte offset, and PktInfos gives each packet's message type,
 * length and whether a reply is expected. The constructor builds these tables and a per-device
 * Register list, and when the AEM database is in use it also loads nameable flags and custom
 * names. Poll turns pending set and get requests into packets and sends them with Receive as the
 * callback; Receive matches each reply by message type, copies bytes into registers and runs their
 * callbacks. A control parameter write takes two round trips: a setup read, then a set packet
 * built from the setup byte. The static DBRegAdd and DBRegCheck write the register table to the
 * database or compare it with the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Diagnostics;
using Siemens.Automation.PMC.Base;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using Siemens.Automation.PMC.Comm;


namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Device-specific DDI whose formatting and value overrides add the AIO data types and hand
    /// every other type to DDI.
    /// </summary>
    [Serializable] public class DDIAIO:DDI
    {
        /// <summary>
        /// Shared by every DDIAIO instance and by the static database helpers, indexed by RegEnum
        /// value and filled by InitStaticRegInfo.
        /// </summary>
        public static RegInfoList RegInfos;
        /// <summary>
        /// Indexed by RegEnum value; built on the first construction and reused afterwards, because
        /// InitRegPktInfo returns early once it exists.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        /// <summary>
        /// Indexed by PktEnum value; allocated once, with its entries reassigned to the same values
        /// on each construction.
        /// </summary>
        public static PktInfoList PktInfos;
        // General
        private enum DataTypes:ushort
        {
            /// <summary>
            /// These numbers are what RegisterInfo.Type holds and what the switch cases in Sprintf,
            /// SprintfdValue, dValue and Setd compare against, so renumbering them changes how
            /// registers are formatted and encoded.
            /// </summary>
            Char=0, UChar=1, Short=2, UShort=3, Int=4, UInt=5, String=6, UString=7, TDiscrete=8, TFilter=9, Float=10, Double=11, TBitField=12, TimeType=13, Other=14,
            // Specific to AIO
            TPhase_AIO=15, TGround_AIO, TTrip_AIO, TMSBFirst_AIO, TOutput1_AIO, TOutput2_AIO, TOutput3_AIO, TInput1_AIO, TInput2_AIO, TInput3_AIO, TInput4_AIO, TWatchdog_AIO, TPickup_AIO, TMotor_AIO
        };

        /// <summary>
        /// Fills slot R only when it is empty, so later calls to InitStaticRegInfo (from each
        /// constructor, DBRegAdd and DBRegCheck) keep the entries created by the first call.
        /// </summary>
        public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type, RegCategories Cat)
        {
            if (RegInfos[R]==null)
            {
                RegisterInfo Reg=new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R]=Reg;
            }
        }

        /// <summary>
        /// Builds this device's Register for slot R from the shared RegisterInfo and records R in
        /// RegID; InitRegInfo calls it for every slot, and its catch calls it again only for slots
        /// that are still null.
        /// </summary>
        public void InitReg(int R)
        {
            Register Reg=new Register(RegInfos[R], this);
            Regs[R]=Reg;
            Reg.RegID=R;
        }
        
        public enum RegEnum
        {
            /// <summary>
            /// Each value is a register ID. It indexes RegInfos, RegPktInfos and Regs, and it is
            /// the RegisterID that DBRegAdd writes and DBRegCheck compares, so inserting or
            /// reordering entries shifts the database mapping.
            /// </summary>
            OLTrip_AIO=0, CmdReset_AIO, Addr_AIO, Baud_AIO, Cmd1_AIO, Cmd2_AIO, Cmd3_AIO, Cmd4_AIO, Cmd5_AIO, Cmd6_AIO, Cmd7_AIO, Cmd8_AIO, SWRev_AIO, TimerActive_AIO, TimerTimeout_AIO, ControlCircuit_AIO, Model_AIO, NEMA1_AIO, NEMA2_AIO, FLCur1_AIO, FLCur2_AIO, Timer1_AIO, Timer2_AIO, ProcessCur_AIO, LossProtEnable_AIO, JamEnable_AIO, RestartEnable_AIO, UnbalEnable_AIO, AutoResetEnable_AIO, ServiceFactor_AIO, GFProtEnable_AIO, LastTrip_AIO, RunTime_AIO, Starts_AIO, Trips_AIO, Restart_AIO, Temperature_AIO, FlashGF_AIO, FlashExtTrip_AIO, FlashUnbal_AIO, FlashOL_AIO, FlashImpTrip_AIO, OnContactor3_AIO, OnGF_AIO, OnCPUFault_AIO, OnExtTrip_AIO, OnUnbal_AIO, OnOL_AIO, OnIncompleteSeq_AIO, OnImpTrip_AIO, OnContactor2_AIO, OnContactor1_AIO, OnAuto_AIO, OnOff_AIO, OnHand_AIO, OnReverse_AIO, OnForward_AIO, OnStop_AIO, NEMA_AIO, APhA_AIO, APhB_AIO, APhC_AIO, AGnd_AIO, AUnbal_AIO, Input1_AIO, Input2_AIO, Input3_AIO, Input4_AIO, InputButtons_AIO, Comm_AIO, CommF_AIO, 
            // Common registers
            Comm=Comm_AIO, CommF=CommF_AIO, 
            /// <summary>
            /// Comm and CommF are aliases of Comm_AIO (69) and CommF_AIO (70), so NumRegs is 71.
            /// </summary>
            NumRegs=CommF+1
        }
        
        public enum PktEnum
        {
            /// <summary>
            /// Packet indices into PktInfos and Pkts. Receive hardcodes 5 (SetControlParm_AIO), 12
            /// (ReqSetup_AIO) and 13 (ReqDetail_AIO), so this order must stay fixed.
            /// </summary>
            SetFLC1_AIO=0, SetFLC2_AIO, SetOLTrip_AIO, SetTimer1_AIO, SetTimer2_AIO, SetControlParm_AIO, SetProcessCur_AIO, SetAddress_AIO, SetBaud_AIO, SetPushButton_AIO, ReqCommVer_AIO, ReqStatus_AIO, ReqSetup_AIO, ReqDetail_AIO, 
            /// <summary>
            /// Fourteen packets, numbered 0 to 13.
            /// </summary>
            NumPkts
        }
        
        /// <summary>
        /// Builds the shared register descriptions for every RegEnum slot: display name, DDE name,
        /// size in bytes, data type and category. The method is static so the database helpers can
        /// use it without a device instance and without database-backed naming.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            int NumRegs=(int) RegEnum.NumRegs;
            try
            {
                // Allocated only once; later calls reuse the same list.
                if (RegInfos==null)
                    RegInfos=new RegInfoList(NumRegs);
                
                InitStaticReg("Overload Trip", "OLTrip", (int) RegEnum.OLTrip_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // With size 0, a setup reply copies no bytes into this register; reset is written
                // only as one bit of the shared control byte through CopyRegAIO.
                InitStaticReg("Reset", "CmdReset", (int) RegEnum.CmdReset_AIO, 0, (ushort) DataTypes.Other, RegCategories.REG_NA);
                InitStaticReg("Address", "Address", (int) RegEnum.Addr_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Baud Rate", "Baud", (int) RegEnum.Baud_AIO, 2, (ushort) DataTypes.UShort, RegCategories.REG_CONFIG);
                InitStaticReg("Command 1", "Cmd1", (int) RegEnum.Cmd1_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 2", "Cmd2", (int) RegEnum.Cmd2_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 3", "Cmd3", (int) RegEnum.Cmd3_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 4", "Cmd4", (int) RegEnum.Cmd4_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 5", "Cmd5", (int) RegEnum.Cmd5_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 6", "Cmd6", (int) RegEnum.Cmd6_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 7", "Cmd7", (int) RegEnum.Cmd7_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Command 8", "Cmd8", (int) RegEnum.Cmd8_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_COMMAND);
                InitStaticReg("Software Revision", "SWRev", (int) RegEnum.SWRev_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_CONFIG);
                InitStaticReg("Timer", "TimerActive", (int) RegEnum.TimerActive_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Timeout", "TimerTimeout", (int) RegEnum.TimerTimeout_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // TMSBFirst_AIO registers are two bytes that dValue and Sprintf read as big-endian
                // unsigned values; for example, bytes 1 and 44 read as 300.
                InitStaticReg("Control Circuit", "ControlCircuit", (int) RegEnum.ControlCircuit_AIO, 2, (ushort) DataTypes.TMSBFirst_AIO, RegCategories.REG_NA);
                InitStaticReg("Model", "Model", (int) RegEnum.Model_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("NEMA 1", "NEMA1", (int) RegEnum.NEMA1_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("NEMA 2", "NEMA2", (int) RegEnum.NEMA2_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Full Load Current 1", "FLCur1", (int) RegEnum.FLCur1_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Full Load Current 2", "FLCur2", (int) RegEnum.FLCur2_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Timer 1", "Timer1", (int) RegEnum.Timer1_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Timer 2", "Timer2", (int) RegEnum.Timer2_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Process Current", "ProcessCur", (int) RegEnum.ProcessCur_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Enable Loss Protection", "LossProtEnable", (int) RegEnum.LossProtEnable_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Enable Jam Protection", "JamEnable", (int) RegEnum.JamEnable_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Enable Restart", "RestartEnable", (int) RegEnum.RestartEnable_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Enable Unbalance Protection", "UnbalEnable", (int) RegEnum.UnbalEnable_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Enable Autoreset", "AutoResetEnable", (int) RegEnum.AutoResetEnable_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Service Factor", "ServiceFactor", (int) RegEnum.ServiceFactor_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Enable GF Protection", "GFProtEnable", (int) RegEnum.GFProtEnable_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // TTrip_AIO has no case in this class's overrides, so DDI formats it.
                InitStaticReg("Last Trip", "LastTrip", (int) RegEnum.LastTrip_AIO, 2, (ushort) DataTypes.TTrip_AIO, RegCategories.REG_NA);
                InitStaticReg("Motor Run Time", "RunTime", (int) RegEnum.RunTime_AIO, 2, (ushort) DataTypes.TMSBFirst_AIO, RegCategories.REG_NA);
                InitStaticReg("Motor Starts", "Starts", (int) RegEnum.Starts_AIO, 2, (ushort) DataTypes.TMSBFirst_AIO, RegCategories.REG_NA);
                InitStaticReg("Motor Trips", "Trips", (int) RegEnum.Trips_AIO, 2, (ushort) DataTypes.TMSBFirst_AIO, RegCategories.REG_NA);
                InitStaticReg("Time to Restart", "Restart", (int) RegEnum.Restart_AIO, 2, (ushort) DataTypes.TMSBFirst_AIO, RegCategories.REG_NA);
                InitStaticReg("Winding Temperature", "Temperature", (int) RegEnum.Temperature_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Ground Fault Flash", "FlashGF", (int) RegEnum.FlashGF_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("External Trip Flash", "FlashExtTrip", (int) RegEnum.FlashExtTrip_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Unbalance Flash", "FlashUnbal", (int) RegEnum.FlashUnbal_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Overload Flash", "FlashOL", (int) RegEnum.FlashOL_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Impending Trip Flash", "FlashImpTrip", (int) RegEnum.FlashImpTrip_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Contactor 3", "OnContactor3", (int) RegEnum.OnContactor3_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("OnGF", "Ground fault", (int) RegEnum.OnGF_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // TWatchdog_AIO: Sprintf shows On when bit 0x04 of the shared detail byte 12 is
                // set.
                InitStaticReg("CPU fault", "OnCPUFault", (int) RegEnum.OnCPUFault_AIO, 1, (ushort) DataTypes.TWatchdog_AIO, RegCategories.REG_NA);
                InitStaticReg("External Trip", "OnExtTrip", (int) RegEnum.OnExtTrip_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Unbalance", "OnUnbal", (int) RegEnum.OnUnbal_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Overload", "OnOL", (int) RegEnum.OnOL_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Incomplete Sequence", "OnIncompleteSeq", (int) RegEnum.OnIncompleteSeq_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Impending Trip", "OnImpTrip", (int) RegEnum.OnImpTrip_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Contactor 2", "OnContactor2", (int) RegEnum.OnContactor2_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                InitStaticReg("Contactor 1", "OnContactor1", (int) RegEnum.OnContactor1_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // Output registers are TDiscrete with a two-entry table mapping 1 to On and 0 to
                // Off; after a detail reply, Receive reduces their raw byte to 0 or 1 so that it
                // matches this table.
                InitStaticReg("Output 1", "OnAuto", (int) RegEnum.OnAuto_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    // These table assignments run on every call, even when InitStaticReg kept an
                    // existing entry, and replace the arrays with identical contents.
                    RegInfos[(short)RegEnum.OnAuto_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.OnAuto_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.OnAuto_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.OnAuto_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.OnAuto_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.OnAuto_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.OnAuto_AIO].StrValues[1]=0;
                InitStaticReg("Output 2", "OnOff", (int) RegEnum.OnOff_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.OnOff_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.OnOff_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.OnOff_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.OnOff_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.OnOff_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.OnOff_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.OnOff_AIO].StrValues[1]=0;
                InitStaticReg("Output 3", "OnHand", (int) RegEnum.OnHand_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.OnHand_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.OnHand_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.OnHand_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.OnHand_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.OnHand_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.OnHand_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.OnHand_AIO].StrValues[1]=0;
                InitStaticReg("Reverse", "OnReverse", (int) RegEnum.OnReverse_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_REALTIME);
                InitStaticReg("Forward", "OnForward", (int) RegEnum.OnForward_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_REALTIME);
                InitStaticReg("Stop", "OnStop", (int) RegEnum.OnStop_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_REALTIME);
                InitStaticReg("NEMA", "NEMA", (int) RegEnum.NEMA_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // Phase and ground currents are two-byte TPhase_AIO and TGround_AIO values; this
                // class does not override their formatting.
                InitStaticReg("Amps Phase A", "APhA", (int) RegEnum.APhA_AIO, 2, (ushort) DataTypes.TPhase_AIO, RegCategories.REG_NA);
                InitStaticReg("Amps Phase B", "APhB", (int) RegEnum.APhB_AIO, 2, (ushort) DataTypes.TPhase_AIO, RegCategories.REG_NA);
                InitStaticReg("Amps Phase C", "APhC", (int) RegEnum.APhC_AIO, 2, (ushort) DataTypes.TPhase_AIO, RegCategories.REG_NA);
                InitStaticReg("Amps Ground", "AGnd", (int) RegEnum.AGnd_AIO, 2, (ushort) DataTypes.TGround_AIO, RegCategories.REG_NA);
                InitStaticReg("Unbalance", "Unbal", (int) RegEnum.AUnbal_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // The four inputs share detail byte 24; Receive turns each into 0 or 1 from its
                // own bit before the On/Off table applies.
                InitStaticReg("Input 1", "Input1", (int) RegEnum.Input1_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.Input1_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.Input1_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.Input1_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.Input1_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.Input1_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.Input1_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.Input1_AIO].StrValues[1]=0;
                InitStaticReg("Input 2", "Input2", (int) RegEnum.Input2_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.Input2_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.Input2_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.Input2_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.Input2_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.Input2_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.Input2_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.Input2_AIO].StrValues[1]=0;
                InitStaticReg("Input 3", "Input3", (int) RegEnum.Input3_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.Input3_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.Input3_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.Input3_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.Input3_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.Input3_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.Input3_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.Input3_AIO].StrValues[1]=0;
                InitStaticReg("Input 4", "Input4", (int) RegEnum.Input4_AIO, 1, (ushort) DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.Input4_AIO].NumStrings=2;
                    RegInfos[(short)RegEnum.Input4_AIO].Strings=new string[2];
                    RegInfos[(short)RegEnum.Input4_AIO].StrValues=new int[2];
                    RegInfos[(short)RegEnum.Input4_AIO].Strings[0]="On";
                    RegInfos[(short)RegEnum.Input4_AIO].StrValues[0]=1;
                    RegInfos[(short)RegEnum.Input4_AIO].Strings[1]="Off";
                    RegInfos[(short)RegEnum.Input4_AIO].StrValues[1]=0;
                InitStaticReg("Buttons", "InputButtons", (int) RegEnum.InputButtons_AIO, 1, (ushort) DataTypes.UChar, RegCategories.REG_NA);
                // Both communication status registers also get BitMasks of 0xFF. RegPktInfos gives
                // them no packet, so Poll never requests them and Receive never fills them from a
                // reply.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.Comm].NumStrings = 2;
                    RegInfos[(short)RegEnum.Comm].Strings = new string[2];
                    RegInfos[(short)RegEnum.Comm].StrValues = new int[2];
                    RegInfos[(short)RegEnum.Comm].BitMasks = new ushort[2];
                    RegInfos[(short)RegEnum.Comm].Strings[0] = "Ok";
                    RegInfos[(short)RegEnum.Comm].StrValues[0] = 1;
                    RegInfos[(short)RegEnum.Comm].BitMasks[0] = 0xFF;
                    RegInfos[(short)RegEnum.Comm].Strings[1] = "FAIL";
                    RegInfos[(short)RegEnum.Comm].StrValues[1] = 0;
                    RegInfos[(short)RegEnum.Comm].BitMasks[1] = 0xFF;
                // CommF uses type TFilter rather than TDiscrete, with the same Ok/FAIL table.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
                    RegInfos[(short)RegEnum.CommF].NumStrings = 2;
                    RegInfos[(short)RegEnum.CommF].Strings = new string[2];
                    RegInfos[(short)RegEnum.CommF].StrValues = new int[2];
                    RegInfos[(short)RegEnum.CommF].BitMasks = new ushort[2];
                    RegInfos[(short)RegEnum.CommF].Strings[0] = "Ok";
                    RegInfos[(short)RegEnum.CommF].StrValues[0] = 1;
                    RegInfos[(short)RegEnum.CommF].BitMasks[0] = 0xFF;
                    RegInfos[(short)RegEnum.CommF].Strings[1] = "FAIL";
                    RegInfos[(short)RegEnum.CommF].StrValues[1] = 0;
                    RegInfos[(short)RegEnum.CommF].BitMasks[1] = 0xFF;
            }
            catch (Exception ex)
            {
                // This static method cannot call the instance LogWriteEntry, so it writes straight
                // to the Application event log. An exception here skips the remaining entries, and
                // the check below then reports the first empty slot.
                EventLog Log = new EventLog("Application");
                Log.Source = "Access Energy Manager DDI";
                Log.WriteEntry("Error in InitStaticRegInfo. " + ex.Message, EventLogEntryType.Error);
                Log.Dispose();
            }

            // Reports only the first empty slot and then stops.
            for (int R=0; R<NumRegs; R++)
                if (RegInfos[R]==null)
                {
                    EventLog Log=new EventLog("Application");
                    Log.Source="Access Energy Manager DDI";
                    Log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: "+R, EventLogEntryType.Error);
                    Log.Dispose();
                    return;
                }
        }
        
        /// <summary>
        /// Creates this device's Register objects. When the AEM database is in use, it also marks
        /// nameable registers and applies stored custom names, scales and offsets. The custom step
        /// needs Regs filled first, because it replaces Regs[RegID].Info.
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                InitStaticRegInfo();
                
                // Init nameable/custom named registers
                DAL.Registers RegistersDAL=null;
                ClientSecPerms objClientSecPerms=null;
                // Nameable is set on the shared RegisterInfo, so it applies to every DDIAIO
                // instance, not just this device.
                if (UseAEM_DB==true)
                {
                    objClientSecPerms = new ClientSecPerms();
                    RegistersDAL = new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
                    SqlDataReader RR=RegistersDAL.GetNameableRegisterList(objClientSecPerms,DevID);
                    try
                    {
                    while (RR.Read())
                    {
                        // Column 0 is used directly as the RegEnum index.
                        int RegID=RR.GetInt32(0);
                        RegInfos[RegID].Nameable=true;
                    }
                    }
                    finally
                    {
                        // Closed in finally, so the reader is released even when reading a row
                        // throws.
                        RR.Close();
                    }
                }

                // Every slot gets a Register before custom naming runs, since that step looks up
                // Regs[RegID].
                for (int i=0; i<NumRegs; i++)
                    InitReg(i);

                if (UseAEM_DB==true)
                {
                    // Init custom naming and scaling
                    SqlDataReader R=RegistersDAL.GetCustomRegisterList(objClientSecPerms,DevID);
                    // Reuses RegistersDAL and objClientSecPerms from the first block; both are
                    // assigned whenever UseAEM_DB is true.
                    try
                    {
                    while (R.Read())
                    {
                        int RegID=R.GetInt32(0);
                        string Name=R.GetString(1);
                        float Scale=R.GetFloat(2);
                        float Offset=R.GetFloat(3);
                        
                        // Copies the shared RegisterInfo before renaming, so the custom name
                        // applies only to this device's register, the same way SetCustomNaming
                        // does it.
                        RegisterInfo Ri=new RegisterInfo(RegInfos[RegID]);
                        Ri.Name=Name;
                        Regs[RegID].Info=Ri;
                        Regs[RegID].Scale=Scale;
                        Regs[RegID].Offset=Offset;
                    }
                    }
                    finally
                    {
                        R.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // After any failure, each slot the loop above did not reach still gets a default
                // Register, so Poll and Receive can index every slot.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. "+ex.Message, EventLogEntryType.Error);
                for (int i=0; i<NumRegs; i++)
                    if (Regs[i]==null)
                        InitReg(i);
            }
        }
        
        /// <summary>
        /// Maps each register to the packet that writes it with its byte offset, and to the packet
        /// whose reply carries it with its reply offset; -1 means none. The table is static and
        /// built once.
        /// </summary>
        private void InitRegPktInfo()
        {
            try
            {
                // Later device instances reuse the existing table.
                if (RegPktInfos!=null)
                    return;
                // Sized by this instance's NumRegs, which the constructor sets before calling this
                // method.
                RegPktInfos=new RegPktInfoList(NumRegs);

                // SetPkt, SetOffset, GetPkt, GetOffset 
                RegPktInfos[(short)RegEnum.FLCur1_AIO]=new RegPktInfo((short) PktEnum.SetFLC1_AIO, 0, (short) PktEnum.ReqSetup_AIO, 5);
                RegPktInfos[(short)RegEnum.FLCur2_AIO]=new RegPktInfo((short) PktEnum.SetFLC2_AIO, 0, (short) PktEnum.ReqSetup_AIO, 6);
                RegPktInfos[(short)RegEnum.OLTrip_AIO]=new RegPktInfo((short) PktEnum.SetOLTrip_AIO, 0, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Timer1_AIO]=new RegPktInfo((short) PktEnum.SetTimer1_AIO, 0, (short) PktEnum.ReqSetup_AIO, 7);
                RegPktInfos[(short)RegEnum.Timer2_AIO]=new RegPktInfo((short) PktEnum.SetTimer2_AIO, 0, (short) PktEnum.ReqSetup_AIO, 8);
                // Set offset -1 marks a register that is not byte-copied: CmdReset and Cmd1 to
                // Cmd8 belong to the two packets that Poll builds through their own cases.
                RegPktInfos[(short)RegEnum.CmdReset_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, -1, (short) PktEnum.ReqSetup_AIO, 10);
                // The enable flags and the service factor all share setup byte 10 and one set
                // packet; CopyRegAIO in Receive gives each of them its own bit.
                RegPktInfos[(short)RegEnum.LossProtEnable_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.JamEnable_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.RestartEnable_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.UnbalEnable_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.AutoResetEnable_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.ServiceFactor_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.GFProtEnable_AIO]=new RegPktInfo((short) PktEnum.SetControlParm_AIO, 0, (short) PktEnum.ReqSetup_AIO, 10);
                RegPktInfos[(short)RegEnum.ProcessCur_AIO]=new RegPktInfo((short) PktEnum.SetProcessCur_AIO, 0, (short) PktEnum.ReqSetup_AIO, 9);
                // Address has no reply offset; Receive fills it from the reply's DevT field
                // instead.
                RegPktInfos[(short)RegEnum.Addr_AIO]=new RegPktInfo((short) PktEnum.SetAddress_AIO, 0, (short) PktEnum.ReqSetup_AIO, -1);
                // Baud has no get packet, so it is never read back from the device.
                RegPktInfos[(short)RegEnum.Baud_AIO]=new RegPktInfo((short) PktEnum.SetBaud_AIO, 0, -1, -1);
                RegPktInfos[(short)RegEnum.Cmd1_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd2_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd3_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd4_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd5_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd6_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd7_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                RegPktInfos[(short)RegEnum.Cmd8_AIO]=new RegPktInfo((short) PktEnum.SetPushButton_AIO, -1, (short) PktEnum.ReqSetup_AIO, 1);
                // Read-only registers have set packet -1, which Poll's range check skips.
                RegPktInfos[(short)RegEnum.SWRev_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqCommVer_AIO, 1);
                RegPktInfos[(short)RegEnum.InputButtons_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqStatus_AIO, 1);
                RegPktInfos[(short)RegEnum.TimerActive_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqStatus_AIO, 2);
                RegPktInfos[(short)RegEnum.TimerTimeout_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqStatus_AIO, 3);
                RegPktInfos[(short)RegEnum.ControlCircuit_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqSetup_AIO, 0);
                RegPktInfos[(short)RegEnum.Model_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqSetup_AIO, 2);
                RegPktInfos[(short)RegEnum.NEMA1_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqSetup_AIO, 3);
                RegPktInfos[(short)RegEnum.NEMA2_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqSetup_AIO, 4);

                // The two-byte detail fields sit at even offsets 0 to 8, matching Size 2 in
                // RegInfos.
                RegPktInfos[(short)RegEnum.LastTrip_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 0);
                RegPktInfos[(short)RegEnum.RunTime_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 2);
                RegPktInfos[(short)RegEnum.Starts_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 4);
                RegPktInfos[(short)RegEnum.Trips_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 6);
                RegPktInfos[(short)RegEnum.Restart_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 8);
                RegPktInfos[(short)RegEnum.Temperature_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 10);
                // Several registers share one detail byte (11, 12, 13 and 24), and each receives
                // the whole byte; after a reply, Receive reduces only OnAuto, OnOff, OnHand and
                // Input1 to Input4 to single bits.
                RegPktInfos[(short)RegEnum.FlashGF_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 11);
                RegPktInfos[(short)RegEnum.FlashExtTrip_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 11);
                RegPktInfos[(short)RegEnum.FlashUnbal_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 11);
                RegPktInfos[(short)RegEnum.FlashOL_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 11);
                RegPktInfos[(short)RegEnum.FlashImpTrip_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 11);
                RegPktInfos[(short)RegEnum.OnContactor3_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnGF_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnCPUFault_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnExtTrip_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnUnbal_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnOL_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnIncompleteSeq_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnImpTrip_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 12);
                RegPktInfos[(short)RegEnum.OnContactor2_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13);
                RegPktInfos[(short)RegEnum.OnContactor1_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13);
                RegPktInfos[(short)RegEnum.OnAuto_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13);
                RegPktInfos[(short)RegEnum.OnOff_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13);
                RegPktInfos[(short)RegEnum.OnHand_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13);
                RegPktInfos[(short)RegEnum.OnReverse_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13);
                RegPktInfos[(short)RegEnum.OnForward_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13); 
                RegPktInfos[(short)RegEnum.OnStop_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 13); 
                RegPktInfos[(short)RegEnum.NEMA_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 14);
                // Phase currents sit at offsets 15, 17 and 19 and ground current at 21, each two
                // bytes wide.
                RegPktInfos[(short)RegEnum.APhA_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 15);
                RegPktInfos[(short)RegEnum.APhB_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 17);
                RegPktInfos[(short)RegEnum.APhC_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 19);
                RegPktInfos[(short)RegEnum.AGnd_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 21);
                RegPktInfos[(short)RegEnum.AUnbal_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 23);
                RegPktInfos[(short)RegEnum.Input1_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 24); 
                RegPktInfos[(short)RegEnum.Input2_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 24);  
                RegPktInfos[(short)RegEnum.Input3_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 24);  
                RegPktInfos[(short)RegEnum.Input4_AIO]=new RegPktInfo(-1, 0, (short) PktEnum.ReqDetail_AIO, 24);  

                // Packet -1 on both sides keeps these two registers out of the loops in Poll and
                // Receive.
                RegPktInfos[(short)RegEnum.Comm_AIO] = new RegPktInfo((short)-1, 0, (short)-1, 0);
                RegPktInfos[(short)RegEnum.CommF_AIO] = new RegPktInfo((short)-1, 0, (short)-1, 0);

                // Logs only the first unmapped register. Because RegPktInfos is already assigned
                // at this point, later constructions skip the whole method even if this check
                // failed.
                for (int R=0; R<NumRegs; R++)
                    if (RegPktInfos[R]==null) 
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: "+R, EventLogEntryType.Error);
                        return;
                    }
            }
            catch (Exception ex) 
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. "+ex.Message, EventLogEntryType.Error);
            }
        }
        
        /// <summary>
        /// Fills the shared packet descriptions (message type, payload length, reply expected) and
        /// creates a fresh Packet state object per index; Poll and Receive coordinate through that
        /// object's Send flag.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                // PktInfos is shared and allocated once; Pkts is allocated only when it is still
                // null.
                if (PktInfos==null)
                    PktInfos=new PktInfoList(NumPkts);
                if (Pkts==null)
                    Pkts=new PacketList(NumPkts);

                // MsgT, Len, Response
                PktInfos[(short) PktEnum.SetFLC1_AIO]=new PktInfo(65, 1, false);
                // Set packets expect no reply, so Poll clears their Send flag as soon as it sends
                // them.
                PktInfos[(short) PktEnum.SetFLC2_AIO]=new PktInfo(66, 1, false);
                PktInfos[(short) PktEnum.SetOLTrip_AIO]=new PktInfo(67, 1, false);
                PktInfos[(short) PktEnum.SetTimer1_AIO]=new PktInfo(68, 1, false);
                PktInfos[(short) PktEnum.SetTimer2_AIO]=new PktInfo(69, 1, false);
                PktInfos[(short) PktEnum.SetControlParm_AIO]=new PktInfo(70, 1, false);
                PktInfos[(short) PktEnum.SetProcessCur_AIO]=new PktInfo(71, 1, false);
                PktInfos[(short) PktEnum.SetAddress_AIO]=new PktInfo(73, 1, false);
                PktInfos[(short) PktEnum.SetBaud_AIO]=new PktInfo(161, 2, false);
                // Three-byte payload: the address, then the command bit flags twice, as Poll fills
                // them.
                PktInfos[(short) PktEnum.SetPushButton_AIO]=new PktInfo(81, 3, false);
                // Request packets have length 0 and expect a reply; Receive identifies each reply
                // by searching this table for its MsgT.
                PktInfos[(short) PktEnum.ReqCommVer_AIO]=new PktInfo(255, 0, true);
                PktInfos[(short) PktEnum.ReqStatus_AIO]=new PktInfo(1, 0, true);
                PktInfos[(short) PktEnum.ReqSetup_AIO]=new PktInfo(2, 0, true);
                PktInfos[(short) PktEnum.ReqDetail_AIO]=new PktInfo(3, 0, true);

                // A Packet is created for each index up to the first missing info, where the loop
                // logs and stops.
                for (int P=0; P<NumPkts; P++)
                {
                    Pkts[P]=new Packet();
                    if (PktInfos[P]==null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: "+P, EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch(Exception ex)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. "+ex.Message, EventLogEntryType.Error);
            }
        }
        
        /// <summary>
        /// NumRegs and NumPkts must be set before the Init methods run, since those methods size
        /// and loop over the lists with them, and Regs must exist before InitRegInfo fills it.
        /// </summary>
        public DDIAIO(Siemens.Automation.PMC.Comm.Port Por, int A, string N, int DevID, bool UseDB):base(Por,A,N,DeviceTypes.ACCESS_IO_MGR,DevID,UseDB)
        {  
            TypeName="Access I/O";
            // This SBD protocol object sends every packet that Poll and Receive build.
            S=new SBDProtocol(Por);
            NumRegs=(int) RegEnum.NumRegs;
            NumPkts=(int) PktEnum.NumPkts;
            Regs=new RegisterList(NumRegs);

            InitRegInfo();
            InitRegPktInfo();
            InitPktInfo();
            // Both SendPacket calls pass this callback, so all replies are handled in Receive.
            LCB=new LLICallback(Receive);  
        }
        
        /// <summary>
        /// Formats raw register bytes for display: big-endian two-byte values as a decimal number,
        /// the watchdog type as On or Off, and all other types through DDI.
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
            switch (R.Info.Type)
            {
                case((ushort) DataTypes.TMSBFirst_AIO):
                    // For example, bytes 1 and 44 give 1*256+44 = 300; the result is unsigned,
                    // from 0 to 65535.
                    Buf=String.Format("{0}", ((int) R.Value[0])*256+((int) R.Value[1]));
                    break;
                case((ushort) DataTypes.TWatchdog_AIO):
                    // Only bit 0x04 matters, so a raw byte of 0x06 shows On and 0x03 shows Off.
                    if ((R.Value[0] & 0x04)!=0)
                        Buf="On";
                    else
                        Buf="Off";
                    break;
                default:
                    base.Sprintf(R, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Formats a value that has already been computed; for TMSBFirst_AIO it converts the value
        /// to a 16-bit signed integer, so 300.7 prints as 300.
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            ushort Type=R.Info.Type;
            switch (Type)
            {
                case((ushort) DataTypes.TMSBFirst_AIO):
                    Buf=String.Format("{0}", (short) V);
                    break;
                default:
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }

        /// <summary>
        /// Uses the same big-endian combination as Sprintf and returns it as a double; this method
        /// applies no Scale or Offset itself.
        /// </summary>
        public override double dValue(Register R)
        {
            switch (R.Info.Type)
            {
                case((ushort) DataTypes.TMSBFirst_AIO):
                    return ((int) R.Value[0])*256+((int) R.Value[1]);
                default:
                    return base.dValue(R);
            }
        }

        /// <summary>
        /// Encodes a numeric value into the register's outgoing bytes through R.Set. The 8-byte
        /// buffer starts zeroed, so any bytes a type does not write stay zero.
        /// </summary>
        public override void Setd(Register R, double V)
        {
            byte[] Value=new byte[8];
            switch (R.Info.Type)
            {
                // The three output types write eight zero bytes whatever V is.
                case((ushort) DataTypes.TOutput1_AIO):
                case((ushort) DataTypes.TOutput2_AIO):
                case((ushort) DataTypes.TOutput3_AIO):
                    R.Set(Value);
                    break;
                case((ushort) DataTypes.TMSBFirst_AIO):
                    // The value is split big-endian, for example 300 gives bytes 1 and 44, and -1
                    // gives bytes 255 and 255.
                    Value[0]=(byte) ((short) V>>8);
                    Value[1]=(byte) ((short) V%256);
                    R.Set(Value);
                    break;
                default:
                    base.Setd(R, V);
                    break;
            }
        }

        /// <summary>
        /// Applies a new name, scale and offset to this device's register only, by cloning the
        /// shared info. When the AEM database is used, it also stores them there, where InitRegInfo
        /// reads them on the next construction. Scale and offset are narrowed to float.
        /// </summary>
        public override void SetCustomNaming (ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
        {
            RegisterInfo Ri=new RegisterInfo(RegInfos[RegID]);
            Ri.Name=Name;
            Regs[RegID].Info=Ri;
            Regs[RegID].Scale=(float) Scale;
            Regs[RegID].Offset=(float) Offset;
            if (UseAEM_DB==true)
            {
                DAL.Registers RegistersDAL=new Siemens.Automation.PMC.Driver.SEA.DAL.Registers();
                RegistersDAL.SetCustomRegister(objClientSecPerms,DevID, RegID, Name, (float)Scale, (float) Offset);
            }
        }
                
        /// <summary>
        /// Works in two passes. The first turns register requests into packet Send flags, so
        /// several registers sharing one packet cause a single send. The second builds and sends
        /// every flagged packet. Packets that expect a reply keep Send set until Receive clears it,
        /// so they are sent again on each poll until they are answered.
        /// </summary>
        public override void Poll()
        {
            this.LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                for (int R=0; R<NumRegs; R++)
                {
                    // Set packet -1 fails this range check, which keeps read-only registers out.
                    if (Regs[R].SetRequest && RegPktInfos[R].SetPkt>=0 && RegPktInfos[R].SetPkt<NumPkts)
                        Pkts[RegPktInfos[R].SetPkt].Send=true;
                    // A ContinGet above 0 flags the get packet on every poll, even without a
                    // one-shot GetRequest.
                    if (Regs[R].GetRequest || Regs[R].ContinGet>0)
                        if (RegPktInfos[R].GetPkt>=0 && RegPktInfos[R].GetPkt<NumPkts)
                            Pkts[RegPktInfos[R].GetPkt].Send=true;
                }
                
                for (int Pt=0; Pt<NumPkts; Pt++)
                {
                    if (Pkts[Pt].Send)
                    {
                        SBDPacket Pkt=new SBDPacket();
                        Pkt.Data=new byte[255];
                        Pkt.MsgT=PktInfos[Pt].MsgT;
                        Pkt.Len=PktInfos[Pt].Len;
                        // The device address is narrowed to one byte.
                        Pkt.Addr=(byte) this.Address;
                        Pkt.Response=PktInfos[Pt].Response;
                        Pkt.Name = this.Name;
                        Pkt.DeviceType = DeviceTypes.ACCESS_IO_MGR;

                        switch (Pt)
                        {
                            // The control parameters share one byte, so the setup is read first;
                            // the set packet is built when the setup response arrives.
                            case ((int) PktEnum.SetControlParm_AIO):
                                // Goes out as a setup request: MsgT 2, length 0, reply expected.
                                // Pkts[5].Send and the control registers' SetRequest flags stay
                                // set until Receive handles the setup reply and sends the real set
                                // packet.
                                Pkt.MsgT = PktInfos[(int)PktEnum.ReqSetup_AIO].MsgT;
                                Pkt.Len = PktInfos[(int)PktEnum.ReqSetup_AIO].Len;
                                Pkt.Response = PktInfos[(int)PktEnum.ReqSetup_AIO].Response;
                                break;
                            // The push button packet carries the pending command registers as bit flags.
                            case ((int) PktEnum.SetPushButton_AIO):
                                // No reply is expected, so the flag is cleared right away.
                                Pkts[Pt].Send = false;
                                // Byte 0 is the device address; bytes 1 and 2 both carry one bit
                                // per pending command, from Cmd1 as 0x01 up to Cmd8 as 0x80. For
                                // example, pending Cmd2 and Cmd5 give 0x12 in both bytes.
                                Pkt.Data[0] = (byte)Address;
                                Pkt.Data[1] = 0;
                                Pkt.Data[2] = 0;
                                if (Regs[(int)RegEnum.Cmd1_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd1_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x01;
                                    Pkt.Data[2] |= 0x01;
                                }
                                if (Regs[(int)RegEnum.Cmd2_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd2_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x02;
                                    Pkt.Data[2] |= 0x02;
                                }
                                if (Regs[(int)RegEnum.Cmd3_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd3_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x04;
                                    Pkt.Data[2] |= 0x04;
                                }
                                if (Regs[(int)RegEnum.Cmd4_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd4_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x08;
                                    Pkt.Data[2] |= 0x08;
                                }
                                if (Regs[(int)RegEnum.Cmd5_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd5_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x10;
                                    Pkt.Data[2] |= 0x10;
                                }
                                if (Regs[(int)RegEnum.Cmd6_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd6_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x20;
                                    Pkt.Data[2] |= 0x20;
                                }
                                if (Regs[(int)RegEnum.Cmd7_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd7_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x40;
                                    Pkt.Data[2] |= 0x40;
                                }
                                if (Regs[(int)RegEnum.Cmd8_AIO].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd8_AIO].SetRequest=false;
                                    Pkt.Data[1] |= 0x80;
                                    Pkt.Data[2] |= 0x80;
                                }
                                break;
                            default:
                                if (Pkt.Response==false)  // We don't wait for a response, so we have to free this here
                                    Pkts[Pt].Send=false;
                                // Copies each register's OutValue into the packet at its
                                // SetOffset, Size bytes long, and clears its request. For request
                                // packets no register has a matching SetPkt, so nothing is copied,
                                // and the registers with set offset -1 all belong to the two
                                // packets handled above.
                                for (int R=0; R<NumRegs; R++)
                                    if (RegPktInfos[R].SetPkt==Pt)
                                    {
                                        memcpy(ref Pkt.Data, RegPktInfos[R].SetOffset, Regs[R].OutValue, RegInfos[R].Size);
                                        Regs[R].SetRequest=false;
                                    }
                                break;
                        }
                        ((SBDProtocol) S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    }
                }
            }
            catch(Exception ex)
            {
                // The poll ends here with the error logged at DEBUG level; packets not yet reached
                // keep their Send flags for the next poll.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll "+ex.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Merges one pending control register into the setup byte. Mask has a single zero bit,
        /// which is cleared first and set again when OutValue[0] is nonzero; for Mask 0xFB and D
        /// 0x01, a value of 1 gives 0x05 and a value of 0 gives 0x01. Without a pending request, D
        /// is returned unchanged, so the device keeps its current bit.
        /// </summary>
        private static byte CopyRegAIO(Register R, byte D, byte Mask)
        {
            if (R.SetRequest)
            {
                D&=Mask;
                if (R.OutValue[0]!=0) D|=(byte) (Mask ^ 0xFF);  // This gives complement (in this case, I assume that 00 = 0 and FF = 1.)
                R.SetRequest=false;
            }
            return (D);
        }

        /// <summary>
        /// Handles every reply to SendPacket. After DDI's own handling, it finds the packet index
        /// by message type, copies the mapped bytes into each register and sends any deferred
        /// control parameter set. It then reduces status bytes to bits, clears the packet's Send
        /// flag and runs callbacks.
        /// </summary>
        public override void Receive(RawPacket Pkt, uint Err, Object P1, Object P2, byte[] Frm)
        {
            LogWriteEntry(LogLevel.VERBOSE, "DDI4300: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, EventLogEntryType.Information);
            int R, Pt = 1;
            base.Receive(Pkt, Err, P1, P2, Frm);
            if (Failed) return;  // No point to try to interpret a bogus packet.
            
            bool Found=false;
            // The loop increments Pt once more after the match, hence the decrement below; for
            // example, MsgT 3 matches index 13, the loop ends at 14 and Pt becomes 13. The first
            // match wins, so the reply to SetControlParm's setup request, which uses MsgT 2, lands
            // at index 12.
            for (Pt=0; !Found && Pt < NumPkts; Pt++)
            {
                if (PktInfos[Pt].MsgT==Pkt.MsgT) Found=true;
            }
            if (Found) Pt--; else 
            { 
                // An unknown message type is marked failed and changes no register.
                Failed=true; 
                return; 
            }

            switch(Pt)
            {
                // Index 12 is ReqSetup_AIO. While a control parameter set is pending in Pkts[5]
                // (SetControlParm_AIO), values are still copied but not marked set, and GetRequest
                // stays set.
                case 12:  // Setup response.
                    for (R=0; R<NumRegs; R++)
                        if (RegPktInfos[R].GetPkt==Pt)
                        {
                            // ~0 is -1, the no-offset marker; among the setup registers only
                            // Address carries it.
                            if (RegPktInfos[R].GetOffset!=~0)
                            {
                                Regs[R].Valuememcpy(Pkt.Data, (int) RegPktInfos[R].GetOffset, (int) Regs[R].Info.Size);
                                if (Pkts[5].Send==false)
                                    Regs[R].ValueSet=true;
                            }
                            else if (R==(int) RegEnum.Addr_AIO)
                            {
                                Regs[R].Value[0]=Pkt.DevT; // Copy Pkt.DevT into this register
                                Regs[R].ValueSet=true;
                            }

                            if (Pkts[5].Send==false)
                                Regs[R].GetRequest=false;          // A control parameter set is pending... Wait for that.
                        }
                    
                    if (Pkts[5].Send)  // Setup read for the pending control parameter set, send it now.
                    {
                        Pkts[5].Send=false;
                        SBDPacket Pkt2=new SBDPacket();
                        Pkt2.Data=new byte[255];
                        Pkt2.MsgT=PktInfos[5].MsgT;
                        Pkt2.Len=PktInfos[5].Len;
                        Pkt2.Addr=(byte)this.Address;
                        Pkt2.Response=PktInfos[5].Response;
                        Pkt2.Name = this.Name;
                        // Starts from the device's current control byte at setup offset 10, so
                        // bits without a pending request keep their current value.
                        Pkt2.Data[0]=Pkt.Data[10];
                        // Bit order in the control byte: CmdReset 0x01, LossProt 0x02, Jam 0x04,
                        // Restart 0x08, Unbal 0x10, AutoReset 0x20, ServiceFactor 0x40, GFProt
                        // 0x80.
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.CmdReset_AIO], Pkt2.Data[0], 0xFE);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.LossProtEnable_AIO], Pkt2.Data[0], 0xFD);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.JamEnable_AIO], Pkt2.Data[0], 0xFB);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.RestartEnable_AIO], Pkt2.Data[0], 0xF7);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.UnbalEnable_AIO], Pkt2.Data[0], 0xEF);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.AutoResetEnable_AIO], Pkt2.Data[0], 0xDF);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.ServiceFactor_AIO], Pkt2.Data[0], 0xBF);
                        Pkt2.Data[0]=CopyRegAIO(Regs[(int)RegEnum.GFProtEnable_AIO], Pkt2.Data[0], 0x7F);
                        ((SBDProtocol) S).SendPacket(Pkt2, LCB, this, Pkt2, TypeName);
                        // Returning here skips clearing Pkts[12].Send and skips the callbacks, so
                        // the setup request goes out again on the next poll; that reply, with no
                        // set pending, marks the values set and runs the callbacks.
                        return;
                    }
                    break;
                default:
                    // For each register mapped to this packet: copy Size bytes from GetOffset,
                    // mark the value set and clear its GetRequest.
                    for (R=0; R<NumRegs; R++)
                        if (RegPktInfos[R].GetPkt==Pt)
                        {
                            if (RegPktInfos[R].GetOffset!=~0)
                            {
                                Regs[R].Valuememcpy(Pkt.Data, (int) RegPktInfos[R].GetOffset, (int) Regs[R].Info.Size);
                                Regs[R].ValueSet=true;
                            }
                            Regs[R].GetRequest=false;
                        }
                    break;
            }

            if (Pt==13)  // Mask off 8 bit status registers other than LSB
            {
                // OnAuto, OnOff and OnHand take bits 0x04, 0x08 and 0x10 of detail byte 13; the
                // other registers on byte 13 keep the raw byte.
                if ((Regs[(int)RegEnum.OnAuto_AIO].Value[0] & 0x04)!=0) Regs[(int)RegEnum.OnAuto_AIO].Value[0]=1; else Regs[(int)RegEnum.OnAuto_AIO].Value[0]=0;
                if ((Regs[(int)RegEnum.OnOff_AIO].Value[0] & 0x08)!=0) Regs[(int)RegEnum.OnOff_AIO].Value[0]=1; else Regs[(int)RegEnum.OnOff_AIO].Value[0]=0;
                if ((Regs[(int)RegEnum.OnHand_AIO].Value[0] & 0x10)!=0) Regs[(int)RegEnum.OnHand_AIO].Value[0]=1; else Regs[(int)RegEnum.OnHand_AIO].Value[0]=0;
                // The inputs read byte 24 in reverse bit order, Input1 at 0x20 down to Input4 at
                // 0x04; for example, 0x28 sets Input1 and Input3 to 1 and Input2 and Input4 to 0.
                if ((Regs[(int)RegEnum.Input1_AIO].Value[0] & 0x20)!=0) Regs[(int)RegEnum.Input1_AIO].Value[0]=1; else Regs[(int)RegEnum.Input1_AIO].Value[0]=0;
                if ((Regs[(int)RegEnum.Input2_AIO].Value[0] & 0x10)!=0) Regs[(int)RegEnum.Input2_AIO].Value[0]=1; else Regs[(int)RegEnum.Input2_AIO].Value[0]=0;
                if ((Regs[(int)RegEnum.Input3_AIO].Value[0] & 0x08)!=0) Regs[(int)RegEnum.Input3_AIO].Value[0]=1; else Regs[(int)RegEnum.Input3_AIO].Value[0]=0;
                if ((Regs[(int)RegEnum.Input4_AIO].Value[0] & 0x04)!=0) Regs[(int)RegEnum.Input4_AIO].Value[0]=1; else Regs[(int)RegEnum.Input4_AIO].Value[0]=0;
            }
            
            Pkts[Pt].Send=false;  // We have received the packet.
            // Callbacks run only after every register of the packet has been updated, including
            // the bit reduction above.
            for (R=0; R<NumRegs; R++)
                if (RegPktInfos[R].GetPkt==Pt) Regs[R].DoCallBacks();
        }

        /// <summary>
        /// Writes this device type's lookup rows and register table into the AEM database and
        /// returns a status string rather than throwing. Each lookup insert has its own empty
        /// catch, so a row that already exists, or any other insert error, does not stop the rest;
        /// the register rows are deleted and reinserted on every call.
        /// </summary>
        public static string DBRegAdd()
        {
            try
            {
                SqlConnection DB=GetAEM_DB_Static();
                if (DB == null)
                { 
                    return("Error opening database"); 
                }

                int DevType=(int) DeviceTypes.ACCESS_IO_MGR;
                InitStaticRegInfo(); // Don't run regular InitRegInfo, it will mess up connection to AEM DB, so do manually

                DB.Open();
                SqlCommand Command;
                try
                {
                    Command=new SqlCommand();
                    Command.Connection=DB;
                    try
                    {
                        Command.CommandText="INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        Command.ExecuteNonQuery();
                    }
                    catch {};

                    try
                    {
                        Command.CommandText="INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        Command.ExecuteNonQuery();
                    }
                    catch {};
                    try
                    {
                        Command.CommandText="INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        Command.ExecuteNonQuery();
                    }
                    catch {};

                    try
                    {
                        Command.CommandText="INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        Command.ExecuteNonQuery();
                    }
                    catch {};
                    try
                    {
                        Command.CommandText="INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        Command.ExecuteNonQuery();
                    }
                    catch {};
                    try
                    {
                        Command.CommandText="INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        Command.ExecuteNonQuery();
                    }
                    catch {};
                    try
                    {
                        Command.CommandText="INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        Command.ExecuteNonQuery();
                    }
                    catch {};


                    try
                    {
                        Command.CommandText="INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (" + DevType.ToString() + ", 'ACCESS I/O', 1152921504606847487);";
                        Command.ExecuteNonQuery();
                    }
                    catch {};

                    try
                    {
                        Command.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (" + DevType.ToString() + ", 1);";
                        Command.ExecuteNonQuery();
                    }
                    catch { };
                    try
                    {
                        Command.CommandText="INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES ("+DevType.ToString()+", 2);";
                        Command.ExecuteNonQuery();
                    }
                    catch {};

                    // Deleting first keeps a rerun from duplicating rows and drops rows for
                    // register IDs that no longer exist.
                    Command.CommandText="DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevType.ToString() + ";";
                    Command.ExecuteNonQuery();

                    for (int R2=0; R2<(int) RegEnum.NumRegs; R2++)
                    {
                        // Name and DDE name go in as parameters, with null becoming an empty
                        // string. The category is converted with DevMgr.RegCat2AEMCat, and
                        // DataTypeID is always written as 8, which DBRegCheck expects.
                        Command.CommandText = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" + DevType.ToString() + ", " + R2.ToString() +
                                                            ", @Name, " + ((int)DevMgr.RegCat2AEMCat((int)RegInfos[R2].Category)).ToString() + ", @DDEName, " + 8 + 
                                                            ", " +((int)RegInfos[R2].RegType).ToString()+ ");";
                        // The same command object is reused for every row, so the previous row's
                        // parameters must be cleared first.
                        Command.Parameters.Clear();
                        Command.Parameters.AddWithValue("@Name", RegInfos[R2].Name ?? "");
                        Command.Parameters.AddWithValue("@DDEName", RegInfos[R2].DDEName ?? "");
                        Command.ExecuteNonQuery();
                    }

                    DB.Close();
                    return(((int) RegEnum.NumRegs).ToString()+" registers OK");
                }
                catch (Exception Ex)
                {
                    // Rows inserted before the failure stay in the table, and the exception
                    // message is returned.
                    DB.Close();
                    return(Ex.Message);
                }
            }
            catch (Exception Ex)
            {
                return(Ex.Message);
            }
        }

        /// <summary>
        /// Compares this device type's database register rows, read in RegisterID order, with the
        /// in-memory table. It returns the first mismatching index, a shortage message, or an OK
        /// count.
        /// </summary>
        public static string DBRegCheck()
        {
            try
            {
                SqlConnection DB=GetAEM_DB_Static();
                if (DB == null)
                { 
                    return("Error opening database"); 
                }

                int DevType=(int) DeviceTypes.ACCESS_IO_MGR;
                InitStaticRegInfo();   // Init hardcoded register info, not nameables since they are loaded from the database
                DB.Open();
                try
                {
                    SqlCommand Command=new SqlCommand();
                    Command.Connection=DB;
                    Command.CommandText="SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " + DevType.ToString() + " ORDER BY RegisterID";
                    SqlDataReader SqlR=Command.ExecuteReader();
                    // Only the first NumRegs rows are read; any rows beyond them are not examined.
                    for (int R=0; R<(int) RegEnum.NumRegs; R++)
                        if (SqlR.Read())
                        {
                            int DTID=SqlR.GetInt32(0);
                            int RID=SqlR.GetInt32(1);
                            // A NULL column makes the typed getter throw, and the catch below
                            // returns that message.
                            string Name=SqlR.GetString(2);
                            int CatID=SqlR.GetInt32(3);
                            string DDEName=SqlR.GetString(4);
                            int DataTypeID=SqlR.GetInt32(5);
                            int RegTypeID=SqlR.GetInt32(6);

                            // Every column must match, including RegisterID equal to the loop
                            // index, so a gap in the stored IDs shows up as a mismatch at the
                            // first missing one.
                            if (DTID!=DevType || RID!=R
                                || RegTypeID!=(int)RegInfos[R].RegType || Name!=RegInfos[R].Name || CatID!=(int)DevMgr.RegCat2AEMCat((int)RegInfos[R].Category)
                                || DDEName!=RegInfos[R].DDEName || DataTypeID!=8)
                            {
                                DB.Close(); 
                                return("Register mismatch at RegID = "+R.ToString());
                            }
                        }
                        else
                        {
                            DB.Close();
                            return("Ran out of database registry entries at RegID = "+R.ToString()); 
                        }

                }
                catch (Exception Ex) 
                {
                    DB.Close();
                    return(Ex.Message);
                }
                DB.Close();
                return(((int) RegEnum.NumRegs).ToString()+" registers OK");
            }
            catch (Exception Ex)
            {
                return(Ex.Message);
            }
        }
    }    
}
