using System;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA
{
    /// <summary>
    /// 9200 meter over Modbus: shaped as the 3VL driver (DDI3VL), communication registers only.
    /// </summary>
    [Serializable]
    public class DDI9200 : DDI3VL
    {
        public DDI9200(Port Por, int A, string N, int DevID, bool UseDB) : base(Por, A, N, DevID, UseDB)
        {
            TypeName = "9200";
            Type = DeviceTypes.PML9200;
        }
    }
}
