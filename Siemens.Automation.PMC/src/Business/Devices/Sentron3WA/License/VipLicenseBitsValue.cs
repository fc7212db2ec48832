/*
 * Lists license bit patterns as int values whose bits overlap: Pmf3, 0x78, holds all of Pmf2,
 * 0x38, plus 0x40.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.License
{
    public enum VipLicenseBitsValue : int
    {
        Pmf2                    = 0x00000038,
        Pmf3                    = 0x00000078,
        GfAlarm                 = 0x00000800,
        DstAndRp                = 0x00006000,
        /// <summary>
        /// This equals the six Protection* masks combined, 0x3FF80000, plus 0xC00, which covers
        /// GfAlarm 0x800.
        /// </summary>
        EnhancedProtection      = 0x3FF80C00,
        ProtectionUnbalance     = 0x01800000,
        ProtectionVoltage       = 0x00180000,
        ProtectionPower         = 0x06000000,
        ProtectionFreq          = 0x00600000,
        ProtectionThd           = 0x18000000,
        ProtectionPhase         = 0x20000000,
        ParaSetB                = 0x40000000
    }
}
