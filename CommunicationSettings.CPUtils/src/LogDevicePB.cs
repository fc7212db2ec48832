/*
 * Exposes the settings and diagnostics of one log device, addressed by m_name, as typed getters
 * and setters. Configuration values travel as strings through EpaApiManager. Their spelling
 * depends on whether PROCESSOR_ARCHITECTURE reads AMD64 (numbers or true/false) or not (YES/NO or
 * names), and on the DeviceType of the owning CP. Diagnostics go through OpcInterfaceManager,
 * which picks a DLL and export per DeviceType. Most members report status through an out error
 * code, while unsupported device types or unparsable answers raise exceptions. Two lookups share a
 * result dictionary held by EpaApiEvent.evt, and GetBusParameters can read timing values from a
 * temporary log device that it deletes afterwards.
 */
using System;
using System.Collections.Generic;
using Siemens.Common.Trace;
using CommunicationSettings.CPUtils.S7Interfaces;

namespace CommunicationSettings.CPUtils
{
    /// <summary>
    /// Every EpaApiManager call here passes m_name, so one instance reads and writes exactly one
    /// log device entry. Members that read CurrentCP rely on m_cp being a CPPB, while members that
    /// read CP or m_cp directly do not.
    /// </summary>
    public sealed class LogDevicePB : LogDevice
    {
        /// <summary>
        /// Seven device types treated as one family. Membership gates the EP5613 branch of
        /// DoNetworkDetection and GetFPGAVersion, and the Switch_Output, TimeSynchMode and PowerOn
        /// members. GetActiveStation and SupportsOperationData keep their own type lists, so adding
        /// a type here does not change how those two behave.
        /// </summary>
        private List<DeviceType> CP5613FamilyDeviceTypeList = new List<DeviceType>(new DeviceType[]                                                                    
            {
                DeviceType.CP5613,
                                 DeviceType.CP5613A2,
                DeviceType.CP5614A2,
                                 DeviceType.CP5613A3,
                 DeviceType.CP5614A3,
                DeviceType.CP5623,
                 DeviceType.CP5624                                         
            });

        /// <summary>
        /// True only when GetIsActive answers true and also leaves error at 0. A read that reports
        /// an error is shown as inactive even if its text parsed as true, and the error code itself
        /// is dropped.
        /// </summary>
        public bool isActiveDevice
        {
            get
            {
                int error;
                // The out value is needed only for this check and is not kept anywhere.
                if (GetIsActive(out error) && error == 0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Exactly four types qualify: CP5623, CP5624, CP5613A3 and CP5614A3. GetTemperature and
        /// GetPowerOnTime throw for every other type. This reads m_cp directly, so it works
        /// whatever CP subclass the instance holds.
        /// </summary>
        public bool SupportsOperationData
        {
            get
            {
                //support for CP5613A3/CP5614A3/CP5623/CP5624 added
                if ((m_cp.DeviceType == DeviceType.CP5623) ||
                    (m_cp.DeviceType == DeviceType.CP5624) ||
                     (m_cp.DeviceType == DeviceType.CP5613A3) ||
                    (m_cp.DeviceType == DeviceType.CP5614A3))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Passes name, CP and index to LogDevice unchanged; the only state set up here is the
        /// family list initialiser.
        /// </summary>
        public LogDevicePB(String name, CP cp, int index)
            : base(name, cp, index)
        {
        }

        /// <summary>
        /// Shows the plain log device name with no decoration added.
        /// </summary>
        public override String DisplayName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Returns the description of one parameter of this log device, served from a dictionary
        /// when it can be. The dictionary is consulted only when EpaApiEvent.evt exists, reports
        /// bIsok, and CheckEpaApiManagerEventCounter says the Lib counter has not changed.
        /// Otherwise, or when nothing is stored, S7EpaApiWrapper is asked and a nonzero status
        /// becomes UnexpectedEpaApiResponseException. A successful live answer is written back
        /// whenever the dictionary exists, so the next call with the same name and parameter can be
        /// answered from it.
        /// </summary>
        public ParameterDescription GetParameterDescription(String parameter)
        {
            ParameterDescription descr;
            EpaApiPluginEvtHandler evt = EpaApiEvent.evt;
            String descKey = "";

            //Check if the dictionary exists (only use it with EpaApiPlugin, but not with EpaApi Classlibrary)
            bool bDictExist = evt != null && evt.bIsok;
            // Stays false when there is no dictionary, so both flags are logged as false on that
            // path.
            bool bIsCtrChanged = false;

            // Without a dictionary every call goes straight to the live query below.
            if (bDictExist)
            {
                //Check if the Counter of the dictionary for this call has been changed   
                bIsCtrChanged = evt.CheckEpaApiManagerEventCounter(EpaApiEvtType.Lib);

                //Check if the return parameter is in the dictionary    
                if (!bIsCtrChanged)
                {
                    //BuildUniqueKeyFromFctNameAndParams(callerfunction, param0, param1, param2, param3...)
                    descKey = evt.BuildUniqueKeyFromFctNameAndParams("GetParameterDescription", new String[] { m_name, parameter });

                    // The key built above combines the method name, m_name and the parameter, so
                    // entries for different log devices or parameters are kept apart. A null entry
                    // counts as a miss and falls through to the live query.
                    Object obj = evt.ReadObjectFromLogDevDict(descKey);
                    if (obj != null)
                    {
                        // The stored object is returned after an as-cast, with no further query.
                        descr = obj as ParameterDescription;
                        LoggerImpl.LOG3Fx(LoggerImpl.I.All, LoggerImpl.C.Other, LoggerImpl.L.LibFlw7, "S7EpaApiWrapper -> key = {0}, result = {1}", descKey, "PGSP_OK");
                        return descr;
                    }
                }
            }
            // Reached on a miss, after a counter change, or with no dictionary; the logged flags
            // tell the three apart.
            LoggerImpl.LOG3Fx(LoggerImpl.I.All, LoggerImpl.C.Other, LoggerImpl.L.LibFlw7, "S7EpaApi,GetParameterDescription: CtrChanged = {0}, bDictExist = {1}", bIsCtrChanged, bDictExist);
            //if the return parameter does not exist in the dictionary or if the call counter has been changed 
            int ret = S7EpaApiWrapper.Instance.GetParameterDescription(m_name, parameter, out descr);
            // Any nonzero status leaves by exception before the dictionary is touched, so failed
            // queries are never stored.
            if (ret != 0)
            {
                LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetParameterDescription, excp: error = {0}", ret);
                throw new UnexpectedEpaApiResponseException(ret);
            }
            // Storing happens only after a successful query and only when the dictionary exists.
            if (bDictExist)
            {
                evt.StoreObjectInLogDevDict(descKey, descr);
            }

            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetParameterDescription, parameter = {0}", parameter);
            return descr;
        }

        /// <summary>
        /// The as-cast yields null when m_cp is not a CPPB, and members that then read
        /// CurrentCP.DeviceType throw NullReferenceException. Every member using this property
        /// therefore needs a CPPB owner.
        /// </summary>
        private CPPB CurrentCP
        {
            get
            {
                return m_cp as CPPB;
            }
        }

        /// <summary>
        /// For the profibus driver (actually for the NHI, not sure if it has any meaning for the KD01) to be working, the CP must be in one of 
        /// the two following operating modes. Note that the way to represent this by the configuration data is different for 32-bit and 64-bit
        /// systems. The ioctl handles this transparently.  
        /// 
        /// NUMBER_OF_MEMBERS_USED > 0 (in 32-bit case)                                                                   \n
        /// or                                                                                                            \n
        /// NUMBER_OF_MEMBERS_USED == 0 or ATTACH_DP_DRIVERS_FRM_SETUP == TRUE (in 64-bit case)                           \n
        /// and MEMBERS_LIST == 2 where there is at least one member with STATION_TYPE == STATION_TYPE_DP_MASTER (CLASSICAL or T_SLOT) and 
        ///                           no member with STATION_TYPE == STATION_TYPE_PG_MASTER (CLASSICAL or T_SLOT)         \n
        /// If the configuration data cannot be read from the CP, FALSE is returned to indicate that the CP is probably not in any of the required 
        /// operation modes.
        /// </summary>
        public bool GetIsInDPMode(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetIsInDPMode", new object[0]);

            bool retVal = false;
            // CP5611_OR_5621 and CP5512 keep the mode in DP_MODE with inverted meaning, and every
            // other type uses NUMBER_OF_MEMBERS_USED with direct meaning. SetIsInDPMode makes the
            // same choice, so a get and a set always touch the same parameter.
            bool isCP561XOr5512 = (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621) || (CurrentCP.DeviceType == DeviceType.CP5512);
            string param = isCP561XOr5512 ? "DP_MODE" : "NUMBER_OF_MEMBERS_USED";


            // error is passed straight out to the caller, and the parsing below goes ahead
            // whatever its value is.
            String valueStr = EpaApiManager.GetLogDeviceValue(m_name, param, out error);

            // value is string.
            //32bit system: "YES" or "NO" when DP_MODE or NUMBER_OF_MEMBERS_USED has been succesfully read.
            //64bit system: "true" or "false"
            //In any other case the CP is regarded not being in DP MODE
            bool parsedValue;
            // On AMD64 the text must be true or false in any case, because Boolean.Parse throws
            // FormatException for anything else. Example: True is lowered to true and parses as
            // true.
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                parsedValue = Boolean.Parse(valueStr.ToString().ToLowerInvariant());
            }
            else
            {
                // Off AMD64, only yes in any case counts as true and every other text counts as
                // false. Example: NUMBER_OF_MEMBERS_USED = YES gives parsedValue true, and NO
                // gives false.
                parsedValue = (valueStr.ToString().ToLowerInvariant() == "yes");
            }
            
            
            //for onboard cp on KD01 - CP is in DP mode when param 'DP_MODE' is false. that is due to diag shell does not use correct parameter name
            //according to the documentation of enp/diag

            if (isCP561XOr5512)
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetIsInDPMode: CP is CP5611 or CP5621 or CP5512");
                // Example: a CP5512 on AMD64 whose DP_MODE reads False parses to false and so
                // returns true.
                retVal = !parsedValue;
            }
            else
            {
                retVal = parsedValue;
            }

            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetIsInDPMode, retVal = {0}", retVal);
            return retVal;
        }

        /// <summary>
        /// Writes the encoding that GetIsInDPMode reads. Example: value true on a CP5512 off AMD64
        /// writes DP_MODE = NO, and on a CP5613 with AMD64 it writes NUMBER_OF_MEMBERS_USED = true.
        /// </summary>
        public void SetIsInDPMode(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetIsInDPMode, value = {0}", value);

            bool isCP561XOr5512 = (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621) || (CurrentCP.DeviceType == DeviceType.CP5512);
            String param = isCP561XOr5512 ? "DP_MODE" : "NUMBER_OF_MEMBERS_USED";
            // The inversion mirrors GetIsInDPMode, so reading the written text back through it
            // yields value again.
            bool newValue = isCP561XOr5512 ? !value : value;
            string newValueString = "";
            // AMD64 takes true/false and other systems take YES/NO, matching the two parsers in
            // GetIsInDPMode.
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                newValueString = newValue ? "true" : "false";
            }
            else
            {
                newValueString = newValue ? "YES" : "NO";
            }

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetIsInDPMode, call EpaApiManager...");
            EpaApiManager.SetLogDeviceValue(m_name, param, newValueString, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetIsInDPMode, call EpaApiManager...Done");
        }

        /// <summary>
        /// Starts network detection through the diagnostic DLL that matches the device type and
        /// returns its answer as text. The CP5613 family uses EP5613. CP5711 and CP5611_OR_5621
        /// share EP5711 under different export names. CP5612 and CP5622 use EP5612, and
        /// PCAdapterUsbA2 uses EPPCADAPTERA2. Any other type gets error -1 and an empty result, and
        /// no DLL is called.
        /// </summary>
        public string DoNetworkDetection(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "DoNetworkDetection", new object[0]);             
            String actNetworkDetection = null;
            object startNetDetection = null;
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                startNetDetection = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_StartNetworkDetection", GetOPCInterfaceParameter("Diagnosis.StartNetDetection"), out error);
            }
            else if (CP.DeviceType == DeviceType.CP5711)
            {
                startNetDetection = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_StartNetworkDetection", GetOPCInterfaceParameter("Diagnosis.StartNetDetection"), out error);
            }
            else if (CP.DeviceType == DeviceType.CP5611_OR_5621)
            {
                startNetDetection = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5611_StartNetworkDetection", GetOPCInterfaceParameter("Diagnosis.StartNetDetection"), out error);
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                startNetDetection = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_StartNetworkDetection", GetOPCInterfaceParameter("Diagnosis.StartNetDetection"), out error);
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                startNetDetection = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_StartNetworkDetection", GetOPCInterfaceParameter("Diagnosis.StartNetDetection"), out error);
            }
            else
            {
                error = -1;
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*DoNetworkDetection, not supported by CP ({0})", m_name);
                return "";
            }
            // Convert.ToString turns a null DLL answer into an empty string, so this path never
            // returns null. String.Copy makes a separate string instance from it.
            actNetworkDetection = String.Copy(Convert.ToString(startNetDetection));
            startNetDetection = null;
                                     
            
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "DoNetworkDetection, string = {0}", actNetworkDetection);
            
            return actNetworkDetection;
        }

