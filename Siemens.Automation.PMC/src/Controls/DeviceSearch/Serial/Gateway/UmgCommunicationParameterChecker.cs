/*
 * Keeps the base checker's behaviour for a gateway handle and only fixes the reported port number
 * at 502, the standard Modbus TCP port.
 */
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    internal class UmgCommunicationParameterChecker : DeviceCommunicationParameterChecker
    {
        public UmgCommunicationParameterChecker(IProjectItemHandle gatewayHandle)
            : base(gatewayHandle)
        {
        }

        public override int PortNumber
        {
            get { return 502; }
        }

    }
}
