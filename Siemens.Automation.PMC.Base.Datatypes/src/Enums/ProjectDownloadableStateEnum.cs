/*
 * Flags for whether a project can be downloaded; Undefined is 0, and the two other bits can be
 * combined.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	[Flags]
	public enum ProjectDownloadableStateEnum
	{
		Undefined = 0,
		Downloadable = 1,
		NotDownloadable_BrokenRules = 2
	}
}
