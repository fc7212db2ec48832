using System;

namespace Siemens.Automation.PMC.Driver.PAC4200.Configuration // namespace unchanged for reasons of compatibility
{
    [Serializable]
    public enum PAC4200ProtocolTypeEnum : ulong
    {        
        /// <summary>
        /// Set to zero explicitly; the ulong base makes it a different width from the connection
        /// type enum.
        /// </summary>
        MODBUSTCP=0,
        SEABUS
    }
}
