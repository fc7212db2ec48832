using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Common.Trace;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Wraps one communication card entry: raw identity fields from the constructor, a DeviceType
    /// derived from the device id, and lazily read values (Unit, HWID, DeviceName) that are cached
    /// after their first read.
    /// </summary>
    public class CP
    { 
        /// <summary>
        /// Maximum length for a CP display name - for better user experience
        /// </summary>
        private const int c_MaxDisplayName = 150;

        /// <summary>
        /// Returns whether the CP can be restarted
        /// </summary>
        public bool IsRestartable
        {
            get
            {
                bool bRes = CPUtilities.IsRestartable(this.DeviceType);
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: IsRestartable: result = {0}", bRes);
                return bRes;
            }
        }

        /// <summary>
        /// Returns whether the CP is an adaptercp or not
        /// </summary>
        public bool IsAdapterCp
        {
            get
            {
                // Only these five types count as adapters; other types return false here.
                bool bRes = false;
                // Adapter Cp
                if (this.DeviceType.Equals(DeviceType.PCAdapter) ||
                    this.DeviceType.Equals(DeviceType.TSAdapter) ||
                    this.DeviceType.Equals(DeviceType.TSAdapterIE) ||
                    this.DeviceType.Equals(DeviceType.USB) ||
                    this.DeviceType.Equals(DeviceType.PCAdapterUsbA2)
                   )
                    bRes = true;
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: IsAdapterCp: result = {0}", bRes);
                return bRes;
            }
        }

        protected string m_Name;
        protected int m_Board;
        protected string m_DeviceId;
        protected string m_Device;
        protected string m_Adapter;

        protected List<LogDevice> m_LogDevices;

        /// <summary>
        /// Unit is read for EthernetCPs only and stored after this
        /// </summary>
        private string m_Unit = null;

        /// <summary>
        /// Gets the unit of the cp. For EthernetCPs the unit of the PST subdevice is returned,
        /// for SoftNet, Profibus and adapter CPs the adapter.
        /// </summary>
        public string Unit
        {
            get
            {
                // Cached in m_Unit; if the read returns null, the next access tries again.
                if(m_Unit == null)
                {
                    // We need to read the unit only for EthernetCps
                    // SoftNet has a static name (CP5613 A2, CP5623...)
                    // while in the case of ethernet has dynamic name (CP 343-1 TCP/IP...)
                    if (!this.IsSoftNet && !this.IsProfibusCP &&  !this.IsAdapterCp)
                    {
                        int nError;

                        // Read from subdevices
                        m_Unit = EpaApiManager.GetLogDeviceValue(this.ActiveLogDevice.Name + "\\Subdevices\\PST", "Unit", out nError);
                        LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: Unit: CP unit taken form subdevices : {0}", m_Unit);

                        // A non-zero error is only logged; whatever value came back is kept and
                        // returned.
                        if (nError != 0)
                        {
                            LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.ERROR, "*CP: Unit: Error getting unit {0}, error = {1}", this.Name, nError);
                        }
                    }
                    else // SoftNet, Profibus and adapter CPs take the adapter
                    {
                        m_Unit = this.Adapter;
                        LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: Unit(1): CP unit taken form Adapter : {0}", m_Unit);
                    }
                }

                return m_Unit;
            }
        } 

        private string hwId = null;

        /// <summary>
        /// Returns the <HardwareID> parameter from the device tuple
        /// It should be empty for USB devices
        /// </summary>
        public string HWID
        {
            get
            {
                // Read once and cached; the error code is not checked, so the value returned by
                // the first read is kept as is.
                if (hwId == null)
                {
                    int epaError = 0;
                    hwId = EpaApiManager.GetLogDeviceValue(this.ActiveLogDevice.Name, "HardwareID", out epaError);
                }
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: {0}, HWID: {1}", Convert.ToString(this.ActiveLogDevice.Name), Convert.ToString(hwId));

                return hwId;
            }
        }
       
        /// <summary>
        /// Checks if the current cp is backlisted (tested and has problems in WK). If so, we show a tooltip in the UI
        /// </summary>
        /// <returns>true is the cp is blacklisted </returns>
        public bool isCPBlackListed()
        {
            // Uses HWID, so the first call reads the hardware id through the active logical
            // device.
            bool result = CPUtilities.isInBlackListedHWIds(this.HWID);
            LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: isCPBlackListed: {0}", result);
            return result;
        }

        /// <summary>
        /// Checks if the current cp is whitelisted (tested and works in WK). If so, the "Low latency" checkbox won't appear in settings
        /// </summary>
        /// <returns>true is the cp is whitelisted </returns>
        public bool isCPWhiteListed()
        {
            // Uses HWID, so the first call reads the hardware id through the active logical
            // device.
            bool result = CPUtilities.isInWhiteListedHWIds(this.HWID);
            LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: isCPWhiteListed: {0}", result);
            return result;
        }

        /// <returns> Returns whether the CP is a profibus CP or not - CP detection</returns>
        public bool IsProfibusCP
        {
            get
            {
                bool bRes = CPUtilities.IsProfibus(this.DeviceType);
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: IsProfibusCP: {0}", bRes);
                return bRes;

            }
        }
        /// <summary>
        /// Gets the active logical device.
        /// </summary>
        public virtual LogDevice ActiveLogDevice
        {
            get
            {
                // The first entry is treated as active; this throws if the list is empty, and the
                // public constructor starts with an empty list, so LogDevices must be filled
                // before Unit, HWID or DeviceName on CPIE are read.
                return m_LogDevices[0];
            }
        }

        public List<LogDevice> LogDevices
        {
            get
            {
                return m_LogDevices;
            }
            set
            {
                m_LogDevices = value;
            }
        }

        /// <summary>
        /// Gets the name of the cp.
        /// </summary>
        public string Name
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: Name (get): {0}", Convert.ToString(m_Name));
                return m_Name;
              
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Gets the CP-Board.
        /// </summary>
        public int Board
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: Board (get): {0}", m_Board);
                return m_Board;
            }
        }

        /// <summary>
        /// Gets the CP-DeviceType.
        /// </summary>
        public DeviceType DeviceType { get; internal set; }

        /// <summary>
        /// Gets the CP-Device-Id.
        /// </summary>
        public string DeviceId
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: DeviceId (get): {0}", Convert.ToString(m_DeviceId));
                return m_DeviceId;
            }
        }

        /// <summary>
        /// Gets the CP-Device.
        /// </summary>
        public string Device
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: Device (get): {0}", Convert.ToString(m_Device));
                return m_Device;
            }
        }

        /// <summary>
        /// Gets the CP-Adapter.
        /// </summary>
        public string Adapter
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: Adapter (get): {0}", Convert.ToString(m_Adapter));
                return m_Adapter;
            }
        }

        /// <summary>
        /// Displayname of the Cp (same as DeviceName, may contain the board number)
        /// </summary>
        public string DisplayName
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: DisplayName (get): {0}", Convert.ToString(DeviceName));
                return this.DeviceName;
            }
        }

        private string m_deviceName = null;

        public string DeviceName
        {
            get
            {
                LoggerImpl.LOG3Fb(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: DeviceName (get)");

                // Built once and cached, which also ensures the board suffix below is appended
                // only a single time.
                if (m_deviceName == null)
                {
                    string boardName = string.Empty;
                    m_deviceName = GetDisplayName();

                    // The full name is fetched again only for CPIE cards when the process does not
                    // report AMD64, and only when GetDisplayName had shortened it.
                    if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") != "AMD64" && this is CPIE)
                    {
                        LoggerImpl.LOG3(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: DeviceName (get): Its not 64 Bit and not CPIE");
                        
                        // "..." comes from the length cut in GetDisplayName, so these checks
                        // detect a shortened name.
                        if (m_deviceName.EndsWith("...") || m_deviceName.Contains("...<Board"))
                        {
                            LoggerImpl.LOG3(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: DeviceName (get): name ends with ... or <Board");
                            string devName = "";
                            // If this throws, m_deviceName is cleared again, so later reads build
                            // the name anew.
                            try
                            {
                                devName = (this as CPIE).GetCompleteName();
                            }
                            catch (Exception ex)
                            {
                                LoggerImpl.LOG3(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.ERROR, "CP: DeviceName (get): exp = {0}", ex);
                                m_deviceName = null;
                                throw;
                            }

                            if (devName != string.Empty)
                            {
                                // Only the part before the first '#' is kept, for example "CP
                                // 343-1#x" becomes "CP 343-1".
                                if (devName.Contains("#"))
                                    devName = devName.Substring(0, devName.IndexOf('#'));

                                // When the raw device string carries a "<Board" part, the text
                                // from the last '<' of the raw device string is kept and re-appended
                                // to the full name.
                                if (this.m_Device.Contains("...<Board"))
                                {
                                    string[] splitStr = this.m_Device.Split('<');
                                    boardName = "<" + splitStr[splitStr.Length - 1];
                                }
                                
                                // An empty complete name leaves the shortened name in place.
                                m_deviceName = devName;
                            }
                        }
                    }

                    // The board number is shown only from the second board on and only if no
                    // "<Board" suffix was kept, for example Board 2 gives "CP 1613(2)" and Board 1
                    // gives "CP 1613".
                    if (this.Board > 1 && boardName == string.Empty)
                        boardName = "(" + this.Board + ")";
                    
                    m_deviceName += boardName;
                }

                LoggerImpl.LOG3Fe(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: DeviceName (get): devName = {0}", m_deviceName);

                return m_deviceName;
            }
        }

        /// <summary>
        /// Leaves all fields null and m_LogDevices unset, so members that read them cannot be used
        /// until they are assigned.
        /// </summary>
        internal CP()
        {

        }

        public CP(string name, int board, string deviceId, string device, string adapter)
        {
            this.m_Name = name;
            this.m_Board = board;
            this.m_DeviceId = deviceId;
            this.m_Device = device;
            this.m_Adapter = adapter;
            this.m_LogDevices = new List<LogDevice>();
            // DeviceType is derived once from the device id here; every Is... property and the
            // marketing name in GetDisplayName depend on it.
            this.DeviceType = CPUtilities.GetDeviceType(this.m_DeviceId);
        }

        /// <summary>
        /// Gets the specified parameter of the <see cref="Unit"/> in OPC Interface format.
        /// </summary>
        /// <param name="parameter">The parameter to get.</param>
        /// <returns>Specified parameter of the <see cref="Unit"/> in OPC Interface format.</returns>
        protected string GetOpcInterfaceParameter(string parameter)
        {
            // Unit and DeviceID values are prefixed with their lengths, for example Name "CP1",
            // parameter "X", Adapter "ABC" and DeviceId "D1" give
            // "CFG:[Units.CP1.X]{Unit[3]={ABC}DeviceID[2]={D1}}".
            string returnParameter = string.Concat("CFG:[Units.",
                                       this.Name,
                                       ".",
                                       parameter,
                                       "]{Unit[",
                                       this.Adapter.Length,
                                       "]={",
                                       this.Adapter,
                                       "}DeviceID[",
                                       this.DeviceId.Length,
                                       "]={",
                                       this.DeviceId,
                                       "}}");
            LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: GetOpcInterfaceParameter (get): parameter = {0}, returned string = {1}", Convert.ToString(parameter), returnParameter);
            return returnParameter;
        }

        /// <summary>
        /// Gets a string corresponding to the descriptive name (official marketing name) of the CP.
        /// Overly long names are shortened.
        /// </summary>
        private string GetDisplayName()
        {
            string deviceName = "";

            // Take the marketing name belonging to the DeviceType
            switch (DeviceType)
            {
                case DeviceType.CP1613:
                    deviceName = "CP 1613";
                    break;
                case DeviceType.CP1613A2:
                    deviceName = "CP 1613 A2";
                    break;
                case DeviceType.CP1623:
                    deviceName = "CP 1623";
                    break;
                case DeviceType.CP1628:
                    deviceName = "CP 1628";
                    break;
                case DeviceType.CP1612:
                    deviceName = "CP 1612";
                    break;
                case DeviceType.CP1616:
                    deviceName = "CP 1616";
                    break;
                case DeviceType.CP1512:
                    deviceName = "CP 1512";
                    break;
                case DeviceType.CP1515:
                    deviceName = "CP 1515";
                    break;
                case DeviceType.CP7515:
                    deviceName = "CP 7515";
                    break;
                case DeviceType.SNTIE:
                    // An empty name makes the fallback below use the raw Device string.
                    deviceName = "";
                    break;
                case DeviceType.CP5613:
                    deviceName = "CP 5613";
                    break;
                case DeviceType.CP5613A2:
                    deviceName = "CP 5613 A2";
                    break;
                case DeviceType.CP5614A2:
                    deviceName = "CP 5614 A2";
                    break;
                case DeviceType.CP5613A3:
                    deviceName = "CP 5613 A3";
                    break;
                case DeviceType.CP5614A3:
                    deviceName = "CP 5614 A3";
                    break;
                case DeviceType.CP5623:
                    deviceName = "CP 5623";
                    break;
                case DeviceType.CP5624:
                    deviceName = "CP 5624";
                    break;
                // Both card types share one DeviceType value and are shown as "CP 5611".
                case DeviceType.CP5611_OR_5621:
                    deviceName = "CP 5611";
                    break;
                case DeviceType.CP5612:
                    deviceName = "CP 5612";
                    break;
                case DeviceType.CP5622:
                    deviceName = "CP 5622";
                    break;
                case DeviceType.CP5511:
                    deviceName = "CP 5511";
                    break;
                case DeviceType.CP5512:
                    deviceName = "CP 5512";
                    break;
                case DeviceType.CP5711:
                    deviceName = "CP 5711";
                    break;
                case DeviceType.PCAdapter:
                    deviceName = "PC Adapter";
                    break;
                case DeviceType.TSAdapter:
                    deviceName = "TS Adapter";
                    break;
                case DeviceType.TSAdapterIE:
                    deviceName = "TS Adapter IE";
                    break;
                case DeviceType.USB:
                    deviceName = "USB";
                    break;
                case DeviceType.PcInternal:
                    deviceName = "PC Internal";
                    break;
                default:
                    deviceName = "";
                    break;
            }

            // If no market name was found take CPType's name
            if (string.IsNullOrEmpty(deviceName))
            {
                deviceName = Device;
            }

            // Cut overly long names
            if (deviceName.Length > (c_MaxDisplayName - 3))
            {
                deviceName = deviceName.Substring(0, (c_MaxDisplayName - 6)) + "...";
            }

            LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: GetDisplayName (get): {0}", deviceName);
            return deviceName;
        }

        /// <summary>
        /// Returns whether the CP is a SoftNet CP or not.
        /// </summary>
        /// <returns><c>false</c> if the <see cref="DeviceType"/> is one of the listed non-SoftNet CPs, otherwise <c>true</c>.</returns>
        public bool IsSoftNet
        {
            get
            {
                bool bRes = true;
                // The list is rebuilt on every access; any DeviceType not in it counts as SoftNet,
                // so a new hardware card type must be added here or it is reported as SoftNet.
                List<DeviceType> NoSoftNetCP = new List<DeviceType>() 
                {
                    DeviceType.CP1613A2, 
                    DeviceType.CP1623, 
                    DeviceType.CP1628, 
                    DeviceType.CP1613,
                    DeviceType.CP5613, 
                    DeviceType.CP5613A2, 
                    DeviceType.CP5614A2, 
                    DeviceType.CP5613A3, 
                    DeviceType.CP5614A3, 
                    DeviceType.CP5623, 
                    DeviceType.CP5624, 
                    DeviceType.PCAdapter, 
                    DeviceType.USB
                };

                if (NoSoftNetCP.Contains(this.DeviceType))  // not Softnets
                    bRes = false;
                LoggerImpl.LOG3Fx(LoggerImpl.I.LD, LoggerImpl.C.TRACE, LoggerImpl.L.LEVEL_4, "CP: IsSoftNet (get): {0}", bRes);
                return bRes;
            }
        }
    }
}
