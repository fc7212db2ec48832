using System;

//-----------------------------------------------------------------------------
namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    /// <summary>
    /// Enumeration containing the possible values for voltage connection type
    /// </summary>
    [Serializable]
    public enum PAC4200VoltageConnectionTypeEnum : uint
    {
        /// <summary>
        /// Leading underscores are needed because a name cannot start with a digit; positions run
        /// from 0 for _3P4W.
        /// </summary>
        _3P4W,
        _3P3W,
        _3P4WB,
        _3P3WB,
        _1P2W
    }
}
