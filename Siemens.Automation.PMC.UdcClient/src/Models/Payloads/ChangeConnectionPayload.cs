/*
 * Carries the network settings for one interface as a Newtonsoft.Json object, with keys such as
 * ip_address and modbusgatewayserviceport set by JsonProperty. The address, netmask, gateway and
 * dns members go through IPAddressConverter, so they are read and written as address text rather
 * than as IPAddress objects. Both ports are nullable ushorts, so any value lies from 0 to 65535.
 */
using Newtonsoft.Json;
using Siemens.Automation.PMC.UdcClient.Models.Payloads.JsonConverters;
using System.Net;

namespace Siemens.Automation.PMC.UdcClient.Models.Payloads
{
    public class ChangeConnectionPayload
    {
        [JsonProperty(PropertyName = "interface")]
        public string Interface { get; set; }


        [JsonProperty(PropertyName = "ip_address")]
        [JsonConverter(typeof(IPAddressConverter))]
        public IPAddress IpAddress { get; set; }

        [JsonProperty(PropertyName = "port")]
        public ushort? Port { get; set; }

        [JsonProperty(PropertyName = "modbusgatewayserviceport")]
        public ushort? ModbusGatewayServicePort { get; set; }

        [JsonProperty(PropertyName = "netmask")]
        [JsonConverter(typeof(IPAddressConverter))]
        public IPAddress Netmask { get; set; }

        [JsonProperty(PropertyName = "gateway")]
        [JsonConverter(typeof(IPAddressConverter))]
        public IPAddress Gateway { get; set; }

        [JsonProperty(PropertyName = "dns")]
        [JsonConverter(typeof(IPAddressConverter))]
    public IPAddress Dns { get; set; }
  }
}
