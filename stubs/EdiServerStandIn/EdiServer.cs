// Stands in for the EDI server's remoting objects (EDIMain, its sessions and their runtime data), as far as 010 calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.UserManagement;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Interfaces;

namespace EdiServerStandIn
{
    /// <summary>
    /// Serves EDIServer/EDIMain on 127.0.0.1. Data lines: <c>user NAME PASSWORD</c>, <c>measurement ID VALUE</c>.
    /// Port 0 takes a free port.
    /// </summary>
    public class EdiServer : MarshalByRefObject, IEDIMain, IDisposable
    {
        internal readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        internal readonly Dictionary<int, double> Measurements = new Dictionary<int, double>();
        private readonly List<Session> sessions = new List<Session>();
        private TcpChannel channel;

        public EdiServer(int port)
        {
            if (port == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                port = ((IPEndPoint) free.LocalEndpoint).Port;
                free.Stop();
            }
            Port = port;
        }

        public int Port { get; private set; }

        public void Load(TextReader data)
        {
            string line;
            while ((line = data.ReadLine()) != null)
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 3 && f[0] == "user")
                    Users[f[1]] = f[2];
                else if (f.Length == 3 && f[0] == "measurement")
                    Measurements[int.Parse(f[1])] = double.Parse(f[2], CultureInfo.InvariantCulture);
            }
        }

        public void Start()
        {
            IDictionary p = new Hashtable();
            p["name"] = "EdiServerStandIn" + Port;
            p["port"] = Port;
            p["bindTo"] = "127.0.0.1";
            p["machineName"] = "127.0.0.1";
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            channel = new TcpChannel(p, new BinaryClientFormatterSinkProvider(), provider);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(this, "EDIServer/EDIMain");
        }

        /// <summary>Sets a measurement and pushes it to the sessions that asked for it.</summary>
        public void Push(int id, double value)
        {
            lock (Measurements)
                Measurements[id] = value;
            lock (sessions)
                foreach (Session s in sessions)
                    s.Runtime.Notify(id);
        }

        public ISession GetNewSession()
        {
            Session s = new Session(this, sessions.Count + 1);
            lock (sessions)
                sessions.Add(s);
            return s;
        }

        public void DisposeSession(ISession session)
        {
            lock (sessions)
                sessions.RemoveAll(s => s.ID == session.ID);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Dispose()
        {
            if (channel != null)
            {
                RemotingServices.Disconnect(this);
                channel.StopListening(null);
                ChannelServices.UnregisterChannel(channel);
                channel = null;
            }
        }
    }

    internal class Session : MarshalByRefObject, ISession
    {
        private readonly EdiServer server;
        private string username;

        internal Session(EdiServer server, int id)
        {
            this.server = server;
            ID = id;
            Runtime = new RuntimeData(server);
            CultureInfo = CultureInfo.InvariantCulture;
        }

        internal RuntimeData Runtime { get; private set; }
        public int ID { get; private set; }
        public CultureInfo CultureInfo { get; set; }
        public ServerStateEnum ServerState { get { return ServerStateEnum.Running; } }
        public string Username { get { return username; } }
        public IRuntimeData RuntimeData { get { return Runtime; } }

        public bool Login(string username, string password)
        {
            string known;
            if (username == null || !server.Users.TryGetValue(username, out known) || known != password)
                return false;
            this.username = username;
            return true;
        }

        public void Logout()
        {
            username = null;
        }

        public void SetListener(ISessionListener newSessionListener)
        {
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotSupportedException(); }
        public bool IsCurrentPrincipalInRole(string role) { throw new NotSupportedException(); }
        public int LoggedInUserID { get { throw new NotSupportedException(); } }
        public User LoggedInUser { get { throw new NotSupportedException(); } }
        public IProjectAccess ProjectAccess { get { throw new NotSupportedException(); } }
        public IDatabaseConfigAccess DatabaseConfigAccess { get { throw new NotSupportedException(); } }
        public IDatabaseUserAccess DatabaseUserAccess { get { throw new NotSupportedException(); } }
        public IObjectAccess ObjectAccess { get { throw new NotSupportedException(); } }
        public IHistoricalData HistoricalData { get { throw new NotSupportedException(); } }
        public LicenseInfo LicenseState { get { throw new NotSupportedException(); } }
    }

    internal class RuntimeData : MarshalByRefObject, IRuntimeData
    {
        private readonly EdiServer server;
        private readonly List<int> activated = new List<int>();

        internal RuntimeData(EdiServer server)
        {
            this.server = server;
        }

        public IRuntimeDataListener Listener { get; set; }

        public Measurement GetCurrentMeasurement(int idMeasuringPoint)
        {
            double value;
            lock (server.Measurements)
                if (!server.Measurements.TryGetValue(idMeasuringPoint, out value))
                    return null;
            return new Measurement(idMeasuringPoint, DateTime.UtcNow, QualityEnum.Valid, value);
        }

        /// <summary>Activating pushes the current value at once, as later changes are pushed.</summary>
        public void ActivateMeasurementNotifications(int idMeasuringPoint, MeasurementTypeEnum measurementType, bool activate)
        {
            lock (activated)
            {
                activated.Remove(idMeasuringPoint);
                if (activate)
                    activated.Add(idMeasuringPoint);
            }
            if (activate)
                ThreadPool.QueueUserWorkItem(o => Notify(idMeasuringPoint));
        }

        internal void Notify(int id)
        {
            IRuntimeDataListener listener = Listener;
            Measurement m = GetCurrentMeasurement(id);
            lock (activated)
                if (listener == null || m == null || !activated.Contains(id))
                    return;
            try
            {
                listener.OnNewMeasurements(new[] { m });
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Push of measurement " + id + " failed: " + e.Message);
            }
        }

        public void ActivateRuntimeStateNotifications(int idEntity, bool activate) { }
        public void ActivateSwitchStateNotifications(int idSwitch, bool activate) { }
        public void ActivateMessageNotifications(int idEntity, bool activate) { }
        public void ActivateMostSignificantMessageNotifications(int idEntity, bool activate) { }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public MedianMeasurement GetCurrentMedianMeasurement(int idMeasuringPoint, MeasurementTypeEnum measurementType) { throw new NotSupportedException(); }
        public ManualMeasurement[] GetManualMeasurments(int idMMP) { throw new NotSupportedException(); }
        public void SetManualMeasurmentValue(ManualMeasurement manualMeasurment) { throw new NotSupportedException(); }
        public void InsertCounterChange(CounterChange counterChange) { throw new NotSupportedException(); }
        public CounterChange[] GetCounterChanges(int idMMP) { throw new NotSupportedException(); }
        public void UpdateMMAndCCChanges(int mmID, List<ManualMeasurement> mmList, List<CounterChange> ccList) { throw new NotSupportedException(); }
        public IList<ManualMeasurement> GetManualMedianMeasurments(DateTime startInterval, DateTime endInterval, int idMMP) { throw new NotSupportedException(); }
        public IList<MMPandCounterChangesCombined> GetMMPandCounterChangesCombined(IList<int> listOfIDs) { throw new NotSupportedException(); }
        public MessageRuntime[] GetCurrentMessages(int idEntity) { throw new NotSupportedException(); }
        public MessageRuntime GetMostSignificantMessage(int idEntity) { throw new NotSupportedException(); }
        public void AcknowledgeMessage(MessageRuntime message) { throw new NotSupportedException(); }
        public void AcknowledgeMessage(int messageID, int sourceID) { throw new NotSupportedException(); }
        public void ForceRemoveMessage(int messageID, int sourceID, string user, string password) { throw new NotSupportedException(); }
        public int CreateNewMessageCollector(int[] encapsulatedEntities) { throw new NotSupportedException(); }
        public void DestroyMessageCollector(int messageCollectorID) { throw new NotSupportedException(); }
        public IMessageProviderRuntime FindMessageProvider(int idEntity) { throw new NotSupportedException(); }
        public RuntimeState GetCurrentRuntimeState(int idEntity) { throw new NotSupportedException(); }
        public SwitchState GetCurrentSwitchState(int idSwitch) { throw new NotSupportedException(); }
    }
}
