namespace Siemens.Automation.PMC.Business
{
	/// <summary>
	/// Provides extensions for handling bits of flags.
	/// </summary>
	internal static class ProjectItemStateExtensions
	{
		/// <summary>
		/// Determines whether the double word bits match.
		/// </summary>
		/// <param name="input">Input from left.</param>
		/// <param name="matchTo">Flag to compare to.</param>
		/// <returns><c>true</c> if flag is set; otherwise, <c>false</c>.</returns>
		internal static bool IsSet(this ProjectItemState input, ProjectItemState matchTo)
		{
			// True if any bit of matchTo is set, not all of them; e.g. input 0b01 with matchTo
			// 0b11 gives true.
			return (input & matchTo) != 0;
		}

		/// <summary>
		/// Adds a flag respectively bitwise or.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="flag">The flag.</param>
		/// <returns>State with olded flag.</returns>
		internal static ProjectItemState AddFlag(this ProjectItemState state, ProjectItemState flag)
		{
			return state | flag;
		}

		/// <summary>
		/// Removes a flag respectively bitwise and unset.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="flag">The flag.</param>
		/// <returns>State without removed flag.</returns>
		internal static ProjectItemState RemoveFlag(this ProjectItemState state, ProjectItemState flag)
		{
			return state & ~flag;
		}
	}
}
