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
    using Siemens.Automation.PMC.Base.Interfaces;

    /// <summary>
    /// This proxy provides event delegates and notification handling for switch objects.
    /// SwitchProxy objects are unique for each switch.
    /// </summary>
    public class SwitchProxy : BaseProxy
    {
        /// <summary>
        /// Contains the notification activation count.
        /// </summary>
        private SwitchProxyNotificationInfo notificationInfo;

        /// <summary>
        /// Contains the RWS switch ID.
        /// </summary>
        private int switchID;

        /// <summary>
        /// Contains connected HmiSwitchConfiguration.
        /// </summary>
        private IHmiSwitchingDevice switchConfiguration;

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodBase.GetCurrentMethod()));

        #region events

        /// <summary>
        /// Holds the event delegate for switch state notification
        /// </summary>
        private event EventHandler<SwitchStateChangedEventArgs> SwitchStateChangedEvent;

        #endregion events

        #region initialization

        /// <summary>
        /// Constructor of the SwitchProxy class.
        /// This constructor is protected. Create instances of the class using <see cref="GetInstance"/>.
        /// </summary>
        /// <param name="id">The RWS id of the switch</param>
        /// <param name="sessionDataDistributor">The session data distributor</param>
        protected SwitchProxy(int id, SessionDataDistributor sessionDataDistributor)
            : base(sessionDataDistributor)
        {
            // The switch configuration starts empty and is loaded on first access through
            // Configuration, not here.
            this.switchID = id;
            this.notificationInfo = new SwitchProxyNotificationInfo();
            this.switchConfiguration = null;
        }

        /// <summary>
        /// Destructor of the SwitchProxy class.
        /// </summary>
        ~SwitchProxy()
        {
        }

        /// <summary>
        /// Implements the IDisposable interface.
        /// </summary>
        public override void Dispose()
        {
            // Reset must run before notificationInfo is set to null below, because Reset reads the
            // delegate count and activation flag from it.
            Reset();

            this.switchConfiguration = null;
            this.notificationInfo = null;

            // Removing the entry makes the next GetInstance for this ID build a new proxy instead
            // of returning this disposed one.
            if (this.switchID != IDGenerator.Empty && this.SessionDataDistributor.SwitchProxyDictionary.ContainsKey(this.switchID))
            {
                this.SessionDataDistributor.SwitchProxyDictionary.Remove(this.switchID);
            }

            base.Dispose();
        }
        #endregion initialization

        #region public methods

        /// <summary>
        /// Gets the RWS id of the switch
        /// </summary>
        public int SwitchID
        {
            get
            {
                return this.switchID;
            }
        }

        /// <summary>
        /// Detaches a customer data object from the switch proxy
        /// </summary>
        /// <param name="dataObject">The customer data object</param>
        public override void DetachDataObject(IHmiDataObject dataObject)
        {
            // An attach count of 1 means this is the last attachment of the data object, so its
            // switch state notification is switched off before the base class removes the
            // activation record.
            if (AttachCount(dataObject) == 1)
            {
                SwitchProxyObjectActivation switchProxyObjectActivation = GetProxyObjectActivation(dataObject) as SwitchProxyObjectActivation;
                switchProxyObjectActivation.CheckNotificationsOff();
            }
            base.DetachDataObject(dataObject);
        }

        /// <summary>
        /// Creates an instance of SwitchProxyObjectActivation class
        /// </summary>
        /// <returns></returns>
        public override ProxyObjectActivation CreateProxyObjectActivation()
        {
            return new SwitchProxyObjectActivation(this);
        }

        /// <summary>
        /// Reactivates all active notifications.
        /// This is neccessary after the EDIBase has reconnected.
        /// </summary>
        public override void ReactivateAllNotifications()
        {
            base.ReactivateAllNotifications();
            // Resubscribes only if some data object still wants switch states and the proxy still
            // belongs to the session's current project. A proxy from a previous project stays
            // unsubscribed.
            if (this.notificationInfo.DelegateCount > 0 && ProjectGuid == this.SessionDataDistributor.ProjectGuid)
            {
                // Activated takes the server's answer, so a failed resubscription leaves it false
                // and SwitchState falls back to querying the server.
                this.notificationInfo.Activated = this.SessionDataDistributor.ActivateSwitchStateNotification(this.switchID, true);
            }
        }

        /// <summary>
        /// Activates all notifications.
        /// switch state notification.
        /// </summary>
        /// <param name="dataObject">The customer data object</param>
        /// <param name="activate">Indicates if all notifications that are in the set should be activated. True means that they should be activated, False that they should be deactivated</param>
        public override void ActivateAllNotifications(IHmiDataObject dataObject, bool activate)
        {
            base.ActivateAllNotifications(dataObject, activate);
            // The base notifications are handled first, then the switch state subscription and its
            // delegate count.
            ActivateSwitchStateNotification(dataObject, activate);
        }
        /// <summary>
        /// This method subscribe the switch proxy on project status changed event.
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
                    // These statuses can change the configuration or the readings, so both caches
                    // are dropped and reloaded on the next read. Other statuses keep them.
                    this.switchConfiguration = null;
                    this.notificationInfo.LastSwitchState = null;
                    break;
            }
        }

        /// <summary>
        /// Deactivates the registration of all notifications at the EDIBase.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            // Only an active server subscription is cancelled. DelegateCount is left unchanged, so
            // a later ReactivateAllNotifications can restore it.
            if (this.notificationInfo.DelegateCount > 0 && this.notificationInfo.Activated)
            {
                // Activated stays true if the server rejects the deactivation.
                this.notificationInfo.Activated = !this.SessionDataDistributor.ActivateSwitchStateNotification(this.switchID, false);
            }
        }

        #region static methods

        /// <summary>
        /// Returns instance of a SwitchProxy class.
        /// </summary>
        /// <param name="dataObject">Neccessary for usage count</param>
        /// <param name="sessionDataDistributor">Needed for communication with EDIProxy</param>
        /// <param name="switchID">The HMI ID of the switch</param>
        public static SwitchProxy GetInstance(IHmiDataObject dataObject, SessionDataDistributor sessionDataDistributor, int switchID)
        {
            SwitchProxy switchProxy = null;

            // Returns null and logs when the ID is empty or an argument is null. Callers must
            // check the result.
            if (switchID != IDGenerator.Empty && sessionDataDistributor != null && dataObject != null)
            {
                // One proxy per switch ID within a distributor. Later requests reuse it and only
                // add an attachment.
                if (sessionDataDistributor.SwitchProxyDictionary.TryGetValue(switchID, out switchProxy))
                {
                    switchProxy.AttachDataObject(dataObject);
                }
                else
                {
                    // The data object is attached before the proxy is stored, so a proxy is never
                    // registered with no attachments.
                    switchProxy = new SwitchProxy(switchID, sessionDataDistributor);
                    switchProxy.AttachDataObject(dataObject);
                    sessionDataDistributor.SwitchProxyDictionary[switchID] = switchProxy;
                }
            }
            else
            {
                if (logger.IsErrorEnabled) logger.Error("Parameter error - One of the arguments is null");           
            }

            return switchProxy;
        }

        #endregion static methods

        #region ObjectProperties

        /// <summary>
        /// Gets the switch configuration.
        /// </summary>
        public IHmiSwitchingDevice Configuration
        {
            get
            {
                // When the project GUIDs differ, the configuration stays null and is requested
                // again on every access until it can be loaded.
                if (this.switchConfiguration == null && switchID != IDGenerator.Empty)
                {
                    if (this.SessionDataDistributor != null)
                    {
                        if (ProjectGuid == this.SessionDataDistributor.ProjectGuid)
                            this.switchConfiguration = SessionDataDistributor.GetSwitchDeviceConfig(switchID, false);
                    }
                    else
                    {
                        if (logger.IsInfoEnabled) logger.Info("Could not get configuration for switch with id " + switchID.ToString());
                    }
                }

                return this.switchConfiguration;
            }
        }

        /// <summary>
        /// Gets the RWS id of the measuring point in the slot given
        /// </summary>
        /// <param name="slot">The MeasuringPointSlotEnum slot</param>
        public int GetMeasuringPointInSlot(MeasuringPointSlotEnum slot)
        {
            // IDGenerator.Empty stands for "no measuring point" when the configuration cannot be
            // loaded.
            return (Configuration != null) ? Configuration.GetMeasuringPointIDInSlot(slot) : IDGenerator.Empty;
        }

        /// <summary>
        /// Gets the last known switch state.
        /// Use ActivateSwitchStateNotification to keep it up to date.
        /// </summary>
        public SwitchState SwitchState
        {
            get
            {
                // The cached state is trusted only while the server subscription is active.
                // Otherwise every read queries the server, and the result is cached.
                if (this.notificationInfo.LastSwitchState == null || !this.notificationInfo.Activated)
                    this.notificationInfo.LastSwitchState = this.SessionDataDistributor.GetCurrentSwitchState(this.switchID);

                return this.notificationInfo.LastSwitchState;
            }
        }

        /// <summary>
        /// Gets the switch states of an interval.
        /// </summary>
        /// <param name="startOfInterval">Start time of the interval</param>
        /// <param name="endOfInterval">End time of the interval</param>
        /// <param name="includeBorderValues">flag indication whether border values should be included or nor</param>
        /// <returns>SwitchState[]</returns>
        public SwitchState[] GetSwitchStates(DateTime startOfInterval, DateTime endOfInterval, Boolean includeBorderValues)
        {
            return this.SessionDataDistributor.GetSwitchStates(this.switchID, startOfInterval, endOfInterval, includeBorderValues);
        }
        #endregion ObjectProperties

        #region internal methods

        /// <summary>
        /// Activates or deactivates certain SwitchProxyProperty notifications.
        /// </summary>
        /// <param name="dataObject">The WebDom-DOM object</param>
        /// <param name="activate">true, if notifications should be reactivated; otherwise false</param>
        public void ActivateSwitchStateNotification(IHmiDataObject dataObject, Boolean activate)
        {
            SwitchProxyObjectActivation switchProxyObjectActivation = GetProxyObjectActivation(dataObject) as SwitchProxyObjectActivation;

            if (switchProxyObjectActivation != null)
            {
                // The delegate count changes only when ActivateSwitchState reports a change for
                // this data object. A repeated request with the same value leaves it as is.
                Boolean attributeChanged = switchProxyObjectActivation.ActivateSwitchState(activate);

                //if something has done, change the delegate count
                if (attributeChanged)
                {
                    bool success = this.notificationInfo.ChangeDelegateCount(activate);

                    // A failed count change is only logged. Subscription handling below still runs
                    // with the current count.
                    if (!success)
                    {
                       if (logger.IsErrorEnabled) logger.Error("Error during change of delegatecount");
                    }

                    // The server subscription is opened when the first interested object arrives
                    // and closed when the last one leaves. Counts in between cause no server
                    // calls.
                    if (this.notificationInfo.DelegateCount > 0 && !this.notificationInfo.Activated)
                    {
                        this.notificationInfo.Activated = this.SessionDataDistributor.ActivateSwitchStateNotification(this.switchID, true);
                    }
                    else if (this.notificationInfo.DelegateCount == 0 && this.notificationInfo.Activated)
                    {
                        this.notificationInfo.Activated = !this.SessionDataDistributor.ActivateSwitchStateNotification(this.switchID, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reactivates all active switch notifications.
        /// This is neccessary after the EDIProxy has reconnected (e.g. after IIS restart). 
        /// </summary>
        public void ReactivateAllSwitchNotifications()
        {
            // Unlike ReactivateAllNotifications, this does not compare project GUIDs.
            if (this.notificationInfo.DelegateCount > 0)
            {
                this.notificationInfo.Activated =
                    this.SessionDataDistributor.ActivateSwitchStateNotification(this.switchID, true);
            }
        }


        /// <summary>
        /// Notification method that is called from a MessageQueueListener to call the event delegates.
        /// </summary>
        /// <param name="switchState">The new state</param>
        public void OnNewSwitchState(SwitchStateChangedEventArgs switchState)
        {
            // The cache is updated before the listeners run, so a listener reading SwitchState
            // during the event sees the new state while the subscription is active.
            this.notificationInfo.LastSwitchState = switchState.NewSwitchState;

            // With no listener registered the event field is null. The state is still cached.
            if (this.SwitchStateChangedEvent != null)
            {
                this.SwitchStateChangedEvent(this, switchState);
            }
        }
        /// <summary>
        /// Registers the SwitchProxyListener on events.
        /// </summary>
        /// <param name="switchProxyListener">ISwitchProxyListener</param>
        public void RegisterEvents(ISwitchProxyListener switchProxyListener)
        {
            // C# events allow a listener to register twice; it is then called twice per
            // notification, and each UnregisterEvents removes one registration.
            this.SwitchStateChangedEvent += switchProxyListener.OnNewSwitchState;
        }
        /// <summary>
        /// Unregisters the SwitchProxyListener on events.
        /// </summary>
        /// <param name="switchProxyListener">ISwitchProxyListener</param>
        public void UnregisterEvents(ISwitchProxyListener switchProxyListener)
        {
            this.SwitchStateChangedEvent -= switchProxyListener.OnNewSwitchState;
        }
        #endregion internal methods
    }
    #endregion public methods
}
