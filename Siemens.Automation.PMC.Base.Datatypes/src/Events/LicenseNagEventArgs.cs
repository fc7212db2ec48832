/*
 * Event argument for a license nag, pairing an ALM error state with license information.
 */
using System;

using Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;


namespace Siemens.Automation.PMC.Base.Datatypes.Events {

	/// <summary>
	/// EventArg that is transmitted with the LicenseNag event.
	/// </summary>
	[Serializable]
	public class LicenseNagEventArgs : EventArgs {
		/// <summary>
		/// Both fields are readonly and set only by the constructor; the license info is kept as
		/// the passed reference.
		/// </summary>
		public readonly LicenseInfo LicenseState;
		public readonly ALMErrorEnum AlmErrorState;

		public LicenseNagEventArgs(ALMErrorEnum almErrorState, LicenseInfo licenseInfo) {
			AlmErrorState = almErrorState;
			LicenseState = licenseInfo;
		}


	}
}
