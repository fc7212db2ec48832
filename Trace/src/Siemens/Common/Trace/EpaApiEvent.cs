#region Class Child [EpaApiEvent] Imports - (Do not remove or modify) ========================

using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using Siemens.Common.ScpClient;
using Siemens.Common.ScpContainer;

#endregion Child [EpaApiEvent] Imports - (Do not remove or modify) =======================================

namespace Siemens.Common.Trace
{
    /// <summary>
    /// Our events are declared here. They correspond to the events supported by S7DOS. 
    /// To create an event, we need 
    /// i.   to run the function with one of the STRING parameters 
    ///          eg EpaApiEvent.EvtLogDeviceNotifyChange(input) 
    /// ii.  hook up an event router [on event firing, do the following] 
    ///          eg evt.LogDeviceDown += new EventHandler(LogDeviceDownEvent); 
    /// iii. Define the event handler run when event fires. 
    ///          [eg LogDeviceDownEvent(object sender, EventArgs ea) {...do something...} ]
    /// </summary>
    public static class EpaApiEvent
    {
        // def's necessary for CloudConnect check
        private const int CLOUD_CHECK_INIT = 1;
        private const int CLOUD_CHECK_IS_CLIENT = 2;
        private const int CLOUD_CHECK_IS_RUNNING = 3;

        // a few deployment related constant values (neccessary on CC (S7DOS) client side only)
        public const int CreateZipFileWaitdialogTimeoutSec = 600;
        public const ulong theDownloadSpeedKBPerSecMin = 100;
        public const ulong theDownloadSpeedKBPerSecMax = 1500;

        //The Technical major version of the SIMATIC components that are updated when the tunnel plugin is loaded 
        public static uint SIMATIC_TECHN_MAJOR_VERION = 1; 

        // the S7DOS check (at least we expect this version)
        public static uint uICHECK_VERSION = 1;

        public static EpaApiEvtHandler epaApiEvtHandler = null;
        public static EpaApiPluginEvtHandler evt = null;

        // A list of all possible functions of the library. Fill list in exact order how it is
        // defined in EpaApiEvts.h. By this way we can decide between the x64 and the X64 variants of a function
        static List<string> _functionlist64only = new List<string>() {
                    "LogDeviceNotifyChange", 
                    "LogNameNotifyChange", 
                    "GetTunnelStatus", 
                    "LogDeviceExists",
                    "GetS7DOSVersion", // new in V4.7
                    "PGSP_Scan",   // new in V4.7
        };

        // The map has key functionName and value DelegateName[32|64]
        //       eg _map[fnName="LogDebug"]  -->   CAknLogDebugDel32|64a
        static Dictionary<string, Delegate> _map = new Dictionary<string, Delegate>();

        // another map for native library calls
        static Dictionary<string, Delegate> __map = new Dictionary<string, Delegate>();

        // The module s7epaapi(64).dll handle
        static IntPtr s7EpaApiLib = IntPtr.Zero;

        // The module s7otbxdx.dll handle
        static IntPtr s7OtbxdxLib = IntPtr.Zero;

        // The CC assembly (on CC client side only)
        static System.Reflection.Assembly ccAssembly = null;
        static System.Type ccType = null;
        static object ccObj = null;
        static MethodInfo ccMethod = null;

        // try to set up a delegator to PInvoke a function (key=fn,value=Del64)!
        // Note: The action is limited to functions outof s7epaapi(64).dll

        /// <summary>
        /// Try to load the librariy s7epaapi.dll. If this succeeded  fncPtr  will hold the functionpointer of the
        /// requested function in the dll otherwise it is NULL. This pointer will be converted by Marschal.GetDelegateForFunctionPointer
        /// to a delegate bases what we declared in this file above.
        /// </summary>
        static void LoadS7EpaApiDLL_and_AssociatedFilePtr()
        {
            string simaticOamPath = "s7epaapi.dll";
            simaticOamPath = GetSimaticOAMPath();
            if (string.IsNullOrEmpty(simaticOamPath))
            {
                LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*ENV variable Simatic_OAM not found.");
                return;
            }

            // Only the 64-bit variant is loaded; the file name given above is overwritten by the
            // registry lookup.
            simaticOamPath = Path.Combine(simaticOamPath, "bin\\s7epaapi64x.dll");
            if (!File.Exists(simaticOamPath))
            {
                LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*s7dllPath does not exist.");
                return;
            }

            // If LoadLibrary fails, the handle is zero. GetProcAddress then returns zero for every
            // name, so each function is only logged and not registered.
            s7EpaApiLib = LoadLibrary(simaticOamPath);

            string bit = "64";
            for (int i = 0; i < _functionlist64only.Count; i++)
            {
                string fnName = _functionlist64only[i];
                try
                {
                    // Get the address of the currently processed function
                    IntPtr procPtr = GetProcAddress(s7EpaApiLib, fnName);
                    if (procPtr == IntPtr.Zero) { LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "**GetProcAddress failed for fn " + fnName); }
                    
                    // If the function contains the '?' character sin its name we have to fix the
                    // knack by the windows, because this char is forbidden im directory names.
                    // Additionally, we cut out all paramater info so that it comes to a *Del32|64 name
                    if (fnName.StartsWith("?")) { fnName = fnName.Substring(1).Substring(0, fnName.IndexOf('@') - 1); }
                   
                    // Get the S7 type for the dedicated function by the name
                    Type delType = Type.GetType("Siemens.Common.Trace." + fnName + "Delegate" + bit);
                    if (delType != null && procPtr != IntPtr.Zero)
                    {
                        // if adress of currently processed function fetched (and the associated S7 Type exists) we 
                        // register the pair fnName,procPtr in the map
                        _map[fnName] = Marshal.GetDelegateForFunctionPointer(procPtr, delType);
                    }
                    else
                    {
                        LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "**Could not set fn " + fnName);
                    }
                }
                catch (Exception ex)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*Could not set fn " + fnName + " ex: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Try to load the ModuleLibrary otbxdx.dll. If this succeeded  fncPtr  will hold the functionpointer of the
        /// requested function in the dll otherwise it is NULL. This pointer will be converted by Marschal.GetDelegateForFunctionPointer
        /// to a delegate based on Delegate64a.
        /// </summary>
        static void LoadS7OtbxdxDLL_and_AssociatedFilePtr()
        {
            // GetSimaticOAMPath
            // Example: C:\ProgramData\Siemens\Automation\Simatic OAM\bin
            string simaticOamPath = "s7otbxdx.dll";
            simaticOamPath = GetSimaticOAMPath();
            if (string.IsNullOrEmpty(simaticOamPath))
            {
                LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*ENV variable Simatic_OAM not found.(1)");
                return;
            }

            simaticOamPath = Path.Combine(simaticOamPath, "bin\\s7otbxdx64.dll");
            if (!File.Exists(simaticOamPath))
            {
                LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*s7dllPath does not exist.(1)");
                return;
            }

            // The file is freed in FreeS7EpaApi_and_S7OtbxdxDLL. Only s7dos_release is bound here,
            // into __map.
            s7OtbxdxLib = LoadLibrary(simaticOamPath);

            // we need only this function
            string fnName = "s7dos_release";

            try
            {
                // Get the address of the currently processed function
                IntPtr procPtr = GetProcAddress(s7OtbxdxLib, fnName);
                
                // Get the S7 type for the dedicated function by the name
                Type delType = Type.GetType("Siemens.Common.Trace." + fnName + "Delegate64");
                if (delType != null && procPtr != IntPtr.Zero)
                {
                    // if adress of currently processed function fetched (and the associated S7 Type exists) we 
                    // register the pair fnName,procPtr in the map
                    __map[fnName] = Marshal.GetDelegateForFunctionPointer(procPtr, delType);
                }
            }
            catch (Exception ex)
            {
                LoggerImpl.LOG3(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*(1)Could not set fn " + fnName + " ex: " + ex.Message);
            }
        }

        #region DLL loading

        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllname);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, String procname);

