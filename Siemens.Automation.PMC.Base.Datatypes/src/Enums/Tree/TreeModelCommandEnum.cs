namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tree
{
	/// <summary>
	/// NOTE: This enum is used in Registry!
	/// DO NOT REMOVE ITEMS, DO ONLY ADD NEW ONES
	/// </summary>
	public enum TreeModelCommandEnum
	{
		/// <summary>
		/// NotAllowed is 0, so a default value is NotAllowed.
		/// </summary>
		NotAllowed = 0,
		Clone = 1,
		Move = 2,
		Delete = 3,
		NewFolder = 4,
		TreeModelCommandAdd = 5
	}
}
