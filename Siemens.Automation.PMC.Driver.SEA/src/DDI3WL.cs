using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// SENTRON 3WL breaker: shaped as the 3VL driver (DDI3VL), communication registers only.
    /// </summary>
    [Serializable]
    public class DDI3WL : DDI3VL
    {
        public DDI3WL(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DevID, UseDB)
        {
            TypeName = "3WL";
            Type = DeviceTypes.SENTRON3WL;
        }
    }
}
