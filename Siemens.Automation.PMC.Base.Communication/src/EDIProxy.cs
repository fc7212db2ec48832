/*
 * Runs a single process-wide proxy that HMI controls share for server connections, logging, blink
 * timing, runtime data and login and licence dialogs. The first read of Instance runs the
 * constructor, which sets up log4net and then hooks assembly loading. It then loads the server
 * list, starts the alive-check thread and starts two timers. A 300 ms thread-pool timer drives
 * three blink events from one counter, and a five-minute Windows Forms timer asks connected
 * servers to show the licence form. Controls register blink handlers, HMI objects and per-Guid
 * runtime strings here, and the UI attaches delegates that the proxy calls to show its forms.
 */
namespace Siemens.Automation.PMC.Base.Communication
{
    using Microsoft.Win32;
    using Siemens.Automation.PMC.Base.Datatypes;
    using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
    using Siemens.Automation.PMC.Base.DOM;
    using Siemens.Automation.PMC.Base.Util;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using System.Xml;

    public class EDIProxy : IDisposable
    {
        /// <summary>
        /// Step of the blink counter in milliseconds; eight steps make one full 2400 ms blink
        /// cycle.
        /// </summary>
        private const int blinkSpeed = 300;
        /// <summary>
        /// 300000 ms is five minutes between licence checks.
        /// </summary>
        private const int licenseNagSpeed = 300000;
        /// <summary>
        /// Lazily created by Instance; the private constructor means no other code in this class
        /// creates a proxy.
        /// </summary>
        private static EDIProxy instance = null;
        private const string useRegistryString = "Configuration.UseRegistry";
        /// <summary>
        /// In a static field initializer GetCurrentMethod returns the static constructor, so its
        /// DeclaringType is this class and the logger is named after it with the prefix stripped.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(GetLoggerName(MethodBase.GetCurrentMethod()));
        /// <summary>
        /// Cycles 0..7 and is reset before it can overflow; every blink event is derived from this
        /// one value.
        /// </summary>
        private byte blinkTimerCount;
        private System.Timers.Timer blinkTimer = new System.Timers.Timer();
        private Thread checkAliveThread;
        private ConfigurationManager configurationManager;
        private CultureInfo cultureInfo;
        private bool extendedTooltip;
        /// <summary>
        /// Static, so shared by every instance: 0 means the registry has not been read yet, 1 means
        /// it was read and collection stays off, and 2 means every call forces a collection.
        /// </summary>
        private static int garbageCollectionState = 0;
        private HelpManager helpManager;
        private List<IHmiObject> hmiObjectList;
        private Dictionary<Guid, string> hmiRuntimeSerializerData;
        /// <summary>
        /// Backing delegates for the three private events below; blinkTimer_Elapsed reads them
        /// directly.
        /// </summary>
        private ProxyTimerElapsedEventHandler fastTimerElapsed;
        private ProxyTimerElapsedEventHandler normalTimerElapsed;
        private ProxyTimerElapsedEventHandler slowTimerElapsed;
        /// <summary>
        /// Held while blinkTimer_Elapsed updates the counter and raises the events. Thread-pool
        /// ticks are therefore handled one at a time, and a slow handler delays the ticks after it.
        /// </summary>
        private object lockobject = new object();
        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that created it, which is the thread
        /// that first read Instance, and only while that thread pumps messages.
        /// </summary>
        private System.Windows.Forms.Timer licenceNagTimer = new System.Windows.Forms.Timer();
        private ServerLibrary serverLibrary;
        private ShowLoginFormDelegate showLoginFormDelegate;
        private ShowOrHideLicenseNagFormDelegate showOrHideLicenseNagFormDelegate;
        private string uniqueSystemID;

        /// <summary>
        /// MethodImplOptions.Synchronized on instance accessors locks the proxy object itself, not
        /// lockobject, so adding and removing handlers is serialized separately from raising them.
        /// </summary>
        private event ProxyTimerElapsedEventHandler FastTimerElapsed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.fastTimerElapsed = (ProxyTimerElapsedEventHandler) Delegate.Combine(this.fastTimerElapsed, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.fastTimerElapsed = (ProxyTimerElapsedEventHandler) Delegate.Remove(this.fastTimerElapsed, value);
            }
        }

