/*
 * A request that sends an action command to an address through a device action, with the address
 * and command as the first and second constructor parameters. The send's outcome is reported by
 * ActionSucceed, while Process itself returns false.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.BDS.Action;
    using Siemens.Automation.PMC.Protocols;

    public class WriteMultipleRegistersRequest : IRequest
    {
        public ushort[] Data
        {
            get;
            private set;
        }

        private readonly IAddress m_Address;
        private readonly ActionCommand m_ActionCommand;
        private readonly DeviceAction m_DeviceAction;
        private bool m_Success;

        public WriteMultipleRegistersRequest(DeviceAction action, object[] parameters)
        {
            m_DeviceAction = action;
            m_Address = (IAddress)parameters[0];
            // Both parameters are cast directly, so fewer than two elements or the wrong types
            // throw at construction.
            m_ActionCommand = (ActionCommand)parameters[1];
            m_Success = false;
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
            m_Success = m_DeviceAction.SendToDevice(m_Address, m_ActionCommand);
            return false;
        }
    }
}