        /// <summary>
        /// Free the used SimaticDll from  unmanaged memory. Free can only be invoked, when the handle
        /// library is not equal IntPtr.Zero.
        /// </summary>
        public static void FreeS7EpaApi_and_S7OtbxdxDLL()
        {
            try
            {
                if (s7EpaApiLib != IntPtr.Zero)
                {
                    LoggerImpl.LOG3Fb(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "FreeS7EpaApiDLL...");
                    // The handle is set to zero after freeing, so a second call does nothing.
                    // Delegates in the maps still point into the freed module and must not be
                    // called after this.
                    FreeLibrary(s7EpaApiLib);
                    s7EpaApiLib = IntPtr.Zero;
                    LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "FreeS7EpaApiDLL...Done");
                }

                if (s7OtbxdxLib != IntPtr.Zero)
                {
                    LoggerImpl.LOG3Fb(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "FreeS7OtbxdxDLL...");
                    FreeLibrary(s7OtbxdxLib);
                    s7OtbxdxLib = IntPtr.Zero;
                    LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "FreeS7OtbxdxDLL...Done");
                }
            }
            catch (Exception exc)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.DE, "*FreeS7EpaApiDLL, excp = {0}", exc.Message);
            }
        }
        #endregion


        /// <summary>
        /// Static contructor (also for CC Client)
        /// </summary>
        static EpaApiEvent()
        {
            // The native libraries and event handlers are set up only in a 64-bit process. In any
            // other process _map stays empty, and the native wrappers then throw
            // KeyNotFoundException.
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                evt = new EpaApiPluginEvtHandler();
                epaApiEvtHandler = new EpaApiEvtHandler();
                // s7epaapi is loaded before s7otbxdx, and both use the same registry path. Missing
                // files are only logged, which leaves the maps partly or fully empty.
                LoadS7EpaApiDLL_and_AssociatedFilePtr();
                LoadS7OtbxdxDLL_and_AssociatedFilePtr();
                LoggerImpl.LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "EpaApiManager (constructor): create event instances...Done");
            }
        }

        public static string GetSimaticOAMPath()
        {
            string path = "";
            RegistryKey key = Registry.LocalMachine;
            // In case of CC or remote or 64-bit
            // Example: SOFTWARE\Siemens\Shared Tools\S7DOS64
            // Simatic Oam EntryName = C:\ProgramData\Siemens\Automation\Simatic OAM
            RegistryKey tunnelKey = key.OpenSubKey(@"SOFTWARE\Siemens\Shared Tools\S7DOS64");

            if (tunnelKey != null)
            {
                // If the value is missing or not a string, the result is null or the cast throws.
                // Callers treat null and empty the same way.
                path = (string)tunnelKey.GetValue("Simatic_Oam");
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.B, "path of Simatic_OAM {0}", path);
            return path;
        }

        // Below here are the event functions that PInvoke is run with, when an event occurs in S7DOS.
        // NOTE: the name of these functions does not need to conform with the names of the functions as 
        // declared above, because of the mapping IT AUTOMATIONSERVER.

        // The parameters need to be defined EXACTLY how they are defined in the interface (eg ANSI vs UNICODE do not mix)
        // 1st param is logDeviceName, then bWatchSubTree, filter, evtname then hwait and hevt - events to be created.

        #region LogDeviceNotifyChange
        /// <summary>
        /// This event will call the .LogDeviceNotifyChange. We hook up to the event later with the evt.LogDeviceNotifyChange. See instruction at top of file?
        /// </summary>
        /// <param name="logDeviceName"></param>
        /// <param name="bWatchSubTree"></param>
        /// <param name="filter"></param>
        /// <param name="evtName"></param>
        public static IntPtr LogDeviceNotifyChange(string logDeviceName, bool bWatchSubTree, uint filter, string evtName)
        {
            // allocate pointer to unmanaged memory
            IntPtr ptHEvtUn = Marshal.AllocHGlobal(8); // ANSI	-- maximum 8; Unicode allocate 16 
            IntPtr ptHWaitUn = Marshal.AllocHGlobal(8); // ANSI	-- maximum 8; Unicode allocate 16 
            IntPtr hWaitRslt = IntPtr.Zero; // result wait  

            // log to show function invoked
            LogStart("LogDeviceNotifyChange", logDeviceName.ToString());

            // invoke the function
            int error = (int)_map["LogDeviceNotifyChange"].DynamicInvoke(logDeviceName, bWatchSubTree, filter, evtName, ptHWaitUn, ptHEvtUn);

            // we are only interested in wait event
            if (error == 0) { hWaitRslt = Marshal.ReadIntPtr(ptHWaitUn); }

            // convert ptrs back to str for logging
            StringBuilder rsltEvtUn = new StringBuilder(ptHWaitUn.ToString());

            //Free Alloc to avoid Memory Leak
            Marshal.FreeHGlobal(ptHEvtUn);
            // Both blocks are freed on every normal path. If DynamicInvoke throws, nothing here
            // frees them.
            Marshal.FreeHGlobal(ptHWaitUn);

            // log function result
            LogResult("LogDeviceNotifyChange", rsltEvtUn, error);

            // return the wait event, which we use to check when event is satisfied
            return hWaitRslt;
        }
        #endregion

        #region LogNameNotifyChange
        /// <summary>
        /// This event will call the .LogNameNotifyChange. We hook up to the event later with the evt.EvtLogNameNotifyChange.
        /// </summary>
        /// <param name="logName"></param>
        /// <param name="bWatchSubTree"></param>
        /// <param name="filter"></param>
        /// <param name="evtName"></param>
        public static IntPtr LogNameNotifyChange(string logName, bool bWatchSubTree, uint filter, string evtName)
        {
            // allocate pointer to unmanaged memory
            IntPtr ptHEvtUn = Marshal.AllocHGlobal(8); // ANSI	-- maximum 8; Unicode allocate 16 
            // Each block is 8 bytes, enough for one 64-bit handle, and receives a handle from the
            // native call.
            IntPtr ptHWaitUn = Marshal.AllocHGlobal(8); // ANSI	-- maximum 8; Unicode allocate 16 
            IntPtr hWaitRslt = IntPtr.Zero; // result wait  

            // log to show function invoked
            LogStart("LogNameNotifyChange", logName.ToString());

            // invoke the function
            int error = (int)_map["LogNameNotifyChange"].DynamicInvoke(logName, bWatchSubTree, filter, evtName, ptHWaitUn, ptHEvtUn);
            // we are only interested in wait event
            if (error == 0) { hWaitRslt = Marshal.ReadIntPtr(ptHWaitUn); }

            // for logging convert ptrs back to str for logging
            StringBuilder rsltEvtUn = new StringBuilder(ptHWaitUn.ToString());

            //Free Alloc to avoid Memory Leak
            Marshal.FreeHGlobal(ptHEvtUn);
            Marshal.FreeHGlobal(ptHWaitUn);

            // log function result
            LogResult("LogNameNotifyChange", rsltEvtUn, error);
            // return the wait event, which we use to check when event is said is satisfied
            return hWaitRslt;
        }
        #endregion

        #region S7DosVersion
        public static uint GetS7DosVersion()
        {
            // The buffer length is fixed by the native signature, and the native side fills it in
            // place.
            ushort[] versionInfo = new ushort[1820];

            LogStart("GetS7DosVersion");

            // 0xffff stays if the call returns without assigning, and 0xABCD marks an exception.
            // Neither is 0, so both count as failure in the connection check.
            uint result = 0xffff;
            try
            {
                result = (uint)_map["GetS7DOSVersion"].DynamicInvoke(versionInfo);
            }
            catch (Exception exception)
            {
                result = 0xABCD;
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*GetS7DosVersion-> excp1 = {0}", exception.Message);
            }

            LogResult("GetS7DosVersion", (int)result);

            return result;
        }

        
        public static uint PGSP_Scan()
        {
            LogStart("PGSP_Scan");

            uint result = 0xffff;
            try
            {
                // The same sentinel values as GetS7DosVersion apply: 0xABCD means the call threw.
                result = (uint)_map["PGSP_Scan"].DynamicInvoke();
            }
            catch (Exception exception)
            {
                result = 0xABCD;
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*PGSP_Scan-> excp1 = {0}", exception.Message);
            }

            LogResult("PGSP_Scan", (int)result);
            return result;
        }
        #endregion

        #region DOS-Tunnel

        // tunnel check: is it established?
        static bool? bS7DOSTunnelActive = new Nullable<bool>();

        /// <summary>
        /// indicates if the S7DOS tunnel is established
        /// </summary>
        public static bool S7DOSTunnelActive()
        {
            int error = 0;
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {

                // The tunnel status is queried only once per process. The first result, false on a
                // zero return and true on any non-zero return, is cached for every later call.
                if (!bS7DOSTunnelActive.HasValue)
                {
                    // Set to false before the native call, so if the call throws, the cached state
                    // stays false rather than unset.
                    bS7DOSTunnelActive = new Nullable<bool>(false);

                    // log to show function invoked
                    LogStart("GetTunnelStatus");

                    // invoke the function
                    error = (int)_map["GetTunnelStatus"].DynamicInvoke();

                    // log function result
                    LogResult("GetTunnelStatus", error);

                    // already subscribed?
                    if (error != 0) { bS7DOSTunnelActive = new Nullable<bool>(true); }
                }
            }
            else
            {
                //Error CQ-SIMATICNET-01667: Tunnel DLL is not visible in the remote DVD application
                bS7DOSTunnelActive = new Nullable<bool>(false);
            }

            // we are only interested in value
            return bS7DOSTunnelActive.Value;
        }

        #endregion

        #region Connection Verification
        // verification: done yet?
        static bool? bS7DosChannelVerifyConnectionToServerOkay = new Nullable<bool>();

        /// <summary>
        /// indicates CC tunnel from otbxdx dev side to DVD is connected (this can be interrupted at any time)
        /// </summary>
        public static bool s7DosChannelVerifyConnectionToServer()
        {
            uint version;

            // Unlike the tunnel status, a failed check is never cached: every call retries until a
            // version query returns 0, and after that the true result is kept.
            if (!bS7DosChannelVerifyConnectionToServerOkay.HasValue || !bS7DosChannelVerifyConnectionToServerOkay.Value)
            {
                bS7DosChannelVerifyConnectionToServerOkay = new Nullable<bool>(false);

                // check interrupted cloud connecte independent of whether ICHECK on server side works 
                version = GetS7DosVersion();
                // Only a return of exactly 0 counts as reachable. The 0xffff and 0xABCD values
                // from GetS7DosVersion both count as failures.
                if (version == 0)
                {
                    bS7DosChannelVerifyConnectionToServerOkay = new Nullable<bool>(true);
                }
            }

            // we return the value
            return bS7DosChannelVerifyConnectionToServerOkay.Value;
        }
        #endregion

        #region use of function class
        static string _applicationGUID = string.Empty;

        public static string get_ApplicationGUID
        {
            get
            {
                // Already set
                if (_applicationGUID != string.Empty) { return _applicationGUID; }

                // Fetch from assembly attribute
                Object[] allTypes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), true);
                if (allTypes != null && allTypes.Length > 0)
                {
                    foreach (Object oneType in allTypes)
                    {
                        if (oneType is GuidAttribute)
                        {
                            // set Member
                            _applicationGUID = ((System.Runtime.InteropServices.GuidAttribute)oneType).Value;
                            return _applicationGUID;
                        }
                    }
                }
                // Fallback
                _applicationGUID = "7045AD85-6B04-4B59-9E6B-C16F0E27D418";
                return _applicationGUID;
            }
        }

        static bool? bS7DOSTunnelActiveAndRemoteSimaticNetDVD = new Nullable<bool>();

        // inner controlflow state (and string wich reports a corresponding results how the request was processed)
        static CC_DVD_STARTUP global_remoteSimaticNetDVDCloudConnectState = CC_DVD_STARTUP.DVDNotReachable;

        static string strNameOfRemoteServer = String.Empty;

        /// <summary>
        /// SCP Client side functions
        /// </summary>
        public static ScpFunctions global_remoteServerScpFunctions = null;  

        public static Dictionary<string, string> s7DOSTunnelRemotePluginInfo = new Dictionary<string, string>();

        public static List<string> s7DosTunnelTraceEntries = new List<string>();

        /// <summary>
        /// indicates CC tunnel from otbxdx dev side to DVD is connected and in acuteSituation remote SIMATIC NET is running
        /// </summary>
        public static bool S7DOSTunnelActiveAndSimNetOnSvrSide()
        {
            // The whole probe (tunnel, version check, SCP open and the COMSETTEST round trip) runs
            // once. Any later call returns the cached result, even if that result was false.
            if (!bS7DOSTunnelActiveAndRemoteSimaticNetDVD.HasValue)
            {

                // Cleared first so that an early exit or failure leaves a definite false in the
                // cache.
                bS7DOSTunnelActiveAndRemoteSimaticNetDVD = new Nullable<bool>(false);

                // first, check tunnel, is it established 
                bool bS7DOSTunnelActive = EpaApiEvent.S7DOSTunnelActive();
                if (bS7DOSTunnelActive)
                {
                    // second, indirect  "connectiveness" .... 
                    // NOTE: DVD may be running several seconds after tunnel has been established .. 
                    // so we need to check this  ( maybe often time out or ICHECK not running)...
                    bS7DOSTunnelActive = EpaApiEvent.s7DosChannelVerifyConnectionToServer();
                    if (!bS7DOSTunnelActive)
                    {
                        // tunnel is set, but there is no further processing ...
                        LoggerImpl.LOGFx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "S7DOSTunnelActiveAndSimNetOnSvrSide -> CC check not successfull. Skip SIMATIC NET check");
                    }
                }

                // third, open  "connection channel"
                if (bS7DOSTunnelActive)
                {
                    bool bFlagSimNetOnSvrSideIsVisible = false;

                    global_remoteServerScpFunctions = new ScpFunctions();
                    SCP_ERRORS scpError;
                    // The string is built from the ComSet log device; its prefix is passed to
                    // ScpOpen unchanged.
                    string strEnviromentInfo = "*_/" + Convert.ToString(ScpLogDev.ComSet);
                    if (global_remoteServerScpFunctions.ScpOpen(strEnviromentInfo, 1, out scpError))
                    {
                        // This is the interim state if the channel opens but the reply below is
                        // missing or is not a COMSETTEST. It becomes Okay only on a usable reply.
                        global_remoteSimaticNetDVDCloudConnectState = CC_DVD_STARTUP.ScpOpenOkayButSecondInstanceOrComProblem;

                        SCPREQUEST scpRequest = new SCPREQUEST(SCP_DATATYPE.INVALID);
                        SCPRESPONSE scpResponse = null;
                        scpError = SCP_ERRORS.ERROR;

                        scpRequest.ScpDataType = SCP_DATATYPE.COMSETTEST;
                        // The Global\ prefix marks a session-wide name built from the application
                        // GUID, which identifies this instance to the server.
                        string strAppGuid = @"Global\" + get_ApplicationGUID;
                        COMSETTEST cset = new COMSETTEST(strAppGuid);
                        // reserved is used as a bit field: bit 0x02 in the reply marks a second
                        // ComSet instance on the server side.
                        cset.reserved = 1;

                        // Provide Optional Server Name to the client, to help him recover from plugin failure due to 
                        // simulatanously ICHECK instance running for the same Remote DVD
                        string serverName = string.Empty;
                        try
                        {
                            // The local machine name is sent to the server. If reading it fails,
                            // an empty name is sent instead.
                            serverName = System.Environment.MachineName;
                        }
                        catch { }

                        cset.strServer = serverName;
                        scpRequest.ScpData = cset;

                        global_remoteServerScpFunctions.ScpSendReceive(0x0001, out scpError, scpRequest, out scpResponse, SCP_VALUES.COMSET_INIT_WAIT, SCP_VALUES.SCPPORT_TIME_DVD_PROCESSING);
                        // first check if function call was okay
                        if (scpError == SCP_ERRORS.OK && scpResponse != null && scpResponse.ScpData != null)
                        {
                            // second look inside the result if SimaticNET was running, IS RUN in ELSE branch tunnel 
                            // processing is blocked
                            COMSETTEST csetResponse = scpResponse.ScpData as COMSETTEST;
                            if (csetResponse != null)
                            {
                                LoggerImpl.LOGFx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "S7DOSTunnelActiveAndSimNetOnSvrSide -> tunnel active, SIMATIC NET on server side(1)");

                                if (csetResponse.r_ServerInfos != null)
                                {
                                    // S7DOSVersion.s7dosprocess
                                    List<string> lstServerInfos = csetResponse.r_ServerInfos as List<string>;
                                    if (lstServerInfos != null)
                                    {
                                        foreach (string aServerPluginAndItsVersion in lstServerInfos)
                                        {
                                            LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "S7DOSTunnelActiveAndSimNetOnSvrSide -> found remote plugin: {0}", aServerPluginAndItsVersion);

                                            // Entries look like "Name.Major...". parts[0] is the
                                            // key, and parts[1] must parse as an unsigned major
                                            // version. Without a dot, parts[1] throws
                                            // IndexOutOfRange, which the catch below logs. That
                                            // catch is only reached after the Add line, so the
                                            // entry is still recorded.
                                            string[] parts = aServerPluginAndItsVersion.Split('.');

                                            // Dictionary.Add throws on a duplicate plugin name.
                                            // Because this line sits outside the inner try, a
                                            // duplicate (or a second probe after the dictionary
                                            // was filled) breaks out of this method.
                                            s7DOSTunnelRemotePluginInfo.Add(parts[0], aServerPluginAndItsVersion);
                                            try
                                            {
                                                //Fetching the Technical Version(Major) from remote plugins on Cloud connected server on cloud connected sessions
                                                UInt32 remoteServerVersion = Convert.ToUInt32(parts[1]);
                                                UInt32 localMajorTecchnVersion = SIMATIC_TECHN_MAJOR_VERION;
                                                // Any mismatch, higher or lower, records the remote
                                                // major version for a later client update via
                                                // GetAndResetRequiredMajorTechnVersion.
                                                if (remoteServerVersion != localMajorTecchnVersion)
                                                {
                                                    // if the remote plugin version on the cloud connected server is not same as the version provided as technical (major) version in local plugin
                                                    // then provide the remote plugin version to the local plugin and on this function trigger client update operation in S7DOS 
                                                    SetRequiredMajorTechnVersion(parts[1]);
                                                }

                                                // Only a newer remote major version escalates the
                                                // plugin state. An older remote version just records
                                                // the required version.
                                                if (remoteServerVersion > localMajorTecchnVersion)
                                                {
                                                    // major version update required
                                                    // an update in s7dosprocess certainly affects system, Client versions will not work together with Server versions, 
                                                    // as the client version are designed to interpret communications from a certain server version. An update in s7dosprocess
                                                    // informs the client that it's communication versions are not in sync and needs an not mandatory update.
                                                    SetS7DOSTunnelContextLoadingPlgState(S7DosTunnelPlgState.LocalUpdateMajorNecessary);
                                                }
                                            }
                                            catch (System.Exception exc)
                                            {
                                                LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*S7DOSTunnelActiveAndSimNetOnSvrSide, excp = {0}", exc);
                                            }
                                        }
                                    }
                                }

                                strNameOfRemoteServer = csetResponse.strServer;
                                if (string.IsNullOrEmpty(strNameOfRemoteServer))
                                {
                                    strNameOfRemoteServer = string.Empty;
                                }
                                // Bit 0x02 is taken from the server's reply, not from the value
                                // sent above.
                                if ((csetResponse.reserved & 0x02) != 0)
                                {
                                    // unwanted situation: a second ComSet instance on server side is running
                                    LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*S7DOSTunnelActiveAndSimNetOnSvrSide, ComSet instance running on server side");

                                    // remote instance is running - we don't try to start it again, because 
                                    // a) communication does not need this instance (e.g. £404 service task)
                                    // b) it would be more complicated to ensure it is set up with S7DOS
                                    SetS7DOSTunnelContextLoadingPlgState(S7DosTunnelPlgState.OtherComSetInstanceRunning);
                                }

                                // flag, that SIMATIC NET is running
                                bFlagSimNetOnSvrSideIsVisible = true;
                                // The success flag and the Okay state are set only when the reply
                                // is a COMSETTEST, so the channel is kept only in that case.
                                bS7DOSTunnelActiveAndRemoteSimaticNetDVD = new Nullable<bool>(true);

                                global_remoteSimaticNetDVDCloudConnectState = CC_DVD_STARTUP.Okay;
                            }
                        }
                        else
                        {
                            // second '_2_' case
                            LoggerImpl.LOGFx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "S7DOSTunnelActiveAndSimNetOnSvrSide -> tunnel active, SIMATIC NET  n o t  on server side");
                        }
                    }
                    else
                    {
                        // second '_1_' case
                        LoggerImpl.LOGFx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "S7DOSTunnelActiveAndSimNetOnSvrSide -> tunnel active, SIMATIC NET  n o t  on server side(2)");
                    }
                    // cleanup CC handle
                    if (!bFlagSimNetOnSvrSideIsVisible)
                    {
                        // The SCP object is dropped without Dispose on every failure path, while
                        // on success it stays for the file transfer and test calls. Those calls
                        // dereference it with no null check.
                        global_remoteServerScpFunctions = null;
                    }
                }
                else
                {
                    LoggerImpl.LOG3Fx(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.DE, "***S7DOSTunnelActiveAndSimNetOnSvrSide, tunnel is not active on client side");
                }
            }

            // we return the value
            return bS7DOSTunnelActiveAndRemoteSimaticNetDVD.Value;
        }

        public static CC_DVD_STARTUP getAdditionalInfoAboutSimNetOnSvrSide()
        {
            return global_remoteSimaticNetDVDCloudConnectState;
        }

        public static string getNameOfRemoteServer()
        {
            return strNameOfRemoteServer;
        }

        public static void CleanCloudConnectServerConnection()
        {
            if (global_remoteServerScpFunctions != null)
            {
                try
                {
                    global_remoteServerScpFunctions.Dispose();
                }
                catch { }
            }
        }

        public static void BigDataTest(ulong numOfCycles, ulong minNumOfBytes, ulong maxNumOfBytes)
        {
            LoggerImpl.LOGFb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "BigDataTest (cycles = {0}, minLength = {1}, maxLength = {2}", numOfCycles, minNumOfBytes, maxNumOfBytes);

            ulong numOfBytes = minNumOfBytes;
            if (numOfBytes == 0)
            {
                numOfBytes = 1;
            }
            byte Pattern = 0x01;
            ulong numOfFails = 0;
            for (ulong actCycle = 0; actCycle < numOfCycles; actCycle++)
            {
                // Every cycle starts at the minimum raised to 1 like numOfBytes above, so a minimum
                // of 0 sends one byte first and no empty buffer is sent.
                for (ulong actNumOfBytes = Math.Max(minNumOfBytes, 1); actNumOfBytes <= maxNumOfBytes; actNumOfBytes++)
                {
                    LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "BigDataTest (current cycle = {0} of {1}, current numOfBytes = {2})", actCycle+1, numOfCycles, actNumOfBytes);
                    numOfBytes = actNumOfBytes;
                    // process request
                    SCPREQUEST scpRequest = new SCPREQUEST(SCP_DATATYPE.INVALID);
                    SCPRESPONSE scpResponse = null;
                    SCP_ERRORS scpError = SCP_ERRORS.ERROR;
                    byte[] tstData = new byte[numOfBytes];
                    for (int count = 0x0; count < tstData.Length; count++)
                    {
                        // Pattern is a byte, so it wraps from 255 to 0 and keeps counting across
                        // requests. The check below therefore only compares neighbouring bytes,
                        // starting from whatever the first byte of the reply is.
                        tstData[count] = Pattern++;
                    }
                    object[] stubFileParams = new object[] { tstData };
                    scpRequest.ScpDataType = SCP_DATATYPE.BIGDATA_TEST;
                    scpRequest.ScpData = new BIGDATA_TEST(stubFileParams);

                    global_remoteServerScpFunctions.ScpSendReceive(0x0001, out scpError, scpRequest, out scpResponse, SCP_VALUES.COMSET_INIT_WAIT, SCP_VALUES.SCPPORT_TIME_DVD_PROCESSING);

                    // first check if function call was okay
                    if (scpError == SCP_ERRORS.OK && scpResponse != null && scpResponse.ScpData != null)
                    {
                        // second look inside the result with expected Values
                        BIGDATA_TEST readData = scpResponse.ScpData as BIGDATA_TEST;
                        // This assumes the reply payload is a BIGDATA_TEST whose first output is a
                        // byte[]. If it is not, a NullReferenceException is thrown, which this
                        // method does not catch.
                        byte[] readBuffer = ((object[])readData.outputParams)[0] as byte[];
                        if (tstData.Length != readBuffer.Length)
                        {
                            numOfFails++;
                            LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*BigDataTest (current cycle  = {0}, current numOfBytes = {1}, wrong length in/out = {2}/{3})", actCycle, numOfBytes, tstData.Length, readBuffer.Length);
                        }
                        else
                        {
                            byte expRead = readBuffer[0];
                            for (int count = 0x0; count < readBuffer.Length; count++)
                            {
                                if (readBuffer[count] != expRead)
                                {
                                    numOfFails++;
                                    LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*BigDataTest (current cycle  = {0}, current numOfBytes = {1}, wrong pattern at index = {2})", actCycle, numOfBytes, count);
                                }
                                // The expected byte increments and wraps the same way as Pattern.
                                // Every mismatch at an index is counted, so one shifted buffer can
                                // add many failures.
                                expRead++;
                            }
                        }
                    }
                    else
                    {
                        // second case
                        numOfFails++;
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*BigDataTest (current cycle  = {0}, current numOfBytes = {1}, failure = {2})", actCycle, numOfBytes, scpError);
                    }
                    // The test stops at the first request that had any failure, and the outer
                    // check below ends all cycles.
                    if( numOfFails > 0)
                    {
                        break;
                    }
                }
                if (numOfFails > 0)
                {
                    break;
                }
            }

            LoggerImpl.LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "BigDataTest, number of failures: {0}", numOfFails);
            LoggerImpl.LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, string.Empty);
        }

        public static bool FileTransferToServer(string localSourcePath, string remoteDestinationPath, out string temporaryRemotePath, string defaultFileName = "")
        {
            LoggerImpl.LOG2Fb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.B, "FileTransferToServer, local = {0}, remote = {1}", Convert.ToString(localSourcePath), Convert.ToString(remoteDestinationPath));
            bool bResult = true;
            byte[] localDataBuffer = null;

            temporaryRemotePath = string.Empty;
            // A null argument only makes the result false; the method still runs through to the
            // trailing log and returns false with an empty temporaryRemotePath.
            if ((localSourcePath == null) || (remoteDestinationPath == null) || (defaultFileName == null))
            {
                bResult = false;
                LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferToServer(), file path  is null");
            }

            try
            {
                if (bResult)
                {
                    try
                    {
                        // Do not read data from file when no localSourcePath is given
                        if (localSourcePath != string.Empty)
                        {
                            localDataBuffer = File.ReadAllBytes(localSourcePath);
                        }                            
                    }
                    catch (Exception exc)
                    {
                        bResult = false;
                        LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferToServer(), excp = {0}", exc);
                    }
                }

                if (bResult)
                {
                    SCPREQUEST scpRequest = new SCPREQUEST(SCP_DATATYPE.FILE_TRANSFER_TO_SERVER);
                    object[] stubFileParams = new object[] { localDataBuffer, remoteDestinationPath, defaultFileName };
                    GENERAL_PURPOSE genericDocument = new GENERAL_PURPOSE(stubFileParams);
                    scpRequest.ScpData = genericDocument;
                    SCP_ERRORS scpError = SCP_ERRORS.OK;
                    SCPRESPONSE scpResponse = null;
                    // ScpSendReceive's return value decides success here; scpError is only logged.
                    // A true result with a non-zero responseError is still turned into failure
                    // below.
                    bResult = global_remoteServerScpFunctions.ScpSendReceive(0x0001, out scpError, scpRequest, out scpResponse, SCP_VALUES.COMSET_INIT_WAIT, SCP_VALUES.SCPPORT_TIME_DVD_PROCESSING);
                    if (!bResult)
                    {
                        LoggerImpl.LOG2Fe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferToServer failed!, scpError = {0}", scpError);
                    }
                    else
                    {
                        try
                        {
                            GENERAL_PURPOSE theResp = scpResponse.ScpData as GENERAL_PURPOSE;
                            // The temporary remote path is read before responseError is checked,
                            // so it can be set even when the call is reported as failed.
                            temporaryRemotePath = (string)((object[])theResp.outputParams)[0];
                            if (theResp.responseError != 0)
                            {
                                bResult = false;
                                LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferToServer(), response failed with {0}", theResp.responseError);
                            }
                        }
                        catch (Exception exc)
                        {
                            bResult = false;
                            LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferToServer(), excp = {0}", exc);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                bResult = false;
                LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferToServer(), exp = {0}", exc);
            }
            LoggerImpl.LOG2Fe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.B, "FileTransferToServer");

            return bResult;
        }

        public static bool FileTransferFromServer(string remoteSourcePath, out byte[] remoteFileBytes)
        {
            return FileTransferFromServer(remoteSourcePath, out remoteFileBytes, false);
        }

        public static bool FileTransferFromServer(string remoteSourcePath, out byte[] remoteFileBytes, bool bDoDeleteAfterRead)
        {
            return FileTransferFromServer(remoteSourcePath, out remoteFileBytes, bDoDeleteAfterRead, false, 0, 0);
        }

        public static bool FileTransferFromServer(string remoteSourcePath, out byte[] remoteFileBytes, bool bDoDeleteAfterRead = false, bool bUseMaxScpRetry = false,
                                                  ulong minSizeForSpeedTest = 0x000000, ulong speedTestSize = 0x000000)
        {
            LoggerImpl.LOG2Fb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.B, "FileTransferFromServer, remote = {0}, doDeleteAfterRead = {1}", Convert.ToString(remoteSourcePath), bDoDeleteAfterRead);
            bool bResult = true;
            remoteFileBytes = null;

            if (remoteSourcePath == null)
            {
                bResult = false;
                LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferFromServer(), remoteSourcePath is null");
            }

            if (bResult)
            {
                SCPREQUEST scpRequest = new SCPREQUEST(SCP_DATATYPE.FILE_TRANSFER_FROM_SERVER);
                // optional speedtest parameters
                object[] stubFileParams = new object[] { remoteSourcePath, bDoDeleteAfterRead, minSizeForSpeedTest, speedTestSize };
                GENERAL_PURPOSE genericDocument = new GENERAL_PURPOSE(stubFileParams);
                scpRequest.ScpData = genericDocument;
                SCP_ERRORS scpError = SCP_ERRORS.OK;
                SCPRESPONSE scpResponse = null;

                SCP_VALUES usedMaxScpRetry = SCP_VALUES.SCPPORT_TIME_DVD_PROCESSING;
                // With bUseMaxScpRetry the retry budget becomes SCPPORT_MAX_RETRY instead of the
                // normal DVD processing time, for long transfers.
                if (bUseMaxScpRetry)
                {
                    usedMaxScpRetry = SCP_VALUES.SCPPORT_MAX_RETRY;
                }

                bResult = global_remoteServerScpFunctions.ScpSendReceive(0x0001, out scpError, scpRequest, out scpResponse, SCP_VALUES.COMSET_INIT_WAIT, usedMaxScpRetry);
                if (!bResult)
                {
                    LoggerImpl.LOG2Fe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferFromServer failed!, scpError = {0}", scpError);
                }
                else
                {
                    try
                    {
                        GENERAL_PURPOSE theResp = scpResponse.ScpData as GENERAL_PURPOSE;
                        // remoteFileBytes is assigned before responseError is checked, so the
                        // caller can receive bytes alongside a false result.
                        remoteFileBytes = (byte[])((object[])theResp.outputParams)[0];
                        if (theResp.responseError != 0)
                        {
                            bResult = false;
                            LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferFromServer(), response failed with {0}", theResp.responseError);
                        }
                    }
                    catch (Exception exc)
                    {
                        bResult = false;
                        LoggerImpl.LOG2(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.BE, "*FileTransferFromServer(), excp = {0}", exc);
                    }
                }
            }
            LoggerImpl.LOG2Fe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.B, "FileTransferFromServer");

            return bResult;
        }

        ///******** Deployment parameters: Time parameters *****************************

        public static ulong theDownloadSpeedKBPerSec = 1000;
         

        public static void SetDownloadSpeedKBPerSec(ulong diffMsPerCycle, ulong totalLengthOfFile)
        {
            // Integer division, raised to one report: a file shorter than 65001 bytes still takes
            // one report, and a cycle under 1 ms counts as 1 ms, so the product below is never 0.
            // Example: 13,000,200 bytes gives 200 reports; at 50 ms per cycle that is 10,000 ms.
            ulong lenPerReport = Math.Max(totalLengthOfFile / 65001, 1);

            // timing of file transfer to client
            ulong diffMsPerZipFileTransfer = lenPerReport * Math.Max(diffMsPerCycle, 1);

            // compute speed in KB per seconds
            theDownloadSpeedKBPerSec = totalLengthOfFile / diffMsPerZipFileTransfer;
            // keep transfer speed in range
            if (theDownloadSpeedKBPerSec > theDownloadSpeedKBPerSecMax)
            {
                theDownloadSpeedKBPerSec = theDownloadSpeedKBPerSecMax;
            }
            else if (theDownloadSpeedKBPerSec < theDownloadSpeedKBPerSecMin)
            {
                theDownloadSpeedKBPerSec = theDownloadSpeedKBPerSecMin;
            }
            // trace
            LoggerImpl.LOG3Fx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.d, "SetDownloadSpeedKBPerSec, set: {0}, {1}, Speed: {2}", diffMsPerCycle, totalLengthOfFile, theDownloadSpeedKBPerSec);
        }

        public static string EstimateDurationDownloadOfZipFile(ulong sizeOfZipFileInBytes, out int timeInSeconds)
        {
            // Division truncates, so files under 1024 bytes count as 0 KB.
            // theDownloadSpeedKBPerSec must not be 0 here; SetDownloadSpeedKBPerSec always clamps
            // it to at least 100.
            ulong sizeOfZipFileInKBytes = sizeOfZipFileInBytes / 1024;
            // compute download duration (from size and speed)
            ulong downloadDurationOfZipFileSec = sizeOfZipFileInKBytes / EpaApiEvent.theDownloadSpeedKBPerSec;

            // compensate for communication overhead
            downloadDurationOfZipFileSec = downloadDurationOfZipFileSec + 20;
            // fit time to 10s
            if ((downloadDurationOfZipFileSec % 10) != 0)
            {
                // Rounds up to the next multiple of 10. Example: 5,120,000 bytes = 5000 KB; at
                // 1000 KB/s that is 5 s, plus 20 is 25, rounded to 30 s, shown as "00:00:30".
                downloadDurationOfZipFileSec = downloadDurationOfZipFileSec + (10 - (downloadDurationOfZipFileSec % 10)); // increase to 10s
            }
            // trace, convert back  to int
            timeInSeconds = (int)downloadDurationOfZipFileSec;

            TimeSpan t = TimeSpan.FromSeconds(downloadDurationOfZipFileSec);
            // Total hours are used instead of Hours, so durations of a day or more print as e.g.
            // "25:00:00" rather than wrapping.
            string duration = string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
            LoggerImpl.LOG3Fx(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.d, "EstimateDurationDownloadOfZipFile: {0}", duration);

            return Convert.ToString(duration);
        }

        // handling to maintain remote GUID of server plugin file name
        private static S7DosTunnelPlgState s7DosTunnelPlgState = S7DosTunnelPlgState.Okay;

        /// <summary>
        /// manually try file tranfer
        /// </summary>
        public static void FileTransferTest(ulong numOfCycles, string inputPath, string outPutPath)
        {
            LoggerImpl.LOGFb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferTest (cycles = {0}, inputPath = {1}, outPutPath = {2}", numOfCycles, inputPath, outPutPath);

            for (ulong actCycle = 0; actCycle < numOfCycles; actCycle++)
            {
                string tmpOutputPath = String.Empty;
                try
                {
                    bool result = FileTransferToServer(inputPath, outPutPath, out tmpOutputPath);
                    if (result)
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferToServer okay, cycle = {0}", actCycle);
                    }
                    else
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferToServer failed, cycle = {0}", actCycle);
                        break;
                    }

                    byte[] remoteFileBytes = null;
                    result = FileTransferFromServer(outPutPath, out remoteFileBytes, true);
                    if (result)
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferFromServer okay, cycle = {0}", actCycle);
                    }
                    else
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferFromServer failed, cycle = {0}", actCycle);
                        break;
                    }

                    // An empty remote destination asks the server for a temporary location, which
                    // is returned in tmpOutputPath and read back and deleted in the next step.
                    result = FileTransferToServer(inputPath, "", out tmpOutputPath);
                    if (result)
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferToServer(temporary) okay, cycle = {0}, tmpOutputPath = {1}", actCycle, tmpOutputPath);
                    }
                    else
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferToServer(temporary) failed, cycle = {0}", actCycle);
                        break;
                    }

                    result = FileTransferFromServer(tmpOutputPath, out remoteFileBytes, true);
                    if (result)
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferFromServer(temporary) okay, tmpOutputPath = {1}", actCycle, tmpOutputPath);
                    }
                    else
                    {
                        LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferFromServer(temporary) failed, cycle = {0}", actCycle);
                        break;
                    }

                }
                catch (Exception exc)
                {
                    LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.ME, "*FileTransferToServer, cycle = {0}, excp = {1}", actCycle, exc.Message);
                    break;
                }
            }
            LoggerImpl.LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferTest");
        }

        /// <summary>
        /// manually try file tranfer
        /// internal usage only, do not refactor
        /// </summary>
        public static void FileTransferZipTest(string outPutPath)
        {
            LoggerImpl.LOGFb(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferZipTest (outPutPath = {0}", outPutPath);

            string fileName = "@TC";
            
            byte[] remoteFileBytes = null;
            // "@TC" is passed as-is as the remote source, and the server deletes it after it is
            // read.
            bool result = FileTransferFromServer(fileName, out remoteFileBytes, true);
            if (result)
            {
                LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferFromServer okay");
                using (FileStream stream = new FileStream(outPutPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    // This throws if the server reported success but returned no bytes.
                    stream.Write(remoteFileBytes, 0, remoteFileBytes.Length);
                    stream.Close();
                }
            }
            else
            {
                LoggerImpl.LOG(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferFromServer failed");
            }

            LoggerImpl.LOGFe(LoggerImpl.I.D, LoggerImpl.C.Comset, LoggerImpl.L.M, "FileTransferTestZip");
        }

        /// <summary>
        /// Optional benefit to inform the server of specific problem situations, which still allow the local simulator to operate in online mode '
        /// NOTE: the function has effect only once .. on first invocation - consecutive invocations just allow bottom-up refesh of the state
        /// (not precisely synced with download timings)
        /// </summary>
        /// <param name="theS7DosTunnelPlgState"></param>
        public static void SetS7DOSTunnelContextLoadingPlgState(S7DosTunnelPlgState theS7DosTunnelPlgState)
        {

            // These states rank in severity: LocalUpdateGeneralProblem always sticks, Major
            // replaces anything but General, and Minor only replaces Okay.
            // OtherComSetInstanceRunning always overwrites, and any other value becomes General.
            switch (theS7DosTunnelPlgState)
            {
                case S7DosTunnelPlgState.LocalUpdateMinorNecessary:
                    // ignore , if general issue already logged
                    if (s7DosTunnelPlgState == S7DosTunnelPlgState.Okay)
                    {
                        s7DosTunnelPlgState = S7DosTunnelPlgState.LocalUpdateMinorNecessary;
                    }
                    break;

                case S7DosTunnelPlgState.LocalUpdateMajorNecessary:
                    // ignore , if general issue already logged
                    if (s7DosTunnelPlgState != S7DosTunnelPlgState.LocalUpdateGeneralProblem)
                    {
                        s7DosTunnelPlgState = S7DosTunnelPlgState.LocalUpdateMajorNecessary;
                    }
                    break;

                case S7DosTunnelPlgState.OtherComSetInstanceRunning:
                    // overwrite ... because s7DosTunnelPlgState is 'globally' caching a state for several client onward request/response handling operations .. which is thinkable at least because ONE download action comprises several several seconds (e.g. setting S¤dosOptionByte::DEPLDVDDETECTED = true; )
                    s7DosTunnelPlgState = S7DosTunnelPlgState.OtherComSetInstanceRunning;
                    break;

                default:
                    s7DosTunnelPlgState = S7DosTunnelPlgState.LocalUpdateGeneralProblem;
                    break;
            }
        }

        public static S7DosTunnelPlgState GetFinalS7DOSTunnelStateAfterLoadingOfPlgs()
        {
            return s7DosTunnelPlgState;
        }

        private static string simaticNetRequiredMajorTechnVersion = Convert.ToString(SIMATIC_TECHN_MAJOR_VERION); 
        /// <summary>
        /// Check if the version passed for the plugin holds the same major.Just pass an empty string to rest the simaticNetRequiredMajorTechnVersion
        /// </summary>
        /// <param name="theRequiredMajorVersion"></param>
        public static void SetRequiredMajorTechnVersion(string theRequiredMajorVersion)
        {
            // A value is only stored, never checked here. The empty string is a valid value and is
            // kept until the next reset.
            if (theRequiredMajorVersion != simaticNetRequiredMajorTechnVersion)
            {
                simaticNetRequiredMajorTechnVersion = theRequiredMajorVersion;
            }
        }
        /// <summary>
        /// This will just return the required plugin version(Major) . After fetching the plugin version On first download after SIMTIC NET
        /// upgrade this plugin version will be called from public and will be trigerred twice/thrice , Now inorder to avioid update trigger 
        /// query every single time , we should reset this version to the current version used in local plugin.
        /// </summary>
        /// <returns>the plugin version fetched from remote dvd</returns>
        public static string GetAndResetRequiredMajorTechnVersion()
        {
            // This reads and resets in one call, so the required version is reported once; later
            // calls return the local major version until a new mismatch is seen.
            string requiredMajorversion = simaticNetRequiredMajorTechnVersion;
            simaticNetRequiredMajorTechnVersion = Convert.ToString(SIMATIC_TECHN_MAJOR_VERION);
            return requiredMajorversion;
        }

        // for logging on Client only
        private static string simaticNetVersionOnCloudConnectServerSide = String.Empty;
        private static string s7DosVersionOnCloudConnectServerSide = String.Empty;

        public static void SetSimaticNetVersionsOfCloudConnectServer(string theRemoteSimaticNetVersion, string theRemoteS7DosVersion)
        {
            // Empty or null arguments leave the previous value unchanged, so each version can be
            // updated separately.
            if (!string.IsNullOrEmpty(theRemoteSimaticNetVersion))
            {
                simaticNetVersionOnCloudConnectServerSide = theRemoteSimaticNetVersion;
            }
            if (!string.IsNullOrEmpty(theRemoteS7DosVersion))
            {
                s7DosVersionOnCloudConnectServerSide = theRemoteS7DosVersion;
            }
        }

        public static void GetSimaticNetVersionsOfCloudConnectServer(out string strSimaticNetVersion, out string strS7DosVersion)
        {
            strSimaticNetVersion = simaticNetVersionOnCloudConnectServerSide;
            strS7DosVersion = s7DosVersionOnCloudConnectServerSide;
        }

        #region Simatic CloudConnect functions, if we are on Cloud client
        public static void InitCloudConnectCheck()
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "InitCloudConnectCheck");

            try
            {
                string curPath = AppDomain.CurrentDomain.BaseDirectory;
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "InitCloudConnectCheck: dir of Net2Assembly = {0}", curPath);

                // The assembly is loaded only once, but the type, method and instance are looked
                // up again on every call. A load failure leaves ccAssembly null and is only
                // logged.
                if (ccAssembly == null) { ccAssembly = System.Reflection.Assembly.LoadFrom(Path.Combine(curPath, "Net2Assembly.dll")); }

                ccType = ccAssembly.GetType("Net2Assembly.DotNetVersionHandler");
                ccMethod = ccType.GetMethod("S7CloudConnectCheck");
                ccObj = Activator.CreateInstance(ccType);

                object[] parms = new object[1];
                parms[0] = CLOUD_CHECK_INIT;
                // Argument 1 (CLOUD_CHECK_INIT) selects the init operation of S7CloudConnectCheck;
                // 2 and 3 select the client and running checks.
                bool bFlag = (bool)ccMethod.Invoke(ccObj, parms);
                if (bFlag != true)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*InitCloudConnectCheck failed: return value = {0}", bFlag);
                }
            }
            catch (System.Exception exc)
            {
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*InitCloudConnectCheck, excp = {0}", exc.Message);
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*InitCloudConnectCheck, stack = {0}", exc.StackTrace);
            }

            LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "InitCloudConnectCheck");
        }

        public static bool S7DOSIsClient()
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "S7DOSIsClient");

            // The default is true: if the helper assembly is missing or the call throws, the
            // caller still treats this as a client.
            bool bResult = true;
            try
            {
                if (ccAssembly != null && ccType != null && ccObj != null && ccMethod != null)
                {
                    object[] parms = new object[1];
                    parms[0] = CLOUD_CHECK_IS_CLIENT;
                    LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "S7DOSIsClient: before Invoke");
                    bResult = (bool)ccMethod.Invoke(ccObj, parms);
                    if (bResult != true)
                    {
                        LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*S7DOSIsClient (no client): return value = {0}", bResult);
                    }
                }
                else
                {
                    LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.DE, "*S7DOSIsClient: assembly not available");
                }
            }
            catch (System.Exception exc)
            {
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*S7DOSIsClient, excp = {0}", exc.Message);
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*S7DOSIsClient, stack = {0}", exc.StackTrace);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "S7DOSIsClient ({0})", bResult);
            return bResult;
        }

        public static bool S7DOSTunnelConnected()
        {
            // The default is true: without the helper assembly, or when the call throws, the
            // tunnel is reported as connected.
            bool bResult = true;
            LoggerImpl.LOG3Fb(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "S7DOSTunnelConnected");

            try
            {
                if (ccAssembly != null && ccType != null && ccObj != null && ccMethod != null)
                {
                    object[] parms = new object[1];
                    parms[0] = CLOUD_CHECK_IS_RUNNING;
                    LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "S7DOSTunnelConnected: before Invoke");
                    bResult = (bool)ccMethod.Invoke(ccObj, parms);
                    if (bResult != true)
                    {
                        LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*S7DOSTunnelConnected (interrupted): return value = {0}", bResult);
                    }
                }
                else
                {
                    LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.DE, "*S7DOSTunnelConnected: assembly not available");
                }
            }
            catch (System.Exception exc)
            {
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*S7DOSTunnelConnected, excp = {0}", exc.Message);
                LoggerImpl.LOG3(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.MBE, "*S7DOSTunnelConnected, stack = {0}", exc.StackTrace);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.d, "S7DOSTunnelConnected ({0})", bResult);
            return bResult;
        }

        #endregion

        /// <summary>
        /// Switch error messeages on/off , which may occur in P2P and CC scenario and which are hardly to avoid in finite code
        /// </summary>
        /// <param name="bEnable"></param>
        public static void EnableReportOfCommunicationErrorsWithinScpSendReceive(bool bEnable = true)
        {
            if (global_remoteServerScpFunctions != null)
            {
                global_remoteServerScpFunctions.EnableReportOfCommunicationErrorsWithinScpSendReceive(bEnable);
            }
        }

        #endregion

        #region Some callbacks as EventHandler (currently not in use for Cloud client)
        /// <summary>
        /// EventHandler
        /// </summary>
        public static event EventHandler S7DosTunnelDown;

        // sender passed with S7DosTunnelDown
        private static object dummy = null;

        /// <summary>
        /// OnS7DosTunnelDown
        /// </summary>
        public static void OnS7DosTunnelDown(EventArgs e)
        {
            // A local copy is taken so that a handler removed on another thread between the null
            // check and the call does not cause a null invoke.
            EventHandler cb = S7DosTunnelDown;
            if (cb != null)
                cb(dummy, e);
        }
        /// <summary>
        /// EventHandler
        /// </summary>
        public static event EventHandler DvdTunnelComDown;

        // sender passed with DvdTunnelComDown
        private static object dvdTunnelSender = null;

        /// <summary>
        /// OnDvdTunnelDown
        /// </summary>
        public static void OnDvdTunnelDown(EventArgs e)
        {
            // A local copy is taken so that a handler removed on another thread between the null
            // check and the call does not cause a null invoke.
            EventHandler cb = DvdTunnelComDown;
            if (cb != null)
                cb(dvdTunnelSender, e);
        }
        #endregion

        static void LogStart(string fnName, params string[] args)
        {
            string allArgs = "";

            // Convert args array into allArgs string for logging
            for (int i = 0; i < args.Length; i++)
            {
                // The closing parenthesis is added after the last argument. With no arguments it
                // is omitted, so the format string adds only the opening parenthesis.
                if (i != args.Length - 1)
                {
                    allArgs += "\"" + args[i] + "\", ";
                }
                else
                {
                    allArgs += "\"" + args[i] + "\")";
                }
            }
            LoggerImpl.LOG3Fb(LoggerImpl.I.I4, LoggerImpl.C.Comset, LoggerImpl.L.H4, "EpaApiEvent-> Calling " + fnName + " (" + allArgs + ")");
        }

        static void LogResult(string fname, StringBuilder value, int error)
        {
            // A return of 0 logs at normal level and anything else at the error level. For
            // GetS7DosVersion this means a non-zero version also logs as an error.
            LoggerImpl.L useLogged = (error == 0 ? LoggerImpl.L.H4 : LoggerImpl.L.MBE);
            LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, useLogged, "EpaApiEvent-> Return " + fname + " " + string.Format(" result=[{0}],error=[{1}]", value.ToString(), error));

        }

        static void LogResult(string fname, int error)
        {
            LoggerImpl.L useLogged = (error == 0 ? LoggerImpl.L.H4 : LoggerImpl.L.MBE);
            LoggerImpl.LOG3Fe(LoggerImpl.I.I4, LoggerImpl.C.Comset, useLogged, "EpaApiEvent-> Return " + fname + "  result=[{0}]", error);

        }

    }

}