        private event ProxyTimerElapsedEventHandler NormalTimerElapsed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.normalTimerElapsed = (ProxyTimerElapsedEventHandler) Delegate.Combine(this.normalTimerElapsed, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.normalTimerElapsed = (ProxyTimerElapsedEventHandler) Delegate.Remove(this.normalTimerElapsed, value);
            }
        }

        private event ProxyTimerElapsedEventHandler SlowTimerElapsed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.slowTimerElapsed = (ProxyTimerElapsedEventHandler) Delegate.Combine(this.slowTimerElapsed, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.slowTimerElapsed = (ProxyTimerElapsedEventHandler) Delegate.Remove(this.slowTimerElapsed, value);
            }
        }

        /// <summary>
        /// The order matters: logging is configured first so that everything after it is written to
        /// the configured appenders.
        /// </summary>
        private EDIProxy()
        {
            this.ConfigureLog4Net();
            // Hooking the resolver before ConfigurationManager and ServerLibrary are created lets
            // assemblies they need be found in the folder of this assembly or below it.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(this.CurrentDomain_AssemblyLoad);
            this.configurationManager = new ConfigurationManager();
            // With no configured value the server list is read with the registry flag set to true.
            bool blUseRegistry = this.configurationManager.GetConfigurationValue("Configuration.UseRegistry", true);
            this.serverLibrary = new ServerLibrary(blUseRegistry);
            this.serverLibrary.ReadServerList();
            // Ticks are truncated to int for the seed, and Next yields a non-negative int, so the
            // ID is a decimal string such as "1843920177". It is made once per instance and kept
            // only in memory.
            Random rndInstance = new Random((int) DateTime.Now.Ticks);
            this.uniqueSystemID = rndInstance.Next().ToString();
            this.ReadExtendedTooltipStatus();
            this.hmiObjectList = new List<IHmiObject>();
            this.hmiRuntimeSerializerData = new Dictionary<Guid, string>();
            this.cultureInfo = new CultureInfo("");
            this.helpManager = new HelpManager();
            // AliveCheck runs on its own below-normal thread until ServerLibrary.AliveCheckRunning
            // is set to false by Dispose or the finalizer.
            this.checkAliveThread = new Thread(new ThreadStart(this.serverLibrary.AliveCheck));
            this.checkAliveThread.Name = "(" + this.checkAliveThread.ManagedThreadId + ") EDIProxy:CheckAliveThread";
            this.checkAliveThread.Priority = ThreadPriority.BelowNormal;
            this.checkAliveThread.Start();
            this.blinkTimer.Enabled = true;
            this.blinkTimer.Interval = 300.0;
            this.blinkTimer.Elapsed += new ElapsedEventHandler(this.blinkTimer_Elapsed);
            this.blinkTimerCount = 0;
            // The nag timer's first tick comes five minutes after construction, not at start-up.
            this.licenceNagTimer.Interval = 300000;
            this.licenceNagTimer.Start();
            this.licenceNagTimer.Tick += new EventHandler(this.licenceNagTimer_Tick);
        }

        /// <summary>
        /// Runs on a thread-pool thread every 300 ms. Each tick advances the counter and raises
        /// each event with a state flag, so handlers can toggle a visual without keeping their own
        /// timers.
        /// </summary>
        private void blinkTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (this.lockobject)
            {
                // The first tick moves the counter from 0 to 1, so count 0 is first reached on the
                // eighth tick, after 2400 ms.
                this.blinkTimerCount = (byte) (this.blinkTimerCount + 1);
                if (this.blinkTimerCount > 7)
                {
                    this.blinkTimerCount = 0;
                }
                if (this.fastTimerElapsed != null)
                {
                    // Fast fires every tick and is true on even counts, so its state flips every
                    // 300 ms, a 600 ms period.
                    if (((this.blinkTimerCount == 0) || (this.blinkTimerCount == 2)) || ((this.blinkTimerCount == 4) || (this.blinkTimerCount == 6)))
                    {
                        this.fastTimerElapsed(sender, new ProxyTimerElapsedEventArgs(e.SignalTime, true));
                    }
                    else
                    {
                        this.fastTimerElapsed(sender, new ProxyTimerElapsedEventArgs(e.SignalTime, false));
                    }
                }
                if (this.normalTimerElapsed != null)
                {
                    // Normal fires only on even counts: true at 0 and 4, false at 2 and 6. Its
                    // state changes every 600 ms, a 1200 ms period, and odd counts raise nothing.
                    if ((this.blinkTimerCount == 0) || (this.blinkTimerCount == 4))
                    {
                        this.normalTimerElapsed(sender, new ProxyTimerElapsedEventArgs(e.SignalTime, true));
                    }
                    else if ((this.blinkTimerCount == 2) || (this.blinkTimerCount == 6))
                    {
                        this.normalTimerElapsed(sender, new ProxyTimerElapsedEventArgs(e.SignalTime, false));
                    }
                }
                if (this.slowTimerElapsed != null)
                {
                    // Slow fires twice per cycle, true at 0 and false at 4, so its state changes
                    // every 1200 ms, a 2400 ms period.
                    if (this.blinkTimerCount == 0)
                    {
                        this.slowTimerElapsed(sender, new ProxyTimerElapsedEventArgs(e.SignalTime, true));
                    }
                    else if (this.blinkTimerCount == 4)
                    {
                        this.slowTimerElapsed(sender, new ProxyTimerElapsedEventArgs(e.SignalTime, false));
                    }
                }
            }
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from builds without the DEBUG symbol.
        /// The registry is read only on the first call, and later calls act only on the cached
        /// state.
        /// </summary>
        [Conditional("DEBUG")]
        private void GarbageCollection()
        {
            if (garbageCollectionState == 0)
            {
                garbageCollectionState = 1;
                RegistryKey rkPmcHmi = Registry.LocalMachine.OpenSubKey(@"Software\siemens\PMC\HMI");
                if (rkPmcHmi != null)
                {
                    object val = rkPmcHmi.GetValue("GarbageCollection");
                    if ((val != null) && (val.ToString() == "1"))
                    {
                        garbageCollectionState = 2;
                        if (this.Logger.IsInfoEnabled)
                        {
                            this.Logger.Info("For debug reasons: Garbage Collection will be frequently called");
                        }
                    }
                }
            }
            // When the registry value is "1", each call runs a full blocking GC.Collect.
            if (garbageCollectionState == 2)
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Looks for an assembly the runtime could not resolve, starting in the folder of this
        /// assembly and searching its subfolders. Any exception is logged and null is returned, so
        /// the runtime reports the load failure as usual.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly foundAssembly = null;
            try
            {
                Assembly thisAssembly = Assembly.GetExecutingAssembly();
                // Location is the folder path of the executing assembly on disk, so the search
                // does not depend on the process working directory.
                DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(thisAssembly.Location));
                if (dirInfo != null)
                {
                    foundAssembly = FindAssembly(dirInfo, args);
                    if (foundAssembly == null)
                    {
                        foreach (DirectoryInfo subDirInfo in dirInfo.GetDirectories())
                        {
                            foundAssembly = FindAssembly(subDirInfo, args);
                            if (foundAssembly != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger.IsErrorEnabled)
                {
                    logger.Error(ex.Message);
                }
            }
            // Null tells the runtime that this handler did not find the assembly.
            return foundAssembly;
        }

        /// <summary>
        /// Writes a log line for each assembly loaded into the AppDomain, and only when debug
        /// logging is enabled.
        /// </summary>
        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            if (this.Logger.IsDebugEnabled)
            {
                // Dynamic assemblies and assemblies loaded from bytes have no file location, so
                // they are reported as created in memory.
                if (args.LoadedAssembly.IsDynamic || string.IsNullOrEmpty(args.LoadedAssembly.Location))
                {
                    this.Logger.Debug("Created Assembly '" + args.LoadedAssembly.FullName + "' in memory");
                }
                else
                {
                    string description = AssemblyHelpers.GetAssemblyInfo(args.LoadedAssembly);
                    if (string.IsNullOrEmpty(description))
                    {
                        this.Logger.Debug("Loaded Assembly '" + args.LoadedAssembly.FullName + "' from '" + args.LoadedAssembly.Location + "'");
                    }
                    else
                    {
                        this.Logger.Debug("Loaded Assembly '" + args.LoadedAssembly.FullName + ", Description=" + description + "' from '" + args.LoadedAssembly.Location + "'");
                    }
                }
            }
        }

        /// <summary>
        /// The first delegate attached wins, and later calls are ignored until DetachLicenceNagForm
        /// clears it.
        /// </summary>
        public void AttachLicenceNagForm(ShowOrHideLicenseNagFormDelegate showOrHideLicenseNagFormDelegate)
        {
            if (this.showOrHideLicenseNagFormDelegate == null)
            {
                this.showOrHideLicenseNagFormDelegate = showOrHideLicenseNagFormDelegate;
            }
        }

        /// <summary>
        /// The first login delegate attached is kept. This class has no detach method for it, so it
        /// stays for the life of the instance.
        /// </summary>
        public void AttachLoginForm(ShowLoginFormDelegate showLoginFormDelegate)
        {
            if (this.showLoginFormDelegate == null)
            {
                this.showLoginFormDelegate = showLoginFormDelegate;
            }
        }

        /// <summary>
        /// Reads the log4net section from "&lt;assembly path&gt;.config". Before configuring, it
        /// rewrites file appender paths in memory. If the file is missing or any step throws, it
        /// falls back to a built-in rolling file appender and logs a warning that says which case
        /// applied.
        /// </summary>
        private void ConfigureLog4Net()
        {
            bool configured = false;
            Exception configError = null;
            string AssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The config is looked up next to this assembly, for example C:\App\Proxy.dll.config,
            // not next to the host executable.
            string ConfigFilePath = Assembly.GetExecutingAssembly().Location + ".config";
            if (File.Exists(ConfigFilePath))
            {
                configured = true;
                try
                {
                    XmlDocument Doc = new XmlDocument();
                    // With no resolver, the loader does not fetch external DTDs or entities that
                    // the document references.
                    Doc.XmlResolver = null;
                    Doc.Load(ConfigFilePath);
                    XmlElement Log4NetSectionNode = Doc.DocumentElement["log4net"];
                    // Only element children of the log4net element are visited; comments and text
                    // nodes are skipped. A missing log4net element throws, the catch below clears
                    // the flag and the default file logging is used instead.
                    foreach (XmlElement AppenderNode in Log4NetSectionNode.SelectNodes("*"))
                    {
                        if (AppenderNode.Name.ToLower() != "appender")
                        {
                            continue;
                        }
                        // Only file and rolling file appenders are changed, matched
                        // case-insensitively; other appender types pass through unchanged.
                        switch (AppenderNode.GetAttribute("type").ToLower())
                        {
                            case "log4net.appender.fileappender":
                            case "log4net.appender.rollingfileappender":
                            {
                                XmlElement FileNode = null;
                                XmlElement ApplicationSeparateFileNode = null;
                                foreach (XmlElement LogNode in AppenderNode.SelectNodes("*"))
                                {
                                    if (LogNode.Name.ToLower() == "file")
                                    {
                                        FileNode = LogNode;
                                    }
                                    else if (LogNode.Name.ToLower() == "applicationseparatefile")
                                    {
                                        ApplicationSeparateFileNode = LogNode;
                                    }
                                }
                                if (FileNode != null)
                                {
                                    string FilePath = FileNode.GetAttribute("value");
                                    string SepFilePath = null;
                                    // A relative path is anchored to the assembly folder:
                                    // "logs\HMI.log" with the assembly in C:\App becomes
                                    // C:\App\logs\HMI.log. Rooted paths are kept as written.
                                    if (!Path.IsPathRooted(FilePath))
                                    {
                                        SepFilePath = Path.Combine(AssemblyPath, FilePath);
                                        FileNode.SetAttribute("value", SepFilePath);
                                    }
                                    else
                                    {
                                        SepFilePath = FilePath;
                                    }
                                    if (ApplicationSeparateFileNode != null)
                                    {
                                        // With the value "true", the executable name goes before
                                        // the extension: C:\App\logs\HMI.log in Viewer.exe becomes
                                        // C:\App\logs\HMI - Viewer.log. Each host process then
                                        // gets its own file.
                                        if (ApplicationSeparateFileNode.GetAttribute("value").ToLower() == "true")
                                        {
                                            string applicationPath = Application.ExecutablePath;
                                            string applicationName = Path.GetFileNameWithoutExtension(applicationPath);
                                            string sepFileName = Path.GetFileNameWithoutExtension(SepFilePath) + " - " + applicationName + Path.GetExtension(SepFilePath);
                                            SepFilePath = Path.Combine(Path.GetDirectoryName(SepFilePath), sepFileName);
                                            FileNode.SetAttribute("value", SepFilePath);
                                        }
                                        // The custom element is removed whatever its value, so
                                        // only the standard file element reaches the configurator.
                                        AppenderNode.RemoveChild(ApplicationSeparateFileNode);
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // Only the in-memory document is changed and passed in; the config file on
                    // disk is not rewritten.
                    log4net.Config.XmlConfigurator.Configure(Log4NetSectionNode);
                }
                catch (Exception ex)
                {
                    configured = false;
                    configError = ex;
                }
            }
            // Reached when no config file exists or when reading or applying it threw. The header
            // and footer lines are written when the log file is opened and closed.
            if (!configured)
            {
                log4net.Layout.PatternLayout PatternLayout = new log4net.Layout.PatternLayout();
                PatternLayout.Header = "HMI proxy created" + "\r\n";
                PatternLayout.Footer = "HMI proxy destroyed" + "\r\n" + "\r\n";
                PatternLayout.ConversionPattern = "%date, thread %thread, %logger, %level: %message%newline";
                PatternLayout.ActivateOptions();
                log4net.Appender.RollingFileAppender RollingFileAppender = new log4net.Appender.RollingFileAppender();
                RollingFileAppender.Layout = PatternLayout;
                // Overwrites HMI.log in the assembly folder at each start, rolls at 10 * 1024 *
                // 1024 = 10485760 bytes, and keeps at most three backups. Writes are buffered
                // because ImmediateFlush is false.
                RollingFileAppender.File = Path.Combine(AssemblyPath, "HMI.log");
                RollingFileAppender.AppendToFile = false;
                RollingFileAppender.MaxFileSize = 10 * 1024 * 1024;
                RollingFileAppender.MaxSizeRollBackups = 3;
                RollingFileAppender.ImmediateFlush = false;
                RollingFileAppender.ActivateOptions();
                log4net.Config.BasicConfigurator.Configure(RollingFileAppender);
                if (configError != null)
                {
                    logger.Warn("Config file for log4net could not be applied: " + ConfigFilePath, configError);
                }
                else
                {
                    logger.Warn("No config file for log4net found");
                }
            }
        }

        /// <summary>
        /// Connects a server from the library by name. It returns false for a null or empty name
        /// and for a name that is not in the library; an unknown name also logs an error.
        /// </summary>
        public bool ConnectToServer(string serverString, bool synchron, bool autoRetry)
        {
            if (!string.IsNullOrEmpty(serverString))
            {
                EDIServer ediServer = this.serverLibrary.GetServer(serverString);
                if (ediServer != null)
                {
                    if (ediServer.Connected)
                    {
                        return true;
                    }
                    // In synchronous mode the result is ConnectSynchron's own outcome.
                    if (synchron)
                    {
                        return ediServer.ConnectSynchron(autoRetry);
                    }
                    // In asynchronous mode it only starts the connection and returns true, so true
                    // does not mean the connection succeeded.
                    ediServer.Connect(autoRetry, 0);
                    return true;
                }
                logger.Error("Server not found: '" + serverString + "' (You have to create a server with this name, if you want to use this HMI control)");
            }
            return false;
        }

        /// <summary>
        /// Builds a server from an address and port over TCP, outside the configured list. This
        /// method does not add it to the server library, so the caller owns the returned object.
        /// </summary>
        public EDIServer ConnectToServer(string ipAddress, int port, string userName, string password, bool autoRetry)
        {
            EDIServer ediServer = null;
            Guid guid = new Guid();
            ServerInformation serverInformation = new ServerInformation(guid.ToString(), ipAddress, port, ServerProtocolEnum.TCP, "Temporary ServerInfo");
            ediServer = new EDIServer(serverInformation, userName, password);
            // Login is attempted only after a successful synchronous connect; if the connect
            // fails, null is returned.
            if (ediServer.ConnectSynchron(autoRetry))
            {
                ediServer.Login();
            }
            else
            {
                ediServer = null;
            }
            return ediServer;
        }

        /// <summary>
        /// Only drops references and stops the alive check. Timers and the AppDomain hooks keep
        /// running, and methods that use the cleared list or dictionary throw afterwards.
        /// </summary>
        public void Dispose()
        {
            if (this.hmiObjectList != null)
            {
                this.hmiObjectList = null;
            }
            if (this.hmiRuntimeSerializerData != null)
            {
                this.hmiRuntimeSerializerData = null;
            }
            if (this.serverLibrary != null)
            {
                this.serverLibrary.AliveCheckRunning = false;
                this.serverLibrary = null;
            }
        }

        /// <summary>
        /// Runs on the finalizer thread. Removing a newly created delegate works because delegates
        /// compare equal by target and method, so the handlers added in the constructor are taken
        /// off.
        /// </summary>
        ~EDIProxy()
        {
            this.blinkTimer.Elapsed -= new ElapsedEventHandler(this.blinkTimer_Elapsed);
            if (this.serverLibrary != null)
            {
                this.serverLibrary.AliveCheckRunning = false;
                this.serverLibrary.Dispose();
                this.serverLibrary = null;
            }
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyLoad -= new AssemblyLoadEventHandler(this.CurrentDomain_AssemblyLoad);
        }

        /// <summary>
        /// Searches one folder and then, depth first, its subfolders. It returns the first file
        /// whose loaded identity matches the request, or null.
        /// </summary>
        private static Assembly FindAssembly(DirectoryInfo directoryInfo, ResolveEventArgs args)
        {
            Assembly foundAssembly = null;
            string searchName;
            int index = args.Name.IndexOf(',');
            if (index != -1)
            {
                searchName = args.Name.Substring(0, index);
            }
            else
            {
                searchName = args.Name;
            }
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
            {
                // The comparison is exact and case-sensitive, so only Foo.dll or Foo.exe match
                // "Foo" and foo.DLL does not.
                if ((fileInfo.Name == (searchName + ".dll")) || (fileInfo.Name == (searchName + ".exe")))
                {
                    foundAssembly = Assembly.LoadFile(fileInfo.FullName);
                    if (foundAssembly != null)
                    {
                        if ((foundAssembly.FullName == args.Name) || (foundAssembly.GetName().Name == args.Name))
                        {
                            break;
                        }
                        foundAssembly = null;
                    }
                }
            }
            // Subfolders are searched only when no matching file was found in this folder.
            if (foundAssembly == null)
            {
                foreach (DirectoryInfo subDirectoryInfo in directoryInfo.GetDirectories())
                {
                    foundAssembly = FindAssembly(subDirectoryInfo, args);
                    if (foundAssembly != null)
                    {
                        break;
                    }
                }
            }
            return foundAssembly;
        }

        /// <summary>
        /// Runs every five minutes on the UI thread. Each connected server is asked to show the
        /// licence form, and disconnected servers are skipped.
        /// </summary>
        private void licenceNagTimer_Tick(object sender, EventArgs e)
        {
            if (this.serverLibrary != null)
            {
                foreach (EDIServer ediServer in this.serverLibrary.ConnectionServer)
                {
                    if (ediServer.Connected)
                    {
                        ediServer.SessionDataDistributor.ShowLicenceNagForm();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the delegate makes later ShowOrHideLicenseNagForm calls log an error instead of
        /// showing anything, and it lets a new delegate be attached.
        /// </summary>
        public void DetachLicenceNagForm()
        {
            this.showOrHideLicenseNagFormDelegate = null;
            if (this.Logger.IsErrorEnabled)
            {
                this.Logger.Error("Form for LicenseNagging detached");
            }
        }

        /// <summary>
        /// Looks up the server through the singleton; returns null when no server has that name.
        /// </summary>
        public SessionDataDistributor GetSessionDataDistributor(string serverName)
        {
            EDIServer ediServer = Instance.ServerLibrary.GetServer(serverName);
            if (ediServer != null)
            {
                return ediServer.SessionDataDistributor;
            }
            return null;
        }

        /// <summary>
        /// Builds a logger name from the declaring type's full name and strips the fixed prefix
        /// when it is present. A type in the Base.Communication namespace under that prefix becomes
        /// Base.Communication.EDIProxy, and other names are returned whole.
        /// </summary>
        public static string GetLoggerName(MethodBase methodBase)
        {
            string namespaceName = methodBase.DeclaringType.FullName;
            if (namespaceName.StartsWith("Siemens.Automation.PMC."))
            {
                namespaceName = namespaceName.Substring("Siemens.Automation.PMC.".Length);
            }
            return namespaceName;
        }

        /// <summary>
        /// Drops any stored runtime string for the Guid, so ReadRuntimeData then returns null; an
        /// unknown Guid is ignored.
        /// </summary>
        public void InitializeRuntimeData(Guid guid)
        {
            if (this.hmiRuntimeSerializerData.ContainsKey(guid))
            {
                this.hmiRuntimeSerializerData.Remove(guid);
            }
        }

        /// <summary>
        /// Sets the flag only when the machine-wide key and value exist and the value's text is
        /// exactly "1".
        /// </summary>
        private void ReadExtendedTooltipStatus()
        {
            this.extendedTooltip = false;
            RegistryKey rkPmcHmi = Registry.LocalMachine.OpenSubKey(@"Software\siemens\PMC\HMI");
            if (rkPmcHmi != null)
            {
                object val = rkPmcHmi.GetValue("ExtendedTooltip");
                // A DWORD 1 or the string "1" turns the flag on, while "true", "01" or a missing
                // value leave it off.
                if ((val != null) && (val.ToString() == "1"))
                {
                    this.extendedTooltip = true;
                }
            }
        }

        /// <summary>
        /// Returns the string stored by SaveRuntimeData for the Guid, or null when none is stored.
        /// </summary>
        public string ReadRuntimeData(Guid guid)
        {
            string result;
            if (this.hmiRuntimeSerializerData.TryGetValue(guid, out result))
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Runtime data loaded for guid " + guid.ToString());
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Adds or removes a handler on one of the three blink events. Removing a handler that was
        /// never added does nothing, because Delegate.Remove leaves the list unchanged.
        /// </summary>
        public void RegisterForBlinkEvents(bool register, BlinkFrequencyEnum blinkFrequency, ProxyTimerElapsedEventHandler elapsedHandler)
        {
            if (register)
            {
                switch (blinkFrequency)
                {
                    case BlinkFrequencyEnum.Normal:
                        this.NormalTimerElapsed += elapsedHandler;
                        return;

                    case BlinkFrequencyEnum.Slow:
                        this.SlowTimerElapsed += elapsedHandler;
                        return;

                    // Any value other than Normal and Slow, including unnamed enum values, selects
                    // the fast event.
                    default:
                        this.FastTimerElapsed += elapsedHandler;
                        return;
                }
            }
            switch (blinkFrequency)
            {
                case BlinkFrequencyEnum.Normal:
                    this.NormalTimerElapsed -= elapsedHandler;
                    return;

                case BlinkFrequencyEnum.Slow:
                    this.SlowTimerElapsed -= elapsedHandler;
                    return;

                default:
                    this.FastTimerElapsed -= elapsedHandler;
                    return;
            }
        }

        /// <summary>
        /// Objects are compared with Contains, so an object equal to one already in the list is not
        /// added again; it is logged as an error instead.
        /// </summary>
        public void RegisterHmiObject(IHmiObject hmiObject)
        {
            if (!this.hmiObjectList.Contains(hmiObject))
            {
                this.hmiObjectList.Add(hmiObject);
            }
            else
            {
                logger.Error("Object added twice to HMI object list");
            }
        }

        /// <summary>
        /// Keeps one string per Guid in memory only.
        /// </summary>
        public void SaveRuntimeData(Guid guid, string data)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Runtime data saved for guid " + guid.ToString());
            }
            // The indexer replaces an earlier value for the same Guid instead of throwing as Add
            // would.
            this.hmiRuntimeSerializerData[guid] = data;
        }

        /// <summary>
        /// Forwards to the attached delegate; with none attached it only logs an error.
        /// </summary>
        public void ShowOrHideLicenseNagForm(SessionDataDistributor sessionDataDistributor, LicenseInfo licenseInfo)
        {
            if (this.showOrHideLicenseNagFormDelegate != null)
            {
                this.showOrHideLicenseNagFormDelegate(sessionDataDistributor, licenseInfo);
            }
            else if (this.Logger.IsErrorEnabled)
            {
                this.Logger.Error("No Form for LicenseNagging attached");
            }
        }

        /// <summary>
        /// With no login delegate attached, both out values are empty strings and the result is
        /// DialogResult.None. Callers can tell this case apart from OK or Cancel.
        /// </summary>
        public DialogResult ShowLoginForm(bool isActionLoginType, string name, string actionString, out string userName, out string password)
        {
            if (this.showLoginFormDelegate != null)
            {
                return this.showLoginFormDelegate(isActionLoginType, name, actionString, out userName, out password);
            }
            userName = string.Empty;
            password = string.Empty;
            if (this.Logger.IsErrorEnabled)
            {
                this.Logger.Error("No Form for Login attached");
            }
            return DialogResult.None;
        }

        /// <summary>
        /// Removes the first equal entry; an object that is not in the list is logged as an error
        /// and nothing else happens.
        /// </summary>
        public void UnregisterHmiObject(IHmiObject hmiObject)
        {
            if (this.hmiObjectList.Contains(hmiObject))
            {
                this.hmiObjectList.Remove(hmiObject);
            }
            else
            {
                logger.Error("Object doesn't exist in HMI object list");
            }
        }

        /// <summary>
        /// The first read builds the proxy. That configures logging, reads configuration and the
        /// server list, starts the alive-check thread and starts both timers.
        /// </summary>
        public static EDIProxy Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EDIProxy();
                }
                return instance;
            }
        }

        public CultureInfo CulturInfo
        {
            get
            {
                return this.cultureInfo;
            }
            // The new culture is also pushed to the session data distributor of every server the
            // library names, so servers share the proxy's culture.
            set
            {
                this.cultureInfo = value;
                foreach (string serverName in this.serverLibrary.GetServerNames())
                {
                    this.serverLibrary.GetServer(serverName).SessionDataDistributor.CultureInfo = this.cultureInfo;
                }
            }
        }

        public ConfigurationManager ConfigurationManager
        {
            get
            {
                return this.configurationManager;
            }
        }

        public HelpManager HelpManager
        {
            get
            {
                return this.helpManager;
            }
        }

        public bool ExtendedTooltip
        {
            get
            {
                return this.extendedTooltip;
            }
        }

        public log4net.ILog Logger
        {
            get
            {
                return logger;
            }
        }

        public ServerLibrary ServerLibrary
        {
            get
            {
                return this.serverLibrary;
            }
        }

        /// <summary>
        /// Fixed for the life of the instance; a new process gets a new random value.
        /// </summary>
        public string UniqueSystemID
        {
            get
            {
                return this.uniqueSystemID;
            }
        }
    }
}
