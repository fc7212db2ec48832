using System;
using System.Configuration;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// The SystemMessageElement class represents a system message entry of the preferences data (.pmd) file
    /// </summary>
    public sealed class SystemMessageElement : ConfigurationElement
    {
        /// <summary>
        /// This constant define the Name property
        /// </summary>
        private const string NAMEPROPERTY = "Name";
        /// <summary>
        /// This constant define the EnumValueName property
        /// </summary>
        private const string ENUMVALUENAMEPROPERTY = "EnumValueName";
        /// <summary>
        /// This constant define the SystemMessageEnumValueName property
        /// </summary>
        private const string SYSTEMMESSAGEENUMVALUENAMEPROPERTY = "SystemMessageEnumValueName";
        /// <summary>
        /// This constant define the Description property
        /// </summary>
        private const string DESCRIPTIONPROPERTY = "Description";
        /// <summary>
        /// Acces the attribute Name of this element
        /// </summary>
        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public string Name
        {
            get
            {
                // The key string must equal the attribute name in the file. Because Name is the
                // collection key, two entries with the same Name share one key.
                return (string)base[NAMEPROPERTY];
            }
            set
            {
                base[NAMEPROPERTY] = value;
            }
        }
        /// <summary>
        /// Acces the attribute EnumValueName of this element
        /// </summary>
        [ConfigurationProperty(ENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string EnumValueName
        {
            get
            {
                // Type parses this text, so it must spell a MessageCategoryTypeEnum member
                // exactly. A wrong spelling still loads and only fails when Type is read.
                return (string)base[ENUMVALUENAMEPROPERTY];
            }
            set
            {
                base[ENUMVALUENAMEPROPERTY] = value;
            }
        }
        /// <summary>
        /// Acces the attribute SystemMessage of this element
        /// </summary>
        public SystemMessageTypeEnum SystemMessageType
        {
            get
            {
                // This parses SystemMessageEnumValueName, not EnumValueName, on every read, and
                // nothing is cached. Enum.Parse is case-sensitive and throws for null, empty or
                // unknown text. A numeric string such as "3" is accepted and yields value 3 even
                // when no member has that value.
                return (SystemMessageTypeEnum) Enum.Parse(typeof(SystemMessageTypeEnum), SystemMessageEnumValueName);
            }
        }
        /// <summary>
        /// Acces the message category of this element
        /// </summary>
        public MessageCategoryTypeEnum Type
        {
            get
            {
                // This reads EnumValueName into the message category, with the same parsing rules
                // as SystemMessageType.
                return (MessageCategoryTypeEnum) Enum.Parse(typeof(MessageCategoryTypeEnum), EnumValueName);
            }
        }
        /// <summary>
        /// Acces the attribute SystemMessageEnumValueName of this element
        /// </summary>
        [ConfigurationProperty(SYSTEMMESSAGEENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string SystemMessageEnumValueName
        {
            get
            {
                // Required, so loading fails when the attribute is absent. It stays plain text
                // until SystemMessageType parses it.
                return (string)base[SYSTEMMESSAGEENUMVALUENAMEPROPERTY];
            }
            set
            {
                base[SYSTEMMESSAGEENUMVALUENAMEPROPERTY] = value;
            }
        }
        /// <summary>
        /// Acces the attribute Description of this element
        /// </summary>
        [ConfigurationProperty(DESCRIPTIONPROPERTY, IsRequired = true)]
        public string Description
        {
            get
            {
                return (string)base[DESCRIPTIONPROPERTY];
            }
            set
            {
                base[DESCRIPTIONPROPERTY] = value;
            }
        }
    }
} // of namespace
