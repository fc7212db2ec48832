using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComEventInterface(typeof(_IStatMgrCfgEvents), typeof(_IStatMgrCfgEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IStatMgrCfgEvents_Event
	{
		event _IStatMgrCfgEvents_NotifyEventHandler Notify;

		event _IStatMgrCfgEvents_ShowUserMsgDlgEventHandler ShowUserMsgDlg;

		event _IStatMgrCfgEvents_DlgAddComponentEventHandler DlgAddComponent;
	}
}
