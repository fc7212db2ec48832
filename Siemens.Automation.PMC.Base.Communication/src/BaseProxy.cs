using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using log4net;
using Siemens.Automation.PMC.Base.Communication;

namespace Siemens.Automation.PMC.Base.Communication
{
    /// <summary>
    /// Base class for all proxy instances.
    /// </summary>
    public abstract class BaseProxy : IDisposable
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly log4net.ILog logger =
              log4net.LogManager.GetLogger(EDIProxy.GetLoggerName(System.Reflection.MethodBase.GetCurrentMethod()));

        #region Private fields

        private SessionDataDistributor sessionDataDistributor = null;

        private Guid projectGuid = Guid.Empty;
        private Dictionary<IHmiDataObject, ProxyObjectActivation> hmiObjectDictionary = null;

        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Create a new proxy instance for monitoring the passed SessionDataDistributor.
        /// This constructor should only be use by the derived implementations.
        /// </summary>
        /// <param name="sessionDataDistributor"></param>
        protected BaseProxy(SessionDataDistributor sessionDataDistributor)
        {
            this.sessionDataDistributor = sessionDataDistributor;
            // The GUID is captured at construction, so the constructor needs a non-null
            // distributor. ProjectGuid keeps this value until a later DownloadEnd or UserLoggedIn
            // status refreshes it.
            this.projectGuid = sessionDataDistributor.ProjectGuid;
            hmiObjectDictionary = new Dictionary<IHmiDataObject, ProxyObjectActivation>();
        }

