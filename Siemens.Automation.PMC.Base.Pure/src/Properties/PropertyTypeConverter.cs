using System;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Converts a parameter's value to its text and back through the parameter itself, found by
	/// the <see cref="ParameterPropertyDescriptor"/> of the context.
	/// </summary>
	public class PropertyTypeConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			Property prop = Property.GetContextProperty(context);
			if (prop != null && destinationType == typeof(string))
			{
				return prop.ConvertToString(value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			Property prop = Property.GetContextProperty(context);
			if (prop != null && value is string)
			{
				return prop.ConvertFromString(value as string);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
