/*
 * Keeps a table of named device actions for one device, each with a reference count and a
 * communication state, and builds and processes requests through them. Connect looks up or creates
 * an action by name, falling back to the device's standard action under a default name, and only
 * the first reference opens communication. Disconnect decrements the count and closes the action
 * when it reaches zero. All table access goes through a reader counter and a polling writer that
 * share one guard object. Holding register reads made while a measuring values request runs can be
 * answered from a per-thread cache.
 */
namespace Siemens.Automation.PMC.Business.Communication
{
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Devices.BDS.Action;
    using Siemens.Automation.PMC.Business.Devices.PAC5100.Modbus;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Protocols;
    using Siemens.Automation.PMC.Protocols.Modbus;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A communication channel is used to provide all types of 
    /// communication with a given SIAM because 
    /// it encapsulates all internal communicationprotocol 
    /// objects as well as the device action object.
    /// </summary>
    public class CommunicationChannel : ICommunicationChannel
    {
        /// <summary>
        /// A table entry. Reference counts Connect calls not yet matched by Disconnect, and
        /// CommunicationState is the entry's last known state.
        /// </summary>
        class DeviceActionRecord
        {
            public int Reference { get; set; }
            public DeviceAction DeviceAction { get; set; }
            public CommunicationState CommunicationState { get; set; }
        }

        private readonly Device m_Device;

        /// <summary>
        /// Keyed by action id, with the default action stored under DEF_ACTION_NAME. Entries are
        /// added in Connect and removed when connecting fails or when the last reference
        /// disconnects.
        /// </summary>
        private readonly Dictionary<string, DeviceActionRecord> m_ActionTable = new Dictionary<string, DeviceActionRecord>();

        private const string DEF_ACTION_NAME = "NeedDefaultAction";

        public CommunicationChannel(Device device)
        {
            m_Device = device;
        }

        /// <summary>
        /// Gets the default action name.
        /// </summary>
        public string DefaultActionName
        {
            get
            {
                return DEF_ACTION_NAME;
            }
        }

        /// <summary>
        /// Guards the reader counter and the reference counts, and writers run their whole action
        /// while holding it.
        /// </summary>
        private readonly object m_ActionTableGuard = new object();
        /// <summary>
        /// Returns the current logical state of the communication
        /// channel.
        /// </summary>
        /// <returns>Returns the current logical state of communication channel.</returns>
        public CommunicationState State()
        {
            // A Connected entry wins over a Connecting one. With neither, the default entry's
            // state decides, which is Disconnected when there is no default entry. For example,
            // entries A Connecting and B Connected give Connected.
            var returnState = CommunicationState.Disconnected;
            ReadLock(() => {
                if (m_ActionTable.Any(x => x.Value.CommunicationState == CommunicationState.Connected))
                {
                    returnState = CommunicationState.Connected;
                    return;
                }
                if (m_ActionTable.Any(x => x.Value.CommunicationState == CommunicationState.Connecting))
                {
                    returnState = CommunicationState.Connecting;
                    return;
                }
            });
            if (returnState != CommunicationState.Disconnected)
                return returnState;

            return State(DEF_ACTION_NAME);
        }

        /// <summary>
        /// An unknown id reports Disconnected rather than throwing.
        /// </summary>
        public CommunicationState State(string id)
        {
            var returnState = CommunicationState.Disconnected;
            ReadLock(() => {
                if (!m_ActionTable.ContainsKey(id))
                    return;

                returnState = m_ActionTable[id].CommunicationState;
            });

            return returnState;
        }

        /// <summary>
        /// IsConnected also counts Connecting, so an entry that is still starting communication
        /// makes this true.
        /// </summary>
        public bool IsAConnectedChannel()
        {
            return !String.IsNullOrEmpty(GetAConnectedChannel());
        }

        /// <summary>
        /// Connects with remote device using the default channels.
        /// </summary>
        /// <returns>Communication state</returns>
        public CommunicationState Connect(Action<DeviceAction> initDeviceAction = null)
        {
            // Uses the default id and empty text, and checkConfig becomes true through the
            // overload chain.
            return Connect(DEF_ACTION_NAME, "", initDeviceAction);
        }

        public CommunicationState Connect(string text, Action<DeviceAction> initDeviceAction = null)
        {
            return Connect(DEF_ACTION_NAME, text, true, initDeviceAction);
        }

        public CommunicationState Connect(string id, string text, Action<DeviceAction> initDeviceAction = null)
        {
            return Connect(id, text, true, initDeviceAction);
        }

