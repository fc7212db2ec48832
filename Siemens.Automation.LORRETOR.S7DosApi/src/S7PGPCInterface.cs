/*
 * Wraps the native access point and interface functions of the s7epaapi libraries, choosing the
 * 32-bit ANSI or 64-bit wide entry point by Environment.Is64BitProcess where both exist. Each
 * native call returns a uint status where 0 is success, and every other status is raised as
 * S7DosException with the native function name as the inner exception's message. Enumerations call
 * a native function with a rising index until it returns PGSP_ERR_NO_MORE_ITEMS. Several methods
 * first re-enumerate access points or interfaces to check that a name exists. DefaultAccessPoint
 * and OpenProfibusSettings are process-wide static state shared with callers such as the
 * connection classes.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Siemens.Automation.PMC.S7DosApi;

namespace Siemens.Automation.PMC.S7DosApi
{
    /// <summary>
    /// Provides methods to access the PG/PC interface
    /// </summary>
    public static class S7PGPCInterface
    {
        /// <summary>
        /// Status the enumeration functions return once the index is past the last item; every
        /// enumeration loop here stops on it rather than throwing.
        /// </summary>
        private const uint PGSP_ERR_NO_MORE_ITEMS = 259u;
        /// <summary>
        /// These three codes are raised by this class itself, not returned by a native call, and
        /// end up as the S7DosErrorCode of the thrown exception.
        /// </summary>
        private const uint PG_PC_INTERFACE_NOT_EXISTS = 0xFFFFFFE7u;
        private const uint NO_INTERFACE = 0xFFFFFFE8u;
        private const uint NO_ACCESSPOINT = 0xFFFFFFE9u;
        /// <summary>
        /// Win32 error code that Process.Start reports when the user declines the elevation prompt.
        /// </summary>
        private const uint ERROR_CANCELLED = 1223u;

        /// <summary>
        /// the current default access point to use, if null or empty current pg/pc interface will be used
        /// </summary>
        public static string DefaultAccessPoint { get; set; }

        /// <summary>
        /// flag to enforce open profibus only once
        /// </summary>
        public static bool OpenProfibusSettings { get; set; }

        #region Native API imports

        /// <summary>
        /// Helper class to invoke native S7OEM Methods
        /// </summary>
        private class Import
        {
            /// <summary>
            /// In each call the StringBuilder capacity and the count passed by ref must agree. The
            /// 32-bit imports marshal strings as ANSI and the 64-bit imports as UTF-16.
            /// </summary>
            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetCurrentLogName")]
            internal static extern uint _GetCurrentLogName32([MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszLogName, ref uint pcbLogName);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameGetEnum")]
            internal static extern uint _LogNameGetEnum32(uint iValue, [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszLogNameName, ref uint pcbLogNameName);

            [DllImport("s7epaapi64x.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameGetEnum")]
            internal static extern uint _LogNameGetEnum64(uint iValue, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpszLogNameName, ref uint pcbLogNameName);

            /// <summary>
            /// These imports take the buffer size by value as a UIntPtr, so the caller passes 255
            /// each time and nothing is read back.
            /// </summary>
            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogDeviceGetEnum")]
            internal static extern uint _LogDeviceGetEnum([MarshalAs(UnmanagedType.LPStr)] string lpszNetTypeName, uint iValue,
                [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszLogDeviceName, UIntPtr pcbLogDeviceName);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameGetLogDevice")]
            internal static extern uint _LogNameGetLogDevice32([MarshalAs(UnmanagedType.LPStr)] string lpszLogName,
                [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszLogDevice, ref uint pcbLogDevice);

            [DllImport("s7epaapi64x.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameGetLogDevice")]
            internal static extern uint _LogNameGetLogDevice64([MarshalAs(UnmanagedType.LPWStr)] string lpszLogName,
                [MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpszLogDevice, ref uint pcbLogDevice);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogDeviceGetEnumValue")]
            internal static extern uint _LogDeviceGetEnumValue([MarshalAs(UnmanagedType.LPStr)] string lpszLogDeviceName, uint iValue,
                [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszParameterName, UIntPtr pcbParameterName,
                [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpszValue, UIntPtr pcbValue);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameCreate")]
            internal static extern uint _LogNameCreate([MarshalAs(UnmanagedType.LPStr)] string lpszLogNameName);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameDel")]
            internal static extern uint _LogNameDel([MarshalAs(UnmanagedType.LPStr)] string lpszLogName);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogNameSetLogDevice")]
            internal static extern uint _LogNameSetLogDevice([MarshalAs(UnmanagedType.LPStr)] string lpszLogName,
                [MarshalAs(UnmanagedType.LPStr)] string lpszLogDevice);

            [DllImport("s7epaapi.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "LogDeviceCallDLL")]
            internal static extern uint _LogDeviceCallDLL(IntPtr hOwnerWnd, [MarshalAs(UnmanagedType.LPStr)] string lpszLogDevice);
        }
        #endregion

        #region Access Points

        /// <summary>
        /// Creates an access point with the given name
        /// </summary>
        /// <param name="accessPoint">name for the access point</param>
        public static void CreateAccessPoint(string accessPoint)
        {
            // A nonzero status becomes an exception, so the caller sees either success or an
            // S7DosException carrying the native code.
            uint result = Import._LogNameCreate(accessPoint);
            if (result != 0)
                throw new S7DosException(result, 0, 0, 0, new Exception("LogNameCreate"));
        }

        /// <summary>
        /// deletes an access point with the given name
        /// </summary>
        /// <param name="accessPoint">name of the access point to delete</param>
        public static void DeleteAccessPoint(string accessPoint)
        {
            uint result = Import._LogNameDel(accessPoint);
            if (result != 0)
                throw new S7DosException(result, 0, 0, 0, new Exception("LogNameDel"));
        }

        /// <summary>
        /// Determines the available access points
        /// </summary>
        /// <returns>Returns the names of available access points as list</returns>
        public static List<string> GetAccessPoints()
        {
            // Builds the list by calling LogNameGetEnum with index 0, 1, 2 and so on. With two
            // access points, indexes 0 and 1 succeed, and index 2 returns 259 and ends the loop
            // with two names.
            var avaliableDevices = new List<string>();
            uint iValue = 0;
            uint pcbLogNameName = 255;
            // Starting at -1 guarantees the loop runs at least once.
            long result = -1;
            while (result != PGSP_ERR_NO_MORE_ITEMS)
            {
                // The count goes to the native side by ref, so it is reset to the full 255 before
                // every call.
                pcbLogNameName = 255;
                var lpszLogNameName = new StringBuilder((int)pcbLogNameName);

                if (Environment.Is64BitProcess)
                    result = Import._LogNameGetEnum64(iValue, lpszLogNameName,
                        ref pcbLogNameName);
                else
                    result = Import._LogNameGetEnum32(iValue, lpszLogNameName,
                        ref pcbLogNameName);
                // The index advances only on success. Any status other than 0 or 259 throws, so a
                // partial list is never returned.
                if (result == 0)
                {
                    avaliableDevices.Add(lpszLogNameName.ToString());
                    iValue++;
                }
                else if (result != PGSP_ERR_NO_MORE_ITEMS)
                    throw new S7DosException((uint)result, 0, 0, 0, new Exception("LogNameGetEnum"));
            }
            return avaliableDevices;
        }

        /// <summary>
        /// Determines the current default access point
        /// </summary>
        /// <returns>The name of the current access point</returns>
        public static string GetCurrentAccessPoint()
        {
            // A caller-set DefaultAccessPoint overrides everything. Null or empty falls through to
            // the platform-specific lookup.
            if (!String.IsNullOrEmpty(DefaultAccessPoint))
                return DefaultAccessPoint;
            // A 64-bit process does not query the native API and always gets this fixed name.
            if (Environment.Is64BitProcess)
                return "S7ONLINE";
            uint lpszLogNameCount = 255;
            var lpszLogName = new StringBuilder((int)lpszLogNameCount);            
            // On success the StringBuilder holds the access point name. Any nonzero status throws.
            uint result = Import._GetCurrentLogName32(lpszLogName, ref lpszLogNameCount);
            if (result == 0)
                return lpszLogName.ToString();
            throw new S7DosException(result, 0, 0, 0, new Exception("GetCurrentLogName"));
        }
        #endregion

        #region Interface

        /// <summary>
        /// Determines the current path/communication type or interface for a given access point
        /// </summary>
        /// <param name="accessPoint">the access point</param>
        /// <returns>the name of the communication interface</returns>
        public static string GetCurrentComInterface(String accessPoint)
        {
            // An unknown access point yields an empty string instead of an exception. This check
            // enumerates all access points on every call.
            if (!GetAccessPoints().Contains(accessPoint))
            {
                return "";
            }
            string currentCD = string.Empty;

            // The 255-character buffer matches the capacity passed by ref to LogNameGetLogDevice.
            uint pcbLogDevice = 255;
            var lpszLogDevice = new StringBuilder((int)pcbLogDevice);
            uint result;
            if (Environment.Is64BitProcess)
                result = Import._LogNameGetLogDevice64(accessPoint, lpszLogDevice, ref pcbLogDevice);
            else
                result = Import._LogNameGetLogDevice32(accessPoint, lpszLogDevice, ref pcbLogDevice);
            if (result == 0)
                    currentCD = lpszLogDevice.ToString();

            // Status 0 returns the device name. Status 2 returns the still-empty currentCD, so an
            // access point that gets status 2 yields "". Every other status throws.
            switch (result)
            {
                case 0:
                    break;
                case 2:
                    return currentCD;
                default:
                    throw new S7DosException(result, 0, 0, 0,
                                               new Exception("LogNameGetLogDevice"));
            }

            return currentCD;
        }

        /// <summary>
        /// Determines if S7DOS is installed
        /// </summary>
        public static bool IsS7DosInstalled()
        {
            RegistryKey registryKey;
            string configFilePath;
            if (Environment.Is64BitProcess)
            {
                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Siemens\\Shared Tools\\S7DOS64");
                // If CommonProgramFiles is not set, the empty fallback makes the combined path
                // start at "Siemens".
                configFilePath = (Path.Combine(Environment.GetEnvironmentVariable("CommonProgramFiles") ?? "", "Siemens", "CommunicationSettings", "CommunicationSettings.exe"));
            }
            else
            {
                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Siemens\\Shared Tools\\S7DOS");
                configFilePath = (Path.Combine(Environment.SystemDirectory, "s7epatsx.exe"));
            }
            // Only the existence of the key matters, so it is closed at once. Installation is
            // reported only when both the key and the settings executable exist.
            bool keyExists = registryKey != null;
            if (registryKey != null)
                registryKey.Close();
            return File.Exists(configFilePath) && keyExists;
        }


        /// <summary>
        /// Starts a dialog which allows to change the PG/PC interface configuration for the given access point,
        /// if the access point is given it must exist
        /// </summary>
        public static void OpenProfibusSettingsDialog(string accessPoint, string languageString, NetTypes netType)
        {
            // A null or empty access point is allowed and opens the dialog without preselecting
            // one. A non-empty name must appear in GetAccessPoints.
            if (!(String.IsNullOrEmpty(accessPoint)) && !GetAccessPoints().Contains(accessPoint))
            {
                throw new S7DosException(NO_ACCESSPOINT, 0, 0, 0, new Exception("Access point: '" + accessPoint + "' not exists!"));
            }
            // Only the 32-bit branch builds command-line arguments. The 64-bit branch starts
            // CommunicationSettings.exe with none.
            if (Environment.Is64BitProcess)
            {
                string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + "\\Siemens\\CommunicationSettings", "CommunicationSettings.exe");
                if (!File.Exists(filePath))
                {
                    throw new S7DosException(PG_PC_INTERFACE_NOT_EXISTS, 0, 0, 0, new Exception("The PROFIBUS Settings does not exist on path: '" + filePath + "'"));
                }
                var process = new Process();
                // The "runas" verb is honoured only with UseShellExecute set to true, which is
                // what triggers the elevation prompt.
                var psi = new ProcessStartInfo
                {
                    FileName = filePath,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    Verb = "runas",
                    WorkingDirectory = Path.GetDirectoryName(filePath)
                };
                process.StartInfo = psi;
                try
                {
                    process.Start();
                }
                catch (Win32Exception ex)
                {
                    // A declined elevation is ignored and the method returns normally. Any other
                    // Win32 error is rethrown.
                    if(ex.NativeErrorCode != ERROR_CANCELLED)
                    {
                        throw;
                    }
                    //If the user decided not to enter the admin credentials we do not need to handle this exception
                }
                finally
                {
                    // Disposing releases only the Process object. The started program keeps
                    // running, and the method never waits for it.
                    process.Dispose();
                }
            }
            else
            {
                string filePath = Path.Combine(Environment.SystemDirectory, "s7epatsx.exe");
                if (!File.Exists(filePath))
                {
                    throw new S7DosException(PG_PC_INTERFACE_NOT_EXISTS, 0, 0, 0, new Exception("The PROFIBUS Settings does not exist on path: '" + filePath + "'"));
                }
                var process = new Process();
                var psi = new ProcessStartInfo
                {
                    FileName = filePath,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WorkingDirectory = Path.GetDirectoryName(filePath)
                };
                process.StartInfo = psi;
                string argString;
                // For access point "S7ONLINE", language "EN" and NetTypes.Mpi, the final string is
                // "-lnl S7ONLINE -WinLang EN -NetType=MPI".
                if (!String.IsNullOrEmpty(accessPoint))
                    argString = String.Format("-lnl {0} -WinLang {1}", accessPoint, languageString);
                else
                    argString = String.Format("-WinLang {0}", languageString);
                // NetTypes.All is skipped because GetNetType returns null for it, so no -NetType
                // switch is added.
                if (netType != NetTypes.All)
                {
                    argString = argString + String.Format(" -NetType={0}", netType.GetNetType());
                }
                process.StartInfo.Arguments = argString;
                // Start returns without waiting for the dialog. Dispose runs right after and does
                // not close the dialog.
                process.Start();
                process.Dispose();
            }
        }

        /// <summary>
        /// Reads the avaliable communication interfaces 
        /// </summary>
        /// <param name="networkType">specifies the supported network types of the communication interface</param>
        /// <returns>The names of the communication interfaces</returns>
        private static List<String> GetAvaliableInterfaces(NetTypes networkType)
        {
            var avaliableInterfaces = new List<String>();
            // One buffer is reused across iterations. The native call overwrites it each time, and
            // ToString copies the current contents into the list.
            var logDeviceName = new StringBuilder(255);
            uint i = 0;
            long result = -1;
            while (result != PGSP_ERR_NO_MORE_ITEMS)
            {
                // For NetTypes.All, GetNetType yields null, which is marshalled as a null pointer.
                // Otherwise the net type's name string restricts the enumeration.
                result = Import._LogDeviceGetEnum(networkType.GetNetType(), i, logDeviceName, new UIntPtr(255u));
                if (result == 0)
                {
                    avaliableInterfaces.Add(logDeviceName.ToString());
                    i++;
                }
                else if (result != PGSP_ERR_NO_MORE_ITEMS)
                    throw new S7DosException((uint)result, 0, 0, 0, new Exception("LogDeviceGetEnum"));
            }

            return avaliableInterfaces;
        }

        private static Dictionary<String, String> GetComInterfaceParameters(String comInterfaceName)
        {
            // Re-enumerates all interfaces across every net type. An unknown name throws
            // NO_INTERFACE before any parameter is read.
            if (!GetAvaliableInterfaces(NetTypes.All).Contains(comInterfaceName))
            {
                throw new S7DosException(NO_INTERFACE, 0, 0, 0, new Exception("Interface '" + comInterfaceName + "' not exists!"));
            }
            var comInterfaceParameters = new Dictionary<String, String>();
            var parameterName = new StringBuilder(255);
            var parameterValue = new StringBuilder(255);
            // The result starts at 0, so the loop always runs at least once. parameterNameCount is
            // the enumeration index, not a count returned by the native side.
            uint parameterNameCount = 0;
            uint result = 0;
            while (result != PGSP_ERR_NO_MORE_ITEMS)
            {
                result = Import._LogDeviceGetEnumValue(comInterfaceName, parameterNameCount, parameterName, new UIntPtr(255u), parameterValue, new UIntPtr(255u));
                // Status 0 stores a pair and advances the index, and 259 lets the loop condition
                // end it. Any other status breaks out and is thrown below.
                if ((result == 0) || (result == PGSP_ERR_NO_MORE_ITEMS))
                {
                    if (result == 0)
                    {
                        String tmpParameterName = parameterName.ToString();
                        String tmpParameterValue = parameterValue.ToString();
                        // The indexer is used instead of Add, so a repeated parameter name keeps
                        // the last value instead of throwing.
                        comInterfaceParameters[tmpParameterName] = tmpParameterValue;
                        parameterNameCount++;
                    }
                }
                else
                {
                    break;
                }
            }
            // After the loop, any status other than 259 must have come from the break.
            if (result != PGSP_ERR_NO_MORE_ITEMS)
            {
                throw new S7DosException(result, 0, 0, 0, new Exception("LogDeviceGetEnumValue"));
            }
            return comInterfaceParameters;
        }

        /// <summary>
        /// Sets a given avaliable communication interface for a given access point
        /// </summary>
        /// <param name="AccessPoint">The access point which should be configured</param>
        /// <param name="ComInterfaceName">The communication interface name</param>
        private static void SetCurrentComInterface(String AccessPoint, String ComInterfaceName)
        {
            // Both names are checked by full re-enumeration before anything is changed. An unknown
            // access point or interface throws without calling LogNameSetLogDevice.
            if (!GetAccessPoints().Contains(AccessPoint))
            {
                throw new S7DosException(NO_ACCESSPOINT, 0, 0, 0, new Exception("Access point: '" + AccessPoint + "' not exists!"));
            }
            if (!GetAvaliableInterfaces(NetTypes.All).Contains(ComInterfaceName))
            {
                throw new S7DosException(NO_INTERFACE, 0, 0, 0, new Exception("Interface '" + ComInterfaceName + "' not exists!"));
            }
            // Binds the interface to the access point. A nonzero status throws S7DosException.
            uint result = Import._LogNameSetLogDevice(AccessPoint, ComInterfaceName);
            if (result != 0)
                throw new S7DosException(result, 0, 0, 0, new Exception("LogNameSetLogDevice"));
        }
        #endregion
    }
}
