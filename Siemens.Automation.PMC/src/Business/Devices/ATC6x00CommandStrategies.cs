/*
 * Three strategies each run one device operation through the ATC6x00DeviceAction they hold:
 * setting a remote variable chosen in a dialog, writing a date and time field by field, and
 * reading the device's event log. They share no state with each other. They report progress
 * through the action's ProgressBarDialog and report most failures by setting an error on the
 * action's Status. The log reader must have Execute called before AllMessageLogEntries or
 * LastEntry hold anything.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Siemens.Automation.PMC.Business.Commands;
    using Siemens.Automation.PMC.Business.Devices.ATC6300;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls.Cockpits.MessageLog;
    using Siemens.Automation.PMC.Controls.Dialogs.Factories;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Utils;

    /// <summary>
    /// Asks the user in a modal dialog which remote variable to set, then sends one command
    /// carrying that variable's chosen value.
    /// </summary>
    internal class ATC6x00SetRemoteVariablesStrategy
    {
        /// <summary>
        /// Read by ShowDialog and GetRemoteVariables, so it must be set before Execute; it decides
        /// whether the dialog's variables start at One or Zero.
        /// </summary>
        public bool IsActivating { get; set; }

        private ATC6x00DeviceAction m_Action;

        /// <summary>
        /// Variables are numbered from 1 up to this count inclusive; the constructor defaults it to
        /// 8.
        /// </summary>
        private readonly int m_VariableCount;

        /// <summary>
        /// Assigned only when the dialog returns OK, which is the only path on which SetVariable
        /// runs.
        /// </summary>
        private ATC6x00RemoteVariable m_VariableToSet;

        public ATC6x00SetRemoteVariablesStrategy(ATC6x00DeviceAction action, bool isActivating, int variableCount = 8)
        {
            m_Action = action;
            m_VariableCount = variableCount;
            IsActivating = isActivating;
        }

        public void Execute()
        {
            // ShowDialog hides the progress dialog by setting its opacity to 0, so the OK path
            // makes it visible again before sending.
            if (this.ShowDialog())
            {
                CommandProcessor.Instance.MainContext.Send(() => ((System.Windows.Forms.Form)m_Action.ProgressBarDialog).Opacity = 1);
                SetVariable();
            }
        }

        private bool ShowDialog()
        {
            // Uses the registered dialog factory, or a new DialogFactory when none is registered
            // under that key.
            var dialogFactory = DependencyLookup.Get("DialogFactory") as IDialogFactory ?? new DialogFactory();

            var cancelled = false;
            // Send runs the lambda on the main context and waits for it, so cancelled and
            // m_VariableToSet are written before this method reads them.
            CommandProcessor.Instance.MainContext.Send(() =>
            {
                var remoteVariableDialog = dialogFactory.CreateAtc6300RemoteVariableDialog();
                remoteVariableDialog.IsActivating = IsActivating;
                remoteVariableDialog.RemoteVariables = GetRemoteVariables();
                ((System.Windows.Forms.Form)m_Action.ProgressBarDialog).Opacity = 0;
                cancelled = remoteVariableDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK;
                if (!cancelled)
                {
                    m_VariableToSet = remoteVariableDialog.SelectedVariable;
                }
            });

            return !cancelled;
        }

        /// <summary>
        /// For a count of 8 this builds variables with ids 1 to 8, all holding One when activating
        /// and Zero otherwise.
        /// </summary>
        private List<ATC6x00RemoteVariable> GetRemoteVariables()
        {
            var remoteVariables = new List<ATC6x00RemoteVariable>(m_VariableCount);
            for (var i = 1; i < m_VariableCount + 1; i++)
            {
                var variableInfo = new ATC6x00RemoteVariable(i)
                    {
                        Value =
                            IsActivating
                                ? RemoteVariableValue.One
                                : RemoteVariableValue.Zero
                    };
                remoteVariables.Add(variableInfo);
            }

            return remoteVariables;
        }

        private void SetVariable()
        {
            // The command name is built from the id, so id 3 gives "SetREM3Cmd", and the value is
            // sent as its ushort form.
            var tuple = DeviceCommandFactory.CreateCommandTuple(m_Action.Device, string.Format("SetREM{0}Cmd", m_VariableToSet.Id), (ushort)m_VariableToSet.Value);
            if (!m_Action.SendCommand(tuple, false))
            {
                m_Action.Status.SetError<DeviceActionError.CommandFailedError>();
            }
        }
    }
    /// <summary>
    /// Writes a timestamp to the device as six separate values, from year down to second.
    /// </summary>
    internal class ATC6x00SetDateStrategy
    {
        private ATC6x00DeviceAction m_Action;

        public ATC6x00SetDateStrategy(ATC6x00DeviceAction action)
        {
            m_Action = action;
        }

        public void SetDate(DateTime timestamp)
        {
            var sequence = new[]
                {
                    new Tuple<string, int>("Year", timestamp.Year - 2000 > 0 ? timestamp.Year - 2000 : 0),
                    new Tuple<string, int>("Month", timestamp.Month),
                    new Tuple<string, int>("Day", timestamp.Day),
                    new Tuple<string, int>("Hour", timestamp.Hour),
                    new Tuple<string, int>("Minute", timestamp.Minute),
                    new Tuple<string, int>("Second", timestamp.Second)
                };

            foreach (var cmdTuple in sequence)
            {
                // Each field's address is looked up in the device's parameter set by the field
                // name.
                if (!m_Action.SendToDevice(
                    m_Action.Device.ParameterSetProperties.Get<IAddress>(cmdTuple.Item1),
                    new ActionCommand((ushort)cmdTuple.Item2)))
                {
                    // Stops at the first failed write, so any fields already sent stay on the
                    // device.
                    m_Action.Status.SetError<DeviceActionError.ModbusExceptionError>();
                    return;
                }
                // Six fields at 15 each advance the progress bar by 90 in total.
                m_Action.ProgressBarDialog.PerformStep(15);
            }
        }
    }
    /// <summary>
    /// Reads event records from the device, drops records already known, numbers the rest and
    /// collects them in AllMessageLogEntries.
    /// </summary>
    internal class ATC6x00ReadMessageLogStrategy
    {
        private ATC6x00DeviceAction m_Action;

        private IReadMessageLog m_RML;

        /// <summary>
        /// Written to address 20528 by TrySetStartingIndex before the records are read.
        /// </summary>
        private const byte INDEX_OF_MOST_RECENT_ELEMENT = 0x01;

        private readonly MessageLogEntries m_MessageLogEntries;

        private IMessageLogEntry m_LastEntry;

        private readonly IProperty m_NumberOfEvents;

        private readonly IProperty m_MostRecentEventOffset;

        private IATC6x00MessageHandler m_MessageHandler;

        /// <summary>
        /// This same address is read once for every record loaded.
        /// </summary>
        private readonly IAddress m_AddressToRead = new Address(20530, 43);

        /// <summary>
        /// Timestamp-keyed lookup used for the duplicate check; it is seeded from the action's
        /// OldMessages and grows with every accepted new message.
        /// </summary>
        private readonly Dictionary<DateTime, List<ATC6x00Message>> m_DateTimeToMessageList =
            new Dictionary<DateTime, List<ATC6x00Message>>();

        public MessageLogEntries AllMessageLogEntries
        {
            get { return m_MessageLogEntries; }
        }

        public IMessageLogEntry LastEntry
        {
            get { return m_LastEntry; }
        }

        public ATC6x00ReadMessageLogStrategy(IReadMessageLog action, IATC6x00MessageHandler msgHandler)
        {
            // The action must also be an ATC6x00DeviceAction, because the lines below dereference
            // this cast result.
            m_Action = action as ATC6x00DeviceAction;
            m_RML = action;
            m_MessageHandler = msgHandler;
            m_MessageLogEntries = new MessageLogEntries();
            m_NumberOfEvents = m_Action.Device.ParameterSetProperties.Get<IProperty>("NumberOfEvents");
            m_MostRecentEventOffset = m_Action.Device.ParameterSetProperties.Get<IProperty>("MostRecentEventOffset");
        }

        public void Execute()
        {
            PopulateDateToMessageType();

            // Captured before EventReadInfos is refreshed so it can be compared with the offset
            // read after the refresh.
            var oldOffset = m_MostRecentEventOffset.Value.ToByte();

            if (!TryGetEventReadInfos())
            {
                // A failed refresh resets the status rather than setting an error, and nothing is
                // loaded.
                m_Action.Status.Reset();
                return;
            }

            var numberOfRecordsToLoad = m_NumberOfEvents.Value.ToByte();
            if (numberOfRecordsToLoad > 0)
            {
                m_Action.ProgressBarDialog.SetMaximum(numberOfRecordsToLoad);

                var offset = m_MostRecentEventOffset.Value.ToByte();
                if (!TrySetStartingIndex())
                {
                    m_Action.Status.SetError<DeviceActionError.NetworkBrokenError>();
                    return;
                }

                // In update mode only records added since the previous offset are read; otherwise
                // every reported record is read.
                var numberOfNewRecords = m_RML.Update
                                               ? GetNewItemCount(numberOfRecordsToLoad, offset, oldOffset)
                                               : numberOfRecordsToLoad;

                List<ATC6x00Message> messages;
                if (!TryGetNewMessages(numberOfNewRecords, out messages, true, m_RML.Update))
                {
                    // A failed read leaves the entries unchanged and sets no error here.
                    return;
                }

                AddNewMessagesToMessages(messages);
            }
        }

        /// <summary>
        /// Counts entries between the old and new offsets, wrapping around the device's capacity.
        /// With MaxNumberOfEvents 100, oldOffset 95 and offset 3, count is -92 and becomes 8; the
        /// result is then capped at numberOfRecords, and equal offsets give 0.
        /// </summary>
        private int GetNewItemCount(int numberOfRecords, int offset, int oldOffset)
        {
            var count = offset - oldOffset;
            if (count < 0)
            {
                count = m_MessageHandler.MaxNumberOfEvents + count;
            }

            if (count > numberOfRecords)
            {
                count = numberOfRecords;
            }

            return count;
        }

        private void PopulateDateToMessageType()
        {
            if (m_RML.OldMessages == null)
            {
                return;
            }

            foreach (var msg in m_RML.OldMessages)
            {
                AddMessageToMap(m_DateTimeToMessageList, msg);
            }
        }

        /// <summary>
        /// A message counts as present when an entry with the same timestamp has the same EventCode
        /// and the same UnparsedMessage.
        /// </summary>
        private bool IsMessageAlreadyInMessages(Dictionary<DateTime, List<ATC6x00Message>> dateMessageMap,
            ATC6x00Message message)
        {
            List<ATC6x00Message> messageList;
            if (dateMessageMap.TryGetValue(((Siemens.Automation.PMC.Controls.Cockpits.MessageLog.IMessageLogEntry)message).DateTime, out messageList))
            {
                var messagesWithSameId = from ec in messageList
                                         where (ec.EventCode == message.EventCode)
                                         select ec;

                foreach (var item in messagesWithSameId)
                {
                    if (item.UnparsedMessage == message.UnparsedMessage)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The list is expected newest first: index 0 gets the highest id and becomes LastEntry.
        /// With StartOID 10 and three messages the ids are 12, 11, 10; with StartOID 0 they are
        /// shifted up by one to 3, 2, 1.
        /// </summary>
        private void AddNewMessagesToMessages(List<ATC6x00Message> newMessages)
        {
            for (var i = 0; i < newMessages.Count; i++)
            {
                var message = newMessages[i];
                var isMsgMatchingMostRecentEvent = (i == 0);

                var id = (uint)(m_RML.StartOID + newMessages.Count - i - 1);
                if (m_RML.StartOID == 0)
                {
                    id += 1;
                }
                message.SetOID(id, isMsgMatchingMostRecentEvent);

                m_MessageLogEntries.Add(message);
                AddMessageToMap(m_DateTimeToMessageList, message);

                if (isMsgMatchingMostRecentEvent)
                {
                    m_LastEntry = message;
                }
            }
        }

        private void AddMessageToMap(Dictionary<DateTime, List<ATC6x00Message>> dateTimeToMessageList,
                                     IMessageLogEntry messageLogEntry)
        {
            List<ATC6x00Message> tmp;
            // A timestamp's list is created on its first use.
            if (!dateTimeToMessageList.TryGetValue(messageLogEntry.DateTime, out tmp))
            {
                tmp = new List<ATC6x00Message>();
                dateTimeToMessageList[messageLogEntry.DateTime] = tmp;
            }
            // Entries that are not ATC6x00Message make this cast throw InvalidCastException.
            tmp.Add((ATC6x00Message)messageLogEntry);
        }

        private bool TryGetNewMessages(int numberOfItemsToLoad, out List<ATC6x00Message> messageList, bool distinct, bool orderByDateDesc)
        {
            var currentMessagesMap = new Dictionary<DateTime, List<ATC6x00Message>>();

            messageList = new List<ATC6x00Message>(numberOfItemsToLoad);
            for (var i = 0; i < numberOfItemsToLoad; i++)
            {
                ATC6x00Message nextMessage;
                // One failed read or invalid record discards the whole batch, returning false with
                // a null list.
                if (!TryGetNextMessage(out nextMessage) || !nextMessage.IsValid)
                {
                    messageList = null;
                    return false;
                }

                if (!distinct)
                {
                    messageList.Add(nextMessage);
                }
                else if (!IsMessageAlreadyInMessages(currentMessagesMap, nextMessage) &&
                         !IsMessageAlreadyInMessages(m_DateTimeToMessageList, nextMessage))
                {
                    messageList.Add(nextMessage);
                    AddMessageToMap(currentMessagesMap, nextMessage);
                }

                // Progress advances for every record read, including duplicates that are skipped.
                m_Action.ProgressBarDialog.PerformStep(1);
            }

            if (orderByDateDesc)
            {
                // Sorting newest first puts the most recent record at index 0 for
                // AddNewMessagesToMessages; Execute requests this only in update mode.
                messageList = messageList.OrderByDescending(m => ((Siemens.Automation.PMC.Controls.Cockpits.MessageLog.IMessageLogEntry)m).DateTime).ToList();
            }

            return true;
        }

        private bool TryGetNextMessage(out ATC6x00Message message)
        {
            ushort[] response;
            if (!m_Action.ReceiveFromDevice(m_AddressToRead, out response))
            {
                message = null;
                return false;
            }

            // The raw register words are handed to ATC6x00Message together with the message
            // handler.
            message = new ATC6x00Message(response, m_MessageHandler);
            return true;
        }

        private bool TrySetStartingIndex()
        {
            return m_Action.SendToDevice(new Address(20528), new ActionCommand(INDEX_OF_MOST_RECENT_ELEMENT));
        }
        
        private bool TryGetEventReadInfos()
        {
            // The compound is read from the device at its own address, and the received frame is
            // stored as its TransportValue; Execute reads NumberOfEvents and MostRecentEventOffset
            // only after this refresh.
            var eventReadInfos = m_Action.Device.ParameterSetProperties.Get<ICompound>("EventReadInfos");
            ushort[] receptionFrame;
            if (!m_Action.ReceiveFromDevice((IAddress)eventReadInfos, out receptionFrame))
            {
                return false;
            }
            eventReadInfos.TransportValue = receptionFrame;
            
            return true;
        }
    }
}
