namespace Siemens.Automation.PMC.Base.DOM.Tasks.DataExportA
{
	/// <summary>
	/// The data output format values.
	/// </summary>
	public enum OutputFormatEnum
	{
		/// <summary>
		/// The numeric values may be stored, so existing members must keep their numbers.
		/// </summary>
		XML = 0,
		CSV = 1
	}
}
