namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Tree
{
	/// <summary>
	/// NOTE: This enum is used in the Archive
	/// DO NOT REMOVE ITEMS, DO ONLY ADD NEW ONES
	/// </summary>
	public enum TreeTypeEnum
	{
		/// <summary>
		/// Values are explicit. A new tree takes the next number after 10, never a reused one.
		/// </summary>
		None = 0,
		HW = 1,
		EDT = 2,
		Projection = 3,
		Medium = 4,
		UserManagement = 5,
		Task = 6,
		ArchiveManagement = 7,
		Tariff = 8,
		Costcenter = 9,
		MessageSystemTree = 10,
		EmsDataTransfer = 11,
		DeviceTree = 12,
		StandardObjektLibrary = 13,
	}
}
