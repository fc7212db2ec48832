/*
 * Serializable enumeration of 41 device state parameters with implicit values 0 to 40: seven limit
 * entries, then four runs of eight bit entries, then one binary input and one binary output.
 */
namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    [System.Serializable]
    public enum PAC3200DeviceStateParameterEnum
    {
        ParamLimitVal0,
        ParamLimitVal1,
        ParamLimitVal2,
        ParamLimitVal3,
        ParamLimitVal4,
        ParamLimitVal5,
        ParamLogicCmbLimitVal,
        /// <summary>
        /// The first run of eight starts at value 7; the later runs start at 15, 23 and 31.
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
        /// ParamBinaryInput0 is 39 and ParamBinaryOutput0 is 40; adding a member anywhere above
        /// would renumber both.
        /// </summary>
        ParamBinaryInput0,
        ParamBinaryOutput0
    }
}
