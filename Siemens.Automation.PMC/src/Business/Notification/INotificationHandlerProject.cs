/*
 * Project-side notifications: events for marking, opening and selecting items and for project
 * changes, plus subscriptions keyed by type or object notification flags.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    using System;
    using System.Collections.Generic;
    using Siemens.Automation.PMC.Business.Commands;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls.Navigation;

    public interface INotificationHandlerProject : System.IServiceProvider
    {
        event EventHandler<HandlesEventArgs> MarkHandles;

        event EventHandler<ProjectModifiedEventArgs> ProjectModified;

        event EventHandler<ContextEventArgs> SetCurrentHandle;

        event EventHandler<OpenItemEventArgs> OpenHandle;

        /// <summary>
        /// Every Subscribe returns an IDisposable tied to that subscription, and callbacks default
        /// to DispatchType.Post.
        /// </summary>
        IDisposable Subscribe(TypeNotification notificationType, Action<TypeChanges> callback, DispatchType dispatchType = DispatchType.Post);

        /// <summary>
        /// Without a handle, the callback receives a batch of ObjectChanges.
        /// </summary>
        IDisposable Subscribe(ObjectNotification notificationType, Action<IEnumerable<ObjectChanges>> callback, DispatchType dispatchType = DispatchType.Post);

        /// <summary>
        /// With a handle, the callback receives a single ObjectChanges for that item.
        /// </summary>
        IDisposable Subscribe(IProjectItemHandle handle, ObjectNotification notificationType, Action<ObjectChanges> callback, DispatchType dispatchType = DispatchType.Post);
    }
}
