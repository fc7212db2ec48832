using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComEventInterface(typeof(_IStatMgrPrxEvents), typeof(_IStatMgrPrxEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IStatMgrPrxEvents_Event
	{
		event _IStatMgrPrxEvents_PrxSuspendEventHandler PrxSuspend;

		event _IStatMgrPrxEvents_PrxResumeEventHandler PrxResume;
	}
}
