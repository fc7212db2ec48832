/*
 * Event data carrying one PhaseIdentifierType, set by the constructor. The public setter lets a
 * handler replace the value after the event is raised.
 */
using System;

namespace Siemens.Automation.PMC.Base.Properties
{
    public class PhaseIdentifierEventArgs : EventArgs
    {
        private PhaseIdentifierType m_PhaseIdentifierType;

        public PhaseIdentifierType PhaseIdentifierType
        {
            get { return m_PhaseIdentifierType; }
            set { m_PhaseIdentifierType = value; }
        }

        public PhaseIdentifierEventArgs(PhaseIdentifierType phaseIdentifierType)
        {
            m_PhaseIdentifierType = phaseIdentifierType;
        }

    }
}
