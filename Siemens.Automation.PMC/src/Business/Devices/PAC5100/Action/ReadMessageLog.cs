/*
 * Reads the PAC5100 event message log. It builds a list of log-slot parameters, ten each for dips,
 * swells and voltage interruptions, filtered by RequestedMessageLogType. It then reads each slot's
 * registers from the device and turns every slot whose start-time status value is below 1 into a
 * PAC5100Message. Voltage, duration and influenced phases are decoded from fixed offsets of that
 * slot's raw register buffer. The device time zone is read once per Execute and attached to every
 * entry. Execute does not clear the collection, so repeated calls append.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC5100.Action
{
    using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
    using Siemens.Automation.PMC.Protocols;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ReadMessageLog : PAC5100DeviceAction, IReadMessageLog
    {
        /// <summary>
        /// Created in the constructor, so it is never null, and both Messages views expose this
        /// same instance.
        /// </summary>
        private MessageLogEntries m_Messages;

        public MessageEventType RequestedMessageLogType { get; set; }

        public MessageLogEntries Messages
        {
            get { return this.m_Messages; }
        }

        IMessageLogEntries IReadMessageLog.Messages
        {
            get { return this.m_Messages; }
        }

        uint IReadMessageLog.StartOID { get; set; }

        bool IReadMessageLog.Update { get; set; }

        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        IMessageLogEntry IReadMessageLog.LastEntry
        {
            // Returns null while no entry has been added.
            get { return this.m_Messages.LastOrDefault(); }
        }

        public ReadMessageLog(Device device, String actionText) : base (device, actionText)
        {
            m_Messages = new MessageLogEntries();
            // The default of All makes Execute request all three event families.
            this.RequestedMessageLogType = MessageEventType.All;
        }

        public override void Execute()
        {
            List<Business.Properties.IParameterSetItem> properties = new List<Business.Properties.IParameterSetItem>();

            // With All the order is DIP1, Swell1, VInter1, DIP2 and so on, 30 slots in total; a
            // single type gives 10.
            for (int i = 1; i <= 10; i++)
            {
                if (this.RequestedMessageLogType == MessageEventType.DIP || (this.RequestedMessageLogType == MessageEventType.All))
                {
                    properties.Add(this.Device.ParameterSetChannels.Get("DIP" + i));
                }

                if ((this.RequestedMessageLogType == MessageEventType.Swell || this.RequestedMessageLogType == MessageEventType.All))
                {
                    properties.Add(this.Device.ParameterSetChannels.Get("Swell" + i));
                }

                if (this.RequestedMessageLogType == MessageEventType.VInter || this.RequestedMessageLogType == MessageEventType.All)
                {
                    properties.Add(this.Device.ParameterSetChannels.Get("VInter" + i));
                }
            }

            TimeZoneInfo timeZone = TimeZoneReaderFactory.CreateTimeZoneReader(this).ReadTimeZoneInfo();

            // The index advances only when an entry is kept, so OIDs stay contiguous: if DIP1 and
            // Swell1 are kept and VInter1 is dropped, DIP2 gets OID 3.
            uint index = 1;
            foreach (Business.Properties.IParameterSetItem property in properties)
            {
                ushort[] values;
                // A slot whose read fails is skipped without adding an entry.
                if (this.ReceiveFromDevice((IAddress)property, out values))
                {
                    var starttimestate = this.Device.ParameterSetChannels.Get<Business.Properties.ICompoundElement>(property.Name + "/StarTime_Status");
                    // Only a status value of 0 keeps the slot; any larger value drops it.
                    if (starttimestate.GetBitCrumbValue(values) < 1)
                    {
                        AddEnty(property, values, index++, timeZone);
                    }
                }
            }
        }

        private void AddEnty(Business.Properties.IParameterSetItem property, ushort[] values, uint oid, TimeZoneInfo timeZone)
        {
            string unit = this.Device.ParameterSetChannels.Get<Business.Properties.IChannel>(property.Name + "/Voltage").Unit;

            // The decoded ticks are re-wrapped with Kind set to Utc, and the device time zone
            // travels separately on the entry.
            DateTime timestamp = new DateTime(Properties.TypeConverters.TransportValueConverter.TransportValueToPACTimestamp(values).Ticks, DateTimeKind.Utc);

            // The name, voltage and duration delegates capture property, values and unit and run
            // only when read. InfluencedPhases is resolved immediately.
            PAC5100Message entry = new PAC5100Message()
            {
                Timestamp = timestamp,
                TimeZoneInfo = timeZone,
                OID = new OID(oid),
                EventName = () => property.Text,
                VoltageName = () => this.Device.ParameterSetChannels.Get(property.Name + "/Voltage").Text,
                Voltage = () => GetVoltage(values, unit),
                TimeDurationName = () => this.Device.ParameterSetChannels.Get(property.Name + "/TimeDuration").Text,
                TimeDuration = () => GetTimeDuration(values),
                InfluencedPhasesName = () => this.Device.ParameterSetChannels.Get(property.Name + "/InfluencedPhases").Text,
                InfluencedPhases = GetInfluencedPhases(values, property.Name)
            };
            // EventType comes from the name prefix; a name matching none of the three leaves the
            // default.
            if (property.Name.StartsWith("DIP"))
            {
                entry.EventType = MessageEventType.DIP;
            }
            else if (property.Name.StartsWith("Swell"))
            {
                entry.EventType = MessageEventType.Swell;
            }
            else if (property.Name.StartsWith("VInter"))
            {
                entry.EventType = MessageEventType.VInter;
            }
            entry.ApplyResources(this.Device);
            this.m_Messages.Add(entry);
        }

        private static string GetTimeDuration(ushort[] values)
        {
            // Words 6 and 7 of the slot buffer hold the duration in seconds as a float.
            float remainingSeconds = Properties.TypeConverters.TransportValueConverter.TransportValueToFloat(values.Skip(6).Take(2).ToArray());

            // Example: 3725.5 s becomes 3725500 ms, then 3725 s, giving 1 h, 2 min, 5 s and 500
            // ms, printed as "01:02:05.500". Hours above 99 print with more digits.
            ulong totalMilliseconds = (ulong)Math.Round((double)remainingSeconds * 1000);
            uint totalSeconds = (uint)(totalMilliseconds / 1000);

            uint hours = totalSeconds / 3600;
            uint minutes = (totalSeconds - hours * 3600) / 60;
            uint seconds = totalSeconds - (hours * 3600 + minutes * 60);

            // The duration is rounded to whole milliseconds before splitting, so 59.9996 s
            // carries into the seconds and prints as "00:01:00.000".
            uint milliseconds = (uint)(totalMilliseconds % 1000);

            return String.Format("{0}:{1}:{2}.{3}", hours.ToString("00"), minutes.ToString("00"), seconds.ToString("00"), milliseconds.ToString("000"));
        }

        private static string GetVoltage(ushort[] values, string unit)
        {
            // Words 4 and 5 hold the voltage as a float. For example, 207.456 prints as "207.46"
            // followed by the channel unit. The separator follows the current culture.
            float voltage = Properties.TypeConverters.TransportValueConverter.TransportValueToFloat(values.Skip(4).Take(2).ToArray());

            return voltage.ToString("0.00") + " " + unit;
        }

        private List<string> GetInfluencedPhases(ushort[] values, String propertyName)
        {
            List<string> influencedPhases = new List<string>();

            // Phases are checked in this fixed order, and the result keeps that order, holding
            // each set flag's channel Text.
            foreach (string phase in new List<string> { "Va", "Vb", "Vc", "Vab", "Vbc", "Vca" })
            {
                var bitCrumb = this.Device.ParameterSetChannels.Get<Business.Properties.ICompoundElement>(propertyName + "/InfluencedPhases_" + phase);
                if (bitCrumb.GetBitCrumbValue(values) > 0)
                {
                    influencedPhases.Add(bitCrumb.Text);
                }
            }

            return influencedPhases;
        }
    }
}
