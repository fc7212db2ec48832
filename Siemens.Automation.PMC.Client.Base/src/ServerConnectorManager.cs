/*
 * Manages a client's remoting connection to a server through EDIProxy and the EDIServer it
 * returns, and runs the project and configuration work that needs that connection. Connect
 * registers one TCP remoting channel, connects and logs in, and subscribes to the server's
 * project-status events. Those events can mark the connection dead and drop the server reference.
 * The read-only properties check the Server and ServerConnector.Session chain first and answer
 * null, false, -1 or Offline when a link is missing or a remote call throws. On that session the
 * class loads and saves user-management and archive configurations, raising
 * ServerConnectionChanged for listeners, and clears or restores databases, runs tasks, and
 * downloads or uploads a project while reporting progress on a MainForm. Remote writes are wrapped
 * in Lock and Unlock on the matching access object, and a failure path unlocks again if the object
 * is still locked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.DOM.Framework.Archive;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.LicenseSystem;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Enums.UserManagement;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Math;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Client.Base
{
    /// <summary>
    /// This class will handle the offline, online distrinction, by
    /// holding the logic for connecting to offline sever and for
    /// hanlding switching between offline and online. 
    /// </summary>
    public class ServerConnectorManager
    {
        /// <summary>
        /// Static, so the nested DBAccessListener can use it as well; the logger is named after the
        /// declaring type, found by reflection.
        /// </summary>
        public static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Conntection-Results
        /// </summary>
        public enum ConnectionResults
        {
            /// <summary>
            /// Success is the only positive value and every failure is negative. In Connect,
            /// NoServer means the proxy returned null or threw, WrongLogin means Session.Login
            /// returned false or threw, and ConnectFaild means the connection attempt ended without
            /// the server reporting Connected.
            /// </summary>
            Success = 1,
            ConnectFaild = -1,
            WrongLogin = -2,
            NoServer = -3
        }
        /// <summary>
        /// Pointer to the online server class, where also the communication
        /// object is referenced.
        /// </summary>
        EDIServer Server;

        /// <summary>
        /// holds the Project which should be transferred to Server
        /// </summary> 
        ProjectBase uploadProject;

        /// <summary>
        /// Source of the project that Download sends, through the private project property, and of
        /// the sender that ServerConnectionChanged passes to its handlers; may be null.
        /// </summary>
        ProjectContainer projectContainer;

        #region IsDead
        /// <summary>
        /// Set to true by the ServerOffline status event and reset to false by a successful
        /// Connect. While it is true, IsOnlineServerConnected and IsOnlineServerAlive return false
        /// without calling the server.
        /// </summary>
        bool isDead;
        /// <summary>
        /// Returns whether the communication of.
        /// </summary>
        public bool IsDead
        {
            get { return isDead; }
            set { isDead = value; }
        }

        /// <summary>
        /// Cleared at the start of every Download and set when the server reports
        /// DownloadSuccessful as false after the transfer; the method's later checks then treat the
        /// download as failed.
        /// </summary>
        bool downloadFailed;
        /// <summary>
        /// Returns whether the last download failed.
        /// </summary>
        public bool DownloadFailed
        {
            get { return downloadFailed; }
            set { downloadFailed = value; }
        }

        /// <summary>
        /// Gets and sets the UploadProject.
        /// </summary>
        public ProjectBase UploadProject
        {
            get
            {
                return uploadProject;
            }
            set
            {
                // Upload sets this field to null first and then assigns the project received from
                // the server, so a failed upload leaves it null.
                uploadProject = value;
            }
        }

        #endregion

        #region DB Clients / Server Liveness Checks

        /// <summary>
        /// class to handle the callback from the DB
        /// </summary>
        class DBAccessListener : MarshalByRefObject, IDatabaseConfigAccessListener
        {
            #region IDatabaseConfigAccessListener Members

            /// <summary>
            /// Called back from the database side during SetArchiveConfig, ClearRuntimeDataBase and
            /// ClearArchiveDatabase, which receive dBListener. Each message is logged at Info
            /// level, and messages of category Error are also shown to the user.
            /// </summary>
            public void OnNewLogMessage(LogMessage newMessage)
            {
                logger.Info(newMessage.Text);
                if (newMessage.Type == MessageCategoryTypeEnum.Error)
                {
                    ExceptionService.ShowMessageAndDetailsAfterRemoteCall(newMessage.Text, string.Empty, null, false);
                }
            }

            /// <summary>
            /// Progress reports are accepted and ignored, so the remote caller does not fail on the
            /// callback.
            /// </summary>
            public void OnNewProgress(double progress)
            {

            }

            /// <summary>
            /// force the remoting engine to keep the instance of the class forever,
            /// otherwise GC would destroy it after a while, which would lead to an
            /// exception on the DB
            /// </summary>
            /// <returns>the class on a call to the DB</returns>
            public override object InitializeLifetimeService()
            {
                return null;
            }
            #endregion
        }

        /// <summary>
        /// holds the effective number of granted PowerTags
        /// </summary>
        int grantedLicensePoints = -1;

        /// <summary>
        /// holds the DBClient for the Callback
        /// </summary>
        DBAccessListener dBListener = new DBAccessListener();

        #endregion //DB Clients / Server Liveness Checks

        #region Properties

        /// <summary>
        /// A null container is accepted; the project property then yields null, and that null
        /// becomes the project passed to Download and the sender of ServerConnectionChanged.
        /// </summary>
        public ServerConnectorManager(ProjectContainer projectContainer)
        {
            this.projectContainer = projectContainer;
        }

        private Project project
        {
            get
            {
                // Read on each access, so a project replaced in the container is seen by the next
                // Download or event.
                return projectContainer != null ? projectContainer.Project : null;
            }
        }

        #region ArchiveConfigManager
        ArchiveConfigManager archiveConfigManager;
        public ArchiveConfigManager ArchiveConfigManager
        {
            get
            {
                return archiveConfigManager;
            }
            set
            {
                // The setter raises ServerConnectionChanged on every assignment, null included, so
                // the reset in CheckAdminPanelChanges also notifies listeners.
                archiveConfigManager = value;
                FireUserOrArchiveChanged();
            }
        }

        #endregion

        #region UserManagementConfiguration
        UserManagementConfiguration userManagementConfiguration;
        public UserManagementConfiguration UserManagementConfiguration
        {
            get
            {
                return userManagementConfiguration;
            }
            set
            {
                // The same notification as for ArchiveConfigManager: any assignment, load or
                // reset, raises ServerConnectionChanged.
                userManagementConfiguration = value;
                FireUserOrArchiveChanged();
            }
        }

        #endregion

        #region functions for the remoting service to get license and runtime values
        /// <summary>
        /// Returns the license info from the server
        /// </summary>
        public LicenseInfo ClientLicenseInfo
        {
            get
            {
                try
                {
                    // Each read goes through ServerConnector again and makes a remote call. Any
                    // exception along the chain, such as a lost connection, yields null instead of
                    // propagating.
                    if ((ServerConnector != null) && (ServerConnector.Session != null))
                    {
                        return ServerConnector.Session.LicenseState;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns if the product is unlimited of the online server is known
        /// </summary>
        public bool IsLicenseProductUnlimted
        {
            get
            {
                try
                {
                    // Calls ClientLicenseInfo twice, so two remote reads are made; an unknown
                    // license counts as not unlimited.
                    if (ClientLicenseInfo == null)
                    {
                        return false;
                    }
                    else
                    {
                        return ClientLicenseInfo.LicenseProduct == LicenseProductEnum.Unlimited;
                    }
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the licensed options known from the License on the server
        /// </summary>
        public LicenseAddOnEnum[] LicenseAddOn
        {
            get
            {
                try
                {
                    // An empty add-on array is turned into null, so callers only need to test for
                    // null.
                    if ((ClientLicenseInfo == null) || (ClientLicenseInfo.LicenseAddOn == null) || (ClientLicenseInfo.LicenseAddOn.Length == 0))
                    {
                        return null;
                    }
                    else
                    {
                        return ClientLicenseInfo.LicenseAddOn;
                    }
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns a saved number number of runtime points (needed for unlimited)
        /// </summary>
        public int GrantedLicensePoints
        {
            get
            {
                try
                {
                    // Prefers the live value from the server and falls back to the cached field
                    // when no license info is available or the read throws. The setter only
                    // updates the cache. Example: Connect fails and stores -1, the session is
                    // gone, and a later read returns -1 without contacting the server.
                    if (ClientLicenseInfo == null)
                    {
                        return grantedLicensePoints;
                    }
                    else
                    {
                        try
                        {
                            return ClientLicenseInfo.GrantedLicensePoints;
                        }
                        catch
                        {
                            return grantedLicensePoints;
                        }
                    }
                }
                catch
                {
                    return grantedLicensePoints;
                }
            }
            set
            {
                grantedLicensePoints = value;
            }
        }

        /// <summary>
        /// Returns the User which logged in to the server
        /// </summary>
        public User LoginUser
        {
            get
            {
                User ret = null;
                // Only OnlineServer is checked for null; ServerConnector and Session are
                // dereferenced directly from there.
                if (OnlineServer != null)
                {
                    ret = OnlineServer.ServerConnector.Session.LoggedInUser;
                }
                return ret;
            }
        }

        /// <summary>
        /// gets a tree model with accessable users depending on the current usermanagement configuration or the
        /// state of the LoginUser
        /// </summary>
        public TreeModel UserManagementTreeModel
        {
            get
            {
                TreeModel retVal = null;
                // A loaded user-management configuration takes priority and builds the tree from
                // all configured users. Without one, a tree for only the logged-in user is built
                // when the server answers an alive check, is connected and has a session. Any
                // construction failure yields null. Reading this property makes a remote alive
                // call each time.
                if (UserManagementConfiguration != null)
                {
                    try
                    {
                        retVal = new UserManagementTree(this.UserManagementConfiguration);
                    }
                    catch
                    {
                        retVal = null;
                    }

                }
                else if (IsOnlineServerAlive && IsOnlineServerConnected && (this.SessionExist))
                {
                    try
                    {
                        User loginUser = OnlineServer.ServerConnector.Session.LoggedInUser;
                        if (loginUser != null)
                        {
                            retVal = new UserManagementTree(loginUser);
                        }

                    }
                    catch
                    {
                        retVal = null;
                    }
                }
                return retVal;
            }
        }

        #endregion

        #region Online

        #region Session
        internal ServerConnector ServerConnector
        {
            get
            {
                // Null whenever no server is connected, for example after Disconnect or a
                // ServerOffline event has cleared Server.
                return (Server != null) ? Server.ServerConnector : null;
            }
        }
        internal ISession Session
        {
            get
            {
                // Adds the ServerConnector null check to the chain, so callers only need to test
                // the result for null before using Session.
                return (Server != null && Server.ServerConnector != null) ? Server.ServerConnector.Session : null;
            }
        }
        #endregion
        public EDIServer OnlineServer
        {
            get
            {
                return Server;
            }
        }
        public bool IsOnlineServerConnected
        {
            get
            {
                logger.Info("Server.Connected is performed");
                // The && binds tighter than ?:, so the condition is (!IsDead && Server != null).
                // When it is true, the remote Connected flag is returned; when it is false, the
                // result is false. The Info entry is written on every read, and Download and
                // Upload read this property as well.
                return (!IsDead) && (Server != null) ? Server.Connected : false;
            }
        }

        /// <summary>
        /// If Online this property determines the values of the current ServerState.
        /// </summary>
        public ServerStateEnum ServerState
        {
            get
            {
                logger.Info("Start - Determine ServerState");
                ServerStateEnum serverState;

                try
                {
                    //
                    // If the Communication Object or the Communication Object related Session Object is Null, then Offline is returned
                    // 
                    if (Server == null || Server.ServerConnector == null || Server.ServerConnector.Session == null)
                    {
                        return ServerStateEnum.Offline;
                    }
                    // Any remote failure while reading the state is logged as a warning and
                    // treated as Offline, the same answer given when no session exists.
                    serverState = Server.ServerConnector.Session.ServerState;
                    logger.Info("End - Determine ServerState. ServerState is <" + serverState + ">");
                    return serverState;

                }
                catch (Exception e)
                {
                    logger.Warn("ServerState throws an exception", e);
                    return ServerStateEnum.Offline;
                }
            }
        }

        /// <summary>
        /// Changed only by the DownloadStart and DownloadEnd status events from the server, not by
        /// Download itself.
        /// </summary>
        bool DownloadWasStarted;

        /// <summary>
        /// True, if approprate notification from the Server/Offline server was received. False, if no Notification was Received or a Error Communication Occurred.
        /// </summary>
        public bool IsDownloadStarted
        {
            get
            {
                return DownloadWasStarted;
            }
        }

        /// <summary>
        /// Returns the Result of the Liveness Check. 
        /// True, if the Server or Offline Server is alive. False, if the Server or Offline Server is not alive.
        /// </summary>
        public bool IsOnlineServerAlive
        {
            get
            {
                bool aliveCheckResult = false;
                try
                {
                    logger.Info("## Start of Server.AliveCheck");
                    // Same precedence as IsOnlineServerConnected: the remote AliveCheck runs only
                    // when the connection is not marked dead and a server exists. An exception
                    // from it is logged and gives false.
                    aliveCheckResult = !IsDead && (Server != null) ? Server.AliveCheck() : false;
                }
                catch (Exception ex)
                {
                    logger.Warn("## Server.AliveCheck failed with exception", ex);
                    aliveCheckResult = false;
                }
                logger.Info("## End of Server.AliveCheck. Return value is <" + aliveCheckResult.ToString() + ">");
                return aliveCheckResult;
            }
        }


        /// <summary>
        /// Returns the result of the check if a session exists. True, if a session exists. False, if a session doesn't exist.
        /// </summary>
        public bool SessionExist
        {
            get
            {
                // Returns true only when both the connector and its session are present; it does
                // not contact the server about whether that session is still valid.
                return (ServerConnector != null && ServerConnector.Session != null) ? true : false;
            }
        }


        #endregion

        #endregion

        #region all other Functions
        protected void InitRemotingChannel()
        {
            // The channel is built only once for each instance; later Connect calls reuse the
            // registered tcpChannel.
            if (tcpChannel == null)
            {

                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                // TypeFilterLevel.Low limits which types the binary formatter deserializes on
                // incoming remoting messages, on both the sink provider and the channel
                // properties.
                serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
                IDictionary properties = new Hashtable();
                // Port 0 lets the system choose a free port. The channel still needs a server sink
                // so that remote calls, such as DBAccessListener callbacks and status events, can
                // reach this client.
                properties["port"] = 0;
                properties["typeFilterLevel"] = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
                BinaryClientFormatterSinkProvider clientSinkProvider = new BinaryClientFormatterSinkProvider();
                tcpChannel = new TcpChannel(properties, clientSinkProvider, serverProvider);

                // Registers the channel process-wide for remoting, with the ensureSecurity
                // argument set to false.
                ChannelServices.RegisterChannel(tcpChannel, false);
            }
        }

        TcpChannel tcpChannel;
        /// <summary>
        /// Connect to server
        /// </summary>
        /// <param name="serverNameOrIP"></param>
        /// <param name="serverPort"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns>true, if login successful, false if credentials wrong</returns>
        public ConnectionResults Connect(string serverNameOrIP, int serverPort, string userName, string password)
        {
            // When a connection already exists, the connect-and-login block is skipped and the
            // credentials are not checked again. The method then refreshes the cached license
            // points and returns Success.
            if (!IsOnlineServerConnected)
            {
                try
                {
                    InitRemotingChannel();

                    // try to connect to the server (or get the connected one if already exists)
                    try
                    {
                        // The proxy gets the calling thread's UI culture before it connects.
                        EDIProxy.Instance.CulturInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
                        // A null server name or user name throws here; the inner catch reports
                        // that as NoServer.
                        logger.Info("ConnectToServer <" + serverNameOrIP.ToString() + "><" + serverPort.ToString() + "><" + userName.ToString() + ">");
                        Server =
                             EDIProxy.Instance.ConnectToServer(serverNameOrIP,
                                serverPort,
                                userName,
                                password,
                                false
                            );
                        if (Server != null)
                        {
                            // The subscription lets ServerOffline, DownloadStart and DownloadEnd
                            // reach SessionDataDistributor_ProjectStatusChanged. Disconnect and
                            // the ServerOffline branch remove it again.
                            Server.SessionDataDistributor.ProjectStatusChanged +=
                                new EventHandler<ProjectStatusChangedEvent>(SessionDataDistributor_ProjectStatusChanged);
                        }
                        else
                        {
                            return ConnectionResults.NoServer;
                        }
                    }
                    catch
                    {
                        return ConnectionResults.NoServer;
                    }

                    // An explicit login is made only when the proxy has not already logged in
                    // during ConnectToServer. A false result or an exception disconnects, which
                    // clears Server, before WrongLogin is returned.
                    if (Server != null && !Server.IsLogin)
                    {
                        try
                        {
                            if (!Server.ServerConnector.Session.Login(userName, password))
                            {
                                this.Disconnect();
                                return ConnectionResults.WrongLogin;
                            }
                        }
                        catch
                        {
                            this.Disconnect();
                            return ConnectionResults.WrongLogin;
                        }
                    }
                    // Clears the dead mark so that the connection and alive properties call the
                    // server again, and sets AliveCheckRunning on the proxy's ServerLibrary to
                    // false.
                    IsDead = false;
                    EDIProxy.Instance.ServerLibrary.AliveCheckRunning = false;
                }
                catch (Exception)
                {
                    return ConnectionResults.NoServer;
                }
            }

            // if successful load the user managemnt and the archive configuration
            if (IsOnlineServerConnected)
            {
                try
                {
                    if (ClientLicenseInfo != null)
                    {
                        // -1 is the marker for unknown license points, used when no license info
                        // exists or reading it throws.
                        GrantedLicensePoints = ClientLicenseInfo.GrantedLicensePoints;
                    }
                    else
                    {
                        GrantedLicensePoints = -1;
                    }
                }
                catch
                {
                    GrantedLicensePoints = -1;
                }
                return ConnectionResults.Success;
            }
            else
            {
                GrantedLicensePoints = -1;
                return ConnectionResults.ConnectFaild;
            }
        }

        void SessionDataDistributor_ProjectStatusChanged(object sender, ProjectStatusChangedEvent e)
        {
            // On ServerOffline the connection is first marked dead, so the connection and alive
            // properties turn false at once. The server is then disconnected, the handler detached
            // and the reference dropped. The later checks use only the event arguments, so they
            // still run after Server is null.
            if (e.ProjectStatus == ProjectStatus.ServerOffline)
            {
                logger.Info("## ProjectStatusChangedEvent is received with ServerOffline");
                this.isDead = true;
                Server.Disconnect(true, false, true);
                Server.SessionDataDistributor.ProjectStatusChanged -= new EventHandler<ProjectStatusChangedEvent>(SessionDataDistributor_ProjectStatusChanged);
                Server = null;
            }

            if (e.ProjectStatus == ProjectStatus.DownloadStart)
            {
                logger.Info("## ProjectStatusChangedEvent is received with DownloadStart");
                // DownloadWasStarted follows the server's notifications: true after DownloadStart,
                // false again after DownloadEnd.
                DownloadWasStarted = true;
            }
            if (e.ProjectStatus == ProjectStatus.DownloadEnd)
            {
                logger.Info("## ProjectStatusChangedEvent is received with DownloadEnd");
                DownloadWasStarted = false;
            }
        }

        /// <summary>
        /// login
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool Login(string username, string password)
        {
            bool retVal;
            // Returns false without a session and also when the remote Login throws, so a failure
            // and rejected credentials look the same to the caller.
            if ((ServerConnector != null) && (ServerConnector.Session != null))
            {
                retVal = false;
                try
                {
                    retVal = ServerConnector.Session.Login(username, password);

                }
                catch
                {
                    retVal = false;
                }


                return retVal;
            }
            return false;
        }


        //ServerConnectionChanged
        public delegate void ServerConnectionChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised by FireUserOrArchiveChanged with the container's project as sender, which may be
        /// null, and EventArgs.Empty.
        /// </summary>
        public event ServerConnectionChangedHandler ServerConnectionChanged;

        public void FireUserOrArchiveChanged()
        {
            // The event is raised only when at least one handler is attached.
            if (ServerConnectionChanged != null)
            {
                ServerConnectionChanged(project, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the rights of the user named in the download form, looked up in the loaded
        /// user-management configuration; without a configuration or matching user nothing is
        /// shown. Right names are collected across every group the user belongs to without
        /// duplicates, in first-seen order. Example: groups A {Read, Write} and B {Write, Admin}
        /// give Read, Write, Admin.
        /// </summary>
        protected void ShowUserRigts()
        {
            User user = null;
            List<UserGroup> userGrouplist = new List<UserGroup>();
            List<string> helpRightList = new List<string>();
            if (UserManagementConfiguration != null)
            {
                user = UserManagementConfiguration.GetUser(WorkbenchSingleton.Instance.WorkbenchView.FormDownload.UserName);
            }
            if (user != null)
            {
                System.Collections.ObjectModel.ReadOnlyCollection<UserGroup> listGroups = UserManagementConfiguration.ConfiguredUserGroups;
                foreach (UserGroup element in listGroups)
                {
                    if (user.IsMemberOf(element.ID))
                    {
                        userGrouplist.Add(element);
                    }
                }
                foreach (UserGroup use in userGrouplist)
                {
                    foreach (UserRight val in use.Rights.Values)
                    {
                        if (!helpRightList.Contains(val.Name))
                        {
                            helpRightList.Add(val.Name);
                        }
                    }
                }
                UserRightsDlg dlg = new UserRightsDlg(helpRightList);
                dlg.ShowDialog();
                // The dialog is shown modally, so it is disposed only after the user closes it.
                dlg.Dispose();
            }
        }

        /// <summary>
        /// Disconnects the communication object from server.
        /// </summary>
        public void Disconnect()
        {
            // The handler is detached first, so status events that arrive during teardown are not
            // handled here. Logout happens only when the server reports a login, and errors from
            // Logout and Disconnect are logged, not thrown. Server is set to null at the end in
            // every case.
            if (Server != null)
            {
                Server.SessionDataDistributor.ProjectStatusChanged -= new EventHandler<ProjectStatusChangedEvent>(SessionDataDistributor_ProjectStatusChanged);
                if (Server.IsLogin)
                {
                    try
                    {
                        logger.Info("## Logout from Server. Called in Disconnect");
                        Server.Logout();
                    }
                    catch (Exception err)
                    {
                        logger.Error("Logout crashed:  " + err.Message);
                    }
                }
                try
                {
                    Server.SessionDataDistributor.ProjectStatusChanged -= new EventHandler<ProjectStatusChangedEvent>(SessionDataDistributor_ProjectStatusChanged);
                    logger.Info("## Start - Disconnect from Server. Called in Disconnect");
                    Server.Disconnect(true, false, true);
                    logger.Info("## End - Disconnect from Server. Called in Disconnect");
                }
                catch (Exception err)
                {
                    logger.Error("Disconnect crashed:  " + err.Message);
                }
                Server = null;
            }
        }

        public void CheckAdminPanelChanges(bool reset)
        {
            // Asks about user management first and archive settings second, and only for a
            // configuration marked Dirty. Choosing Yes saves through SaveUserManagement or
            // SaveArchiveManagement.
            if (UserManagementConfiguration != null && UserManagementConfiguration.Dirty)
            {
                DialogResult dialogResult = MessageBox.Show(
                    Resources.msgUserManagement_SaveChangesQuestion,
                    Resources.msgUserManagement_Caption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning
                );

                if (dialogResult == DialogResult.Yes)
                {
                    SaveUserManagement();
                }
            }
            // reset UserManagement?
            if (reset)
            {
                UserManagementConfiguration = null;
            }

            if (ArchiveConfigManager != null && ArchiveConfigManager.Dirty)
            {
                DialogResult dialogResult = MessageBox.Show(
                    Resources.msgArchiveManagement_SaveChangesQuestion,
                    Resources.msgArchiveManagement_Caption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation
                );

                if (dialogResult == DialogResult.Yes)
                {
                    SaveArchiveManagement();
                }
            }
            // reset ArchiveManagement?
            if (reset)
            {
                ArchiveConfigManager = null;
            }
        }

        public System.Collections.ArrayList GetAllLogFiles()
        {
            // Without a session the result is null rather than an empty list.
            if (Session != null)
            {
                return Session.ProjectAccess.GetConfiguredLogFiles();
            }
            return null;
        }

        /// <summary>
        /// Loads a logfile from the server and saves it into the given local file
        /// </summary>
        /// <param name="TmpFileName">local file to save the log</param>
        /// <param name="FileNameNoPath">the filename of the log without a path</param>
        /// <returns></returns>
        public bool CreateTempLogFile(String TmpFileName, String FileNameNoPath)
        {
            // Copies the whole remote log stream into a buffer sized to its Length and writes it
            // to TmpFileName, which is created or overwritten. The result is true only when the
            // stream is not empty. An empty log leaves an empty local file and returns false, and
            // any exception, including a missing connection, also returns false.
            try
            {
                using (System.IO.Stream sr = ServerConnector.Session.ProjectAccess.GetLogFile(FileNameNoPath))
                using (System.IO.FileStream sw = new System.IO.FileStream(TmpFileName, System.IO.FileMode.Create))
                {
                    if (sr.Length > 0)
                    {
                        byte[] buf = new byte[sr.Length];
                        sr.Read(buf, 0, (int)sr.Length);
                        sw.Write(buf, 0, buf.Length);
                        sw.Close();
                        sr.Close();
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// The enum member's name is used as the role name. Example: UserRightEnum.DownloadToEdi is
        /// checked as the role "DownloadToEdi". Without a session the result is false; a remote
        /// exception is logged, shown to the user, and also gives false.
        /// </summary>
        public bool LoginUserHasTheRight(UserRightEnum userRight)
        {
            try
            {
                if (Session != null)
                {
                    return Session.IsCurrentPrincipalInRole(Enum.GetName(typeof(UserRightEnum), userRight));
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                ExceptionService.Show(e);
            }
            return false;
        }


        public bool RemoveProjectFromServer()
        {
            if (Session != null && Session.ProjectAccess != null)
            {
                // locked records whether Lock succeeded, so the catch tries an unlock only for a
                // lock this call holds. That includes a failure in Reset or in the first Unlock.
                bool locked = false;
                try
                {
                    Session.ProjectAccess.Lock();
                    locked = true;
                    Session.ProjectAccess.Reset();
                    Session.ProjectAccess.Unlock();
                    return true;
                }
                catch (Exception e)
                {
                    if (locked)
                    {
                        try
                        {
                            Session.ProjectAccess.Unlock();
                        }
                        catch
                        {
                            logger.Error("Unlock Crashed");
                        }
                    }
                    ExceptionService.Show(e);
                    return false;
                }
            }
            return false;
        }

        #endregion

        #region Admin-Panel Database Access

        /// <summary>
        /// Loads the configuration only when the logged-in user has the UserManagement right.
        /// Success assigns it through the setter, which raises the event. A denied right or an
        /// exception raises the event directly, so listeners refresh on every path; the result is
        /// true only when a configuration was loaded.
        /// </summary>
        public bool LoadUserManagement()
        {
            bool retVal = false;
            try
            {
                if (LoginUserHasTheRight(UserRightEnum.UserManagement))
                {
                    UserManagementConfiguration = ServerConnector.Session.DatabaseUserAccess.GetUserManagementConfiguration(null);
                    retVal = true;
                }
                else
                {
                    FireUserOrArchiveChanged();
                }
            }
            catch (Exception e)
            {
                ExceptionService.Show(e);
                FireUserOrArchiveChanged();
            }
            return retVal;
        }

        /// <summary>
        /// Locks the user database, writes the configuration, unlocks, and only then clears Dirty.
        /// A failure leaves Dirty set, so CheckAdminPanelChanges asks again. Without a session
        /// nothing is written and nothing is reported.
        /// </summary>
        public void SaveUserManagement()
        {
            try
            {
                if (Session != null)
                {
                    Session.DatabaseUserAccess.Lock();
                    Session.DatabaseUserAccess.SetUserManagementConfiguration(UserManagementConfiguration, null);
                    Session.DatabaseUserAccess.Unlock();
                    UserManagementConfiguration.Dirty = false;
                }
            }
            catch (Exception e)
            {
                // Releases a lock left by a failed write before the error is logged and shown.
                if (Session.DatabaseUserAccess.IsLocked)
                {
                    Session.DatabaseUserAccess.Unlock();
                }
                logger.Error(e.Message);
                ExceptionService.Show(e);
            }
        }

        /// <summary>
        /// The same pattern as LoadUserManagement, with the ConfigureArchive right. If the right is
        /// granted but no session exists, the result is false and no event is raised.
        /// </summary>
        public bool LoadArchiveManagement()
        {
            bool retVal = false;
            try
            {
                if (LoginUserHasTheRight(UserRightEnum.ConfigureArchive))
                {
                    if (Session != null)
                    {
                        ArchiveConfigManager = Session.DatabaseConfigAccess.GetArchiveConfig();
                        retVal = true;
                    }
                }
                else
                {
                    FireUserOrArchiveChanged();
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                ExceptionService.Show(e);
                FireUserOrArchiveChanged();
            }
            return retVal;
        }

        /// <summary>
        /// Writes the archive configuration under the database config lock and passes dBListener,
        /// so log messages from the database during the write reach the user. Dirty is cleared only
        /// after the unlock succeeds.
        /// </summary>
        public void SaveArchiveManagement()
        {
            try
            {
                if (ServerConnector != null && ServerConnector.Session != null)
                {
                    Session.DatabaseConfigAccess.Lock();
                    Session.DatabaseConfigAccess.SetArchiveConfig(ArchiveConfigManager, dBListener);
                    Session.DatabaseConfigAccess.Unlock();
                    ArchiveConfigManager.Dirty = false;
                    ArchiveConfigManager.Dirty = false;
                }
            }
            catch (Exception e)
            {
                if (Server.ServerConnector.Session.DatabaseConfigAccess.IsLocked)
                {
                    Server.ServerConnector.Session.DatabaseConfigAccess.Unlock();
                }
                logger.Error(e.Message);
                ExceptionService.Show(e);
            }
        }

        /// <summary>
        /// Clears the runtime database under the config lock, with dBListener receiving the
        /// database's messages. A failure unlocks if still locked, then logs the error and shows
        /// it.
        /// </summary>
        public void EmptyRuntimeDatabase()
        {
            try
            {
                if (Session != null)
                {
                    Session.DatabaseConfigAccess.Lock();
                    Session.DatabaseConfigAccess.ClearRuntimeDataBase(dBListener);
                    Session.DatabaseConfigAccess.Unlock();
                }
            }
            catch (Exception e)
            {
                if (Session.DatabaseConfigAccess.IsLocked)
                {
                    Session.DatabaseConfigAccess.Unlock();
                }
                logger.Error(e.Message);
                ExceptionService.Show(e);
            }
        }

        /// <summary>
        /// Same lock, clear and unlock sequence as EmptyRuntimeDatabase, applied to the archive
        /// database.
        /// </summary>
        public void EmptyArchiveDatabase()
        {
            try
            {
                if (Session != null)
                {
                    Session.DatabaseConfigAccess.Lock();
                    Session.DatabaseConfigAccess.ClearArchiveDatabase(dBListener);
                    Session.DatabaseConfigAccess.Unlock();
                }
            }
            catch (Exception e)
            {
                if (Session.DatabaseConfigAccess.IsLocked)
                {
                    Session.DatabaseConfigAccess.Unlock();
                }
                logger.Error(e.Message);
                ExceptionService.Show(e);
            }
        }

        /// <summary>
        /// The file name is passed to RestoreArchive unchanged, and no listener is given, so no
        /// database log messages come back during the restore.
        /// </summary>
        public void ImportArchive(String filename)
        {
            try
            {
                if (Session != null)
                {
                    Session.DatabaseConfigAccess.Lock();
                    Session.DatabaseConfigAccess.RestoreArchive(filename, null);
                    Session.DatabaseConfigAccess.Unlock();
                }
            }
            catch (Exception e)
            {
                if (Session.DatabaseConfigAccess.IsLocked)
                {
                    Session.DatabaseConfigAccess.Unlock();
                }
                logger.Error(e.Message);
                ExceptionService.Show(e);
            }
        }

        #endregion

        #region Task functionality

        /// <summary>
        /// Asks the server to run the task by its ID, stamped with the current UTC time. The result
        /// is true once the call returns. Without a session or object access it is false; an
        /// exception, including a null task, is logged, shown to the user, and also gives false.
        /// </summary>
        public bool ExecuteTask(Task selectedTask)
        {
            try
            {
                if (Session != null && Session.ObjectAccess != null)
                {
                    Session.ObjectAccess.ExecuteTaskById(selectedTask.ID, DateTime.UtcNow);
                    return true;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                ExceptionService.ShowMessageAndDetails(Resources.msgTaskCouldNotBeConducted, e.Message, e, false);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// True only when the server's project GUID and version both equal the active project's.
        /// Example: server version 5 with GUID G against local version 5 with GUID G gives true;
        /// local version 4 gives false. Missing version info or any exception gives false.
        /// </summary>
        public bool CompareServerVersion(MainForm mainForm)
        {
            int ServerProjectVersion = -1;
            Guid ServerProjectGuid = Guid.Empty;
            try
            {
                if ((Session != null) && (Session.ProjectAccess != null) && (Session.ProjectAccess.GetServerVersionInfo() != null))
                {
                    ServerProjectVersion = Session.ProjectAccess.GetServerVersionInfo().ServerVersion;
                    ServerProjectGuid = Session.ProjectAccess.GetServerVersionInfo().ServerProjectGuid;
                }
                else
                {
                    return false;
                }
                int daProjectVersion = mainForm.MainPresenter.ActiveProjectContainer.Project.ServerVersion;
                Guid DaGuid = mainForm.MainPresenter.ActiveProjectContainer.Project.Guid;
                if (ServerProjectGuid.Equals(DaGuid) && (ServerProjectVersion == daProjectVersion))
                {
                    return true;
                }
            }
            catch (Exception e2)
            {
                logger.Error("GetServerVersionInfo() exeption  : " + e2.Message);
            }
            return false;
        }

        /// <summary>
        /// Downloads the container's project to the server. It connects first if needed, refuses
        /// when project access is locked, requires the DownloadToEdi right and prepared devices,
        /// compares the server project with the active project, locks, may reset a different
        /// project after the user confirms, transfers, and unlocks. The result is true only when
        /// the transfer succeeded and the server then reports Running. ErrorString carries a
        /// message for most early failures.
        /// </summary>
        public bool Download(string serverNameOrIP, int serverPort, string username, string password, DownloadListener downloadListener, MainForm mainForm, out string ErrorString)
        {
            DownloadFailed = false;

            ErrorString = "";
            ConnectionResults connectionSucceeded = ConnectionResults.ConnectFaild;
            bool newOnline = false;
            bool projectDownloadSuccesfull = false;

            // newOnline records whether this call opens the connection; only such a connection is
            // closed again before the method returns.
            if (IsOnlineServerConnected)
            {
                newOnline = false;
                if (mainForm.FrmDownloadRunning != null)
                {
                    mainForm.FrmDownloadRunning.AfterConnect = true;
                }
            }
            else  // we need to connect first
            {
                newOnline = true;
                if (mainForm.FrmDownloadRunning != null)
                {
                    mainForm.FrmDownloadRunning.Messages = Resources.msgUploadConnecting;
                    ErrorString = Resources.msgUploadConnecting;
                }
                try
                {
                    mainForm.StatusBar_ShowText(Resources.msgUploadConnecting + " \n\n");
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgUploadConnecting;
                    }

                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.AfterConnect = false;
                    }

                    // Success has no case in the switch, so control continues past it; each
                    // failure result updates the form and status bar and returns false.
                    connectionSucceeded = this.Connect(serverNameOrIP, serverPort, username, password);

                    switch (connectionSucceeded)
                    {
                        case ConnectionResults.ConnectFaild:

                            mainForm.DownloadIsRunning = false;
                            mainForm.StatusBar_ShowText(Resources.msgUploadCannotConnect + " \n\n");
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.Messages = Resources.msgUploadCannotConnect;
                                mainForm.FrmDownloadRunning.EnableCloseButton = true;
                            }
                            ErrorString = Resources.msgUploadCannotConnect;
                            mainForm.DownloadIsRunning = false;
                            mainForm.DownloadDialogOpen = false;
                            return false;

                        case ConnectionResults.WrongLogin:
                            mainForm.StatusBar_ShowText(Resources.msgUsernamePasswordWrong + " \n\n");
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.Messages = Resources.msgUsernamePasswordWrong;
                                ErrorString = Resources.msgUsernamePasswordWrong;
                                mainForm.FrmDownloadRunning.EnableCloseButton = true;
                            }
                            mainForm.DownloadIsRunning = false;
                            mainForm.DownloadDialogOpen = false;
                            return false;

                        case ConnectionResults.NoServer:
                            mainForm.StatusBar_ShowText(Resources.msgUploadCannotConnect + " \n\n");
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.Messages = Resources.msgUploadCannotConnect;
                                ErrorString = Resources.msgUploadCannotConnect;
                                mainForm.FrmDownloadRunning.EnableCloseButton = true;
                            }
                            mainForm.DownloadIsRunning = false;
                            mainForm.DownloadDialogOpen = false;
                            return false;
                    }
                }
                catch
                {
                    // Reached when Connect or the form updates throw; the form is reset and a
                    // connection opened here is closed.
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.AfterConnect = true;
                    }
                    mainForm.DownloadIsRunning = false;
                    mainForm.DownloadDialogOpen = false;
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgUploadCannotConnect;
                        ErrorString = Resources.msgUploadCannotConnect;
                        mainForm.FrmDownloadRunning.EnableCloseButton = true;
                    }
                    if (newOnline)
                    {
                        this.Disconnect();
                    }
                    return false;
                }
                if (mainForm.FrmDownloadRunning != null)
                {
                    mainForm.FrmDownloadRunning.AfterConnect = true;
                }
            }
            if (Session != null)
            {
                try
                {
                    // A locked project access means another operation is holding the project, so
                    // the download stops before the rights check.
                    if (Session.ProjectAccess.IsLocked)
                    {
                        mainForm.DownloadIsRunning = false;
                        mainForm.StatusBar_ShowText(Resources.msgDownloadIsRunning);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadIsRunning;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        return false;
                    }


                    // we've to check the user download rights
                    mainForm.StatusBar_ShowText(Resources.msgCheckingUserRights + " \n\n");
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgCheckingUserRights;
                    }

                    // The right is checked on the server for the logged-in session, not from the
                    // credentials passed in.
                    bool loginSucceeded = this.LoginUserHasTheRight(UserRightEnum.DownloadToEdi);
                    if (!loginSucceeded)
                    {
                        mainForm.StatusBar_ShowText(Resources.msgDownloadFailed + " : " + Resources.msgUserNotAllowed);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadFailed + " : " + Resources.msgUserNotAllowed;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        ErrorString = Resources.msgDownloadFailed + " : " + Resources.msgUserNotAllowed;
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        return false;
                    }
                    try
                    {
                        mainForm.StatusBar_ShowText(Resources.msgCheckDevicesFree);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgCheckDevicesFree;
                        }
                        IList<string> devicesBussy;
                        // A false result, or an exception in the catch below, is reported as busy
                        // devices and aborts the download.
                        bool devicesBussyVAriable = Session.ProjectAccess.AreDevicesPreparedForDownload(out devicesBussy);
                        if (!devicesBussyVAriable)
                        {
                            logger.Info("Download: The devices are bussy. No download is possible");
                            mainForm.StatusBar_ShowText(Resources.MsgDevicesBusy);
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.Messages = Resources.MsgDevicesBusy;
                                mainForm.FrmDownloadRunning.EnableCloseButton = true;
                            }
                            ErrorString = Resources.MsgDevicesBusy;
                            if (newOnline)
                            {
                                this.Disconnect();  // we don't need the connection any more
                            }
                            return false;
                        }
                        else
                        {
                            logger.Info("Download: The devices are ready for download");
                        }
                    }
                    catch
                    {
                        logger.Info("Download: The devices are bussy. No download is possible");
                        mainForm.StatusBar_ShowText(Resources.MsgDevicesBusy);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.MsgDevicesBusy;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        ErrorString = Resources.MsgDevicesBusy;
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        return false;
                    }


                    mainForm.StatusBar_ShowText(Resources.msgStartDownload);
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgStartDownload;
                    }
                    try
                    {
                        // License points are refreshed before the transfer, with -1 when they
                        // cannot be read, and the power-tag display is updated with the new value.
                        GrantedLicensePoints = Session.LicenseState.GrantedLicensePoints;
                    }
                    catch
                    {
                        logger.Error("Exception: Session.LicenseState.GrantedLicensePoints");
                        GrantedLicensePoints = -1;
                    }
                    mainForm.UpdatePowerTagsDisplay(false);

                    #region Project Guid and version handling
                    mainForm.StatusBar_ShowText(Resources.msgCheckProjectVersion);
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgCheckProjectVersion;
                    }
                    // The defaults -1 and Guid.Empty stand for unavailable version info. With an
                    // empty server GUID the comparison below always takes the download path,
                    // because an active project with an empty GUID has already been rejected.
                    int ServerProjectVersion = -1;
                    Guid ServerProjectGuid = Guid.Empty;
                    try
                    {
                        if ((Session != null) && (Session.ProjectAccess != null) && (Session.ProjectAccess.GetServerVersionInfo() != null))
                        {
                            ServerProjectVersion = Session.ProjectAccess.GetServerVersionInfo().ServerVersion;
                            ServerProjectGuid = Session.ProjectAccess.GetServerVersionInfo().ServerProjectGuid;
                        }
                    }
                    catch (Exception err)
                    {
                        ServerProjectVersion = -1;
                        ServerProjectGuid = Guid.Empty;
                        logger.Error("GetServerVersionInfo() exeption  : " + err.Message);
                    }

                    // change the Project
                    int daProjectVersion;
                    daProjectVersion = mainForm.MainPresenter.ActiveProjectContainer.Project.ServerVersion;
                    Guid DaGuid = mainForm.MainPresenter.ActiveProjectContainer.Project.Guid;
                    // A project without a GUID cannot be matched with the server's project, so the
                    // download stops here.
                    if (DaGuid.Equals(Guid.Empty))
                    {
                        ErrorString = Resources.txtProjectGUIDEmpty;
                        mainForm.StatusBar_ShowText(Resources.txtProjectGUIDEmpty);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.txtProjectGUIDEmpty;
                        }
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        return false;
                    }
                    else
                    {
                        // Downloads when the server holds another project, or the same project at
                        // a version not newer than the local one. Example: same GUID, server 7 and
                        // local 7 downloads; server 8 and local 7 goes to the version-problem
                        // branch; a different GUID downloads at any version.
                        if (!(ServerProjectGuid.Equals(DaGuid)) || (ServerProjectVersion <= daProjectVersion))
                        {
                            try
                            {
                                // The project lock is taken before the user is asked, so no other
                                // operation can change the server project while the dialog is
                                // open.
                                Session.ProjectAccess.Lock();
                                // The warning appears only when the server reports a real project
                                // that differs; an empty server GUID skips the question.
                                if (ServerProjectGuid != Guid.Empty && !(ServerProjectGuid.Equals(DaGuid)))
                                {
                                    DialogResult answer = MessageBox.Show(Resources.msgOtherProjectInServer, Resources.msgDownloadWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                    if (answer == DialogResult.Yes)
                                    {
                                        try
                                        {
                                            mainForm.StatusBar_ShowText(Resources.msgRemoveOldProject);
                                            if (mainForm.FrmDownloadRunning != null)
                                            {
                                                mainForm.FrmDownloadRunning.Messages = Resources.msgRemoveOldProject;
                                            }
                                            // An exception from Reset is logged and rethrown to
                                            // the surrounding catch. That catch reports it with
                                            // the user-not-allowed message and releases the lock.
                                            Session.ProjectAccess.Reset();
                                        }
                                        catch
                                        {
                                            logger.Error("Exception: Session.ProjectAccess.Reset()");
                                            throw;
                                        }
                                    }
                                    else
                                    {
                                        // When the user declines, the lock is released, a
                                        // connection opened by this call is logged out and closed,
                                        // and the download ends as aborted.
                                        if (Session.ProjectAccess.IsLocked)
                                        {
                                            Session.ProjectAccess.Unlock();
                                        }
                                        if (newOnline)
                                        {
                                            this.Session.Logout();
                                            this.Disconnect();
                                        }
                                        if (mainForm.FrmDownloadRunning != null)
                                        {
                                            mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadAborted;
                                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                        }
                                        mainForm.StatusBar_ShowText(Resources.msgDownloadAborted);
                                        if (newOnline)
                                        {
                                            this.Disconnect();  // we don't need the connection any more
                                        }
                                        return false;
                                    }
                                }
                            }
                            catch
                            {
                                // Catches failures of Lock and of the rethrown Reset alike and
                                // reports both as not allowed, after releasing any lock that is
                                // still held.
                                logger.Error("Exception: Session.ProjectAccess.Lock()");
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadFailed + " : " + Resources.msgUserNotAllowed;
                                    mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                }
                                mainForm.StatusBar_ShowText(Resources.msgDownloadFailed + " : " + Resources.msgUserNotAllowed);
                                if (Session.ProjectAccess.IsLocked)
                                {
                                    Session.ProjectAccess.Unlock();
                                }
                                if (newOnline)
                                {
                                    this.Disconnect();
                                }
                                return false;
                            }

                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.UpdatedLicenseInfo();
                            }
                            try
                            {
                                // Sends the project from the container given to the constructor. A
                                // failed download does not throw; it is detected through
                                // DownloadSuccessful, and the lock is released in both cases.
                                Session.ProjectAccess.Download(project, downloadListener);
                                if (Session.ProjectAccess.DownloadSuccessful)
                                {
                                    logger.Info("Download was succesfull to EDI");
                                }
                                else
                                {
                                    logger.Error("Download to EDI failed");
                                    DownloadFailed = true;
                                }

                                Session.ProjectAccess.Unlock();
                            }
                            catch
                            {
                                // A throw in Download or Unlock releases the lock if it is still
                                // held and closes a connection opened here, each in its own try so
                                // that one failure does not skip the other.
                                logger.Error("Download or Unlock Crashed");
                                try
                                {
                                    if (Session.ProjectAccess.IsLocked)
                                    {
                                        Session.ProjectAccess.Unlock();
                                    }
                                }
                                catch
                                {
                                    logger.Error("Unlock Crashed");
                                }
                                try
                                {
                                    if (newOnline)
                                    {
                                        this.Disconnect();
                                    }
                                }
                                catch
                                {
                                    logger.Error("Disconnect Crashed");
                                }
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadFailed;
                                    mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                }
                                mainForm.StatusBar_ShowText(Resources.msgDownloadFailed);
                                return false;
                            }
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.UpdatedLicenseInfo();
                            }

                            #region read Server Version Info
                            try
                            {
                                // Only the versions are read again after the transfer;
                                // ServerProjectGuid keeps the value read before the download.
                                if ((Session != null) && (Session.ProjectAccess != null) && (Session.ProjectAccess.GetServerVersionInfo() != null))
                                {
                                    ServerProjectVersion = Session.ProjectAccess.GetServerVersionInfo().ServerVersion;
                                    daProjectVersion = mainForm.MainPresenter.ActiveProjectContainer.Project.ServerVersion;
                                }
                            }
                            catch (Exception err)
                            {
                                ServerProjectVersion = -1;
                                ServerProjectGuid = Guid.Empty;
                                logger.Error("GetServerVersionInfo() exeption  : " + err.Message);
                            }
                            #endregion

                            if (!DownloadFailed)
                            {
                                // The local project is marked as downloaded with the server's new
                                // version when the GUIDs differ or the server version is at least
                                // the local one. Example: before the transfer both are 7;
                                // afterwards the server reports 8, so ProjectIsDownloaded(8) is
                                // called.
                                if (!(ServerProjectGuid.Equals(DaGuid)) || (ServerProjectVersion >= daProjectVersion))
                                {

                                    logger.Info("Change Download Version");
                                    mainForm.MainPresenter.ActiveProjectContainer.Project.ProjectIsDownloaded(ServerProjectVersion);
                                    if (mainForm.FrmDownloadRunning != null)
                                    {
                                        mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadFinished;
                                    }
                                    mainForm.StatusBar_ShowText(Resources.msgDownloadFinished);
                                    projectDownloadSuccesfull = true;
                                }
                            }

                            // Even after a successful transfer, the result is true only when the
                            // server state is Running; any other state is reported as a failed
                            // download.
                            if ((!DownloadFailed) && (Session != null) && (Session.ServerState == ServerStateEnum.Running))
                            {
                                logger.Info("Download is finished");
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadFinished;
                                }
                                mainForm.StatusBar_ShowText(Resources.msgDownloadFinished);
                                projectDownloadSuccesfull = true;
                            }
                            else
                            {
                                mainForm.DownloadIsRunning = false;
                                logger.Error("Download failed");
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadFailed + " : " + Resources.msgDownloadIsRunning;
                                }
                                mainForm.StatusBar_ShowText(Resources.msgDownloadFailed);
                                if (newOnline)
                                {
                                    this.Disconnect();
                                }
                                return false;
                            }

                        }
                        else
                        {
                            // Reached when the server holds the same project at a newer version
                            // than the local one; nothing is locked or transferred.
                            mainForm.DownloadIsRunning = false;
                            mainForm.StatusBar_ShowText(Resources.msgDownloadVerProblem);
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                mainForm.FrmDownloadRunning.Messages = Resources.msgDownloadVerProblem;
                            }
                            if (newOnline)
                            {
                                this.Disconnect();  // we don't need the connection any more
                            }
                            return false;
                        }
                        #endregion
                    }
                }
                catch (Exception)
                {
                    // Any other exception inside the download steps leaves the result false and
                    // continues to the final unlock below.
                    logger.Error("Exception Unknow");
                    mainForm.StatusBar_ShowText(Resources.msgDownloadFailed);
                    projectDownloadSuccesfull = false;
                }

                try
                {
                    // A last unlock covers paths that left the lock held, for example an exception
                    // after Lock.
                    if (Session.ProjectAccess.IsLocked)
                    {
                        Session.ProjectAccess.Unlock();
                    }
                }
                catch
                {
                    logger.Error("Exception : Session.ProjectAccess.Unlock()");
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.EnableCloseButton = true;
                    }
                    if (newOnline)
                    {
                        this.Disconnect();
                    }
                    return false;
                }

                // A connection opened by this call is closed once the download has finished.
                if (newOnline)
                {
                    this.Disconnect();  // we don't need the connection any more
                }
                mainForm.DownloadIsRunning = true;
            }

            // The close button is enabled before every return that reaches this point, including
            // the case where no session existed after connecting.
            if (mainForm.FrmDownloadRunning != null)
            {
                mainForm.FrmDownloadRunning.EnableCloseButton = true;
            }
            return projectDownloadSuccesfull;
        }



        /// <summary>
        /// Retrieves the server's project into UploadProject. It connects and logs in first if
        /// needed, requires the DownloadToEdi right, refuses when project access is locked,
        /// refreshes license points, locks, receives the project, marks it Downloaded and unlocks.
        /// The result is true only when the server then reports Running; callers read the project
        /// from the UploadProject property.
        /// </summary>
        public bool Upload(
                                   string serverNameOrIP,
                                   int serverPort,
                                   string username,
                                   string password,
                                   DownloadListener downloadListener,
                                   MainForm mainForm)
        {
            ConnectionResults connectionSucceeded = ConnectionResults.ConnectFaild;
            bool newOnline = false;
            // Cleared first, so UploadProject is null unless this call receives a project.
            uploadProject = null;
            mainForm.DownloadIsRunning = false;  // we are not yet downloadig so we can be disturbed by a Alive Check etc
            bool uploadProjectSuccesfull = false;
            if (IsOnlineServerConnected)
            {
                newOnline = false;
                if (mainForm.FrmDownloadRunning != null)
                {
                    mainForm.FrmDownloadRunning.AfterConnect = true;
                }
            }
            else  // we need to connect first
            {
                newOnline = true;
                try
                {
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgUploadConnecting;
                    }

                    try
                    {
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.AfterConnect = false;
                        }
                        // Connect already closes the connection on a wrong login, so the
                        // WrongLogin case below only reports the failure.
                        connectionSucceeded = this.Connect(serverNameOrIP, serverPort, username, password);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.AfterConnect = true;
                        }

                        switch (connectionSucceeded)
                        {
                            case ConnectionResults.ConnectFaild:
                                mainForm.StatusBar_ShowText(Resources.msgUploadCannotConnect + " \n\n");
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgUploadCannotConnect;
                                }
                                mainForm.DownloadIsRunning = false;
                                return false;

                            case ConnectionResults.WrongLogin:
                                mainForm.StatusBar_ShowText(Resources.msgUsernamePasswordWrong + " \n\n");
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgUsernamePasswordWrong;
                                }
                                return false;

                            case ConnectionResults.NoServer:
                                mainForm.StatusBar_ShowText(Resources.msgUploadCannotConnect + " \n\n");
                                if (mainForm.FrmDownloadRunning != null)
                                {
                                    mainForm.FrmDownloadRunning.Messages = Resources.msgUploadCannotConnect;
                                    mainForm.FrmDownloadRunning.EnableCloseButton = true;
                                }
                                mainForm.DownloadIsRunning = false;
                                return false;
                        }
                    }
                    catch
                    {
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.AfterConnect = true;
                        }
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUploadCannotConnect;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        mainForm.DownloadIsRunning = false;
                        return false;
                    }

                    try
                    {
                        // A second explicit login with the same credentials follows Connect; a
                        // rejection or an exception shows a message box and disconnects before
                        // returning false.
                        if (!Session.Login(username, password))
                        {
                            mainForm.StatusBar_ShowText(Resources.msgUsernamePasswordWrong + " \n\n");
                            if (mainForm.FrmDownloadRunning != null)
                            {
                                mainForm.FrmDownloadRunning.Messages = Resources.msgUsernamePasswordWrong;
                                mainForm.FrmDownloadRunning.EnableCloseButton = true;
                            }
                            MessageBox.Show(Resources.msgUsernamePasswordWrong, Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            mainForm.DownloadIsRunning = false;
                            Disconnect();
                            return false;
                        }
                    }
                    catch
                    {
                        mainForm.DownloadIsRunning = false;
                        this.Disconnect();
                        mainForm.StatusBar_ShowText(Resources.msgUsernamePasswordWrong + "\n\n");
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUsernamePasswordWrong;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        MessageBox.Show(Resources.msgUsernamePasswordWrong, Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
                catch (Exception err)
                {
                    // This catch does not return; execution continues to the session check below,
                    // which returns false when no session exists.
                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgUploadNotPossible;
                    }
                    MessageBox.Show(Resources.dlgConnectEDI_CannotConnect, Resources.dlgConnectEDI_Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    mainForm.StatusBar_ShowText(Resources.msgUploadNotPossible + " \n\n" + err.Message);
                }
            }
            if (Session != null)
            {
                try
                {
                    // we've to check the user download rights
                    bool loginSucceeded = this.LoginUserHasTheRight(UserRightEnum.DownloadToEdi);
                    // The upload requires the same DownloadToEdi right as a download, checked for
                    // the logged-in session.
                    if (!loginSucceeded)
                    {
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUploadFailed + " : " + Resources.msgUserNotAllowed;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        mainForm.StatusBar_ShowText(Resources.msgUploadFailed + " : " + Resources.msgUserNotAllowed);
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        mainForm.DownloadIsRunning = false;
                        return false;
                    }

                    // A locked project access means another transfer holds the project, so the
                    // upload stops before taking the lock.
                    if (Session.ProjectAccess.IsLocked)
                    {
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUploadIsRunning;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        mainForm.StatusBar_ShowText(Resources.msgUploadIsRunning);
                        mainForm.DownloadIsRunning = false;
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        return false;
                    }


                    if (mainForm.FrmDownloadRunning != null)
                    {
                        mainForm.FrmDownloadRunning.Messages = Resources.msgStartUpload;
                    }
                    mainForm.StatusBar_ShowText(Resources.msgStartUpload);

                    try
                    {
                        mainForm.StatusBar_ShowText(Resources.msgGetLicenseInfo);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgGetLicenseInfo;
                        }
                        GrantedLicensePoints = Session.LicenseState.GrantedLicensePoints;
                    }
                    catch
                    {
                        GrantedLicensePoints = -1;
                    }
                    mainForm.UpdatePowerTagsDisplay(false);

                    try
                    {
                        // Failing to take the lock is reported as not allowed, and a connection
                        // opened here is closed.
                        Session.ProjectAccess.Lock();
                    }
                    catch
                    {
                        mainForm.StatusBar_ShowText(Resources.msgUploadFailed + " : " + Resources.msgUserNotAllowed);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUploadFailed + " : " + Resources.msgUserNotAllowed;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        if (newOnline)
                        {
                            this.Disconnect();  // we don't need the connection any more
                        }
                        mainForm.DownloadIsRunning = false;
                        return false;
                    }
                    // DownloadIsRunning is true only while UploadProject runs, and the download
                    // dialog is marked open.
                    mainForm.DownloadIsRunning = true;
                    mainForm.DownloadDialogOpen = true;
                    uploadProject = Session.ProjectAccess.UploadProject();
                    // The received project is marked Downloaded, since it matches what the server
                    // already holds.
                    uploadProject.Downloaded = true;

                    mainForm.DownloadIsRunning = false;  // we are not yet downloadig so we can be disturbed by a Alive Check etc
                    if (Session.ProjectAccess.IsLocked)
                    {
                        Session.ProjectAccess.Unlock();
                    }


                    // A project was received, but the result is true only when the server also
                    // reports Running; otherwise the upload is reported as still running and the
                    // result stays false.
                    if ((Session != null) && (Session.ServerState == ServerStateEnum.Running))
                    {
                        mainForm.StatusBar_ShowText(Resources.msgUploadFinished);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUploadFinished;
                        }
                        mainForm.DownloadIsRunning = false;
                        if (Session.ProjectAccess.IsLocked)
                        {
                            Session.ProjectAccess.Unlock();
                        }
                        uploadProjectSuccesfull = true;

                    }
                    else
                    {
                        mainForm.StatusBar_ShowText(Resources.msgUploadIsRunning);
                        if (mainForm.FrmDownloadRunning != null)
                        {
                            mainForm.FrmDownloadRunning.Messages = Resources.msgUploadIsRunning;
                            mainForm.FrmDownloadRunning.EnableCloseButton = true;
                        }
                        mainForm.DownloadIsRunning = false;
                        uploadProjectSuccesfull = false;


                    }
                }
                catch (Exception ex)
                {
                    // Exceptions in the upload steps are only logged; the unlock and the
                    // disconnect below still run.
                    logger.Error(ex.Message);
                }
                // A last unlock covers paths where an exception left the project access locked.
                if (Session.ProjectAccess.IsLocked)
                {
                    Session.ProjectAccess.Unlock();
                }
                // A connection opened by this call is logged out and closed, leaving the received
                // project in UploadProject.
                if (newOnline)
                {
                    mainForm.DownloadIsRunning = false;
                    Session.Logout();
                    this.Disconnect();  // we don't need the connection any more
                }

            }
            // False unless the server reported Running after the project was received.
            return uploadProjectSuccesfull;
        }
    }
}
