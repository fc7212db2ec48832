/*
 * Keeps the in-memory set of communication ports and the device driver objects attached to them,
 * builds that set from database tables at startup, and serves it to local and .NET Remoting
 * callers that add, change, delete and read connections, devices and register values.
 * DevMgrStartup creates ports from connection rows, applies their serial, TCP or file settings,
 * creates devices through CreateDevice, scans wireless catalog folders, and only then resumes and
 * starts every port. Each port raises BufferEmpty, and BufferEmptyCallback answers by polling that
 * port's devices and, on modem links, picking the next phone number to dial. Drop-in device
 * classes are found by reflection over DLLs in a drivers folder and stored under their type
 * identifier for CreateDevice to use. Every list change replaces the m_Ports or m_DDIs array with
 * a new copy, and a non-zero value in a device's last register is read as that device not
 * communicating.
 */
namespace Siemens.Automation.PMC.Driver.SEA
{
    using Siemens.Automation.PMC.Comm;
    using Siemens.Automation.PMC.Driver.SEA.Common;
    using Siemens.Automation.PMC.Driver.SEA.DAL;
    using Siemens.Automation.PMC.Driver.SEA.Utils;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.Messaging;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Tcp;
    using System.Runtime.Serialization.Formatters;
    using System.Threading;
    using System.Xml;
    using Microsoft.Win32;

    /// <summary>
    /// Derives from MarshalByRefObject, so a remote client gets a proxy that calls into the one
    /// server-side instance registered by StartRemoting, not a copy of the object.
    /// </summary>
    [Serializable()]
    public class DevMgr : MarshalByRefObject
    {

        /// <summary>
        /// Every port the manager owns. CreatePort and RemovePort replace this array with a new one
        /// of the changed length instead of resizing it, so an array handed out earlier by
        /// ReadPortList does not see later changes.
        /// </summary>
        private Port[] m_Ports;   // The Port objects
        /// <summary>
        /// Every device driver object. Each one refers to its port through its P member, and
        /// CreateDevice and RemoveDevice swap in a new array on each change, just as for ports.
        /// </summary>
        private DDI[] m_DDIs;     // The Device objects

        /// <summary>
        /// Drop-in device descriptions keyed by the TypeIdentifier string each drop-in class
        /// reports. CreateDevice looks up this key using the drop-in file name value read for the
        /// device.
        /// </summary>
        private System.Collections.Hashtable DropInDDIs = new System.Collections.Hashtable();

        /// <summary>
        /// Built again on every startup with a reference back to this manager.
        /// </summary>
        private DelegateClass DC;
        /// <summary>
        /// Database access object. CheckMgrs replaces it with a new instance on each call while
        /// UseAEM_DB is true, and it stays null until the first such call.
        /// </summary>
        private SEA.DAL.DBMgr m_DB;
        /// <summary>
        /// Permission object passed to the database list queries; it is assigned only while startup
        /// loads from the database.
        /// </summary>
        private ClientSecPerms Sec;
        /// <summary>
        /// When true, startup builds empty port and device lists and reads nothing from the
        /// database. Only the bool constructor can set it.
        /// </summary>
        private bool DontLoadFromDB;
        /// <summary>
        /// The server channel is kept here so StopRemoting can unregister the same channel
        /// StartRemoting registered.
        /// </summary>
        private TcpChannel Chan;
        /// <summary>
        /// TestCounterIncrement returns this value and then increments it, so successive calls on
        /// the same instance return 0, 1, 2 and so on.
        /// </summary>
        private int remotingTestCounter;
        /// <summary>
        /// Single slot for an event handed in through SaveEvent. GetEvent hands it back once and
        /// empties the slot.
        /// </summary>
        private AutoResetEvent ARE;

        /// <summary>
        /// Created on the first GetInstance call and returned on every later call.
        /// </summary>
        private static DevMgr dm = null;

        /// <summary>
        /// Queue names indexed by bit position: bit n of a register's SourceId selects the name at
        /// index n. For example, SourceId 5, binary 101, selects the first and third names.
        /// </summary>
        private static string[] m_aMsgQNames = {
                                                   "SystemXAlarmMgr",
                                                   "SystemXMinMaxMgr",
                                                   "SystemXLogMgr",
                                                   "SystemXASPX",
                                                   "SystemXDBMgr",
                                                   "SystemXDeviceMgr",
                                                   "SystemXSnapshotMgr",
                                                   "SystemXDiagramEditor",
                                                   "SystemXVirtualDeviceMgr",
                                                   "SystemXRealTimeMgr",
                                                   "SystemXNotificationMgr",
                                                   "SystemXDDEMgr",
                                                   "SystemXSvcAdmin",
                                                   "SystemXGraphicsMgr"
                                               };
        /// <summary>
        /// Opened queues, one slot per name above at the same index. A slot stays null until
        /// StartMessaging opens that queue. The array is static, so all instances share the opened
        /// queues.
        /// </summary>
        private static MessageQueue[] m_aMsgQueues = new MessageQueue[14];

        // Event log related objects and members
        private System.Diagnostics.EventLog AppLog;
        /// <summary>
        /// Static switches are read by name from the application configuration. TraceInfo on this
        /// switch turns on the informational event log entries for manager operations, and
        /// TraceError gates the error entries written by the connection, device and port methods.
        /// </summary>
        static TraceSwitch m_TraceSwitchMgr = new System.Diagnostics.TraceSwitch("TraceSwitchMgr", "CommMgr Trace Switch");
        /// <summary>
        /// Controls only the informational entries written by GetTimeoutDelayForDevs and
        /// CBRequestMultiDev.
        /// </summary>
        static TraceSwitch m_TraceSwitchWS = new System.Diagnostics.TraceSwitch("TraceSwitchWS", "Web Service Trace Switch");

        /// <summary>
        /// Holds what AddAssemblyFile learned about one drop-in device class: its Type, the
        /// assembly it came from, and the port type numbers it accepts.
        /// </summary>
        struct DropInDDI
        {
            Type _DDIType;
            Assembly _Asm;
            int[] _PortTypes;

            public DropInDDI(Type DDIType, Assembly Asm, int[] PortTypes)
            {
                _DDIType = DDIType;
                _Asm = Asm;
                // Stores a clone, so later changes to the caller's array cannot alter the ports
                // this driver accepts. A null array throws here.
                _PortTypes = (int[])PortTypes.Clone();
            }

            public Type DDIType
            {
                get { return _DDIType; }
            }
            public Assembly Asm
            {
                get { return _Asm; }
            }
            public int[] PortTypes
            {
                get { return _PortTypes; }
            }
        }

        /// <summary>
        /// Loads one DLL and registers every type in it that derives from the DDI class. For each
        /// such type it calls the type's public static PortType method to get the accepted port
        /// types, and reads its public static TypeIdentifier property as the key; DeclaredOnly
        /// means both must be declared on the type itself. A key already present keeps its first
        /// registration, so of two drivers with the same identifier the one loaded first wins. Any
        /// exception abandons the rest of the file, but types already added from it stay in place.
        /// </summary>
        void AddAssemblyFile(string Filename)
        {
            try
            {
                // LoadFile loads the file by path into the process. A file that is not a .NET
                // assembly throws, and the catch then skips the whole file.
                Assembly Asm = System.Reflection.Assembly.LoadFile(Filename);

                // Type.GetType with a name that is not assembly-qualified searches only the
                // calling assembly and the core library.
                foreach (Type t in Asm.GetTypes())
                    if (t.IsSubclassOf(System.Type.GetType("Siemens.Automation.PMC.Driver.SEA.DDI")))
                    {
                        // The static method must return an int array. Any other return type makes
                        // the cast throw, and the catch below treats that like any other failure
                        // for this file.
                        int[] ptypes = (int[])t.InvokeMember("PortType",
                                                             BindingFlags.Static | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.InvokeMethod,
                                                             null, null, null);
                        DropInDDI d = new DropInDDI(t, Asm, ptypes);

                        // This identifier is both the key stored here and the value CreateDevice
                        // expects as a device's drop-in file name, so the two must match exactly.
                        string DriverName = (string)t.InvokeMember("TypeIdentifier",
                                                                   BindingFlags.Static | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.GetProperty,
                                                                   null, null, null);
                        if (!DropInDDIs.ContainsKey(DriverName))
                        {
                            DropInDDIs.Add(DriverName, d);
                        }
                    }
            }
            catch (Exception e)
            {
                // The message is captured but not reported, so a DLL that fails to load leaves no
                // trace.
                string message = e.Message;
            }
        }

