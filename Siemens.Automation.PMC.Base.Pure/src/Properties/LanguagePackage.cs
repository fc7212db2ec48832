using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Base.DOMPure.Framework;

namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Device property that represents the language package of the device.
	/// </summary>
	[DataContract(Name="LanguagePackage")]
	public class LanguagePackage : DropDownList
	{
		#region methods
		/// <summary>
		/// The device property will be converted to a value that is appropriate for sending to the device
		/// or to perform a CRC check.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public override ushort[] TransportValue
		{
			get
			{
				// The transport value is passed through TransportValueInt unchanged, with no
				// conversion of its own.
				return TransportValueInt;
			}
			set
			{
				TransportValueInt = value;
			}
		}

		/// <summary>
		/// Converts the property value to a value that can be displayed in a list.
		/// </summary>
		public override object ConvertToColumnContent()
		{
			return ConvertToString();
		}

		/// <summary>
		/// The value is stored as UInt32 but shown as text in the column.
		/// </summary>
		protected override void Init()
		{
			PropertyType = typeof(UInt32);
			ColumnType = typeof(String);
		}

		/// <summary>
		/// The revision number is converted to the language package it belongs to.
		/// </summary>
		/// <param name="value">RevisionNumber.</param>
		public override string ConvertToString(object value)
		{
            // Example: a stored revision number is first turned into a version string, that
            // version is looked up as a language package, and only the package is formatted for
            // display. The value is converted to int whether it is boxed as Int32 or UInt32.
            return base.ConvertToString(ParameterSet.GetLanguagePack(RevisionNumber.ConvertToVersionString(Convert.ToInt32(value))));
		}
		#endregion
	}
}
