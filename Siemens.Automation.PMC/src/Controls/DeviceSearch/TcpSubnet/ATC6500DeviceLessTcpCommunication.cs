/*
 * Recognises a device through the Modbus Report Slave ID reply and picks which of three COM ports
 * carries the expansion module. The identification mirrors the ATC6300 variant but compares with
 * ATC6500DeviceAction.DeviceCode and returns "ATC6500". GetUsedCOM casts Master to
 * IATC6x00CustomMaster and needs the reply to hold at least three bytes.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.ATC6300.Modbus;
using Siemens.Automation.PMC.Business.Devices.ATC6500.Action;
using Siemens.Automation.PMC.Protocols;

using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class ATC6500DeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        public ATC6500DeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master, CancellationTokenSource cancellationTokenSource, int modbusAddress)
            : base(ipAddress, port, timeout, protocol, master, cancellationTokenSource, modbusAddress)
        {
        }

        public override string ReadDeviceIdentification()
        {
            IModbusResponseWithData<byte[]> modbusResponseWithData = Master.ReportSlaveID();
            // One retry is made, only on timeout. Any other unfinished state yields device code 0
            // and an empty string.
            if (modbusResponseWithData.CallState == CallStateEnum.Timeout)
            {
                modbusResponseWithData = Master.ReportSlaveID();
            }
            int deviceCode = modbusResponseWithData.CallState == CallStateEnum.Finished ? modbusResponseWithData.Result[0] : 0;
            if (deviceCode != ATC6500DeviceAction.DeviceCode)
            {
                return "";
            }
            return "ATC6500";
        }

        public override string GetUsedCOM()
        {
            var result = ((IATC6x00CustomMaster)Master).ReportDeviceExpansionModule();
            if (result.CallState == CallStateEnum.Finished)
            {
                var com1 = result.Result[0];
                var com2 = result.Result[1];
                var com3 = result.Result[2];
                // The bytes are checked in order and the first one equal to 0x61 wins. For
                // example, bytes 0x00, 0x61, 0x61 give COM2. No match, or an unfinished call,
                // falls back to COM1.
                if (com1 == 0x61)
                {
                    return "COM1";
                }
                if (com2 == 0x61)
                {
                    return "COM2";
                }
                if (com3 == 0x61)
                {
                    return "COM3";
                }
            }
            return "COM1";
        }
    }
}
