/*
 * Identifies a device from an order number read from 8 input registers at address 4515, using the
 * default Modbus address 1. The prefix of the decoded string selects the type name.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class Sentron3WL10DeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        public Sentron3WL10DeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master, CancellationTokenSource cancellationTokenSource)
            : base(ipAddress, port, timeout, protocol, master, cancellationTokenSource)
        {
        }

        public override string ReadDeviceIdentification()
        {
            IModbusResponseWithData<ushort[]> modbusResponseWithData = Master.ReadInputRegisters(new Address(4515, 8));
            string mlfb = GetMLFB(modbusResponseWithData, 8);
            string deviceType = "";
            // Matching is by prefix, so trailing characters are ignored. An order number with
            // neither prefix, or an empty one, returns an empty string.
            if (mlfb.StartsWith("3WL10"))
            {
                deviceType = "Sentron3WL10";
            }
            else
                if (mlfb.StartsWith("3VA27"))
            {
                deviceType = "3VA27";
            }
            return deviceType;
        }
    }
}
