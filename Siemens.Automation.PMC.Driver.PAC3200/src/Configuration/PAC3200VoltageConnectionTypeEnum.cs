/*
 * Leading underscores make names that start with a digit legal identifiers; the uint values run
 * from 0 (_3P4W) to 4 (_1P2W).
 */
using System;

namespace Siemens.Automation.PMC.Driver.PAC3200.Configuration
{
    [Serializable]
    public enum PAC3200VoltageConnectionTypeEnum : uint
    {
        _3P4W,
        _3P3W,
        _3P4WB,
        _3P3WB,
        _1P2W        
    }
}
