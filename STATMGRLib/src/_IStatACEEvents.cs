/*
 * Declares a COM dispatch event interface through which an unmanaged source raises a single Notify
 * callback carrying a VARIANT payload.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("8696B6D7-1B2E-4285-836F-03D81AC1A2A6")]
	public interface _IStatACEEvents
	{
		/// <summary>
		/// The source calls this by DispId 1. pvarData is passed by reference but marked In only,
		/// so changes a sink makes are not sent back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void Notify([MarshalAs(UnmanagedType.Struct)] [In] ref object pvarData);
	}
}
