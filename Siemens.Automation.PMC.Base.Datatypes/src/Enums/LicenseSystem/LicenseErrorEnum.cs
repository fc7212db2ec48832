/*
 * Serializable int-backed license error kinds, with Unknown at 0 as the default.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem
{
	[Serializable]
	public enum LicenseErrorEnum : int
    {
		Unknown			  = 0,
		AlmAppApiCallError = 1,
		AlmNotFound        = 2
	}
}
