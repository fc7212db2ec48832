using System;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    [Serializable]
    public enum PAC4200ConnectionTypeEnum : uint
    {        
        /// <summary>
        /// Set to zero explicitly, so a zeroed field reads as SEABUSTCP.
        /// </summary>
        SEABUSTCP=0,
        S7PLC
    }
}
