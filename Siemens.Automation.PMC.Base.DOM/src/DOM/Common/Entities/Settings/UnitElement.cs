/*
 * Defines one configured unit entry whose five required attributes are each read and written
 * through the base ConfigurationElement indexer under the matching constant name. Name is the key
 * that identifies the entry within its collection.
 */
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings

{
    public sealed class UnitElement : ConfigurationElement
    {
        /// <summary>
        /// Each constant is both the attribute name in its ConfigurationProperty and the key used
        /// with base[...], so renaming one changes the expected configuration attribute.
        /// </summary>
        private const string NAMEPROPERTY = "Name";
        private const string ENUMCLASSNAMEPROPERTY = "EnumClassName";
        private const string ENUMVALUENAMEPROPERTY = "EnumValueName";
        private const string FACTORPROPERTY = "Factor";
        private const string UNITASSTRINGPROPERTY = "UnitAsString";

        /// <summary>
        /// IsKey marks Name as the element's identity, and UnitCollection looks entries up by this
        /// value.
        /// </summary>
        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return ((string)(base[NAMEPROPERTY])); }
            set { base[NAMEPROPERTY] = value; }
        }

        [ConfigurationProperty(ENUMCLASSNAMEPROPERTY, IsRequired = true)]
        public string EnumClassName
        {
            get { return ((string)(base[ENUMCLASSNAMEPROPERTY])); }
            set { base[ENUMCLASSNAMEPROPERTY] = value; }
        }

        [ConfigurationProperty(ENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string EnumValueName
        {
            get { return ((string)(base[ENUMVALUENAMEPROPERTY])); }
            set { base[ENUMVALUENAMEPROPERTY] = value; }
        }

        [ConfigurationProperty(FACTORPROPERTY, IsRequired = true)]
        public double Factor
        {
            // The property is declared as double, so the configuration system converts the
            // attribute text to a double before this unboxing cast.
            get { return (double)(base[FACTORPROPERTY]); }
            set { base[FACTORPROPERTY] = value; }
        }

        [ConfigurationProperty(UNITASSTRINGPROPERTY, IsRequired = true)]
        public string UnitAsString
        {
            get { return ((string)(base[UNITASSTRINGPROPERTY])); }
            set { base[UNITASSTRINGPROPERTY] = value; }
        }
    }
}
