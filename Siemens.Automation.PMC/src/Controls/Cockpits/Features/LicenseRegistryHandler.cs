/*
 * Stores and reads per-device license markers in the current user's registry, one subkey per
 * serial number under a fixed root. Add writes only the serial number, Get reads it back into a
 * new RegistryData, and Delete removes a subkey. Only Delete catches exceptions.
 */
using System;
using Microsoft.Win32;
using log4net;

namespace Siemens.Automation.PMC.Controls.Cockpits.Features
{
    public static class LicenseRegistryHandler
    {
        private static readonly ILog s_Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static string m_Root = @"Software\Siemens\powerconfig";

        public static void Add(RegistryData data)
        {
            // CreateSubKey opens the key if it already exists, so adding the same serial twice
            // just rewrites Serial_No.
            using (RegistryKey locatorRegistryKey = Registry.CurrentUser.CreateSubKey(m_Root))
            {
                using (RegistryKey registryKey = locatorRegistryKey.CreateSubKey(data.SerialNo))
                {
                    registryKey.SetValue("Serial_No", data.SerialNo);

                    s_Logger.Info("Added license registry : " + data.SerialNo);
                }
            }
        }

        public static void Delete(string key)
        {
            try
            {
                using (RegistryKey sk = Registry.CurrentUser.OpenSubKey(m_Root, true))
                {
                    // DeleteSubKey throws when the subkey is absent. That exception, and the one
                    // from a missing root, is logged and not rethrown.
                    sk.DeleteSubKey(key);
                }
                s_Logger.Info("Deleted license registry : " + key);
            }
            catch (Exception ex)
            {
                s_Logger.Error("Error with delete license registry : " + ex.Message.ToString());
            }
        }

        public static RegistryData Get(string key)
        {
            using (RegistryKey sk = Registry.CurrentUser.OpenSubKey(m_Root + "\\" + key))
            {
                // Returns null when no subkey exists for the key; a missing Serial_No value gives
                // a null SerialNo.
                if (sk == null)
                {
                    return null;
                }
                else
                {
                    return new RegistryData()
                    {
                        SerialNo = sk.GetValue("Serial_No")?.ToString()
                    };

                }
            }
        }


    }
}
