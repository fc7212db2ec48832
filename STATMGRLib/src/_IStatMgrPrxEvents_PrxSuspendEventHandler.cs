/*
 * Delegate with no parameters that managed handlers use to receive the PrxSuspend notice.
 */
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComVisible(false)]
	public delegate void _IStatMgrPrxEvents_PrxSuspendEventHandler();
}
