/*
 * Runs one device as a driver runtime. The constructor registers the device with the device
 * manager and builds a message provider from the configured messages. It also builds one
 * measuring-point runtime for each assigned measuring point, keyed by consumer ID. A configuration
 * change takes two calls: PreUpdateConfiguration drops the runtimes of removed points, then
 * UpdateConfiguration refreshes kept points, adds new ones and swaps in the new config. Raster
 * median events from every point drive a three-state flag that turns one device message on or off.
 * OnShutdown and Delete tear down the points and the device handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;

using log4net;

using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Common.Entities.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Runtime.Messages;
using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Comm;

namespace Siemens.Automation.PMC.Driver.SEA.Datatypes
{
    public class SEADeviceRuntime : IDeviceRuntime, IRuntimeBase, IMessageConfigHolder
    {
        #region Constructors

        /// <summary>
        /// Leaves every field unset, so devConfig is null and ID, Delete's logging and the message
        /// lookups cannot be used until a derived class fills them in.
        /// </summary>
        protected SEADeviceRuntime() { }

        public SEADeviceRuntime(IMeasuringDeviceConfig model, DeviceTypes dType, Port p, DevMgr DevMgr, string name, int addr)
        {
            // The fields are assigned before CreateDevice because the call reads P and
            // Configuration.ID. Configuration must be an IMeasuringDeviceConfig or its setter
            // throws.
            this.P = p;
            this.devMgr = DevMgr;
            this.Configuration = model;
            // CreateDevice hands the new device handle back through the out parameter into D. D is
            // later passed to DeleteDevice by both Delete and ShutdownDeviceRuntime.
            devMgr.CreateDevice(dType, P, addr, name, Configuration.ID, out D, false);
            // The state starts as INITIALIZING with Invalid quality. It is replaced directly, so
            // RuntimeStateChanged is not raised here or at the OK switch below.
            this.runtimeState = new RuntimeState(devConfig.ID, DateTime.UtcNow, QualityEnum.Invalid, RuntimeStateEnum.INITIALIZING);
            InitializeDeviceRuntime();

            // The state is raised to OK only if the port is connected at construction time.
            // Otherwise it stays INITIALIZING, because nothing else in this class changes
            // runtimeState.
            if(P.IsConnected())
            {
                this.runtimeState = new RuntimeState(devConfig.ID, DateTime.UtcNow, QualityEnum.Invalid, RuntimeStateEnum.OK);
            }
        }
        #endregion

        #region Destructor
        
        /// <summary>
        /// The finalizer routes into Delete. The deleted flag keeps a finalizer that runs after an
        /// explicit Delete from releasing anything twice.
        /// </summary>
        ~SEADeviceRuntime()
        {
            this.Delete();
        }
        #endregion

        #region Public fields


        public Port P;

        public DDI D;

        /// <summary>
        /// Mvm device manager
        /// </summary>
        public DevMgr devMgr;

        #endregion

        #region IDeviceRuntime Members

        /// <summary>
        /// Gets or sets the configuration represented by this runtime instance.
        /// </summary>
        /// <value></value>
        public IDeviceConfig Configuration
        {
            get
            {
                return devConfig;
            }

            set
            {
                if (logger.IsInfoEnabled) logger.Info("Configuration set-property called.");

                // The hard cast means any IDeviceConfig that is not an IMeasuringDeviceConfig
                // fails here with InvalidCastException rather than later.
                devConfig = (IMeasuringDeviceConfig)value;
            }
        }

        public bool Active
        {
            get
            {
                return active;
            }

            set
            {
                // The setter only stores the value. No event is raised and no measuring point is
                // started or stopped when it changes.
                if(active != value)
                {
                    active = value;
                }
            }
        }

        public bool CanDownload
        {
            get
            {
                return true; 
            }
        }

        public void DownloadStart()
        {
            if (logger.IsDebugEnabled) logger.Debug("Download start. Device ID=" + this.ID + ", name=" + this.Name);
        }

        public void DownloadEnd()
        {
            if (logger.IsDebugEnabled) logger.Debug("Download end. Device ID=" + this.ID + ", name=" + this.Name);
        }

        /// <summary>
        /// preupdates the devices runtime properties
        /// devices runtime has still the old configmodel at timepoint of this call.
        /// the new configmodel is : config
        /// this config differs from Configutration-property by the modified measuringpoints and the new deleted measuring points
        /// the new inserted measuringpoints are not contained in this config!!!
        /// </summary>
        /// <param name="config"></param>
        public virtual void PreUpdateConfiguration(IDeviceConfig config)
        {
            // The cache is keyed by IDFromConsumer, as UpdateConfiguration and
            // InitializeDeviceRuntime add entries under IDFromConsumer.
            foreach (IMeasuringPointConfig item in ((IMeasuringPointConfigProvider)this.devConfig).AssignedMeasuringPoints.Values)
            {
                //Is new config available for measuringpoint
                if (!((IMeasuringPointConfigProvider)config).AssignedMeasuringPoints.ContainsKey(item.IDFromProvider))
                {
                    //No available -> delete runtime for measuringpoint
                    IMeasuringPointRuntime mpRT = null;

                    // A point is dropped when its IDFromProvider is missing from the new config.
                    // Its runtime is then looked up by IDFromConsumer, the same key used when
                    // runtimes are added. A point with no cached runtime is skipped silently.
                    if (runtimeMeasuringPoints.TryGetValue(item.IDFromConsumer, out mpRT))
                    {
                        // If the cached runtime is not an SEAMeasuringPointRuntime, the cast gives
                        // null and ReleaseMeasuringPointRuntime does nothing, but the entry is
                        // still removed below.
                        SEAMeasuringPointRuntime sEAMeasuringPointRuntime = mpRT as SEAMeasuringPointRuntime;
                        //Release measuringpoint 
                        ReleaseMeasuringPointRuntime(sEAMeasuringPointRuntime);

                        //Remove measuringpoint from measuringpoint-list
                        this.runtimeMeasuringPoints.Remove(item.IDFromConsumer);
                    }
                }
            }
        }

        /// <summary>
        ///  measuringpoint-runtime-cache will not be modified here
        ///  will be modified in Preupdateconfiguration() before update conifg-model!!!!!
        ///  sets the configmodel as actual config
        /// </summary>
        /// <param name="config"></param>
        public void UpdateConfiguration(IDeviceConfig config)
        {
            // This must run after PreUpdateConfiguration. Here devConfig still holds the old
            // model, which decides whether each point is kept or new, and no runtimes are removed.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("UpdateConfiguration() called. Device ID=" + this.ID + ", name=" + this.Name);
            }

            // Each point of the new config falls into one of two cases. If the old config had its
            // provider ID, its cached runtime gets the new point and device config. If not, a
            // fresh runtime is created and cached.
            foreach (IMeasuringPointConfig item in ((IMeasuringPointConfigProvider)config).AssignedMeasuringPoints.Values)
            {
                IMeasuringPointRuntime mpRT = null;
                SEAMeasuringPointRuntime sEAMeasuringPointRuntime;

                //Consumer measuringpoint contained in runtime cacher for measruingpoints?
                //One Provider MP => more than one MP of potential different devices
                if(((IMeasuringPointConfigProvider)devConfig).AssignedMeasuringPoints.ContainsKey(item.IDFromProvider))
                {
                    //Yes ->Update mpRT
                    if (this.runtimeMeasuringPoints.TryGetValue(item.IDFromConsumer, out mpRT))
                    {
                        //update mpRT
                        sEAMeasuringPointRuntime = mpRT as SEAMeasuringPointRuntime;
                        // A kept point with no cached runtime, or one that is not an
                        // SEAMeasuringPointRuntime, is left untouched. No runtime is created for
                        // it.
                        if (sEAMeasuringPointRuntime != null)
                        {
                            //call setter property MeasuringPointConfig
                            sEAMeasuringPointRuntime.Configuration = item;

                            sEAMeasuringPointRuntime.DeviceConfig = config;
                        }

                    }
                }
                else
                {
                    //No create and add new MeasuringPointRuntime
                    SEAMeasuringPointRuntime newSEAMeasuringPointRuntime = InitializeMeasuringPointRuntime(item, (IMeasuringDeviceConfig)config);

                    // Dictionary.Add throws if a runtime is already cached under this consumer ID.
                    // The whole update then stops before devConfig is swapped.
                    this.runtimeMeasuringPoints.Add(item.IDFromConsumer, newSEAMeasuringPointRuntime);
                    //Measuringpoint added -> mp started by drv host
                }
            }

            //Set the new config as active
            this.devConfig = (IMeasuringDeviceConfig)config;
        }

        /// <summary>
        /// Gets the runtime measuring points.
        /// </summary>
        /// <value>The runtime measuring points.</value>
        public IDictionary<int, IMeasuringPointRuntime> RuntimeMeasuringPoints
        {
            get
            {
                return this.runtimeMeasuringPoints;
            }
        }

        /// <summary>
        /// The command interface is stubbed here and is meant to be overridden. Callers get null
        /// rather than an empty list.
        /// </summary>
        public virtual List<Siemens.Automation.PMC.Base.DOM.Runtime.Entities.DeviceCommand> GetCommands(CultureInfo ci)
        {
            logger.Info("GetCommands returning null list of commands.");
            return null;
        }

        public virtual bool ExecuteCommand(int commandID)
        {
            logger.Info("Execute command: " + commandID);
            
            // No command is executed by this class. Every ID reports failure.
            return false;
        }

        public virtual List<DeviceState> GetStates(CultureInfo ci)
        {
            return null;
        }
        #endregion

        public void RemoveAllDeviceEntities()
        {
        }

        public virtual void ResendActualMessages()
        {
        }

        #region IRuntimeBase Members

        public string Name
        {
            get
            {
                // Returns an empty string rather than null before a configuration is set.
                if (this.Configuration != null)
                {
                    return this.Configuration.Name;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        public int ID
        {
            get
            {
                // Unlike Name, this reads devConfig directly and throws NullReferenceException
                // when no configuration is set.
                return devConfig.ID;
            }
        }

        public RuntimeState RuntimeState
        {
            get
            {
                return this.runtimeState;
            }
        }

        public IMessageProviderRuntime MessageProvider
        {
            get
            {
                return runtimeMessages;
            }
        }

        public void Delete()
        {
            // The flag makes Delete run once. A later explicit call or the finalizer returns at
            // once.
            if (!this.deleted)
            {
                this.deleted = true;
                if (logger.IsDebugEnabled) logger.Debug("Delete() called. Device ID=" + this.ID + ", name=" + this.Name);
                ReleaseDeviceRuntime();

                // The local variable hides the devMgr field, so the device is deleted through the
                // DevMgr singleton rather than the manager passed to the constructor.
                DevMgr devMgr = DevMgr.GetInstance();
                // D may already be null if ShutdownDeviceRuntime ran first. That avoids a second
                // DeleteDevice on the same handle.
                if (D != null)
                {
                    devMgr.DeleteDevice(D);
                    D = null;
                }
            }
        }

        public event EventHandler<RuntimeStateChangedEventArgs> RuntimeStateChanged;
        protected virtual void OnRuntimeStateChanged(RuntimeStateChangedEventArgs e)
        {
            // The handler is invoked on the caller's thread. Nothing in this class calls this
            // method.
            if (this.RuntimeStateChanged != null)
            {
                this.RuntimeStateChanged(this, e);
            }
        }

        /// <summary>
        /// Clean up actions before ShutDown; Release/cleanup of any resources should be implemented
        /// by overriding OnShutdown
        /// </summary>
        public virtual void OnShutdown()
        {
            if (logger.IsDebugEnabled) logger.Debug("OnShutdown() called. Device ID=" + this.ID + ", name=" + this.Name);

            // Shutdown keeps the measuring points in the cache and only asks them to shut down.
            // Disposal and cache removal happen in Delete.
            ShutdownDeviceRuntime();
        }

        #endregion IRuntimeBase Members

        #region IMessageConfigHolder Members

        protected void SendMessage(int msgID, MessageStateTypeEnum msgState, DateTime timestamp, QualityEnum quality, Dictionary<string, string> placeholders)
        {
            SendMessage(msgID, msgState, timestamp, quality, placeholders, false/*forcibleSend=false*/);
        }

        /// <summary>
        /// Sets the property <param name="sendMessages">sendMessages</param> to control if the messages (Online/Offline and others) should be sent 
        /// </summary>
        //Jira PMC-380
        protected bool sendMessages = true;

        protected void SendMessage(int msgID, MessageStateTypeEnum msgState, DateTime timestamp, QualityEnum quality, Dictionary<string, string> placeholders, bool forcibleSend)
        {
            // forcibleSend bypasses the sendMessages switch. It does not bypass the per-message
            // Active check below.
            if (forcibleSend || sendMessages)
            {
                if (logger.IsDebugEnabled) logger.Debug("Sending a new message: ID=" + msgID + ",State=" + msgState + "," + timestamp + "," + quality);
                // The lookup matches IDFromProvider, not the dictionary key. A provider ID with no
                // configured message is logged as a warning and dropped.
                IMessageConfig msgConfig = GetMessageConfigFromProviderID(msgID);
                if (msgConfig != null)
                {
                    if (msgConfig.Active == true)
                    {
                        runtimeMessages.SendNewMessageByProviderID(msgID, msgState, timestamp, quality, placeholders);
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Message configured as NOT active. idFromProvider=" + msgID);
                    }
                }
                else
                {
                    logger.Warn("Cannot get the message configuration! idFromProvider=" + msgID);
                }
            }
            else
            {
                if (logger.IsDebugEnabled) logger.Debug("SendMessage(): the messages are suspended! sendMessages=" + sendMessages + ", message: ID=" + msgID + ",State=" + msgState + "," + timestamp + "," + quality);
            }
        }

        private IMessageConfig GetMessageConfigFromProviderID(int idFromProvider)
        {
            IMessageConfig result = null;
            // This is a linear scan over all configured messages, and the first message with a
            // matching provider ID wins. With 20 messages and no match, it makes 20 comparisons
            // and returns null.
            foreach(IMessageConfig conf in ((IMessageConfigProvider)devConfig).ConfiguredMessages.Values)
            {
                if (conf.IDFromProvider == idFromProvider)
                {
                    result = conf;
                    break;
                }
            }
            return result;
        }

        #endregion IMessageConfigHolder Members

        #region Privates

        /// <summary>
        /// Cleanup an individual measuring point object
        /// </summary>
        /// <param name="mpRT">The measurement point; if null this method will have no effect</param>
        private void ShutdownMeasuringPointRuntime(SEAMeasuringPointRuntime mpRT)
        {
            if (mpRT != null)
            {
                // The handler is detached first so a late raster event cannot reach this device
                // while the point is shutting down.
                mpRT.OnNewRasterMedianMeasurement -= this.NewRasterMedianMeasurementNotified;
                //Unregister all measurement notifications for the measurement point.  
                //even though we are releasing it, there could be pending notifications
                mpRT.UnregisterAllMeasurementNotifications();

                //Call Shutdown handler to release/close any measuring point specific resources
                mpRT.OnShutdown();
            }
        }

        private void ShutdownDeviceRuntime()
        {
            //Cleanup all of the measurement points
            if (this.runtimeMeasuringPoints != null)
            {
                foreach (IMeasuringPointRuntime mp in this.runtimeMeasuringPoints.Values)
                {
                    SEAMeasuringPointRuntime sAMeasuringPointRuntime = mp as SEAMeasuringPointRuntime;
                    //Cleanup each measurement point object
                    if (sAMeasuringPointRuntime != null)
                    {
                        ShutdownMeasuringPointRuntime(sAMeasuringPointRuntime);
                    }
                }
            }
            // Cleanup the Device Runtimes
            if (devMgr != null && D != null)
            {
                devMgr.DeleteDevice(D);
                D = null;
            }
        }

        private void ReleaseMeasuringPointRuntime(SEAMeasuringPointRuntime mpRT)
        {
            if (mpRT != null)
            {
                mpRT.OnNewRasterMedianMeasurement -= this.NewRasterMedianMeasurementNotified;
                //Unregister all measurement notifications for the measurement point.  
                //even though we are releasing it, there could be pending notifications
                mpRT.UnregisterAllMeasurementNotifications();

                //Let the object delete itself, clean up managed, unmanaged resources
                mpRT.Dispose();
                // This clears only the parameter copy, so the caller's reference is unchanged.
                mpRT = null;
            }
        }

        //Release / close any/all devices for this device runtime
        private void ReleaseDeviceRuntime()
        {
            //Cleanup measurement points
            if (this.runtimeMeasuringPoints != null)
            {
                // Every point is released before the cache is cleared, and the dictionary is then
                // set to null. After this, RuntimeMeasuringPoints returns null and a raster event
                // that reaches NewRasterMedianMeasurementNotified would fail on the null cache.
                foreach (IMeasuringPointRuntime mp in this.runtimeMeasuringPoints.Values)
                {
                    SEAMeasuringPointRuntime sAMeasuringPointRuntime = mp as SEAMeasuringPointRuntime;
                    if (sAMeasuringPointRuntime != null)
                    {
                        ReleaseMeasuringPointRuntime(sAMeasuringPointRuntime);
                    }
                }

                this.runtimeMeasuringPoints.Clear();
                this.runtimeMeasuringPoints = null;
            }

            // A failure while deleting the message provider is logged and swallowed.
            // runtimeMessages then keeps its reference, because the null assignment is skipped.
            try
            {
                if (this.runtimeMessages != null)
                {
                    MessageProviderRuntimeFactory.Instance.Delete(this.runtimeMessages);
                }

                this.runtimeMessages = null;
            }
            catch (Exception e)
            {
                logger.Error("Problem deleting message provider: " + e);
                if (logger.IsDebugEnabled) logger.Debug(e);
            }
        }

        /// <summary>
        /// Create a mesurement point object based on the specified configuration.
        /// </summary>
        /// <param name="mpConfig">The configuration</param>
        /// <returns></returns>
        private SEAMeasuringPointRuntime InitializeMeasuringPointRuntime(IMeasuringPointConfig mpConfig, IMeasuringDeviceConfig devConfig)
        {
            // Every runtime made here is subscribed to this device's raster median event. This is
            // how the substituted-measurement message gets its input.
            SEAMeasuringPointRuntime mpPageRT = new SEAMeasuringPointRuntime(mpConfig, devConfig);
            //hook up local event handler for raster samples
            mpPageRT.OnNewRasterMedianMeasurement += this.NewRasterMedianMeasurementNotified;
            return mpPageRT;
        }

        /// <summary>
        /// Initializes this device with the specified configuration.
        /// </summary>
        private void InitializeDeviceRuntime()
        {
            // With no configuration, nothing is built. runtimeMessages and runtimeMeasuringPoints
            // stay null.
            if (this.devConfig != null)
            {
                // LoadOrCreate gets this runtime as the message config holder. Each configured
                // message is then pushed into the provider through Update.
                this.runtimeMessages = MessageProviderRuntimeFactory.Instance.LoadOrCreate(this);
                if (this.Configuration != null && ((IMessageConfigProvider)this.Configuration).ConfiguredMessages != null)
                {
                    foreach (IMessageConfig item in ((IMessageConfigProvider)this.Configuration).ConfiguredMessages.Values)
                    {
                        runtimeMessages.Update(item);
                    }
                }
                else
                {
                    logger.Error("No configured messages!  Name: " + this.Name);
                }


                // The cache is keyed by IDFromConsumer. Two assigned points with the same consumer
                // ID make Add throw and abort construction.
                this.runtimeMeasuringPoints = new Dictionary<int, IMeasuringPointRuntime>();

                //Create the measurement point runtime objects and add them to the collection
#region UseDeviceRMS
                foreach (IMeasuringPointConfig config in ((IMeasuringPointConfigProvider)this.devConfig).AssignedMeasuringPoints.Values)
                {
                    //Initialize raw MP
                    SEAMeasuringPointRuntime mpPageRT = this.InitializeMeasuringPointRuntime(config, devConfig);

                    this.runtimeMeasuringPoints.Add(config.IDFromConsumer, mpPageRT);
                }
#endregion
            }
            
        }

        /// <summary>
        /// Tracks whether raster median measurements are substituted and raises or clears the related message.
        /// </summary>
        private void NewRasterMedianMeasurementNotified(object sender, MedianMeasurementChangedEventArgs eArgs)
        {
            // This is a three-state machine. Undefined or OK moves to Substituted when a
            // LastValidValue or SubstitueValue median arrives, and ON is sent. Undefined or
            // Substituted moves to OK on any other quality, and OFF is sent, but only if no active
            // point still has a substituted current raster median.
            QualityEnum quality = eArgs.MedianMeasurement.Quality;
            if (quality == QualityEnum.LastValidValue || quality == QualityEnum.SubstitueValue)
            {
                // ON is sent only on entering Substituted. A second substituted median while
                // already Substituted sends nothing.
                if (rasterMeasurementSubstFlag == MeasurementSubstituteEnum.Undefined || rasterMeasurementSubstFlag == MeasurementSubstituteEnum.OK)
                {
                    rasterMeasurementSubstFlag = MeasurementSubstituteEnum.Substituted;
                    SendMessageForSubstitutedMeasurements(MessageStateTypeEnum.ON);
                }
            }
            else if (rasterMeasurementSubstFlag == MeasurementSubstituteEnum.Undefined || rasterMeasurementSubstFlag == MeasurementSubstituteEnum.Substituted)
            {
                // For example, points A and B are substituted and A turns good. B still reports
                // SubstitueValue, so the flag stays Substituted and OFF is held back until B turns
                // good as well.
                if (!AreMedianMeasurementsSubstituted(MeasurementTypeEnum.MedianRaster))
                {
                    rasterMeasurementSubstFlag = MeasurementSubstituteEnum.OK;
                    SendMessageForSubstitutedMeasurements(MessageStateTypeEnum.OFF);
                }
            }
        }

        private bool AreMedianMeasurementsSubstituted(MeasurementTypeEnum medianType)
        {
            bool substituted = false;
            foreach (IMeasuringPointRuntime mp in runtimeMeasuringPoints.Values)
            {
                // Inactive points are ignored. A substituted inactive point does not keep the
                // message on.
                if (mp.Configuration.Active)
                {
                    SEAMeasuringPointRuntime sEAMeasuringPointRuntime = mp as SEAMeasuringPointRuntime;
                    // The current median is read per point for the requested type. The scan stops
                    // at the first LastValidValue or SubstitueValue.
                    MedianMeasurement median = sEAMeasuringPointRuntime.GetCurrentMedianMeasurement(medianType);
                    if (median.Quality == QualityEnum.SubstitueValue || median.Quality == QualityEnum.LastValidValue)
                    {
                        substituted = true;
                        break;
                    }
                }
            }
            return substituted;
        }

        private void SendMessageForSubstitutedMeasurements(MessageStateTypeEnum msgState)
        {
            // The message is looked up by this provider ID in the configured messages. If no
            // message has it, or it is inactive, SendMessage drops it.
            int msgID = 1000;
            Dictionary<string, string> placeholders = new Dictionary<string, string>();
            // The device name placeholder is filled from the active config at send time.
            placeholders[PlaceHolder.DeviceName.PlaceHolderToken] = devConfig.Name;
            // The non-forcing overload is used, so with sendMessages false both ON and OFF are
            // suppressed even though the flag still changes.
            SendMessage(msgID, msgState, DateTime.UtcNow, QualityEnum.Invalid, placeholders);
        }

        #endregion Privates


        /// <summary>
        /// The logger is named after the declaring type found by reflection, so derived classes
        /// share this class's logger.
        /// </summary>
        protected static readonly ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        
        private IMeasuringDeviceConfig devConfig;

        private IMessageProviderRuntimeSendable runtimeMessages;
         

        /// <summary>
        /// Keyed by IDFromConsumer. It is null before InitializeDeviceRuntime and after
        /// ReleaseDeviceRuntime.
        /// </summary>
        private Dictionary<int, IMeasuringPointRuntime> runtimeMeasuringPoints;

        private bool active;

        private RuntimeState runtimeState;

        /// <summary>
        /// Starts Undefined, so the first raster median of either quality triggers a send, ON or
        /// OFF.
        /// </summary>
        private MeasurementSubstituteEnum rasterMeasurementSubstFlag = MeasurementSubstituteEnum.Undefined;
        private bool deleted;

        /// <summary>
        /// Guards only the two message lookups below. Other members read the configuration without
        /// taking it.
        /// </summary>
        private Object syncMsg = new Object();

        /// <summary>
        /// Looks up by the dictionary key, unlike GetMessageConfigFromProviderID, which matches
        /// IDFromProvider. Returns null when the key is absent.
        /// </summary>
        public IMessageConfig GetMessage(int idMessage)
        {            
            lock (syncMsg)
            {
                IMessageConfig msg;
                ((IMessageConfigProvider)this.Configuration).ConfiguredMessages.TryGetValue(idMessage, out msg);
                return msg;
            }
        }

        public IList<int> GetAllMessagesConfigIDs()
        {            
            lock (syncMsg)
            {
                // Copies the keys into a new list, so the caller gets a snapshot rather than a
                // live view of the configuration.
                return CollectionHelpers.Collection2List(((IMessageConfigProvider)this.Configuration).ConfiguredMessages.Keys);                
            }
        }

        /// <summary>
        /// Values of the raster substitution flag used by NewRasterMedianMeasurementNotified.
        /// </summary>
        private enum MeasurementSubstituteEnum
        {
            Undefined = 0,
            OK = 1,
            Substituted = 2,
        }
    }
}
