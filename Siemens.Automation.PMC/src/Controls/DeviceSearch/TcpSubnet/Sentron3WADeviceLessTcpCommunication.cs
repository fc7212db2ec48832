/*
 * Specialises the device-less TCP communication for Sentron 3WA devices by overriding GetUsedCOM.
 * It reads one holding register at 39001 through the inherited master. The value is returned as
 * decimal text after conversion to a 16-bit integer, or as an empty string when the read has no
 * data or carries a Modbus exception.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties.TypeConverters;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Protocols.Modbus;
using System.Threading;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.TcpSubnet
{
    internal class Sentron3WADeviceLessTcpCommunication : DeviceLessTcpCommunication
    {
        #region constructor
        /// <summary>
        /// modbusAddress defaults to 1. The factory does not pass one, so instances it creates
        /// report 1.
        /// </summary>
        internal Sentron3WADeviceLessTcpCommunication(System.Net.IPAddress ipAddress, ushort port, int timeout, EthernetProtocol protocol, 
            ICommunicationMaster master, CancellationTokenSource cancellationTokenSource, int modbusAddress = 1)
            : base(ipAddress, port, timeout, protocol, master, cancellationTokenSource, modbusAddress)
        {
        }
        #endregion constructor

        #region override
        public override string GetUsedCOM()
        {
            IModbusResponseWithData<ushort[]> response = Master.ReadHoldingRegisters(new Address(39001, (ushort)1));
            if (response.ResponseData != null && response.ExceptionCode == ModbusExceptionEnum.NONE)
            {
                return TransportValueConverter.TransportValueToInt16(response.Result).ToString();
            }
            return string.Empty;
        }
        #endregion override
    }
}
