using System.Net;

namespace Siemens.Automation.PMC.S7DosApi
{
    /// <summary>
    /// CSharp wrapper for dsgateway connection - only use in debug/development phase, since distribution of IP address with file is not suited at all
    /// </summary>
    public class S7DosDsGatewayConnection : S7DosConnection
    {
        private void Init(string accessPoint, int slaveProfibusAddress,
            ushort pollTimeOut,
            byte rackNumberinStep7, byte slotNumberinStep7, string profibusSubnetIdInStep7)
        {
        }

        public S7DosDsGatewayConnection(string accessPoint, IPAddress ipAddressOfCpu, IPAddress netMaskOfCpu,
            int slaveProfibusAddress,
            ushort pollTimeOut,
            byte rackNumberinStep7,
            byte slotNumberinStep7,
            string s7SubnetId)
        {
        }

        public override void Connect()
        {
        }
    }
}