        /// <summary>
        /// Writes SUBNET_TYP as MPI (0 on AMD64) or DP (1 on AMD64). MPI is chosen for the User
        /// profile on any CP, or for the Standard profile on a CP5611_OR_5621 when
        /// includeFollowingBusNodes is true. Every other combination gives DP. Example: Standard on
        /// a CP5613 with includeFollowingBusNodes true writes DP.
        /// </summary>
        public void SetSubnetType(BusProfile profile, bool includeFollowingBusNodes, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSubnetType, includeFollowingBusNodes = {0}", includeFollowingBusNodes);

            String subNetType = "";
            string processorArchitecture = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");

            // The User test sits after the Standard test, so for User the CP type is never read
            // and the CurrentCP cast does not matter.
            if (((profile == BusProfile.Standard) && (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621)
           && (includeFollowingBusNodes != false)) || (profile == BusProfile.User))
            {
                subNetType = (processorArchitecture == "AMD64" ? "0" : "MPI");
            }
            else
            {
                // Covers DP and Universal always, plus Standard on other CPs or with
                // includeFollowingBusNodes false.
                subNetType = (processorArchitecture == "AMD64" ? "1" : "DP");
            }

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSubnetType, call EpaApiManager...");
            EpaApiManager.SetLogDeviceValue(m_name, "SUBNET_TYP", subNetType, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSubnetType,  call EpaApiManager...Done, error = {0}", error);
        }

        /// <summary>
        /// Value range is 1-127. Default value is 1.
        /// </summary>
        public int GetNumberOfMasters(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfMasters", new object[0]);

            String param = "";
            // CP5611_OR_5621 and every AMD64 system use n_master. Only other CPs off AMD64 use
            // NUMBER_OF_MASTERS.
            if (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621)
            {
                param = "n_master";
            }
            else if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                param = "n_master";
            }
            else
            {
                param = "NUMBER_OF_MASTERS";
            }

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfMasters, call EpaApiManager..., name = {0}, param = {1}", m_name, param);
            String valueStr = null;
            valueStr = EpaApiManager.GetLogDeviceValue(m_name, param, out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfMasters, call EpaApiManager...Done, error = {0}", error);
            
            // A failed read under the NUMBER_OF_MASTERS spelling is retried once as n_master, and
            // error then holds the status of that retry. The n_master spelling has no second
            // attempt.
            if (error != 0)
            {
                if (param == "NUMBER_OF_MASTERS")
                {
                    valueStr = EpaApiManager.GetLogDeviceValue(m_name, "n_master", out error);
                }
            }
            
            int valueInt;
            // The text that came back must parse as Int32, or UnexpectedEpaApiResponseException is
            // thrown. Example: the first read fails, the retry returns 3 with error 0, and the
            // result is 3.
            if (!Int32.TryParse(valueStr, out valueInt))
            {
                throw new UnexpectedEpaApiResponseException("GetNumberOfMasters");
            }
          
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfMasters, result = {0}", valueInt);
            return valueInt;
        }
        /// <summary>
        /// Reads LAST_ACTIVE_DEVICE through the Ndi accessor and accepts two spellings. Anything
        /// bool.TryParse understands (true or false in any case) is used first.
        /// </summary>
        public bool GetIsActive(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetIsActive, name = {0}", m_name);

            bool value;
            string valueStr = EpaApiManager.GetLogDeviceNdiValue(m_name, "LAST_ACTIVE_DEVICE", out error);
            if (bool.TryParse(valueStr, out value))
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetIsActive (64 bit), result = {0}", value);
                return value;
            }
            // Fallback spelling: only yes in any case is true. Example: YES fails TryParse, lowers
            // to yes and returns true, while No returns false.
            value = (valueStr.ToLower() == "yes");
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetIsActive (32 bit), result = {0}", value);
            return (value);
        }

        /// <summary>
        /// Mirrors GetNumberOfMasters. It makes the same parameter choice, writes the value as
        /// decimal text, and retries once with n_master if the NUMBER_OF_MASTERS write fails. error
        /// ends with the status of the last write attempted.
        /// </summary>
        public void SetNumberOfMasters(int value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7,"SetNumberOfMasters, numbers = {0}",value);

