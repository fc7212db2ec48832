/*
 * Marks a property or class, any number of times, with an enum type, a property name and one enum
 * value; the constructor sets all three, and their setters can change them later.
 */
using System;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// Attribut for language support 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class, AllowMultiple = true)]
	public class EnumAttribute: Attribute
	{

		public string PropertyName 
		{
			get { return propertyName;}
            set { propertyName = value; }
		}

        /// <summary>
        /// No argument is checked, so a null, or a value whose type differs from enumType, is
        /// stored as given.
        /// </summary>
        public EnumAttribute(Type enumType, string propertyName, object enumValue)
        {
            EnumType = enumType;
            EnumValue = enumValue;
            PropertyName = propertyName;

        }

        public object EnumValue
        {
            get
            {
                return enumValue;
            }
            set
            {
                enumValue = value;
            }
        }
        public Type EnumType
        {
            get
            {
                return enumType;
            }
            set
            {
                enumType = value;
            }
        }

        private Type enumType;
        private string propertyName;
        private object enumValue;
	}
}
