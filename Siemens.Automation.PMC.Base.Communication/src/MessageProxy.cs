using System;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;


using log4net;

using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.Enums.Messages;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Datatypes.Events;
using Siemens.Automation.PMC.Base.Communication;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;

namespace Siemens.Automation.PMC.Base.Communication
{
    #region public class MessageProxy : BaseProxy

    public class MessageProxy : BaseProxy
    {
        #region Attributes
        private static readonly ILog logger = LogManager.GetLogger(EDIProxy.GetLoggerName(MethodInfo.GetCurrentMethod()));

        private MsgProxyNotificationInfo msgNotificationInfo;
        private MsgProxyNotificationInfo msmsgNotificationInfo;

        private int[] entityIDs;

        private int collectorID;
        private bool usedCollector;
        private string entityIDsString;
        #endregion Attributes

        #region Events
        /// <summary>
        /// Infrastructure for <see cref="MessageChangedEvent"/>
        /// </summary>
        private event EventHandler<MessageRuntimeChangedEventArgs> MessageChangedEvent;
        /// <summary>
        /// Infrastructure for <see cref="MostSignificantMessageChangedEvent"/>
        /// </summary>
        private event EventHandler<MessageRuntimeChangedEventArgs> MostSignificantMessageChangedEvent;

        #endregion Events

        #region Constructors

        protected MessageProxy(int[] entityIDs, string entityIDsString, SessionDataDistributor sessionDataDistributor)
            : base(sessionDataDistributor)
        {
            this.entityIDs = entityIDs;
            this.entityIDsString = entityIDsString;

#if DEBUG
            Debug.WriteLine("Message Proxy created with ID: " + entityIDsString);
#endif

            if (entityIDs.Length > 1)
            {
                // selected collector with more that one ID - needs a message collector
                usedCollector = true;
                collectorID = sessionDataDistributor.CreateNewMessageCollector(entityIDs);
            }
            else
            {
                // selected collector with only one ID - no need of a collector
                usedCollector = false;
                collectorID = entityIDs[0];
            }

            msgNotificationInfo = new MsgProxyNotificationInfo();
            msmsgNotificationInfo = new MsgProxyNotificationInfo();
        }

        /// <summary>
        /// Destructor destroys a messageproxy instance.
        /// </summary>
        ~MessageProxy()
        {
#if DEBUG
            Debug.WriteLine("Message Proxy destroyed with ID: " + entityIDsString);
#endif
        }

        #endregion Constructors


        #region Methods

        public override void Dispose()
        {
            // reset the proxy (deactivate proxy)
            Reset();

            msgNotificationInfo = null;
            msmsgNotificationInfo = null;

            if (this.SessionDataDistributor.MessageProxyDictionary.ContainsKey(entityIDsString))
            {
                this.SessionDataDistributor.MessageProxyDictionary.Remove(entityIDsString);
            }

            List<MessageProxy> fitList = null;
            if (this.SessionDataDistributor.MessageProxyCollectorDictionary.TryGetValue(collectorID, out fitList) && fitList != null)
            {
                if (fitList.Contains(this))
                {
                    fitList.Remove(this);
                }
            }
            if (usedCollector)
            {
                this.SessionDataDistributor.DestroyMessageCollector(collectorID);
            }

            base.Dispose();
        }

        /// <summary>
        /// Gets the id of the message collector that is used by the message proxy. If the proxy is associated with one entity the id of the collector is equal to entityID (see CollectorId).
        /// </summary>
        public int CollectorID
        {
            get {
                #region L_CHECK_INITIALIZED
                #endregion L_CHECK_INITIALIZED
                return collectorID;
            }
        }

        /// <summary>
        /// If a data object is detached from a message proxy, it is checked if all notifications of a data object can be deactivated.
        /// </summary>
        /// <param name="dataObject">Object to detach.</param>
        public override void DetachDataObject(IHmiDataObject dataObject)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            if (AttachCount(dataObject) == 1)
            {
                MsgProxyObjectActivation msgProxyActivation = GetProxyObjectActivation(dataObject) as MsgProxyObjectActivation;
                msgProxyActivation.CheckNotificationsOff();
            }

