/*
 * Keeps one shared store of historical message configurations, keyed by consumer ID and created on
 * first access through Instance. Callers add or replace configurations, then read them back by
 * message ID or search them for a category by its ID.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOM.Framework
{
    public class MessageConfigLibrary
    {
        private static MessageConfigLibrary instance = null;

        private Dictionary<int, IMessageConfig> historicalMessageConfigurations = 
            new Dictionary<int, IMessageConfig>();

        private MessageConfigLibrary()
        {
        }

        public static MessageConfigLibrary Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageConfigLibrary();
                }
                return instance;
            }
        }

        public void SetHistoricalMessageConfig(IMessageConfig messageConfig)
        {
            // The indexer overwrites any existing entry with the same IDFromConsumer rather than
            // throwing as Add would.
            this.historicalMessageConfigurations[messageConfig.IDFromConsumer] = messageConfig;
        }

        public IMessageConfig GetHistoricalMessageConfig(int messageID)
        {
            // An unknown ID gives null instead of a KeyNotFoundException.
            if (!this.historicalMessageConfigurations.ContainsKey(messageID))
            {
                return null;
            }
            return this.historicalMessageConfigurations[messageID];
        }

        public MessageCategory GetHistoricalMessageCategory(int categoryID)
        {
            // Scans every stored configuration and returns the category of the first match, giving
            // null when the store is empty or no ID matches.
            foreach (IMessageConfig messageConfig in this.historicalMessageConfigurations.Values)
            {
                if (messageConfig.MessageCategory.ID == categoryID)
                {
                    return messageConfig.MessageCategory;
                }
            }
            return null;
        }
    }
}
