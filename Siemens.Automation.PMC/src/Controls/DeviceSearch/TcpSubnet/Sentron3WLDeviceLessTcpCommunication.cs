/*
 * Specialises the device-less TCP communication for Sentron 3WL devices by overriding
 * ReadDeviceIdentification with a single holding-register read.
 */
using System.Linq;
using System.Text;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Http;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Protocols.Modbus.Tcp;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Network;
using System.Net;
using System.Threading;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class Sentron3WLDeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        #region constructor
        /// <summary>
        /// The protocol argument is not forwarded; the base always receives ModbusTcp, whatever the
        /// caller passes.
        /// </summary>
        public Sentron3WLDeviceLessTcpCommunication(IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, ICommunicationMaster master,
            CancellationTokenSource cancellationTokenSource, int modbusAddress = 1) 
            : base(ipAddress, port, timeout, EthernetProtocol.ModbusTcp, master, cancellationTokenSource, modbusAddress)
        {
        }
        #endregion constructor

        #region methods
        /// <summary>
        /// Reads 12 registers at 25617, drops the first two entries of the response data and
        /// decodes the rest as ASCII. Returns an empty string when the read yields no data or a
        /// Modbus exception, or when the second decoded character is NUL, so a blank identification
        /// counts as absent.
        /// </summary>
        public override string ReadDeviceIdentification()
        {
            IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(new Address(25617, (ushort)12));
            if (response.ResponseData != null && response.ExceptionCode == ModbusExceptionEnum.NONE)
            {
                string content = Encoding.ASCII.GetString(response.ResponseData.Skip(2).ToArray());
                return content[1] == 0 ? string.Empty : content;
            }
            return string.Empty;
        }
        #endregion methods
    }
}
