/*
 * Internal firing side of project notifications. Each Fire method reports one kind of change,
 * usually with the item handle and its old and new values, so the callbacks registered through
 * INotificationHandlerProject can be reached; Unsubscribe removes a Subscription again.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    using System.Collections.Generic;
    using Siemens.Automation.PMC.Business.Commands;
    using Tags = Siemens.Automation.PMC.Business.Devices.Tags;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls.Navigation;

    internal interface INotificationHandlerProjectProvider
    {
        void FireProjectModified();

        /// <summary>
        /// Add and remove notifications carry the affected handles together with their indices
        /// within the given Index.
        /// </summary>
        void FireItemAdded(Index index, IEnumerable<IProjectItemHandle> handles, IEnumerable<int> insertedItemIndices);

        void FireItemRemoved(Index index, IEnumerable<IProjectItemHandle> handles, IEnumerable<int> removedItemIndeces);

        void FireItemNameChanged(IProjectItemHandle handle, string oldName, string newName);

        /// <summary>
        /// Edit status, item state, tags, communication value and value changes each pass the old
        /// and the new value.
        /// </summary>
        void FireItemEditStatusChanged(IProjectItemHandle handle, EditStatusEnum oldEditStatus, EditStatusEnum newEditStatus);

        void FireItemProjectItemStateChanged(IProjectItemHandle handle, ProjectItemState oldEditStatus, ProjectItemState newEditStatus);

        void FireItemTagsChanged(IProjectItemHandle handle, Tags.TagsType tagsType, Tags oldTags, Tags newTags);

        void FireItemCommunicationValueChanged(IProjectItemHandle handle, string name, object oldValue, object newValue);

        void FireItemValueChanged(IProjectItemHandle handle, IProperty property, IParameterSetItemValue oldValue, IParameterSetItemValue newValue);

        /// <summary>
        /// Link notifications name the target object and the relation that was added or removed.
        /// </summary>
        void FireLinkAdded(IProjectItemHandle handle, ObjectId targetId, RelationId relationId);

        void FireLinkRemoved(IProjectItemHandle handle, ObjectId targetId, RelationId relationId);

        /// <summary>
        /// Marking, setting the current context and opening items correspond to the MarkHandles,
        /// SetCurrentHandle and OpenHandle events on the project interface.
        /// </summary>
        void FireMarkHandles(IProjectItemHandle[] handles);

        void FireSetCurrentContext(NavigationContext navigationContext, NavigationCommand navigationCommand);

        void FireOpenItem(IProjectItemHandle[] handles);

        void Unsubscribe(Subscription subscription);

    }
}
