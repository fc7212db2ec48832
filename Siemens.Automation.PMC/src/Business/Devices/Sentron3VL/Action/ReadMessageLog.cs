/*
 * Reads a device's diagnostic trip and warning logs from its parameter channels and turns each
 * valid entry into a message-log entry. Execute connects, reads five trip slots and, unless the
 * device is tagged COM21 or COM20, ten warning slots. Each valid value becomes an Alert or Warning
 * message whose text comes from GetEventBoilerPlates. Messages are sorted by time and added to the
 * entries exposed through IReadMessageLog only when no slot read fails. The channel is
 * disconnected however Execute ends.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3VL.Action {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
    using Siemens.Automation.PMC.Data;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Business.Communication;

    public class ReadMessageLog : Sentron3VLDeviceAction, IReadMessageLog {
        /// <summary>
        /// Warning codes are raised by this amount so trips and warnings share one ushort code
        /// space: codes below 200 are trips, and warning code 5 travels as 205.
        /// </summary>
        private const ushort c_WARNING_OFFSET = 200;

        public ReadMessageLog(Device device, string actionText)
            : base(device, actionText) {
            // Created once per action; each successful Execute appends to it rather than replacing
            // it, so entries from earlier runs stay.
            m_Messages = new MessageLogEntries();

        }

        private readonly MessageLogEntries m_Messages;
        IMessageLogEntries IReadMessageLog.Messages { get { return m_Messages; } }

        uint IReadMessageLog.StartOID { get; set; }

        bool IReadMessageLog.Update { get; set; }

        IMessageLogEntries IReadMessageLog.OldMessages { get; set; }

        /// <summary>
        /// m_Messages is filled in DateTime order per run, so this is the latest entry of the most
        /// recent run, or null when nothing has been read.
        /// </summary>
        IMessageLogEntry IReadMessageLog.LastEntry { get { return m_Messages.LastOrDefault(); } }

        public override void Execute() {

            var messageList = new List<IMessageLogEntry>(32);

            ProgressBarDialog.SetMaximum(this.Device.Tags.Contains("COM21") || this.Device.Tags.Contains("COM20") ? 5 : 15);

            // Ids are handed out in read order across trips and then warnings, and only valid
            // entries take one. With 3 valid trips, the first valid warning gets id 4.
            var entryId = 1u;

            var lastTrips = new List<IRuntimeInfo> {
                                                       Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagTripLog/Diag_1st_Trip"),
                                                       Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagTripLog/Diag_2nd_Trip"),
                                                       Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagTripLog/Diag_3rd_Trip"),
                                                       Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagTripLog/Diag_4th_Trip"),
                                                       Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagTripLog/Diag_5th_Trip")
                                                   };


            // A failed connect sets a timeout error and returns before the try block, so no
            // disconnect is attempted and no messages are added.
            var state = Device.CommunicationChannel.Connect(PMC.Properties.Resource.OnlineValueMonitorActionText, null);
            if (!state.IsConnected())
            {
                Status.SetError<TimeoutError>();
                return;
            }

            try {


                foreach (var lastTrip in lastTrips) {

                    var channelValue = lastTrip.GetChannelValue();

                    // A null channel value aborts the whole read with a timeout, discarding
                    // everything collected so far.
                    if (channelValue != null) {
                        // Data flagged invalid is skipped with no message and no id. Any other
                        // non-valid transfer state is treated as a timeout and aborts.
                        if (channelValue.DataTransfer.IsValidData()) {
                            // Trip codes are passed unshifted, so GetEventBoilerPlates looks them
                            // up as trips only while they stay below 200.
                            var boilerPlates = GetEventBoilerPlates(Convert.ToUInt16(channelValue.Value));
                            var msg = new Message {
                                                      Timestamp = channelValue.Timestamp,
                                                      TimeZoneInfo = TimeZoneInfo.Utc,
                                                      OID = new OID(entryId++),
                                                      BoilerPlates = boilerPlates,
                                                      MessageType = MessageType.Alert
                                                  };

                            msg.ApplyResources(Device);

                            messageList.Add(msg);

                        }
                        else if (!channelValue.DataTransfer.IsInvalidData()) {
                            Status.SetError<TimeoutError>();
                            return;
                        }
                    }
                    else {
                        Status.SetError<TimeoutError>();
                        return;
                    }

                    ProgressBarDialog.PerformStep(1d);
                }

                // Devices tagged COM21 or COM20 are given only the trip log.
                if (!this.Device.Tags.Contains("COM21") && !this.Device.Tags.Contains("COM20")) {

                    var lastWarnings = new List<IRuntimeInfo> {
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_1st_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_2nd_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_3rd_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_4th_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_5th_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_6th_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_7th_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_8th_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_9th_Warning"),
                                                                  Device.ParameterSetChannels.Get<IRuntimeInfo>("DS51/DiagWarningLog/Diag_10th_Warning")
                                                              };

                    foreach (var lastWarning in lastWarnings) {

                        var channelValue = lastWarning.GetChannelValue();

                        if (channelValue != null) {
                            if (channelValue.DataTransfer.IsValidData()) {
                                // Adding the offset routes the code to the warning lookup, which
                                // subtracts it again: raw 3 becomes 203 here and is looked up as
                                // 3.
                                var boilerPlates = GetEventBoilerPlates(Convert.ToUInt16(channelValue.Value + c_WARNING_OFFSET));
                                var msg = new Message {
                                                          Timestamp = channelValue.Timestamp,
                                                          TimeZoneInfo = TimeZoneInfo.Utc,
                                                          OID = new OID(entryId++),
                                                          BoilerPlates = boilerPlates,
                                                          MessageType = MessageType.Warning
                                                      };
                                msg.ApplyResources(Device);
                                messageList.Add(msg);
                            }
                            else if (channelValue.DataTransfer.IsInvalidData()) {
                                // An invalid warning slot is skipped, as in the trip loop, without
                                // ending the read.
                                continue;
                            }
                            else {
                                Status.SetError<TimeoutError>();
                                return;
                            }
                        }
                        else {
                            Status.SetError<TimeoutError>();
                            return;
                        }
                    }
                    // This step runs once after the warning loop, not once per warning slot.
                    ProgressBarDialog.PerformStep(1d);
                }
            }
            finally {
                // The disconnect sits in finally so it also runs on the early error returns and on
                // exceptions.
                this.Device.CommunicationChannel.Disconnect();
            }

            // Trips and warnings are interleaved by time here, so their order no longer follows
            // their ids.
            m_Messages.AddRange(messageList.OrderBy(x => x.DateTime));

            // Reached only when no read failed; every error path returns earlier with its error
            // status still set.
            Status.Reset();
            ProgressBarDialog.PerformStep(100d);
        }


        /// <param name="eventNo">message event based on device event</param>
        private string[] GetEventBoilerPlates(ushort eventNo) {
            // Slot 0 starts as the numeric code, including the +200 shift for warnings, and slot 1
            // stays null when the lookup finds no match.
            var boilerPlates = new string[2];
            boilerPlates[0] = eventNo.ToString(CultureInfo.InvariantCulture);

            IChannel ch = null;
            if (eventNo < c_WARNING_OFFSET) // Trip -> Alert
            {
                // The first trip slot's dropdown serves as the lookup table for every trip code,
                // whichever slot the code came from.
                ch = Device.ParameterSetChannels.Get<IChannel>("DS51/DiagTripLog/Diag_1st_Trip");
            }
            else { // Warning
                ch = Device.ParameterSetChannels.Get<IChannel>("DS51/DiagWarningLog/Diag_1st_Warning");
                eventNo -= c_WARNING_OFFSET;
            }

            if (ch != null && ch.DropDownCollection != null) {
                // The unshifted code is matched as an invariant-culture string against each item's
                // value member. On a match, both slots are replaced with that item's display
                // member and name.
                var item = ch.DropDownCollection.FindItemByValueMember(eventNo.ToString(CultureInfo.InvariantCulture));
                if (item != null) {
                    boilerPlates[0] = item.DisplayMember;
                    boilerPlates[1] = item.Name;
                }
            }

            return boilerPlates;
        }
    }
}
