/*
 * Serializable int-backed license add-on identifiers; Powercost, value 0, is the only member.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem
{
	[Serializable]
	public enum LicenseAddOnEnum: int
	{
		Powercost = 0
    }
}
