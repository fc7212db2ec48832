namespace Siemens.Automation.PMC.Driver.SEA.Common
{
	/// <summary>
	/// Entry types of the system log (SysLogs.WriteEntry).
	/// </summary>
	public class SEA_EventCategoryID
	{
		public const int RecoverableSEAFault = 1;
		public const int DatabaseAccessMessage = 2;
	}
}
