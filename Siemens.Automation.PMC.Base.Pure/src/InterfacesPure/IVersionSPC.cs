namespace Siemens.Automation.PMC.Base.InterfacesPure
{
	/// <summary>
	/// Four-part version as separate integer parts, ordered from Major down to Revision.
	/// </summary>
	public interface IVersionSPC
	{
		#region properties

		/// <summary>
		/// Major version number.
		/// </summary>
		int Major { get; }

		/// <summary>
		/// Minor version number.
		/// </summary>
		int Minor { get; }

		/// <summary>
		/// Build version number.
		/// </summary>
		int Build { get; }

		/// <summary>
		/// Revision version number.
		/// </summary>
		int Revision { get; }

		#endregion
	}
}
