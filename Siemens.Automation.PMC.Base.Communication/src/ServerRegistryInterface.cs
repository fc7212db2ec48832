using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Communication.Properties;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Implementation of an class encapsulated the access to the server configuration within in the registry.
    /// </summary>
    public class ServerRegistryInterface : ServerStoreInterface
    {
        /// <summary>
        /// Every path below is opened under HKEY_LOCAL_MACHINE, so writes need rights to that hive;
        /// each server is a subkey of this key named after the server.
        /// </summary>
        private const string EDISERVERSKEY = "Software\\siemens\\PMC\\HMI\\EDIServers";
        private const string HMIKEY = "Software\\siemens\\PMC\\HMI";
        private const string NAME = "Name";
        private const string IPADDRESS = "IPAddress";
        private const string PORT = "Port";
        private const string PROTOCOL = "Protocol";
        private const string DESCRIPTION = "Description";
        private const string LASTSELECTED = "LastSelectedEDIServer";

        /// <summary>
        /// The logger name is derived from the method running this initializer, which ties it to
        /// this class.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(System.Reflection.MethodInfo.GetCurrentMethod()));

        private List<ServerInformation> serverList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerRegistryInterface"/> class.
        /// </summary>
        public ServerRegistryInterface()
        {
            // The list must exist before loading, because the load clears and fills it.
            this.serverList = new List<ServerInformation>();
            this.LoadAllServersFromRegistry();
        }

        /// <summary>
        /// Gets the list of all servers.
        /// </summary>
        /// <value>The list of all servers.</value>
        public List<ServerInformation> ServerList
        {
            get 
            {
                return this.serverList;
            }
        }

        /// <summary>
        /// Gets a server by its name.
        /// </summary>
        /// <param name="name">The name to be searched for.</param>
        /// <returns>The server with the specified name if it could be found, <b>null</b> otherwise.</returns>
        public ServerInformation GetServer(string name)
        {
            // Names are compared with ==, so the match is exact and case-sensitive; on duplicates
            // the first entry in list order wins.
            foreach (ServerInformation serverInformation in this.serverList)
            {
                if (serverInformation.Name == name)
                {
                    return serverInformation;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a server to the server store.
        /// </summary>
        /// <param name="server">The server to be added.</param>
        /// <returns><b>True</b> if the server could be added, <b>false</b> otherwise.</returns>
        public bool Add(ServerInformation server)
        {
            bool retValue = false;

            try
            {
                // The registry is written before the in-memory list, so a failed registry write
                // leaves the list unchanged and returns false.
                using (RegistryKey ediServers = GetCreateEdiServersRegistryKey())
                // CreateSubKey opens an existing key, so adding a name that already exists
                // overwrites its values, yet the list still gets a second entry.
                using (RegistryKey serverKey = ediServers.CreateSubKey(server.Name))
                {
                    // A null value makes SetValue throw, which lands in the catch below and returns
                    // false.
                    serverKey.SetValue(IPADDRESS, server.IPAddress);
                    // Port is written as an int, which the registry stores as a DWORD; the loader
                    // reads it back with Convert.ToInt32.
                    serverKey.SetValue(PORT, server.Port);
                    serverKey.SetValue(PROTOCOL, server.Protocol);
                    serverKey.SetValue(DESCRIPTION, server.Description);
                }
                this.serverList.Add(server);

                retValue = true;
            }
            catch (Exception e)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Could not add server", e);
                }
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Updates a server in the server store.
        /// </summary>
        /// <param name="server">The server to be updated.</param>
        /// <returns><b>True</b> if the server could be updated, <b>false</b> otherwise.</returns>
        public bool Update(ServerInformation server)
        {
            bool retValue = false;

            try
            {
                using (RegistryKey ediServers = GetCreateEdiServersRegistryKey())
                // OpenSubKey returns null for an unknown name, so the first SetValue throws and the
                // method returns false without touching the list.
                using (RegistryKey serverKey = ediServers.OpenSubKey(server.Name, true))
                {
                    serverKey.SetValue(IPADDRESS, server.IPAddress);
                    serverKey.SetValue(PORT, server.Port);
                    serverKey.SetValue(PROTOCOL, server.Protocol);
                    serverKey.SetValue(DESCRIPTION, server.Description);
                }

                // Every list entry with the same name gets the new Url and Description.
                foreach (ServerInformation serverInformation in this.serverList)
                {
                    if (serverInformation.Name == server.Name)
                    {
                        serverInformation.Url = server.Url;
                        serverInformation.Description = server.Description;
                    }
                }

                retValue = true;
            }
            catch (Exception e)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Could not update server", e);
                }
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Deletes a server from the server store.
        /// </summary>
        /// <param name="server">The server to be deleted.</param>
        /// <returns><b>True</b> if the server could be deleted, <b>false</b> otherwise.</returns>
        public bool Remove(ServerInformation server)
        {
            bool retValue = false;

            try
            {
                RegistryKey ediServers = GetCreateEdiServersRegistryKey();
                // DeleteSubKeyTree throws when the key is missing, so the list keeps the entry in
                // that case.
                ediServers.DeleteSubKeyTree(server.Name);
                // List.Remove matches by reference unless ServerInformation overrides Equals, so a
                // different instance with the same name may stay in the list.
                this.serverList.Remove(server);

                retValue = true;
            }
            catch (Exception e)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Could not remove server", e);
                }
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Gets the last selected server.
        /// </summary>
        /// <returns>The last selected server or <b>null</b> of there was no such server.</returns>
        public ServerInformation GetLastSelectedServer()
        {
            EDIServer retValue = null;
            try
            {
                // The last selection lives in its own subkey under the HMI key, not among the
                // server entries.
                RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(HMIKEY);
                if (rootKey != null)
                {
                    using (rootKey)
                    using (RegistryKey lastSelectedKey = rootKey.OpenSubKey(LASTSELECTED))
                    {
                        if (lastSelectedKey != null)
                        {
                            string serverName = (string)lastSelectedKey.GetValue(NAME);
                            // The name is resolved through the global ServerLibrary, not this store's
                            // list, so null comes back unless that library already holds the server.
                            retValue = EDIProxy.Instance.ServerLibrary.GetServer(serverName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Could not get last selected server", e);
                }
            }

            if (retValue != null)
            {
                return retValue.ServerInformation;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sets the last selected server.
        /// </summary>
        /// <param name="serverName">The name to the last selected server.</param>
        /// <returns><b>True</b> if the setting could be set successfully, <b>false</b> othewise.</returns>
        public bool SetLastSelectedServer(string serverName)
        {
            bool retValue = false;
            // Only the empty string is rejected here; a null name goes on to SetValue, which
            // throws into the catch and returns false.
            if (serverName != string.Empty)
            {
                try
                {
                    RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(HMIKEY, true);
                    // Unlike the server key, the HMI key is not created here, so this returns
                    // false until a server has been added once.
                    if (rootKey != null)
                    {
                        using (rootKey)
                        {
                            RegistryKey lastSelectedKey = rootKey.OpenSubKey(LASTSELECTED, true);
                            if (lastSelectedKey == null)
                            {
                                lastSelectedKey = rootKey.CreateSubKey(LASTSELECTED);
                            }

                            using (lastSelectedKey)
                            {
                                lastSelectedKey.SetValue(NAME, serverName);
                            }
                            retValue = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("Could not set last selected server", e);
                    }
                    retValue = false;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Loads all servers from the registry.
        /// </summary>
        private void LoadAllServersFromRegistry()
        {
            // Clearing first makes the load repeatable without duplicating entries.
            this.serverList.Clear();
            RegistryKey ediServers = Registry.LocalMachine.OpenSubKey(EDISERVERSKEY);
            if (ediServers != null)
            {
                using (ediServers)
                {
                    string[] serverKeys = ediServers.GetSubKeyNames();
                    foreach (string name in serverKeys)
                    {
                        // This key is opened read-only; no value is written back during loading.
                        using (RegistryKey serverKey = ediServers.OpenSubKey(name))
                        {
                            // A missing value becomes an empty string, or a port of 0, because Convert
                            // maps null to its default; a non-numeric port throws and aborts the whole
                            // load, constructor included.
                            ServerInformation serverInformation = new ServerInformation(name, Convert.ToString(serverKey.GetValue(IPADDRESS)), Convert.ToInt32(serverKey.GetValue(PORT)), Convert.ToString(serverKey.GetValue(PROTOCOL)), Convert.ToString(serverKey.GetValue(DESCRIPTION)));
                            this.serverList.Add(serverInformation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reading the configured names within the registry.
        /// </summary>
        /// <returns>The names of the servers which were configured for PMC.</returns>
        private static string[] ReadNames()
        {
            // An empty array, never null, is returned when the key does not exist.
            string[] retValue = new string[] { };
            RegistryKey pmcSettings = Registry.LocalMachine.OpenSubKey(EDISERVERSKEY);
            if (pmcSettings != null)
            {
                retValue = pmcSettings.GetSubKeyNames();
            }
            return retValue;
        }

        /// <summary>
        /// Tries to gets the EDI server registry key if does not exist it will be created.
        /// </summary>
        /// <returns>The EDI server registry key.</returns>
        private static RegistryKey GetCreateEdiServersRegistryKey()
        {
            // The key is opened writable because the callers set values and delete subkeys through
            // it.
            RegistryKey edIServers = Registry.LocalMachine.OpenSubKey(EDISERVERSKEY, true);
            if (edIServers == null)
            {
                // The path is built one level at a time, opening each key or creating it if
                // missing.
                RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey("Software", true);
                RegistryKey siemensKey = softwareKey.OpenSubKey("Siemens", true);
                if (siemensKey == null)
                {
                    siemensKey = softwareKey.CreateSubKey("Siemens");
                }

                RegistryKey pmcKey = siemensKey.OpenSubKey("PMC", true);
                if (pmcKey == null)
                {
                    pmcKey = siemensKey.CreateSubKey("PMC");
                }

                RegistryKey hmiKey = pmcKey.OpenSubKey("HMI", true);
                if (hmiKey == null)
                {
                    hmiKey = pmcKey.CreateSubKey("HMI");
                }

                edIServers = hmiKey.OpenSubKey("EDIServers", true);
                if (edIServers == null)
                {
                    edIServers = hmiKey.CreateSubKey("EDIServers");
                }

                hmiKey.Close();
                pmcKey.Close();
                siemensKey.Close();
                softwareKey.Close();
            }

            return edIServers;
        }
    }
}
