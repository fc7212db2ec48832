using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using log4net;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{

    // Liste mit den aktiven Meldungen (MostSignificantMessages)
    // Dieses System von MM läuft:
    //1. TIME_OUT_CONFIRMED   
    //2. AK_REQUEST_    
    //3. AK_REQUEST_WENT_OUT            
    //4. WENT_OUT       
    //5. TIME_OUT       
    //6. TIME_OUT_DONE  
    //7. DELETED        
    //8. ACKNOWLEDGED   
    //9. AK_DONE
    // Bedeutung currentMostSignificantMessage wird immer auf "gerade kommend" gehalten, außer wenn diese in einem WENTOUT-Status sind.
    // Bekommt z.B. die aktuelle Meldung eine Quittierung, so wird diese nur aus activeMessages genommen wenn der Status = AckDone
    // ist. Bis dahin bleibt der Status reAck und verbleit somit in der Anzeige. Im Status reAck kann die Meldung auch kommen/gehen,
    // egal, es bleibt sichtbar, bis der Status = AckDone ist und nur dann wird diese aus der aktiven Liste entfernt.
    internal class MostSignificantMessageHandler
    {
        #region member attributes

        /// <summary> Die gerade aktuelle Meldung, die wichtigste. Sie entscheidet, welches Symbol z.B. in der Runtime-Toolbar angezeigt wird/zu sehen ist. </summary>
        private MessageEvent currentMostSignificantMessage;

        /// <summary> Liste mit allen noch aktiven Meldungen. MessageEvents können aus dieser Liste entfernt werden
        /// wenn:
        /// - State == ACKDONE   => dann aus aktiver Meldungsliste entfernen
        /// - State ==WENTOUT    => dann aus aktiver Meldungsliste entfernen
        /// - nicht mehr im PRG vorhanden ist </summary>
        private IDictionary<int, MessageEvent> activeMessages = new Dictionary<int, MessageEvent>();

        /// <summary> Liste mit allen unterdrückten Meldungen. </summary>
        // ID of the suptpressor, e.g. MSMID (FT/BA) 
        private IDictionary<int, IList<int>> suppressorIds = new Dictionary<int, IList<int>>();


        /// <summary> Helper for detecting problems. </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set only once, by the first read of CurrentMostSignificantMessage, which then runs
        /// CheckForMostSignificantMessages so the current message reflects any recovered active
        /// messages.
        /// </summary>
        private bool hackFirstTime = true;

        private int id = IDGenerator.Empty;

        #endregion

        public MostSignificantMessageHandler(int id)
        {
            this.id = id;
        }

        /// <summary>
        /// Recovers persisted messages. A duplicate MessageID or a null entry throws inside the
        /// loop; the catch then discards everything recovered so far and starts with an empty list,
        /// so recovery is all or nothing.
        /// </summary>
        public MostSignificantMessageHandler(int id, MessageEvent[] fromActiveMessages)
        {
            this.id = id;

            try
            {
                if (fromActiveMessages.Length > 0)
                {
                    // recover aktive messages....
                    IEnumerator en = fromActiveMessages.GetEnumerator();
                    while (en.MoveNext())
                    {
                        // The "as" cast yields null for a non-MessageEvent entry, and the next
                        // line then throws and triggers the empty-list fallback.
                        MessageEvent tmp = en.Current as MessageEvent;
                        activeMessages.Add(tmp.MessageID, tmp);
                    }
                }
            }
            catch (Exception)
            {
                logger.Error("Problem recovering old message events. Using EMPTY ONE.");
                activeMessages = new Dictionary<int, MessageEvent>();
                currentMostSignificantMessage = null;
            }
        }

        /// <summary>
        /// Only messages that are acknowledged but not yet done are persisted; all other active
        /// messages are dropped and are expected to arrive again at runtime.
        /// </summary>
        public void ToPersistent(out int id, out MessageEvent[] allMessages)
        {
            lock (this)
            {
                id = this.id;
                IList<MessageEvent> messages = new List<MessageEvent>();
                foreach (MessageEvent ev in activeMessages.Values)
                {
                    if (ev.IsAcknowledged() && !ev.IsDone())
                    {
                        messages.Add(ev);
                    }
                }
                allMessages = new MessageEvent[messages.Count];
                messages.CopyTo(allMessages, 0);
            }
        }

        #region properties

        /// <summary> Die gerade aktuelle Meldung, die wichtigste. Sie entscheidet, welches Symbol z.B. in der Runtime-Toolbar angezeigt wird/zu sehen ist. </summary>
        public MessageEvent CurrentMostSignificantMessage
        {
            get
            {
                MessageEvent messageEvent;
                lock (this)
                {
                    // The lock makes the one-time check run only once even when several threads
                    // read the property concurrently.
                    if (hackFirstTime)
                    {
                        hackFirstTime = false;
                        CheckForMostSignificantMessages();
                    }

                    messageEvent = this.currentMostSignificantMessage;
                }

                return messageEvent;
            }
        }

        #endregion

        /// <summary>
        /// Helper for debugging.
        /// </summary>
        /// <param name="fromEvents"></param>
        private static void Debug_LogMessageEvents(ICollection<MessageEvent> fromEvents)
        {
            if (!logger.IsDebugEnabled)
            {
                return;
            }

            logger.Debug("Count: " + fromEvents.Count);
            foreach (MessageEvent ev in fromEvents)
            {
                logger.Debug(ev.ToString());
            }
        }

        /// <summary>
        /// Returns the event to publish, or null when nothing changed. Clearing a current message
        /// yields a delete message for it, and setting an equal message yields null so no duplicate
        /// is sent. The stored current message is a copy, so later edits to the list entry do not
        /// alter it.
        /// </summary>
        private MessageEvent SetCurrent(MessageEvent newEvent)
        {
            if (newEvent == null)
            {
                if (this.currentMostSignificantMessage != null)
                {
                    MessageEvent del_me = MessageEvent.CreateDelMessage(this.currentMostSignificantMessage);
                    this.currentMostSignificantMessage = null;
                    return del_me;
                }

                return null;
            }

            if (newEvent.Equals(this.currentMostSignificantMessage))
            {
                return null;
            }

            this.currentMostSignificantMessage = new MessageEvent(newEvent);

            return this.currentMostSignificantMessage;
        }

        /// <summary>
        /// Sucht nach den wichtigsten Meldungen, kümmert sich um die @see #currentMostSignificantMessage, die wichtigste von derzeit kommenden Meldungen 
        /// </summary>
        public MessageEvent CheckForMostSignificantMessages()
        {
            MessageEvent messageEvent;

            lock (this)
            {
                Debug_LogMessageEvents(this.activeMessages.Values);
                // With no active messages, the previous current message, if any, must be sent out
                // as deleted.
                if (this.activeMessages.Count == 0)
                {
                    // Falls es eine aktuelle gibt (die kommt dann gerade), muss diese Meldung mit Status deleted mitgeschickt werden
                    messageEvent = SetCurrent(null);
                    return messageEvent;
                }

                // Suppressed messages never become current. Because each candidate replaces best
                // unless it is more significant than best, the selection rule is defined entirely
                // by MessageEvent.IsMoreSignificant, including its handling of a null argument.
                MessageEvent best = null;
                foreach (MessageEvent e in this.activeMessages.Values)
                {
                    // es wird die wichtigste Message aus der aktiven Liste gesucht aber ohne Message, die sich in unterdrückungsliste befinden.
                    if (!IsMessageSuppressed(e.MessageID) && !e.IsMoreSignificant(best))
                    {
                        best = e;
                    }
                }

                messageEvent = SetCurrent(best);
            }

            return messageEvent;
        }

        /// <summary>
        /// A message counts as suppressed while any suppressor lists it. Callers must already hold
        /// the lock on this object.
        /// </summary>
        protected bool IsMessageSuppressed(int messageId)
        {
            foreach (int key in this.suppressorIds.Keys)
            {
                IList<int> set = this.suppressorIds[key];
                if (set.Contains(messageId))
                {
                    return true;
                }
            }
            return false;
        }

        public MessageEvent GetActiveMessage(int messageId)
        {
            MessageEvent messageEvent;

            lock (this)
            {
                messageEvent = null;
                this.activeMessages.TryGetValue(messageId, out messageEvent);
            }

            return messageEvent;
        }

        /// <summary> eine quasi lock-routine, welche es erlaubt, dass von einer aufrufenden Funktion ein Lock außerhalb auf das MSMH-Objekt (dieser Klasse) gemacht werden kann. Nachdem der aufrufende Funktionsvorgang warten muss bis MSM verarbeitet wurde 
        /// </summary>
        public MessageEvent SuppressMessage(int messageID, int suppressorId)
        {
            MessageEvent msgEvent;

            // The public methods all lock on this object so that callers can take the same lock to
            // group several calls with a following CheckForMostSignificantMessages.
            lock (this)
            {
                msgEvent = null;
                IList<int> msgs = null;
                if (this.suppressorIds.TryGetValue(suppressorId, out msgs))
                {
                    // Suppressing twice by the same suppressor changes nothing and publishes
                    // nothing.
                    if (msgs.Contains(messageID))
                    {
                        return null;
                    }

                    msgs.Add(messageID);
                }
                else
                {
                    List<int> newList = new List<int>();
                    newList.Add(messageID);
                    this.suppressorIds.Add(suppressorId, newList);
                }

                MessageEvent message;
                // A went-out event is produced only for an active message that has not already
                // gone out, so the display drops it. The event is flagged Suppressed so receivers
                // can tell it apart from a real going-out.
                if (this.activeMessages.TryGetValue(messageID, out message) &&
                        message.State != MessageStateTypeEnum.WentOut && message.OldState != MessageStateTypeEnum.WentOut)
                {
                    msgEvent = MessageEvent.CreateWentOut(message);
                }

                if (msgEvent != null)
                {
                    msgEvent.Suppressed = true;
                }
            }

            return msgEvent;
        }

        /// <summary> eine quasi lock-routine, welche es erlaubt, dass von einer aufrufenden Funktion ein Lock außerhalb auf das MSMH-Objekt (dieser Klasse) gemacht werden kann. Nachdem der aufrufende Funktionsvorgang warten muss bis MSM verarbeitet wurde 
        /// </summary>
        public MessageEvent UnsuppressMessage(int messageID, int suppressorId)
        {
            MessageEvent msg;

            lock (this)
            {
                IList<int> msgs = null;
                if (!this.suppressorIds.TryGetValue(suppressorId, out msgs))
                {
                    return null;
                }

                if (!msgs.Contains(messageID))
                {
                    return null;
                }

                // The message stays suppressed while another suppressor still lists it. The
                // returned active message, or null, is for the caller to publish again.
                msgs.Remove(messageID);

                MessageEvent messageEvent = null;
                this.activeMessages.TryGetValue(messageID, out messageEvent);

                msg = messageEvent;
            }

            return msg;
        }

        /// <summary> eine quasi lock-routine, welche es erlaubt, dass von einer aufrufenden Funktion ein Lock außerhalb auf das MSMH-Objekt (dieser Klasse) gemacht werden kann. Nachdem der aufrufende Funktionsvorgang warten muss bis MSM verarbeitet wurde 
        /// </summary>
        public MessageEvent AcknowledgeMessage(int messageID)
        {
            MessageEvent messageEvent;

            lock (this)
            {
                if (!this.activeMessages.TryGetValue(messageID, out messageEvent))
                {
                    logger.Error("The message with id " + messageID + " is not an active message. No ACK possible.");
                    return null;
                }

                // Acknowledgement is refused silently for messages that need none, and for
                // messages already acknowledged in either the current or the previous state.
                if (!messageEvent.CameInAckRequired)
                {
                    // wenn die Ack garnicht erforderlich ist, dann steigt die MSM aus
                    return null;
                }

                // wenn die ack schon gesetzt wurde, dann steigt die MSM aus
                if (messageEvent.OldState == MessageStateTypeEnum.Acknowledged
                        || messageEvent.State == MessageStateTypeEnum.Acknowledged)
                {
                    return null;
                }

                // The entry is replaced by the acknowledged event. If the acknowledgement makes it
                // deleted, it is removed for good and only returned for publishing.
                this.activeMessages.Remove(messageID);
                messageEvent = MessageEvent.CreateAckMessage(messageEvent);

                if (!messageEvent.Deleted)
                {
                    this.activeMessages.Add(messageEvent.MessageID, messageEvent);
                }
            }

            return messageEvent;
        }

        public List<MessageEvent> GetActiveMessages()
        {
            List<MessageEvent> messageEvents;

            lock (this)
            {
                messageEvents = new List<MessageEvent>(this.activeMessages.Count);
                foreach (MessageEvent e in this.activeMessages.Values)
                {
                    if (!IsMessageSuppressed(e.MessageID))
                    {
                        MessageEvent clone = new MessageEvent(e);
                        messageEvents.Add(clone);
                    }
                }
            }

            return messageEvents;
        }

        /// <summary>
        /// Copies are flagged deleted so receivers can clear their displays; the list itself is
        /// left unchanged.
        /// </summary>
        public List<MessageEvent> GetActiveMessagesAsDeleted()
        {
            List<MessageEvent> messageEvents;

            lock (this)
            {
                messageEvents = new List<MessageEvent>(this.activeMessages.Count);
                foreach (MessageEvent e in this.activeMessages.Values)
                {
                    if (!IsMessageSuppressed(e.MessageID))
                    {
                        MessageEvent clone = new MessageEvent(e);
                        clone.Deleted = true;
                        messageEvents.Add(clone);
                    }
                }
            }

            return messageEvents;
        }

        // zum initialisieren, kann nach einem State-Reset aufgerufen werden
        public void Clear()
        {
            lock (this)
            {
                this.activeMessages.Clear();
                this.suppressorIds.Clear();
                this.currentMostSignificantMessage = null;
            }
        }

        /// <summary>
        /// The parameter is used as a message ID. The removed instance is flagged deleted before it
        /// is returned, and null is returned if the ID was not active.
        /// </summary>
        public MessageEvent RemoveMessage(int consumerID)
        {
            MessageEvent removed;

            lock (this)
            {
                removed = null;
                if (this.activeMessages.TryGetValue(consumerID, out removed))
                {
                    removed.Deleted = true;
                    this.activeMessages.Remove(consumerID);

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("RemoveMessage: Found a message for deletion: " + removed);
                    }
                }
            }

            return removed;
        }

        /// <summary>
        /// Stores a copy so the caller's instance cannot alter the list; this overwrites any
        /// existing entry with the same ID without any state checks.
        /// </summary>
        public MessageEvent AddToActiveMessageList(MessageEvent m)
        {
            MessageEvent make_me_savepoint;

            lock (this)
            {
                make_me_savepoint = new MessageEvent(m);
                this.activeMessages[m.MessageID] = make_me_savepoint;
            }

            return make_me_savepoint;
        }

        public MessageEvent AddMessage(MessageEvent m)
        {
            lock (this)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("AddMessage begin with event: " + m);
                }
                Debug_LogMessageEvents(this.activeMessages.Values);

                // An inactive configuration removes the message. The removal result is withheld
                // while the message is suppressed, so a suppressed message produces no output.
                if (!m.Active)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Got a message where the message config is inactive. Removing...");
                    }

                    MessageEvent remove_me = RemoveMessage(m.MessageID);
                    if (IsMessageSuppressed(m.MessageID))
                    {
                        return null;
                    }
                    else
                    {
                        return remove_me;
                    }
                }

                MessageEvent e = null;
                if (this.activeMessages.TryGetValue(m.MessageID, out e))
                {
                    e.CategoryID = m.CategoryID;
                    e.MessageVersion = m.MessageVersion;
                    // Placeholder values are frozen once the message leaves the came-in state, so
                    // the displayed text keeps the values from when it came in.
                    if (e.State == MessageStateTypeEnum.CameIn)
                    {
                        // update placeholders only when in CAM_IN status
                        e.Placeholders = m.Placeholders;
                    }
                    e.Quality = m.Quality;
                    e.State = m.State;
                    e.Timestamp = m.Timestamp;

                    // A done message leaves the list and is returned flagged deleted so receivers
                    // clear it.
                    if (e.IsDone())
                    {
                        e.Deleted = true;
                        this.activeMessages.Remove(m.MessageID);
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Message :" + e + "was removed from activeMessages");
                        }
                    }
                }
                else if (m.IsDone()) // event is not in our list and is sent to told us he's gone?!?!?!
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Got a message where the message state is WentOut and the message not exist in active message list : " + m);
                    }
                    return null;
                }
                else
                {
                    e = new MessageEvent(m);
                    // A new message that fails IsXXX is not kept but is still returned, flagged
                    // deleted.
                    if (e.IsXXX())
                    {
                        this.activeMessages[m.MessageID] = e;
                    }
                    else
                    {
                        e.Deleted = true;
                        // und wird nicht in die Liste der aktiven Meldungen eingetragen, sondern geht raus (wird gleich umgewandelt in GoneDelevent)
                    }
                }
                Debug_LogMessageEvents(this.activeMessages.Values);
                // The list is updated even for suppressed messages; only the published result is
                // withheld.
                if (IsMessageSuppressed(m.MessageID))
                {
                    return null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("AddMessage end. Returning: " + e);
                    }
                    return e;
                }
            }
        }

        public override string ToString()
        {
            StringBuilder b = new StringBuilder();
            b.Append("MSMH ID: ");
            b.Append(this.id);
            b.Append(" # active msgs: ");
            // This locks the dictionary, not this object as the other members do, so it does not
            // serialize with them.
            lock (this.activeMessages)
            {
                b.Append(this.activeMessages.Count);
                b.Append(" MSM: ");
                if (this.currentMostSignificantMessage == null)
                {
                    b.Append("<null>");
                }
                else
                {
                    b.Append(this.currentMostSignificantMessage);
                }
            }
            return b.ToString();
        }
    }
}
