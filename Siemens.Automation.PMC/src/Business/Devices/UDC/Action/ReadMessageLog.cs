/*
 * Reads a device's message log over a UDC HTTP connection and exposes it through IReadMessageLog.
 * Execute gets the raw entries from a UdcMessageValueReader, turns each into a Message with a
 * mapped severity and a UTC timestamp, sorts them and appends them to m_Messages. Messages and
 * LastEntry read from that same list. Any failure marks the action's status with
 * CommandFailedError instead of throwing.
 */
using System.Linq;
using System.Collections.Generic;

using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.UdcClient.Models.Responses;
using Siemens.Automation.PMC.Data;

namespace Siemens.Automation.PMC.Business.Devices.UDC.Action
{
    public class ReadMessageLog : UDCDeviceAction, IReadMessageLog
    {
        /// <summary>
        /// Execute only ever appends to this list, so a second run adds its batch after the first.
        /// </summary>
        private readonly MessageLogEntries m_Messages;

        IMessageLogEntries IReadMessageLog.Messages => m_Messages;
        uint IReadMessageLog.StartOID { get; set; }
        bool IReadMessageLog.Update { get; set; }
        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }
        /// <summary>
        /// Null while no entries have been read.
        /// </summary>
        IMessageLogEntry IReadMessageLog.LastEntry => m_Messages.LastOrDefault();

        public ReadMessageLog(Device device, string actionText) : base(device, actionText)
        {
            m_Messages = new MessageLogEntries();
        }

        public override void Execute()
        {
            var listMessages = new List<IMessageLogEntry>();
            var messageValueReader = new UdcMessageValueReader(this, HttpCommunicationContext);

            try
            {
                var messageDictionary = messageValueReader.Read(80);
                // A null result adds nothing and is not reported as an error.
                if (messageDictionary != null)
                {
                    ProgressBarDialog.SetMaximum(15);
                    foreach (var entry in messageDictionary)
                    {
                        // The timestamp uses DisplayTime, or DisplayTimeStamp when that is null; a
                        // value that cannot be parsed throws into the catch below.
                        var newMessage = new Message
                        {
                            OID = new OID((uint) entry.Value.Oid),
                            MessageType = GetMessageType(entry.Value.Severity),
                            Timestamp = System.DateTimeOffset.Parse(entry.Value.DisplayTime ?? entry.Value.DisplayTimeStamp).UtcDateTime,
                            Text = entry.Value.DisplayText
                        };
                        listMessages.Add(newMessage);
                    }

                    // Entries are added only after the whole batch converts, so a failure partway
                    // leaves m_Messages unchanged.
                    m_Messages.AddRange(listMessages.OrderBy(x => x.DateTime));
                    ProgressBarDialog.PerformStep(80);
                }
            }
            catch (System.Exception)
            {
                Status.SetError<CommandFailedError>();
                return;
            }

        }

        /// <summary>
        /// Matching is exact and case-sensitive, so any other value, such as "Alarm", throws and
        /// makes Execute report CommandFailedError.
        /// </summary>
        private static MessageType GetMessageType(string displayText)
        {
            switch (displayText)
            {
                case "alarm": return MessageType.Alert;
                case "warning": return MessageType.Warning;
                case "information": return MessageType.Info;
                default: throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