            base.DetachDataObject(dataObject);
        }

        /// <summary>
        /// Instantiates a specific ProxyObjectActivation  and returns it.
        /// </summary>
        /// <returns></returns>
        public override ProxyObjectActivation CreateProxyObjectActivation()
        {
            return new MsgProxyObjectActivation(this);
        }

        /// <summary>
        /// Reactivates all connections with this proxies, which are activated (stored in activation objects).
        /// </summary>
        public override void ReactivateAllNotifications()
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            base.ReactivateAllNotifications();

            if (msgNotificationInfo.DelegateCount > 0)
            {
                // only reactivate if the proxy was registered with the current project
                if (this.ProjectGuid == this.SessionDataDistributor.ProjectGuid)
                {
                    msgNotificationInfo.Activated = this.SessionDataDistributor.ActivateMessageNotification(this.collectorID, true);
                }
            }

            if (msmsgNotificationInfo.DelegateCount > 0)
            {
                // only reactivate if the proxy was registered with the current project
                if (this.ProjectGuid == this.SessionDataDistributor.ProjectGuid)
                {
                    msmsgNotificationInfo.Activated = this.SessionDataDistributor.ActivateMostSignificantMessageNotifications(this.collectorID, true);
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

            base.ActivateAllNotifications(dataObject, activate);

            ActivateMessageNotifications(dataObject, activate);
            ActivateMostSignificantMessageNotification(dataObject, activate);
        }

        public void ActivateMessageNotifications(IHmiDataObject dataObject, bool activate)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            // get HMI object activation object, determines current activation state of object
            MsgProxyObjectActivation msgProxyActivation = GetProxyObjectActivation(dataObject) as MsgProxyObjectActivation;

            if (msgProxyActivation != null)
            {
                // activate notification
                bool result = msgProxyActivation.ActivateMessages(false, activate);

                if (result == false && logger.IsErrorEnabled)
                {
                    logger.Error("Proxy was activated/deactivated second time");
                }

                result = msgNotificationInfo.ChangeDelegateCount(activate);

                // sanity check:
                if (result == false && logger.IsErrorEnabled)
                {
                    logger.Error("Error during change of delegatecount");
                }

                if (msgNotificationInfo.DelegateCount > 0 && msgNotificationInfo.Activated == false)
                {
                    msgNotificationInfo.Activated = this.SessionDataDistributor.ActivateMessageNotification(this.collectorID, true);
                }
                else if (msgNotificationInfo.DelegateCount == 0 && msgNotificationInfo.Activated)
                {
                    msgNotificationInfo.Activated = !this.SessionDataDistributor.ActivateMessageNotification(this.collectorID, false);
                }
            }
        }

        public void ActivateMostSignificantMessageNotification(IHmiDataObject dataObject, bool activate)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            // get HMI object activation object, determines current activation state of object
            MsgProxyObjectActivation msgProxyActivation = GetProxyObjectActivation(dataObject) as MsgProxyObjectActivation;

