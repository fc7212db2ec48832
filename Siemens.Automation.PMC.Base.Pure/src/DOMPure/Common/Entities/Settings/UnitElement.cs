/*
 * Maps one configuration element with five required attributes to typed properties, each reading
 * and writing the System.Configuration base indexer under the name its ConfigurationProperty
 * attribute declares.
 */
using System;
using System.Configuration;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Entities.Settings
{
	public sealed class UnitElement : ConfigurationElement
	{
		/// <summary>
		/// Each constant is both the attribute name in the configuration and the indexer key, so
		/// renaming one changes the attribute this element expects.
		/// </summary>
		private const string NAMEPROPERTY = "Name";
		private const string ENUMCLASSNAMEPROPERTY = "EnumClassName";
		private const string ENUMVALUENAMEPROPERTY = "EnumValueName";
		private const string FACTORPROPERTY = "Factor";
		private const string UNITASSTRINGPROPERTY = "UnitAsString";

		[ConfigurationProperty( NAMEPROPERTY, IsRequired = true, IsKey = true )]
		public string Name
		{
			get { return (String)this[NAMEPROPERTY]; }
			set { this[NAMEPROPERTY] = value; }
		}

		[ConfigurationProperty( ENUMCLASSNAMEPROPERTY, IsRequired = true )]
		public string EnumClassName
		{
			get { return (String)this[ENUMCLASSNAMEPROPERTY]; }
			set { this[ENUMCLASSNAMEPROPERTY] = value; }
		}
		
		[ConfigurationProperty( ENUMVALUENAMEPROPERTY, IsRequired = true )]
		public string EnumValueName
		{
			get { return (String)this[ENUMVALUENAMEPROPERTY]; }
			set { this[ENUMVALUENAMEPROPERTY] = value; }
		}
		
		[ConfigurationProperty( FACTORPROPERTY, IsRequired = true )]
		public double Factor
		{
			// The configuration system converts the attribute text using the property's double
			// type, so this cast unboxes a value that is already typed.
			get { return (double)this[FACTORPROPERTY]; }
			set { this[FACTORPROPERTY] = value; }
		}
		
		[ConfigurationProperty( UNITASSTRINGPROPERTY, IsRequired = true )]
		public string UnitAsString
		{
			get { return (String)this[UNITASSTRINGPROPERTY]; }
			set { this[UNITASSTRINGPROPERTY] = value; }
		}
	}
}
