/*
 * Recognises a device through the Modbus Report Slave ID reply and picks the COM prefix from the
 * expansion-module report, refining the generic device-less TCP communication.
 * ReadDeviceIdentification compares the first reply byte with the inherited ATC6300DeviceCode and
 * returns "ATC6300" or an empty string. GetUsedCOM casts Master to IATC6x00CustomMaster, so the
 * instance must be built with a master of that type.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus;
using Siemens.Automation.PMC.Protocols;

using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class ATC6300DeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        public ATC6300DeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master, CancellationTokenSource cancellationTokenSource, int modbusAddress)
            : base(ipAddress, port, timeout, protocol, master, cancellationTokenSource, modbusAddress)
        {
        }

        public override string ReadDeviceIdentification()
        {
            IModbusResponseWithData<byte[]> modbusResponseWithData = Master.ReportSlaveID();
            // A timeout gets exactly one retry. Any other unfinished call state skips the retry
            // and ends with device code 0 and an empty result.
            if(modbusResponseWithData.CallState == CallStateEnum.Timeout)
            {
                modbusResponseWithData = Master.ReportSlaveID();
            }
            int deviceCode = modbusResponseWithData.CallState == CallStateEnum.Finished ? modbusResponseWithData.Result[0] : 0;
            if (deviceCode != ATC6300DeviceCode)
            {
                return "";
            }
            return "ATC6300";
        }

        public override string GetUsedCOM()
        {
            var result = ((IATC6x00CustomMaster)Master).ReportDeviceExpansionModule();
            if (result.CallState == CallStateEnum.Finished)
            {
                var com1 = result.Result[0];
                var com2 = result.Result[1];

                // Only the first byte decides the answer. 0x61 gives COM1, 0xc1 gives COM2, and
                // any other value or an unfinished call falls back to COM1.
                if (com1 == 0x61)
                {
                    return "COM1";
                }
                if (com1 == 0xc1)
                {
                    return "COM2";
                }
                return "COM1";
            }
            return "COM1";
        }
    }
}
