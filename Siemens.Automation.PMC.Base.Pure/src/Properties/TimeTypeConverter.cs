/*
 * Converts a time property's value, which is stored as a DateTime in ToBinary form, to "HH:mm"
 * text. Parsed text replaces only the time of day and keeps the stored date.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Converts the binary date value of a time property to and from its "HH:mm" text.
	/// </summary>
	public class TimeTypeConverter : TypeConverter
	{
		public TimeTypeConverter()
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Without a context the base conversion runs. With a context, value is read as a
			// ToBinary long whatever destinationType is.
			if (context != null)
			{
				DateTime dateTime = DateTime.FromBinary(Convert.ToInt64(value));
				string format = "HH:mm";
				return dateTime.ToString(format);
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			else
				return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Without a Time property in the context there is no stored date to keep, so null is
			// returned.
			Time timeProperty = Property.GetContextProperty(context) as Time;
			if (timeProperty != null)
			{
				DateTime currentValue = DateTime.FromBinary(Convert.ToInt64(timeProperty.Value));
				DateTime parsedTime = default(DateTime);
				bool parsed = DateTime.TryParse(value as string, out parsedTime);
				// Text that cannot be parsed returns null instead of throwing.
				if (!parsed)
					return null;
				else
				{
					// For example, the text "14:30" keeps the current value's date and sets its
					// time to 14:30:00; the old time of day is dropped.
					currentValue = currentValue.Date.AddTicks(parsedTime.TimeOfDay.Ticks);
					return currentValue.ToBinary();
				}
			}
			else
			{
				return null;
			}
		}
	}
}
