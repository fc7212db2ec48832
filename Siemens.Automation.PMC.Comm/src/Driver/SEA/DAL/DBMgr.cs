/*
 * Serves as the single remoted entry point to the data-access layer: a client obtains one DBMgr
 * and reads a property such as Devices or Alarms to reach that area's object, which DBMgr builds
 * on the first read and caches in a private field. The constructor runs two steps in a fixed
 * order: it tries to set up an instance event log, then Start checks for a current project
 * connection and loads the default project if there is none. The lease override keeps this object
 * alive for the whole server process, so every client shares the same cached objects. Errors in
 * the getters go to the console and the event log and then reach the caller. Ping and Stop let a
 * client check the server or mark a stop, writing to the instance log when one exists.
 */
using System;
using System.Diagnostics;

namespace Siemens.Automation.PMC.Driver.SEA.DAL
{
    /// <summary>
    /// Remoted entry point that hands out one lazily created data-access object per area. Each
    /// getter creates its object on first use and returns the same instance afterwards.
    /// </summary>
    public class DBMgr : MarshalByRefObject
    {
        /// <summary>
        /// class member variables
        /// </summary>
        private EventLog    m_oLog;
        /// <summary>
        /// Each area field is assigned only by its own property getter below. It stays null until
        /// that getter first runs without an exception.
        /// </summary>
        private Connections m_Connections;
        private Devices     m_Devices;
        private Registers   m_Registers;
        private Waveforms   m_Waveforms;
        private Alarms      m_Alarms;
        private Users       m_Users;
        private Events      m_Events;
        private ProjectConfigs m_ProjectConfigs;
        private Diagrams    m_Diagrams;
        private SysLogs     m_SysLogs;
        private Logs        m_Logs;
        private Snapshots   m_Snapshots;
        private DataLogs    m_DataLogs;
        private BLAReports  m_BLAReports;
        private Projects     m_Projects;
        private Contacts    m_Contacts;
        private MinMax      m_MinMax;
        private Backups     m_Backups;
        private Trims       m_Trims;
        /// <summary>
        /// Only the Contacts getter uses this lock object.
        /// </summary>
        private readonly object m_oContactsLock = new object();

        /// <summary>
        /// class constructor
        /// </summary>
        public DBMgr()
        {
            // Create Event log class
            CreateLogClass();
            // CreateLogClass runs first, so a failure in Start is logged when the event log exists.
            Start();
        }

        /// <summary>
        /// This name is the event log source used by every DAL class that logs errors.
        /// </summary>
        public static string Source
        {
            get { return "DBMgr"; }
        }
     
        /// <summary>
        /// When the lease is new, its initial lease time is set to zero. In .NET Remoting that
        /// means the lease never expires, so the server object stays alive until the process ends.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // The base call returns the lease the remoting infrastructure created for this object.
            // It is cast to ILease so its times can be changed.
            System.Runtime.Remoting.Lifetime.ILease lease =
                (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();

            // Lease times can be changed only while the lease is still in the Initial state, so
            // the new time is set only in that state.
            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;

            }
            // Returning the changed lease makes it the one that governs this object's lifetime.
            return lease;
        }
        
