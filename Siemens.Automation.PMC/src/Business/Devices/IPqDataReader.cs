/*
 * Holds a list of m_PqData entries with sag, swell and interrupt counters and a start OID.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices.PAC4200.Action;

namespace Siemens.Automation.PMC.Business.Devices
{
    public interface IPqDataReader
    {
        List<m_PqData> PqDataList { get; set; }
        uint SagCounter { get; set; }
        uint SwellCounter { get; set; }
        uint InterruptCounter { get; set; }
        uint StartOID { get; set; }
    }
}
