using System;
using System.Configuration;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// The LimitMessageElement class represents a limit message entry of the preferences data (.pmd) file
    /// </summary>
    public sealed class LimitMessageElement : ConfigurationElement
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
        /// This constant define the LimitMessageEnumValueName property
        /// </summary>
        private const string LIMITMESSAGEENUMVALUENAMEPROPERTY = "LimitMessageEnumValueName";
        /// <summary>
        /// This constant define the Description property
        /// </summary>
        private const string DESCRIPTIONPROPERTY = "Description";
        /// <summary>
        /// This constant define the Text property
        /// </summary>
        private const string TEXTPROPERTY = "Text";

        /// <summary>
        /// Acces the attribute Name of this element
        /// </summary>
        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public string Name
        {
            // This is the key in LimitMessageCollection, and the string must match the attribute
            // name in the file.
            get { return (string)base[NAMEPROPERTY]; }
            set { base[NAMEPROPERTY] = value; }
        }

        /// <summary>
        /// Acces the attribute EnumValueName of this element
        /// </summary>
        [ConfigurationProperty(ENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string EnumValueName
        {
            // Type parses this into a message category. A misspelt value loads fine and only fails
            // when Type is read.
            get { return (string)base[ENUMVALUENAMEPROPERTY]; }
            set { base[ENUMVALUENAMEPROPERTY] = value; }
        }

        /// <summary>
        /// Acces the attribute LimitMessageEnumValueName of this element
        /// </summary>
        [ConfigurationProperty(LIMITMESSAGEENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string LimitMessageEnumValueName
        {
            // LimitMessageType parses this, not Type, because the two attributes feed different
            // enums.
            get { return (string)base[LIMITMESSAGEENUMVALUENAMEPROPERTY]; }
            set { base[LIMITMESSAGEENUMVALUENAMEPROPERTY] = value; }
        }
        /// <summary>
        /// Acces the attribute LimitMessage of this element
        /// </summary>
        public LimitTypeEnum LimitMessageType
        {
            get
            {
                // Enum.Parse is case-sensitive, runs on each read and throws for null, empty or
                // unknown text. A numeric string such as "4" is accepted and yields value 4 even
                // without a matching LimitTypeEnum member.
                return (LimitTypeEnum) Enum.Parse(typeof(LimitTypeEnum), LimitMessageEnumValueName);
            }
        }
        /// <summary>
        /// Acces the message category of this element
        /// </summary>
        public MessageCategoryTypeEnum Type
        {
            get
            {
                // The same parsing rules as LimitMessageType apply here, but to EnumValueName.
                return (MessageCategoryTypeEnum) Enum.Parse(typeof(MessageCategoryTypeEnum), EnumValueName);
            } 
        }
        
        /// <summary>
        /// Acces the attribute Description of this element
        /// </summary>
        [ConfigurationProperty(DESCRIPTIONPROPERTY, IsRequired = true)]
        public string Description
        {
            // Required, so a file entry without a Description attribute fails to load.
            get { return (string)base[DESCRIPTIONPROPERTY]; }
            set { base[DESCRIPTIONPROPERTY] = value; }
        }
    }
} // of namespace