            if (msgProxyActivation != null)
            {
                // activate notification
                bool result = msgProxyActivation.ActivateMessages(true, activate);

                if (result == false)
                {
                    // No error message in this case when deactivating
                    // This is possible if MostSignificantMessageNotification is not used by a active HmiDataObject. This is not an error.
                    if (activate && logger.IsErrorEnabled) logger.Error("Proxy was activated/deactivated second time");
                }

                result = msmsgNotificationInfo.ChangeDelegateCount(activate);

                // sanity check:
                if (result == false)
                {
                    // No error message in this case when deactivating
                    // This is possible if MostSignificantMessageNotification is not used by a active HmiDataObject. This is not an error.
                    if (activate && logger.IsErrorEnabled) logger.Error("Error during change of delegatecount");
                }

                if (msmsgNotificationInfo.DelegateCount > 0 && msmsgNotificationInfo.Activated == false)
                {
                    msmsgNotificationInfo.Activated = this.SessionDataDistributor.ActivateMostSignificantMessageNotifications(this.collectorID, true);
                }
                else if (msmsgNotificationInfo.DelegateCount == 0 && msmsgNotificationInfo.Activated)
                {
                    msmsgNotificationInfo.Activated = !this.SessionDataDistributor.ActivateMostSignificantMessageNotifications(this.collectorID, false);
                }
            }
        }

        public override void OnProjectStatusChanged(ProjectStatus projectStatus)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            base.OnProjectStatusChanged(projectStatus);

            switch (projectStatus)
            {
                default:
                    {
                        // do nothing here
                        break;
                    }
                case ProjectStatus.ServerOffline:
                case ProjectStatus.DownloadStart:
                case ProjectStatus.UserLoggedOff:
                    {
                        // if the server goes off-line or a download will proceed, we reset the last recorded values
                        msgNotificationInfo.LastMessage = null;
                        msmsgNotificationInfo.LastMessage = null;
                        
                        break;
                    }
                case ProjectStatus.ServerOnline:
                case ProjectStatus.UserLoggedIn:
                case ProjectStatus.DownloadEnd:
                    {
                        if (usedCollector)
                        {                            
                            List<MessageProxy> fitList = null;
                            if (this.SessionDataDistributor.MessageProxyCollectorDictionary.TryGetValue(collectorID, out fitList) && fitList != null)
                            {
                                if (fitList.Contains(this))
                                {
                                    fitList.Remove(this);
                                }
                            }

                            // recreate collector if necessary (collector is created during construction
                            collectorID = this.SessionDataDistributor.CreateNewMessageCollector(entityIDs);

                            if (!this.SessionDataDistributor.MessageProxyCollectorDictionary.ContainsKey(collectorID))
                            {
                                this.SessionDataDistributor.MessageProxyCollectorDictionary[collectorID] = new List<MessageProxy>();
                            }

                            this.SessionDataDistributor.MessageProxyCollectorDictionary[collectorID].Add(this);
                        }
                        
                        // if the server goes on-line or download is finished we reset the last recorded values
                        // we do the reset also when downloading ends, for the case that no server is insyallled on a hmi client
                        msgNotificationInfo.LastMessage = null;
                        msmsgNotificationInfo.LastMessage = null;
                        
                        break;
                    }
            }
        }

        /// <summary>
        /// Resets a proxy so that it is not connected to the core server
        /// </summary>
        protected override void Reset()
        {
            base.Reset();

            if (msgNotificationInfo.DelegateCount > 0 && msgNotificationInfo.Activated)
            {
                msgNotificationInfo.Activated = !this.SessionDataDistributor.ActivateMessageNotification(this.collectorID, false);
            }

            if (msmsgNotificationInfo.DelegateCount > 0 && msmsgNotificationInfo.Activated)
            {
                msmsgNotificationInfo.Activated = !this.SessionDataDistributor.ActivateMostSignificantMessageNotifications(this.collectorID, false);
            }
        }

        public static MessageProxy GetInstance(IHmiDataObject dataObject, SessionDataDistributor sessionDataDistributor, int entityID)
        {
            // prepare result
            int[] entityIDs = new int[1];
            entityIDs[0] = entityID;

            return GetInstance(dataObject, sessionDataDistributor, entityIDs);
        }

        public static MessageProxy GetInstance(IHmiDataObject dataObject, SessionDataDistributor sessionDataDistributor, int[] entityIDs)
        {
            #region L_CHECK_INITIALIZED
            MessageProxy messageProxy = null;
            if (sessionDataDistributor != null && dataObject != null)
            #endregion L_CHECK_INITIALIZED
            {
                string hash = CalculateHashString(entityIDs);

                if (sessionDataDistributor.MessageProxyDictionary.TryGetValue(hash, out messageProxy))
                {
                    messageProxy.AttachDataObject(dataObject);
                }
                else
                {
                    messageProxy = new MessageProxy(entityIDs, hash, sessionDataDistributor);
                    messageProxy.AttachDataObject(dataObject);

                    sessionDataDistributor.MessageProxyDictionary[hash] = messageProxy;

                    if(!sessionDataDistributor.MessageProxyCollectorDictionary.ContainsKey(messageProxy.CollectorID))
                    {
                        sessionDataDistributor.MessageProxyCollectorDictionary[messageProxy.CollectorID] = new List<MessageProxy>();
                    }

                    sessionDataDistributor.MessageProxyCollectorDictionary[messageProxy.CollectorID].Add(messageProxy);
                }
            }

            // get result
            return messageProxy;
        }

        /// <summary>
        /// Returns all active messages for selected entities.
        /// </summary>
        /// <returns>all active messages for selected entities</returns>
        public MessageRuntime[] GetCurrentMessages()
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            return this.SessionDataDistributor.GetCurrentMessages(this.collectorID);
        }

        public int GetNumberMessages(DateTime startOfInterval, DateTime endOfInterval)
        {
#region L_CHECK_INITIALIZED
#endregion L_CHECK_INITIALIZED

            return this.SessionDataDistributor.GetNumberMessages(this.collectorID, startOfInterval, endOfInterval);
        }

        public MessageRuntime[] GetMessages(DateTime startOfInterval, DateTime endOfInterval, uint maxRows)
        {
#region L_CHECK_INITIALIZED
#endregion L_CHECK_INITIALIZED

            return this.SessionDataDistributor.GetMessages(this.collectorID, startOfInterval, endOfInterval, maxRows);
        }

        /// <summary>
        /// Returns the message which is currently active with the highest priority.
        /// </summary>
        public MessageRuntime CurrentMostSignificantMessage
        {
            get {
                #region L_CHECK_INITIALIZED
                #endregion L_CHECK_INITIALIZED

                if (msmsgNotificationInfo.LastMessage == null || msmsgNotificationInfo.Activated == false)
                {
                    msmsgNotificationInfo.LastMessage = this.SessionDataDistributor.GetMostSignificantMessageForEntity(this.collectorID);
                }

                return msmsgNotificationInfo.LastMessage;
            }

        }

        public bool AcknowledgeMessage(MessageRuntime message)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            return this.SessionDataDistributor.AcknowledgeMessage(message);
        }

        /// <summary>
        /// Acknowledges a message for a particular source
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        public bool AcknowledgeMessage(int messageId, int sourceId)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            return this.SessionDataDistributor.AcknowledgeMessage(messageId, sourceId);            
        }


        /// <summary>
        /// Removes a message for a specific source by force
        /// </summary>
        /// <param name="messageId"></param>
        /// <param name="sourceId"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool ForceRemoveMessage(int messageId, int sourceId, string user, string password)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            return this.SessionDataDistributor.ForceRemoveMessage(messageId, sourceId, user, password);
        }

        /// <summary>
        /// Stores the message and fires event that notifies the attached HmiDataObjects that a new message occurred.
        /// </summary>
        /// <param name="messageRuntime">Message Runtime.</param>
        public void OnNewMessage(MessageRuntime messageRuntime)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            msgNotificationInfo.LastMessage = messageRuntime;

            if (this.MessageChangedEvent != null)
            {
                this.MessageChangedEvent(this, new MessageRuntimeChangedEventArgs(messageRuntime));
            }
        }

        /// <summary>
        /// Stores the message and fires event that notifies the attached HmiDataObjects that a new (most significant) message occurred.
        /// </summary>
        /// <param name="messageRuntime">Message Runtime.</param>
        public void OnNewMostSignificantMessage(MessageRuntime messageRuntime)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            msmsgNotificationInfo.LastMessage = messageRuntime;

            if (this.MostSignificantMessageChangedEvent != null)
            {
                this.MostSignificantMessageChangedEvent(this, new MessageRuntimeChangedEventArgs(messageRuntime));
            }
        }

        /// <summary>
        /// Gets a message category entity.
        /// </summary>
        /// <param name="categoryID">Id of the message category.</param>
        /// <returns>Corresponding message category.</returns>
        public MessageCategory GetMessageCategory(int categoryID)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            MessageCategory category;
            if (categoryID != 0)
            {
                if (!this.SessionDataDistributor.MessageCategoryDictionary.TryGetValue(categoryID, out category))
                {
                    category = this.SessionDataDistributor.GetMessageCategory(categoryID);
                }
            }
            else
            {
                category = MessageCategory.Create(MessageCategoryTypeEnum.LOGGING);
            }
            return category;
        }

        /// <summary>
        /// Registers the given <see cref="IMessageProxyListener"/> to the <see cref="MessageChangedEvent"/> and <see cref="MostSignificantMessageChangedEvent"/> (<b>AddRange</b> operation).
        /// </summary>
        /// <param name="messageListener">Listener to register.</param>
        public void RegisterEvents(IMessageProxyListener messageListener)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            if (messageListener != null)
            {
                this.MessageChangedEvent += new EventHandler<MessageRuntimeChangedEventArgs>(messageListener.OnNewMessage);
                this.MostSignificantMessageChangedEvent += new EventHandler<MessageRuntimeChangedEventArgs>(messageListener.OnNewMostSignificantMessage);
            }
        }

        /// <summary>
        /// Unregisters the given <see cref="IMessageProxyListener"/> from the <see cref="MessageChangedEvent"/> and <see cref="MostSignificantMessageChangedEvent"/> (<b>RemoveRange</b> operation).
        /// </summary>
        /// <param name="messageListener">Listener to unregister.</param>
        public void UnregisterEvents(IMessageProxyListener messageListener)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED

            if (messageListener != null)
            {
                this.MessageChangedEvent -= new EventHandler<MessageRuntimeChangedEventArgs>(messageListener.OnNewMessage);
                this.MostSignificantMessageChangedEvent -= new EventHandler<MessageRuntimeChangedEventArgs>(messageListener.OnNewMostSignificantMessage);
            }
        }
        #endregion Methods
        #region Helper methods
        // CalculateHashString stores the ids of the entities in an easy way in an string. It sorts the ids and builds a string like this:
        // ids seperated by "-".  Example: 4-8-21-33
        // If a directive from the scripting has multiple Ids, e.g. (,4-8-21-33) it will get the same Hash String from a script with the same Ids:
        // ex: ProxyDictionary[4-8-21-33] = new DeviceProxy(...);
        // ex: ProxyDictionary[4-8-21-33] = new MessageProxy(...);
        // ex: ProxyDictionary[4-8-21-33] = new RecordProxy(...);
        //
        // The user often is working on different screens with the same Ids.
        // If the script calls GetInstance() the dictionary is searchen for the Key (HashString). If the IDs are existing in some different order
        // then the dictionary will produce the same hashstring like a different script which has the same IDs but in different order:
        // (,8-21-33-4) This has no influence on the behaviour. It is better for performance because so there will be not two DeviceProxies in the dictionary
        // with the same requesting Ids.
        private static string CalculateHashString(int[] entityIDs)
        {
            #region L_CHECK_INITIALIZED
            #endregion L_CHECK_INITIALIZED
            
            // Sorting is needed. Then servers and screens can exchange the arrays without changing the order of the ids.
            Array.Sort(entityIDs);
            // System.Text.StringBuilder in this function
            // because of performance performance to prevent memory fragmentation
            // thus referenced inline for time critical code
            System.Text.StringBuilder hashBuilder = new System.Text.StringBuilder();

#if DEBUG
            if(entityIDs.Length < 1)
            {
                Debug.WriteLine("Error - deviceIDs cols has length < 1 ");
            }
#endif
            for (int i = 0; i < entityIDs.Length; ++i)
            {
                if (i != 0)
                {
                    hashBuilder.Append("-");
                }
                hashBuilder.Append(entityIDs[i]);
            }
            return hashBuilder.ToString();
        }
        #endregion
    }

    #endregion public class MessageProxy : BaseProxy
    
}
