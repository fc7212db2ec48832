/*
 * Shared machinery for handlers that watch device channels and keep a cached message log current.
 * Subclasses pick the channels and decide from each notification whether to call ReadAllEvents,
 * which replaces the list, or UpdateMessagesFromDevice, which reads from LastOID + 1 and merges by
 * OID. Both stop channel notifications during the device command and resume them in finally, even
 * when the command throws. Results go as NewMessageEventArgs to the handler stored by Register.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    /// <summary>
    /// AllMessages is the whole cached list. NewMessages holds only the entries of an incremental
    /// read and is left null by a full read, and Update tells the two apart.
    /// </summary>
    public class NewMessageEventArgs : EventArgs
    {
        public IMessageLogEntries AllMessages { get; set; }

        public IMessageLogEntries NewMessages { get; set; }

        public bool Update { get; set; }
    }

    abstract class MessageOnlineHandlerBase : IMessagesOnlineHandler
    {
        private IMessageLogEntries m_MessageLogEntries;
        protected MessageEventHandler m_EventHandler;

        protected Device m_Device;

        // access method to make sure that the list is not null.
        public IMessageLogEntries MessageLogEntries
        {
            // While nothing is held this returns a new empty collection without storing it.
            // Callers can use Count safely, but anything added to that collection is not kept.
            get { return m_MessageLogEntries ?? new MessageLogEntries(); }
            set { m_MessageLogEntries = value; }
        }

        public Double LastEventValue { get; set; }

        /// <summary>
        /// OID of the newest cached entry, or null when there is none; incremental reads start
        /// right after it.
        /// </summary>
        public OID LastOID { get; set; }

        public abstract IEnumerable<IRuntimeInfo> GetCheckedInChannels();

        public virtual void ReadAllEvents()
        {
            UnRegisterChannels();
            try
            {
                IReadMessageLog readMessageLog = null;

                m_Device.CmdDeviceAction(m_Device.GetParameterSet().DictionaryCommands["ReadMessageLog"] as Command,
                    x => readMessageLog = x as IReadMessageLog);

                if (m_Device.CmdDeviceActionSucceed)
                {
                    m_MessageLogEntries = readMessageLog.Messages;

                    // The event is raised before LastOID is refreshed, so a handler that reads
                    // LastOID here still sees the previous value.
                    m_EventHandler?.Invoke(new NewMessageEventArgs
                    {
                        AllMessages = m_MessageLogEntries,
                        Update = false
                    });

                    // An empty result leaves LastOID null, so the next incremental read starts at
                    // OID 0.
                    if (MessageLogEntries.Count == 0)
                    {
                        LastOID = null;
                    }
                    else
                    {
                        LastOID = readMessageLog.LastEntry?.OID;
                    }
                }
            }
            finally
            {
                RegisterChannels();
            }
        }

        /// <summary>
        /// Channels are checked in before the handler is stored; because of ?.Invoke, any read
        /// triggered in between raises no event.
        /// </summary>
        public virtual void Register(MessageEventHandler handler)
        {
            RegisterChannels();
            m_EventHandler = handler;
        }

        public virtual void Unregister(MessageEventHandler handler)
        {
            UnRegisterChannels();
        }

        /// <summary>
        /// Single callback passed to both CheckIn and CheckOut; it forwards to the subclass's
        /// handler.
        /// </summary>
        protected void MessageCounterChanged(object sender, ChannelValueEventArgs e)
        {
            HandleMessageCounterChanged(sender, e);
        }

        protected abstract void HandleMessageCounterChanged(object sender, ChannelValueEventArgs e);

        protected abstract void RegisterChannels();

        protected abstract void UnRegisterChannels();

        protected virtual void UpdateMessagesFromDevice()
        {
            UnRegisterChannels();
            try
            {
                IReadMessageLog readMessageLog = null;

                m_Device.CmdDeviceAction(m_Device.GetParameterSet().DictionaryCommands["ReadMessageLog"] as Command, 
                    x =>
                    {
                        x.DisableProgressBar = true;
                        x.ValidateDevice = false;
                        readMessageLog = x as IReadMessageLog;
                        readMessageLog.Update = true;
                        readMessageLog.OldMessages = m_MessageLogEntries;
                        // Example: LastOID 99 requests entries from 100 onward.
                        readMessageLog.StartOID = (uint)(LastOID != null ? LastOID.Value + 1 : 0);
                    });

                if (m_Device.CmdDeviceActionSucceed && 
                    readMessageLog.Messages != null && 
                    readMessageLog.Messages.Count > 0)
                {
                    // if the message list is empty, it would be very easy. the simply use the new Messages
                    if (m_MessageLogEntries == null)
                    {
                        m_MessageLogEntries = readMessageLog.Messages;
                    }
                    else
                    {
                        // if the message list is not empty I would like to update only that messages, whose oid
                        // is already in the list because we definitly missed a cyclic counter event. Additionally we want to add
                        // those messages whose oids are not in the list.
                        // this assures that the message list has allways the same oid as written in the device (needed to handle paging)

                        var newMessages = new MessageLogEntries(m_MessageLogEntries);

                        foreach (var newElement in readMessageLog.Messages)
                        {
                            // An entry whose OID is already present replaces the old one and is
                            // appended at the end, and new OIDs are simply appended, so each OID
                            // appears once, as on the device.
                            var oldElement = newMessages.FirstOrDefault(x => x.OID.Equals(newElement.OID));
                            if (oldElement != null)
                            {
                                newMessages.Remove(oldElement);
                            }

                            newMessages.Add(newElement);
                        }

                        m_MessageLogEntries = newMessages;
                    }

                    LastOID = readMessageLog.LastEntry.OID;

                    m_EventHandler?.Invoke(new NewMessageEventArgs
                    {
                        AllMessages = m_MessageLogEntries,
                        NewMessages = readMessageLog.Messages,
                        Update = true
                    });
                }
            }
            finally
            {
                RegisterChannels();
            }
        }
    }
}
