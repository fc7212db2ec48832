/*
 * Defines the checks a device search runs on a gateway before it forwards serial telegrams:
 * whether its RS485 module and protocol fit, which TCP port and Modbus address to use, and whether
 * the device answers a ping. The abstract base accepts any module and protocol, reports address -1
 * and protocol GatewaySerial, and leaves the port number to subclasses.
 */
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway
{
    interface IDeviceCommunicationParameterChecker
    {
        /// <summary>
        /// Returns true, if module is on slot 1 or 2
        /// </summary>
        /// <returns></returns>
        bool IsModuleOk();
        bool IsProtocolOk();
        int PortNumber { get; }
        int CurrentModbusAddress { get;}
        SerialProtocolType ProtocolType { get; }
        bool PingDevice();
    }
    abstract class DeviceCommunicationParameterChecker : IDeviceCommunicationParameterChecker
    {
        protected readonly IProjectItemHandle m_GatewayHandle;
        public abstract int PortNumber { get; }

        protected DeviceCommunicationParameterChecker(IProjectItemHandle gatewayHandle)
        {
            m_GatewayHandle = gatewayHandle;
        }
        #region IDeviceCommunicationParameterChecker Members
        /// <summary>
        /// -1 stands for no known address. Subclasses that can read the gateway's RS485 settings
        /// override it.
        /// </summary>
        public virtual int CurrentModbusAddress { get { return -1; } }

        public virtual SerialProtocolType ProtocolType
        {
            get { return SerialProtocolType.GatewaySerial; }
        }

        /// <summary>
        /// Sends the "Ping" command from the device body's parameter set, then reports the body's
        /// success flag for that action. The body is fetched from the handle anew on each of the
        /// three calls.
        /// </summary>
        public bool PingDevice()
        {
            GetDevice().CmdDeviceAction((Command)GetDevice().GetParameterSet().DictionaryCommands["Ping"]);
            return GetDevice().CmdDeviceActionSucceed;
        }
        public virtual bool IsModuleOk()
        {
            return true;
        }

        public virtual bool IsProtocolOk()
        {
            return true;
        }

        #endregion
        protected Device GetDevice()
        {
            return m_GatewayHandle.GetBody<Device>();
        }
    }
}
