/*
 * Declares the COM-creatable class behind the COMSET interface, whose one method reads a session's
 * configuration into a variant SAFEARRAY.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
    [ComImport]
    [Guid("39F166F6-8776-4A0B-BBBB-8DB445093A82")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class COMSETClass : COMSET, ICOMSET
    {
        /// <summary>
        /// The array is passed by ref, so the server can hand back a new array.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern void readConfiguration(int session_key, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array pConfiguration);
    }
}
