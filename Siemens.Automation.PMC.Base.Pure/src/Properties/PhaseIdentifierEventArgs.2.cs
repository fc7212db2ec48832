namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Standard event signature carrying the phase identifier data.
	/// </summary>
	public delegate void PhaseIdentifierEventHandler(object sender, PhaseIdentifierEventArgs e);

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
