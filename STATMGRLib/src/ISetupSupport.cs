/*
 * Declares a COM dual interface, imported by its GUID, through which .NET code calls eight methods
 * on an existing COM object. Each string argument crosses as a BSTR, and each DispId gives the
 * member's dispatch number for late-bound callers.
 */
using System; 
using System.Runtime.InteropServices;

namespace STATMGRLib
{
    [ComImport()]
    [Guid("F9BFF222-24D8-11D4-9179-00105AAFF783")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ISetupSupport
    {
        /// <summary>
        /// plVmdID carries a value in and may be overwritten by the callee, while pbsName is only
        /// written by the callee. Because the interface is dual, the order of these declarations
        /// fixes their vtable slots.
        /// </summary>
        [DispId(1)]
        void AddComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, [In, Out] ref int plVmdID, [MarshalAs(UnmanagedType.BStr)] out string pbsName);
        [DispId(2)]
        void AddCPComponent([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry, [MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.BStr)] string bsInterfaceParam, [In, Out] ref int plVmdID, [MarshalAs(UnmanagedType.BStr)] out string pbsName);
        [DispId(3)]
        void DeleteAllComponents([MarshalAs(UnmanagedType.BStr)] string bsCatalogEntry);
        [DispId(4)]
        void DeleteComponent([MarshalAs(UnmanagedType.BStr)] string bsName);
        [DispId(5)]
        void ModifyCPComponent([MarshalAs(UnmanagedType.BStr)] string bsName, [MarshalAs(UnmanagedType.BStr)] string bsParam);
        [DispId(6)]
        void LogEvent(short bEntityID, short bErrorNr, short bErrorLevel, uint dwObject);
        [DispId(7)]
        void GetData([MarshalAs(UnmanagedType.Struct)] out object pVar, uint uType);
        [DispId(8)]
        void UpdateCatalog();
    }
}
