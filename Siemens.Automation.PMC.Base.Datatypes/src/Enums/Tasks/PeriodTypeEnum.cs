namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tasks
{
	public enum PeriodTypeEnum
    {
		/// <summary>
		/// RunOnce is 0. The two test-only periods come last, after RunAnnually.
		/// </summary>
		RunOnce,
		RunHourly,
		RunDaily,
		RunWeekly,
		RunMonthly,
		RunAnnually,
		RunMinutely,              // For test purpose only
		RunEveryFiveMinutes       // For test purpose only

	}
}
