/*
 * Identifies a device from the order number held in 16 holding registers starting at 20005, using
 * Modbus address 247 and no login. Unlike most other identifiers, a non-matching device yields
 * null rather than an empty string.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class SEM3DeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        public SEM3DeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master, CancellationTokenSource cancellationTokenSource)
            : base(ipAddress, port, timeout, protocol, master, cancellationTokenSource, 247)
        {
        }

        public override string ReadDeviceIdentification()
        {
            IModbusResponseWithData<ushort[]> modbusResponseWithData =
                Master.ReadHoldingRegisters(new Address(20005, (ushort)16));
            return GetDeviceType(GetMLFB(modbusResponseWithData, 16));
        }

        private static string GetDeviceType(string mlfb)
        {
            // Only the ninth character is tested; for example, any string of at least nine
            // characters with 'K' at index 8 gives "SEM3".
            return mlfb != null && mlfb.Length > 8 && mlfb[8] == 'K' ? "SEM3" : null;
        }
    }
}
