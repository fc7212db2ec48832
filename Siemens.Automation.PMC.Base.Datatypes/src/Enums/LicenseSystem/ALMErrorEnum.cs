/*
 * Serializable int-backed result codes: 0 means no error, -2 and -1 mean API not found and
 * unknown, and 1 to 6 are further error kinds.
 */
using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem
{
	[Serializable]
	public enum ALMErrorEnum: int
    {
		ALMAPPAPI_API_NOT_FOUND		= -2,
        ALMAPPAPI_UNKNOWN			= -1,
		ALMAPPAPI_OK				= 0,		/* no error */
		ALMAPPAPI_MEMORY			= 1,
		ALMAPPAPI_PIPE				= 2,
		ALMAPPAPI_PARAM				= 3,
		ALMAPPAPI_OPENSESSION		= 4,
		ALMAPPAPI_RSC				= 5,
		ALMAPPAPI_SERVICE			= 6
	}
}
