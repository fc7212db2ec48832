/*
 * Declares a COM dispatch event interface with two callbacks that take no arguments, PrxSuspend
 * and PrxResume, called by DispId.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[Guid("A1BFDF32-F4D2-11D3-9140-00105AAFF783")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface _IStatMgrPrxEvents
	{
		/// <summary>
		/// DispId 1 is suspend and 2 is resume, and these numbers must match the source.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void PrxSuspend();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void PrxResume();
	}
}
