/*
 * Drives one device over a Comm.Port, polling it for motor currents, trip and status bits and
 * setup values. Three static tables are shared by every instance: RegInfos gives each register's
 * name, size, type code and category. RegPktInfos gives the packet and byte offset used to write
 * and to read each register. PktInfos gives each packet's message type, length and reply flag. The
 * constructor builds registers, the register-to-packet map and packets in that order. Poll then
 * turns register flags into packets, Receive decodes replies into registers, and Sprintf,
 * SprintfdValue, dValue and Setd convert between raw bytes, text, doubles and outgoing bytes by
 * type code.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Each instance holds its own Regs and packet Send flags, while the register and packet info
    /// tables are static and shared by all instances and by the static database methods.
    /// </summary>
    [Serializable]
    public class DDISAMMV : DDI
    {
        /// <summary>
        /// Type codes stored in RegisterInfo.Type. Sprintf, SprintfdValue, dValue and Setd switch
        /// on them, and codes 15 and up select this device's own decoding. A code that a method
        /// does not match goes to the base class method, so a new code needs a branch in each of
        /// the four methods that should handle it.
        /// </summary>
        private enum DataTypes : ushort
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
            // DDI TypeIDs
            TPhase_SAMMV = 15,
            TGround_SAMMV = 16,
            TTrip_SAMMV = 17,
            TMSBFirst_SAMMV = 18,
            TOutput1_SAMMV = 19,
            TOutput2_SAMMV = 20,
            TOutput3_SAMMV = 21,
            TInput1_SAMMV = 22,
            TInput2_SAMMV = 23,
            TInput3_SAMMV = 24,
            TInput4_SAMMV = 25,
            TWatchdog_SAMMV = 26,
            TPickup_SAMMV = 27,
            TTarget_SAMMV = 28,
            TMotor_SAMMV = 29,
            TFLC1_SAMMV = 30,
            TFLC2_SAMMV = 31,
            TModel_SAMMV = 32,
            TSWRev_SAMMV = 33,
            TDType_SAMMV = 34,
            TNEMA_SAMMV = 35,
            TCTRatio_SAMMV = 36,
            TGFPu_SAMMV = 37,
            TJamPu_SAMMV = 38,
            TMotorT_SAMMV = 39,
            TLossEn_SAMMV = 40,
            TJamEn_SAMMV = 41,
            TEmergEn_SAMMV = 42,
            TUnbalEn_SAMMV = 43,
            TAutoEn_SAMMV = 44,
            TServEn_SAMMV = 45,
            TGndEn_SAMMV = 46,
            TFlashGF_SAMMV = 47,
            TFlashExtTrip_SAMMV = 48,
            TFlashUnbal_SAMMV = 49,
            TFlashOL_SAMMV = 50,
            TFlashImpTrip_SAMMV = 51,
            TOnExtTrip_SAMMV = 52,
            TOnUnbal_SAMMV = 53,
            TOnOL_SAMMV = 54,
            TOnIncompleteSeq_SAMMV = 55,
            TOnImpTrip_SAMMV = 56,
            TTimer_SAMMV = 57
        };

        /// <summary>
        /// Register indices into Regs, RegInfos and RegPktInfos. The order is tied to the numeric
        /// indices passed in InitStaticRegInfo, from APhA_SAMMV at 0 to CommF_SAMMV at 84.
        /// Inserting or moving a member shifts every later index away from its table entries.
        /// </summary>
        public enum RegEnum
        {
            APhA_SAMMV,
            APhB_SAMMV,
            APhC_SAMMV,
            AGnd_SAMMV,
            AUnbal_SAMMV,
            LastTrip_SAMMV,
            RunTime_SAMMV,
            Starts_SAMMV,
            Trips_SAMMV,
            Restart_SAMMV,
            Temperature_SAMMV,

            Input1_SAMMV,
            Input2_SAMMV,
            Input3_SAMMV,
            Input4_SAMMV,
            Watchdog_SAMMV,
            Pickup_SAMMV,
            Target_SAMMV,
            Motor_SAMMV,

            FlashGF_SAMMV,
            FlashExtTrip_SAMMV,
            FlashUnbal_SAMMV,
            FlashOL_SAMMV,
            FlashImpTrip_SAMMV,

            OnContactor3_SAMMV,
            OnGF_SAMMV,
            OnCPUFault_SAMMV,
            OnExtTrip_SAMMV,
            OnUnbal_SAMMV,
            OnOL_SAMMV,
            OnIncompleteSeq_SAMMV,
            OnImpTrip_SAMMV,
            OnContactor2_SAMMV,
            OnContactor1_SAMMV,

            OnAuto_SAMMV,
            OnOff_SAMMV,
            OnHand_SAMMV,
            OnReverse_SAMMV,
            OnForward_SAMMV,
            OnStop_SAMMV,

            TimerActive_SAMMV,
            TimerTimeout_SAMMV,

            NEMA_SAMMV,
            ControlCircuit_SAMMV,
            Type_SAMMV,
            SWRev_SAMMV,
            HWRev_SAMMV,
            Model_SAMMV,
            NEMA1_SAMMV,
            NEMA2_SAMMV,
            FLCur1_SAMMV,
            FLCur2_SAMMV,
            OLTrip_SAMMV,
            Timer1_SAMMV,
            Timer2_SAMMV,
            CmdReset_SAMMV,
            LossProtEnable_SAMMV,
            JamEnable_SAMMV,
            RestartEnable_SAMMV,
            UnbalEnable_SAMMV,
            AutoResetEnable_SAMMV,
            ServiceFactor_SAMMV,
            GFProtEnable_SAMMV,
            ProcessCur_SAMMV,
            Addr_SAMMV,
            AmbTemp_SAMMV,
            GFPickup_SAMMV,
            JamPickup_SAMMV,
            LossPickup_SAMMV,
            MotorType_SAMMV,
            ColdStall_SAMMV,
            CTRatio1_SAMMV,
            CTRatio2_SAMMV,
            Baud_SAMMV,
            Cmd1_SAMMV,
            Cmd2_SAMMV,
            Cmd3_SAMMV,
            Cmd4_SAMMV,
            Cmd5_SAMMV,
            Cmd6_SAMMV,
            Cmd7_SAMMV,
            Cmd8_SAMMV,
            InputButtons_SAMMV,

            Comm_SAMMV,
            CommF_SAMMV,
            /// <summary>
            /// Comm and CommF are second names for slots 83 and 84, the same as Comm_SAMMV and
            /// CommF_SAMMV. NumRegs then continues from 84 to 85, the count that sizes every
            /// register table.
            /// </summary>
            Comm = 83,
            CommF = 84,
            NumRegs	//	85
        }

        /// <summary>
        /// Static, so one set of register definitions serves every driver instance and DBRegAdd and
        /// DBRegCheck. Filled by InitStaticRegInfo and indexed by RegEnum.
        /// </summary>
        public static RegInfoList RegInfos;
        /// <summary>
        /// Static map from each register to the packet and byte offset used to write it and to read
        /// it. Built only by the first InitRegPktInfo call.
        /// </summary>
        public static RegPktInfoList RegPktInfos;
        /// <summary>
        /// Static per-packet message type, length and reply flag, indexed by PktEnum. Receive
        /// searches it to find which packet a reply belongs to.
        /// </summary>
        public static PktInfoList PktInfos;

        /// <summary>
        /// Packet indices into PktInfos and Pkts. Set packets come first (0 to 19) and requests
        /// after (20 to 26). Poll sends in this order, so writes queued in one pass go out before
        /// that pass's reads. The set-packet numbers 0x00 to 0x13 in InitRegPktInfo are these
        /// indices.
        /// </summary>
        public enum PktEnum
        {
            SetFLC1_SAMMV,
            SetFLC2_SAMMV,
            SetOLTrip_SAMMV,
            SetTimer1_SAMMV,
            SetTimer2_SAMMV,
            SetControlParm_SAMMV,
            SetProcessCur_SAMMV,
            SetAddress_SAMMV,
            SetAmbTemp_SAMMV,
            SetGFPickup_SAMMV,
            SetJamPickup_SAMMV,
            SetLossPickup_SAMMV,
            SetMotorType_SAMMV,
            SetColdStall_SAMMV,
            SetCTRatio1_SAMMV,
            SetCTRatio2_SAMMV,
            SetCTSize1_SAMMV,
            SetCTSize2_SAMMV,
            SetBaud_SAMMV,
            SetPushButton_SAMMV,
            ReqCommVer_SAMMV,
            ReqStatus_SAMMV,
            ReqSetup_SAMMV,
            ReqDetail_SAMMV,
            ReqAmbTemp_SAMMV,
            ReqCTRatios_SAMMV,
            ReqMotorType_SAMMV,
            NumPkts
        }

        //********************************************************************
        //*
        //*  Init the static Register Info
        //*
        //********************************************************************
        public static void InitStaticReg(System.String Name, System.String DDEName, System.Int32 R,
										System.UInt16 Size, System.UInt16 Type, RegCategories Cat)
        {
            // Fills a slot only while it is empty, so the first definition of an index wins. Later
            // calls, which each constructor and each database method makes, leave that slot
            // unchanged.
            if (RegInfos[R] == null)
            {
                RegisterInfo Reg = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                RegInfos[R] = Reg;
            }
        }

        //********************************************************************
        //*
        //*  Init the actual Register Instance
        //*
        //********************************************************************
        public void InitReg(System.Int32 R)
        {
            // Each Register points at the shared static RegisterInfo for its slot and at this
            // driver, and RegID records its index. Every slot must be built before custom names
            // are applied, since those replace Regs[R].Info.
            Register Reg = new Register(RegInfos[R], this);
            Regs[R] = Reg;
            Reg.RegID = R;
        }

		/// <summary>
		/// Builds the 85 static register definitions and logs to the Application event log if any
		/// slot is still empty afterwards. It is static so the database methods can call it without
		/// a driver instance. Repeated calls keep existing entries because of the empty-slot check
		/// in InitStaticReg.
		/// </summary>
		public static void InitStaticRegInfo()
		{
			int NumRegisters;
			// Must equal RegEnum.NumRegs (85), the size used for Regs and RegPktInfos.
			NumRegisters = 85;
			try
			{
				// Instantiate ReginfoList
				if (RegInfos == null)
					RegInfos = new RegInfoList(NumRegisters);
					// The if above guards only the list allocation, so these calls run on every
					// call and rely on InitStaticReg to skip filled slots. The string tables below
					// are reassigned on every call. Arguments are display name, DDE name, index,
					// byte size, type code and category.
					InitStaticReg("Amps Phase A", "APhA", 0, 2, (ushort)DataTypes.TPhase_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Amps Phase B", "APhB", 1, 2, (ushort)DataTypes.TPhase_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Amps Phase C", "APhC", 2, 2, (ushort)DataTypes.TPhase_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Amps Ground", "AGnd", 3, 2, (ushort)DataTypes.TGround_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Phase Unbalance", "PhUnbal", 4, 1, (ushort)DataTypes.UChar, RegCategories.REG_REALTIME);
					InitStaticReg("Last Trip", "LastTrip", 5, 2, (ushort)DataTypes.TTrip_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Motor Run Time", "RunTime", 6, 2, (ushort)DataTypes.TMSBFirst_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Motor Starts", "Starts", 7, 2, (ushort)DataTypes.TMSBFirst_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Motor Trips", "Trips", 8, 2, (ushort)DataTypes.TMSBFirst_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Time to Restart", "Restart", 9, 2, (ushort)DataTypes.TMSBFirst_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Winding Temperature", "WindTemp", 10, 1, (ushort)DataTypes.UChar, RegCategories.REG_REALTIME);
					InitStaticReg("Input 1", "Input1", 11, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					// Binary-status registers get a two-entry table in which string 0 maps to
					// value 1 and string 1 to value 0. After a detail reply, Receive reduces these
					// registers to exactly 1 or 0 so they match this table.
					RegInfos[11].NumStrings = 2;
					RegInfos[11].Strings = new string[2];
					RegInfos[11].StrValues = new int[2];
					RegInfos[11].Strings[0] = "On";
					RegInfos[11].StrValues[0] = 1;
					RegInfos[11].Strings[1] = "Off";
					RegInfos[11].StrValues[1] = 0;
					InitStaticReg("Input 2", "Input2", 12, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[12].NumStrings = 2;
					RegInfos[12].Strings = new string[2];
					RegInfos[12].StrValues = new int[2];
					RegInfos[12].Strings[0] = "On";
					RegInfos[12].StrValues[0] = 1;
					RegInfos[12].Strings[1] = "Off";
					RegInfos[12].StrValues[1] = 0;
					InitStaticReg("Input 3", "Input3", 13, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[13].NumStrings = 2;
					RegInfos[13].Strings = new string[2];
					RegInfos[13].StrValues = new int[2];
					RegInfos[13].Strings[0] = "On";
					RegInfos[13].StrValues[0] = 1;
					RegInfos[13].Strings[1] = "Off";
					RegInfos[13].StrValues[1] = 0;
					InitStaticReg("Input 4", "Input4", 14, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[14].NumStrings = 2;
					RegInfos[14].Strings = new string[2];
					RegInfos[14].StrValues = new int[2];
					RegInfos[14].Strings[0] = "On";
					RegInfos[14].StrValues[0] = 1;
					RegInfos[14].Strings[1] = "Off";
					RegInfos[14].StrValues[1] = 0;
					InitStaticReg("Watchdog", "Watchdog", 15, 1, (ushort)DataTypes.TWatchdog_SAMMV, RegCategories.REG_REALTIME);
					// Pickup spans three bytes. Sprintf uses byte 0 as the flash LED byte and byte
					// 1 as the second LED byte, and Receive clears byte 2 after each detail reply.
					InitStaticReg("Pickup", "Pickup", 16, 3, (ushort)DataTypes.TPickup_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Trip Target", "Target", 17, 1, (ushort)DataTypes.TTarget_SAMMV, RegCategories.REG_REALTIME);
					// Motor spans two bytes, but only byte 1 is decoded. Its trip byte is taken
					// from the Target register instead.
					InitStaticReg("Motor", "Motor", 18, 2, (ushort)DataTypes.TMotor_SAMMV, RegCategories.REG_REALTIME);
					InitStaticReg("Ground Fault Flash", "GFFlash", 19, 1, (ushort)DataTypes.TFlashGF_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("External Trip Flash", "ExtTFlash", 20, 1, (ushort)DataTypes.TFlashExtTrip_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Unbalance Flash", "UnbalFlash", 21, 1, (ushort)DataTypes.TFlashUnbal_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Overload Flash", "OlFlash", 22, 1, (ushort)DataTypes.TFlashOL_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Impending Trip Flash", "ImpFlash", 23, 1, (ushort)DataTypes.TFlashImpTrip_SAMMV, RegCategories.REG_STATUS);			
					InitStaticReg("Contactor 3", "Contactor3", 24, 1, (ushort)DataTypes.TOutput3_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Ground Fault", "GF", 25, 1, (ushort)DataTypes.UChar, RegCategories.REG_STATUS);
					InitStaticReg("CPU Fault", "CPUFault", 26, 1, (ushort)DataTypes.TWatchdog_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("External Trip", "ExtTrip", 27, 1, (ushort)DataTypes.TOnExtTrip_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Phase Unbalance", "PUnbal", 28, 1, (ushort)DataTypes.TOnUnbal_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Overload Trip", "OTrip", 29, 1, (ushort)DataTypes.TOnOL_SAMMV, RegCategories.REG_STATUS);			
					InitStaticReg("Incomplete Sequence", "IncSeq", 30, 1, (ushort)DataTypes.TOnIncompleteSeq_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Impending Trip", "ImpTrip", 31, 1,(ushort)DataTypes.TOnImpTrip_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Contactor 2", "Contactor2", 32, 1, (ushort)DataTypes.TOutput2_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Contactor 1", "Contactor1", 33, 1, (ushort)DataTypes.TOutput1_SAMMV, RegCategories.REG_STATUS);
					InitStaticReg("Auto", "Auto", 34, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[34].NumStrings = 2;
					RegInfos[34].Strings = new string[2];
					RegInfos[34].StrValues = new int[2];
					RegInfos[34].Strings[0] = "On";
					RegInfos[34].StrValues[0] = 1;
					RegInfos[34].Strings[1] = "Off";
					RegInfos[34].StrValues[1] = 0;
					InitStaticReg("Off", "Off", 35, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[35].NumStrings = 2;
					RegInfos[35].Strings = new string[2];
					RegInfos[35].StrValues = new int[2];
					RegInfos[35].Strings[0] = "On";
					RegInfos[35].StrValues[0] = 1;
					RegInfos[35].Strings[1] = "Off";
					RegInfos[35].StrValues[1] = 0;
					InitStaticReg("Hand", "Hand", 36, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[36].NumStrings = 2;
					RegInfos[36].Strings = new string[2];
					RegInfos[36].StrValues = new int[2];
					RegInfos[36].Strings[0] = "On";
					RegInfos[36].StrValues[0] = 1;
					RegInfos[36].Strings[1] = "Off";
					RegInfos[36].StrValues[1] = 0;
					InitStaticReg("Reverse", "Reverse", 37, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[37].NumStrings = 2;
					RegInfos[37].Strings = new string[2];
					RegInfos[37].StrValues = new int[2];
					RegInfos[37].Strings[0] = "Reverse";
					RegInfos[37].StrValues[0] = 1;
					RegInfos[37].Strings[1] = "Off";
					RegInfos[37].StrValues[1] = 0;
					InitStaticReg("Forward", "Forward", 38, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[38].NumStrings = 2;
					RegInfos[38].Strings = new string[2];
					RegInfos[38].StrValues = new int[2];
					RegInfos[38].Strings[0] = "Forward";
					RegInfos[38].StrValues[0] = 1;
					RegInfos[38].Strings[1] = "Off";
					RegInfos[38].StrValues[1] = 0;
					InitStaticReg("Stop", "Stop", 39, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[39].NumStrings = 2;
					RegInfos[39].Strings = new string[2];
					RegInfos[39].StrValues = new int[2];
					RegInfos[39].Strings[0] = "Stop";
					RegInfos[39].StrValues[0] = 1;
					RegInfos[39].Strings[1] = "Off";
					RegInfos[39].StrValues[1] = 0;
					InitStaticReg("Timer", "Timer", 40, 1, (ushort)DataTypes.UChar, RegCategories.REG_STATUS);
					InitStaticReg("Timeout", "Timeout", 41, 1, (ushort)DataTypes.UChar, RegCategories.REG_STATUS);
					InitStaticReg("NEMA", "NEMA", 42, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("Control Circuit", "ContCircuit", 43, 2, (ushort)DataTypes.TMSBFirst_SAMMV, RegCategories.REG_CONFIG);	
					// Type and Software Revision both read the same two bytes of the version reply
					// (offset 0 in RegPktInfos). How the revision is shown depends on the type
					// byte, as in the TSWRev_SAMMV branch of Sprintf.
					InitStaticReg("SAMMS Type", "SType", 44, 2, (ushort)DataTypes.TDType_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Software Revision", "SwRev", 45, 2, (ushort)DataTypes.TSWRev_SAMMV, RegCategories.REG_CONFIG);			
					InitStaticReg("Hardware Revision", "HwRev", 46, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("Model", "Model", 47, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("NEMA 1", "NEMA1", 48, 1, (ushort)DataTypes.TNEMA_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("NEMA 2", "NEMA2", 49, 1, (ushort)DataTypes.TNEMA_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Full Load Current 1", "FLC1", 50, 1, (ushort)DataTypes.TFLC1_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Full Load Current 2", "FLC2", 51, 1, (ushort)DataTypes.TFLC2_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Overload Trip", "OLTrip", 52, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("Timer 1", "Timer1", 53, 1, (ushort)DataTypes.TTimer_SAMMV, RegCategories.REG_CONFIG);			
					InitStaticReg("Timer 2", "Timer2", 54, 1, (ushort)DataTypes.TTimer_SAMMV, RegCategories.REG_CONFIG);
					// Reset has size 0, so copying the setup reply moves no bytes into it. Its
					// only effect is bit 0 of the control byte that Receive builds.
					InitStaticReg("Reset", "Reset", 55, 0, (ushort)DataTypes.Other, RegCategories.REG_COMMAND);
					InitStaticReg("Enable Loss Protection", "EnableLoss", 56, 1, (ushort)DataTypes.TLossEn_SAMMV, RegCategories.REG_CONFIG);			
					InitStaticReg("Enable Jam Protection", "EnableJam", 57, 1, (ushort)DataTypes.TJamEn_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Enable Emerg. Restart", "EnableEmerg", 58, 1,(ushort)DataTypes.TEmergEn_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Enable Unbal. Protection", "EnableUnbal", 59, 1, (ushort)DataTypes.TUnbalEn_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Enable Auto Reset", "EnableAuto", 60, 1, (ushort)DataTypes.TAutoEn_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Service Factor", "ServFact", 61, 1, (ushort)DataTypes.TServEn_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Enable Gnd. Fault Prot.", "EnableGF", 62, 1, (ushort)DataTypes.TGndEn_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Process Current", "ProcCur", 63, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("Address", "Address", 64, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);			
					InitStaticReg("Ambient Temperature", "AmbTemp", 65, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("Ground Fault Pickup", "GFPickup", 66, 2, (ushort)DataTypes.TGFPu_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Jam Pickup", "JamPickup", 67, 1, (ushort)DataTypes.TJamPu_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Loss of Load Pickup", "LLPickup", 68, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("Motor Type", "MotorType", 69, 1, (ushort)DataTypes.TMotorT_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Cold Stall Time", "StallTime", 70, 1, (ushort)DataTypes.UChar, RegCategories.REG_CONFIG);
					InitStaticReg("OLR #1 CT Ratio", "OLR1CTRatio", 71, 1, (ushort)DataTypes.TCTRatio_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("OLR #2 CT Ratio", "OLR2CTRatio", 72, 1, (ushort)DataTypes.TCTRatio_SAMMV, RegCategories.REG_CONFIG);
					InitStaticReg("Baud Rate", "Baud", 73, 2, (ushort)DataTypes.UShort, RegCategories.REG_CONFIG);			
					InitStaticReg("Command 1", "Command1", 74, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 2", "Command2", 75, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 3", "Command3", 76, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 4", "Command4", 77, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 5", "Command5", 78, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 6", "Command6", 79, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 7", "Command7", 80, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Command 8", "Command8", 81, 1, (ushort)DataTypes.UChar, RegCategories.REG_COMMAND);
					InitStaticReg("Buttons", "Buttons", 82, 1, (ushort)DataTypes.UChar, RegCategories.REG_NA);
					// The two communications-status registers also get bit masks of 0xff in their
					// string tables, which the other binary registers do not have. No packet reads
					// or writes them.
					InitStaticReg("Communications Status", "Comm", 83, 1, (ushort)DataTypes.TDiscrete, RegCategories.REG_BINARY_STAT);
					RegInfos[83].NumStrings = 2;
					RegInfos[83].Strings = new string[2];
					RegInfos[83].StrValues = new int[2];
					RegInfos[83].BitMasks = new ushort[2];
					RegInfos[83].Strings[0] = "Ok";
					RegInfos[83].StrValues[0] = 1;
					RegInfos[83].BitMasks[0] = 0xff;
					RegInfos[83].Strings[1] = "FAIL";
					RegInfos[83].StrValues[1] = 0;
					RegInfos[83].BitMasks[1] = 0xff;
					InitStaticReg("Communications Status Filtered", "CommF", 84, 1, (ushort)DataTypes.TFilter, RegCategories.REG_BINARY_STAT);
					RegInfos[84].NumStrings = 2;
					RegInfos[84].Strings = new string[2];
					RegInfos[84].StrValues = new int[2];
					RegInfos[84].BitMasks = new ushort[2];
					RegInfos[84].Strings[0] = "Ok";
					RegInfos[84].StrValues[0] = 1;
					RegInfos[84].BitMasks[0] = 0xff;
					RegInfos[84].Strings[1] = "FAIL";
					RegInfos[84].StrValues[1] = 0;
					RegInfos[84].BitMasks[1] = 0xff;
			}
            catch (Exception e)
            {
                // An exception stops the remaining definitions. The message is written to the
                // Application event log under a fixed source name, and the completeness check
                // below runs next.
                System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
                log.Source = "Access Energy Manager DDI";
                log.WriteEntry("Error in InitStaticRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
                log.Dispose();
            }

			// Logs only the first empty slot and returns without filling it. For example, if index
			// 40 were empty, the log shows 40 and slots 41 to 84 are not checked.
			for (int i = 0; i < NumRegisters; i++)
			{
				if (RegInfos[i] == null)
				{
                    System.Diagnostics.EventLog log = new System.Diagnostics.EventLog("Application");
                    log.Source = "Access Energy Manager DDI";
                    log.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + i, System.Diagnostics.EventLogEntryType.Error);
                    log.Dispose();
                    return;
				}	
			}
		}//	InitStaticRegInfo

		#region Initializations

		/// <summary>
		/// Builds this instance's registers in four steps: static definitions, database nameable
		/// flags, one Register per slot, then database custom names and scaling. Regs must be
		/// allocated and NumRegs set first, as the constructor does.
		/// </summary>
		private void InitRegInfo()
		{
			int i;

			try
			{
                InitStaticRegInfo();

                //  Read database for CustomNames.
                DAL.Registers objRegisters = null;
                Utils.ClientSecPerms objClientSecPerms = null;
                // With the database on, marks which registers may be renamed. The flag is set on
                // the shared static RegisterInfo, so it applies to every instance of this driver.
                if (UseAEM_DB)
                {
                    objClientSecPerms = new Utils.ClientSecPerms();
                    objRegisters = new DAL.Registers();

                    System.Data.SqlClient.SqlDataReader objSqlDataReader = objRegisters.GetNameableRegisterList(objClientSecPerms, DevID);
                    try
                    {
                    while (objSqlDataReader.Read())
                    {
                        int RegisterID = objSqlDataReader.GetInt32((int)DDI.CustomField.CustReg_RegisterID);
                        // A RegisterID outside 0 to 84 throws here and is handled by the outer
                        // catch.
                        RegInfos[RegisterID].Nameable = true;
                    }
                    }
                    finally
                    {
                        objSqlDataReader.Close();
                    }
                }

                // Every register must exist before the custom-name pass below writes to
                // Regs[RegisterID].
                for (i = 0; i < NumRegs; i++)
					InitReg(i);

				// Update using custom names loaded from database.
				if (UseAEM_DB)
				{
					// objRegisters and objClientSecPerms come from the first database block, which
					// ran under the same UseAEM_DB test.
					System.Data.SqlClient.SqlDataReader objSqlDataReader = objRegisters.GetCustomRegisterList(objClientSecPerms, DevID);
					try
					{
					while (objSqlDataReader.Read())
					{
						int RegisterID = objSqlDataReader.GetInt32((int)DDI.CustomField.CustReg_RegisterID);
						string Name = objSqlDataReader.GetString((int)DDI.CustomField.CustReg_Name);
                        float Scale = objSqlDataReader.GetFloat((int)DDI.CustomField.CustReg_Scale);
                        float Offset = objSqlDataReader.GetFloat((int)DDI.CustomField.CustReg_Offset);
                        // A new RegisterInfo is built from the shared entry and renamed, so the
                        // custom name goes on this register's own info object and not on RegInfos.
                        // Scale and Offset later feed the phase and ground current formulas in
                        // Sprintf and dValue.
                        RegisterInfo objRegisterInfo = new RegisterInfo(RegInfos[RegisterID]);
                        objRegisterInfo.Name = Name;
                        Regs[RegisterID].Info = objRegisterInfo;
						Regs[RegisterID].Scale = Scale;
						Regs[RegisterID].Offset = Offset;
					}
                    }
                    finally
                    {
                        objSqlDataReader.Close();
                    }
				}
			}
            catch (Exception e)
			{
				// Any database or index error stops the rest of the set-up. Registers not yet built
				// are built here with default names, and the constructor goes on to the next step.
				LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
				for (i = 0; i < NumRegs; i++)
					if (Regs[i] == null)
						InitReg(i);
			}
		}//	InitRegInfo

        /// <summary>
        /// Builds the static register-to-packet map once. Poll and Receive read each entry as
        /// SetPkt, SetOffset, GetPkt and GetOffset. A packet of -1 means the register is never sent
        /// or requested that way, and a GetOffset of -1 means nothing is copied from the reply.
        /// </summary>
        private void InitRegPktInfo()
        {
            try
            {
                // Later instances reuse the map built by the first constructor.
                if (RegPktInfos != null)
                    return;

                RegPktInfos = new RegPktInfoList(NumRegs);
                // The first argument is a set-packet index, or -1 for read-only; the third is the
                // request packet; the fourth is the byte offset in its reply. The currents are two
                // bytes each, so their offsets step by 2: 15, 17, 19 and 21, with unbalance at 23.
                RegPktInfos[(int)RegEnum.APhA_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 15);
                RegPktInfos[(int)RegEnum.APhB_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 17);
                RegPktInfos[(int)RegEnum.APhC_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 19);
                RegPktInfos[(int)RegEnum.AGnd_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 21);
                RegPktInfos[(int)RegEnum.AUnbal_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 23);
                // The trip and counter values take the first eleven bytes of the detail reply:
                // five two-byte values at 0, 2, 4, 6 and 8, then temperature at 10.
                RegPktInfos[(int)RegEnum.LastTrip_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 0);
                RegPktInfos[(int)RegEnum.RunTime_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 2);
                RegPktInfos[(int)RegEnum.Starts_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 4);
                RegPktInfos[(int)RegEnum.Trips_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 6);
                RegPktInfos[(int)RegEnum.Restart_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 8);
                RegPktInfos[(int)RegEnum.Temperature_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 10);
                // All four inputs copy the same byte 24. Receive then keeps one bit per input,
                // bits 5, 4, 3 and 2, and stores 1 or 0.
                RegPktInfos[(int)RegEnum.Input1_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 24);
                RegPktInfos[(int)RegEnum.Input2_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 24);
                RegPktInfos[(int)RegEnum.Input3_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 24);
                RegPktInfos[(int)RegEnum.Input4_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 24);
                // Detail bytes 11 to 13 are shared by many registers. Pickup reads 11 to 13 and
                // the flash registers byte 11. Watchdog, Target, Motor and most On registers read
                // byte 12, and the contactor and mode registers byte 13. Each decoder tests only
                // its own bits of the shared byte.
                RegPktInfos[(int)RegEnum.Watchdog_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.Pickup_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 11);
                RegPktInfos[(int)RegEnum.Target_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.Motor_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.FlashGF_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 11);
                RegPktInfos[(int)RegEnum.FlashExtTrip_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 11);
                RegPktInfos[(int)RegEnum.FlashUnbal_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 11);
                RegPktInfos[(int)RegEnum.FlashOL_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 11);
                RegPktInfos[(int)RegEnum.FlashImpTrip_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 11);
                RegPktInfos[(int)RegEnum.OnContactor3_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnGF_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnCPUFault_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnExtTrip_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnUnbal_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnOL_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnIncompleteSeq_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnImpTrip_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 12);
                RegPktInfos[(int)RegEnum.OnContactor2_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnContactor1_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnAuto_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnOff_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnHand_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnReverse_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnForward_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                RegPktInfos[(int)RegEnum.OnStop_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 13);
                // The timer flags come from the status reply, which InputButtons also reads at
                // offset 1.
                RegPktInfos[(int)RegEnum.TimerActive_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqStatus_SAMMV, 2);
                RegPktInfos[(int)RegEnum.TimerTimeout_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqStatus_SAMMV, 3);
                // NEMA, detail byte 14, is the selector that SAMMV_amps and SAMMV_gnd_amps use to
                // scale every current register.
                RegPktInfos[(int)RegEnum.NEMA_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqDetail_SAMMV, 14);
                RegPktInfos[(int)RegEnum.ControlCircuit_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_SAMMV, 0);
                // Type and SWRev share offset 0 of the version reply. HWRev reads byte 1, which is
                // also the second byte of those two-byte registers.
                RegPktInfos[(int)RegEnum.Type_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqCommVer_SAMMV, 0);
                RegPktInfos[(int)RegEnum.SWRev_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqCommVer_SAMMV, 0);
                RegPktInfos[(int)RegEnum.HWRev_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqCommVer_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Model_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqSetup_SAMMV, 2);
                // NEMA1 and NEMA2 are written through the SetCTSize packets (0x10, 0x11) and read
                // from setup bytes 3 and 4. The full-load current decoders use them to pick the
                // range.
                RegPktInfos[(int)RegEnum.NEMA1_SAMMV] = new RegPktInfo(0x10, 0, (int)PktEnum.ReqSetup_SAMMV, 3);
                RegPktInfos[(int)RegEnum.NEMA2_SAMMV] = new RegPktInfo(0x11, 0, (int)PktEnum.ReqSetup_SAMMV, 4);
                RegPktInfos[(int)RegEnum.FLCur1_SAMMV] = new RegPktInfo(0x00, 0, (int)PktEnum.ReqSetup_SAMMV, 5);
                RegPktInfos[(int)RegEnum.FLCur2_SAMMV] = new RegPktInfo(0x01, 0, (int)PktEnum.ReqSetup_SAMMV, 6);
                RegPktInfos[(int)RegEnum.OLTrip_SAMMV] = new RegPktInfo(0x02, 0, (int)PktEnum.ReqSetup_SAMMV, 11);
                RegPktInfos[(int)RegEnum.Timer1_SAMMV] = new RegPktInfo(0x03, 0, (int)PktEnum.ReqSetup_SAMMV, 7);
                RegPktInfos[(int)RegEnum.Timer2_SAMMV] = new RegPktInfo(0x04, 0, (int)PktEnum.ReqSetup_SAMMV, 8);
                // CmdReset and the seven enable registers all map to SetControlParm_SAMMV (0x05).
                // Poll copies nothing by offset for that packet. Instead Receive builds the
                // control byte from setup byte 10 and sets bit 0 for reset, so this -1 set offset
                // is never used as a copy position.
                RegPktInfos[(int)RegEnum.CmdReset_SAMMV] = new RegPktInfo(0x05, -1, (int)PktEnum.ReqSetup_SAMMV, 10);
                // All seven enable registers read the whole setup byte 10; each decoder picks out
                // its own bit.
                RegPktInfos[(int)RegEnum.LossProtEnable_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.JamEnable_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.RestartEnable_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.UnbalEnable_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.AutoResetEnable_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.ServiceFactor_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.GFProtEnable_SAMMV] = new RegPktInfo(0x05, 0, (int)PktEnum.ReqSetup_SAMMV, 10);
                RegPktInfos[(int)RegEnum.ProcessCur_SAMMV] = new RegPktInfo(0x06, 0, (int)PktEnum.ReqSetup_SAMMV, 9);
                // Addr is read with the setup request but has no data offset. Receive fills it
                // from the reply's DevT field instead.
                RegPktInfos[(int)RegEnum.Addr_SAMMV] = new RegPktInfo(0x07, 0, (int)PktEnum.ReqSetup_SAMMV, -1);
                // The ambient-temperature reply also carries the pickups: jam at 1, loss at 2, and
                // the two-byte ground-fault pickup at 3.
                RegPktInfos[(int)RegEnum.AmbTemp_SAMMV] = new RegPktInfo(0x08, 0, (int)PktEnum.ReqAmbTemp_SAMMV, 0);
                RegPktInfos[(int)RegEnum.GFPickup_SAMMV] = new RegPktInfo(0x09, 0, (int)PktEnum.ReqAmbTemp_SAMMV, 3);
                RegPktInfos[(int)RegEnum.JamPickup_SAMMV] = new RegPktInfo(0x0a, 0, (int)PktEnum.ReqAmbTemp_SAMMV, 1);
                RegPktInfos[(int)RegEnum.LossPickup_SAMMV] = new RegPktInfo(0x0b, 0, (int)PktEnum.ReqAmbTemp_SAMMV, 2);
                RegPktInfos[(int)RegEnum.MotorType_SAMMV] = new RegPktInfo(0x0c, 0, (int)PktEnum.ReqMotorType_SAMMV, 0);
                RegPktInfos[(int)RegEnum.ColdStall_SAMMV] = new RegPktInfo(0x0d, 0, (int)PktEnum.ReqMotorType_SAMMV, 1);
                RegPktInfos[(int)RegEnum.CTRatio1_SAMMV] = new RegPktInfo(0x0e, 0, (int)PktEnum.ReqCTRatios_SAMMV, 0);
                RegPktInfos[(int)RegEnum.CTRatio2_SAMMV] = new RegPktInfo(0x0f, 0, (int)PktEnum.ReqCTRatios_SAMMV, 1);
                // Baud can be written through SetBaud_SAMMV (0x12), but no request reads it back.
                RegPktInfos[(int)RegEnum.Baud_SAMMV] = new RegPktInfo(0x12, 0, -1, -1);
                // All eight command registers share SetPushButton_SAMMV (0x13), which Poll packs
                // as bits 0 to 7 of one packet. The read side points at setup byte 1.
                RegPktInfos[(int)RegEnum.Cmd1_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd2_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd3_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd4_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd5_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd6_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd7_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.Cmd8_SAMMV] = new RegPktInfo(0x13, -1, (int)PktEnum.ReqSetup_SAMMV, 1);
                RegPktInfos[(int)RegEnum.InputButtons_SAMMV] = new RegPktInfo(-1, 0, (int)PktEnum.ReqStatus_SAMMV, 1);
                // The communications-status registers have neither set nor get packet. Poll never
                // queues anything for them, and Receive never copies into them.
                RegPktInfos[(int)RegEnum.Comm_SAMMV] = new RegPktInfo(-1, 0, -1, 0);
                RegPktInfos[(int)RegEnum.CommF_SAMMV] = new RegPktInfo(-1, 0, -1, 0);

                // Poll and Receive read the fields of every slot, so each slot must be filled.
                // Only the first empty one is logged.
                for (int i = 0; i < NumRegs; i++)
                {
                    if (RegPktInfos[i] == null)
                    {
                        LogWriteEntry(DDI.LogLevel.ALWAYS, "InitRegPktInfo: Not all RegPktInfo classes initialized: " + i,
                                        System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitRegPktInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }//	InitRegPktInfo

        /// <summary>
        /// Creates the static packet table if it is absent and this instance's packet list, then
        /// fills every PktInfo entry. Unlike RegPktInfos, these entries are reassigned with the
        /// same values on every construction.
        /// </summary>
        private void InitPktInfo()
        {
            try
            {
                if (PktInfos == null)
                    PktInfos = new PktInfoList(NumPkts);

                // Pkts holds the per-instance Send flags that Poll sets and Receive clears.
                if (Pkts == null)
                    Pkts = new PacketList(NumPkts);

                // Set packets carry 1 to 3 data bytes and have the third argument false. Poll
                // clears such a packet's Send flag as soon as it is sent, since Response is false.
                PktInfos[(int)PktEnum.SetFLC1_SAMMV] = new PktInfo(0x41, (byte)1, false);
                PktInfos[(int)PktEnum.SetFLC2_SAMMV] = new PktInfo(0x42, (byte)1, false);
                PktInfos[(int)PktEnum.SetOLTrip_SAMMV] = new PktInfo(0x43, (byte)1, false);
                PktInfos[(int)PktEnum.SetTimer1_SAMMV] = new PktInfo(0x44, (byte)1, false);
                PktInfos[(int)PktEnum.SetTimer2_SAMMV] = new PktInfo(0x45, (byte)1, false);
                PktInfos[(int)PktEnum.SetControlParm_SAMMV] = new PktInfo(0x46, (byte)1, false);
                PktInfos[(int)PktEnum.SetProcessCur_SAMMV] = new PktInfo(0x47, (byte)1, false);
                PktInfos[(int)PktEnum.SetAddress_SAMMV] = new PktInfo(0x49, (byte)1, false);
                PktInfos[(int)PktEnum.SetAmbTemp_SAMMV] = new PktInfo(0x4A, (byte)1, false);
                PktInfos[(int)PktEnum.SetGFPickup_SAMMV] = new PktInfo(0x4B, (byte)2, false);
                PktInfos[(int)PktEnum.SetJamPickup_SAMMV] = new PktInfo(0x4C, (byte)1, false);
                PktInfos[(int)PktEnum.SetLossPickup_SAMMV] = new PktInfo(0x4D, (byte)1, false);
                PktInfos[(int)PktEnum.SetMotorType_SAMMV] = new PktInfo(0x4E, (byte)1, false);
                PktInfos[(int)PktEnum.SetColdStall_SAMMV] = new PktInfo(0x4F, (byte)1, false);
                PktInfos[(int)PktEnum.SetCTRatio1_SAMMV] = new PktInfo(0x30, (byte)1, false);
                PktInfos[(int)PktEnum.SetCTRatio2_SAMMV] = new PktInfo(0x31, (byte)1, false);
                PktInfos[(int)PktEnum.SetCTSize1_SAMMV] = new PktInfo(0x32, (byte)1, false);
                PktInfos[(int)PktEnum.SetCTSize2_SAMMV] = new PktInfo(0x33, (byte)1, false);
                PktInfos[(int)PktEnum.SetBaud_SAMMV] = new PktInfo(0xA1, (byte)2, false);
                // The push-button packet is three bytes long: the device address, then the same
                // command mask twice, as Poll fills them.
                PktInfos[(int)PktEnum.SetPushButton_SAMMV] = new PktInfo(0x51, (byte)3, false);
                // Requests have no data and are flagged true. Poll leaves their Send flag on until
                // Receive matches a reply by message type.
                PktInfos[(int)PktEnum.ReqCommVer_SAMMV] = new PktInfo(0xff, (byte)0, true);
                PktInfos[(int)PktEnum.ReqStatus_SAMMV] = new PktInfo(0x01, (byte)0, true);
                PktInfos[(int)PktEnum.ReqSetup_SAMMV] = new PktInfo(0x02, (byte)0, true);
                PktInfos[(int)PktEnum.ReqDetail_SAMMV] = new PktInfo(0x03, (byte)0, true);
                PktInfos[(int)PktEnum.ReqAmbTemp_SAMMV] = new PktInfo(0x04, (byte)0, true);
                PktInfos[(int)PktEnum.ReqCTRatios_SAMMV] = new PktInfo(0x05, (byte)0, true);
                PktInfos[(int)PktEnum.ReqMotorType_SAMMV] = new PktInfo(0x06, (byte)0, true);

                // A fresh Packet is stored in each slot before the null check, so the slots before
                // any missing entry still get one.
                for (int i = 0; i < NumPkts; i++)
                {
                    Pkts[i] = new Packet();
                    if (PktInfos[i] == null)
                    {
                        LogWriteEntry(DDI.LogLevel.ALWAYS, "InitPktInfo: Not all PktInfo classes initialized: " + i,
                                        System.Diagnostics.EventLogEntryType.Error);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitPktInfo. " + e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }//	InitPktInfo

        private void AEMSetup()
        {
            // Marks the registers to read on the first polls: all live detail values, the flash
            // and trip bits, both CT ratios, and NEMA, which the current formulas need. Receive
            // clears GetRequest when the reply arrives, so each flag asks for one read; steady
            // polling comes from ContinGet. Traced through RegPktInfos, these flags queue only
            // ReqDetail_SAMMV and ReqCTRatios_SAMMV.
            Regs[(int)RegEnum.APhA_SAMMV].GetRequest = true;		//	issue ones - remains until explicitly changed.
            Regs[(int)RegEnum.APhB_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.APhC_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.AGnd_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.AUnbal_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.LastTrip_SAMMV].GetRequest = true;     //	issue one
            Regs[(int)RegEnum.RunTime_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Starts_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Trips_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Restart_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Temperature_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Input1_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Input2_SAMMV].GetRequest = true;      //	issue one 
            Regs[(int)RegEnum.Input3_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Input4_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Watchdog_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Pickup_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Target_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.Motor_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.FlashGF_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.FlashExtTrip_SAMMV].GetRequest = true;      //	issue one 
            Regs[(int)RegEnum.FlashUnbal_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.FlashOL_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.FlashImpTrip_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.OnExtTrip_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.OnUnbal_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.OnOL_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.OnIncompleteSeq_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.OnImpTrip_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.CTRatio1_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.CTRatio2_SAMMV].GetRequest = true;      //	issue one
            Regs[(int)RegEnum.NEMA_SAMMV].GetRequest = true;      //	issue one
        }//	AEMSetup

        // Constructor for the SAMMS-MV DDI Driver
        // Declare the LCB (LLI CallBack object)
        public DDISAMMV(Comm.Port Por, int A, string N, int DevID, bool UseDB)
            : base(Por, A, N, Comm.DeviceTypes.DevModel_SAMMS_MV, DevID, UseDB)
        {
            // The order below matters. NumRegs and NumPkts size the lists, and Regs must exist
            // before InitRegInfo fills it. The register-packet map and the packets must exist
            // before Poll reads AEMSetup's flags. LCB wraps Receive and is passed with every
            // packet Poll and Receive send.
            TypeName = ("SAMMS-MV");
            S = (Comm.SBDProtocol)new Comm.SBDProtocol(Por);
            NumRegs = 85;
            NumPkts = 27;
            Regs = new RegisterList(NumRegs);
            InitRegInfo();
            InitRegPktInfo();
            InitPktInfo();
            AEMSetup();
            LCB = new LLICallback(Receive);

            // Register 44 is Type_SAMMV, read from the version reply. The type text and the
            // software revision text both depend on it.
            Regs[44].GetRequest = true;		//	always ask for 
        }//	Constructor for the SAMMS-MV DDI Driver

        private static void wd_print(byte led_byte2, out string Buf)
        {
            // Bit 2 set means failure. Receive keeps only that bit of the watchdog register, so
            // the stored value is 4 or 0.
            if ((led_byte2 & (1 << 2)) != 0)
                Buf = "FAIL";
            else
                Buf = "Pass";
        }//	wd_print

        private static void pu_print(byte flash_led, byte led_byte1, byte led_byte2, out string Buf)
        {
            // Builds pickup text from three LED bytes. It counts active conditions, and phase
            // unbalance counts once whether flash bit 4 or led_byte2 bit 4 is set. Exactly one
            // condition gives a long phrase; two or more give short words, each with a leading
            // space. Example: flash 0x22 (bits 1 and 5) counts 2 and gives " Lock Gnd".
            string temp;
            Int16 BitCount = 0;

            temp = "";

            if ((flash_led & (1 << 5)) != 0)
                BitCount++;
            if ((flash_led & (1 << 7)) != 0)
                BitCount++;
            if (((flash_led & (1 << 4)) != 0) || ((led_byte2 & (1 << 4)) != 0))
                BitCount++;
            if ((flash_led & (1 << 1)) != 0)
                BitCount++;
            if ((flash_led & (1 << 3)) != 0)
                BitCount++;

            // With one condition only one of these tests matches. Flash bit 7 reads as hot motor
            // when bit 7 of led_byte1 is set, and as impending trip otherwise.
            if (BitCount == 1)
            {
                if ((flash_led & (1 << 5)) != 0)
                    temp = "Motor lockout";
                if ((flash_led & (1 << 7)) != 0)
                    temp = ((led_byte1 & (1 << 7)) != 0) ? "Hot motor" : "Impending trip";
                if (((flash_led & (1 << 4)) != 0) || ((led_byte2 & (1 << 4)) != 0))
                    temp = "Phase unbalance";
                if ((flash_led & (1 << 1)) != 0)
                    temp = "Ground fault warning";
                if ((flash_led & (1 << 3)) != 0)
                    temp = "Loss of load / Process current";
            }
            else
            {
                temp = "";
                if ((flash_led & (1 << 5)) != 0)
                    temp += " Lock";
                if ((flash_led & (1 << 7)) != 0)
                    temp += ((led_byte1 & (1 << 7)) != 0) ? " Hot" : " Impend";
                if (((flash_led & (1 << 4)) != 0) || ((led_byte2 & (1 << 4)) != 0))
                    temp += " Unb";
                if ((flash_led & (1 << 1)) != 0)
                    temp += " Gnd";
                if ((flash_led & (1 << 3)) != 0)
                    temp += " Loss/Proc";
            }
            // With no condition the else branch also leaves temp empty, so the result is INACTIVE.
            if (temp == "")
                Buf = "INACTIVE";
            else
                Buf = temp;
        }//	pu_print

        private static void tar_print(byte led_byte2, out string Buf)
        {
            // Reports one trip cause by priority: bit 3, then bit 6, then bit 5 (with bit 4 adding
            // the unbalance text), then bit 1. None set gives an empty string. Example: 0x30 gives
            // "Overload / Ph Unbal", and 0x28 gives the bit 3 text because that bit is tested
            // first.
            if ((led_byte2 & (1 << 3)) != 0)
                Buf = "Jam / Loss of load";
            else if ((led_byte2 & (1 << 6)) != 0)
                Buf = "Incomplete sequence";
            else if ((led_byte2 & (1 << 5)) != 0)
            {
                if ((led_byte2 & (1 << 4)) != 0)
                    Buf = "Overload / Ph Unbal";
                else
                    Buf = "Overload";
            }
            else if ((led_byte2 & (1 << 1)) != 0)
                Buf = "Ground fault";
            else
                Buf = "";
        }//	tar_print

        private static void ms_print(byte led_byte2, byte led_byte1, out string Buf)
        {
            // Bits 5 or 6 of led_byte1 win over any trip. Otherwise bits 1, 2, 3, 5 or 6 of
            // led_byte2 (mask 0x6e) give TRIPPED. The trip byte is the first parameter. Example:
            // led_byte2 0x20 with led_byte1 0x00 gives TRIPPED.
            if ((led_byte1 & ((1 << 6) | (1 << 5))) != 0)
                Buf = "ON";
            else if ((led_byte2 & 0x6e) != 0)
                Buf = "TRIPPED";
            else
                Buf = "Off";
        }//	ms_print

        private static float SAMMV_amps(byte nema, UInt16 value)
        {
            // Converts a raw 16-bit reading to amps, with nema choosing the factor and divisor.
            // The product is computed in 64-bit unsigned math, cast to UInt16 tenths, then divided
            // by 10. Tenths above 65535 keep only their low 16 bits. Example: nema 1 and value
            // 1000 give 51349000 / 10000 = 5134 tenths, so 513.4. Nema 0 or above 4 gives 0.
            switch (nema)
            {
                case 0: return 0;
                case 1: return ((UInt16)((51349UL * value) / 10000UL)) / 10.0f;
                case 2: return ((UInt16)((17116UL * value) / 1000UL)) / 10.0f;
                case 3: return ((UInt16)((28527UL * value) / 1000UL)) / 10.0f;
                case 4: return ((UInt16)((51349UL * value) / 1000UL)) / 10.0f;
            }
            return 0;
        }//	SAMMV_amps

        private static float SAMMV_gnd_amps(byte nema, UInt16 value)
        {
            // Same scheme for the ground current, with its own factors. Example: nema 2 and value
            // 100 give 2852700 / 10000 = 285 tenths, so 28.5.
            switch (nema)
            {
                case 0: return 0;
                case 1: return ((UInt16)((85582UL * value) / 100000UL)) / 10.0f;
                case 2: return ((UInt16)((28527UL * value) / 10000UL)) / 10.0f;
                case 3: return ((UInt16)((47545UL * value) / 10000UL)) / 10.0f;
                case 4: return ((UInt16)((85582UL * value) / 10000UL)) / 10.0f;
            }
            return 0;
        }//	SAMMV_gnd_amps

        //********************************************************************
        //*
        //*  Create a Buffer string (buf) for the Value (Register R)
        //*  Mostly for binary representations.
        //*
        //********************************************************************
        public override void Sprintf(Register R, out String Buf)
        {
            // Turns a register's raw Value bytes into display text by type code. Several branches
            // also read other registers: the current types need NEMA, Pickup needs Motor byte 1,
            // Motor needs Target byte 0, and the full-load currents need NEMA1 or NEMA2. The text
            // is right only once those registers hold reply data.
            switch (R.Info.Type)
            {
                /*  Discretes  */

                case (ushort)DataTypes.TFlashGF_SAMMV:
                    // The flash registers hold the whole detail byte 11. Each type tests its own
                    // bit (1, 3, 4, 5 or 7), the same bits that pu_print and Receive's Pickup mask
                    // use.
                    if ((R.Value[0] & (1 << 1)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashExtTrip_SAMMV:
                    if ((R.Value[0] & (1 << 3)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashUnbal_SAMMV:
                    if ((R.Value[0] & (1 << 4)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashOL_SAMMV:
                    if ((R.Value[0] & (1 << 5)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashImpTrip_SAMMV:
                    if ((R.Value[0] & (1 << 7)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                // The On trip registers hold detail byte 12 and test bits 3 to 7 of it.
                case (ushort)DataTypes.TOnExtTrip_SAMMV:
                    if ((R.Value[0] & (1 << 3)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnUnbal_SAMMV:
                    if ((R.Value[0] & (1 << 4)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnOL_SAMMV:
                    if ((R.Value[0] & (1 << 5)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnIncompleteSeq_SAMMV:
                    if ((R.Value[0] & (1 << 6)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnImpTrip_SAMMV:
                    if ((R.Value[0] & (1 << 7)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TTimer_SAMMV:
                    // A timer shows Off for 0 and the raw byte otherwise.
                    if (R.Value[0] == 0)
                        Buf = "Off";
                    else
                        Buf = String.Format("{0}", R.Value[0]);
                    break;
                case (ushort)DataTypes.TTrip_SAMMV:
                    // The last-trip current drops bit 15 before scaling and ignores Scale and
                    // Offset. Example: bytes 0x83, 0xE8 give 0x03E8 = 1000, which prints 513.4
                    // when NEMA is 1.
                    Buf = String.Format("{0:F1}", SAMMV_amps(Regs[(int)RegEnum.NEMA_SAMMV].Value[0], (UInt16)(((R.Value[0] * 0x100 + R.Value[1]) & 0x7fff))));
                    break;
                case (ushort)DataTypes.TPhase_SAMMV:
                    // Bytes are most significant first. Offset is added to the converted amps
                    // before Scale multiplies, so Scale 2, Offset 1 and 10.0 A give 22.0.
                    Buf = String.Format("{0:F1}", R.Scale * (R.Offset + SAMMV_amps(Regs[(int)RegEnum.NEMA_SAMMV].Value[0], (UInt16)(R.Value[0] * 0x100 + R.Value[1]))));
                    break;
                case (ushort)DataTypes.TGround_SAMMV:
                    // The ground current follows the same Scale and Offset rule, using the ground
                    // factors.
                    Buf = String.Format("{0:F1}", R.Scale * (R.Offset + SAMMV_gnd_amps(Regs[(int)RegEnum.NEMA_SAMMV].Value[0], (UInt16)(R.Value[0] * 0x100 + R.Value[1]))));
                    break;
                case (ushort)DataTypes.TMSBFirst_SAMMV:
                    // Two bytes, most significant first: 0x01, 0x2C prints 300.
                    Buf = String.Format("{0}", R.Value[0] * 0x100 + R.Value[1]);
                    break;
                case (ushort)DataTypes.TWatchdog_SAMMV:
                    wd_print(R.Value[0], out Buf);
                    break;
                case (ushort)DataTypes.TPickup_SAMMV:
                    // Pickup byte 0 is the flash byte, Motor byte 1 supplies the hot-motor bit,
                    // and Pickup byte 1 is the second LED byte.
                    pu_print(R.Value[0], Regs[(int)RegEnum.Motor_SAMMV].Value[1], R.Value[1], out Buf);
                    break;
                case (ushort)DataTypes.TTarget_SAMMV:
                    tar_print(R.Value[0], out Buf);
                    break;
                case (ushort)DataTypes.TMotor_SAMMV:
                    // ms_print gets Target byte 0 as its trip byte and Motor byte 1 as its running
                    // byte. Receive keeps Motor byte 0 at zero.
                    ms_print(Regs[(int)RegEnum.Target_SAMMV].Value[0], R.Value[1], out Buf);
                    break;
                case (ushort)DataTypes.TFLC1_SAMMV:
                    // The stored byte is an offset from the bottom of the range that NEMA1
                    // selects: range 1 adds 17, 2 adds 59, 3 adds 191, and 4 adds 159 then
                    // doubles. Example: range 4 and byte 41 show 400. Any other range shows empty
                    // text.
                    switch (Regs[(int)RegEnum.NEMA1_SAMMV].Value[0])
                    {
                        case 1:
                            Buf = String.Format("{0}", R.Value[0] + 17);
                            break;
                        case 2:
                            Buf = String.Format("{0}", R.Value[0] + 59);
                            break;
                        case 3:
                            Buf = String.Format("{0}", R.Value[0] + 191);
                            break;
                        case 4:
                            Buf = String.Format("{0}", ((UInt16)(R.Value[0] + 159)) * 2);
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TFLC2_SAMMV:
                    // Same mapping as the first full-load current, keyed by NEMA2.
                    switch (Regs[(int)RegEnum.NEMA2_SAMMV].Value[0])
                    {
                        case 1:
                            Buf = String.Format("{0}", R.Value[0] + 17);
                            break;
                        case 2:
                            Buf = String.Format("{0}", R.Value[0] + 59);
                            break;
                        case 3:
                            Buf = String.Format("{0}", R.Value[0] + 191);
                            break;
                        case 4:
                            Buf = String.Format("{0}", ((UInt16)(R.Value[0] + 159)) * 2);
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TCTRatio_SAMMV:
                    // Codes 0 to 14 map to fixed ratio texts; any other byte shows empty text.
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
                case (ushort)DataTypes.TNEMA_SAMMV:
                    // Codes 0 to 4 only. The same codes pick the factor in SAMMV_amps, where 0
                    // gives zero current.
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "OFF";
                            break;
                        case 1:
                            Buf = "H3A";
                            break;
                        case 2:
                            Buf = "H3B";
                            break;
                        case 3:
                            Buf = "H3C";
                            break;
                        case 4:
                            Buf = "H6";
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TGFPu_SAMMV:
                    // Two bytes, most significant first; Setd writes the same layout.
                    Buf = String.Format("{0}", R.Value[0] * 256 + R.Value[1]);
                    break;
                case (ushort)DataTypes.TJamPu_SAMMV:
                    // Stored as steps of 5 above 100, so byte 4 shows 120. Setd reverses this.
                    Buf = String.Format("{0}", R.Value[0] * 5 + 100);
                    break;
                case (ushort)DataTypes.TMotorT_SAMMV:
                    switch (R.Value[0])
                    {
                        case 0:
                            Buf = "Open drip proof";
                            break;
                        case 1:
                            Buf = "Totally enclosed fan cooled";
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TDType_SAMMV:
                    // Uses bytes 0 and 1 of the version reply. Codes 1 to 3 name the type
                    // directly. Code 4 looks at the high nibble of byte 1 to pick one of four
                    // variants. Any other value shows empty text.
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
                            switch (R.Value[1] & 0xf0)
                            {
                                case 0x30:
                                    Buf = "SAMMS LVE";
                                    break;
                                case 0x00:
                                    Buf = "SAMMS LVX";
                                    break;
                                case 0xB0:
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
                case (ushort)DataTypes.TModel_SAMMV:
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
                        case 17:
                            Buf = "SAMMS MVE";
                            break;
                        case 255:
                            Buf = "SAMMS MVX";
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TSWRev_SAMMV:
                    // Byte 1 of the same reply is the revision. It is shown whole for types 1 to
                    // 3, but only its low nibble for type 4, whose high nibble holds the variant.
                    // Example: type 4 with byte 1 = 0xB2 shows 2.
                    switch (R.Value[0])
                    {
                        case 1:
                        case 2:
                        case 3:
                            Buf = String.Format("{0}", R.Value[1]);
                            break;
                        case 4:
                            Buf = String.Format("{0}", R.Value[1] & 0xf);
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TLossEn_SAMMV:
                    // The seven enable registers all hold setup byte 10, and each tests its own
                    // bit, 1 through 7. These are the bits CopyRegSAMMV replaces in Receive; bit 0
                    // is the reset bit.
                    if ((R.Value[0] & (1 << 1)) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                case (ushort)DataTypes.TJamEn_SAMMV:
                    if ((R.Value[0] & (1 << 2)) != 0)
                        Buf = "protection";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TEmergEn_SAMMV:
                    if ((R.Value[0] & (1 << 3)) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TUnbalEn_SAMMV:
                    if ((R.Value[0] & (1 << 4)) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TAutoEn_SAMMV:
                    if ((R.Value[0] & (1 << 5)) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TServEn_SAMMV:
                    // Bit 6 picks between the two service factor texts.
                    if ((R.Value[0] & (1 << 6)) != 0)
                        Buf = "1.15";
                    else
                        Buf = "1.0";
                    break;
                case (ushort)DataTypes.TGndEn_SAMMV:
                    if ((R.Value[0] & (1 << 7)) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                default:
                    // Default conversion - might be wrong for unusual data types - can be overidden daughter classes.
                    base.Sprintf(R, out Buf);
                    break;
            }
        }//	Sprintf

        //********************************************************************
        //*
        //*  Create a Buffer string (buf) for the Value (Register R)
        //*  Mostly for numerical representations.  Use register info set.
        //*
        //********************************************************************
        public override void SprintfdValue(Register R, double V, out String Buf)
        {
            // Formats a double, usually one produced by dValue, by type code. Where dValue packs
            // bytes into one number, this method unpacks them in the same layout, so the two must
            // change together.
            switch (R.Info.Type)
            {
                /*  Discretes  */

                case (ushort)DataTypes.TFlashGF_SAMMV:
                    // V is truncated to int and tested on the same bit as in Sprintf, since dValue
                    // returns the whole byte for these types.
                    if (((int)V & (1 << 1)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashExtTrip_SAMMV:
                    if (((int)V & (1 << 3)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashUnbal_SAMMV:
                    if (((int)V & (1 << 4)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashOL_SAMMV:
                    if (((int)V & (1 << 5)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TFlashImpTrip_SAMMV:
                    if (((int)V & (1 << 7)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnExtTrip_SAMMV:
                    if (((int)V & (1 << 3)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnUnbal_SAMMV:
                    if (((int)V & (1 << 4)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnOL_SAMMV:
                    if (((int)V & (1 << 5)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnIncompleteSeq_SAMMV:
                    if (((int)V & (1 << 6)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TOnImpTrip_SAMMV:
                    if (((int)V & (1 << 7)) != 0)
                        Buf = "On";
                    else
                        Buf = "Off";
                    break;
                case (ushort)DataTypes.TTimer_SAMMV:
                    // A zero timer shows "Off". Any other value shows V as a byte.
                    if ((byte)V == 0)
                        Buf = "Off";
                    else
                        Buf = String.Format("{0}", (byte)V);
                    break;
                case (ushort)DataTypes.TPhase_SAMMV:
                case (ushort)DataTypes.TGround_SAMMV:
                case (ushort)DataTypes.TTrip_SAMMV:
                    // These values are already amps from dValue, so they are only rounded to one
                    // decimal.
                    Buf = String.Format("{0:F1}", V);
                    break;
                case (ushort)DataTypes.TMSBFirst_SAMMV:
                    // The value is shown as an unsigned 16-bit number.
                    Buf = String.Format("{0}", (ushort)V);
                    break;
                case (ushort)DataTypes.TWatchdog_SAMMV:
                    wd_print((byte)V, out Buf);
                    break;
                case (ushort)DataTypes.TPickup_SAMMV:
                    // Unpacks dValue's layout: bits 8 to 15 are the flash byte, bits 16 to 23 the
                    // hot-motor byte, and bits 0 to 7 the second LED byte. A value from dValue has
                    // nothing above bit 15, so the hot-motor byte arrives as 0.
                    pu_print((byte)(((long)V / 0x100) % 0x100), (byte)(((long)V / 0x10000) % 0x100), (byte)((long)V % 0x100), out Buf);
                    break;
                case (ushort)DataTypes.TTarget_SAMMV:
                    tar_print((byte)V, out Buf);
                    break;
                case (ushort)DataTypes.TMotor_SAMMV:
                    // The high byte is the trip byte and the low byte the running byte, matching
                    // dValue's Target * 256 plus the masked Motor byte 1. Example: 8192 (0x2000)
                    // gives trip byte 0x20 and prints TRIPPED.
                    ms_print((byte)((short)V / 0x100), (byte)((short)V % 0x100), out Buf);
                    break;
                case (ushort)DataTypes.TFLC1_SAMMV:
                    // Accepts range codes 1 to 9: codes 1 to 3 print V with one decimal, codes 4
                    // to 9 print it as a whole number, and other codes print empty text.
                    switch (Regs[(int)RegEnum.NEMA1_SAMMV].Value[0])
                    {
                        case 1:
                        case 2:
                        case 3:
                            Buf = String.Format("{0:F1}", V);
                            break;
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            Buf = String.Format("{0}", (UInt16)V);
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TFLC2_SAMMV:
                    switch (Regs[(int)RegEnum.NEMA2_SAMMV].Value[0])
                    {
                        case 1:
                        case 2:
                        case 3:
                            Buf = String.Format("{0:F1}", V);
                            break;
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            Buf = String.Format("{0}", (UInt16)V);
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TNEMA_SAMMV:
                    switch ((byte)V)
                    {
                        case 0:
                            Buf = "OFF";
                            break;
                        case 1:
                            Buf = "H3A";
                            break;
                        case 2:
                            Buf = "H3B";
                            break;
                        case 3:
                            Buf = "H3C";
                            break;
                        case 4:
                            Buf = "H6";
                            break;
                        default:
                            Buf = "";
                            break;
                    }
                    break;
                case (ushort)DataTypes.TLossEn_SAMMV:
                    if (((int)V & (1 << 1)) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                case (ushort)DataTypes.TJamEn_SAMMV:
                    if (((int)V & (1 << 2)) != 0)
                        Buf = "protection";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TEmergEn_SAMMV:
                    if (((int)V & (1 << 3)) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TUnbalEn_SAMMV:
                    if (((int)V & (1 << 4)) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TAutoEn_SAMMV:
                    if (((int)V & (1 << 5)) != 0)
                        Buf = "enabled";
                    else
                        Buf = "disabled";
                    break;
                case (ushort)DataTypes.TServEn_SAMMV:
                    if (((int)V & (1 << 6)) != 0)
                        Buf = "1.15";
                    else
                        Buf = "1.0";
                    break;
                case (ushort)DataTypes.TGndEn_SAMMV:
                    if (((int)V & (1 << 7)) != 0)
                        Buf = "protection";
                    else
                        Buf = "warning";
                    break;
                default:
                    // Default conversion - might be wrong for unusual data types - can be overidden daughter classes.
                    base.SprintfdValue(R, V, out Buf);
                    break;
            }
        }//	SprintfdValue

        //********************************************************************
        //*
        //*  Get the double value of the which reflects the status / state of
        //*  the register.  For use in SCADA visual display.
        //*
        //********************************************************************
        public override double dValue(Register R)
        {
            // Returns a number for display by type code, using the same byte layouts and ranges as
            // Sprintf. Bitfield types return masked bytes, some packed two to a number, which
            // SprintfdValue unpacks.
            switch (R.Info.Type)
            {
                /*  Discretes  */

                case (ushort)DataTypes.TFlashGF_SAMMV:
                case (ushort)DataTypes.TFlashExtTrip_SAMMV:
                case (ushort)DataTypes.TFlashUnbal_SAMMV:
                case (ushort)DataTypes.TFlashOL_SAMMV:
                case (ushort)DataTypes.TFlashImpTrip_SAMMV:
                case (ushort)DataTypes.TOnExtTrip_SAMMV:
                case (ushort)DataTypes.TOnUnbal_SAMMV:
                case (ushort)DataTypes.TOnOL_SAMMV:
                case (ushort)DataTypes.TOnIncompleteSeq_SAMMV:
                case (ushort)DataTypes.TOnImpTrip_SAMMV:
                case (ushort)DataTypes.TTimer_SAMMV:
                    // These return the raw byte; the bit test is left to SprintfdValue.
                    return R.Value[0];
                case (ushort)DataTypes.TTrip_SAMMV:
                    // Same conversion as Sprintf's last-trip branch, without Scale or Offset.
                    return SAMMV_amps(Regs[(int)RegEnum.NEMA_SAMMV].Value[0], (UInt16)(((R.Value[0] * 0x100 + R.Value[1]) & 0x7fff)));
                case (ushort)DataTypes.TPhase_SAMMV:
                    return R.Scale * (R.Offset + SAMMV_amps(Regs[(int)RegEnum.NEMA_SAMMV].Value[0], (UInt16)(R.Value[0] * 0x100 + R.Value[1])));
                case (ushort)DataTypes.TGround_SAMMV:
                    return (double)R.Scale * (R.Offset + SAMMV_gnd_amps(Regs[(int)RegEnum.NEMA_SAMMV].Value[0], (UInt16)(R.Value[0] * 0x100 + R.Value[1])));
                case (ushort)DataTypes.TMSBFirst_SAMMV:
                    return R.Value[0] * 0x100 + R.Value[1];
                case (ushort)DataTypes.TWatchdog_SAMMV:
                    // Returns 4 when bit 2 is set, else 0.
                    return (R.Value[0] & (1 << 2));
                case (ushort)DataTypes.TPickup_SAMMV:
                    // Puts the masked flash byte (bits 1, 3, 4, 5 and 7) into bits 8 to 15, and
                    // the unbalance bit of byte 1 into bit 4.
                    return (R.Value[0] & 0xba) * 256 + (R.Value[1] & 0x10);
                case (ushort)DataTypes.TTarget_SAMMV:
                    return (R.Value[0] & 0x7a);
                case (ushort)DataTypes.TMotor_SAMMV:
                    // Puts Target byte 0 in the high byte and bits 5 and 6 of Motor byte 1 in the
                    // low byte. Receive masks Target to at most 0x7A, so the result is at most
                    // 31328 and fits the short casts in SprintfdValue.
                    return Regs[(int)RegEnum.Target_SAMMV].Value[0] * 256 + (R.Value[1] & 0x60);
                case (ushort)DataTypes.TFLC1_SAMMV:
                    // Returns the full-load value in the same units Sprintf shows; an unknown
                    // range returns 0.
                    switch (Regs[(int)RegEnum.NEMA1_SAMMV].Value[0])
                    {
                        case 1:
                            return R.Value[0] + 17;
                        case 2:
                            return R.Value[0] + 59;
                        case 3:
                            return R.Value[0] + 191;
                        case 4:
                            return ((UInt16)(R.Value[0] + 159)) * 2;
                        default:
                            return 0;
                    }
                case (ushort)DataTypes.TFLC2_SAMMV:
                    switch (Regs[(int)RegEnum.NEMA2_SAMMV].Value[0])
                    {
                        case 1:
                            return R.Value[0] + 17;
                        case 2:
                            return R.Value[0] + 59;
                        case 3:
                            return R.Value[0] + 191;
                        case 4:
                            return ((UInt16)(R.Value[0] + 159)) * 2;
                        default:
                            return 0;
                    }
                case (ushort)DataTypes.TNEMA_SAMMV:
                case (ushort)DataTypes.TCTRatio_SAMMV:
                case (ushort)DataTypes.TMotorT_SAMMV:
                    return R.Value[0];
                case (ushort)DataTypes.TGFPu_SAMMV:
                    return R.Value[0] * 256 + R.Value[1];
                case (ushort)DataTypes.TJamPu_SAMMV:
                    return R.Value[0] * 5 + 100;
                default:
                    // Default conversion - might be wrong for unusual data types - can be overidden daughter classes.
                    return base.dValue(R);
            }
        }//	dValue

        //********************************************************************
        //*
        //*  Set the Register value from a numerical value.
        //*
        //********************************************************************
        public override void Setd(Register R, double V)
        {
            // Converts a number into the register's outgoing bytes and passes them to
            // Register.Set. Poll later copies the OutValue of each register with a pending set
            // into its set packet at SetOffset. Only the first one or two of the eight buffer
            // bytes are filled here.
            byte[] buf = new byte[8];

            switch (R.Info.Type)
            {
                case (ushort)DataTypes.TMSBFirst_SAMMV:
                    // Two bytes, most significant first. V is truncated to short before splitting,
                    // so 300 gives 0x01, 0x2C.
                    buf[0] = (byte)((short)V / 0x100);
                    buf[1] = (byte)((short)V % 0x100);
                    break;

                case (ushort)DataTypes.TFLC1_SAMMV:
                    switch (Regs[(int)RegEnum.NEMA1_SAMMV].Value[0])
                    {
                        case 1:
                            // Reverses Sprintf's mapping with rounding, since adding 0.5 before
                            // the byte cast rounds to nearest for results of 0 and up. Example:
                            // range 1 and V = 50 give 33.5, so byte 33.
                            buf[0] = (byte)(V - 17 + .5f);
                            break;
                        case 2:
                            buf[0] = (byte)(V - 59 + .5f);
                            break;
                        case 3:
                            buf[0] = (byte)(V - 191 + .5f);
                            break;
                        case 4:
                            // Range 4 halves first: V = 400 gives 200 - 159 + 0.5 = 41.5, so byte
                            // 41, which Sprintf shows as 400 again.
                            buf[0] = (byte)((V / 2 - 159) + .5f);
                            break;
                        default:
                            // An unknown range writes nothing, because the method returns before
                            // Set.
                            return;
                    }
                    break;
                case (ushort)DataTypes.TFLC2_SAMMV:
                    switch (Regs[(int)RegEnum.NEMA2_SAMMV].Value[0])
                    {
                        case 1:
                            buf[0] = (byte)(V - 17 + .5f);
                            break;
                        case 2:
                            buf[0] = (byte)(V - 59 + .5f);
                            break;
                        case 3:
                            buf[0] = (byte)(V - 191 + .5f);
                            break;
                        case 4:
                            buf[0] = (byte)((V / 2 - 159) + .5f);
                            break;
                        default:
                            return;
                    }
                    break;

                case (ushort)DataTypes.TGFPu_SAMMV:
                    // Same two-byte layout as TMSBFirst_SAMMV.
                    buf[0] = (byte)((short)V / 0x100);
                    buf[1] = (byte)((short)V % 0x100);
                    break;
                case (ushort)DataTypes.TJamPu_SAMMV:
                    // Integer steps of 5 above 100: V = 237 gives 137 / 5 = 27.
                    buf[0] = (byte)((((short)V) - 100) / 5);
                    break;

                case (ushort)DataTypes.TLossEn_SAMMV:
                case (ushort)DataTypes.TJamEn_SAMMV:
                case (ushort)DataTypes.TEmergEn_SAMMV:
                case (ushort)DataTypes.TUnbalEn_SAMMV:
                case (ushort)DataTypes.TAutoEn_SAMMV:
                case (ushort)DataTypes.TServEn_SAMMV:
                case (ushort)DataTypes.TGndEn_SAMMV:
                    // The enable types take V as a single byte. CopyRegSAMMV in Receive only
                    // checks whether OutValue byte 0 is zero, so any non-zero V turns the bit on.
                    buf[0] = (byte)V;
                    break;

                case (ushort)DataTypes.TOutput1_SAMMV:
                case (ushort)DataTypes.TOutput2_SAMMV:
                case (ushort)DataTypes.TOutput3_SAMMV:
                    // The contactor output types leave the buffer all zero and still pass it to
                    // Set below.
                    break;
                default:
                    // Default conversion - might be wrong for unusual data types - can be overidden daughter classes.
                    base.Setd(R, V);
                    // The base method handles the value itself, so this returns without calling
                    // Set on the local buffer.
                    return;
            }
            R.Set(buf);
        }//	Setd

        // **************************************
		//	SetNaming
		// **************************************
		public override void SetCustomNaming(Utils.ClientSecPerms objClientSecPerms, int RegID, string Name, double Scale, double Offset)
		{
			// Renames and rescales one register at run time, the same way InitRegInfo applies
			// stored names. A new RegisterInfo built from the shared entry keeps the default for
			// other registers and instances. With the database on, the change is also saved, so
			// the next InitRegInfo loads it.
			RegisterInfo objRegisterInfo = new RegisterInfo(RegInfos[RegID]);
			objRegisterInfo.Name = Name;
			Regs[RegID].Info = objRegisterInfo;
			Regs[RegID].Scale = (float)Scale;
			Regs[RegID].Offset = (float)Offset;

			if(UseAEM_DB)
			{
				DAL.Registers objRegisters = new DAL.Registers();
				objRegisters.SetCustomRegister(objClientSecPerms,DevID, RegID, Name, (Single)Scale, (Single)Offset);
			}
		}//	SetNaming

        //********************************************************************
        //*
        //*  Poll the device.  A SEAbus driver.
        //*
        //********************************************************************
        public override void Poll()
        {
            // Runs one polling pass in two loops. The first turns register set and get flags into
            // packet Send flags; the second builds and sends each flagged packet. Replies come
            // back through LCB to Receive, which clears request packets' Send flags, so a request
            // still flagged on the next pass is sent again.
            LogWriteEntry(LogLevel.DEBUG, "Poll ()", System.Diagnostics.EventLogEntryType.Information);
            try
            {
                // A packet is flagged once even when several registers map to it, such as the
                // seven enable registers sharing SetControlParm_SAMMV.
                for (int R = 0; R < NumRegs; R++)
                {
                    // The range test skips registers that have no set packet (-1).
                    if (Regs[R].SetRequest && (RegPktInfos[R].SetPkt >= 0) && (RegPktInfos[R].SetPkt < NumPkts))
                    {
                        Pkts[RegPktInfos[R].SetPkt].Send = true;
                    }

                    // ContinGet keeps a register polled on every pass, while GetRequest, which
                    // Receive clears, asks for one read.
                    if (Regs[R].GetRequest || Regs[R].ContinGet != 0)
                    {
                        if ((RegPktInfos[R].GetPkt >= 0) && (RegPktInfos[R].GetPkt < NumPkts))
                            Pkts[RegPktInfos[R].GetPkt].Send = true;
                    }
                }

                // Set packets (indices 0 to 19) are sent before requests, so a value written in
                // this pass is sent before the read that would report it.
                for (int P = 0; P < NumPkts; P++)
                {
                    if (Pkts[P].Send)
                    {
                        Comm.SBDPacket Pkt = new Comm.SBDPacket();

                        // Each packet gets a fresh 255-byte buffer, which starts as all zeros.
                        Pkt.Data = new byte[255];
                        Pkt.MsgT = PktInfos[P].MsgT;
                        Pkt.Len = PktInfos[P].Len;
                        Pkt.Addr = (byte)Address;
                        Pkt.Response = PktInfos[P].Response;
                        Pkt.Name = (Name);

                        int i;

                        switch (P)
                        {
                            case (int)PktEnum.SetControlParm_SAMMV:	//	read the setup first; the settings are merged on receipt.
                                // The setup request sent in place of the control write leaves this
                                // packet's Send flag set. Receive sees that flag on the setup
                                // reply and builds the real control packet from the current setup
                                // byte. While the flag stays set, each pass sends the setup
                                // request again.
                                Pkt.MsgT = PktInfos[(int)PktEnum.ReqSetup_SAMMV].MsgT;
                                Pkt.Len = PktInfos[(int)PktEnum.ReqSetup_SAMMV].Len;
                                Pkt.Response = PktInfos[(int)PktEnum.ReqSetup_SAMMV].Response;
                                break;
                            case (int)PktEnum.SetPushButton_SAMMV:
								// The flag is cleared at once, and each pending command register's
								// SetRequest is cleared as its bit is added.
								Pkts[P].Send = false;
								// Byte 0 is the device address, and bytes 1 and 2 carry the same
								// mask, bit n for command n + 1. Example: commands 1 and 3 pending
								// give 0x05 in both bytes.
								Pkt.Data[0] = (byte)Address;
								Pkt.Data[1] = 0;
								Pkt.Data[2] = 0;
								if (Regs[(int)RegEnum.Cmd1_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd1_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 0);
									Pkt.Data[2] |= (1 << 0);
								}
								if (Regs[(int)RegEnum.Cmd2_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd2_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 1);
									Pkt.Data[2] |= (1 << 1);
								}
								if (Regs[(int)RegEnum.Cmd3_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd3_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 2);
									Pkt.Data[2] |= (1 << 2);
								}
								if (Regs[(int)RegEnum.Cmd4_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd4_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 3);
									Pkt.Data[2] |= (1 << 3);
								}
								if (Regs[(int)RegEnum.Cmd5_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd5_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 4);
									Pkt.Data[2] |= (1 << 4);
								}
								if (Regs[(int)RegEnum.Cmd6_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd6_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 5);
									Pkt.Data[2] |= (1 << 5);
								}
								if (Regs[(int)RegEnum.Cmd7_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd7_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 6);
									Pkt.Data[2] |= (1 << 6);
								}
								if (Regs[(int)RegEnum.Cmd8_SAMMV].SetRequest)
								{
									Regs[(int)RegEnum.Cmd8_SAMMV].SetRequest = false;
									Pkt.Data[1] |= (1 << 7);
									Pkt.Data[2] |= (1 << 7);
								}
								break;
							default:
                                // Packets that expect no reply are done once sent; request packets
                                // stay flagged until Receive clears them.
                                if (!Pkt.Response)
                                    Pkts[P].Send = false;

                                // Copies each register mapped to this set packet into the data at
                                // its SetOffset, Size bytes of OutValue. No register has a request
                                // packet as its SetPkt, so for requests this loop copies nothing.
                                for (i = 0; i < NumRegs; i++)
                                {
                                    if (RegPktInfos[i].SetPkt == P)
                                    {
                                        DDI.memcpy(ref Pkt.Data, (int)RegPktInfos[i].SetOffset, Regs[i].OutValue, (int)RegInfos[i].Size);
                                        Regs[i].SetRequest = false;
                                    }
                                }
                                break;
                        }
                        ((Comm.SBDProtocol)S).SendPacket(Pkt, LCB, this, Pkt, TypeName);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the pass; packets not yet sent keep their Send flags for the
                // next pass.
                LogWriteEntry(LogLevel.DEBUG, "Error in DDI4300.Poll " + e.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

		/// <summary>
		/// Replaces one bit of a control byte when the register has a pending write. Mask has every
		/// bit set except the target, so D &amp; Mask clears that bit, and Mask ^ 0xFF, the bit
		/// alone, is set again when OutValue byte 0 is non-zero. Example: Mask 0xfd, D 0x0F and
		/// OutValue 0 give 0x0D. Without a pending write, D comes back unchanged.
		/// </summary>
		private static byte CopyRegSAMMV(Register R, byte D, byte Mask)
		{
			if (R.SetRequest) 
			{
				D &= Mask;
				if (R.OutValue[0] != 0)
					D |= (byte)(Mask ^ (byte)0xFF);
				R.SetRequest = false;
			}
			return D;
		}

        //********************************************************************
        //*
        //*  Receive a packet from the protocol.  Could be an error packet
        //*  see the return error status.
        //*
        //********************************************************************
        public override void Receive(Comm.RawPacket Pkt, uint Err, object P1, object P2, byte[] Frm)
        {
            // Log the fact that we have hit the Receive method.
            LogWriteEntry(LogLevel.LIGHTDEBUG, "DDISAMMV: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len, System.Diagnostics.EventLogEntryType.Information);

            // Handles one reply. The reply is matched to a packet by message type, and the mapped
            // registers are copied from the reply data at their GetOffset. Detail replies then
            // have their shared bits narrowed, and callbacks run for every register read by that
            // packet. A setup reply with a control write pending sends that write instead and
            // returns early.
            int P;
            int i;
            Comm.SBDPacket Cmd;

            // The base call runs first; if Failed is then set, nothing is decoded.
            base.Receive(Pkt, Err, P1, P2, Frm);

            if (Failed)
                return;

            bool found = false;
            P = 0;
            // Linear search for the first packet whose message type matches. Example: a reply to
            // the setup request stops with P at 23, and the decrement below gives 22,
            // ReqSetup_SAMMV.
            while (!found && (P < NumPkts))
            {
                if (PktInfos[P].MsgT == Pkt.MsgT)
                    found = true;
                P++;
            }
            if (found)
                P--;
            else
            {
                // A message type that matches no packet marks the driver Failed and skips decoding
                // and callbacks.
                Failed = true;
                return;
            }

            switch (P)
            {
                // The setup reply serves both normal reads and the read before a
                // SetControlParm_SAMMV write.
                case (int)PktEnum.ReqSetup_SAMMV:
                    for (i = 0; i < NumRegs; i++)
                    {
                        if (RegPktInfos[i].GetPkt == P)
                        {
                            if (RegPktInfos[i].GetOffset != -1)
                            {
                                Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
                                // While a control write is pending, values are copied but not
                                // marked set, and GetRequest stays on, so these registers are read
                                // again after the write.
                                if (!Pkts[(int)PktEnum.SetControlParm_SAMMV].Send)
                                    Regs[i].ValueSet = true;
                            }
                            else if (i == (int)RegEnum.Addr_SAMMV)
                            {
                                // Addr's value comes from the reply's DevT field, not from the
                                // data.
                                Regs[i].Value[0] = Pkt.DevT;
                                Regs[i].ValueSet = true;
                            }
                            if (!Pkts[(int)PktEnum.SetControlParm_SAMMV].Send)
                                Regs[i].GetRequest = false;
                        }
                    }
                    // The pending control write is sent now, built on the byte just read, so only
                    // the requested bits change.
                    if (Pkts[(int)PktEnum.SetControlParm_SAMMV].Send)
                    {
                        Pkts[(int)PktEnum.SetControlParm_SAMMV].Send = false;
                        Cmd = new Comm.SBDPacket();
                        Cmd.Data = new byte[255];
                        Cmd.MsgT = PktInfos[(int)PktEnum.SetControlParm_SAMMV].MsgT;
                        Cmd.Len = PktInfos[(int)PktEnum.SetControlParm_SAMMV].Len;
                        Cmd.Addr = (byte)Address;
                        Cmd.Response = PktInfos[(int)PktEnum.SetControlParm_SAMMV].Response;
                        Cmd.Name = (Name);

                        // Byte 10 of the setup reply is the current control byte, the same offset
                        // the enable registers read.
                        Cmd.Data[0] = Pkt.Data[10];
                        // Bit 0 carries the reset command.
                        if (Regs[(int)RegEnum.CmdReset_SAMMV].SetRequest)
                        {
                            Cmd.Data[0] |= (1 << 0);
                            Regs[(int)RegEnum.CmdReset_SAMMV].SetRequest = false;
                        }

						// Each mask clears one bit, from bit 1 for loss through bit 7 for ground
						// fault, matching the bits the enable decoders test in Sprintf.
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.LossProtEnable_SAMMV], Cmd.Data[0], 0xfd);
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.JamEnable_SAMMV], Cmd.Data[0], 0xfb);
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.RestartEnable_SAMMV], Cmd.Data[0], 0xf7);
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.UnbalEnable_SAMMV], Cmd.Data[0], 0xef);
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.AutoResetEnable_SAMMV], Cmd.Data[0], 0xdf);
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.ServiceFactor_SAMMV], Cmd.Data[0], 0xbf);
						Cmd.Data[0] = CopyRegSAMMV(Regs[(int)RegEnum.GFProtEnable_SAMMV], Cmd.Data[0], 0x7f);

                        ((Comm.SBDProtocol)S).SendPacket(Cmd, LCB, this, Cmd, TypeName);
                        // Returning here skips the Send reset and the callbacks at the end, so the
                        // setup registers get no callback until a later setup reply.
                        return;
                    }
                    break;
                default:
                    // Other replies copy every register mapped to this packet, mark it set and
                    // clear its one-shot read request. A register with GetOffset -1 only has its
                    // request cleared.
                    for (i = 0; i < NumRegs; i++)	// might need optimising.
                    {
                        if (RegPktInfos[i].GetPkt == P)
                        {
                            if (RegPktInfos[i].GetOffset != -1)
                            {
                                Regs[i].Valuememcpy(Pkt.Data, (int)RegPktInfos[i].GetOffset, (int)Regs[i].Info.Size);
                                Regs[i].ValueSet = true;
                            }
                            Regs[i].GetRequest = (false);
                        }
                    }
                    break;
            }

            // After a detail reply, the shared bytes are narrowed so each register holds only its
            // own bits, and the mode and input registers become exactly 1 or 0 to match their
            // string tables. This runs before the callbacks below, so callbacks see the narrowed
            // values.
            if (P == (int)PktEnum.ReqDetail_SAMMV)
            {
                // The mode registers all copied byte 13, and each keeps one bit: Auto 2, Off 3,
                // Hand 4, Reverse 5, Forward 6, Stop 7. Example: byte 13 = 0x44 sets Auto and
                // Forward to 1 and the rest to 0.
                if ((Regs[(int)RegEnum.OnAuto_SAMMV].Value[0] & (1 << 2)) != 0)
                    Regs[(int)RegEnum.OnAuto_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnAuto_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.OnOff_SAMMV].Value[0] & (1 << 3)) != 0)
                    Regs[(int)RegEnum.OnOff_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnOff_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.OnHand_SAMMV].Value[0] & (1 << 4)) != 0)
                    Regs[(int)RegEnum.OnHand_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnHand_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.OnReverse_SAMMV].Value[0] & (1 << 5)) != 0)
                    Regs[(int)RegEnum.OnReverse_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnReverse_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.OnForward_SAMMV].Value[0] & (1 << 6)) != 0)
                    Regs[(int)RegEnum.OnForward_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnForward_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.OnStop_SAMMV].Value[0] & (1 << 7)) != 0)
                    Regs[(int)RegEnum.OnStop_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.OnStop_SAMMV].Value[0] = 0;

                // Inputs 1 to 4 take bits 5, 4, 3 and 2 of byte 24.
                if ((Regs[(int)RegEnum.Input1_SAMMV].Value[0] & (1 << 5)) != 0)
                    Regs[(int)RegEnum.Input1_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input1_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.Input2_SAMMV].Value[0] & (1 << 4)) != 0)
                    Regs[(int)RegEnum.Input2_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input2_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.Input3_SAMMV].Value[0] & (1 << 3)) != 0)
                    Regs[(int)RegEnum.Input3_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input3_SAMMV].Value[0] = 0;

                if ((Regs[(int)RegEnum.Input4_SAMMV].Value[0] & (1 << 2)) != 0)
                    Regs[(int)RegEnum.Input4_SAMMV].Value[0] = 1;
                else
                    Regs[(int)RegEnum.Input4_SAMMV].Value[0] = 0;

                // Keeps bit 2, the only bit wd_print and dValue test.
                Regs[(int)RegEnum.Watchdog_SAMMV].Value[0] &= 4;

                // Keeps flash bits 1, 3, 4, 5 and 7 in byte 0 and bit 4 in byte 1. Byte 2 is
                // cleared because Sprintf reads the hot-motor bit from Motor instead.
                Regs[(int)RegEnum.Pickup_SAMMV].Value[0] &= (byte)0xBAu;
                Regs[(int)RegEnum.Pickup_SAMMV].Value[1] &= (byte)0x10u;
                Regs[(int)RegEnum.Pickup_SAMMV].Value[2] = 0;

                // Keeps bits 1, 3, 4, 5 and 6, the bits tar_print tests.
                Regs[(int)RegEnum.Target_SAMMV].Value[0] &= (byte)0x7Au;

                // The Motor register spans bytes 12..13. Byte 0 is zeroed because ms_print takes
                // its trip byte from Target. Byte 1 keeps bits 5 and 6, the running indication,
                // and bit 7, which pu_print reads as the hot motor bit.
                Regs[(int)RegEnum.Motor_SAMMV].Value[0] = 0;
                Regs[(int)RegEnum.Motor_SAMMV].Value[1] &= (byte)0xE0u;
            }

			// Clears this packet's Send flag so an answered request is not resent. Then it runs
			// callbacks for every register this packet reads, including those with no GetOffset.
			Pkts[P].Send = false;
			for (i = 0; i < NumRegs; i++)
			{
				if(RegPktInfos[i].GetPkt == P)
					Regs[i].DoCallBacks();
			}
        }//	Receive

        // Database migration function

        // This static method adds all the DDI default database entries for this
        // DDI type if they do not already exist.  The device type and device comm
        // connection entries must already exist in the database. This is used
        // when a new DDI is created during development or when an existing
        // customer installation is upgraded with a new driver.
        public static string DBRegAdd()
        {
            // Writes the setup rows for this device type and replaces its register rows. Each
            // setup insert has its own empty catch, so a failing insert is skipped and the rest
            // still run. Errors in the register rows close the connection and return the message.
            // The result is always a status string, never an exception.
            try
            {
                System.Data.SqlClient.SqlConnection objAEM_DB_Connection = GetAEM_DB_Static();
                if (objAEM_DB_Connection == null)
                {
                    return "Error opening database";
                }
                int DevTypeID = (int)Comm.DeviceTypes.DevModel_SAMMS_MV;  //The Device ID for this type
                // The static definitions are built here because no driver instance needs to exist
                // when this runs.
                InitStaticRegInfo();
                objAEM_DB_Connection.Open();
                try
                {
                    System.Data.SqlClient.SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand();
                    objSqlCommand.Connection = objAEM_DB_Connection;

                    // Create entries for SEAbus protocol
                    // Protocol Table Entries
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_EProtocols (ID, Label) " +
                            "VALUES (1, 'SEAbus');";
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    // Connectivity Table Entries
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_EConnectivities (ID, Label) " +
                            "VALUES (1, 'COM');";
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_EConnectivities (ID, Label) " +
                            "VALUES (2, 'Ethernet');";
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    // PortInfo Table Table Entries
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_EPortTableIDs (ID, Label) " +
                            "VALUES (1, 'SEA_CommPortInfo');";
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_EPortTableIDs (ID, Label) " +
                            "VALUES (2, 'SEA_EthernetInfo');";
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) " +
                            "VALUES (1, 1, 1, 1);"; // SEAbus/COM/SEA_CommPortInfo
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) " +
                            "VALUES (2, 1, 2, 2);"; // SEAbus/Ethernet/SEA_EthernetInfo
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        // Registers the device type under its enum value, with a fixed
                        // capabilities number.
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) " +
                            "VALUES (" + DevTypeID.ToString() +
                            ", 'SAMMS-MV', 18014398509482500);";
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        objSqlCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) " +
                            "VALUES (" + DevTypeID.ToString() + ", 1);"; //Device supports SEAbus over COM
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    try
                    {
                        objSqlCommand.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) " +
                            "VALUES (" + DevTypeID.ToString() + ", 2);"; //Device supports SEAbus over Ethernet
                        objSqlCommand.ExecuteNonQuery();
                    }
                    catch { }
                    // Clear out the Registers table for this device type
                    objSqlCommand.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevTypeID.ToString() + ";";
                    // All register rows for this type are removed before reinsertion. No
                    // transaction wraps the two steps, so a failure part way leaves only the rows
                    // inserted so far.
                    objSqlCommand.ExecuteNonQuery();
                    // Create all the default register entries for this device type
                    for (int RegID = 0; RegID < (int)RegEnum.NumRegs; RegID++)
                    {
                        // Register rows use parameters, and DataTypeID is always 8, which
                        // DBRegCheck also expects.
                        objSqlCommand.CommandText =
                            "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID) " +
                            "VALUES (@DevTypeID, @RegisterID, @Name, @CategoryID, @DDEName, 8, @RegTypeID);";
                        // The same command object is reused, so the previous row's parameters must
                        // be cleared first.
                        objSqlCommand.Parameters.Clear();
                        objSqlCommand.Parameters.AddWithValue("@DevTypeID", DevTypeID);
                        objSqlCommand.Parameters.AddWithValue("@RegisterID", RegID);
                        // A null name or DDE name is stored as database NULL.
                        objSqlCommand.Parameters.AddWithValue("@Name", (object)RegInfos[RegID].Name ?? DBNull.Value);
                        // The category goes through DevMgr.RegCat2AEMCat, the same mapping
                        // DBRegCheck compares against.
                        objSqlCommand.Parameters.AddWithValue("@CategoryID", DevMgr.RegCat2AEMCat((int)RegInfos[RegID].Category));
                        objSqlCommand.Parameters.AddWithValue("@DDEName", (object)RegInfos[RegID].DDEName ?? DBNull.Value);
                        objSqlCommand.Parameters.AddWithValue("@RegTypeID", (int)RegInfos[RegID].RegType);
                        objSqlCommand.ExecuteNonQuery();
                    }
                    //Close the db connection and return sucess
                    objAEM_DB_Connection.Close();
                    // Reports the count from RegEnum.NumRegs, which is 85.
                    return ((int)RegEnum.NumRegs).ToString() + " registers OK";
                }
                catch (System.Exception objException)
                {
                    objAEM_DB_Connection.Close();
                    return objException.Message;
                }
            }
            catch (System.Exception objException)
            {
                // Errors before or during opening the connection return the message without
                // touching the tables.
                return objException.Message;
            }
        }//	DBRegAdd

        /// <summary>
        /// Checks the stored register rows for this device type against RegInfos in RegisterID
        /// order. It returns the first mismatching index, the index where rows ran out, an
        /// exception message, or the count on success. Every field must match, including DataTypeID
        /// 8 and the mapped category.
        /// </summary>
        public static string DBRegCheck()
        {
            int i;
            try
            {
                System.Data.SqlClient.SqlConnection objAEM_DB_Connection = DDI.GetAEM_DB_Static();

                if (objAEM_DB_Connection == null)
                {
                    return "Error opening database";
                }
                int DevTypeID = (int)Comm.DeviceTypes.DevModel_SAMMS_MV;  //The Device ID for this type

                InitStaticRegInfo();

                objAEM_DB_Connection.Open();

                try
                {
                    System.Data.SqlClient.SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand();
                    objSqlCommand.Connection = objAEM_DB_Connection;

                    objSqlCommand.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = " +
                        DevTypeID.ToString() + " ORDER BY RegisterID";

                    // Rows are read one per register index, so rows after the first 85 are never
                    // read.
                    System.Data.SqlClient.SqlDataReader objSqlDataReader = objSqlCommand.ExecuteReader();

                    for (i = 0; i < (int)RegEnum.NumRegs; i++)	// might need optimising.
                    {
                        if (objSqlDataReader.Read())
                        {
                            int ID = objSqlDataReader.GetInt32(0);
                            int RegisterID = objSqlDataReader.GetInt32(1);
                            // GetString throws on a NULL column, and the catch below turns that
                            // into the returned message.
                            string Name = objSqlDataReader.GetString(2);
                            int CategoryID = objSqlDataReader.GetInt32(3);
                            string DDEName = objSqlDataReader.GetString(4);
                            int DataTypeID = objSqlDataReader.GetInt32(5);
                            int RegTypeID = objSqlDataReader.GetInt32(6);

                            // Any failed comparison falls through to the mismatch return below;
                            // only a full match reaches continue.
                            if (ID == DevTypeID)
                            {
                                if (RegisterID == i)
                                {
                                    if (RegTypeID == (int)RegInfos[i].RegType)
                                    {
                                        if (Name == RegInfos[i].Name)
                                        {
                                            if (CategoryID == DevMgr.RegCat2AEMCat((int)RegInfos[i].Category))
                                            {
                                                if (DDEName == RegInfos[i].DDEName)
                                                {
                                                    if (DataTypeID == 8)
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            objAEM_DB_Connection.Close();
                            return "Register mismatch at RegID = " + i.ToString();
                        }
                        else
                        {
                            objAEM_DB_Connection.Close();
                            // Fewer rows than registers reports the first index that has no row.
                            return "Ran out of database registry entries at RegID = " + i.ToString();
                        }
                    }// Successful check if we get here.
                }
                catch (System.Exception objException)
                {
                    objAEM_DB_Connection.Close();
                    return objException.Message;
                }
                // All 85 rows matched.
                objAEM_DB_Connection.Close();
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            }
            catch (System.Exception objException)
            {
                return objException.Message;
            }
        }//	DBRegCheck
        #endregion Initializations
    }//	DDISAMMV
}//	namespace
