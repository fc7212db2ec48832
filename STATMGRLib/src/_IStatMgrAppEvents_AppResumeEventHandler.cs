/*
 * Delegate with no parameters that managed handlers use to receive the AppResume notice.
 */
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComVisible(false)]
	public delegate void _IStatMgrAppEvents_AppResumeEventHandler();
}
