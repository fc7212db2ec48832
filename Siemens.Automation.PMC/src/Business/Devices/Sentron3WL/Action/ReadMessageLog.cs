/*
 * Reads up to five trip entries and ten warning entries from the DS51 diagnostic log channels of a
 * 3WL device and turns each valid value into a message log entry. Execute connects and reads each
 * channel with a short retry. It resolves each entry's texts through GetEventBoilerPlates,
 * disconnects in a finally block and appends the collected entries to m_Messages in timestamp
 * order. When the Update flag is set, FilterEvents then drops entries whose OID timestamp already
 * appears in OldMessages, so callers must set OldMessages before running with Update. Trip and
 * warning codes share one number range for GetEventBoilerPlates because warning codes are raised
 * by c_WARNING_OFFSET.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
using Siemens.Automation.PMC.Data;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    public class ReadMessageLog : Sentron3WLDeviceAction, IReadMessageLog
    {
        #region Private Fields

        /// <summary>
        /// Warning codes are shifted by this amount so GetEventBoilerPlates can tell them from trip
        /// codes: an event number below 200 is treated as a trip, and 200 or above as a warning.
        /// </summary>
        private const ushort c_WARNING_OFFSET = 200;
        /// <summary>
        /// Created once in the constructor and only appended to or filtered by Execute, so repeated
        /// runs on the same instance add to the entries already held. Messages and LastEntry expose
        /// it.
        /// </summary>
        private MessageLogEntries m_Messages;

        #endregion

        #region Public Access

        IMessageLogEntries IReadMessageLog.Messages
        {
            get { return m_Messages; }
        }

        uint IReadMessageLog.StartOID { get; set; }

        bool IReadMessageLog.Update { get; set; }

        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        IMessageLogEntry IReadMessageLog.LastEntry
        {
            // Gives the last entry appended, which after a single run is the one with the latest
            // timestamp. It is null when nothing has been read.
            get { return m_Messages.LastOrDefault(); }
        }

        #endregion

        #region C'tor

        public ReadMessageLog(Device device, string actionText) : base(device, actionText)
        {
            m_Messages = new MessageLogEntries();
        }

        #endregion

        #region Public Methods

        public override void Execute()
        {
            // Entries are gathered here and moved into m_Messages only after every channel has
            // been processed, so a TimeoutError return leaves m_Messages unchanged.
            List<IMessageLogEntry> singleEntries = new List<IMessageLogEntry>(32);

            // The 15 steps are one per trip channel (5) plus one per warning channel (10).
            ProgressBarDialog.SetMaximum(15);

            // If the connection fails, the action ends with a TimeoutError before the try block,
            // so no channel is read and no Disconnect is issued.
            if (!Device.CommunicationChannel.Connect(Resource.OnlineValueMonitorActionText).IsConnected())
            {
                Status.SetError<TimeoutError>();
                return;
            }

            try
            {
                List<IRuntimeInfo> trips = new List<IRuntimeInfo>();
                trips.Add( Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagTripLog/Diag_1st_Trip"));
                trips.Add(Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagTripLog/Diag_2nd_Trip"));
                trips.Add(Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagTripLog/Diag_3rd_Trip"));
                trips.Add(Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagTripLog/Diag_4th_Trip"));
                trips.Add(Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagTripLog/Diag_5th_Trip"));

                foreach (IRuntimeInfo item in trips)
                {
                    // Each channel gets at most two reads. A valid value adds an entry and sets -1
                    // to end the loop, and an invalid-data answer (device not ready) also ends it.
                    // A null result or a transfer that is neither valid nor invalid uses up one
                    // try. After two such reads the loop ends and the channel is skipped with no
                    // entry.
                    int numberOfTries = 2;
                    while (numberOfTries > 0)
                    {
                        ChannelValueEventArgs values = item.GetChannelValue();
                        if (values != null)
                        {
                            if (values.DataTransfer.IsValidData())
                            {
                                // Trip codes are passed unchanged, so they stay below
                                // c_WARNING_OFFSET and are looked up in the trip drop-down list.
                                var boilerPlates = GetEventBoilerPlates(Convert.ToUInt16(values.Value));
                                // The OID is built from the low 32 bits of the timestamp ticks,
                                // for example Ticks 0x1_0000_0005 gives OID 5. It also carries the
                                // full DateTime, which FilterEvents compares. Every entry is given
                                // the UTC zone.
                                IMessageLogEntry entry = new Message
                                {
                                    Timestamp = values.Timestamp,
                                    TimeZoneInfo = TimeZoneInfo.Utc,
                                    OID = new OID((uint)(values.Timestamp.Ticks & 0xFFFFFFFFL)) { DateTime = values.Timestamp },
                                    BoilerPlates = boilerPlates,
                                    MessageType = MessageType.Alert
                                };
                                entry.ApplyResources(Device);
                                singleEntries.Add(entry);
                                numberOfTries = -1;
                            }
                            else
                            {
                                if (values.DataTransfer.IsInvalidData())
                                {
                                    // device status is "not ready" or similar -> no data available
                                    numberOfTries = -1;
                                }
                                else
                                {
                                    // should not happen so tring same element again
                                    if (numberOfTries > 0)
                                    {
                                        numberOfTries--;
                                    }
                                    else
                                    {
                                        Status.SetError<TimeoutError>();
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (numberOfTries > 0)
                            {
                                numberOfTries--;
                            }
                            else
                            {
                                Status.SetError<TimeoutError>();
                                return;
                            }
                        }
                    }

                    // The progress bar advances once per channel, whether or not an entry was
                    // produced.
                    ProgressBarDialog.PerformStep(1);
                }

                List<IRuntimeInfo> warnings = new List<IRuntimeInfo>
                {
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_1st_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_2nd_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_3rd_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_4th_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_5th_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_6th_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_7th_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_8th_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_9th_Warning"),
                    Device.ParameterSetChannels.Get<IRuntimeInfo>(@"DS51/DiagWarningLog/Diag_10th_Warning")
                };

                foreach (IRuntimeInfo item in warnings)
                {
                    int numberOfTries = 2;
                    while (numberOfTries > 0)
                    {
                        ChannelValueEventArgs values = item.GetChannelValue();
                        if (values != null)
                        {
                            if (values.DataTransfer.IsValidData())
                            {
                                // Adding c_WARNING_OFFSET lifts the warning code above the trip
                                // range, so a raw warning value of 3 becomes event 203 and is
                                // resolved against the warning list as "3".
                                var boilerPlates = GetEventBoilerPlates(Convert.ToUInt16(values.Value + c_WARNING_OFFSET));

                                IMessageLogEntry entry = new Message
                                {
                                    Timestamp = values.Timestamp,
                                    TimeZoneInfo = TimeZoneInfo.Utc,
                                    OID = new OID((uint)(values.Timestamp.Ticks & 0xFFFFFFFFL)) { DateTime = values.Timestamp },
                                    BoilerPlates = boilerPlates,
                                    MessageType = MessageType.Warning
                                };
                                entry.ApplyResources(Device);
                                singleEntries.Add(entry);
                                numberOfTries = -1;
                            }
                            else
                            {
                                if (values.DataTransfer.IsInvalidData())
                                {
                                    // device status is "not ready" or similar -> no data available
                                    numberOfTries = -1;
                                }
                                else
                                {
                                    // should not happen so tring same element again
                                    if (numberOfTries > 0)
                                    {
                                        numberOfTries--;
                                    }
                                    else
                                    {
                                        Status.SetError<TimeoutError>();
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (numberOfTries > 0)
                            {
                                numberOfTries--;
                            }
                            else
                            {
                                Status.SetError<TimeoutError>();
                                return;
                            }
                        }
                    }
                    ProgressBarDialog.PerformStep(1);
                }
            }
            finally
            {
                // This runs on every exit from the try, including the TimeoutError returns and
                // exceptions, so a connected channel is released.
                Device.CommunicationChannel.Disconnect();
            }

            // Trips and warnings are merged into one sequence ordered by DateTime before being
            // appended.
            m_Messages.AddRange(singleEntries.OrderBy(x => x.DateTime));

            if (((IReadMessageLog)this).Update)
            {
                FilterEvents();
            }

            // Reached only when all fifteen channels were processed. Status is reset, and the
            // final step of 100 exceeds the 15-step maximum set above.
            Status.Reset();
            ProgressBarDialog.PerformStep(100);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Removes new entries whose OID timestamp ticks match those of any entry in OldMessages,
        /// so re-reading a log already shown keeps only entries not seen before. Matches are
        /// collected first and removed afterwards, so m_Messages is not changed while the foreach
        /// walks it.
        /// </summary>
        private void FilterEvents()
        {
            List<IMessageLogEntry> entriesToRemove = new List<IMessageLogEntry>();

            foreach (IMessageLogEntry entryNew in m_Messages)
            {
                if (((IReadMessageLog)this).OldMessages.Any(x => x.OID.DateTime.Ticks == entryNew.OID.DateTime.Ticks))
                {
                    entriesToRemove.Add(entryNew);
                }
            }

            entriesToRemove.ForEach(x => m_Messages.Remove(x));
        }

        /// <summary>
        /// Returns two strings for an event number. By default these are the number as invariant
        /// text and null; when a matching drop-down item is found they are replaced by its
        /// DisplayMember and Name. Numbers below c_WARNING_OFFSET are looked up unchanged in the
        /// first trip channel's list. Other numbers have the offset subtracted and are looked up in
        /// the first warning channel's list, so 203 looks up "3". If the channel or its list is
        /// missing, the defaults are returned.
        /// </summary>
        private string[] GetEventBoilerPlates(ushort eventNo)
        {
            string[] eventBoilerPlates = new string[] {eventNo.ToString(CultureInfo.InvariantCulture), null};
            IChannel dropDownChannel;
            string valueMember;

            if (eventNo < c_WARNING_OFFSET)
            {
                dropDownChannel = Device.ParameterSetChannels.Get<IChannel>(@"DS51/DiagTripLog/Diag_1st_Trip");
                valueMember = eventNo.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                dropDownChannel = Device.ParameterSetChannels.Get<IChannel>(@"DS51/DiagWarningLog/Diag_1st_Warning");
                valueMember = Convert.ToString(eventNo - c_WARNING_OFFSET);
            }

            if (dropDownChannel != null && dropDownChannel.DropDownCollection != null)
            {
                DropDownListItem item = dropDownChannel.DropDownCollection.FindItemByValueMember(valueMember);
                if (item != null)
                {
                    eventBoilerPlates[0] = item.DisplayMember;
                    eventBoilerPlates[1] = item.Name;
                }
            }

            return eventBoilerPlates;
        }

        #endregion
    }
}
