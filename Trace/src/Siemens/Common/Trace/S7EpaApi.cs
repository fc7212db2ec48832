/*
 * Declares the native function-pointer signatures used to call into the plug-in DLL, plus the
 * enums the trace code shares for startup results, event kinds, tunnel state, logging and trace
 * depth. Each delegate uses the Winapi calling convention, so a pointer obtained from the native
 * library can be turned into one of these types and invoked from managed code.
 */
#region "using"
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;
#endregion

namespace Siemens.Common.Trace{
    #region Delegate-Instanz
    /// <summary>
    /// delegate instances
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate int LogDeviceExistsDelegate64([MarshalAs(UnmanagedType.LPWStr)] string strLogDevice, uint dwFlag);
    
    /// <summary>
    /// Strings cross as null-terminated UTF-16 and bWatchSubtree as a four-byte Win32 BOOL, while
    /// the two IntPtr arguments pass native handles unchanged.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate int LogDeviceNotifyChangeDelegate64([MarshalAs(UnmanagedType.LPWStr)] String LogDeviceName,
                                                        [MarshalAs(UnmanagedType.Bool)]       Boolean bWatchSubtree,
                                                        uint dwFilter,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string EventName,
                                                        IntPtr hEventHandle,
                                                        IntPtr hKeyHandle);
    
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate int LogNameNotifyChangeDelegate64([MarshalAs(UnmanagedType.LPWStr)] String LogName,
                                                        [MarshalAs(UnmanagedType.Bool)]       Boolean bWatchSubtree, 
                                                        uint dwFilter, 
                                                        [MarshalAs(UnmanagedType.LPWStr)] string EventName, 
                                                        IntPtr hEventHandle,
                                                        IntPtr hKeyHandle);
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate int GetTunnelStatusDelegate64();

    /// <summary>
    /// The array is marshaled in both directions, so values the native side writes into it are
    /// visible in the caller's array after the call.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate uint GetS7DOSVersionDelegate64([MarshalAs(UnmanagedType.LPArray), Out, In]ushort[] buffer);

    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate uint PGSP_ScanDelegate64();

    /// <summary>
    /// The native side writes into the StringBuilder's buffer, so its capacity must be set before
    /// the call, and text beyond that capacity cannot be returned.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal delegate int s7dos_releaseDelegate64(
        [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder strRelease);

    #endregion Delegate-Instanz 

    #region "enumeration"
    /// <summary>
    /// allowed return values of ScpOpen
    /// </summary>
    public enum CC_DVD_STARTUP : int{
        Okay = 1,
        DVDNotReachable = 2,
        ScpOpenOkayButSecondInstanceOrComProblem = 3
    }

    /// <summary>
    /// kind of event counter to be checked
    /// </summary>
    public enum EpaApiEvtType : int{
        LogDev = 0,
        LogName = 1,
        /// <summary>
        /// These names are aliases with the same numeric values. EPAAPI_LOGDEVICE and Lib therefore
        /// select the log-device counter exactly like LogDev in CheckEpaApiManagerEventCounter,
        /// which treats every value other than LogDev as LogName.
        /// </summary>
        EPAAPI_LOGDEVICE = LogDev,
        EPAAPI_LOGNAME = LogName,
        Lib = LogDev
    }

    /// <summary>
    /// state of the tunnel plug-in
    /// </summary>
    public enum S7DosTunnelPlgState : int{
        Okay = 1,
        LocalUpdateMinorNecessary = 2,
        LocalUpdateMajorNecessary = 3,
        LocalUpdateGeneralProblem = 4,
        OtherComSetInstanceRunning = 5
    }

    public enum ScpHndl : int{
        Std = 1
    }

    public enum ScpLogDev : int{
        ComSet = 0
    }

    /// <summary>
    /// Each of these enums takes its single member's value from LoggerImpl, so a change there
    /// changes them too.
    /// </summary>
    public enum LogLevels : int{
        L_INFO = LoggerImpl.L.B
    }

    public enum LogCategories : int{
        C_EXTERNEVENT = LoggerImpl.C.Comset
    }

    public enum LogItems : int{
        I_G = LoggerImpl.I.D
    }

    public enum TraceDepth : int{
        None = 0,
        Error = 1,
        Information = 2
    }
    #endregion enumeration
}
