/*
 * Protocol choices stored as ulong; MODBUSTCP is 0 and SEABUS is 1.
 */
using System;

namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    [Serializable]
    public enum PAC3200ProtocolTypeEnum : ulong
    {
        MODBUSTCP,
        SEABUS        
    }
}
