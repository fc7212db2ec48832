/*
 * Keeps a device's message log in step with a one-byte cyclic counter read from the NumberOfEvents
 * channel. It does a full log read after the device has been offline for more than 30 seconds, and
 * otherwise an incremental read from the last known OID. Offline times are kept in a static
 * dictionary keyed by the device ID string, which every instance shares under a lock, so a handler
 * created after a reconnect can see when an earlier one went offline. Register and the
 * runtime-mode event set the full-read flag, and HandleMessageCounterChanged consumes it.
 * Unregister and the mode event record the offline time.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    internal class ATC6300MessageOnlineHandler : MessageOnlineHandlerBase   
    {
        private readonly DisplayControl m_DisplayControl;

        /// <summary>
        /// Maps device.ID.ToString() to the time the device last left online mode. It is static so
        /// it outlives a single handler, and it is only touched inside a lock on itself.
        /// </summary>
        private static readonly Dictionary<string, DateTime> sWentToOffline = new Dictionary<string, DateTime>();

        /// <summary>
        /// True when the next valid counter notification must call ReadAllEvents instead of an
        /// incremental update; it is cleared right after that read.
        /// </summary>
        private bool m_AfterOfflineToOnline;

        private readonly IRuntimeInfo m_NumberChannel;

        /// <summary>
        /// Last cyclic counter value handled. -1 means none has been seen yet, which suppresses an
        /// incremental read on the first change.
        /// </summary>
        private int m_WrittenElementCyclicCounter = -1;

        internal ATC6300MessageOnlineHandler(DisplayControl displayControl, Device device)
        {
            m_DisplayControl = displayControl;
            m_Device = device;
            // The channel is looked up once here, and GetCheckedInChannels yields this same
            // instance for both check-in and check-out.
            m_NumberChannel = m_Device.ParameterSetChannels.Get<IRuntimeInfo>("NumberOfEvents");
        }

        public override IEnumerable<IRuntimeInfo> GetCheckedInChannels()
        {
            yield return m_NumberChannel;
        }

        public override void Register(MessageEventHandler handler)
        {
            base.Register(handler);
            // With no recorded time this is default(DateTime) with zero ticks, so the 30-second
            // test below is true and the first notification forces a full read.
            var lasttime = GetLastOnlineTime(m_Device);

            // Example: the device was recorded offline at 10:00:00 and registers again at
            // 10:00:45; 45 s is more than 30 s, so the flag is set. At 10:00:20 the flag keeps its
            // prior value, since this line only ever sets it.
            if (DateTime.Now > lasttime + new TimeSpan(0, 0, 30))
            {
                m_AfterOfflineToOnline = true;
            }

            Runtime.Runtime.Instance.AfterRuntimeModeChanged += OnAfterRuntimeModeChanged;
        }

        public override void Unregister(MessageEventHandler handler)
        {
            base.Unregister(handler);
            // Records the offline time only while the runtime is running, so the next Register can
            // measure how long the device was away.
            if (Runtime.Runtime.Running)
            {
                SetLastOnlineTime(m_Device);
            }
            Runtime.Runtime.Instance.AfterRuntimeModeChanged -= OnAfterRuntimeModeChanged;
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
                // Only the low byte of the first raw element is used, which gives a counter in the
                // range 0..255.
                var currentCycliccounter = e.RawData[0] & 0xff;
                // A full read also happens whenever the log holds no entries, so with an empty
                // device log each valid notification re-reads the whole log.
                if (m_AfterOfflineToOnline ||
                    MessageLogEntries.Count == 0)
                {
                    m_WrittenElementCyclicCounter = currentCycliccounter;
                    ReadAllEvents();
                    m_AfterOfflineToOnline = false;
                    LastEventValue = currentCycliccounter;
                }
                else
                {
                    if (m_WrittenElementCyclicCounter != currentCycliccounter)
                    {
                        // Example: stored 7 and received 8 gives an incremental read; stored -1
                        // only records 8, without reading.
                        if (m_WrittenElementCyclicCounter != -1)
                        {
                            UpdateMessagesFromDevice();
                            LastEventValue = currentCycliccounter;
                        }

                        m_WrittenElementCyclicCounter = currentCycliccounter;
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same flow as the base update, but works through the MessageLogEntries
        /// property, which yields an empty collection instead of null when no list is held.
        /// </summary>
        protected override void UpdateMessagesFromDevice()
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
                        readMessageLog.OldMessages = MessageLogEntries;
                        // Asks the device only for entries after the last known OID; for example,
                        // LastOID 41 starts the read at 42. With no OID the read starts at 0.
                        readMessageLog.StartOID = (uint)(LastOID != null ? LastOID.Value + 1 : 0);
                    });

                if (m_Device.CmdDeviceActionSucceed &&
                    readMessageLog.Messages != null &&
                    readMessageLog.Messages.Count > 0)
                {
                    // if the message list is empty, it would be very easy. the simply use the new Messages
                    if (MessageLogEntries == null)
                    {
                        MessageLogEntries = readMessageLog.Messages;
                    }
                    else
                    {

                        // if the message list is not empty I would like to update only that messages, whose oid
                        // is already in the list because we definitly missed a cyclic counter event. Additionally we want to add
                        // those messages whose oids are not in the list.
                        // this assures that the message list has allways the same oid as written in the device (needed to handle paging)

                        var newMessages = new MessageLogEntries(MessageLogEntries);

                        foreach (var newElement in readMessageLog.Messages)
                        {
                            // Merges by OID: a matching entry is removed and the fresh one
                            // appended, so re-read entries move to the end. Example: held 1,2,3
                            // and read 2,4 yields 1,3,2,4.
                            var oldElement = newMessages.FirstOrDefault(x => x.OID.Equals(newElement.OID));
                            if (oldElement != null)
                            {
                                newMessages.Remove(oldElement);
                            }

                            newMessages.Add(newElement);
                        }

                        MessageLogEntries = newMessages;
                    }

                    // The OID of LastEntry becomes the start point of the next incremental read.
                    LastOID = readMessageLog.LastEntry.OID;

                    m_EventHandler?.Invoke(new NewMessageEventArgs { AllMessages = MessageLogEntries, NewMessages = readMessageLog.Messages, Update = true });
                }
            }
            finally
            {
                RegisterChannels();
            }
        }

        internal void OnAfterRuntimeModeChanged(object sender, RuntimeEventArgs e)
        {
            // Mode changes of other devices are ignored.
            if (e.Device == m_Device)
            {
                if (!e.Running)
                {
                    SetLastOnlineTime(m_Device);
                }
                else
                {
                    var lastTime = GetLastOnlineTime(m_Device);
                    // Zero ticks means this device has no recorded offline time, so a full read is
                    // forced. Otherwise the flag follows whether the gap exceeded 30 seconds, and
                    // a short gap clears it.
                    if (lastTime.Ticks > 0)
                    {
                        m_AfterOfflineToOnline = DateTime.Now > lastTime + new TimeSpan(0, 0, 30);
                    }
                    else
                    {
                        m_AfterOfflineToOnline = true;
                    }
                }
            }
        }

        private static DateTime GetLastOnlineTime(Device device)
        {
            lock (sWentToOffline)
            {
                if (sWentToOffline.ContainsKey(device.ID.ToString()))
                {
                    return sWentToOffline[device.ID.ToString()];
                }

                return new DateTime();
            }
        }

        private static void SetLastOnlineTime(Device device)
        {
            lock (sWentToOffline)
            {
                if (sWentToOffline.ContainsKey(device.ID.ToString()))
                {
                    sWentToOffline[device.ID.ToString()] = DateTime.Now;
                }
                else
                {
                    sWentToOffline.Add(device.ID.ToString(), DateTime.Now);
                }

            }
        }
    }
}
