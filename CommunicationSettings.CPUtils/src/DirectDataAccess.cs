using System;
using System.IO;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Management;
using Siemens.Common.Trace;

namespace CommunicationSettings.CPUtils
{
    public class DirectDataAccess
    {
        /// <summary>
        /// This path is relative to HKLM and is used only on 32-bit systems, where log devices live
        /// in the registry.
        /// </summary>
        private const string regpath_logDevices = "SOFTWARE\\Siemens\\SINEC\\LogDevices";

        private static string filePath_logDevices;
        private static bool bIs64BitOS;

        static DirectDataAccess()
        {
            filePath_logDevices = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                "\\Siemens\\Automation\\Simatic OAM\\data\\logdevices\\";
            // The check reads the process architecture variable, so a 32-bit process on a 64-bit
            // OS sees a non-AMD64 value and takes the registry path.
            bIs64BitOS = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64";
        }

        /// <summary>
        /// Method for doing some initialization tasks concerning PNIO devices
        /// This is necessary because the PNIO CPs do not match Profinet I/O specification
        /// </summary>
        public static void InitializePnioData(List<string> deviceList)
        {
            // This evaluates the same variable again instead of using bIs64BitOS, with the same
            // result.
            if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64")
            {
                if (!EpaApiEvent.S7DOSTunnelActive())
                {
                    // on 64 bit OS tcp_adapter.xml must be copied
                    string metaAdapterFile = CPUtilities.GetSimaticOAMPath() + "\\meta\\TCP_Adapter.xml";
                    string dataAdapterFile = CPUtilities.GetSimaticOAMDataPath() + "\\data\\TCP_Adapter.xml";
                    // An existing TCP_Adapter.xml is never overwritten. If it is missing,
                    // File.Copy throws when the source is missing too, and nothing here catches
                    // it.
                    if (!System.IO.File.Exists(dataAdapterFile))
                    {
                        System.IO.File.Copy(metaAdapterFile, dataAdapterFile);
                    }
                }
                else
                {
                    LoggerImpl.LOG2(LoggerImpl.I._MESSAGE,LoggerImpl.C._PUBLIC,LoggerImpl.L._IF_INPUT,"InitializePnioData: Cloud connect is active, skip copy");
                }
            }
            else
            {
                // on 32 bit OS lldp registry key must be created
                foreach (string logDeviceName in deviceList)
                {
                    // The LLDP key is reopened for every device name. This throws if the key does
                    // not exist.
                    using (RegistryKey keyBase = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SIEMENS\\SINEC\\LLDP", true))
                    // Only missing device keys are created, so existing "Disabled" values are left
                    // unchanged.
                    using (RegistryKey keyProbe = keyBase.OpenSubKey(logDeviceName))
                    {
                        if (keyProbe == null)
                        {
                            using (RegistryKey key = keyBase.CreateSubKey(logDeviceName))
                            {
                                key.SetValue("Disabled", "NO");
                            }
                        }
                    }
                }
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I._MESSAGE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_INPUT, "InitializePnioData");
        }
        
        /// <summary>
        /// Methode for deletion of a PNIO log device using direct data access
        /// </summary>
        /// <param name="deviceName">the desired log device name</param>
        /// <param name="error">Error information, 0 if no error has occured</param>
        public static void DeleteLogDevice(string deviceName, out int error)
        {
            error = 0;
            try
            {
                // On 64-bit, File.Delete does not throw for a missing file, so deleting an absent
                // device still leaves error at 0.
                if (bIs64BitOS)
                {
                    if (!EpaApiEvent.S7DOSTunnelActive())
                    {
                        // on 64 bit OS log device data are stored in xml files
                        File.Delete(filePath_logDevices + deviceName + ".xml");
                    }
                    else
                    {
                        LoggerImpl.LOG2(LoggerImpl.I._MESSAGE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_INPUT, "DeleteLogDevice: Cloud connect is active, skip it");
                    }
                }
                else
                {
                    // on 32 bit OS log device data are stored in registry
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(regpath_logDevices, true))
                    {
                        // This throws when the subkey is absent. The catch turns that into error -1,
                        // so a missing device counts as a failure on 32-bit systems.
                        key.DeleteSubKeyTree(deviceName);
                    }
                }
            }
            catch (Exception ex)
            {
                error = -1;
                LoggerImpl.LOG2(LoggerImpl.I._MESSAGE, LoggerImpl.C._PUBLIC, LoggerImpl.L._WARNING,
                "*DeleteLogDevice: Device: {0} -> could not be deleted. Exception: {1}", Convert.ToString(deviceName), ex.Message);
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I._MESSAGE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_INPUT,
                "DeleteLogDevice: Device = {0}", Convert.ToString(deviceName));
        }
        
        /// <summary>
        /// Copies a full set of registry subkeys and values to a new location. 
        /// </summary>
        /// <param name="parent">the path to the key to copy</param>
        /// <param name="keyNameToCopy">the key to copy</param>
        /// <param name="destinationParent">the destination path</param>
        /// <param name="newKeyName">the name of the destination key</param>
        public static bool CopyRegKey(string parent, string keyNameToCopy, string destinationParent, string newKeyName)
        {
            using (RegistryKey rkey = Registry.LocalMachine.OpenSubKey(parent, true))
            using (RegistryKey destRkey = Registry.LocalMachine.OpenSubKey(destinationParent, true))
            // CreateSubKey opens an existing key, so a copy into an existing name merges with what
            // is there and overwrites equal value names.
            using (RegistryKey rkeyNew = destRkey.CreateSubKey(newKeyName))
            //open a new recursion to continue copy:            
            using (RegistryKey rkeyToCopy = rkey.OpenSubKey(keyNameToCopy))
            {
                RecurseCopyRegKey(rkeyToCopy, rkeyNew);
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I._MESSAGE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_INPUT,
                "CopyRegKey: {0},{1},{2},{3}", parent, keyNameToCopy, destinationParent, newKeyName);
            return true;
        }
        
        /// <summary>
        /// The recursive copy function. Builds a regkey path and copies it to destination
        /// </summary>
        private static void RecurseCopyRegKey(RegistryKey sourceKey, RegistryKey destinationKey)
        {
            //copy all values in current directory:
            foreach (string valueName in sourceKey.GetValueNames())
            {
                // Values are read unexpanded and written back with their original kind, so
                // ExpandString entries keep their %VAR% text.
                Object objValue = sourceKey.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind valKind = sourceKey.GetValueKind(valueName);
                destinationKey.SetValue(valueName, objValue, valKind);
            }
            //iterate through sub folders, copy new values:
            foreach (string sourceSubkeyName in sourceKey.GetSubKeyNames())
            {
                using (RegistryKey sourceSubkey = sourceKey.OpenSubKey(sourceSubkeyName))
                using (RegistryKey destSubkey = destinationKey.CreateSubKey(sourceSubkeyName))
                {
                    // Subkeys are copied depth-first by recursion. Opened keys are disposed once
                    // their level has been copied.
                    RecurseCopyRegKey(sourceSubkey, destSubkey);
                }
            }
            LoggerImpl.LOG2Fx(LoggerImpl.I._MESSAGE, LoggerImpl.C._PUBLIC, LoggerImpl.L._IF_INPUT,
                "RecurseCopyRegKey: src={0},dst={1}", sourceKey, destinationKey);
        }
    }
}
