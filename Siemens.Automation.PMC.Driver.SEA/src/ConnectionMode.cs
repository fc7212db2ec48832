namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Values of SEAbusConfig.Mode beside normal (0) and demo (1): ConnectExistingSilent joins a
	/// running device without starting its recorders.
	/// </summary>
	public class ConnectionMode
	{
		public const int ConnectExistingSilent = 2;
	}
}
