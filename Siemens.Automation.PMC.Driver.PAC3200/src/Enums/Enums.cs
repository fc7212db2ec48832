using System;
#if _VS2008
using Microsoft.Scripting.Utils;
#endif
using Siemens.Automation.PMC.Base.Datatypes;
#if !_VS2008
using System.Resources;
#else
using System.Resources;
#endif

namespace Siemens.Automation.PMC.Driver.PAC3200.Enums
{
	/// <summary>
	/// Kategorien der Geräte-Parameter
	/// </summary>
	[Serializable]
	public enum PAC3200SParameterCategoryEnum
	{
		/// <summary>
		/// Identifikations-Parameter (wegen Rechten etc.)
		/// </summary>
		CatIdentification,
		/// <summary>
		/// Sprachneinstellungen
		/// </summary>
		CatLanguage,
		/// <summary>
		/// Grundeinstellungen
		/// </summary>
		CatBasicSettings,
		/// <summary>
		/// Leistungsanzeige
		/// </summary>
		CatPowerDemand,
		/// <summary>
		/// Integrierte E/A
		/// </summary>
		CatIntegratedIO,
		/// <summary>
		/// Kommunikation
		/// </summary>
		CatCommunication,
		/// <summary>
		/// Anzeige
		/// </summary>
		CatDisplay,
		/// <summary>
		/// Erweitert
		/// </summary>
		CatAdvanced,
		/// <summary>
		/// Diverse
		/// </summary>
		CatMiscellaneous,
	}

	[Serializable]
	public enum PAC3200DeviceStateParameterCategoryEnum
	{
		/// <summary>
		/// Device State
		/// </summary>
		CatDeviceState
	}

	[Serializable]
	public enum PAC3200DeviceInfoParameterCategoryEnum
	{
		/// <summary>
		/// DeviceInfo
		/// </summary>
		CatDeviceInfo
	}

	/// <summary>
	/// die Parameter-Elemente des Geräts
	/// </summary>
	[Serializable]
	public enum PAC3200SParameterEnum
	{
		ParamActive,
		ParamDemoMode,
			Name,
			ParamWorkHourCtr,
			ParamCtrCfg,
			ParamActEngImp_Tariff1,
			ParamActEngImp_Tariff2,
			ParamActEngExp_Tariff1,
			ParamActEngExp_Tariff2,
			ParamReactEngImp_Tariff1,
			ParamReactEngImp_Tariff2,
			ParamReactEngExp_Tariff1,
			ParamReactEngExp_Tariff2,
			ParamAppEngExp_Tariff1,
			ParamAppEngExp_Tariff2,
			ParamConnection,
			ParamVoltageConnectionType,
			ParamPTTransformer,
			ParamPTTransformerPrev,
			ParamMeasuredVoltage,
			ParamPTPrimary,
			ParamPTSecondary,
			ParamCTTransformer,
			ParamMeasuredCurrent,
			ParamCTPrimary,
			ParamCTSecondary,
			ParamPolarity,
			ParamZPSuppress,
			ParamLPPeriodLength,
			ParamSyncViaBusPrev,
			ParamSyncViaBus,
			ParamSyncViaDIPrev,
			ParamSyncViaDI,
			ParamDIActionPrev,
			ParamDIAction,
			ParamInPulseTypeIdx,
			ParamInPulseRatio,
			ParamDoGroupAssign,
			ParamDOAction,
			ParamOLimValIdx,
			ParamOutPulseTypeIdx,
			ParamOutPulseRatio,
			ParamOutPulseLen,
			ParamActiveLang,
			ParamLangPackVer,
			ParamPhIdent,
			ParamCtrSource,
			ParamDispRefresh,
			ParamDispContrast,
			ParamDispNormal,
			ParamDispDimmed,
			ParamDispDimTime,
			ParamLimit0_OnOff,
			ParamLimit0_Hyst,
			ParamLimit0_PickupDelay,
			ParamLimit0_OpIdx,
			ParamLimit0_DataListIdx,
			ParamLimit0_Limit,
			ParamLimit0_Type,
			ParamLimit1_OnOff,
			ParamLimit1_Hyst,
			ParamLimit1_PickupDelay,
			ParamLimit1_OpIdx,
			ParamLimit1_DataListIdx,
			ParamLimit1_Limit,
			ParamLimit1_Type,
			ParamLimit2_OnOff,
			ParamLimit2_Hyst,
			ParamLimit2_PickupDelay,
			ParamLimit2_OpIdx,
			ParamLimit2_DataListIdx,
			ParamLimit2_Limit,
			ParamLimit2_Type,
			ParamLimit3_OnOff,
			ParamLimit3_Hyst,
			ParamLimit3_PickupDelay,
			ParamLimit3_OpIdx,
			ParamLimit3_DataListIdx,
			ParamLimit3_Limit,
			ParamLimit3_Type,
			ParamLimit4_OnOff,
			ParamLimit4_Hyst,
			ParamLimit4_PickupDelay,
			ParamLimit4_OpIdx,
			ParamLimit4_DataListIdx,
			ParamLimit4_Limit,
			ParamLimit4_Type,
			ParamLimit5_OnOff,
			ParamLimit5_Hyst,
			ParamLimit5_PickupDelay,
			ParamLimit5_OpIdx,
			ParamLimit5_DataListIdx,
			ParamLimit5_Limit,
			ParamLimit5_Type,
			ParamMacAddress,
			ParamIpAddress,
			ParamSubnet,
			ParamGateway,
			ParamProtocol,
			ParamManufDate,
			ParamManufacturer,
			ParamOrderID_PMD,
			ParamSerialNum_PMD,
			ParamHardwareRevision_PMD,
			ParamSoftwareRevision_PMD,
			ParamBootloaderRevision,
			ParamAKZ_PMD,
			ParamOKZ_PMD,
			ParamInstallDate_PMD,
			ParamDescriptor_PMD,
			ParamSignature_PMD,
			ParamPassword,
			ParamPwProtOn,
	};

