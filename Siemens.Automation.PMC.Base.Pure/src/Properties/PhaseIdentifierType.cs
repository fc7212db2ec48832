namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Selects which naming standard is used for phase identifiers.
	/// </summary>
	public enum PhaseIdentifierType
	{
		/// <summary>
		/// IEC
		/// </summary>
		IEC,
		/// <summary>
		/// ANSI
		/// </summary>
		ANSI
	}
}
