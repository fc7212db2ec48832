/*
 * A request that reads holding registers at an address through a device action, either from the
 * device or from data handed in by the channel's cache. When the second constructor parameter is
 * true and the action's master is the PAC5100 Modbus TCP master, a device read is wrapped in a
 * second-level login and logout using the device's Login and Logout commands. Both Process methods
 * return false, and success is reported through ActionSucceed.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.BDS.Action;
    using Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Modbus;
    using Siemens.Automation.PMC.Business.Properties;

    public class ReadHoldingRegistersRequest : IRequest
    {
        public ushort[] Data
        {
            get;
            private set;
        }

        private readonly IAddress m_Address;
        private readonly DeviceAction m_DeviceAction;
        private bool m_Success;
        private readonly PAC5100ModbusTcpMaster m_PAC5x000;

        public IAddress Address {
            get { return m_Address; }
        }

        public ReadHoldingRegistersRequest(DeviceAction action, object[] parameters)
        {
            m_DeviceAction = action;
            m_Address = (IAddress)parameters[0];
            m_Success = false;
            // parameters[1] is read only when present and must then be a bool. Any other master
            // type leaves m_PAC5x000 null, so no login takes place.
            if (parameters.Length > 1 && (bool)parameters[1] == true)
            {
                // With this one would like to read 'stuff' of PAC5x000 that is accessible according to the second security level
                m_PAC5x000 = m_DeviceAction.Master as PAC5100ModbusTcpMaster;
            }
        }

        bool IRequest.ActionSucceed
        {
            get { return m_Success; }
        }

        public bool ActionStoppedByUser
        {
            get { return false; }
        }

        public string ChannelId { get; set; }

        bool IRequest.Process()
        {
            if (m_PAC5x000 != null)
            {
                // A login that does not finish ends the request with ActionSucceed still false and
                // no logout.
                if (m_PAC5x000.LoginToSecondLevel(new Address((DeviceCommand)m_DeviceAction.Device.ParameterSet.DictionaryDeviceCommands["Login"])) != CallStateEnum.Finished)
                {
                    return false;
                }
            }
            ushort[] data;
            // read spreaded values in StatusField on  protocol layer
            m_Success = m_DeviceAction.ReceiveFromDevice((IAddress)m_Address, out data);
            Data = data;

            if (m_PAC5x000 != null)
            {
                // Logout runs after every device read, whether the read succeeded or not.
                m_PAC5x000.Logout(new Address((DeviceCommand)m_DeviceAction.Device.ParameterSet.DictionaryDeviceCommands["Logout"]));
            }
            return false;
        }

        /// <summary>
        /// Used for cache hits, where success means non-null, non-empty data: two registers
        /// succeed, while an empty array fails.
        /// </summary>
        public bool Process(ushort[] data)
        {
            Data = data;
            m_Success = data != null && data.Length > 0;
            return false;
        }
    }
}
