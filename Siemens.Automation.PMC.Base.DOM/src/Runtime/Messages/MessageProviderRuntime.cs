/*
 * Holds the runtime state of one message provider: a cache of message configurations, with the
 * config holder as fallback, and a MostSignificantMessageHandler that tracks the active message
 * events. Raw messages from a provider enter through SendNewMessageByProviderID. They are either
 * queued on a MessageBroker or processed at once. Processing matches the provider ID to a
 * configuration, builds a MessageEvent, passes it to the handler and raises MessageChanged and,
 * when the handler reports one, MostSignificantMessageChanged. Changing a configuration through
 * Update passes suppression on to the providers that own the suppressed IDs, which are found
 * through MessageProviderRuntimeFactory.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Linq;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.Runtime;

using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    /// <summary>
    /// Uses three locks: messageConfigurations guards the config cache, brokerSync guards the
    /// broker reference and the send path, and msmHandler is locked while a handler is registered
    /// together with its snapshot.
    /// </summary>
    internal class MessageProviderRuntime : IMessageProviderRuntimeSendable
    {
        /// <summary>
        /// Created by either constructor, so every constructed instance has a handler; the archive
        /// constructor seeds it with the recovered events.
        /// </summary>
        private MostSignificantMessageHandler msmHandler;
        /// <summary>
        /// Keyed by IDFromConsumer, as Update writes it; when empty, GetAllMessagesConfigIDs falls
        /// back to the config holder.
        /// </summary>
        private IDictionary<int, IMessageConfig> messageConfigurations = new Dictionary<int, IMessageConfig>();
        private IDictionary<int, int> suppressedMessagesByOldConfiguration = new Dictionary<int, int>();
        private IMessageConfigHolder configHolder;
        /// <summary>
        /// Makes Dispose idempotent so a second call, or the finalizer after an explicit Dispose,
        /// does nothing.
        /// </summary>
        private bool alreadyDisposed = false;

        private object brokerSync = new Object();

        /// <summary>
        /// Starts with an empty handler; the provider ID is taken from the holder and reused as the
        /// handler's ID.
        /// </summary>
        internal MessageProviderRuntime(IMessageConfigHolder holder, MessageBroker broker)
        {
            id = holder.ID;
            configHolder = holder;
            msmHandler = new MostSignificantMessageHandler(id);
            messageBroker = broker;
        }

        /// <summary>
        /// Recovers the provider's user state and message events from the archive and deletes the
        /// archive entry whether loading succeeds or fails; on failure it throws, so no half-built
        /// instance escapes.
        /// </summary>
        internal MessageProviderRuntime(IMessageConfigHolder holder, IMessageProviderPersistence fromArchive, MessageBroker broker)
        {
            id = holder.ID;
            configHolder = holder;
            MessageEvent[] events = null;
            string name = null;
            if (fromArchive.GetMessageProvider(id, out name, out userState, out events))
            {
                msmHandler = new MostSignificantMessageHandler(id, events);
                logger.Info("MPR with id: " + id + " successfully recovered. Removing it from the archive...");
                // After this, the archive no longer holds this provider until Persist writes it
                // again.
                fromArchive.RemoveMessageProvider(id);
            }
            else
            {
                logger.Error("COULD NOT LOAD! Removing MPR from archive...");
                fromArchive.RemoveMessageProvider(id);
                throw new Exception("Could not load MPR with id " + id);
            }
            messageBroker = broker;
        }


        /// <summary>
        /// The finalizer runs the same cleanup path as Dispose.
        /// </summary>
        ~MessageProviderRuntime()
        {
            Dispose(true);
        }


        /// <summary>
        /// Implements the Dispose pattern.
        /// </summary>
        protected virtual void Dispose(Boolean dummy)
        {
            // The flag is set before clearing, so only the first call clears the handler and
            // cache.
            if (alreadyDisposed)
            {
                return;
            }
            alreadyDisposed = true;

            if (msmHandler != null)
            {
                msmHandler.Clear();
            }

            messageConfigurations.Clear();
        }


        /// <summary>
        /// Clears the held messages and message configurations.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }


        /// <summary>
        /// Writes the ID, the holder's name, the user state and the handler's events; the active
        /// count the handler reports is not used.
        /// </summary>
        public void Persist(IMessageProviderPersistence to)
        {
            int ActiveCount = 0;
            MessageEvent[] events;

            msmHandler.ToPersistent(out ActiveCount, out events);
            to.InsertMessageProvider(id, Name, userState, events);
        }

        public int ID
        {
            get
            {
                return id;
            }
        }

        public string Name
        {
            get
            {
                return configHolder.Name;
            }
        }

        /// <summary>
        /// Checks only the local cache, so a message known only to the config holder yields false
        /// here even though GetMessage would find it.
        /// </summary>
        public bool ContainsMessage(int idMessage)
        {
            lock (messageConfigurations)
            {
                return messageConfigurations.ContainsKey(idMessage);
            }
        }

        /// <summary>
        /// Looks in the cache first and otherwise asks the holder; a config found in the holder is
        /// returned but not added to the cache.
        /// </summary>
        public IMessageConfig GetMessage(int idMessage)
        {
            IMessageConfig result;
            IMessageConfig mc;
            lock (messageConfigurations)
            {
                if (messageConfigurations.TryGetValue(idMessage, out mc))
                {
                    return mc;
                }
                else
                {
                    result = configHolder.GetMessage(idMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// An empty cache means the IDs come from the holder; if the holder throws, the error is
        /// logged and an empty list is returned instead of propagating. Otherwise a new list of the
        /// cached keys is returned, so callers can iterate it outside the lock.
        /// </summary>
        public IList<int> GetAllMessagesConfigIDs()
        {
            lock (messageConfigurations)
            {
                IList<int> ids;
                if (messageConfigurations.Count == 0)
                {
                    try
                    {
                        ids = configHolder.GetAllMessagesConfigIDs();
                    }
                    catch (Exception e)
                    {
                        logger.Error("Could not get message config IDs from holder for MPR id: " + id, e);
                        ids = new List<int>();
                    }
                }
                else
                {
                    ids = new List<int>(messageConfigurations.Count);
                    // This loop variable hides the field of the same name inside the loop.
                    foreach (Int32 id in messageConfigurations.Keys)
                    {
                        ids.Add(id);
                    }
                }
                return ids;
            }
        }

        /// <summary>
        /// Stores the new config under its consumer ID, then works out suppression in two passes.
        /// Example: the old config suppresses {5, 7} and the new one suppresses {7, 9}; ID 5 is
        /// unsuppressed with the new config's consumer ID as suppressor; then 7 and 9 are
        /// suppressed or unsuppressed according to whether this provider's active event for the
        /// config must suppress.
        /// </summary>
        public void Update(IMessageConfig newMessageConfig)
        {
            IMessageConfig oldMessageConfig = null;
            lock (messageConfigurations)
            {
                if (messageConfigurations.ContainsKey(newMessageConfig.IDFromConsumer))
                {
                    oldMessageConfig = messageConfigurations[newMessageConfig.IDFromConsumer];
                }

                messageConfigurations[newMessageConfig.IDFromConsumer] = newMessageConfig;
            }

            // The first pass runs only when a different config object was replaced; updating with
            // the same instance, or adding a new ID, skips it.
            if ((oldMessageConfig != null) && (!object.ReferenceEquals(oldMessageConfig, newMessageConfig)))
            {
                // Message Config already existed, remove previously/newly suppressed messages
                foreach (int suppressedMessageID in oldMessageConfig.SupressedMessages)
                {
                    if (!newMessageConfig.SupressedMessages.Contains(suppressedMessageID))
                    {
                        // The factory finds the provider that owns the suppressed message ID,
                        // which may be this instance or another one; IDs with no owner are
                        // skipped.
                        IMessageProviderRuntime MPR = MessageProviderRuntimeFactory.Instance.GetMessageProviderRuntimeForMessageID(suppressedMessageID);
                        if (MPR != null)
                        {
                            MPR.UnsuppressMessage(suppressedMessageID, newMessageConfig.IDFromConsumer);
                        }
                    }
                }            	
            }

            // Evaluate suppressed messages for active (S)MessageEvents
            foreach (int suppressedMessageID in newMessageConfig.SupressedMessages)
            {
                IMessageProviderRuntime MPR = MessageProviderRuntimeFactory.Instance.GetMessageProviderRuntimeForMessageID(suppressedMessageID);
                if (MPR != null)
                {
                    // Suppression depends on the event currently active for this config here; with
                    // no active event, nothing is changed for that suppressed ID.
                    MessageEvent activeMessageEvent = msmHandler.GetActiveMessage(newMessageConfig.IDFromConsumer);
                    if (activeMessageEvent != null)
                    {
                        if (activeMessageEvent.MustSuppressMessages())
                        {
                            // The suppressor passed here is the active event's message ID, which
                            // UnsuppressMessage must receive again to lift this suppression.
                            MPR.SuppressMessage(suppressedMessageID, activeMessageEvent.MessageID);
                        }
                        else
                        {
                            MPR.UnsuppressMessage(suppressedMessageID, activeMessageEvent.MessageID);
                        }
                    }
                }
            }
        }

        public void Remove(int messageID)
        {
            lock (messageConfigurations)
            {
                messageConfigurations.Remove(messageID);
            }
        }

        /// <summary>
        /// With sendDeleteMessage, each active message is first announced to listeners as deleted;
        /// the handler and the cache are cleared afterwards, so the deleted events are taken while
        /// the handler still holds them.
        /// </summary>
        public void Clear(bool sendDeleteMessage)
        {
            if (sendDeleteMessage)
            {
                List<MessageEvent> deletedMessageEvents = msmHandler.GetActiveMessagesAsDeleted();
                foreach (MessageEvent me in deletedMessageEvents)
                {
                    FireMessageChanged(new MessageChangedEventArgs(me));
                }
            }
            msmHandler.Clear();
            lock (messageConfigurations)
            {
                messageConfigurations.Clear();
            }
        }

        public void RemoveCurrentMessage(int messageID)
        {
            // Listeners are notified only when the handler actually removed an event.
            MessageEvent removedEvent = msmHandler.RemoveMessage(messageID);
            if (removedEvent != null)
            {
                FireMessageChanged(new MessageChangedEventArgs(removedEvent));
            }
        }

        /// <summary>
        /// Fires a change only if the handler returned an acknowledged event.
        /// </summary>
        public void AcknowledgeMessage(int messageID)
        {
            MessageEvent acknowledgedEvent = msmHandler.AcknowledgeMessage(messageID);

            if (acknowledgedEvent != null)
            {
                FireMessageChanged(new MessageChangedEventArgs(acknowledgedEvent));
            }
        }

        public void SuppressMessage(int messageID, int suppressorId)
        {
            MessageEvent toSuppress = msmHandler.SuppressMessage(messageID, suppressorId);

            if (toSuppress != null)
            {
                // A suppressed event is flagged Deleted before it is fired, so listeners receive
                // it as a deletion.
                toSuppress.Deleted = true;
                FireMessageChanged(new MessageChangedEventArgs(toSuppress));
            }
        }

        /// <summary>
        /// Fires only when the handler returns an event for this message and suppressor.
        /// </summary>
        public void UnsuppressMessage(int messageID, int suppressorId)
        {
            MessageEvent toUnsuppress = msmHandler.UnsuppressMessage(messageID, suppressorId);

            if (toUnsuppress != null)
            {
                FireMessageChanged(new MessageChangedEventArgs(toUnsuppress));
            }
        }

        /// <summary>
        /// Returns an array copy of the active list, so callers do not share the handler's list.
        /// </summary>
        public MessageEvent[] GetCurrentMessages()
        {
            return msmHandler.GetActiveMessages().ToArray();
        }

        /// <summary>
        /// Subscribing and taking the snapshot under one lock on the handler lets a new listener
        /// start from the current active messages; later changes reach it through the event.
        /// </summary>
        public MessageEvent[] RegisterForMessageChanged(EventHandler<MessageChangedEventArgs> handler)
        {
            MessageEvent[] currentMessages;
            lock (msmHandler)
            {
                MessageChanged += handler;
                currentMessages = msmHandler.GetActiveMessages().ToArray();

            }
            return currentMessages;
        }

        /// <summary>
        /// Resolves the text in the supported culture nearest to cultureInfo. A null culture leaves
        /// the text empty; a missing config gives "&lt;null&gt;" text and category 0; an exception
        /// while reading the text is logged and its message becomes the text. Placeholders are then
        /// merged into the text.
        /// </summary>
        public MessageRuntime ConvertEventToRuntime(MessageEvent messageEvent, System.Globalization.CultureInfo cultureInfo)
        {
            IMessageConfig messageConfig = GetMessage(messageEvent.MessageID);
            string messageText = "";
            if (cultureInfo != null)
            {
                try
                {
                    if (messageConfig != null)
                    {
                        messageText = messageConfig.Text.GetText(LocalisationHelpers.GetSupportedCultureInfo(cultureInfo));
                    }
                    else
                    {
                        messageText = "<null>";
                    }
                }
                catch (Exception e)
                {
                    logger.Warn("Error getting the messageconfig...");
                    messageText = e.Message;
                }
            }
            string theText = messageText;
            if (messageEvent.Placeholders != null)
            {
                theText = PlaceHolder.AssembleMessageText(messageText, messageEvent.Placeholders);
            }

            if (messageConfig != null)
            {
                return new MessageRuntime(
                    messageEvent.SourceID,
                    messageEvent.Timestamp,
                    messageEvent.Quality,
                    messageEvent.MessageID,
                    Name,
                    theText,
                    messageConfig.MessageCategory.ID,
                    messageEvent.State, messageEvent.Deleted);
            }
            else
            {
                return new MessageRuntime(
                messageEvent.SourceID,
                messageEvent.Timestamp,
                messageEvent.Quality,
                messageEvent.MessageID,
                Name,
                theText,
                0,
                messageEvent.State, messageEvent.Deleted);

            }
        }

        #region Event Listener

        /// <summary>
        /// Listeners receive a new MessageEvent built from the changed one. The most significant
        /// message is then rechecked, and MostSignificantMessageChanged fires only when the handler
        /// returns a message.
        /// </summary>
        private void FireMessageChanged (MessageChangedEventArgs messageChangedEventArgs)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(" FireMessageChanged: " + messageChangedEventArgs.Message.ToString());
            }

            if (MessageChanged != null)
            {
                MessageChanged(this, new MessageChangedEventArgs(new MessageEvent(messageChangedEventArgs.Message)));
            }

            MessageEvent newMostSignificantMessage = msmHandler.CheckForMostSignificantMessages();

            if (MostSignificantMessageChanged != null && newMostSignificantMessage != null)
            {
                MostSignificantMessageChanged(this, new MessageChangedEventArgs(newMostSignificantMessage));
            }
        }

        #endregion // Event Listener

        static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Message Broker

        /// <summary>
        /// Getting and setting lock on brokerSync, the same lock the public send path holds, so a
        /// broker change cannot interleave with a send decision.
        /// </summary>
        internal MessageBroker TheMessageBroker
        { 
            get
            {
                lock (brokerSync)
                {
                    return messageBroker;
                }

            }

            set
            {
                lock (brokerSync)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Setting message broker for id: " + ID);
                    }
                    messageBroker = value;    
                }
            }

        }

        #endregion

        #region IMessageProviderRuntimeSendable Members

        /// <summary>
        /// Wraps the message data and this runtime in a SendMessageHolder; with a broker it is
        /// queued for later processing, and without one it is processed synchronously on the
        /// caller's thread while brokerSync is held.
        /// </summary>
        public void SendNewMessageByProviderID(int providerID, MessageStateTypeEnum newState, DateTime newTimestamp, Siemens.Automation.PMC.Base.Datatypes.Enums.QualityEnum newQuality, Dictionary<string, string> newPlaceholders)
        {
            lock (brokerSync)
            {
                SendMessageHolder holder = new SendMessageHolder(this, providerID, newState, newTimestamp,
                                newQuality, newPlaceholders); 
                if (messageBroker != null)
                {
                    messageBroker.Enqueue(holder);
                }
                else
                {
                    SendNewMessageByProviderID(holder);
                }
            }
        }

        /// <summary>
        /// Searches the config IDs linearly for the first config whose IDFromProvider equals the
        /// holder's provider ID. The nested calls take the messageConfigurations lock again, which
        /// the same thread may re-enter. With an empty cache, both the IDs and the configs come
        /// from the holder. If no config matches, the message is logged and dropped.
        /// </summary>
        internal void SendNewMessageByProviderID(SendMessageHolder holder)
        {
            IMessageConfig config = null;
            lock (messageConfigurations)
            {
                foreach (int configID in this.GetAllMessagesConfigIDs())
                {
                    IMessageConfig toCheck = GetMessage(configID);
                    if (toCheck.IDFromProvider == holder.ProviderID)
                    {
                        config = toCheck;
                        break;
                    }
                }
            }
            if (config == null)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("No message configuration for SMH: " + holder);
                }
                return;
            }

            // The event's source is this runtime's ID and its message ID is the config's consumer
            // ID; the version, active flag and category properties are taken from the config at
            // the time of sending.
            MessageEvent messageEvent = new MessageEvent(id, holder.NewTimeStamp, holder.TheQualityEnum,
                                config.IDFromConsumer, holder.NewState, holder.NewPlaceholders, config.Version,
                                config.MessageCategory.ID, config.Active, config.MessageCategory.WithoutWentOut,
                                config.MessageCategory.CameInAcknowledgementRequired, config.MessageCategory.Type);

            // Listeners are notified only when the handler returns an event for the added message.
            MessageEvent resultMessageEvent = msmHandler.AddMessage(messageEvent);

            if (resultMessageEvent != null)
            {
                FireMessageChanged(new MessageChangedEventArgs(resultMessageEvent));
            }
        }

        #endregion

        #region IMessageProviderRuntime Members

        public event EventHandler<MessageChangedEventArgs> MessageChanged;

        public event EventHandler<MessageChangedEventArgs> MostSignificantMessageChanged;


        /// <summary>
        /// Reads the handler's current most significant message without recomputing it.
        /// </summary>
        public MessageEvent GetMostSignificantMessage()
        {
            return msmHandler.CurrentMostSignificantMessage;
        }

        #endregion

        /// <summary>
        /// The count covers only the cached configs, not those that exist solely in the holder, and
        /// is read without taking the cache lock.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("MPR id: ");
            sb.Append(id);
            sb.Append(" Name: '");
            sb.Append(Name);
            sb.Append("' # configs: ");
            sb.Append(messageConfigurations.Count);
            return sb.ToString();
        }

        /// <summary>
        /// An integer kept for the owner; it is restored by the archive constructor and written
        /// back by Persist.
        /// </summary>
        public int UserState
        {
            get
            {
                return userState;
            }
            set
            {
                userState = value;
            }
        }
        /// <summary>
        /// Starts as IDGenerator.Empty; both constructors overwrite it with the holder's ID.
        /// </summary>
        private int id = IDGenerator.Empty;
        private MessageBroker messageBroker;
        private int userState;
    }
}
