/*
 * Adapts a DeviceAction to IStoppable. Stop and Resume pass through to its communication calls,
 * and the stopped state is tracked locally.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Controls
{
    public class StoppableDeviceAction : IStoppable
    {
        readonly DeviceAction m_DeviceAction;
        bool m_IsStopped;

        public StoppableDeviceAction(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
        }

        bool IStoppable.IsStoppable
        {
            get { return m_DeviceAction.IsStoppable; }
        }

        bool IStoppable.IsStopped
        {
            get { return m_IsStopped; }
        }

        void IStoppable.Stop()
        {
            m_DeviceAction.StopCommunication();
            // The flag is set only after StopCommunication returns, so an exception there leaves
            // IsStopped false.
            m_IsStopped = true;
        }

        void IStoppable.Resume()
        {
            m_DeviceAction.ResumeCommunication();
            m_IsStopped = false;
        }
    }
}