        /// <summary>
        /// A second read returns the cached Contacts object. If the constructor throws, the field
        /// stays null, so the next read tries to create it again.
        /// </summary>
        public Contacts Contacts
        {
            get 
            {
                try
                {
                    // The check and the creation are locked, so concurrent first calls share one instance.
                    lock (m_oContactsLock)
                    {
                        // Because the null check runs inside the lock, a second thread that was
                        // waiting finds the field already set and does not build another Contacts.
                        if (this.m_Contacts == null)
                        {
                            this.m_Contacts = new Contacts();
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    // This is the static EventLog.WriteEntry, which writes under Source. It does
                    // not use m_oLog, so the write is attempted even when CreateLogClass left
                    // m_oLog null.
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    // The caller, which may be a remote client, receives the same exception object
                    // after it has been written to the console and the log.
                    throw(e);
                }
                // The field is read after the lock is released. Once it is set it is never
                // cleared, so later reads see the same instance.
                return this.m_Contacts;
            }
        }

        /// <summary>
        /// The getters from here to Events follow the same steps as Contacts: check the field,
        /// create the object on the first read, and on failure log and rethrow with the field still
        /// null.
        /// </summary>
        public Projects Projects
        {
            get
            {
                try
                {
                    if (this.m_Projects == null)
                    {
                        // This is the object the Projects property caches. Start builds a separate
                        // Projects of its own to load the default project.
                        this.m_Projects = new Projects();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Projects;
            }
        }

        public MinMax MinMax
        {
            get
            {
                try
                {
                    if (this.m_MinMax == null)
                    {
                        this.m_MinMax = new MinMax();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_MinMax;
            }
        }

        public Devices Devices
        {
            get
            {
                try
                {
                    if (this.m_Devices == null)
                    {
                        // If the Devices constructor throws, nothing is cached, and the exception
                        // is logged and passed on at the lines below.
                        this.m_Devices = new Devices();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Devices;
            }
        }

        public BLAReports BLAReports
        {
            get
            {
                try
                {
                    if (this.m_BLAReports == null)
                    {
                        this.m_BLAReports = new BLAReports();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_BLAReports;
            }
        }
        public Backups Backups
        {
            get
            {
                try
                {
                    if (this.m_Backups == null)
                    {
                        // For example, if the first read throws and the second succeeds, the
                        // client gets the exception first and the new Backups object on the retry.
                        this.m_Backups = new Backups();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Backups;
            }
        }
        public Trims Trims
        {
            get
            {
                try
                {
                    if (this.m_Trims == null)
                    {
                        this.m_Trims = new Trims();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Trims;
            }
        }
        public Snapshots Snapshots
        {
            get
            {
                try
                {
                    if (this.m_Snapshots == null)
                    {
                        this.m_Snapshots = new Snapshots();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Snapshots;
            }
        }
        public DataLogs DataLogs
        {
            get
            {
                try
                {
                    if (this.m_DataLogs == null)
                    {
                        this.m_DataLogs = new DataLogs();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_DataLogs;
            }
        }
        public SysLogs SysLogs
        {
            get
            {
                try
                {
                    if (this.m_SysLogs == null)
                    {
                        this.m_SysLogs = new SysLogs();
                    }
                }
                catch (Exception e)
                {
                    // The full exception text, including its stack, goes to both the console and
                    // the event log, not just the message.
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_SysLogs;
            }
        }
        public Logs Logs
        {
            get
            {
                try
                {
                    if (this.m_Logs == null)
                    {
                        this.m_Logs = new Logs();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Logs;
            }
        }
   
        public Users Users
        {
            get
            {
                try
                {
                    if (this.m_Users == null)
                    {
                        this.m_Users = new Users();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw(e);
                }
                return this.m_Users;
            }
        }

        /// <summary>
        /// This getter follows the same create-on-first-read steps and rethrows constructor
        /// failures in the same way as the ones above.
        /// </summary>
        public Connections Connections
        {
            get 
            {
                try
                {
                    if (this.m_Connections == null)
                    {
                        this.m_Connections = new Connections();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_Connections;
            }
        }
        public Registers Registers
        {
            get 
            {
                try
                {
                    if (this.m_Registers == null)
                    {
                        this.m_Registers = new Registers();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw(e);
                }
                return this.m_Registers;
            }
        }
        public Waveforms Waveforms
        {
            get 
            {
                try
                {
                    if (this.m_Waveforms == null)
                    {
                        this.m_Waveforms = new Waveforms();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw(e);
                }
                return this.m_Waveforms;
            }
        }
        public Alarms Alarms
        {
            get 
            {
                try
                {
                    if (this.m_Alarms == null)
                    {
                        this.m_Alarms = new Alarms();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw(e);
                }
                return this.m_Alarms;
            }
        }
        public ProjectConfigs ProjectConfigs
        {
            get
            {
                try
                {
                    if (this.m_ProjectConfigs == null)
                    {
                        this.m_ProjectConfigs = new ProjectConfigs();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw (e);
                }
                return this.m_ProjectConfigs;
            }
        }
        public Diagrams Diagrams
        {
            get 
            {
                try
                {
                    if (this.m_Diagrams == null)
                    {
                        this.m_Diagrams = new Diagrams();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw(e);
                }
                return this.m_Diagrams;
            }
        }
        /// <summary>
        /// Events is the last area getter. Each area has exactly one field and one getter, and each
        /// getter creates its object with a parameterless constructor.
        /// </summary>
        public Events Events
        {
            get 
            {
                try
                {
                    if (this.m_Events == null)
                    {
                        this.m_Events = new Events();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    EventLog.WriteEntry(Source, e.ToString(), EventLogEntryType.Error);
                    throw(e);
                }
                return this.m_Events;
            }
        }


        /// <summary>
        /// This runs only from the constructor, before Start, so Start's error handler can already
        /// find m_oLog set when the setup succeeded.
        /// </summary>
        private void CreateLogClass()
        {
            string strSource = Source;
            // A source that does not exist yet is registered under the Application log.
            string strName = "Application";
            try
            {
                // The field starts out null and this private method has no other caller, so this
                // branch is always taken.
                if (m_oLog == null)
                {
                    // Creating an event source needs administrative rights. If that fails, m_oLog
                    // stays null and logging through it is skipped.
                    if (!EventLog.SourceExists(strSource))
                        EventLog.CreateEventSource(strSource, strName);

                    // The instance log writes its entries under the DBMgr source. Ping, Start and
                    // Stop use it.
                    m_oLog = new EventLog();
                    m_oLog.Source = strSource;
                }
            }
            catch
            {
                // Any exception from the existence check, the registration or the EventLog setup
                // ends up here, so the constructor goes on to Start.
                m_oLog = null;
            }
        }

        /// <summary>
        /// Returns the server's local time. It is written to the log only when the event log was
        /// set up.
        /// </summary>
        public DateTime Ping(int nSourceID)
        {
            // nSourceID is used only in this message text; it does not change the returned value.
            string strEvent = "Ping invoked by Source: " + nSourceID;
            if (m_oLog != null)
                m_oLog.WriteEntry(strEvent, EventLogEntryType.Information);

            return DateTime.Now;
        }

        public static void RegisterClientSideRemoting() 
        {
        }

        /// <summary>
        /// A default project is loaded only when no current project connection string has been set,
        /// whether it is null or empty.
        /// </summary>
        public bool Start()
        {
            try
            {
                // The string equality operator does not throw on null, so comparing with "" first
                // is safe. A null string and an empty one both lead to the default-project load.
                if (Projects.m_strCurrentProjConn == "" || Projects.m_strCurrentProjConn ==null )
                {
                    // This local Projects is not stored in m_Projects and is discarded once the
                    // default project has loaded.
                    Projects projs = new Projects();
                    projs.LoadDefaultProject();
                }
                return true;
            }
            catch (Exception e)
            {
                // Only the exception message is kept here; the stack is not written.
                String strMsg = "Exception Caught In ...: " + e.Message;
                if (m_oLog != null)
                    m_oLog.WriteEntry(strMsg, EventLogEntryType.Error);

                // The constructor ignores this result, so a DBMgr is still built when the default
                // project fails to load.
                return false;
            }
        }

        /// <summary>
        /// Stop only writes a log entry. It does not release the cached area objects or change the
        /// lease.
        /// </summary>
        public bool Stop()
        {
            try
            {
                // If m_oLog is null, this line throws. The catch then returns false without
                // writing anything.
                m_oLog.WriteEntry("Stop...", EventLogEntryType.Information);
                return true;
            }
            catch (Exception e)
            {
                String strMsg = "Exception Caught In ...: " + e.Message;
                // When m_oLog was null, the failure came from the line above, and this guard skips
                // a second write.
                if (m_oLog != null)
                    m_oLog.WriteEntry(strMsg, EventLogEntryType.Error);

                return false;
            }
        }

        
    }
}