        /// <summary>
        /// Resolves the entry under the write lock, then raises its reference count, and only the
        /// caller that raised it from zero starts communication. Later callers return the stored
        /// state at once, which may still be Connecting. A result other than Connected removes the
        /// entry again, so the next Connect starts over.
        /// </summary>
        public CommunicationState Connect(string id, string text, bool checkConfig, Action<DeviceAction> initDeviceAction = null)
        {
            string correctedId = id;
            
            DeviceActionRecord currentActionRecord = null;
            WriteLock(() =>
            {
                if (!m_ActionTable.ContainsKey(correctedId))
                {
                    DeviceAction deviceAction;
                    // The action type is looked up by id and device type. When none matches, the
                    // id is redirected to the default entry, which is created from the device's
                    // standard action if it is absent.
                    var type = DeviceAction.GetTypeByCommandName(correctedId, m_Device.Handle.TypeId);
                    if (type != null)
                    {
                        deviceAction = (DeviceAction)Activator.CreateInstance(type,
                            m_Device, text);
                        // With &=, configuration checking stays on only if both the new action's
                        // default and the caller ask for it; the standard action below takes
                        // checkConfig as given.
                        deviceAction.CheckConfiguration &= checkConfig;

                        var deviceActionRecord = new DeviceActionRecord
                        {
                            Reference = 0,
                            DeviceAction = deviceAction,
                            CommunicationState = CommunicationState.Connecting
                        };

                        // New records start with reference 0 and state Connecting, and the count
                        // is raised only after this lock is released.
                        m_ActionTable.Add(id, deviceActionRecord);
                    }
                    else
                    {
                        correctedId = DEF_ACTION_NAME;

                        if (!m_ActionTable.ContainsKey(correctedId))
                        {                            
                            deviceAction = m_Device.GetStandardDeviceAction();
                            deviceAction.CheckConfiguration = checkConfig;

                            var deviceActionRecord = new DeviceActionRecord
                            {
                                Reference = 0,
                                DeviceAction = deviceAction,
                                CommunicationState = CommunicationState.Connecting
                            };

                            m_ActionTable.Add(correctedId, deviceActionRecord);
                        }
                    }
                }

                // Text and the init callback are applied on every Connect, including to an
                // existing entry, and they run while the guard is held.
                currentActionRecord = m_ActionTable[correctedId];
                currentActionRecord.DeviceAction.Text = text;
                if (initDeviceAction != null)
                {
                    initDeviceAction(currentActionRecord.DeviceAction);
                }
            });

            bool isFirst = false;
            // The increment takes the guard directly because the table itself does not change. Two
            // concurrent Connects on a fresh id see 0 and 1, so only one of them starts
            // communication.
            lock (m_ActionTableGuard)
            {
                if (currentActionRecord.Reference == 0)
                {
                    isFirst = true;
                }

                currentActionRecord.Reference++;
            }

            if (isFirst)
            {
                // The communication channel is trying to communicate with
                // the device, it only creates a TCP connection and does
                // not check if the responder is a real device.

                // The communication is blocked until a response is returned by device 
                // or the block time is over.
                bool success = currentActionRecord.DeviceAction.StartCommunication();
                // Success together with an InitiatedError status counts as Connected even when the
                // status is problematic. A cancelled status then overrides either outcome with
                // Cancelled.
                bool checkStatus = !currentActionRecord.DeviceAction.Status.IsProblematic;  // Error in case of UDC client is offline
                bool initialized = currentActionRecord.DeviceAction.Status.Error.Is<Devices.DeviceActionError.InitiatedError>();
                currentActionRecord.CommunicationState = (success && (checkStatus || initialized))
                    ? CommunicationState.Connected : CommunicationState.Disconnected;
                currentActionRecord.CommunicationState = currentActionRecord.DeviceAction.Status.IsCancelled
                    ? CommunicationState.Cancelled : currentActionRecord.CommunicationState;

                // Removal uses correctedId, so after a redirect it is the default entry that is
                // removed.
                if (currentActionRecord.CommunicationState != CommunicationState.Connected)
                {
                    WriteLock(() =>
                    {
                        m_ActionTable.Remove(correctedId);
                        // The removed record's count drops back to 0, undoing the increment made
                        // above.
                        --currentActionRecord.Reference;
                    });

                    return currentActionRecord.CommunicationState;
                }
            }

            return currentActionRecord.CommunicationState;
        }

        /// <summary>
        /// Disconnects from remote device using the default channel.
        /// </summary>
        public void Disconnect()
        {
            Disconnect(DEF_ACTION_NAME);
        }

