/*
 * Declares the COM-creatable class behind EIManagement, which opens and closes named sessions and
 * whose session key is what readConfiguration later takes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6822C029-5F67-4867-ADF1-FCB456FE63D8")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class EIManagementClass : EIManagement, IEIManagement
    {
        /// <summary>
        /// Both session_key and receive_queue_path are ref, so the server can write them back to
        /// the caller.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern void connect([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.IUnknown)] ref object @ref, ref int session_key, [MarshalAs(UnmanagedType.BStr)] ref string receive_queue_path);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public extern void disconnect([MarshalAs(UnmanagedType.BStr)] string name, int session_key);
    }
}
