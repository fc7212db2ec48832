/*
 * Declares a COM dispatch event interface for application suspend, resume and shutdown notices,
 * each a callback with no arguments.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace STATMGRLib
{
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	[Guid("D1990BB0-8595-11D4-91E6-00105AAFF783")]
	[ComImport]
	public interface _IStatMgrAppEvents
	{
		/// <summary>
		/// DispIds 1 to 3 must match the source's type library, because late-bound callers invoke
		/// these methods by number rather than by name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void AppSuspend();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void AppResume();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void AppShutdown();
	}
}
