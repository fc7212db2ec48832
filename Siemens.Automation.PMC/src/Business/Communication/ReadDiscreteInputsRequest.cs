/*
 * A request that reads discrete inputs at the address given as the first constructor parameter,
 * through the given device action. Process stores the values in Data and records the outcome in
 * ActionSucceed. Its own return value is always false, so callers read ActionSucceed, and the
 * request cannot be stopped by the user.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.BDS.Action;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Modbus;
    using System;

    public class ReadDiscreteInputsRequest : IRequest
    {
        public bool[] Data
        {
            get;
            private set;
        }

        private readonly IAddress m_StatusChannel;
        private readonly DeviceAction m_DeviceAction;
        private bool m_Success;
        public ReadDiscreteInputsRequest(DeviceAction action, Object[] parameters)
        {
            m_DeviceAction = action;
            // parameters[0] must be an IAddress, and a missing element or another type throws
            // here.
            m_StatusChannel = (IAddress)parameters[0];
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
            bool[] data;
            // read from mapped registers and update the spreaded values in StatusField on  protocol layer
            m_Success = m_DeviceAction.ReceiveFromDevice(m_StatusChannel, out data);
            Data = data;
            return false;
        }
    }
}
