namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// same order as in the PMCRuntime.
	/// </summary>
	public enum LimitStateEnum
	{
		LimitLowerAlarm = 0,
		LimitLowerWarning = 1,
		LimitUpperAlarm = 2,
		LimitUpperWarning = 3,
		/// <summary>
		/// OK is 4, after the four limit codes it shares with LimitTypeEnum.
		/// </summary>
		OK = 4,
		Unknown
	}
}