        /// <summary>
        /// An unknown id falls back to the default entry, and nothing happens if that is absent
        /// too. The count never goes below zero, and the entry stays while references remain. When
        /// the last reference goes, a Connected or Connecting entry is closed and removed; any
        /// other entry stays in the table, marked Disconnected.
        /// </summary>
        public void Disconnect(string id)
        {
            string correctedId = id;
            DeviceActionRecord currentActionRecord = null;
            WriteLock(() =>
            {
                if (!m_ActionTable.ContainsKey(correctedId))
                {
                    correctedId = DEF_ACTION_NAME;

                    if (!m_ActionTable.ContainsKey(correctedId))
                        return;
                }

                currentActionRecord = m_ActionTable[correctedId];

                if (currentActionRecord.Reference > 0)
                    --currentActionRecord.Reference;

                if (currentActionRecord.Reference > 0)
                    return;

                if (currentActionRecord.CommunicationState.IsConnected())
                {
                    currentActionRecord.DeviceAction.CloseCommunication();
                    m_ActionTable.Remove(correctedId);
                }

                currentActionRecord.CommunicationState = CommunicationState.Disconnected;
            });
        }

        /// <summary>
        /// Returns a request object to be processed 
        /// by communication manager.
        /// </summary>
        /// <param name="id">Request Id.</param>
        /// <param name="parameters">Parameters are depending on type of requets.</param>
        /// <returns></returns>
        public IRequest CreateRequest(string id, params object[] parameters)
        {
            // Requests are built on the action of whichever entry the dictionary enumerates first,
            // and a packaged action is unwrapped to its current action. An empty table yields
            // null.
            IRequest returnReq = null;
            ReadLock(() => {
                if (m_ActionTable.Count == 0)
                {
                    return;
                }

                var action = m_ActionTable.FirstOrDefault().Value.DeviceAction;
                if (action is IPackagedDeviceAction)
                {
                    action = ((IPackagedDeviceAction)action).CurrentDeviceAction;
                }

                // construct a given request type
                switch (id)
                {
                    case "ReadExceptionStatus":
                        returnReq = new ReadExceptionStatus(action, parameters);
                        break;
                    case "MeasuringValues":
                        returnReq = new MeasuringValuesRequest(action, parameters) { ChannelId = id };
                        break;
                    case "ReadDiscreteInputs":
                        returnReq = new ReadDiscreteInputsRequest(action, parameters) { ChannelId = id };
                        break;
                    case "ReadHoldingRegisters":
                        returnReq = new ReadHoldingRegistersRequest(action, parameters) { ChannelId = id };
                        break;
                    case "WriteMultipleRegisters":
                        // Writes use the last enumerated entry's action instead of the first.
                        action = m_ActionTable.LastOrDefault().Value.DeviceAction;
                        returnReq = new WriteMultipleRegistersRequest(action, parameters) { ChannelId = id };
                        break;
                    default:
                        // Any other id becomes a command request on that id's action, or else on
                        // the default action. If neither is registered, the dictionary indexer
                        // throws KeyNotFoundException.
                        returnReq = new CommandRequest
                        {
                            ChannelId = id,
                            DeviceAction = (m_ActionTable.ContainsKey(id) ? m_ActionTable[id] : m_ActionTable[DEF_ACTION_NAME]).DeviceAction
                        };
                        break;
                }
            });

            return returnReq;
        }

        /// <summary>
        /// Processes a given request.
        /// </summary>
        /// <param name="request">It uses children protocols objects of communication channel to process a given request.</param>
        /// <returns></returns>
        public virtual bool Process(IRequest request)
        {
            // A measuring values request preloads register blocks keyed by address. Holding
            // register reads processed on this thread during its Process are answered from that
            // cache, which is cleared afterwards.
            if (request is MeasuringValuesRequest)
            {
                m_CacheTable = ((MeasuringValuesRequest)request).PreLoad();
                var processReturn = request.Process();
                m_CacheTable = null;
                return processReturn;
            }

            // With no cache, or for an address the cache lacks, the read goes to the device.
            if (m_CacheTable != null && request is ReadHoldingRegistersRequest)
            {
                var read = (ReadHoldingRegistersRequest)request;
                if (m_CacheTable.ContainsKey(read.Address))
                {
                    return read.Process(m_CacheTable[read.Address]);
                }
            }

            return request.Process();
        }

