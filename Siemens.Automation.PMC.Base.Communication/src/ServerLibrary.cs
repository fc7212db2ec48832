using System.Collections.Generic;
using System.Threading;
using log4net;
using System;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Class to manage a library of EDIServers.
    /// </summary>
    public class ServerLibrary
    {
        /// <summary>
        /// The logger name comes from the method that runs this field initializer.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(System.Reflection.MethodInfo.GetCurrentMethod()));

        private List<EDIServer> serverList;
        private ServerStoreInterface serverStore;
        private bool aliveCheckRunning;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerLibrary"/> class.
        /// </summary>
        /// <param name="useRegistryForServerList">If <b>true</b> the registry is used to store the serverlist, otherwise a config file is used.</param>
        public ServerLibrary(bool useRegistryForServerList)
        {
            if (useRegistryForServerList)
            {
                this.serverStore = new ServerRegistryInterface();
            }
            else
            {
                this.serverStore = new ServerConfigFileInterface();
            }

            this.serverList = new List<EDIServer>();
            // The check loop runs from construction on until AliveCheckRunning is set to false.
            this.aliveCheckRunning = true;
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Dispose()
        {
            // Only connected servers are disconnected; entries stay in the list after this.
            foreach (EDIServer server in this.serverList)
            {
                // if connected, disconnect
                if (server.Connected)
                {
                    server.Disconnect(true, true, true);
                }
            }
        }

        /// <summary>
        /// Gets the server store interface.
        /// </summary>
        /// <value>The server store interface.</value>
        public ServerStoreInterface ServerStore
        {
            get
            {
                return this.serverStore;
            }
        }

        /// <summary>
        /// Sets a value, if the alive check is running.
        /// </summary>
        /// <value><c>true</c> if [alive check running]; otherwise, <c>false</c>.</value>
        public bool AliveCheckRunning
        {
            set { this.aliveCheckRunning = value; }
        }

        /// <summary>
        /// Gets the connection server which are currently used for communication.
        /// </summary>
        /// <value>The list of server which are currently connected.</value>
        public List<EDIServer> ConnectionServer
        {
            get
            {
                return this.serverList;
            }
        }

        /// <summary>
        /// Gets the server names.
        /// </summary>
        /// <returns>The names of all servers in the server server list.</returns>
        public string[] GetServerNames()
        {
            List<string> retValue = new List<string>();
            foreach (EDIServer server in this.serverList)
            {
                retValue.Add(server.ServerInformation.Name);
            }
            return retValue.ToArray();
        }

        /// <summary>
        /// Gets the server.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="projectGuid">The project GUID.</param>
        /// <returns>The specified EDIServer with the specified name if it could be found and the project is loaded, <b>null</b> otherwise.</returns>
        public EDIServer GetServer(string serverName, Guid projectGuid)
        {
            EDIServer foundServer = this.GetServer(serverName);

            // An empty project GUID never matches, even if the server's project GUID is empty too.
            if (foundServer != null && projectGuid != Guid.Empty && foundServer.SessionDataDistributor.ProjectGuid == projectGuid)
            {
                return foundServer;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the server.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <returns>The specified EDIServer with the specified name if it could be found, therefore the project needs not be loaded, <b>null</b> otherwise.</returns>
        public EDIServer GetServer(string serverName)
        {
            // The first server with an exactly equal name is returned.
            foreach (EDIServer server in this.serverList)
            {
                if (server.ServerInformation.Name == serverName)
                {
                    return server;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a new server to the serverlist.
        /// </summary>
        /// <param name="serverInformation">Server information about the new server</param>
        /// <param name="addToStore">
        /// If <b>true</b> then the new server is stored in the server store too,
        /// if <b>false</b> the new server only ceated in the internal server list.
        /// </param>
        public void AddServer(ServerInformation serverInformation, bool addToStore)
        {
            EDIServer server = new EDIServer(serverInformation);
            // No duplicate check is made, so adding an existing name gives a second entry with
            // that name.
            lock (this.serverList)
            {
                this.serverList.Add(server);
            }

            if (addToStore)
            {
                // The result of the store call is ignored, so the list can hold a server that the
                // store failed to save.
                this.serverStore.Add(serverInformation);
            }
        }

        /// <summary>
        /// Removes a server from the list.
        /// </summary>
        /// <param name="serverName">Name of the server to remove.</param>
        /// <param name="removeFromStore">
        /// <b>True</b> if the specified server should be removed from the server store, <b>false</b> if not.
        /// </param>
        public void RemoveServer(string serverName, bool removeFromStore)
        {
            // Matches are collected first because removing from serverList inside its own foreach
            // would throw.
            List<EDIServer> serversToRemove = new List<EDIServer>();
            foreach (EDIServer server in this.serverList)
            {
                if (server.ServerInformation.Name == serverName)
                {
                    serversToRemove.Add(server);
                }
            }
            for (int i = 0; i < serversToRemove.Count; ++i )
            {
                lock (this.serverList)
                {
                    this.serverList.Remove(serversToRemove[i]);
                }

                if (removeFromStore)
                {
                    this.serverStore.Remove(serversToRemove[i].ServerInformation);
                }
            }
        }

        /// <summary>
        /// Updates the server configuration in the current server and in the server store.
        /// </summary>
        /// <param name="serverInformation">Server information about the server to update.</param>
        /// <param name="updateInStore">
        /// <b>True</b> if the specified server should be updated in the server store too, <b>false</b> if not.
        /// </param>
        public void UpdateServer(ServerInformation serverInformation, bool updateInStore)
        {
            foreach (EDIServer server in this.serverList)
            {
                if (server.ServerInformation.Name == serverInformation.Name)
                {
                    // Every server with a matching name is updated in place, and the store once
                    // per match.
                    server.Update(serverInformation);

                    if (updateInStore)
                    {
                        this.serverStore.Update(serverInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the server list from the server store.
        /// </summary>
        public void ReadServerList()
        {
            // Servers are added to the list only, with addToStore false, so the store does not
            // save them a second time.
            foreach (ServerInformation server in this.serverStore.ServerList)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Read ServerEntry '" + server.ToString() + "'");
                }
                this.AddServer(server, false);
            }
        }

        /// <summary>
        /// Neverending loop to check the alive state of active HMIServer server connections.
        /// </summary>
        public void AliveCheck()
        {
            // This blocks forever and is meant to run on its own thread.
            while (true)
            {
                if (!this.aliveCheckRunning)
                {
                    // The loop ends only by aborting the thread it is running on, so it must not
                    // be called on a thread that has to survive.
                    Thread.CurrentThread.Abort();
                }
                // A copy of the list is taken under a lock, so adding or removing servers from
                // another thread while this runs does not disturb the walk.
                EDIServer[] servers;
                lock (this.serverList)
                {
                    servers = this.serverList.ToArray();
                }
                foreach (EDIServer hmiServer in servers)
                {
                    if (hmiServer.Connected)
                    {
                        hmiServer.AliveCheck();
                    }
                }

                // 10000 ms, so each connected server is checked about every ten seconds, plus the
                // time the checks take.
                Thread.Sleep(10000);
            }
        }
    }
}
