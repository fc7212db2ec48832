namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ProjectTypeEnum
	{
		/// <summary>
		/// None is 0, so an unset project type is None.
		/// </summary>
		None,
		StandartLibraryProject,
		CustomLibraryProject,
		UserProject,
		Package,
		Template,
		/// <summary>
		/// Marks clipboard and drag payloads of the global configuration trees (user management, archives) in 023.
		/// </summary>
		GlobalConfigType,
		EDT
	}
}
