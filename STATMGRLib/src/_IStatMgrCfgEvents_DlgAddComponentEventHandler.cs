using System.Runtime.InteropServices;
namespace STATMGRLib
{
	/// <summary>
	/// Delegate for DlgAddComponent whose ref parameters let a handler return a VARIANT and an
	/// integer result.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IStatMgrCfgEvents_DlgAddComponentEventHandler(int VmdID, int lHwnd, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pVar, [In] [Out] ref int plResult);
}