	[Serializable]
	public enum PAC3200DeviceInfoParameterEnum
	{
		ParamDeviceClass,
		ParamMACAddress,
		ParamUserDeviceName,
		ParamInstalledModules,
		ParamInstalledAccessories,
		ParamBootloaderVersion,
		ParamInstalledLanguages,
		ParamManufacturer,
		ParamManufacturerDeviceName,
		ParamManufacturingDateTime,
		ParamCalibrationDate,
		ParamIPAddress,
		ParamNetmask,
		ParamGateway,
		ParamIM0ManufacturerID,
		ParamIM0OrderID,
		ParamIM0SerialNumber,
		ParamIM0HardwareRevision,
		ParamIM0SoftwareRevision,
		ParamIM0RevisionCounter_PMD,
		ParamIM0ProfileID_PMD,
		ParamIM0ProfileSpecificType_PMD,
		ParamIMVersion_PMD,
		ParamIMSupported_PMD,
		ParamIM1AKZ,
		ParamIM1OKZ,
		ParamIM2InstallationDate,
		ParamIM3Descriptor,
		ParamIM4Signature
		};

	[Serializable]
	public enum PAC3200DeviceStateParameterEnum
	{
		ParamLimitVal0,
		ParamLimitVal1,
		ParamLimitVal2,
		ParamLimitVal3,
		ParamLimitVal4,
		ParamLimitVal5,
		ParamLogicCmbLimitVal,
		ParamBit0Slot1ParmCh,
		ParamBit1Slot1IMDATACh,
		ParamBit2Slot1FirmwareUpd,
		ParamBit3Slot1FirmwareDBAvail,
		ParamBit4Slot1BootloaderUpdateFlag,
		ParamLocalDevDiagBit5,
		ParamLocalDevDiagBit6,
		ParamLocalDevDiagBit7,
		ParamBit0RelParmCh,
		ParamBit1LimArrayCh,
		ParamBit2PulseOutputOverload,
		ParamBit3DeviceRebooted,
		ParamBit4EnergyCountersChanged,
		ParamGlobalDevDiagBit5,
		ParamGlobalDevDiagBit6,
		ParamGlobalDevDiagBit7,
		ParamBit0ModuleSlot1Present,
		ParamPulseOutputOverload,
		ParamLocalDevStatusBit2,
		ParamLocalDevStatusBit3,
		ParamLocalDevStatusBit4,
		ParamLocalDevStatusBit5,
		ParamLocalDevStatusBit6,
		ParamLocalDevStatusBit7,
		ParamBit0NoSyncPulse,
		ParamBit1LocalMenuActive,
		ParamBit2VoltageOverload,
		ParamBit3CurrentOverlaod,
		ParamGlobalDevStatusBit4,
		ParamGlobalDevStatusBit5,
		ParamGlobalDevStatusBit6,
		ParamGlobalDevStatusBit7,
		ParamBinaryInput0,
		ParamBinaryOutput0
		};


