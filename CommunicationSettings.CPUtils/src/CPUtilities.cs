/*
 * Maps device ID strings to DeviceType values, classifies those types (PROFIBUS or not, supported
 * per Mode, restartable, unit name) and builds the CP lists that other code reads through CPList
 * and AccessPointsCPList. GetCPList drives the main path: it fetches logical device names from
 * EpaApiManager, moves deletable ones to the end and drops the types IsCPSupported rejects. It
 * groups the rest by their "Unit" value into one CPPB or CPIE per unit, attaches each device as a
 * LogDevicePB or LogDeviceIE, and orders the CPs by unit string. The two CP lists and the black-
 * and white-listed hardware ID lists are static caches filled on first use, and UnloadCPList
 * resets only the general CP list. The other helpers query the registry, environment variables and
 * WMI (Win32_PnPEntity, Win32_NetworkAdapter), and several of them pick their data source by
 * whether PROCESSOR_ARCHITECTURE equals "AMD64".
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Management;
using Siemens.Common.Trace;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Static class with no instances; the cache fields further down are shared by every caller in
    /// the process.
    /// </summary>
    public static class CPUtilities
    {
        /// <summary>
        /// Translates a device ID into a DeviceType by exact, case-sensitive comparison in the
        /// switch. Any ID not listed, including null, leaves the result at UNKNOWN. For example
        /// "*SIE9070" yields CP1623, while "*sie9070" falls through to UNKNOWN. GetCPList calls
        /// this once per logical device and again after it rewrites an MSTCP or SNTIE ID, and
        /// IsCPSupported calls it before checking its mode lists.
        /// </summary>
        public static DeviceType GetDeviceType(string deviceId)
        {
            DeviceType deviceType = DeviceType.UNKNOWN;
            // MSTCP and SNTIE are matched as plain words without the leading asterisk that the
            // other IDs carry, so callers must pass them exactly in that form.
            switch (deviceId)
            {
                case "*SIE9030": deviceType = DeviceType.CP1613; break;
                case "*SIE9039": deviceType = DeviceType.CP1613A2; break;
                case "*SIE9070": deviceType = DeviceType.CP1623; break;
                case "*SIE9090": deviceType = DeviceType.CP1628; break;
                case "*SIE9035": deviceType = DeviceType.CP1612; break;
                case "*SIE903A": deviceType = DeviceType.CP1616; break;
                case "*SIE9050": deviceType = DeviceType.CP1512; break;
                case "*SIE9060": deviceType = DeviceType.CP1515; break;
                case "*SIExxxx": deviceType = DeviceType.CP7515; break;
                case "MSTCP": deviceType = DeviceType.MSTCP; break;
                case "SNTIE": deviceType = DeviceType.SNTIE; break;
                case "*SIE9040": deviceType = DeviceType.CP5613; break;
                case "*SIE9042": deviceType = DeviceType.CP5613A2; break;
                case "*SIE9043": deviceType = DeviceType.CP5614A2; break;
                case "*SIE9047": deviceType = DeviceType.CP5613A3; break;
                case "*SIE9048": deviceType = DeviceType.CP5614A3; break;
                case "*SIE9045": deviceType = DeviceType.CP5623; break;
                case "*SIE9046": deviceType = DeviceType.CP5624; break;
                case "*SIE9020": deviceType = DeviceType.CP5611_OR_5621; break;
                case "*SIE9022": deviceType = DeviceType.CP5612; break;
                case "*SIE9023": deviceType = DeviceType.CP5622; break;
                case "*SIEA020": deviceType = DeviceType.CP5511; break;
                case "*SIEA025": deviceType = DeviceType.CP5512; break;
                case "*SIEA028": deviceType = DeviceType.CP5711; break;
                case "*SIEA010": deviceType = DeviceType.PCAdapter; break;
                case "*SIEA018": deviceType = DeviceType.PCAdapterUsbA2; break;
                case "*SIEA011": deviceType = DeviceType.TSAdapter; break;
                case "*SIEA013": deviceType = DeviceType.TSAdapterIE; break;
                case "*SIEA205": deviceType = DeviceType.USB; break;
                case "*SIEA080": deviceType =DeviceType.PcInternal; break;
            }
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetDeviceType: DevType = {0}, DevId = {1}", deviceType, deviceId);
            return deviceType;
        }

        /// <summary>
        /// Returns true for exactly the fifteen types grouped in the first case block and false for
        /// everything else. GetCPList uses the answer to decide whether a unit becomes a CPPB or a
        /// CPIE, and whether a logical device is wrapped as LogDevicePB or LogDeviceIE.
        /// GetLogDeviceType uses it to pick which set of name patterns applies.
        /// </summary>
        public static bool IsProfibus(DeviceType deviceType)
        {
            bool result = false;
            switch (deviceType)
            {
                case DeviceType.CP5613:  
                case DeviceType.CP5613A2:    
                case DeviceType.CP5614A2:   
                case DeviceType.CP5613A3:  
                case DeviceType.CP5614A3:    
                case DeviceType.CP5623: 
                case DeviceType.CP5624:  
                case DeviceType.CP5611_OR_5621:
				case DeviceType.CP5612:    
                case DeviceType.CP5622:  
				case DeviceType.CP5511:
                case DeviceType.CP5512:
                case DeviceType.CP5711:
                case DeviceType.PCAdapter:
                case DeviceType.PCAdapterUsbA2:
                    result = true;
                    break;
                // TSAdapter and USB are named separately but give the same false as the default
                // branch, as do TSAdapterIE, PcInternal and UNKNOWN.
                case DeviceType.TSAdapter:
                case DeviceType.USB:
                    result = false;
                    break;
                default: 
                    result = false;
                    break;
            }

            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "IsProfibus: DevType = {0}, result = {1}", deviceType, result);
            return result;
        }

        /// <summary>
        /// A registry override is checked before the type lists. If the value PT2ApcDeactivate
        /// under the DefDevices\DeviceID\&lt;deviceId&gt; key reads exactly "YES" (case-sensitive,
        /// after ToString), the device is rejected in every mode. A missing key or value gives null
        /// here and leaves the decision to the lists.
        /// </summary>
        public static bool IsCPSupported(string deviceId, Mode mode)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "IsCPSupported: deviceId = {0}, mode = {1}", deviceId, mode);
            bool result = false;
            DeviceType currentType = GetDeviceType(deviceId);
            object disableAccessPoint = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Siemens\\SINEC\\DefDevices\\DeviceID\\" +deviceId, "PT2ApcDeactivate", null);
            if (disableAccessPoint != null && disableAccessPoint.ToString() =="YES")
            {
                LoggerImpl.LOG3(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "IsCPSupported: not supported in registry");
                result = false;
            }
            else
            {
                // The access point list holds five types and the general list twenty-four, and the
                // two lists share no member, so a device accepted in one mode is rejected in the
                // other. For example PCAdapter passes only in ACCESSPOINT mode, and PCAdapterUsbA2
                // only in GENERAL mode. UNKNOWN and CP7515 are in neither list.
                List<DeviceType> acceptedDeviceTypes = new List<DeviceType> { DeviceType.USB, DeviceType.PcInternal, DeviceType.PCAdapter, DeviceType.TSAdapterIE, DeviceType.TSAdapter };
                List<DeviceType> acceptedDeviceTypesGeneral = new List<DeviceType>() {  DeviceType.CP1623, DeviceType.CP1628, DeviceType.CP1613, DeviceType.CP1613A2, DeviceType.CP5613, DeviceType.CP5613A2, DeviceType.CP5614A2,
				    DeviceType.CP5613A3, DeviceType.CP5614A3, DeviceType.CP5623, DeviceType.CP5624, DeviceType.CP5611_OR_5621, DeviceType.CP5612, DeviceType.CP5622, DeviceType.CP5511, DeviceType.CP5512, 
				    DeviceType.SNTIE, DeviceType.MSTCP, DeviceType.CP1612, DeviceType.CP1616, DeviceType.CP1512, DeviceType.CP1515, DeviceType.CP5711, DeviceType.PCAdapterUsbA2};
                // A Mode value other than GENERAL or ACCESSPOINT matches no case and leaves the
                // result false.
                switch (mode)
                {
                    case Mode.GENERAL: if (acceptedDeviceTypesGeneral.Contains(currentType)) 
                                        {result = true;} 
                                        break;
                    case Mode.ACCESSPOINT: if(acceptedDeviceTypes.Contains(currentType))  
                                        {result = true;} 
                                        break;
                }
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "IsCPSupported: result = {0}", result);
            return result;
        }
        
        /// <summary>
        /// Hardware ID caches for isInBlackListedHWIds and isInWhiteListedHWIds. Each is built by a
        /// WMI scan on first use, and no code here rebuilds it afterwards.
        /// </summary>
        private static List<string> m_BlackListedHWids = null;
        private static List<string> m_WhiteListedHWids = null;

        /// <summary>
        /// CP list caches behind CPList and AccessPointsCPList, where null means not yet built.
        /// UnloadCPList sets only m_cpList back to null, so the access point list keeps its first
        /// result.
        /// </summary>
        private static List<CP> m_cpList = null;
        private static List<CP> m_accessPointsCpList = null;

        public static List<CP> CPList
        {
            // The first read runs a full GetCPList in GENERAL mode. Later reads return the same
            // list instance, so any change a caller makes to it is seen by every other caller
            // until UnloadCPList forces a rebuild.
            get { if (m_cpList == null) { m_cpList = GetCPList();} return m_cpList; }
        }

        public static List<CP> AccessPointsCPList
        {
            // Same lazy pattern as CPList, but built with Mode.ACCESSPOINT, so only the five
            // access point types can appear here.
            get { if (m_accessPointsCpList == null) { m_accessPointsCpList = GetCPList(Mode.ACCESSPOINT); } return m_accessPointsCpList; }
        }

        /// <summary>
        /// Drops the cached general CP list so the next CPList read enumerates logical devices
        /// again, and asks the handler held in EpaApiEvent.evt to clear its dictionaries.
        /// </summary>
        public static void UnloadCPList() 
        {
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "UnloadCPList");
            m_cpList = null;
            
            // Any exception from fetching the handler or clearing it is swallowed, so the cache
            // reset above still takes effect when this step fails.
            try
            {
                EpaApiPluginEvtHandler evt = EpaApiEvent.evt;
                evt.ClearDictionaries();
            } 
            catch 
            {
            }
        }
        
        /// <summary>
        /// Check if a SIMATICS7-PG/PC CP panel is running
        /// </summary>
        /// <returns></returns>
        public static bool CheckPGPCPanelRunning()
        {
            bool result = false;
            // The mutex is opened or created under a Global\ name so that all sessions share it.
            // Ownership is requested with a timeout of 0, so the check returns at once instead of
            // waiting for another owner.
            Mutex S7EPAMutex=new System.Threading.Mutex(false, "Global\\S7EPATDX_MUTEX");
            bool acquired = S7EPAMutex.WaitOne(0, false);
            // The panel counts as running when the mutex could not be acquired, or when the last
            // Win32 error after these calls is 183.
            if (acquired == false || Marshal.GetLastWin32Error() == 183)
                result = true;
            else
            {
                // When the mutex was acquired and no running panel was detected, ownership is
                // given back at once so this probe does not keep holding it.
                S7EPAMutex.ReleaseMutex();
                result = false;
            }
            // The acquired-but-running case (ownership obtained while the error code was 183) also
            // gives its ownership back here. A failed acquisition has nothing to release, and the
            // handle is disposed on every path.
            if (acquired && result)
                S7EPAMutex.ReleaseMutex();
            S7EPAMutex.Dispose();
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "CheckPGPCPanelRunning: result = {0}", result);
            return result;
        }
        /// <summary>
        /// Read the unit name for a device type.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <returns></returns>
        public static string GetUnitName(DeviceType deviceType)
        {
            // The lookup table is rebuilt on every call. Types without an entry, such as UNKNOWN
            // and CP7515, give "UNKNOWN". Both MSTCP and SNTIE map to "Ethernet", which GetCPList
            // checks to number Ethernet units with its own counter. CP5611_OR_5621 gives "CP5611"
            // and CP5613 gives "CP5613_5614".
            string unitName = "UNKNOWN";

            Dictionary<DeviceType, string> adapterList = new Dictionary<DeviceType, string>
            {
                {DeviceType.MSTCP, "Ethernet"},
                {DeviceType.SNTIE, "Ethernet"},
                {DeviceType.CP1612, "CP1612"},
                {DeviceType.CP1616, "CP1616"},
                {DeviceType.CP1613, "CP1613"},
                {DeviceType.CP1613A2, "CP1613A2"},
                {DeviceType.CP1623, "CP1623"},
                {DeviceType.CP1628, "CP1628"},
                {DeviceType.CP5611_OR_5621, "CP5611"},
                {DeviceType.CP5612, "CP5612"},
                {DeviceType.CP5622, "CP5622"},
                {DeviceType.CP5711, "CP5711"},
                {DeviceType.CP5613, "CP5613_5614"},
                {DeviceType.CP5613A2, "CP5613A2"},
                {DeviceType.CP5614A2, "CP5614A2"},
                {DeviceType.CP5613A3, "CP5613A3"},
                {DeviceType.CP5614A3, "CP5614A3"},
                {DeviceType.CP5623, "CP5623"},
                {DeviceType.CP5624, "CP5624"},
                {DeviceType.PcInternal, "Softbus"},
                {DeviceType.CP1512, "CP1512"},
                {DeviceType.CP1515, "CP1515"},
                {DeviceType.CP5511, "CP5511"},
                {DeviceType.CP5512, "CP5512"},
                {DeviceType.PCAdapter, "PCAdapter"},
                {DeviceType.TSAdapterIE, "TSAdapterIE"},
                {DeviceType.TSAdapter, "TSAdapter"},
                {DeviceType.USB, "USB"},
                {DeviceType.PCAdapterUsbA2, "PC Adapter USB A2"}
            };
            if (adapterList.ContainsKey(deviceType))
            {
                unitName = adapterList[deviceType];
            }
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetUnitName: deviceType = {0}, unit name = {1}", deviceType, unitName);
            return unitName;
        }

        /// <summary>
        /// Reads a display name for a device ID from DefDevices\DeviceID\&lt;deviceId&gt; in the
        /// registry. The Alias value wins, CP_TYPE is read only when Alias is absent, and an empty
        /// string comes back when neither exists. The value is turned into text with ToString, so a
        /// non-string registry value is returned in its ToString form.
        /// </summary>
        public static string ReadDevice(string deviceId)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "ReadDevice: deviceId = {0}", deviceId);
            string device = "";

            // 1st priority: Alias
            LoggerImpl.LOG3(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "ReadDevice: read from Alias");
            object aliasValue = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\SIEMENS\\SINEC\\DefDevices\\DeviceID\\" + deviceId, "Alias", null);
            if (null == aliasValue)
            {
                // 2nd priority: CP_TYPE
                LoggerImpl.LOG3(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "ReadDevice: read from Alias not successfully, now read from CP_TYPE");
                aliasValue = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\SIEMENS\\SINEC\\DefDevices\\DeviceID\\" + deviceId, "CP_TYPE", null);
            }
            if (aliasValue != null)
                device = aliasValue.ToString();
            LoggerImpl.LOG3Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "ReadDevice: device = {0}", device);
            return device;
        }

        /// <summary>
        /// Builds a fresh CP list from the logical devices EpaApiManager reports, keeping only the
        /// device types IsCPSupported accepts for the given mode. Logical devices with the same
        /// "Unit" value share one CP. The first device of a unit creates a CPPB or CPIE named after
        /// the unit type and its number; later devices are appended to that CP's LogDevices with a
        /// per-type index. The result is a new list ordered by unit string, and the cache fields
        /// are set by the callers, not here.
        /// </summary>
        private static List<CP> GetCPList(Mode mode = Mode.GENERAL)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: mode = {0}", mode);
            List<CP> cpList = new List<CP>();
            List<string> logDevList = new List<string>();
            List<string> adapterList = new List<string>();
            LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: read logDevice list from EpaApi...");
            // If fetching the logical device names throws, the exception is logged and the list
            // stays empty, so the method returns an empty CP list instead of failing.
            try
            {
                logDevList = EpaApiManager.GetLogDevices();
            }
            catch (Exception e)
            {
                LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.criticalErrorDebug, "*catched excp from EpaApiManager.GetLogDevices: {0}", e);
            }
            LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: read logDevice list from EpaApi...Done");
            // Running counter for units whose unit name is "Ethernet". Each new such unit takes
            // the current value and increments it, so the first becomes "Ethernet<1>" and the
            // second "Ethernet<2>", in the order they are met.
            int nIndexEthernet = 1;

            List<string> LogDevLstSorted = new List<string>();
            List<string> copyDevLstSorted = new List<string>();
            LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: sort logDevice list from EpaApi (copy devices at the end)...");
            // Splits the names into two lists and keeps their relative order: names that
            // IsLogDeviceDeletable accepts go after all the others. The first logical device met
            // for a unit decides that CP's name, number and kind. This ordering therefore lets a
            // non-deletable device make that choice whenever the unit has one.
            foreach (string logDevice in logDevList)
            {
                if (IsLogDeviceDeletable(logDevice))
                    copyDevLstSorted.Add(logDevice);
                else
                    LogDevLstSorted.Add(logDevice);
            }
            LogDevLstSorted.AddRange(copyDevLstSorted);
            LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: sort logDevice list from EpaApi...Done");

            LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: handle each LogDevice in sorted LogDevList...");
            foreach (string logDevice in LogDevLstSorted)
            {
                LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: handle LogDevice: {0}", logDevice);
                int error = 0;
                // The device ID comes from the logical device's "DeviceId" value. For MSTCP and
                // SNTIE entries it can be rewritten further down when a new unit is created.
                string deviceId = EpaApiManager.GetLogDeviceValue(logDevice, "DeviceId", out error);
                DeviceType deviceType = GetDeviceType(deviceId);
                // Unsupported devices are skipped before their unit is recorded, so a unit whose
                // devices are all rejected never yields a CP.
                if (!IsCPSupported(deviceId, mode))
                {
                     LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  LogDevice: {0} is not supported, skip it", logDevice);
                    continue;
                }
                // The "Unit" value is the grouping key: every logical device with the same string
                // is attached to the same CP, and the final ordering sorts by this string.
                string adapter = EpaApiManager.GetLogDeviceValue(logDevice, "Unit", out error);
                LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  LogDevice: adapter = {0}", adapter);

                LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  check related CP of adapter {0} is already created...", adapter);
                // adapterList holds each unit that already has a CP, so this branch only attaches
                // the device; the else branch creates the CP and records the unit.
                if (adapterList.Contains(adapter))
                {
                    LoggerImpl.LOG(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  Adapter list contains adapter, check each CP in CP list...");
                    foreach (CP cp in cpList)
                    {
                        if (cp.Adapter == adapter)
                        {
                            LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  CP ({0} has adapter, calculate index now, depending on matching LogDevType)", cp);
                            // determine LogDevice index
                            int nIndex = 1;
                            // The new device's index is one more than the count of devices of the
                            // same LogDeviceType already on this CP. Example: a CP holding one
                            // TcpIp and one Iso device receives another TcpIp device; one match is
                            // counted, so nIndex becomes 2. The device that created the CP was
                            // given index 1.
                            LogDeviceType logDevType = GetLogDeviceType(deviceType, logDevice);
                            foreach (LogDevice currLogDevice in cp.LogDevices)
                            {
                                if (currLogDevice.Type == logDevType)
                                {
                                    nIndex++;
                                    LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  CP ({0} has adapter, increment index to {0})", nIndex);
                                }
                            }
                            // The wrapper kind follows the current device's type. The casts below
                            // require that this unit's CP was created as the matching CPPB or CPIE
                            // by its first device, that is, that all devices of one unit fall on
                            // the same side of IsProfibus.
                            if (IsProfibus(deviceType))
                            {
                                LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  its a PROFIBUS deviceType ({0}), create a new PB LogDevice ({1})", deviceType, logDevice);
                                LogDevicePB newPBLogDevice = new LogDevicePB(logDevice, cp, nIndex);
                                cp.LogDevices.Add(newPBLogDevice);
                                // Only a non-copy device of type Profibus becomes the CP's
                                // ProfibusLogDevice; if several qualify, the last one processed
                                // overwrites the earlier ones.
                                if (newPBLogDevice.Type == LogDeviceType.Profibus)
                                {
                                    if (!newPBLogDevice.IsCopyLogDevice)
                                    {
                                        LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  its a PROFIBUS logDevice and no copy device");
                                        ((CPPB)cp).ProfibusLogDevice = (LogDevicePB)newPBLogDevice;
                                    }
                                }
                            }
                            else
                            {
                                LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  its a Ethernet deviceType ({0}), create a new IE LogDevice ({1})", deviceType, logDevice);
                                LogDeviceIE newIELogDevice = new LogDeviceIE(logDevice, cp, nIndex);
                                cp.LogDevices.Add(newIELogDevice);
                                // TcpIp and Rfc1006 devices both fill TcpLogDevice, and Iso
                                // devices fill IsoLogDevice. A later match replaces an earlier
                                // one, and other types such as TcpIpAuto are kept only in
                                // LogDevices.
                                if (newIELogDevice.Type == LogDeviceType.TcpIp
                                    || newIELogDevice.Type == LogDeviceType.Rfc1006)
                                {
                                    LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  its a TCP or RFC device type ({0})", deviceType);
                                    ((CPIE)cp).TcpLogDevice = (LogDeviceIE)newIELogDevice;
                                }
                                if (newIELogDevice.Type == LogDeviceType.Iso)
                                {
                                    LoggerImpl.LOG(LoggerImpl.I.FctVerbose, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  its a ISO device type ({0})", deviceType);
                                    ((CPIE)cp).IsoLogDevice = (LogDeviceIE)newIELogDevice;
                                }
                            }
                            // Only one CP exists per unit, because a unit enters adapterList only
                            // once, so the search stops at the first match.
                            break;
                        }
                    }
                    LoggerImpl.LOG(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  Adapter list contains adapter, check each CP in CP list...Done");
                } else {    // neue CP-Karte anlegen
                    LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  check related CP of adapter {0} is already created...Done", adapter);    // content list does not contain adapter
                    // The unit is recorded before the CP is built, so later devices of this unit
                    // take the attach branch above.
                    adapterList.Add(adapter);
                    // currUnitName starts as the table name for the device type and is passed to
                    // the CP constructor. For MSTCP and SNTIE it is replaced by text taken from
                    // the logical device name.
                    string currUnitName = GetUnitName(deviceType);
 
                    // For MSTCP and SNTIE entries the card is recognized from the logical device
                    // name, and the device ID is rewritten so that the CP gets a card-specific
                    // type.
                    if (deviceId == "MSTCP" || deviceId == "SNTIE")                    
                    {
                       if (logDevice.Contains("->"))
                        {
                            // Takes the text that starts three characters after the start of "->",
                            // that is, after the arrow and one further character, and then removes
                            // the fixed prefix word named in the Replace call. Example: "TCPIP.1
                            // -> CP1612 Card" gives "CP1612 Card".
                            currUnitName = logDevice.Substring(logDevice.IndexOf("->")+3);
                            currUnitName = currUnitName.Replace("Siemens ", "");
                        }
                        else if (logDevice.Contains(".ISO."))
                        {
                            // Without an arrow, the part before ".ISO." is used, so "LAN
                            // Card.ISO.1" gives "LAN Card". This match is case-sensitive, unlike
                            // the TCPIP match below.
                            currUnitName = logDevice.Substring(0, logDevice.IndexOf(".ISO."));
                        }
                        else if (logDevice.ToUpperInvariant().Contains(".TCPIP."))
                        {
                            // ".TCPIP." is searched case-insensitively, and the index found in the
                            // upper-cased copy is applied to the original name. This works because
                            // ToUpperInvariant maps each character to one character and keeps the
                            // length. Example: in "LAN Card.TcpIp.1" the marker is found at index
                            // 8, giving "LAN Card".
                            currUnitName = logDevice.Substring(0, logDevice.ToUpperInvariant().IndexOf(".TCPIP."));
                        }
                        
                        // The card is chosen by substring, checked in this order: CP1612, CP1512,
                        // CP1515, CP1616. A name holding none of them falls back to SNTIE, so an
                        // MSTCP entry without a known card name is treated as SNTIE from here on.
                        // Example: "CP1616 Card" gives "*SIE903A", which GetDeviceType maps to
                        // CP1616.
                        if (currUnitName.Contains("CP1612"))
                            deviceId = "*SIE9035";
                        else if (currUnitName.Contains("CP1512"))
                            deviceId = "*SIE9050";
                        else if (currUnitName.Contains("CP1515"))
                            deviceId = "*SIE9060";
                        else if (currUnitName.Contains("CP1616"))
                            deviceId = "*SIE903A";
                        else
                            deviceId = "SNTIE";

                        // The type is recomputed from the rewritten ID so that GetUnitName and
                        // IsProfibus below see the card type instead of MSTCP or SNTIE.
                        deviceType = GetDeviceType(deviceId);
                        LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  new deviceId (from MSTCP or SNTIE) = {0}", deviceId);
                    }

                    // unitName is the table name of the possibly rewritten type; the unit number
                    // is then appended in angle brackets, e.g. "CP5622<2>" for board 2.
                    string unitName = GetUnitName(deviceType);

                    if (IsProfibus(deviceType))
                    {
                        // profibus
                        int nIndex = GetBoardNumberFromLogDeviceName(logDevice);

                        // PROFIBUS units are numbered by the board number taken from the logical
                        // device name, not by a running counter.
                        unitName += "<" + nIndex + ">";
                        CPPB cppb = new CPPB(unitName, nIndex, deviceId, currUnitName, adapter);
                        cpList.Add(cppb);
                        // The new CP is the last entry of cpList, so cpList[cpList.Count - 1] is
                        // the cppb just added. Its first logical device always gets index 1.
                        LogDevicePB newLogDevice = new LogDevicePB(logDevice, cpList[cpList.Count - 1], 1);
                        cpList[cpList.Count - 1].LogDevices.Add(newLogDevice);
                        LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  create new CPPB and new LogDev): unitName = {0}", unitName);
                        if (newLogDevice.Type == LogDeviceType.Profibus)
                        {
                            if (!newLogDevice.IsCopyLogDevice)
                            {
                                LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  append new LogDev to new CPPB");
                                cppb.ProfibusLogDevice = (LogDevicePB) newLogDevice;
                            }
                        }
                    }
                    else
                    {
                        // The board number is read for every non-PROFIBUS unit and passed to CPIE,
                        // even when the displayed name uses the Ethernet counter instead.
                        int boardNr=GetBoardNumberFromLogDeviceName(logDevice);
                        // ethernet
                        if (unitName == "Ethernet")
                        {
                            // Only "Ethernet" units, which are MSTCP or SNTIE entries that ended
                            // up as SNTIE after the rewrite, use the running counter.
                            // Card-specific units such as "CP1612<1>" use their board number.
                            unitName += "<" + nIndexEthernet + ">";
                            nIndexEthernet++;
                        }
                        else
                            unitName += "<" + boardNr + ">";
                        
                        CPIE cpie = new CPIE(unitName, boardNr, deviceId, currUnitName, adapter);
                        cpList.Add(cpie);
                        LogDeviceIE newLogDevice = new LogDeviceIE(logDevice, cpList[cpList.Count - 1], 1);
                        cpList[cpList.Count - 1].LogDevices.Add(newLogDevice);
                        LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  create new CPIE and new LogDev): unitName = {0}", unitName);
                        // Same rule as in the attach branch: TcpIp and Rfc1006 fill TcpLogDevice,
                        // and Iso fills IsoLogDevice.
                        if (newLogDevice.Type == LogDeviceType.TcpIp
                            || newLogDevice.Type == LogDeviceType.Rfc1006)
                        {
                            LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  append new LogDev (Tcp) to new CPPB");
                            cpie.TcpLogDevice = (LogDeviceIE) newLogDevice;
                        }
                        if (newLogDevice.Type == LogDeviceType.Iso)
                        {
                            LoggerImpl.LOG(LoggerImpl.I.FctParameter, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList:  append new LogDev (Iso) to new CPPB");
                            cpie.IsoLogDevice = (LogDeviceIE) newLogDevice;
                        }
                    }
                }
            }
            LoggerImpl.LOG(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList: handle each LogDevice si sorted list...Done");

            // The result lists CPs in sorted unit order rather than creation order. adapterList is
            // sorted with the default string comparer, and for each unit the one CP carrying it is
            // copied. Example: units met as "B" then "A" come back with the CP of "A" first.
            List<CP> cpListSorted = new List<CP>();
            adapterList.Sort();
            for (int i = 0; i < adapterList.Count; i++)
            {
                foreach (CP cp in cpList)
                {
                    if (cp.Adapter == adapterList[i])
                    {
                        cpListSorted.Add (cp);
                        break;
                    }
                }
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.PgApiTrace, LoggerImpl.C.context, LoggerImpl.L.debug, "GetCPList (adapter list has been sorted)");
            return cpListSorted;
        }

        /// <summary>
        /// Walks the PATH entries in order and returns the file version of the first s732.dll
        /// found, leaving error at 0. When no entry holds the file, error becomes -1 and null is
        /// returned. An exception while combining or checking one entry, such as one caused by
        /// illegal path characters, is logged and that entry is skipped.
        /// </summary>
        public static string GetS7DllVersion(out int error)
        {
            error = 0;
            string pathEnvironment = Environment.GetEnvironmentVariable("PATH");
            string[] allPaths = pathEnvironment.Split(';');

            foreach (var path in allPaths)
            {
                try
                {
                    // combine the 2 strings into one
                    var SimaticOAMDataPath = Path.Combine(path, "s732.dll");
                    if (File.Exists(SimaticOAMDataPath))
                    {
                        FileVersionInfo info = FileVersionInfo.GetVersionInfo(SimaticOAMDataPath);
                        LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetS7DllVersion: version info = {0}", info.FileVersion);
                        // FileVersion is the version string stored in the file's version resource
                        // and is null when the file carries none.
                        return info.FileVersion;
                    }
                }
                catch
                {
                    LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.criticalErrorDebug, "**GetS7DllVersion: catched uncritical path-combine problem");
                }
            }
            error = -1;
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.criticalErrorDebug, "*GetS7DllVersion: version info could not be read");
            return null;
        }

        /// <summary>
        /// A logical device counts as deletable when its NDI value "enable_delete" reads "YES" or
        /// "TRUE", compared case-insensitively. A non-zero error from the lookup, or any other
        /// answer, gives false. GetCPList uses this to move such devices to the end of its
        /// processing order.
        /// </summary>
        public static bool IsLogDeviceDeletable(string logdeviceName)
        {
            bool bRet = false;
            int error = 0;
            string sAnswer = EpaApiManager.GetLogDeviceNdiValue(logdeviceName, "enable_delete", out error);
            if (error == 0)
            {
                if (sAnswer.ToUpperInvariant() == "YES" || sAnswer.ToUpperInvariant() == "TRUE")
                {
                    bRet = true;
                }
            }
            
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "IsLogDeviceDeletable: logdeviceName = {0}, result = {1}", logdeviceName, bRet);
            return bRet;
        }

        private static void CollectLogDevicesAndCPs(List<string> logDeviceList, List<CP> cpList, List<string> adapterList, List<string> skippedLogDevicesList, ref int ethernetDeviceIndex, Mode mode)
        {
            skippedLogDevicesList.Clear();
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "CollectLogDevicesAndCPs");
        }
        /// <summary>
        /// Works out a board number from a logical device name, defaulting to 1. A "&lt;Board "
        /// marker wins: only the one character right after it is parsed, so "CP5622 &lt;Board
        /// 2&gt;" gives 2, and a non-digit there gives 0 because TryParse writes 0 on failure.
        /// Otherwise a name ending in ".1" keeps 1. Any other name uses its last dot-separated part
        /// when that part is a number: "CP5611.MPI.3" gives 3, and "CP5611.MPI" gives 1.
        /// </summary>
        public static int GetBoardNumberFromLogDeviceName(string logDevice)
        {
            int result = 1;
            if (logDevice.Contains("<Board "))
            {
                Int32.TryParse(logDevice.Split(new string[] { "<Board " }, StringSplitOptions.None)[1].Substring(0, 1), out result);
            }
            else if (!logDevice.EndsWith(".1"))
            {
                var tmpSplits = logDevice.Split(new char[] { '.' });
                if (Int32.TryParse(tmpSplits[tmpSplits.Count() - 1], out result))
                {
                    result = Int32.Parse(logDevice.Split(new char[] { '.' })[tmpSplits.Count() - 1]);
                }
                else
                {
                    result = 1;
                }
            }
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetBoardNumberFromLogDeviceName (logDevice = {0}, board = {1}", logDevice, result);
            return result;
        }  
      
        /// <summary>
        /// True only for the eleven listed types, which include both PROFIBUS and non-PROFIBUS
        /// cards; everything else, including UNKNOWN, gives false. The list is rebuilt on each
        /// call.
        /// </summary>
        public static bool IsRestartable(DeviceType deviceType)
        {
            List<DeviceType> acceptedDeviceTypesGeneral = new List<DeviceType>() 
            { 
				DeviceType.CP1613,
				DeviceType.CP1613A2,
				DeviceType.CP1623,
				DeviceType.CP1628,
				DeviceType.CP5613,
				DeviceType.CP5613A2,
				DeviceType.CP5614A2,
				DeviceType.CP5623, 
				DeviceType.CP5624, 
				DeviceType.CP5613A3, 
				DeviceType.CP5614A3
            };
            bool bRet = acceptedDeviceTypesGeneral.Contains(deviceType);
            
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "IsRestartable DeviceType = {0}, bRet = {1}", deviceType, bRet);
            return bRet;
        }

        /// <summary>
        /// Classifies a logical device by its NDI value "DefLogDevice", falling back to the logical
        /// device name itself when that lookup reports a non-zero status. The patterns depend on
        /// IsProfibus(deviceType) and, for other types, on whether PROCESSOR_ARCHITECTURE equals
        /// "AMD64". GetCPList uses the result to count same-type devices per CP.
        /// </summary>
        public static LogDeviceType GetLogDeviceType(DeviceType deviceType, string logDeviceName)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetLogDeviceType (deviceTye = {0}, logDeviceName = {1})", deviceType, logDeviceName);
            LogDeviceType logDevType = LogDeviceType.Unknown;
            int status = 0;
            string defLogDev = EpaApiManager.GetLogDeviceNdiValue(logDeviceName, "DefLogDevice", out status);
            if (status != 0)
            {
                defLogDev = logDeviceName;
            }
            // PROFIBUS names are upper-cased and their parentheses turned into dots, then tested
            // in order. ".FWL_FAST_LOAD" must come before ".FWL", because it also contains ".FWL".
            // Example: "CP5611(MPI)" becomes "CP5611.MPI." and yields Mpi.
            if (IsProfibus(deviceType))
            {
                if (defLogDev.ToUpperInvariant().Replace("(",".").Replace(")",".").Contains(".PROFIBUS"))
                {
                    logDevType = LogDeviceType.Profibus;
                } 
                else if (defLogDev.ToUpperInvariant().Replace("(",".").Replace(")",".").Contains(".FWL_FAST_LOAD"))
                {
                    logDevType = LogDeviceType.FwlFastLoad;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(",".").Replace(")",".").Contains(".FWL"))
                {
                    logDevType = LogDeviceType.Fwl;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(",".").Replace(")",".").Contains(".AUTO"))
                {
                    logDevType = LogDeviceType.Auto;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(",".").Replace(")",".").Contains(".MPI"))
                {
                    logDevType = LogDeviceType.Mpi;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(",".").Replace(")",".").Contains(".PPI"))
                {
                    logDevType = LogDeviceType.Ppi;
                }
                else
                {
                    logDevType = LogDeviceType.Unknown;
                }
            }
			else if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") != "AMD64"){
                //there is a collection in NDI that distinguishes different logdevices for ethernet (TCPIP.AUTO, TCPIP, ISO, RFC1006)
                //for german version it is "TCP/IP", "ISO Ind. Ethernet", and english version it is "TCP/IP(auto)", TCP/IP", "ISO" so we analyse the contents
                if (defLogDev.ToUpperInvariant().Contains("TCP/IP(AUTO)")
                    )
                {
                    // This branch runs when PROCESSOR_ARCHITECTURE is anything but "AMD64",
                    // including unset, and matches the name as display text without rewriting
                    // parentheses. More specific phrases are tested first: "TCP/IP(AUTO)" before
                    // "TCP/IP", and "TS ADAPTER IE" before "TS ADAPTER".
                    logDevType = LogDeviceType.TcpIpAuto;
                }
                else if (defLogDev.ToUpperInvariant().Contains("TCP/IP"))
                {
                    logDevType = LogDeviceType.TcpIp;
                }
                else if (defLogDev.ToUpperInvariant().Contains("ISO IND. ETHERNET"))
                {
                    logDevType = LogDeviceType.Iso;
                }
                else if (defLogDev.ToUpperInvariant().Contains("CP-ISO"))
                {
                    logDevType = LogDeviceType.Iso;
                }
                else if (defLogDev.ToUpperInvariant().Contains("RFC1006"))
                {
                    // "ISO IND. ETHERNET" and "CP-ISO" are tested before "RFC1006", and the bare
                    // "ISO" test only after it. A name containing RFC1006 and ISO, but neither of
                    // those two phrases, therefore becomes Rfc1006.
                    logDevType = LogDeviceType.Rfc1006;
                }
                else if (defLogDev.ToUpperInvariant().Contains("ISO"))
                {
                    // This case returns at once, so the exit trace at the end of the method is not
                    // written for it.
                    return LogDeviceType.Iso;
                }
                else if (defLogDev.ToUpperInvariant().Contains("TS ADAPTER IE"))
                {
                    logDevType = LogDeviceType.TSadapterIE;
                }
                else if (defLogDev.ToUpperInvariant().Contains("TS ADAPTER"))
                {
                    logDevType = LogDeviceType.TSadapter;
                }
                else
                {
                    logDevType = LogDeviceType.Unknown;
                }
            }
			else //64 bit version:
			{
                //there is a collection in NDI that distinguishes different logdevices for ethernet (TCPIP.AUTO, TCPIP, ISO, RFC1006)
                //for german version it is "TCP/IP", "ISO Ind. Ethernet", and english version it is "TCP/IP(auto)", TCP/IP", "ISO" so we analyse the contents
                if (defLogDev.ToUpperInvariant().Replace("(", ".").Replace(")", ".").Contains(".TCPIP.AUTO"))
                {
                    // The AMD64 branch matches dotted tokens after the same upper-casing and
                    // parenthesis rewrite as the PROFIBUS branch, testing ".TCPIP.AUTO" before
                    // ".TCPIP" and ".ISO" before ".RFC1006". Example: "LAN.TCPIP(AUTO)" becomes
                    // "LAN.TCPIP.AUTO." and yields TcpIpAuto.
                    logDevType = LogDeviceType.TcpIpAuto;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(", ".").Replace(")", ".").Contains(".TCPIP"))
                {
                    logDevType = LogDeviceType.TcpIp;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(", ".").Replace(")", ".").Contains(".ISO"))
                {
                    logDevType = LogDeviceType.Iso;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(", ".").Replace(")", ".").Contains(".RFC1006"))
                {
                    logDevType = LogDeviceType.Rfc1006;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(", ".").Replace(")", ".").Contains("TS ADAPTER IE"))
                {
                    // The TS adapter phrases contain spaces and no parentheses, so the rewrite
                    // leaves them matchable. "TS ADAPTER IE" is again tested before "TS ADAPTER".
                    logDevType = LogDeviceType.TSadapterIE;
                }
                else if (defLogDev.ToUpperInvariant().Replace("(", ".").Replace(")", ".").Contains("TS ADAPTER"))
                {
                    logDevType = LogDeviceType.TSadapter;
                }
                else
                {
                    logDevType = LogDeviceType.Unknown;
                }
			}

            LoggerImpl.LOG3Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetLogDeviceType (logDevType = {0})", logDevType);
            return logDevType;
        }
        /// <summary>
        /// Reports whether any black-listed hardware ID starts with HwId, ignoring case. Example:
        /// with a cached entry "PCI\VEN_AAAA&amp;DEV_0001&amp;SUBSYS_0002", the query
        /// "pci\ven_aaaa&amp;dev_0001" returns true, while a query longer than every stored ID
        /// returns false. On the first call the description list from GetBlackListDevices is
        /// resolved to hardware IDs through WMI and cached for the rest of the process.
        /// </summary>
        public static bool isInBlackListedHWIds(string HwId)
        {
            bool isIn = false;

			if(m_BlackListedHWids == null)
			{
                List<string> descriptions = GetBlackListDevices();
			    m_BlackListedHWids = GetDeviceHardwareIDfromDescriptions(descriptions);
			}
            
            foreach (string item in m_BlackListedHWids)
            {
                if (item.ToLowerInvariant().StartsWith(HwId.ToLowerInvariant()))
                {
                    isIn = true;
                    break;
                }
            }
            
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "isInBlackListedHWIds (HwId = {0}, result = {1}", HwId, isIn);
            return isIn;
        }
        /// <summary>
        /// Same prefix test as isInBlackListedHWIds, against the white-listed IDs built once from
        /// GetWhiteListDevices.
        /// </summary>
        public static bool isInWhiteListedHWIds(string HwId)
        {
            bool isIn = false;

            if (m_WhiteListedHWids == null)
            {
                List<string> descriptions = GetWhiteListDevices();
                m_WhiteListedHWids = GetDeviceHardwareIDfromDescriptions(descriptions);
			}

            foreach (string item in m_WhiteListedHWids)
            {
                if (item.ToLowerInvariant().StartsWith(HwId.ToLowerInvariant()))
                {
                    isIn = true;
                    break;
                }
            }

            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "isInWhiteListedHWIds (HwId = {0}, result = {1}", HwId, isIn);
            return isIn;
        }

        /// <summary>
        /// Scans every Win32_PnPEntity. For each one whose Description is contained in descriptions
        /// (exact, case-sensitive equality), it adds the first entry of its HardwareID array. Every
        /// matching device adds an entry, so two identical cards give two entries, and devices
        /// without a Description are skipped.
        /// </summary>
        public static List<string> GetDeviceHardwareIDfromDescriptions(List<string> descriptions)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity");

            List<string> hwids = new List<string>();

            foreach (ManagementObject service in searcher.Get())
            {
                string service_description = service.Properties["Description"].Value as string;
                if (service_description != null && descriptions.IndexOf(service_description.ToString()) != -1)
                {
                    hwids.Add((service.Properties["HardwareID"].Value as string[])[0]);
                }
            }
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetDeviceHardwareIDfromDescriptions");
            return hwids;
        }

        /// <summary>
        /// Returns the Caption of the first Win32_PnPEntity whose first hardware ID starts with
        /// hardwareID, ignoring case, or an empty string when none does. Entities without a
        /// HardwareID array are compared as having an empty first ID. Caption is read with as
        /// string, so a non-string value gives null.
        /// </summary>
        public static string GetDeviceDescriptionsFromHardwareID(string hardwareID)
        {
            string ret = string.Empty;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity");

            foreach (ManagementObject service in searcher.Get())
            {
                string[] wmiHWIDs = service.Properties["HardwareID"].Value as string[];
                string firstHardwareId = "";
                if (wmiHWIDs != null)
                    firstHardwareId = wmiHWIDs[0];
                if (firstHardwareId != null && firstHardwareId.ToString().ToLowerInvariant().StartsWith(hardwareID.ToLowerInvariant()))
                {
                    ret = service.Properties["Caption"].Value as string;
                    break;
                }
            }
            LoggerImpl.LOG3Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.debug, "GetDeviceDescriptionsFromHardwareID, string = {0}", ret);
            return ret;
        }

        //returns the Description Property of the device from Win32_PnPEntity WMI Class, searches by unitID
        public static string GetDeviceDescriptionFromUnit(string unitID, string hardwareID)
        {
            // Links a unit ID to a device caption in three steps. It finds the network adapter
            // class subkey whose NetCfgInstanceId equals unitID and reads that subkey's
            // DeviceInstanceID. It then finds the Win32_PnPEntity whose PNPDeviceID equals that ID
            // and returns its Caption. An empty string comes back when no subkey or entity
            // matches.
            Logger.Log("GetDeviceDescriptionFromUnit: args unit: {0}, hwid: {1}", unitID, hardwareID);

            const string adapterRootKeyLocation = @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}\";//network adapters, its the list of all network adapters on the system
            Logger.Log("GetDeviceDescriptionFromUnit: trying to open reg Location {0}", adapterRootKeyLocation);
            // The class key is opened read-only and closed on both exit paths below; each adapter
            // subkey is closed in the finally block.
            RegistryKey adapters = Registry.LocalMachine.OpenSubKey(adapterRootKeyLocation, false);
            Logger.Log("GetDeviceDescriptionFromUnit: key opened.");

			string []subkeys = adapters.GetSubKeyNames();

             Logger.Log("GetDeviceDescriptionFromUnit: Will search Wmi");

            //searcher for Win32_PnPEntity: which contains the Device Description from the device mgr
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_PnPEntity");

             Logger.Log("GetDeviceDescriptionFromUnit: wmi object created");

           // When a subkey cannot be opened or read, the exception is logged and that subkey is
           // skipped, so one inaccessible adapter does not stop the search.
           foreach(string subkeyname in subkeys)
           {
                RegistryKey subkey = null;
                try
                {
                    Logger.Log("GetDeviceDescriptionFromUnit: trying to access Reg subkey: {0}", subkeyname);
                    subkey = adapters.OpenSubKey(subkeyname, false);
                    Logger.Log("GetDeviceDescriptionFromUnit: succeed acess");
                    //NetCfgInstanceId is the unit id used in SECardInfo for custom parameters: it could be locatd directly from registry: @"SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}\0000\Ndi\NetCfgInstanceId"
                    string netCfgInstanceId = subkey.GetValue("NetCfgInstanceId") as string;
                    // Exact, case-sensitive comparison. A subkey without a NetCfgInstanceId string
                    // gives null and matches only if unitID is null as well.
                    if (unitID == netCfgInstanceId)
                    {
                        Logger.Log("GetDeviceDescriptionFromUnit: unit is matched with netcfg");
                        string deviceInstanceId = subkey.GetValue("DeviceInstanceID") as string; //also; we know it could be read from e.g. HKLM\SYSTEM\CurrentControlSet\Control\Class\{4D36E972-E325-11CE-BFC1-08002BE10318}\0000\DeviceInstanceID
                        Logger.Log("GetDeviceDescriptionFromUnit: device inst id from system registry :{0}", deviceInstanceId);
                        
                        //enumerate the wmi query results for PNPDeviceID == DeviceInstanceID
                        foreach (ManagementObject service in searcher.Get())
                        {
                            // The WMI query runs again for each subkey that matches, and entities
                            // with no PNPDeviceID value are skipped.
                            if (service.Properties["PNPDeviceID"] != null && service.Properties["PNPDeviceID"].Value != null)
                            {
                                Logger.Log("GetDeviceDescriptionFromUnit: pnpdevice ID: {0}", service.Properties["PNPDeviceID"].Value as string);
                                if (deviceInstanceId == service.Properties["PNPDeviceID"].Value as string)
                                {
                                    Logger.Log("GetDeviceDescriptionFromUnit-> wmi matched -> return : {0}",service.Properties["Caption"].Value as string);
                                    // The class key is closed before the early return; the adapter
                                    // subkey is still closed by the finally block.
                                    adapters.Close();
                                    return service.Properties["Caption"].Value as string;//here we get the Description: an example: "Siemens IWLAN PCIe Adapter CP1612"
                                }
                                else
                                { 
                                    Logger.Log("GetDeviceDescriptionFromUnit-> wmi not matched in this iteration");
                                }
                            }
                        }
                    }
                }
                catch
                {
                    Logger.Log("GetDeviceDescriptionFromUnit-> Not accessable: Skipping subkey: {0})", subkeyname);
                }
                finally
                {
                    if (subkey != null)
                        subkey.Close();
                }
           }
           Logger.Log("GetDeviceDescriptionFromUnit: not matched. return emtpy string");
           adapters.Close();
           return String.Empty;
        }

		/// <summary>
		/// Returns the names of devices listed as not supported for MSTCP. On AMD64 the names come
		/// from EpaApiManager's "NotSupported" collection for the MSTCP board; a non-zero return is
		/// only logged, and the list returned is whatever the out parameter holds. On other
		/// architectures the value names of the registry key DefDevices\DeviceID\MSTCP\NotSupported
		/// are taken and their data is ignored. isInBlackListedHWIds treats these names as device
		/// descriptions.
		/// </summary>
		public static List<string> GetBlackListDevices()
		{
            LoggerImpl.LOG2Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetBlackListDevices");
			List<string> lstNotSupported = new List<string>();
			if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
			{
                var retValDevList = EpaApiManager.PGSP_BoardGetValueCollection("NotSupported", "MSTCP", out lstNotSupported);
                if (retValDevList == 0)
                {
                    LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetBlackListDevices (64 Bit) ok, found: {0}", lstNotSupported.Count);
                }
                else
                {
                    LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "**GetBlackListDevices failed");
                }
			}
			else
			{
			    RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Siemens\SINEC\DefDevices\DeviceID\MSTCP\NotSupported");
			    string[] notSupported = reg.GetValueNames();
			    lstNotSupported = new List<string>(notSupported);
			    LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetBlackListDevices (32 Bit) ok, found: {0}", lstNotSupported.Count);
			}
			return lstNotSupported;
		}

		/// <summary>
		/// On AMD64 the "BaseSupported" collection of the MSTCP board is used. On other
		/// architectures the same NotSupported registry key as in GetBlackListDevices is read, but
		/// only value names whose data reads exactly "BaseServices" are kept. isInWhiteListedHWIds
		/// treats the result as device descriptions.
		/// </summary>
		public static List<string> GetWhiteListDevices()
		{
            LoggerImpl.LOG2Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetWhiteListDevices");
			List<string> lstSupported = new List<string>();
			if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
			{
                var retValDevList = EpaApiManager.PGSP_BoardGetValueCollection("BaseSupported", "MSTCP", out lstSupported);
                if (retValDevList == 0)
				{
                    LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetWhiteListDevices (64 Bit) ok, found: {0}", lstSupported.Count);
				}
                else
                {
                    LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "**GetWhiteListDevices failed");
                }
			}
			else
			{
				RegistryKey reg=Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Siemens\SINEC\DefDevices\DeviceID\MSTCP\NotSupported");
				string[] notSupported = reg.GetValueNames();
				foreach (string key in notSupported)
				{
					if (reg.GetValue(key).ToString() == "BaseServices")
					{
						lstSupported.Add(key);
					}
				}
                LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetWhiteListDevices (32 Bit) ok, found: {0}", lstSupported.Count);
			}
			return lstSupported;
		}

		/// <summary>
		/// Finds the Win32_NetworkAdapter whose GUID, as text, equals guid exactly and returns its
		/// PNPDeviceID. Adapters without a PNPDeviceID are passed over, and null is returned when
		/// nothing matches. The comparison is case-sensitive, so guid must be given in the same
		/// form WMI reports.
		/// </summary>
		public static string GetPnpDeviceId(string guid)
		{
            LoggerImpl.LOG2Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetPnpDeviceId: guid={0}", guid);

			ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapter");

	        foreach (ManagementObject nic in searcher.Get())
	        {
		        object objGuid = nic.Properties["GUID"].Value;
		        if (objGuid != null && objGuid.ToString() == guid && nic.Properties["PNPDeviceID"].Value != null)
		        { 
                    string pnpDeviceID=nic.Properties["PNPDeviceID"].Value.ToString();
                    LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetPnpDeviceId found: {0}", pnpDeviceID);
                    return pnpDeviceID;
		        }
	        }
            LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetPnpDeviceId nothing found");
			return null;
		}

		/// <summary>
		/// Resolves a network adapter GUID to all its hardware IDs in two WMI steps: GUID to
		/// PNPDeviceID through Win32_NetworkAdapter, then PNPDeviceID to the HardwareID array of
		/// the matching Win32_PnPEntity. The IDs are returned in the array's order. Null comes back
		/// when no adapter has the GUID, when no entity has the PNPDeviceID, or when the matching
		/// entity has no HardwareID.
		/// </summary>
		public static List<string> GetDeviceHardwareIDs(string guid)
		{
            LoggerImpl.LOG2Fb(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetDeviceHardwareIDs: guid={0}", guid);
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_NetworkAdapter");
			string pnpDeviceId = null;
			foreach (ManagementObject nic in searcher.Get())
			{
				object objGuid=nic.Properties["GUID"].Value;
				if (objGuid!= null && objGuid.ToString()==guid && nic.Properties["PNPDeviceID"].Value != null)
				{
					pnpDeviceId=nic.Properties["PNPDeviceID"].Value.ToString();
					break;
				}
			}
			if (pnpDeviceId == null)
			{
                LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.criticalError, "*GetDeviceHardwareIDs not found: guid={0}", guid);
				return null;
			}
			ManagementObjectSearcher entitySearcher = new ManagementObjectSearcher("select * from Win32_PnPEntity");
			foreach (ManagementObject pnpEntity in entitySearcher.Get())
			{
				if (pnpEntity.Properties["PNPDeviceID"].Value.ToString() == pnpDeviceId)
				{
						object hwId = pnpEntity["HardwareID"];
						if (hwId != null)
						{
							List<string> result = new List<string>();
							foreach (string id in (hwId as Array))
							{
                                LoggerImpl.LOG2(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "found: {0}", id);
								result.Add(id);
							}
                            LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "GetDeviceHardwareIDs");
							return result;
						}
						// The first entity with the right PNPDeviceID ends the search even when it
						// has no hardware IDs, which leads to the null result below.
						break;
					}
				}
                LoggerImpl.LOG2Fe(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.criticalError, "*GetDeviceHardwareIDs: Device with guid " + guid + " and pnpDeviceId " + pnpDeviceId + " did not yield a PNP device");
				return null;
		}

        /// <summary>
        /// Get the Simatic_OAM path from the registry
        /// </summary>
        /// <returns>Path of the Simatic_OAM directory</returns>
        static public string GetSimaticOAMPath()
        {
            // On AMD64 the path is the string value read from the 64-bit shared tools registry
            // key. On other architectures it comes from the environment variable instead, which
            // gives null when that variable is not set. The value is returned as read, with no
            // check that the directory exists.
            string path;
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Siemens\\Shared Tools\\S7DOS64");
                path = (string)key.GetValue("Simatic_Oam");
            }
            else
            {
                path = Environment.GetEnvironmentVariable("Simatic_OAM");
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "path of Simatic_OAM {0}", path);
            return path;
        }

        /// <summary>
        /// Get the Simatic_OAM_Data path from the registry
        /// </summary>
        /// <returns>The path of the Simatic_OAM_DATA directory</returns>
        static public string GetSimaticOAMDataPath()
        {
            // Uses the same choice of source as GetSimaticOAMPath, reading the data-directory
            // registry value or environment variable instead.
            string path;
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Siemens\\Shared Tools\\S7DOS64");
                path = (string)key.GetValue("Simatic_Oam_Data");
            }
            else
            {
                path = Environment.GetEnvironmentVariable("Simatic_OAM_DATA");
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I.FctEnterExit, LoggerImpl.C.context, LoggerImpl.L.important, "path of Simatic_OAM_DATA {0}", path);
            return path;
        }
    }
}