        /// <summary>
        /// Scans the drivers folder below the installation path stored in the registry and passes
        /// each .DLL file to AddAssemblyFile. If the registry key, its value or the folder is
        /// missing, an exception is raised that the empty catch absorbs, and no drop-in types are
        /// registered by this scan.
        /// </summary>
        public void AddDropInDDIs()
        {

            try
            {
                Microsoft.Win32.RegistryKey r = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\Path");
                // For example, a SysxPath of C:\App gives the folder C:\App\Drivers.
                string PathName = r.GetValue("SysxPath").ToString() + @"\Drivers";
                string[] FileNames = Directory.GetFiles(PathName, "*.DLL");
                foreach (string Filename in FileNames)
                {
                    AddAssemblyFile(Filename);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the names of all drop-in devices available that support the given PortType P.
        /// Refer to Siemens.Automation.PMC.Comm.Port.PortType for meaningful PortType values.
        /// </summary>
        /// <param name="P">The PortType to query for</param>
        /// <returns>Names of drop-in devices</returns>
        public string[] DropInDDIsUsingPortType(int P)
        {
            // A synchronized wrapper is used even though the list is local. Names are added in the
            // Hashtable's enumeration order, which is not sorted.
            ArrayList hs = ArrayList.Synchronized(new ArrayList());

            foreach (string DriverName in DropInDDIs.Keys)
            {
                DropInDDI d = (DropInDDI)DropInDDIs[DriverName];
                // Example: if driver A accepts 1 and 3 and driver B accepts 2, P = 3 returns only
                // A. The break stops a driver that lists the same type twice from being added
                // twice.
                foreach (int ptype in d.PortTypes)
                {
                    if (P == ptype)
                    {
                        hs.Add(DriverName);
                        break;
                    }
                }
            }
            // Converts the list to a typed string array. With no match the result is an empty
            // array, not null.
            return (string[])hs.ToArray(Type.GetType("System.String"));
        }

        /// <summary>
        /// When true, device and connection changes are also written to the database through m_DB,
        /// and drivers are created in database mode. GetInstance forces it to false.
        /// </summary>
        private bool UseAEM_DB = true;

        /// <summary>
        /// Passing false skips all database loading and gives a manager with no ports or devices.
        /// </summary>
        public DevMgr(bool LoadFromDB)
        {
            DontLoadFromDB = !LoadFromDB;
            DevMgrStartup();
        }
        /// <summary>
        /// Loads ports and devices from the database, because DontLoadFromDB keeps its default of
        /// false. This is also the constructor .NET Remoting uses to create the singleton that
        /// StartRemoting registers.
        /// </summary>
        public DevMgr()
        {
            DevMgrStartup();
        }
        /// <summary>
        /// Clears the existing configuration
        /// </summary>
        public void Clear()
        {
            // Walks from the last port to the first. RemovePort shifts later entries down, so
            // walking backwards never moves a port that is still to be visited. RemovePort also
            // deletes every device on the port. With a null array the start index is -1 and
            // nothing runs.
            for (int i = (this.m_Ports == null) ? -1 : this.m_Ports.Length - 1; i >= 0; i--)
            {
                this.RemovePort(i);
            }
        }
        /// <summary>
        /// Clears the existing configuration and reloads the config data from its current source.
        /// </summary>
        public void Reload()
        {
            // Devices are disposed first, then ports through Close. DevMgrStartup then replaces
            // both arrays with empty ones before loading again, so no disposed object remains in
            // the lists.
            for (int i = 0; m_DDIs != null && i < m_DDIs.Length; i++)
                m_DDIs[i].Dispose();
            if (m_Ports != null)
                Close();
            DevMgrStartup();
        }

        /// <summary>
        /// Builds the whole configuration. The port array is filled in two passes: the first
        /// creates one paused port per connection row, and the second applies the serial, TCP or
        /// file settings matched by ConnectionID. Devices are then created on the port named in
        /// each device row and wireless catalogs are scanned. Only at the end is every port resumed
        /// and started, so no polling runs while the lists are still growing. Any exception not
        /// caught inside is logged and ends the load, leaving the ports created so far paused.
        /// </summary>
        private void DevMgrStartup()
        {
            try
            {
                // Create our event log object
                AppLog = new System.Diagnostics.EventLog("Application");
                // Entries are written under this source name in the Application event log.
                AppLog.Source = "Siemens AEM Communications Manager";
                if (m_TraceSwitchMgr.TraceInfo)
                {
                    AppLog.WriteEntry("DevMgr class constructed.", EventLogEntryType.Information);
                }

                // Instantiate an empty managed objects
                m_Ports = new Port[0];
                // Empty arrays are assigned before anything else, so the rest of the class can use
                // Length without null checks even when DontLoadFromDB skips loading.
                m_DDIs = new DDI[0];
                DC = new DelegateClass(this);

                if (!DontLoadFromDB)
                {
                    // Load up the Ports from environment (ie: DB or AP)
                    Sec = new ClientSecPerms();
                    // CheckMgrs must run before m_DB is used below, because it creates the
                    // database object when UseAEM_DB is true.
                    CheckMgrs();
                    // The drop-in table is rebuilt before any device is created, because
                    // CreateDevice checks drop-in keys against it.
                    DropInDDIs = new System.Collections.Hashtable();
                    AddDropInDDIs();


                    SEA.DAL.Connections c = m_DB.Connections;
                    // One DataSet carries the connection rows and three settings tables, one per
                    // link type, linked by ConnectionID.
                    DataSet ConnectionsList = c.GetConnectionList(Sec);

                    // A table name missing from the DataSet gives null here, and the loop that
                    // first reads it then throws to the outer catch.
                    DataTable Connections = ConnectionsList.Tables["tblConnections"];
                    DataTable ComPorts = ConnectionsList.Tables["tblComPortInfo"];
                    DataTable EthernetPorts = ConnectionsList.Tables["tblEthernetPortInfo"];
                    DataTable FilePorts = ConnectionsList.Tables["tblFilePortInfo"];

                    foreach (DataRow row in Connections.Rows)
                    {
                        // start ports
                        int ConnType = System.Convert.ToInt32(row["ConnectionTypeID"].ToString());
                        PortTypes pType = PortTypes.PortTypeSEAbus;
                        ConnectionTypes cType = ConnectionTypes.SerialConnection;
                        // Each ConnectionTypeID selects a protocol and a link type. IDs 1 and 2
                        // select SEAbus, 3 and 4 Modbus, 5 and 6 IncomAscii, 8 and 9 SYMAX, 10 and
                        // 11 IEC, and 13 and 14 ModbusTCP; the first ID of each pair is serial and
                        // the second TCP. ID 7 is wireless and 12 is a math port over a file
                        // directory. Any other ID keeps the SEAbus serial default set above.
                        switch (ConnType)
                        {
                            case 1:
                                {
                                    pType = PortTypes.PortTypeSEAbus;
                                    cType = ConnectionTypes.SerialConnection;
                                    break;
                                }
                            case 2:
                                {
                                    pType = PortTypes.PortTypeSEAbus;
                                    cType = ConnectionTypes.TCPConnection;
                                    break;
                                }
                            case 3:
                                {
                                    pType = PortTypes.PortTypeModbus;
                                    cType = ConnectionTypes.SerialConnection;
                                    break;
                                }
                            case 4:
                                {
                                    pType = PortTypes.PortTypeModbus;
                                    cType = ConnectionTypes.TCPConnection;
                                    break;
                                }
                            case 5:
                                {
                                    pType = PortTypes.PortTypeIncomAscii;
                                    cType = ConnectionTypes.SerialConnection;
                                    break;
                                }
                            case 6:
                                {
                                    pType = PortTypes.PortTypeIncomAscii;
                                    cType = ConnectionTypes.TCPConnection;
                                    break;
                                }
                            case 7:
                                {
                                    pType = PortTypes.PortTypeWireless;
                                    cType = ConnectionTypes.WirelessConnection;
                                    break;
                                }
                            case 8:
                                {
                                    pType = PortTypes.PortTypeSYMAX;
                                    cType = ConnectionTypes.SerialConnection;
                                    break;
                                }
                            case 9:
                                {
                                    pType = PortTypes.PortTypeSYMAX;
                                    cType = ConnectionTypes.TCPConnection;
                                    break;
                                }
                            case 10:
                                {
                                    pType = PortTypes.PortTypeIEC;
                                    cType = ConnectionTypes.SerialConnection;
                                    break;
                                }
                            case 11:
                                {
                                    pType = PortTypes.PortTypeIEC;
                                    cType = ConnectionTypes.TCPConnection;
                                    break;
                                }
                            case 12:
                                {
                                    pType = PortTypes.PortTypeMath;
                                    cType = ConnectionTypes.FilesDirectory;
                                    break;
                                }
                            case 13:
                                {
                                    pType = PortTypes.PortTypeModbusTCP;
                                    cType = ConnectionTypes.SerialConnection;
                                    break;
                                }
                            case 14:
                                {
                                    pType = PortTypes.PortTypeModbusTCP;
                                    cType = ConnectionTypes.TCPConnection;
                                    break;
                                }
                            default:
                                break;
                        }

                        Port p;
                        // CreatePort appends the port to m_Ports and hooks its BufferEmpty event.
                        // Pausing it right away keeps it from polling until the final loop of this
                        // method resumes it.
                        CreatePort(pType, cType, out p);
                        p.Pause();
                        // The database ConnectionID becomes PortID, the value the second pass and
                        // GetConnectionByID match on.
                        p.PortID = System.Convert.ToInt32(row["ConnectionID"].ToString());
                        p.Name = row["ConnectionName"].ToString();

                        LoadTa(p.PortID);
                        p.SetConfig(p.Config);
                        // A null SimulationMode leaves the mode as the port set it. Any positive
                        // value becomes mode 1 and zero becomes mode 0, so stored values of 3 and
                        // 1 both give mode 1.
                        if (row["SimulationMode"] != DBNull.Value)
                        {
                            SEAbusConfig Sc = p.GetConfig();
                            if (System.Convert.ToUInt16(row["SimulationMode"]) > 0)
                                Sc.Mode = 1;
                            else
                                Sc.Mode = 0;
                            p.SetConfig(Sc);
                        }


                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry("DevMgr created Connection: " + pType + ", " + cType + ", " + p.Name,
                                              EventLogEntryType.Information);
                        }

                        // Serial ports get a MODEM object loaded by Read, and a failure is only
                        // logged. If the MODEM constructor throws, P.M is never assigned; if Read
                        // throws, the object is kept. BufferEmptyCallback branches on whether P.M
                        // is null.
                        if (cType == (ConnectionTypes)Comm.ConnectionTypes.SerialConnection)
                        {
                            try
                            {
                                p.M = new MODEM(p);
                                p.M.Read();
                            }
                            catch (Exception e)
                            {
                                AppLog.WriteEntry(e.Message + "\r\n" + e.Source + "\r\n" + e.StackTrace,
                                                  EventLogEntryType.Error);
                            }
                        }
                    }

                    // Second pass: each port scans the settings table for its link type and
                    // applies the row whose ConnectionID equals its PortID. A port with no
                    // matching row keeps its defaults.
                    for (int x = 0; x < m_Ports.Length; x++)
                    {
                        if (m_Ports[x].ConnectionType == (ConnectionTypes)Comm.ConnectionTypes.SerialConnection)
                        {
                            foreach (DataRow row in ComPorts.Rows)
                            {
                                if (m_Ports[x].PortID == System.Convert.ToInt32(row["ConnectionID"].ToString()))
                                {
                                    // 9600 is only a fallback. The lookup and SetPortConfig share
                                    // one try, so if the baud lookup fails the error is logged and
                                    // SetPortConfig is not called at all.
                                    UInt32 baud = 9600;
                                    try
                                    {
                                        int baudRateID = System.Convert.ToUInt16(row["BaudRateID"]);
                                        // A fresh permission object and a fresh database manager
                                        // are created for each matching serial row before the
                                        // baud-rate table is read.
                                        Sec = new ClientSecPerms();
                                        CheckMgrs();
                                        SEA.DAL.Connections objBaud = m_DB.Connections;
                                        DataSet ds = objBaud.GetBaudRateList(Sec);
                                        DataView dv = new DataView(ds.Tables["tblBaudRates"]);
                                        // Worked example: BaudRateID 3 gives the filter
                                        // BaudRateID='3', and dv[0] is the first matching row.
                                        // With no match, dv[0] throws and the catch logs it.
                                        dv.RowFilter = @"BaudRateID='" + baudRateID + @"'";
                                        baud = System.Convert.ToUInt32(dv[0]["BaudRate"].ToString());
                                        // Passes false as a third argument, while AddConnection
                                        // and ModifyConnection use the two-argument overload.
                                        m_Ports[x].SetPortConfig(baud, System.Convert.ToUInt16(row["PortNumber"]), false);
                                    }
                                    catch (Exception e)
                                    {
                                        AppLog.WriteEntry(e.Message + "\r\n" + e.Source + "\r\n" + e.StackTrace,
                                                          EventLogEntryType.Error);
                                    }
                                }
                            }
                        }

                        if (m_Ports[x].ConnectionType == (ConnectionTypes)Comm.ConnectionTypes.TCPConnection)
                        {
                            foreach (DataRow row in EthernetPorts.Rows)
                            {
                                if (m_Ports[x].PortID == System.Convert.ToInt32(row["ConnectionID"].ToString()))
                                {
                                    // The IPAddress column may hold either a host name or an
                                    // address. The first resolved address is used, and when
                                    // resolution returns no addresses the text is parsed as an IP
                                    // literal. A resolution failure throws out of the loop to the
                                    // method's outer catch.
                                    IPHostEntry ip = Dns.GetHostEntry(row["IPAddress"].ToString());
                                    if (ip.AddressList.GetLength(0) > 0)
                                        m_Ports[x].SetPortConfig(ip.AddressList[0],
                                                                 System.Convert.ToUInt16(
                                                                     row["PortNumber"].ToString()));
                                    else
                                        m_Ports[x].SetPortConfig(IPAddress.Parse(row["IPAddress"].ToString()),
                                                                 System.Convert.ToUInt16(
                                                                     row["PortNumber"].ToString()));
                                }
                            }
                        }
                        // Wireless ports take their folder path, host and account values from the
                        // file-port table.
                        if (m_Ports[x].ConnectionType == (ConnectionTypes)Comm.ConnectionTypes.WirelessConnection)
                        {
                            foreach (DataRow row in FilePorts.Rows)
                            {
                                if (m_Ports[x].PortID == System.Convert.ToInt32(row["ConnectionID"].ToString()))
                                {
                                    m_Ports[x].SetPortConfig(row["Path"].ToString(), row["HostName"].ToString(),
                                                             row["Username"].ToString(), row["Password"].ToString());
                                }
                            }
                        }

                    }


                    {
                        // start the devices
                        SEA.DAL.Devices d = m_DB.Devices;
                        DataSet dsDevices = d.GetDeviceList(Sec);

                        // Device rows carry their connection by name, type ID, address, polling
                        // settings and optional subnet values.
                        DataTable Devices = dsDevices.Tables["tblDevices"];

                        foreach (DataRow row in Devices.Rows)
                        {
                            DeviceTypes DevType = DeviceTypes.i9200M;
                            // Maps the database DeviceTypeID to a DeviceTypes value. IDs 50 to 59
                            // all become iION, and an ID not listed is cast straight to the enum.
                            // In that case CreateDevice succeeds only if the cast value is one of
                            // the types it builds.
                            switch (System.Convert.ToInt32(row["DeviceTypeID"]))
                            {
                                case 0:
                                    DevType = DeviceTypes.i3600;
                                    break;
                                case 1:
                                    DevType = DeviceTypes.i9200S;
                                    break;
                                case 2:
                                    DevType = DeviceTypes.i3C;
                                    break;
                                case 3:
                                    DevType = DeviceTypes.iSAMMS;
                                    break;
                                case 4:
                                    DevType = DeviceTypes.iSCOR;
                                    break;
                                case 5:
                                    DevType = DeviceTypes.i4700;
                                    break;
                                case 6:
                                    DevType = DeviceTypes.i3CP;
                                    break;
                                case 7:
                                    DevType = DeviceTypes.iSEN3;
                                    break;
                                case 8:
                                    DevType = DeviceTypes.iSB;
                                    break;
                                case 9:
                                    DevType = DeviceTypes.i4300;
                                    break;
                                case 10:
                                    DevType = DeviceTypes.iAIO;
                                    break;
                                case 11:
                                    DevType = DeviceTypes.iSGS;
                                    break;
                                case 12:
                                    DevType = DeviceTypes.i4720;
                                    break;
                                case 13:
                                    DevType = DeviceTypes.iSAMMV;
                                    break;
                                case 14:
                                    DevType = DeviceTypes.iPRM;
                                    break;
                                case 15:
                                    DevType = DeviceTypes.iIOC;
                                    break;
                                case 16:
                                    DevType = DeviceTypes.iBEC;
                                    break;
                                case 17:
                                    DevType = DeviceTypes.iION;
                                    break;
                                case 50:
                                case 51:
                                case 52:
                                case 53:
                                case 54:
                                case 55:
                                case 56:
                                case 57:
                                case 58:
                                case 59:
                                    DevType = DeviceTypes.iION;
                                    break;
                                case 200:
                                    DevType = DeviceTypes.iMath;
                                    break;
                                case 300:
                                    DevType = DeviceTypes.Virtual;
                                    break;
                                case 400:
                                    DevType = DeviceTypes.iModbus;
                                    break;
                                case 401:
                                    DevType = DeviceTypes.Simpro;
                                    break;
                                case 402:
                                    DevType = DeviceTypes.i9250;
                                    break;
                                case 403:
                                    DevType = DeviceTypes.i9200M;
                                    break;
                                case 404:
                                    DevType = DeviceTypes.iShark;
                                    break;
                                case 405:
                                    DevType = DeviceTypes.iNexus;
                                    break;
                                case 406:
                                    DevType = DeviceTypes.i3WL;
                                    break;
                                case 407:
                                    DevType = DeviceTypes.i3VL;
                                    break;
                                case 600:
                                    DevType = DeviceTypes.iSQDCM;
                                    break;
                                case 601:
                                    DevType = DeviceTypes.iSQDPM;
                                    break;
                                case 602:
                                    DevType = DeviceTypes.iSQDDR;
                                    break;
                                case 800:
                                    DevType = DeviceTypes.iAnal;
                                    break;
                                case 801:
                                    DevType = DeviceTypes.iDPII;
                                    break;
                                case 802:
                                    DevType = DeviceTypes.i1150;
                                    break;
                                case 1000:
                                    DevType = DeviceTypes.i9100;
                                    break;
                                case 9000:
                                    DevType = DeviceTypes.i9240;
                                    break;
                                case 9001:
                                    DevType = DeviceTypes.i9230;
                                    break;
                                case 2000:
                                    DevType = DeviceTypes.DropIn;
                                    break;

                                default:
                                    DevType = (DeviceTypes)System.Convert.ToInt32(row["DeviceTypeID"]);
                                    break;
                            }

                            // The device row names its port by ConnectionName, so here ports are
                            // matched by name rather than by ID.
                            int DevAdr = System.Convert.ToInt32(row["Address"]);
                            string DevName = row["DeviceName"].ToString();
                            string ConnectionName = row["ConnectionName"].ToString();
                            // GetConnectionByName throws when no port has that name. The exception
                            // reaches this method's outer catch, and the remaining device rows are
                            // not loaded.
                            Port Con = GetConnectionByName(ConnectionName);
                            // A value from 50 to 99 is folded into iION here as well, which covers
                            // IDs 60 to 99 that reached the default branch.
                            if ((int)DevType >= 50 && (int)DevType < 100)
                                DevType = DeviceTypes.iION;
                            // The 9200 variant follows the port's protocol: on an SEAbus port the
                            // M type becomes S, and on a Modbus port the S type becomes M,
                            // whatever the row said.
                            if (Con.PortType == PortTypes.PortTypeSEAbus && DevType == DeviceTypes.i9200M)
                                DevType = DeviceTypes.i9200S;
                            if (Con.PortType == PortTypes.PortTypeModbus && DevType == DeviceTypes.i9200S)
                                DevType = DeviceTypes.i9200M;

                            int DevID = System.Convert.ToInt32(row["DeviceID"]);
                            string DroppedInFilename = "N/A";

                            // The range test selects exactly 2000, the drop-in type. Its drop-in
                            // key is read from the TemplateFn column of SEA_Devices.
                            if ((int)DevType >= 2000 && (int)DevType <= 2000)
                            {
                                // Each drop-in row opens and closes its own connection, obtained
                                // from the driver class's static helper.
                                SqlConnection cnn = DDI.GetAEM_DB_Static();
                                // With no database connection available, the drop-in device is
                                // skipped entirely.
                                if (cnn == null)
                                {
                                    continue;
                                }
                                cnn.Open();
                                try
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = cnn;
                                    cmd.CommandText = "SELECT TemplateFn FROM SEA_Devices WHERE DeviceID = @DeviceID";
                                    cmd.Parameters.AddWithValue("@DeviceID", DevID);
                                    // If the query returns no row, Read returns false and
                                    // GetString throws. The empty catch then keeps the default
                                    // N/A, which CreateDevice does not find among the drop-in keys
                                    // unless some driver reports that identifier.
                                    SqlDataReader dr = cmd.ExecuteReader();
                                    dr.Read();
                                    DroppedInFilename = dr.GetString(0);
                                }
                                catch (Exception)
                                {
                                }
                                cnn.Close();
                            }

                            // Create DDI
                            DDI Dev;
                            // Both branches make the same call except for the last argument, which
                            // tells the driver whether to use the database.
                            if (UseAEM_DB)
                            {
                                CreateDevice(DevType, Con, DevAdr, DevName, DevID, DroppedInFilename, out Dev, true);
                            }
                            else
                            {

                                CreateDevice(DevType, Con, DevAdr, DevName, DevID, DroppedInFilename, out Dev, false);
                            }
                            // On any failure CreateDevice logs it and sets Dev to null, so a bad
                            // row is skipped and loading continues with the next one.
                            if (Dev == null)
                                continue;
                            Dev.Polled = System.Convert.ToBoolean(row["PollStatus"]);
                            Dev.PollPriority = System.Convert.ToUInt32(row["PollPriorityID"]);
                            Dev.DevID = System.Convert.ToInt32(row["DeviceID"]);
                            // SubAddr and SubNet may be null in the table; the driver's own values
                            // are then left as they are.
                            if (row["SubAddr"] != DBNull.Value)
                                Dev.SubnetMasterAddress = System.Convert.ToUInt16(row["SubAddr"]);
                            if (row["SubNet"] != DBNull.Value)
                                Dev.SubNetworked = System.Convert.ToBoolean(row["SubNet"]);
                            // ReadTheNumber, ConfigRead and the wrapper's WaveAutoSaveStart run
                            // only after all row values are applied, so they see the final
                            // address, polling and subnet settings.
                            Dev.ReadTheNumber();
                            Dev.ConfigRead();
                            // Dev.Dev is the wrapper object CreateDevice attached according to the
                            // device type.
                            Dev.Dev.WaveAutoSaveStart();

                            if (m_TraceSwitchMgr.TraceInfo)
                            {
                                AppLog.WriteEntry("DevMgr created Device: " + DevType + ", " + DevAdr + ", " + DevName + ", on port " + Con.Name, EventLogEntryType.Information);
                            }
                        }

                        // Wireless catalogs are scanned after the database devices exist, so
                        // catalog devices already on a port are recognised by address and subnet
                        // and are not added twice.
                        AutoConfigureWirelessConnection();

                        // Resume undoes the Pause applied when each port was created. Startup then
                        // runs for every port, including ports the wireless scan added, which that
                        // scan had already started.
                        for (int x = 0; x < m_Ports.Length; x++)
                        {
                            m_Ports[x].Resume();
                            m_Ports[x].Startup();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any uncaught failure ends up here and is logged with its source and stack. The
                // instance keeps whatever ports and devices were built before the failure.
                AppLog.WriteEntry(e.Message + "\r\n" + e.Source + "\r\n" + e.StackTrace, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Has the signature of a System.Timers elapsed handler. Each call repeats the wireless
        /// catalog scan, which adds only ports and devices that are not already present.
        /// </summary>
        private void PlugAndPlayTimer(object s, System.Timers.ElapsedEventArgs e)
        {
            AutoConfigureWirelessConnection();
        }
        /// <summary>
        /// Walks numbered storage folders below the installation path, WirelessStorage, then
        /// WirelessStorage2, WirelessStorage3 and so on, opening Catalog.xml in each. Opening a
        /// missing file or folder throws, and that exception is what ends the loop. For each
        /// catalog it finds or creates the wireless port for that folder. It then reads the XML and
        /// creates a device for each Location text that is not already on the port at the same
        /// address and subnet, using the address from the most recent NetworkAddress text.
        /// </summary>
        private void AutoConfigureWirelessConnection()
        {
            string WirelessCount = "";
            int temp = 1;

            RegistryKey r = Microsoft.Win32.Registry.LocalMachine;
            r = r.OpenSubKey(@"SOFTWARE\SIEMENS\AEM\PATH");
            // A missing registry key makes OpenSubKey return null, and this line then throws
            // outside the try, so the exception goes to the caller.
            string path = r.GetValue("SysxPath").ToString();
                 
            string CatalogPath = path + "\\WirelessStorage" + WirelessCount + "\\Catalog.xml";

            FileStream fs;
            try
            {
                // The null test never ends the loop, because new never yields null. The loop stops
                // only when FileStream throws, and the handlers below catch that.
                while ((fs = new FileStream(@CatalogPath, FileMode.Open)) != null)
                {

                    // First find or add the port
                    bool PortFound = false;

                    Port P = null;
                    // Matches by the exact folder path string. There is no break, so if several
                    // ports share the path the last one is used.
                    for (int i = 0; i < m_Ports.Length; i++)
                    {
                        PortConfig C = m_Ports[i].PConfig;
                        if (C.Path == path + "\\WirelessStorage" + WirelessCount)
                        {
                            PortFound = true;
                            P = m_Ports[i];
                        }
                    }
                    if (!PortFound)
                    {

                        CreatePort(PortTypes.PortTypeWireless, ConnectionTypes.WirelessConnection, out P);
                        P.Name = "WirelessPort" + WirelessCount;
                        // The path set here is exactly the string the search above compares, so
                        // the next scan finds this port.
                        P.SetPortConfig(path + "\\WirelessStorage" + WirelessCount, "HostName", "Username", "Password");

                        CheckMgrs();

                        if (UseAEM_DB)
                        {
                            // 7 is the same ConnectionTypeID that startup maps to a wireless port,
                            // so the saved row reloads as this kind of port.
                            int ConnectionTypeID = 7;
                            int baudRateID = 0;
                            PortConfig C = P.PConfig;
                            // The ID the database returns becomes PortID.
                            P.PortID = m_DB.Connections.AddConnection(P.Name, ConnectionTypeID, baudRateID, path + "\\WirelessStorage" + WirelessCount, C.HostName, C.Username, C.Password);
                        }

                        // A newly created port is started here; a port that was found already
                        // existing is not restarted.
                        P.Startup();
                    }
                    XmlTextReader reader = new XmlTextReader(fs);
                    // A null XmlResolver stops the reader from fetching external resources, such
                    // as a DTD named in the catalog.
                    reader.XmlResolver = null;
                    // The stack records open element names, and elementName holds the name whose
                    // text is being read. RegisterNumber gives the fallback name for a device.
                    Stack st = new Stack();
                    string elementName = "";
                    string value;
                    int RegisterNumber = 1;
                    int baseAddress = 0;
                    int subnet = 0;

                    while (reader.Read())
                    {
                        try
                        {
                            // Text nodes are interpreted by the name of the element most recently
                            // started, so a device's NetworkAddress must come before its Location.
                            // The address values persist, so a later Location without its own
                            // NetworkAddress reuses them.
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Text: //Display the text in each element.
                                    value = reader.Value;
                                    switch (elementName)
                                    {
                                        case "Location":
                                            {
                                                // RegisterNumber counts Location texts processed so
                                                // far, so the Nth one gets the fallback name
                                                // Wireless Device N if its text is empty.
                                                string DeviceName = "Wireless Device " + RegisterNumber;

                                                if (value.Length > 0)
                                                    DeviceName = value;
                                                bool found = false;
                                                for (int i = 0; i < m_DDIs.Length; i++)
                                                {
                                                    // A device counts as already known when it is on
                                                    // this port with the same address and subnet. Known
                                                    // devices are left unchanged.
                                                    if (ReferenceEquals(m_DDIs[i].P, P) && m_DDIs[i].Address == baseAddress && m_DDIs[i].SubnetMasterAddress == subnet)
                                                    {
                                                        found = true;
                                                        DDI Dev = m_DDIs[i];
                                                    }
                                                }

                                                if (!found)
                                                {

                                                    DDI Dev;
                                                    int DevID = 0;
                                                    if (UseAEM_DB)
                                                    {
                                                        // The database row is created first so its new ID
                                                        // can be passed to the driver. A later creation
                                                        // failure deletes the row again.
                                                        DevID = m_DB.Devices.AddDevice(P.PortID, DeviceName, (int)DeviceTypes.i9100, 3, baseAddress, 1, subnet, 0);
                                                    }
                                                    // When the database is off, DevID stays 0.
                                                    CreateDevice(DeviceTypes.i9100, P, baseAddress, DeviceName, DevID, out Dev, UseAEM_DB);
                                                    if (Dev == null)
                                                    {
                                                        if (UseAEM_DB)
                                                            m_DB.Devices.DeleteDevice(new ClientSecPerms(), DevID);
                                                        // This break leaves the element switch before
                                                        // RegisterNumber++, so a failed device does not
                                                        // advance the count.
                                                        break;
                                                    }
                                                    // Catalog devices are always polled, at priority 3,
                                                    // and are not subnetworked.
                                                    Dev.Polled = true;
                                                    Dev.PollPriority = 3;
                                                    Dev.SubnetMasterAddress = (ushort)subnet;
                                                    Dev.SubNetworked = false;
                                                    // CheckMgrs runs again before ConfigRead, replacing
                                                    // m_DB with a fresh instance.
                                                    CheckMgrs();
                                                    Dev.ConfigRead();

                                                    if (UseAEM_DB)
                                                    {
                                                        ClientSecPerms Sec = new ClientSecPerms();
                                                        m_DB.Registers.AddRegisterInfo(Sec, DevID);

                                                        //make these default for Trend graph
                                                        DataTable RealTimeRegisterIDs = new DataTable("Regs");
                                                        // Collects the RegID of every register flagged
                                                        // DefaultRTReg and stores that set as the device's
                                                        // real-time registers. A null flag counts as not
                                                        // set.
                                                        RealTimeRegisterIDs.Columns.Add("RegID", Type.GetType("System.Int32"));
                                                        DataSet dataset = m_DB.Registers.GetRegisterListDS(Sec, Dev.DevID);
                                                        DataTable Regs = dataset.Tables["Reg"];
                                                        foreach (DataRow iRow in Regs.Rows)
                                                            if (iRow["DefaultRTReg"] != DBNull.Value && System.Convert.ToBoolean(iRow["DefaultRTReg"]) == true)
                                                            {
                                                                Object[] Values = new Object[1];
                                                                Values[0] = iRow["RegID"];
                                                                RealTimeRegisterIDs.Rows.Add(Values);
                                                            }

                                                        DataSet RealTimeRegisterSet = new DataSet("Regs");
                                                        RealTimeRegisterSet.Tables.Add(RealTimeRegisterIDs);
                                                        m_DB.Registers.SetRTRegs(Sec, Dev.DevID, RealTimeRegisterSet);
                                                        //add to group so visible
                                                        m_DB.Devices.AddToGroup(1, Dev.Name, Dev.DevID);
                                                        //add trend registers for GS clients
                                                        dataset = m_DB.Registers.GetSDRegs(Sec, Dev.DevID);

                                                        // One trend row is made per register returned by
                                                        // GetSDRegs, all under the same name. For DevID 42,
                                                        // every row is named DefaultTrend_42, with TrendID 0
                                                        // and threshold 0.
                                                        DataView RCheck = new DataView(dataset.Tables["Regs"]);
                                                        DataSet DS = new DataSet("Trend");

                                                        DS.Tables.Add("tblRTTrend");
                                                        DS.Tables["tblRTTrend"].Columns.Add("TrendID", Type.GetType("System.Int32"));
                                                        DS.Tables["tblRTTrend"].Columns.Add("TrendName", Type.GetType("System.String"));
                                                        DS.Tables["tblRTTrend"].Columns.Add("DeviceID", Type.GetType("System.Int32"));
                                                        DS.Tables["tblRTTrend"].Columns.Add("RegisterID", Type.GetType("System.Int32"));
                                                        DS.Tables["tblRTTrend"].Columns.Add("Threshold", Type.GetType("System.Double"));

                                                        for (int i = 0; i < RCheck.Count; i++)
                                                        {
                                                            DataRow DR = (DataRow)DS.Tables["tblRTTrend"].NewRow();
                                                            DR["TrendID"] = 0;
                                                            System.Text.StringBuilder TrendName = new System.Text.StringBuilder();
                                                            TrendName.AppendFormat("DefaultTrend_{0}", Dev.DevID);
                                                            DR["TrendName"] = TrendName.ToString();
                                                            DR["DeviceID"] = Dev.DevID;
                                                            DR["RegisterID"] = RCheck[i].Row["RegID"];
                                                            DR["Threshold"] = 0;
                                                            DS.Tables["tblRTTrend"].Rows.Add(DR);
                                                        }

                                                        // Nothing is written when no registers came back.
                                                        if (RCheck.Count > 0)
                                                            m_DB.Registers.AddRTTrend(Sec, ref DS);
                                                    }
                                                }
                                                // Counts every Location text, whether its device was
                                                // new or already known.
                                                RegisterNumber++;

                                                break;
                                            }
                                        case "NetworkAddress":
                                            {
                                                // Parses text like 12.3 into baseAddress 12 and
                                                // subnet 3. Digits are accumulated in decimal: '1'
                                                // gives 1, '2' gives 12, the dot switches to the
                                                // subnet, and '3' gives 3. Later dots change
                                                // nothing, and text without a dot leaves subnet 0.
                                                // Non-digit characters are not rejected; each adds
                                                // its code distance from '0'.
                                                baseAddress = 0;
                                                subnet = 0;
                                                bool first = true;
                                                for (int i = 0; i < value.Length; i++)
                                                {
                                                    if (value[i] == '.')
                                                        first = false;
                                                    else
                                                    {
                                                        if (first)
                                                            baseAddress = baseAddress * 10 + value[i] - '0';
                                                        else
                                                            subnet = subnet * 10 + value[i] - '0';
                                                    }
                                                }
                                                break;
                                            }
                                    }
                                    break;

                                case XmlNodeType.Element: //Display the text in each element.
                                    // Each start tag is pushed and becomes the current element
                                    // name.
                                    st.Push(reader.Name);
                                    elementName = reader.Name;
                                    break;

                                case XmlNodeType.EndElement:
                                    try
                                    {
                                        // Popping returns the name of the element just closed,
                                        // since it was the last one pushed. A pop on an empty
                                        // stack is ignored.
                                        elementName = (string)st.Pop();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    break;

                                case XmlNodeType.Attribute:
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure on one node is logged, and reading continues with the next
                            // node.
                            AppLog.WriteEntry(e.Message + "\r\n" + e.Source + "\r\n" + e.StackTrace, EventLogEntryType.Error);
                        }
                    }
                    reader.Close();
                    // Moves to the next folder number. After the first folder WirelessCount
                    // becomes 2, then 3, so the folders read are WirelessStorage,
                    // WirelessStorage2, WirelessStorage3 and so on.
                    WirelessCount = System.Convert.ToString(temp + 1);
                    temp = temp + 1;
                    CatalogPath = path + "\\WirelessStorage" + WirelessCount + "\\Catalog.xml";
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing folder or catalog is the normal end of the scan and is not logged;
                // other errors are.
                e.ToString();
            }
            catch (FileNotFoundException e)
            {
                e.ToString();
            }
            catch (Exception e)
            {
                e.ToString();
                AppLog.WriteEntry(e.Message + "\r\n" + e.Source + "\r\n" + e.StackTrace, EventLogEntryType.Error);
            }
            // catalog loop end
        }
        /// <summary>
        /// Registers the database client remoting and creates a new DBMgr on every call, replacing
        /// m_DB; methods call it right before database work. When UseAEM_DB is false it does
        /// nothing, and m_DB keeps its old value.
        /// </summary>
        private void CheckMgrs()
        {
            if (UseAEM_DB)
            {
                SEA.DAL.DBMgr.RegisterClientSideRemoting();
                m_DB = new SEA.DAL.DBMgr();
            }
        }
        /// <summary>
        /// Turns off lifetime leases on this object.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting infrastructure never expires this object, so the
            // singleton served by StartRemoting stays alive for the whole process.
            return null;
        }

        /// <summary>
        /// Creates one shared manager on first use that loads nothing from the database, and
        /// switches its UseAEM_DB off on every call.
        /// </summary>
        public static DevMgr GetInstance()
        {
            if (dm == null)
            {
                dm = new DevMgr(false);
            }

            dm.UseAEM_DB = false; // Hard coding to not use AEM_DB since web.config handles that

            return dm;
        }

        /// <summary>
        /// Reads the Ta value of one connection row. It returns 100 when no connection is
        /// available, no row exists, or the read fails.
        /// </summary>
        private int LoadTa(int PortID)
        {
            int Ta = 100;
            SqlConnection cnn = DDI.GetAEM_DB_Static();
            if (cnn == null)
            {
                return Ta;
            }
            cnn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;
            cmd.CommandText = "SELECT Ta FROM SEA_Connections WHERE ConnectionID=@ConnectionID";
            cmd.Parameters.AddWithValue("@ConnectionID", PortID);
            SqlDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                // With no row, Read returns false and GetInt32 throws; the catch absorbs that,
                // leaving 100.
                dr.Read();
                Ta = dr.GetInt32(0);
            }
            catch (Exception e)
            {
                e.ToString();
            }

            // Cancel runs before the reader is closed so the reader does not drain any remaining
            // results. The connection is closed last.
            cmd.Cancel();
            if (dr != null)
                dr.Close();
            cnn.Close();
            return Ta;
        }

        //	// Connection Operations 
        /// <summary>
        /// Initializes a Connection not in the database.  This assumes the data is being used in one session and not needed after this.
        /// </summary>
        public Port GetConnection(PortTypes pType, ConnectionTypes cType, IPAddress ip, UInt16 port, UInt32 baud, int demo, string name, bool Connect)
        {
            // Reuses an existing port with the same protocol and link type. Serial ports match on
            // port number alone, and TCP ports on both address and port number. Other link types
            // never match and always get a new port.
            foreach (Port p in this.m_Ports)
            {
                if (p.PortType == pType && p.ConnectionType == cType)
                {
                    PortConfig a = p.PConfig;
                    if (cType == ConnectionTypes.SerialConnection)
                    {
                        if (a.Port == port)
                        {
                            return p;
                        }
                    }
                    else
                    {
                        if ((cType == ConnectionTypes.TCPConnection) && Equals(a.IPAddr, ip) && (a.IPPort == port))
                        {
                            return p;
                        }
                    }
                }
            }

            Port P;
            this.CreatePort(pType, cType, out P);
            // The new port has retries disabled and is not written to the database.
            P.RetryDisabled = true;
            P.Name = name;
            if (P.ConnectionType == ConnectionTypes.SerialConnection)
            {
                // Configuration errors are swallowed, so a port that could not be opened is still
                // added and started.
                try
                {
                    P.SetPortConfig(baud, port);
                    P.M = new MODEM(P);
                    P.M.Read();
                }
                catch (LLIPortException)
                {
                }
            }
            else if (P.ConnectionType == ConnectionTypes.TCPConnection)
            {
                try
                {
                    P.SetPortConfig(ip, port, Connect);
                }
                catch (Exception)
                {
                }
            }
            // PortID is the port count after the append: with three existing ports, the new port
            // gets 4.
            P.PortID = this.m_Ports.Length;
            SEAbusConfig config = P.Config;
            // The mode is written only when it differs from the current one.
            if (config.Mode != demo)
            {
                config.Mode = demo;
                P.SetConfig(config);
            }
            P.Startup();
            return P;
        }

        //	// Device Operations 
        /// <summary>
        /// Destroys a device object.
        /// </summary>
        public bool DeleteDevice(DDI D)
        {

            // Removes the given device by reference and, when no remaining device uses its port,
            // removes that port too. Returns false when the object is not in the list.
            for (int i = 0; i < this.m_DDIs.Length; i++)
            {
                if (ReferenceEquals(m_DDIs[i], D))
                {

                    // The port is captured before removal because RemoveDevice disposes the
                    // device.
                    Port p = D.P;
                    this.RemoveDevice(i);
                    bool PortStillUsed = false;
                    for (int j = 0; j < m_DDIs.Length; j++)
                    {
                        if (ReferenceEquals(m_DDIs[j].P, p))
                            PortStillUsed = true;
                    }
                    if (!PortStillUsed)
                    {
                        // RemovePort shifts later entries down and the index is not adjusted
                        // afterwards. A port appears only once in the list, so the loop finds it
                        // at most once.
                        for (int j = 0; j < m_Ports.Length; j++)
                        {
                            if (ReferenceEquals(m_Ports[j], p))
                                RemovePort(j);
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        //	// Assorted Operations 
        public void Close()
        {
            // Disposes every port but leaves them in m_Ports; devices are not disposed here.
            foreach (Port p in this.m_Ports)
            {
                p.Dispose();
            }
        }
        /// <summary>
        /// Serves this class on TCP port 4150 under the name LLIDDI as a server-activated
        /// singleton, so every client shares one instance, which remoting creates with the
        /// parameterless constructor. The Full type filter level lets clients pass any serializable
        /// type and object references, such as the AutoResetEvent passed to SaveEvent. A second
        /// call fails when the channel or the port is already registered.
        /// </summary>
        public void StartRemoting()
        {
            // A null client provider makes the channel use its default client formatter.
            BinaryClientFormatterSinkProvider clientProvider = null;
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            IDictionary props = new Hashtable();
            props["port"] = 4150;
            props["typeFilterLevel"] = TypeFilterLevel.Full;
            Chan = new TcpChannel(props, clientProvider, serverProvider);
            ChannelServices.RegisterChannel(Chan, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(DevMgr), "LLIDDI", WellKnownObjectMode.Singleton);
        }
        public void StopRemoting()
        {
            try
            {
                // Any failure is ignored, for example when StartRemoting was never called and Chan
                // is null.
                ChannelServices.UnregisterChannel(Chan);
            }
            catch (Exception)
            {
                return;
            }
        }
        public int TestCounterIncrement()
        {
            return this.remotingTestCounter++;
        }

        /// <summary>
        /// Invoke this routine on the CLIENT side to prepare the Client for Remote access over LLIDDI
        /// Uses a string na Localhost URL as its parameter.
        /// This routine will only work ONCE, after that it will throw an error if it's run again,
        /// since it fails on registering a channel that has already benn registered.
        /// To rus this routine more than once per session, the program must closeAllChannels.
        /// </summary>
        public static void RegisterClientSideRemoting()
        {
            // Connects to a server on the same machine.
            RegisterClientSideRemoting("localhost");
        }

        /// <summary>
        /// Invoke this routine on the CLIENT side to prepare the Client for Remote access over LLIDDI
        /// Uses a string with an IP address as its parameter.
        /// This routine will only work ONCE, after that it will throw an error if it's run again,
        /// since it fails on registering a channel that has already benn registered.
        /// To rus this routine more than once per session, the program must closeAllChannels.
        /// </summary>
        public static void RegisterClientSideRemoting(string CommPCURL)
        {
            // Looks for a channel named tcp, which is the default name of a TcpChannel, and
            // registers a client channel on port 0 if none exists. The client type is registered
            // only if it is not registered already. Because of both checks, a repeat call in the
            // same process registers nothing new, and a later call with another host name keeps
            // the first URL.
            bool HaveRegisteredTCPChannel = false;
            IChannel[] aRegisteredChannels = ChannelServices.RegisteredChannels;
            for (int i = aRegisteredChannels.GetLowerBound(0); i < aRegisteredChannels.GetLength(0); i++)
            {
                if (aRegisteredChannels[i].ChannelName == "tcp")
                    HaveRegisteredTCPChannel = true;
            }

            if (!HaveRegisteredTCPChannel)
            {
                ChannelServices.RegisterChannel(new TcpChannel(0), false);
            }

            WellKnownClientTypeEntry remoteType = RemotingConfiguration.IsWellKnownClientType(typeof(DevMgr));
            if (remoteType == null)
            {
                RemotingConfiguration.RegisterWellKnownClientType(typeof(DevMgr), @"tcp://" + CommPCURL + ":4150/LLIDDI");
            }
        }

        /// <summary>
        /// Creates and starts a port from the first row of each table in DS, stores the connection
        /// in the database when UseAEM_DB is set, and uses the returned ID as PortID. Configuration
        /// errors are held until after Startup, so a port that could not be configured is still
        /// added and started before the error is thrown. Other errors are logged when TraceError is
        /// on and passed on to the caller.
        /// </summary>
        public void AddConnection(ClientSecPerms objClientSecPerms, DataSet DS)
        {
            // Get the info from the db	
            try
            {
                DataTable Connections = DS.Tables["tblConnections"];
                DataTable ComPorts = DS.Tables["tblComPortInfo"];
                DataTable EthernetPorts = DS.Tables["tblEthernetPortInfo"];
                DataTable FilePorts = DS.Tables["tblFilePortInfo"];

                // Only row 0 of each table is read. A missing table leaves its row null, and an
                // empty table throws here.
                DataRow ConnRow = Connections.Rows[0];
                DataRow ComPortRow = null;
                DataRow EtherRow = null;
                DataRow FilePortRow = null;
                if (ComPorts != null)
                {
                    ComPortRow = ComPorts.Rows[0];
                }
                if (EthernetPorts != null)
                {
                    EtherRow = EthernetPorts.Rows[0];
                }
                if (FilePorts != null)
                {
                    FilePortRow = FilePorts.Rows[0];
                }

                int ConType = System.Convert.ToInt32(ConnRow["ConnectionTypeID"].ToString());
                PortTypes pType = PortTypes.PortTypeSEAbus;
                ConnectionTypes cType = ConnectionTypes.SerialConnection;
                // Uses the same ConnectionTypeID mapping as DevMgrStartup.
                switch (ConType)
                {
                    case 1:
                        {
                            pType = PortTypes.PortTypeSEAbus;
                            cType = ConnectionTypes.SerialConnection;
                            break;
                        }
                    case 2:
                        {
                            pType = PortTypes.PortTypeSEAbus;
                            cType = ConnectionTypes.TCPConnection;
                            break;
                        }
                    case 3:
                        {
                            pType = PortTypes.PortTypeModbus;
                            cType = ConnectionTypes.SerialConnection;
                            break;
                        }
                    case 4:
                        {
                            pType = PortTypes.PortTypeModbus;
                            cType = ConnectionTypes.TCPConnection;
                            break;
                        }
                    case 5:
                        {
                            pType = PortTypes.PortTypeIncomAscii;
                            cType = ConnectionTypes.SerialConnection;
                            break;
                        }
                    case 6:
                        {
                            pType = PortTypes.PortTypeIncomAscii;
                            cType = ConnectionTypes.TCPConnection;
                            break;
                        }
                    case 7:
                        {
                            pType = PortTypes.PortTypeWireless;
                            cType = ConnectionTypes.WirelessConnection;
                            break;
                        }
                    case 8:
                        {
                            pType = PortTypes.PortTypeSYMAX;
                            cType = ConnectionTypes.SerialConnection;
                            break;
                        }
                    case 9:
                        {
                            pType = PortTypes.PortTypeSYMAX;
                            cType = ConnectionTypes.TCPConnection;
                            break;
                        }
                    case 10:
                        {
                            pType = PortTypes.PortTypeIEC;
                            cType = ConnectionTypes.SerialConnection;
                            break;
                        }
                    case 11:
                        {
                            pType = PortTypes.PortTypeIEC;
                            cType = ConnectionTypes.TCPConnection;
                            break;
                        }
                    case 12:
                        {
                            pType = PortTypes.PortTypeMath;
                            cType = ConnectionTypes.FilesDirectory;
                            break;
                        }
                    case 13:
                        {
                            pType = PortTypes.PortTypeModbusTCP;
                            cType = ConnectionTypes.SerialConnection;
                            break;
                        }
                    case 14:
                        {
                            pType = PortTypes.PortTypeModbusTCP;
                            cType = ConnectionTypes.TCPConnection;
                            break;
                        }
                    default:
                        break;
                }

                Port P;
                CreatePort(pType, cType, out P);
                P.Name = ConnRow["ConnectionName"].ToString();

                int newConnID = -1;
                bool portConfigError = false;
                string error = "";
                bool ethernetConfigError = false;

                CheckMgrs();

                if (P.ConnectionType == ConnectionTypes.SerialConnection)
                {
                    // A failed baud lookup is ignored and 9600 is used. For example, a BaudRateID
                    // with no row in tblBaudRates still configures the port at 9600.
                    UInt32 baud = 9600;
                    try
                    {
                        int baudRateID = System.Convert.ToUInt16(ComPortRow["BaudRateID"]);
                        SEA.DAL.Connections objBaud = m_DB.Connections;
                        DataSet ds = objBaud.GetBaudRateList(Sec);
                        DataView dv = new DataView(ds.Tables["tblBaudRates"]);
                        dv.RowFilter = @"BaudRateID='" + baudRateID + @"'";
                        baud = System.Convert.ToUInt32(dv[0]["BaudRate"].ToString());
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // Only LLIPortException is caught here. It is recorded and thrown again
                        // after the port has started.
                        P.SetPortConfig(baud, System.Convert.ToUInt16(ComPortRow["PortNumber"]));
                    }
                    catch (LLIPortException E)
                    {
                        portConfigError = true;
                        error = E.Message;
                    }

                }
                if (P.ConnectionType == ConnectionTypes.TCPConnection)
                {
                    IPHostEntry ip = new IPHostEntry();
                    try
                    {
                        // Any failure resolving or applying the address is recorded, and an
                        // LLISocketException is thrown after Startup.
                        ip = Dns.GetHostEntry(EtherRow["IPAddress"].ToString());
                        if (ip.AddressList.GetLength(0) > 0)
                            P.SetPortConfig(ip.AddressList[0], System.Convert.ToUInt16(EtherRow["PortNumber"].ToString()));
                        else
                            P.SetPortConfig(IPAddress.Parse((string)EtherRow["IPAddress"].ToString()), System.Convert.ToUInt16(EtherRow["PortNumber"].ToString()));
                    }
                    catch (Exception E)
                    {
                        ethernetConfigError = true;
                        error = E.Message;
                    }
                }
                if (P.ConnectionType == ConnectionTypes.WirelessConnection)
                {
                    P.SetPortConfig(FilePortRow["Path"].ToString(), FilePortRow["HostName"].ToString(), FilePortRow["Username"].ToString(), FilePortRow["Password"].ToString());
                }
                if (UseAEM_DB)
                {
                    // Without the database newConnID stays -1, so every such port gets PortID -1,
                    // and GetConnectionByID(-1) returns the first of them.
                    newConnID = m_DB.Connections.AddConnection(objClientSecPerms, DS);
                }
                P.PortID = newConnID;

                // Update modem info
                if (P.ConnectionType == ConnectionTypes.SerialConnection)
                {
                    try
                    {
                        // As at startup, serial ports get a modem object, and a failure is only
                        // logged.
                        P.M = new MODEM(P);
                        P.M.Read();
                    }
                    catch (Exception e)
                    {
                        AppLog.WriteEntry(e.Message + "\r\n" + e.Source + "\r\n" + e.StackTrace, EventLogEntryType.Error);
                    }
                }
                SEAbusConfig Config = P.Config;
                // A null SimulationMode makes Convert.ToInt16 throw, and the error reaches the
                // generic catch below.
                if (Config.Mode != System.Convert.ToInt16(ConnRow["SimulationMode"]))
                {
                    Config.Mode = System.Convert.ToInt16(ConnRow["SimulationMode"]);
                    P.SetConfig(Config);
                }
                // The port is started before any deferred error is thrown, so the caller can get
                // an exception for a port that is already running.
                P.Startup();
                if (portConfigError)
                {
                    throw new LLIPortException(error);
                }
                if (ethernetConfigError)
                {
                    throw new LLISocketException("Could not connect to specified host");
                }
            }
            catch (LLIPortException E)
            {
                throw E;
            }
            catch (SocketException Ex)
            {
                // A SocketException is rethrown as LLISocketException with the same message.
                throw new LLISocketException(Ex.Message);
            }
            catch (Exception e)
            {
                if (m_TraceSwitchMgr.TraceError)
                {
                    AppLog.WriteEntry(e.Message, EventLogEntryType.Error);
                }

                throw e;
            }
        }

        /// <summary>
        /// Applies new settings to an existing port in place, so its protocol and link type cannot
        /// change, then updates the database row and the simulation mode. An unknown ID throws from
        /// GetConnectionByID. Serial port errors are deferred and thrown as LLIPortException at the
        /// end. TCP resolution errors are not caught locally; they go to the generic catch, which
        /// logs them and rethrows with the original stack.
        /// </summary>
        public void ModifyConnection(ClientSecPerms objClientSecPerms, int nConnectionID, DataSet DS)
        {
            try
            {
                Port P = GetConnectionByID(nConnectionID);

                DataTable Connections = DS.Tables["tblConnections"];
                DataTable ComPorts = DS.Tables["tblComPortInfo"];
                DataTable EthernetPorts = DS.Tables["tblEthernetPortInfo"];
                DataTable FilePorts = DS.Tables["tblFilePortInfo"];

                DataRow ConnRow = Connections.Rows[0];
                DataRow ComPortRow = null;
                DataRow EtherRow = null;
                DataRow FilePortRow = null;
                if (ComPorts != null)
                {
                    ComPortRow = ComPorts.Rows[0];
                }
                if (EthernetPorts != null)
                {
                    EtherRow = EthernetPorts.Rows[0];
                }
                if (FilePorts != null)
                {
                    FilePortRow = FilePorts.Rows[0];
                }

                P.Name = ConnRow["ConnectionName"].ToString();
                bool configError = false;
                string error = "";

                if (P.ConnectionType == ConnectionTypes.SerialConnection)
                {
                    UInt32 baud = 9600;
                    try
                    {
                        int baudRateID = System.Convert.ToUInt16(ComPortRow["BaudRateID"]);
                        SEA.DAL.Connections objBaud = m_DB.Connections;
                        DataSet ds = objBaud.GetBaudRateList(Sec);
                        DataView dv = new DataView(ds.Tables["tblBaudRates"]);
                        dv.RowFilter = @"BaudRateID='" + baudRateID + @"'";
                        baud = System.Convert.ToUInt32(dv[0]["BaudRate"].ToString());
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        P.SetPortConfig(baud, System.Convert.ToUInt16(ComPortRow["PortNumber"]));
                    }
                    catch (LLIPortException E)
                    {
                        configError = true;
                        error = E.Message;
                    }
                }
                if (P.ConnectionType == ConnectionTypes.TCPConnection)
                {
                    // Not wrapped in a local try: a resolution failure skips the database update
                    // and the mode change and goes to the generic catch.
                    IPHostEntry ip = Dns.GetHostEntry(EtherRow["IPAddress"].ToString());
                    if (ip.AddressList.GetLength(0) > 0)
                        P.SetPortConfig(ip.AddressList[0], System.Convert.ToUInt16(EtherRow["PortNumber"].ToString()));
                    else
                        P.SetPortConfig(IPAddress.Parse((string)EtherRow["IPAddress"].ToString()), System.Convert.ToUInt16(EtherRow["PortNumber"].ToString()));
                }
                else if (P.ConnectionType == ConnectionTypes.WirelessConnection)
                {
                    P.SetPortConfig(FilePortRow["Path"].ToString(), FilePortRow["HostName"].ToString(), FilePortRow["Username"].ToString(), FilePortRow["Password"].ToString());
                }
                CheckMgrs();
                if (UseAEM_DB)
                {
                    m_DB.Connections.ModifyConnection(objClientSecPerms, nConnectionID, DS);
                }
                SEAbusConfig Config = P.Config;
                if (Config.Mode != System.Convert.ToInt16(ConnRow["SimulationMode"]))
                {
                    Config.Mode = System.Convert.ToInt16(ConnRow["SimulationMode"]);
                    P.SetConfig(Config);
                }
                if (configError)
                {
                    throw new LLIPortException(error);
                }
            }
            catch (LLIPortException E)
            {

                throw E;
            }
            catch (LLISocketException E)
            {
                throw E;
            }

            catch (Exception e)
            {
                if (m_TraceSwitchMgr.TraceError)
                {
                    AppLog.WriteEntry(e.Message, EventLogEntryType.Error);
                }
                throw;
            }
        }

        public void DeleteConnection(ClientSecPerms objClientSecPerms, int nConnectionID)
        {
            // Removes ports whose PortID matches, then deletes the database row. The database
            // delete runs even when no port matched.
            for (int i = 0; i < m_Ports.Length; i++)
            {
                if (m_Ports[i].PortID == nConnectionID)
                {
                    RemovePort(i);
                }
            }
            CheckMgrs();
            if (UseAEM_DB)
            {
                m_DB.Connections.DeleteConnection(objClientSecPerms, nConnectionID);
            }
        }

        /// <summary>
        /// Derives three totals from the port's counters. Example: 100 packets sent, 5 with no
        /// response and 2 data errors give TotalResponses 95, TotalErrors 7 and TotalPackets 102.
        /// </summary>
        public DataSet GetConnectionStatus(ClientSecPerms objClientSecPerms, int nConnectionID)
        {
            Port P = GetConnectionByID(nConnectionID);
            DataSet ds = new DataSet();
            ds.Tables.Add("tblConStatus");
            ds.Tables["tblConStatus"].Columns.Add("TotalPackets", Type.GetType("System.Int32"));
            ds.Tables["tblConStatus"].Columns.Add("TotalResponses", Type.GetType("System.Int32"));
            ds.Tables["tblConStatus"].Columns.Add("TotalErrors", Type.GetType("System.Int32"));

            DataRow dr = ds.Tables["tblConStatus"].NewRow();
            SEAbusStatus S = P.Status;
            dr["TotalResponses"] = S.TxPacketCount - S.NoResponseCount;
            dr["TotalErrors"] = S.DataErrorCount + S.NoResponseCount;
            dr["TotalPackets"] = S.TxPacketCount + S.DataErrorCount;
            ds.Tables["tblConStatus"].Rows.Add(dr);
            return ds;
        }
        /// <summary>
        /// Zeroes the three counters GetConnectionStatus reads and writes the status back through
        /// the Status property.
        /// </summary>
        public void ResetConnectionStatus(ClientSecPerms objClientSecPerms, int nConnectionID)
        {
            Port P = GetConnectionByID(nConnectionID);
            SEAbusStatus S = P.Status;
            S.TxPacketCount = 0;
            S.NoResponseCount = 0;
            S.DataErrorCount = 0;
            P.Status = S;
        }

        //	// Device Operations 
        public void AddDevice(ClientSecPerms objClientSecPerms, DataSet dsDevice)
        {
            // Creates a device for each row of tblDevice. The row is stored in the database first,
            // then the driver object is built, and if that fails the new database row is deleted
            // again. Despite its name, DeviceAddress holds the DeviceTypeID; the device address is
            // Addr. Every error is logged when TraceError is on and is not passed to the caller.
            try
            {
                DataTable DeviceInfo = dsDevice.Tables["tblDevice"];
                DDI D;
                Port P;
                // There will only be one row in the DataTable
                foreach (DataRow row in DeviceInfo.Rows)
                {
                    // The connection must already exist in memory. An unknown ConnectionID throws
                    // before anything is stored, so neither a database row nor a device is
                    // created.
                    P = GetConnectionByID(System.Convert.ToInt32(row["ConnectionID"].ToString()));
                    string DeviceName = row["DeviceName"].ToString();
                    int DeviceAddress = System.Convert.ToInt32(row["DeviceTypeID"].ToString());
                    int Addr = System.Convert.ToInt32(row["Address"].ToString());
                    int pri = System.Convert.ToInt32(row["PollPriorityID"].ToString());
                    bool pol = System.Convert.ToBoolean(row["PollStatus"].ToString());
                    // Unlike at startup, SubAddr and SubNet must not be null here.
                    ushort SubMaster = System.Convert.ToUInt16(row["SubAddr"]);
                    bool subNetwork = System.Convert.ToBoolean(row["SubNet"]);
                    // Same folding as at startup: 50 to 99 become iION, and type IDs 403 and 1 are
                    // swapped to suit an SEAbus or Modbus port. Startup maps 403 to i9200M and 1
                    // to i9200S.
                    if (DeviceAddress >= 50 && DeviceAddress < 100)
                        DeviceAddress = (int)DeviceTypes.iION;
                    if (P.PortType == PortTypes.PortTypeSEAbus && DeviceAddress == 403)
                        DeviceAddress = 1;
                    if (P.PortType == PortTypes.PortTypeModbus && DeviceAddress == 1)
                        DeviceAddress = 403;
                    int newDevID = 0;
                    if (UseAEM_DB)
                    {
                        // The whole DataSet is passed to the database layer, which returns the new
                        // ID.
                        newDevID = m_DB.Devices.AddDevice(objClientSecPerms, dsDevice);
                    }
                    CreateDevice((DeviceTypes)DeviceAddress, P, Addr, DeviceName, newDevID, out D, UseAEM_DB);
                    if (D == null)
                    {
                        if (UseAEM_DB)
                            m_DB.Devices.DeleteDevice(objClientSecPerms, newDevID);
                        continue;
                    }
                    D.Polled = pol;
                    D.PollPriority = (uint)pri;
                    D.SubnetMasterAddress = SubMaster;
                    D.SubNetworked = subNetwork;
                    CheckMgrs();
                    D.ConfigRead();
                    // Register info is added for every created type except iModbus.
                    if (D.Type != DeviceTypes.iModbus && UseAEM_DB)
                    {
                        m_DB.Registers.AddRegisterInfo(objClientSecPerms, newDevID);
                    }
                }
            }

            catch (Exception e)
            {

                if (m_TraceSwitchMgr.TraceError)
                {
                    AppLog.WriteEntry(e.Message, EventLogEntryType.Error);
                }
            }
        }

        public void ModifyDevice(ClientSecPerms objClientSecPerms, int nDevID, DataSet dsDevice)
        {
            // Called outside the try, so an unknown ID throws to the caller; errors after this
            // point are only logged.
            DDI D = GetDevByID(nDevID);
            try
            {
                DataTable DeviceInfo = dsDevice.Tables["tblDevice"];
                // With several rows, the last row's values stay on the device.
                foreach (DataRow row in DeviceInfo.Rows)
                {
                    D.Address = System.Convert.ToInt32(row["Address"]);
                    D.Name = row["DeviceName"].ToString();
                    D.PollPriority = System.Convert.ToUInt32(row["PollPriorityID"]);
                    D.Polled = System.Convert.ToBoolean(row["PollStatus"]);
                    D.SubnetMasterAddress = System.Convert.ToUInt16(row["SubAddr"]);
                    D.SubNetworked = System.Convert.ToBoolean(row["SubNet"]);
                }
                CheckMgrs();
                if (UseAEM_DB)
                {
                    m_DB.Devices.ModifyDevice(objClientSecPerms, nDevID, dsDevice);
                }
            }
            catch (Exception e)
            {
                if (m_TraceSwitchMgr.TraceError)
                {
                    AppLog.WriteEntry(e.Message, EventLogEntryType.Error);
                }
            }
        }

        public void DeleteDevice(ClientSecPerms objClientSecPerms, int nDevID)
        {
            // Removes at most the first device with this ID and ignores any failure in doing so.
            // The database row is deleted whether or not a device was found.
            for (int i = 0; i < m_DDIs.Length; i++)
            {
                if (m_DDIs[i].DevID == nDevID)
                {
                    try
                    {
                        RemoveDevice(i);
                    }
                    catch (Exception Ex)
                    {
                        string strMessage = Ex.Message;
                    }
                    break;
                }
            }
            CheckMgrs();
            if (UseAEM_DB)
            {
                m_DB.Devices.DeleteDevice(objClientSecPerms, nDevID);
            }
        }

        public int FindDeviceAddress(ClientSecPerms objClientSecPerms, int PortID, int nDeviceTypeID)
        {
            return 0;
        }

        /// <summary>
        /// Writes each value in i_aRegVals to the register whose ID sits at the same index in
        /// i_aRegIDs, polls once, then flags the same registers for reading back. Strings are
        /// copied into OutValue one byte per character with a terminating zero. Other values are
        /// converted through their text to a double and passed to Setd. Any error, including an
        /// unknown device, goes to the caller.
        /// </summary>
        public void SetConfiguration(ClientSecPerms objClientSecPerms, int nDeviceID,
                                     ArrayList i_aRegIDs, ArrayList i_aRegVals)
        {

            try
            {
                DDI Dev;
                Dev = GetDevByID(nDeviceID);

                for (int i = 0; i < i_aRegIDs.Count; i++)
                {
                    // convert aemsys regnumber to ddi regid
                    int RegNum = ConvertToDriverRegNumbering(Dev, (int)i_aRegIDs[i]);
                    object val = i_aRegVals[i];
                    if (val.GetType() == Type.GetType("System.String"))
                    {

                        // If its a string, handle it
                        string S = val.ToString();
                        // Example with Info.Size 8: ABC fills bytes 0 to 2 and byte 3 gets 0. A
                        // ten-character string fills bytes 0 to 7, then byte 7 is overwritten with
                        // 0, keeping seven characters. Each character keeps only its low 8 bits.
                        for (int j = 0; j < Dev.Regs[RegNum].Info.Size && j < S.Length; j++)
                        {
                            Dev.Regs[RegNum].OutValue[j] = (byte)S[j];
                        }
                        if (S.Length < Dev.Regs[RegNum].Info.Size)
                            Dev.Regs[RegNum].OutValue[S.Length] = 0;
                        else
                            Dev.Regs[RegNum].OutValue[Dev.Regs[RegNum].Info.Size - 1] = 0;
                        Dev.Regs[RegNum].SetRequest = true;
                    }
                    else
                    {
                        Register R = Dev.Regs[RegNum];
                        // Going through ToString accepts any value whose text parses as a double;
                        // a non-numeric value throws.
                        double Num = (double)(Convert.ToDouble(i_aRegVals[i].ToString()));
                        Dev.Setd(R, Num);
                    }
                }
                // Poll runs after every value has been set and before the read-back requests are
                // raised.
                Dev.Poll();
                for (int i = 0; i < i_aRegIDs.Count; i++)
                {
                    int RegNum = ConvertToDriverRegNumbering(Dev, (int)i_aRegIDs[i]);
                    Dev.Regs[RegNum].GetRequest = true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// Writes one numeric value to one register after translating its ID, then polls the
        /// device. Errors go to the caller.
        /// </summary>
        public void ClearSetting(ClientSecPerms objClientSecPerms, int nDeviceID, int nRegID, double dValue)
        {
            try
            {
                DDI D;
                D = GetDevByID(nDeviceID);
                // convert aemsys regnumber to ddi regid
                int RegNum = ConvertToDriverRegNumbering(D, nRegID);
                D.Regs[RegNum].Setd(dValue);
                D.Poll();
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        public Int32 Ping()
        {
            return 12345;
        }

        //	// Port Operations 
        public Port[] ReadPortList()
        {
            // Returns the current array itself, not a copy. Later changes replace the array, so
            // the array returned here does not follow later additions or removals.
            return m_Ports;
        }
        /// <summary>
        /// Builds the port class for the protocol, appends it to m_Ports and subscribes
        /// BufferEmptyCallback to its BufferEmpty event, so polling on every port created here is
        /// driven by this manager. An unsupported PortType, or any constructor failure, is logged
        /// when TraceError is on; P is then set to null and the exception is thrown to the caller.
        /// </summary>
        public void CreatePort(PortTypes PortType, ConnectionTypes ConnectionType, out Port P)
        {
            if (m_TraceSwitchMgr.TraceInfo)
            {
                AppLog.WriteEntry("CreatePort (" + PortType + ", " + ConnectionType + ", Port);", EventLogEntryType.Information);
            }
            try
            {
                switch ((int)PortType)
                {
                    case (int)PortTypes.PortTypeSEAbus:
                        P = new SEAbusPort(ConnectionType);
                        break;
                    case (int)PortTypes.PortTypeModbus:
                        P = new ModbusPort(ConnectionType);
                        break;
                    // ModbusTCP uses the Modbus port class with its TCP flag set, and PortType is
                    // set explicitly to ModbusTCP.
                    case (int)PortTypes.PortTypeModbusTCP:
                        P = new ModbusPort(ConnectionType);
                        ((ModbusPort)P).ModbusTCP = true;
                        P.PortType = PortType;
                        break;
                    case (int)PortTypes.PortTypeIEC:
                        P = new IECPort(ConnectionType);
                        break;
                    case (int)PortTypes.PortTypeMath:
                        P = new MathPort(ConnectionType);
                        break;
                    case (int)PortTypes.PortTypeIncomAscii:
                        P = new INCOMPort(ConnectionType);
                        break;
                    case (int)PortTypes.PortTypeSYMAX:
                        P = new SYMAXPort(ConnectionType);
                        break;
                    case (int)PortTypes.PortTypeWireless:
                        P = new WirelessPort(ConnectionType);
                        break;
                    default:
                        throw new Exception("Unsupported Connection type: " + PortType);
                }

                // Grow by copy: a new array one element longer receives the old entries, then the
                // new port at the end.
                Port[] T = new Port[m_Ports.Length + 1];
                for (int i = 0; i < m_Ports.Length; i++)
                {
                    T[i] = m_Ports[i];
                }
                m_Ports = T;
                m_Ports[m_Ports.Length - 1] = P;

                BufferEmptyEventHandler BufferEmptyHandler = new BufferEmptyEventHandler(BufferEmptyCallback);
                m_Ports[m_Ports.Length - 1].BufferEmpty += BufferEmptyHandler;
            }

            catch (Exception e)
            {
                if (m_TraceSwitchMgr.TraceError)
                {
                    AppLog.WriteEntry(e.Message, EventLogEntryType.Error);
                }

                P = null;

                throw e;
            }
        }

        /// <summary>
        /// Despite its name, PortID is an index into m_Ports, not a connection ID. Every device on
        /// that port is deleted first, then the port is disposed and the array shrinks by one,
        /// shifting later ports down. An index out of range throws.
        /// </summary>
        public void RemovePort(int PortID)
        {
            for (int i = 0; i < m_DDIs.Length; i++)
            {
                if (ReferenceEquals(m_DDIs[i].P, m_Ports[PortID]))
                {
                    DeleteDevice(null, m_DDIs[i].DevID);
                    // DeleteDevice removes the entry at i and shifts later devices down, so i is
                    // stepped back to examine the device that moved into this slot.
                    i--;
                }
            }
            m_Ports[PortID].Dispose();
            Port[] NewPorts = null;
            // An invalid index has already thrown at Dispose, so the new length is never negative.
            NewPorts = new Port[m_Ports.Length - 1];
            for (int i = 0; i < (m_Ports.Length - 1); i++)
            {
                if (i < PortID)
                    NewPorts[i] = m_Ports[i];
                else
                    NewPorts[i] = m_Ports[i + 1];
            }
            m_Ports = NewPorts;
        }

        /// <summary>
        /// Returns the first port with this PortID and throws when no port has it.
        /// </summary>
        public Port GetConnectionByID(int nConnectionID)
        {
            for (int i = 0; i < m_Ports.Length; i++)
            {
                if (m_Ports[i].PortID == nConnectionID)
                {
                    return m_Ports[i];
                }
            }
            throw new Exception("Connection ID not found: " + nConnectionID);
        }
        /// <summary>
        /// Exact, case-sensitive name match. The first match wins, and no match throws.
        /// </summary>
        public Port GetConnectionByName(string Name)
        {
            for (int i = 0; i < m_Ports.Length; i++)
            {
                if (m_Ports[i].Name == Name)
                {
                    return m_Ports[i];
                }
            }
            throw new Exception("Connection Name not found: " + Name);
        }

        //	// Virtual Device Operations 
        public DDI[] ReadDDIList()
        {
            return m_DDIs;
        }
         
        /// <summary>
        /// Overload for built-in types; it passes N/A as the drop-in key.
        /// </summary>
        public void CreateDevice(DeviceTypes DeviceType, Port P, int Addr, string Name, int DevID, out DDI D, bool UseDB)
        {
            CreateDevice(DeviceType, P, Addr, Name, DevID, "N/A", out D, UseDB);
        }

        /// <summary>
        /// Checks that the device type fits the port's protocol, builds the matching driver class,
        /// attaches a device wrapper in D.Dev, and appends the driver to m_DDIs. Built-in types are
        /// checked by numeric range per protocol; the drop-in type is checked against the port
        /// types its registered class accepts. Every failure is logged when TraceError is on, and D
        /// is returned as null instead of throwing, so callers test D for null.
        /// </summary>
        public void CreateDevice(DeviceTypes DeviceType, Port P, int Addr, string Name, int DevID, string DropInFilename, out DDI D, bool UseDB)
        {
            try
            {
                D = null;
                if (m_TraceSwitchMgr.TraceInfo)
                {
                    AppLog.WriteEntry("CreateDevice (" + DeviceType + ", " + DeviceType + ", " + Addr + ", " + Name + ", " + DropInFilename + ");", EventLogEntryType.Information);
                }

                // Ranges checked: SEAbus 0 to 19 or 9000 to 9999, IEC 20 to 39, Math 200 to 299,
                // Modbus 400 to 599, SYMAX 600 to 699, IncomAscii 800 to 899, Wireless 1000 to
                // 1099. For example, a value of 450 passes on a Modbus port and throws on an
                // SEAbus port. Ports of other protocols, such as ModbusTCP, get no range check.
                if (!((int)DeviceType >= 2000 && (int)DeviceType <= 2000))
                {
                    if (P.PortType == PortTypes.PortTypeSEAbus)
                    {
                        if (!((int)DeviceType >= 0 && (int)DeviceType <= 19)
                          && !((int)DeviceType >= 9000 && (int)DeviceType <= 9999))
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));
                    }
                    if (P.PortType == PortTypes.PortTypeModbus)
                    {
                        if (!((int)DeviceType >= 400 && (int)DeviceType <= 599))
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));
                    }
                    if (P.PortType == PortTypes.PortTypeIEC)
                    {
                        if (!((int)DeviceType >= 20 && (int)DeviceType <= 39))
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));
                    }
                    if (P.PortType == PortTypes.PortTypeMath)
                    {
                        if (!((int)DeviceType >= 200 && (int)DeviceType <= 299))
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));
                    }
                    if (P.PortType == PortTypes.PortTypeIncomAscii)
                    {
                        if (!((int)DeviceType >= 800 && (int)DeviceType <= 899))
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));
                    }
                    if (P.PortType == PortTypes.PortTypeSYMAX)
                    {
                        if (!((int)DeviceType >= 600 && (int)DeviceType <= 699))
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));
                    }

                    if (P.PortType == PortTypes.PortTypeWireless &&
                        !((int)DeviceType >= 1000 && (int)DeviceType <= 1099))
                        throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DeviceType));

                }
                else
                {
                    // A drop-in device needs its key registered, and the port's type number must
                    // be among the types its class accepts.
                    if (DropInDDIs.ContainsKey(DropInFilename))
                    {
                        DropInDDI q = (DropInDDI)DropInDDIs[DropInFilename];
                        bool PortOK = false;
                        foreach (int ptype in q.PortTypes)
                        {
                            if ((int)P.PortType == ptype)
                            {
                                PortOK = true;
                                break;
                            }
                        }
                        if (!PortOK)
                        {
                            throw (new Exception("Invalid protocol (" + P.PortType + ") selected for " + DropInFilename));
                        }
                    }
                    else
                    {
                        throw (new Exception("Unsupported drop-in device type: " + DropInFilename));
                    }
                }

                // One driver class per type. A type not listed throws Unsupported device type,
                // which the catch turns into a null result. Only DDIMath also receives this
                // manager.
                if (DeviceType == DeviceTypes.i3600)
                    D = new DDI3600(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i9200S)
                    D = new DDI9200S(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i3C)
                    D = new DDI3C(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSAMMS)
                    D = new DDISAMMS(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSCOR)
                    D = new DDISCOR(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i4700)
                    D = new DDI4700(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i3CP)
                    D = new DDI3CP(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSEN3)
                    D = new DDISEN3(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSB)
                    D = new DDISB(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i4300)
                    D = new DDI4300(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iAIO)
                    D = new DDIAIO(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSGS)
                    D = new DDIISGS(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i4720)
                    D = new DDI4720(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSAMMV)
                    D = new DDISAMMV(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iPRM)
                    D = new DDIPRM(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iIOC)
                    D = new DDIS7IO(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iBEC)
                    D = new DDISBEC(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iION)
                    D = new DDIION(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i3200S)
                    D = new DDI3200S(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iModbus)
                    D = new DDIModbus(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.Simpro)
                    D = new DDISimpro(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i9250)
                    D = new DDI9250(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i9200M)
                    D = new DDI9200(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iShark)
                    D = new DDIShark(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iNexus)
                    D = new DDINexus(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i3WL)
                    D = new DDI3WL(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i3VL)
                    D = new DDI3VL(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i3200M)
                    D = new DDI3200M(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSQDCM)
                    D = new DDISQDCM(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSQDPM)
                    D = new DDISQDPM(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iSQDDR)
                    D = new DDISQDDR(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iMath)
                    D = new DDIMath(P, Addr, Name, DevID, this, UseDB);
                else if (DeviceType == DeviceTypes.iAnal)
                    D = new DDIAnal(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.iDPII)
                    D = new DDIDPII(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i1150)
                    D = new DDI1150(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i9100)
                    D = new DDI9100(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i9240)
                    D = new DDI9240(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.i9230)
                    D = new DDI9230(P, Addr, Name, DevID, UseDB);
                else if (DeviceType == DeviceTypes.DropIn)
                {
                    if (DropInDDIs.ContainsKey(DropInFilename))
                    {
                        try
                        {
                            object[] parms = new object[] { P, Addr, Name, DevID };
                            DropInDDI q = (DropInDDI)DropInDDIs[DropInFilename];

                            // Calls a constructor taking port, address, name and device ID,
                            // whether public or not; the database flag is not passed to drop-in
                            // drivers. Any failure, or a constructed object that is not a DDI,
                            // ends in the generic creation error.
                            object o = q.DDIType.InvokeMember(null,
                                                              BindingFlags.CreateInstance |
                                                              BindingFlags.NonPublic |
                                                              BindingFlags.Public
                                                              |
                                                              BindingFlags.Instance |
                                                              BindingFlags.DeclaredOnly,
                                                              null, null, parms);

                            D = o as DDI;
                            D.DropInFilename = DropInFilename;
                        }
                        catch
                        {
                            throw (new Exception("Error creating drop-in device type: " + DropInFilename));
                        }
                    }
                    else
                    {
                        throw (new Exception("Unsupported drop-in device type: " + DropInFilename));
                    }
                }
                else
                    throw (new Exception("Unsupported device type: " + DeviceType));

                // Six types get a specialised wrapper and all others get the base Device wrapper;
                // startup later calls WaveAutoSaveStart on it.
                switch (DeviceType)
                {
                    case DeviceTypes.iION:
                        D.Dev = new DevION(D);
                        break;
                    case DeviceTypes.i9200S:
                        D.Dev = new Dev9200S(D);
                        break;
                    case DeviceTypes.i9200M:
                        D.Dev = new Dev9200M(D);
                        break;
                    case DeviceTypes.iShark:
                        D.Dev = new DevShark(D);
                        break;
                    case DeviceTypes.iNexus:
                        D.Dev = new DevNexus(D);
                        break;
                    case DeviceTypes.iAnal:
                        D.Dev = new DevAnal(D);
                        break;
                    default:
                        D.Dev = new Device(D);
                        break;
                }
                // The device is appended only after creation and wrapping succeed, so a failed
                // device never enters the list.
                DDI[] Temp;
                Temp = new DDI[m_DDIs.Length + 1];
                for (int i = 0; i < m_DDIs.Length; i++)
                {
                    Temp[i] = m_DDIs[i];
                }
                m_DDIs = Temp;
                m_DDIs[m_DDIs.Length - 1] = D;
            }
            catch (Exception e)
            {
                if (m_TraceSwitchMgr.TraceError)
                {
                    AppLog.WriteEntry(e.Message, EventLogEntryType.Error);
                }
                D = null;
            }
        }

        /// <summary>
        /// Despite its name, DevID is an index into m_DDIs. A negative index returns without doing
        /// anything. Otherwise the device at the index is disposed and the array shrinks by one,
        /// with later entries shifted down.
        /// </summary>
        public void RemoveDevice(int DevID)
        {
            if (DevID < 0 || DevID > this.m_DDIs.Length)
            {
                return;
            }
            this.m_DDIs[DevID].Dispose();
            DDI[] T = null;
            T = new DDI[this.m_DDIs.Length - 1];
            for (int i = 0; i < (this.m_DDIs.Length - 1); i++)
            {
                if (i < DevID)
                {
                    T[i] = this.m_DDIs[i];
                }
                else
                {
                    T[i] = this.m_DDIs[i + 1];
                }
            }
            this.m_DDIs = T;
        }

        /// <summary>
        /// Linear search: the first match wins, and no match throws ArgumentOutOfRangeException.
        /// </summary>
        public DDI GetDevByID(int DevID)
        {
            foreach (DDI d in m_DDIs)
            {
                if (d.DevID == DevID) return d;
            }
            throw (new ArgumentOutOfRangeException("DevID " + DevID + " not found."));
        }
        /// <summary>
        /// Sums TimeoutDelay over every device, requested or not, that shares a port name with any
        /// requested device, then adds 10000. Example: requested devices A and B are on one port
        /// that also carries C, with delays 500, 500 and 200; that gives 1200 plus 10000, which is
        /// 11200. Each port is counted once, however many requested devices use it.
        /// </summary>
        public int GetTimeoutDelayForDevs(DDI[] Ds)
        {
            SortedList PortsToCheck = new SortedList();
            // Null devices and devices without a port are ignored.
            foreach (DDI d in Ds)
                if (d != null && d.P != null && PortsToCheck.ContainsKey(d.P.Name) != true)
                    PortsToCheck.Add(d.P.Name, 0);
            int Timeout = 0;
            foreach (String PortToCheck in PortsToCheck.Keys)
                foreach (DDI d in m_DDIs)
                    if (d != null && d.P != null && d.P.Name == PortToCheck)
                        Timeout += d.TimeoutDelay();
            // The fixed 10000 is added even when no device was given.
            Timeout += 10000;
            if (m_TraceSwitchWS.TraceInfo)
            {
                AppLog.WriteEntry("DevMgr.GetTimeoutDelayForDevs() returns " + Timeout, EventLogEntryType.Information);
            }
            return Timeout;
        }
        /// <summary>
        /// Returns an array aligned with DevIDs: each slot holds the matching device, or null if
        /// none matches. If an ID occurs twice in m_DDIs, the last match is kept.
        /// </summary>
        public DDI[] GetDevsByID(int[] DevIDs)
        {
            DDI[] Ds = new DDI[DevIDs.Length];
            for (int j = 0; j < DevIDs.Length; j++)
            {
                Ds[j] = null;
                foreach (DDI d in m_DDIs)
                {
                    if (d.DevID == DevIDs[j]) Ds[j] = d;
                }
            }
            return Ds;
        }
        /// <summary>
        /// Collects the devices whose port's PortID equals the given connection ID, in list order.
        /// </summary>
        public DDI[] DDIsOnConnection(int ConnectionID)
        {
            ArrayList DDIs = ArrayList.Synchronized(new ArrayList());
            foreach (DDI d in m_DDIs)
            {
                if (d.P.PortID == ConnectionID)
                {
                    DDIs.Add(d);
                }
            }

            DDI[] Ds = new DDI[DDIs.Count];
            int i = 0;
            foreach (DDI d in DDIs)
            {
                Ds[i] = d;
                i++;
            }
            return Ds;
        }

        /// <summary>
        /// For the 9200 S and M drivers, IDs of 1000 and above are shifted down by 1000, so 1005
        /// becomes 5. An ID of 999, and any ID for other types, passes through unchanged.
        /// </summary>
        private int ConvertToDriverRegNumbering(DDI Dev, int DBRegID)
        {
            int DeviceID = DBRegID;

            if (Dev.Type == DeviceTypes.i9200S || Dev.Type == DeviceTypes.i9200M)
            {
                if (DeviceID >= 1000)
                {
                    DeviceID = DeviceID - 1000;
                }
            }

            return DeviceID;
        }

        /// <summary>
        /// Maps a driver register category to a smaller set of categories. Values 13, 14 and 15 all
        /// map to 4, and any unlisted value maps to 7.
        /// </summary>
        public static int RegCat2AEMCat(int RegCat)
        {
            switch (RegCat)
            {
                case 1: return 1; //RealTime
                case 6: return 2; //Demand
                case 11: return 3; //Event
                case 13: return 4; //Waveform
                case 14: return 4; //Waveform
                case 15: return 4; //Waveform
                case 16: return 5; //Harmonic
                case 17: return 6; //Self Descriptive
                default: return 7; //Other
            }
        }
        public SortedList GetDevNames()
        {
            // Keyed and sorted by DevID; two devices with the same ID make Add throw.
            SortedList DevInfo = new SortedList();
            foreach (DDI D in m_DDIs)
            {
                DevInfo.Add(D.DevID, D.Name);
            }

            return DevInfo;
        }

        public string[] GetDevNamesUnsorted()
        {
            // Same order as m_DDIs, so it lines up index by index with GetDevIDsUnsorted as long
            // as the list does not change between the two calls.
            string[] DevInfo = new string[m_DDIs.Length];
            for (int i = 0; i < m_DDIs.Length; i++)
            {
                DevInfo[i] = m_DDIs[i].Name;
            }
            return DevInfo;
        }

        public int[] GetDevIDsUnsorted()
        {
            int[] DevIDs = new int[m_DDIs.Length];
            for (int i = 0; i < m_DDIs.Length; i++)
            {
                DevIDs[i] = m_DDIs[i].DevID;
            }
            return DevIDs;
        }

        public string GetDevTypeName(int DevID)
        {
            try
            {
                // An unknown ID returns an empty string instead of throwing.
                DDI D = GetDevByID(DevID);
                return D.TypeName;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Returns register names in register-index order; an unknown device ID throws.
        /// </summary>
        public string[] GetRegList(int DevID)
        {
            DDI D = GetDevByID(DevID);
            string[] RegNames = new string[D.NumRegs];
            for (int i = 0; i < RegNames.Length; i++)
            {
                RegNames[i] = D.Regs[i].Info.Name;
            }
            return RegNames;
        }
        public int[] GetRegTypes(int DevID)
        {
            DDI D = GetDevByID(DevID);
            int[] RegTypes = new int[D.NumRegs];
            for (int i = 0; i < RegTypes.Length; i++)
            {
                RegTypes[i] = D.Regs[i].Info.Type;
            }
            return RegTypes;
        }
        /// <summary>
        /// Each entry is the register type number, a comma and the name, for example 3,Voltage.
        /// </summary>
        public string[] GetRegInfo(int DevID)
        {
            DDI D = GetDevByID(DevID);
            string[] RegInfos = new string[D.NumRegs];
            for (int i = 0; i < RegInfos.Length; i++)
            {
                RegInfos[i] = D.Regs[i].Info.Type.ToString() + "," + D.Regs[i].Info.Name;
            }
            return RegInfos;
        }

        /// <summary>
        /// Device type is used instead of Device to avoid waiting to add drop-in device. It will return register info
        /// about all drop in device regardless and we can validate before attempting to add if needed
        /// </summary>
        /// <param name="DevTypeID"></param>
        /// <returns>RegType and Reg Name IDs</returns>
        public string[] GetDTRegInfo(int DevTypeID)
        {
            // m_DB and Sec must already be set; startup assigns Sec only when it loads from the
            // database.
            SEA.DAL.Registers r = m_DB.Registers;
            SqlDataReader myReader = r.GetDeviceTypeRegisterList(Sec, DevTypeID);
            ArrayList hs = ArrayList.Synchronized(new ArrayList());
            string[] RegInfo;
            try
            {
                while (myReader.Read())
                {
                    // Column 2 holds the type number and column 1 the name, giving entries such as
                    // 3,Voltage in reader order.
                    hs.Add(System.Convert.ToString(myReader.GetInt32(2)) + "," + myReader.GetString(1));
                }
                myReader.Close();
                RegInfo = new string[hs.Count];
                for (int i = 0; i < hs.Count; i++)
                {
                    RegInfo[i] = hs[i].ToString();
                }
            }
            catch (Exception e)
            {
                // On failure the result is a single element holding the exception message instead
                // of register data.
                RegInfo = new string[1];
                RegInfo[0] = e.Message;
            }
            finally
            {
                // Close runs here again after the one in the try; closing a reader twice is
                // allowed.
                if (myReader != null)
                    myReader.Close();
            }


            return RegInfo;
        }

        /// <summary>
        /// Each entry is the DevID, a comma and the name, in list order.
        /// </summary>
        public string[] GetDevInfo()
        {
            string[] DevInfo = new string[m_DDIs.Length];
            for (int i = 0; i < m_DDIs.Length; i++)
            {
                int DevID = m_DDIs[i].DevID;
                DevInfo[i] = DevID.ToString() + "," + m_DDIs[i].Name;
            }
            return DevInfo;
        }

        public string[] GetDevTypeInfo()
        {
            SEA.DAL.Devices d = m_DB.Devices;
            DataSet dset = d.GetDeviceTypeList(Sec);
            DataTable dtable = dset.Tables["tblDeviceTypes"];
            SortedList DevTypes = new SortedList();
            // Sorted by DeviceTypeID. A duplicate ID makes Add throw, and the empty catch drops
            // that row, keeping the first one.
            foreach (DataRow dr in dtable.Rows)
            {
                try
                {
                    DevTypes.Add(dr["DeviceTypeID"], dr["Name"]);
                }
                catch
                {
                }
            }

            string[] DevInfo = new string[DevTypes.Count];
            int i = 0;
            foreach (DictionaryEntry de in DevTypes)
            {
                DevInfo[i++] = de.Key.ToString() + "," + (string)de.Value;
            }
            return DevInfo;
        }


        public int DeviceCount()
        {
            return m_DDIs.Length;
        }
        /// <summary>
        /// Returns the IDs of polled devices that have more than one register and whose last
        /// register is above zero. GetRTDataP uses the same last-register test to report a device
        /// as not communicating. Matches are gathered in a full-size array and then copied into one
        /// of the exact count. Any exception returns an empty array.
        /// </summary>
        public int[] DeviceStatus()
        {
            try
            {
                int[] intT = new int[this.DeviceCount()];
                int intCount = 0;
                for (int i = 0; i < this.DeviceCount(); i++)
                {
                    // The NumRegs test keeps the last-register index valid and excludes
                    // single-register devices.
                    if (this.m_DDIs[i].Polled && this.m_DDIs[i].NumRegs > 1 && this.m_DDIs[i].Regs[this.m_DDIs[i].NumRegs - 1].dValue() > 0)
                    {
                        intT[intCount++] = this.m_DDIs[i].DevID;
                    }
                }
                int[] intList = new int[intCount];
                for (int i = 0; i < intCount; i++)
                {
                    intList[i] = intT[i];
                }
                return intList;
            }
            catch (Exception)
            {
                return new int[0];
            }
        }
        /// <summary>
        /// Starts one grouped read across devices. Ds[i] is paired with register index Rs[i]; each
        /// pair's register gets the group's callback added to TOCallBack and a read request. DCB is
        /// attached to the returned group. Pairs with a null device, a negative register index, or
        /// no Rs entry are skipped.
        /// </summary>
        public GroupCBMultiDev CBRequestMultiDev(DDI[] Ds, int[] Rs, DDICallback DCB, bool RetValStr, bool HighPriority)
        {
            if (m_TraceSwitchWS.TraceInfo)
            {
                String DebugMessage = "";
                // The trace text lists device and register names, one per line, and is written
                // with event ID 9000.
                for (int i = 0; i < Ds.Length; i++)
                {
                    if (i > 0)
                        DebugMessage += ",\n";
                    DebugMessage += Ds[i].Name + ": " + Ds[i].Regs[Rs[i]].Info.Name;
                }
                AppLog.WriteEntry("DevMgr.CBRequestMultiDev called for:\n" + DebugMessage,
                                  EventLogEntryType.Information, 9000, (short)9000);
            }
            GroupCBMultiDev g = new GroupCBMultiDev(Ds, Rs, RetValStr);
            DDICallback t = new DDICallback(g.DDICallThis);
            g.RCallBack = t;
            g.CallBack += DCB;
            g.DCB = DCB;
            for (int i = 0; i < Ds.Length; i++)
            {
                if (Ds[i] != null && i < Rs.Length && Rs[i] >= 0)
                {
                    Ds[i].Regs[Rs[i]].TOCallBack += t;
                    Ds[i].Regs[Rs[i]].GetRequest = true;
                }
            }
            // High priority polls each distinct device once, deduplicated by DevID, and then calls
            // HighPriority on its port with the device's address.
            if (HighPriority)
            {
                // Put devices on high-priority list
                SortedList devs = new SortedList();
                for (int i = 0; i < Ds.Length; i++)
                    if (Ds[i] != null && i < Rs.Length && Rs[i] >= 0 && devs.ContainsKey(Ds[i].DevID) != true)
                        devs.Add(Ds[i].DevID, Ds[i]);
                foreach (DDI d in devs.Values)
                {
                    d.Poll();
                    d.P.HighPriority(d.Address);
                }
            }
            return g;
        }
        /// <summary>
        /// Marks a device on the given port as not communicating by writing 255 into the first byte
        /// of its last register and firing that register's callbacks. Devices with fewer than two
        /// registers, or on another port, are left alone.
        /// </summary>
        private void GrayDevice(DDI D, Port P)
        {
            if (ReferenceEquals(D.P, P) && D != null && D.NumRegs >= 2)
            {
                D.Regs[D.NumRegs - 1].ValueSet = true;
                D.Regs[D.NumRegs - 1].Value[0] = 255;
                D.Regs[D.NumRegs - 1].DoCallBacks();
            }
        }
        /// <summary>
        /// Handles each port's BufferEmpty event, so it runs for a port whenever that port's buffer
        /// empties. Without a modem it polls each polled device on the port once and returns. With
        /// a modem it grays devices while the modem is down and polls devices whose phone number
        /// matches the current call. When the poll cycle count reaches the modem's last cycle, it
        /// hangs up and picks the next number to dial. Errors are logged and the handler returns.
        /// </summary>
        private void BufferEmptyCallback(Object PortClass, EventArgs e)
        {
            int c;
            int Loop;
            try
            {
                Port P = (Port)PortClass;
                // for modems - only talk to log
                try
                {
                    // Only writes a modem log line. A serial port without a modem throws here, and
                    // the empty catch moves on.
                    if (P.ConnectionType == ConnectionTypes.SerialConnection)
                        P.M.LogWriteEntry(MODEM.LogLevel.Data, "BufferEmptyCallback called for MODEM connection", EventLogEntryType.Information, 222);
                }
                catch (Exception)
                {
                }
                // do 5 devices, then relinquish thread to keep things nicely multithreaded
                int count = 0;
                bool DevicePolled = false;
                // Up to five passes, ending early once any PollPri call reports that a device was
                // polled.
                while (!DevicePolled && (++count) <= 5)
                {
                    // If modem is not being used, just poll
                    if (P.M == null)
                    {
                        // Without a modem, every polled device on this port gets PollPri in list
                        // order. DevicePolled keeps only the last device's result, and the return
                        // ends the handler after this one pass.
                        for (c = 0; c < m_DDIs.Length; c++)
                        {
                            if (ReferenceEquals(m_DDIs[c].P, P))
                                if (m_DDIs[c].Polled)
                                    DevicePolled = m_DDIs[c].PollPri();
                        }
                        return;
                    }
                    // If Modem is turned off, Gray all devices and 
                    if (P.M != null && !P.M.Connected && P.M.DevStat)
                    {
                        // With a modem that is not connected and DevStat set, every device on this
                        // port is grayed; the polling below still runs.
                        for (c = 0; c < m_DDIs.Length; c++)
                        {
                            GrayDevice(m_DDIs[c], P);
                        }
                    }
                    // Check for modem device disconnects
                    if (P.ConnectionType == ConnectionTypes.TCPConnection)
                    {
                        // A TCP port whose socket has dropped grays its polled devices and ends
                        // the handler without polling.
                        PortConfig pc = P.PConfig;
                        if (!pc.Sock.Connected)
                        {
                            for (c = 0; c < m_DDIs.Length; c++)
                            {
                                if (m_DDIs[c].Polled && ReferenceEquals(m_DDIs[c].P, P))
                                    GrayDevice(m_DDIs[c], P);
                            }
                            return;
                        }
                    }
                    // A device on this port is polled only if it is flagged Polled and either the
                    // port has one remote modem or the device's number matches the number now in
                    // use. When ConnectInterval is not -2, this also requires an active
                    // connection. A device that does not match is grayed when DevStat is set.
                    for (Loop = 0; Loop < m_DDIs.Length; Loop++)
                    {
                        if (m_DDIs[Loop].Polled && ReferenceEquals(m_DDIs[Loop].P, P) &&
                            !ReferenceEquals(m_DDIs[Loop].P, null))
                        {
                            if (P.M != null)
                            {
                                // A ConnectInterval of -2 polls matching devices without requiring
                                // a connection.
                                if (P.M.ConnectInterval != -2)
                                {
                                    if (P.M.Connected)
                                    {
                                        // Only poll if this device uses the phone number we are connected to
                                        if (P.OneRemoteModem)
                                        {
                                            DevicePolled = m_DDIs[Loop].PollPri();
                                        }
                                        else if (m_DDIs[Loop].TheNumber == P.M.PhoneNumber)
                                        {
                                            DevicePolled = m_DDIs[Loop].PollPri();
                                        }
                                        else if (P.M.DevStat)
                                        {
                                            GrayDevice(m_DDIs[Loop], P);
                                        }
                                    }
                                }
                                else
                                {
                                    if (P.OneRemoteModem)
                                    {
                                        DevicePolled = m_DDIs[Loop].PollPri();
                                    }
                                    else if (m_DDIs[Loop].TheNumber == P.M.PhoneNumber)
                                    {
                                        DevicePolled = m_DDIs[Loop].PollPri();
                                    }
                                    else if (P.M.DevStat)
                                    {
                                        GrayDevice(m_DDIs[Loop], P);
                                    }
                                }
                            }
                            else
                                DevicePolled = m_DDIs[Loop].PollPri();
                        }
                    }
                }
                // Handle dialing, if its time
                if (P.M != null)
                {
                    // Dialing runs only when ConnectInterval is above 0 or exactly -1, and only
                    // once PollCycle has reached LastCycle.
                    if (P.M.ConnectInterval > 0 || P.M.ConnectInterval == -1)
                    {
                        if (P.PollCycle >= P.M.LastCycle)
                        {
                            string OldNumber;
                            if (P.M.PhoneNumber == null)
                                OldNumber = null;
                            else
                                OldNumber = P.M.PhoneNumber;
                            // The call is hung up while the port is paused, and the phone number
                            // is cleared. The search below then works from the number just used,
                            // kept in OldNumber.
                            if (P.M.Connected)
                            {
                                P.Pause();
                                P.M.Disconnect();
                                P.M.PhoneNumber = null;
                                P.Resume();
                                P.M.NeedNextNumber = true;
                            }
                            if (P.M.NeedNextNumber)
                            {
                                DDI NextDev = null;
                                DDI Dev = null;
                                DDI DevCust = null;
                                bool found = false;
                                // A port with one remote modem always dials the port's own number.
                                if (P.OneRemoteModem)
                                {
                                    P.M.DialStr = P.TheNumber;
                                }
                                else
                                {
                                    // To find the device after the last connection
                                    if (OldNumber == null)
                                    {
                                        // With no previous number, the first device on this port
                                        // in list order is chosen.
                                        int findcount = 0;
                                        if (m_DDIs.Length > findcount)
                                            NextDev = m_DDIs[findcount];
                                        if (NextDev != null && !ReferenceEquals(NextDev.P, P))
                                        {
                                            while (!found)
                                            {
                                                findcount++;
                                                if (m_DDIs.Length > findcount)
                                                    NextDev = m_DDIs[findcount];
                                                if (NextDev == null)
                                                    found = true;
                                                else if (ReferenceEquals(NextDev.P, P))
                                                    found = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise Dev starts at the first device on this port,
                                        // and each later step moves it to the next device on the
                                        // same port.
                                        int IndexFound = 0;
                                        if (m_DDIs.Length > IndexFound)
                                            Dev = m_DDIs[IndexFound];

                                        if (Dev != null && !ReferenceEquals(Dev.P, P))
                                        {
                                            while (!found)
                                            {
                                                IndexFound++;
                                                if (m_DDIs.Length > IndexFound)
                                                    Dev = m_DDIs[IndexFound];
                                                else
                                                    Dev = null;
                                                if (Dev == null)
                                                    found = true;
                                                else if (ReferenceEquals(Dev.P, P))
                                                    found = true;
                                            }
                                        }

                                        while (Dev != null && NextDev == null)
                                        {
                                            // At the device that carried the old number, CheckDev
                                            // walks forward over devices on this port that have
                                            // that same number. The first one with a different
                                            // number becomes NextDev, but the DevCust scan from
                                            // the port's first device rejects it if an earlier
                                            // device on the port has the same number, and CheckDev
                                            // moves on. Example: with numbers A, A, B, A, C on one
                                            // port, old number A chooses B and old number B
                                            // chooses C.
                                            if (Dev.TheNumber == OldNumber)
                                            {
                                                // Look for the next device on this port with another number
                                                DDI CheckDev = Dev;
                                                int CheckIndex = IndexFound;
                                                while (CheckDev != null && NextDev == null)
                                                {
                                                    if (CheckDev.TheNumber == Dev.TheNumber)
                                                    {
                                                        found = false;
                                                        while (!found)
                                                        {
                                                            CheckIndex++;
                                                            if (m_DDIs.Length > CheckIndex)
                                                                CheckDev = m_DDIs[CheckIndex];
                                                            if (CheckDev == null)
                                                                found = true;
                                                            else if (ReferenceEquals(CheckDev.P, P))
                                                                found = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        NextDev = CheckDev;
                                                        int CustIndex = 0;
                                                        if (m_DDIs.Length > CustIndex)
                                                            DevCust = m_DDIs[CustIndex];
                                                        found = false;
                                                        if (DevCust != null && !ReferenceEquals(DevCust.P, P))
                                                        {
                                                            while (!found)
                                                            {
                                                                CustIndex++;
                                                                if (m_DDIs.Length > CustIndex)
                                                                    DevCust = m_DDIs[CustIndex];
                                                                if (DevCust == null)
                                                                    found = true;
                                                                else if (ReferenceEquals(DevCust.P, P))
                                                                    found = true;
                                                            }
                                                        }
                                                        DDI FirstCust = DevCust;
                                                        int FirstCustIndex = CustIndex;
                                                        while (!ReferenceEquals(DevCust, CheckDev) && NextDev != null)
                                                        {
                                                            if (CheckDev.TheNumber == DevCust.TheNumber)
                                                            {
                                                                CheckIndex++;
                                                                if (m_DDIs.Length > CheckIndex)
                                                                    CheckDev = m_DDIs[CheckIndex];
                                                                DevCust = FirstCust;
                                                                CustIndex = FirstCustIndex;
                                                                NextDev = null;
                                                            }
                                                            do
                                                            {
                                                                CustIndex++;
                                                                if (m_DDIs.Length > CustIndex)
                                                                    DevCust = m_DDIs[CustIndex];
                                                            } while (!ReferenceEquals(DevCust.P, P));
                                                        }
                                                    }
                                                }
                                                // When CheckDev is null, NextDev falls back to the
                                                // first device on this port.
                                                if (CheckDev == null)
                                                {
                                                    int countNexFound = 0;
                                                    if (m_DDIs.Length > countNexFound)
                                                        NextDev = m_DDIs[countNexFound];
                                                    found = false;
                                                    if (NextDev != null && !ReferenceEquals(NextDev.P, P))
                                                    {
                                                        while (!found)
                                                        {
                                                            countNexFound++;
                                                            if (m_DDIs.Length > countNexFound)
                                                                NextDev = m_DDIs[countNexFound];
                                                            if (NextDev == null)
                                                                found = true;
                                                            else if (ReferenceEquals(NextDev.P, P))
                                                                found = true;
                                                        }
                                                    }
                                                }
                                            }
                                            // After each device is examined, Dev moves to the next
                                            // device on this port, or to null at the end of the
                                            // list.
                                            found = false;
                                            while (!found)
                                            {
                                                IndexFound++;
                                                if (m_DDIs.Length > IndexFound)
                                                    Dev = m_DDIs[IndexFound];
                                                else
                                                    Dev = null;
                                                if (Dev == null)
                                                    found = true;
                                                else if (ReferenceEquals(Dev.P, P))
                                                    found = true;
                                            }
                                        }
                                        // When no device on the port carried the old number, Dev
                                        // ends as null and the first device on this port is
                                        // chosen, so the rotation wraps round.
                                        if (Dev == null)
                                        {
                                            int FirstIndex = 0;
                                            if (m_DDIs.Length > FirstIndex)
                                                NextDev = m_DDIs[FirstIndex];
                                            found = false;
                                            if (NextDev != null && !ReferenceEquals(NextDev.P, P))
                                            {
                                                while (!found)
                                                {
                                                    FirstIndex++;
                                                    if (m_DDIs.Length > FirstIndex)
                                                        NextDev = m_DDIs[FirstIndex];
                                                    if (NextDev == null)
                                                        found = true;
                                                    else if (ReferenceEquals(NextDev.P, P))
                                                        found = true;
                                                }
                                            }
                                        }
                                    }
                                    // The chosen device's number becomes the dial string. No
                                    // device, or a device without a number, leaves it null.
                                    if (NextDev != null)
                                    {
                                        if (NextDev.TheNumber != null)
                                        {
                                            P.M.DialStr = NextDev.TheNumber;
                                        }
                                        else
                                        {
                                            P.M.DialStr = null;
                                        }
                                    }
                                    else
                                    {
                                        P.M.DialStr = null;
                                    }
                                }
                            }
                        }
                        // NeedNextNumber stays set while no number could be chosen, so the next
                        // event tries again.
                        if (P.M.DialStr != null)
                            P.M.NeedNextNumber = false;
                    }
                }
                // PollCycle counts events only while a call is connected; the dialing check above
                // compares it with LastCycle.
                if (P.M != null && P.M.Connected)
                    P.PollCycle++;
            }
            catch (Exception ex)
            {
                AppLog.WriteEntry(ex.Message + "\r\n\r\n" + ex.StackTrace, EventLogEntryType.Error);
            }
        }

        //	// Register Operations 
        public void GetRTData(ClientSecPerms objClientSecPerms, ref Hashtable aDevRegList)
        {
        }

        /// <summary>
        /// Non-priority form of GetRTDataP.
        /// </summary>
        public ArrayList GetRTData(ClientSecPerms objClientSecPerms, int nDeviceID, ArrayList i_aRegIDs)
        {
            return GetRTDataP(objClientSecPerms, nDeviceID, i_aRegIDs, false);
        }

        /// <summary>
        /// Returns one result per requested register ID, in request order, built from the values
        /// the registers hold when the call runs. It raises read requests but does not wait for
        /// them. A device whose last register is non-zero throws LLICommunicationsFailureException
        /// before any request is raised, and an unknown ID throws from GetDevByID. Each result
        /// starts as a string or double entry and is replaced by RegNotAvailable when the register
        /// is marked NotAvail, holds no valid value, or the device's last register is above zero.
        /// </summary>
        public ArrayList GetRTDataP(ClientSecPerms objClientSecPerms, int nDeviceID, ArrayList i_aRegIDs, bool HighPriority)
        {
            ArrayList RegListVals;
            RegListVals = ArrayList.Synchronized(new ArrayList());
            DDI Dev;
            Dev = GetDevByID(nDeviceID);
            RegType r;
            int i;

            if (m_TraceSwitchMgr.TraceInfo)
            {
                AppLog.WriteEntry("DevMgr.GetRTData called for device " + Dev.Name + ", " + i_aRegIDs.Count +
                                  " registers.", EventLogEntryType.Information);
            }

            if (Dev != null)
            {
                // First, call into device driver to see if there's connectivity to device 
                if (Dev.NumRegs > 0 && Dev.Regs[Dev.NumRegs - 1].dValue() != 0)
                {
                    throw new LLICommunicationsFailureException(
                        "The device is not communicating.  Check hardware connections and device address and baud rate.");
                }

                // Now, since connectivity exists, continue with the regularly scheduled program

                for (i = 0; i < i_aRegIDs.Count; i++)
                {
                    // convert aemsys regnumber to ddi regid
                    int RegNum = ConvertToDriverRegNumbering(Dev, (int)i_aRegIDs[i]);
                    // Read requests are raised for all registers first. With HighPriority, the
                    // device is then polled and its address is passed to the port's HighPriority.
                    Dev.Regs[RegNum].GetRequest = true;
                }
                if (HighPriority)
                {
                    Dev.Poll();
                    Dev.P.HighPriority(Dev.Address);
                }
                int LoopCount = 5000;					// Max 5 seconds
                if (LoopCount < 2000 * m_DDIs.Length) LoopCount = 2000 * m_DDIs.Length;
                for (i = 0; i < i_aRegIDs.Count; i++)
                {
                    // convert aemsys regnumber to ddi regid
                    int RegNum = ConvertToDriverRegNumbering(Dev, (int)i_aRegIDs[i]);
                    // Register IDs are translated through ConvertToDriverRegNumbering, but the
                    // results carry the caller's original ID.
                    if (Dev.Regs[RegNum].Info.RegType == RegTypes.String)
                    {
                        String DataStr;
                        Dev.Regs[RegNum].Sprintf(out DataStr);
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTData returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' string data value: " + DataStr, EventLogEntryType.Information);
                        }
                        r = new RegString(nDeviceID, (int)i_aRegIDs[i], DataStr);
                    }
                    else
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTData returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' numeric data value: " + Dev.Regs[RegNum].dValue(), EventLogEntryType.Information);
                        }
                        r = new RegDouble(nDeviceID, (int)i_aRegIDs[i], Dev.Regs[RegNum].dValue());
                    }
                    // The three checks run in order and each one replaces r, so any one of them
                    // makes the result RegNotAvailable.
                    if (Dev.Regs[RegNum].NotAvail)
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTData returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' as RegNotAvailable due to device options", EventLogEntryType.Information);
                        }
                        r = new RegNotAvailable(nDeviceID, (int)i_aRegIDs[i]);
                    }

                    if (!Dev.Regs[RegNum].ValueValid())
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTData returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' as RegNotAvailable since data is not valid", EventLogEntryType.Information);
                        }
                        r = new RegNotAvailable(nDeviceID, (int)i_aRegIDs[i]);
                    }

                    // Repeats the opening last-register check for each result; a value above zero
                    // at this point overrides everything else.
                    if (Dev.NumRegs >= 1 && Dev.Regs[Dev.NumRegs - 1].dValue() > 0)
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTData returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' as RegNotAvailable since device is not communicating", EventLogEntryType.Information);
                        }
                        r = new RegNotAvailable(nDeviceID, (int)i_aRegIDs[i]);
                    }

                    RegListVals.Add(r);
                }
            }
            return RegListVals;
        }

