/*
 * Bridges one server session to the client-side proxies. It wraps the session's runtime,
 * historical and object-access calls in methods that log, swallow errors and return defaults. It
 * also acts as the session's runtime-data listener, passing incoming measurements, messages,
 * switch states and runtime states to the proxies registered in its dictionaries by source ID.
 * Each request method first checks WorkingSession, which logs in to the server on demand, and then
 * calls the session field directly. Assigning Session, or finishing a project download, resets the
 * cached tree models, project GUID and message categories, tells every proxy the project status,
 * reactivates their notifications and raises ProjectStatusChanged. Server callbacks, including
 * download, shutdown, login and license changes, run under one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Tree;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using log4net;


namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Implementation of the IRuntimeDataListener interface
    /// </summary>
    public class SessionDataDistributor : MarshalByRefObject, IRuntimeDataListener, IDisposable
    {
        #region private member
        /// <summary>
        /// Server connection used for login checks, reconnects and the server name. Dispose sets it
        /// to null; after that WorkingSession yields null and every gated request falls back to its
        /// default result.
        /// </summary>
        private EDIServer server;

        /// <summary>
        /// Current session; null means disconnected. Request methods check WorkingSession first and
        /// then use this field directly, so they act on whatever object is assigned at that moment.
        /// </summary>
        private ISession session;

        /// <summary>
        /// Cached project GUID, where Guid.Empty marks it as not yet read. ProjectGuid fills it
        /// lazily. Both a new session and OnAfterDownload reset it, so the next read fetches the
        /// current project's value.
        /// </summary>
        private Guid projectGuid;

        /// <summary>
        /// True between OnBeforeDownload and OnAfterDownload; exposed read-only through
        /// IsDownloading.
        /// </summary>
        private bool isDownloading;

        /// <summary>
        /// Latest license data from OnNewLicenseInfo. It stays null until the server sends one, and
        /// ShowLicenceNagForm does nothing while it is null.
        /// </summary>
        private LicenseInfo licenseInfo;

        /// <summary>
        /// MethodBase.GetCurrentMethod in a static field initializer returns the type's static
        /// constructor, so the logger name is derived from this class. Most log calls are guarded
        /// by an IsXxxEnabled check, so message strings are only built when that level is active.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodBase.GetCurrentMethod()));

        /// <summary>
        /// Serializes the server callbacks, the On... methods, so dispatch to proxies and the
        /// download, login and shutdown handling do not interleave. The request methods, the
        /// Session setter and the dictionary getters do not take this lock.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// Measuring point proxies keyed by entity ID. OnNewMeasurements and
        /// OnNewMedianMeasurements look up each item's SourceID here, and items without an entry
        /// are dropped. Nothing in this class adds entries; it only reads them.
        /// </summary>
        private Dictionary<int, MeasuringPointProxy> measuringPointProxyDictionary;
        /// <summary>
        /// Device proxies keyed by entity ID; OnNewRuntimeState routes runtime states here by
        /// SourceID.
        /// </summary>
        private Dictionary<int, DeviceProxy> deviceProxyDictionary;
        /// <summary>
        /// Message proxies keyed by a string. This class uses them only for project status,
        /// notification reactivation and culture broadcasts; routing of incoming messages goes
        /// through messageProxyCollectorDictionary instead.
        /// </summary>
        private Dictionary<string, MessageProxy> messageProxyDictionary;
        /// <summary>
        /// Lists of message proxies per source ID. The list stored under IDGenerator.Empty receives
        /// every incoming message in addition to the list for the message's own source. A stored
        /// null list is skipped.
        /// </summary>
        private Dictionary<int, List<MessageProxy>> messageProxyCollectorDictionary;
        /// <summary>
        /// Switch proxies keyed by the SourceID of the new switch state delivered to
        /// OnNewSwitchStates.
        /// </summary>
        private Dictionary<int, SwitchProxy> switchProxyDictionary;
        /// <summary>
        /// Measuring device proxies. No server callback in this class routes data to them; they
        /// receive only status, reactivation and culture broadcasts.
        /// </summary>
        private Dictionary<int, MeasuringDeviceProxy> measuringDeviceProxyDictionary;
        /// <summary>
        /// Categories fetched by GetMessageCategory, keyed by the category's own ID, so a later
        /// fetch overwrites the entry. The cache is cleared on a new session and after a download.
        /// </summary>
        private Dictionary<int, MessageCategory> messageCategoryDictionary;
        /// <summary>
        /// Unfiltered tree models per tree type, exactly as returned by the server. GetTreeModel
        /// fills it on first use. It is cleared on a new session, before and after a download, and
        /// on login or logoff, so the next call reloads.
        /// </summary>
        private Dictionary<TreeTypeEnum, TreeModel> treeModelDictionary;
        /// <summary>
        /// Last selected ID per object tree type. It lives only in memory and no session, download
        /// or login change touches it.
        /// </summary>
        private Dictionary<ObjectTreeTypeEnum, int> lastSelectedObject;
        #endregion

        /// <summary>
        /// Event fires when entity status has changed
        /// </summary>
        public event EventHandler<ProjectStatusChangedEvent> ProjectStatusChanged;

        #region constructor
        /// <summary>
        /// Creates all dictionaries empty and registers no listener. projectGuid starts as
        /// Guid.Empty and isDownloading as false; a session is attached only through the Session
        /// setter.
        /// </summary>
        public SessionDataDistributor(EDIServer server)
        {
            this.server = server;

            projectGuid = Guid.Empty;

            measuringPointProxyDictionary = new Dictionary<int, MeasuringPointProxy>();
            deviceProxyDictionary = new Dictionary<int, DeviceProxy>();
            messageProxyDictionary = new Dictionary<string, MessageProxy>();
            messageProxyCollectorDictionary = new Dictionary<int, List<MessageProxy>>();
            switchProxyDictionary = new Dictionary<int, SwitchProxy>();
            measuringDeviceProxyDictionary = new Dictionary<int, MeasuringDeviceProxy>();
            messageCategoryDictionary = new Dictionary<int, Siemens.Automation.PMC.Base.DOM.Common.Entities.MessageCategory>();
            treeModelDictionary = new Dictionary<TreeTypeEnum, Siemens.Automation.PMC.Base.DOM.Framework.Tree.TreeModel>();
            lastSelectedObject = new Dictionary<ObjectTreeTypeEnum, int>();

            isDownloading = false;
        }

        /// <summary>
        /// Chains to the first constructor before assigning Session, because the setter clears
        /// treeModelDictionary and iterates the proxy dictionaries, which must already exist. A
        /// non-null session is registered here, but the ServerOnline event finds no subscribers,
        /// since none can attach before the constructor returns.
        /// </summary>
        public SessionDataDistributor(EDIServer server, ISession session)
            : this(server)
        {
            Session = session;
        }

        /// <summary>
        /// Drops only the server reference; the session and its listener registration stay as they
        /// are. Afterwards WorkingSession and LoggedUser report no usable connection, so request
        /// methods return their fallbacks and OnServerShutdown skips its reconnect.
        /// </summary>
        public void Dispose()
        {
            server = null;
        }

        #endregion

        #region public member
        /// <summary>
        /// Session
        /// </summary>
        /// <value>The session.</value>
        public ISession Session
        {
            get
            {
                return session;
            }
            set
            {
                // Only a session that is removed is signalled as offline, so a second null, e.g.
                // from a listener that disconnects once more, raises nothing.
                bool sessionRemoved = (session != null);
                if (session != null)
                {
                    session = null;
                }

                session = value;
                if (session != null)
                {
                    try
                    {
                        // Registers this object as the receiver of the new session's callbacks. A
                        // failure is only logged, and the rest of the reset below still runs.
                        session.RuntimeData.Listener = this;
                    }
                    catch (Exception e)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("Session.RuntimeData.Listener could not be set - Exception: ", e);
                        }
                    }

                    // Tree models from the previous session are dropped so GetTreeModel reloads
                    // them from the new one.
                    treeModelDictionary.Clear();

                    // Forces ProjectGuid to read the new session's project on its next access.
                    projectGuid = Guid.Empty;

                    // Every proxy is told DownloadEnd, the same signal OnAfterDownload sends
                    // through SendProjectStatusToProxies. A newly assigned session is therefore
                    // handled like a freshly downloaded project.
                    foreach (MeasuringPointProxy mpp in MeasuringPointProxyDictionary.Values)
                    {
                        mpp.OnProjectStatusChanged(ProjectStatus.DownloadEnd);
                    }

                    foreach (DeviceProxy dp in deviceProxyDictionary.Values)
                    {
                        dp.OnProjectStatusChanged(ProjectStatus.DownloadEnd);
                    }

                    foreach (MessageProxy mp in messageProxyDictionary.Values)
                    {
                        mp.OnProjectStatusChanged(ProjectStatus.DownloadEnd);
                    }

                    foreach (SwitchProxy sp in switchProxyDictionary.Values)
                    {
                        sp.OnProjectStatusChanged(ProjectStatus.DownloadEnd);
                    }

                    foreach (MeasuringDeviceProxy mdp in measuringDeviceProxyDictionary.Values)
                    {
                        mdp.OnProjectStatusChanged(ProjectStatus.DownloadEnd);
                    }

                    // Cached message categories are discarded together with the other
                    // project-bound caches.
                    messageCategoryDictionary.Clear();

                    // Runs once the listener is set and every proxy has seen DownloadEnd, in the
                    // same order OnAfterDownload uses.
                    ReactivateAllNotifications();

                    try
                    {
                        // Pushes the client's current culture from EDIProxy into the new session.
                        // A failure is logged and does not stop the ServerOnline event below.
                        session.CultureInfo = EDIProxy.Instance.CulturInfo;
                    }
                    catch (Exception e)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("Session.CultureInfo could not be set - Exception: ", e);
                        }
                    }

                    // ServerOnline is raised last, after the caches are reset and the proxies
                    // reactivated.
                    if (this.ProjectStatusChanged != null)
                    {
                        this.ProjectStatusChanged(this, new ProjectStatusChangedEvent(ProjectStatus.ServerOnline));
                    }
                }
                else
                {
                    if (sessionRemoved && (this.ProjectStatusChanged != null))
                    {
                        this.ProjectStatusChanged(this, new ProjectStatusChangedEvent(ProjectStatus.ServerOffline));
                    }
                }
            }
        }

        /// <summary>
        /// Session (null if not well initialized - to be used by methods only)
        /// </summary>
        /// <value>The working session.</value>
        public ISession WorkingSession
        {
            get
            {
                // Requires both a session and a server. If the server reports no login, Login is
                // attempted right here, so any request can cause a login round trip. A failed
                // login yields null, and the caller then skips its server call.
                if ((session != null) && (server != null))
                {
                    if (!server.IsLogin)
                    {
                        if (server.Login())
                        {
                            return session;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return session;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        public bool Connected
        {
            // Checks only that a session is assigned. Unlike WorkingSession it neither looks at
            // the server nor tries to log in.
            get { return session != null; }
        }

        public bool IsDownloading
        {
            get
            {
                return isDownloading;
            }
        }

        public bool LoggedUser
        {
            get
            {
                // Reads the server's login flag without attempting a login, in contrast to
                // WorkingSession; returns false after Dispose.
                return (server != null) && (server.IsLogin);
            }
        }

        public CultureInfo CultureInfo
        {
            get
            {
                // The culture is read from the shared EDIProxy instance, not from the session, so
                // the getter works with no session assigned.
                return EDIProxy.Instance.CulturInfo;
            }

            set
            {
                // Ignored when there is no session or the value is null. The value is compared
                // with the session's culture, not with the getter's source. Only on a change are
                // the session, EDIProxy and then every proxy updated, in that order. Example: with
                // the session on en-US, setting de-DE writes one debug line, performs both updates
                // and calls each proxy with en-US and de-DE; setting en-US again does nothing.
                if ((session != null) && (value != null))
                {
                    try
                    {
                        CultureInfo oldCulturInfo = session.CultureInfo;

                        if (!value.Equals(oldCulturInfo))
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("CultureInfo - Changed from {" + oldCulturInfo.ToString() + "} to {" + value.ToString() + "}");
                            }
                            session.CultureInfo = value;
                            EDIProxy.Instance.CulturInfo = value;
                            InformCultureInfoChanged(oldCulturInfo, value);
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from any step ends the update at that point. For example, a
                        // throwing proxy leaves the later proxies on the old culture while the
                        // session and EDIProxy already hold the new one.
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("CultureInfo - Exception: ", e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The proxy dictionaries are handed out as the live instances, so whatever callers store
        /// in them is exactly what the callbacks dispatch to.
        /// </summary>
        public Dictionary<int, MeasuringPointProxy> MeasuringPointProxyDictionary
        {
            get
            {
                return measuringPointProxyDictionary;
            }
        }

        public Dictionary<int, DeviceProxy> DeviceProxyDictionary
        {
            get
            {
                return deviceProxyDictionary;
            }
        }

        public Dictionary<string, MessageProxy> MessageProxyDictionary
        {
            get
            {
                return messageProxyDictionary;
            }
        }

        public Dictionary<int, List<MessageProxy>> MessageProxyCollectorDictionary
        {
            get
            {
                return messageProxyCollectorDictionary;
            }
        }

        public Dictionary<int, SwitchProxy> SwitchProxyDictionary
        {
            get
            {
                return switchProxyDictionary;
            }
        }

        public Dictionary<int, MeasuringDeviceProxy> MeasuringDeviceProxyDictionary
        {
            get
            {
                return measuringDeviceProxyDictionary;
            }
        }

        public Dictionary<int, MessageCategory> MessageCategoryDictionary
        {
            get
            {
                return messageCategoryDictionary;
            }
        }

        public string ServerName
        {
            get
            {
                // Read from the server's information object on each access; no copy is cached
                // here.
                return server.ServerInformation.Name;
            }
        }
        #endregion

        #region IRuntimeDataListener Member
        /// <summary>
        /// Create a new message collector with the given entities
        /// </summary>
        /// <param name="encapsulatedEntities">Array of entity IDs the message collector should collect the messages for</param>
        /// <returns>Id of the created message collector. For an empty array the special ID of the default message collector is returned. In case of problems IDGenerator.Empty is returned.</returns>
        public int CreateNewMessageCollector(int[] encapsulatedEntities)
        {
            // Holds the entity IDs as text for the log lines; each of the three logging branches
            // rebuilds it the same way.
            string localEncapsulatedEntities;

            // Each public request pairs LogMethod(true) at entry with LogMethod(false) before its
            // single return, so trace output brackets the whole call, error paths included.
            LogMethod(true);

            // IDGenerator.Empty is what the caller gets when there is no working session or the
            // server call throws.
            int newMessageCollectorID = IDGenerator.Empty;

            if (WorkingSession != null)
            {
                try
                {
                    // The ID comes from the session unchanged; the entity array is otherwise read
                    // only to build log text.
                    newMessageCollectorID = session.RuntimeData.CreateNewMessageCollector(encapsulatedEntities);
                    if (logger.IsInfoEnabled)
                    {
                        localEncapsulatedEntities = "";
                        // Joins the IDs with a comma and a space. For {3, 7} the first pass sees
                        // an empty string and appends 3; the second appends the separator and then
                        // 7, giving 3, 7.
                        foreach (int entity in encapsulatedEntities)
                        {
                            if (localEncapsulatedEntities != "")
                            {
                                localEncapsulatedEntities += ", ";
                            }
                            localEncapsulatedEntities += entity.ToString();
                        }
                        if (newMessageCollectorID != IDGenerator.Empty)
                        {
                            logger.Info("MessageCollector recreated with ID " + newMessageCollectorID.ToString() + " for {" + localEncapsulatedEntities + "}");
                        }
                        else
                        {
                            logger.Info("MessageCollector created with ID " + newMessageCollectorID.ToString() + " for {" + localEncapsulatedEntities + "}");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        localEncapsulatedEntities = "";
                        foreach (int entity in encapsulatedEntities)
                        {
                            if (localEncapsulatedEntities != "")
                            {
                                localEncapsulatedEntities += ", ";
                            }
                            localEncapsulatedEntities += entity.ToString();
                        }
                        logger.Error("MessageCollector created for {" + localEncapsulatedEntities + "} - Exception: ", e);
                    }
                }
            }
            else
            {
                // Without a working session no collector is created and the caller gets
                // IDGenerator.Empty; only the reason is logged.
                if (logger.IsErrorEnabled)
                {
                    localEncapsulatedEntities = "";
                    foreach (int entity in encapsulatedEntities)
                    {
                        if (localEncapsulatedEntities != "")
                        {
                            localEncapsulatedEntities += ", ";
                        }
                        localEncapsulatedEntities += entity.ToString();
                    }
                    logger.Error("MessageCollector could not be created for {" + localEncapsulatedEntities + "} - Reason - No Session");
                }
            }

            LogMethod(false);

            return newMessageCollectorID;
        }

        /// <summary>
        /// Destroy the given message collector
        /// </summary>
        /// <param name="messageCollectorID">Id of Message collector to destroy</param>
        public void DestroyMessageCollector(int messageCollectorID)
        {
            LogMethod(true);

            // Without a working session the call does nothing, and the void signature gives the
            // caller no sign of it.
            if (WorkingSession != null)
            {
                try
                {
                    // Exceptions from the server are logged and swallowed, so the caller cannot
                    // tell a destroyed collector from a failed attempt.
                    session.RuntimeData.DestroyMessageCollector(messageCollectorID);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("MessageCollector with ID " + messageCollectorID.ToString() + " destroyed");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("MessageCollector destroyed - Exception: ", e);
                    }
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Gets the current measurement for the specified entity
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <returns>The current measurement (never null)</returns>
        public Measurement GetCurrentMeasurement(int entityID)
        {
            LogMethod(true);

            // Starts as null so the single fallback below covers all three cases: no session, a
            // thrown exception and a null reply.
            Measurement currentMeasurement = null;

            if (WorkingSession != null)
            {
                try
                {
                    currentMeasurement = session.RuntimeData.GetCurrentMeasurement(entityID);
                    if (currentMeasurement == null)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("GetCurrentMeasurement for ID " + entityID.ToString() + " delivered no value");
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetCurrentMeasurement for ID " + entityID.ToString() + ": " + currentMeasurement.ToString());
                        }
                        if (logger.IsErrorEnabled)
                        {
                            // The UTC check only writes a log line; the timestamp is passed on as
                            // received, and the check runs only when error logging is enabled.
                            if (currentMeasurement.Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetCurrentMeasurement for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetCurrentMeasurement for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            if (currentMeasurement == null)
            {
                // The fallback has BAD quality and value 0.0, timestamped now in UTC, so callers
                // never get null. For entity 12 with no session, the result is a BAD 0.0 reading
                // for entity 12 at the current time.
                currentMeasurement = new Measurement(entityID, DateTime.UtcNow, QualityEnum.BAD, 0.0d);
            }

            LogMethod(false);

            return currentMeasurement;
        }

        /// <summary>
        /// Gets the current median measurement for the specified entity and measurement type
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <param name="measurementType">Type of the requested measurement.</param>
        /// <returns>The current median measurement (never null)</returns>
        public MedianMeasurement GetCurrentMedianMeasurement(int entityID, MeasurementTypeEnum measurementType)
        {
            LogMethod(true);

            MedianMeasurement currentMedianMeasurement = null;

            if (WorkingSession != null)
            {
                try
                {
                    currentMedianMeasurement = session.RuntimeData.GetCurrentMedianMeasurement(entityID, measurementType);
                    if (currentMedianMeasurement == null)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("GetCurrentMedianMeasurement for ID " + entityID.ToString() + " for type " + measurementType.ToString() + " delivered no value");
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("GetCurrentMedianMeasurement for ID " + entityID.ToString() + " for type " + measurementType.ToString() + ": " + currentMedianMeasurement.ToString());
                        }
                        if (logger.IsErrorEnabled)
                        {
                            if (currentMedianMeasurement.Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetCurrentMedianMeasurement for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetCurrentMedianMeasurement for ID " + entityID.ToString() + " for type " + measurementType.ToString() + " - Exception: ", e);
                    }
                }
            }

            if (currentMedianMeasurement == null)
            {
                // Same fallback rule as GetCurrentMeasurement. It carries the requested
                // measurementType, so the type stays visible to the caller even on failure.
                currentMedianMeasurement = new MedianMeasurement(entityID, DateTime.UtcNow, QualityEnum.BAD, 0.0d, 0.0d, 0.0d, measurementType);
            }

            LogMethod(false);

            return currentMedianMeasurement;
        }

        /// <summary>
        /// Gets the median measurements in the specified time interval for the specified entity.
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <param name="measurementType">The type of the measurements</param>
        /// <param name="startOfInterval">The start of the time interval</param>
        /// <param name="endOfInterval">The end of the time interval</param>
        /// <param name="includeBorderValues">Also return one value before and at least one value after the time range</param>
        /// <returns>An array of median measurements (could be null)</returns>
        public MedianMeasurement[] GetMedianMeasurements(int entityID, MeasurementTypeEnum measurementType, DateTime startOfInterval, DateTime endOfInterval, bool includeBorderValues)
        {
            LogMethod(true);

            // No fallback object here: null means no session, an exception, or a null reply from
            // the historical data.
            MedianMeasurement[] medianMeasurements = null;

            if (WorkingSession != null)
            {
                try
                {
                    if (logger.IsErrorEnabled)
                    {
                        // Both interval bounds are checked separately and only logged; the
                        // interval is still sent exactly as given.
                        if (startOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetMedianMeasurements for ID " + entityID.ToString() + ": StartTimestamp is not in UTC");
                        }
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (endOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetMedianMeasurements for ID " + entityID.ToString() + ": EndTimestamp is not in UTC");
                        }
                    }

                    // The time range includes its end point (EndInclusive), and
                    // includeBorderValues is forwarded to the query unchanged.
                    medianMeasurements = session.HistoricalData.GetMedianMeasurements(entityID, measurementType, new TimeRange(startOfInterval, endOfInterval,
                                                                                      TimeRangeKind.EndInclusive), includeBorderValues);

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("GetMedianMeasurements for ID " + entityID.ToString() + " for type " + measurementType.ToString() + ": " + startOfInterval.ToString() + " to " + endOfInterval.ToString() +
                                      " done (" + ((medianMeasurements != null) ? medianMeasurements.Length.ToString() : "0") + " elements)");
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if ((medianMeasurements != null) && (medianMeasurements.Length > 0))
                        {
                            // Only the first element's timestamp kind is checked, as a sample for
                            // the whole array.
                            if (medianMeasurements[0].Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetMedianMeasurements for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMedianMeasurements for ID " + entityID.ToString() + " for type " + measurementType.ToString() + ": " + startOfInterval.ToString() + " to " + endOfInterval.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return medianMeasurements;
        }

        public bool ActivateMeasurementNotifications(int entityID, MeasurementTypeEnum measurementType, bool activate)
        {
            LogMethod(true);

            // Becomes true only once the session call returns without throwing. No session or any
            // exception leaves it false, and the same activate flag serves for both switching on
            // and switching off.
            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    session.RuntimeData.ActivateMeasurementNotifications(entityID, measurementType, activate);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("MeasurementNotifications for ID " + entityID.ToString() + " and type " + measurementType.ToString() +
                                    (activate ? " activated" : " disabled"));
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ActivateMeasurementNotifications for ID " + entityID.ToString() + " and type " + measurementType.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Called by server when the current measurement changed for entities.
        /// </summary>
        /// <param name="measurements">The new measurements. Since a list is retrieved for performance, the measurements can also exist more than once in the list. The last element in the list is the latest value. In the MedianMeasurement class also a MeasurementTypeEnum is always included, so the entity could also appear multiple times for different types.</param>
        public void OnNewMeasurements(Measurement[] measurements)
        {
            MeasuringPointProxy mpp;

            LogMethod(true);

            // Dispatch runs under lockObject, so server callbacks of every kind are handled one at
            // a time.
            lock (lockObject)
            {
                if (logger.IsDebugEnabled)
                {
                    // The batch size is logged only for batches other than a single item, so
                    // single updates produce just the per-item line.
                    if (measurements.Length != 1)
                    {
                        logger.Debug("OnNewMeasurements: Got " + measurements.Length.ToString() + " elements");
                    }
                }

                foreach (Measurement measurement in measurements)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("OnNewMeasurements: " + measurement.ToString());
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (measurement.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("OnNewMeasurements: Timestamp is not in UTC");
                        }
                    }

                    try
                    {
                        mpp = null;
                        // Measurements whose SourceID has no proxy are ignored. Duplicates are
                        // passed on in array order, so the proxy receives the newest value last.
                        if (measuringPointProxyDictionary.TryGetValue(measurement.SourceID, out mpp))
                        {
                            mpp.OnNewMeasurement(measurement);
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception is logged and the loop continues with the next measurement,
                        // so one failing item does not drop the rest of the batch.
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("OnNewMeasurements: An error occured during work on ID " + measurement.SourceID.ToString() + " - Exception: ", e);
                        }
                    }
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Called by server when a new median value is available for entities.
        /// </summary>
        /// <param name="medianMeasurements">The new median measurements. Since a list is retrieved for performance, the measurements can also exist more than once in the list. The last measurement in the list is the latest median measurement. In the MedianMeasurement class also a MeasurementTypeEnum is always included, so the entity could also appear multiple times for different types.</param>
        public void OnNewMedianMeasurements(MedianMeasurement[] medianMeasurements)
        {
            MeasuringPointProxy mpp;

            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsDebugEnabled)
                {
                    if (medianMeasurements.Length != 1)
                    {
                        logger.Debug("OnNewMedianMeasurements: Got " + medianMeasurements.Length.ToString() + " elements");
                    }
                }

                foreach (MedianMeasurement medianMeasurement in medianMeasurements)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("OnNewMedianMeasurements: " + medianMeasurement.ToString());
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (medianMeasurement.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("OnNewMedianMeasurements: Timestamp is not in UTC");
                        }
                    }

                    try
                    {
                        mpp = null;
                        // Median measurements go to the same measuring point proxy as plain ones.
                        // Entries for different measurement types of one entity reach it as
                        // separate calls.
                        if (measuringPointProxyDictionary.TryGetValue(medianMeasurement.SourceID, out mpp))
                        {
                            mpp.OnNewMedianMeasurement(medianMeasurement);
                        }
                    }
                    catch (Exception e)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("OnNewMedianMeasurements: An error occured during work on ID " + medianMeasurement.SourceID.ToString() + " - Exception: ", e);
                        }
                    }
                }
            }

            LogMethod(false);
        }

        public ManualMeasurement[] GetManualMeasurements(int entityID)
        {
            LogMethod(true);

            // Null is returned when there is no working session or the call fails; there is no
            // empty-array fallback.
            ManualMeasurement[] mmArray = null;

            if (WorkingSession != null)
            {
                try
                {
                    mmArray = session.RuntimeData.GetManualMeasurments(entityID);
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("GetManualMeasurements for ID " + entityID.ToString() + " done (" + ((mmArray != null) ? mmArray.Length.ToString() : "0") + " elements)");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetManualMeasurements for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return mmArray;
        }

        public bool SetManualMeasurement(int entityID, bool cancel, DateTime newTimestamp, QualityEnum newQuality, double newValue, string comment, out string errorMessage)
        {
            LogMethod(true);

            bool success = false;
            // errorMessage is set on every path. It stays empty unless the server throws an
            // ArgumentException or a SecurityException, whose messages are handed back to the
            // caller.
            errorMessage = string.Empty;

            if (WorkingSession != null)
            {
                try
                {
                    if (logger.IsErrorEnabled)
                    {
                        if (newTimestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("SetManualMeasurement for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                        }
                    }

                    // The measurement is stamped with the session's logged-in user ID and user
                    // name; the caller supplies neither.
                    ManualMeasurement manualMeasurement = new ManualMeasurement(entityID, session.LoggedInUserID, session.Username, cancel, newTimestamp, newQuality, newValue, comment);
                    // success is set only after the server accepts the value, so any exception
                    // leaves it false.
                    session.RuntimeData.SetManualMeasurmentValue(manualMeasurement);
                    success = true;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("SetManualMeasurement for ID " + entityID.ToString() + ": " + manualMeasurement.ToString());
                    }
                }
                catch (ArgumentException argEx)
                {
                    // C# requires these specific ArgumentException and SecurityException clauses
                    // ahead of the general Exception clause. They log at Info and return the
                    // message; other exceptions log at Error and leave errorMessage empty.
                    errorMessage = argEx.Message;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("SetManualMeasurement for ID " + entityID.ToString() + " failed: ArgumentException - " + argEx.Message);
                    }
                }
                catch (SecurityException secEx)
                {
                    errorMessage = secEx.Message;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("SetManualMeasurement for ID " + entityID.ToString() + " failed: SecurityException - " + secEx.Message);
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("SetManualMeasurement for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Get Manual Measurements and Counterchanges combined.
        /// </summary>
        /// <param name="listOfIDs">IDs of the Measuring Points to get Manual Measurements and Counterchanges for.</param>
        /// <returns>A list with the combined Manual Measurements and Counter Changes of the Measuring Points</returns>
        public IList<MMPandCounterChangesCombined> GetManualMeasurementsAndCounterChanges(IList<int> listOfIDs)
        {
            LogMethod(true);

            IList<MMPandCounterChangesCombined> combinedResult = null;

            if (WorkingSession != null)
            {
                try
                {
                    // One server round trip covers the whole ID list. Null is returned when there
                    // is no session or the call throws.
                    combinedResult = session.RuntimeData.GetMMPandCounterChangesCombined(listOfIDs);
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("GetManualMeasurementsAndCounterChanges for IDs " + listOfIDs.ToString() + " done (" + ((combinedResult != null) ? combinedResult.Count.ToString() : "0") + " elements)");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetManualMeasurementsAndCounterChanges for IDs " + listOfIDs.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return combinedResult;
        }

        /// <summary>
        /// Update the Manual Measurements and Counter Changes in single call. With this call all changes e.g. Add, Remove (also to change values) 
        /// MM or CC can be submitted in a single call.
        /// </summary>
        /// <param name="entityID">Measuring Point ID of which the Manual Measurements and Counter changes shall be updated.</param>
        /// <param name="mmList">A list of all manual measurements for the given Measuring Point (if no changes or nothing exists just pass an empty list).</param>
        /// <param name="ccList">A list of all counter changes for the given Measuring Point (if no changes or nothing exists just pass an empty list).</param>
        /// <param name="errorMessage">A error Message (will be passed with the result)</param>
        /// <returns>If update was successful.</returns>
        public bool UpdateManualMeasurementsAndCounterChanges(int entityID, List<ManualMeasurement> mmList, List<CounterChange> ccList, out string errorMessage)
        {
            LogMethod(true);

            bool success = false;
            errorMessage = string.Empty;

            if (WorkingSession != null)
            {
                try
                {
                    if (logger.IsErrorEnabled)
                    {
                        // Each list's UTC check stops at the first offending entry, so at most one
                        // error line is written per list, however many entries are affected. A
                        // counter change fails the check if either its install or its removal
                        // timestamp is not UTC.
                        foreach (ManualMeasurement m in mmList)
                        {
                            if (m.Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("UpdateManualMeasurementsAndCounterChanges for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                                break;
                            }
                        }

                        foreach (CounterChange cc in ccList)
                        {
                            if ((cc.InstallTimeStamp.Kind != DateTimeKind.Utc)
                            || (cc.RemovalTimeStamp.Kind != DateTimeKind.Utc))
                            {
                                logger.Error("UpdateManualMeasurementsAndCounterChanges for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                                break;
                            }
                        }
                    }

                    // Both lists go to the server in a single call. success is set only when it
                    // returns, and exceptions are sorted into errorMessage as in
                    // SetManualMeasurement.
                    session.RuntimeData.UpdateMMAndCCChanges(entityID, mmList, ccList);
                    success = true;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("UpdateManualMeasurementsAndCounterChanges for ID " + entityID.ToString() + ": Submitted " + mmList.Count.ToString() + " measurements and " + ccList.Count.ToString() + " counterchanges");
                    }
                }
                catch (ArgumentException argEx)
                {
                    errorMessage = argEx.Message;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("UpdateManualMeasurementsAndCounterChanges for ID " + entityID.ToString() + " failed: ArgumentException - " + argEx.Message);
                    }
                }
                catch (SecurityException secEx)
                {
                    errorMessage = secEx.Message;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("UpdateManualMeasurementsAndCounterChanges for ID " + entityID.ToString() + " failed: SecurityException - " + secEx.Message);
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("UpdateManualMeasurementsAndCounterChanges for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public CounterChange[] GetCounterChanges(int entityID)
        {
            LogMethod(true);

            CounterChange[] counterChangeArray = null;

            if (WorkingSession != null)
            {
                try
                {
                    // Null is returned when there is no session or the call throws; an empty reply
                    // is logged with its length.
                    counterChangeArray = session.RuntimeData.GetCounterChanges(entityID);
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("GetCounterChanges for ID " + entityID.ToString() + " done (" + ((counterChangeArray != null) ? counterChangeArray.Length.ToString() : "0") + " elements)");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetCounterChanges for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }
            LogMethod(false);

            return counterChangeArray;
        }

        public bool InsertCounterChange(int entityID, string installCounterID, DateTime installDate, double installValue, string removeCounterID, DateTime removeDate, double removeValue, string comment, bool canceled, out string errorMessage)
        {
            LogMethod(true);

            bool success = false;
            errorMessage = string.Empty;

            if (WorkingSession != null)
            {
                try
                {
                    // The CounterChange constructor takes both dates before both values, and the
                    // removal counter ID after them, so the arguments are reordered from this
                    // method's signature. The session's user ID and name are inserted, and
                    // canceled goes last.
                    CounterChange cc = new CounterChange(entityID, installCounterID, installDate, removeDate, installValue, removeValue, removeCounterID, session.LoggedInUserID, session.Username, comment, canceled);
                    session.RuntimeData.InsertCounterChange(cc);
                    success = true;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("InsertCounterChange for ID " + entityID.ToString() + ": " + cc.ToString());
                    }
                }
                catch (ArgumentException argEx)
                {
                    // Argument and security rejections return their message to the caller; any
                    // other failure is only logged and leaves errorMessage empty.
                    errorMessage = argEx.Message;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("InsertCounterChange for ID " + entityID.ToString() + " failed: ArgumentException - " + argEx.Message);
                    }
                }
                catch (SecurityException secEx)
                {
                    errorMessage = secEx.Message;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("InsertCounterChange for ID " + entityID.ToString() + " failed: SecurityException - " + secEx.Message);
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("InsertCounterChange for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Gets the current messages for the specified entity (only current - switched off messages could be received when switching on the subscription)
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <returns>The current messages</returns>
        public MessageRuntime[] GetCurrentMessages(int entityID)
        {
            LogMethod(true);

            MessageRuntime[] currentMessages = null;

            if (WorkingSession != null)
            {
                try
                {
                    // Null on no session or failure. The UTC check looks only at the first
                    // message, and only when that entry is not null.
                    currentMessages = session.RuntimeData.GetCurrentMessages(entityID);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetCurrentMessages for ID " + entityID.ToString() + " done (" + ((currentMessages != null) ? currentMessages.Length.ToString() : "0") + " elements)");
                    }
                    if (logger.IsErrorEnabled)
                    {
                        if ((currentMessages != null) && (currentMessages.Length > 0) && (currentMessages[0] != null))
                        {
                            if (currentMessages[0].Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetCurrentMessages for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetCurrentMessages for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return currentMessages;
        }

        /// <summary>
        /// Gets the most significant message for the specified entity
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <returns>The most significant message (could be null)</returns>
        public MessageRuntime GetMostSignificantMessageForEntity(int entityID)
        {
            LogMethod(true);

            MessageRuntime mostSignificantMessage = null;

            if (WorkingSession != null)
            {
                try
                {
                    mostSignificantMessage = session.RuntimeData.GetMostSignificantMessage(entityID);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetMostSignificantMessageForEntity for ID " + entityID.ToString() + ": '" + ((mostSignificantMessage != null) ? mostSignificantMessage.ToString() : "<none>") + "'");
                    }
                    if (logger.IsErrorEnabled)
                    {
                        if (mostSignificantMessage != null)
                        {
                            if (mostSignificantMessage.Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetMostSignificantMessageForEntity for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMostSignificantMessageForEntity for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return mostSignificantMessage;
        }

        public int GetNumberMessages(int entityID, DateTime startOfInterval, DateTime endOfInterval)
        {
            LogMethod(true);

            // -1 marks a count that could not be obtained, from no session or a failure, so
            // callers can tell it apart from a real count of zero.
            int numberMessages = -1;

            if (WorkingSession != null)
            {
                try
                {
                    if (logger.IsErrorEnabled)
                    {
                        if (startOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetNumberMessages for ID " + entityID.ToString() + ": StartInterval timestamp is not in UTC");
                        }
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (endOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetNumberMessages for ID " + entityID.ToString() + ": EndInterval timestamp is not in UTC");
                        }
                    }

                    // Counts the messages in the interval, with the end time included.
                    numberMessages = session.HistoricalData.GetMessagesCount(entityID, new TimeRange(startOfInterval, endOfInterval,
                                                                                         TimeRangeKind.EndInclusive));

                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetNumberMessages for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() +
                                        " to " + endOfInterval.ToString() + " done (" + numberMessages.ToString() + " elements)");
                    }
                }
                catch (SocketException sEx)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetNumberMessages for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() + " to " + endOfInterval.ToString() +
                                     " - SocketException: ", sEx);
                    }
                    // Only a socket timeout is rethrown to the caller after logging. Any other
                    // socket error, like every other exception, is logged and leaves the result at
                    // -1.
                    if (sEx.SocketErrorCode == SocketError.TimedOut)
                    {
                        throw sEx;
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetNumberMessages for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() + " to " + endOfInterval.ToString() +
                                     " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return numberMessages;
        }

        /// <summary>
        /// Gets the messages in the specified time interval for the specified entities. The messages are sorted according to message id and the time of occurance (latest first).
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <param name="startOfInterval">The start of the time interval</param>
        /// <param name="endOfInterval">The end of the time interval</param>
        /// <param name="maxRows">Maximum number of returned rows (max 10000). Ensure to set the fetch size correctly (only for Oracle, it has an impact when objects with the same values are compared!). This limits the number of retrieved results.</param>
        /// <returns>The messages (could be null or empty array)</returns>
        public MessageRuntime[] GetMessages(int entityID, DateTime startOfInterval, DateTime endOfInterval, uint maxRows)
        {
            LogMethod(true);

            // Null is returned when there is no session or the request fails in a way other than a
            // socket timeout.
            MessageRuntime[] messages = null;

            if (WorkingSession != null)
            {
                try
                {
                    if (logger.IsErrorEnabled)
                    {
                        if (startOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetMessages for ID " + entityID.ToString() + ": StartInterval timestamp is not in UTC");
                        }
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (endOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetMessages for ID " + entityID.ToString() + ": EndInterval timestamp is not in UTC");
                        }
                    }

                    // maxRows goes to the history query unchanged; no limit or sorting is applied
                    // on this side.
                    messages = session.HistoricalData.GetMessages(entityID, new TimeRange(startOfInterval, endOfInterval,
                                                                  TimeRangeKind.EndInclusive), maxRows);

                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetMessages for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() +
                                        " to " + endOfInterval.ToString() + " with maximum of " + maxRows.ToString() + " rows done (" + ((messages != null) ? messages.Length.ToString() : "0") + " elements)");
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if ((messages != null) && (messages.Length > 0))
                        {
                            if (messages[0].Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetMessages for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (SocketException sEx)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMessages for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() + " to " + endOfInterval.ToString() + " with maximum of " + maxRows.ToString() +
                                     " rows - SocketException: ", sEx);
                    }
                    // Same rule as GetNumberMessages: only a timed-out socket error reaches the
                    // caller, and any other failure yields null.
                    if (sEx.SocketErrorCode == SocketError.TimedOut)
                    {
                        throw sEx;
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMessages for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() + " to " + endOfInterval.ToString() + " with maximum of " + maxRows.ToString() +
                                     " rows - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return messages;
        }

        public bool AcknowledgeMessage(MessageRuntime message)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // The UTC check on the message runs only after the acknowledgement has been
                    // sent, so it cannot prevent it.
                    session.RuntimeData.AcknowledgeMessage(message);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("AcknowledgeMessage with ID " + message.MessageID);
                    }
                    if (logger.IsErrorEnabled)
                    {
                        if (message.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("AcknowledgeMessage: Timestamp is not in UTC");
                        }
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("AcknowledgeMessage with ID " + message.MessageID + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Overload for callers that hold only the message and source IDs. success means the server
        /// call returned without throwing.
        /// </summary>
        public bool AcknowledgeMessage(int messageId, int sourceId)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    session.RuntimeData.AcknowledgeMessage(messageId, sourceId);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("AcknowledgeMessage with ID " + messageId);
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("AcknowledgeMessage with ID " + messageId + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public bool ForceRemoveMessage(int messageId, int sourceId, string user, string password)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // user and password are forwarded to the server; only the message ID appears
                    // in the log lines.
                    session.RuntimeData.ForceRemoveMessage(messageId, sourceId, user, password);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("ForceRemoveMessage with ID " + messageId);
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ForceRemoveMessage with ID " + messageId + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public bool ActivateMessageNotification(int entityID, bool activate)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // Switches message callbacks for one entity on or off; the messages themselves
                    // arrive later through OnNewMessages.
                    session.RuntimeData.ActivateMessageNotifications(entityID, activate);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("MessageNotification for ID " + entityID.ToString() + (activate ? " activated" : " disabled"));
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ActivateMessageNotification for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public bool ActivateMostSignificantMessageNotifications(int entityID, bool activate)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // Controls the separate stream of callbacks handled by
                    // OnNewMostSignificantMessages.
                    session.RuntimeData.ActivateMostSignificantMessageNotifications(entityID, activate);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("MostSignificantMessageNotifications for ID " + entityID.ToString() + (activate ? " activated" : " disabled"));
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ActivateMostSignificantMessageNotifications for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Called by server when new messages arrived or the message changed (moved to different status).
        /// </summary>
        /// <param name="messages">The new messages. Since a list is retrieved for performance, the messages can also exist more than once in the list. The last message in the list has the latest value for the specific message (in case of doubts the user should compare the LastModified).</param>
        public void OnNewMessages(MessageRuntime[] messages)
        {
            List<MessageProxy> mpList;

            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsDebugEnabled)
                {
                    if (messages.Length != 1)
                    {
                        logger.Debug("OnNewMessages: Got " + messages.Length.ToString() + " elements");
                    }
                }

                foreach (MessageRuntime message in messages)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("OnNewMessages: '" + message.ToString() + "'");
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (message.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("OnNewMessages: Timestamp is not in UTC");
                        }
                    }

                    try
                    {
                        mpList = null;
                        // The proxies registered for the message's own source get it first.
                        // Example: a message from source 42 goes to the list under 42 and then to
                        // the list under IDGenerator.Empty. A message whose SourceID already
                        // equals IDGenerator.Empty skips the second block, so the default list
                        // receives it once, not twice.
                        if (messageProxyCollectorDictionary.TryGetValue(message.SourceID, out mpList))
                        {
                            if (mpList != null)
                            {
                                foreach (MessageProxy mp in mpList)
                                {
                                    mp.OnNewMessage(message);
                                }
                            }
                        }
                        if (message.SourceID != IDGenerator.Empty)
                        {
                            if (messageProxyCollectorDictionary.TryGetValue(IDGenerator.Empty, out mpList))
                            {
                                if (mpList != null)
                                {
                                    foreach (MessageProxy mp in mpList)
                                    {
                                        mp.OnNewMessage(message);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            // A proxy that throws ends delivery of this message to the remaining
                            // proxies in both lists, but later messages in the batch are still
                            // processed.
                            logger.Error("OnNewMessages: An error occured during work on ID " + message.MessageID.ToString() + " for ID " + message.SourceID.ToString() + " - Exception: ", e);
                        }
                    }
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Called by server when new most significant messages arrived.
        /// </summary>
        /// <param name="messages">The new most significant messages. Since a list is retrieved for performance, the messages can also exist more than once in the list. The last message in the list has the latest value for the specific entity.</param>
        public void OnNewMostSignificantMessages(MessageRuntime[] messages)
        {
            List<MessageProxy> mpList;

            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsDebugEnabled)
                {
                    if (messages.Length != 1)
                    {
                        logger.Debug("OnNewMostSignificantMessages: Got " + messages.Length.ToString() + " elements");
                    }
                }

                foreach (MessageRuntime message in messages)
                {
                    // Null entries in the array are skipped without any log line.
                    if (message != null)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("OnNewMostSignificantMessages: '" + message.ToString() + "'");
                        }

                        if (logger.IsErrorEnabled)
                        {
                            if (message.Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("OnNewMostSignificantMessages: Timestamp is not in UTC");
                            }
                        }

                        try
                        {
                            mpList = null;
                            if (messageProxyCollectorDictionary.TryGetValue(message.SourceID, out mpList))
                            {
                                if (mpList != null)
                                {
                                    foreach (MessageProxy mp in mpList)
                                    {
                                        // Routing is the same as in OnNewMessages, but the proxies
                                        // receive OnNewMostSignificantMessage.
                                        mp.OnNewMostSignificantMessage(message);
                                    }
                                }
                            }
                            if (message.SourceID != IDGenerator.Empty)
                            {
                                if (messageProxyCollectorDictionary.TryGetValue(IDGenerator.Empty, out mpList))
                                {
                                    if (mpList != null)
                                    {
                                        foreach (MessageProxy mp in mpList)
                                        {
                                            mp.OnNewMostSignificantMessage(message);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            if (logger.IsErrorEnabled)
                            {
                                logger.Error("OnNewMostSignificantMessages: An error occured during work on ID " + message.MessageID.ToString() + " for ID " + message.SourceID.ToString() + " - Exception: ", e);
                            }
                        }
                    }
                }
            }

            LogMethod(false);
        }

        public MessageCategory GetMessageCategory(int categoryID)
        {
            LogMethod(true);

            MessageCategory mc = null;

            if (WorkingSession != null)
            {
                try
                {
                    // Each call asks the server. The dictionary below is written to but never read
                    // in this class; it serves as a record of fetched categories for users of
                    // MessageCategoryDictionary.
                    mc = session.ObjectAccess.GetMessageCategory(categoryID);
                    if (logger.IsDebugEnabled)
                    {
                        if (mc != null)
                        {
                            logger.Debug("GetMessageCategory for ID " + categoryID.ToString() + ": '" + mc.ToString() + "'");
                        }
                        else
                        {
                            logger.Debug("GetMessageCategory for ID " + categoryID.ToString() + ": <none>");
                        }
                    }
                    if (mc != null)
                    {
                        // Keyed by the category's own ID, overwriting any earlier copy, so
                        // repeated fetches keep one entry per category.
                        messageCategoryDictionary[mc.ID] = mc;
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMessageCategory for ID " + categoryID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return mc;
        }

        /// <summary>
        /// Gets the current switch state
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <returns>The current switch state (<b>never</b> null - in case of error SwitchStateEnum.INTERMEDIATE is used as value (with Bad quality))</returns>
        public SwitchState GetCurrentSwitchState(int entityID)
        {
            LogMethod(true);

            SwitchState currentSwitchState = null;

            if (WorkingSession != null)
            {
                try
                {
                    // A null reply is logged as an error and then replaced by the fallback below.
                    currentSwitchState = session.RuntimeData.GetCurrentSwitchState(entityID);
                    if (currentSwitchState != null)
                    {
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("GetCurrentSwitchState for ID " + entityID.ToString() + ": '" + currentSwitchState.ToString());
                        }
                        if (logger.IsErrorEnabled)
                        {
                            if (currentSwitchState.Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Error("GetCurrentSwitchState for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                    else
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("GetCurrentSwitchState for ID " + entityID.ToString() + " delivered no value");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetCurrentSwitchState for ID " + entityID.ToString() + " exception: ", e);
                    }
                }
            }

            if (currentSwitchState == null)
            {
                // The fallback is the INTERMEDIATE state with BAD quality at the current UTC time.
                // It is returned for no session, an exception or a null reply.
                currentSwitchState = new SwitchState(entityID, DateTime.UtcNow, QualityEnum.BAD, SwitchStateEnum.INTERMEDIATE);
            }

            LogMethod(false);

            return currentSwitchState;
        }

        /// <summary>
        /// Gets the switch states in the specified time interval for the specified entity.
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <param name="startOfInterval">The start of the time interval</param>
        /// <param name="endOfInterval">The end of the time interval</param>
        /// <param name="includeBorderValues">Also return one value before and at least one value after the time range</param>
        /// <returns>An array of switch states (could be null)</returns>
        public SwitchState[] GetSwitchStates(int entityID, DateTime startOfInterval, DateTime endOfInterval, bool includeBorderValues)
        {
            LogMethod(true);

            SwitchState[] switchStates = null;

            if (WorkingSession != null)
            {
                try
                {
                    if (logger.IsErrorEnabled)
                    {
                        if (startOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetSwitchStates for ID " + entityID.ToString() + ": StartInterval timestamp is not in UTC");
                        }
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (endOfInterval.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetSwitchStates for ID " + entityID.ToString() + ": EndInterval timestamp is not in UTC");
                        }
                    }

                    // The range includes its end point; includeBorderValues is passed through, and
                    // null is returned on no session or failure.
                    switchStates = session.HistoricalData.GetSwitchStates(entityID, new TimeRange(startOfInterval, endOfInterval,
                                                                            TimeRangeKind.EndInclusive), includeBorderValues);

                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetSwitchStates for ID " + entityID.ToString() + ": from " + startOfInterval.ToString() +
                                    " to " + endOfInterval.ToString() + " done (" + ((switchStates != null) ? switchStates.Length.ToString() : "0") + " elements)");
                    }
                    if (logger.IsErrorEnabled)
                    {
                        if ((switchStates != null) && (switchStates.Length > 0))
                        {
                            if (switchStates[0].Timestamp.Kind != DateTimeKind.Utc)
                            {
                                logger.Warn("GetSwitchStates for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetSwitchStates for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return switchStates;
        }

        public bool ActivateSwitchStateNotification(int entityID, bool activate)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // Switches switch-state callbacks for one entity on or off; the states arrive
                    // through OnNewSwitchStates.
                    session.RuntimeData.ActivateSwitchStateNotifications(entityID, activate);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("SwitchStateNotification for ID " + entityID.ToString() + (activate ? " activated" : " disabled"));
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ActivateSwitchStateNotifications for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Called by server when the switch state changed for entities.
        /// </summary>
        /// <param name="switchStates">The new switch states. Since a list is retrieved for performance, the switch states can also exist more than once in the list. The last element in the list is the latest value.</param>
        public void OnNewSwitchStates(SwitchStateChangedEventArgs[] switchStates)
        {
            SwitchProxy sp;

            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsDebugEnabled)
                {
                    if (switchStates.Length != 1)
                    {
                        logger.Debug("OnNewSwitchStates: Got " + switchStates.Length.ToString() + " elements");
                    }
                }

                foreach (SwitchStateChangedEventArgs switchState in switchStates)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("OnNewSwitchStates: new state:" + switchState.NewSwitchState.ToString() + ", old state:" + switchState.OldSwitchState.ToString());
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (switchState.NewSwitchState.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("OnNewSwitchStates: Timestamp of the new state is not in UTC");
                        }
                    }

                    try
                    {
                        sp = null;
                        // The switch is found by the new state's SourceID, and the event args,
                        // holding both the old and the new state, are passed to the proxy as a
                        // whole.
                        if (switchProxyDictionary.TryGetValue(switchState.NewSwitchState.SourceID, out sp))
                        {
                            sp.OnNewSwitchState(switchState);
                        }
                    }
                    catch (Exception e)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("OnNewSwitchStates: An error occured during work on ID " + switchState.NewSwitchState.SourceID.ToString() + " - Exception: ", e);
                        }
                    }
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Gets the current runtime state
        /// </summary>
        /// <param name="entityID">The entity ID</param>
        /// <returns>The current runtime state (<b>never</b> null - in case of an error RuntimeStateEnum.INITIALIZING is used as value (with Bad quality))</returns>
        public RuntimeState GetCurrentRuntimeState(int entityID)
        {
            LogMethod(true);

            RuntimeState currentRuntimeState = null;

            if (WorkingSession != null)
            {
                try
                {
                    currentRuntimeState = session.RuntimeData.GetCurrentRuntimeState(entityID);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetCurrentRuntimeState for ID " + entityID.ToString() + ": '" + currentRuntimeState.ToString());
                    }
                    if (logger.IsErrorEnabled)
                    {
                        if (currentRuntimeState.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("GetCurrentRuntimeState for ID " + entityID.ToString() + ": Timestamp is not in UTC");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetCurrentRuntimeState for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            if (currentRuntimeState == null)
            {
                // The fallback is INITIALIZING with BAD_OUTOFSERVICE quality, a different quality
                // from the BAD used by the other fallbacks.
                currentRuntimeState = new RuntimeState(entityID, DateTime.UtcNow, QualityEnum.BAD_OUTOFSERVICE, RuntimeStateEnum.INITIALIZING);
            }

            LogMethod(false);

            return currentRuntimeState;
        }

        public bool ActivateRuntimeStateNotification(int entityID, bool activate)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // Switches runtime-state callbacks for one entity on or off; they arrive
                    // through OnNewRuntimeState.
                    session.RuntimeData.ActivateRuntimeStateNotifications(entityID, activate);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("RuntimeStateNotification for ID " + entityID.ToString() + (activate ? " activated" : " disabled"));
                    }
                    success = true;
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ActivateRuntimeStateNotification for ID " + entityID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        /// <summary>
        /// Called by server when a new runtime state is available for entities.
        /// </summary>
        /// <param name="runtimeStates">The new runtime states. Since a list is retrieved for performance, the runtime states can also exist more than once in the list. The last element in the list is the latest value.</param>
        public void OnNewRuntimeState(RuntimeState[] runtimeStates)
        {
            DeviceProxy dp;

            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsDebugEnabled)
                {
                    if (runtimeStates.Length != 1)
                    {
                        logger.Debug("OnNewRuntimeState: Got " + runtimeStates.Length.ToString() + " elements");
                    }
                }

                foreach (RuntimeState runtimeState in runtimeStates)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("OnNewRuntimeState: " + runtimeState.ToString());
                    }

                    if (logger.IsErrorEnabled)
                    {
                        if (runtimeState.Timestamp.Kind != DateTimeKind.Utc)
                        {
                            logger.Error("OnNewRuntimeState: Timestamp is not in UTC");
                        }
                    }

                    try
                    {
                        dp = null;
                        // Runtime states are routed to device proxies, not to measuring point
                        // proxies.
                        if (deviceProxyDictionary.TryGetValue(runtimeState.SourceID, out dp))
                        {
                            dp.OnNewRuntimeState(runtimeState);
                        }
                    }
                    catch (Exception e)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("OnNewRuntimeState: An error occured during work on ID " + runtimeState.SourceID.ToString() + " - Exception: ", e);
                        }
                    }
                }
            }

            LogMethod(false);
        }

        public bool Login(string userName, string password)
        {
            LogMethod(true);

            bool success = false;

            // Checks the session field directly, because going through WorkingSession would
            // trigger server.Login before this explicit login. Returns the session's answer, or
            // false on no session or an exception; only the user name is logged.
            if (session != null)
            {
                try
                {
                    success = session.Login(userName, password);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("Login for user '" + userName.ToString() + "' " + (success ? "succeeded" : "failed"));
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("Login for user '" + userName.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword)
        {
            LogMethod(true);

            bool success = false;

            if (session != null)
            {
                try
                {
                    // Also bypasses WorkingSession. Only the user name appears in the log, never
                    // the passwords.
                    success = session.ChangePassword(userName, oldPassword, newPassword);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("ChangePassword for user '" + userName.ToString() + "' " + (success ? "succeeded" : "failed"));
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ChangePassword for user '" + userName.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public ProjectionTree GetTreeModel(TreeTypeEnum treeType, ObjectTreeTypeEnum projectTreeType)
        {
            LogMethod(true);

            ProjectionTree tree = null;

            if (WorkingSession != null)
            {
                try
                {
                    // Loads the raw tree for this type once and caches it. A null reply is not
                    // cached, so the next call asks the server again.
                    if (!treeModelDictionary.ContainsKey(treeType))
                    {
                        TreeModel treeModel = session.ObjectAccess.GetProjectionTreeModel(treeType);
                        if (treeModel == null)
                        {
                            if (logger.IsErrorEnabled)
                            {
                                logger.Error("TreeModel from server is null");
                            }
                        }
                        else
                        {
                            treeModelDictionary.Add(treeType, treeModel);
                            if (logger.IsInfoEnabled)
                            {
                                logger.Info("Read TreeModel from server - Type " + treeModel.Type.ToString());
                            }
                        }
                    }

                    // Checked again because the load above may have failed; in that case tree
                    // stays null.
                    if (treeModelDictionary.ContainsKey(treeType))
                    {
                        List<IConfigurableElementFilter> elementFilters = new List<IConfigurableElementFilter>();

                        // Counter trees use a dedicated counter filter; every other kind gets a
                        // type filter listing the entity classes to keep.
                        if (projectTreeType == ObjectTreeTypeEnum.Counter)
                        {
                            FilterForCounter counterFilter = new FilterForCounter();
                            elementFilters.Add(counterFilter);
                        }
                        else
                        {
                            List<Type> types = new List<Type>();

                            switch (projectTreeType)
                            {
                                case ObjectTreeTypeEnum.MeasuringPoints:
                                    types.Add(typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase));
                                    break;
                                case ObjectTreeTypeEnum.Switches:
                                    types.Add(typeof(Siemens.Automation.PMC.Base.DOM.Common.Entities.SwitchingDevice));
                                    break;
                                // Both classes are listed, so the filtered tree holds measuring
                                // points and switching devices together.
                                case ObjectTreeTypeEnum.MeasuringAndSwitches:
                                    types.Add(typeof(Siemens.Automation.PMC.Base.DOM.MeasuringPoints.MeasuringPointBase));
                                    types.Add(typeof(Siemens.Automation.PMC.Base.DOM.Common.Entities.SwitchingDevice));
                                    break;
                                case ObjectTreeTypeEnum.MeasuringDevices:
                                    types.Add(typeof(Siemens.Automation.PMC.Base.DOM.Common.Entities.MeasuringDevice));
                                    break;
                                // An unhandled tree kind is logged and leaves the type list empty;
                                // the type filter below is still built from that empty list.
                                default:
                                    if (logger.IsErrorEnabled)
                                    {
                                        logger.Error("Filter for " + projectTreeType.ToString() + "not implemented");
                                    }
                                    break;
                            }

                            FilterForType typeFilter = new FilterForType(types);
                            elementFilters.Add(typeFilter);
                        }

                        TreeNodeFilter treeNodeFilter = new TreeNodeFilter(elementFilters);

                        // The cached model is filtered and the result cast to ProjectionTree. A
                        // failed cast lands in the catch below and leaves the result null.
                        tree = (ProjectionTree)treeNodeFilter.Filter(treeModelDictionary[treeType]);
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("Filtered project tree for " + projectTreeType.ToString());
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("TreeModel could not be read - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return tree;
        }

        /// <summary>
        /// Return List of IDs for all MeasuringPoints that are manual
        /// </summary>
        /// <returns></returns>
        public IList<int> GetManualMeasuringPointIDs()
        {
            LogMethod(true);

            // Starts as an empty list, so with no session the caller gets an empty list instead of
            // null.
            IList<int> result = new List<int>();

            if (WorkingSession != null)
            {
                try
                {
                    result = session.ObjectAccess.GetManualMeasuringPointIDs();
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetManualMeasuringPointIDs - Retrieved " + result.Count.ToString() + " elements");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetManualMeasuringPointIDs - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return result;
        }

        public List<int> GetAssociatedMeasuringPointIDsForDevice(int deviceID)
        {
            LogMethod(true);

            // Same rule as GetManualMeasuringPointIDs: an empty list unless the server supplies
            // one.
            List<int> result = new List<int>();

            if (WorkingSession != null)
            {
                try
                {
                    result = session.ObjectAccess.GetAssociatedMeasuringPointIDsForDevice(deviceID);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetAssociatedMeasuringPointIDsForDevice - Retrieved " + result.Count.ToString() + " elements");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetAssociatedMeasuringPointIDsForDevice - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return result;
        }

        /// <summary>
        /// Return HMI configuration
        /// </summary>
        /// <param name="measuringPointID"></param>
        /// <param name="allFields">if all fields or only common fields (e.g. no extension fields)</param>
        /// <returns></returns>
        public IMPHmi GetMeasuringPointConfig(int measuringPointID, bool allFields)
        {
            LogMethod(true);

            IMPHmi mpHmi = null;

            if (WorkingSession != null)
            {
                try
                {
                    // allFields is forwarded to choose between common and all fields. Null is
                    // returned on no session, on failure, or when the server has no configuration.
                    mpHmi = session.ObjectAccess.GetMeasuringPointHMIConfig(measuringPointID, allFields);
                    if (mpHmi == null)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("GetMeasuringPointConfig - Could not retrieve configuration for MP " + measuringPointID.ToString());
                        }
                    }
                    else
                    {
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("GetMeasuringPointConfig - Configuration for MP " + measuringPointID.ToString() + " received");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMeasuringPointConfig for ID " + measuringPointID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return mpHmi;
        }
        /// <summary>
        /// Return HMI configuration
        /// </summary>
        /// <param name="measuringDeviceID"></param>
        /// <param name="allFields">if all fields or only common fields (e.g. no extension fields)</param>
        /// <returns></returns>
        public IHmiDevice GetMeasuringDeviceConfig(int measuringDeviceID, bool allFields)
        {
            LogMethod(true);

            IHmiDevice mpHmi = null;

            if (WorkingSession != null)
            {
                try
                {
                    // Same pattern for measuring devices; a null reply is logged as an error and
                    // returned as null.
                    mpHmi = session.ObjectAccess.GetMeasuringDeviceHMIConfig(measuringDeviceID, allFields);
                    if (mpHmi == null)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("GetMeasuringDeviceConfig - Could not retrieve configuration for MD " + measuringDeviceID.ToString());
                        }
                    }
                    else
                    {
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("GetMeasuringDeviceConfig - Configuration for MD " + measuringDeviceID.ToString() + " received");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetMeasuringDeviceConfig for ID " + measuringDeviceID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return mpHmi;
        }


        public IHmiSwitchingDevice GetSwitchDeviceConfig(int switchID, bool allFields)
        {
            LogMethod(true);

            IHmiSwitchingDevice switchHmi = null;

            if (WorkingSession != null)
            {
                try
                {
                    // Same pattern for switching devices, with allFields passed through unchanged.
                    switchHmi = session.ObjectAccess.GetSwitchingDeviceHMIConfig(switchID, allFields);
                    if (switchHmi == null)
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("GetSwitchDeviceConfig - Could not retrieve configuration for switch " + switchID.ToString());
                        }
                    }
                    else
                    {
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("GetSwitchDeviceConfig - Configuration for switch " + switchID.ToString() + " received");
                        }
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetSwitchDeviceConfig for ID " + switchID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return switchHmi;
        }

        public List<DeviceCommand> GetDeviceCommands(int deviceID)
        {
            LogMethod(true);

            List<DeviceCommand> commandArray = null;

            if (WorkingSession != null)
            {
                try
                {
                    // The culture sent is the CultureInfo property, which is EDIProxy's culture,
                    // not a value read from the session.
                    commandArray = session.ObjectAccess.GetDeviceCommands(deviceID, CultureInfo);
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("GetDeviceCommands for ID " + deviceID.ToString() + " done (" + ((commandArray != null) ? commandArray.Count.ToString() : "0") + " elements)");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("GetDeviceCommands for ID " + deviceID.ToString() + " - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return commandArray;
        }

        public bool ExecuteDeviceCommand(int deviceID, int commandID, string commandText, string user, string password)
        {
            LogMethod(true);

            bool success = false;

            if (WorkingSession != null)
            {
                try
                {
                    // commandText is not sent to the server; it only labels the log lines. user
                    // and password are forwarded and never logged.
                    session.ObjectAccess.ExecuteDeviceCommand(deviceID, commandID, user, password);
                    success = true;
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("ExecuteDeviceCommand for ID " + deviceID.ToString() + ": Command " + commandID.ToString() + "(" + commandText + ") executed.");
                    }
                }
                catch (Exception e)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.Error("ExecuteDeviceCommand for ID " + deviceID.ToString() + ": Command " + commandID.ToString() + "(" + commandText + ") - Exception: ", e);
                    }
                }
            }

            LogMethod(false);

            return success;
        }

        public Guid ProjectGuid
        {
            get
            {
                // Guid.Empty also means not loaded. A read after a reset or after a failed fetch
                // goes to the server again, and a failed fetch returns Guid.Empty.
                if (projectGuid != Guid.Empty)
                {
                    return projectGuid;
                }
                else
                {
                    if (WorkingSession != null)
                    {
                        try
                        {
                            projectGuid = session.ProjectAccess.ProjectGuid;
                        }
                        catch (Exception e)
                        {
                            if (logger.IsErrorEnabled)
                            {
                                logger.Error("ProjectGuid - Exception: ", e);
                            }
                        }
                    }

                    return projectGuid;
                }
            }
        }
        #endregion

        #region private method
        // lifetime never expires
        public override object InitializeLifetimeService()
        {
            // Returning null gives this MarshalByRefObject no remoting lease, so the reference the
            // session holds to it as listener is not disconnected by a lease timeout.
            return null;
        }

        /// <summary>
        /// Invoked by server before downloading the project.
        /// </summary>
        public void OnBeforeDownload()
        {
            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnBeforeDownload: New Project will be downloaded to server - Start");
                }

                // Set before the event is raised, so IsDownloading already reads true inside
                // ProjectStatusChanged handlers.
                isDownloading = true;

                // Cached trees are dropped at the start of a download. Proxies are not told here;
                // only the event is raised.
                treeModelDictionary.Clear();

                if (this.ProjectStatusChanged != null)
                {
                    this.ProjectStatusChanged(this, new ProjectStatusChangedEvent(ProjectStatus.DownloadStart));
                }

                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnBeforeDownload: New Project will be downloaded to server - End");
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Invoked by server after downloading the project.
        /// </summary>
        public void OnAfterDownload()
        {
            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnAfterDownload: New Project was downloaded to server - Start");
                }

                // The reset sequence matches the Session setter: flag, project GUID, tree cache,
                // DownloadEnd to proxies, category cache, notification reactivation, and finally
                // the event, all under the lock.
                isDownloading = false;

                projectGuid = Guid.Empty;

                treeModelDictionary.Clear();

                // Proxies hear DownloadEnd before their notifications are reactivated and before
                // outside handlers receive the event.
                SendProjectStatusToProxies(ProjectStatus.DownloadEnd);

                messageCategoryDictionary.Clear();

                ReactivateAllNotifications();

                if (this.ProjectStatusChanged != null)
                {
                    this.ProjectStatusChanged(this, new ProjectStatusChangedEvent(ProjectStatus.DownloadEnd));
                }

                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnAfterDownload: New Project was downloaded to server - End");
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Invoked by server before shutdown.
        /// </summary>
        public void OnServerShutdown()
        {
            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnServerShutdown: Server is shutting down - Start");
                }

                if (server != null)
                {
                    // Shutdown is handled by asking the server object to reconnect with fixed
                    // arguments. The call runs under lockObject, so other callbacks wait until it
                    // returns; after Dispose nothing happens.
                    server.Reconnect(true, false, 10);
                }

                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnServerShutdown: Server is shutting down - End");
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Invoked by server when the user was logged off (e.g. externally by KIOSKManager)
        /// </summary>
        public void OnUserLoggedOff()
        {
            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnUserLoggedOff: User Logged off - Start");
                }

                // Cached trees are dropped so the next GetTreeModel reloads them under the current
                // login. Proxies get the status before outside event handlers do.
                treeModelDictionary.Clear();

                SendProjectStatusToProxies(ProjectStatus.UserLoggedOff);

                if (this.ProjectStatusChanged != null)
                {
                    this.ProjectStatusChanged(this, new ProjectStatusChangedEvent(ProjectStatus.UserLoggedOff));
                }

                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnUserLoggedOff: User Logged off - End");
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Invoked by server when the user was logged in (e.g. externally by KIOSKManager)
        /// </summary>
        public void OnUserLoggedIn()
        {
            LogMethod(true);

            lock (lockObject)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnUserLoggedIn: User Logged in - Start");
                }

                // Same sequence as OnUserLoggedOff, with UserLoggedIn sent to the proxies and then
                // to the event handlers.
                treeModelDictionary.Clear();

                SendProjectStatusToProxies(ProjectStatus.UserLoggedIn);

                if (this.ProjectStatusChanged != null)
                {
                    this.ProjectStatusChanged(this, new ProjectStatusChangedEvent(ProjectStatus.UserLoggedIn));
                }

                if (logger.IsInfoEnabled)
                {
                    logger.Info("OnUserLoggedIn: User Logged in - End");
                }
            }

            LogMethod(false);
        }

        /// <summary>
        /// Invoked by server when license info has changed
        /// </summary>
        /// <param name="newLicenseInfo"></param>
        public void OnNewLicenseInfo(LicenseInfo newLicenseInfo)
        {
            LogMethod(true);

            lock (lockObject)
            {
                // The new info is stored even when no limit is exceeded, so ShowLicenceNagForm
                // always works from the latest values.
                licenseInfo = newLicenseInfo;
                // A limit is exceeded when fewer points or fewer clients are granted than are in
                // use. Example: 100 granted and 120 consumed points qualifies, 100 and 100 does
                // not. In that case only a debug line is written; showing the form is left to
                // ShowLicenceNagForm.
                if ((licenseInfo.GrantedLicensePoints < licenseInfo.ConsumedLicensePoints) || (licenseInfo.GrantedClients < licenseInfo.ConnectedClients))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("LicenseNagEvent occured - Points (Granted/Consumed): (" + licenseInfo.GrantedLicensePoints.ToString() + "/" +
                                     licenseInfo.ConsumedLicensePoints.ToString() + ") - Clients (Granted/Connected): (" +
                                     licenseInfo.GrantedClients.ToString() + "/" + licenseInfo.ConnectedClients.ToString() + ")");
                    }

                }
            }

            LogMethod(false);
        }

        public void SetLastSelectedObject(ObjectTreeTypeEnum objectType, int id)
        {
            // The indexer adds or overwrites, so only the most recent ID per type is kept.
            lastSelectedObject[objectType] = id;
        }

        public int GetLastSelectedObject(ObjectTreeTypeEnum objectType)
        {
            int result = IDGenerator.Empty;

            // Unknown types yield IDGenerator.Empty. The else branch returns it explicitly because
            // TryGetValue overwrites result with default(int) on a miss.
            if (lastSelectedObject.TryGetValue(objectType, out result))
            {
                return result;
            }
            else
            {
                return IDGenerator.Empty;
            }
        }
        public void ShowLicenceNagForm()
        {
            // Does nothing until OnNewLicenseInfo has stored license data; otherwise EDIProxy
            // decides whether to show or hide the form.
            if (licenseInfo != null)
            {
                EDIProxy.Instance.ShowOrHideLicenseNagForm(this, licenseInfo);
            }
        }

        /// <summary>
        /// Visits the five proxy dictionaries in a fixed order: measuring points, devices,
        /// messages, switches, measuring devices. The collector lists are not visited, so a message
        /// proxy registered only there receives no status.
        /// </summary>
        private void SendProjectStatusToProxies(ProjectStatus newProjectStatus)
        {
            foreach (MeasuringPointProxy mpp in MeasuringPointProxyDictionary.Values)
            {
                mpp.OnProjectStatusChanged(newProjectStatus);
            }

            foreach (DeviceProxy dp in deviceProxyDictionary.Values)
            {
                dp.OnProjectStatusChanged(newProjectStatus);
            }

            foreach (MessageProxy mp in messageProxyDictionary.Values)
            {
                mp.OnProjectStatusChanged(newProjectStatus);
            }

            foreach (SwitchProxy sp in switchProxyDictionary.Values)
            {
                sp.OnProjectStatusChanged(newProjectStatus);
            }

            foreach (MeasuringDeviceProxy mdp in measuringDeviceProxyDictionary.Values)
            {
                mdp.OnProjectStatusChanged(newProjectStatus);
            }
        }

        /// <summary>
        /// Walks the same five dictionaries in the same order. It is called from the Session setter
        /// and from OnAfterDownload, after the proxies have received DownloadEnd.
        /// </summary>
        private void ReactivateAllNotifications()
        {
            foreach (MeasuringPointProxy mpp in MeasuringPointProxyDictionary.Values)
            {
                mpp.ReactivateAllNotifications();
            }

            foreach (DeviceProxy dp in deviceProxyDictionary.Values)
            {
                dp.ReactivateAllNotifications();
            }

            foreach (MessageProxy mp in messageProxyDictionary.Values)
            {
                mp.ReactivateAllNotifications();
            }

            foreach (SwitchProxy sp in switchProxyDictionary.Values)
            {
                sp.ReactivateAllNotifications();
            }

            foreach (MeasuringDeviceProxy mdp in measuringDeviceProxyDictionary.Values)
            {
                mdp.ReactivateAllNotifications();
            }
        }

        /// <summary>
        /// Called from the CultureInfo setter after the session and EDIProxy already hold the new
        /// culture, so proxies reading the current culture see the new one.
        /// </summary>
        private void InformCultureInfoChanged(CultureInfo oldCulturInfo, CultureInfo newCulture)
        {
            foreach (MeasuringPointProxy mpp in MeasuringPointProxyDictionary.Values)
            {
                mpp.OnCultureInfoChanged(oldCulturInfo, newCulture);
            }

            foreach (DeviceProxy dp in deviceProxyDictionary.Values)
            {
                dp.OnCultureInfoChanged(oldCulturInfo, newCulture);
            }

            foreach (MessageProxy mp in messageProxyDictionary.Values)
            {
                mp.OnCultureInfoChanged(oldCulturInfo, newCulture);
            }

            foreach (SwitchProxy sp in switchProxyDictionary.Values)
            {
                sp.OnCultureInfoChanged(oldCulturInfo, newCulture);
            }

            foreach (MeasuringDeviceProxy mdp in measuringDeviceProxyDictionary.Values)
            {
                mdp.OnCultureInfoChanged(oldCulturInfo, newCulture);
            }
        }

        // Entering and leaving a method can be easly logged using the IL attributes, which is obviously a more 
        // efficient way than the old approach of inspecting the stack trace for determining the method name. 
        private void LogMethod(bool isEntry)
        {
            // Nothing is computed unless the Finest level is enabled. StackFrame(1) is the caller,
            // so this must be called directly from the traced method; if it were routed through
            // another helper, that helper's name would be logged.
            if (logger.Logger.IsEnabledFor(log4net.Core.Level.Finest))
            {
                StackFrame frame = new StackFrame(1);
                StackTrace trace = new StackTrace(frame);
                string methodName = frame.GetMethod().Name;

                // Logs through the underlying logger with LogImpl as the boundary type, producing
                // lines such as GetMessages - Enter.
                logger.Logger.Log(typeof(log4net.Core.LogImpl), log4net.Core.Level.Finest, methodName + " - " + (isEntry ? "Enter" : "Leave"), null);
            }
        }
        #endregion
    }
}
