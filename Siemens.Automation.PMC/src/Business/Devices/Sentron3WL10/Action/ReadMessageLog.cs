/*
 * Reads the device's event log and trip log one entry at a time from consecutive register blocks
 * and merges them into one list by timestamp. Execute takes the head entry of each log from
 * GetNextEventEntry and GetNextTripEntry. Each of these reads registers into parameter-set
 * properties, advances its own address fields and counter, and returns null at the end of the log,
 * at its cap or on a failed read. When Update is set and OldMessages is given, reading stops once
 * neither head is newer than the newest known entry of its kind. New entries are appended to
 * Messages only after the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Protocols;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Protocols;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.Action
{
    /// <summary>
    /// IReadMessageLog is implemented explicitly, so Messages, LastEntry and the update settings
    /// are reachable only through that interface.
    /// </summary>
    public class ReadMessageLog : Sentron3WL10DeviceAction, IReadMessageLog
    {
        /// <summary>
        /// Collects the entries read by Execute and backs both Messages and LastEntry; each run
        /// appends to it.
        /// </summary>
        private readonly MessageLogEntries m_Messages;
        /// <summary>
        /// Each property serves as a decode buffer: a read stores raw registers in TransportValue,
        /// and Value is then read back to build the entry.
        /// </summary>
        private readonly IDeviceProperty m_EventTypeProperty;
        private readonly IDeviceProperty m_EventDateTimeProperty;
        private readonly IDeviceProperty m_TripNumberProperty;
        private readonly IDeviceProperty m_TripTypeProperty;
        private readonly IDeviceProperty m_TripTimeProperty;
        private readonly IDeviceProperty m_TripL1Property;
        private readonly IDeviceProperty m_TripL2Property;
        private readonly IDeviceProperty m_TripL3Property;
        private readonly IDeviceProperty m_TripNeProperty;
        private readonly IDeviceProperty m_TripContactWearProperty;
        private readonly IDeviceProperty m_TripParam1Property;
        private readonly IDeviceProperty m_TripParam2Property;
        private readonly IDeviceProperty m_TripParam3Property;

        /// <summary>
        /// Register addresses of the current log entry. They start at each property's
        /// RegisterAddress and advance by 4 for events or by 17 for trips after each entry that is
        /// read in full.
        /// </summary>
        private ushort m_EventTypeAddress;
        private ushort m_EventDateTimeAddress;
        private ushort m_TripNumberAddress;
        private ushort m_TripTypeAddress;
        private ushort m_TripTimeAddress;
        private ushort m_TripL1Address;
        private ushort m_TripL2Address;
        private ushort m_TripL3Address;
        private ushort m_TripNeAddress;
        private ushort m_TripContactWearAddress;
        /// <summary>
        /// Count the entries read so far, capped at 250 events and 30 trips. Like the addresses
        /// they are never reset, so a second Execute on the same instance continues after the last
        /// entry read.
        /// </summary>
        private ushort m_EventCounter;
        private ushort m_TripCounter;
        private ushort m_TripParam1Address;
        private ushort m_TripParam2Address;
        private ushort m_TripParam3Address;
        IMessageLogEntries IReadMessageLog.Messages { get { return m_Messages; } }
        uint IReadMessageLog.StartOID { get; set; }
        bool IReadMessageLog.Update { get; set; }
        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }
        IMessageLogEntry IReadMessageLog.LastEntry { get { return m_Messages.LastOrDefault(); } }

        /// <summary>
        /// Looks up each log property by name once; the addresses captured here point at the first
        /// entry of each log.
        /// </summary>
        public ReadMessageLog(Device device, string actionText) 
            : base(device, actionText)
        {
            m_Messages = new MessageLogEntries();
            m_EventTypeProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastEventType");
            m_EventTypeAddress = m_EventTypeProperty.RegisterAddress;
            m_EventDateTimeProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastEventTimeStamp");
            m_EventDateTimeAddress = m_EventDateTimeProperty.RegisterAddress;
            m_TripNumberProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripNumber");
            m_TripNumberAddress = m_TripNumberProperty.RegisterAddress;
            m_TripTypeProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripType");
            m_TripTypeAddress = m_TripTypeProperty.RegisterAddress;
            m_TripTimeProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripTimeStamp");
            m_TripTimeAddress = m_TripTimeProperty.RegisterAddress;
            m_TripL1Property = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripL1");
            m_TripL1Address = m_TripL1Property.RegisterAddress;
            m_TripL2Property = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripL2");
            m_TripL2Address = m_TripL2Property.RegisterAddress;
            m_TripL3Property = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripL3");
            m_TripL3Address = m_TripL3Property.RegisterAddress;
            m_TripNeProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripNe");
            m_TripNeAddress = m_TripNeProperty.RegisterAddress;
            m_TripContactWearProperty = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripContactWear");
            m_TripContactWearAddress = m_TripContactWearProperty.RegisterAddress;
            m_TripParam1Property = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripParameter1");
            m_TripParam1Address = m_TripParam1Property.RegisterAddress;
            m_TripParam2Property = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripParameter2");
            m_TripParam2Address = m_TripParam2Property.RegisterAddress;
            m_TripParam3Property = Device.ParameterSetProperties.Get<IDeviceProperty>("LastTripParameter3");
            m_TripParam3Address = m_TripParam3Property.RegisterAddress;
        }

        public override void Execute()
        {
            // 280 is the most steps the loop can take: 250 events plus 30 trips, with one step per
            // entry.
            ProgressBarDialog.SetMaximum(280);

            var newEntries = new List<IMessageLogEntry>();
            var modelView = (IReadMessageLog)this;
            // Default DateTime is the smallest value, so with no old entries of a kind, every read
            // entry of that kind counts as new.
            var lastEvent = new DateTime();
            var lastTrip = new DateTime();

            // Finds the newest old event timestamp and the newest old trip timestamp separately.
            // Each old entry must be a Sentron3WL10EventInst, otherwise the cast throws.
            if (modelView.Update && modelView.OldMessages != null)
            {
                if (modelView.OldMessages.Any(x => !((Sentron3WL10EventInst) x).TripMessage))
                    lastEvent = modelView.OldMessages.Where(x => !((Sentron3WL10EventInst) x).TripMessage).OrderBy(x => x.DateTime).Last().DateTime;
                if (modelView.OldMessages.Any(x => ((Sentron3WL10EventInst) x).TripMessage))
                    lastTrip = modelView.OldMessages.Where(x => ((Sentron3WL10EventInst) x).TripMessage).OrderBy(x => x.DateTime).Last().DateTime;
            }

            // finish is true while either log still has a head entry; when both logs are empty the
            // loop never runs and nothing is added.
            var eventMessage = GetNextEventEntry();
            var tripMessage = GetNextTripEntry();
            var finish = (tripMessage != null) || (eventMessage != null);
            while (finish)
            {
                // Example: lastEvent is T5 and lastTrip is T3, and the heads are an event at T5
                // and a trip at T2. Neither head is newer, so the loop ends without adding them.
                if (modelView.Update)
                {
                    if ((eventMessage == null || eventMessage.Timestamp <= lastEvent) && (tripMessage == null || tripMessage.Timestamp <= lastTrip))
                    {
                        finish = false;
                        continue;
                    }
                }
                // The newer head is taken first, and the event wins on equal timestamps. For
                // example, with a trip at 10:05 and an event at 10:02, the trip is added and the
                // next trip is read, while the event head stays in place.
                if (eventMessage == null || (tripMessage != null && tripMessage.Timestamp > eventMessage.Timestamp))
                {
                    newEntries.Add(tripMessage);
                    tripMessage = GetNextTripEntry(); 
                }
                else
                {
                    newEntries.Add(eventMessage);
                    eventMessage = GetNextEventEntry();
                }
                // Each pass consumes one entry, so the two caps bound the loop to at most 280
                // passes.
                finish = (tripMessage != null) || (eventMessage != null);
                ProgressBarDialog.PerformStep(1d);
            }
            ProgressBarDialog.SetCurrentProgress(100d);
            // Entries join Messages only here, in the order in which they were taken.
            m_Messages.AddRange(newEntries);
        }

        /// <summary>
        /// Returns null once 250 events have been read, when the type reads 0, or when either read
        /// fails. The address and counter advance only after both reads succeed, so after a failure
        /// the same entry is read next time.
        /// </summary>
        private Sentron3WL10EventInst GetNextEventEntry()
        {
            ushort[] data;
            if (m_EventCounter >= 250)
                return null;
            if (!ReceiveFromDevice(new Address(m_EventTypeAddress, 1), out data)) return null;
            m_EventTypeProperty.TransportValue = data;
            if (m_EventTypeProperty.Value.ToUInt() == 0)
                return null;
            if (!ReceiveFromDevice(new Address(m_EventDateTimeAddress, 3), out data)) return null;
            m_EventDateTimeProperty.TransportValue = data;

            // An event entry spans 4 registers: 1 for the type and 3 for the timestamp.
            m_EventTypeAddress += 4;
            m_EventDateTimeAddress += 4;
            m_EventCounter++;
            return
                Sentron3WL10EventFactory.CreateEventMessage(m_EventDateTimeProperty.Value.ToDateTime(),
                    m_EventTypeProperty.Value.ToInt(), Device);
        }

        /// <summary>
        /// Reads the eleven fields of the next trip entry in turn. It returns null in the same
        /// cases as GetNextEventEntry: 30 entries already read, trip number 0, or any failed read.
        /// </summary>
        private Sentron3WL10EventInst GetNextTripEntry()
        {
            ushort[] data;
            if (m_TripCounter >= 30)
                return null;
            if (!ReceiveFromDevice(new Address(m_TripNumberAddress, 1), out data)) return null;
            m_TripNumberProperty.TransportValue = data;
            if (m_TripNumberProperty.Value.ToUInt() == 0)
                return null;
            if (!ReceiveFromDevice(new Address(m_TripTypeAddress, 1), out data)) return null;
            m_TripTypeProperty.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripTimeAddress, 3), out data)) return null;
            m_TripTimeProperty.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripL1Address, 2), out data)) return null;
            m_TripL1Property.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripL2Address, 2), out data)) return null;
            m_TripL2Property.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripL3Address, 2), out data)) return null;
            m_TripL3Property.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripNeAddress, 2), out data)) return null;
            m_TripNeProperty.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripContactWearAddress, 1), out data)) return null;
            m_TripContactWearProperty.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripParam1Address, 1), out data)) return null;
            m_TripParam1Property.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripParam2Address, 1), out data)) return null;
            m_TripParam2Property.TransportValue = data;
            if (!ReceiveFromDevice(new Address(m_TripParam3Address, 1), out data)) return null;
            m_TripParam3Property.TransportValue = data;
            
            // A trip entry spans 17 registers: 1 each for number and type, 3 for the time, 2 each
            // for L1, L2, L3 and Ne, and 1 each for contact wear and the three parameters.
            m_TripNumberAddress += 17;
            m_TripTypeAddress += 17;
            m_TripTimeAddress += 17;
            m_TripL1Address += 17;
            m_TripL2Address += 17;
            m_TripL3Address += 17;
            m_TripNeAddress += 17;
            m_TripContactWearAddress += 17;
            m_TripParam1Address += 17;
            m_TripParam2Address += 17;
            m_TripParam3Address += 17;
            m_TripCounter++;
            return Sentron3WL10EventFactory.CreateTripMessage(m_TripTimeProperty.Value.ToDateTime(), m_TripTypeProperty.Value.ToInt(),
                m_TripNumberProperty, m_TripL1Property, m_TripL2Property, m_TripL3Property, m_TripNeProperty,
                m_TripContactWearProperty, m_TripParam1Property, m_TripParam2Property, m_TripParam3Property, Device);
        }
    }
}
