namespace Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement
{
	/// <summary>
	/// Database: Do not change the ID-Values
	/// </summary>
	public enum UserGroupEnum : short
    {
		/// <summary>
		/// Stored as short starting at 1, so 0 names no group.
		/// </summary>
		Administrator = 1,
		Technologist = 2,
		Operator = 3,
		Observer = 4,
		DataSupplier = 5,
		Commissioner = 6
    }
}