        public ArrayList GetRTDataStr(ClientSecPerms objClientSecPerms, int nDeviceID, ArrayList i_aRegIDs)
        {
            return GetRTDataStrP(objClientSecPerms, nDeviceID, i_aRegIDs, false);
        }

        /// <summary>
        /// Works like GetRTDataP, but every result is text from Sprintf, and with HighPriority it
        /// waits for values to become valid. The wait budget is shared across all registers in the
        /// call: it starts at 5000 or at 2000 per device, whichever is larger, and is then capped
        /// at 3000. Each wait step sleeps 100 milliseconds, raises the read request again and takes
        /// 100 from the budget, so one call waits at most 30 steps in total, about three seconds,
        /// however many registers are slow.
        /// </summary>
        public ArrayList GetRTDataStrP(ClientSecPerms objClientSecPerms, int nDeviceID, ArrayList i_aRegIDs, bool HighPriority)
        {
            ArrayList RegListVals;
            RegListVals = ArrayList.Synchronized(new ArrayList());
            DDI Dev;
            Dev = GetDevByID(nDeviceID);
            RegType r;
            int i;

            if (m_TraceSwitchMgr.TraceInfo)
            {
                AppLog.WriteEntry("DevMgr.GetRTDataStr called for device " + Dev.Name + ", " + i_aRegIDs.Count +
                                  " registers.", EventLogEntryType.Information);
            }

            if (Dev != null)
            {
                // First, call into device driver to see if there's connectivity to device 
                if (Dev.NumRegs > 0 && Dev.Regs[Dev.NumRegs - 1].dValue() != 0)
                {
                    throw new LLICommunicationsFailureException(
                        "The device is not communicating.  Check hardware connections and device address and baud rate.");
                }

                // Now, since connectivity exists, continue with the regularly scheduled program

                for (i = 0; i < i_aRegIDs.Count; i++)
                {
                    // convert aemsys regnumber to ddi regid
                    int RegNum = ConvertToDriverRegNumbering(Dev, (int)i_aRegIDs[i]);
                    Dev.Regs[RegNum].GetRequest = true;
                }
                if (HighPriority)
                {
                    Dev.Poll();
                    Dev.P.HighPriority(Dev.Address);
                }
                int LoopCount = 5000;					// Max 5 seconds
                if (LoopCount < 2000 * m_DDIs.Length) LoopCount = 2000 * m_DDIs.Length;
                // Example: with 4 devices, 2000 times 4 gives 8000, which the cap cuts to 3000.
                // Since the starting 5000 already exceeds the cap, the budget is always 3000.
                if (LoopCount > 3000) LoopCount = 3000;						// Cap max wait time, no demand regs on some meters may hang
                for (i = 0; i < i_aRegIDs.Count; i++)
                {
                    // convert aemsys regnumber to ddi regid
                    int RegNum = ConvertToDriverRegNumbering(Dev, (int)i_aRegIDs[i]);
                    if (HighPriority)
                    {
                        // Exits as soon as the value is valid or the shared budget reaches zero,
                        // so a later register gets only the time earlier ones left.
                        for (; !Dev.Regs[RegNum].ValueValid() && LoopCount > 0; LoopCount -= 100)
                        {
                            Thread.Sleep(100);
                            Dev.Regs[RegNum].GetRequest = true;
                        }
                    }
                    String DataStr;
                    Dev.Regs[RegNum].Sprintf(out DataStr);
                    if (m_TraceSwitchMgr.TraceInfo)
                    {
                        AppLog.WriteEntry(
                            "DevMgr.GetRTDataStr returning register '" + Dev.Regs[RegNum].Info.Name +
                            "' string data value: " + DataStr, EventLogEntryType.Information);
                    }
                    r = new RegString(nDeviceID, (int)i_aRegIDs[i], DataStr);
                    if (Dev.Regs[RegNum].NotAvail)
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTDataStr returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' as RegNotAvailable due to device options", EventLogEntryType.Information);
                        }
                        r = new RegNotAvailable(nDeviceID, (int)i_aRegIDs[i]);
                    }

                    if (!Dev.Regs[RegNum].ValueValid())
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTDataStr returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' as RegNotAvailable since data is not valid", EventLogEntryType.Information);
                        }
                        r = new RegNotAvailable(nDeviceID, (int)i_aRegIDs[i]);
                    }

                    if (Dev.NumRegs >= 1 && Dev.Regs[Dev.NumRegs - 1].dValue() > 0)
                    {
                        if (m_TraceSwitchMgr.TraceInfo)
                        {
                            AppLog.WriteEntry(
                                "DevMgr.GetRTData returning register '" + Dev.Regs[RegNum].Info.Name +
                                "' as RegNotAvailable since device is not communicating", EventLogEntryType.Information);
                        }
                        r = new RegNotAvailable(nDeviceID, (int)i_aRegIDs[i]);
                    }

                    RegListVals.Add(r);
                }
            }
            return RegListVals;
        }
        public void GetRegValues(ClientSecPerms objClientSecPerms, int nDeviceID, ArrayList i_aRegIDs, ref ArrayList regarr)
        {
            // Fills regarr with a new list from GetRTData, replacing whatever the caller passed
            // in.
            regarr = GetRTData(objClientSecPerms, nDeviceID, i_aRegIDs);
        }

        private void WriteEventLogEntry(string Message, EventLogEntryType Type)
        {
        }


        /// <summary>
        /// Opens the private queues selected by the bits of i_lnSourceId, lowest bit first. Bit n
        /// opens the queue named at index n of m_aMsgQNames if its slot is still empty. A missing
        /// queue leaves its slot null. The formatter is given the register value types so
        /// SendMessage can write them. Only 14 names exist, so only bits 0 to 13 have a queue.
        /// </summary>
        private void StartMessaging(long i_lnSourceId)
        {
            int Bit = 0;
            long SourceId = i_lnSourceId;
            // Shifts right one bit per step: SourceId 6, binary 110, skips index 0 and opens
            // indexes 1 and 2.
            while (SourceId != 0)
            {
                if (((SourceId % 2) == 1) && m_aMsgQueues[Bit] == null)
                {
                    try
                    {
                        // A path made of a dot, Private$ and the name addresses a private queue on
                        // the local machine.
                        string sQueuePath = ".\\Private$\\" + m_aMsgQNames[Bit];
                        if (!MessageQueue.Exists(sQueuePath))
                        {
                            string sMessage = "The queue '" + sQueuePath + "' does not exist!";
                            WriteEventLogEntry(sMessage, EventLogEntryType.Error);
                        }
                        else
                        {
                            m_aMsgQueues[Bit] = new MessageQueue(sQueuePath);
                            m_aMsgQueues[Bit].Formatter = new XmlMessageFormatter(new Type[]{
                                                                                                typeof (RegType),
                                                                                                typeof (RegInt),
                                                                                                typeof (RegLong),
                                                                                                typeof (RegDouble),
                                                                                                typeof (RegString),
                                                                                                typeof (RegBool),
                                                                                                typeof (RegDateTime)
                                                                                            }
                                                                                  );
                        }
                    }
                    catch (Exception exc)
                    {
                        string sMessage = "Exception Caught In RTMgr::StartMessaging ()-> " + exc.Message;
                        WriteEventLogEntry(sMessage, EventLogEntryType.Error);
                    }
                }
                Bit++;
                SourceId /= 2;
            }
        }

        /// <summary>
        /// Sends the register's current value to every opened queue whose bit is set in R.SourceId,
        /// using the same bit order as StartMessaging. The body is a RegDouble holding the value,
        /// or RegNotAvailable when the register is marked NotAvail. Each queue is tried on its own,
        /// so a failure on one does not stop the rest.
        /// </summary>
        public void SendMessage(Register R)
        {
            int Bit = 0;
            long SourceId = R.SourceId;
            while (SourceId != 0)
            {
                if ((SourceId % 2) == 1)
                {
                    try
                    {
                        if (m_aMsgQueues[Bit] != null)
                        {
                            RegType MyType = new RegDouble(R.D.DevID, R.RegID, R.dValue());
                            if (R.NotAvail)
                                MyType = new RegNotAvailable(R.D.DevID, R.RegID);
                            Message MyMsg = new Message();
                            m_aMsgQueues[Bit].Formatter.Write(MyMsg, MyType);
                            m_aMsgQueues[Bit].Send(MyMsg);
                            WriteEventLogEntry("Sent message", EventLogEntryType.Information);
                        }
                        else
                        {
                            WriteEventLogEntry("Message Queue was not initialized", EventLogEntryType.Information);
                        }
                    }
                    catch (Exception exc)
                    {
                        string sMessage = "Exception Caught In BusinessObjectMgr::OnTimerEvent ()-> " + exc.Message;
                        WriteEventLogEntry(sMessage, EventLogEntryType.Error);
                    }
                }
                Bit++;
                SourceId /= 2;
            }
        }

        /// <summary>
        /// This is an antidote for a Remoting framework bug/anomaly
        /// where the framework passes the data in from the client, but
        /// does not put it in scope afterwards for a blocking AutoResetEvent.WaitOne
        /// Instead, the program has to store it somewhere, recover it, and wait on it.
        /// </summary>
        /// <param name="AREvent">The AutoResetEvent to store.</param>

        public void SaveEvent(AutoResetEvent AREvent)
        {
            // Keeps only the latest event; a second SaveEvent before GetEvent replaces the first.
            ARE = AREvent;
        }
        /// <summary>
        /// Retreieves an AutoResetEvent from CommMgr Memory.
        /// This is an antidote for a Remoting framework bug/anomaly
        /// where the framework passes the data in from the client, but
        /// does not put it in scope afterwards for a blocking AutoResetEvent.WaitOne
        /// Instead, the program has to store it somewhere, recover it, and wait on it.
        /// </summary>
        /// <returns>The Saved AutoResetEvent.</returns>
        public AutoResetEvent GetEvent()
        {
            // The slot is cleared after reading, so a second GetEvent with no new SaveEvent in
            // between returns null.
            AutoResetEvent AREvent = ARE;
            ARE = null;
            return AREvent;
        }
    }
}
