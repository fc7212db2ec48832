using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Class Kernel32 will wrap the system services of the Kernel32 library for using them in the .NET application
    /// </summary>
    public static class Kernel32
    {
        /// <summary>
        /// Loads the specified module into the address space of the calling process.
        /// </summary>
        /// <param name="dllname">The name of the module.</param>
        /// <returns>If the function succeeds, the return value is a handle to the DLL module.</returns>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string dllname);

        /// <summary>
        /// Retrieves the address of an exported function or variable from the specified dynamic-link library (DLL)
        /// </summary>
        /// <param name="hModule">Handle to the DLL module that contains the function or variable. The LoadLibrary, LoadLibraryEx, LoadPackagedLibrary, or GetModuleHandle function returns this handle.</param>
        /// <param name="procname">Pointer to a null-terminated string containing the function or variable name, or the function's ordinal value.</param>
        /// <returns>If the function succeeds, the return value is the address of the exported function or variable. If the function fails, the return value is NULL.</returns>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procname);

        /// <summary>
        /// Decrements the reference count of the loaded dynamic-link library (DLL). When the reference count reaches zero, the module is unmapped from the address space of the calling process and the handle is no longer valid
        /// </summary>
        /// <param name="hModule">Handle to the loaded DLL module. The LoadLibrary or GetModuleHandle function returns this handle.</param>
        /// <returns>If the function succeeds, the return value is <c>true</c>, otherwise <c>false</c></returns>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr hModule);
    }

    /// <summary>
    /// Delegate for method 'PGSP_RegSetValue' for 32 Bit
    /// </summary>
    internal delegate int PGSP_RegSetValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] string parameterValue);

    /// <summary>
    /// Delegate for method 'PGSP_RegCopyKeyTyped' for 32 Bit
    /// </summary>
    internal delegate int PGSP_RegCopyKeyTypedDelegate32([MarshalAs(UnmanagedType.LPStr)] string fromKey, [MarshalAs(UnmanagedType.LPStr)] string toKey, bool overWrite);

     /// <summary>
    /// Delegate for method 'PGSP_RegCopyKeyTyped' for 64 Bit
    /// </summary>
    internal delegate int PGSP_RegCopyKeyTypedDelegate64([MarshalAs(UnmanagedType.LPWStr)] string fromKey, [MarshalAs(UnmanagedType.LPWStr)] string toKey, bool overWrite);

    /// <summary>
    /// Delegate for method 'PGSP_RegGetValue' for 32 Bit
    /// </summary>
    internal delegate int PGSP_RegGetValueDelegate32([MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string subkey, [MarshalAs(UnmanagedType.LPStr)] string parameter, [MarshalAs(UnmanagedType.LPStr)] StringBuilder parameterValue, ref uint count);
    
    /// <summary>
    /// DefinitionDelegate for PGSP_BoardGetValueCollection for 64 Bit
    /// </summary>
    internal delegate uint PGSP_BoardGetValueCollectionDelegate64([In] [MarshalAs(UnmanagedType.LPWStr)] string Collectionname, [In] [MarshalAs(UnmanagedType.LPWStr)] string BoardName, [In, Out, MarshalAs(UnmanagedType.LPArray)] ushort[]  array, ref uint listLen);
    
    /// <summary>
    /// Definition der PGSP_EnumAdaptersDelegate-Methode (64-bit System)
    /// </summary>
    internal delegate int PGSP_EnumAdaptersDelegate64(uint idx, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder AdapterName, ref uint AdapterNameLen, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder AdapterId, ref uint AdapterIdLen, ref bool bSupported);
    
    /// <summary>
    /// Definiton der PGSP_EnumInstBoardDelegate-Methode (64-bit System)
    /// </summary>
    internal delegate uint PGSP_EnumInstBoardDelegate64(uint iValue, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder boardName, ref uint boardNameLength, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder deviceId, ref uint deviceIdLength, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder netType, ref uint netTypeLength, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder hardwareId, ref uint hardwareIdLength,[Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder hardwareInstanceId, ref uint hardwareInstanceIdLength, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder boardMap, ref uint boardMapLength, ref uint state);


    /// <summary>
    /// Definiton der GetBoardInfoExDelegate64-Methode (64-bit System)
    /// </summary>
    internal delegate uint PGSP_GetBoardInfoExDelegate64(uint infoType, [In, MarshalAs(UnmanagedType.LPWStr)] string lpszBoardName, [In, MarshalAs(UnmanagedType.LPWStr)] string lpszBoardMap, [In, MarshalAs(UnmanagedType.LPWStr)]  string lpszHardwareInstanceId, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] buffer, ref uint dwValue); 
    
    /// <summary>
    /// Definition der PGSP_SetParameterMetaDataDelegate64-Methode (64-bit System)
    /// </summary>
    internal delegate int PGSP_SetParameterMetaDataDelegate64([MarshalAs(UnmanagedType.LPWStr)] string subfolder, [MarshalAs(UnmanagedType.LPWStr)] string file, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] string parameterValue, [MarshalAs(UnmanagedType.LPWStr)] string parameterValueType);

    /// <summary>
    /// Definition der PGSP_GetParameterMetaDataDelegate64-Methode (64-bit System)
    /// </summary>
    internal delegate int PGSP_GetParameterMetaDataDelegate64([MarshalAs(UnmanagedType.LPWStr)] string folder, [MarshalAs(UnmanagedType.LPWStr)] string subfolder, [MarshalAs(UnmanagedType.LPWStr)] string file, [MarshalAs(UnmanagedType.LPWStr)] string parameter, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder parameterValue, ref uint count);
}
