using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem
{
	/// <summary>
	/// Must be same as in PMC Library CommonTypes.h
	///		typedef enum ConfigType
	/// </summary>
	[Serializable]
	public enum LicenseProductEnum: int
    {
		/// <summary>
		/// Values must match ConfigType. Unlimited is 0, so an unset value is Unlimited, not
		/// Unlicensed.
		/// </summary>
		Unlimited	= 0,
		Advanced	= 1,
		Standard	= 2,
		Lean		= 3,
		Unlicensed	= 4
	}
}
