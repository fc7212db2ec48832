namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    using System.Configuration;

    /// <summary>
    ///  xml element for the <c>MediumSettings</c> 
    /// </summary>
    public sealed class MediumElement : ConfigurationElement
    {        
        /// <summary>
        /// Name of the Name property
        /// </summary>        
        private const string NAMEPROPERTY = "Name";

        /// <summary>
        ///  Name of the EnumClassName Property
        /// </summary>
        private const string ENUMCLASSNAMEPROPERTY = "EnumClassName";

        /// <summary>
        ///  Name of the EnumValueName Property
        /// </summary>
        private const string ENUMVALUENAMEPROPERTY = "EnumValueName";

        /// <summary>
        ///  Name of the RasterValue Property
        /// </summary>
        private const string RASTERVALUEPROPERTY = "RasterValue";

        /// <summary>
        /// The Name of the Medium.
        /// </summary>
        [ConfigurationProperty( NAMEPROPERTY, IsKey=true, IsRequired=true )]
        public string Name
        {
            get
            {
                // The constant is both the attribute name in the settings file and the indexer
                // key, so renaming it breaks existing files. A missing attribute fails at load
                // because it is required.
                return (string)this[NAMEPROPERTY];
            }

            set
            {
                // Setting a value on a read-only element throws.
                this[NAMEPROPERTY] = value;
            }
        }

        /// <summary>
        /// The enum that holds the medium value.
        /// </summary>
        [ConfigurationProperty( ENUMCLASSNAMEPROPERTY, IsRequired = true )]
        public string EnumClassName
        {
            get
            {
                // Kept as plain text; nothing here checks that it names an existing enum.
                return (string)this[ENUMCLASSNAMEPROPERTY];
            }

            set
            {
                this[ENUMCLASSNAMEPROPERTY] = value;
            }
        }

        /// <summary>
        /// The value that represents the medium.
        /// </summary>
        [ConfigurationProperty( ENUMVALUENAMEPROPERTY, IsRequired = true )]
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
        /// The raster.
        /// </summary>
        [ConfigurationProperty( RASTERVALUEPROPERTY, IsRequired = true )]
        public double RasterValue
        {
            get
            {
                // The framework converts the attribute text to double at load, so this unboxing
                // cast matches; non-numeric text fails then, not here.
                return (double)this[RASTERVALUEPROPERTY];
            }

            set
            {
                this[RASTERVALUEPROPERTY] = value;
            }
        }
    }
}
