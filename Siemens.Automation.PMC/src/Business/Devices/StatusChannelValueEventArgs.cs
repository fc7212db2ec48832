/*
 * Carries one reading of a status channel as event data: its float value, the time it was taken
 * and the channel itself. The constructor sets all three, and the public setters let handlers
 * overwrite them afterwards.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class StatusChannelValueEventArgs : EventArgs
    {
        private float m_Value = 0;
        public float Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        private DateTime m_Timestamp;
        public DateTime Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        private StatusChannel m_StatusChannel;
        public StatusChannel StatusChannel
        {
            get { return m_StatusChannel; }
            set { m_StatusChannel = value; }
        }

        /// <summary>
        /// No argument is checked, so the channel can be null.
        /// </summary>
        public StatusChannelValueEventArgs(float value, DateTime timestamp, StatusChannel channel)
        {
            m_Value = value;
            m_Timestamp = timestamp;
            m_StatusChannel = channel;
        }
    }
}
