using log4net;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business.Devices.ATC5300.Action
{
    /// <summary>
    /// Action Class for Read messages Data
    /// </summary>
    internal class ReadMessageLog : ATC5300DeviceAction, IReadMessageLog
    {
        #region Fields

        private readonly MessageLogEntries m_MessageLogEntries;

        /// <summary>
        /// Size of the device ring buffer. Each event takes 4 registers, so the buffer spans 400
        /// registers.
        /// </summary>
        private readonly ushort MAX_NUMBER_OF_EVENTS = 100;

        #endregion

        #region Constructor
        /// <summary>
        /// ReadMessageLog Constructor
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="actionText">action description</param>
        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText)
        {
            // Created once and only ever appended to by Execute, so repeated runs of the same
            // action add to the same list.
            m_MessageLogEntries = new MessageLogEntries();
            StartOID = 0;
        }
        #endregion


        #region Properties

        /// <summary>
        /// Get MessageLogEntries
        /// </summary>
        public IMessageLogEntries Messages
        {
            get { return m_MessageLogEntries; }
        }

        /// <summary>
        /// Get/Set OID for filter device messages with larger OID
        /// </summary>
        public uint StartOID { get; set; }

        /// <summary>
        /// Check if the message log needs update
        /// </summary>
        public bool Update { get; set; }

        /// <summary>
        /// Get/Set previously received device messages
        /// </summary>
        public IMessageLogEntries OldMessages { get; set; }

        /// <summary>
        /// Get Last Event
        /// </summary>
        IMessageLogEntry IReadMessageLog.LastEntry { get { return m_MessageLogEntries.LastOrDefault(); } }
        #endregion


        #region Execute
        /// <summary>
        /// ReadMessageLog Execute
        /// 1.Read MostRecentEventOffset
        /// 2.Read NumberOfEvents
        /// </summary>
        public override void Execute()
        {
            int eventsCount;

            // read the offset of the most recent evet
            ushort[] dataRead;
            if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("MostRecentEventOffset"), out dataRead))
            {
                // A failed header read is not reported as an error. The action ends with the entry
                // list left as it was.
                Status.Reset();
                return;
            }

            int offsetMostRecent = dataRead[0];

            // if counter reaches end of ringbuffer
            if (offsetMostRecent < 0)
                offsetMostRecent = MAX_NUMBER_OF_EVENTS - 1;

            // read the number of new events
            if (!ReceiveFromDevice(Device.ParameterSetProperties.Get<IAddress>("NumberOfEvents"), out dataRead))
            {
                Status.Reset();
                return;
            }

            uint numberOfEvent = dataRead[0];
            // In update mode the count comes from the distance between StartOID and the newest
            // offset, wrapped around the ring. For example, offset 5 with StartOID 98 gives 5-98+1
            // = -92, plus 100 = 8 events.
            if (Update && numberOfEvent != 1)
            {
                eventsCount = (int)(offsetMostRecent - StartOID + 1);
                if (eventsCount < 0)
                {
                    eventsCount = eventsCount + MAX_NUMBER_OF_EVENTS;
                }

                // no new errors, no need to update
                if (eventsCount == 0)
                    return;
            }
            else
            {
                // On a first read, or when the device reports exactly one event, the device's own
                // event count is used.
                eventsCount = (int) numberOfEvent;
            }

            // offset from where to start reading new events
            int offsetToStart = offsetMostRecent - eventsCount;
            // Wraps the start position back into the ring. For example, offset 3 with 10 events
            // gives -7, plus 100 = slot 93.
            if (offsetToStart < 0)
                offsetToStart = offsetToStart + MAX_NUMBER_OF_EVENTS;

            // create a address with offset to read
            var baseAddress = Device.ParameterSetProperties.Get<IAddress>("StartOfTheEventBuffer");
            // Each event is 4 registers, so slot n starts at base + n*4.
            var address = new Address((ushort)(baseAddress.RegisterAddress + offsetToStart * 4), 4);
            
            // update the maximum value of ProgressBarDialog
            ProgressBarDialog.SetMaximum((eventsCount - 1));

            uint eventId = (uint)offsetToStart;

            for (ushort index = 0; index < eventsCount; index++)
            {
                if (!ReceiveFromDevice(address, out dataRead))
                {
                    Status.SetError<ModbusExceptionError>();
                    return;
                }

                // The OID is the slot position plus one. Slot 99 maps to OID 0, and reaching it
                // marks the entries read so far as the last elements.
                uint oid = eventId + 1;
                if (oid == MAX_NUMBER_OF_EVENTS)
                {
                    oid = 0;
                    SetLastElement();
                }

                eventId++;

                var error = new ATC5300Message(dataRead, oid, false);

                // The first invalid record ends the read. Entries added before it stay in the
                // list.
                if (!error.IsValid)
                    return;

                m_MessageLogEntries.Add(error);

                address.RegisterAddress = (ushort) (address.RegisterAddress + 4);
                
                // After slot 99 (base + 396), reading continues from slot 0 and the slot counter
                // restarts.
                if (address.RegisterAddress > (ushort)(baseAddress.RegisterAddress + (MAX_NUMBER_OF_EVENTS - 1) * 4))
                {
                    address.RegisterAddress = baseAddress.RegisterAddress;
                    eventId = 0;
                }

                ProgressBarDialog.PerformStep(1d);
            }
        }

        /// <summary>
        /// Marks the trailing events that share the timestamp of the last event as last elements.
        /// </summary>
        private void SetLastElement()
        {
            // An empty list leaves nothing to mark.
            var lastMessage = m_MessageLogEntries.LastOrDefault();
            if (lastMessage == null)
                return;
            
            for (int index = m_MessageLogEntries.Count - 1; index >= 0; index--)
            {
                // Walks back from the newest entry and stops at the first one whose timestamp
                // differs, so only the trailing run with an equal timestamp is flagged.
                if (lastMessage.OID.DateTime.Ticks == m_MessageLogEntries[index].OID.DateTime.Ticks)
                {
                    m_MessageLogEntries[index].OID.LastElements = true;
                }
                else
                {
                    return;
                }
            }
        }
        #endregion
    }
}
