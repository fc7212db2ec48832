using System;
using CommunicationSettings.CPUtils.S7Interfaces;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Class that represents the logical device. This class does all the interaction with selcp and gets the information that is 
    /// required through the OPC interface. Each logical device has a CP object associated with it. This is because all operations
    /// on logical devices are specific to CP. The logs that we need for logical device and their major services are implemented in 
    /// this class. Each logical device can be delete using this and new devices are added by using the copy operation.
    /// </summary>
    public class LogDevice
    {
        #region Private Members

        /// <summary>
        /// Name of this logical device
        /// </summary>
        protected string m_name;

        /// <summary>
        /// CP object to which this device belongs to 
        /// </summary>
        protected CP m_cp;

        /// <summary>
        /// Index of this device in the collection
        /// </summary>
        protected int m_Index;

        /// <summary>
        /// Stores if the device is Mpi, Hsl, S7-On-TCP etc
        /// </summary>
        protected LogDeviceType m_Type;

        /// <summary>
        /// Property to check if this device is copyable
        /// </summary>
        protected bool m_isCopyEnabled;

        /// <summary>
        /// Property to check if this device is deletable
        /// </summary>
        protected bool m_isCopyLogDevice;

        #endregion

        #region Public Properties

        public LogDeviceType Type
        {
            get
            {
                return this.m_Type;
            }
        }

        /// <summary>
        /// Property that gives the name of the logical device
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_name;
            }
        }

        private string CPName
        {
            get
            {
                return this.m_cp.Name;
            }
        }

        /// <summary>
        /// Property that gives whether the logic device is copyable or not from the list
        /// </summary>
        public bool IsCopyable
        {
            get
            {
                return this.m_isCopyEnabled;
            }
        }

        public bool IsCopyLogDevice
        {
            get
            {
                return this.m_isCopyLogDevice;
            }
        }

        public CP CP
        {
            get
            {
                return this.m_cp;
            }
        }

        /// <summary>
        /// Name of the logical device as it is shown
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                return this.Name;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public LogDevice()
        {

        }

        /// <summary>
        /// Overridden constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cp"></param>
        public LogDevice(string name, CP cp, int index)
        {
            this.m_name = name;
            this.m_Index = index;
            this.m_cp = cp;
            // The type depends on both the CP's device type and the name, so m_cp must be assigned
            // before this line.
            m_Type = CPUtilities.GetLogDeviceType(this.m_cp.DeviceType, name);
            
            // Order matters: IsCopyEnabled reads Type and CP, so m_Type and m_cp must already be
            // set. m_isCopyLogDevice holds the deletable flag, not a copy flag.
            this.m_isCopyLogDevice = this.IsDeletable();
            this.m_isCopyEnabled = this.IsCopyEnabled();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks if the passed logical device is deletable or not
        /// </summary>
        /// <param name="m_name"></param>
        /// <returns></returns>
        private bool IsDeletable()
        {
            return CPUtilities.IsLogDeviceDeletable(this.m_name);
        }

        /// <summary>
        /// Checks if copying is enabled for the passed logical device or not
        /// </summary>
        /// <param name="m_name"></param>
        /// <returns></returns>
        private bool IsCopyEnabled()
        {
            // Copying is off unless something below explicitly enables it.
            bool returnValue = false;
            //For the compatibility mode CP, the MPI and the Profibus have to be copyable
            if (this.CP.DeviceType == DeviceType.CP5611_OR_5621 && (this.Type == LogDeviceType.Mpi || this.Type == LogDeviceType.Profibus))
            {
                return true;
            }
            // A non-zero error means the DisableCopy value could not be read, and the device then
            // stays non-copyable.
            int error = 0;
            string value = EpaApiManager.GetLogDeviceNdiValue(this.m_name, "DisableCopy", out error);
            if (error == 0)
            {
                // Only "NO" or "FALSE", in any case, enable copying. Any other text, including an
                // empty string, leaves copying disabled.
                if (value.ToUpperInvariant() == "NO" || value.ToUpperInvariant() == "FALSE" )
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Deletes the logical device from the system
        /// </summary>
        public void DeleteDevice(out int error)
        {
            DirectDataAccess.DeleteLogDevice(this.m_name, out error);
        }

        /// <summary>
        /// Copis the logical device to a new name. Description also carries over during copy
        /// </summary>
        public void CopyDevice(string newDeviceName, string description, out int error)
        {
            // The device is copied first and the flags are then written under the new name. If the
            // copy fails, its error is returned and nothing is written. Each write overwrites error,
            // so the caller only sees the result of the last write (DescText).
            EpaApiManager.LogDeviceCopy(this.m_name, newDeviceName, out error);
            if (error != 0)
            {
                return;
            }
            // Set settings for 32Bit (old) or 64Bit
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                // Logdevice not active
                EpaApiManager.SetLogDeviceValue(newDeviceName, "LOG_DEV_ACTIVE", "false", out error);
                // On 64-bit systems the flag values are "true"/"false". The 32-bit branch writes
                // the same keys as "YES"/"NO".
                EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "LAST_ACTIVE_DEVICE", "false", out error);
                EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "enable_delete", "true", out error);
                EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "is_standard", "true", out error);
            }
            else
            {
                EpaApiManager.SetLogDeviceValue(newDeviceName, "LOG_DEV_ACTIVE", "NO", out error);
                EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "LAST_ACTIVE_DEVICE", "NO", out error);
                EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "enable_delete", "YES", out error);
                EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "is_standard", "YES", out error);
            }

            // The description is written on both architectures, after the platform-specific flags.
            EpaApiManager.SetLogDeviceNdiValue(newDeviceName, "DescText", description, out error);
        }

        /// <summary>
        /// Get the Is Hidden flag for the logic device
        /// </summary>
        /// <returns></returns>
        public bool GetIsHidden(out int error)
        {
            // error is not checked here. A failed read still goes through the string test below.
            string isHidden = EpaApiManager.GetLogDeviceNdiValue(this.m_name, "hidden", out error);
            // Only "no" or "false" mean not hidden. Any other value, including an empty one, is
            // reported as hidden.
            if (isHidden.ToLower() == "no" || isHidden.ToLower() == "false" )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Activates the logical device.
        /// </summary>
        /// <returns></returns>
        public void Activate(out int error)
        {
            // The activate request is sent as a write of 1 to the device's SetActive path.
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EPDIAGEX, "OPC_SetLogDeviceActive", GetOPCInterfaceParameter("SetActive"), 1 , out error);
        }

        /// <summary>
        /// Sets the device description for the logical device
        /// </summary>
        /// <param name="desc"></param>
        public void SetDescription(string desc, out int error)
        {
            EpaApiManager.SetLogDeviceNdiValue(this.m_name, "DescText", desc, out error);
        }

        /// <summary>
        /// Gets the device description for the logical device
        /// </summary>
        /// <returns></returns>
        public string GetDescription(out int error)
        {
            return EpaApiManager.GetLogDeviceNdiValue(this.m_name, "DescText", out error);
        }

        /// <summary>
        /// Get the original name for the logical device
        /// </summary>
        /// <returns></returns>
        public string GetOriginalDeviceName(int board, out int error)
        {
            // Architecture comes from the PROCESSOR_ARCHITECTURE environment variable of the
            // running process, not from the operating system.
            bool is64bit = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64" ? true : false;
            string returnValue = EpaApiManager.GetLogDeviceNdiValue(this.m_name, "DefLogDevice", out error);
            // A missing DefLogDevice value is fatal here, unlike the other getters, which only
            // report error.
            if (error != 0)
            {
                throw new InvalidOperationException("Cannot get the deflogdevice value from the registry");
            }
            int index = 0;
            if (is64bit)
            {
                // On 64-bit the name is cut at the first '.', e.g. "ABC.TCPIP" with board 2 gives
                // "ABC.PROFIBUS.2". If there is no '.', IndexOf returns -1 and Substring throws.
                index = returnValue.IndexOf(".");
                returnValue = returnValue.Substring(0, index);
                returnValue = returnValue+".PROFIBUS." + board.ToString();  
            }
            else
            {
                // On 32-bit the name is cut at the first '('. "ABC(ISO)" gives "ABC(PROFIBUS)" for
                // board 1 and "ABC(PROFIBUS)<Board 2>" for board 2. If there is no '(', Substring
                // throws.
                index = returnValue.IndexOf("(");
                returnValue = returnValue.Substring(0, index);
                if (board == 1)
                {
                    returnValue = returnValue + "(PROFIBUS)";
                }
                else
                {
                    returnValue = returnValue + "(PROFIBUS)<Board " + board + ">";
                }

            }

            return returnValue;
        }

        //Get if this device is active
        public string IsActiveDevice(out int error)
        {
            // The raw registry text is returned: "true"/"false" or "YES"/"NO" depending on
            // architecture.
            return EpaApiManager.GetLogDeviceNdiValue(this.m_name, "LAST_ACTIVE_DEVICE", out error);
        }

        /// <summary>
        /// Get The original description of the logical device
        /// </summary>
        /// <returns></returns>
        public string GetDefaultDescription(out int error)
        {
            if (this.IsCopyLogDevice)
            {
                return EpaApiManager.GetLogDeviceNdiValue(this.m_name, "DescDefault", out error);
            }
            else
            {
                // Non-deletable devices have no default description, so they report error 1 and an
                // empty string.
                error = 1;
                return String.Empty;
            }
        }

        /// <summary>
        /// Method gets whether the device is deactivated or not
        /// </summary>
        /// <returns></returns>
        public bool GetIsDeactivated(out int error)
        {
            bool parseResult;
            string val = EpaApiManager.GetLogDeviceNdiValue(this.m_name, "IsDeact", out error);
            // On 64-bit the value text is ignored. The device counts as deactivated only when the
            // read returns error 8508, and that error is passed back unchanged.
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                return error == 8508;
            }
            else
            {
                // On 32-bit a failed read means "not deactivated", and the error is cleared so
                // callers do not treat it as a failure.
                if (error != 0)
                {
                    error = 0;
                    return false;
                }
                // "True"/"False" are parsed first. Anything else is deactivated only if it equals
                // "yes" in any case.
                if (bool.TryParse(val, out parseResult))
                {
                    return parseResult;
                }
                return val.ToLower() == "yes";
            }
        }

        /// <summary>
        /// Gets the parameter to be passed to the OPC interface
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        protected string GetOPCInterfaceParameter(string parameter)
        {
            // The doubled braces are literal braces. For CP "CP1", type Mpi, index 0, parameter
            // "SetActive" and name "ABC", the result is
            // "CFG:[Units.CP1.LogDevices.MPI<0>.SetActive]{LogDevice[3]={ABC}}". The bracketed 3
            // is the name length.
            return String.Format("CFG:[Units.{0}.LogDevices.{1}<{2}>.{3}]{{LogDevice[{4}]={{{5}}}}}", this.CPName, this.m_Type.ToString().ToUpperInvariant(), this.m_Index, parameter,this.m_name.Length, this.m_name);
        }

        /// <summary>
        /// This method sets the active of the device
        /// </summary>
        /// <param name="active"></param>
        /// <param name="error"></param>
        public void SetDeviceLastActiveDevice(bool active, out int error)
        {
            // Same value convention as CopyDevice: "true"/"false" on AMD64, "YES"/"NO" otherwise.
            string val = active ? "true" : "false"; // for 64 bit
            if (Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") != "AMD64") // if sys env normal = 32 bit
            {
                val = active ? "YES" : "NO"; // for 32 bit
            }
            EpaApiManager.SetLogDeviceNdiValue(this.m_name, "LAST_ACTIVE_DEVICE", val, out error);

        }

        #endregion
    }
}
