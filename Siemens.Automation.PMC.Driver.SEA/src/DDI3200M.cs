using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Comm;
using Siemens.Automation.PMC.Driver.SEA.Utils;
using System.Data.SqlClient;
using Siemens.Automation.PMC.Driver.SEA.DAL;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// Each instance talks to one device at address A over the Port passed in, and shares the
    /// static register tables with every other instance. The per-instance state is the Regs list,
    /// the sequence counter stamped on outgoing packets, and the timestamp and counter used to
    /// decide when configuration registers need re-reading. Every register lookup goes by RegEnum
    /// position, so RegInfos, MBRegInfos and Regs must stay aligned index for index.
    /// </summary>
    [Serializable]
	public class DDI3200M : DDI 
    {
        #region StaticRegisters
        /// <summary>
        /// The static register info arrays for PAC3200M devices.  The RegisterInfo class contains all info that is common to all devices of this type.  The Register class, which is device instance specific, refers to this RegisterInfo class for some of its fields.
        /// </summary>
        public static RegInfoList RegInfos;

        /// <summary>
        /// Description of each register in the modbus format laid out as in the testbook
        /// </summary>
        public static MBRegInfoList MBRegInfos;


		/// <summary>
		/// These codes are stored as the Type of each RegisterInfo (the fifth argument of
		/// InitStaticReg), and Sprintf, SprintfdValue, dValue and Setd switch on them. For example,
		/// the phase voltages are registered with Type 10, so they decode as Float. A code with no
		/// case in those methods falls through to the DDI base implementation.
		/// </summary>
		private enum DataTypes : UInt16
        {
            /// <summary>
            /// Codes 0 to 14 are the general formats. Of these, only Short, UShort, Int, UInt,
            /// Float and Double get their own handling in this class; the rest reach the base
            /// class.
            /// </summary>
            Char = 0,
            UChar = 1,
            Short = 2,
            UShort = 3,
            Int = 4,
            UInt = 5,
            /// <summary>
            /// CancelRequests compares Info.Type with the literal 6, which is this String code, to
            /// decide whether to write an "n/a" placeholder instead of a zero.
            /// </summary>
            String = 6,
            UString = 7,
            TDiscrete = 8,
            TFilter = 9,
            Float = 10,
            Double = 11,
            TBitField = 12,
            TimeType = 13,
            Other = 14,

			/// <summary>
			/// Codes from 15 onward are formats specific to this device. Each one names a fixed
			/// byte layout that Sprintf and dValue pick apart, such as six bytes for a MAC address
			/// or four for a dotted address.
			/// </summary>
			MACAddr_PAC3200M = 15,
			PACSWUpInfo_PAC3200M = 16,
			IP_PAC3200M = 17,
			Version_PAC3200M = 18,
			Slot1Status_PAC3200M = 19,
			Slot1Comms_PAC3200M = 20,
			/// <summary>
			/// The IM_ codes all apply to registers that receive a whole IM data block. Each code
			/// only says which byte range of that block Sprintf and dValue decode.
			/// </summary>
			IM_MANUFACTURER_ID_PAC3200M = 21,
			IM_ORDER_ID_PAC3200M = 22,
			IM_SERIAL_NUMBER_PAC3200M = 23,
			IM_HARDWARE_REVISION_PAC3200M = 24,
			IM_SOFTWARE_REVISION_PAC3200M = 25,
			IM_REVISION_COUNTER_PAC3200M = 26,
			IM_PROFILE_ID_PAC3200M = 27,
			IM_PROFILE_SPECIFIC_TYPE_PAC3200M = 28,
			IM_IM_VERSION_PAC3200M = 29,
			IM_IM_SUPPORTED_PAC3200M = 30,
			IM_AKZ_PAC3200M = 31,
			IM_OKZ_PAC3200M = 32,
			IM_INSTALLATION_DATE_PAC3200M = 33,
			IM_DESCRIPTOR_PAC3200M = 34,
			IM_SIGNATURE_PAC3200M = 35,
			/// <summary>
			/// Marks a 32-bit count of seconds since 1970-01-01. Sprintf turns it into a DateTime,
			/// while dValue and Setd handle it like UInt.
			/// </summary>
			TIME_T_PAC3200M = 36
        }

        /// <summary>
        /// Register indexes for this device. Each value is the position of the register in
        /// RegInfos, MBRegInfos and Regs, and NumRegs is the table length. InitStaticRegInfo and
        /// InitMBRegInfo fill the tables with literal indexes in this same order. Inserting or
        /// moving a member therefore means renumbering both methods, as well as the database rows
        /// that DBRegAdd writes per index.
        /// </summary>
        public enum RegEnum : int
        {
			/// <summary>
			/// Indexes 0 to 36 are live readings. Each is a 4-byte float read with function 104
			/// from one contiguous address range.
			/// </summary>
			VPhA_PAC3200M = 0,  
			VPhB_PAC3200M = 1,  
			VPhC_PAC3200M = 2,  
			VPhAB_PAC3200M = 3,  
			VPhBC_PAC3200M = 4,  
			VPhCA_PAC3200M = 5,  
			APhA_PAC3200M = 6,  
			APhB_PAC3200M = 7,  
			APhC_PAC3200M = 8,  
			VAPhA_PAC3200M = 9,  
			VAPhB_PAC3200M = 10,  
			VAPhC_PAC3200M = 11,  
			WPhA_PAC3200M = 12,  
			WPhB_PAC3200M = 13,  
			WPhC_PAC3200M = 14,  
			VARPhA_PAC3200M = 15, 
			VARPhB_PAC3200M = 16, 
			VARPhC_PAC3200M = 17, 
			PFPhA_PAC3200M = 18,  
			PFPhB_PAC3200M = 19,  
			PFPhC_PAC3200M = 20,  
			THDVPhA_PAC3200M = 21,  
			THDVPhB_PAC3200M = 22,  
			THDVPhC_PAC3200M = 23,  
			THDAPhA_PAC3200M = 24,  
			THDAPhB_PAC3200M = 25,  
			THDAPhC_PAC3200M = 26,  
			Freq_PAC3200M = 27,  
			VAvgLN_PAC3200M = 28,  
			VAvgLL_PAC3200M = 29,  
			AAvg_PAC3200M = 30,  
			VATot_PAC3200M = 31,  
			WTot_PAC3200M = 32,  
			VARTot_PAC3200M = 33,  
			PF_PAC3200M = 34,  
			VUnbal_PAC3200M = 35, 
			AUnbal_PAC3200M = 36, 
			/// <summary>
			/// Indexes 37 to 71 hold maxima and 72 to 100 minima. They are laid out like the live
			/// readings and continue the same contiguous Modbus range.
			/// </summary>
			VPhAMax_PAC3200M = 37,  
			VPhBMax_PAC3200M = 38,  
			VPhCMax_PAC3200M = 39,  
			VPhABMax_PAC3200M = 40,  
			VPhBCMax_PAC3200M = 41,  
			VPhCAMax_PAC3200M = 42,  
			APhAMax_PAC3200M = 43,  
			APhBMax_PAC3200M = 44,  
			APhCMax_PAC3200M = 45,  
			VAPhAMax_PAC3200M = 46,  
			VAPhBMax_PAC3200M = 47,  
			VAPhCMax_PAC3200M = 48,  
			WPhAMax_PAC3200M = 49,  
			WPhBMax_PAC3200M = 50,  
			WPhCMax_PAC3200M = 51,  
			VARPhAMax_PAC3200M = 52, 
			VARPhBMax_PAC3200M = 53, 
			VARPhCMax_PAC3200M = 54, 
			PFPhAMax_PAC3200M = 55,  
			PFPhBMax_PAC3200M = 56,  
			PFPhCMax_PAC3200M = 57,  
			THDVPhAMax_PAC3200M = 58,  
			THDVPhBMax_PAC3200M = 59,  
			THDVPhCMax_PAC3200M = 60,  
			THDAPhAMax_PAC3200M = 61,  
			THDAPhBMax_PAC3200M = 62,  
			THDAPhCMax_PAC3200M = 63,  
			FreqMax_PAC3200M = 64,  
			VAvgLNMax_PAC3200M = 65,  
			VAvgLLMax_PAC3200M = 66,  
			AAvgMax_PAC3200M = 67,  
			VATotMax_PAC3200M = 68,  
			WTotMax_PAC3200M = 69,  
			VARTotMax_PAC3200M = 70,  
			PFMax_PAC3200M = 71,  
			VPhAMin_PAC3200M = 72,  
			VPhBMin_PAC3200M = 73,  
			VPhCMin_PAC3200M = 74,  
			VPhABMin_PAC3200M = 75,  
			VPhBCMin_PAC3200M = 76,  
			VPhCAMin_PAC3200M = 77,  
			APhAMin_PAC3200M = 78,  
			APhBMin_PAC3200M = 79,  
			APhCMin_PAC3200M = 80,  
			VAPhAMin_PAC3200M = 81,  
			VAPhBMin_PAC3200M = 82,  
			VAPhCMin_PAC3200M = 83,  
			WPhAMin_PAC3200M = 84,  
			WPhBMin_PAC3200M = 85,  
			WPhCMin_PAC3200M = 86,  
			VARPhAMin_PAC3200M = 87, 
			VARPhBMin_PAC3200M = 88, 
			VARPhCMin_PAC3200M = 89, 
			PFPhAMin_PAC3200M = 90,  
			PFPhBMin_PAC3200M = 91,  
			PFPhCMin_PAC3200M = 92,  
			FreqMin_PAC3200M = 93,  
			VAvgLNMin_PAC3200M = 94,  
			VAvgLLMin_PAC3200M = 95,  
			AAvgMin_PAC3200M = 96,  
			VATotMin_PAC3200M = 97,  
			WTotMin_PAC3200M = 98,  
			VARTotMin_PAC3200M = 99,  
			PFMin_PAC3200M = 100,  
			/// <summary>
			/// Indexes 101 to 110 are status words and counters, 111 to 120 are two-word values,
			/// and 121 to 130 are per-tariff doubles of four Modbus words each.
			/// </summary>
			LimitViol_PAC3200M = 101, 
			Diag_PAC3200M = 102,  
			BinaryOutputs_PAC3200M = 103, 
			BinaryInputs_PAC3200M = 104, 
			Tariff_PAC3200M = 105, 
			WorkHours_PAC3200M = 106, 
			Counter_PAC3200M = 107, 
			RelParmChCounter_PAC3200M = 108,
			ParmChCounter_PAC3200M = 109, 
			LimitsBitChCounter_PAC3200M = 110,
			WImp_PAC3200M = 111, 
			VARImp_PAC3200M = 112,  
			WExp_PAC3200M = 113, 
			VARExp_PAC3200M = 114,  
			WMax_PAC3200M = 115, 
			WMin_PAC3200M = 116, 
			VARMax_PAC3200M = 117,  
			VARMin_PAC3200M = 118,  
			LoadProfPeriod_PAC3200M = 119, 
			TimeSinceLoadProf_PAC3200M = 120, 
			WImpTariff1_PAC3200M = 121, 
			WImpTariff2_PAC3200M = 122, 
			WExpTariff1_PAC3200M = 123, 
			WExpTariff2_PAC3200M = 124, 
			VARImpTariff1_PAC3200M = 125, 
			VARImpTariff2_PAC3200M = 126, 
			VARExpTariff1_PAC3200M = 127, 
			VARExpTariff2_PAC3200M = 128, 
			VATariff1_PAC3200M = 129, 
			VATariff2_PAC3200M = 130, 
			/// <summary>
			/// Indexes 131 to 137 are one-bit values read as discrete inputs with function 2.
			/// </summary>
			LimitVal0_PAC3200M = 131, 
			LimitVal1_PAC3200M = 132, 
			LimitVal2_PAC3200M = 133, 
			LimitVal3_PAC3200M = 134, 
			LimitVal4_PAC3200M = 135, 
			LimitVal5_PAC3200M = 136, 
			LogicCmbLimitVal_PAC3200M = 137,
			/// <summary>
			/// Indexes 138 to 169 are single bits. Receive unpacks them from the four status bytes
			/// appended to every function-104 response, and they can also be read as discrete
			/// inputs. The loop in Receive that completes them relies on them being consecutive
			/// from Bit0Slot1ParmCh to GlobalDevStatusBit7.
			/// </summary>
			Bit0Slot1ParmCh_PAC3200M = 138, 
			Bit1Slot1IMDATACh_PAC3200M = 139, 
			Bit2Slot1FirmwareUpd_PAC3200M = 140, 
			Bit3Slot1FirmwareDBAvail_PAC3200M = 141, 
			Bit4Slot1StartFlash_PAC3200M = 142,
			LocalDevDiagBit5_PAC3200M = 143, 
			LocalDevDiagBit6_PAC3200M = 144, 
			LocalDevDiagBit7_PAC3200M = 145,
			Bit0RelParmCh_PAC3200M = 146, 
			Bit1LimArrayCh_PAC3200M = 147, 
			GlobalDevDiagBit2_PAC3200M = 148,
			GlobalDevDiagBit3_PAC3200M = 149,
			GlobalDevDiagBit4_PAC3200M = 150,
			GlobalDevDiagBit5_PAC3200M = 151,
			GlobalDevDiagBit6_PAC3200M = 152,
			GlobalDevDiagBit7_PAC3200M = 153, 
			Bit0ModuleSlot1Comm_PAC3200M = 154,
			LocalDevStatusBit1_PAC3200M = 155, 
			LocalDevStatusBit2_PAC3200M = 156,
			LocalDevStatusBit3_PAC3200M = 157, 
			LocalDevStatusBit4_PAC3200M = 158, 
			LocalDevStatusBit5_PAC3200M = 159, 
			LocalDevStatusBit6_PAC3200M = 160, 
			LocalDevStatusBit7_PAC3200M = 161, 
			Bit0NoSyncPulse_PAC3200M = 162, 
			Bit1LocalMenuActive_PAC3200M = 163, 
			GlobalDevStatusBit2_PAC3200M = 164, 
			GlobalDevStatusBit3_PAC3200M = 165, 
			GlobalDevStatusBit4_PAC3200M = 166, 
			GlobalDevStatusBit5_PAC3200M = 167,
			GlobalDevStatusBit6_PAC3200M = 168,
			GlobalDevStatusBit7_PAC3200M = 169, 
			BinaryInput0_PAC3200M = 170,
			BinaryOutput0_PAC3200M = 171, 
			/// <summary>
			/// Slot1_Status has no Modbus address. Only Receive and Poll set its value, based on
			/// whether slot-1 identification reads succeed or fail.
			/// </summary>
			Slot1_Status_PAC3200M = 172,
			/// <summary>
			/// Indexes 173 to 245 are 4-byte configuration values at Modbus 50002 onward.
			/// ConfigChangeCB re-reads them whenever the device's parameter change counter moves.
			/// </summary>
			ConnectionType_PAC3200M = 173, 
			PTTransformer_PAC3200M = 174, 
			PTPri_PAC3200M = 175, 
			PTSec_PAC3200M = 176, 
			CTTransformer_PAC3200M = 177, 
			CTPri_PAC3200M = 178,  
			CTSec_PAC3200M = 179, 
			Pol_PAC3200M = 180, 
			FreqSetting_PAC3200M = 181, 
			ZeroSuppression_PAC3200M = 182, 
			DemandPeriod_PAC3200M = 183, 
			SyncViaBus_PAC3200M = 184, 
			DigitalInAction_PAC3200M = 185, 
			InTransVsPulse_PAC3200M = 186, 
			InTypeIndex_PAC3200M = 187, 
			InPulseRatio_PAC3200M = 188, 
			DigitalOutGroup_PAC3200M = 189, 
			DigitalOutAction_PAC3200M = 190, 
			OutLimValIndex_PAC3200M = 191, 
			OutTransVsPulse_PAC3200M = 192, 
			OutTypeIndex_PAC3200M = 193, 
			OutPulseRatio_PAC3200M = 194, 
			OutPulseLength_PAC3200M = 195, 
			Lang_PAC3200M = 196, 
			PhaseID_PAC3200M = 197, 
			CounterSrc_PAC3200M = 198, 
			DispRefresh_PAC3200M = 199, 
			DispContrast_PAC3200M = 200, 
			DispIllumNormal_PAC3200M = 201, 
			DispIllumDim_PAC3200M = 202, 
			DispIllumDimTime_PAC3200M = 203, 
			Limit0On_PAC3200M = 204, 
			Limit0Hys_PAC3200M = 205, 
			Limit0PUDelay_PAC3200M = 206, 
			Limit0OpIndex_PAC3200M = 207, 
			Limit0DListIndex_PAC3200M = 208, 
			Limit0Value_PAC3200M = 209, 
			Limit0Type_PAC3200M = 210, 
			Limit1On_PAC3200M = 211, 
			Limit1Hys_PAC3200M = 212, 
			Limit1PUDelay_PAC3200M = 213, 
			Limit1OpIndex_PAC3200M = 214, 
			Limit1DListIndex_PAC3200M = 215, 
			Limit1Value_PAC3200M = 216, 
			Limit1Type_PAC3200M = 217, 
			Limit2On_PAC3200M = 218, 
			Limit2Hys_PAC3200M = 219, 
			Limit2PUDelay_PAC3200M = 220, 
			Limit2OpIndex_PAC3200M = 221, 
			Limit2DListIndex_PAC3200M = 222, 
			Limit2Value_PAC3200M = 223, 
			Limit2Type_PAC3200M = 224, 
			Limit3On_PAC3200M = 225, 
			Limit3Hys_PAC3200M = 226, 
			Limit3PUDelay_PAC3200M = 227, 
			Limit3OpIndex_PAC3200M = 228, 
			Limit3DListIndex_PAC3200M = 229, 
			Limit3Value_PAC3200M = 230, 
			Limit3Type_PAC3200M = 231, 
			Limit4On_PAC3200M = 232, 
			Limit4Hys_PAC3200M = 233, 
			Limit4PUDelay_PAC3200M = 234, 
			Limit4OpIndex_PAC3200M = 235, 
			Limit4DListIndex_PAC3200M = 236, 
			Limit4Value_PAC3200M = 237, 
			Limit4Type_PAC3200M = 238, 
			Limit5On_PAC3200M = 239, 
			Limit5Hys_PAC3200M = 240, 
			Limit5PUDelay_PAC3200M = 241, 
			Limit5OpIndex_PAC3200M = 242, 
			Limit5DListIndex_PAC3200M = 243, 
			Limit5Value_PAC3200M = 244, 
			Limit5Type_PAC3200M = 245, 
			/// <summary>
			/// Indexes 246 to 250 are 20-byte strings, which the multi-register write packing in
			/// Poll and UpdateLanguagePackage treats specially.
			/// </summary>
			DeviceName_PAC3200M = 246,
			SerialNum_PAC3200M = 247, 
			DevMLFB_PAC3200M = 248, 
			RemoteMLFB_PAC3200M = 249, 
			Slot1_MLFB_PAC3200M = 250, 
			/// <summary>
			/// Manufacturer, ManufacturersDeviceName and MajorMinorRevision are fetched with the
			/// device identification function 43, not by register address.
			/// </summary>
			Manufacturer_PAC3200M = 251, 
			ManufacturersDeviceName_PAC3200M = 252, 
			MajorMinorRevision_PAC3200M = 253, 
			CalValues_PAC3200M = 254, 
			Slot1Parms1_PAC3200M = 255, 
			Slot1Parms2_PAC3200M = 256, 
			Slot1FirmwareUpdData_PAC3200M = 257, 
			LangUpdData_PAC3200M = 258, 
			MACAddr_PAC3200M = 259, 
			PACInfo_PAC3200M = 260, 
			CalDataOV_PAC3200S = 261, 
			IPAddr_PAC3200M = 262, 
			Subnet_PAC3200M = 263, 
			Gateway_PAC3200M = 264, 
			BootLoader_PAC3200M = 265, 
			PasswordOn_PAC3200M = 266, 
			ManuDate_PAC3200M = 267,
			CalDate_PAC3200M = 268, 
			Protocol_PAC3200M = 269, 
			ProtocolPassMod_PAC3200M = 270, 
			ModSEA_Addr_PAC3200M = 271, 
			Baud_PAC3200M = 272, 
			ParityEtc_PAC3200M = 273, 
			RespTime_PAC3200M = 274, 
			LangPackVersion_PAC3200M = 275, 
			TelnetPort_PAC3200M = 276, 
			TFTPPort_PAC3200M = 277, 
			ListenPort_PAC3200M = 278, 
			ResponsePort_PAC3200M = 279, 
			IM0DataPMDDevice_PAC3200M = 280, 
			IM1To4DataPMDDevice_PAC3200M = 281, 
			IM0DataModSlot1_PAC3200M = 282, 
			/// <summary>
			/// Indexes 283 to 307 are individual fields of the IM blocks at indexes 280 to 282.
			/// Each field shares its block's Modbus range and keeps a copy of the whole block in
			/// its Value.
			/// </summary>
			IM0_PMD_MANUFACTURER_ID_PAC3200M = 283, 
			IM0_PMD_ORDER_ID_PAC3200M = 284, 
			IM0_PMD_SERIAL_NUMBER_PAC3200M = 285, 
			IM0_PMD_HARDWARE_REVISION_PAC3200M = 286, 
			IM0_PMD_SOFTWARE_REVISION_PAC3200M = 287, 
			IM0_PMD_REVISION_COUNTER_PAC3200M = 288, 
			IM0_PMD_PROFILE_ID_PAC3200M = 289, 
			IM0_PMD_PROFILE_SPECIFIC_TYPE_PAC3200M = 290, 
			IM0_PMD_IM_VERSION_PAC3200M = 291, 
			IM0_PMD_IM_SUPPORTED_PAC3200M = 292, 
			IM1_PMD_AKZ_PAC3200M = 293, 
			IM1_PMD_OKZ_PAC3200M = 294, 
			IM2_PMD_INSTALLATION_DATE_PAC3200M = 295, 
			IM3_PMD_DESCRIPTOR_PAC3200M = 296, 
			IM4_PMD_SIGNATURE_PAC3200M = 297, 
			IM0_Slot1_MANUFACTURER_ID_PAC3200M = 298, 
			IM0_Slot1_ORDER_ID_PAC3200M = 299, 
			IM0_Slot1_SERIAL_NUMBER_PAC3200M = 300, 
			IM0_Slot1_HARDWARE_REVISION_PAC3200M = 301, 
			IM0_Slot1_SOFTWARE_REVISION_PAC3200M = 302, 
			IM0_Slot1_REVISION_COUNTER_PAC3200M = 303, 
			IM0_Slot1_PROFILE_ID_PAC3200M = 304, 
			IM0_Slot1_PROFILE_SPECIFIC_TYPE_PAC3200M = 305, 
			IM0_Slot1_IM_VERSION_PAC3200M = 306, 
			IM0_Slot1_IM_SUPPORTED_PAC3200M = 307, 
			CalSettings_PAC3200M = 308, 
			Rsvd_Data_PAC3200M = 309, 
			CalMode_PAC3200M = 310, 
			ActiveCalStep_PAC3200M = 311, 
			CalStatus_PAC3200M = 312, 
			ReadInputPins_PAC3200M = 313, 
			ReadMenuNumber_PAC3200M = 314, 
			ReadWatchdogCtr_PAC3200M = 315, 
			ReadWatchdogSrc_PAC3200M = 316, 
			/// <summary>
			/// Indexes 317 to 341 are commands and test actions that are written, never read.
			/// </summary>
			DeviceResetFactoryDefaults_PAC3200M = 317, 
			DeviceresetNotIP_PAC3200M = 318, 
			ResetMax_PAC3200M = 319, 
			ResetMin_PAC3200M = 320, 
			ResetEnergy_PAC3200M = 321, 
			LoadProfSync_PAC3200M = 322, 
			SwitchTariff_PAC3200M = 323, 
			AckDiagnostics_PAC3200M = 324, 
			SwitchOutputsIfParmd_PAC3200M = 325, 
			SwitchOutputGroup_PAC3200M = 326, 
			PasswordTest_PAC3200M = 327, 
			Password_PAC3200M = 328, 
			PasswordProt_PAC3200M = 329, 
			ActivateChangedIP_PAC3200M = 330, 
			SwitchCalMode_PAC3200M = 331, 
			PrepStartCalStep_PAC3200M = 332, 
			TestSetPins_PAC3200M = 333, 
			TestForceMenuNumber_PAC3200M = 334, 
			StartSoftwareUpdate_PAC3200M = 335, 
			ControlSlot1SoftwareUpdate_PAC3200M = 336,
			TestSetFloatRotation_PAC3200M = 337,
			TestSetModbusAnsDelay_PAC3200M = 338, 
			TestReserved_PAC3200M = 339, 
			TestReboot_PAC3200M = 340, 
			TestSetWatchdog_PAC3200M = 341,  
			/// <summary>
			/// Comm and CommF are local status registers with no Modbus address. Every Modbus loop
			/// stops at NumRegs - 2, so they are never polled.
			/// </summary>
			Comm = 342, 
			CommF = 343, 
			NumRegs = 344
        }

        /// <summary>
        /// Particular info we need to communicate to the low-level protocol in a
        /// modbus message about a particular register.
        /// </summary>
        public class RegInfoModbus
        {
            /// <summary>
            /// modbus register number
            /// </summary>
            public UInt16 RegNum;
            /// <summary>
            /// Modbus Read function, 0 if not a readable register
            /// </summary>
            public byte ReadFn;
            /// <summary>
            /// Modbus Write function, 0 if not a writable register
            /// </summary>
            public byte WriteFn;
            /// <summary>
            /// Number of independent registers used by this register.
            /// </summary>
            public int Type;


            /// <summary>
            /// Constructor for a particular register instance.
            /// </summary>
            /// <param name="RN">Modbus Register Number 1-65536</param>
            /// <param name="R">read function</param>
            /// <param name="W">write function</param>
            /// <param name="T">Type - number of addition independent registers used or special codes</param>
            public RegInfoModbus(UInt16 RN, byte R, byte W,short T)
            {
                // RegNum is kept 1-based as listed: Poll sends RegNum - 1 on the wire and Receive
                // adds 1 back before matching. Type is how many 16-bit words follow the first,
                // since Poll marks RegNum - 1 through RegNum - 1 + Type. So Type 1 covers two
                // words (a float), Type 3 four words (a double) and Type 0 a single word or bit.
                // Type -1 covers nothing, which keeps unmapped entries out of every request.
                RegNum = RN;
                ReadFn = R;
                WriteFn = W;
                Type = T;
            }
        }

        /// <summary>
        /// Fixed-size array wrapper holding one RegInfoModbus per RegEnum index. It is built once
        /// and shared by all instances through the static MBRegInfos.
        /// </summary>
        public class MBRegInfoList
        {
            private RegInfoModbus[] MBRegInfos;
            /// <summary>
            /// size of list, (not settable)
            /// </summary>
            public int Length;
            /// <summary>
            /// Indexer to get at item at given index in list.
            /// </summary>
            public RegInfoModbus this[int index]
            {
                get
                {
                    // Reads are not range-checked here. An out-of-range index throws the array's
                    // own IndexOutOfRangeException, and a slot never assigned returns null.
                    return MBRegInfos[index];
                }
                set
                {
                    // Writes outside 0..Length-1 throw, with a message giving the index and the
                    // list size.
                    if (index < 0 || index >= Length)
                        throw new IndexOutOfRangeException("Attempt to add a MBRegisterInfo past the end of the list, at index "
                            + index + " when list size is only " + Length);
                    MBRegInfos[index] = value;
                }
            }
            /// <summary>
            /// Constructor for MBRegInfoList
            /// </summary>
            /// <param name="Length">Length of array for a particular device instance (number to be indexed)</param>
            public MBRegInfoList(int Length)
            {
                // Every slot starts null until InitMBRegInfo assigns it; Length records the size
                // passed in.
                MBRegInfos = new RegInfoModbus[Length];
                this.Length = Length;
            }
        }
        #endregion StaticRegisters

        #region StaticInitialization
        /// <summary>
        /// Helper for InitStaticRegInfo, just to shorten the code
        /// </summary>
        /// <param name="Name">Name of register from testbook</param>
        /// <param name="DDEName">DDE name from testbook</param>
        /// <param name="R">Register number, see SEA documentation or RegEnum</param>
        /// <param name="Size">see SEA documentation</param>
        /// <param name="Type">see SEA documentation</param>
        /// <param name="Cat">AEM category</param>
        public static void InitStaticReg(string Name, string DDEName, int R,
            UInt16 Size, UInt16 Type, RegCategories Cat)
        {
            // Only an empty slot is filled, so the first registration of an index wins. Calling
            // InitStaticRegInfo again leaves existing entries, and flags such as Nameable set on
            // them later, untouched. Size is in bytes, and Receive checks it against the words it
            // copies: a 4-byte float holds two Modbus words, an 8-byte double four.
            if (DDI3200M.RegInfos[R] == null)
            {
                RegisterInfo Ri = new RegisterInfo(Name, DDEName, Size, Type, Cat);
                DDI3200M.RegInfos[R] = Ri;
            }
        }

        /// <summary>
        /// Must be called once to initialize the list of static register info.  Calling it
        /// more than once will have no effect.
        /// </summary>
        public static void InitStaticRegInfo()
        {
            // NR is the table length, 344. It sizes RegInfos and bounds the check afterwards that
            // every slot was filled.
            int NR = (int)RegEnum.NumRegs;
            try
            {
                // RegInfos is shared by all instances and allocated only on the first call. Later
                // calls reuse it, and each InitStaticReg below then leaves the existing entry
                // alone.
                if (DDI3200M.RegInfos == null)
                    DDI3200M.RegInfos = new RegInfoList(NR);
                // Each call passes a display name, a short DDE name, the RegEnum index as a
                // literal, the size in bytes, a DataTypes code and a category. The live readings
                // use size 4 with Type 10, a 4-byte Float.
                InitStaticReg("Volts Phase A", "VPhA", 0, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase B", "VPhB", 1, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase C", "VPhC", 2, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase AB", "VPhAB", 3, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase BC", "VPhBC", 4, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Phase CA", "VPhCA", 5, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase A", "APhA", 6, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase B", "APhB", 7, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Phase C", "APhC", 8, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VA Phase A", "VAPhA", 9, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VA Phase B", "VAPhB", 10, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VA Phase C", "VAPhC", 11, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W Phase A", "WPhA", 12, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W Phase B", "WPhB", 13, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W Phase C", "WPhC", 14, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Phase A", "VARPhA", 15, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Phase B", "VARPhB", 16, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Phase C", "VARPhC", 17, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("PF Phase A", "PFPhA", 18, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("PF Phase B", "PFPhB", 19, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("PF Phase C", "PFPhC", 20, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("THD Volts Phase A", "THDVPhA", 21, 4, 10, RegCategories.REG_DEMAND);
                InitStaticReg("THD Volts Phase B", "THDVPhB", 22, 4, 10, RegCategories.REG_DEMAND);
                InitStaticReg("THD Volts Phase C", "THDVPhC", 23, 4, 10, RegCategories.REG_DEMAND);
                InitStaticReg("THD Amps Phase A", "THDAPhA", 24, 4, 10, RegCategories.REG_DEMAND);
                InitStaticReg("THD Amps Phase B", "THDAPhB", 25, 4, 10, RegCategories.REG_DEMAND);
                InitStaticReg("THD Amps Phase C", "THDAPhC", 26, 4, 10, RegCategories.REG_DEMAND);
                InitStaticReg("Frequency", "Freq", 27, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts LN Avg", "VAvgLN", 28, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts LL Avg", "VAvgLL", 29, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Avg", "AAvg", 30, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VA tot", "VATot", 31, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W tot", "WTot", 32, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR tot", "VARTot", 33, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("PF", "PF", 34, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Volts Unbal", "VUnbal", 35, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Amps Unbal", "AUnbal", 36, 4, 10, RegCategories.REG_REALTIME);
                // The Max and Min entries repeat the live-reading pattern (size 4, Float) under
                // the REG_MINMAX category.
                InitStaticReg("Max Volts Phase A", "VPhAMax", 37, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Phase B", "VPhBMax", 38, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Phase C", "VPhCMax", 39, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Phase AB", "VPhABMax", 40, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Phase BC", "VPhBCMax", 41, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts Phase CA", "VPhCAMax", 42, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Phase A", "APhAMax", 43, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Phase B", "APhBMax", 44, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Phase C", "APhCMax", 45, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VA Phase A", "VPhAMax", 46, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VA Phase B", "VPhBMax", 47, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VA Phase C", "VPhCMax", 48, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max W Phase A", "WPhAMax", 49, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max W Phase B", "WPhBMax", 50, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max W Phase C", "WPhCMax", 51, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VAR Phase A", "VARPhAMax", 52, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VAR Phase B", "VARPhBMax", 53, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VAR Phase C", "VARPhCMax", 54, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max PF Phase A", "PFPhAMax", 55, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max PF Phase B", "PFPhBMax", 56, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max PF Phase C", "PFPhCMax", 57, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max THD Volts Ph A", "THDVPhAMax", 58, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max THD Volts Ph B", "THDVPhBMax", 59, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max THD Volts Ph C", "THDVPhCMax", 60, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max THD Amps Ph A", "THDAPhAMax", 61, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max THD Amps Ph B", "THDAPhBMax", 62, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max THD Amps Ph C", "THDAPhCMax", 63, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Frequency", "FreqMax", 64, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts LN Avg", "VAvgLNMax", 65, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Volts LL Avg", "VAvgLLMax", 66, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max Amps Avg", "AAvgMax", 67, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VA tot", "VATotMax", 68, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max W tot", "WTotMax", 69, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max VAR tot", "VARTotMax", 70, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Max PF", "PFMax", 71, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Phase A", "VPhAMin", 72, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Phase B", "VPhBMin", 73, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Phase C", "VPhCMin", 74, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Phase AB", "VPhABMin", 75, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Phase BC", "VPhBCMin", 76, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts Phase CA", "VPhCAMin", 77, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Phase A", "APhAMin", 78, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Phase B", "APhBMin", 79, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Phase C", "APhCMin", 80, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VA Phase A", "VAPhAMin", 81, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VA Phase B", "VAPhBMin", 82, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VA Phase C", "VAPhCMin", 83, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min W Phase A", "WPhAMin", 84, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min W Phase B", "WPhBMin", 85, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min W Phase C", "WPhCMin", 86, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VAR Phase A", "VARPhAMin", 87, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VAR Phase B", "VARPhBMin", 88, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VAR Phase C", "VARPhCMin", 89, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min PF Phase A", "PFPhAMin", 90, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min PF Phase B", "PFPhBMin", 91, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min PF Phase C", "PFPhCMin", 92, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Frequency", "FreqMin", 93, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts LN Avg", "VAvgLNMin", 94, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Volts LL Avg", "VAvgLLMin", 95, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min Amps Avg", "AAvgMin", 96, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VA tot", "VATotMin", 97, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min W tot", "WTotMin", 98, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min VAR tot", "VARTotMin", 99, 4, 10, RegCategories.REG_MINMAX);
                InitStaticReg("Min PF", "PFMin", 100, 4, 10, RegCategories.REG_MINMAX);
                // Status words and counters use Type 4, Int, so Sprintf and dValue round Scale *
                // (Offset + value) to a whole number.
                InitStaticReg("Limit Violations", "LimitViol", 101, 4, 4, RegCategories.REG_STATUS);
                InitStaticReg("Device Diagnostics", "Diag", 102, 4, 4, RegCategories.REG_STATUS);
                InitStaticReg("Binary Outputs State", "BinaryOutputs", 103, 4, 4, RegCategories.REG_BINARY_STAT);
                InitStaticReg("Binary Inputs State", "BinaryInputs", 104, 4, 4, RegCategories.REG_BINARY_STAT);
                InitStaticReg("Actual Tariff", "Tariff", 105, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("Work Hours", "WorkHours", 106, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("Counter", "Counter", 107, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("Rel. Parameter Change Counter", "RelParmChCtr", 108, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("Parameter Change Counter", "ParmChCounter", 109, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("Limits BitArray Change Counter", "LimitsBitChCtr", 110, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("W Import", "WImp", 111, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Import", "VARImp", 112, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W Export", "WExp", 113, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Export", "VARExp", 114, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W Max", "WMax", 115, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("W Min", "WMin", 116, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Max", "VARMax", 117, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Var Min", "VARMin", 118, 4, 10, RegCategories.REG_REALTIME);
                InitStaticReg("Load Profile Period", "LoadProfPeriod", 119, 4, 4, RegCategories.REG_REALTIME);
                InitStaticReg("Time Since Profile Closed", "TimeSinceLP", 120, 4, 4, RegCategories.REG_REALTIME);
                // The tariff entries are 8-byte Doubles, and their MBRegInfos entries have Type 3,
                // four words. Receive's size check therefore passes for every word: word 3 needs
                // (3 + 1) * 2 = 8 bytes.
                InitStaticReg("W Import Tariff 1", "WImpTariff1", 121, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("W Import Tariff 2", "WImpTariff2", 122, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("W Export Tariff 1", "WExpTariff1", 123, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("W Export Tariff 2", "WExpTariff2", 124, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Import Tariff 1", "VARImpTariff1", 125, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Import Tariff 2", "VARImpTariff2", 126, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Export Tariff 1", "VARExpTariff1", 127, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("VAR Export Tariff 2", "VARExpTariff2", 128, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("VA Tariff 1", "VATariff1", 129, 8, 11, RegCategories.REG_REALTIME);
                InitStaticReg("VA Tariff 2", "VATariff2", 130, 8, 11, RegCategories.REG_REALTIME);
                // One-byte UChar entries hold a single bit, 0 or 1, in Value[0]. They are filled
                // from discrete input reads or from the function-104 status bytes.
                InitStaticReg("Limit Value 0", "LimitVal0", 131, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Limit Value 1", "LimitVal1", 132, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Limit Value 2", "LimitVal2", 133, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Limit Value 3", "LimitVal3", 134, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Limit Value 4", "LimitVal4", 135, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Limit Value 5", "LimitVal5", 136, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Logic Cmb Limit Val", "LogicCmbLimitVal", 137, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Slot 1 Parm Change", "Bit0Slot1ParmCh", 138, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Slot 1 IMDATA Change", "Bit1Slot1IMDATACh", 139, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Slot 1 Firmware Updated", "Bit2Slot1FwUpd", 140, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Slot 1 Firmware DB Avail", "Bit3Slot1FwDBAvail", 141, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Slot 1 Start Flash", "Bit4Slot1StartFlash", 142, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Dig Bit 5", "LocalDevDiagBit5", 143, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Dig Bit 6", "LocalDevDiagBit6", 144, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Dig Bit 7", "LocalDevDiagBit7", 145, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Rel Parm Changed", "Bit0RelParmCh", 146, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Limit Array Changed", "Bit1LimArrayCh", 147, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Dig Bit 2", "GlobalDevDiagBit2", 148, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Dig Bit 3", "GlobalDevDiagBit3", 149, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Dig Bit 4", "GlobalDevDiagBit4", 150, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Dig Bit 5", "GlobalDevDiagBit5", 151, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Dig Bit 6", "GlobalDevDiagBit6", 152, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Dig Bit 7", "GlobalDevDiagBit7", 153, 1, 1, RegCategories.REG_STATUS);
                // This slot-1 communication bit uses Type 20, so Sprintf shows "Is Communicating"
                // for 1. ConfigChangeCB only requests slot-1 blocks when this value is set and
                // equals 1.
                InitStaticReg("Slot 1 Module Communicates", "Bit0ModSlot1Comm", 154, 1, 20, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 1", "LocalDevStatusBit1", 155, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 2", "LocalDevStatusBit2", 156, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 3", "LocalDevStatusBit3", 157, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 4", "LocalDevStatusBit4", 158, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 5", "LocalDevStatusBit5", 159, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 6", "LocalDevStatusBit6", 160, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Dev Status Bit 7", "LocalDevStatusBit7", 161, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("No Sync Pulse", "Bit0NoSyncPulse", 162, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Local Menu Active", "Bit1LocalMenuActive", 163, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Status Bit 2", "GlobalDevStatusBit2", 164, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Status Bit 3", "GlobalDevStatusBit3", 165, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Status Bit 4", "GlobalDevStatusBit4", 166, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Status Bit 5", "GlobalDevStatusBit5", 167, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Status Bit 6", "GlobalDevStatusBit6", 168, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Global Dev Status Bit 7", "GlobalDevStatusBit7", 169, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Binary Input 0", "BinaryInput0", 170, 1, 1, RegCategories.REG_STATUS);
                InitStaticReg("Binary Output 0", "BinaryOutput0", 171, 1, 1, RegCategories.REG_STATUS);
                // Type 19 makes Sprintf show "Slot 1 Empty" when Value[0] is 1 and "Slot 1 In Use"
                // otherwise.
                InitStaticReg("Slot 1 Status", "Slot1Stat", 172, 1, 19, RegCategories.REG_STATUS);
                // Configuration values are 4-byte UInt (Type 5) or Float (Type 10), each one pair
                // of Modbus words at 50002 onward.
                InitStaticReg("Connection Type", "ConnType", 173, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("PT Transformer", "PTXform", 174, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("PT Primary", "PTPri", 175, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("PT Secondary", "PTSec", 176, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("CT Transformer", "CTXform", 177, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("CT Primary", "CTPri", 178, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("CT Secondary", "CTSec", 179, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Polarity", "Pol", 180, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Frequency Setting", "FreqSet", 181, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Zero Point Suppression Level", "ZeroPt", 182, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Load profile period length", "DmdPer", 183, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Synchronization via Bus", "SyncBus", 184, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Digital inputs action", "InAct", 185, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Input Transition vs. Pulse", "InTrans", 186, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Input  type index", "InType", 187, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Input pulse ratio", "InPulse", 188, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Digital output group assignment", "OutGroup", 189, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Digital output action", "OutAct", 190, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Output limit value index", "OutLimit", 191, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Output Transition vs. Pulse", "OutTrans", 192, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Output pulse type index", "OutType", 193, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Output pulse ratio", "OutPulse", 194, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Output pulse length", "OutLength", 195, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Active Language", "Language", 196, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Phase identifier", "PhaseID", 197, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Configurable counter source", "CounterSrc", 198, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Display refresh time (ms)", "Refresh", 199, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Display contrast", "Contrast", 200, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Display illum. level (normal mode)", "IllumNrm", 201, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Display illum. level (dimmed mode)", "IllumDim", 202, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Display illumination dimm time", "DimTime", 203, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 On/Off", "Lim0On", 204, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 Hysteresis", "Lim0Hys", 205, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 Pickup delay", "Lim0Pkp", 206, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 Operand index", "Lim0Op", 207, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 Data List Index", "Lim0Data", 208, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 Value", "Lim0Val", 209, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 0 Type", "Lim0Type", 210, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 On/Off", "Lim1On", 211, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Hysteresis", "Lim1Hys", 212, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Pickup delay", "Lim1Pkp", 213, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Operand index", "Lim1Op", 214, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Data List Index", "Lim1Data", 215, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Value", "Lim1Val", 216, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 1 Type", "Lim1Type", 217, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 On/Off", "Lim2On", 218, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Hysteresis", "Lim2Hys", 219, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Pickup delay", "Lim2Pkp", 220, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Operand index", "Lim2Op", 221, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Data List Index", "Lim2Data", 222, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Value", "Lim2Val", 223, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 2 Type", "Lim2Type", 224, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 On/Off", "Lim3On", 225, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Hysteresis", "Lim3Hys", 226, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Pickup delay", "Lim3Pkp", 227, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Operand index", "Lim3Op", 228, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Data List Index", "Lim3Data", 229, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Value", "Lim3Val", 230, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 3 Type", "Lim3Type", 231, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 On/Off", "Lim4On", 232, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Hysteresis", "Lim4Hys", 233, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Pickup delay", "Lim4Pkp", 234, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Operand index", "Lim4Op", 235, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Data List Index", "Lim4Data", 236, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Value", "Lim4Val", 237, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 4 Type", "Lim4Type", 238, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 On/Off", "Lim5On", 239, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Hysteresis", "Lim5Hys", 240, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Pickup delay", "Lim5Pkp", 241, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Operand index", "Lim5Op", 242, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Data List Index", "Lim5Data", 243, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Value", "Lim5Val", 244, 4, 10, RegCategories.REG_CONFIG);
                InitStaticReg("Limit 5 Type", "Lim5Type", 245, 4, 5, RegCategories.REG_CONFIG);
                // The 20-byte strings (Type 6) each map to ten Modbus words, MBRegInfos Type 9.
                InitStaticReg("Device Name", "Name", 246, 20, 6, RegCategories.REG_CONFIG);
                InitStaticReg("Serial Number", "Serial", 247, 20, 6, RegCategories.REG_CONFIG);
                InitStaticReg("Device MLFB", "DevMLFB", 248, 20, 6, RegCategories.REG_CONFIG);
                InitStaticReg("Remote Monitor MLFB", "RemMLFB", 249, 20, 6, RegCategories.REG_CONFIG);
                InitStaticReg("Slot 1 MLFB", "Slot1MLFB", 250, 20, 6, RegCategories.REG_CONFIG);
                // These 256-byte buffers receive device identification objects. Receive copies the
                // returned bytes and zero-fills the rest.
                InitStaticReg("Manufacturer", "Manufacturer", 251, 256, 6, RegCategories.REG_CONFIG);
                InitStaticReg("Manufacturers Name", "ManuName", 252, 256, 6, RegCategories.REG_CONFIG);
                InitStaticReg("Firmware / Bootloader Version", "FirmBootVer", 253, 256, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Calibration Values", "CalVal", 254, 192, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Slot 1 Parms 1", "Slot1Parm1", 255, 202, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Slot 1 Parms 2", "Slot1Parm2", 256, 128, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Slot 1 Firmware Update Data", "Slot1FUD", 257, 244, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Language Update Data", "LangUD", 258, 70, 1, RegCategories.REG_CONFIG);
                // Six bytes, three Modbus words, which Sprintf shows as six dash-separated hex
                // pairs.
                InitStaticReg("MAC Address", "MACAddr", 259, 6, 15, RegCategories.REG_CONFIG);
                // Forty-four bytes, 22 words. Sprintf reads a dotted address from bytes 0 to 3, a
                // 32-character name from byte 4, and two unsigned values at bytes 36 and 40.
                InitStaticReg("PAC Software Update Data", "PACSoft", 260, 44, 16, RegCategories.REG_CONFIG);
                InitStaticReg("Calibration Data Overvoltage", "CalDataOV", 261, 4, 5, RegCategories.REG_CONFIG);
                // IP, subnet and gateway share Type 17: four bytes shown dotted, one number per
                // byte.
                InitStaticReg("IP Address", "IPAddr", 262, 4, 17, RegCategories.REG_CONFIG);
                InitStaticReg("Subnet Mask", "Subnet", 263, 4, 17, RegCategories.REG_CONFIG);
                InitStaticReg("Gateway", "Gateway", 264, 4, 17, RegCategories.REG_CONFIG);
                InitStaticReg("Boot Loader Version", "BootVer", 265, 4, 18, RegCategories.REG_CONFIG);
                InitStaticReg("Password Protection ON", "PassOn", 266, 4, 5, RegCategories.REG_CONFIG);
                // The manufacturing date uses Type 36, seconds since 1970, which Sprintf shows as
                // a date and time.
                InitStaticReg("Manufacturing Date", "ManuDate", 267, 4, 36, RegCategories.REG_CONFIG);
                InitStaticReg("Calibration Date", "CalDate", 268, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Protocol", "Prot", 269, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Protocol (Passive Module)", "ProtPM", 270, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Address (Passive Module)", "Addr", 271, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Baudrate (Passive Module)", "Baud", 272, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Data bits, Parity, Stop bits (Passive Module)", "Parity", 273, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Response Time (Passive Module)", "RespTime", 274, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Language Pack Version", "LangPkgVer", 275, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Telnet Port", "TelPort", 276, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("TFTP Port", "TFTPPort", 277, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Listen Port", "LisPort", 278, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Response Port", "ResPort", 279, 4, 5, RegCategories.REG_CONFIG);
                // Block sizes match their Modbus word counts: 54 bytes is 27 words (MBRegInfos
                // Type 26) and 178 bytes is 89 words (Type 88).
                InitStaticReg("IM0 Data PMD Device", "IM0DataPMDDevice", 280, 54, 5, RegCategories.REG_CONFIG);
                InitStaticReg("IM1 to IM4 Data PMD Device", "IM1To4DPMDD", 281, 178, 5, RegCategories.REG_CONFIG);
                InitStaticReg("IM0 Data Module Slot 1", "IM0DataModSlot1", 282, 54, 5, RegCategories.REG_CONFIG);
                // Each IM field entry receives the words of its whole block, and its own Type (21
                // to 35) selects where Sprintf and dValue read within it. For example, Type 22
                // takes 20 characters starting at byte 2.
                InitStaticReg("IM0_PMD_MANUFACTURER_ID", "IM0_PMD_MANUF_ID", 283, 232, 21, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_ORDER_ID", "IM0_PMD_ORDER_ID", 284, 232, 22, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_SERIAL_NUMBER", "IM0_PMD_SER_NUM", 285, 232, 23, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_HARDWARE_REVISION", "IM0_PMD_HW_REV", 286, 232, 24, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_SOFTWARE_REVISION", "IM0_PMD_SW_REV", 287, 232, 25, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_REVISION_COUNTER", "IM0_PMD_REV_CTR", 288, 232, 26, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_PROFILE_ID", "IM0_PMD_PROFILE_ID", 289, 232, 27, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_PROFILE_SPECIFIC_TYPE", "IM0_PMD_PST", 290, 232, 28, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_IM_VERSION", "IM0_PMD_IM_VER", 291, 232, 29, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_PMD_IM_SUPPORTED", "IM0_PMD_IM_SUP", 292, 232, 30, RegCategories.REG_CONFIG);
                InitStaticReg("IM1_PMD_AKZ", "IM1_PMD_AKZ", 293, 232, 31, RegCategories.REG_CONFIG);
                InitStaticReg("IM1_PMD_OKZ", "IM1_PMD_OKZ", 294, 232, 32, RegCategories.REG_CONFIG);
                InitStaticReg("IM2_PMD_INSTALLATION_DATE", "IM2_PMD_INST_DATE", 295, 232, 33, RegCategories.REG_CONFIG);
                InitStaticReg("IM3_PMD_DESCRIPTOR", "IM3_PMD_DESC", 296, 232, 34, RegCategories.REG_CONFIG);
                InitStaticReg("IM4_PMD_SIGNATURE", "IM4_PMD_SIG", 297, 232, 35, RegCategories.REG_CONFIG);
                // The slot-1 IM0 fields reuse the same Types 21 to 30 as the device's own IM0
                // fields, applied to the block read from 64118.
                InitStaticReg("IM0_Slot1_MANUFACTURER_ID", "IM0_Slot1_MANUF_ID", 298, 232, 21, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_ORDER_ID", "IM0_Slot1_ORDER_ID", 299, 232, 22, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_SERIAL_NUMBER", "IM0_Slot1_SER_NUM", 300, 232, 23, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_HARDWARE_REVISION", "IM0_Slot1_HW_REV", 301, 232, 24, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_SOFTWARE_REVISION", "IM0_Slot1_SW_REV", 302, 232, 25, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_REVISION_COUNTER", "IM0_Slot1_REV_CTR", 303, 232, 26, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_PROFILE_ID", "IM0_Slot1_PROFILE_ID", 304, 232, 27, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_PROFILE_SPECIFIC_TYPE", "IM0_Slot1_PST", 305, 232, 28, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_IM_VERSION", "IM0_Slot1_IM_VER", 306, 232, 29, RegCategories.REG_CONFIG);
                InitStaticReg("IM0_Slot1_IM_SUPPORTED", "IM0_Slot1_IM_SUP", 307, 232, 30, RegCategories.REG_CONFIG);
                InitStaticReg("Calibrator Settings, in cal. step", "CalSettings", 308, 56, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Reserved Data Block", "RsvdDB", 309, 128, 1, RegCategories.REG_CONFIG);
                InitStaticReg("Calibration Mode", "CalMode", 310, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Active Calibration Step", "ActiveCalStep", 311, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Calibration Status", "CalStatus", 312, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Read Input Pins", "ReadInputPins", 313, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Read Menu Number", "ReadMenuNumber", 314, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Read Watchdog Counter", "ReadWDCtr", 315, 4, 5, RegCategories.REG_CONFIG);
                InitStaticReg("Read Watchdog Source", "ReadWDSrc", 316, 4, 5, RegCategories.REG_CONFIG);
                // Commands are 2-byte UShort values sent with single-register writes. Setd fills
                // OutValue[0] and [1], which Poll copies into the packet.
                InitStaticReg("Device Reset to Factory Defaults", "DevRstFactDefs", 317, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Device Reset (not IP Address)", "DevRstNotIP", 318, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Maxima", "ResetMax", 319, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Minima", "ResetMin", 320, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Reset Energy Counters", "ResetEnergy", 321, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Load Profile Synchronisation", "LoadProfSync", 322, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Switch Tariff", "SwitchTariff", 323, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Acknowledge Diagnostics", "AckDiagnostics", 324, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Switch Outputs if Parmd", "SwitchOutsIfParmd", 325, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Switch Output Group", "SwitchOutGroup", 326, 2, 3, RegCategories.REG_COMMAND);
                // The password entries are 4 bytes written as two words with function 16. Receive
                // reports the outcome of a PasswordTest write through its Value[0].
                InitStaticReg("Password Test", "PasswordTest", 327, 4, 5, RegCategories.REG_COMMAND);
                InitStaticReg("Password", "Password", 328, 4, 5, RegCategories.REG_COMMAND);
                InitStaticReg("Password Protection", "PasswordProt", 329, 4, 5, RegCategories.REG_COMMAND);
                InitStaticReg("Activate Changed Ethernet Config", "ActivateChangedIP", 330, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Switch Calibration Mode", "SwitchCalMode", 331, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Prep and Start Calibration Step", "PrepStartCalStep", 332, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Set Pins", "TestSetPins", 333, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Force Menu Number", "TestForceMenuNumber", 334, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Start Software Update", "StartSwUpdate", 335, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Control Slot 1 Software Update", "CtrlSlot1SwUpd", 336, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Set float rotation", "TestSetFloatRotation", 337, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Set modbus answer delay", "TstSetModbusAnsDel", 338, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Reserved", "TestReserved", 339, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Reboot", "TestReboot", 340, 2, 3, RegCategories.REG_COMMAND);
                InitStaticReg("Test Set Watchdog", "TestSetWatchdog", 341, 2, 3, RegCategories.REG_COMMAND);
                // Comm and CommF have no Modbus mapping and get a two-entry value table instead.
                InitStaticReg("Communications Status", "Comm", 342, 1, 1, RegCategories.REG_BINARY_STAT);
                // The four arrays are parallel: entry 0 pairs "Ok" with value 1 and entry 1 pairs
                // "FAIL" with value 0, each with mask 0xff. Unlike the guarded InitStaticReg
                // entries, they are reassigned with the same content on every call.
                RegInfos[(int)RegEnum.Comm].NumStrings = 2;
                RegInfos[(int)RegEnum.Comm].Strings = new string[2];
                RegInfos[(int)RegEnum.Comm].StrValues = new int[2];
                RegInfos[(int)RegEnum.Comm].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.Comm].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.Comm].StrValues[0] = 1;
                RegInfos[(int)RegEnum.Comm].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.Comm].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.Comm].StrValues[1] = 0;
                RegInfos[(int)RegEnum.Comm].BitMasks[1] = 0xff;

                // The filtered status uses Type 9, TFilter, and the same Ok/FAIL table.
                InitStaticReg("Communications Status Filtered", "CommF", 343, 1, 9, RegCategories.REG_BINARY_STAT);
                RegInfos[(int)RegEnum.CommF].NumStrings = 2;
                RegInfos[(int)RegEnum.CommF].Strings = new string[2];
                RegInfos[(int)RegEnum.CommF].StrValues = new int[2];
                RegInfos[(int)RegEnum.CommF].BitMasks = new ushort[2];
                RegInfos[(int)RegEnum.CommF].Strings[0] = "Ok";
                RegInfos[(int)RegEnum.CommF].StrValues[0] = 1;
                RegInfos[(int)RegEnum.CommF].BitMasks[0] = 0xff;
                RegInfos[(int)RegEnum.CommF].Strings[1] = "FAIL";
                RegInfos[(int)RegEnum.CommF].StrValues[1] = 0;
                RegInfos[(int)RegEnum.CommF].BitMasks[1] = 0xff;


            }
            catch (Exception ex)
            {
                // An exception stops registration at that point. It is written to the Windows
                // Application event log and the method goes on to the completeness check, so
                // callers never see it thrown.
                EventLog applog = new EventLog("Application");
                applog.Source = "Access Energy Manager DDI";
                applog.WriteEntry("Error in InitStaticRegInfo. "+ex.Message, EventLogEntryType.Error);
                applog.Dispose();
            }
            // Every index from 0 to 343 must now hold an entry. The first empty one is logged with
            // its index and the method returns without filling it, so later code can meet a null
            // RegisterInfo at that index.
            for (int R = 0; R < NR; R++)
            {
                if (DDI3200M.RegInfos[R] == null)
                {
                    EventLog applog = new EventLog("Application");
                    applog.Source = "Access Energy Manager DDI";
                    applog.WriteEntry("InitStaticRegInfo: Not all RegInfo classes initialized: " + R, EventLogEntryType.Error);
                    applog.Dispose();
                    return;
                }
            }
        }
        /// <summary>
        /// Initialize particular instance's register list from testbook. 
        /// </summary>
        /// <param name="R">the register number to fill in</param>
        public void InitReg(int R)
        {
            // The new Register refers to the shared static RegisterInfo for index R and to this
            // device. Any Register already in that slot is replaced, together with its custom
            // name, scale and offset.
            Register LR = new Register(RegInfos[R],this);
            Regs[R] = LR;
            LR.RegID = R;
        }

        /// <summary>
        /// Builds this instance's Register list in three steps. First it makes sure the static
        /// RegisterInfo table exists. With the database enabled, it then marks the registers the
        /// database lists as nameable. Finally it creates one Register per index and applies the
        /// stored custom names with scale and offset. Nameable is set on the shared static entries,
        /// so it holds for every instance of this type, whereas names, Scale and Offset are per
        /// instance.
        /// </summary>
        private void InitRegInfo()
        {
            try
            {
                // The static table must exist before any Register below refers to its entries.
                InitStaticRegInfo();
                Registers R = null;
                ClientSecPerms csp = null;
                if (UseAEM_DB)
                {
                    // csp and R are created only when the database is used, and the second query
                    // further down reuses them under the same condition.
                    csp = new ClientSecPerms();
                    R = new Registers();
                    SqlDataReader rdr = R.GetNameableRegisterList(csp, DevID);
                    try
                    {
                    // Column 0 is a register index used directly into RegInfos. An index outside
                    // 0..343 throws and lands in the outer catch.
                    while (rdr.Read())
                    {
                        int RegID = rdr.GetInt32(0);
                        RegInfos[RegID].Nameable = true;
                    }
                    }
                    finally
                    {
                        // Closing in finally releases the reader even when a row fails to convert,
                        // before the outer catch runs.
                        rdr.Close();
                    }
                }
                // NumRegs was set by the constructor before this call, so every index gets a
                // Register here.
                for (int R0 = 0; R0 < NumRegs; R0++)
                {
                    InitReg(R0);
                }
                if (UseAEM_DB)
                {
                    SqlDataReader rdr = R.GetCustomRegisterList(csp, DevID);
                    try
                    {
                    while (rdr.Read())
                    {
                        int RegID = rdr.GetInt32(0);
                        String Name = rdr.GetString(1);
                        // The columns are index, name, scale and offset. GetFloat requires the
                        // scale and offset columns to be single-precision reals, otherwise it
                        // throws.
                        float Scale = rdr.GetFloat(2);
                        float Offset = rdr.GetFloat(3);
                        // A copy of the shared RegisterInfo takes the new name, so the rename
                        // stays with this instance's Register and the static table keeps the
                        // default name.
                        RegisterInfo LRegInfo = new RegisterInfo(RegInfos[RegID]);
                        LRegInfo.Name = Name;
                        Regs[RegID].Info = LRegInfo;
                        Regs[RegID].Scale = Scale;
                        Regs[RegID].Offset = Offset;
                    }
                    }
                    finally
                    {
                        rdr.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure the error is logged, and every index still without a Register
                // gets a default one, so later indexing into Regs does not meet null. Registers
                // created before the failure keep whatever custom settings they had already
                // received.
                LogWriteEntry(LogLevel.ALWAYS, "Error in InitRegInfo. " + e.Message, EventLogEntryType.Error);
                for (int R0 = 0; R0 < NumRegs; R0++)
                {
                    if (Regs[R0] == null)
                    {
                        InitReg(R0);
                    }
                }
            }
        }

        /// <summary>
        /// Initialize the Modbus-specific register info from the testbook.
        /// </summary>
        private void InitMBRegInfo()
        {
            // Builds the shared Modbus table on the first instance only. Each entry is (1-based
            // register number, read function, write function, extra word count). Although this is
            // an instance method, it writes the static MBRegInfos and sizes it from this
            // instance's NumRegs, 344.
            try
            {
                
                // A table that already exists, even one left partly filled by an earlier failed
                // run, is never rebuilt.
                if (DDI3200M.MBRegInfos != null)
                    return;
                DDI3200M.MBRegInfos = new MBRegInfoList(NumRegs);
                // The live readings sit two words apart from 2 upward. Index 0 at RegNum 2 covers
                // wire addresses 1 and 2, and index 36 at 74 covers 73 and 74. Indexes 0 to 110
                // therefore form one unbroken range that Poll can fetch in few requests.
                MBRegInfos[0] = new RegInfoModbus(2,104,16, 1);
                MBRegInfos[1] = new RegInfoModbus(4,104,16, 1);
                MBRegInfos[2] = new RegInfoModbus(6,104,16, 1);
                MBRegInfos[3] = new RegInfoModbus(8,104,16, 1);
                MBRegInfos[4] = new RegInfoModbus(10,104,16, 1);
                MBRegInfos[5] = new RegInfoModbus(12,104,16, 1);
                MBRegInfos[6] = new RegInfoModbus(14,104,16, 1);
                MBRegInfos[7] = new RegInfoModbus(16,104,16, 1);
                MBRegInfos[8] = new RegInfoModbus(18,104,16, 1);
                MBRegInfos[9] = new RegInfoModbus(20,104,16, 1);
                MBRegInfos[10] = new RegInfoModbus(22,104,16, 1);
                MBRegInfos[11] = new RegInfoModbus(24,104,16, 1);
                MBRegInfos[12] = new RegInfoModbus(26,104,16, 1);
                MBRegInfos[13] = new RegInfoModbus(28,104,16, 1);
                MBRegInfos[14] = new RegInfoModbus(30,104,16, 1);
                MBRegInfos[15] = new RegInfoModbus(32,104,16, 1);
                MBRegInfos[16] = new RegInfoModbus(34,104,16, 1);
                MBRegInfos[17] = new RegInfoModbus(36,104,16, 1);
                MBRegInfos[18] = new RegInfoModbus(38,104,16, 1);
                MBRegInfos[19] = new RegInfoModbus(40,104,16, 1);
                MBRegInfos[20] = new RegInfoModbus(42,104,16, 1);
                MBRegInfos[21] = new RegInfoModbus(44,104,16, 1);
                MBRegInfos[22] = new RegInfoModbus(46,104,16, 1);
                MBRegInfos[23] = new RegInfoModbus(48,104,16, 1);
                MBRegInfos[24] = new RegInfoModbus(50,104,16, 1);
                MBRegInfos[25] = new RegInfoModbus(52,104,16, 1);
                MBRegInfos[26] = new RegInfoModbus(54,104,16, 1);
                MBRegInfos[27] = new RegInfoModbus(56,104,16, 1);
                MBRegInfos[28] = new RegInfoModbus(58,104,16, 1);
                MBRegInfos[29] = new RegInfoModbus(60,104,16, 1);
                MBRegInfos[30] = new RegInfoModbus(62,104,16, 1);
                MBRegInfos[31] = new RegInfoModbus(64,104,16, 1);
                MBRegInfos[32] = new RegInfoModbus(66,104,16, 1);
                MBRegInfos[33] = new RegInfoModbus(68,104,16, 1);
                MBRegInfos[34] = new RegInfoModbus(70,104,16, 1);
                MBRegInfos[35] = new RegInfoModbus(72,104,16, 1);
                MBRegInfos[36] = new RegInfoModbus(74,104,16, 1);
                MBRegInfos[37] = new RegInfoModbus(76,104,16, 1);
                MBRegInfos[38] = new RegInfoModbus(78,104,16, 1);
                MBRegInfos[39] = new RegInfoModbus(80,104,16, 1);
                MBRegInfos[40] = new RegInfoModbus(82,104,16, 1);
                MBRegInfos[41] = new RegInfoModbus(84,104,16, 1);
                MBRegInfos[42] = new RegInfoModbus(86,104,16, 1);
                MBRegInfos[43] = new RegInfoModbus(88,104,16, 1);
                MBRegInfos[44] = new RegInfoModbus(90,104,16, 1);
                MBRegInfos[45] = new RegInfoModbus(92,104,16, 1);
                MBRegInfos[46] = new RegInfoModbus(94,104,16, 1);
                MBRegInfos[47] = new RegInfoModbus(96,104,16, 1);
                MBRegInfos[48] = new RegInfoModbus(98,104,16, 1);
                MBRegInfos[49] = new RegInfoModbus(100,104,16, 1);
                MBRegInfos[50] = new RegInfoModbus(102,104,16, 1);
                MBRegInfos[51] = new RegInfoModbus(104,104,16, 1);
                MBRegInfos[52] = new RegInfoModbus(106,104,16, 1);
                MBRegInfos[53] = new RegInfoModbus(108,104,16, 1);
                MBRegInfos[54] = new RegInfoModbus(110,104,16, 1);
                MBRegInfos[55] = new RegInfoModbus(112,104,16, 1);
                MBRegInfos[56] = new RegInfoModbus(114,104,16, 1);
                MBRegInfos[57] = new RegInfoModbus(116,104,16, 1);
                MBRegInfos[58] = new RegInfoModbus(118,104,16, 1);
                MBRegInfos[59] = new RegInfoModbus(120,104,16, 1);
                MBRegInfos[60] = new RegInfoModbus(122,104,16, 1);
                MBRegInfos[61] = new RegInfoModbus(124,104,16, 1);
                MBRegInfos[62] = new RegInfoModbus(126,104,16, 1);
                MBRegInfos[63] = new RegInfoModbus(128,104,16, 1);
                MBRegInfos[64] = new RegInfoModbus(130,104,16, 1);
                MBRegInfos[65] = new RegInfoModbus(132,104,16, 1);
                MBRegInfos[66] = new RegInfoModbus(134,104,16, 1);
                MBRegInfos[67] = new RegInfoModbus(136,104,16, 1);
                MBRegInfos[68] = new RegInfoModbus(138,104,16, 1);
                MBRegInfos[69] = new RegInfoModbus(140,104,16, 1);
                MBRegInfos[70] = new RegInfoModbus(142,104,16, 1);
                MBRegInfos[71] = new RegInfoModbus(144,104,16, 1);
                MBRegInfos[72] = new RegInfoModbus(146,104,16, 1);
                MBRegInfos[73] = new RegInfoModbus(148,104,16, 1);
                MBRegInfos[74] = new RegInfoModbus(150,104,16, 1);
                MBRegInfos[75] = new RegInfoModbus(152,104,16, 1);
                MBRegInfos[76] = new RegInfoModbus(154,104,16, 1);
                MBRegInfos[77] = new RegInfoModbus(156,104,16, 1);
                MBRegInfos[78] = new RegInfoModbus(158,104,16, 1);
                MBRegInfos[79] = new RegInfoModbus(160,104,16, 1);
                MBRegInfos[80] = new RegInfoModbus(162,104,16, 1);
                MBRegInfos[81] = new RegInfoModbus(164,104,16, 1);
                MBRegInfos[82] = new RegInfoModbus(166,104,16, 1);
                MBRegInfos[83] = new RegInfoModbus(168,104,16, 1);
                MBRegInfos[84] = new RegInfoModbus(170,104,16, 1);
                MBRegInfos[85] = new RegInfoModbus(172,104,16, 1);
                MBRegInfos[86] = new RegInfoModbus(174,104,16, 1);
                MBRegInfos[87] = new RegInfoModbus(176,104,16, 1);
                MBRegInfos[88] = new RegInfoModbus(178,104,16, 1);
                MBRegInfos[89] = new RegInfoModbus(180,104,16, 1);
                MBRegInfos[90] = new RegInfoModbus(182,104,16, 1);
                MBRegInfos[91] = new RegInfoModbus(184,104,16, 1);
                MBRegInfos[92] = new RegInfoModbus(186,104,16, 1);
                MBRegInfos[93] = new RegInfoModbus(188,104,16, 1);
                MBRegInfos[94] = new RegInfoModbus(190,104,16, 1);
                MBRegInfos[95] = new RegInfoModbus(192,104,16, 1);
                MBRegInfos[96] = new RegInfoModbus(194,104,16, 1);
                MBRegInfos[97] = new RegInfoModbus(196,104,16, 1);
                MBRegInfos[98] = new RegInfoModbus(198,104,16, 1);
                MBRegInfos[99] = new RegInfoModbus(200,104,16, 1);
                MBRegInfos[100] = new RegInfoModbus(202,104,16, 1);
                MBRegInfos[101] = new RegInfoModbus(204,104,16, 1);
                MBRegInfos[102] = new RegInfoModbus(206,104,16, 1);
                MBRegInfos[103] = new RegInfoModbus(208,104,16, 1);
                MBRegInfos[104] = new RegInfoModbus(210,104,16, 1);
                MBRegInfos[105] = new RegInfoModbus(212,104,16, 1);
                MBRegInfos[106] = new RegInfoModbus(214,104,16, 1);
                MBRegInfos[107] = new RegInfoModbus(216,104,16, 1);
                MBRegInfos[108] = new RegInfoModbus(218,104,16, 1);
                MBRegInfos[109] = new RegInfoModbus(220,104,16, 1);
                MBRegInfos[110] = new RegInfoModbus(222,104,16, 1);
                // A second run of two-word values starts at 502 for indexes 111 to 120.
                MBRegInfos[111] = new RegInfoModbus(502,104,16, 1);
                MBRegInfos[112] = new RegInfoModbus(504,104,16, 1);
                MBRegInfos[113] = new RegInfoModbus(506,104,16, 1);
                MBRegInfos[114] = new RegInfoModbus(508,104,16, 1);
                MBRegInfos[115] = new RegInfoModbus(510,104,16, 1);
                MBRegInfos[116] = new RegInfoModbus(512,104,16, 1);
                MBRegInfos[117] = new RegInfoModbus(514,104,16, 1);
                MBRegInfos[118] = new RegInfoModbus(516,104,16, 1);
                MBRegInfos[119] = new RegInfoModbus(518,104,16, 1);
                MBRegInfos[120] = new RegInfoModbus(520,104,16, 1);
                // The tariff doubles are four words apart with Type 3. RegNum 802 covers wire
                // addresses 801 to 804, and the next entry starts at 805.
                MBRegInfos[121] = new RegInfoModbus(802,104,16, 3);
                MBRegInfos[122] = new RegInfoModbus(806,104,16, 3);
                MBRegInfos[123] = new RegInfoModbus(810,104,16, 3);
                MBRegInfos[124] = new RegInfoModbus(814,104,16, 3);
                MBRegInfos[125] = new RegInfoModbus(818,104,16, 3);
                MBRegInfos[126] = new RegInfoModbus(822,104,16, 3);
                MBRegInfos[127] = new RegInfoModbus(826,104,16, 3);
                MBRegInfos[128] = new RegInfoModbus(830,104,16, 3);
                MBRegInfos[129] = new RegInfoModbus(834,104,16, 3);
                MBRegInfos[130] = new RegInfoModbus(838,104,16, 3);
                // Discrete inputs use function 2 only, are not writable, and have Type 0 for a
                // single bit. RegNum is the 1-based input number: 1 to 6, 51, 101 to 132, 201 and
                // 301.
                MBRegInfos[131] = new RegInfoModbus(1,2,0, 0);
                MBRegInfos[132] = new RegInfoModbus(2,2,0, 0);
                MBRegInfos[133] = new RegInfoModbus(3,2,0, 0);
                MBRegInfos[134] = new RegInfoModbus(4,2,0, 0);
                MBRegInfos[135] = new RegInfoModbus(5,2,0, 0);
                MBRegInfos[136] = new RegInfoModbus(6,2,0, 0);
                MBRegInfos[137] = new RegInfoModbus(51,2,0, 0);
                MBRegInfos[138] = new RegInfoModbus(101,2,0, 0);
                MBRegInfos[139] = new RegInfoModbus(102,2,0, 0);
                MBRegInfos[140] = new RegInfoModbus(103,2,0, 0);
                MBRegInfos[141] = new RegInfoModbus(104,2,0, 0);
                MBRegInfos[142] = new RegInfoModbus(105,2,0, 0);
                MBRegInfos[143] = new RegInfoModbus(106,2,0, 0);
                MBRegInfos[144] = new RegInfoModbus(107,2,0, 0);
                MBRegInfos[145] = new RegInfoModbus(108,2,0, 0);
                MBRegInfos[146] = new RegInfoModbus(109,2,0, 0);
                MBRegInfos[147] = new RegInfoModbus(110,2,0, 0);
                MBRegInfos[148] = new RegInfoModbus(111,2,0, 0);
                MBRegInfos[149] = new RegInfoModbus(112,2,0, 0);
                MBRegInfos[150] = new RegInfoModbus(113,2,0, 0);
                MBRegInfos[151] = new RegInfoModbus(114,2,0, 0);
                MBRegInfos[152] = new RegInfoModbus(115,2,0, 0);
                MBRegInfos[153] = new RegInfoModbus(116,2,0, 0);
                MBRegInfos[154] = new RegInfoModbus(117,2,0, 0);
                MBRegInfos[155] = new RegInfoModbus(118,2,0, 0);
                MBRegInfos[156] = new RegInfoModbus(119,2,0, 0);
                MBRegInfos[157] = new RegInfoModbus(120,2,0, 0);
                MBRegInfos[158] = new RegInfoModbus(121,2,0, 0);
                MBRegInfos[159] = new RegInfoModbus(122,2,0, 0);
                MBRegInfos[160] = new RegInfoModbus(123,2,0, 0);
                MBRegInfos[161] = new RegInfoModbus(124,2,0, 0);
                MBRegInfos[162] = new RegInfoModbus(125,2,0, 0);
                MBRegInfos[163] = new RegInfoModbus(126,2,0, 0);
                MBRegInfos[164] = new RegInfoModbus(127,2,0, 0);
                MBRegInfos[165] = new RegInfoModbus(128,2,0, 0);
                MBRegInfos[166] = new RegInfoModbus(129,2,0, 0);
                MBRegInfos[167] = new RegInfoModbus(130,2,0, 0);
                MBRegInfos[168] = new RegInfoModbus(131,2,0, 0);
                MBRegInfos[169] = new RegInfoModbus(132,2,0, 0);
                MBRegInfos[170] = new RegInfoModbus(201,2,0, 0);
                MBRegInfos[171] = new RegInfoModbus(301,2,0, 0);
                // No address and Type -1. Poll marks nothing for this entry, and Receive never
                // matches it, since its read function 0 equals no response code.
                MBRegInfos[172] = new RegInfoModbus(0,0,0,-1);
                // Configuration values from 50002 onward, two words each and contiguous through
                // 50146.
                MBRegInfos[173] = new RegInfoModbus(50002,104,16, 1);
                MBRegInfos[174] = new RegInfoModbus(50004,104,16, 1);
                MBRegInfos[175] = new RegInfoModbus(50006,104,16, 1);
                MBRegInfos[176] = new RegInfoModbus(50008,104,16, 1);
                MBRegInfos[177] = new RegInfoModbus(50010,104,16, 1);
                MBRegInfos[178] = new RegInfoModbus(50012,104,16, 1);
                MBRegInfos[179] = new RegInfoModbus(50014,104,16, 1);
                MBRegInfos[180] = new RegInfoModbus(50016,104,16, 1);
                MBRegInfos[181] = new RegInfoModbus(50018,104,16, 1);
                MBRegInfos[182] = new RegInfoModbus(50020,104,16, 1);
                MBRegInfos[183] = new RegInfoModbus(50022,104,16, 1);
                MBRegInfos[184] = new RegInfoModbus(50024,104,16, 1);
                MBRegInfos[185] = new RegInfoModbus(50026,104,16, 1);
                MBRegInfos[186] = new RegInfoModbus(50028,104,16, 1);
                MBRegInfos[187] = new RegInfoModbus(50030,104,16, 1);
                MBRegInfos[188] = new RegInfoModbus(50032,104,16, 1);
                MBRegInfos[189] = new RegInfoModbus(50034,104,16, 1);
                MBRegInfos[190] = new RegInfoModbus(50036,104,16, 1);
                MBRegInfos[191] = new RegInfoModbus(50038,104,16, 1);
                MBRegInfos[192] = new RegInfoModbus(50040,104,16, 1);
                MBRegInfos[193] = new RegInfoModbus(50042,104,16, 1);
                MBRegInfos[194] = new RegInfoModbus(50044,104,16, 1);
                MBRegInfos[195] = new RegInfoModbus(50046,104,16, 1);
                MBRegInfos[196] = new RegInfoModbus(50048,104,16, 1);
                MBRegInfos[197] = new RegInfoModbus(50050,104,16, 1);
                MBRegInfos[198] = new RegInfoModbus(50052,104,16, 1);
                MBRegInfos[199] = new RegInfoModbus(50054,104,16, 1);
                MBRegInfos[200] = new RegInfoModbus(50056,104,16, 1);
                MBRegInfos[201] = new RegInfoModbus(50058,104,16, 1);
                MBRegInfos[202] = new RegInfoModbus(50060,104,16, 1);
                MBRegInfos[203] = new RegInfoModbus(50062,104,16, 1);
                MBRegInfos[204] = new RegInfoModbus(50064,104,16, 1);
                MBRegInfos[205] = new RegInfoModbus(50066,104,16, 1);
                MBRegInfos[206] = new RegInfoModbus(50068,104,16, 1);
                MBRegInfos[207] = new RegInfoModbus(50070,104,16, 1);
                MBRegInfos[208] = new RegInfoModbus(50072,104,16, 1);
                MBRegInfos[209] = new RegInfoModbus(50074,104,16, 1);
                MBRegInfos[210] = new RegInfoModbus(50076,104,16, 1);
                MBRegInfos[211] = new RegInfoModbus(50078,104,16, 1);
                MBRegInfos[212] = new RegInfoModbus(50080,104,16, 1);
                MBRegInfos[213] = new RegInfoModbus(50082,104,16, 1);
                MBRegInfos[214] = new RegInfoModbus(50084,104,16, 1);
                MBRegInfos[215] = new RegInfoModbus(50086,104,16, 1);
                MBRegInfos[216] = new RegInfoModbus(50088,104,16, 1);
                MBRegInfos[217] = new RegInfoModbus(50090,104,16, 1);
                MBRegInfos[218] = new RegInfoModbus(50092,104,16, 1);
                MBRegInfos[219] = new RegInfoModbus(50094,104,16, 1);
                MBRegInfos[220] = new RegInfoModbus(50096,104,16, 1);
                MBRegInfos[221] = new RegInfoModbus(50098,104,16, 1);
                MBRegInfos[222] = new RegInfoModbus(50100,104,16, 1);
                MBRegInfos[223] = new RegInfoModbus(50102,104,16, 1);
                MBRegInfos[224] = new RegInfoModbus(50104,104,16, 1);
                MBRegInfos[225] = new RegInfoModbus(50106,104,16, 1);
                MBRegInfos[226] = new RegInfoModbus(50108,104,16, 1);
                MBRegInfos[227] = new RegInfoModbus(50110,104,16, 1);
                MBRegInfos[228] = new RegInfoModbus(50112,104,16, 1);
                MBRegInfos[229] = new RegInfoModbus(50114,104,16, 1);
                MBRegInfos[230] = new RegInfoModbus(50116,104,16, 1);
                MBRegInfos[231] = new RegInfoModbus(50118,104,16, 1);
                MBRegInfos[232] = new RegInfoModbus(50120,104,16, 1);
                MBRegInfos[233] = new RegInfoModbus(50122,104,16, 1);
                MBRegInfos[234] = new RegInfoModbus(50124,104,16, 1);
                MBRegInfos[235] = new RegInfoModbus(50126,104,16, 1);
                MBRegInfos[236] = new RegInfoModbus(50128,104,16, 1);
                MBRegInfos[237] = new RegInfoModbus(50130,104,16, 1);
                MBRegInfos[238] = new RegInfoModbus(50132,104,16, 1);
                MBRegInfos[239] = new RegInfoModbus(50134,104,16, 1);
                MBRegInfos[240] = new RegInfoModbus(50136,104,16, 1);
                MBRegInfos[241] = new RegInfoModbus(50138,104,16, 1);
                MBRegInfos[242] = new RegInfoModbus(50140,104,16, 1);
                MBRegInfos[243] = new RegInfoModbus(50142,104,16, 1);
                MBRegInfos[244] = new RegInfoModbus(50144,104,16, 1);
                MBRegInfos[245] = new RegInfoModbus(50146,104,16, 1);
                // The five strings sit ten words apart with Type 9, so each is ten words or 20
                // bytes.
                MBRegInfos[246] = new RegInfoModbus(61002,104,16, 9);
                MBRegInfos[247] = new RegInfoModbus(61012,104,16, 9);
                MBRegInfos[248] = new RegInfoModbus(61022,104,16, 9);
                MBRegInfos[249] = new RegInfoModbus(61032,104,16, 9);
                MBRegInfos[250] = new RegInfoModbus(61042,104,16, 9);
                // For function 43, RegNum is a device identification object ID (0, 1, 2), not an
                // address. Poll sends it in Data[2], and Receive matches the request's Data[2]
                // against it.
                MBRegInfos[251] = new RegInfoModbus(0,43, 0, 0);
                MBRegInfos[252] = new RegInfoModbus(1,43, 0, 0);
                MBRegInfos[253] = new RegInfoModbus(2,43, 0, 0);
                // Large data blocks. Type is one less than the word count, so 95 means 96 words,
                // the 192 bytes of the calibration values.
                MBRegInfos[254] = new RegInfoModbus(60502,104,16, 95);
                MBRegInfos[255] = new RegInfoModbus(61002,104,16, 100);
                MBRegInfos[256] = new RegInfoModbus(61103,104,16, 63);
                MBRegInfos[257] = new RegInfoModbus(61502,104,16, 121);
                MBRegInfos[258] = new RegInfoModbus(61802,104,16, 34);
                // Three words for the six-byte MAC address.
                MBRegInfos[259] = new RegInfoModbus(62002,104,16, 2);
                MBRegInfos[260] = new RegInfoModbus(62502,104,16, 21);
                // Two-word values from 63000 to 63036, one per index from 261 to 279.
                MBRegInfos[261] = new RegInfoModbus(63000,104,16, 1);
                MBRegInfos[262] = new RegInfoModbus(63002,104,16, 1);
                MBRegInfos[263] = new RegInfoModbus(63004,104,16, 1);
                MBRegInfos[264] = new RegInfoModbus(63006,104,16, 1);
                MBRegInfos[265] = new RegInfoModbus(63008,104,16, 1);
                MBRegInfos[266] = new RegInfoModbus(63010,104,16, 1);
                MBRegInfos[267] = new RegInfoModbus(63012,104,16, 1);
                MBRegInfos[268] = new RegInfoModbus(63014,104,16, 1);
                MBRegInfos[269] = new RegInfoModbus(63016,104,16, 1);
                MBRegInfos[270] = new RegInfoModbus(63018,104,16, 1);
                MBRegInfos[271] = new RegInfoModbus(63020,104,16, 1);
                MBRegInfos[272] = new RegInfoModbus(63022,104,16, 1);
                MBRegInfos[273] = new RegInfoModbus(63024,104,16, 1);
                MBRegInfos[274] = new RegInfoModbus(63026,104,16, 1);
                MBRegInfos[275] = new RegInfoModbus(63028,104,16, 1);
                MBRegInfos[276] = new RegInfoModbus(63030,104,16, 1);
                MBRegInfos[277] = new RegInfoModbus(63032,104,16, 1);
                MBRegInfos[278] = new RegInfoModbus(63034,104,16, 1);
                MBRegInfos[279] = new RegInfoModbus(63036,104,16, 1);
                // IM blocks: 64002 with 27 words, 64029 with 89 words and 64118 with 27 words. Of
                // the IM entries, only these three whole blocks are writable.
                MBRegInfos[280] = new RegInfoModbus(64002,104,16, 26);
                MBRegInfos[281] = new RegInfoModbus(64029,104,16, 88);
                MBRegInfos[282] = new RegInfoModbus(64118,104,16, 26);
                // The field entries repeat their block's address and Type but have write function
                // 0, so they are read-only. Receive copies each word into every entry whose range
                // covers it, so one read of the block fills the block register and all of its
                // field registers at once.
                MBRegInfos[283] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[284] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[285] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[286] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[287] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[288] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[289] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[290] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[291] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[292] = new RegInfoModbus(64002,104, 0, 26);
                MBRegInfos[293] = new RegInfoModbus(64029,104, 0, 88);
                MBRegInfos[294] = new RegInfoModbus(64029,104, 0, 88);
                MBRegInfos[295] = new RegInfoModbus(64029,104, 0, 88);
                MBRegInfos[296] = new RegInfoModbus(64029,104, 0, 88);
                MBRegInfos[297] = new RegInfoModbus(64029,104, 0, 88);
                MBRegInfos[298] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[299] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[300] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[301] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[302] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[303] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[304] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[305] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[306] = new RegInfoModbus(64118,104, 0, 26);
                MBRegInfos[307] = new RegInfoModbus(64118,104, 0, 26);
                // Read-only blocks and single values from 64700 up to 65008. 64700 has Type 27, so
                // it is read as 28 words.
                MBRegInfos[308] = new RegInfoModbus(64700,104, 0, 27);
                MBRegInfos[309] = new RegInfoModbus(64800,104, 0, 63);
                MBRegInfos[310] = new RegInfoModbus(64996,104, 0, 1);
                MBRegInfos[311] = new RegInfoModbus(64998,104, 0, 1);
                MBRegInfos[312] = new RegInfoModbus(65000,104, 0, 1);
                MBRegInfos[313] = new RegInfoModbus(65002,104, 0, 1);
                MBRegInfos[314] = new RegInfoModbus(65004,104, 0, 1);
                MBRegInfos[315] = new RegInfoModbus(65006,104, 0, 1);
                MBRegInfos[316] = new RegInfoModbus(65008,104, 0, 1);
                // Commands have no read function and use the single-register write, function 6.
                // Type 0 means one word, taken from OutValue[0] and [1].
                MBRegInfos[317] = new RegInfoModbus(60001, 0, 6, 0);
                MBRegInfos[318] = new RegInfoModbus(60002, 0, 6, 0);
                MBRegInfos[319] = new RegInfoModbus(60003, 0, 6, 0);
                MBRegInfos[320] = new RegInfoModbus(60004, 0, 6, 0);
                MBRegInfos[321] = new RegInfoModbus(60005, 0, 6, 0);
                MBRegInfos[322] = new RegInfoModbus(60006, 0, 6, 0);
                MBRegInfos[323] = new RegInfoModbus(60007, 0, 6, 0);
                MBRegInfos[324] = new RegInfoModbus(60008, 0, 6, 0);
                MBRegInfos[325] = new RegInfoModbus(60009, 0, 6, 0);
                MBRegInfos[326] = new RegInfoModbus(60010, 0, 6, 0);
                // The password registers are two-word writes with function 16 at 65295, 65297 and
                // 65299. Receive watches for 65295 as the start of a write range to report
                // acceptance or rejection.
                MBRegInfos[327] = new RegInfoModbus(65295, 0, 16, 1);
                MBRegInfos[328] = new RegInfoModbus(65297, 0, 16, 1);
                MBRegInfos[329] = new RegInfoModbus(65299, 0, 16, 1);
                MBRegInfos[330] = new RegInfoModbus(65301, 0, 6, 0);
                MBRegInfos[331] = new RegInfoModbus(65302, 0, 6, 0);
                MBRegInfos[332] = new RegInfoModbus(65303, 0, 6, 0);
                MBRegInfos[333] = new RegInfoModbus(65304, 0, 6, 0);
                MBRegInfos[334] = new RegInfoModbus(65305, 0, 6, 0);
                MBRegInfos[335] = new RegInfoModbus(65306, 0, 6, 0);
                MBRegInfos[336] = new RegInfoModbus(65307, 0, 6, 0);
                MBRegInfos[337] = new RegInfoModbus(65308, 0, 6, 0);
                MBRegInfos[338] = new RegInfoModbus(65309, 0, 6, 0);
                MBRegInfos[339] = new RegInfoModbus(65310, 0, 6, 0);
                MBRegInfos[340] = new RegInfoModbus(65311, 0, 1, 0);
                MBRegInfos[341] = new RegInfoModbus(65312, 0, 1, 0);
                // Comm and CommF get no address and Type -1, like Slot1_Status.
                MBRegInfos[342] = new RegInfoModbus(0, 0, 0, -1);
                MBRegInfos[343] = new RegInfoModbus(0, 0, 0, -1);
            }
            catch (Exception e)
            {
                // An exception is logged. The table stays assigned, with empty slots from the
                // failure onward, and the null check above keeps it from being rebuilt.
                LogWriteEntry(DDI.LogLevel.ALWAYS, "Error in InitMBRegInfoPAC3200M. " + e.Message, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Marks Comm and CommF as string-valued. It indexes Regs and reads each Register's Info,
        /// so it must run after InitRegInfo has created the registers.
        /// </summary>
        private void InitRegTypes()
        {
            Regs[(int)RegEnum.Comm].Info.RegType = RegTypes.String;
            Regs[(int)RegEnum.CommF].Info.RegType = RegTypes.String;
        }

        /// <summary>
        /// Flags the basic voltage and current registers to be read from the start.
        /// </summary>
        private void AEMSetup()
        {
            // Poll only reads registers whose GetRequest is set, and Receive clears the flag once
            // the data arrives. These registers are therefore read on the next Poll, and again
            // only when something flags them.
            Regs[(int)RegEnum.APhA_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.APhB_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.APhC_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.VPhA_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.VPhB_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.VPhC_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.VPhAB_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.VPhBC_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.VPhCA_PAC3200M].GetRequest = true;
        }
        #endregion StaticInitialization

        /// <summary>
        /// Modbus function codes used by this device.
        /// </summary>
        private const byte FN_READ_DISCRETE_INPUTS = 2;
        /// <summary>
        /// Function codes compared with the read and write codes in MBRegInfos and with the
        /// function code of each response.
        /// </summary>
        private const byte FN_READ_HOLDING_REGS = 3;
        private const byte FN_READ_INPUT_REGS = 4;
        private const byte FN_WRITE_SINGLE_REG = 6;
        private const byte FN_WRITE_MULT_REGS = 16;
        private const byte FN_READ_DEVID = 43;
        private const byte FN_READWRITE_MULT = 104;
        /// <summary>
        /// A Modbus exception response returns the request's function code with this high bit set.
        /// Receive tests for it before the per-function handling.
        /// </summary>
        private const byte FN_ERROR_FLAG = 0x80;

        /// <summary>
        /// Stamped on each outgoing packet and then incremented; as a byte it wraps from 255 to 0.
        /// Receive drops any response whose transaction ID differs from the number on the packet it
        /// answers.
        /// </summary>
        private byte SeqNum;
        /// <summary>
        /// Environment.TickCount, in milliseconds, of the last completed configuration check. 0
        /// means no check yet, which both configuration methods treat as a forced refresh.
        /// </summary>
        private int LastConfigCheck;
        /// <summary>
        /// Parameter change counter seen at the last check. A different reading triggers a full
        /// configuration re-read.
        /// </summary>
        private UInt64 LastParmChCounter;

        /// <summary>
        /// Starts one hour in the past. Receive sets it to the current time for every response that
        /// passes the sequence check.
        /// </summary>
        public DateTime LastValidCommunication = DateTime.Now.Subtract(TimeSpan.FromHours(1));

        /// <summary>
        /// Largest gap, in words, that Poll bridges when merging read addresses into one request;
        /// discrete inputs allow eight times as many bits. With 4, wanted addresses 10 and 14 form
        /// one 5-word read, while 10 and 15 become two reads.
        /// </summary>
        private int MaxReadGap = 4;
        
        #region RegisterOperation
        /// <summary>
        /// Constructor for DDI3200M object.  Also reads the information from the database if
        /// UseDB is true.  The input specifying the comm port address and the low level protocol
        /// module is in the form of a Port object, which needs to be created before calling this
        /// function.
        /// </summary>
        /// <param name="Por">The Port object that describes the comm port we should communicate on for this device</param>
        /// <param name="A">The communications address in the device, usually between 1-240.</param>
        /// <param name="N">Name for the object, such as "Building 34 460V Main Breaker", etc.</param>
        /// <param name="DevID">Database identifier for this physical device.  Index into database device table.</param>
        /// <param name="UseDB">If true read register info and parameters from the database.
        /// Otherwise rely on static info.</param>
        public DDI3200M(Port Por, int A, string N, int DevID, bool UseDB) : 
            base(Por, A, N, DeviceTypes.SEA_DEVICE_PAC3200M, DevID, UseDB)
        {
             // Order matters here. NumRegs and Regs must exist before InitRegInfo fills them,
             // InitRegTypes and AEMSetup index into the filled list, and MBRegInfos must be built
             // before the first Poll. The protocol object S wraps the same Port, and LCB is the
             // delegate handed to every SendPacket so that responses come back into Receive.
             TypeName = "PAC3200 (Modbus)";
             S = new ModbusProtocol(Por);
             NumRegs = (int)RegEnum.NumRegs;
             Regs = new RegisterList(NumRegs);
             InitRegInfo();
             InitMBRegInfo();
             InitRegTypes();
             AEMSetup();
            LCB = new LLICallback(Receive);
            // One-off initial reads of identity, version, protocol and password state. The slot-1
            // communication bit read here also decides later whether slot-1 data is requested at
            // all.
            Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.PasswordOn_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.IM0_PMD_ORDER_ID_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.Manufacturer_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.ManufacturersDeviceName_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.ManuDate_PAC3200M].GetRequest = true;
            Regs[(int)RegEnum.MajorMinorRevision_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.CalDataOV_PAC3200S].GetRequest = true;
			Regs[(int)RegEnum.LangPackVersion_PAC3200M].GetRequest = true;
			Regs[(int)RegEnum.Protocol_PAC3200M].GetRequest = true;
        }

        /// <summary>
        /// Copies a modbus string into a given register, converting MSB, LSB byte order in the string
        /// into LSB, MSB ordering on the device to be commanded.
        /// </summary>
        /// <param name="Src">Source byte array to copy from</param>
        /// <param name="Offset">starting index to copy from</param>
        /// <param name="Len">Number of characters to copy</param>
        /// <returns>string containing the copied string</returns>
        private string GetString(byte[] Src, int Offset, int Len)
        {
            // Copies bytes in order, one char per byte, stopping at Len or at the first zero byte,
            // and returns only the characters copied. For example, bytes 'A', 'B', 0 with Len 5
            // give "AB". Src must hold Offset + Len bytes unless a zero byte comes first.
            char[] Buf = new char[Len];
            int I;
            for (I = 0; ((I < Len) && (Src[Offset+I] != 0)); I++)
            {
                Buf[I] = (char)Src[Offset + I];
            }
            string S = new string(Buf);
            return S.Substring(0, I);
        }
        /// <summary>
        /// Converts a Register value to a useful human readable string or a string
        /// that can be used to send to the low-level to update the register.
        /// </summary>
        /// <param name="R">The register to be converted</param>
        /// <param name="Buf">Output parameter returning the string value</param>
		override public void Sprintf(Register R, out string Buf)
		{
			StringBuilder sb = new StringBuilder();
			// Chooses a rendering by the register's data type code. Numeric types apply the
			// per-instance Scale and Offset as Scale * (Offset + raw), with the raw bytes decoded
			// by the Swap helpers. Device-specific types format fixed byte positions of Value.
			switch (R.Info.Type)
			{
				case (ushort)DataTypes.MACAddr_PAC3200M:
					// MAC address as six hex pairs: bytes 0A 0B 0C 0D 0E 0F give
					// "0A-0B-0C-0D-0E-0F".
					Buf = String.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}", R.Value[0], R.Value[1], R.Value[2], R.Value[3],
						R.Value[4], R.Value[5]);
					break;
				case (ushort)DataTypes.PACSWUpInfo_PAC3200M:
					// Fixed layout: bytes 0 to 3 are a dotted address, bytes 4 to 35 a 32-byte
					// name, and the values at bytes 36 and 40 are read as unsigned 32-bit numbers.
					Buf = String.Format("Srvr IP:{0}.{1}.{2}.{3}  File:{4}  Start:{5}  Length:{6}",R.Value[0],R.Value[1],R.Value[2],R.Value[3],
						DDI3200M.BytesToString(R.Value,4,32), R.uintValueSwap(36), R.uintValueSwap(40));
					break;
				case (ushort)DataTypes.IP_PAC3200M:
					Buf = String.Format("{0}.{1}.{2}.{3}",R.Value[0],R.Value[1],R.Value[2],R.Value[3]);
					break;
				case (ushort)DataTypes.Version_PAC3200M:
					// Byte 0 is printed as a character and bytes 1 to 3 as numbers, so 'V', 3, 1,
					// 2 gives "V3.1.2".
					Buf = String.Format("{0}{1}.{2}.{3}",(char)R.Value[0], R.Value[1],R.Value[2],R.Value[3]);
					break;
				case (ushort)DataTypes.Slot1Status_PAC3200M:
					// Receive sets 1 when a pending slot-1 identification read meets an exception
					// response with DevT 2. It sets 0 when slot-1 identification data arrives.
					if (R.Value[0] == 1)
						Buf = "Slot 1 Empty";
					else
						Buf = "Slot 1 In Use";
					break;
				case (ushort)DataTypes.Slot1Comms_PAC3200M:
					if (R.Value[0] == 1)
						Buf = "Is Communicating";
					else
						Buf = "NOT communicating";
					break;
				case (ushort)DataTypes.Short:
					// Integer types add 0.5 and cast. Scale 0.1 with raw 125 gives 12.5 + 0.5 =
					// 13, and Scale 1 with raw 7 gives 7.5, cast to 7.
					Buf = String.Format("{0}",(short)(R.Scale * (float)(R.Offset+R.shortValueSwap()) + 0.5));
					break;
				case (ushort)DataTypes.UShort:
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset+R.ushortValueSwap()) + 0.5));
					break;
				case (ushort)DataTypes.Int:
					Buf = String.Format("{0}",(int)(R.Scale*(R.Offset + R.intValueSwap()) + 0.5));
					break;
				case (ushort)DataTypes.UInt:
					Buf = String.Format("{0}",(uint)(R.Scale*(R.Offset + R.uintValueSwap()) + 0.5));
					break;
				case (ushort)DataTypes.Float:
					// Floats keep their fraction: Scale 2, Offset 1 and raw 229.5 give 2 * 230.5 =
					// 461.
					Buf = String.Format("{0}",(float)(R.Scale * (R.Offset+DDI3200M.FloatSwap(R.Value,0))));
					break;
				case (ushort)DataTypes.Double:
					Buf = String.Format("{0}",(double)(R.Scale*(R.Offset +DDI3200M.DoubleSwap(R.Value,0))));
					break;
				// The IM fields index into the IM0 block. The manufacturer ID word is at byte 0,
				// the order ID is 20 chars at 2 and the serial number 16 chars at 22. The hardware
				// revision is at 38, the software revision in bytes 40 to 43, the revision counter
				// at 44 and the profile ID at 46. The profile type is at 48, the IM version in
				// bytes 50 and 51, and the supported word at 52. dValue uses the same offsets.
				case (ushort)DataTypes.IM_MANUFACTURER_ID_PAC3200M:  //modbus 65328-65357
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValueSwap(0)) + 0.5));
					break;
				case (ushort)DataTypes.IM_ORDER_ID_PAC3200M:  //  65360 - 65389
					Buf = GetString(R.Value, 2, 20);
					break;
				case (ushort)DataTypes.IM_SERIAL_NUMBER_PAC3200M:  // 65392 - 65407
					Buf = GetString(R.Value, 22, 16);
					break;
				case (ushort)DataTypes.IM_HARDWARE_REVISION_PAC3200M:  // 65408 -65425
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValueSwap(38)) + 0.5));
					break;
				case (ushort)DataTypes.IM_SOFTWARE_REVISION_PAC3200M:  // 65426 - 65429
					// Same pattern as Version: a character, then three numbers from bytes 40 to
					// 43.
					Buf = String.Format("{0}{1}.{2}.{3}",(char)R.Value[40], R.Value[41],R.Value[42],R.Value[43]);
					break;
				case (ushort)DataTypes.IM_REVISION_COUNTER_PAC3200M:  //  65430 65431
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValueSwap(44)) + 0.5));
					break;
				case (ushort)DataTypes.IM_PROFILE_ID_PAC3200M:  //65432 - 65433
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValueSwap(46)) + 0.5));
					break;
				case (ushort)DataTypes.IM_PROFILE_SPECIFIC_TYPE_PAC3200M:  //65434 65437
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValueSwap(48)) + 0.5));
					break;
				case (ushort)DataTypes.IM_IM_VERSION_PAC3200M:  //65440 - 65441
					// Major and minor as two bytes, so 1 and 2 give "1.2".
					Buf = String.Format("{0}.{1}",R.Value[50],R.Value[51]);
					break;
				case (ushort)DataTypes.IM_IM_SUPPORTED_PAC3200M:  //65442 65443
					Buf = String.Format("{0}", (ushort)(R.Scale * (R.Offset + R.ushortValueSwap(52)) + 0.5));
					break;
				// The IM1 to IM4 fields index the larger block: 32 bytes at 0, 22 at 32, 16 at 54,
				// then 54 bytes at 70 and another 54 at 124.
				case (ushort)DataTypes.IM_AKZ_PAC3200M:  // 65444 - 65479
					Buf = GetString(R.Value, 0, 32);
					break;
				case (ushort)DataTypes.IM_OKZ_PAC3200M:   // 65480 - 65501
					Buf = GetString(R.Value, 32, 22);
					break;
				case (ushort)DataTypes.IM_INSTALLATION_DATE_PAC3200M:  //65502 - 65509
					Buf = GetString(R.Value, 54, 16);
					break;
				case (ushort)DataTypes.IM_DESCRIPTOR_PAC3200M:   //65510 - 65547
					Buf = GetString(R.Value, 70, 54);
					break;
				case (ushort)DataTypes.IM_SIGNATURE_PAC3200M:   //65548 - 65585
					Buf = GetString(R.Value, 124, 54);
					break;
				case (ushort)DataTypes.TIME_T_PAC3200M:  //64700-64701
					// The raw unsigned value counts seconds from midnight on 1970-01-01, so 86400
					// gives midnight of the next day. It is printed in the current culture's
					// format, and Scale and Offset are not applied here.
					DateTime Start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
					Start = Start.AddSeconds((double)(R.uintValueSwap()));
					Buf = Start.ToString();
					break;
				default:
					// Every other type code, including general types without a case here, uses the
					// base formatting.
					base.Sprintf(R, out Buf);
					break;
			}
		}//end Sprintf()

        /// <summary>
        /// Converts a float value to a useful human readable string or a string
        /// that can be used to send to the low-level to update the register, applying an 
        /// appropriate formatting for the value to make sense for the particular kind
        /// of register.
        /// </summary>
        /// <param name="R">The register to be converted</param>
        /// <param name="V">double value to convert</param>
        /// <param name="Buf">Output parameter returning the string value</param>
        override public void SprintfdValue(Register R, double V, out string Buf)
        {
            // Formats an already computed number rather than raw bytes. V is truncated to a long
            // first, so any fraction is dropped before the byte fields are split out.
            long Temp = (long)V;
            switch (R.Info.Type)
            {
				case (ushort)DataTypes.MACAddr_PAC3200M:
					// The 48-bit number is split into bytes from the highest down. 0x0A0B0C0D0E0F
					// gives "0A-0B-0C-0D-0E-0F", the same number dValue builds from those bytes.
					Buf = String.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}", (Temp / (256L * 256 * 256 * 256 * 256)) % 256,
						(Temp / (256L * 256 * 256 * 256)) % 256, (Temp / (256 * 256 * 256)) % 256, (Temp / (256 * 256)) % 256,
						(Temp / 256) % 256, Temp % 256);
					break;
				case (ushort)DataTypes.IP_PAC3200M:
					Buf = String.Format("{0}.{1}.{2}.{3}", Temp / (256*256*256), (Temp / (256*256))%256, (Temp / (256))%256, Temp %256);
					break;
				case (ushort)DataTypes.Version_PAC3200M:
					// Major is Temp / 65536, followed by two single bytes, so 196866 (3*65536 +
					// 1*256 + 2) gives "V3.1.2". The leading V is literal here.
					Buf = String.Format("V{0}.{1}.{2}", Temp / 65536, (Temp / 256) % 256, Temp % 256);
					break;
				case (ushort)DataTypes.IM_IM_VERSION_PAC3200M:
					// Packed as major * 256 + minor, so 258 gives "1.2", the value dValue returns
					// for this type.
					Buf = String.Format("{0}.{1}", Temp / 256, (Temp % 256));
					break;
				case (ushort)DataTypes.Slot1Status_PAC3200M:
					// Same text as Sprintf for the slot status and communication codes, tested on
					// the number instead of the byte.
					if (Temp == 1)
						Buf = "Slot 1 Empty";
					else
						Buf = "Slot 1 In Use";
					break;
				case (ushort)DataTypes.Slot1Comms_PAC3200M:
                    if (Temp == 1)
                        Buf = "Is Communicating";
                    else
                        Buf = "NOT communicating";
                    break;
                default:
                    // Other types use the base formatting.
                    base.SprintfdValue(R, V, out Buf);
                    break;
			}
        }//end SprintfdValue()

        /// <summary>
        /// Return a value in a register as a double precision float.
        /// </summary>
        /// <param name="R">The register</param>
        /// <returns>Double precision float</returns>
        override public double dValue(Register R)
        {
            // Turns the register into one number per data type. Device-specific byte layouts are
            // packed most significant byte first, and numeric types apply Scale * (Offset + raw).
            switch (R.Info.Type)
            {
				case (ushort)DataTypes.MACAddr_PAC3200M:
					// Six bytes fit exactly in a double's 53-bit mantissa, so bytes 0A 0B 0C 0D 0E
					// 0F give 0x0A0B0C0D0E0F with no loss.
					return (((((R.Value[0] * 256d + R.Value[1]) * 256 + R.Value[2]) * 256 + R.Value[3]) * 256 +R.Value[4]) * 256d + R.Value[5]);
				case (ushort)DataTypes.IP_PAC3200M:
					return (((R.Value[0] * 256 + R.Value[1]) * 256 + R.Value[2]) * 256d + R.Value[3]);
				case (ushort)DataTypes.Version_PAC3200M:
					// Only bytes 1-3 are packed, matching the layout that SprintfdValue expects,
					// so the prefix character in byte 0 is left out.
					return ((R.Value[1] * 256 + R.Value[2]) * 256 + R.Value[3]);
				case (ushort)DataTypes.Slot1Status_PAC3200M:
					// The raw byte, 1 or 0, which SprintfdValue maps to the same words as Sprintf.
					return R.Value[0];
				case (ushort)DataTypes.Slot1Comms_PAC3200M:
					return R.Value[0];
				case (ushort)DataTypes.Short:
					// Integer types round to nearest with Math.Floor(x + 0.5): 12.5 becomes 13 and
					// -7.5 becomes -7.
					return Math.Floor(R.Scale * (float)(R.Offset + R.shortValueSwap()) + 0.5);
				case (ushort)DataTypes.UShort:
					return Math.Floor(R.Scale * (R.Offset+R.ushortValueSwap()) + 0.5);
				case (ushort)DataTypes.Int:
					return Math.Floor(R.Scale * (R.Offset+R.intValueSwap()) + 0.5);
				case (ushort)DataTypes.UInt:
				case (ushort)DataTypes.TIME_T_PAC3200M:
					// TIME_T shares the UInt path, so the result is seconds since 1970 after Scale
					// and Offset.
					return Math.Floor(R.Scale * (R.Offset+R.uintValueSwap()) + 0.5);
				case (ushort)DataTypes.Float:
					// Float and Double return the scaled value without rounding.
					return (R.Scale * (R.Offset+DDI3200M.FloatSwap(R.Value,0)));
				case (ushort)DataTypes.Double:
					return (double)(R.Scale *(R.Offset+ DDI3200M.DoubleSwap(R.Value,0)));
                // The following offsets are based on order of optional device info subfields (keep in sync with Sprintf)
                case (ushort)DataTypes.IM_MANUFACTURER_ID_PAC3200M:
                    // IM word fields combine their two bytes high first, with no scale or offset,
                    // so 0x00 and 0x2A give 42.
                    return (R.Value[0] * 256 + R.Value[1]);
                case (ushort)DataTypes.IM_HARDWARE_REVISION_PAC3200M:
                    return (R.Value[38] * 256 + R.Value[39]);
                 case (ushort)DataTypes.IM_REVISION_COUNTER_PAC3200M:
                    return (R.Value[44] * 256 + R.Value[45]);
                case (ushort)DataTypes.IM_PROFILE_ID_PAC3200M:
                    return (R.Value[46] * 256 + R.Value[47]);
                case (ushort)DataTypes.IM_PROFILE_SPECIFIC_TYPE_PAC3200M:
                    return (R.Value[48] * 256 + R.Value[49]);
                case (ushort)DataTypes.IM_IM_VERSION_PAC3200M:
                    return (R.Value[50] * 256 + R.Value[51]);
                case (ushort)DataTypes.IM_IM_SUPPORTED_PAC3200M:
                    return (R.Value[52] * 256 + R.Value[53]);
                default:
                    // Types without a case here use the base conversion.
                    return base.dValue(R);
            }
        }//end dValue()

        /// <summary>
        /// Commands a particular register's value to be changed to a particular numeric value, after
        /// converting it into an appropriate internal format for the type of the register.  However,
        /// the value is not actually sent to the device for this register until the next call into
        /// the Poll method.
        /// </summary>
        /// <param name="R">Register to be set</param>
        /// <param name="V">Double precision value to set it to</param>
        override public void Setd(Register R, double V)
        {
            // Nothing is sent here. The value is converted to bytes in OutValue, ValueSet is
            // cleared and SetRequest set, and the next Poll picks it up. WriteStatus stays
            // NotSetYet until Receive records Success or Failure from the device's answer. Bytes
            // go in the reverse order of the Union's fields, with B0 landing in the last OutValue
            // byte. Unlisted types, such as strings and MAC addresses, use base.Setd.
            R.WriteStatus = WriteStatuses.Write_NotSetYet;
            DDI.Union Un1 = new DDI.Union();
            DDI.Union Un2 = new DDI.Union();
            DDI.Union Un4 = new DDI.Union();
            DDI.Union Un5 = new DDI.Union();
            DDI.Union Un10 = new DDI.Union();
            DDI.Union Un11 = new DDI.Union();
            switch (R.Info.Type)
            {
				case (ushort)DataTypes.IP_PAC3200M:
					// Each byte is cut from the unsigned value, top byte into OutValue[3], so
					// 16909060 gives OutValue 4, 3, 2, 1.
					R.OutValue[3] = (byte)((UInt32)V / (256 * 256 * 256) % 256);
					R.OutValue[2] = (byte)((UInt32)V / (256 * 256) % 256);
					R.OutValue[1] = (byte)((UInt32)V / (256) % 256);
					R.OutValue[0] = (byte)((UInt32)V % 256);
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				case (ushort)DataTypes.Short:
					// V is cast to 16 bits through the Union, and its two bytes are stored B1 then
					// B0. OutValue[0..1] is then the word Poll places in Data[2..3] of a
					// single-register write.
					Un2.B0 = 0;
					Un2.B1 = 0;
					Un2.US = (UInt16)V;
					R.OutValue[1] = Un2.B0;
					R.OutValue[0] = Un2.B1;
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				case (ushort)DataTypes.UShort:
					// Same two-byte layout as the Short case, through another Union member.
					Un1.B0 = 0;
					Un1.B1 = 0;
					Un1.S = (Int16)V;
					R.OutValue[1] = Un1.B0;
					R.OutValue[0] = Un1.B1;
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				case (ushort)DataTypes.Int:
					Un4.B0 = 0;
					Un4.B1 = 0;
					Un4.B2 = 0;
					Un4.B3 = 0;
					// Four bytes are reversed into OutValue[0..3]. Poll's multi-register packing
					// sends OutValue[2k] and [2k+1] as word k, so word 0 carries B3 and B2.
					Un4.I = (Int32)V;
					R.OutValue[3] = Un4.B0;
					R.OutValue[2] = Un4.B1;
					R.OutValue[1] = Un4.B2;
					R.OutValue[0] = Un4.B3;
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				case (ushort)DataTypes.UInt:
				// A TIME_T value is written like UInt, as whole seconds since 1970 cast to 32
				// bits.
				case (ushort)DataTypes.TIME_T_PAC3200M:
					Un5.B0 = 0;
					Un5.B1 = 0;
					Un5.B2 = 0;
					Un5.B3 = 0;
					Un5.UI = (UInt32)V;
					R.OutValue[3] = Un5.B0;
					R.OutValue[2] = Un5.B1;
					R.OutValue[1] = Un5.B2;
					R.OutValue[0] = Un5.B3;
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				case (ushort)DataTypes.Float:
					Un10.B0 = 0;
					Un10.B1 = 0;
					Un10.B2 = 0;
					Un10.B3 = 0;
					// The double is narrowed to single precision before its four bytes are
					// reversed into OutValue.
					Un10.F = (float)V;
					R.OutValue[3] = Un10.B0;
					R.OutValue[2] = Un10.B1;
					R.OutValue[1] = Un10.B2;
					R.OutValue[0] = Un10.B3;
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				case (ushort)DataTypes.Double:
					Un11.B0 = 0;
					Un11.B1 = 0;
					Un11.B2 = 0;
					Un11.B3 = 0;
					Un11.B4 = 0;
					Un11.B5 = 0;
					Un11.B6 = 0;
					Un11.B7 = 0;
					// All eight bytes are reversed into OutValue[0..7], the four words of a Double
					// register.
					Un11.D = V;
					R.OutValue[7] = Un11.B0;
					R.OutValue[6] = Un11.B1;
					R.OutValue[5] = Un11.B2;
					R.OutValue[4] = Un11.B3;
					R.OutValue[3] = Un11.B4;
					R.OutValue[2] = Un11.B5;
					R.OutValue[1] = Un11.B6;
					R.OutValue[0] = Un11.B7;
					R.ValueSet = false;
					R.SetRequest = true;
					break;
				default:
					base.Setd(R, V);
                    break;
			}
        }//end Setd()

        /// <summary>
        /// Return a modbus packet with the fields that are common for most modbus packets.
        /// </summary>
        /// <param name="Name">Name for the device being communicated with (arbitrary)</param>
        /// <param name="Resp">true if packet is a response message, false if a request message</param>
        /// <param name="Address">The address the device is connected to in the network</param>
        /// <returns></returns>
        private ModbusPacket GetNewPkt(string Name, bool Resp, byte Address)
        {
            // Every caller here passes true for Resp. The defaults suit a read: MsgT is
            // read-holding and Len is 6, which read requests keep, while writes and identification
            // requests overwrite MsgT and Len. A fresh packet is made after every send, because
            // the sent one travels as P2 and Receive reads its Data to learn which registers it
            // covered.
            ModbusPacket P = new ModbusPacket();
            P.Data = new byte[260];
            P.Name = Name;
            P.Response = Resp;
            P.Addr = Address;
            P.MsgT = FN_READ_HOLDING_REGS;
            P.Len = 6;
            P.DeviceType = DeviceTypes.SEA_DEVICE_PAC3200M;
            return P;
        }//end GetNewPkt()

        /// <summary>
        /// Call this to set the particular data for a particular register number. If UseDB
        /// is turned on, write it out to the database as well.
        /// </summary>
        /// <param name="RegID">Register number 0-NumRegs -1.  See enumeration RegEnum at the
        /// top of this file.</param>
        /// <param name="Name">Name for this register instance</param>
        /// <param name="Scale">Scale factor to be used when calculating register value</param>
        /// <param name="Offset">Offset factor to be added when calculating register value
        /// according to formula V = Scale*(Value + Offset)</param>
        override public void SetCustomNaming(ClientSecPerms objClientSecPerms, int RegID, string Name,
            double Scale, double Offset )
        {
            // The static RegisterInfo is copied before renaming, so other instances keep the
            // default name. Scale and Offset are narrowed to float and apply from the next
            // formatting call. With the database enabled the values are also stored, and
            // InitRegInfo restores them when the device is next constructed. RegID is used as
            // given, without a range check.
            RegisterInfo RINew = new RegisterInfo(RegInfos[RegID]);
            RINew.Name = Name;
            Regs[RegID].Info = RINew;
            Regs[RegID].Scale = (float)Scale;
            Regs[RegID].Offset = (float)Offset;
            if (UseAEM_DB)
            {
                Registers R = new Registers();
                R.SetCustomRegister(objClientSecPerms, DevID, RegID, Name, (float)Scale, (float)Offset);
            }
        }
        #endregion RegisterOperation
        #region DeviceOperation
        /// <summary>
        /// Check that the device confguration did not change, to determine if we have to
        /// refresh the configuration registers.
        /// </summary>
        private void CheckForConfigChange()
        {
            // Runs at most once every 5000 ms of TickCount, and on every call while
            // LastConfigCheck is still 0. It hooks ConfigChangeCB onto the parameter change
            // counter register and requests that register. The comparison then happens when
            // Receive delivers the value and runs its callbacks.
            if (LastConfigCheck == 0 || Environment.TickCount - LastConfigCheck > 5000)
            {
                Regs[(int)RegEnum.ParmChCounter_PAC3200M].CallBack +=
                    new DDICallback(ConfigChangeCB);
                Regs[(int)RegEnum.ParmChCounter_PAC3200M].GetRequest = true;
            }
        }
        private void ConfigChangeCB(Object RegClass, EventArgs ea)
        {
            // The counter is read through the register's dValue. The first check, or any change
            // from the last value, flags every identification, configuration and network register
            // for reading. For example, readings of 17 then 17 request nothing, while 17 then 18
            // trigger a full refresh.
            UInt64 ParmChCounter = (UInt64)Regs[(int)RegEnum.ParmChCounter_PAC3200M].dValue();
            if (LastConfigCheck == 0 || ParmChCounter != LastParmChCounter)
            {
                LastParmChCounter = ParmChCounter;
                Regs[(int)RegEnum.IM0DataPMDDevice_PAC3200M].GetRequest = true;
                Regs[(int)RegEnum.IM1To4DataPMDDevice_PAC3200M].GetRequest = true;
                // The slot-1 identification block is requested only when the slot-1 communication
                // bit has a value and that value is 1; otherwise it stays unrequested.
                if (Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].ValueSet &&
                    Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].dValue() == 1)
                {
                    Regs[(int)RegEnum.IM0DataModSlot1_PAC3200M].GetRequest = true;
                }
                Regs[(int)RegEnum.ConnectionType_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.PTTransformer_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.PTPri_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.PTSec_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.CTTransformer_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.CTPri_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.CTSec_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Pol_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.FreqSetting_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.ZeroSuppression_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DemandPeriod_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.SyncViaBus_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DigitalInAction_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.InTransVsPulse_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.InTypeIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.InPulseRatio_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DigitalOutGroup_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DigitalOutAction_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.OutLimValIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.OutTransVsPulse_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.OutTypeIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.OutPulseRatio_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.OutPulseLength_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Lang_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.LangPackVersion_PAC3200M].GetRequest = true;
                Regs[(int)RegEnum.PhaseID_PAC3200M].GetRequest = true;
                Regs[(int)RegEnum.CounterSrc_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DispRefresh_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DispContrast_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DispIllumNormal_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DispIllumDim_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.DispIllumDimTime_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0On_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0Hys_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0PUDelay_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0OpIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0DListIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0Value_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit0Type_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1On_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1Hys_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1PUDelay_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1OpIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1DListIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1Value_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit1Type_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2On_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2Hys_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2PUDelay_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2OpIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2DListIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2Value_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit2Type_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3On_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3Hys_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3PUDelay_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3OpIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3DListIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3Value_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit3Type_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4On_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4Hys_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4PUDelay_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4OpIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4DListIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4Value_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit4Type_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5On_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5Hys_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5PUDelay_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5OpIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5DListIndex_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5Value_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Limit5Type_PAC3200M].GetRequest = true;
                if (Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].ValueSet &&
                    Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].dValue() == 1)
                {
                    // The slot-1 parameter blocks follow the same rule as the slot-1
                    // identification block above.
                    Regs[(int)RegEnum.Slot1Parms1_PAC3200M].GetRequest = true;
                    Regs[(int)RegEnum.Slot1Parms2_PAC3200M].GetRequest = true;
                }
                Regs[(int)RegEnum.MACAddr_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.PACInfo_PAC3200M].GetRequest = true;
                Regs[(int)RegEnum.IPAddr_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Subnet_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Gateway_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Protocol_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.PasswordOn_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.ManuDate_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.CalDate_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.IM1To4DataPMDDevice_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.CalSettings_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.ProtocolPassMod_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.ModSEA_Addr_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.Baud_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.ParityEtc_PAC3200M].GetRequest = true;
				Regs[(int)RegEnum.RespTime_PAC3200M].GetRequest = true;
            }
            // The timestamp only moves once the slot-1 communication bit has a value. Until then
            // LastConfigCheck stays 0, so every Poll re-requests the counter and every callback
            // repeats the full refresh.
            if (Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].ValueSet)
            {
                LastConfigCheck = Environment.TickCount;
            }
        }//end ConfigChangeCB()

        /// <summary>
        /// Used to cancel any pending get requests.
        /// </summary>
        /// <param name="Re">Register number</param>
        private void CancelRequests(int Re)
        {
            // Ends a read that cannot be answered. Both flags are cleared and Value gets a
            // placeholder: "n/a" in the first three bytes for string type 6, otherwise 0 in byte
            // 0. ValueSet is then raised and the callbacks run, so listeners on the register get a
            // final result.
            Regs[Re].GetRequest = false;
            Regs[Re].SetRequest = false;
            if (Regs[Re].Info.Type == 6)
            {
                Regs[Re].Value[0] = (byte)'n';
                Regs[Re].Value[1] = (byte)'/';
                Regs[Re].Value[2] = (byte)'a';
            }
            else
            {
                Regs[Re].Value[0] = 0;
            }
            Regs[Re].ValueSet = true;
            Regs[Re].DoCallBacks();
        }//end CancelRequests

        /// <summary>
        /// The main Poll function.  Call this to trigger the DDI to send out any
        /// necessary communications in order to get register updates from the remote
        /// device.  Also used to trigger it to transmit messages to the device if
        /// you have called Setd() to change registers.
        /// </summary>
        override public void Poll()
        {
            // A cycle runs in fixed order: configuration check, single-register writes,
            // multi-register writes, discrete input reads, holding reads, input reads,
            // function-104 reads, then device identification reads. Each block stage marks 0-based
            // Modbus addresses in B and tracks the lowest and highest in TUL and TUH. It then
            // scans that range and cuts it into requests. Every loop stops at NumRegs - 2, so Comm
            // and CommF are never sent.
            LogWriteEntry(DDI.LogLevel.DEBUG, "PAC3200M::Poll ()", EventLogEntryType.Information);
            CheckForConfigChange();
            try
            {
                ModbusPacket P;

                P = GetNewPkt(Name, true, (byte)Address);
                // B holds one flag per possible address, 0 to 65535. TUL starts above and TUH
                // below every address, so a stage that marks nothing skips its scan.
                bool[] B = new Boolean[65536];
                int TUL = 65536;
                int TUH = -1, RegNum;
                int i;
		        // walk through the regs until one has the set flag set, and do the appropriate write function
                for (i = 0; i < (NumRegs-2); i++)
                {
                    // One packet goes out per register with a pending single write. Four commands
                    // are cleared as soon as they are queued. Every other one keeps SetRequest and
                    // is sent again on each Poll until Receive sees the device echo that address.
                    if (Regs[i].SetRequest && MBRegInfos[i].WriteFn == FN_WRITE_SINGLE_REG)
                    {
                        if (i == (int)RegEnum.DeviceResetFactoryDefaults_PAC3200M || i == (int)RegEnum.DeviceresetNotIP_PAC3200M ||
                            i == (int)RegEnum.ActivateChangedIP_PAC3200M ||
                            i == (int)RegEnum.StartSoftwareUpdate_PAC3200M)
                            Regs[i].SetRequest = false; // do not re-transmit these additional.
                        // The wire address is RegNum - 1, split high byte then low: RegNum 60003
                        // gives 60002, bytes 0xEA 0x62. The value word follows from OutValue[0]
                        // and [1] as Setd stored it.
                        P.Data[0] = (byte)((MBRegInfos[i].RegNum - 1) / 256);
                        P.Data[1] = (byte)((MBRegInfos[i].RegNum - 1) % 256);
                        P.Data[2] = Regs[i].OutValue[0];
                        P.Data[3] = Regs[i].OutValue[1];
                        P.MsgT = FN_WRITE_SINGLE_REG;
                        // Post-increment: the packet carries the current number, and the counter
                        // moves on for the next packet.
                        P.SeqNum = SeqNum++;
                        S.SendPacket(P, LCB, this, P, TypeName);
                        // A new packet is needed because the one just sent is handed back to
                        // Receive as P2.
                        P = GetNewPkt(Name, true, (byte)Address);
                    }
                }
		        // walk through the registers until one has the set flag set, and do the appropriate write
		        // function.
		        B = new Boolean[65536];
                TUL = 65536;
                TUH = -1;
                for (i = 0; i < (NumRegs-2); i++)
                {
                    // Multi-register writes clear SetRequest when queued, not on acknowledgement,
                    // so a write the device rejects is not repeated; Receive records the outcome
                    // in WriteStatus. Each register marks RegNum - 1 through RegNum - 1 + Type, so
                    // PasswordTest at 65295 with Type 1 marks 65294 and 65295.
                    if (Regs[i].SetRequest && MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS)
                    {
                        Regs[i].SetRequest = false;
                        for (int j = 0; j <= MBRegInfos[i].Type; j++)
                        {
						    RegNum = MBRegInfos[i].RegNum + j - 1;
						    if (RegNum < 65536)
						    {
							    B[RegNum] = true;
							    LogWriteEntry(DDI.LogLevel.DEBUG, "Write register: " + Regs[i].Info.Name,EventLogEntryType.Information);
							    if (RegNum < TUL)
							    {
								    TUL = RegNum;
							    }
							    if (RegNum > TUH)
							    {
								    TUH = RegNum;
							    }
						    }
					    }
				    }
			    }
			    // The current packet becomes a multi-register write; every later packet in this
			    // stage is given the same code when it is created.
			    P.MsgT = FN_WRITE_MULT_REGS;
			    int Start = -1;
			    int End = -1;
			    int x;
			    // The scan cuts the marked write addresses into blocks. A block closes when the
			    // next marked address is not adjacent, or when it already runs from below 61101 to
			    // 61101 or above. It also closes when it runs from below 65294 to 65293 or above,
			    // or spans more than 120 past its start. The boundary checks look at the block
			    // already gathered, so the block that first reaches a boundary is sent whole and
			    // the next marked address starts a new one. At most 122 words fit, which is 244
			    // data bytes, so Data[4] and Len stay within a byte.
			    for (x = TUL; x <= TUH; x++)
			    {
				    if (B[x])
				    {
					    if (Start == -1)
					    {
						    Start = x;
					    }
                        else if (End != -1 && (x - End) > 1 ||
                        (Start < 61101 && End >= 61101) ||
                            (Start < 65294 && End >= 65293) ||
                            (End - Start) > 120)
                        // Order of writes is wrong if there is a gap in the flash file registers to write.
                        // As soon as End becomes greater than 61101 or 65293, dump the packet and start a new packet for the rest.
					    {
						    // Header: start address, word count and byte count, then Len = 7 +
						    // bytes. PasswordTest alone gives start 65294, count 2, 4 bytes and
						    // Len 11.
						    P.Data[0] = (byte)(Start / 256);
						    P.Data[1] = (byte)(Start % 256);
						    P.Data[2] = (byte)((End - Start + 1) / 256);
						    P.Data[3] = (byte)((End - Start + 1) % 256);
						    P.Data[4] = (byte)((End - Start + 1) * 2);
						    P.Len = (byte)(7 + P.Data[4]);
						    int v = 5;
                            int z;
						    // For each address z, the inner loop finds an entry with write
						    // function 16 whose range RegNum..RegNum+Type covers z + 1, and copies
						    // word z + 1 - RegNum of its OutValue. For z = 65295, PasswordTest
						    // supplies word 1, OutValue[2] and [3]. This match does not look at
						    // SetRequest, which was cleared when the address was marked.
						    for (z = Start; z <= End; z++)
						    {
                                for (i = 0; i < (NumRegs - 2); i++)
                                {
							        if (MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS &&
								        MBRegInfos[i].RegNum <= z + 1 &&
								        MBRegInfos[i].RegNum + MBRegInfos[i].Type >= z + 1)
							        {
								        P.Data[v] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2];
								        P.Data[v + 1] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2 + 1];
								        LogWriteEntry(DDI.LogLevel.DETAILED,"Write register: " + Regs[i].Info.Name 
                                            + " Value: 0x" + P.Data[v + 1].ToString("X2") + P.Data[v].ToString("X2"), EventLogEntryType.Information);
                                        // For the five 20-byte string entries, v is not advanced
                                        // and the search continues from the index after
                                        // Manufacturer. The word is then taken from the next
                                        // covering entry with write function 16, which writes to
                                        // the same v and advances it.
                                        if (i == (int)RegEnum.SerialNum_PAC3200M ||
                                            i == (int)RegEnum.DeviceName_PAC3200M ||
                                            i == (int)RegEnum.DevMLFB_PAC3200M ||
                                            i == (int)RegEnum.RemoteMLFB_PAC3200M ||
                                            i == (int)RegEnum.Slot1_MLFB_PAC3200M)
                                        {
                                            i = (int)RegEnum.Manufacturer_PAC3200M;  // jump to next to skip the other similarly managed blocks
                                        }
                                        else
                                        {
                                            v += 2;
                                            // Any other entry advances v past the word and ends
                                            // the inner loop, so the first covering entry supplies
                                            // the bytes.
                                            i = NumRegs; // to get to next z
                                        }
                                    }
								}
						    }
						    // After sending, a fresh write packet is reset to an empty payload,
						    // and the address that triggered the split starts the next block.
						    P.SeqNum = SeqNum++;
						    S.SendPacket(P, LCB, this, P, TypeName);
						    P = GetNewPkt (Name, true, (byte)Address);
						    P.MsgT = FN_WRITE_MULT_REGS;
						    P.Data[4] = 0;
						    P.Len = 6;
						    Start = x;
					    }
					    End = x;
				    }
			    }
			    // The block still open when the scan ends is sent with the same header and filling
			    // rules.
			    if (Start != -1)
			    {
				    if (End == -1)
				    {
					    End = Start;
				    }
				    P.Data[0] = (byte)(Start / 256);
				    P.Data[1] = (byte)(Start % 256);
				    P.Data[2] = (byte)((End - Start + 1) / 256);
				    P.Data[3] = (byte)((End - Start + 1) % 256);
				    P.Data[4] = (byte)((End - Start + 1) * 2);
				    P.Len = (byte)(7 + P.Data[4]);
				    int v = 5;
                    int z;
				    for (z = Start; z <= End; z++)
				    {
                        for (i = 0; i < (NumRegs-2); i++)
                        {
	
						    if (MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS &&
							    MBRegInfos[i].RegNum <= z + 1 &&
							    MBRegInfos[i].RegNum + MBRegInfos[i].Type >= z + 1)
						    {
							    P.Data[v] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2];
							    P.Data[v + 1] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2 + 1];
							    LogWriteEntry(DDI.LogLevel.DETAILED, "Write register: " + Regs[i].Info.Name + " Value: 0x" + P.Data[v + 1].ToString("X2") + P.Data[v].ToString("X2"),EventLogEntryType.Information);
                                if (i == (int)RegEnum.SerialNum_PAC3200M ||
                                    i == (int)RegEnum.DeviceName_PAC3200M ||
                                    i == (int)RegEnum.DevMLFB_PAC3200M ||
                                    i == (int)RegEnum.RemoteMLFB_PAC3200M ||
                                    i == (int)RegEnum.Slot1_MLFB_PAC3200M)
                                {
                                    i = (int)RegEnum.Manufacturer_PAC3200M;  // jump to next to skip the other similarly managed blocks
                                }
                                else
                                {
                                    v += 2;
                                    i = NumRegs; // to get to next z
                                }
                            }
						}
				    }
				    P.SeqNum = SeqNum++;
				    S.SendPacket(P, LCB, this, P, TypeName);
				    P = GetNewPkt(Name, true, (byte)Address);
			    }
                // Reads start here with fresh lowest and highest bounds.
                TUL = 65536;
                TUH = -1;
                RegNum = 0;
                RegNum = 0;
           
		        // walk through registers, setting the bits in a boolean array for those that are flagged as
                // to read as discrete inputs.
                for (i = 0; i < (NumRegs-2); i++)
                {
                    // Each discrete input marks one bit, at its 1-based number minus one.
                    if (Regs[i].GetRequest && MBRegInfos[i].ReadFn == FN_READ_DISCRETE_INPUTS)
                    {
                        RegNum = MBRegInfos[i].RegNum - 1;
                        if (RegNum < 65536)
                        {
                            B[RegNum] = true;
                            LogWriteEntry(DDI.LogLevel.DEBUG, "Read Discrete Input register: " + Regs[i].Info.Name, EventLogEntryType.Information);
                            if (RegNum < TUL)
                            {
                                TUL = RegNum;
                            }
                            if (RegNum > TUH)
                            {
                                TUH = RegNum;
                            }
                        }
                    }
                }
		        // walk through our boolean array that we previously built, looking for contiguous ranges of bits
		        // shortly after, when any single modbus command would not exceed some preset length.
		        // when we find a big block, send out the packet to read it.
                Start = -1;
                End = -1;
                // Bit addresses merge across gaps of up to MaxReadGap * 8 = 32, and a request
                // closes once it spans 1000 bits. With every discrete input flagged, the groups
                // 0..5, 50, 100..131, 200 and 300 each become a separate request, five in all,
                // because each gap exceeds 32. Bits inside a bridged gap are read but match no
                // register.
                for (x = TUL; x <= TUH; x++)
                {
                    if (B[x])
                    {
                        if (Start == -1)
                        {
                            Start = x;
                        }
                        else if (End != -1 && (x - End) > (MaxReadGap * 8)
                            || (End-Start) >= 1000)
                        {
                            // A read request carries only the start and count; Len stays at the 6
                            // set by GetNewPkt.
                            P.Data[0] = (byte)(Start / 256);
                            P.Data[1] = (byte)(Start % 256);
                            P.Data[2] = (byte)((End - Start + 1) / 256);
                            P.Data[3] = (byte)((End - Start + 1) % 256);
                            P.MsgT = FN_READ_DISCRETE_INPUTS;
                            P.SeqNum = SeqNum++;
                            S.SendPacket(P, LCB, this, P, TypeName);
                            P = GetNewPkt(Name, true, (byte)Address);
                            Start = x;
                        }
                        End = x;
                    }
                }
                if (Start != -1)
                {
                    if (End == -1)
                        End = Start;
                    P.Data[0] = (byte)(Start / 256);
                    P.Data[1] = (byte)(Start % 256);
                    P.Data[2] = (byte)((End - Start + 1) / 256);
                    P.Data[3] = (byte)((End - Start + 1) % 256);
                    P.MsgT = FN_READ_DISCRETE_INPUTS;
                    P.SeqNum = SeqNum++;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P = GetNewPkt(Name, true, (byte)Address);
                }
		        // now do the holding registers
		        B = new Boolean[65536];
                TUL = 65536;
                TUH = -1;
                RegNum = 0;
                // Holding reads use function 3. The table InitMBRegInfo builds has no entry with
                // read function 3 or 4, so this stage and the next find nothing to send while the
                // table stands as it is.
                for (i = 0; i < (NumRegs-2); i++)
                {
                     if (Regs[i].GetRequest && (MBRegInfos[i].ReadFn == FN_READ_HOLDING_REGS))
			        {
				        for (int j = 0; j <= MBRegInfos[i].Type; j++)
				        {
					        RegNum = MBRegInfos[i].RegNum + j -1;
					        if (RegNum < 65536)
					        {
						        B[RegNum] = true;
						        LogWriteEntry(DDI.LogLevel.DEBUG, "Read register: " + Regs[i].Info.Name,EventLogEntryType.Information);
						        if (RegNum < TUL) 
						        {
							        TUL = RegNum;
						        }
						        if (RegNum > TUH)
						        {
							        TUH = RegNum;
						        }
					        }
				        }
			        }
		        }
                Start = -1;
                End = -1;
                // Word reads merge across gaps of up to MaxReadGap words and close once the block
                // spans 121 or more. They also close a block that already runs from below 64116 to
                // 64116 or above. Since a merged address can sit up to four words past the current
                // end, one request spans at most 125 words.
                for (x = TUL; x <= TUH; x++)
                {
                    if (B[x])
                    {
                        if (Start == -1)
                            Start = x;
                        else if (End != -1 && (x - End) > MaxReadGap
                            || (Start < 64116 && End >= 64116) ||
                            (End - Start) >= 121)
                        {
                            P.Data[0] = (byte)(Start / 256);
                            P.Data[1] = (byte)(Start % 256);
                            P.Data[2] = (byte)((End - Start + 1) / 256);
                            P.Data[3] = (byte)((End - Start + 1) % 256);
                            P.MsgT = FN_READ_HOLDING_REGS;
                            P.SeqNum = SeqNum++;
                            S.SendPacket(P, LCB, this, P, TypeName);
                            P = GetNewPkt(Name, true, (byte)Address);
                            Start = x;
                        }
                        End = x;
                    }
                }
                if (Start != -1)
                {
                    if (End == -1)
                        End = Start; 
                    P.Data[0] = (byte)(Start / 256);
                    P.Data[1] = (byte)(Start % 256);
                    P.Data[2] = (byte)((End - Start + 1) / 256);
                    P.Data[3] = (byte)((End - Start + 1) % 256);
                    P.MsgT = FN_READ_HOLDING_REGS;
                    P.SeqNum = SeqNum++;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P = GetNewPkt(Name, true, (byte)Address);
                }

		        // now do the input registers
		        B = new Boolean[65536];
                TUL = 65536;
                TUH = -1;
                RegNum = 0;
                for (i = 0; i < (NumRegs-2); i++)
                {
                    if (Regs[i].GetRequest && (MBRegInfos[i].ReadFn == FN_READ_INPUT_REGS))
                    {
                        for (int j = 0; j <= MBRegInfos[i].Type; j++)
                        {
                            RegNum =  MBRegInfos[i].RegNum + j -1;
                            if (RegNum < 65536)
                            {
                                B[RegNum] = true;
                                LogWriteEntry(DDI.LogLevel.DEBUG, "Read register: " + Regs[i].Info.Name,EventLogEntryType.Information);
                                if (RegNum < TUL)
                                {
                                    TUL = RegNum;
                                 }
                                if (RegNum > TUH)
                                {
                                    TUH = RegNum;
                                }
                            }
                        }
                    }
                }
                Start = -1;
                End = -1;
                // Same merging as the holding reads, with 61101 as the boundary.
                for (x = TUL; x <= TUH; x++)
                {
                    if (B[x])
                    {
                        if (Start == -1)
                            Start = x;
                        else if (End != -1 && (x - End) > MaxReadGap
                            || (Start < 61101 && End >= 61101) ||
                            (End - Start) >= 121)
                        {
                            P.Data[0] = (byte)(Start / 256);
                            P.Data[1] = (byte)(Start % 256);
                            P.Data[2] = (byte)((End - Start + 1) / 256);
                            P.Data[3] = (byte)((End - Start + 1) % 256);
                            P.MsgT = FN_READ_INPUT_REGS;
                            P.SeqNum = SeqNum++;
                            S.SendPacket(P, LCB, this, P, TypeName);
                            P = GetNewPkt(Name, true, (byte)Address);
                            Start = x;
                        }
                        End = x;
                    }
                }
                if (Start != -1)
                {
                    if (End == -1)
                        End = Start;
                    P.Data[0] = (byte)(Start / 256);
                    P.Data[1] = (byte)(Start % 256);
                    P.Data[2] = (byte)((End - Start + 1) / 256);
                    P.Data[3] = (byte)((End - Start + 1) % 256);
                    P.MsgT = FN_READ_INPUT_REGS;
                    P.SeqNum = SeqNum++;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P = GetNewPkt(Name, true, (byte)Address);
                }

                // now do read/write holding registers.
                B = new Boolean[65536];
                TUL = 65536;
                TUH = -1;
                RegNum = 0;
                // Function-104 reads cover the live values, configuration and data blocks. For
                // example, the six voltages and three currents flagged by AEMSetup mark addresses
                // 1 to 18 with no gap, which produces one request for 18 words starting at 1.
                for (i = 0; i < (NumRegs-2); i++)
                {
                    if (Regs[i].GetRequest && (MBRegInfos[i].ReadFn == FN_READWRITE_MULT))
                    {
                        for (int j = 0; j <= MBRegInfos[i].Type; j++)
                        {
                            RegNum = MBRegInfos[i].RegNum + j - 1;
                            if (RegNum < 65536)
                            {
                                B[RegNum] = true;
                                LogWriteEntry(DDI.LogLevel.DEBUG, "Read register: " +
                                   Regs[i].Info.Name, EventLogEntryType.Information);
                                if (RegNum < TUL)
                                {
                                    TUL = RegNum;
                                }
                                if (RegNum > TUH)
                                {
                                    TUH = RegNum;
                                }
                            }
                        }
                    }
                }
                Start = -1;
                End = -1;
                // A block closes on a gap of more than MaxReadGap words, on crossing 64116 or
                // 61101 as above, or at a span of 119 or more, which gives at most 123 words per
                // request.
                for (x = TUL; x <= TUH; x++)
                {
                    if (B[x])
                    {
                        if (Start == -1)
                            Start = x;
                        else if (End != -1 && (x - End) > MaxReadGap
                            || (Start < 64116 && End >= 64116) ||
                            (Start < 61101 && End >= 61101) ||
                            (End - Start) >= 119)
                        {
                            P.Data[0] = (byte)(Start / 256);
                            P.Data[1] = (byte)(Start % 256);
                            P.Data[2] = (byte)((End - Start + 1) / 256);
                            P.Data[3] = (byte)((End - Start + 1) % 256);
                            P.MsgT = FN_READWRITE_MULT;
                            P.SeqNum = SeqNum++;
                            S.SendPacket(P, LCB, this, P, TypeName);
                            P = GetNewPkt(Name, true, (byte)Address);
                            Start = x;
                        }
                        End = x;
                    }
                }
                if (Start != -1)
                {
                    if (End == -1)
                        End = Start;
                    P.Data[0] = (byte)(Start / 256);
                    P.Data[1] = (byte)(Start % 256);
                    P.Data[2] = (byte)((End - Start + 1) / 256);
                    P.Data[3] = (byte)((End - Start + 1) % 256);
                    P.MsgT = FN_READWRITE_MULT;
                    P.SeqNum = SeqNum++;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P = GetNewPkt(Name, true, (byte)Address);
                }

                // now do the device identification reads.
                for (i = 0; i < (NumRegs - 2); i++)
                {
                    // One request goes out per flagged identification object. Following the Modbus
                    // device identification format, Data[0] = 14 selects that MEI type and Data[1]
                    // = 1 asks for the basic category. Data[2] is the object ID taken from RegNum,
                    // and Len is 5.
                    if (Regs[i].GetRequest && (MBRegInfos[i].ReadFn == FN_READ_DEVID))
                    {
                        P.MsgT = FN_READ_DEVID;
                        P.Data[0] = 14;
                        P.Data[1] = 1;
                        P.Data[2] = (byte)MBRegInfos[i].RegNum;   // object ID - to match with reg number after receipt
                        P.Len = 5;
                        P.SeqNum = SeqNum++;
                        S.SendPacket(P, LCB, this, P, TypeName);
                        P = GetNewPkt(Name, true, (byte)Address);
                    }
                }
                // mark as considered a success once we have at least sent one set of GetRequests
                // even if communications fail, because this generally means workstation problems
                // rather than communications problems.
                if (Regs[(int)RegEnum.Slot1_Status_PAC3200M].GetRequest && Regs[(int)RegEnum.Slot1_Status_PAC3200M].ValueSet)
                {
                    Regs[(int)RegEnum.Slot1_Status_PAC3200M].GetRequest = false; // not guaranteed to get the packet at start.
                    Regs[(int)RegEnum.Slot1_Status_PAC3200M].DoCallBacks(); // indicate comms good
                }
            }
            catch (Exception e)
            {
                // An exception ends this cycle, and the stages not reached run on the next Poll.
                // Write flags that were already cleared stay cleared.
                LogWriteEntry(DDI.LogLevel.DEBUG, "Error in DDI3200M.Poll " + e.Message, EventLogEntryType.Error);
            }

        }//end of Poll

        /// <summary>
        /// A special function used by the Access Wizard.  Submit the currently specified language
        /// registers for update, including flash files, etc.  It's a special subset of the
        /// regular poll usually, focused on only flash writes and no gets, so that it can start
        /// an initial language pack update even if the device already thinks it is communicating.
        /// Make sure you have called SetForceLangPkgUpdate on the device within the parent DevMgr
        /// object before starting up this function.
        /// </summary>
        override public void UpdateLanguagePackage()
        {
            // Only the multi-register write stage of Poll runs here, with the same address
            // marking, block splitting and packing rules; no reads or single-register writes are
            // sent. CheckForConfigChange may still flag reads, which wait for the next Poll.
            LogWriteEntry(DDI.LogLevel.DEBUG, "PAC3200M::UpdateLanguagePackage()", EventLogEntryType.Information);
            CheckForConfigChange();
            try
            {
                ModbusPacket P;

                P = GetNewPkt(Name, true, (byte)Address);
                bool[] B = new Boolean[65536];
                int TUL = 65536;
                int TUH = -1, RegNum;
                int i;
                // walk through registers, setting the bits in a boolean array for those that are flagged as
                // set requests
                B = new Boolean[65536];
                TUL = 65536;
                TUH = -1;
                for (i = 0; i < (NumRegs - 2); i++)
                {
                    // Write flags are cleared as the addresses are marked, exactly as in Poll.
                    if (Regs[i].SetRequest && (MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS))
                    {
                        Regs[i].SetRequest = false;
                        for (int j = 0; j <= MBRegInfos[i].Type; j++)
                        {
                            RegNum = MBRegInfos[i].RegNum + j - 1;
                            if (RegNum < 65536)
                            {
                                B[RegNum] = true;
                                LogWriteEntry(DDI.LogLevel.DEBUG, "Write register: " + Regs[i].Info.Name, EventLogEntryType.Information);
                                if (RegNum < TUL)
                                {
                                    TUL = RegNum;
                                }
                                if (RegNum > TUH)
                                {
                                    TUH = RegNum;
                                }
                            }
                        }
                    }
                }
                // walk through our boolean array that we previously built, looking for contiguous ranges of bits
                // shortly after, when any single modbus command would not exceed some preset length.
                // when we find a big block, send out the packet to write it.
                P.MsgT = FN_WRITE_MULT_REGS;
                int Start = -1;
                int End = -1;
                int x;
                // Same split rule as in Poll. A pending LangUpdData write at 61802 with Type 34
                // marks 61801 to 61835 and goes out as one 35-word block. The firmware data at
                // 61502 with Type 121 fills exactly one 122-word block.
                for (x = TUL; x <= TUH; x++)
                {
                    if (B[x])
                    {
                        if (Start == -1)
                        {
                            Start = x;
                        }
                        else if (End != -1 && (x - End) > 1 ||
                            (Start < 61101 && End >= 61101) ||
                            (Start < 65294 && End >= 65293) ||
                            (End - Start) > 120)
                        {
                            P.Data[0] = (byte)(Start / 256);
                            P.Data[1] = (byte)(Start % 256);
                            P.Data[2] = (byte)((End - Start + 1) / 256);
                            P.Data[3] = (byte)((End - Start + 1) % 256);
                            P.Data[4] = (byte)((End - Start + 1) * 2);
                            P.Len = (byte)(7 + P.Data[4]);
                            int v = 5;
                            int z;
                            for (z = Start; z <= End; z++)
                            {
                                for (i = 0; i < (NumRegs-2); i++ )
                                {
                                    if (MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS &&
                                        MBRegInfos[i].RegNum <= z + 1 &&
                                        MBRegInfos[i].RegNum + MBRegInfos[i].Type >= z + 1)
                                    {
                                        // Copies word z + 1 - RegNum of the covering entry's
                                        // OutValue, as in Poll.
                                        P.Data[v] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2];
                                        P.Data[v + 1] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2 + 1];
                                        LogWriteEntry(DDI.LogLevel.DETAILED, "Write register: " + Regs[i].Info.Name + " Value: 0x" + P.Data[v + 1].ToString("X2") + P.Data[v].ToString("X2"), EventLogEntryType.Information);
                                        if (i == (int)RegEnum.SerialNum_PAC3200M ||
                                            i == (int)RegEnum.DeviceName_PAC3200M ||
                                            i == (int)RegEnum.DevMLFB_PAC3200M ||
                                            i == (int)RegEnum.RemoteMLFB_PAC3200M ||
                                            i == (int)RegEnum.Slot1_MLFB_PAC3200M)
                                        {
                                            i = (int)RegEnum.Manufacturer_PAC3200M;  // jump to next to skip the other similarly managed blocks
                                        }
                                        else
                                        {
                                            v += 2;
                                            i = NumRegs; // to get to next z
                                        }
                                    }
                                }
                            }
                            P.SeqNum = SeqNum++;
                            S.SendPacket(P, LCB, this, P, TypeName);
                            P = GetNewPkt(Name, true, (byte)Address);
                            P.MsgT = FN_WRITE_MULT_REGS;
                            P.Data[4] = 0;
                            P.Len = 6;
                            Start = x;
                        }
                        End = x;
                    }
                }
                // Sends the block still open after the scan.
                if (Start != -1)
                {
                    if (End == -1)
                    {
                        End = Start;
                    }
                    P.Data[0] = (byte)(Start / 256);
                    P.Data[1] = (byte)(Start % 256);
                    P.Data[2] = (byte)((End - Start + 1) / 256);
                    P.Data[3] = (byte)((End - Start + 1) % 256);
                    P.Data[4] = (byte)((End - Start + 1) * 2);
                    P.Len = (byte)(7 + P.Data[4]);
                    int v = 5;
                    int z;
                    for (z = Start; z <= End; z++)
                    {
                        for (i = 0; i < (NumRegs-2); i++)
                        {

                            if (MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS &&
                                MBRegInfos[i].RegNum <= z + 1 &&
                                MBRegInfos[i].RegNum + MBRegInfos[i].Type >= z + 1)
                            {
                                P.Data[v] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2];
                                P.Data[v + 1] = Regs[i].OutValue[((z + 1) - MBRegInfos[i].RegNum) * 2 + 1];
                                LogWriteEntry(DDI.LogLevel.DETAILED, "Write register: " + Regs[i].Info.Name + " Value: 0x" + P.Data[v + 1].ToString("X2") + P.Data[v].ToString("X2"), EventLogEntryType.Information);
                                if (i == (int)RegEnum.SerialNum_PAC3200M ||
                                    i == (int)RegEnum.DeviceName_PAC3200M ||
                                    i == (int)RegEnum.DevMLFB_PAC3200M ||
                                    i == (int)RegEnum.RemoteMLFB_PAC3200M ||
                                    i == (int)RegEnum.Slot1_MLFB_PAC3200M)
                                {
                                    i = (int)RegEnum.Manufacturer_PAC3200M;  // jump to next to skip the other similarly managed blocks
                                }
                                else
                                {
                                    v += 2;
                                    i = NumRegs; // to get to next z
                                }
                            }
                        }
                    }
                    P.SeqNum = SeqNum++;
                    S.SendPacket(P, LCB, this, P, TypeName);
                    P = GetNewPkt(Name, true, (byte)Address);
                }
                // mark as considered a success once we have at least sent one set of GetRequests
                // even if communications fail, because this generally means workstation problems
                // rather than communications problems.
                if (Regs[(int)RegEnum.Slot1_Status_PAC3200M].GetRequest && Regs[(int)RegEnum.Slot1_Status_PAC3200M].ValueSet)
                {
                    Regs[(int)RegEnum.Slot1_Status_PAC3200M].GetRequest = false; // not guaranteed to get the packet at start.
                    Regs[(int)RegEnum.Slot1_Status_PAC3200M].DoCallBacks(); // indicate comms good
                }
            }
            catch (Exception e)
            {
                LogWriteEntry(DDI.LogLevel.DEBUG, "Error in DDI3200M.Poll " + e.Message, EventLogEntryType.Error);
            }
        }//end UpdateLanguagePackage()

        /// <summary>
        /// The Low-level protocol module will call this function when a particular response
        /// or an error condition is received for a modbus command issued on this protocol.
        /// </summary>
        /// <param name="Pkt">Pointer to the response packet associated with this command.  However,
        /// byte alignment is not guaranteed to be consistent on 64-bit platforms.  Only
        /// use this if you think you have a 32-bit platform.</param>
        /// <param name="Err">Any error code in the event of some communications error</param>
        /// <param name="P1">Opaque value provided by caller of LLI SendPacket, typically a "this" or 
        /// Port class object.</param>
        /// <param name="P2">Opaque value provided by caller of lLI SendPacket, typically a Packet class
        /// object that just got sent out.</param>
        /// <param name="Frm">A duplicate of Pkt, but aligned on a compiler specifed packed </param>
        override public void Receive(RawPacket Pkt, UInt32 Err, object P1, object P2, byte[] Frm)
        {
            // Handles one answer from the protocol layer. The base class runs first. The answer
            // must then carry the sequence number of the packet it replies to, given as P2. That
            // request packet also supplies the start address and count, because Receive works out
            // which registers a response covers from the request rather than from the response.
            LogWriteEntry(DDI.LogLevel.DETAILED, "DDI3200M: Receive called.  Err = " + Err + " Pkt.Len = " + Pkt.Len,
                    EventLogEntryType.Information);
            base.Receive(Pkt, Err, P1, P2, Frm);
            // When the base handling has set Failed, nothing is decoded, and the slot-1
            // communication bit is requested again so the next Poll probes the device.
            if (Failed == true)
            {
                Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].GetRequest = true;
                return;
            }
            // This local S is the request packet; it hides the protocol field of the same name for
            // the rest of the method.
            ModbusPacket S = (ModbusPacket)(P2);
            // A response whose transaction ID differs from the request's SeqNum is counted as a
            // data error and dropped.
            if (Pkt.TransactionID != S.SeqNum)
            {
                SEAbusStatus ss = P.Status;
                ss.DataErrorCount++;
                P.Status = ss;
                LogWriteEntry(DDI.LogLevel.DEBUG, "DDI3200M: Error - incorrect sequence number.", EventLogEntryType.Error);
                return;
            }
            // Any answer that passed the sequence check counts as valid communication, exception
            // responses included.
            LastValidCommunication = DateTime.Now;
            long BeginReg = 0;
            long EndReg = 0;
		    // an exception or a thing that has multiple regs - calculate
		    // that.
            if ((Pkt.MsgT & FN_ERROR_FLAG) > 0)
            {
                // Exception path: the request's start, made 1-based here, and its count give the
                // range. Every multi-write entry lying wholly inside that range is marked failed,
                // and this runs for an exception to any function. For the two update data blocks,
                // the unsigned word at byte 2 of Value is incremented; a successful write
                // increments the word at byte 0 instead.
                BeginReg = (long)((S.Data[0] * 256) + (int)S.Data[1] + 1);
                EndReg = (long)(BeginReg + (long)((S.Data[2] * 256) + (int)S.Data[3]) - 1);
                int i;
                for (i = 0; i < (NumRegs-2); i++)
                {
					if ((long)MBRegInfos[i].RegNum >= BeginReg && (long)MBRegInfos[i].RegNum + MBRegInfos[i].Type <= EndReg &&
						(MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS))
					{
						Regs[i].SetRequest = false;
						Regs[i].WriteStatus = WriteStatuses.Write_Failure;
						if (i == (int)RegEnum.LangUpdData_PAC3200M ||
							i == (int)RegEnum.Slot1FirmwareUpdData_PAC3200M)
							Regs[i].ValueSetUShort(2, (UInt16)(Regs[i].ushortValue(2) + 1));
					}
				}
                // A rejected multi-register write that started at PasswordTest's address 65295 is
                // reported through that register.
                if (Pkt.MsgT == (FN_WRITE_MULT_REGS | FN_ERROR_FLAG))
                {
                    BeginReg = (long)((S.Data[0] * 256) + (int)S.Data[1] + 1);
                    EndReg = (long)(BeginReg + (long)((S.Data[2] * 256) + (int)S.Data[3]));
                    if (BeginReg == (long)(MBRegInfos[(int)RegEnum.PasswordTest_PAC3200M].RegNum))
                    {
                        // PasswordTest records the rejected function code (16 with the exception
                        // bit) so a listener can tell a rejected password from an accepted one,
                        // which stores plain 16. The callbacks run on the PasswordTest register.
                        Regs[(int)RegEnum.PasswordTest_PAC3200M].Value[0] = (byte)(FN_WRITE_MULT_REGS | FN_ERROR_FLAG);
                        Regs[(int)RegEnum.PasswordTest_PAC3200M].ValueSet = true;
                        Regs[(int)RegEnum.PasswordTest_PAC3200M].DoCallBacks();
                    }
                }
                // For a response whose DevT is 2, pending IM3 and IM4 field reads are finished
                // with placeholders. If a slot-1 IM0 read is pending, slot 1 is reported empty
                // (Value 1). Every slot-1 register, including the update data and control
                // registers, is then cancelled so that nothing keeps waiting on them.
                if (Pkt.DevT == 2)
                {
                    if (Regs[(int)RegEnum.IM3_PMD_DESCRIPTOR_PAC3200M].GetRequest)
                    {
                        CancelRequests((int)RegEnum.IM3_PMD_DESCRIPTOR_PAC3200M);
                    }
                    if (Regs[(int)RegEnum.IM4_PMD_SIGNATURE_PAC3200M].GetRequest)
                    {
                        CancelRequests((int)RegEnum.IM4_PMD_SIGNATURE_PAC3200M);
                    }
                    if (Regs[(int)RegEnum.IM0DataModSlot1_PAC3200M].GetRequest)
                    {
                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].Value[0] = 1;
                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].ValueSet = true;
                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].GetRequest = false;
                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].DoCallBacks(); // indicate comms good
                        CancelRequests((int)RegEnum.Bit0Slot1ParmCh_PAC3200M);
                        CancelRequests((int)RegEnum.Bit1Slot1IMDATACh_PAC3200M);
                        CancelRequests((int)RegEnum.Bit2Slot1FirmwareUpd_PAC3200M);
                        CancelRequests((int)RegEnum.Bit3Slot1FirmwareDBAvail_PAC3200M);
                        CancelRequests((int)RegEnum.Bit4Slot1StartFlash_PAC3200M);
                        CancelRequests((int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M);
                        CancelRequests((int)RegEnum.Slot1_MLFB_PAC3200M);
                        CancelRequests((int)RegEnum.Slot1Parms1_PAC3200M);
                        CancelRequests((int)RegEnum.Slot1Parms2_PAC3200M);
                        CancelRequests((int)RegEnum.Slot1FirmwareUpdData_PAC3200M);
                        CancelRequests((int)RegEnum.LangUpdData_PAC3200M);
                        CancelRequests((int)RegEnum.IM0DataModSlot1_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_MANUFACTURER_ID_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_ORDER_ID_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_SERIAL_NUMBER_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_HARDWARE_REVISION_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_SOFTWARE_REVISION_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_REVISION_COUNTER_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_PROFILE_ID_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_PROFILE_SPECIFIC_TYPE_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_IM_VERSION_PAC3200M);
                        CancelRequests((int)RegEnum.IM0_Slot1_IM_SUPPORTED_PAC3200M);
                        CancelRequests((int)RegEnum.ControlSlot1SoftwareUpdate_PAC3200M);
                    }
                }
                // Byte 1 of the response data is logged as the exception code.
                LogWriteEntry(DDI.LogLevel.DEBUG, "DDI3200M: Receive found Modbus exception code " + Pkt.Data[1].ToString(),
                    EventLogEntryType.Error);
                return;
            }
            switch(Pkt.MsgT)
            {
				case FN_READ_DISCRETE_INPUTS:
					// Discrete inputs: BeginReg and EndReg are the 1-based input numbers the
					// request covered.
					BeginReg = (long)((S.Data[0] * 256) + (int)S.Data[1] + 1);
					EndReg = (long)(BeginReg + (long)((S.Data[2] * 256) + (int)S.Data[3]) - 1);
					byte lValue;
					for (int i = (int)BeginReg; i <= (int)EndReg; i++)
					{
						// Bits are packed eight per byte, least significant first, from data byte
						// 0 onward. For example, the 10th requested input is bit 1 of byte 1.
						int lbit = (int)(i - BeginReg) % 8;
						int ldataB = (int)(i - BeginReg) / 8;
						// Bounds the byte index by Pkt.Len. Once it runs past, the method returns,
						// and the remaining inputs keep GetRequest set for the next Poll.
						if ((3 + ldataB) >= Pkt.Len)
						{
							return;
						}
						for (int j = 0; j < (NumRegs-2); j++)
						{
							// Only an entry with this exact input number and read function 2 takes
							// the bit, so numbers inside a bridged gap match nothing. The first
							// match ends the search.
							if (i == MBRegInfos[j].RegNum && MBRegInfos[j].ReadFn == Pkt.MsgT)
							{
								byte mbyte = (byte)(1 << lbit);
								lValue = (byte)(Pkt.Data[ldataB] & mbyte);
								lValue >>= lbit;
								Regs[j].Value[0] = lValue;
								LogWriteEntry(DDI.LogLevel.DEBUG,"DDI3200M.Receive: Copied Discrete Input bit value " + lValue +
									" out of byte " + Pkt.Data[ldataB] + " using bit mask " +
									mbyte + ", into register " + Regs[j].Info.Name,EventLogEntryType.Information);
								Regs[j].ValueSet = true;
								Regs[j].GetRequest = false;
								Regs[j].DoCallBacks();
								LogWriteEntry(DDI.LogLevel.DETAILED, "DDI3200M.Receive did callbacks for Modbus Reg #" +
									i + " value " + Regs[j].Value[0] + " copied into " +
									Regs[j].Info.Name, EventLogEntryType.Information);
								break;
							}
						}
					}
                    break;
				case FN_READ_HOLDING_REGS:
				case FN_READ_INPUT_REGS:
				case FN_READWRITE_MULT:
					// Word reads: i runs over the 1-based addresses covered, and DataLoc is the
					// byte offset of that address's word in the response data, two bytes per
					// address.
					BeginReg = (long)((S.Data[0] * 256) + (int)S.Data[1] + 1);
					EndReg = (long)(BeginReg + (long)((S.Data[2] * 256) + (int)S.Data[3]) - 1);
					int DataLoc = 0;
					for (int i = (int)BeginReg; i <= (int)EndReg; i++)
					{
						// Stops the whole method when the next word would pass Pkt.Len, so a short
						// answer leaves the later registers unfinished and still requested.
						if (3 + DataLoc + 2 > Pkt.Len)
						{
							return;
						}
						for (int j = 0; j < (NumRegs - 2); j++)
						{
							// Every entry whose range RegNum..RegNum+Type covers i, and whose read
							// function matches, takes the word. One address can therefore fill
							// several registers, which is how the IM field registers share their
							// block. lbyte is the word index within the entry.
							if (i >= MBRegInfos[j].RegNum)
							{
								int lbyte = i - MBRegInfos[j].RegNum;
								if (lbyte <= MBRegInfos[j].Type && (MBRegInfos[j].ReadFn == Pkt.MsgT))
								{
                                    // Slot-1 identification data arriving shows that slot 1 is in
                                    // use, so its status becomes 0 and its callbacks run.
                                    if (j == (int)RegEnum.IM0_Slot1_MANUFACTURER_ID_PAC3200M)
                                    {
                                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].Value[0] = 0;
                                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].ValueSet = true;
                                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].GetRequest = false;
                                        Regs[(int)RegEnum.Slot1_Status_PAC3200M].DoCallBacks(); // indicate comms good
                                    }
									LogWriteEntry(DDI.LogLevel.DETAILED,"DDI3200M.Receive reading register " + i + " into " +
										Regs[j].Info.Name,EventLogEntryType.Information);
									// Multi-word entries store word lbyte at byte lbyte * 2 and
									// complete only when the last word arrives. For example, VPhA
									// at RegNum 2 gets bytes 0 and 1 from address 2 and bytes 2
									// and 3 from address 3, and only then ValueSet is raised and
									// its callbacks run.
									if (MBRegInfos[j].Type != 0)
									{
										// Size is in bytes, so word lbyte needs (lbyte + 1) * 2 of
										// them. A register that is too small logs an error and
										// skips the copy, but still completes at its last word.
										if (RegInfos[j].Size >= (lbyte + 1) * 2)
										{
											Regs[j].Value[lbyte * 2] = Pkt.Data[DataLoc];
											Regs[j].Value[lbyte * 2 + 1] = Pkt.Data[DataLoc + 1];
										}
										else
										{
											LogWriteEntry(DDI.LogLevel.ALWAYS, "DDI3200M.Receive: Register size too small.  Register: " +
												Regs[j].Info.Name, EventLogEntryType.Error);
										}
										if (MBRegInfos[j].Type == lbyte)
										{
											Regs[j].ValueSet = true;
											Regs[j].GetRequest = false;
											Regs[j].DoCallBacks();
										}
									}
									else
									{
										// Single-word entries complete at once.
										Regs[j].Value[lbyte*2 ] = Pkt.Data[DataLoc];
										Regs[j].Value[lbyte*2 +1] = Pkt.Data[DataLoc + 1];
										LogWriteEntry(DDI.LogLevel.DEBUG,"DDI3200M.Receive: Copied " + Regs[j].Value[lbyte * 2] + " and " +
											Regs[j].Value[(lbyte * 2) + 1] + " into register " + Regs[j].Info.Name,
											EventLogEntryType.Information);
										Regs[j].ValueSet = true;
										Regs[j].GetRequest = false;
										Regs[j].DoCallBacks();
										LogWriteEntry(DDI.LogLevel.DETAILED,"DDI3200M.Receive did callbacks for Modbus Reg #" +
											i	+ " value " + Regs[j].Value[0] + (Regs[j].Value[1]*256) + " copied into " +
											Regs[j].Info.Name,EventLogEntryType.Information);
									}
								}
							}
						}
						DataLoc += 2;
					}
					// Every function-104 response also carries four status bytes, found by
					// counting back from Pkt.Len. Len - 4 fills indexes 138 to 145, Len - 5 fills
					// 146 to 153, Len - 6 fills 154 to 161 and Len - 7 fills 162 to 169, bit 0
					// first. A byte of 0x01 at Len - 6 sets the slot-1 communication bit to 1,
					// which ConfigChangeCB then uses to allow slot-1 reads.
					if (Pkt.MsgT == FN_READWRITE_MULT)
					{
						Regs[(int)RegEnum.Bit0Slot1ParmCh_PAC3200M].Value[0] = (byte)(Pkt.Data[Pkt.Len - 4] & 0x01);
						Regs[(int)RegEnum.Bit1Slot1IMDATACh_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x02) >> 1);
						Regs[(int)RegEnum.Bit2Slot1FirmwareUpd_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x04) >> 2);
						Regs[(int)RegEnum.Bit3Slot1FirmwareDBAvail_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x08) >> 3);
						Regs[(int)RegEnum.Bit4Slot1StartFlash_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x10) >> 4);
						Regs[(int)RegEnum.LocalDevDiagBit5_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x20) >> 5);
						Regs[(int)RegEnum.LocalDevDiagBit6_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x40) >> 6);
						Regs[(int)RegEnum.LocalDevDiagBit7_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 4] & 0x80) >> 7);
						Regs[(int)RegEnum.Bit0RelParmCh_PAC3200M].Value[0] = (byte)(Pkt.Data[Pkt.Len - 5] & 0x01);
						Regs[(int)RegEnum.Bit1LimArrayCh_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x02) >> 1);
						Regs[(int)RegEnum.GlobalDevDiagBit2_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x04) >> 2);
						Regs[(int)RegEnum.GlobalDevDiagBit3_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x08) >> 3);
						Regs[(int)RegEnum.GlobalDevDiagBit4_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x10) >> 4);
						Regs[(int)RegEnum.GlobalDevDiagBit5_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x20) >> 5);
						Regs[(int)RegEnum.GlobalDevDiagBit6_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x40) >> 6);
						Regs[(int)RegEnum.GlobalDevDiagBit7_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 5] & 0x80) >> 7);
						Regs[(int)RegEnum.Bit0ModuleSlot1Comm_PAC3200M].Value[0] = (byte)(Pkt.Data[Pkt.Len - 6] & 0x01);
						Regs[(int)RegEnum.LocalDevStatusBit1_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x02) >> 1);
						Regs[(int)RegEnum.LocalDevStatusBit2_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x04) >> 2);
						Regs[(int)RegEnum.LocalDevStatusBit3_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x08) >> 3);
						Regs[(int)RegEnum.LocalDevStatusBit4_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x10) >> 4);
						Regs[(int)RegEnum.LocalDevStatusBit5_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x20) >> 5);
						Regs[(int)RegEnum.LocalDevStatusBit6_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x40) >> 6);
						Regs[(int)RegEnum.LocalDevStatusBit7_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 6] & 0x80) >> 7);
						Regs[(int)RegEnum.Bit0NoSyncPulse_PAC3200M].Value[0] = (byte)(Pkt.Data[Pkt.Len - 7] & 0x01);
						Regs[(int)RegEnum.Bit1LocalMenuActive_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x02) >> 1);
						Regs[(int)RegEnum.GlobalDevStatusBit2_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x04) >> 2);
						Regs[(int)RegEnum.GlobalDevStatusBit3_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x08) >> 3);
						Regs[(int)RegEnum.GlobalDevStatusBit4_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x10) >> 4);
						Regs[(int)RegEnum.GlobalDevStatusBit5_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x20) >> 5);
						Regs[(int)RegEnum.GlobalDevStatusBit6_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x40) >> 6);
						Regs[(int)RegEnum.GlobalDevStatusBit7_PAC3200M].Value[0] = (byte)((Pkt.Data[Pkt.Len - 7] & 0x80) >> 7);
						// All 32 bit registers are then completed, and their callbacks run in
						// index order.
						for (int j = (int)(RegEnum.Bit0Slot1ParmCh_PAC3200M); j <= (int)(RegEnum.GlobalDevStatusBit7_PAC3200M); j++)
						{
							Regs[j].ValueSet = true;
							Regs[j].GetRequest = false;
							Regs[j].DoCallBacks();
						}
					}
                    break;
				case FN_WRITE_SINGLE_REG:
					// Single-register write echo: the entry whose RegNum equals the echoed address
					// is marked successful and its SetRequest cleared. The first match ends the
					// search.
					BeginReg = (long)((S.Data[0] * 256) + (int)S.Data[1] + 1);
					for (int j = 0; j < (NumRegs - 2); j++)
					{
						if ((long)MBRegInfos[j].RegNum == BeginReg && MBRegInfos[j].WriteFn == FN_WRITE_SINGLE_REG)
						{
							Regs[j].SetRequest = false;
							Regs[j].WriteStatus = WriteStatuses.Write_Success;
							break;
						}
					}
                    break;
				case FN_WRITE_MULT_REGS:
					// Acknowledged multi-register write: entries with write function 16 lying
					// wholly inside the range are marked successful. A block from wire address
					// 61801 with 35 words gives BeginReg 61802 and EndReg 61836, which covers
					// LangUpdData (61802 + 34). An entry whose words were split across two packets
					// lies inside neither range, so neither acknowledgement marks it.
					BeginReg = (long)((S.Data[0] * 256) + (int)S.Data[1] + 1);
					EndReg = (long)(BeginReg + (long)((S.Data[2] * 256) + (int)S.Data[3]) - 1);
					for (int i = 0; i < (NumRegs - 2); i++)
					{
						if ((long)MBRegInfos[i].RegNum >= BeginReg && MBRegInfos[i].RegNum + MBRegInfos[i].Type <= EndReg &&
							(MBRegInfos[i].WriteFn == FN_WRITE_MULT_REGS))
						{
							Regs[i].SetRequest = false;
							Regs[i].WriteStatus = WriteStatuses.Write_Success;
							if (i == (int)RegEnum.LangUpdData_PAC3200M ||
								i == (int)RegEnum.Slot1FirmwareUpdData_PAC3200M)
								Regs[i].ValueSetUShort(0, (UInt16)(Regs[i].ushortValue(0) + 1));
						}
					}
					// A write range starting at PasswordTest's address was accepted, so Value[0]
					// becomes plain 16 and the listeners are called.
					if (BeginReg == (long)(MBRegInfos[(int)RegEnum.PasswordTest_PAC3200M].RegNum))
					{
						Regs[(int)RegEnum.PasswordTest_PAC3200M].Value[0] =	FN_WRITE_MULT_REGS;
						Regs[(int)RegEnum.PasswordTest_PAC3200M].ValueSet = true;
						Regs[(int)RegEnum.PasswordTest_PAC3200M].DoCallBacks();
					}
                    break;
				case FN_READ_DEVID:
					//note we have to use data[4], because data[1] is some state
					//flags.  And data[2] is supposed to be the device index in the table,
					//but device doesn't fill the field correctly.  So use the length 
					//field to match up with Length.  We should have two records read at a time,
					//except for the last one.
					BeginReg = (long)(S.Data[2]);

					// The object ID sent in the request is matched against RegNum of the
					// identification entries.
					for (int j = 0; j < (NumRegs - 2); j++)
					{
						if (MBRegInfos[j].ReadFn == FN_READ_DEVID &&
							BeginReg == (long)(MBRegInfos[j].RegNum))
						{
							// Pkt.Data[6] is taken as the object length, and the bytes from
							// Pkt.Data[7] onward are copied. The rest of Value is zeroed, so a
							// 5-byte object fills Value[0..4] with zeros after it.
							int datalen = Pkt.Data[6];
							for (int y = 0; y < Regs[j].Value.Length; y++)
							{
								if (y < datalen)
								{
									Regs[j].Value[y] = Pkt.Data[7 + y];
								}
								else
								{
									Regs[j].Value[y] = 0;
								}
							}
							Regs[j].ValueSet = true;
							Regs[j].GetRequest = false;
							Regs[j].DoCallBacks();
							LogWriteEntry(DDI.LogLevel.DETAILED, "DDI3200M.Receive did callbacks for Modbus Reg #" + j.ToString() +
								" (" + Regs[j].Info.Name + ")", EventLogEntryType.Information);
						}
					}
					break;
            }

        }//end Receive

        /// <summary>
        /// This function is registered to run after the PMC_Srvc module starts up.  It adds
        /// information for this device to the database so we can tell how to communicate with
        /// it, and what its capabilities are.
        /// </summary>
        /// <returns>Status string in a humanly readable form.</returns>
        static public string DBRegAdd()
        {
            // Registers this device type in the database. Lookup rows (protocol, connectivities,
            // port tables, connection types, the device type and its connections) are inserted one
            // at a time, each in its own try with an empty catch. Rows that already exist, or fail
            // for any reason, are passed over silently. The register rows for this type are then
            // deleted and written afresh. Only errors in that part, or in opening the connection,
            // come back as the returned message.
            try
            {
                SqlConnection con = GetAEM_DB_Static();
                if (con == null)
                {
                    return "Error opening database";
                }
                int DevType = (int)DeviceTypes.SEA_DEVICE_PAC3200M;
                // RegInfos is static and filled by this call, so the call must come before the
                // register rows are built.
                DDI3200M.InitStaticRegInfo(); // must initialize static stuff first before using RegInfos.
                con.Open();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EProtocols (ID, Label) VALUES (2, 'Modbus');";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (1, 'COM');";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EConnectivities (ID, Label) VALUES (2, 'Ethernet');";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (1, 'SEA_CommPortInfo');";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_EPortTableIDs (ID, Label) VALUES (2, 'SEA_EthernetInfo');";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (3, 2, 1, 1);";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_ConnectionTypes (ConnectionTypeID, ProtocolID, ConnectivityID, PortInfoID) VALUES (4, 2, 2, 2);";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
					try
					{
						cmd.CommandText = "INSERT INTO SEA_DeviceTypes (DevTypeID, Name, Capabilities) VALUES (408, 'PAC3200 (Modbus)', 1423137482249080000);";
                        cmd.ExecuteNonQuery();
					}
					catch
					{
					}

					try
                    {
                        cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES ("	+
                            DevType + ", 3);";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    try
                    {
                        cmd.CommandText = "INSERT INTO SEA_DevConnections (DeviceTypeID, ConnectionTypeID) VALUES ("	+
                            DevType + ", 4);";
                        cmd.ExecuteNonQuery();

                    }
                    catch
                    {
                    }
                    // Deleting first makes the method repeatable: every run leaves one row per
                    // register index. The rows are written one statement at a time, so an error
                    // part way leaves only the rows inserted so far, and DBRegCheck reports where
                    // they end.
                    cmd.CommandText = "DELETE FROM SEA_DTRegisters WHERE DevTypeID = " + DevType;
                    cmd.ExecuteNonQuery();
                    for (int R = 0; R < (int)RegEnum.NumRegs;R++)
                    {
                        String S = "INSERT INTO SEA_DTRegisters (DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID)";
                        // Numeric fields are built into the command text, while names go in as
                        // parameters. CategoryID comes from DevMgr.RegCat2AEMCat, DataTypeID is
                        // always 8 and RegTypeID is the static entry's RegType; these are the
                        // values DBRegCheck compares.
                        S += " VALUES (" + DevType + ", " + R + ", @Name, " +
                            DevMgr.RegCat2AEMCat((int)(DDI3200M.RegInfos[R].Category)) +
                            ", @DDEName, 8, "+(int)RegInfos[R].RegType+");";
                        cmd.CommandText = S;
                        // Parameters are cleared each time because the same command object is
                        // reused for every row.
                        cmd.Parameters.Clear();
                        // A null name or DDE name is stored as an empty string.
                        cmd.Parameters.AddWithValue("@Name", DDI3200M.RegInfos[R].Name ?? String.Empty);
                        cmd.Parameters.AddWithValue("@DDEName", RegInfos[R].DDEName ?? String.Empty);
                        cmd.ExecuteNonQuery();
                    }
                    con.Close();
                    // The success text is the register count, "344 registers OK".
                    return ((int)RegEnum.NumRegs).ToString()+" registers OK";
                }
                catch (Exception e)
                {
                    con.Close();
                    return e.Message;
                }
            }
            catch(Exception e)
            {
                return e.Message;
            }
        }//end DBRegAdd

        /// <summary>
        /// After calling DBRegAdd, this function checks to see if the database values were properly
        /// recorded.
        /// </summary>
        /// <returns>String description of results of checks</returns>
        static public string DBRegCheck()
        {
            // Checks the rows written by DBRegAdd. It reads this device type's rows ordered by
            // RegisterID and compares them one by one with RegInfos, returning at the first
            // mismatch or missing row with its index. Rows beyond index 343 are not examined.
            try
            {
                SqlConnection con = GetAEM_DB_Static();
                if (con == null)
                {
                    return "Error opening database";
                }
                int DevType = (int)DeviceTypes.SEA_DEVICE_PAC3200M;
                DDI3200M.InitStaticRegInfo(); // make sure static stuff is initialized before using RegInfos.
                con.Open();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = con;
                    cmd.CommandText = "SELECT DevTypeID, RegisterID, Name, CategoryID, DDEName, DataTypeID, RegTypeID FROM SEA_DTRegisters WHERE DevTypeID = "
                        + DevType + " ORDER BY RegisterID";
                    SqlDataReader rdr = cmd.ExecuteReader();
                    string Mismatch;
                    for (int R = 0; R < (int)RegEnum.NumRegs; R++)
                    {
                        if (rdr.Read())
                        {
                            Mismatch = "Register mismatch at RegID = " + R;
                            int DBDevType = rdr.GetInt32(0);
                            int DBRegID = rdr.GetInt32(1);
                            string DBName = rdr.GetString(2);
                            int DBCategory = rdr.GetInt32(3);
                            string DBDDEName = rdr.GetString(4);
                            int DBDataType = rdr.GetInt32(5);
                            int DBType = rdr.GetInt32(6);
                            // Each row must match the device type, index, RegType, name, mapped
                            // category, DDE name and the fixed data type 8 that DBRegAdd writes. A
                            // null column makes GetString or GetInt32 throw, and the method then
                            // returns the exception message instead.
                            if (DBDevType == DevType && DBRegID == R && DBType == (int)(DDI3200M.RegInfos[R].RegType)
                                && DBName == DDI3200M.RegInfos[R].Name &&
                                DBCategory == DevMgr.RegCat2AEMCat((int)(RegInfos[R].Category))
                                && DBDDEName == RegInfos[R].DDEName && DBDataType == 8)
                            {
                                continue;
                            }
                            else
                            {
                                con.Close();
                                return Mismatch;
                            }
                        }
                        else
                        {
                            con.Close();
                            // The table has fewer rows than registers, so the first missing index
                            // is reported.
                            return "Ran out of database registry entries at RegID = " + R;
                        }
                    }
                    con.Close();
                    return ((int)RegEnum.NumRegs).ToString() + " registers OK";
                }
                catch (Exception e)
                {
                    con.Close();
                    return e.Message;
                }
                con.Close();
                return ((int)RegEnum.NumRegs).ToString() + " registers OK";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }//end DBRegCheck
        #endregion DeviceOperation
    }
}
