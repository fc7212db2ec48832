/*
 * Suspends dependent parameter adjustment on a handle for the lifetime of a scope, typically a
 * using block. Nested instances share the handle's SuspendDependenciesCount. Only the Dispose that
 * brings the count back to zero runs the device's AdjustParameter, then adjusts every
 * communication parameter queued in the suspend list and clears that list. The handle passed in
 * must also be an IProjectItemHandle for the casts to succeed.
 */
using System;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class SuspendParameterDependencies : IDisposable
    {
        private readonly ISuspendChanges m_Handle;
        private readonly ISuspendParameterChanges m_Device;
        private readonly ISuspendCommunicationParameterChanges m_CommunicationParameters;

        public SuspendParameterDependencies(ISuspendChanges handle)
        {
            m_Handle = handle;

            ++m_Handle.SuspendDependenciesCount;

            m_Device = ((IProjectItemHandle)handle).GetBody<Device>();
            m_CommunicationParameters = ((IProjectItemHandle)m_Handle).Communication;
        }
        
        public void Dispose()
        {
            --m_Handle.SuspendDependenciesCount;

            if (m_Handle.SuspendDependenciesCount == 0)
            {
                m_Device.AdjustParameter();

                if (m_CommunicationParameters != null)
                {
                    foreach (string propertyName in m_CommunicationParameters.SuspendCommunicationParameterDependenciesList)
                    {
                        m_CommunicationParameters.AdjustCommunicationParameter((ProjectItem)m_Device, propertyName);
                    }
                    // Clearing the queue keeps these names from being adjusted again at the next
                    // outermost Dispose.
                    m_CommunicationParameters.SuspendCommunicationParameterDependenciesList.Clear();
                }
            }
        }
    }
}
