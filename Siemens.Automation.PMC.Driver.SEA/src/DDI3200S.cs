using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// PAC3200 of the SEA device list: the same registers as the Modbus PAC3200 (DDI3200M),
    /// with its own device type.
    /// </summary>
    [Serializable]
    public class DDI3200S : DDI3200M
    {
        public DDI3200S(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DevID, UseDB)
        {
            Type = DeviceTypes.PAC3200S;
        }
    }
}
