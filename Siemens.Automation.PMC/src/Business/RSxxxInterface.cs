/*
 * Settings for a serial RS-xxx connection: slot, address, baud rate, format, response time and
 * port. It can also be reached through an Ethernet gateway with its own port and protocol type.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business
{
    public class RSxxxInterface
    {
        public enum GatewayProtocolType
        {
            None = 0,
            SerialGateway = 1,
            ModbusGateway = 2,
        };

        public int SlotNumber { get; set; }
        public byte Address { get; set; }
        public BaudRate BaudRate { get; set; }
        public Format Format { get; set; }
        public byte ResponseTime { get; set; }

        public string ComPort { get; set; }
        public SerialProtocolType Protocol { get; set; }

        public EthernetInterface GatewayInterface { get; set; }
        public HostAddress GatewayHostAddress
        {
            // Falls back to HostAddress.Empty when no gateway interface is set.
            get { return GatewayInterface != null ? GatewayInterface.HostAddress : HostAddress.Empty; }
        }

        public int GatewayPort { get; set; }
        public GatewayProtocolType GatewayProtocol { get; set; }


        public RSxxxInterface()
        {
            // Defaults are 19200 baud, 8N1 framing and Modbus RTU.
            BaudRate = BaudRate.BaudRate19200;
            Format = Format.Format8N1;
            Protocol = SerialProtocolType.ModbusRTU;            
        }
    }
}
