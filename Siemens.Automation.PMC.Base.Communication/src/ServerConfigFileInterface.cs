using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Microsoft.Win32;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Communication.Properties;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Implementation of an class encapsulated the access to the server configuration within an configuration file.
    /// </summary>
    public class ServerConfigFileInterface : ServerStoreInterface
    {
        /// <summary>
        /// The XML file is looked for next to the executing assembly, not in the working directory.
        /// </summary>
        private const string SERVERCONFIGFILE = "Siemens.Automation.PMC.HMI.ServerConfig.xml";
        private const string HMIKEY = "HMI";
        private const string EDISERVERSKEY = "EDIServers";
        private const string SERVERKEY = "Server";
        private const string NAME = "Name";
        private const string IPADDRESS = "IPAddress";
        private const string PORT = "Port";
        private const string PROTOCOL = "Protocol";
        private const string DESCRIPTION = "Description";

        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(System.Reflection.MethodInfo.GetCurrentMethod()));

        private List<ServerInformation> serverList;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConfigFileInterface"/> class.
        /// </summary>
        public ServerConfigFileInterface()
        {
            this.serverList = new List<ServerInformation>();
            this.LoadAllServersFromFile();
        }
        
        /// <summary>
        /// Gets the list of all servers.
        /// </summary>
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

            // The loaded document is never used, so this always logs an error and returns false.
            XmlDocument configDoc = LoadConfigDocument(true);

            if (!retValue)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Could not add server to config file");
                }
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
            // Update, Remove and SetLastSelectedServer report success without changing anything,
            // and GetLastSelectedServer always returns null.
            return true;
        }

        /// <summary>
        /// Deletes a server from the server store.
        /// </summary>
        /// <param name="server">The server to be deleted.</param>
        /// <returns><b>True</b> if the server could be deleted, <b>false</b> otherwise.</returns>
        public bool Remove(ServerInformation server)
        {
            return true;
        }

        /// <summary>
        /// Gets the last selected server.
        /// </summary>
        /// <returns>The last selected server or <b>null</b> of there was no such server.</returns>
        public ServerInformation GetLastSelectedServer()
        {
            return null;
        }

        /// <summary>
        /// Sets the last selected server.
        /// </summary>
        /// <param name="serverName">The name to the last selected server.</param>
        /// <returns><b>True</b> if the setting could be set successfully, <b>false</b> othewise.</returns>
        public bool SetLastSelectedServer(string serverName)
        {
            return true;
        }

        /// <summary>
        /// Gets the current path and file name of the configuration file.
        /// </summary>
        /// <returns>The path to the config file.</returns>
        private static string GetConfigFilePath()
        {
            // Assembly.Location gives the folder of the loaded DLL, so the file has to be shipped
            // beside it.
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string filePath = Path.Combine(exePath, SERVERCONFIGFILE);
            
            return filePath;
        }

        /// <summary>
        /// Loads all servers from the configuration file.
        /// </summary>
        private void LoadAllServersFromFile()
        {
            this.serverList.Clear();

            XmlDocument configDoc = LoadConfigDocument(false);
            // Expected layout: an HMI root holding an EDIServers element with Server children;
            // anything else yields an empty list.
            if (configDoc != null && configDoc.DocumentElement != null && configDoc.DocumentElement.Name == HMIKEY)
            {
                // The indexer returns only the first EDIServers child element.
                XmlElement ediServersNode = configDoc.DocumentElement[EDISERVERSKEY];
                if (ediServersNode != null)
                {
                    foreach (XmlNode serverNode in ediServersNode.ChildNodes)
                    {
                        if (serverNode.Name == SERVERKEY)
                        {
                            // Each entry is parsed on its own, so one bad entry is skipped and
                            // logged while the rest still load.
                            try
                            {
                                // A missing attribute gives a null from the indexer, so .Value
                                // throws and the entry is skipped; all five attributes are
                                // required.
                                string name = serverNode.Attributes[NAME].Value;
                                string ipAddress = serverNode.Attributes[IPADDRESS].Value;
                                string port = serverNode.Attributes[PORT].Value;
                                string protocol = serverNode.Attributes[PROTOCOL].Value;
                                string description = serverNode.Attributes[DESCRIPTION].Value;

                                // A non-numeric Port makes Convert.ToInt32 throw, which also skips
                                // just this entry.
                                ServerInformation serverInformation = new ServerInformation(name, ipAddress, Convert.ToInt32(port), protocol, description);

                                this.serverList.Add(serverInformation);
                            }
                            catch
                            {
                                if (logger.IsErrorEnabled)
                                {
                                    logger.Error("Error reading config file for HMI server configuration");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reading the configured names within the configuration file.
        /// </summary>
        /// <returns>The names of the servers which were configured for PMC.</returns>
        private static string[] ReadNames()
        {
            List<string> names = new List<string>();
            XmlDocument configDoc = LoadConfigDocument(false);
            if (configDoc != null
                && configDoc.DocumentElement != null
                && configDoc.DocumentElement.Name == HMIKEY)
            {
                XmlElement ediServersNode = configDoc.DocumentElement[EDISERVERSKEY];
                if (ediServersNode != null)
                {
                    foreach (XmlNode serverNode in ediServersNode.ChildNodes)
                    {
                        // Entries with a missing or empty Name are left out rather than causing an
                        // error.
                        if ((serverNode.Name == SERVERKEY)
                            && (serverNode.Attributes[NAME] != null)
                            && (string.IsNullOrEmpty(serverNode.Attributes[NAME].Value) == false))
                        {
                            names.Add(serverNode.Attributes[NAME].Value);
                        }
                    }
                }
            }

            return names.ToArray();
        }

        /// <summary>
        /// Loads the configuration file and creates an xml document for read/write access to the configuration file.
        /// </summary>
        /// <param name="createNew">Requests a new configuration file; the value is not evaluated.</param>
        /// <returns>The new XmlDocument, or <b>null</b> if the configuration file does not exist or is not valid XML.</returns>
        private static XmlDocument LoadConfigDocument(bool createNew)
        {
            XmlDocument doc = null;
            string fileName = GetConfigFilePath();
            // A missing or malformed file returns null instead of throwing.
            if (File.Exists(fileName))
            {
                doc = new XmlDocument();
                // With no resolver, external DTDs and entities in the file are never fetched.
                doc.XmlResolver = null;
                try
                {
                    doc.Load(ServerConfigFileInterface.GetConfigFilePath());
                }
                catch (XmlException)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("Error reading config file for HMI server configuration");
                    }
                    doc = null;
                }
            }

            return doc;
        }
    }
}
