using System;
using System.Configuration;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
namespace Siemens.Automation.PMC.Base.DOM.Common.Entities.Settings
{
    /// <summary>
    /// The ObjectLibraryElement class represents an object library entry of the preferences data (.pmd) file
    /// </summary>
    public sealed class ObjectLibraryElement : ConfigurationElement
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
        /// This constant define the FilePath property
        /// </summary>
        private const string FILEPATHPROPERTY = "FilePath";
        /// <summary>
        /// This constant define the FileName property
        /// </summary>
        private const string FILENAMEPROPERTY = "FileName";
        /// <summary>
        /// This constant define the FileExtension property
        /// </summary>
        private const string FILEEXTENSIONPROPERTY = "FileExtension";

        /// <summary>
        /// Acces the attribute Name of this element
        /// </summary>
        [ConfigurationProperty(NAMEPROPERTY, IsKey = true, IsRequired = true)]
        public string Name
        {
            // This is the key in ObjectLibraryElementCollection, and the string must match the
            // attribute name in the file.
            get { return (string)base[NAMEPROPERTY]; }
            set { base[NAMEPROPERTY] = value; }
        }

        /// <summary>
        /// Acces the attribute EnumValueName of this element
        /// </summary>
        [ConfigurationProperty(ENUMVALUENAMEPROPERTY, IsRequired = true)]
        public string EnumValueName
        {
            // This is only parsed when Type is read, so a misspelt value loads without error and
            // fails later.
            get { return (string)base[ENUMVALUENAMEPROPERTY]; }
            set { base[ENUMVALUENAMEPROPERTY] = value; }
        }

        /// <summary>
        /// Acces the attribute Type of this element
        /// </summary>
        public ObjectLibraryEnum Type
        {
            get
            {
                // Enum.Parse is case-sensitive. It throws ArgumentException for empty or unknown
                // text and ArgumentNullException for null. A numeric string such as "2" parses to
                // value 2 even if no ObjectLibraryEnum member has it. The result is recomputed on
                // each read.
                return (ObjectLibraryEnum) Enum.Parse(typeof(ObjectLibraryEnum), EnumValueName);
            } 
        }

        /// <summary>
        /// Acces the attribute FilePath of this element
        /// </summary>
        [ConfigurationProperty(FILEPATHPROPERTY, IsRequired = true)]
        public string FilePath
        {
            // Path, name and extension are three separate required attributes, and nothing here
            // joins them into one path.
            get { return (string)base[FILEPATHPROPERTY]; }
            set { base[FILEPATHPROPERTY] = value; }
        }

        /// <summary>
        /// Acces the attribute FileName of this element
        /// </summary>
        [ConfigurationProperty(FILENAMEPROPERTY, IsRequired = true)]
        public string FileName
        {
            get { return (string)base[FILENAMEPROPERTY]; }
            set { base[FILENAMEPROPERTY] = value; }
        }

        /// <summary>
        /// Acces the attribute FileExtension of this element
        /// </summary>
        [ConfigurationProperty(FILEEXTENSIONPROPERTY, IsRequired = true)]
        public string FileExtension
        {
            get { return (string)base[FILEEXTENSIONPROPERTY]; }
            set { base[FILEEXTENSIONPROPERTY] = value; }
        }
    }
} // of namespace
