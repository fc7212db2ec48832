/*
 * Lets configuration files hold a keyed map of MessageStatePreferencesElement entries. Each entry
 * is written as an element named MessageStatePreferences and is keyed by its MessageStateType.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// The <code>ConfigurationElementCollection</code> for <code>MessageStatePreferencesElement</code>.
    /// </summary>
    public sealed class MessageStatePreferencesCollection : ConfigurationElementCollection
    {
        public const string messageStatePreferences = "MessageStatePreferences";

        protected override ConfigurationElement CreateNewElement()
        {
            return new MessageStatePreferencesElement();
        }

        /// <summary>
        /// Entries are matched and looked up by this key, so two entries with the same
        /// MessageStateType count as the same entry.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((MessageStatePreferencesElement)element).MessageStateType;
        }

        /// <summary>
        /// With BasicMap, entries appear directly as elements named by ElementName instead of
        /// inside add, remove and clear tags.
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.BasicMap;
            }
        }

        protected override string ElementName
        {
            get
            {
                return messageStatePreferences;
            }
        }
    }
}
