/*
 * Serializable client-count license tiers numbered from 0 for more than ten clients to 3 for one.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem
{
	[Serializable]
	public enum LicenseClientsEnum: int 
	{
		ClientsGreater10 = 0,
		ClientsUpTo10 = 1,
		ClientsUpTo3 = 2,
		ClientsUpTo1 = 3
	}
}