            String param = "";
            if (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621)
            {
                param = "n_master";
            }
            else if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                param = "n_master";
            }
            else
            {
                param = "NUMBER_OF_MASTERS";
            }

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetNumberOfMasters, call SetLogDeviceValue...");
            EpaApiManager.SetLogDeviceValue(m_name, param, value.ToString(), out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetNumberOfMasters, call SetLogDeviceValue...Done");

            // Only the NUMBER_OF_MASTERS spelling gets a second attempt; a failed n_master write
            // is left as it is in error.
            if (error != 0)
            {
                if (param ==  "NUMBER_OF_MASTERS")
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetNumberOfMasters, call EpaApiManager.SetLogDeviceValue (retry with n_master param)...");
                    EpaApiManager.SetLogDeviceValue(m_name, "n_master", value.ToString(), out error);
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetNumberOfMasters, call EpaApiManager.SetLogDeviceValue (retry with n_master param)...Done"); 
                }
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetNumberOfMasters");
        }

        /// <summary>
        /// The parameter choice follows GetNumberOfMasters: n_slaves on CP5611_OR_5621 or AMD64,
        /// and NUMBER_OF_SLAVES otherwise. Unlike that method, there is no fallback read.
        /// </summary>
        public int GetNumberOfSlaves(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves", new object[0]);

            String param = "";
            if (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621)
            {
                param = "n_slaves";
            }
            else if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                param = "n_slaves";
            }
            else
            {
                param = "NUMBER_OF_SLAVES";
            }

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves, call EpaApiManager.GetLogDeviceValue...");
            String valueStr = EpaApiManager.GetLogDeviceValue(m_name, param, out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves, call EpaApiManager.GetLogDeviceValue...Done");

            int valueInt;
            // Either a nonzero error or unparsable text throws InvalidOperationException carrying
            // the raw value, so a returned number always comes with error 0.
            if (error != 0 || !Int32.TryParse(valueStr, out valueInt))
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetNumberOfSlaves, excp: could not parse, error = {0}", error);
                throw new InvalidOperationException("GetNumberOfSlaves: Could not parse value " + valueStr);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves, result = {0}", valueInt);
            return valueInt;
        }

        /// <summary>
        /// Writes the count as decimal text under the parameter name GetNumberOfSlaves reads. A
        /// failed write is left in error with no second attempt.
        /// </summary>
        public void SetNumberOfSlaves(int value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves, number = {0}", value);

            String param = "";

            if (CurrentCP.DeviceType == DeviceType.CP5611_OR_5621)
            {
                param = "n_slaves";
            }
            else if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                param = "n_slaves";
            }
            else
            {
                param = "NUMBER_OF_SLAVES";
            }

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves, call EpaApiManager.SetLogDeviceValue...");
            EpaApiManager.SetLogDeviceValue(m_name, param, value.ToString(), out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves, call EpaApiManager.SetLogDeviceValue...Done");
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetNumberOfSlaves");
        }

