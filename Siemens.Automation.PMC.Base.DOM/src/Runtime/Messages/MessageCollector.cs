using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Interfaces;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{
    /// <summary>
    /// Bundles the messages of several message providers: the changes of every added provider
    /// are raised again by the collector, and calls for a message go to the provider holding it.
    /// </summary>
    public class MessageCollector : IMessageCollector
    {
        private Dictionary<int, IMessageProviderRuntime> messageProviders = new Dictionary<int, IMessageProviderRuntime>();
        private MessageEvent currentMostSignificantMessage;
        private int id;
        private int userState;

        public MessageCollector(int id)
        {
            this.id = id;
        }

        public int ID
        {
            get { return id; }
        }

        public string Name
        {
            get { return "MessageCollector " + id; }
        }

        public int UserState
        {
            get { return userState; }
            set { userState = value; }
        }

        public event EventHandler<MessageChangedEventArgs> MessageChanged;

        public event EventHandler<MessageChangedEventArgs> MostSignificantMessageChanged;

        public void AddMessageProvider(IMessageProviderRuntime messageProvider)
        {
            lock (messageProviders)
            {
                messageProviders.Add(messageProvider.ID, messageProvider);
            }
            messageProvider.MessageChanged += new EventHandler<MessageChangedEventArgs>(OnMessageChanged);
            messageProvider.MostSignificantMessageChanged += new EventHandler<MessageChangedEventArgs>(OnMostSignificantMessageChanged);
        }

        public void RemoveMessageProviderByID(int id)
        {
            IMessageProviderRuntime messageProvider;
            lock (messageProviders)
            {
                if (!messageProviders.TryGetValue(id, out messageProvider))
                {
                    return;
                }
                messageProviders.Remove(id);
            }
            messageProvider.MessageChanged -= new EventHandler<MessageChangedEventArgs>(OnMessageChanged);
            messageProvider.MostSignificantMessageChanged -= new EventHandler<MessageChangedEventArgs>(OnMostSignificantMessageChanged);
        }

        public void UnregisterAllMessageProviders()
        {
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                RemoveMessageProviderByID(messageProvider.ID);
            }
        }

        private List<IMessageProviderRuntime> GetProviders()
        {
            lock (messageProviders)
            {
                return new List<IMessageProviderRuntime>(messageProviders.Values);
            }
        }

        private IMessageProviderRuntime GetProviderForMessage(int idMessage)
        {
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                if (messageProvider.ContainsMessage(idMessage))
                {
                    return messageProvider;
                }
            }
            return null;
        }

        private void OnMessageChanged(object sender, MessageChangedEventArgs e)
        {
            if (MessageChanged != null)
            {
                MessageChanged(this, e);
            }
        }

        private void OnMostSignificantMessageChanged(object sender, MessageChangedEventArgs e)
        {
            MessageEvent best = GetMostSignificantMessage();
            MessageEvent changed;
            lock (messageProviders)
            {
                if (best == null ? currentMostSignificantMessage == null : best.Equals(currentMostSignificantMessage))
                {
                    return;
                }
                changed = best ?? MessageEvent.CreateDelMessage(currentMostSignificantMessage);
                currentMostSignificantMessage = best;
            }
            if (MostSignificantMessageChanged != null)
            {
                MostSignificantMessageChanged(this, new MessageChangedEventArgs(changed));
            }
        }

        public bool ContainsMessage(int idMessage)
        {
            return GetProviderForMessage(idMessage) != null;
        }

        public IList<int> GetAllMessagesConfigIDs()
        {
            List<int> ids = new List<int>();
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                ids.AddRange(messageProvider.GetAllMessagesConfigIDs());
            }
            return ids;
        }

        public IMessageConfig GetMessage(int idMessage)
        {
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                IMessageConfig messageConfig = messageProvider.GetMessage(idMessage);
                if (messageConfig != null)
                {
                    return messageConfig;
                }
            }
            return null;
        }

        public void Clear(bool sendDeleteMessage)
        {
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                messageProvider.Clear(sendDeleteMessage);
            }
        }

        public void AcknowledgeMessage(int messageID)
        {
            IMessageProviderRuntime messageProvider = GetProviderForMessage(messageID);
            if (messageProvider != null)
            {
                messageProvider.AcknowledgeMessage(messageID);
            }
        }

        public void SuppressMessage(int messageID, int suppressorId)
        {
            IMessageProviderRuntime messageProvider = GetProviderForMessage(messageID);
            if (messageProvider != null)
            {
                messageProvider.SuppressMessage(messageID, suppressorId);
            }
        }

        public void UnsuppressMessage(int messageID, int suppressorId)
        {
            IMessageProviderRuntime messageProvider = GetProviderForMessage(messageID);
            if (messageProvider != null)
            {
                messageProvider.UnsuppressMessage(messageID, suppressorId);
            }
        }

        public void RemoveCurrentMessage(int messageID)
        {
            IMessageProviderRuntime messageProvider = GetProviderForMessage(messageID);
            if (messageProvider != null)
            {
                messageProvider.RemoveCurrentMessage(messageID);
            }
        }

        public MessageEvent[] GetCurrentMessages()
        {
            List<MessageEvent> messages = new List<MessageEvent>();
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                messages.AddRange(messageProvider.GetCurrentMessages());
            }
            return messages.ToArray();
        }

        /// <summary>
        /// The most significant of the providers' most significant messages, by the rule
        /// MostSignificantMessageHandler uses.
        /// </summary>
        public MessageEvent GetMostSignificantMessage()
        {
            MessageEvent best = null;
            foreach (IMessageProviderRuntime messageProvider in GetProviders())
            {
                MessageEvent e = messageProvider.GetMostSignificantMessage();
                if (e != null && !e.IsMoreSignificant(best))
                {
                    best = e;
                }
            }
            return best;
        }

        /// <summary>
        /// The provider that sent the event converts it; an event of no added provider gives null.
        /// </summary>
        public MessageRuntime ConvertEventToRuntime(MessageEvent messageEvent, CultureInfo cultureInfo)
        {
            IMessageProviderRuntime messageProvider;
            lock (messageProviders)
            {
                messageProviders.TryGetValue(messageEvent.SourceID, out messageProvider);
            }
            if (messageProvider == null)
            {
                return null;
            }
            return messageProvider.ConvertEventToRuntime(messageEvent, cultureInfo);
        }

        public MessageEvent[] RegisterForMessageChanged(EventHandler<MessageChangedEventArgs> handler)
        {
            MessageChanged += handler;
            return GetCurrentMessages();
        }

        public void Update(IMessageConfig messageConfig)
        {
            IMessageProviderRuntime messageProvider = GetProviderForMessage(messageConfig.IDFromConsumer);
            if (messageProvider != null)
            {
                messageProvider.Update(messageConfig);
            }
        }

        public void Dispose()
        {
            UnregisterAllMessageProviders();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Name);
            sb.Append(" # providers: ");
            sb.Append(messageProviders.Count);
            return sb.ToString();
        }
    }
}
