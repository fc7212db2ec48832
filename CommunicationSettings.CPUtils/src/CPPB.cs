using System;
using System.Collections.Generic;
using Siemens.Common.Trace;
using CommunicationSettings.CPUtils.S7Interfaces;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Class for representing Profibus or MPI CP
    /// </summary>
    public class CPPB : CP
    {
        private LogDevicePB m_ProfibusLogDevice;
        /// <summary>
        /// Fixed profile names are shared by reference through Profiles, so any change made by a
        /// caller changes this instance.
        /// </summary>
        private List<string> m_Profiles = new List<string>() { "DP", "Uni", "Std", "User" };

        public CPPB(string name, int board, string deviceId, string device, string adapter)
            : base(name, board, deviceId, device, adapter)
        {
        }
        /// <summary>
        /// Get a list of available profiles for the CP
        /// </summary>
        public List<string> Profiles
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: Profiles (get)");
                return m_Profiles;
            }
        }
        /// <summary>
        /// Current active LogDevicePB for the CP
        /// </summary>
        public LogDevicePB ProfibusLogDevice
        {
            get
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: ProfibusLogDevice (get)");
                return m_ProfibusLogDevice;
            }
            // The setter is internal, so only code in this assembly assigns the preferred device
            // that ActiveLogDevice checks first.
            internal set { m_ProfibusLogDevice = value; }
        }

        /// <summary>
        /// Get the active log device
        /// </summary>
        public override LogDevice ActiveLogDevice
        {
            get
            {
                LoggerImpl.LOG3Fb(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: ActiveLogDevice (get)");
                // Now check if the CP is an adapter card
                if (this.IsAdapterCp && this.DeviceType != CommunicationSettings.CPUtils.DeviceType.PCAdapterUsbA2)
                {
                    // the active log device of an adapter card is always the first one in the list (!!)                    
                    return m_LogDevices[0];
                }
                else
                {
                    int errorCode;
                    if (ProfibusLogDevice != null)
                    {
                        try
                        {
                            // The device counts as active only when the call returns true and
                            // reports error code 0. Any exception falls through to the search over
                            // the whole list.
                            if (ProfibusLogDevice.GetIsActive(out errorCode) && errorCode == 0)
                            {
                                LoggerImpl.LOG3Fe(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: ActiveLogDevice (get): LogDevice is active");
                                return ProfibusLogDevice;
                            }
                        }
                        catch { }
                    }

                    // otherwise search for the active log device in the list of available log devices
                    int isActive;
                    foreach (LogDevice logDevice in m_LogDevices)
                    {
                        try
                        {
                            // Here an out value of 0 is taken as active, unlike the check above,
                            // where the out value is an error code. A device that is not a
                            // LogDevicePB fails the cast, and the empty catch skips it.
                            if ((logDevice as LogDevicePB).GetIsActive(out isActive) && isActive == 0)
                            {
                                LoggerImpl.LOG3Fe(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: ActiveLogDevice (get): 1) LogDevice is active");
                                return logDevice;
                            }
                        }
                        catch { }
                    }

                    LoggerImpl.LOG3Fe(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._ERROR,
                        "*CPPB: ActiveLogDevice (get): Active device could not be found.(Maybe DVD is fresh installed) " +
                        "Returns Profibus by default. device:{0}", DisplayName);
                    // when no active Log Device, the DVD is probably just fresh installed
                    return ProfibusLogDevice;
                }
            }
        }

        /// <summary>
        /// Get the available baudrates of the CP
        /// Normally the baudrate information is cached in DiagDisp (that is why the State button
        /// may be disabled when the Diagnostics Dialog of this CP was never opened with success)
        /// </summary>
        /// <param name="profile">the Profile</param>
        /// <param name="type">LogDeviceType.Mpi indicates in case of "Softnet-Mpi" to get the 
        /// available baudrates from "MPI" (instead of "Uni"), typically for a "Softnet-Mpi" CP.</param>
        /// <returns>list of available baudrates</returns>
        public List<BaudRateEnum> GetBaudrates(BusProfile profile, LogDeviceType type = LogDeviceType.Unknown)
        {
            List<BaudRateEnum> retValue = new List<BaudRateEnum>();
            int errorCode;
            string strProfile;

            // With type Mpi, the "MPI" profile node is queried and the profile argument is
            // ignored.
            if (type == LogDeviceType.Mpi)
            {
                strProfile = "MPI";
            }
            else
            {
                strProfile = profile.ToString();
            }
            //Get baudrates from Diagdisp.
            LoggerImpl.LOG3Fb(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT,
                "CPPB: GetBaudrates, profile = {0}", Convert.ToString(strProfile));
            LoggerImpl.LOG3(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: GetBaudrates: read baudrates from DiagDisp...");
            // Unit and DeviceID are sent as length-prefixed fields. For example, an adapter "AB"
            // becomes Unit[2]={AB}.
            string cpBaudrates = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP,
                "OPC_GetProfileBaudrateList",
                "CFG:[Units." + Name + ".Profiles." + strProfile + ".Baudrates]{Unit[" + Adapter.Length + "]={" + Adapter + "}DeviceID[" +
                DeviceId.Length + "]={" + DeviceId + "}}", out errorCode, true) as string;
            LoggerImpl.LOG3(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: GetBaudrates: read baudrates from DiagDisp...Done, error = {0}", errorCode);
            // in case of error or no information:
            if (cpBaudrates == null || errorCode != 0)
            {
                // set baudrates to the default values
                LoggerImpl.LOG3(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: GetBaudrates:take default values");
                // These are the fallback values for a failed or empty DiagDisp read, cast straight
                // to BaudRateEnum. Their order is kept in the returned list.
                foreach (int value in new List<int>() { 0, 1, 12, 2, 3, 4, 7, 8, 10, 11 })
                    retValue.Add((BaudRateEnum)value);
            }
            else
            {
                // otherwise just split the string to get the baudrate values
                foreach (string baudrate in cpBaudrates.Split(';'))
                    if (!string.IsNullOrEmpty(baudrate))
                    {
                        int value;
                        // Entries that are not integers, or not defined in BaudRateEnum, are
                        // dropped. For example, "1;x;99;;3" yields the values 1 and 3 when 99 is
                        // undefined.
                        if (int.TryParse(baudrate, out value))
                            if (Enum.IsDefined(typeof(BaudRateEnum), value))
                                retValue.Add((BaudRateEnum)value);
                    }
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT, "CPPB: GetBaudrates");
            return retValue;
        }

        /// <summary>
        /// Checks in the DP configuration if the "Save network data" is checked -> DP.Protocol.Softnet.Trace.TraceToFile
        /// </summary>
        /// <param name="error">the error returned from the ReadFromDll</param>
        public bool GetTraceToFile(out int error)
        {
            // A null result converts to false, so a failed read also returns false. Callers must
            // check the error value to tell the two cases apart.
            bool ret = Convert.ToBoolean(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPDIAGEX, "OPC_TrcWrite2File",
                         "CFG:[DP.Protocol.Softnet.Trace.TraceToFile]", out error, true));
            
            LoggerImpl.LOG3Fx(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT,
                "CPPB: GetTraceToFile via OpcIf.EpDiagEx: {0}, error = {1}", Convert.ToString(ret), error);

            return ret;
        }

        /// <summary>
        /// Sets in the DP configuration the "Save network data" flag -> DP.Protocol.Softnet.Trace.TraceToFile
        /// </summary>
        /// <param name="value">true, if the network data backup is enabled</param>
        /// <param name="error">error</param>
        public void SetTraceToFile(bool value, out int error)
        {
            // The outcome is reported only through the error value; nothing is thrown or retried
            // here.
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EPDIAGEX, "OPC_TrcWrite2File", "CFG:[DP.Protocol.Softnet.Trace.TraceToFile]", value, out error);
            LoggerImpl.LOG3Fx(LoggerImpl.I._VERBOSE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_OUTPUT,
                "CPPB: SetTraceToFile via OpcIf.EpDiagEx: {0}, error = {1}", Convert.ToString(value), error);
        }
    }
}