        /// <summary>
        /// Makes a proper cleanup
        /// </summary>
        public virtual void Dispose()
        {
            this.sessionDataDistributor = null;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Name of the class (type name).
        /// </summary>
        public string Name { get { return this.GetType().Name; } }

        /// <summary>
        /// Returns the dictionary containing the IHmiDataObjects attached to this instance.
        /// </summary>
        public Dictionary<IHmiDataObject, ProxyObjectActivation> HmiObjectDictionary
        {
            // The live dictionary is returned, not a copy. Callers that add or remove entries
            // bypass the attach counting in AttachDataObject and DetachDataObject.
            get { return hmiObjectDictionary; }
        }

        /// <summary>
        /// The current sessionDataDistributor.
        /// </summary>
        public SessionDataDistributor SessionDataDistributor
        {
            get { return sessionDataDistributor; }
        }

        /// <summary>
        /// Returns true if the session data distributor is connected.
        /// </summary>
        public virtual bool Connected
        {
            get
            {
                // Reads the distributor directly without a null check. After Dispose this throws
                // instead of returning false.
                if (!this.sessionDataDistributor.Connected)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Get the current projcet GUID. If connection isn't available, it returns <br />
        /// the last available guid.
        /// </summary>
        public Guid ProjectGuid
        {
            get { return projectGuid; }
        }

        #endregion

        #region Public methodes

        /// <summary>
        /// Get attach count of specific dataObject
        /// </summary>
        /// <param name="dataObject"></param>
        /// <returns>Attach count of specific dataObject</returns>
        protected int AttachCount( IHmiDataObject dataObject )
        {
            ProxyObjectActivation prxObjAct = GetProxyObjectActivation( dataObject );
            if ( prxObjAct != null )
                return prxObjAct.AttachCount;

            return 0;
        }
        
        /// <summary>
        /// Register an IHmiDataObject on this instance of a proxy.
        /// </summary>
        /// <param name="dataObject"></param>
        public void AttachDataObject(IHmiDataObject dataObject)
        {
            ProxyObjectActivation prxObjAct = GetProxyObjectActivation( dataObject );
            if (prxObjAct != null)
            {
                prxObjAct.Attach();
            }
            else
            {
                // A new entry starts with an attach count of 1 because ProxyObjectActivation sets
                // it in its constructor, so this first attach counts once and must not also call
                // Attach. A derived CreateProxyObjectActivation has to keep that starting count,
                // or the first detach will not remove the entry.
                hmiObjectDictionary.Add( dataObject, CreateProxyObjectActivation());
            }
        }

        /// <summary>
        /// Unregister an IHmiDataObject on this instance of a proxy.
        /// </summary>
        /// <param name="dataObject"></param>
        public virtual void DetachDataObject(IHmiDataObject dataObject)
        {
            ProxyObjectActivation prxObjAct = GetProxyObjectActivation( dataObject );
            if ( prxObjAct != null )
            {
                prxObjAct.Detach();
                // The entry is removed only when the count reaches exactly zero. Calling Detach
                // again on an entry that has already been removed takes the logging branch below
                // instead of pushing the count negative.
                if ( prxObjAct.AttachCount == 0 )
                {
                    hmiObjectDictionary.Remove( dataObject );
                    if ( hmiObjectDictionary.Count == 0 )
                    {
                        // When the last data object is detached, the proxy disposes itself. After
                        // that SessionDataDistributor is null, so Connected throws a
                        // NullReferenceException until a new proxy is created. A later attach
                        // still works, because the dictionary itself is kept.
                        Dispose();
                    }
                }
            }
            else
            {
                if ( logger.IsErrorEnabled )
                    logger.Error( "IHmiDataObject " + dataObject.Name + " not attached to proxy, but should be detached" );
            }
        }

        /// <summary>
        /// Create new instance of activation proxie object
        /// </summary>
        /// <returns>New activation proxie object instance</returns>
        virtual public ProxyObjectActivation CreateProxyObjectActivation()
        {
            return new ProxyObjectActivation( this );
        }

        /// <summary>
        /// Returns the ProxyObjectActivation which are related to the passed IHmIdataObject.
        /// </summary>
        /// <param name="dataObject">IHmiDataObject (as key in hmiObjectDictionary)</param>
        /// <returns>Retruns null if there is no ProxyObjectActivation related to the dataOject</returns>
        public ProxyObjectActivation GetProxyObjectActivation(IHmiDataObject dataObject)
        {
            ProxyObjectActivation proxyObjectActivation;
            // Lookup uses the data object's own equality and hash code. An object whose hash code
            // changes while attached can no longer be found or detached.
            if (hmiObjectDictionary.TryGetValue(dataObject, out proxyObjectActivation))
            {
                return proxyObjectActivation;
            }
            return null;
        }

        /// <summary>
        /// Does the reactivation in case of a download
        /// </summary>
        public virtual void ReactivateAllNotifications()
        {
        }

        /// <summary>
        /// Activates the passed dataObject. This method needs to be implemented by subclasses.
        /// </summary>
        /// <param name="dataObject"></param>
        /// <param name="activate"></param>
        public virtual void ActivateAllNotifications(IHmiDataObject dataObject, bool activate)
        { 
        }

        /// <summary>
        /// Eventhandler for project status changes. Is called if a project is
        /// opened or closed. Can be overwritten by derived classes.
        /// </summary>
        /// <param name="projectStatus"></param>
        public virtual void OnProjectStatusChanged(ProjectStatus projectStatus)
        {
            switch (projectStatus)
            {
                // Only these two states refresh the GUID. Every other status, including project
                // close, leaves the previous GUID in place.
                case ProjectStatus.DownloadEnd:
                case ProjectStatus.UserLoggedIn:
                    //guid is only valid if the project are loaded
                    if (null != this.sessionDataDistributor)
                    {
                        this.projectGuid = this.sessionDataDistributor.ProjectGuid;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Eventhandler for cultureinfo changes. Can be overwritten by derived classes.
        /// </summary>
        /// <param name="oldCulture">old cultureInfo</param>
        /// <param name="newCulture">new cultureInfo</param>
        public virtual void OnCultureInfoChanged(CultureInfo oldCulture, CultureInfo newCulture)
        {
        }

        /// <summary>
        /// Reset to state before communication will be established.
        /// Can be overwritten by derived classes.
        /// </summary>
        virtual protected void Reset()
        { 
        }

        #endregion
    }

    /// <summary>
    /// This class stores the attach count of each proxy instance itself. It manages the
    /// activation informations for the proxy object.
    /// </summary>
    public class ProxyObjectActivation
    {
        #region Fields
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly log4net.ILog logger =
              log4net.LogManager.GetLogger(EDIProxy.GetLoggerName(System.Reflection.MethodBase.GetCurrentMethod()));

        /// <summary>
        /// counter how often this object was added (e.g. it can be added to multiple lists)
        /// </summary>
        private int attachCount;

        /// <summary>
        /// The corresponding device proxy instance.
        /// </summary>
        private BaseProxy proxy;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="proxy"></param>
        public ProxyObjectActivation(BaseProxy proxy)
        {
            this.proxy = proxy;
            // An activation is created only when a data object is first attached, so it starts at
            // one attach rather than zero.
            attachCount = 1;
        }

        /// <summary>
        /// Makes a proper cleanup.
        /// </summary>
        ~ProxyObjectActivation()
        {
            String hmiObjectNames = "";
            // A count other than zero means some attach was never matched by a detach before the
            // activation became unreachable.
            if (0 != attachCount)
            {
                if ( logger.IsErrorEnabled )
                {
                    // Finalizers run in no fixed order, so the proxy and its dictionary may
                    // already be finalized. The names listed here are every key still in the
                    // proxy, not only the object this activation belongs to.
                    var hmiObjectDictionary = proxy.HmiObjectDictionary;
                    foreach (IHmiDataObject hmiObject in hmiObjectDictionary.Keys)
                    {
                        if (hmiObjectNames != "")
                            hmiObjectNames += ", ";
                        hmiObjectNames += hmiObject.Name;
                    }
                    logger.Error("Proxy was not completly deactivated (Proxy: " + proxy.Name + " - HmiObjects: " + hmiObjectNames);
                }
            }
            proxy = null;
        }

        /// <summary>
        /// Increments the counter how often this object is added to proxy.
        /// </summary>
        public void Attach()
        {
            attachCount++;
        }

        /// <summary>
        /// Decrements the counter how often this object is added to proxy.
        /// </summary>
        public void Detach()
        {
            attachCount--;
        }

        #region Properties

        /// <summary>
        /// Returns the attach count.
        /// </summary>
        public int AttachCount
        {
            get { return attachCount; }
        }
        #endregion
    }

    /// <summary>
    /// This class stores the attach count of each proxy instance itself. It manages the
    /// activation informations for the message objects.
    /// </summary>
    public class MsgProxyObjectActivation : ProxyObjectActivation
    {
        #region Fields
        private bool msgActivated;
        private bool msmsgActivated;
        #endregion

        #region Constructor and destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="proxy"></param>
        public MsgProxyObjectActivation(BaseProxy proxy)
            : base(proxy)
        {
            // Both notification kinds start off, so the first activation of either one reports a
            // change.
            this.msgActivated = false;
            this.msmsgActivated = false;
        }
        #endregion
        /// <summary>
        /// Activate/deactivate notification of any message or the most significant one.
        /// </summary>
        /// <param name="mostSignificant">true for most significant notification false for any message</param>
        /// <param name="activate">true to activate notification false otherwise</param>
        /// <returns>true if activation state has changed false otherwise</returns>
        public bool ActivateMessages(bool mostSignificant, bool activate)
        {
            bool changed = false;

            // The two flags are independent. Switching the most significant notification on or off
            // never affects the any-message flag, and the reverse is also true.
            if (mostSignificant)
            {
                // Returns true only on a real transition, so repeated activate or deactivate calls
                // with the same value give false and can be used to skip redundant requests.
                if (activate != this.msmsgActivated)
                {
                    this.msmsgActivated = activate;
                    changed = true;
                }
            }
            else
            {
                if (activate != this.msgActivated)
                {
                    this.msgActivated = activate;
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// Determine whether any notifications are still activated.
        /// </summary>
        public bool CheckNotificationsOff()
        {
            bool off = true;

            // Both flags must be false for the notifications to count as off.
            if (this.msgActivated || this.msmsgActivated)
                off = false;

            return off;
        }
    }

    /// <summary>
    /// Storage class for informations about active notification subscriptions on
    /// message related events.
    /// </summary>
    public class ProxyNotificationInfo
    {
        #region Fields
        private int delegateCount;
        private bool activated;
        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Create a new instance.
        /// </summary>
        public ProxyNotificationInfo()
        {
            // A new info object starts with no subscribers and notifications off.
            this.delegateCount = 0;
            this.activated = false;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the number of notification subscribers.
        /// </summary>
        public int DelegateCount
        {
            get { return this.delegateCount; }
        }

        /// <summary>
        /// Gets or sets whether any notifications are currently activated.
        /// </summary>
        public bool Activated
        {
            get { return this.activated; }
            set { this.activated = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Change subscriber count.
        /// </summary>
        /// <param name="activate">true for increment or false for decrement</param>
        /// <returns>true if the subscriber count has changed or false otherwise</returns>
        public bool ChangeDelegateCount(bool activate)
        {
            // Every increment counts as a change. Unlike DeviceProxyObjectActivation, this result
            // does not mark the first subscriber.
            bool changed = true;

            if (activate)
            {
                this.delegateCount++;
            }
            else if (this.delegateCount > 0)
            {
                this.delegateCount--;
            }
            else
            {
                changed = false;
            }

            return changed;
        }
        #endregion
    }

    /// <summary>
    /// Storage class for informations about active notification subscriptions on
    /// message related events.
    /// </summary>
    public class MsgProxyNotificationInfo : ProxyNotificationInfo
    {
        #region Fields
        /// <summary>
        /// Null until a message has been stored. Callers must treat null as meaning that no
        /// previous message is known.
        /// </summary>
        private Siemens.Automation.PMC.Base.Datatypes.RuntimeData.MessageRuntime lastMessage;
        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Create a new instance.
        /// </summary>
        public MsgProxyNotificationInfo()
        {
            this.lastMessage = null;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the last message.
        /// This property is particularly needed for the find operations for any or most
        /// significant message, since the next message may only be assumed, if the last
        /// one is known.
        /// </summary>
        public Siemens.Automation.PMC.Base.Datatypes.RuntimeData.MessageRuntime LastMessage
        {
            get { return this.lastMessage; }
            set { this.lastMessage = value; }
        }

        #endregion
    }
    

    /// <summary>
    /// This class stores the attach count of each proxy instance itself
    /// </summary>
    public class DeviceProxyObjectActivation : ProxyObjectActivation
    {
        #region Fields

        private int activateCount;
        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="proxy"></param>
        public DeviceProxyObjectActivation(BaseProxy proxy) : base(proxy)
        {
            // Runtime notifications start off. The first ActivateRuntime(true) reports a change.
            this.activateCount = 0;
        }
        #endregion

        /// <summary>
        /// Activation of runtime notifications
        /// </summary>
        /// <param name="activate"></param>
        /// <returns>true if the activation state has changed false otherwise</returns>
        public bool ActivateRuntime(bool activate)
        {
            bool changed = false;
            if (activate)
            {
                // Changed is reported only on the transition 0 -> 1, and on 1 -> 0 in the else
                // branch. Nested activations, for example 0 -> 1 -> 2 -> 1 -> 0, report true on
                // the first activate and on the last deactivate only.
                if (this.activateCount == 0)
                    changed = true;

                this.activateCount++;
            }
            else
            {
                // No lower bound is enforced. A deactivate without a matching activate drives the
                // count negative. Changed is then never reported, and CheckNotificationsOff stays
                // false until the count climbs back to zero.
                this.activateCount--;
                if (this.activateCount == 0)
                    changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Determine whether any notifications are still activated.
        /// </summary>
        public bool CheckNotificationsOff()
        {
            bool off = true;

            if (this.activateCount != 0)
                off = false;

            return off;
        }
    }
    /// <summary>
    /// Storage class for informations about active notification subscriptions on
    /// runtime state related events.
    /// </summary>
    public class DeviceProxyNotificationInfo : ProxyNotificationInfo
    {
        #region Fields
        /// <summary>
        /// Null until a runtime state has been stored.
        /// </summary>
        private Siemens.Automation.PMC.Base.Datatypes.RuntimeData.RuntimeState lastRuntimeState;
        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Create a new instance.
        /// </summary>
        public DeviceProxyNotificationInfo()
        {
            this.lastRuntimeState = null;
        }
        #endregion
        
        #region Public properties
        /// <summary>
        /// Gets or sets the last runtime state.
        /// </summary>
        public Siemens.Automation.PMC.Base.Datatypes.RuntimeData.RuntimeState LastRuntimeState
        {
            get { return this.lastRuntimeState; }
            set { this.lastRuntimeState = value; }
        }
        #endregion
    }
}
