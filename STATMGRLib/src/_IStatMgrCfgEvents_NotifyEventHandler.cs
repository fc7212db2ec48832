using System.Runtime.InteropServices;
namespace STATMGRLib
{
	/// <summary>
	/// Delegate for the configuration Notify event, with the same type code, two 16-bit values and
	/// BSTR string.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IStatMgrCfgEvents_NotifyEventHandler(uint uType, ushort wValue1, ushort wValue2, [MarshalAs(UnmanagedType.BStr)] string bsString);
}
