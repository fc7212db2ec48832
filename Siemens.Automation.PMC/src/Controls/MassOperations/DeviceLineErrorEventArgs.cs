/*
 * Carries a mass-operation device line and its error text as event data; MassOperationType raises
 * it through WrongUpdateFirmware when a line fails with a wrong-update-package error.
 */
using System;

namespace Siemens.Automation.PMC.Controls.MassOperations
{
    public class DeviceLineErrorEventArgs : EventArgs
    {
        private readonly MassOperationDeviceLine m_DeviceLine;
        private readonly string m_ErrorMsg;

        public DeviceLineErrorEventArgs(MassOperationDeviceLine devLine, string error)
        {
            m_DeviceLine = devLine;
            m_ErrorMsg = error;
        }
        public MassOperationDeviceLine DeviceLine
        {
            get { return m_DeviceLine; }
        }

        public string ErrorMsg
        {
            get { return m_ErrorMsg; }
        }
    }
}
