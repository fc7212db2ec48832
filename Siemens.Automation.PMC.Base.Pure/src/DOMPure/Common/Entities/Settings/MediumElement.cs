using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
    /// <summary>
    /// Represents a medium configuration element.
    /// </summary>
    public sealed class MediumElement : ConfigurationElement
    {
        /// <summary>
        /// The local key for the Name property.
        /// </summary>
        private const string NAMEPROPERTY = "Name";

        /// <summary>
        /// The local key for the EnumClassName property.
        /// </summary>
        private const string ENUMCLASSNAMEPROPERTY = "EnumClassName";

        /// <summary>
        /// The local key for the EnumValueName property.
        /// </summary>
        private const string ENUMVALUENAMEPROPERTY = "EnumValueName";

        /// <summary>
        /// The local key for the RasterValue property.
        /// </summary>
        private const string RASTERVALUEPROPERTY = "RasterValue";

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        /// <value>The Name.</value>
        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public string Name
        {
            // Name is the collection key. All four attributes are required, so a Medium entry
            // missing any of them fails when the configuration loads.
            get
            {
                return (string)this[NAMEPROPERTY];
            }
            set
            {
                this[NAMEPROPERTY] = value;
            }
        }

        /// <summary>
        /// Gets the EnumClassName property.
        /// </summary>
        [ConfigurationProperty(ENUMCLASSNAMEPROPERTY,  IsRequired = true)]
        public string EnumClassName
        {
            // EnumClassName and EnumValueName are held as plain strings. This class does not check
            // them against any type.
            get
            {
                return (string)this[ENUMCLASSNAMEPROPERTY];
            }
            set
            {
                this[ENUMCLASSNAMEPROPERTY] = value;
            }
        }

        /// <summary>
        /// Gets the EnumValueName property.
        /// </summary>
        [ConfigurationProperty(ENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string EnumValueName
        {
            get
            {
                return (string)this[ENUMVALUENAMEPROPERTY];
            }
            set
            {
                this[ENUMVALUENAMEPROPERTY] = value;
            }
        }

        /// <summary>
        /// Gets the RasterValue property.
        /// </summary>
        /// <value>The RasterValue.</value>
        [ConfigurationProperty(RASTERVALUEPROPERTY, IsRequired = true)]
        public Double RasterValue
        {
            get
            {
                // The configuration system parses the attribute text as a double when loading.
                // Text that does not parse fails there, not at this cast.
                return (double)this[RASTERVALUEPROPERTY];
            }
            set
            {
                this[RASTERVALUEPROPERTY] = value;
            }
        }
    }
}
