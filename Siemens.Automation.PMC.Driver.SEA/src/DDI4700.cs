using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// 4700 meter: shaped as the 3VL driver (DDI3VL), communication registers only.
    /// </summary>
    [Serializable]
    public class DDI4700 : DDI3VL
    {
        public DDI4700(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DevID, UseDB)
        {
            TypeName = "4700";
            Type = DeviceTypes.S14700;
        }
    }
}
