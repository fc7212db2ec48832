/*
 * Describes one image entry with three required attributes: Name, which keys it within
 * ImageCollection; ClassType, kept as a plain string; and Index, which the configuration system
 * converts to an int.
 */
using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    public sealed class ImageElement : ConfigurationElement
    {
        /// <summary>
        /// Each constant is used in both the attribute declaration and the property indexer, so the
        /// XML attribute name and the stored key stay the same.
        /// </summary>
        private const string NAMEPROPERTY = "Name";
        private const string CLASSTYPEPROPERTY = "ClassType";
        private const string INDEXPROPERTY = "Index";

        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this[NAMEPROPERTY]; }
            set { this[NAMEPROPERTY] = value; }
        }

        [ConfigurationProperty(CLASSTYPEPROPERTY, IsRequired = true)]
        public string ClassType
        {
            get { return (string)this[CLASSTYPEPROPERTY]; }
            set { this[CLASSTYPEPROPERTY] = value; }
        }


        [ConfigurationProperty(INDEXPROPERTY, IsRequired = true)]
        public int Index
        {
            get { return (int)this[INDEXPROPERTY]; }
            set { this[INDEXPROPERTY] = value; }
        }
    }
}