        /// <summary>
        /// Returns true only when an entry is connected, a request could be built for the id, and
        /// its ActionSucceed is true. request is null when nothing is connected. The whole sequence
        /// runs under a read lock, so Connect and Disconnect wait until it ends.
        /// </summary>
        public bool Process(out IRequest request, string id, params object[] parameters)
        {
            bool bReturn = false;
            IRequest outRequest = null;
            ReadLock(() => {
                if (!IsAConnectedChannel())
                {
                    return;
                }

                outRequest = CreateRequest(id, parameters);
                if (outRequest == null)
                {
                    // Be aware that a null reference to request is returned
                    return;
                }

                Process(outRequest);
                bReturn = outRequest.ActionSucceed;
            });

            request = outRequest;

            return bReturn;
        }

        /// <summary>
        /// Being ThreadStatic, the cache is per thread; being static, it is shared by all channel
        /// instances on the same thread.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<IAddress, ushort[]> m_CacheTable;

        public void CommunicationErrorMessage(out string text, out string details)
        {
            CommunicationErrorMessage(DEF_ACTION_NAME, out text, out details);
        }

        /// <summary>
        /// Formats the message from the id's action and logs every entry's id, count, state and
        /// status. An unknown id leaves both outputs empty and logs nothing.
        /// </summary>
        public void CommunicationErrorMessage(string id, out string text, out string details)
        {
            string textOut = "";
            string detailsOut = "";
            ReadLock(() =>
            {
                if (!m_ActionTable.ContainsKey(id))
                    return;

                m_ActionTable[id].DeviceAction.FeedbackComposer.FormatCommunicationMessage(out textOut, out detailsOut);
                var errorMessageLog = new System.Text.StringBuilder();
                errorMessageLog.Append("Communication Error Message is requested.\n");
                errorMessageLog.AppendFormat("Current registered device actions ({0}):\n", m_ActionTable.Count);
                foreach (var item in m_ActionTable)
                {
                    errorMessageLog.AppendFormat("Action name: {0}, ref count: {1}, com channel state: {2}, device action status: {3}\n",
                        item.Key, item.Value.Reference, item.Value.CommunicationState, item.Value.DeviceAction.Status);
                }
                errorMessageLog.AppendFormat("Error text: '{0}' and details: '{1}'\n", textOut, detailsOut);
                logger.Error(errorMessageLog.ToString());
            });
            text = textOut;
            details = detailsOut;
        }

        /// <summary>
        /// The default communication channel has the highest priority, otherwise the first one is returned if exists in the table of actions.
        /// </summary>
        private string GetAConnectedChannel()
        {
            // Yields the key of a Connected or Connecting entry, or an empty string when there is
            // none.
            string returnVal = string.Empty;

            ReadLock(() => {
                var defaultActionRecord = m_ActionTable.FirstOrDefault(x => x.Key == DEF_ACTION_NAME && x.Value.CommunicationState.IsConnected());
                if (defaultActionRecord.Value != null)
                {
                    returnVal = defaultActionRecord.Key;
                }

                foreach (var actionInTable in m_ActionTable)
                {
                    if (actionInTable.Value.CommunicationState.IsConnected())
                        returnVal = actionInTable.Key;
                }
            });

            return returnVal;
        }

        /// <summary>
        /// Readers only count themselves under the guard and run action without it, so readers can
        /// overlap and nest. The finally block decrements even when action throws.
        /// </summary>
        private void ReadLock(System.Action action)
        {
            try
            {
                lock (m_ActionTableGuard)
                {
                    ++m_ReadLockCounter;
                }
                action();
            }
            finally 
            {
                lock (m_ActionTableGuard)
                {
                    --m_ReadLockCounter;
                }
            }
        }
        /// <summary>
        /// A writer runs only once no reader is active; it polls every 50 ms and sleeps without the
        /// guard, which the readers it waits for take to leave.
        /// </summary>
        private void WriteLock(System.Action action)
        {
            // A write must not be started from within a ReadLock action on the same channel,
            // because the caller's own read keeps the counter above zero.
            while (true)
            {
                lock (m_ActionTableGuard)
                {
                    if (m_ReadLockCounter == 0)
                    {
                        action();
                        break;
                    }
                }
                System.Threading.Thread.Sleep(50);
            }
        }
        private readonly object m_ConnectGuard = new object();
        /// <summary>
        /// Every change to this value is made under the guard, and WriteLock also reads it under
        /// the guard.
        /// </summary>
        private volatile int m_ReadLockCounter = 0;
        /// <summary>
        /// Used only by CommunicationErrorMessage.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
