using System;
using System.Reflection;
using System.Collections.Generic;

using log4net;


using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Enums;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM.Runtime.Entities;

namespace Siemens.Automation.PMC.Base.Communication
{
    #region public class DeviceProxy : BaseProxy
    /// <summary>
    /// A DeviceProxy instance is generated during runtime for each device in the DOM.
    /// The instance is responsible for the communication of the device/client objects with the
    /// PMC server. It serves the runtime state information and handles/mediates incoming data receipts
    /// General rule: Device ID == 0 => NullObject
    /// </summary>
    public class DeviceProxy : BaseProxy
    {
        #region Attributes

        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodInfo.GetCurrentMethod()));

        /// <summary>
        /// Contains the informationneeded by a device proxy to handle activation/deactivation of runtime state information
        /// </summary>
        private DeviceProxyNotificationInfo notificationInfo;

        /// <summary>
        /// Holds the ID of the device object in the DOM, for which the proxy was created
        /// </summary>
        private int deviceID;

        #endregion Attributes

        #region Events

        /// <summary>
        /// Infrastructure for <see cref="RuntimeStateChangedEvent"/>
        /// </summary>
        private event EventHandler<RuntimeStateChangedEventArgs> RuntimeStateChangedEvent;

        #endregion Events

        #region Constructors

        /// <summary>
        /// Constructs a DeviceProxy - should never be called directly. Instances of DeviceProxies can only be created
        /// via the GetInstance method. This ensures that we can actually have only one proxy per device.
        /// </summary>
        /// <param name="id">Id of the device in the DOM.</param>
        protected DeviceProxy(int id, SessionDataDistributor sessionDataDistributor)
            : base(sessionDataDistributor)
        {
            this.notificationInfo = new DeviceProxyNotificationInfo();
            this.deviceID = id;
        }

        /// <summary>
        /// Destructor destroys a deviceproxy instance.
        /// </summary>
        ~DeviceProxy()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Disposes the device proxy.
        /// </summary>
        public override void Dispose()
        {
            // reset the proxy to force rebind to runtime server
            Reset();
            // Cleared only after Reset, which still reads it. After Dispose, Connected,
            // CurrentRuntimeState and OnNewRuntimeState dereference a null field.
            this.notificationInfo = null;

            // unregister from the localDOM proxyDictionary
            if (this.deviceID != IDGenerator.Empty && this.SessionDataDistributor.DeviceProxyDictionary.ContainsKey(deviceID))
            {
                this.SessionDataDistributor.DeviceProxyDictionary.Remove(deviceID);
            }
            
            base.Dispose();
        }

        /// <summary>
        /// Gets the ID of the device.
        /// </summary>
        public int DeviceID
        {
            get {
                #region L_CHECK_INITIALIZED
                #endregion L_CHECK_INITIALIZED
                
                return deviceID;
            }
        }
        
        /// <summary>
        /// Gets whether the proxy is connected to a server or not
        /// </summary>
        public override bool Connected
        {
            get
            {
                // Without active runtime state notifications the proxy reports itself
                // disconnected, whatever the base class says.
                if (this.notificationInfo.Activated == false)
                {
                    return false;
                }
                return base.Connected;
            }
        }

        /// <summary>
        /// If a data object is detached from a proxy, it is checked if all notifications of a data object can be deactivated.
        /// </summary>
        /// <param name="dataObject">Object to detach.</param>
        public override void DetachDataObject(IHmiDataObject dataObject)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            // The count is read before the base call, so 1 means this detach removes the object's
            // last attachment. Only then are its notifications switched off.
            if (AttachCount(dataObject) == 1)
            {
                DeviceProxyObjectActivation deviceProxyActivation = GetProxyObjectActivation(dataObject) as DeviceProxyObjectActivation;
                deviceProxyActivation.CheckNotificationsOff();
            }
            
            base.DetachDataObject(dataObject);
        }

        /// <summary>
        /// Instantiates a specific ProxyObjectActivation  and returns it.
        /// </summary>
        /// <returns></returns>
        public override ProxyObjectActivation CreateProxyObjectActivation()
        {
            return new DeviceProxyObjectActivation(this);
        }

        /// <summary>
        /// Reactivates all connections with this proxies, which are activated (stored in activation objects).
        /// </summary>
        public override void ReactivateAllNotifications()
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            base.ReactivateAllNotifications();

            // Only proxies with at least one active listener are switched back on. The project
            // check keeps a proxy from an earlier project from subscribing on the current one.
            if (this.notificationInfo.DelegateCount > 0)
            {
                // only reactivate if the proxy was registered with the current project
                if (this.ProjectGuid == this.SessionDataDistributor.ProjectGuid)
                {
                    notificationInfo.Activated = this.SessionDataDistributor.ActivateRuntimeStateNotification(this.DeviceID, true);
                }
            }
        }

        /// <summary>
        /// Activates all Notifications of a proxy.
        /// </summary>
        /// <param name="dataObject">The <see cref="IHmiDataObject"/> that requests the activation/deactivation.</param>
        /// <param name="activate">Parameter which determines if the active should be activated or deactivated.</param>
        public override void ActivateAllNotifications(IHmiDataObject dataObject, bool activate)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            // The base activation runs first, then the runtime state subscription that this proxy
            // adds.
            base.ActivateAllNotifications(dataObject, activate);

            this.ActivateRuntimeStateNotification(dataObject, activate);
        }

        /// <summary>
        /// Resets a proxy so that it is not connected to the core server.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();

            // deactivate device notification
            if (this.notificationInfo.DelegateCount > 0 && this.notificationInfo.Activated)
            {
                // The flag is the negation of the server's answer, so a failed switch-off leaves
                // Activated true and a later Reset or zero count tries again. Reset leaves
                // DelegateCount as it is, so ReactivateAllNotifications can switch notifications
                // back on.
                this.notificationInfo.Activated = !this.SessionDataDistributor.ActivateRuntimeStateNotification(this.deviceID, false);
            }
        }
        
        /// <summary>
        /// Returns an instance of the given device. The first time this method is called with a specific ID the device proxy instance is created.
        /// The second time a reference to the first created instance of a device proxy with the given ID is returned.
        /// </summary>
        /// <param name="dataObject"><see cref="IHmiDataObject"/> for access of entity.</param>
        /// <param name="sessionDataDistributor">session.</param>
        /// <param name="deviceID">ID of the device which initiates the request.</param>
        /// <returns>A reference to the DeviceProxy instance of the device with the ID in parameter deviceID.</returns>
        public static DeviceProxy GetInstance(IHmiDataObject dataObject, SessionDataDistributor sessionDataDistributor, int deviceID)
        {
            #region L_CHECK_INITIALIZED
            DeviceProxy deviceProxy = null;
            // Returns null for the empty device ID or a missing data object or distributor, so
            // callers must handle null.
            if (deviceID != IDGenerator.Empty && sessionDataDistributor != null && dataObject != null)
            #endregion L_CHECK_INITIALIZED
            {
                // Shortening the access to the proxy dictionary by storing the Proxy in the local var.
                
                if (sessionDataDistributor.DeviceProxyDictionary.TryGetValue(deviceID, out deviceProxy))
                {
                    // An existing proxy is shared: each distributor holds one proxy per device ID,
                    // and each caller only adds its data object.
                    deviceProxy.AttachDataObject(dataObject);
                }
                else
                {
                    deviceProxy = new DeviceProxy(deviceID, sessionDataDistributor);
                    deviceProxy.AttachDataObject(dataObject);

                    // Stored only after the data object is attached, so the dictionary never holds
                    // a proxy without one.
                    sessionDataDistributor.DeviceProxyDictionary[deviceID] = deviceProxy;
                }
            }

            return deviceProxy;
        }

        /// <summary>
        /// Retrieves the current <see cref="RuntimeState"/> of the device
        /// </summary>
        public RuntimeState CurrentRuntimeState
        {
            get {
                #region L_CHECK_INITIALIZED
                #endregion L_CHECK_INITIALIZED
                
                // The cached state is used only while notifications are active. Connected is false
                // whenever Activated is false, so on that path a NO_COMMUNICATION state stamped
                // with the current UTC time is always built. The server is only queried when
                // notifications are active and nothing is cached yet.
                if (this.notificationInfo.LastRuntimeState == null || this.notificationInfo.Activated == false)
                {
                    if (!this.Connected)
                    {
                        notificationInfo.LastRuntimeState = new RuntimeState(DeviceID,
                                                                             DateTime.UtcNow,
                                                                             QualityEnum.OUT_OF_SERVICE,
                                                                             RuntimeStateEnum.NO_COMMUNICATION);
                    }
                    else
                    {
                        notificationInfo.LastRuntimeState = this.SessionDataDistributor.GetCurrentRuntimeState(this.DeviceID);
                    }
                }

                return notificationInfo.LastRuntimeState;
            }

        }

        public void ActivateRuntimeStateNotification(IHmiDataObject dataObject, bool activate)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            // get HMI object activation object, determines current activation state of object
            DeviceProxyObjectActivation deviceProxyActivation = GetProxyObjectActivation(dataObject) as DeviceProxyObjectActivation;

            if (deviceProxyActivation != null)
            {
                // activate notification
                bool result = deviceProxyActivation.ActivateRuntime(activate);

                // The delegate count changes only when this data object's own activation state
                // actually changed. A repeated activate or deactivate from the same object
                // therefore cannot push the count up or down twice.
                if (result == true)
                {
                    result = this.notificationInfo.ChangeDelegateCount(activate);

                    // sanity check:
                    if (result == false && logger.IsErrorEnabled)
                    {
                        logger.Error("Error during change of delegatecount");
                    }

                    if (this.notificationInfo.DelegateCount > 0 && this.notificationInfo.Activated == false)
                    {
                        // Activated holds the server's answer, so if switching on fails, the next
                        // activation change tries again while the count is above zero.
                        this.notificationInfo.Activated = this.SessionDataDistributor.ActivateRuntimeStateNotification(this.DeviceID, true);
                    }
                    else if (this.notificationInfo.DelegateCount == 0 && this.notificationInfo.Activated)
                    {
                        // Activated stays true if the server refuses the switch-off, so the next
                        // activation change that leaves the count at zero retries it.
                        this.notificationInfo.Activated = !this.SessionDataDistributor.ActivateRuntimeStateNotification(this.DeviceID, false);
                    }
                }
            }
        }

        /// <summary>
        /// Fires <see cref="RuntimeStateChangedEvent"/> and changes the current <see cref="RuntimeState"/> of the device
        /// </summary>
        /// <param name="runtimeState">The <see cref="RuntimeState"/> to set</param>
        public void OnNewRuntimeState(RuntimeState runtimeState)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            // Stored even when no handler is registered, so CurrentRuntimeState returns it while
            // notifications stay active.
            notificationInfo.LastRuntimeState = runtimeState;

            if (this.RuntimeStateChangedEvent != null)
            {
                this.RuntimeStateChangedEvent(this, new RuntimeStateChangedEventArgs(runtimeState));
            }
        }

        public override void OnProjectStatusChanged(ProjectStatus projectStatus)
        {
            base.OnProjectStatusChanged(projectStatus);

            // Any status change drops the cached state, so the next read of CurrentRuntimeState
            // fetches or synthesizes a fresh one.
            this.notificationInfo.LastRuntimeState = null;
        }

        /// <summary>
        /// Gets the observed measurement points of the device.
        /// </summary>
        public List<int> AssociatedMeasuringPointIDs
        {
            get {
                #region L_CHECK_INITIALIZED
                #endregion L_CHECK_INITIALIZED
                
                if ((this.deviceID != IDGenerator.Empty) && this.SessionDataDistributor != null)
                {
                    return this.SessionDataDistributor.GetAssociatedMeasuringPointIDsForDevice(this.deviceID);
                }
                return new List<int>();
            }

        }
        /// <summary>
        /// Gets all device commands of this device.
        /// </summary>
        public List<DeviceCommand> DeviceCommands
        {
            get {
                #region L_CHECK_INITIALIZED
                #endregion L_CHECK_INITIALIZED
                
                if ((this.deviceID != IDGenerator.Empty) && this.SessionDataDistributor != null)
                {
                    return this.SessionDataDistributor.GetDeviceCommands(this.deviceID);
                }
                // Unlike AssociatedMeasuringPointIDs, which returns an empty list, this returns
                // null, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// Executes a device command of the device.
        /// </summary>
        /// <param name="commandID">ID of a device command of the device.</param>
        /// <param name="commandText">Text of the device command.</param>
        /// <returns><code>True</code> if the command was executed, <code>False</code> if not.</returns>
        public bool ExecuteDeviceCommand(int commandID, string commandText, string user, string password)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            // Short-circuits: for the empty ID or a missing distributor it returns false without
            // contacting the server.
            return ((this.deviceID != IDGenerator.Empty) && this.SessionDataDistributor != null && this.SessionDataDistributor.ExecuteDeviceCommand(this.deviceID, commandID, commandText, user, password));
        }

        /// <summary>
        /// Registers a listener for this proxy for device runtime events.
        /// </summary>
        /// <param name="deviceProxyListener">The listener, which will get the device runtime events.</param>
        public void RegisterEvents(IDeviceProxyListener deviceProxyListener)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            // The listener must not be null; binding its method to a delegate throws on null.
            // Registering the same listener twice makes it receive each event twice.
            this.RuntimeStateChangedEvent += new EventHandler<RuntimeStateChangedEventArgs>(deviceProxyListener.OnNewRuntimeState);
        }

        /// <summary>
        /// Deregisters a listener for this proxy for device runtime events.
        /// </summary>
        /// <param name="deviceProxyListener">The listener, which should not get the device runtime events anymore.</param>
        public void UnregisterEvents(IDeviceProxyListener deviceProxyListener)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            // Removes one matching registration of the same listener method. Unregistering a
            // listener that was never registered leaves the event unchanged.
            this.RuntimeStateChangedEvent -= new EventHandler<RuntimeStateChangedEventArgs>(deviceProxyListener.OnNewRuntimeState);
        }

        #endregion Method
    }
    #endregion public class DeviceProxy : BaseProxy
}
