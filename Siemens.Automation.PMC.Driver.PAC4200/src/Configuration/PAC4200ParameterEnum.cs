/*
 * Names the 113 configurable parameters, numbered by position from ParamActive at 0 to
 * ParamPwProtOn at 112. They are grouped roughly by topic: counters and tariffs, connection and
 * transformers, synchronisation and I/O, language and display, six limits, network, identification
 * and password.
 */
using System;
using Siemens.Automation.PMC.Base.Properties;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the names of all available properties
    /// </summary>
    [Serializable]
    public enum PAC4200ParameterEnum
    {
        ParamActive,
        ParamDemoMode,
        Name,
        ParamWorkHourCtr,
        ParamCtrCfg,
        /// <summary>
        /// Five counters with Tariff1 and Tariff2 variants, ten members at positions 5 to 14.
        /// </summary>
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
        /// <summary>
        /// Each member with a Prev suffix sits directly next to its counterpart name, both here and
        /// for SyncViaBus, SyncViaDI and DIAction.
        /// </summary>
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
        /// <summary>
        /// Six limit blocks of seven members in the same order, so block n starts at 52 + 7n; for
        /// example, ParamLimit3_OnOff is 52 + 21 = 73. Adding a member to only one block breaks
        /// this fixed stride for the blocks after it.
        /// </summary>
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
        /// <summary>
        /// Network settings and protocol occupy positions 94 to 98.
        /// </summary>
        ParamMacAddress,
        ParamIpAddress,
        ParamSubnet,
        ParamGateway,
        ParamProtocol,
        ParamManufDate,
        ParamManufacturer,
        /// <summary>
        /// Identification members, several carrying a _PMD suffix, run from here to
        /// ParamSignature_PMD at 110.
        /// </summary>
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
        /// <summary>
        /// ParamPassword and ParamPwProtOn close the list, so members appended after them leave all
        /// existing numbers unchanged.
        /// </summary>
        ParamPassword,
        ParamPwProtOn
    }
}
