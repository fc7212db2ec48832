/*
 * Drives one device on a serial bus. It defines the device's 82 registers and 24 packet types,
 * polls the device, decodes replies into registers, and formats register values as text or
 * numbers. Register descriptions, the register-to-packet map and packet descriptions live in
 * static tables that every instance shares, while each instance owns its Register and Packet
 * objects. The constructor must build those tables before AEMSetup marks registers to read. Poll
 * then turns per-register GetRequest and SetRequest flags into outgoing packets, and Receive
 * copies reply bytes back at fixed offsets, clears the flags and fires callbacks.
 * Control-parameter writes are read-modify-write, and the static DBRegAdd and DBRegCheck write or
 * compare the register table in a SQL Server database.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;

    /// <summary>
    /// Device driver interface for a SAMMS relay.
    /// </summary>
    /// <remarks>
    /// Extends DDI base class to add SAMMS features
    /// </remarks>
    [Serializable]
    public class DDISAMMS : DDI
    {
        /// <remarks>all register infos are the same for all samms instances, so they are static</remarks>		
        /// <summary>	
        /// <c>all register infos are the same for all samms instances</c>
        /// </summary>		
        static public RegInfoList RegInfos;

        /// <remarks>all regpktinfos are the same for all samms instances, so they are static</remarks>
        /// <summary>	
        /// <c>all regpktinfos are the same for all samms instances</c>
        /// </summary>		
        static public RegPktInfoList RegPktInfos;

        /// <remarks>all pktinfos are the same for all samms instances, so they are static</remarks>
        /// <summary>	
        /// <c>all pktinfos are the same for all samms instances</c>
        /// </summary>		
        static public PktInfoList PktInfos;

        /// <summary>
        /// Each member's value is the index used in RegInfos, Regs and RegPktInfos. It is also the
        /// RegisterID that DBRegAdd writes and that the database lists in InitRegInfo return, so
        /// inserting or reordering members renumbers stored registers. Comm and CommF are aliases,
        /// not new slots, so NumRegs follows CommF_SAMMS: with CommF_SAMMS at 81, NumRegs is 82.
        /// </summary>
        public enum RegEnum : int
        {	// enum identifiers for registers
            /// <summary>
            /// Members 0 through 18, APhA_SAMMS to Motor_SAMMS, are all read from the detail reply
            /// in InitRegPktInfo's table. The numbered trailing comments in InitStaticRegInfo give
            /// each member's position.
            /// </summary>
            APhA_SAMMS = 0, APhB_SAMMS, APhC_SAMMS, AGnd_SAMMS, AUnbal_SAMMS, LastTrip_SAMMS, RunTime_SAMMS,
            Starts_SAMMS, Trips_SAMMS, Restart_SAMMS, Temperature_SAMMS, Input1_SAMMS, Input2_SAMMS, Input3_SAMMS,
            /// <summary>
            /// Members 19 to 39 are flag and status registers. Several share one reply byte and are
            /// separated afterwards, either by masking in Receive or by testing one bit when
            /// formatted.
            /// </summary>
            Input4_SAMMS, Watchdog_SAMMS, Pickup_SAMMS, Target_SAMMS, Motor_SAMMS, FlashGF_SAMMS, FlashExtTrip_SAMMS,
            FlashUnbal_SAMMS, FlashOL_SAMMS, FlashImpTrip_SAMMS, OnContactor3_SAMMS, OnGF_SAMMS, OnCPUFault_SAMMS,
            OnExtTrip_SAMMS, OnUnbal_SAMMS, OnOL_SAMMS, OnIncompleteSeq_SAMMS, OnImpTrip_SAMMS,
            OnContactor2_SAMMS, OnContactor1_SAMMS, OnAuto_SAMMS,
            OnOff_SAMMS, OnHand_SAMMS, OnReverse_SAMMS, OnForward_SAMMS, OnStop_SAMMS, TimerActive_SAMMS,
            /// <summary>
            /// Members 40 to 70 are mostly configuration values read from the status, detail,
            /// comm-version, setup, ambient-temperature and CT-ratio replies. CmdReset_SAMMS at 54
            /// sits among them and is written only through the control-parameter byte.
            /// </summary>
            TimerTimeout_SAMMS, NEMA_SAMMS, ControlCircuit_SAMMS, DType_SAMMS, SWRev_SAMMS, Model_SAMMS, NEMA1_SAMMS,
            NEMA2_SAMMS, FLCur1_SAMMS, FLCur2_SAMMS, OLTrip_SAMMS, Timer1_SAMMS, Timer2_SAMMS, CmdReset_SAMMS,
            LossProtEnable_SAMMS, JamEnable_SAMMS, RestartEnable_SAMMS, UnbalEnable_SAMMS, AutoResetEnable_SAMMS,
            ServiceFactor_SAMMS, GFProtEnable_SAMMS, ProcessCur_SAMMS, Addr_SAMMS, AmbTemp_SAMMS, GFPickup_SAMMS,
            /// <summary>
            /// Cmd1_SAMMS to Cmd8_SAMMS, 71 to 78, are the eight push-button commands that Poll
            /// packs into one bit each of the push-button packet.
            /// </summary>
            JamPickup_SAMMS, LossPickup_SAMMS, CTRatio1_SAMMS, CTRatio2_SAMMS, Baud_SAMMS, Cmd1_SAMMS, Cmd2_SAMMS,
            Cmd3_SAMMS, Cmd4_SAMMS, Cmd5_SAMMS, Cmd6_SAMMS, Cmd7_SAMMS, Cmd8_SAMMS, InputButtons_SAMMS, Comm_SAMMS,
            /// <summary>
            /// CommF_SAMMS must stay the last real member, because the aliases below and NumRegs
            /// take their values from it.
            /// </summary>
            CommF_SAMMS,		// extra symbols not in the SAMMS Database

            // identifiers for standard symbols
            Comm = Comm_SAMMS, CommF = CommF_SAMMS,

            // num regs must always be last element before close brace
            NumRegs
        };


        /// <summary>	
        /// <c>mimic masterdevice DB Pkt IDs for device specific messages</c>
        /// </summary>
        public enum PktEnum : int
        {
            /// <summary>
            /// Indexes into PktInfos and Pkts. Members 0 to 17 are set messages and members 18 to
            /// 23 are requests that expect a reply. The order matters to Receive, which maps a
            /// reply to the first PktInfos entry with the same message type, and to
            /// InitRegPktInfo's table, whose packet numbers are these values.
            /// </summary>
            SetFLC1_SAMMS = 0, SetFLC2_SAMMS, SetOLTrip_SAMMS, SetTimer1_SAMMS, SetTimer2_SAMMS, SetControlParm_SAMMS,
            SetProcessCur_SAMMS, SetAddress_SAMMS, SetAmbTemp_SAMMS, SetGFPickup_SAMMS, SetJamPickup_SAMMS,
            SetLossPickup_SAMMS, SetCTRatio1_SAMMS, SetCTRatio2_SAMMS, SetCTSize1_SAMMS, SetCTSize2_SAMMS,
            /// <summary>
            /// ReqCommVer_SAMMS starts the request group at 18. No register's set packet in
            /// InitRegPktInfo's table is 18 or higher, so Poll copies no register data into request
            /// packets.
            /// </summary>
            SetBaud_SAMMS, SetPushButton_SAMMS, ReqCommVer_SAMMS, ReqStatus_SAMMS, ReqSetup_SAMMS, ReqDetail_SAMMS,
            ReqAmbTemp_SAMMS, ReqCTRatios_SAMMS, NumPkts
        };

        /// <summary>	
        /// <c>mimic masterdevice DB DataTypeIDs for device specific data types</c>
        /// </summary>	
        private enum DataTypes:ushort
        {	// IDs come from DataTypes DB
            /// <summary>
            /// Values are stored in RegisterInfo.Type and pick the branch in Sprintf,
            /// SprintfdValue, dValue and Setd, so adding a member anywhere but the end shifts every
            /// later type. Char through Other have no case in those switches and go to the base
            /// class. From TPhase_SAMMS on, the types are device-specific encodings, handled here
            /// wherever a case exists.
            /// </summary>
            Char = 0, UChar, Short, UShort, Int, UInt, String, UString, TDiscrete, TFilter, Float, Double, TBitField,
            TimeType, Other, TPhase_SAMMS, TGround_SAMMS, TTrip_SAMMS, TMSBFirst_SAMMS, TOutput1_SAMMS, TOutput2_SAMMS,
            TOutput3_SAMMS, TInput1_SAMMS, TInput2_SAMMS, TInput3_SAMMS, TInput4_SAMMS, TWatchdog_SAMMS, TPickup_SAMMS,
            TTarget_SAMMS, TMotor_SAMMS, TFLC1_SAMMS, TFLC2_SAMMS, TModel_SAMMS, TSWRev_SAMMS, TDType_SAMMS, TNEMA_SAMMS,
            TCTRatio_SAMMS, TGFPu_SAMMS, TJamPu_SAMMS, TLossEn_SAMMS, TJamEn_SAMMS, TEmergEn_SAMMS, TUnbalEn_SAMMS,
            TAutoEn_SAMMS, TServEn_SAMMS, TGndEn_SAMMS, TFlashGF_SAMMS, TFlashExtTrip_SAMMS, TFlashUnbal_SAMMS,
            TFlashOL_SAMMS, TFlashImpTrip_SAMMS, TOnExtTrip_SAMMS, TOnUnbal_SAMMS, TOnOL_SAMMS,
            TOnIncompleteSeq_SAMMS, TOnImpTrip_SAMMS, TTimer_SAMMS
        }
        /// <summary>	
        /// <c>Initialize reg infos for a SAMMS relay - same for all instances of SAMMS</c>
        /// <param name="Name">Name</param>
        /// <param name="DDEName">DDEName</param>
        /// <param name="R">Register ID</param>
        /// <param name="Type">Type</param>
        /// <param name="Cat">Category</param>
        /// </summary>	
        public static void InitStaticReg(string Name, string DDEName, int R, ushort Size, ushort Type,
                                         RegCategories Cat)
        {
            // First registration wins: an existing slot is left as it is. Every constructor calls
            // InitStaticRegInfo through InitRegInfo, and so do the static DB methods, so this
            // guard stops a repeat call from replacing RegisterInfo objects that instances already
            // reference or that InitRegInfo has marked Nameable.
            if (RegInfos[R] != null)
                return;

            // Size is the number of value bytes that Receive copies from a reply and that Poll
            // copies into an outgoing set packet for this register.
            RegisterInfo Info = new RegisterInfo(Name, DDEName, Size, Type, Cat);
            RegInfos[R] = Info;
        }

        /// <summary>	
        /// <c>Initialize a regInfo object</c>
        /// <param name="R">Register ID</param>
        /// </summary>	
        public void InitReg(int R)
        {
            // Each instance gets its own Register wrapping the shared static RegisterInfo.
            // Per-device values, flags, Scale and Offset live on the Register, while the
            // description stays shared until InitRegInfo swaps in a custom copy.
            Register Reg = new Register(RegInfos[R], this);
            Regs[R] = Reg;
            // RegID is set to the enum index, so the register carries the same number used to
            // index Regs and to key the database register rows.
            Reg.RegID = R;
            // Note that we are over-riding the ID used by the base, this is OK because it does not have any contents yet
        }

        /// <summary>	
        /// <c>initialize static regInfo for SAMMS device</c>
        /// </summary>	
        /// <remarks>
        /// must be done once before creating any instances of the DDI object
        /// these reg object will be copied on every instance of a samms
        /// </remarks>
        public static void InitStaticRegInfo()
        {
            // This is 82 for this device, because NumRegs comes right after the CommF alias.
            int regCount = (int)RegEnum.NumRegs;
            try
            {
                // The list is created only once. Later calls still run every InitStaticReg below,
                // and those skip slots that are already filled.
                if (RegInfos == null)
                    RegInfos = new RegInfoList(regCount);
                // Arguments are display name, DDE name, register index, value size in bytes, data
                // type and category. Phase currents are two bytes, high byte first, which Sprintf
                // and dValue combine as 256 * Value[0] + Value[1] before converting by NEMA size.
                InitStaticReg("Amps Phase A", "APhA", (int)RegEnum.APhA_SAMMS, 2, (ushort)DataTypes.TPhase_SAMMS,
                              RegCategories.REG_REALTIME);	// 0
                InitStaticReg("Amps Phase B", "APhB", (int)RegEnum.APhB_SAMMS, 2, (ushort)DataTypes.TPhase_SAMMS,
                              RegCategories.REG_REALTIME);	// 1
                InitStaticReg("Amps Phase C", "APhC", (int)RegEnum.APhC_SAMMS, 2, (ushort)DataTypes.TPhase_SAMMS,
                              RegCategories.REG_REALTIME);	// 2
                InitStaticReg("Amps Ground", "AGnd", (int)RegEnum.AGnd_SAMMS, 2, (ushort)DataTypes.TGround_SAMMS,
                              RegCategories.REG_REALTIME); // 3
                // One-byte UChar registers have no case in the device-specific switches, so the
                // base class formats and converts them.
                InitStaticReg("Unbalance", "Unbal", (int)RegEnum.AUnbal_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_REALTIME);// 4
                // Last Trip uses TTrip_SAMMS, whose conversion clears the top bit of the two-byte
                // value before turning it into amps; see Sprintf.
                InitStaticReg("Last Trip", "LastTrip", (int)RegEnum.LastTrip_SAMMS, 2, (ushort)DataTypes.TTrip_SAMMS,
                              RegCategories.REG_REALTIME);		// 5
                // TMSBFirst_SAMMS is a plain 16-bit count, high byte first; for example, bytes
                // 0x01 and 0x2C give 300.
                InitStaticReg("Motor Run Time", "RunTime", (int)RegEnum.RunTime_SAMMS, 2,
                              (ushort)DataTypes.TMSBFirst_SAMMS, RegCategories.REG_REALTIME);	// 6
                InitStaticReg("Motor Starts", "Starts", (int)RegEnum.Starts_SAMMS, 2, (ushort)DataTypes.TMSBFirst_SAMMS,
                              RegCategories.REG_REALTIME);	// 7
                InitStaticReg("Motor Trips", "Trips", (int)RegEnum.Trips_SAMMS, 2, (ushort)DataTypes.TMSBFirst_SAMMS,
                              RegCategories.REG_REALTIME);	// 8
                InitStaticReg("Time to Restart", "Restart", (int)RegEnum.Restart_SAMMS, 2,
                              (ushort)DataTypes.TMSBFirst_SAMMS, RegCategories.REG_REALTIME);	// 9
                InitStaticReg("Winding Temperature", "Temperature", (int)RegEnum.Temperature_SAMMS, 1,
                              (ushort)DataTypes.UChar, RegCategories.REG_REALTIME);// 10
                // Discrete inputs carry a two-entry string table mapping 1 to On and 0 to Off.
                // Receive reduces the raw status byte to exactly 0 or 1 so that these entries
                // match.
                InitStaticReg("Input 1", "Input1", (int)RegEnum.Input1_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT);	// 11
                // Unlike InitStaticReg, these assignments are not guarded, so every
                // InitStaticRegInfo call replaces the arrays with new ones of the same content.
                // NumStrings matches the two entries built next.
                RegInfos[(int)RegEnum.Input1_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.Input1_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.Input1_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.Input1_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.Input1_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Input1_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Input1_SAMMS].StrValues[1] = 0;
                // Inputs 2 to 4 repeat the same table. Receive tests a different bit of the same
                // reply byte for each: 0x10, 0x08 and 0x04 for inputs 2, 3 and 4.
                InitStaticReg("Input 2", "Input2", (int)RegEnum.Input2_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT);	// 12
                RegInfos[(int)RegEnum.Input2_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.Input2_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.Input2_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.Input2_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.Input2_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Input2_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Input2_SAMMS].StrValues[1] = 0;
                InitStaticReg("Input 3", "Input3", (int)RegEnum.Input3_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT);	// 13
                RegInfos[(int)RegEnum.Input3_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.Input3_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.Input3_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.Input3_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.Input3_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Input3_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Input3_SAMMS].StrValues[1] = 0;
                InitStaticReg("Input 4", "Input4", (int)RegEnum.Input4_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT);	// 14
                RegInfos[(int)RegEnum.Input4_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.Input4_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.Input4_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.Input4_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.Input4_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Input4_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.Input4_SAMMS].StrValues[1] = 0;
                // Watchdog and CPU fault both use TWatchdog_SAMMS, which is formatted as Pass or
                // Fail from bit 0x04 alone.
                InitStaticReg("Watchdog", "Watchdog", (int)RegEnum.Watchdog_SAMMS, 1, (ushort)DataTypes.TWatchdog_SAMMS,
                              RegCategories.REG_REALTIME);	// 15
                // Pickup is three bytes. Byte 0 is the flash byte and byte 1 a status byte; after
                // each detail reply, Receive masks both and zeroes byte 2.
                InitStaticReg("Pickup", "Pickup", (int)RegEnum.Pickup_SAMMS, 3, (ushort)DataTypes.TPickup_SAMMS,
                              RegCategories.REG_REALTIME);	// 16
                // Target reads the single detail byte at offset 12, the same byte the Motor
                // register starts on, and tar_print reports one trip cause from it.
                InitStaticReg("Trip Target", "Target", (int)RegEnum.Target_SAMMS, 1, (ushort)DataTypes.TTarget_SAMMS,
                              RegCategories.REG_REALTIME);	// 17
                // Motor is two bytes from detail offset 12. Receive zeroes byte 0 and keeps only
                // bits 0x60 of byte 1, and the trip test takes its other input from the Target
                // register.
                InitStaticReg("Motor", "Motor", (int)RegEnum.Motor_SAMMS, 2, (ushort)DataTypes.TMotor_SAMMS,
                              RegCategories.REG_REALTIME);	// 18
                // The five flash registers all read detail byte 11, and each type tests its own
                // bit when formatted: 0x02, 0x08, 0x10, 0x20 and 0x80.
                InitStaticReg("Ground Fault Flash", "FlashGF", (int)RegEnum.FlashGF_SAMMS, 1,
                              (ushort)DataTypes.TFlashGF_SAMMS, RegCategories.REG_STATUS); // 19
                InitStaticReg("External Trip Flash", "FlashExtTrip", (int)RegEnum.FlashExtTrip_SAMMS, 1,
                              (ushort)DataTypes.TFlashExtTrip_SAMMS, RegCategories.REG_STATUS); // 20
                InitStaticReg("Unbalance Flash", "FlashUnbal", (int)RegEnum.FlashUnbal_SAMMS, 1,
                              (ushort)DataTypes.TFlashUnbal_SAMMS, RegCategories.REG_STATUS); // 21
                InitStaticReg("Overload Flash", "FlashOL", (int)RegEnum.FlashOL_SAMMS, 1,
                              (ushort)DataTypes.TFlashOL_SAMMS, RegCategories.REG_STATUS); // 22
                InitStaticReg("Impending Trip Flash", "FlashImpTrip", (int)RegEnum.FlashImpTrip_SAMMS, 1,
                              (ushort)DataTypes.TFlashImpTrip_SAMMS, RegCategories.REG_STATUS); // 23
                // Contactor 3 and the fault registers after it read detail byte 12. The TOutput
                // types have no formatting case here and go to the base class.
                InitStaticReg("Contactor 3", "OnContactor3", (int)RegEnum.OnContactor3_SAMMS, 1,
                              (ushort)DataTypes.TOutput3_SAMMS, RegCategories.REG_STATUS); // 24
                InitStaticReg("OnGF", "Ground fault", (int)RegEnum.OnGF_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_STATUS); // 25
                InitStaticReg("CPU fault", "OnCPUFault", (int)RegEnum.OnCPUFault_SAMMS, 1, (ushort)DataTypes.TWatchdog_SAMMS,
                              RegCategories.REG_STATUS); // 26
                InitStaticReg("External Trip", "OnExtTrip", (int)RegEnum.OnExtTrip_SAMMS, 1,
                              (ushort)DataTypes.TOnExtTrip_SAMMS, RegCategories.REG_STATUS); // 27
                InitStaticReg("Unbalance", "OnUnbal", (int)RegEnum.OnUnbal_SAMMS, 1, (ushort)DataTypes.TOnUnbal_SAMMS,
                              RegCategories.REG_STATUS); // 28
                InitStaticReg("Overload", "OnOL", (int)RegEnum.OnOL_SAMMS, 1, (ushort)DataTypes.TOnOL_SAMMS,
                              RegCategories.REG_STATUS); // 29
                InitStaticReg("Incomplete Sequence", "OnIncompleteSeq", (int)RegEnum.OnIncompleteSeq_SAMMS, 1,
                              (ushort)DataTypes.TOnIncompleteSeq_SAMMS, RegCategories.REG_STATUS); // 30
                InitStaticReg("Impending Trip", "OnImpTrip", (int)RegEnum.OnImpTrip_SAMMS, 1,
                              (ushort)DataTypes.TOnImpTrip_SAMMS, RegCategories.REG_STATUS); // 31
                // Contactors 1 and 2 and the six command registers below all read detail byte 13.
                InitStaticReg("Contactor 2", "OnContactor2", (int)RegEnum.OnContactor2_SAMMS, 1,
                              (ushort)DataTypes.TOutput2_SAMMS, RegCategories.REG_STATUS); // 32
                InitStaticReg("Contactor 1", "OnContactor1", (int)RegEnum.OnContactor1_SAMMS, 1,
                              (ushort)DataTypes.TOutput1_SAMMS, RegCategories.REG_STATUS); // 33
                // Registers 34 to 39 each get one bit of detail byte 13, from 0x04 up to 0x80.
                // Receive reduces each to 0 or 1, so the string tables compare whole values.
                InitStaticReg("Command 1", "OnAuto", (int)RegEnum.OnAuto_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 34
                RegInfos[(int)RegEnum.OnAuto_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.OnAuto_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.OnAuto_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.OnAuto_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.OnAuto_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.OnAuto_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.OnAuto_SAMMS].StrValues[1] = 0;
                InitStaticReg("Command 2", "OnOff", (int)RegEnum.OnOff_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 35
                RegInfos[(int)RegEnum.OnOff_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.OnOff_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.OnOff_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.OnOff_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.OnOff_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.OnOff_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.OnOff_SAMMS].StrValues[1] = 0;
                InitStaticReg("Command 3", "OnHand", (int)RegEnum.OnHand_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 36
                RegInfos[(int)RegEnum.OnHand_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.OnHand_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.OnHand_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.OnHand_SAMMS].Strings[0] = "On";
                RegInfos[(int)RegEnum.OnHand_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.OnHand_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.OnHand_SAMMS].StrValues[1] = 0;
                // Reverse, Forward and Stop use their own text for value 1, still with Off for 0.
                InitStaticReg("Command 4", "OnReverse", (int)RegEnum.OnReverse_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 37
                RegInfos[(int)RegEnum.OnReverse_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.OnReverse_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.OnReverse_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.OnReverse_SAMMS].Strings[0] = "Reverse";
                RegInfos[(int)RegEnum.OnReverse_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.OnReverse_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.OnReverse_SAMMS].StrValues[1] = 0;
                InitStaticReg("Command 5", "OnForward", (int)RegEnum.OnForward_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 38
                RegInfos[(int)RegEnum.OnForward_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.OnForward_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.OnForward_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.OnForward_SAMMS].Strings[0] = "Forward";
                RegInfos[(int)RegEnum.OnForward_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.OnForward_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.OnForward_SAMMS].StrValues[1] = 0;
                InitStaticReg("Command 6", "OnStop", (int)RegEnum.OnStop_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 39
                RegInfos[(int)RegEnum.OnStop_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.OnStop_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.OnStop_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.OnStop_SAMMS].Strings[0] = "Stop";
                RegInfos[(int)RegEnum.OnStop_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.OnStop_SAMMS].Strings[1] = "Off";
                RegInfos[(int)RegEnum.OnStop_SAMMS].StrValues[1] = 0;
                // The timer flags come from bytes 2 and 3 of the status reply, not from the detail
                // reply.
                InitStaticReg("Timer", "TimerActive", (int)RegEnum.TimerActive_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 40
                InitStaticReg("Timeout", "TimerTimeout", (int)RegEnum.TimerTimeout_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 41
                // NEMA_SAMMS, read from detail byte 14, is the size code 0 to 9 that the phase,
                // ground and trip conversions in Sprintf and dValue look up. NEMA 1 and NEMA 2
                // below play the same role for the two full-load current registers.
                InitStaticReg("NEMA", "NEMA", (int)RegEnum.NEMA_SAMMS, 1, (ushort)DataTypes.TNEMA_SAMMS,
                              RegCategories.REG_CONFIG); // 42
                InitStaticReg("Control Circuit", "ControlCircuit", (int)RegEnum.ControlCircuit_SAMMS, 2,
                              (ushort)DataTypes.TMSBFirst_SAMMS, RegCategories.REG_CONFIG);	// 43
                // Device Type and Software Revision both read the same two bytes at offset 0 of
                // the comm-version reply and decode different parts of them.
                InitStaticReg("Device Type", "DType", (int)RegEnum.DType_SAMMS, 2, (ushort)DataTypes.TDType_SAMMS,
                              RegCategories.REG_CONFIG); // 44
                InitStaticReg("Software Revision", "SWRev", (int)RegEnum.SWRev_SAMMS, 2, (ushort)DataTypes.TSWRev_SAMMS,
                              RegCategories.REG_CONFIG); // 45
                InitStaticReg("Model", "Model", (int)RegEnum.Model_SAMMS, 1, (ushort)DataTypes.TModel_SAMMS,
                              RegCategories.REG_CONFIG); // 46
                InitStaticReg("NEMA 1", "NEMA1", (int)RegEnum.NEMA1_SAMMS, 1, (ushort)DataTypes.TNEMA_SAMMS,
                              RegCategories.REG_CONFIG); // 47
                InitStaticReg("NEMA 2", "NEMA2", (int)RegEnum.NEMA2_SAMMS, 1, (ushort)DataTypes.TNEMA_SAMMS,
                              RegCategories.REG_CONFIG); // 48
                // Full-load currents are one-byte codes whose meaning depends on NEMA1_SAMMS or
                // NEMA2_SAMMS; see the TFLC1_SAMMS case in Sprintf for the offsets.
                InitStaticReg("Full Load Current 1", "FLCur1", (int)RegEnum.FLCur1_SAMMS, 1, (ushort)DataTypes.TFLC1_SAMMS,
                              RegCategories.REG_CONFIG); // 49
                InitStaticReg("Full Load Current 2", "FLCur2", (int)RegEnum.FLCur2_SAMMS, 1, (ushort)DataTypes.TFLC2_SAMMS,
                              RegCategories.REG_CONFIG); // 50
                InitStaticReg("Overload Trip", "OLTrip", (int)RegEnum.OLTrip_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 51
                InitStaticReg("Timer 1", "Timer1", (int)RegEnum.Timer1_SAMMS, 1, (ushort)DataTypes.TTimer_SAMMS,
                              RegCategories.REG_CONFIG); // 52
                InitStaticReg("Timer 2", "Timer2", (int)RegEnum.Timer2_SAMMS, 1, (ushort)DataTypes.TTimer_SAMMS,
                              RegCategories.REG_CONFIG); // 53
                // Reset has size 0 and carries no value of its own. Receive applies it as bit 0x01
                // of the control-parameter byte.
                InitStaticReg("Reset", "CmdReset", (int)RegEnum.CmdReset_SAMMS, 0, (ushort)DataTypes.Other,
                              RegCategories.REG_COMMAND); // 54
                // The seven enable and service-factor registers share setup byte 10, and each owns
                // one bit, from 0x02 for loss up to 0x80 for ground fault. Receive merges
                // requested values into that byte with CopyRegSAMMS.
                InitStaticReg("Enable Loss Protection", "LossProtEnable", (int)RegEnum.LossProtEnable_SAMMS, 1,
                              (ushort)DataTypes.TLossEn_SAMMS, RegCategories.REG_CONFIG); // 55
                InitStaticReg("Enable Jam Protection", "JamEnable", (int)RegEnum.JamEnable_SAMMS, 1,
                              (ushort)DataTypes.TJamEn_SAMMS, RegCategories.REG_CONFIG); // 56
                InitStaticReg("Enable Restart", "RestartEnable", (int)RegEnum.RestartEnable_SAMMS, 1,
                              (ushort)DataTypes.TEmergEn_SAMMS, RegCategories.REG_CONFIG); // 57
                InitStaticReg("Enable Unbalance Protection", "UnbalEnable", (int)RegEnum.UnbalEnable_SAMMS, 1,
                              (ushort)DataTypes.TUnbalEn_SAMMS, RegCategories.REG_CONFIG); // 58
                InitStaticReg("Enable Autoreset", "AutoResetEnable", (int)RegEnum.AutoResetEnable_SAMMS, 1,
                              (ushort)DataTypes.TAutoEn_SAMMS, RegCategories.REG_CONFIG); // 59
                InitStaticReg("Service Factor", "ServiceFactor", (int)RegEnum.ServiceFactor_SAMMS, 1,
                              (ushort)DataTypes.TServEn_SAMMS, RegCategories.REG_CONFIG); // 60
                InitStaticReg("Enable GF Protection", "GFProtEnable", (int)RegEnum.GFProtEnable_SAMMS, 1,
                              (ushort)DataTypes.TGndEn_SAMMS, RegCategories.REG_CONFIG); // 61
                // Process current, address and ambient temperature are one-byte values formatted
                // by the base class. Receive fills the address from the reply header, not from the
                // data.
                InitStaticReg("Process Current", "ProcessCur", (int)RegEnum.ProcessCur_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 62
                InitStaticReg("Address", "Address", (int)RegEnum.Addr_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 63
                InitStaticReg("Ambient Temperature", "AmbTemp", (int)RegEnum.AmbTemp_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 64
                // Ground-fault pickup is two bytes, high byte first, shown as 256 * Value[0] +
                // Value[1]. Jam pickup is a one-byte code shown as 100 plus 5 per step.
                InitStaticReg("Ground Fault Pickup", "GFPickup", (int)RegEnum.GFPickup_SAMMS, 2,
                              (ushort)DataTypes.TGFPu_SAMMS, RegCategories.REG_CONFIG); // 65
                InitStaticReg("Jam Pickup", "JamPickup", (int)RegEnum.JamPickup_SAMMS, 1, (ushort)DataTypes.TJamPu_SAMMS,
                              RegCategories.REG_CONFIG); // 66
                InitStaticReg("Loss of Load Pickup", "LLPickup", (int)RegEnum.LossPickup_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_CONFIG); // 67
                // CT ratio codes 0 to 14 are shown as fixed ratio text by Sprintf and returned as
                // the raw code by dValue.
                InitStaticReg("OLR #1 CT Ratio", "OLR1CTRatio", (int)RegEnum.CTRatio1_SAMMS, 1,
                              (ushort)DataTypes.TCTRatio_SAMMS, RegCategories.REG_CONFIG); // 68
                InitStaticReg("OLR #2 CT Ratio", "OLR2CTRatio", (int)RegEnum.CTRatio2_SAMMS, 1,
                              (ushort)DataTypes.TCTRatio_SAMMS, RegCategories.REG_CONFIG); // 69
                // Baud has a set packet but no request packet in InitRegPktInfo's table, so Poll
                // never asks the device for it.
                InitStaticReg("Baud Rate", "Baud", (int)RegEnum.Baud_SAMMS, 2, (ushort)DataTypes.UShort,
                              RegCategories.REG_CONFIG); // 70
                // Command registers are declared size 1 but carry no data: Poll only looks at
                // their SetRequest flag to set a bit in the push-button packet.
                InitStaticReg("Command 1", "Cmd1", (int)RegEnum.Cmd1_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 71
                InitStaticReg("Command 2", "Cmd2", (int)RegEnum.Cmd2_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 72
                InitStaticReg("Command 3", "Cmd3", (int)RegEnum.Cmd3_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 73
                InitStaticReg("Command 4", "Cmd4", (int)RegEnum.Cmd4_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 74
                InitStaticReg("Command 5", "Cmd5", (int)RegEnum.Cmd5_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 75
                InitStaticReg("Command 6", "Cmd6", (int)RegEnum.Cmd6_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 76
                InitStaticReg("Command 7", "Cmd7", (int)RegEnum.Cmd7_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 77
                InitStaticReg("Command 8", "Cmd8", (int)RegEnum.Cmd8_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_COMMAND); // 78
                // Buttons uses REG_NA and is read from byte 1 of the status reply.
                InitStaticReg("Buttons", "InputButtons", (int)RegEnum.InputButtons_SAMMS, 1, (ushort)DataTypes.UChar,
                              RegCategories.REG_NA); // 79	
                // The Comm entries also carry BitMasks of 255. Their packet mapping is -1
                // throughout, so Poll never requests them and Receive never fills them here.
                InitStaticReg("Communications Status", "Comm", (int)RegEnum.Comm_SAMMS, 1, (ushort)DataTypes.TDiscrete,
                              RegCategories.REG_BINARY_STAT); // 80
                RegInfos[(int)RegEnum.Comm_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm_SAMMS].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.Comm_SAMMS].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm_SAMMS].BitMasks[0] = 255;
                RegInfos[(int)RegEnum.Comm_SAMMS].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm_SAMMS].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm_SAMMS].BitMasks[1] = 255;
                // CommF uses TFilter with the same Ok/FAIL table; it is the last entry, at index
                // 81.
                InitStaticReg("Communications Status Filtered", "CommF", (int)RegEnum.CommF_SAMMS, 1,
                              (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT); // 81
                RegInfos[(int)RegEnum.CommF_SAMMS].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF_SAMMS].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF_SAMMS].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF_SAMMS].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.CommF_SAMMS].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF_SAMMS].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF_SAMMS].BitMasks[0] = 255;
                RegInfos[(int)RegEnum.CommF_SAMMS].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF_SAMMS].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF_SAMMS].BitMasks[1] = 255;
            }
            catch (System.Exception e)
            {
                // An exception stops the registrations part way. It is written to the Windows
                // Application event log, and the completeness check below still runs.
                EventLog MyLog = new EventLog("Application");
                MyLog.Source = "Access Energy Manager DDI";
                MyLog.WriteEntry("Error in InitStaticRegInfo. " + e.Message, EventLogEntryType.Error);
                // Each EventLog object is disposed right after its single write.
                MyLog.Dispose();
            }
            // Scans every slot but reports only the first unfilled index, then returns.
            for (int i = 0; i < regCount; i++)
            {
                if (RegInfos[i] == null)
                {
                    EventLog MyLog = new EventLog("Application");
                    MyLog.Source = "Access Energy Manager DDI";
                    MyLog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i.ToString(),
                                     EventLogEntryType.Error);
                    MyLog.Dispose();
                    return;
                }
            }
        }


        /// <summary>	
        /// <c>initialize regInfo for each reg for a SAMMS relay - for all instances, but copy to instance</c>
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                // Builds or re-checks the shared tables before any Register is created, because
                // InitReg reads RegInfos[R].
                InitStaticRegInfo();
                DAL.Registers OBJ = null;
                Utils.ClientSecPerms objClientSecPerms = null;

                // Without the database, registers keep the names, Scale and Offset they get from
                // the Register constructor.
                if (UseAEM_DB)
                {
                    objClientSecPerms = new Utils.ClientSecPerms();
                    OBJ = new DAL.Registers();
                    // Nameable is set on the shared static RegisterInfo. A register listed for
                    // this device therefore stays marked Nameable for every instance in the
                    // process, including devices created later.
                    SqlDataReader Reader = OBJ.GetNameableRegisterList(objClientSecPerms, DevID);
                    try
                    {
                    while (Reader.Read())
                    {
                        int RegID = Reader.GetInt32(0);
                        // The RegID from the database is used as an index without a range check.
                        // An out-of-range ID throws, is logged below, and the registers are then
                        // created there without their custom values.
                        RegInfos[RegID].Nameable = true;
                    }
                    }
                    finally
                    {
                        // Close runs in finally, so the reader is released even when an index
                        // throws inside the loop.
                        Reader.Close();
                    }
                }

                // Registers are created only after the Nameable pass, so InitReg wraps infos that
                // already carry the flag.
                for (int R = 0; R < NumRegs; R++)
                    InitReg(R);

                if (UseAEM_DB)
                {
                    // Each custom row gives a register index, a name, a float scale and a float
                    // offset, read by column position 0 to 3.
                    SqlDataReader Reader = OBJ.GetCustomRegisterList(objClientSecPerms, DevID);
                    try
                    {
                    while (Reader.Read())
                    {
                        int RegID = Reader.GetInt32(0);
                        string Name = Reader.GetString(1);
                        float Scale = Reader.GetFloat(2);
                        float Offset = Reader.GetFloat(3);
                        // The custom name goes on a new RegisterInfo built from the shared entry,
                        // and only this instance's Register points at it. Other devices keep the
                        // default name.
                        RegisterInfo NewName = new RegisterInfo(RegInfos[RegID]);
                        NewName.Name = Name;
                        Regs[RegID].Info = NewName;
                        // For phase and ground currents, Scale and Offset are applied at display
                        // time as Scale * (Offset + amps). For example, Offset 0.5 and Scale 2
                        // turn 10.0 A into 21.0.
                        Regs[RegID].Scale = Scale;
                        Regs[RegID].Offset = Offset;
                    }
                    }
                    finally
                    {
                        Reader.Close();
                    }
                }
            }
            catch (System.Exception e)
            {
                // On failure, registers already built are kept and only empty slots are filled, so
                // the rest of the constructor can index Regs without finding gaps.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
                for (int R = 0; R < NumRegs; R++)
                    if (Regs[R] == null)
                        InitReg(R);
            }
        }


        /// <summary>	
        /// <c>initialize regPktInfo for each reg for a SAMMS relay - for all instances</c>
        /// <remarks>
        /// packets are defined in the device DB packetIDs
        /// we map registers to packets here
        /// </remarks>
        /// </summary>
        private void InitRegPktInfo()
        {
            try
            {
                // The map is shared and built once; constructors after the first return here at
                // once.
                if (RegPktInfos != null)
                    return;

                RegPktInfos = new RegPktInfoList(NumRegs);
                // Entries read as set packet, set offset, get packet and get offset, matching how
                // Poll and Receive use the fields; -1 marks no packet or no offset. The four
                // current registers are two-byte values at detail offsets 15, 17, 19 and 21.
                RegPktInfos[(int)RegEnum.APhA_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 15);
                RegPktInfos[(int)RegEnum.APhB_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 17);
                RegPktInfos[(int)RegEnum.APhC_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 19);
                RegPktInfos[(int)RegEnum.AGnd_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 21);
                RegPktInfos[(int)RegEnum.AUnbal_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 23);
                // Last trip and the counters sit at the start of the detail reply, two bytes each
                // at offsets 0, 2, 4, 6 and 8. Temperature is byte 10.
                RegPktInfos[(int)RegEnum.LastTrip_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 0);
                RegPktInfos[(int)RegEnum.RunTime_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 2);
                RegPktInfos[(int)RegEnum.Starts_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 4);
                RegPktInfos[(int)RegEnum.Trips_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 6);
                RegPktInfos[(int)RegEnum.Restart_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 8);
                RegPktInfos[(int)RegEnum.Temperature_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 10);
                // All four inputs copy the same byte 24, and Receive later reduces each copy to
                // its own bit.
                RegPktInfos[(int)RegEnum.Input1_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 24);
                RegPktInfos[(int)RegEnum.Input2_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 24);
                RegPktInfos[(int)RegEnum.Input3_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 24);
                RegPktInfos[(int)RegEnum.Input4_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 24);
                // Byte 12 feeds Watchdog, Target, Motor (with byte 13) and the trip-indication
                // registers. Byte 11 feeds Pickup (bytes 11 to 13) and the flash registers, so one
                // detail reply refreshes all of them together.
                RegPktInfos[(int)RegEnum.Watchdog_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.Pickup_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 11);
                RegPktInfos[(int)RegEnum.Target_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);

                RegPktInfos[(int)RegEnum.Motor_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.FlashGF_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 11);
                RegPktInfos[(int)RegEnum.FlashExtTrip_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 11);
                RegPktInfos[(int)RegEnum.FlashUnbal_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 11);
                RegPktInfos[(int)RegEnum.FlashOL_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 11);
                RegPktInfos[(int)RegEnum.FlashImpTrip_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 11);
                RegPktInfos[(int)RegEnum.OnContactor3_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnGF_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnCPUFault_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnExtTrip_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnUnbal_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnOL_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnIncompleteSeq_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnImpTrip_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 12);
                RegPktInfos[(int)RegEnum.OnContactor2_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnContactor1_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnAuto_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnOff_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnHand_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnReverse_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnForward_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                RegPktInfos[(int)RegEnum.OnStop_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 13);
                // The timer flags come from the status reply rather than the detail reply.
                RegPktInfos[(int)RegEnum.TimerActive_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqStatus_SAMMS, 2);
                RegPktInfos[(int)RegEnum.TimerTimeout_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqStatus_SAMMS, 3);
                RegPktInfos[(int)RegEnum.NEMA_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMS, 14);
                RegPktInfos[(int)RegEnum.ControlCircuit_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_SAMMS, 0);
                // DType and SWRev both take two bytes at offset 0 of the comm-version reply, and
                // Sprintf decodes them differently.
                RegPktInfos[(int)RegEnum.DType_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqCommVer_SAMMS, 0);
                RegPktInfos[(int)RegEnum.SWRev_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqCommVer_SAMMS, 0);
                RegPktInfos[(int)RegEnum.Model_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_SAMMS, 2);
                // NEMA1 and NEMA2 are written through packets 14 and 15 and read from setup bytes
                // 3 and 4.
                RegPktInfos[(int)RegEnum.NEMA1_SAMMS] = new RegPktInfo(14, 0, (int)PktEnum.ReqSetup_SAMMS, 3);
                RegPktInfos[(int)RegEnum.NEMA2_SAMMS] = new RegPktInfo(15, 0, (int)PktEnum.ReqSetup_SAMMS, 4);
                // FLCur1 writes through packet 0, SetFLC1_SAMMS, at data offset 0 and reads setup
                // byte 5. Each single-value set packet in this table carries its value at offset
                // 0.
                RegPktInfos[(int)RegEnum.FLCur1_SAMMS] = new RegPktInfo(0, 0, (int)PktEnum.ReqSetup_SAMMS, 5);
                RegPktInfos[(int)RegEnum.FLCur2_SAMMS] = new RegPktInfo(1, 0, (int)PktEnum.ReqSetup_SAMMS, 6);
                RegPktInfos[(int)RegEnum.OLTrip_SAMMS] = new RegPktInfo(2, 0, (int)PktEnum.ReqSetup_SAMMS, 11);
                RegPktInfos[(int)RegEnum.Timer1_SAMMS] = new RegPktInfo(3, 0, (int)PktEnum.ReqSetup_SAMMS, 7);
                RegPktInfos[(int)RegEnum.Timer2_SAMMS] = new RegPktInfo(4, 0, (int)PktEnum.ReqSetup_SAMMS, 8);
                // Reset and the seven enable bits all name packet 5, SetControlParm_SAMMS, and
                // setup byte 10, the byte that Receive rebuilds. Reset has set offset -1 because
                // it has no data to copy.
                RegPktInfos[(int)RegEnum.CmdReset_SAMMS] = new RegPktInfo(5, -1, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.LossProtEnable_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.JamEnable_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.RestartEnable_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.UnbalEnable_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.AutoResetEnable_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.ServiceFactor_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.GFProtEnable_SAMMS] = new RegPktInfo(5, 0, (int)PktEnum.ReqSetup_SAMMS, 10);
                RegPktInfos[(int)RegEnum.ProcessCur_SAMMS] = new RegPktInfo(6, 0, (int)PktEnum.ReqSetup_SAMMS, 9);
                // The address has get offset -1, and Receive takes it from the reply header
                // instead; see the Addr_SAMMS branch there.
                RegPktInfos[(int)RegEnum.Addr_SAMMS] = new RegPktInfo(7, 0, (int)PktEnum.ReqSetup_SAMMS, -1);
                // Ambient temperature, jam pickup and loss pickup come from bytes 0, 2 and 1 of
                // the ambient-temperature reply. Ground-fault pickup spans bytes 3 and 4.
                RegPktInfos[(int)RegEnum.AmbTemp_SAMMS] = new RegPktInfo(8, 0, (int)PktEnum.ReqAmbTemp_SAMMS, 0);
                RegPktInfos[(int)RegEnum.GFPickup_SAMMS] = new RegPktInfo(9, 0, (int)PktEnum.ReqAmbTemp_SAMMS, 3);
                RegPktInfos[(int)RegEnum.JamPickup_SAMMS] = new RegPktInfo(10, 0, (int)PktEnum.ReqAmbTemp_SAMMS, 1);
                RegPktInfos[(int)RegEnum.LossPickup_SAMMS] = new RegPktInfo(11, 0, (int)PktEnum.ReqAmbTemp_SAMMS, 2);
                RegPktInfos[(int)RegEnum.CTRatio1_SAMMS] = new RegPktInfo(12, 0, (int)PktEnum.ReqCTRatios_SAMMS, 0);
                RegPktInfos[(int)RegEnum.CTRatio2_SAMMS] = new RegPktInfo(13, 0, (int)PktEnum.ReqCTRatios_SAMMS, 1);
                // Baud names set packet 16 but get packet -1, so no request is ever sent for it
                // and no reply fills it.
                RegPktInfos[(int)RegEnum.Baud_SAMMS] = new RegPktInfo(16, 0, -1, -1);
                // All eight commands name push-button packet 17 with set offset -1, and Poll
                // builds that packet from their SetRequest flags. Their read side is setup byte 1.
                RegPktInfos[(int)RegEnum.Cmd1_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd2_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd3_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd4_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd5_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd6_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd7_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                RegPktInfos[(int)RegEnum.Cmd8_SAMMS] = new RegPktInfo(17, -1, (int)PktEnum.ReqSetup_SAMMS, 1);
                // Buttons reads byte 1 of the status reply.
                RegPktInfos[(int)RegEnum.InputButtons_SAMMS] = new RegPktInfo(-1, 0, (int)PktEnum.ReqStatus_SAMMS, 1);
                // Comm and CommF have no packets at all, so the packet loops in Poll and Receive
                // pass over them.
                RegPktInfos[(int)RegEnum.Comm_SAMMS] = new RegPktInfo(-1, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CommF_SAMMS] = new RegPktInfo(-1, 0, -1, 0);

                // Reports the first unset slot and returns. The list stays assigned, so later
                // constructors return at the null check above without rebuilding.
                for (int R = 0; R < NumRegs; R++)
                {
                    if (RegPktInfos[R] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + R,
                                      EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (System.Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, EventLogEntryType.Error);
            }
        }


        /// <summary>	
        /// <c>Initialize packet information</c>
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                // PktInfos is allocated once, but every constructor rebuilds its entries with the
                // same values. Pkts gets one new Packet per index in the loop below.
                if (PktInfos == null)
                    PktInfos = new PktInfoList(NumPkts);

                if (Pkts == null)
                    Pkts = new PacketList(NumPkts);

                // Each entry gives a message-type byte, a data length and whether a reply is
                // expected, which Poll copies into MsgT, Len and Response of the outgoing packet.
                // Set packets expect no reply, so Poll clears their Send flag as soon as they are
                // built.
                PktInfos[(int)PktEnum.SetFLC1_SAMMS] = new PktInfo((byte)'A', 1, false);
                PktInfos[(int)PktEnum.SetFLC2_SAMMS] = new PktInfo((byte)'B', 1, false);
                PktInfos[(int)PktEnum.SetOLTrip_SAMMS] = new PktInfo((byte)'C', 1, false);
                PktInfos[(int)PktEnum.SetTimer1_SAMMS] = new PktInfo((byte)'D', 1, false);
                PktInfos[(int)PktEnum.SetTimer2_SAMMS] = new PktInfo((byte)'E', 1, false);
                PktInfos[(int)PktEnum.SetControlParm_SAMMS] = new PktInfo((byte)'F', 1, false);
                PktInfos[(int)PktEnum.SetProcessCur_SAMMS] = new PktInfo((byte)'G', 1, false);
                PktInfos[(int)PktEnum.SetAddress_SAMMS] = new PktInfo((byte)'I', 1, false);
                PktInfos[(int)PktEnum.SetAmbTemp_SAMMS] = new PktInfo((byte)'J', 1, false);
                // Ground-fault pickup has length 2, matching the two-byte register Size that Poll
                // copies into it.
                PktInfos[(int)PktEnum.SetGFPickup_SAMMS] = new PktInfo((byte)'K', 2, false);
                PktInfos[(int)PktEnum.SetJamPickup_SAMMS] = new PktInfo((byte)'L', 1, false);
                PktInfos[(int)PktEnum.SetLossPickup_SAMMS] = new PktInfo((byte)'M', 1, false);
                PktInfos[(int)PktEnum.SetCTRatio1_SAMMS] = new PktInfo((byte)'0', 1, false);
                PktInfos[(int)PktEnum.SetCTRatio2_SAMMS] = new PktInfo((byte)'1', 1, false);
                PktInfos[(int)PktEnum.SetCTSize1_SAMMS] = new PktInfo((byte)'2', 1, false);
                PktInfos[(int)PktEnum.SetCTSize2_SAMMS] = new PktInfo((byte)'3', 1, false);
                PktInfos[(int)PktEnum.SetBaud_SAMMS] = new PktInfo((byte)161, 2, false);
                PktInfos[(int)PktEnum.SetPushButton_SAMMS] = new PktInfo((byte)'Q', 3, false);
                // Request packets have length 0 and expect a reply. Receive maps a reply back to
                // its packet by the first entry here with the same message type, so message types
                // in this list need to stay distinct.
                PktInfos[(int)PktEnum.ReqCommVer_SAMMS] = new PktInfo((byte)255, 0, true);
                PktInfos[(int)PktEnum.ReqStatus_SAMMS] = new PktInfo((byte)1, 0, true);
                PktInfos[(int)PktEnum.ReqSetup_SAMMS] = new PktInfo((byte)2, 0, true);
                PktInfos[(int)PktEnum.ReqDetail_SAMMS] = new PktInfo((byte)3, 0, true);
                PktInfos[(int)PktEnum.ReqAmbTemp_SAMMS] = new PktInfo((byte)4, 0, true);
                PktInfos[(int)PktEnum.ReqCTRatios_SAMMS] = new PktInfo((byte)5, 0, true);

                // A new Packet replaces the earlier object in every slot up to the first missing
                // PktInfo.
                for (int R = 0; R < NumPkts; R++)
                {
                    Pkts[R] = new Packet();
                    if (PktInfos[R] == null)
                    {
                        LogWriteEntry(LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + R,
                                      EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (System.Exception e)
            {
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitPktInfo. " + e.Message, EventLogEntryType.Error);
            }
        }


        /// <summary>	
        /// <c>setup device specific registers to be polled</c>
        /// </summary>
        private void AEMSetup()
        {
            // Marks the registers read at start-up. Poll turns each GetRequest into a request for
            // the packet holding that register, and Receive clears GetRequest on the reply, so
            // these are one-time reads unless ContinGet is set.
            Regs[(int)RegEnum.APhA_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.APhB_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.APhC_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.AGnd_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.AUnbal_SAMMS].GetRequest = true;
            // Most of these share the detail reply, so they cost one request per Poll. Registers
            // not listed, such as NEMA_SAMMS, are still refreshed whenever their packet's reply
            // arrives, because Receive fills every register mapped to that packet.
            Regs[(int)RegEnum.LastTrip_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.RunTime_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Starts_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Trips_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Restart_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Temperature_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Watchdog_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Pickup_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Target_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Motor_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Motor_SAMMS].GetRequest = true;
            // Timer and setup values come from the setup reply, CT ratios and ambient temperature
            // from their own replies, and DType from the comm-version reply. The first Poll
            // therefore asks for five request packets in all.
            Regs[(int)RegEnum.Timer1_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Timer2_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.GFProtEnable_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.LossProtEnable_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.AutoResetEnable_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.RestartEnable_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.ProcessCur_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.DType_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.CTRatio1_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.CTRatio2_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.NEMA1_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.NEMA2_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.AmbTemp_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Input1_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Input2_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Input3_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.Input4_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.FlashGF_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.FlashExtTrip_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.FlashUnbal_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.FlashOL_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.FlashImpTrip_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.OnExtTrip_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.OnUnbal_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.OnOL_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.OnIncompleteSeq_SAMMS].GetRequest = true;
            Regs[(int)RegEnum.OnImpTrip_SAMMS].GetRequest = true;

        }


        /// <summary>	
        /// <c>Constructor for SAMMS device</c>
        /// </summary>
        /// <param name="Por">SEAbus port</param>
        /// <param name="A">Relay address</param>
        /// <param name="N">Relay name</param>
        /// <param name="DevID">Relay DevID</param>
        public DDISAMMS(Siemens.Automation.PMC.Comm.Port Por, int A, string N, int DevID, bool UseDB)
            :
            base(Por, A, N, Siemens.Automation.PMC.Comm.DeviceTypes.DevSAMMS, DevID, UseDB)
        {
            // TypeName is passed along with every SendPacket call.
            TypeName = "SAMMS";
            // Built on the given port; Poll and Receive cast S back to this protocol type to send.
            S = new Siemens.Automation.PMC.Comm.SBDProtocol(Por);
            // The counts must be set before Regs is sized and before the initializers, which loop
            // by NumRegs and NumPkts.
            NumRegs = (int)RegEnum.NumRegs;
            NumPkts = (int)PktEnum.NumPkts;
            Regs = new RegisterList(NumRegs);

            // Order matters: InitRegInfo fills Regs from RegInfos, InitRegPktInfo and InitPktInfo
            // build the maps that Poll and Receive index, and AEMSetup needs every Register in
            // place.
            InitRegInfo();
            InitRegPktInfo();
            InitPktInfo();
            AEMSetup();
            
            // Receive is wrapped as the callback delegate handed to every SendPacket call.
            LCB = new Siemens.Automation.PMC.Comm.LLICallback(Receive);
            Regs[(int)RegEnum.DType_SAMMS].GetRequest = true;
        }


        /// <summary>	
        /// <c>static printing function for Watchdog</c>
        /// </summary>
        private static void wd_print(byte led_byte2, out string Buf)
        {
            // Only bit 0x04 matters: 0x04 or 0x06 reads Fail, while 0x00 or 0x02 reads Pass.
            if ((led_byte2 & 0x4) != 0)	// FAIL
                Buf = "Fail";
            else
                Buf = "Pass";
        }

        /// <summary>	
        /// <c>static printing function for Pickup</c>
        /// </summary>
        private static void pu_print(byte flash_led, byte led_byte1, byte led_byte2, out string Buf)
        {
            string Temp = "";
            // Counts active warnings: 0x20 for lockout, 0x80 for impending trip or hot motor, 0x10
            // in either byte for unbalance, 0x02 for ground and 0x08 for loss or process. Exactly
            // one active warning gives a full phrase; two or more give short words, each with a
            // leading space.
            short count = 0;
            if ((flash_led & 0x20) != 0)
                count++;
            if ((flash_led & 0x80) != 0)
                count++;
            if ((flash_led & 0x10) != 0 || (led_byte2 & 0x10) != 0)
                count++;
            if ((flash_led & 0x2) != 0)
                count++;
            if ((flash_led & 0x8) != 0)
                count++;
            // For flash_led 0x22 the count is 2, so the else branch builds " Lock Gnd". For
            // flash_led 0x80 alone the count is 1, and the phrase depends on led_byte1.
            if (count == 1)
            {
                if ((flash_led & 0x20) != 0)
                    Temp = "Motor lockout";
                if ((flash_led & 0x80) != 0)
                {
                    // The 0x80 flash bit has two readings, chosen by bit 0x80 of led_byte1, which
                    // Sprintf passes in as the Motor register's second byte.
                    if ((led_byte1 & 0x80) != 0)
                        Temp = "Hot motor";
                    else
                        Temp = "Impending trip";
                }
                if ((flash_led & 0x10) != 0 || (led_byte2 & 0x10) != 0)
                    Temp = "Phase unbalance";
                if ((flash_led & 0x2) != 0)
                    Temp = "Ground fault warning";
                if ((flash_led & 0x8) != 0)
                    Temp = "Loss of load / Process current";
            }
            else
            {
                // With no active bits the count is 0, this branch adds nothing, and the result
                // below becomes INACTIVE.
                Temp = "";
                if ((flash_led & 0x20) != 0)
                    Temp = " Lock";
                if ((flash_led & 0x80) != 0)
                {
                    if ((led_byte1 & 0x80) != 0)
                        Temp += " Hot";
                    else
                        Temp += " Impend";
                }
                if ((flash_led & 0x10) != 0 || (led_byte2 & 0x10) != 0)
                    Temp += " Unb";
                if ((flash_led & 0x2) != 0)
                    Temp += " Gnd";
                if ((flash_led & 0x8) != 0)
                    Temp += " Loss/Proc";
            }
            // An empty Temp means no warning bit was set.
            if (Temp == "")
                Buf = "INACTIVE";
            else
                Buf = Temp;
        }

        /// <summary>	
        /// <c>static printing function for Target/trip</c>
        /// </summary>
        private static void tar_print(byte led_byte2, out string Buf)
        {
            // Causes are tested in a fixed priority, 0x08, then 0x40, then 0x20, then 0x02, and
            // only the first match is reported. For example, 0x30 gives the
            // overload-with-unbalance text, while 0x28 reports only jam or loss of load.
            if ((led_byte2 & 0x08) != 0)
                Buf = "Jam / Loss of load";
            else if ((led_byte2 & 0x40) != 0)
                Buf = "Incomplete sequence";
            else if ((led_byte2 & 0x20) != 0)
            {
                if ((led_byte2 & 0x10) != 0)
                    Buf = "Overload / Ph Unbal";
                else
                    Buf = "Overload";
            }
            else if ((led_byte2 & 0x02) != 0)
                Buf = "Ground fault";
            else
                Buf = "";
        }

        /// <summary>	
        /// <c>static printing function for Motor State</c>
        /// </summary>
        private static void ms_print(byte led_byte2, byte led_byte1, out string Buf)
        {
            // Run bits 0x60 in led_byte1 win over trip bits. Otherwise any of 0x02, 0x04, 0x08,
            // 0x20 or 0x40 in led_byte2 means Tripped; for example, led_byte1 0x00 with led_byte2
            // 0x20 gives Tripped.
            if ((led_byte1 & 0x60) != 0)	// run
                Buf = "On";
            else if ((led_byte2 & 0x6e) != 0)
                Buf = "Tripped";
            else
                Buf = "Off";
        }

        /// <summary>	
        /// <c>static function to convert a raw phase value to amps for the NEMA size</c>
        /// </summary>
        private static float SAMMS_amps(byte nema, ushort value)
        {
            // Each NEMA size has its own multiplier and divisor. The product is computed as a
            // 64-bit unsigned value, truncated to whole tenths, cast to ushort and divided by 10.
            // For example, size 3 with raw 1000 gives 10270000 / 10000 = 1027, so 102.7 A, and
            // size 1 with raw 1000 gives 64186000 / 1000000 = 64, so 6.4 A.
            switch (nema)
            {
                case 0:
                    return (0.0f);	// special case for no control mode
                case 1:
                    return ((ushort)((64186UL * value) / (1000000)) / 10.0f);
                case 2:
                    return ((ushort)((25674UL * value) / (100000)) / 10.0f);
                case 3:
                    return ((ushort)((10270UL * value) / (10000)) / 10.0f);
                case 4:
                    return ((ushort)((15405UL * value) / (10000)) / 10.0f);
                case 5:
                    return ((ushort)((19256UL * value) / (10000)) / 10.0f);
                case 6:
                    return ((ushort)((38512UL * value) / (10000)) / 10.0f);
                case 7:
                    return ((ushort)((57768UL * value) / (10000)) / 10.0f);
                case 8:
                    return ((ushort)((11554UL * value) / (1000)) / 10.0f);
                case 9:
                    return ((ushort)((23107UL * value) / (1000)) / 10.0f);
                // Codes above 9 return 0, the same as code 0.
                default:
                    return (0);
            }
        }

        /// <summary>	
        /// <c>static function to generate ground fault amps</c>
        /// </summary>
        private static float SAMMS_gnd_amps(byte nema, ushort value)
        {
            // Same scheme as SAMMS_amps with ground-current factors: size 3 with raw 1000 gives
            // 17116000 / 100000 = 171, so 17.1 A.
            switch (nema)
            {
                case 0:
                    return (0.0f);	// special case for no control mode
                case 1:
                    return ((ushort)((10698UL * value) / (1000000)) / 10.0f);
                case 2:
                    return ((ushort)((42791UL * value) / (1000000)) / 10.0f);
                case 3:
                    return ((ushort)((17116UL * value) / (100000)) / 10.0f);
                case 4:
                    return ((ushort)((25674UL * value) / (100000)) / 10.0f);
                case 5:
                    return ((ushort)((32093UL * value) / (100000)) / 10.0f);
                case 6:
                    return ((ushort)((64186UL * value) / (100000)) / 10.0f);
                case 7:
                    return ((ushort)((96279UL * value) / (100000)) / 10.0f);
                case 8:
                    return ((ushort)((19256UL * value) / (10000)) / 10.0f);
                case 9:
                    return ((ushort)((38512UL * value) / (10000)) / 10.0f);
                default:
                    return (0);
            }
        }


        /// <summary>	
        /// <c>Format a string with register value, overrides base class</c>
        /// <param name="R">register</param>
        /// <param name="Buf">Buffer to pack</param>
        /// </summary>
        public override void Sprintf(Register R, out string Buf)
        {
            // Switches on the register's data type, and any type without a case here is formatted
            // by base.Sprintf. Several cases read other registers' current values, such as NEMA,
            // Motor or Target, so those must have been filled by a reply first.
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TTimer_SAMMS:	// TTimer_SAMMS
                    // Timer 0 means off; any other byte is shown as its decimal value.
                    if (R.Value[0] == 0)
                        Buf = "Off";
                    else
                        Buf = $"{R.Value[0]}";

                    break;
                // The flash registers all hold the whole of detail byte 11, so each type picks its
                // own bit. For byte 0x22, ground-fault and overload flash read On and the rest
                // read Off.
                case (ushort)DataTypes.TFlashGF_SAMMS: // TFlashGF_SAMMS
                    if ((R.Value[0] & 0x02) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashExtTrip_SAMMS:	// TFlashExtTrip_SAMMS
                    if ((R.Value[0] & 0x08) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashUnbal_SAMMS:	// TFlashUnbal_SAMMS
                    if ((R.Value[0] & 0x10) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashOL_SAMMS:	// TFlashOL_SAMMS
                    if ((R.Value[0] & 0x20) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashImpTrip_SAMMS:	// TFlashImpTrip_SAMMS
                    if ((R.Value[0] & 0x80) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                // The trip-indication registers all hold detail byte 12 and likewise each test one
                // bit.
                case (ushort)DataTypes.TOnExtTrip_SAMMS:	// TOnExtTrip_SAMMS
                    if ((R.Value[0] & 0x08) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnUnbal_SAMMS:	// TOnUnbal_SAMMS
                    if ((R.Value[0] & 0x10) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnOL_SAMMS:	// TOnOL_SAMMS
                    if ((R.Value[0] & 0x20) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnIncompleteSeq_SAMMS:	// TOnIncompleteSeq_SAMMS
                    if ((R.Value[0] & 0x40) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnImpTrip_SAMMS:	// TOnImpTrip_SAMMS
                    if ((R.Value[0] & 0x80) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;

                // Here + binds tighter than &, so the two bytes are combined first and then bit 15
                // is cleared: bytes 0x83 and 0x20 give 0x8320 & 0x7fff = 800. The amps use the
                // current NEMA_SAMMS value, and no Scale or Offset is applied to the trip value.
                case (ushort)DataTypes.TTrip_SAMMS:	// TTrip_SAMMS
                    Buf = string.Format("{0:F1}", SAMMS_amps(Regs[(int)RegEnum.NEMA_SAMMS].Value[0],
                        (ushort)(256 * R.Value[0] + R.Value[1] & 0x7fff)));
                    break;
                // NEMA_SAMMS comes from the same detail reply as the phase bytes, so both are
                // refreshed together. The register's own Scale and Offset are then applied to the
                // amps.
                case (ushort)DataTypes.TPhase_SAMMS: // TPhase_SAMMS
                    Buf = string.Format("{0:F1}",
                                         (R.Scale * (R.Offset + SAMMS_amps(Regs[(int)RegEnum.NEMA_SAMMS].Value[0],
                                                                           (ushort)(256 * R.Value[0] + R.Value[1])))));
                    break;
                case (ushort)DataTypes.TGround_SAMMS: // TGround_SAMMS
                    Buf = string.Format("{0:F1}",
                                         (R.Scale * (R.Offset + SAMMS_gnd_amps(Regs[(int)RegEnum.NEMA_SAMMS].Value[0],
                                                                               (ushort)(256 * R.Value[0] + R.Value[1])))));
                    break;
                // Plain big-endian count; for example, 0x00 and 0xFA give 250.
                case (ushort)DataTypes.TMSBFirst_SAMMS:	// TMSBFirst_SAMMS
                    Buf = string.Format("{0}", 256 * R.Value[0] + R.Value[1]);
                    break;
                case (ushort)DataTypes.TWatchdog_SAMMS:	// TWatchdog_SAMMS
                    wd_print(R.Value[0], out Buf);
                    break;
                // The arguments follow pu_print's order flash_led, led_byte1, led_byte2. They are
                // this register's flash byte, the Motor register's second byte for the hot-motor
                // test, and this register's second byte for unbalance.
                case (ushort)DataTypes.TPickup_SAMMS:	// TPickup_SAMMS
                    pu_print(R.Value[0], Regs[(int)RegEnum.Motor_SAMMS].Value[1], R.Value[1], out Buf);
                    break;
                case (ushort)DataTypes.TTarget_SAMMS:	// TTarget_SAMMS
                    tar_print(R.Value[0], out Buf);
                    break;
                // Motor state uses the Target register's byte as trip bits and this register's
                // second byte as run bits.
                case (ushort)DataTypes.TMotor_SAMMS:	// TMotor_SAMMS
                    ms_print(Regs[(int)RegEnum.Target_SAMMS].Value[0], R.Value[1], out Buf);
                    break;
                case (ushort)DataTypes.TFLC1_SAMMS:	// TFLC1_SAMMS
                    // Full-load codes are offsets whose base depends on NEMA1_SAMMS: sizes 1 to 3
                    // give tenths of an amp, sizes 4 to 8 whole amps, and size 9 steps of two
                    // amps. For example, size 3 with code 53 shows (53 + 47) / 10 = 10.0, and size
                    // 9 with code 21 shows (21 + 79) * 2 = 200.
                    var nema = Regs[(int)RegEnum.NEMA1_SAMMS].Value[0];
                    switch (nema)
                    {
                        case 0:
                            Buf = "";
                            break; // special case for no control mode
                        case 1:
                            Buf = string.Format("{0:F1}", (R.Value[0] + 2) / 10.0);
                            break;
                        case 2:
                            Buf = string.Format("{0:F1}", (R.Value[0] + 11) / 10.0);
                            break;
                        case 3:
                            Buf = string.Format("{0:F1}", (R.Value[0] + 47) / 10.0);
                            break;
                        case 4:
                            Buf = string.Format("{0}", R.Value[0] + 9);
                            break;
                        case 5:
                            Buf = string.Format("{0}", R.Value[0] + 9);
                            break;
                        case 6:
                            Buf = string.Format("{0}", R.Value[0] + 19);
                            break;
                        case 7:
                            Buf = string.Format("{0}", R.Value[0] + 39);
                            break;
                        case 8:
                            Buf = string.Format("{0}", R.Value[0] + 79);
                            break;
                        case 9:
                            Buf = string.Format("{0}", (ushort)(R.Value[0] + 79) * 2);
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TFLC2_SAMMS:	// TFLC2_SAMMS
                    // Same table as TFLC1_SAMMS, keyed by NEMA2_SAMMS instead.
                    var nem1 = Regs[(int)RegEnum.NEMA2_SAMMS].Value[0];
                    switch (nem1)
                    {
                        case 0:
                            Buf = "";
                            break; // special case for no control mode
                        case 1:
                            Buf = string.Format("{0:F1}", (R.Value[0] + 2) / 10.0);
                            break;
                        case 2:
                            Buf = string.Format("{0:F1}", (R.Value[0] + 11) / 10.0);
                            break;
                        case 3:
                            Buf = string.Format("{0:F1}", (R.Value[0] + 47) / 10.0);
                            break;
                        case 4:
                            Buf = string.Format("{0}", R.Value[0] + 9);
                            break;
                        case 5:
                            Buf = string.Format("{0}", R.Value[0] + 9);
                            break;
                        case 6:
                            Buf = string.Format("{0}", R.Value[0] + 19);
                            break;
                        case 7:
                            Buf = string.Format("{0}", R.Value[0] + 39);
                            break;
                        case 8:
                            Buf = string.Format("{0}", R.Value[0] + 79);
                            break;
                        case 9:
                            Buf = string.Format("{0}", (ushort)(R.Value[0] + 79) * 2);
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TCTRatio_SAMMS:	// TCTRatio_SAMMS
                    // Codes 0 to 14 map to fixed ratio text; any other code gives an empty string.
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "OFF";
                            break;
                        case 1:
                            Buf = "30:5";
                            break;
                        case 2:
                            Buf = "40:5";
                            break;
                        case 3:
                            Buf = "50:5";
                            break;
                        case 4:
                            Buf = "75:5";
                            break;
                        case 5:
                            Buf = "100:5";
                            break;
                        case 6:
                            Buf = "150:5";
                            break;
                        case 7:
                            Buf = "200:5";
                            break;
                        case 8:
                            Buf = "250:5";
                            break;
                        case 9:
                            Buf = "300:5";
                            break;
                        case 10:
                            Buf = "400:5";
                            break;
                        case 11:
                            Buf = "500:5";
                            break;
                        case 12:
                            Buf = "600:5";
                            break;
                        case 13:
                            Buf = "800:5";
                            break;
                        case 14:
                            Buf = "1000:5";
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TNEMA_SAMMS:	// TNEMA_SAMMS
                    // NEMA codes 1 to 9 map to size labels; 0 shows OFF and anything else gives an
                    // empty string.
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "OFF";
                            break; // special case for no control mode
                        case 1:
                            Buf = "1A";
                            break;
                        case 2:
                            Buf = "1B";
                            break;
                        case 3:
                            Buf = "1C";
                            break;
                        case 4:
                            Buf = "2A";
                            break;
                        case 5:
                            Buf = "2B";
                            break;
                        case 6:
                            Buf = "3";
                            break;
                        case 7:
                            Buf = "4";
                            break;
                        case 8:
                            Buf = "5";
                            break;
                        case 9:
                            Buf = "6";
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TGFPu_SAMMS:	// TGFPu_SAMMS
                    // Two bytes, high first: 0x01 and 0x2C show 300.
                    Buf = string.Format("{0}", R.Value[0] * 256 + R.Value[1]);
                    break;
                case (ushort)DataTypes.TJamPu_SAMMS:	// TJamPu_SAMMS
                    // Code 4 shows 4 * 5 + 100 = 120; Setd reverses this.
                    Buf = string.Format("{0}", R.Value[0] * 5 + 100);
                    break;
                case (ushort)DataTypes.TModel_SAMMS:	// TModel_SAMMS
                    // Model codes are matched exactly; 0x11 is 17, distinct from the decimal 11 in
                    // the first case.
                    switch (R.Value[0])
                    {
                        case 11:
                            Buf = "SAMMS 1";
                            break;
                        case 20:
                            Buf = "SAMMS 2";
                            break;
                        case 24:
                            Buf = "SAMMS 3";
                            break;
                        case 0x11:
                            Buf = "SAMMS MVE";
                            break;
                        case 0xff:
                            Buf = "SAMMS MVX";
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TSWRev_SAMMS:	// TSWRev_SAMMS
                    // Value[0] is the generation byte that TDType_SAMMS also reads. Generation 4
                    // keeps only the low nibble of Value[1], so 0x35 shows 5, because the high
                    // nibble holds the variant decoded by TDType_SAMMS.
                    switch (R.Value[0])
                    {
                        case 1:
                        case 2:
                        case 3:
                            Buf = string.Format("{0}", R.Value[1]);
                            break;
                        case 4:
                            Buf = string.Format("{0}", R.Value[1] % 16);
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TDType_SAMMS:	// TDType_SAMMS
                    switch (R.Value[0])
                    {
                        case 1:
                            Buf = "SAMMS 1";
                            break;
                        case 2:
                            Buf = "SAMMS 2";
                            break;
                        case 3:
                            Buf = "SAMMS 3";
                            break;
                        case 4:
                            // For generation 4, the high nibble of Value[1] selects the variant
                            // text; 0x35 & 0xf0 = 0x30 selects the first case.
                            switch (R.Value[1] & 0xf0)
                            {
                                case 0x30:
                                    Buf = "SAMMS LVE";
                                    break;
                                case 0x00:
                                    Buf = "SAMMS LVX";
                                    break;
                                case 0xb0:
                                    Buf = "SAMMS MVE";
                                    break;
                                case 0x80:
                                    Buf = "SAMMS MVX";
                                    break;
                                default:
                                    Buf = "";
                                    break;
                            }

                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                // Each enable flag tests its own bit of setup byte 10 and names the two states.
                // Loss and ground fault choose between protection and warning; the others choose
                // between protection or enabled and disabled.
                case (ushort)DataTypes.TLossEn_SAMMS:	// TLossEn_SAMMS
                    if ((R.Value[0] & 0x2) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                case (ushort)DataTypes.TJamEn_SAMMS:	// TJamEn_SAMMS
                    if ((R.Value[0] & 0x4) != 0)
                        Buf = "protection";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TEmergEn_SAMMS:	// TEmergEn_SAMMS
                    if ((R.Value[0] & 0x8) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TUnbalEn_SAMMS:	// TUnbalEn_SAMMS
                    if ((R.Value[0] & 0x10) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TAutoEn_SAMMS:	// TAutoEn_SAMMS
                    if ((R.Value[0] & 0x20) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                // Bit 0x40 set shows a service factor of 1.15; clear shows 1.0.
                case (ushort)DataTypes.TServEn_SAMMS:	// TServEn_SAMMS
                    if ((R.Value[0] & 0x40) != 0)
                        Buf = "1.15";
                    else
                        Buf = "1.0";
                    break;
                case (ushort)DataTypes.TGndEn_SAMMS:	// TGndEn_SAMMS
                    if ((R.Value[0] & 0x80) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                default:
                    base.Sprintf(R, out Buf);
                    return;
            }
        }

        /// <summary>	
        /// <c>Format a string with specified value, overrides base class</c>
        /// <param name="R">register</param>
        /// <param name="V">value</param>
        /// <param name="Buf">buffer to hold return string value</param>
        /// </summary>
        public override void SprintfdValue(Register R, double V, out string Buf)
        {
            // Formats an arbitrary number V as if it were this register's value, reading V in the
            // layout that dValue returns for the type. Flag types cast V to a byte and test the
            // same bits as Sprintf.
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TTimer_SAMMS:
                    if ((byte)V == 0)	// TTimer_SAMMS
                        Buf = "Off";
                    else
                        Buf = $"{(byte)V}";

                    break;
                case (ushort)DataTypes.TFlashGF_SAMMS: // TFlashGF_SAMMS
                    if (((byte)V & 0x02) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashExtTrip_SAMMS:	// TFlashExtTrip_SAMMS
                    if (((byte)V & 0x08) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashUnbal_SAMMS:	// TFlashUnbal_SAMMS
                    if (((byte)V & 0x10) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashOL_SAMMS:	// TFlashOL_SAMMS
                    if (((byte)V & 0x20) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashImpTrip_SAMMS:	// TFlashImpTrip_SAMMS
                    if (((byte)V & 0x80) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnExtTrip_SAMMS:	// TOnExtTrip_SAMMS
                    if (((byte)V & 0x08) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnUnbal_SAMMS:	// TOnUnbal_SAMMS
                    if (((byte)V & 0x10) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnOL_SAMMS:	// TOnOL_SAMMS
                    if (((byte)V & 0x20) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnIncompleteSeq_SAMMS:	// TOnIncompleteSeq_SAMMS
                    if (((byte)V & 0x40) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnImpTrip_SAMMS:	// TOnImpTrip_SAMMS
                    if (((byte)V & 0x80) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                // V is taken as amps already, so no NEMA conversion is done here, only formatting
                // to one decimal.
                case (ushort)DataTypes.TPhase_SAMMS:
                case (ushort)DataTypes.TGround_SAMMS:
                case (ushort)DataTypes.TTrip_SAMMS:
                    Buf = string.Format("{0:F1}", V);
                    break;
                case (ushort)DataTypes.TMSBFirst_SAMMS:	// TMSBFirst_SAMMS
                    Buf = string.Format("{0}", (ushort)V);
                    break;
                case (ushort)DataTypes.TWatchdog_SAMMS:	// TWatchdog_SAMMS
                    wd_print((byte)V, out Buf);
                    break;
                case (ushort)DataTypes.TPickup_SAMMS:	// TPickup_SAMMS
                    // V is unpacked by byte position: bits 8 to 15 are the flash byte, bits 16 to
                    // 23 the hot-motor byte, and bits 0 to 7 the unbalance byte. For V = 0x2210
                    // the flash byte is 0x22, the low byte is 0x10 and the hot-motor byte is 0.
                    pu_print((byte)(((int)V / 0x100) % 0x100), (byte)((int)V / 0x10000 % 0x100),
                              (byte)((long)V % 0x100), out Buf);
                    break;
                case (ushort)DataTypes.TTarget_SAMMS:	// TTarget_SAMMS
                    tar_print((byte)V, out Buf);
                    break;
                case (ushort)DataTypes.TMotor_SAMMS:	// TMotor_SAMMS
                    // Reverses dValue's packing, with the Target byte high and the run bits low.
                    // For example, V = 0x2040 gives led_byte2 0x20 and led_byte1 0x40, so On.
                    ms_print((byte)((short)V / 0x100), (byte)((short)V % 0x100), out Buf);
                    break;
                case (ushort)DataTypes.TFLC1_SAMMS:	// TFLC1_SAMMS
                    // V is already the current, so NEMA1_SAMMS only decides the decimals: one
                    // decimal for sizes 1 to 3, a whole number for sizes 4 to 9.
                    var nema = Regs[(int)RegEnum.NEMA1_SAMMS].Value[0];
                    switch (nema)
                    {
                        case 0:
                            Buf = "";
                            break; // special case for no control mode
                        case 1:
                        case 2:
                        case 3:
                            Buf = string.Format("{0:F1}", V);
                            break;
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            Buf = string.Format("{0}", (ushort)V);
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TFLC2_SAMMS:	// TFLC2_SAMMS
                    var nem1 = Regs[(int)RegEnum.NEMA2_SAMMS].Value[0];
                    switch (nem1)
                    {
                        case 0:
                            Buf = "";
                            break; // special case for no control mode
                        case 1:
                        case 2:
                        case 3:
                            Buf = string.Format("{0:F1}", V);
                            break;
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            Buf = string.Format("{0}", (ushort)V);
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TNEMA_SAMMS:	// TNEMA_SAMMS
                    // Same labels as Sprintf's NEMA case, keyed by the integer part of V.
                    switch ((int)V)
                    {
                        case 0:
                            Buf = "OFF";
                            break; // special case for no control mode
                        case 1:
                            Buf = "1A";
                            break;
                        case 2:
                            Buf = "1B";
                            break;
                        case 3:
                            Buf = "1C";
                            break;
                        case 4:
                            Buf = "2A";
                            break;
                        case 5:
                            Buf = "2B";
                            break;
                        case 6:
                            Buf = "3";
                            break;
                        case 7:
                            Buf = "4";
                            break;
                        case 8:
                            Buf = "5";
                            break;
                        case 9:
                            Buf = "6";
                            break;
                        default:
                            Buf = "";
                            break;
                    }

                    break;
                case (ushort)DataTypes.TLossEn_SAMMS:	// TLossEn_SAMMS
                    if (((byte)V & 0x2) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                case (ushort)DataTypes.TJamEn_SAMMS:	// TJamEn_SAMMS
                    if (((byte)V & 0x4) != 0)
                        Buf = "protection";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TEmergEn_SAMMS:	// TEmergEn_SAMMS
                    if (((byte)V & 0x8) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TUnbalEn_SAMMS:	// TUnbalEn_SAMMS
                    if (((byte)V & 0x10) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TAutoEn_SAMMS:	// TAutoEn_SAMMS
                    if (((byte)V & 0x20) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TServEn_SAMMS:	// TServEn_SAMMS
                    if (((byte)V & 0x40) != 0)
                        Buf = "1.15";
                    else
                        Buf = "1.0";
                    break;
                case (ushort)DataTypes.TGndEn_SAMMS:	// TGndEn_SAMMS
                    if (((byte)V & 0x80) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                default:
                    base.SprintfdValue(R, V, out Buf);
                    return;
            }
        }

        /// <summary>	
        /// <c>Return double value for a given register, overrides base class</c>
        /// <param name="R">register</param>
        /// </summary>
        public override double dValue(Register R)
        {
            // Returns a number for each device type. Flag types return the masked bit itself, so a
            // set overload flag reads 0x20 rather than 1.
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TTimer_SAMMS:
                    return (R.Value[0]);	// TTimer_SAMMS

                case (ushort)DataTypes.TFlashGF_SAMMS:
                    // TFlashGF_SAMMS
                    return (R.Value[0] & 0x02);
                case (ushort)DataTypes.TFlashExtTrip_SAMMS:	// TFlashExtTrip_SAMMS
                    return (R.Value[0] & 0x08);
                case (ushort)DataTypes.TFlashUnbal_SAMMS:	// TFlashUnbal_SAMMS
                    return (R.Value[0] & 0x10);
                case (ushort)DataTypes.TFlashOL_SAMMS:	// TFlashOL_SAMMS
                    return (R.Value[0] & 0x20);
                case (ushort)DataTypes.TFlashImpTrip_SAMMS:	// TFlashImpTrip_SAMMS
                    return (R.Value[0] & 0x80);
                case (ushort)DataTypes.TOnExtTrip_SAMMS:	// TOnExtTrip_SAMMS
                    return (R.Value[0] & 0x08);
                case (ushort)DataTypes.TOnUnbal_SAMMS:	// TOnUnbal_SAMMS
                    return (R.Value[0] & 0x10);
                case (ushort)DataTypes.TOnOL_SAMMS:	// TOnOL_SAMMS
                    return (R.Value[0] & 0x20);
                case (ushort)DataTypes.TOnIncompleteSeq_SAMMS:	// TOnIncompleteSeq_SAMMS
                    return (R.Value[0] & 0x40);
                case (ushort)DataTypes.TOnImpTrip_SAMMS:	// TOnImpTrip_SAMMS
                    return (R.Value[0] & 0x80);
                case (ushort)DataTypes.TTrip_SAMMS:	// TTrip_SAMMS
                    // Same precedence as in Sprintf: the bytes are combined, then bit 15 is
                    // cleared before conversion.
                    return (SAMMS_amps(Regs[(int)RegEnum.NEMA_SAMMS].Value[0],
                              (ushort)(256 * R.Value[0] + R.Value[1] & 0x7fff)));
                case (ushort)DataTypes.TPhase_SAMMS: // TPhase_SAMMS
                    return (R.Scale * (R.Offset +
                                        SAMMS_amps(Regs[(int)RegEnum.NEMA_SAMMS].Value[0],
                                                   (ushort)(256 * R.Value[0] + R.Value[1]))));
                case (ushort)DataTypes.TGround_SAMMS: // TGround_SAMMS
                    return (R.Scale * (R.Offset + SAMMS_gnd_amps(Regs[(int)RegEnum.NEMA_SAMMS].Value[0],
                                                                 (ushort)(256 * R.Value[0] + R.Value[1]))));
                case (ushort)DataTypes.TMSBFirst_SAMMS:	// TMSBFirst_SAMMS
                    return (256 * R.Value[0] + R.Value[1]);
                case (ushort)DataTypes.TWatchdog_SAMMS:	// TWatchdog_SAMMS
                    return (R.Value[0] & 0x04);
                case (ushort)DataTypes.TPickup_SAMMS:	// TPickup_SAMMS
                    // Packs the masked flash byte into bits 8 to 15 and the unbalance bit into the
                    // low byte, the layout SprintfdValue unpacks. For example, flash 0xFF and
                    // status 0x3F give 0xBA10.
                    return (0x100 * (R.Value[0] & 0xba) + (R.Value[1] & 0x10));
                case (ushort)DataTypes.TTarget_SAMMS:	// TTarget_SAMMS
                    return (R.Value[0] & 0x7a);
                case (ushort)DataTypes.TMotor_SAMMS:	// TMotor_SAMMS
                    // Packs the Target byte above the run bits: Target 0x20 and motor byte 0x40
                    // give 0x2040.
                    return (0x100 * Regs[(int)RegEnum.Target_SAMMS].Value[0] + (R.Value[1] & 0x60));
                case (ushort)DataTypes.TFLC1_SAMMS: // TFLC1_SAMMS
                    // Same offset table as Sprintf, returned as a number; for example, code 53 at
                    // size 3 gives 10.0.
                    var nema = Regs[(int)RegEnum.NEMA1_SAMMS].Value[0];
                    switch (nema)
                    {
                        case 0:
                            return (0);	// special case for no control mode
                        case 1:
                            return ((R.Value[0] + 2) / 10.0);
                        case 2:
                            return ((R.Value[0] + 11) / 10.0);
                        case 3:
                            return ((R.Value[0] + 47) / 10.0);
                        case 4:
                            return (R.Value[0] + 9);
                        case 5:
                            return (R.Value[0] + 9);
                        case 6:
                            return (R.Value[0] + 19);
                        case 7:
                            return (R.Value[0] + 39);
                        case 8:
                            return (R.Value[0] + 79);
                        case 9:
                            return ((ushort)(R.Value[0] + 79) * 2);
                        default:
                            return (0);
                    }
                case (ushort)DataTypes.TFLC2_SAMMS: // TFLC2_SAMMS
                    var nem1 = Regs[(int)RegEnum.NEMA2_SAMMS].Value[0];
                    switch (nem1)
                    {
                        case 0:
                            return (0);	// special case for no control mode
                        case 1:
                            return ((R.Value[0] + 2) / 10.0);
                        case 2:
                            return ((R.Value[0] + 11) / 10.0);
                        case 3:
                            return ((R.Value[0] + 47) / 10.0);
                        case 4:
                            return (R.Value[0] + 9);
                        case 5:
                            return (R.Value[0] + 9);
                        case 6:
                            return (R.Value[0] + 19);
                        case 7:
                            return (R.Value[0] + 39);
                        case 8:
                            return (R.Value[0] + 79);
                        case 9:
                            return ((ushort)(R.Value[0] + 79) * 2);
                        default:
                            return (0);
                    }
                // NEMA and CT ratio return the raw code, not a size or a ratio.
                case (ushort)DataTypes.TNEMA_SAMMS:	// TNEMA_SAMMS
                case (ushort)DataTypes.TCTRatio_SAMMS:	// TCTRatio_SAMMS
                    return (R.Value[0]);
                case (ushort)DataTypes.TGFPu_SAMMS:	// TGFPu_SAMMS
                    return (R.Value[0] * 256 + R.Value[1]);
                case (ushort)DataTypes.TJamPu_SAMMS:	// TJamPu_SAMMS
                    return (R.Value[0] * 5 + 100);
                case (ushort)DataTypes.TEmergEn_SAMMS:	// TEmergEn_SAMMS
                    return (R.Value[0] & 0x8);
                case (ushort)DataTypes.TAutoEn_SAMMS:	// TAutoEn_SAMMS
                    return (R.Value[0] & 0x20);
                case (ushort)DataTypes.TLossEn_SAMMS:	// TLossEn_SAMMS
                    return (R.Value[0] & 0x2);
                case (ushort)DataTypes.TGndEn_SAMMS:	// TGndEn_SAMMS
                    return (R.Value[0] & 0x80);
                default:
                    return (base.dValue(R));
            }
        }


        /// <summary>	
        /// <c>Set register to value given, overrides base class</c>
        /// <param name="R">register</param>
        /// <param name="V">Value</param>
        /// </summary>
        public override void Setd(Register R, double V)
        {
            // Holds the new value in the register's raw byte layout; the cases here fill at most
            // two bytes.
            var Buf = new byte[8];
            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TTimer_SAMMS:
                case (ushort)DataTypes.TNEMA_SAMMS:
                    // NEMA and timer codes are stored as the truncated byte of V.
                    Buf[0] = (byte)V;
                    break;	// TNEMA_SAMMS, TTimer_SAMMS
                case (ushort)DataTypes.TMSBFirst_SAMMS:	// TMSBFirst_SAMMS
                    // High byte first; V = 300 gives 1 and 44.
                    Buf[0] = (byte)((short)V / 0x100);
                    Buf[1] = (byte)((short)V % 0x100);
                    break;
                case (ushort)DataTypes.TFLC1_SAMMS:
                    // Reverses the full-load table: subtract the size's base and add 0.5 before
                    // truncating, which rounds. For example, size 3 with V = 10.0 gives 100 - 47 +
                    // 0.5 = 53.5, stored as 53, and size 9 with V = 200 gives 100 - 79 + 0.5 =
                    // 21.5, stored as 21.
                    var nema = Regs[(int)RegEnum.NEMA1_SAMMS].Value[0];
                    switch (nema)
                    {
                        case 0:
                            // For size 0 or an unknown size the method returns before R.Set, so
                            // nothing is handed to the register.
                            return;	// special case for no control mode
                        case 1:
                            Buf[0] = (byte)(V * 10.0 - 2 + 0.5);
                            break;
                        case 2:
                            Buf[0] = (byte)(V * 10.0 - 11 + 0.5);
                            break;
                        case 3:
                            Buf[0] = (byte)(V * 10.0 - 47 + 0.5);
                            break;
                        case 4:
                            Buf[0] = (byte)(V - 9 + 0.5);
                            break;
                        case 5:
                            Buf[0] = (byte)(V - 9 + 0.5);
                            break;
                        case 6:
                            Buf[0] = (byte)(V - 19 + 0.5);
                            break;
                        case 7:
                            Buf[0] = (byte)(V - 39 + 0.5);
                            break;
                        case 8:
                            Buf[0] = (byte)(V - 79 + 0.5);
                            break;
                        case 9:
                            Buf[0] = (byte)(V / 2 - 79 + 0.5);
                            break;
                        default:
                            return;
                    }

                    break;
                case (ushort)DataTypes.TFLC2_SAMMS:	// TFLC2_SAMMS
                    var nem1 = Regs[(int)RegEnum.NEMA2_SAMMS].Value[0];
                    switch (nem1)
                    {
                        case 0:
                            return;	// special case for no control mode
                        case 1:
                            Buf[0] = (byte)(V * 10.0 - 2 + 0.5);
                            break;
                        case 2:
                            Buf[0] = (byte)(V * 10.0 - 11 + 0.5);
                            break;
                        case 3:
                            Buf[0] = (byte)(V * 10.0 - 47 + 0.5);
                            break;
                        case 4:
                            Buf[0] = (byte)(V - 9 + 0.5);
                            break;
                        case 5:
                            Buf[0] = (byte)(V - 9 + 0.5);
                            break;
                        case 6:
                            Buf[0] = (byte)(V - 19 + 0.5);
                            break;
                        case 7:
                            Buf[0] = (byte)(V - 39 + 0.5);
                            break;
                        case 8:
                            Buf[0] = (byte)(V - 79 + 0.5);
                            break;
                        case 9:
                            Buf[0] = (byte)(V / 2 - 79 + 0.5);
                            break;
                        default:
                            return;
                    }

                    break;
                case (ushort)DataTypes.TGFPu_SAMMS:	// TGFPu_SAMMS
                    Buf[0] = (byte)((short)V / 0x100);
                    Buf[1] = (byte)((short)V % 0x100);
                    break;
                case (ushort)DataTypes.TJamPu_SAMMS:	// TJamPu_SAMMS
                    // Reverses 100 + 5 * code: V = 120 gives (120 - 100) / 5 = 4, and integer
                    // division drops any remainder.
                    Buf[0] = (byte)(((short)V - 100) / 5);
                    break;
                case (ushort)DataTypes.TLossEn_SAMMS:	// TLossEn_SAMMS
                case (ushort)DataTypes.TJamEn_SAMMS:	// TJamEn_SAMMS
                case (ushort)DataTypes.TEmergEn_SAMMS:	// TEmergEn_SAMMS
                case (ushort)DataTypes.TUnbalEn_SAMMS:	// TUnbalEn_SAMMS
                case (ushort)DataTypes.TAutoEn_SAMMS:	// TAutoEn_SAMMS
                case (ushort)DataTypes.TServEn_SAMMS:	// TServEn_SAMMS
                case (ushort)DataTypes.TGndEn_SAMMS:	// TGndEn_SAMMS
                    // The whole truncated value goes into byte 0. When Receive merges these
                    // registers, CopyRegSAMMS only tests OutValue[0] for nonzero, so 1 and 255 set
                    // the bit alike.
                    Buf[0] = (byte)V;
                    break;
                case (ushort)DataTypes.TOutput1_SAMMS:
                case (ushort)DataTypes.TOutput2_SAMMS:
                case (ushort)DataTypes.TOutput3_SAMMS:
                    break;	// outputs are set with an empty buffer
                default:
                    // Returns here so that R.Set below is not reached for types the base class
                    // encodes.
                    base.Setd(R, V);
                    return;
            }

            // Hands the filled bytes to the register; Poll and Receive later read OutValue and
            // SetRequest from it.
            R.Set(Buf);
        }

        /// <summary>	
        /// <c>Set a naming config for a register</c>
        /// <param name="objClientSecPerms">Client security context</param>
        /// <param name="Name">New name</param>
        /// <param name="Scale">Scale factor for values displayed</param>
        /// <param name="Offset">Offset added to value before multiplying by scale</param>
        /// </summary>
        public override void SetCustomNaming(Utils.ClientSecPerms objClientSecPerms, int RegID, string Name,
                                             double Scale, double Offset)
        {
            // Same pattern as InitRegInfo: this instance gets its own renamed RegisterInfo, so the
            // shared table and other devices keep their names. The in-memory change happens even
            // when the database is off.
            RegisterInfo NewName = new RegisterInfo(RegInfos[RegID]);
            NewName.Name = Name;
            Regs[RegID].Info = NewName;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;
            if (UseAEM_DB)
            {
                DAL.Registers OBJ = new DAL.Registers();
                // Stores name, scale and offset, the same fields InitRegInfo reads back from the
                // custom register list.
                OBJ.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }

        /// <summary>	
        /// <c>Poll for values - overrides base class</c>
        /// </summary>
        /// <remarks>
        /// There is a base class, but the polling is device dependent, so we written a new one
        /// Setup packets for any registers with requests
        /// This is a good example that some SEA/LLI devices send multiple packets to get their values.
        /// </remarks>
        public override void Poll()
        {
            // Logged at DEBUG level on every call.
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", EventLogEntryType.Information);
            try
            {
                // The first pass turns register flags into packet Send flags. Several registers on
                // one packet just set the same flag, so each packet goes out at most once per
                // Poll.
                for (int R = 0; R < NumRegs; R++)
                {
                    // The range check skips entries of -1 and any number outside the packet list.
                    if (Regs[R].SetRequest && RegPktInfos[R].SetPkt >= 0 && RegPktInfos[R].SetPkt < NumPkts)
                        Pkts[RegPktInfos[R].SetPkt].Send = true;

                    // A register with neither a pending read nor a nonzero ContinGet needs no
                    // request; its SetRequest has already been handled above.
                    if (!Regs[R].GetRequest && Regs[R].ContinGet == 0) continue;
                    
                    if (RegPktInfos[R].GetPkt >= 0 && RegPktInfos[R].GetPkt < NumPkts)
                        Pkts[RegPktInfos[R].GetPkt].Send = true;
                }

                // The second pass builds one outgoing packet for each flagged index, with a new
                // 255-byte data buffer.
                for (int i = 0; i < NumPkts; i++)
                    if (Pkts[i].Send)
                    {
                        Siemens.Automation.PMC.Comm.SBDPacket LLIPkt;
                        LLIPkt = new Siemens.Automation.PMC.Comm.SBDPacket();
                        LLIPkt.Data = new byte[255];
                        // MsgT, Len and Response start from this packet's PktInfo, and the switch
                        // below may override them.
                        LLIPkt.MsgT = PktInfos[i].MsgT;
                        LLIPkt.Len = PktInfos[i].Len;
                        LLIPkt.Addr = (byte)Address;
                        LLIPkt.Response = PktInfos[i].Response;
                        LLIPkt.Name = Name;
                        LLIPkt.DeviceType = Siemens.Automation.PMC.Comm.DeviceTypes.DevSAMMS;
                        switch (i)
                        {
                            // Send is left true for this index. Receive uses that flag to merge
                            // and send the real set packet, and to hold back ValueSet and
                            // GetRequest updates on the setup registers until it does.
                            case (int)PktEnum.SetControlParm_SAMMS:	// read current setup first, set is sent on its reply
                                LLIPkt.MsgT = PktInfos[(int)PktEnum.ReqSetup_SAMMS].MsgT;
                                LLIPkt.Len = PktInfos[(int)PktEnum.ReqSetup_SAMMS].Len;
                                LLIPkt.Response = PktInfos[(int)PktEnum.ReqSetup_SAMMS].Response;
                                break;
                            // Push buttons are collected into one three-byte packet. Byte 0 is the
                            // address, and bytes 1 and 2 both get one bit per command, Cmd1 0x01
                            // up to Cmd8 0x80; for example, pending Cmd3 and Cmd5 give 0x14 in
                            // both bytes.
                            case (int)PktEnum.SetPushButton_SAMMS:	// push button
                                // Cleared now, because this packet expects no reply.
                                Pkts[(int)PktEnum.SetPushButton_SAMMS].Send = false;
                                LLIPkt.Data[0] = (byte)Address;
                                LLIPkt.Data[1] = 0;
                                LLIPkt.Data[2] = 0;
                                if (Regs[(int)RegEnum.Cmd1_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd1_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x01;
                                    LLIPkt.Data[2] |= 0x01;
                                }
                                if (Regs[(int)RegEnum.Cmd2_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd2_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x02;
                                    LLIPkt.Data[2] |= 0x02;
                                }
                                if (Regs[(int)RegEnum.Cmd3_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd3_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x04;
                                    LLIPkt.Data[2] |= 0x04;
                                }
                                if (Regs[(int)RegEnum.Cmd4_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd4_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x08;
                                    LLIPkt.Data[2] |= 0x08;
                                }
                                if (Regs[(int)RegEnum.Cmd5_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd5_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x10;
                                    LLIPkt.Data[2] |= 0x10;
                                }
                                if (Regs[(int)RegEnum.Cmd6_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd6_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x20;
                                    LLIPkt.Data[2] |= 0x20;
                                }
                                if (Regs[(int)RegEnum.Cmd7_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd7_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x40;
                                    LLIPkt.Data[2] |= 0x40;
                                }
                                if (Regs[(int)RegEnum.Cmd8_SAMMS].SetRequest)
                                {
                                    Regs[(int)RegEnum.Cmd8_SAMMS].SetRequest = false;
                                    LLIPkt.Data[1] |= 0x80;
                                    LLIPkt.Data[2] |= 0x80;
                                }
                                break;
                            default:
                                // Set packets expect no reply, so their flag is cleared now.
                                // Request packets keep Send until Receive sees their reply.
                                if (!LLIPkt.Response)
                                    Pkts[i].Send = false;

                                {
                                    // For each register naming this packet as its set packet,
                                    // copies Size bytes of OutValue into the data at the
                                    // register's set offset. No register names a request packet
                                    // this way, so nothing is copied for requests.
                                    for (int R = 0; R < NumRegs; R++)
                                        if (RegPktInfos[R].SetPkt == i)
                                        {
                                            memcpy(ref LLIPkt.Data, RegPktInfos[R].SetOffset, Regs[R].OutValue, RegInfos[R].Size);	// copy data to packet			
                                            Regs[R].SetRequest = false;	// clear set request
                                        }
                                }
                                break;
                        }
                        ((Siemens.Automation.PMC.Comm.SBDProtocol)S).SendPacket(LLIPkt, LCB, this, LLIPkt,
                                                                                 TypeName);	// send the packet
                    }
            }
            catch (System.Exception e)
            {
                // A failure ends this Poll early and is logged only at DEBUG level. Flags already
                // set stay set for the next Poll.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDISAMMS.Poll " + e.Message, EventLogEntryType.Error);
            }
        }

        /// <summary>	
        /// <c>Copy back during receive</c>
        /// </summary>
        private static byte CopyRegSAMMS(Register R, byte D, byte Mask)
        {
            // Applies one pending enable request to the control byte. Mask has every bit set
            // except the register's own, so D &= Mask clears that bit and Mask ^ 0xff is that bit
            // alone. For example, D = 0x00 with Mask 0xfd gives 0x02 when OutValue[0] is 1 and
            // stays 0x00 when it is 0; with no pending request D is returned unchanged.
            if (R.SetRequest)
            {
                D &= Mask;
                if (R.OutValue[0] != 0) D |= (byte)(Mask ^ 0xff);
                R.SetRequest = false;
            }
            return D;
        }

        /// <summary>	
        /// <c>Receive packets - overrides base class</c>
        /// <remarks>
        /// There is a base class, but the polling is device dependent, so we written a new one
        /// </remarks>
        /// </summary>
        public override void
        Receive(Siemens.Automation.PMC.Comm.RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            LogWriteEntry(LogLevel.DDI, "DDISAMMS: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len,
                          EventLogEntryType.Information);
            // The base call runs first and may set Failed, in which case nothing is decoded here.
            base.Receive(Pkt, Err, P1, P2, Frm);// does the timer updates and some status check things
            if (Failed) return;			// quit if comm problem
            bool Found = false;
            int PktN = 0;
            // Finds the first PktInfos entry with the reply's message type. PktN is incremented
            // after the match, so it is stepped back by one: message type 3 matches index 21, PktN
            // ends at 22 and is corrected to 21. No match marks the device Failed.
            while (!Found && PktN < NumPkts)	// scan for receiving packet type
            {
                if (PktInfos[PktN].MsgT == Pkt.MsgT)
                    Found = true;
                PktN++;
            }
            if (Found)
                PktN--;
            else
            {
                Failed = true;
                return;
            }
            // The setup reply gets its own branch because a pending control-parameter set changes
            // how it is handled.
            if (PktN == (int)PktEnum.ReqSetup_SAMMS)
            {
                for (int R = 0; R < NumRegs; R++)	// process registers that want this packet
                    if (RegPktInfos[R].GetPkt == PktN)
                    {
                        // Registers with a data offset get their bytes copied at once, even while
                        // a set is pending, but are marked ValueSet only when none is pending.
                        if (RegPktInfos[R].GetOffset != -1)
                        {
                            Regs[R].Valuememcpy(Pkt.Data, RegPktInfos[R].GetOffset, Regs[R].Info.Size);
                            if (!Pkts[(int)PktEnum.SetControlParm_SAMMS].Send)
                                Regs[R].ValueSet = true;	// don't mark while a control parameter set is pending
                        }
                        else if (R == (int)RegEnum.Addr_SAMMS)
                        {
                            // The address register has no data offset, so its value comes from the
                            // reply header field DevT.
                            Regs[R].Value[0] = Pkt.DevT;	// special case of address is in message header
                            Regs[R].ValueSet = true;
                        }

                        // GetRequest is kept while a set is pending, so the next Poll reads the
                        // setup again and picks up the written values.
                        if (!Pkts[(int)PktEnum.SetControlParm_SAMMS].Send)
                            Regs[R].GetRequest = false;
                    }
                // A pending control set is completed from this reply: a new one-byte packet with
                // the control-parameter message type is built and sent.
                if (Pkts[(int)PktEnum.SetControlParm_SAMMS].Send)	// merge requested control parameters into current setup
                {
                    Pkts[(int)PktEnum.SetControlParm_SAMMS].Send = false;
                    Siemens.Automation.PMC.Comm.SBDPacket LLIPkt;
                    LLIPkt = new Siemens.Automation.PMC.Comm.SBDPacket();
                    LLIPkt.Data = new byte[255];
                    LLIPkt.MsgT = PktInfos[(int)PktEnum.SetControlParm_SAMMS].MsgT;
                    LLIPkt.Len = PktInfos[(int)PktEnum.SetControlParm_SAMMS].Len;
                    LLIPkt.Addr = (byte)Address;
                    LLIPkt.Response = PktInfos[(int)PktEnum.SetControlParm_SAMMS].Response;
                    LLIPkt.Name = Name;
                    // Starts from the device's current setup byte 10, so bits with no pending
                    // request keep their present state.
                    LLIPkt.Data[0] = Pkt.Data[10];
                    // Reset has no stored value; a pending request just sets bit 0x01 and is
                    // cleared here.
                    if (Regs[(int)RegEnum.CmdReset_SAMMS].SetRequest)
                    {
                        LLIPkt.Data[0] |= 0x01;
                        Regs[(int)RegEnum.CmdReset_SAMMS].SetRequest = false;
                    }
                    // Each call replaces one bit if that register has a pending request. For
                    // example, current byte 0x82 with loss protection set to 0 and autoreset set
                    // to 1 gives 0x82 & 0xfd = 0x80, then 0x80 | 0x20 = 0xA0.
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.LossProtEnable_SAMMS], LLIPkt.Data[0], 0xfd);
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.JamEnable_SAMMS], LLIPkt.Data[0], 0xfb);
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.RestartEnable_SAMMS], LLIPkt.Data[0], 0xf7);
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.UnbalEnable_SAMMS], LLIPkt.Data[0], 0xef);
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.AutoResetEnable_SAMMS], LLIPkt.Data[0], 0xdf);
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.ServiceFactor_SAMMS], LLIPkt.Data[0], 0xbf);
                    LLIPkt.Data[0] = CopyRegSAMMS(Regs[(int)RegEnum.GFProtEnable_SAMMS], LLIPkt.Data[0], 0x7f);
                    ((Siemens.Automation.PMC.Comm.SBDProtocol)S).SendPacket(LLIPkt, LCB, this, LLIPkt,
                                                                             TypeName);	// send the packet
                    // Returns before the Send clearing and callbacks at the end of the method, so
                    // no callbacks run for this setup reply.
                    return;
                }
            }
            else
            {
                // Every other reply fills all registers mapped to it, whether they asked or not,
                // and clears their GetRequest.
                for (int R = 0; R < NumRegs; R++)	// process registers that want this packet
                    if (RegPktInfos[R].GetPkt == PktN)
                    {
                        if (RegPktInfos[R].GetOffset != -1)
                        {
                            Regs[R].Valuememcpy(Pkt.Data, RegPktInfos[R].GetOffset, Regs[R].Info.Size);
                            Regs[R].ValueSet = true;
                        }
                        Regs[R].GetRequest = false;
                    }
            }
            // A detail reply copies the same raw byte into several registers, so these steps keep
            // only each register's own bits. Commands and inputs become exactly 0 or 1 to match
            // their On/Off string tables.
            if (PktN == (int)PktEnum.ReqDetail_SAMMS)	// reduce status bytes to single flags
            {
                if ((Regs[(int)RegEnum.OnAuto_SAMMS].Value[0] & 0x04) != 0)
                    Regs[(int)RegEnum.OnAuto_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnAuto_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.OnOff_SAMMS].Value[0] & 0x08) != 0)
                    Regs[(int)RegEnum.OnOff_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnOff_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.OnHand_SAMMS].Value[0] & 0x10) != 0)
                    Regs[(int)RegEnum.OnHand_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnHand_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.OnReverse_SAMMS].Value[0] & 0x20) != 0)
                    Regs[(int)RegEnum.OnReverse_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnReverse_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.OnForward_SAMMS].Value[0] & 0x40) != 0)
                    Regs[(int)RegEnum.OnForward_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnForward_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.OnStop_SAMMS].Value[0] & 0x80) != 0)
                    Regs[(int)RegEnum.OnStop_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnStop_SAMMS].Value[0] = 0;
                // For example, byte 24 = 0x28 sets Input1 (0x20) and Input3 (0x08) to 1 and Inputs
                // 2 and 4 to 0.
                if ((Regs[(int)RegEnum.Input1_SAMMS].Value[0] & 0x20) != 0)
                    Regs[(int)RegEnum.Input1_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input1_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.Input2_SAMMS].Value[0] & 0x10) != 0)
                    Regs[(int)RegEnum.Input2_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input2_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.Input3_SAMMS].Value[0] & 0x08) != 0)
                    Regs[(int)RegEnum.Input3_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input3_SAMMS].Value[0] = 0;
                if ((Regs[(int)RegEnum.Input4_SAMMS].Value[0] & 0x04) != 0)
                    Regs[(int)RegEnum.Input4_SAMMS].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input4_SAMMS].Value[0] = 0;
                // Multi-bit registers are masked rather than reduced. Watchdog keeps 0x04, Pickup
                // keeps its warning bits and its unbalance bit, Target keeps its trip bits, and
                // Motor keeps only the run bits of byte 1, the same masks dValue applies.
                Regs[(int)RegEnum.Watchdog_SAMMS].Value[0] &= 0x4;
                Regs[(int)RegEnum.Pickup_SAMMS].Value[0] &= (0xba);
                Regs[(int)RegEnum.Pickup_SAMMS].Value[1] &= 0x10;
                Regs[(int)RegEnum.Pickup_SAMMS].Value[2] = 0;
                Regs[(int)RegEnum.Target_SAMMS].Value[0] &= (0x7a);
                Regs[(int)RegEnum.Motor_SAMMS].Value[0] = 0;
                Regs[(int)RegEnum.Motor_SAMMS].Value[1] &= 0x60;
            }


            Pkts[PktN].Send = false;	// this packet is done sending
            // Callbacks fire for every register mapped to this packet after all the masking above,
            // so they see the final values.
            for (int R = 0; R < NumRegs; R++) // do callbacks for this packet
                if (RegPktInfos[R].GetPkt == PktN)
                    Regs[R].DoCallBacks();
        }


        /// <summary>	
        /// <c>Add SAMMS Device to database (static version)</c>
        /// </summary>
        public static string DBRegAdd()
        {
            // Writes the device's register definitions into the database and returns a status
            // text; any exception is returned as its message rather than thrown.
            try
            {
                SqlConnection objConnection = DDI.GetAEM_DB_Static();
                if (objConnection == null)
                    return "Error opening database";
                int DevTypeID = (int)Comm.DeviceTypes.DevSAMMS;
                // The static tables are built here because no instance has to exist when this
                // runs.
                InitStaticRegInfo();
                objConnection.Open();
                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.Connection = objConnection;
                    // Only add one if it is not there already (wrap in try so we don't care about exceptions)
                    try
                    {
                        objCommand.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (1, 'SEAbus');";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (1, 1, 1, 1);";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (2, 1, 2, 2);";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (3, 'SAMMS', 1387108685230113284);";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (3, 1);";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    try
                    {
                        objCommand.CommandText =
                            "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES (3, 2);";
                        objCommand.ExecuteNonQuery();
                    }
                    catch (System.Exception) { }
                    // Old register rows for this device type are deleted first, so the inserts
                    // below replace the whole set. This DELETE has no inner try, so a failure here
                    // skips to the handler and returns the error.
                    objCommand.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + ";";
                    objCommand.ExecuteNonQuery();
                    for (int R = 0; R < (int)RegEnum.NumRegs; R++)
                    {
                        // Parameters are cleared on each pass because the same command object is
                        // reused. Name texts go in as parameters, while the numbers are
                        // concatenated into the text.
                        objCommand.Parameters.Clear();
                        objCommand.Parameters.AddWithValue("@Name", RegInfos[R].Name ?? "");
                        objCommand.Parameters.AddWithValue("@DDEName", RegInfos[R].DDEName ?? "");
                        // CategoryID is the category converted by DevMgr.RegCat2AEMCat, and
                        // DataTypeID is written as 8, the same values DBRegCheck compares against.
                        objCommand.CommandText =
                            "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) VALUES (" +
                            DevTypeID.ToString() +
                            ", " +
                            R.ToString() +
                            ", @Name, " + DevMgr.RegCat2AEMCat((int)RegInfos[R].Category) + ", @DDEName, 8, " +
                            ((int)RegInfos[R].RegType).ToString() +
                            ");";
                        objCommand.ExecuteNonQuery();
                    }
                    objConnection.Close();
                    // On success, the text reports the register count, 82 for this device.
                    return ((int)RegEnum.NumRegs).ToString() + " registers OK";
                }
                catch (System.Exception ex)
                {
                    objConnection.Close(); return ex.Message;
                }
            }
            catch (System.Exception e) { return e.Message; }
        }

        /// <summary>	
        /// <c>Check the database SAMMS registers against reginfo and tell
        /// if they match or not (static version)</c>
        /// </summary>
        public static string DBRegCheck()
        {
            // Compares the database rows for this device type with the static tables in RegisterID
            // order, and returns the first difference as text.
            try
            {
                SqlConnection objConnection = DDI.GetAEM_DB_Static();
                if (objConnection == null) return "Error opening database";
                int DevTypeID = (int)Comm.DeviceTypes.DevSAMMS;
                InitStaticRegInfo();
                objConnection.Open();
                try
                {
                    SqlCommand objCommand = new SqlCommand();
                    objCommand.Connection = objConnection;
                    objCommand.CommandText =
                        "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " +
                        DevTypeID.ToString() + " ORDER BY RegisterID";
                    SqlDataReader objReader = objCommand.ExecuteReader();
                    // Reads exactly NumRegs rows. Row R must carry RegisterID R, so a gap in the
                    // stored IDs shows up as a mismatch at that index.
                    for (int R = 0; R < (int)RegEnum.NumRegs; R++)
                    {
                        if (objReader.Read())
                        {
                            int DevType = objReader.GetInt32(0);
                            int ColR = objReader.GetInt32(1);
                            string ColName = objReader.GetString(2);
                            int ColCat = objReader.GetInt32(3);
                            string ColDDE = objReader.GetString(4);
                            int ColDType = objReader.GetInt32(5);
                            int ColRegType = objReader.GetInt32(6);
                            // Every column must equal what DBRegAdd writes for register R,
                            // including the fixed DataTypeID 8.
                            if (DevType == DevTypeID
                                    && ColR == R
                                    && ColRegType == (int)RegInfos[R].RegType
                                    && ColName == RegInfos[R].Name
                                    && ColCat == DevMgr.RegCat2AEMCat((int)RegInfos[R].Category)
                                    && ColDDE == RegInfos[R].DDEName
                                    && ColDType == 8)
                            {

                            }
                            else { objConnection.Close(); return "Register mismatch at RegID = " + R.ToString(); }
                        }
                        else { objConnection.Close(); return "Ran out of database registry entries at RegID = " + R.ToString(); }
                    }
                }
                catch (System.Exception ex) { objConnection.Close(); return ex.Message; }
                // Reaching this line means rows 0 to 81 all matched.
                objConnection.Close();
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            }
            catch (System.Exception e) { return e.Message; }
        }

    }
}
