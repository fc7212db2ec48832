/*
 * Carries a device and its polling state for runtime mode events, and lets handlers report
 * failure.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Runtime
{
    public class RuntimeEventArgs : EventArgs
    {
        private bool m_Success;

        public Device Device { get; set; }
        public bool Running { get; private set;}

        public bool Success
        {
            get { return m_Success; }
            // Success starts true and only latches to false; once any handler sets false, later
            // sets of true are ignored.
            set
            {
                if (!value)
                {
                    m_Success = false;
                }
            }
        }

        public RuntimeEventArgs(bool running , Device device)
        {
            m_Success = true;
            Device = device;
            Running = running;
        }
    }
}
