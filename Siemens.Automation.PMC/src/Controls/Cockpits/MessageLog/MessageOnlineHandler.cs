/*
 * Watches a single channel named by the caller and reads the log when that channel's value moves.
 * An empty log triggers a full read. Otherwise an incremental read runs only when the value
 * differs from both LastOID and LastEventValue.
 */
using System.Collections.Generic;
using System; 
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    internal class MessageOnlineHandler : MessageOnlineHandlerBase   
    {
        private readonly DisplayControl m_DisplayControl;

        private readonly string m_ChannelName;

        internal MessageOnlineHandler(DisplayControl displayControl, Device device, string name)
        {
            m_Device = device;
            m_DisplayControl = displayControl;
            m_ChannelName = name;
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            yield return m_Device.ParameterSetChannels.Get<IRuntimeInfo>(m_ChannelName);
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
                if (MessageLogEntries.Count == 0)
                {
                    ReadAllEvents();
                    LastEventValue = e.Value;
                }
                else
                {
                    // Example: with LastOID 41 and LastEventValue 41, a new value of 42 triggers a
                    // read and 41 again does nothing. The 0.0001 tolerance compares the doubles
                    // without needing exact equality.
                    if (LastOID != (UInt32)e.Value && Math.Abs(LastEventValue - e.Value) > 0.0001)
                    {
                        UpdateMessagesFromDevice();
                        LastEventValue = e.Value;
                    }
                }
            }
        }
    }
}