	[Serializable]
	public enum PAC3200VoltageConnectionTypeEnum : ulong
	{
		/// <summary>
		/// 3Ph. 4W: Einspeisesystem sternförmig mit Nullleiter.
		///      Lastsystem sternförmig mit Nullleiter.
		///      Schaltbild I1: Nennspannungen 100–120 V / 400–690 V Nennstrom 1 A oder 5 A
		///      Schaltbild I2: Nennspannungen 230–277 V / 400–480 V Nennstrom 1 A oder 5 A
		///      3 Spannungs- sowie 3 Strommesseingänge
		/// </summary>
		_3P4W = 0, 
		/// <summary>
		/// 3Ph. 3W: Einspeisesystem sternförmig ohne Nullleiter (VN verwendet zum Messen des Neutralleiterstroms)
		///      Lastsystem sternförmig ohne Nullleiter.
		///      Nennspannungen 100–120 V / 230–277 V / 400–480 / 500 V Nennstrom 1 A oder 5 A
		///      3 Spannungs- sowie 3 Strommesseingänge
		/// </summary>
		_3P3W = 1, 
		/// <summary>
		/// 3Ph. 4W OB: Einspeisesystem sternförmig mit Nullleiter (V4 open Berechnung) 
		///          3Ph. 4W oB=Open Berechnung (V4 wird errechnet). Einspeisesystem sternförmig
		///          mit Nullleiter. Lastsystem sternförmig mit Nullleiter
		///      Schaltbild II1: Nennspannungen 100–120 V / 400–690 V Nennstrom 1 A oder 5 A
		///      Schaltbild II2: Nennspannungen 230–277 V / 400–480 V Nennstrom 1 A oder 5 A
		///      3 Spannungs- sowie 3 Strommesseingänge
		/// </summary>
		_3P4WB = 2,
		/// <summary>
		/// 3Ph. 3W OB: Einspeisesystem sternförmig ohne Nullleiter
		///      3Ph.3W OB = Open Berechnung (V4 wird errechnet) Einspeisesystem sternförmig ohne Nullleiter
		///      Lastsystem sternförmig ohne Nullleiter.
		///      Nennspannungen 100–120 V / 230–277 V / 400–480 / 500 V Nennstrom 1 A oder 5 A
		///      3 Spannungs- sowie 3 Strommesseingänge
		/// </summary>
		_3P3WB = 3,
		/// <summary>
		/// 1 Phase 2 Wire
		/// </summary>
		_1P2W = 4
	};

	/// <summary>
	/// Art des Kommunikationstreibers, der das Message-Handling für die Connections übernimmt
	/// </summary>
	[Serializable]
	public enum PAC3200ConnectionTypeEnum : ulong
	{
		/// <summary>
		/// TCP/IP Verbindung zu Seabus
		/// </summary>
		SEABUSTCP = 0,
		/// <summary>
		/// direkte Verbindung zu einer S7-PLC
		/// </summary>
		S7PLC
	};

	[Serializable]
	public enum PAC3200ProtocolTypeEnum : ulong
	{
		/// <summary>
		/// Modbus TCP
		/// </summary>
		MODBUSTCP = 0,
		/// <summary>
		/// Seabus
		/// </summary>
		SEABUS
	};

	/// <summary>
	/// Phase labels the device shows (parameter PhIdent).
	/// </summary>
	public enum PAC3200SPhaseIDEnum : ulong
	{
		IEC = 0,
		ANSI = 1
	};

	/// <summary>
	/// What the digital input does (parameter DIAction): none, pulse input, switching, synchronization.
	/// </summary>
	public enum PAC3200SDIActionEnum : ulong
	{
		NoAction = 0,
		PulseInput = 1,
		Switching = 2,
		SyncPCN = 3
	};

	/// <summary>
	/// What the input pulses count (parameter InPulseTypeIdx): active energy (kWh) or reactive energy (kvarh).
	/// </summary>
	public enum PAC3200SPulseEnum : ulong
	{
		AE = 0,
		AR = 1
	};
}
