/*
 * Drop-down list properties whose values are held as 16-bit unsigned integers. DropDownListUShort
 * routes transport values and crumbs to the base class's ushort-specific members, reports a crumb
 * count of two and converts every assigned value to ushort. The digital-input-quantity types reuse
 * this unchanged.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.Serialization;
using log4net;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.Datatypes;

namespace Siemens.Automation.PMC.Base.Properties
{
	public class DropDownListUShortTypeConverter : DropDownListTypeConverter
	{
	}

	public class DigitalInputQuantityTypeConverter : DropDownListUShortTypeConverter
	{
	}


	public class DropDownListUShortTypeEditor : DropDownListTypeEditor
	{
	}

	public class DigitalInputQuantityTypeEditor : DropDownListUShortTypeEditor
	{
	}


	[DataContract(Name = "DropDownListUShort")]
	public class DropDownListUShort : DropDownList
	{
		[XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public override ushort[] TransportValue
		{
			get
			{
				return TransportValueUShort;
			}
			set
			{
				TransportValueUShort = value;
			}
		}
		[XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public override byte[] Crumbs
		{
			get
			{
				return CrumbsUShort; 
			}
			set
			{
				CrumbsUShort = value; 
			}
		}
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public override int CrumbCount
		{
			get
			{
				// Fixed at 2 whatever the current value is.
				return 2;
			}
		}

		public override object Value
		{
			get
			{
				return base.Value;
			}
			// Convert.ToUInt16 throws before the base setter runs if the value is out of range or
			// not numeric, e.g. 70000 raises OverflowException; null becomes 0.
			set
			{
				// Fuer das Vergleichen der Werte aus der CommServer Konfiguration
				// wird prinzipiell ein unsigned 16 Bit Wert verwendet. Deshalb ist hier die konvertierung auf ushort notwendig.
				base.Value = System.Convert.ToUInt16(value);
			}
		}

		protected override void Init()
		{
			// Both the property type and the column type are ushort, which matches the conversion
			// done in the Value setter.
			this.PropertyType = typeof(ushort);
			this.ColumnType = typeof(ushort);
		}
	}

	[DataContract(Name = "DigitalInputQuantity")]
	public class DigitalInputQuantity : DropDownListUShort
	{
	}
}
