/*
 * Describes one message category's preferences as read from configuration: a required Name key
 * attribute, a required EnumValueName string, optional MessageFlags and a required nested
 * MessageStates collection. Values are kept in the base ConfigurationElement property store and
 * are read and written through its indexer using the constant names. MessageCategoryType is not
 * stored. It is derived on each read by parsing EnumValueName, and the owning collection uses it
 * as the element key.
 */
using System;
using System.Configuration;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class MessageCategoryPreferencesElement
        : ConfigurationElement
    {
        #region Definitions

        /// <summary>
        /// Each constant is both the configuration attribute name and the indexer key, so an
        /// attribute and its accessor must use the same constant.
        /// </summary>
        public const string NameProperty = "Name";
        public const string EnumValueNameProperty = "EnumValueName";
        public const string MessageStatesProperty = "MessageStates";
        public const string MessageFlagsProperty="MessageFlags";
        

        #endregion

        #region Properties

        #region Name

        [ConfigurationPropertyAttribute(NameProperty, IsKey = true, IsRequired = true)]
        public string Name
        {
            get
            {
                return (string)this[NameProperty];
            }
            set
            {
                this[NameProperty] = value;
            }
        }

        #endregion

        #region EnumValueName

        [ConfigurationPropertyAttribute(EnumValueNameProperty, IsRequired = true)]
        public string EnumValueName
        {
            get
            {
                return (string)this[EnumValueNameProperty];
            }
            set
            {
                this[EnumValueNameProperty] = value;
            }
        }

        #endregion


        #region Message Flags

        [ConfigurationPropertyAttribute(MessageFlagsProperty, IsRequired = false)]
        public MessageFlags MessageFlags
        {

            get
            {
                return (MessageFlags)this[MessageFlagsProperty];
            }
            set
            {
                this[MessageFlagsProperty] = value;
            }


        }

        #endregion

        #region MessageCategoryType

        public MessageCategoryTypeEnum MessageCategoryType
        {
            get
            {
                // The text is parsed again on every access and the match is case-sensitive; a
                // numeric string such as "3" also parses, while an unknown name throws.
                return (MessageCategoryTypeEnum)Enum.Parse(typeof(MessageCategoryTypeEnum), this.EnumValueName);
            }
        }

        #endregion

        #region MessageStates

        [ConfigurationPropertyAttribute(MessageStatesProperty, IsRequired = true)]
        public MessageStatePreferencesCollection MessageStates
        {
            get
            {
                // There is no setter, so callers change the nested collection object itself rather
                // than replacing it.
                return (MessageStatePreferencesCollection)this[MessageStatesProperty];
            }
        }

        #endregion
        #endregion
    }
}
