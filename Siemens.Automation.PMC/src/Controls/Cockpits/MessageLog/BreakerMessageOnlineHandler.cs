/*
 * Watches two breaker log channels, the first warning and the first trip, and decides when to read
 * from the timestamps of their change notifications rather than from a counter. The first valid
 * notification with an empty log and no stored timestamp reads the whole log. After that, a
 * notification newer than the stored timestamp triggers the base incremental read from the last
 * OID. Both channels share one stored timestamp, so a change on either one advances it.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    internal class BreakerMessageOnlineHandler : MessageOnlineHandlerBase
    {
        private readonly DisplayControl m_DisplayControl;
        
        /// <summary>
        /// Timestamp of the latest notification that caused a read; it holds zero ticks until the
        /// first one.
        /// </summary>
        private DateTime m_LastTimestamp;

        internal BreakerMessageOnlineHandler(DisplayControl displayControl, Device device)
        {
            m_DisplayControl = displayControl;
            m_Device = device;
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_1st_Warning");
            yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagTripLog/Diag_1st_Trip");
        }

        protected override void RegisterChannels()
        {
            GetCheckedInChannels().CheckIn(MessageCounterChanged, false);
        }

        protected override void UnRegisterChannels()
        {
            GetCheckedInChannels().CheckOut(MessageCounterChanged);
        }

        protected override void HandleMessageCounterChanged(object sender, ChannelValueEventArgs e)
        {
            m_DisplayControl.CheckCommunicationError();
            if (e.DataTransfer == DataTransfer.ValidData)
            {
                if (MessageLogEntries.Count == 0 && m_LastTimestamp.Ticks == 0)
                {
                    ReadAllEvents();
                    LastEventValue = e.Value;
                    m_LastTimestamp = e.Timestamp;
                }
                else
                {
                    // Example: with 12:00:05 stored, a notification stamped 12:00:09 triggers a
                    // read, while an equal or older stamp is ignored.
                    if (m_LastTimestamp < e.Timestamp)
                    {
                        UpdateMessagesFromDevice();
                        m_LastTimestamp = e.Timestamp;
                    }
                    if (m_LastTimestamp.Ticks == 0)
                    {
                        m_LastTimestamp = e.Timestamp;
                    }
                }
            }
        }
    }
}