        /// <summary>
        /// Returns highest_adr as raw text without parsing, so callers get whatever form the API
        /// stores. error comes straight from the read.
        /// </summary>
        public String GetHighestStatAddr(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHighestStatAddr, name = {0}", m_name);

            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHighestStatAddr, call EpaApiManager.GetLogDeviceValue...");
            string valueStr = EpaApiManager.GetLogDeviceValue(m_name, "highest_adr", out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHighestStatAddr, call EpaApiManager.GetLogDeviceValue...done, HSA = {0}", valueStr);
            return valueStr;
        }

        /// <summary>
        /// The text is written unchanged, with no parsing or conversion here.
        /// </summary>
        public void SetHighestStatAddr(String value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetHighestStatAddr, call EpaApiManager.SetLogDevice..., name = {0}, value = {1}",  m_name, value);
            EpaApiManager.SetLogDeviceValue(m_name, "highest_adr", value, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetHighestStatAddr, call EpaApiManager.SetLogDevice...Done , error = {0}", error);
        }

        /// <summary>
        /// Returns a boolean value which indicates when address detection procedure and station address doublettes check are enabled or disabled.
        /// Address detection has the parameter "check_own_addr" = True. Otherwise this parameter is False.
        /// </summary>
        /// <returns>"true" or "false"</returns>
        public bool GetCheckAddress(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetCheckAddress, call EpaApiManager.GetLogDevice..., name = {0}", m_name);

            bool retVal = false;
            string ret = EpaApiManager.GetLogDeviceValue(m_name, "check_own_addr", out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetCheckAddress, call EpaApiManager.GetLogDevice...Done");
            // Only no or false in any case, or exactly 0, mean disabled. Every other answer,
            // including text not listed here, counts as enabled. Example: YES gives true and FALSE
            // gives false.
            if (ret.ToLower() == "no" || ret.ToLower() == "false" || ret == "0")
            {
                retVal = false;
            }
            else
            {
                retVal = true;
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetCheckAddress, retVal = {0}", retVal);
            return retVal;
        }

        /// <summary>
        /// Enables or disables the address detection procedure and the station address doublettes check (should be set to True).
        /// Address detection sets the parameter "check_own_addr" True. Otherwise this parameter is False.
        /// </summary>
        /// <returns>true.</returns>
        public bool SetCheckAddress(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetCheckAddress, value = {0}", value);

            string valueString = string.Empty;
            // AMD64 takes true/false and other systems take YES/NO; both spellings are read back
            // correctly by GetCheckAddress.
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                valueString = value ? "true" : "false";
            }
            else
            {
                valueString = value ? "YES" : "NO";
            }
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetCheckAddress, call EpaApiManager.SetLogDeviceValue..., value = {0}", valueString);
            EpaApiManager.SetLogDeviceValue(m_name, "check_own_addr", valueString, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetCheckAddress, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
            // The return value is always true, so callers must check error to learn whether the
            // write worked.
            return true;
        }

        /// <summary>
        /// Returns the values GetMostSpecializedList reports for highest_adr, each cut down to its
        /// second slash-separated field. It uses the same dictionary scheme as
        /// GetParameterDescription, keyed on the method name, m_name and the text
        /// GetMostSpecializedList. error is set to 0 at the start, and no later step changes it.
        /// </summary>
        public List<String> GetHighestStatAddrList(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHighestStatAddrList, call EpaApiManager.GetMostSpecializedList..., name = {0}", m_name);
            error = 0;
            EpaApiPluginEvtHandler evt = EpaApiEvent.evt;
            String HSAListKey = "";

            //Check if the dictionary exists (only use it with EpaApiPlugin, but not with EpaApi Classlibrary)
            bool bDictExist = evt != null && evt.bIsok;
            bool bIsCtrChanged = false;

            // Without a dictionary, or after a counter change, the live list is built every time.
            if (bDictExist)
            {
                //Check if the Counter of the dictionary for this call has been changed            
                bIsCtrChanged = evt.CheckEpaApiManagerEventCounter(EpaApiEvtType.Lib);

                //Check if the return parameter is in the dictionary
                if (!bIsCtrChanged)
                {
                    //BuildUniqueKeyFromFctNameAndParams(callerfunction, param0, param1, param2, param3...)
                    HSAListKey = evt.BuildUniqueKeyFromFctNameAndParams("GetHighestStatAddrList", new String[] { m_name, "GetMostSpecializedList"});

                    // A null entry is a miss; a non-null one is returned after an as-cast to
                    // List<String>.
                    Object obj = evt.ReadObjectFromLogDevDict(HSAListKey);
                    if (obj != null)
                    {
                        error = 0;
                        List<String> cachedHSAList = obj as List<String>;
                        LoggerImpl.LOG3Fx(LoggerImpl.I.All, LoggerImpl.C.Other, LoggerImpl.L.LibFlw7, "S7EpaApi -> key = {0}, result = {1}", HSAListKey, cachedHSAList);
                        return cachedHSAList;
                    }
                }
            } 
            LoggerImpl.LOG3Fx(LoggerImpl.I.All, LoggerImpl.C.Other, LoggerImpl.L.LibFlw7, "S7EpaApi,LogDeviceGetValue: CtrChanged = {0}, bDictExist = {1}", bIsCtrChanged, bDictExist);
            //if the return parameter does not exist in the dictionary or if the call counter has been changed 
            List<string> highestStatAddrs = S7EpaApiWrapper.Instance.GetMostSpecializedList(m_name, "highest_adr");
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHighestStatAddrList, call EpaApiManager.GetMostSpecializedList...Done");
            // A new list is built rather than the wrapper's list being changed, and this new list
            // is what gets returned and stored.
            List<string> HSAList = new List<string>();
            foreach (string singleHighestStatAddr in highestStatAddrs)
            {
                try
                {
                    // Only the text between the first and second slash is kept: an entry x/y/z
                    // contributes y. An entry with no slash splits into one element, so index 1
                    // throws IndexOutOfRangeException. That exception is caught and logged, the
                    // entry is skipped and the loop goes on.
                    HSAList.Add(singleHighestStatAddr.Split('/')[1]);
                }
                catch (Exception)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetHighestStatAddrList, excp");
                }
            }
            // The store happens after the whole list is built, so skipped entries are missing from
            // the stored list too.
            if (bDictExist)
            {
                evt.StoreObjectInLogDevDict(HSAListKey, HSAList);
            }

            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHighestStatAddrList", new object[0]);
            return HSAList;
        }

        /// <summary>
        /// Reads Busparam and maps it onto BusProfile. Both the numeric codes 0 to 3 and the names
        /// dp, std, uni and user are accepted.
        /// </summary>
        public BusProfile GetBusProfile(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile, call EpaApiManager.GetLogDeviceValue..., name = {0}", m_name);
            string strBusparams = EpaApiManager.GetLogDeviceValue(m_name, "Busparam", out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile, call EpaApiManager.GetLogDeviceValue...Done, error = {0}", error);

            BusProfile ret;
           
            // Lowercasing with the fixed en-US culture keeps the match independent of the user's
            // locale, and Trim removes surrounding spaces. Example: " STD " becomes std and gives
            // BusProfile.Standard.
            switch (strBusparams.ToLower(new System.Globalization.CultureInfo("en-US")).Trim())
            {
                case "0":
                case "dp":
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile: Profile DP");
                    ret = BusProfile.DP;
                    break;
                case "std":
                case "1":
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile: Profile Std");
                    ret = BusProfile.Standard;
                    break;
                case "2":
                case "uni":
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile: Profile Uni");
                    ret = BusProfile.Universal;
                    break;
                case "3":
                case "user":
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile: Profile User");
                    ret = BusProfile.User;
                    break;
                default:
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "GetBusProfile: excp, unknown profile");
                    // Any other text, such as standard or 4, throws with the raw value in the
                    // message.
                    throw new InvalidOperationException("Could not parse BusProfile value " + strBusparams.ToString());
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusProfile");
            return ret;
        }

        /// <summary>
        /// On AMD64 the four profiles are written as 0 to 3, the same codes GetBusProfile accepts.
        /// Off AMD64 the enum name is written in upper case.
        /// </summary>
        public void SetBusProfile(BusProfile value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusProfile");

            String text = string.Empty;

            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                //Hex-Value is required in string format. e.g. STD must be "1"
                switch (value)
                {
                    case BusProfile.DP:
                        text = "0";
                        break;

                    case BusProfile.Standard:
                        text = "1";
                        break;

                    case BusProfile.Universal:
                        text = "2";
                        break;

                    case BusProfile.User:
                        text = "3";
                        break;

                    default:
                        LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusProfile, excp: cannot be used directly");
                        // Any BusProfile value other than the four throws here before anything is
                        // written; the message names Current.
                        throw new ArgumentException("BusProfile.Current cannot be used directly", "value");
                }
            }
            else
            {
                // Example: BusProfile.User becomes USER and BusProfile.DP stays DP. This branch
                // has no check for other enum values.
                text = value.ToString().ToUpperInvariant();
            }
            
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusProfile, call EpaApiManager.SetLogDeviceValue..., name = {0}, text = {1}", m_name, text);
            EpaApiManager.SetLogDeviceValue(m_name, "Busparam", text, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusProfile, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
        }

        /// <summary>
        /// Reads BAUDRATE as decimal text and casts the number straight to BaudRateEnum.
        /// </summary>
        public BaudRateEnum GetBaudrate(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBaudrate, call EpaApiManager.GetLogDeviceValue..., name = {0}", m_name);
            string valueString = EpaApiManager.GetLogDeviceValue(m_name, "BAUDRATE", out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBaudrate, call EpaApiManager.GetLogDeviceValue...Done, error = {0}", error);
            // Convert.ToInt32 gives 0 for null and throws FormatException for non-numeric text,
            // and it runs whatever error says.
            return (BaudRateEnum)Convert.ToInt32(valueString);
        }

        /// <summary>
        /// Tries S7EpaApiWrapper.LogDeviceSetBusparams with the enum's integer value first.
        /// GetBusParameters uses the same call on its temporary device.
        /// </summary>
        public void SetBaudrate(BaudRateEnum value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBaudrate, call EpaApiWrapper.LogDeviceSetBusparams..., name = {0}",  m_name);
            // Only a return of exactly 1 leads to the direct BAUDRATE write below. Any other
            // nonzero code is returned in error without a retry. Example: the first call returns
            // 1, the direct write succeeds, and error ends at 0.
            error = S7EpaApiWrapper.Instance.LogDeviceSetBusparams(m_name, ((int)value).ToString());
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBaudrate, call EpaApiWrapper.LogDeviceSetBusparams...Done, error = {0}", error);
            
            //If LogDeviceSetBusparams returns 1, fall back to setting BAUDRATE directly.
            if (error == 1)
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "**SetBaudrate, error was 1: call EpaApiManager.SetLogDeviceValue..., name = {0}", m_name);
                EpaApiManager.SetLogDeviceValue(m_name, "BAUDRATE", ((int)value).ToString(), out error);
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBaudrate, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBaudrate");
        }

        /// <summary>
        /// The stored flag has inverted meaning. SOFT_ENTRY = no in any case, or exactly 0, means
        /// soft entry is on and returns true. Yes, 1 or any other text returns false.
        /// </summary>
        public Boolean GetSoftEntry(out int error)
        {
            Boolean retVal = false;

            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSoftEntry, call EpaApiManager.GetLogDeviceValue..., name = {0}", m_name);
            string ret = EpaApiManager.GetLogDeviceValue(m_name, "SOFT_ENTRY", out error);
            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSoftEntry, call EpaApiManager.GetLogDeviceValue...Done, error = {0}", error);
            // A failed read returns false before ret is looked at.
            if (error != 0)
            {
                retVal = false;
            }
            else if (ret.ToLower() == "no" || ret == "0")
            {
                retVal = true;
            }
            else
            {
                retVal = false;
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSoftEntry, retVal = {0}", retVal);
            return retVal;
        }

        /// <summary>
        /// Writes the inverted form GetSoftEntry expects.
        /// </summary>
        public void SetSoftEntry(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSoftEntry, call EpaApiManager.SetLogDeviceValue..., name = {0}", m_name);

            string valueString;
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                // Example: value true becomes 0 on AMD64 and NO elsewhere; false becomes 1 or YES.
                valueString = value ? "0" : "1";
            }
            else
            {
                valueString = value ? "NO" : "YES";
            }
            EpaApiManager.SetLogDeviceValue(m_name, "SOFT_ENTRY", valueString, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSoftEntry, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
        }

        public short GetStationAddr(out int error)
        {
            short retVal = 0;
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetStationAddr, call EpaApiManager.GetLogDeviceValue...");
            // TS_ADR goes through Convert.ToInt16. Null yields 0, non-numeric text throws
            // FormatException, and numbers outside -32768 to 32767 throw OverflowException.
            retVal = Convert.ToInt16(EpaApiManager.GetLogDeviceValue(m_name, "TS_ADR", out error));
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetStationAddr, call EpaApiManager.GetLogDeviceValue...Done, error = {0}, retVal = {1}", error, retVal);
            return retVal;
        }

        public void SetStationAddr(short value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetStationAddr, call EpaApiManager.SetLogDeviceValue..., name = {0}",  m_name);            
            // Written as decimal text under TS_ADR, the parameter GetStationAddr reads.
            EpaApiManager.SetLogDeviceValue(m_name, "TS_ADR", value.ToString(), out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetStationAddr, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
        }

        /// <summary>
        /// L4_TIMEOUT is passed as text in both directions; neither GetTimeout nor SetTimeout
        /// converts it.
        /// </summary>
        public string GetTimeout(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTimeout, call EpaApiManager.GetLogDeviceValue..., name = {0}", m_name);
			string l4Timeout = EpaApiManager.GetLogDeviceValue(m_name, "L4_TIMEOUT", out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTimeout, call EpaApiManager.GetLogDeviceValue...Done, error = {0}, l4timeout = {1}", error, l4Timeout);
			return l4Timeout;
        }

        /// <summary>
        /// l4timeout is the timing value used by the NHI to wait for the 
        /// LCP respond or disconnection indication.      
        /// </summary>
        public void SetTimeout(String value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTimeout, call EpaApiManager.SetLogDeviceValue..., name = {0}, value = {1}", m_name, value);
            // The caller's text is written unchanged, with no parsing here.
            EpaApiManager.SetLogDeviceValue(m_name, "L4_TIMEOUT", value, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTimeout, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
        }

        /// <summary>
        /// Reads Switch_Output only for members of the CP5613 family list.
        /// </summary>
        public string GetSwitchOutput(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSwitchOutput");            
            // For every other type a plain Exception with an empty message is thrown, and error is
            // never assigned because the method leaves by throwing.
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSwitchOutput, device type in CP5613 family, call EpaApiManager.GetLogDeviceValue..., name = {0}", m_name);
				string ret = EpaApiManager.GetLogDeviceValue(m_name, "Switch_Output", out error);
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSwitchOutput, call EpaApiManager.GetLogDeviceValue...Done, error = {0}, retVal = {1}", error, ret);
                return (ret);
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetSwitchOutput: device type not in CP5613 family, throw excp.");
                throw new Exception("");
            }
        }

        /// <summary>
        /// Same family gate as GetSwitchOutput. The caller's text is written unchanged, and other
        /// types throw before any write.
        /// </summary>
        public void SetSwitchOutput(String value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSwitchOutput, value = {0}", value);
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSwitchOutput, device type in CP5613 family, call EpaApiManager.SetLogDeviceValue..., name = {0}", m_name);
                EpaApiManager.SetLogDeviceValue(m_name, "Switch_Output", value, out error);
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSwitchOutput, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetSwitchOutput: device type not in CP5613 family, throw excp.");
                throw new Exception("");
            }
        }

        /// <summary>
        /// Reads TimeSynchMode behind the CP5613 family gate. Other types throw a plain Exception.
        /// </summary>
        public string GetTimeSynchMode(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTimeSynchMode");
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTimeSynchMode, device type in CP5613 family, call EpaApiManager.GetLogDeviceValue..., name = {0}", m_name);
				string ret = EpaApiManager.GetLogDeviceValue(m_name, "TimeSynchMode", out error);
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTimeSynchMode, call EpaApiManager.GetLogDeviceValue...Done, error = {0}", error);
                if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
                {
                    // On AMD64 the numeric codes become names: 0 to NO, 1 to MASTER, 2 to SLAVE.
                    // Any other text is returned as read, and so is every answer off AMD64.
                    // Example: 1 on AMD64 returns MASTER.
                    switch (ret)
                    {
                        case "0":
                            ret = "NO";
                            break;
                        case "1":
                            ret = "MASTER";
                            break;
                        case "2":
                            ret = "SLAVE";
                            break;
                    }
                }
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTimeSynchMode, mode = {0}", ret);
                return ret;
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetTimeSynchMode: device type not in CP5613 family, throw excp.");
                throw new Exception("");
            }
        }

        /// <summary>
        /// Writes TimeSynchMode behind the CP5613 family gate. Other types throw before anything is
        /// written.
        /// </summary>
        public void SetTimeSynchMode(String value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTimeSynchMode, value = {0}", value);
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
                {
                    // The reverse mapping is case-sensitive: NO, MASTER and SLAVE become 0, 1 and
                    // 2, while other text such as master is written unchanged.
                    switch (value)
                    {
                        case "NO":
                            value = "0";
                            break;
                        case "MASTER":
                            value = "1";
                            break;
                        case "SLAVE":
                            value = "2";
                            break;
                    }
                }
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTimeSynchMode, device type in CP5613 family, call EpaApiManager.SetLogDeviceValue..., name = {0}", m_name);
                EpaApiManager.SetLogDeviceValue(m_name, "TimeSynchMode", value, out error);
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTimeSynchMode, device type in CP5613 family, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetTimeSynchMode: device type not in CP5613 family, throw excp.");
                throw new Exception("");
            }
        }

        /// <summary>
        /// Picks the DLL by device type. CP5711 uses EP5711, and CP5612 and CP5622 use EP5612.
        /// </summary>
        public string GetSWVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSWVersion");
            String swVersion = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                swVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetSWVersion", GetOPCInterfaceParameter("Diagnosis.SWVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                swVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetSWVersion", GetOPCInterfaceParameter("Diagnosis.SWVersion"), out error));
            }
            else
            {
                // Every remaining type, including PCAdapterUsbA2 and CP5611_OR_5621, falls through
                // to EP5613 with no type check and no exception.
                swVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetSWVersion", GetOPCInterfaceParameter("Diagnosis.SWVersion"), out error));
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSWVersion, error = {0}, SwVersion = {1}", error, swVersion);
            return swVersion;
        }

        /// <summary>
        /// Same routing as GetSWVersion plus a PCAdapterUsbA2 branch into EPPCADAPTERA2. The last
        /// branch again takes every remaining type.
        /// </summary>
        public string GetFWVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetFWVersion");
            String fwVersion = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                fwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetFWVersion", GetOPCInterfaceParameter("Diagnosis.FWVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                fwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetFWVersion", GetOPCInterfaceParameter("Diagnosis.FWVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                fwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_GetFWVersion", GetOPCInterfaceParameter("Diagnosis.FWVersion"), out error));
            }
            else
            {
                fwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetFWVersion", GetOPCInterfaceParameter("Diagnosis.FWVersion"), out error));
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetFWVersion, error = {0}, FwVersion = {1}", error, fwVersion);
            return fwVersion;
        }

        /// <summary>
        /// Routes exactly like GetFWVersion, calling the hardware version export of each DLL.
        /// </summary>
        public string GetHWVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHWVersion");
            String hwVersion = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                hwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetHWVersion", GetOPCInterfaceParameter("Diagnosis.HWVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                hwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetHWVersion", GetOPCInterfaceParameter("Diagnosis.HWVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                hwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_GetHWVersion", GetOPCInterfaceParameter("Diagnosis.HWVersion"), out error));
            }
            else
            {
                hwVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetHWVersion", GetOPCInterfaceParameter("Diagnosis.HWVersion"), out error));
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHWVersion, error = {0}, HwVersion = {1}", error, hwVersion);
            return hwVersion;
        }

        /// <summary>
        /// Every DLL is called with the same export name, OPC_GetSerial; only the DLL changes.
        /// CP5611_OR_5621 is served by DIAGDISP, PCAdapterUsbA2 by EPPCADAPTERA2, and every
        /// remaining type by EP5613.
        /// </summary>
        public string GetSerial(out int error)
        {            
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSerial");
            String serial = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                serial = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_GetSerial", GetOPCInterfaceParameter("Diagnosis.Serial"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                serial = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_GetSerial", GetOPCInterfaceParameter("Diagnosis.Serial"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5611_OR_5621)
            {
                serial = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_GetSerial", GetOPCInterfaceParameter("Diagnosis.Serial"), out error));
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                serial = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_GetSerial", GetOPCInterfaceParameter("Diagnosis.Serial"), out error));
            }
            else
            {
                serial = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_GetSerial", GetOPCInterfaceParameter("Diagnosis.Serial"), out error));
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSerial, error = {0}, Serial = {1}", error, serial);
            return serial;
        }

        /// <summary>
        /// Uses DIAGDISP for every device type with no type branch, and returns the answer as text.
        /// </summary>
        public string GetHardware(out int error)
        {
            String hardware = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_GetHWResources", GetOPCInterfaceParameter("Diagnosis.Hardware"), out error));
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetHardware, error = {0}, Hw = {1}", error, hardware);
            return hardware;
        }

        /// <summary>
        /// Unlike the other version getters, the EP5613 branch requires membership in the CP5613
        /// family list. Types such as CP5611_OR_5621 or PCAdapterUsbA2 therefore throw a plain
        /// Exception.
        /// </summary>
        public string GetFPGAVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetFPGAVersion");
            String fpgaVersion = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                fpgaVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetFpgaVersion", GetOPCInterfaceParameter("Diagnosis.FPGAVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                fpgaVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetFPGAVersion", GetOPCInterfaceParameter("Diagnosis.FPGAVersion"), out error));
            }
            else if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                fpgaVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetFPGAVersion", GetOPCInterfaceParameter("Diagnosis.FPGAVersion"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetFPGAVersion, excp, devide ´not in CP5613 family");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetFPGAVersion, error = {0}, FPGAVersion = {1}", error, fpgaVersion);
            return fpgaVersion;
        }

        /// <summary>
        /// Only CP5612, CP5622 and PCAdapterUsbA2 are answered. CP5711 has its own Maxi and Mini
        /// getters and throws here like every other type.
        /// </summary>
        public string GetBootloaderVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBootloaderVersion");
            String bootloaderVersion = "";
            if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                bootloaderVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetBootloaderVersion", GetOPCInterfaceParameter("Diagnosis.BootloaderVersion"), out error));
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                bootloaderVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_GetBootloaderVersion", GetOPCInterfaceParameter("Diagnosis.BootloaderVersion"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBootloaderVersion, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBootloaderVersion, error = {0}, Bootloader version = {1}", error, bootloaderVersion);
            return bootloaderVersion;
        }

        /// <summary>
        /// Only CP5711 is supported; every other type throws a plain Exception before any DLL call.
        /// </summary>
        public string GetBootloaderMaxiVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBootloaderMaxiVersion");
            String bootloaderMaxiVersion = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                bootloaderMaxiVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetBootloaderMaxiVersion", GetOPCInterfaceParameter("Diagnosis.BootloaderMaxiVersion"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBootloaderMaxiVersion, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBootloaderMaxiVersion, error = {0}, MaxiBootloader version = {1}", error, bootloaderMaxiVersion);
            return bootloaderMaxiVersion;
        }

        /// <summary>
        /// Always calls EP5612, with no device type check, whatever the CP is.
        /// </summary>
        public string GetMLFB_Number(out int error)
        {
            String mlfbNumber = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetMLFBNumber", GetOPCInterfaceParameter("Diagnosis.GetMLFBNumber"), out error));
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetMLFB_Number, error = {0}, MLFB number = {1}", error, mlfbNumber);
            return mlfbNumber;
        }

        /// <summary>
        /// CP5711 only, following the same pattern as GetBootloaderMaxiVersion with its own export.
        /// </summary>
        public string GetBootloaderMiniVersion(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBootloaderMiniVersion");
            String bootloaderMiniVersion = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                bootloaderMiniVersion = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetBootloaderMiniVersion", GetOPCInterfaceParameter("Diagnosis.BootloaderMiniVersion"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBootloaderMiniVersion, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBootloaderMiniVersion, error = {0}, MiniBootloader version = {1}", error, bootloaderMiniVersion);
            return bootloaderMiniVersion;
        }

        /// <summary>
        /// Reads the bus parameter text from DIAGDISP for every device type and returns it
        /// unparsed. GetBusParameters is the member that reads the individual values.
        /// </summary>
        public string GetBusparams(out int error)
        {
            String busparams = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_BusParam", GetOPCInterfaceParameter("Diagnosis.BusParams"), out error));
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusparams, error = {0}, MLFB number = {1}", error, busparams);
            return busparams;
        }

        /// <summary>
        /// The object ReadFromDll returns is thrown away, so only error reports the outcome.
        /// StopBlink follows the same pattern with its own export.
        /// </summary>
        public void StartBlink(out int error)
        {
            OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_StartBlinkCp", GetOPCInterfaceParameter("Diagnosis.StartBlink"), out error);
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "StartBlink, error = {0}", error);
        }

        public void StopBlink(out int error)
        {
            OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_StopBlinkCp", GetOPCInterfaceParameter("Diagnosis.StopBlink"), out error);
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "StopBlink, error = {0}", error);
        }

        /// <summary>
        /// DIAGDISP serves every device type, and the answer comes back as text.
        /// </summary>
        public string GetLifeList(out int error)
        {
            String lifeList = "";
            lifeList = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.DIAGDISP, "OPC_LifeList", GetOPCInterfaceParameter("Diagnosis.LifeList"), out error));
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetLifeList, error = {0},life list = {1}", error, lifeList);
            return lifeList;
        }

        /// <summary>
        /// DPRAMPath and DPRAMApp go through the Ndi accessors rather than GetLogDeviceValue, and
        /// are passed as text in both directions.
        /// </summary>
        public string GetDPRamPath(out int error)
        {
            string path = EpaApiManager.GetLogDeviceNdiValue(m_name, "DPRAMPath", out error);
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetDPRamPath, error = {0}, path = {1}", error, path);
            return path;
        }

        public void SetDPRamPath(String value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetDPRamPath, call EpaApiManager.SetLogDeviceNdiValue..., name = {0}, path = {1}", m_name, value);
            EpaApiManager.SetLogDeviceNdiValue(m_name, "DPRAMPath", value, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetDPRamPath, call EpaApiManager.SetLogDeviceNdiValue...Done, error = {0}", error);
        }

        public String GetDPRamMode(out int error)
        {
            String mode = EpaApiManager.GetLogDeviceNdiValue(m_name, "DPRAMApp", out error);
            LoggerImpl.LOG3Fx(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetDPRamMode, error = {0}, mode = {1}", error, mode);
            return mode;
        }

        public void SetDPRamMode(String value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetDPRamMode, call EpaApiManager.SetLogDeviceNdiValue..., name = {0}, mode = {1}", m_name, value);
            EpaApiManager.SetLogDeviceNdiValue(m_name, "DPRAMApp", value, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetDPRamMode, call EpaApiManager.SetLogDeviceNdiValue...Done, error = {0}", error);
        }

        /// <summary>
        /// CP5711 uses EP5711, CP5612 and CP5622 use EP5612, and every remaining type uses EP5613.
        /// </summary>
        public string GetLSAPList(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetLSAPList");
            String list = "";
            if (CP.DeviceType == DeviceType.CP5711)
            {
                list = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetLSAPList", GetOPCInterfaceParameter("Diagnosis.LSAPList"), out error));
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                list = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetLSAPList", GetOPCInterfaceParameter("Diagnosis.LSAPList"), out error));
            }
            else
            {
                list = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetLSAPList", GetOPCInterfaceParameter("Diagnosis.LSAPList"), out error));
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetLSAPList, error = {0}, list = {1}", error, list);
            return list;
        }

        /// <summary>
        /// Writes through WriteToDll using the same three-way DLL routing as GetLSAPList, passing
        /// the caller's text.
        /// </summary>
        public void SetLSAPList(string value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetLSAPList, list = {0}", value);
            if (CP.DeviceType == DeviceType.CP5711)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_GetLSAPList", GetOPCInterfaceParameter("Diagnosis.LSAPList"), value, out error);
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_GetLSAPList", GetOPCInterfaceParameter("Diagnosis.LSAPList"), value, out error);
            }
            else
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetLSAPList", GetOPCInterfaceParameter("Diagnosis.LSAPList"), value, out error);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetLSAPList");
        }

        /// <summary>
        /// Same three-way routing as GetLSAPList. Here ReadFromDll gets an extra false argument.
        /// </summary>
        public string GetBusStat(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusStat");
            String stat = null;
            Object busStatValue = null;
            if (CP.DeviceType == DeviceType.CP5711)
            {
                busStatValue = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_Busstat", GetOPCInterfaceParameter("Diagnosis.BusStat"), out error, false);  
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                busStatValue = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_Busstat", GetOPCInterfaceParameter("Diagnosis.BusStat"), out error, false);
            }
            else
            {
                busStatValue = OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_Busstat", GetOPCInterfaceParameter("Diagnosis.BusStat"), out error, false);
            }
            // A null answer becomes an empty string through Convert.ToString, and String.Copy
            // makes a separate instance of it.
            stat = String.Copy(Convert.ToString(busStatValue));
            busStatValue = null;
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusStat, error = {0}, bus stat = {1}", error, stat);
            return stat;
        }

        /// <summary>
        /// Reads the same Switch_Output value behind the same family gate as GetSwitchOutput. error
        /// stays unassigned when it throws.
        /// </summary>
        public string GetSwitch_Output(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSwitch_Output");
            string ret = "";
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                ret = EpaApiManager.GetLogDeviceValue(m_name, "Switch_Output", out error);
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetSwitch_Output, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSwitch_Output, error = {0}, output = {1}", error, ret);
            return ret;
        }

        /// <summary>
        /// Only the CP5613 family is answered, always through EP5613; other types throw a plain
        /// Exception.
        /// </summary>
        public string GetPowerOn(out int error)
        {
            String ret = "";
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetPowerOn");
            if (CP5613FamilyDeviceTypeList.Contains(CP.DeviceType))
            {
                ret = Convert.ToString(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_GetPowerOn", GetOPCInterfaceParameter("Diagnosis.PowerOn"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetPowerOn, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetSwitch_Output, error = {0}, retVal = {1}", error, ret);
            return ret;
        }

        /// <summary>
        /// Gated by SupportsOperationData, so only CP5623, CP5624, CP5613A3 and CP5614A3 are asked.
        /// </summary>
        public int GetTemperature(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTemperature");

            int temp = 0;
            if (SupportsOperationData)
            {
                // All four types use the EP5613 DLL and its CP5623-named export. Convert.ToInt32
                // turns a null answer into 0.
                temp = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5623_Temperature", GetOPCInterfaceParameter("Diagnosis.Temperature"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetTemperature, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetTemperature, error = {0}, temperature = {1}", error, temp);
            return temp;
        }

        /// <summary>
        /// Same gate, DLL and conversion as GetTemperature; the number is returned with no unit
        /// conversion.
        /// </summary>
        public int GetPowerOnTime(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetPowerOnTime");
            int poTime = 0;
            if (SupportsOperationData)
            {
                poTime = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5613, "OPC_CP5623_PowerOnTime", GetOPCInterfaceParameter("Diagnosis.PowerOnTime"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1,"*GetPowerOnTime, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetPowerOnTime, error = {0}, retVal = {1}",error, poTime);
            return poTime;
        }

        /// <summary>
        /// Only CP5711 (through EP5711) and PCAdapterUsbA2 (through EPPCADAPTERA2) are answered.
        /// GetUSBStatus uses the same split.
        /// </summary>
        public int GetUSBType(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetUSBType");
            int usbInfo = 0;
            if (CP.DeviceType == DeviceType.CP5711)
            {
                usbInfo = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_USBType", GetOPCInterfaceParameter("Diagnosis.USBType"), out error));
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                usbInfo = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_USBType", GetOPCInterfaceParameter("Diagnosis.USBType"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetUSBType, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetUSBType, error = {0}, retVal = {1}", error, usbInfo);
            return usbInfo;
        }

        /// <summary>
        /// Sends the file name to DIAGDISP through WriteToDll and casts the returned object
        /// straight to String. A non-string answer throws InvalidCastException, while null passes
        /// through as null.
        /// </summary>
        public string GetDpDataBaseContent(string filename, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetDpDataBaseContent, filename = {0}", filename);
            String content = "";
            content = (String)OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.DIAGDISP, "OPC_ReadDpDatabase", GetOPCInterfaceParameter("Diagnosis.USBType"), filename, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetDpDataBaseContent, error = {0}, content = {1}", error, content);
            return content;
        }

        /// <summary>
        /// Same two-device split as GetUSBType; every other type throws a plain Exception.
        /// </summary>
        public int GetUSBStatus(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetUSBStatus");
            int usbInfo = 0;
            if (CP.DeviceType == DeviceType.CP5711)
            {
                usbInfo = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_USBStatus", GetOPCInterfaceParameter("Diagnosis.USBStatus"), out error));
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                usbInfo = Convert.ToInt32(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_USBStatus", GetOPCInterfaceParameter("Diagnosis.USBStatus"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetUSBStatus, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetUSBStatus, error = {0}, retVal = {1}", error, usbInfo);
            return usbInfo;
        }

        /// <summary>
        /// CP5711 only. Convert.ToBoolean maps null to false, numbers to nonzero or zero, and
        /// throws FormatException for text other than true or false.
        /// </summary>
        public bool GetExtPower(out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetExtPower");
            bool extPower = false;
            if (CP.DeviceType == DeviceType.CP5711)
            {
                extPower = Convert.ToBoolean(OpcInterfaceManager.ReadFromDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_ExtPower", GetOPCInterfaceParameter("Diagnosis.ExtPower"), out error));
            }
            else
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetExtPower, excp, not supported by CP");
                throw new Exception("");
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetExtPower, error = {0}, ext. power = {1}", error, extPower);
            return extPower;
        }

        /// <summary>
        /// Goes to EPDIAGEX for every device type, with no type branch. SetRestart and SetSetActive
        /// use the same route.
        /// </summary>
        public void SetReset(bool value, out int error)
        {
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EPDIAGEX, "OPC_EpResetCp", GetOPCInterfaceParameter("Reset"), value, out error);
        }

        public void SetRestart(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetRestart, call EpDiagEx.OPC_EpRestartCp..., value = {0}", value);
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EPDIAGEX, "OPC_EpRestartCp", GetOPCInterfaceParameter("Restart"), value, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetRestart, call EpDiagEx.OPC_EpRestartCp...Done, error = {0}", error);
        }

        public void SetSetActive(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSetActive, call EpDiagEx.OPC_SetLogDeviceActive..., value = {0}", value);
            OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EPDIAGEX, "OPC_SetLogDeviceActive", GetOPCInterfaceParameter("SetActive"), value, out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetSetActive, call EpDiagExOPC_SetLogDeviceActive..., error = {0}", error);
        }

        /// <summary>
        /// Routing matches GetFWVersion: EP5711, EP5612 for CP5612 and CP5622, EPPCADAPTERA2, and
        /// then EP5613 for the rest.
        /// </summary>
        public void SetDPRamSave(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetDPRamSave, value = {0}", value);
            if (CP.DeviceType == DeviceType.CP5711)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_SaveDPR", GetOPCInterfaceParameter("Diagnosis.DPRamSave"), value, out error);
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_SaveDPR", GetOPCInterfaceParameter("Diagnosis.DPRamSave"), value, out error);
            }
            else if (CP.DeviceType == DeviceType.PCAdapterUsbA2)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EPPCADAPTERA2, "OPC_PC_ADAPTER_A2_SaveDPR", GetOPCInterfaceParameter("Diagnosis.DPRamSave"), value, out error);
            }
            else
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_SaveDPR", GetOPCInterfaceParameter("Diagnosis.DPRamSave"), value, out error);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetDPRamSave, error = {0}", error);
        }

        /// <summary>
        /// Same three-way routing as GetLSAPList; value is passed on as given.
        /// </summary>
        public void SetLSAPResetErrCnt(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetLSAPResetErrCnt, value = {0}", value);
            if (CP.DeviceType == DeviceType.CP5711)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_ResetLSAPConflictCnt", GetOPCInterfaceParameter("Diagnosis.LSAPResetErrCnt"), value, out error);
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_ResetLSAPConflictCnt", GetOPCInterfaceParameter("Diagnosis.LSAPResetErrCnt"), value, out error);
            }
            else
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_ResetLSAPConflictCnt", GetOPCInterfaceParameter("Diagnosis.LSAPResetErrCnt"), value, out error);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetLSAPResetErrCnt, error = {0}", error);
        }

        /// <summary>
        /// Same three-way routing as GetBusStat.
        /// </summary>
        public void SetBusStatReset(bool value, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusStatReset, value = {0}", value);
            if (CP.DeviceType == DeviceType.CP5711)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5711, "OPC_CP5711_BusstatReset", GetOPCInterfaceParameter("Diagnosis.BusStatReset"), (bool)value, out error);
            }
            else if (CP.DeviceType == DeviceType.CP5612 || CP.DeviceType == DeviceType.CP5622)
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5612, "OPC_CP5612_BusstatReset", GetOPCInterfaceParameter("Diagnosis.BusStatReset"), (bool)value, out error);
            }
            else
            {
                OpcInterfaceManager.WriteToDll(OpcInterfaceDlls.EP5613, "OPC_CP5613_BusstatReset", GetOPCInterfaceParameter("Diagnosis.BusStatReset"), (bool)value, out error);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusStatReset, error = {0}", error);
        }        

        public string GetActiveStation(out int error)
        {
            String actStation = "";
            // Nine device types read StationType and all others read act_station. The plain CP5613
            // and CP5623 are in the CP5613 family list but not in this set, so they take the
            // act_station path.
            if ((CurrentCP.DeviceType == DeviceType.CP5613A2) || (CurrentCP.DeviceType == DeviceType.CP5614A2) ||
                (CurrentCP.DeviceType == DeviceType.CP5613A3) || (CurrentCP.DeviceType == DeviceType.CP5614A3) || (CurrentCP.DeviceType == DeviceType.CP5711) ||
                (CurrentCP.DeviceType == DeviceType.CP5612) || (CurrentCP.DeviceType == DeviceType.CP5624) || (CurrentCP.DeviceType == DeviceType.CP5622) ||
                (CurrentCP.DeviceType == DeviceType.PCAdapterUsbA2))
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetActiveStation, call EpaApiManager.GetLogDeviceValue (StationType)..., name = {0}", m_name);
                actStation = EpaApiManager.GetLogDeviceValue(m_name, "StationType", out error);
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetActiveStation, call EpaApiManager.GetLogDeviceValue (StationType)...Done, error = {0}", error);
            }
            else
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetActiveStation, call EpaApiManager.GetLogDeviceValue (act_station)..., name = {0}", m_name);
                actStation = EpaApiManager.GetLogDeviceValue(m_name, "act_station", out error);
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetActiveStation, call EpaApiManager.GetLogDeviceValue (actStation)...Done, error = {0}", error);
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetActiveStation, error = {0}, list = {1}", error, actStation);
            return actStation;
        }

        /// <summary>
        /// Returns the bus timing values for a profile and baud rate. On the administrator path it
        /// creates a temporary log device, writes the profile and then either ttr or the baud rate
        /// into it, and reads eleven values back. On the other path it reads straight from m_name.
        /// An exception during that work returns null with error 1.
        /// </summary>
        public BusParameters GetBusParameters(BusProfile profile, BaudRateEnum baudRate, bool useCurrentProfile, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, useCurrentProfile = {0}", useCurrentProfile);
            String logDeviceName = string.Empty;

            // Starts as true, so if the role check below throws, the method takes the
            // administrator path and creates a temporary log device.
            bool isAdmin = true;
            try
            {
                var desktopIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
                var desktopPrincipal = new System.Security.Principal.WindowsPrincipal(desktopIdentity);
                isAdmin = desktopPrincipal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, isAdmin = {0}", isAdmin);
            }
            catch
            {//Exception should be catched except when the admin check was NOT executed in EpaApiPlugin, via IsPgSpAdminUser() function. Report the path where the exception is generated.
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, Isadmin check failed in getbusParameters. Default true value will be used.");
            }

            try
            {
                //If current user is not an Administrator, then the temporary LogDevice has been opened up front before the dialog is executed to configure the Bus Parameters.
                //Call CreateTemporaryLogDevice in case user is an Administrator
                if (!isAdmin)
                {
                    // The non-administrator path writes nothing (no profile, ttr or baud rate), so
                    // the values read back are whatever m_name already holds.
                    logDeviceName = m_name;
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, logDeviceName = {0}", logDeviceName);
                }
                else
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call S7EpaApiWrapper.CreateTemporaryLogDevice..., name = {0}", m_name);
                    // A failure here is only logged. The method goes on with whatever name came
                    // back, and the later reads decide whether it ends in a result or in the
                    // catch.
                    error = S7EpaApiWrapper.Instance.CreateTemporaryLogDevice(m_name, out logDeviceName);
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call S7EpaApiWrapper.CreateTemporaryLogDevice...Done, logDevice name = {0}", logDeviceName);
                    if (error != 0)
                    {
                        LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, CreateTemporaryLogDevice failed");
                    }

                    String setBusParamValue = string.Empty;
                    // Same encoding as SetBusProfile, except that a profile outside the four has
                    // no default branch here and does not throw.
                    if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
                    {
                        //Hex-Value is required in string format. e.g. STD must be "1"
                        switch (profile)
                        {
                            case BusProfile.DP:
                                setBusParamValue = "0";
                                break;

                            case BusProfile.Standard:
                                setBusParamValue = "1";
                                break;

                            case BusProfile.Universal:
                                setBusParamValue = "2";
                                break;

                            case BusProfile.User:
                                setBusParamValue = "3";
                                break;
                        }
                    }
                    else
                    {
                        // Off AMD64 the upper-case enum name is used, as in SetBusProfile;
                        // example: Universal becomes UNIVERSAL.
                        setBusParamValue = profile.ToString().ToUpperInvariant();
                    }
                    
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call EpaApiManager.SetLogDeviceValue (Busparam)..., text = {0}", setBusParamValue);
                    // Written with the Ndi setter to the temporary device name, not to m_name. A
                    // failure is only logged.
                    EpaApiManager.SetLogDeviceNdiValue(logDeviceName, "Busparam", setBusParamValue, out error);
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call EpaApiManager.SetLogDeviceValue (Busparam)...Done, error = {0}", error);
                    if (error != 0)
                    {
                        LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters,  setting bus param of temp. logdevice failed");
                    }

                    //If this method is called, than an ttr has to be defined is the logdevice.
                    if (profile == BusProfile.User)
                    {
                        //a default value must be set in any case. if we use the current profile (default) then we read the real value out of the CP, but the API needs anyway a value to proceed.
                        if (!useCurrentProfile)
                        {
                            //Perfect value for a user defined profile.
							LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call EpaApiManager.SetLogDeviceValue (ttr -> 78)...");
                            // Written only when useCurrentProfile is false. With it true, the
                            // temporary device keeps the ttr it already has.
                            EpaApiManager.SetLogDeviceNdiValue(logDeviceName, "ttr", "78", out error);
                            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call EpaApiManager.SetLogDeviceValue (ttr -> 78)...Done");
                            if (error != 0)
                            {
                                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, setting ttr in temp logdev in user-defined profile failed");
                            }
                        }
                    }
                    else if (baudRate != BaudRateEnum.BAUD_INVALID)
                    {
                        //setting a new baud rate in the temporary logdevice           
                        LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call S7EpaApiWrapper.LogDeviceSetBusparams..., logDev ={0}, baudRate = {1}", logDeviceName, ((int)baudRate).ToString());
                        // Same call as SetBaudrate but without its fallback. The User profile
                        // never reaches this step, and BAUD_INVALID skips it, so the temporary
                        // device keeps its existing baud rate.
                        error = S7EpaApiWrapper.Instance.LogDeviceSetBusparams(logDeviceName, ((Int32)baudRate).ToString());
                        LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call S7EpaApiWrapper.LogDeviceSetBusparams...Done, error ={0}", error);
                        if (error != 0)
                        {
                            LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters,  setting baudrate in temp logdev failed");
                        }
                    }                                   
                }

                // Eleven values are read in a fixed order, and each read overwrites error. A null
                // or non-numeric answer makes Int32.Parse throw, which ends in the catch below.
                BusParameters busParameters = new BusParameters();
                busParameters.BPTSlot = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "tslot", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter tSlot in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPMinTsdr = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "MinTsdr", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter minTsdr in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPMaxTsdr = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "MaxTsdr", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter mmaxTsdr in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPTset = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "tset", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter tset in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPTqui = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "tqui", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter tqui in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPGapFactor = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "tgap", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter tgap in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPRetryLimit = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "retries", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter retries in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPTrdy = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "trdy", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter trdy in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPTid1 = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "tid1", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter tid1 in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                busParameters.BPTid2 = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "tid2", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter tid2 in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                // ttr is the last value read, so its status is the one error carries out on a
                // successful return.
                busParameters.BPTtr = Int32.Parse(EpaApiManager.GetLogDeviceValue(logDeviceName, "ttr", out error));
                if (error != 0)
                {
                    LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, reading bus parameter ttr in temp logdev ({0}) failed, error = {1}", logDeviceName, error);
                }
                
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters: done");
                return busParameters;
            }
            catch
            {
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters, excp, return null");
                // error is forced to 1 whatever code the failing step produced, and the finally
                // block still runs after this return.
                error = 1;
                return null;
            }
            finally
            {
                //Delete the logdevice only when a temporary logdevice was created. if no IHV privilege is assigned to the user, then there is no
                //need to delete the temporary logdevice because it was created in the Desktop program where no user privilege elevation is executed.
                //The password dialog to configure the new CP5613 Busparameters shows up in the KD01.
                LoggerImpl.LOG3(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters: call S7EpaApiWrapper.DeleteTemporaryLogDevice..., logDev = {0}", logDeviceName);
                // Runs on every exit, including the null return, and deletes by logDeviceName. A
                // failure here is logged but changes neither error nor the result.
                int ret = S7EpaApiWrapper.Instance.DeleteTemporaryLogDevice(logDeviceName);
                if (ret != 0)
                {
                    LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*GetBusParameters,call S7EpaApiWrapper.DeleteTemporaryLogDevice... failed with {0}", ret);
                }
                else
                {
                    LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "GetBusParameters, call S7EpaApiWrapper.DeleteTemporaryLogDevice okay");
                }
            }
        }

        /// <summary>
        /// Writes the same eleven parameters GetBusParameters reads, in the same order, directly to
        /// m_name. The first failing write stops the sequence and returns its code, which is also
        /// left in error, and values already written stay in place. On full success both the return
        /// value and error are 0.
        /// </summary>
        public int SetBusParameters(BusParameters parameters, out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusParameters, call several times EpaApiManager.SetLogDeviceValue...");
            int retValue = 0;
            EpaApiManager.SetLogDeviceValue(m_name, "tslot", parameters.BPTSlot.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting tslot via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "MinTsdr", parameters.BPMinTsdr.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting MinTsdr via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "MaxTsdr", parameters.BPMaxTsdr.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting MaxTsdr via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "tset", parameters.BPTset.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting tset via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "tqui", parameters.BPTqui.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting tqui via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "tgap", parameters.BPGapFactor.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting tgap via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "retries", parameters.BPRetryLimit.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting retries via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "trdy", parameters.BPTrdy.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting trdy via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "tid1", parameters.BPTid1.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting tid1 via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "tid2", parameters.BPTid2.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting tid2 via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            EpaApiManager.SetLogDeviceValue(m_name, "ttr", parameters.BPTtr.ToString(), out error);
            if (error != 0)
            {
                LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.Lib1, "*SetBusParameters, setting ttr via EpaApiManager.SetLogDeviceValue failed, error = {0}", error);
                return error;
            }
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetBusParameters, call several times EpaApiManager.SetLogDeviceValue...Done, no failure occured");          
            return retValue;
        }

        /// <summary>
        /// Writes only ttr, as decimal text, to m_name itself rather than to a temporary device.
        /// </summary>
        public void SetTtrValue(int value,out int error)
        {
            LoggerImpl.LOG3Fb(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTtrValue, call EpaApiManager.SetLogDeviceValue..., name = {0}, value = {1}", m_name, value);
            EpaApiManager.SetLogDeviceValue(m_name, "ttr", value.ToString(), out error);
            LoggerImpl.LOG3Fe(LoggerImpl.I.Error, LoggerImpl.C.Client, LoggerImpl.L.LibFlw7, "SetTtrValue, call EpaApiManager.SetLogDeviceValue...Done, error = {0}", error);
        }
    }
}
