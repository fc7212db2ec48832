/*
 * Declares the dual dispatch interfaces for configuration reading and session management, plus the
 * COMSET and EIManagement interfaces that pair each one with its class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CommunicationSettings.CPUtils.StationPlusExtensions
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("39F166F6-8776-4A0B-CCCC-8DB445093A82")]
    public interface ICOMSET
    {
        /// <summary>
        /// DispId 1 matches COMSETClass.readConfiguration, since late-bound callers invoke by that
        /// number.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void readConfiguration(int session_key,
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array pConfiguration);
    }

    /// <summary>
    /// Interface for the outgoing call parts of the EIManagement class
    /// </summary>
    [ComImport]
    [Guid("39F166F6-8777-4A0B-A8D8-8DB445093A82")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IEIManagement
    {
        /// <summary>
        /// connect and disconnect keep DispIds 1 and 2, as on EIManagementClass.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void connect([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.IUnknown)] ref object @ref, ref int session_key,
            [MarshalAs(UnmanagedType.BStr)] ref string receive_queue_path);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void disconnect([MarshalAs(UnmanagedType.BStr)] string name, int session_key);
    }

    /// <summary>
    /// Shares its Guid with ICOMSET, and CoClass lets C# write new COMSET() to create a
    /// COMSETClass.
    /// </summary>
    [ComImport]
    [Guid("39F166F6-8776-4A0B-CCCC-8DB445093A82")]
    [CoClass(typeof(COMSETClass))]
    public interface COMSET : ICOMSET
    {
    }

    /// <summary>
    /// Same pattern: new EIManagement() creates an EIManagementClass, reusing the IEIManagement
    /// Guid.
    /// </summary>
    [ComImport]
    [Guid("39F166F6-8777-4A0B-A8D8-8DB445093A82")]
    [CoClass(typeof(EIManagementClass))]
    public interface EIManagement : IEIManagement
    {
    }
}
