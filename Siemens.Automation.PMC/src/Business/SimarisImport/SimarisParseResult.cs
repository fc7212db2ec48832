/*
 * Carries the parsed top-level devices and header data. The parameterless constructor gives an
 * empty device list and an empty header, whose Get returns "" for every name.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class SimarisParseResult
    {
        public IEnumerable<SimarisDevice> ParsedDevices { get; private set; }
        public SimarisFileHeaderInformationCollection HeaderInformation { get; private set; }

        internal SimarisParseResult()
        {
            ParsedDevices = new List<SimarisDevice>();
            HeaderInformation = new SimarisFileHeaderInformationCollection();
        }

        internal SimarisParseResult(IEnumerable<SimarisDevice> devices, SimarisFileHeaderInformationCollection headerInfo)
        {
            ParsedDevices = devices;
            HeaderInformation = headerInfo;
        }
    }
}
