using System.Runtime.InteropServices;
namespace STATMGRLib
{
	/// <summary>
	/// Delegate for ShowUserMsgDlg in which the handler returns its result through the ref plResult
	/// parameter.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IStatMgrCfgEvents_ShowUserMsgDlgEventHandler([MarshalAs(UnmanagedType.BStr)] string bsMsg, uint uType, uint uMode, [In] [Out] ref int plResult);
}
