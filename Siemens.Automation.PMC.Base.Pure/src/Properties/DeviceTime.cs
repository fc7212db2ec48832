using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Converter for the DeviceTime class.
	/// </summary>
	public class DeviceTimeTypeConverter : PropertyTypeConverter
	{
	}

	/// <summary>
	/// Device property that represents the device time (DW 20 - DW 22).
	/// </summary>
	[DataContract(Name = "DeviceTime")]
	public class DeviceTime : Property
	{
		#region fields
		private DeviceDate m_DeviceDate = null;
		#endregion

		#region getters / setters
		/// <summary>
		/// Gets the associated device date property.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public DeviceDate DeviceDate
		{
			get
			{
				if (m_DeviceDate == null)
				{
					// The lookup is cached only once it succeeds; while it returns null or another
					// type, it is repeated on every access.
					m_DeviceDate = ParameterSet[this.AssociatedProperty] as DeviceDate;
				}
				return m_DeviceDate;
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Sets or returns the value of the device date property.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public override object Value
		{
			get
			{
				if (ParameterSet != null)
				{
					// The time shares its storage with the associated date property; this throws
					// if that property is missing or its value is not a DateTime.
					return (DateTime)DeviceDate.Value;
				}
				else
				{
					// Without a parameter set the value is null, and a set is silently ignored.
					return null;
				}
			}
			set
			{
				if (ParameterSet != null)
				{
					DateTime TimeValue = (DateTime)value;
					// Only the time of day is taken from the new value and added to the existing
					// date. Example: date 2020-03-01 10:00 plus value 14:30:15 gives 2020-03-01
					// 14:30:15.
					DeviceDate.Value = ((DateTime)(DeviceDate.Value)).Date.AddTicks(TimeValue.Subtract(TimeValue.Date).Ticks);
				}
			}
		}

		protected override void Init()
		{
			PropertyType = typeof(DateTime);
			ColumnType = typeof(String);
		}

		public override object ConvertToColumnContent()
		{
			return ConvertToString();
		}

		/// <summary>
		/// Converts a value from its column content to its actual property value.
		/// </summary>
		public override object ConvertFromColumnContent(object value)
		{
			return ConvertFromString((string)value);
		}

		/// <summary>
		/// Converts a device time to a string.
		/// </summary>
		public override string ConvertToString(object value)
		{
			return ParameterSet.DeviceTimeToString((DateTime)value);
		}

		/// <summary>
		/// Converts a text string to a valid device time value.
		/// </summary>
		public override object ConvertFromString(string text)
		{
			string UnusedErrorMessage = null;
			object ResultValue = ConvertFromString(text, out UnusedErrorMessage);
			// Despite its name, the message is shown to the user when parsing fails.
			if (UnusedErrorMessage != null)
			{
				ShowErrorMessage(UnusedErrorMessage);
			}
			return ResultValue;
		}

		/// <summary>
		/// Converts a text string to a valid device time value and
		/// returns a validation error message if necessary.
		/// </summary>
		public override object ConvertFromString(string text, out string errMsg)
		{
			// TryParse uses the current culture, so the text accepted depends on the user's
			// locale.
			DateTime value = new DateTime();
			bool success = DateTime.TryParse(text, out value);
			if (!success)
			{
				string ErrorMessage = ParameterSet.GetErrorMessage(this, "WrongTimeFormat");
				errMsg = string.Format(ErrorMessage, "hh:mm:ss");
				// On failure the current value is returned unchanged, so the caller does not see
				// the bad input applied.
				return Value;
			}
			else
			{
				errMsg = null;
				// Convert the value to UTC
				value = ParameterSet.LocalToUtc(value);
				return value;
			}
		}
		#endregion
	}
}
