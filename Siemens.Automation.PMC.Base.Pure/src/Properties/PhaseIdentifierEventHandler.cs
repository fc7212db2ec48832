namespace Siemens.Automation.PMC.Base.Properties
{
	/// <summary>
	/// Standard event signature carrying the phase identifier data.
	/// </summary>
	public delegate void PhaseIdentifierEventHandler(object sender, PhaseIdentifierEventArgs e);
}

