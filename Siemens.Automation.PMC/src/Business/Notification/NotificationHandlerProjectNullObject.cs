using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using Tags = Siemens.Automation.PMC.Business.Devices.Tags;

namespace Siemens.Automation.PMC.Business.Notification
{
    /// <summary>
    /// Stands in where no project or handler is there: notifications go nowhere, subscriptions
    /// never fire.
    /// </summary>
    internal class NotificationHandlerProjectNullObject : INotificationHandlerProject, INotificationHandlerProjectProvider
    {
        public event EventHandler<HandlesEventArgs> MarkHandles { add { } remove { } }
        public event EventHandler<ProjectModifiedEventArgs> ProjectModified { add { } remove { } }
        public event EventHandler<ContextEventArgs> SetCurrentHandle { add { } remove { } }
        public event EventHandler<OpenItemEventArgs> OpenHandle { add { } remove { } }

        public IDisposable Subscribe(TypeNotification notificationType, Action<TypeChanges> callback, DispatchType dispatchType = DispatchType.Post) { return new Disposable(null); }
        public IDisposable Subscribe(ObjectNotification notificationType, Action<IEnumerable<ObjectChanges>> callback, DispatchType dispatchType = DispatchType.Post) { return new Disposable(null); }
        public IDisposable Subscribe(IProjectItemHandle handle, ObjectNotification notificationType, Action<ObjectChanges> callback, DispatchType dispatchType = DispatchType.Post) { return new Disposable(null); }

        public void FireProjectModified() { }
        public void FireItemAdded(Index index, IEnumerable<IProjectItemHandle> handles, IEnumerable<int> insertedItemIndices) { }
        public void FireItemRemoved(Index index, IEnumerable<IProjectItemHandle> handles, IEnumerable<int> removedItemIndeces) { }
        public void FireItemNameChanged(IProjectItemHandle handle, string oldName, string newName) { }
        public void FireItemEditStatusChanged(IProjectItemHandle handle, EditStatusEnum oldEditStatus, EditStatusEnum newEditStatus) { }
        public void FireItemProjectItemStateChanged(IProjectItemHandle handle, ProjectItemState oldEditStatus, ProjectItemState newEditStatus) { }
        public void FireItemTagsChanged(IProjectItemHandle handle, Tags.TagsType tagsType, Tags oldTags, Tags newTags) { }
        public void FireItemCommunicationValueChanged(IProjectItemHandle handle, string name, object oldValue, object newValue) { }
        public void FireItemValueChanged(IProjectItemHandle handle, IProperty property, IParameterSetItemValue oldValue, IParameterSetItemValue newValue) { }
        public void FireLinkAdded(IProjectItemHandle handle, ObjectId targetId, RelationId relationId) { }
        public void FireLinkRemoved(IProjectItemHandle handle, ObjectId targetId, RelationId relationId) { }
        public void FireMarkHandles(IProjectItemHandle[] handles) { }
        public void FireSetCurrentContext(NavigationContext navigationContext, NavigationCommand navigationCommand) { }
        public void FireOpenItem(IProjectItemHandle[] handles) { }
        public void Unsubscribe(Subscription subscription) { }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }
    }
}
