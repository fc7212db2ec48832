using System;

namespace Siemens.Automation.PMC.Base.Interfaces
{
	/// <summary>
	/// Official interface for a parameter in the StandItSix system
	/// </summary>
	public interface IDeviceParameter
	{
		/// <summary>
		/// The name of this parameter. The name is the key to
		/// this parameter and thus should be unique in and case
		/// insensitive. Setting it via IDeviceParameterProvider
		/// </summary>
		string Name { get; }
		/// <summary>
		/// The localized name
		/// </summary>
		string LocalizedName { get; }
        /// <summary>
        /// Localized group, used for display only; unlike the name it can be set.
        /// </summary>
        string LocalizedGroup {get; set;}
		/// <summary>
		/// Returns the value of this parameter
		/// </summary>
		object Value { get; set; }
		/// <summary>
		/// Returns the value formatted according to the format provider
		/// </summary>
		string ValueString { get; }
		/// <summary>
		/// Returns the category of this parameter
		/// </summary>
		string Category { get; }
		/// <summary>
		/// Localized category and description, for display only; Category stays the
		/// language-neutral key.
		/// </summary>
		string LocalizedCategory {get;}
        string LocalizedDescription { get; }
		/// <summary>
		/// returns the type of the parameter
		/// </summary>
		Type PropertyType { get; }
		/// <summary>
		/// returns the type code of the parameter
		/// </summary>
		TypeCode PropertyTypeCode { get; }
		/// <summary>
		/// The size of this parameter
		/// </summary>
		int Size { get; set; }
		/// <summary>
		/// The parameter format provider
		/// </summary>
		IParameterFormatProvider FormatProvider { get; set; }
		/// <summary>
		/// The parameter state provider (for ranges etc.)
		/// </summary>
		IParameterStateProvider StateProvider { get; }
		/// <summary>
		/// Defines if the parameter is important in device setting configuration
		/// </summary>
		bool IsImportant { get; }
	}
}
