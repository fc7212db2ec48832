using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComEventInterface(typeof(_IStatMgrAppEvents), typeof(_IStatMgrAppEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IStatMgrAppEvents_Event
	{
		event _IStatMgrAppEvents_AppSuspendEventHandler AppSuspend;

		event _IStatMgrAppEvents_AppResumeEventHandler AppResume;

		event _IStatMgrAppEvents_AppShutdownEventHandler AppShutdown;
	}
}
