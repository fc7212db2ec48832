namespace Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA
{
	/// <summary>
	/// The data output format values.
	/// </summary>
	public enum OutputFormatEnum
	{
		/// <summary>
		/// Separate enum with the same values as the other export formats; the types are not
		/// interchangeable.
		/// </summary>
		XML = 0,
		CSV = 1
	}
}
