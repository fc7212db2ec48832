/*
 * Gathers one disposable token per notification subscription or event handler, so a single Clear
 * or Dispose undoes all of them. Each Subscribe method registers with the project notification
 * handler, stores the returned or built token and returns this, so calls can be chained. Event
 * subscriptions get a token that removes the same delegate again. Both constructors set the
 * project handler that every Subscribe method uses.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Notification
{
    public class SubscriptionDisposers : IDisposable
    {
        private readonly INotificationHandlerApplication m_HandlerApplication;
        private readonly INotificationHandlerProject m_HandlerProject;

        /// <summary>
        /// Tokens are kept in the order the subscriptions were made, and Clear disposes them in
        /// that order.
        /// </summary>
        private readonly List<IDisposable> m_Disposers = new List<IDisposable>();
        /// <summary>
        /// Both handlers come from the given handler's services; the other constructor sets only
        /// the project handler and leaves the application handler null.
        /// </summary>
        public SubscriptionDisposers(INotificationHandler notificationHandler)
        {
            m_HandlerApplication = notificationHandler.GetService<INotificationHandlerApplication>();
            m_HandlerProject = notificationHandler.GetService<INotificationHandlerProject>();
        }
        public SubscriptionDisposers(INotificationHandlerProject notificationHandler)
        {
            m_HandlerProject = notificationHandler;
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Emptying the list after disposing means a second Clear or Dispose does nothing, and the
        /// object can take new subscriptions afterwards.
        /// </summary>
        public void Clear()
        {
            foreach (var disposer in m_Disposers)
            {
                disposer.Dispose();
            }
            m_Disposers.Clear();
        }

        /// <summary>
        /// Dispatch defaults to Post unless the caller asks for another type.
        /// </summary>
        public SubscriptionDisposers Subscribe(TypeNotification notificationType, Action<TypeChanges> callback, DispatchType dispatchType = DispatchType.Post)
        {
            m_Disposers.Add(m_HandlerProject.Subscribe(notificationType, callback, dispatchType));
            return this;
        }

        public SubscriptionDisposers Subscribe(ObjectNotification notificationType, Action<IEnumerable<ObjectChanges>> callback, DispatchType dispatchType = DispatchType.Post)
        {
            m_Disposers.Add(m_HandlerProject.Subscribe(notificationType, callback, dispatchType));
            return this;
        }

        public SubscriptionDisposers Subscribe(IProjectItemHandle handle, ObjectNotification notificationType, Action<ObjectChanges> callback, DispatchType dispatchType = DispatchType.Post)
        {
            m_Disposers.Add(m_HandlerProject.Subscribe(handle, notificationType, callback, dispatchType));
            return this;
        }

        public SubscriptionDisposers SubscribeMarkItems(EventHandler<HandlesEventArgs> callback)
        {
            // The token captures this exact callback, so disposing it detaches only this handler
            // from MarkHandles.
            m_Disposers.Add(new Disposable(() => m_HandlerProject.MarkHandles -= callback));
            m_HandlerProject.MarkHandles += callback;
            return this;
        }

        public SubscriptionDisposers SubscribeProjectModified(EventHandler<ProjectModifiedEventArgs> callback)
        {
            m_Disposers.Add(new Disposable(() => m_HandlerProject.ProjectModified -= callback));
            m_HandlerProject.ProjectModified += callback;
            return this;
        }

        public SubscriptionDisposers SubscribeSetCurrentHandle(EventHandler<ContextEventArgs> callback)
        {
            m_Disposers.Add(new Disposable(() => m_HandlerProject.SetCurrentHandle -= callback));
            m_HandlerProject.SetCurrentHandle += callback;
            return this;
        }

        public SubscriptionDisposers SubscribeOpenHandle(EventHandler<OpenItemEventArgs> callback)
        {
            m_Disposers.Add(new Disposable(() => m_HandlerProject.OpenHandle -= callback));
            m_HandlerProject.OpenHandle += callback;
            return this;
        }
    }
}
