namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// same order as in the PMCRuntime.
	/// </summary>
	public enum LimitTypeEnum
	{
		/// <summary>
		/// Values are positional. Renumbering breaks the match with the runtime order noted above.
		/// </summary>
		LimitLowerAlarm = 0,
		LimitLowerWarning = 1,
		LimitUpperAlarm = 2,
		LimitUpperWarning = 3
	}
}
