/*
 * Names the 41 device state parameters, numbered by position from zero because no member has an
 * explicit value.
 */
using System;
using Siemens.Automation.PMC.Base.Properties;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the names of all available device state properties
    /// </summary>
    [Serializable]
    public enum PAC4200DeviceStateParameterEnum
    {
        /// <summary>
        /// Six limit values, 0 to 5, come before ParamLogicCmbLimitVal.
        /// </summary>
        ParamLimitVal0,
        ParamLimitVal1,
        ParamLimitVal2,
        ParamLimitVal3,
        ParamLimitVal4,
        ParamLimitVal5,
        ParamLogicCmbLimitVal,
        /// <summary>
        /// Four groups of eight names follow here in bit order 0 to 7: the LocalDevDiag,
        /// GlobalDevDiag, LocalDevStatus and GlobalDevStatus groups. In each group the higher bits
        /// carry generic names such as ParamLocalDevDiagBit5.
        /// </summary>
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
        /// <summary>
        /// The last two members, at positions 39 and 40, name one binary input and one binary
        /// output.
        /// </summary>
        ParamBinaryInput0,
        ParamBinaryOutput0,
    }
}
