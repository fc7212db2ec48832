/*
 * Checks a PAC4200 gateway by asking its reader which slot holds an RS485 module. The slot then
 * selects the TCP port and the settings that supply address and protocol. None of the properties
 * cache anything: each access asks the reader again, so an online reader may query the device
 * every time.
 */
using System.IO;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC4200;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    class Pac4200CommunicationParameterChecker : DeviceCommunicationParameterChecker
    {
        readonly IPac4200CommunicationParameterReader m_Pac4200CommunicationParameterReader;

        public override int PortNumber
        {
            get
            {
                // Slot 1 maps to port 17002 and slot 2 to 17003. Slot 0 means no module, and it
                // throws InvalidDataException, so callers should check IsModuleOk first.
                switch (ModuleSlotNumber)
                {
                    case 1:
                        return 17002;
                    case 2:
                        return 17003;
                    default:
                        throw new InvalidDataException("Could not determine port number");
                }
            }
        }

        public override int CurrentModbusAddress
        {
            get { return Rs485Parameters.ModbusAddress; }
        }

        public override SerialProtocolType ProtocolType
        {
            get { return Rs485Parameters.Protocol; }
        }

        public IRs485Parameters Rs485Parameters
        {
            // Reads the settings again on every access, and does so for whichever slot
            // ModuleSlotNumber reports at that moment.
            get { return m_Pac4200CommunicationParameterReader.ReadRs485ModuleSettings(ModuleSlotNumber); }
        }

        private int ModuleSlotNumber
        {
            // Probes slot 1 first, so it wins when both slots carry a module. 0 means neither slot
            // does.
            get
            {
                if (m_Pac4200CommunicationParameterReader.IsRs485ModuleOnSlot(1)) return 1;
                if (m_Pac4200CommunicationParameterReader.IsRs485ModuleOnSlot(2)) return 2;
                return 0;
            }
        }

        public Pac4200CommunicationParameterChecker(IProjectItemHandle gatewayHandle,IPac4200CommunicationParameterReader pac4200CommunicationParameterReader)
            : base(gatewayHandle)
        {
            m_Pac4200CommunicationParameterReader = pac4200CommunicationParameterReader;
        }

        public override bool IsModuleOk()
        {
            return ModuleSlotNumber != 0;
        }

        public override bool IsProtocolOk()
        {
            // Each IsProtocol call goes through Rs485Parameters, so this can cost up to four reads
            // of the module settings. Any other protocol counts as not ok.
            return (Rs485Parameters.IsProtocol(SerialProtocolType.GatewaySerial) ||
                    Rs485Parameters.IsProtocol(SerialProtocolType.GatewayModbus) ||
                    Rs485Parameters.IsProtocol(SerialProtocolType.ModbusAscii) ||
                    Rs485Parameters.IsProtocol(SerialProtocolType.ModbusAsciiModem));
        }
    }
}
