/*
 * Represents one configured limit message read from a .NET configuration section. The
 * configuration system fills its string attributes, and two read-only properties turn the stored
 * enum member names into LimitTypeEnum and MessageCategoryTypeEnum values on each access.
 */
namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    using System;
    using System.Configuration;

    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;

    public sealed class LimitMessageElement : ConfigurationElement
    {
        // properties
        private const String NAMEPROPERTY  = "Name";
        private const String ENUMVALUENAMEPROPERTY = "EnumValueName";
        private const String LIMITMESSAGEENUMVALUENAMEPROPERTY = "LimitMessageEnumValueName";
        private const String DESCRIPTIONPROPERTY = "Description";
        private const String TEXTPROPERTY = "Text";

        /// <summary>
        /// IsKey makes Name the identity that an enclosing element collection uses for this entry,
        /// and IsRequired makes loading fail when the attribute is missing.
        /// </summary>
        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public String Name {
            get {
                return (String)this[NAMEPROPERTY];
            }
            set {
                this[NAMEPROPERTY] = value;
            }
        }

        [ConfigurationProperty(ENUMVALUENAMEPROPERTY,IsRequired = true)]
        public String EnumValueName {
            get {
                return (String)this[ENUMVALUENAMEPROPERTY];
            }
            set {
                this[ENUMVALUENAMEPROPERTY] = value;
            }
        }

        [ConfigurationProperty(LIMITMESSAGEENUMVALUENAMEPROPERTY, IsRequired = true)]
        public String LimitMessageEnumValueName {
            get {
                return (String)this[LIMITMESSAGEENUMVALUENAMEPROPERTY];
            }
            set {
                this[LIMITMESSAGEENUMVALUENAMEPROPERTY] = value;
            }
        }

        /// <summary>
        /// The string is parsed on every read, case-sensitively. A name that is not a member throws
        /// ArgumentException, while a numeric string such as "7" is accepted even when no member
        /// has that value.
        /// </summary>
        public LimitTypeEnum LimitMessageType {
            get {
                return (LimitTypeEnum) Enum.Parse(typeof(LimitTypeEnum),LimitMessageEnumValueName);
            }
        }

        /// <summary>
        /// The same parsing rule as LimitMessageType, applied to EnumValueName.
        /// </summary>
        public MessageCategoryTypeEnum Type {
            get {
                return (MessageCategoryTypeEnum)Enum.Parse(typeof(MessageCategoryTypeEnum), EnumValueName);
            }
        }

        [ConfigurationProperty(DESCRIPTIONPROPERTY, IsRequired = true)]
        public String Description {
            get {
                return (String)this[DESCRIPTIONPROPERTY];
            }
            set {
                this[DESCRIPTIONPROPERTY] = value;
            }
        }
    }
}
