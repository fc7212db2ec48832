/*
 * Names of imported parameters: device identity first, then rated and nominal current, then four
 * protection groups.
 */
namespace Siemens.Automation.PMC.Business.SimarisImport
{
    public enum SimarisParameterNames
    {
        // =======
        // Device – Devices
        // =======
        DeviceName,
        DeviceUserName,
        ParentName,
        OrderNumber,
        SwitchTyp,

        // ====================
        // Protection – Devices
        // ====================
        I_Rated,
        I_Nominal,

        /// <summary>
        /// Each protection group lists current, time, curve type and enabled flag, in that order.
        /// </summary>
        I_OverloadProtection,
        T_OverloadProtection,
        CurveTypeOverloadProtection,
        OverloadProtectionEnabled,

        I_ShortCircuitProtection,
        T_ShortCircuitProtection,
        CurveTypeShortCircuitProtection,
        ShortCircuitProtectionEnabled,

        I_ShortCircuitProtectionInst,
        T_ShortCircuitProtectionInst,
        CurveTypeShortCircuitProtectionInst,
        ShortCircuitProtectionInstEnabled,

        I_GroundFaultProtection,
        T_GroudFaultProtection,
        CurveTypeGroundFaultProtection,
        GroundFaultProtectionEnabled,
    }
}
