/*
 * Keeps a .NET Remoting connection to one server described by a ServerInformation and handles
 * logging a user in and out on it. Connect arms a one-shot System.Threading.Timer whose callback,
 * OnConnectionTimer, finds or registers this side's channel (GetExistingChannel, CreateChannel),
 * calls ServerConnector.Connect with the shared session listener and hands the resulting session
 * to the SessionDataDistributor. If that fails and auto-retry is on, the callback rearms the same
 * timer with a growing delay. ConnectSynchron runs the same callback on the caller's thread. The
 * flags connecting, connected and login, and the reconnectionTimer field, are shared between
 * callers and the timer thread. Login needs the ServerConnector session, so it only has an effect
 * after a connection succeeds.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Ipc;
using System.Collections;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters;

using log4net;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// EDIServer connects and disonnects the EDISessionListener and is responsible for login and logout of the current user.
    /// 
    /// ServerConnector is the interface to the Server and creates the Sessionmanger which creates individual sessions. 
    /// ServerConnector is created once and stays alive until the program is closed.
    /// </summary>
    public class EDIServer
    {
        #region Constants
        /// <summary>
        /// One registered channel name per protocol; GetExistingChannel looks channels up by these
        /// names, so a channel registered once is reused on later connects until Disconnect
        /// unregisters it.
        /// </summary>
        private const string tcpChannelName = "Siemens.Automation.PMC.HMI.Base.EDIProxy.TcpChannel";
        private const string httpChannelName = "Siemens.Automation.PMC.HMI.Base.EDIProxy.HttpChannel";
        private const string ipcChannelName = "Siemens.Automation.PMC.HMI.Base.EDIProxy.IpcChannel";
        /// <summary>
        /// Configuration key read by CreateChannel; its value is in seconds, defaults to 30, and is
        /// multiplied by 1000 for the channel's "timeout" property.
        /// </summary>
        private const string remotingTimeoutString = "Remoting.Timeout";
        /// <summary>
        /// First local port CreateChannel tries; it moves up by one for each port found in use.
        /// </summary>
        private const int startPort = 8889;
        #endregion

        /// <summary>
        /// The call runs in a static field initializer, so the method handed to GetLoggerName is
        /// EDIServer's type constructor.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodInfo.GetCurrentMethod()));
        /// <summary>
        /// Both credentials start empty; Login uses them directly only when both are non-empty,
        /// otherwise it prompts with the login form.
        /// </summary>
        private string userName = String.Empty;
        private string password = String.Empty;
        /// <summary>
        /// Replaced by Update; every connect, channel lookup and log message reads the current
        /// value.
        /// </summary>
        private ServerInformation serverInformation;
        /// <summary>
        /// True from the start of a connect until an attempt succeeds or fails without retry; while
        /// true, Connect does not start a second timer.
        /// </summary>
        private bool connecting;
        /// <summary>
        /// Set only after ServerConnector.Connect returns and the session is handed on; Disconnect
        /// does its teardown only when this is true.
        /// </summary>
        private bool connected;
        private bool login;
        /// <summary>
        /// Re-entry guard: Login pumps window messages through the modal form and
        /// Application.DoEvents, so a UI event can call Login again while it runs; such a nested
        /// call returns false.
        /// </summary>
        private bool isLoggingIn;
        /// <summary>
        /// Set as soon as a login attempt begins and cleared only on success, so after a failed or
        /// cancelled login later Login calls do nothing until the IsLoggedOut setter clears it.
        /// </summary>
        private bool isLoggedOut;
        /// <summary>
        /// Last autoRetry value given to Connect or ConnectSynchron; Update and Reconnect reuse it.
        /// </summary>
        private bool connectAutoRetry;
        /// <summary>
        /// Drives the retry delay in OnConnectionTimer; reset to zero when a connect starts, on
        /// success and on Disconnect.
        /// </summary>
        private int failedConnectionCount;
        private ServerConnector serverConnector;
        private EDISessionListener sessionListener;
        /// <summary>
        /// One-shot timer (period -1) that OnConnectionTimer rearms itself; when this field is null
        /// the callback returns without trying.
        /// </summary>
        private System.Threading.Timer reconnectionTimer;
        private object lockObject = new object();
        private SessionDataDistributor sessionDataDistributor;

        public ServerConnector ServerConnector
        {
            get { return serverConnector; }
            set { serverConnector = value; }
        }

        /// <summary>
        /// The setter is the only way shown to re-enable Login after a failed or cancelled attempt
        /// has left the flag true.
        /// </summary>
        public bool IsLoggedOut
        {
            get { return isLoggedOut; }
            set { isLoggedOut = value; }
        }

        /// <summary>
        /// EDIServer is initialized with the XMLDocument ServerInformation.
        /// </summary>
        /// <param name="serverInformation"></param>
        public EDIServer(ServerInformation serverInformation)
        {
            this.serverInformation = serverInformation;
            // One listener serves every connection of this instance; once Disconnect with
            // forcedestroy marks it not alive, nothing here sets it alive again.
            sessionListener = new EDISessionListener();
            connecting = false;
            connected = false;
            login = false;
            // Auto-retry is on until Connect or ConnectSynchron says otherwise, so an Update
            // before any connect retries.
            connectAutoRetry = true;
            failedConnectionCount = 0;
            sessionDataDistributor = new SessionDataDistributor(this);
            serverConnector = new ServerConnector();
        }

        /// <summary>
        /// EDIServer is initialized with the XMLDocument ServerInformation, user name and password.
        /// </summary>
        /// <param name="serverInformation"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public EDIServer(ServerInformation serverInformation, string userName, string password)
        {
            this.serverInformation = serverInformation;
            sessionListener = new EDISessionListener();
            // With credentials stored here, Login tries them once without showing the login form.
            this.userName = userName;
            this.password = password;
            connecting = false;
            connected = false;
            login = false;
            connectAutoRetry = true;
            failedConnectionCount = 0;
            sessionDataDistributor = new SessionDataDistributor(this);
            serverConnector = new ServerConnector();
        }

        /// <summary>
        /// Deconstructor to clear up the resourses.
        /// </summary>
        ~EDIServer()
        {
            // Runs on the finalizer thread; every failure is caught and logged, since an exception
            // escaping a finalizer ends the process.
            try
            {
                if (serverConnector != null)
                {
                    if (serverConnector.Session != null && serverConnector.Session.Username != null)
                    {
                        serverConnector.Session.Logout();                        
                    }
                    serverConnector.Disconnect(true);                    
                }
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("ServerConnector could not be disposed", ex);
            }
        }


        #region Properties

        /// <summary>
        /// ServerInformation returns the XMLnode ServerInformation.
        /// </summary>
        public ServerInformation ServerInformation
        {
            get { return serverInformation; }
        }

        /// <summary>
        /// SessionDataDistributor returns the user-session of the current server.
        /// </summary>
        public SessionDataDistributor SessionDataDistributor
        {
            get { return sessionDataDistributor; }
        }

        /// <summary>
        /// Connecting returns if the server is connecting.
        /// </summary>
        public bool Connecting
        {
            get { return connecting; }
        }

        /// <summary>
        /// Connected returns if the server is connected.
        /// </summary>
        public bool Connected
        {
            get { return connected; }
        }

        /// <summary>
        /// User returns the current user name.
        /// </summary>
        public string User
        {
            get { return userName; }
        }

        /// <summary>
        /// Login returns if the user is login.
        /// </summary>
        public virtual bool IsLogin
        {
            get { return login; }
        }
        #endregion

        /// <summary>
        /// Updates the current XMLDocument serverInformation.
        /// </summary>
        /// <param name="serverInformation"></param>
        /// <returns></returns>
        public bool Update(ServerInformation serverInformation)
        {
            // Only an address or port change reconnects; a change to name, protocol or description
            // is just stored, e.g. a new description on the same address and port leaves the live
            // connection in place.
            if ((serverInformation.IPAddress != this.serverInformation.IPAddress) ||
                (serverInformation.Port != this.serverInformation.Port))
            {
                // Logs out if possible, but keeps the channel registered and the session listener
                // alive.
                Disconnect(true, false, false);
                this.serverInformation = serverInformation;
                // Connects again without delay, using the previous auto-retry setting.
                Connect(connectAutoRetry, 0);
            }
            else
                this.serverInformation = serverInformation;

            return true;

        }

        /// <summary>
        /// Starts an asynchron connection to the server.
        /// When autoRetry is true an retry timer started, until the connection to the server is established.
        /// The sleepTime is used to configure an initial delay before starting the connection.
		/// </summary>
        /// <param name="autoRetry"></param>
		/// <param name="sleepTime">in seconds, default 0</param>
		public void Connect(bool autoRetry, int sleepTime)  // sleep time in seconds
        {
            // Stored even when the call does nothing else, so it changes whether an attempt loop
            // already running keeps retrying.
            connectAutoRetry = autoRetry;
            if (!connected && !connecting)
            {
                if (logger.IsInfoEnabled)
                    logger.Info("Starting connection asynchron to server '" + serverInformation.Name + "'");

                connecting = true;
                failedConnectionCount = 0;
                // The delay is in milliseconds and the period is -1, so the callback runs once;
                // e.g. sleepTime 3 gives a first attempt after 3000 ms, and 0 runs it at once on a
                // thread-pool thread.
                reconnectionTimer = new System.Threading.Timer(new TimerCallback(OnConnectionTimer), null, sleepTime * 1000, -1);
            }
        }

        /// <summary>
        /// Starts a synchron connection to the server.
        /// </summary>
        /// <param name="autoRetry"></param>
        /// <returns></returns>
        public bool ConnectSynchron(bool autoRetry)
        {
            connectAutoRetry = autoRetry;
            if (connected)
                return true;

            if (!connecting)
            {
                if (logger.IsInfoEnabled)
                    logger.Info("Starting connection synchron to server '" + serverInformation.Name + "'");
            
                connecting = true;
                failedConnectionCount = 0;
                // Due time -1 means the timer never fires by itself; it exists so
                // OnConnectionTimer finds a timer and, on failure with autoRetry, can rearm it,
                // which makes later attempts asynchronous.
                reconnectionTimer = new System.Threading.Timer(new TimerCallback(OnConnectionTimer), null, -1, -1);
            }
            // Runs one attempt on the caller's thread, also when a pending asynchronous Connect
            // had already set connecting.
            OnConnectionTimer(null);
            // Reports this attempt only; a later retry that succeeds sets connected on the timer
            // thread.
            return connected;

        }

        /// <summary>
        /// Disconnects the ServerConnector from the Server.
        /// </summary>
        /// <param name="tryDisconnect"></param>
        public void Disconnect(bool tryDisconnect, bool removeChannel, bool forcedestroy)
        {
            // While only connecting, with the retry loop still running, this block is skipped and
            // the timer keeps retrying; channel removal and forcedestroy below apply either way.
            if (connected)
            {
				if (serverConnector != null && serverConnector.Session != null)
				{
					try
					{
						// Logout is sent only when tryDisconnect is set and the session has a user
						// name.
						if (tryDisconnect && serverConnector.Session.Username != null)
						{
							serverConnector.Session.Logout();
							login = false;
						}
					}
					catch (Exception ex)
					{
						if (logger.IsErrorEnabled)
							logger.Error("Could not log out - Exception " + ex.ToString());
					}
					finally
					{
						// Clears login even when Logout throws, so the local state never stays
						// logged in after a disconnect.
						login = false;
					}
					serverConnector.Disconnect(tryDisconnect);						                   			
				}
                
                // With no session, AliveCheck reports the connection as lost and starts a
                // reconnect.
                sessionDataDistributor.Session = null;

                connecting = false;
                failedConnectionCount = 0;
                // A timer callback that runs after this finds a null field and returns without
                // connecting.
                reconnectionTimer = null;
                connected = false;

                if (logger.IsInfoEnabled)
                    logger.Info("Disconnected from server '" + serverInformation.Name + "'");
            }

            if (removeChannel)
            {
                // Unregistering makes the next OnConnectionTimer run create a new channel through
                // CreateChannel.
                IChannel channel = GetExistingChannel(serverInformation.Protocol);
                if (channel != null)
				    ChannelServices.UnregisterChannel(channel);
            }

            // A listener marked not alive throws a SocketException with ConnectionAborted from
            // CheckAlive.
            if (forcedestroy && sessionListener != null)
                sessionListener.IsAlive = false;

        }

        /// <summary>
        /// Disconnects automatically and reconnects again to the server.
        /// </summary>
        /// <param name="tryDisconnect"></param>
        /// <param name="removeChannel"></param>
        /// <param name="sleepTime"></param>
        public void Reconnect(bool tryDisconnect, bool removeChannel, int sleepTime)
        {
            Disconnect(tryDisconnect, removeChannel, false);
            Connect(connectAutoRetry, sleepTime);
        }

        /// <summary>
        /// Checks if the connection to the server is still active.
        /// </summary>
        /// <returns></returns>
        public bool AliveCheck()
        {
            // Defaults for a null session or an unexpected exception: log out if possible and keep
            // the channel.
            bool reconnect = true;
            bool removeChannel = false;

            try
            {
                if (SessionDataDistributor.Session != null)
                {
                    // Reading ServerState is the probe; if it throws, the connection counts as
                    // lost, and its value is not used.
                    ServerStateEnum serverState = SessionDataDistributor.Session.ServerState;
                    return true;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("SessionDataDistributor.Session == null");
                }
            }
            catch (SocketException ex)
            {
                // After a timeout or reset no logout is tried and the channel is unregistered, so
                // the reconnect builds a fresh one.
                if (ex.SocketErrorCode == SocketError.TimedOut || ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    reconnect = false;
                    removeChannel = true;
                }

                if (logger.IsErrorEnabled)
                    logger.Error("Connection lost to server '" + serverInformation.Name +
                        "' - Errorcode " + ex.ErrorCode + " : " + ex.Message);
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                    logger.Error("Connection lost to server '" + serverInformation.Name + "' - Exception: ", ex); 
            }
            
            // Reached whenever the probe did not return; e.g. before the first connect succeeds
            // the session is null, Disconnect does nothing because connected is false, and Connect
            // does nothing while connecting is still true.
            Reconnect(reconnect, removeChannel, 0);
            return false;
        }

        /// <summary>
        /// Returns the number of failed connection attempts
        /// </summary>
        public int FailedConnectionCount
        {
            get { return failedConnectionCount; }
        }

        /// <summary>
        /// Login the user to the server, when the user name is empty than a Login form is shown.
        /// </summary>

        public virtual bool Login()
        {
            bool result = false;

            // A nested call skips everything and returns false without touching login.
            if (!isLoggingIn)
            {
                isLoggingIn = true;
                try
                {
                // Tries only with a live session, nobody logged in and no failed or cancelled
                // attempt pending.
                if (serverConnector.Session != null && !login && !isLoggedOut)
                {
                    isLoggedOut = true;
                    if (userName == String.Empty || password == String.Empty)
                    {
                        DialogResult dr = DialogResult.OK;
                        // Prompts again after every failed login until the user cancels or a login
                        // succeeds.
                        while (dr != DialogResult.Cancel && !result)
                        {
                            string un = String.Empty;
                            string pw = String.Empty;

                            dr = EDIProxy.Instance.ShowLoginForm(false, serverInformation.Name, null, out un, out pw);
                            if (dr == DialogResult.OK)
                            {
                                // Handles pending window messages before the blocking server call.
                                Application.DoEvents();
                                userName = un;
                                password = pw;
                                result = serverConnector.Session.Login(userName, password);
                                // Wrong credentials are cleared so no later call reuses them, then
                                // the message box is shown and the loop prompts again.
                                if (!result)
                                {
                                    userName = String.Empty;
                                    password = String.Empty;
                                    MessageBox.Show(
                                        Siemens.Automation.PMC.Base.Communication.Properties.ProxyResource.LoginFailed,
                                        Siemens.Automation.PMC.Base.Communication.Properties.ProxyResource.LoginCaption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                        }
                    }
                    else
                        result = serverConnector.Session.Login(userName, password);
                }
                }
                finally
                {
                    isLoggingIn = false;
                }

                // If the guard at the top skipped the attempt, result is still false and the
                // failure branch runs too, so a call while already logged in clears login and logs
                // an error.
                if (result)
                {
                    isLoggedOut = false;
                    login = true;
                    if (sessionDataDistributor != null)
                        sessionDataDistributor.OnUserLoggedIn();
                    if (logger.IsDebugEnabled)
                        logger.Debug("Login successful on server '" + serverInformation.Name + "' - user '" + userName + "'");
                }
                else
                {
                    login = false;
                    if (logger.IsErrorEnabled)
                        logger.Error("Login failed on server '" + serverInformation.Name + "' - user '" + userName + "'");
                }
            }
            return result;
        }

        /// <summary>
        /// Logout the user on server.
        /// </summary>
        public virtual void Logout()
        {
            // The server logout happens only when logged in with a session; local credentials and
            // login are cleared, and the distributor is told, in every case.
            if (login && serverConnector.Session != null)
            {
                serverConnector.Session.Logout();
                if (logger.IsDebugEnabled)
                    logger.Debug("Logout successful on server '" + serverInformation.Name + "' - user '" + userName + "'");
            }
            userName = String.Empty;
            password = String.Empty;
            login = false;
            if (sessionDataDistributor != null)
                sessionDataDistributor.OnUserLoggedOff();
        }

        /// <summary>
        /// OnConnectionTimer tries to reestablish the connection to the server automatically.
        /// </summary>
        /// <param name="o"></param>
        private void OnConnectionTimer(object o)
        {
            // A local copy keeps the timer usable even if Disconnect nulls the field during this
            // run; a null field means stop.
            System.Threading.Timer timer = reconnectionTimer;
            if (timer != null)
            {
                // Stops the timer while this attempt runs, so it cannot fire again until rearmed
                // below.
                timer.Change(-1, -1);
                connecting = true;
                connected = false;

                try
                {
                    // create channel if not found
                    IChannel serverChannel = GetExistingChannel(serverInformation.Protocol);
                    // Reuses the channel registered for this protocol; only the first connect or
                    // one after removeChannel creates it.
                    if (serverChannel == null)
                        serverChannel = CreateChannel(serverInformation.Protocol);

                    if (serverChannel != null)
                    {
                        login = false; // user is not logged in for a new connection

                        // connect to server
                        serverConnector.Connect(serverInformation.Protocol, serverInformation.IPAddress,
                            serverInformation.Port, sessionListener);
                        // set current connection
						sessionDataDistributor.Session = serverConnector.Session;
                        // Marks the connection up only after Connect and the session handover both
                        // succeeded; any exception above leaves it false.
                        connected = true;
                        failedConnectionCount = 0;
                        
                        if (logger.IsInfoEnabled)
							logger.Info("Connection established to server '" + serverInformation.Name + "'");
                    }
                }
                catch (System.Runtime.Remoting.RemotingException re)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Connection failed to server '" + serverInformation.Name +
                            "': RemotingException '" + re.Message + "'");
                }
                catch (System.Net.Sockets.SocketException se)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Connection failed to server '" + serverInformation.Name +
                            "': SocketException '" + se.Message + "' - Code: " + se.SocketErrorCode);
                }
                catch (Exception ex)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Connection failed to server '" + serverInformation.Name +
                            "' -  Exception: " + ex.ToString());
                }

                // Retries while no session exists; the wait grows with the failure count, e.g.
                // counts 0 to 9 wait 1000 ms, 10 to 999 wait 5000 ms, 1000 to 99999 wait 60000 ms,
                // and higher counts wait 300000 ms.
                if (serverConnector.Session == null && connectAutoRetry)
                {
                    int waitTime = 0;
                    if (failedConnectionCount < 10)
                        waitTime = 1 * 1000;
                    else if (failedConnectionCount < 1000)
                        waitTime = 5 * 1000;
                    else if (failedConnectionCount < 100000)
                        waitTime = 60 * 1000;
                    else
                        waitTime = 300 * 1000;
                    // Rearms the same one-shot timer; the count grows after the wait is chosen, so
                    // the eleventh retry is the first to wait 5000 ms.
                    timer.Change(waitTime, -1);
                    failedConnectionCount++;
                }
                else
                    connecting = false;
            }
        }

        /// <summary>
        /// Returns the existing channel from the ChannelServices.
        /// </summary>
        /// <param name="protocol"></param>
        /// <returns></returns>
        private IChannel GetExistingChannel(ServerProtocolEnum protocol)
        {
            // Any protocol other than TCP or HTTP maps to the IPC channel name; an unregistered
            // name gives null.
            if (protocol == ServerProtocolEnum.TCP)
                return ChannelServices.GetChannel(tcpChannelName);
            else if (protocol == ServerProtocolEnum.HTTP)
                return ChannelServices.GetChannel(httpChannelName);
            else
                return ChannelServices.GetChannel(ipcChannelName);
        }

        /// <summary>
        /// Creates and registers a Server Channel when an answer from the EDISessionListener is needed.
        /// </summary>
        /// <param name="protocol"></param>
        /// <returns></returns>
        private IChannel CreateChannel(ServerProtocolEnum protocol)
        {
            IChannel channel = null;
            IServerChannelSinkProvider scsp;
            // Property dictionary handed to the channel constructor: name, timeout and port or
            // portName.
            IDictionary p = new Hashtable();
            // Read once per call; the IPC branch below sets no timeout.
            int timeout = EDIProxy.Instance.ConfigurationManager.GetConfigurationValue(remotingTimeoutString, 30);

            if (protocol == ServerProtocolEnum.TCP)
            {
                p["name"] = tcpChannelName;
                p["timeout"] = timeout * 1000;
                BinaryServerFormatterSinkProvider binaryProvider = new BinaryServerFormatterSinkProvider();
                // TypeFilterLevel.Full lets the formatter deserialize every type, which remoting
                // needs for object references passed across the channel.
                binaryProvider.TypeFilterLevel = TypeFilterLevel.Full;
                scsp = binaryProvider;
            }
            else
                if (serverInformation.Protocol == ServerProtocolEnum.HTTP)
                {
                    p["name"] = httpChannelName;
                    p["timeout"] = timeout * 1000;
                    SoapServerFormatterSinkProvider soapProvider = new SoapServerFormatterSinkProvider();
                    soapProvider.TypeFilterLevel = TypeFilterLevel.Full;
                    scsp = soapProvider;
                }
                else
                {
                    p["name"] = ipcChannelName;
                    BinaryServerFormatterSinkProvider binaryProvider = new BinaryServerFormatterSinkProvider();
                    binaryProvider.TypeFilterLevel = TypeFilterLevel.Full;
					scsp = binaryProvider;
                }

            bool done = false;

            // Port search starts here and has no upper bound; the loop ends only after a
            // registration or a rethrown exception.
            int port = startPort;
            while (!done)
            {
                try
                {
                    // IPC takes a pipe name instead of a number, e.g. the first try is
                    // "localhost:8889"; TCP and HTTP take the number.
                    if (serverInformation.Protocol == ServerProtocolEnum.IPC)
                        p["portName"] = "localhost:" + port;
                    else
                        p["port"] = port;

                    // The channel gets the default client sink provider and the server provider
                    // above, so it can both send and receive calls.
                    if (serverInformation.Protocol == ServerProtocolEnum.TCP)
                        channel = new TcpChannel(p, null, scsp);
                    else
                        if (serverInformation.Protocol == ServerProtocolEnum.HTTP)
                            channel = new HttpChannel(p, null, scsp);
                        else if (serverInformation.Protocol == ServerProtocolEnum.IPC)
                            channel = new IpcChannel(p, null, scsp);
                
                // A RemotingException thrown by registration arrives with channel already set, so
                // it is rethrown rather than retried on the next port.
                if (channel != null)
                {
                    ChannelServices.RegisterChannel(channel, false); // No security is used to communicate between this proxy and the server.
                    done = true;
                }
                }
                catch (SocketException se)
                {
                    // Only a port already in use moves to the next port; any other socket error
                    // leaves the method.
                    if (se.SocketErrorCode == SocketError.AddressAlreadyInUse)
                        port++;
                    else
                        throw se;
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    // Only a channel that could not be created (port name in use) moves on to the next port.
                    if (serverInformation.Protocol == ServerProtocolEnum.IPC && channel == null)
                        port++;
                    else
                        throw;
                }
            }

            // Returns the channel that was registered.
            return channel;
        }
    }
}
