namespace Siemens.Automation.PMC.Base.Communication
{
    using System;
    using System.Reflection;

    using log4net;

    using Siemens.Automation.PMC.Base.Datatypes;
    using Siemens.Automation.PMC.Base.Datatypes.Enums;
    using Siemens.Automation.PMC.Base.Datatypes.Events;
    using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
    using Siemens.Automation.PMC.Base.DOM.Common.Entities;
    using Siemens.Automation.PMC.Base.DOM.Framework;
    using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
    using Siemens.Automation.PMC.Base.Interfaces;

    /// <summary>
    /// This proxy provides event delegates and notification handling for measuring point objects.
    /// MeasuringPointProxy objects are unique for each measuringpoint.
    /// </summary>
    public class MeasuringPointProxy : BaseProxy
    {
        /// <summary>
        /// Contains the RWS Data Object ID.
        /// </summary>
        private int mpID;

        /// <summary>
        /// Contains connected IHmiMeasuringPoint.
        /// </summary>
        private IMPHmi mpConfiguration;

        /// <summary>
        /// Contains all notification informations for different measurement types.
        /// </summary>
        private MpProxyNotificationInfo[] notificationInfo = new MpProxyNotificationInfo[4];

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodBase.GetCurrentMethod()));

        #region events

        /// <summary>
        /// Holds the event delegate for measurement notification
        /// </summary>
        private event EventHandler<MeasurementChangedEventArgs> MeasurementChangedEvent;

        /// <summary>
        /// Holds the event delegate for median measurement notification
        /// </summary>
        private event EventHandler<MedianMeasurementChangedEventArgs> MedianMeasurementChangedEvent;

        #endregion events

        #region initialization

        /// <summary>
        /// Constructor of the MeasuringPointProxy class.
        /// This constructor is protected. Create instances of the class using <see cref="GetInstance"/>.
        /// </summary>
        /// <param name="id">The WebDom-ID of the measuring point</param>
        /// <param name="sessionDataDistributor">The session data distributor</param>
        protected MeasuringPointProxy(int id, SessionDataDistributor sessionDataDistributor)
            : base(sessionDataDistributor)
        {
            this.mpID = id;

            // init notification informations
            for (int index = 0; index <= (int) MeasurementTypeEnum.MedianDay; index++)
            {
                // The array is indexed by the MeasurementTypeEnum value. Every loop runs from 0
                // through MedianDay, so that value must stay below the array length of 4.
                this.notificationInfo[index] = new MpProxyNotificationInfo();
            }

            this.mpConfiguration = null;
        }

        /// <summary>
        /// Destructor of the MeasuringPointProxy class.
        /// </summary>
        ~MeasuringPointProxy()
        {
        }

        /// <summary>
        /// Implements the IDisposable interface.
        /// </summary>
        public override void Dispose()
        {
            // Reset uses the notificationInfo array, so it must run before the array is set to
            // null.
            Reset();

            this.mpConfiguration = null;
            this.notificationInfo = null;

            // Removing the entry makes the next GetInstance for this ID create a fresh proxy
            // instead of returning this disposed one.
            if (this.mpID != IDGenerator.Empty && this.SessionDataDistributor.MeasuringPointProxyDictionary.ContainsKey(this.mpID))
            {
                this.SessionDataDistributor.MeasuringPointProxyDictionary.Remove(this.mpID); 
            }
           
            base.Dispose();
        }
        #endregion initialization

        #region public methods

        /// <summary>
        /// Gets the HMI ID of the measuring point
        /// </summary>
        public int MpID
        {
            get
            {
                return this.mpID;
            }
        }

        /// <summary>
        /// Detaches a customer data object from the measuring point proxy
        /// </summary>
        /// <param name="dataObject">The customer data object</param>
        public override void DetachDataObject(IHmiDataObject dataObject)
        {
            // An attach count of 1 means this is the last attachment of the data object, so its
            // measurement notifications are switched off before the base class removes the
            // activation record.
            if (AttachCount(dataObject) == 1)
            {
                MpProxyObjectActivation mpProxyObjectActivation = GetProxyObjectActivation(dataObject) as MpProxyObjectActivation;
                mpProxyObjectActivation.CheckNotificationsOff();
            }
            base.DetachDataObject(dataObject);
        }

        /// <summary>
        /// Creates an instance of MpProxyObjectActivation class
        /// </summary>
        /// <returns></returns>
        public override ProxyObjectActivation CreateProxyObjectActivation()
        {
            return new MpProxyObjectActivation(this);
        }

        /// <summary>
        /// Reactivates all active notifications.
        /// This is neccessary after the EDIBase has reconnected.
        /// </summary>
        public override void ReactivateAllNotifications()
        {
            base.ReactivateAllNotifications();
            // Measurement subscriptions are restored only while the proxy belongs to the session's
            // current project. Base notifications are restored in either case.
            if (ProjectGuid == this.SessionDataDistributor.ProjectGuid)
                ReactivateAllMeasurementNotifications();
            
        }
        /// <summary>
        /// Activates all notifications.
        /// Overloading for only base class operations
        /// </summary>
        /// <param name="dataObject">The customer data object</param>
        /// <param name="activate">Indicates if all notifications that are in the set should be activated. True means that they should be activated, False that they should be deactivated</param>
        public override void ActivateAllNotifications(IHmiDataObject dataObject, Boolean activate)
        {
            // Called without a type, this override always acts on the Current measurement only.
            // Other types need the overload that takes a MeasurementTypeEnum.
            ActivateAllNotifications(dataObject, MeasurementTypeEnum.Current, activate);
        }

        /// <summary>
        /// Activates all notifications.
        /// measurement and median measurement notifications.
        /// </summary>
        /// <param name="dataObject">The customer data object</param>
        /// <param name="measurementTypeEnum">The measurement type to activate</param>
        /// <param name="activate">Indicates if all notifications that are in the set should be activated. True means that they should be activated, False that they should be deactivated</param>
        public void ActivateAllNotifications(IHmiDataObject dataObject, MeasurementTypeEnum measurementTypeEnum, Boolean activate)
        {
            // Base notifications first, then the subscription and delegate count for the requested
            // measurement type.
            base.ActivateAllNotifications(dataObject, activate);
            ActivateMeasurementNotifications(dataObject, measurementTypeEnum, activate);
        }

        /// <summary>
        /// This method subscribe the mp proxy on project status changed event.
        /// </summary>
        /// <param name="projectStatus">status of the project</param>
        public override void OnProjectStatusChanged(ProjectStatus projectStatus)
        {
            base.OnProjectStatusChanged(projectStatus);
            switch (projectStatus)
            {
                case ProjectStatus.DownloadEnd:
                case ProjectStatus.ServerOnline:
                case ProjectStatus.UserLoggedOff:
                    // Every measurement type's cached value is cleared along with the
                    // configuration, so all of them are re-read from the server on next access.
                    this.mpConfiguration = null;
                    for (int index = 0; index <= (int)MeasurementTypeEnum.MedianDay; index++)
                    {
                        this.notificationInfo[index].LastMeasurement = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Deactivates the registration of all notifications at the EDIBase.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            for (int index = 0; index <= (int)MeasurementTypeEnum.MedianDay; index++)
            {
                // Each type is handled separately. Only types with listeners and an active
                // subscription are cancelled, and their delegate counts are kept for reactivation.
                if (this.notificationInfo[index].DelegateCount > 0 && this.notificationInfo[index].Activated)
                {
                    // If the server rejects the deactivation, Activated stays true for that type.
                    this.notificationInfo[index].Activated = !this.SessionDataDistributor.ActivateMeasurementNotifications(this.mpID, (MeasurementTypeEnum)index, false);
                }
            }
        }

        #region static methods

        /// <summary>
        /// Returns instance of a MeasuringPointProxy class.
        /// </summary>
        /// <param name="dataObject">Neccessary for usage count</param>
        /// <param name="sessionDataDistributor">Needed for communication with EDIProxy</param>
        /// <param name="mpID">The HMI ID of the measuring point</param>
        public static MeasuringPointProxy GetInstance(IHmiDataObject dataObject, SessionDataDistributor sessionDataDistributor, int mpID)
        {
            MeasuringPointProxy measuringPointProxy = null;

            // Returns null and logs when the ID is empty or an argument is null.
            if (mpID != IDGenerator.Empty && sessionDataDistributor != null && dataObject != null)
            {
                // One proxy per measuring point ID within a distributor. Later requests reuse it
                // and only add an attachment.
                if (sessionDataDistributor.MeasuringPointProxyDictionary.TryGetValue(mpID, out measuringPointProxy))
                {
                    measuringPointProxy.AttachDataObject(dataObject);
                }
                else
                {
                    measuringPointProxy = new MeasuringPointProxy(mpID, sessionDataDistributor);
                    measuringPointProxy.AttachDataObject(dataObject);
                    sessionDataDistributor.MeasuringPointProxyDictionary[mpID] = measuringPointProxy;
                }
            }
            else
            {
                if (logger.IsErrorEnabled) logger.Error("Parameter error - One of the arguments is null");
            }
            return measuringPointProxy;
        }

        #endregion static methods

        #region ObjectProperties

        /// <summary>
        /// Gets the measuring point configuration.
        /// </summary>
        public IMPHmi Configuration
        {
            get
            {
                // Loaded lazily. If the project GUIDs differ it stays null and is requested again
                // on every access.
                if (this.mpConfiguration == null && this.mpID != IDGenerator.Empty)
                {
                    if (this.SessionDataDistributor != null)
                    {
                        if (ProjectGuid == SessionDataDistributor.ProjectGuid)
                            this.mpConfiguration = SessionDataDistributor.GetMeasuringPointConfig(this.mpID, false);
                    }
                    else
                    {
                        if (logger.IsInfoEnabled) logger.Info("Could not get configuration for measuringpoint with id " +  mpID.ToString());                
                    }
                }

                return this.mpConfiguration;
            }
        }

        /// <summary>
        /// Gets the last known instant measurement.
        /// Use ActivateAllNotifications to keep it up to date.
        /// </summary>
        public Measurement CurrentMeasurement
        {
            get
            {
                MpProxyNotificationInfo notifyInfo = this.notificationInfo[(int)MeasurementTypeEnum.Current];

                // The cached Current value is used only while its subscription is active.
                // Otherwise each read fetches it again and caches the result.
                if (notifyInfo.LastMeasurement == null || !notifyInfo.Activated)
                    notifyInfo.LastMeasurement = this.SessionDataDistributor.GetCurrentMeasurement(this.mpID);

                return notifyInfo.LastMeasurement;
            }
        }

        /// <summary>
        /// Returns the last MedianMeasurement for a certain MeasurementType.
        /// Use ActivateAllNotifications to keep it up to date.
        /// </summary>
        /// <returns>MedianMeasurement</returns>
        public MedianMeasurement GetCurrentMedianMeasurement(MeasurementTypeEnum measurementType)
        {
            // The measurement type indexes the array directly, so a value outside 0 through 3
            // throws IndexOutOfRangeException.
            MpProxyNotificationInfo notifyInfo = this.notificationInfo[(int)measurementType];

            if (notifyInfo.LastMeasurement == null || !notifyInfo.Activated)
                notifyInfo.LastMeasurement = this.SessionDataDistributor.GetCurrentMedianMeasurement(this.mpID, measurementType);

            // The slot holds whatever was stored last. If that is not a MedianMeasurement, the as
            // cast returns null.
            return notifyInfo.LastMeasurement as MedianMeasurement;
        }

        /// <summary>
        /// Returns an array of MedianMeasurement for a certain MeasurementType within a given time.
        /// </summary>
        /// <param name="measurementType">Any measurement except instant</param>
        /// <param name="startOfInterval">Start time of the interval</param>
        /// <param name="endOfInterval">End time of the interval</param>
        /// <param name="includeBorderValues">flag indication whether border values should be included or nor</param>
        /// <returns></returns>
        public MedianMeasurement[] GetMedianMeasurements(MeasurementTypeEnum measurementType, DateTime startOfInterval, DateTime endOfInterval, Boolean includeBorderValues)
        {
            return this.SessionDataDistributor.GetMedianMeasurements(this.mpID, measurementType, startOfInterval, endOfInterval, includeBorderValues);
        }

        /// <summary>
        /// Gets the unit of the value to be displayed.
        /// </summary>
        /// <param name="configuration">configuration object needed to evaluate unit
        /// after unit change. Must be given from outside or may be read from proxy. Because the
        /// connected configuration of the proxy does not change in changed unit, calculation logic
        /// could run wrong because of the differing unit.</param>
        /// <param name="getCapacityUnit">Determines whether the capacity unit or the work unit is returned.</param>
        /// <returns>string representation of unit</returns>
        public String GetUnit(IMPHmi configuration, Boolean getCapacityUnit)
        {
            String retVal = null;

            // A caller-supplied configuration takes precedence because, after a unit change, the
            // proxy's cached configuration may still carry the old unit.
            if (configuration == null)    configuration = this.Configuration;
            
            if (configuration != null && configuration.Unit != null)
            {
                Unit selectedUnit = configuration.Unit;
                // Without the capacity flag, the unit's own designation is returned for any unit
                // type.
                if (!getCapacityUnit)
                {
                    retVal = selectedUnit.Designation;
                }
                else
                {
                    // Only a WorkUnit can have a separate capacity unit. Any other unit returns
                    // its own designation even when the capacity unit is requested.
                    WorkUnit workUnit = selectedUnit as WorkUnit;
                    if (workUnit != null)
                    {
                        if (workUnit.CapacityUnitProp != null)
                        {
                            retVal = workUnit.CapacityUnitProp.Designation;
                        }
                        else if (workUnit.BaseUnit != null) // input units
                        {
                            WorkUnit baseUnit = workUnit.BaseUnit as WorkUnit;
                            if (baseUnit != null && baseUnit.CapacityUnitProp != null)
                            {
                                retVal = baseUnit.CapacityUnitProp.Designation;
                            }
                        }
                    }
                    else
                    {
                        retVal = selectedUnit.Designation;
                    }
                }
            }

            return retVal;
        }

        #endregion ObjectProperties

        #region internal methods

        /// <summary>
        /// Activates or deactivates certain MpProxyObjectActivation notifications.
        /// </summary>
        /// <param name="dataObject">The WebDom-DOM object</param>
        /// <param name="measurementType">Measurement type to influence</param>
        /// <param name="activate">true, if notifications should be reactivated; otherwise false</param>
        protected void ActivateMeasurementNotifications(IHmiDataObject dataObject, MeasurementTypeEnum measurementType, Boolean activate)
        {
            MpProxyObjectActivation mpProxyObjectActivation = GetProxyObjectActivation(dataObject) as MpProxyObjectActivation;

            if (mpProxyObjectActivation != null)
            {
                // The delegate count for this type changes only when ActivateMeasurement reports a
                // change for this data object. A repeated identical request leaves it unchanged.
                Boolean attributeChanged = mpProxyObjectActivation.ActivateMeasurement(measurementType, activate);

                //if something has done, change the delegate count
                if (attributeChanged)
                {
                    MpProxyNotificationInfo localNotificationInfo = this.notificationInfo[(int)measurementType];

                    if (localNotificationInfo != null)
                    {
                        bool success = localNotificationInfo.ChangeDelegateCount(activate);

                        // A failed count change is only logged. Subscription handling continues
                        // with the current count.
                        if (!success)
                        {
                            if (logger.IsErrorEnabled) logger.Error("Error during change of delegatecount");
                        }

                        // Each measurement type has its own server subscription. It opens when its
                        // count leaves zero and closes when the count returns to zero.
                        if (localNotificationInfo.DelegateCount > 0 && !localNotificationInfo.Activated)
                        {
                            localNotificationInfo.Activated = this.SessionDataDistributor.ActivateMeasurementNotifications(this.mpID, measurementType, true);
                        }
                        else if (localNotificationInfo.DelegateCount == 0 && localNotificationInfo.Activated)
                        {
                            localNotificationInfo.Activated = !this.SessionDataDistributor.ActivateMeasurementNotifications(this.mpID, measurementType, false);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Reactivates all active measurement notifications.
        /// This is neccessary after the EDIProxy has reconnected (e.g. after IIS restart). 
        /// </summary>
        public void ReactivateAllMeasurementNotifications()
        {
            // Only types with listeners are resubscribed. Activated takes the server's answer for
            // each type. No project GUID check is made here.
            for (int index = 0; index <= (int)MeasurementTypeEnum.MedianDay; index++)
            {
                if (this.notificationInfo[index].DelegateCount > 0)
                {
                    this.notificationInfo[index].Activated =
                        this.SessionDataDistributor.ActivateMeasurementNotifications(this.mpID, (MeasurementTypeEnum) index, true);
                }
            }
        }


        /// <summary>
        /// Notification method that is called from a MessageQueueListener to call the event delegates.
        /// </summary>
        /// <param name="measurement">The new measurement value</param>
        public void OnNewMeasurement(Measurement measurement)
        {
            // Plain measurements always go to the Current slot, and the cache is updated before
            // the listeners run.
            MpProxyNotificationInfo notifyInfo = this.notificationInfo[(int)MeasurementTypeEnum.Current];
            notifyInfo.LastMeasurement = measurement;

            if (this.MeasurementChangedEvent != null)
            {
                MeasurementChangedEventArgs measurementChangedEventArgs = new MeasurementChangedEventArgs(measurement);
                this.MeasurementChangedEvent(this, measurementChangedEventArgs);
            }
        }

        /// <summary>
        /// Notification method that is called from a MessageQueueListener to call the event delegates.
        /// </summary>
        /// <param name="medianMeasurement">The new measurement value</param>
        public void OnNewMedianMeasurement(MedianMeasurement medianMeasurement)
        {
            // A median measurement is stored in the slot of its own MeasurementType, so each
            // type's cache only holds values of that type.
            MpProxyNotificationInfo notifyInfo = this.notificationInfo[(int)medianMeasurement.MeasurementType];
            notifyInfo.LastMeasurement = medianMeasurement;

            if (this.MedianMeasurementChangedEvent != null)
            {
                MedianMeasurementChangedEventArgs medianMeasurementChangedEventArgs = new MedianMeasurementChangedEventArgs(medianMeasurement);
                this.MedianMeasurementChangedEvent(this, medianMeasurementChangedEventArgs);
            }
        }

        /// <summary>
        /// Registers the MeasuringPointProxyListener on events.
        /// </summary>
        /// <param name="mpProxyListener">IMeasuringPointProxyListener</param>
        public void RegisterEvents(IMeasuringPointProxyListener mpProxyListener)
        {
            // One listener receives both event kinds. Registering it twice makes each notification
            // arrive twice until it is unregistered twice.
            this.MeasurementChangedEvent += mpProxyListener.OnNewMeasurement;
            this.MedianMeasurementChangedEvent += mpProxyListener.OnNewMedianMeasurement;
        }
        /// <summary>
        /// Unregisters the MeasuringPointProxyListener on events.
        /// </summary>
        /// <param name="mpProxyListener">IMeasuringPointProxyListener</param>
        public void UnregisterEvents(IMeasuringPointProxyListener mpProxyListener)
        {
            this.MeasurementChangedEvent -= mpProxyListener.OnNewMeasurement;
            this.MedianMeasurementChangedEvent -= mpProxyListener.OnNewMedianMeasurement;
        }
        #endregion internal methods
        #endregion public methods
    }
}
