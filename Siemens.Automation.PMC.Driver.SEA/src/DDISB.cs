using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// SB trip unit: the SB in EC mode driver (DDISBEC) with the SB device type.
    /// </summary>
    [Serializable]
    public class DDISB : DDISBEC
    {
        public DDISB(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DevID, UseDB)
        {
            TypeName = "SB";
            Type = DeviceTypes.SB;
        }
    }
}
