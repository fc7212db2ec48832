/*
 * Identifies a device by reading its order number after logging into a second access level. Login
 * and Logout cast Master to PAC5100ModbusTcpMaster, so that concrete master type is required.
 * Modbus address 247 is passed to the base. The overridden Login/Logout also bracket the uploads
 * done by the inherited TCP-parameter reader.
 */
using System.Net;
using System.Threading;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class PAC5x00DeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        public PAC5x00DeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master, CancellationTokenSource cancellationTokenSource)
            : base(ipAddress, port, timeout, protocol, master, cancellationTokenSource, 247)
        {
        }

        /// <summary>
        /// Returns true only when the login call finishes. Any other call state counts as failure.
        /// </summary>
        public override bool Login()
        {
            if (((PAC5100ModbusTcpMaster)Master).LoginToSecondLevel(new Address(new DeviceCommand() { PreSelectorId = 0x0101 })) != CallStateEnum.Finished)
            {
                return false;
            }
            return true;
        }

        public override bool Logout()
        {
            if (((PAC5100ModbusTcpMaster)Master).Logout(new Address(new DeviceCommand() { PreSelectorId = 0x0102 })) != CallStateEnum.Finished)
            {
                return false;
            }
            return true;
        }

        public override string ReadDeviceIdentification()
        {
            if (!Login())
            {
                return "";
            }
            // Eighteen registers are requested but only the first 16 are decoded, giving up to 32
            // characters. Logout runs after decoding and its result is ignored.
            IModbusResponseWithData<ushort[]> modbusResponseWithData =
                Master.ReadHoldingRegisters(new Address(9, (ushort)18));
            string type = GetDeviceType(GetMLFB(modbusResponseWithData, 16));
            Logout();
            return type;
        }

       
        /// <summary>
        /// Only exact string matches map to a type name. Anything else, including an empty order
        /// number, gives an empty string.
        /// </summary>
        private static string GetDeviceType(string mlfb)
        {
            switch (mlfb)
            {
                case "7KM54126CA001EA8":
                case "7KM54126BA001EA2":
                    return "PAC5200";
                case "7KM52126CA001EA8":
                case "7KM52126BA001EA2":
                    return "PAC5100";
                default:
                    return "";
            }
        }
    }
}
