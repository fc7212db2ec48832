namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	/// <summary>
	/// Provides helper functions for the quality enum.
	/// </summary>
	public class QualityHelper
	{
		/// <summary>
		/// Returns the lesser quality of two quality enums.
		/// </summary>
		/// <param name="e1">The first quality to compare.</param>
		/// <param name="e2">The second quality to compare.</param>
		/// <returns>The quality with lesser quality. If both are the same, e2 is returned.</returns>
		static public QualityEnum GetLesserQuality (QualityEnum e1, QualityEnum e2)
		{
			// A lower enum value counts as the lesser quality. On a tie e2 is returned, which
			// equals e1.
			if (e1 < e2)
				return e1;

			return e2;
		}
	}
}
