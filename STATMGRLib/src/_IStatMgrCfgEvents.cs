/*
 * Declares a COM dispatch event interface for configuration events. Notify sends a type code, two
 * 16-bit values and a string one way. The other two methods let the source ask a sink to show a
 * dialog and then read back an integer result.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[Guid("EF1E93AD-EDB7-11D3-912F-00105AAFF783")]
	public interface _IStatMgrCfgEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void Notify(uint uType, ushort wValue1, ushort wValue2, [MarshalAs(UnmanagedType.BStr)] string bsString);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void ShowUserMsgDlg([MarshalAs(UnmanagedType.BStr)] string bsMsg, uint uType, uint uMode, [In] [Out] ref int plResult);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void DlgAddComponent(int VmdID, int lHwnd, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object pVar, [In] [Out] ref int plResult);
	}
}
