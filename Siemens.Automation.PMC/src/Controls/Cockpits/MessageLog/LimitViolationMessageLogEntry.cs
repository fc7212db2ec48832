/*
 * Builds the detail rows for limit-violation log entries and picks the entry class for each raw
 * log record. The factory reads a big-endian 16-bit event ID at byte offset 20 of the record. From
 * it, it chooses a limit-violation entry, an arc-flash-protection entry or a plain
 * MessageLogEntry. The limit-violation entry turns its escort values into six labelled
 * property-grid rows, taking the labels from the BDSDevice parameter dictionaries.
 */
using System;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices.BDS;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.MessageLog
{
    internal class LimitViolationMessageLogEntry : MessageLogEntry, IMessageLogEntry
    {
        public LimitViolationMessageLogEntry() { }

        public LimitViolationMessageLogEntry(byte[] content, bool mccbOID = true) : base(content, mccbOID) { }

        #region IMessageLogEntry members

        /// <summary>
        /// Explicit interface implementation, so these details are reached only through an
        /// IMessageLogEntry reference. Escort values are read by position: 0 measurement, 1
        /// hysteresis, 2 pickup delay, 3 source ID, 4 limit value, 5 limit number. When any exist,
        /// at least six must be present or the indexing fails.
        /// </summary>
        PropertyGridProperties IMessageLogEntry.Details
        {
            get
            {
                var details = new PropertyGridProperties("...");

                var categoryGeneral = BDSDevice.ParameterSet.DictionaryProperties["General"];

                // With no escort values every row still appears, holding 0 or an empty string.
                var hasEscortValues = EscortValues.Any();

                details.Add(new PropertyGridProperty(Resource.MessageLog_Measurement,
                    hasEscortValues
                        ? EscortValues[0].ToFloat()
                        : default(float),
                    categoryGeneral.Text));

                details.Add(new PropertyGridProperty(BDSDevice.ParameterSet.DictionaryProperties["LIMIT0_PARA_STLIMITPARAM_LIMIT_HYSTERESIS"].Text,
                    hasEscortValues
                        ? EscortValues[1].ToFloat()
                        : default(float),
                    categoryGeneral.Text, 1));

                details.Add(new PropertyGridProperty(BDSDevice.ParameterSet.DictionaryProperties["LIMIT0_PARA_STLIMITPARAM_LIMIT_PICKUP_DELAY"].Text,
                    hasEscortValues
                        ? EscortValues[2].ToUInt()
                        : default(uint),
                    categoryGeneral.Text, 2));

                // The source is stored as a numeric ID and shown as the text of the matching
                // MCCBDevice channel.
                details.Add(new PropertyGridProperty(BDSDevice.ParameterSet.DictionaryProperties["LIMIT0_PARA_STLIMITPARAM_LIMIT_SOURCE"].Text,
                    hasEscortValues
                        ? MCCBDevice.ParameterSet.GetChannelBySourceId((int)EscortValues[3].ToUInt()).Text
                        : string.Empty,
                    categoryGeneral.Text, 3));

                details.Add(new PropertyGridProperty(BDSDevice.ParameterSet.DictionaryProperties["LIMIT0_PARA_STLIMITPARAM_LIMIT_VALUE"].Text,
                    hasEscortValues
                        ? EscortValues[4].ToFloat()
                        : default(float),
                    categoryGeneral.Text, 4));

                details.Add(new PropertyGridProperty(Resource.MessageLog_LimitNumber,
                    hasEscortValues
                        ? EscortValues[5].ToUInt()
                        : default(uint),
                    categoryGeneral.Text, 5));

                return details;
            }
        }

        #endregion
    }

    internal static class MessageLogEntryFactory
    {
        public static IMessageLogEntry CreateMessageLogEntry(byte[] content, bool mccbOID = true)
        {
            IMessageLogEntry messageLogEntry;

            // The record must hold at least 22 bytes, since two bytes are read from offset 20.
            var eventId = new EventId(PMC.Utils.Converter.BigEndianConverter.ToUInt16(content, 20));

            // The start and end events for both the lower and the upper threshold all get the
            // limit-violation detail rows.
            if (eventId == EventId.LimitViolationLowerThreshold ||
                eventId == EventId.LimitViolationLowerThresholdEnd ||
                eventId == EventId.LimitViolationUpperThreshold ||
                eventId == EventId.LimitViolationUpperThresholdEnd)
            {
                messageLogEntry = new LimitViolationMessageLogEntry(content, mccbOID);
            }
            else if (eventId == EventId.ArcFlashProtectionChanged)
            {
                messageLogEntry = new ArcFlashProtectionMessageLogEntry(content, mccbOID);
            }
            else
            {
                messageLogEntry = new MessageLogEntry(content, mccbOID);
            }

            return messageLogEntry;
        }
    }
}
