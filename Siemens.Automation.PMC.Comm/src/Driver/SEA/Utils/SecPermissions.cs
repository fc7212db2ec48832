/*
 * Defines security permissions as single bits of a long, so a set of rights combines into one mask
 * with bitwise OR.
 */
namespace Siemens.Automation.PMC.Driver.SEA.Utils
{
	public enum SecPermissions : long
	{
		/// <summary>
		/// Equals long.MaxValue - 1024, so bits 0 to 62 are all set except the 1024 bit. It
		/// includes every flag below except BASE_REV_SECURITY.
		/// </summary>
		MASTER_KEY = 9223372036854774783L,
		/// <summary>
		/// Equals BASE_SEC2 | BASE_SEC1 (2199023255552 + 128).
		/// </summary>
		BASE_SECURITY = 2199023255680L,
		SETUP_USERS = 1L,
		SETUP_CONNECTIONS = 2L,
		SETUP_PREFERENCES = 4L,
		SETUP_DEVICES = 8L,
		SETUP_REALTIME_REGS = 16L,
		SETUP_GROUPS = 32L,
		SETUP_DATALOGS = 64L,
		BASE_SEC1 = 128L,
		SETUP_PROJECTS = 256L,
		EDIT_BILLING_RPT = 512L,
		BASE_REV_SECURITY = 1024L,
		EDIT_LOAD_ANALYSIS_RPT = 2048L,
		SETUP_ALARMS = 4096L,
		SETUP_TRENDS = 8192L,
		DEVICE_CONFIG = 16384L,
		CLEAR_DEVICE_SETTINGS = 32768L,
		DELETE_AEM_EVENT_LOGS = 65536L,
		DATABASE_FUNCS = 131072L,
		EDIT_DIAGRAMS = 262144L,
		EDIT_MODBUSMAPS = 524288L,
		EDIT_ADHOC_RPT = 1048576L,
		BASE_SEC2 = 2199023255552L
	}
}
