namespace Siemens.Automation.PMC.Base.Reporting.ReportCA
{
	/// <summary>
	/// An interface which Summer classes should implement
	/// </summary>
	internal interface ICostSummer
	{
		/// <summary>
		/// Amounts are added onto running totals; GetSumCosts and GetSumConsumption return those
		/// totals.
		/// </summary>
		void AddToCosts(double addCosts);
		void AddToConsumption(double addConsumption);
		double GetSumConsumption();
		double GetSumCosts();
		double GetConsumption();
		double GetCosts();
	}

    /// <summary>
    /// Tells whether a row holds a cost center or a medium.
    /// </summary>
    public enum RowTypeEnum
    {
        CostCenter,
        Medium
    }
}
