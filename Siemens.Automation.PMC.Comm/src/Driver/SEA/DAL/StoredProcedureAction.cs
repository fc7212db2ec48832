namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
	/// <summary>
	/// Command type of DAO.RunSP: 1 inserts, 2 updates the rows of the table.
	/// </summary>
	public enum StoredProcedureAction
	{
		eAddRows = 1,
		eUpdateRows = 2
	}
}
