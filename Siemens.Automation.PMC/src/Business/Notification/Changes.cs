/*
 * Describes notification payloads. TypeChanges reports collection-level operations with the
 * affected handles and optional insert positions. ObjectChanges reports changes to one object and
 * carries one optional data object per kind of change. ObjectChanges starts from the flags given
 * at construction, and code in the same assembly attaches data objects through the internal
 * setters. Reading NotificationType then merges in a flag for every attached data object. The
 * nested data classes are set only through their constructors and hold the before and after values
 * of each change.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// Package of changes which are notified by the notification service
    /// </summary>
    public class Changes {
        /// <summary>
        /// Base type with no state; it lets both payload kinds be passed around as one type.
        /// </summary>
        public Changes() {
        }
    }

    /// <summary>
    /// Collection of changes triggered by an explicit operation on the type collection
    /// </summary>
    [DebuggerDisplay("Handles Count={Handles.Length},NotificationType={NotificationType}")]
    public class TypeChanges : Changes {
        /// <summary>
        /// The collection of positions in which the items have been inserted
        /// </summary>
        public int[] InsertPositions { get; private set; }

        /// <summary>
        /// Handles of the object(s)
        /// </summary>
        public IProjectItemHandle[] Handles { get; private set; }

        public Index Index { get; private set; }

        public TypeNotification NotificationType { get; private set; }

        /// <summary>
        /// Handles is copied into a new array with ToArray, so later changes to the source sequence
        /// do not show here, and a null handles sequence makes ToArray throw ArgumentNullException.
        /// insertPositions is optional and stays null when omitted, so readers must check
        /// InsertPositions for null before use.
        /// </summary>
        public TypeChanges(Index index, IEnumerable<IProjectItemHandle> handles, TypeNotification notificationType, IEnumerable<int> insertPositions = null) {
            Handles = handles.ToArray();
            InsertPositions = insertPositions != null ? insertPositions.ToArray() : null;
            Index = index;
            NotificationType = notificationType;
        }
    }

    /// <summary>
    /// Collection of changes triggered by an explicit operation on a type object
    /// </summary>
    [DebuggerDisplay("Handle={Handle},NotificationType={NotificationType}")]
    public class ObjectChanges : Changes {
        /// <summary>
        /// Flags given at construction and never changed afterwards; the public NotificationType
        /// adds the flags implied by attached data objects on top of this value.
        /// </summary>
        private readonly ObjectNotification m_NotificationType;

        /// <summary>
        /// Handle of the object
        /// </summary>
        public IProjectItemHandle Handle { get; private set; }

        /// <summary>
        /// Type of the notification
        /// </summary>
        public ObjectNotification NotificationType {
            // Computed on every read, so attaching a data object after construction changes the
            // result. Example: created with ObjectNotification.None, then NameChanged and
            // LinkAdded set, the getter returns AfterItemNameChanged | AfterItemLinkAdded. Flags
            // passed to the constructor are kept even when the matching data object is null, and
            // OR leaves a flag that is already present unchanged.
            get {
                ObjectNotification result = m_NotificationType;
                if (EditStatusChanged != null) {
                    result |= ObjectNotification.AfterItemEditStatusChanged;
                }
                if (ProjectItemStateChanged != null) {
                    result |= ObjectNotification.AfterItemProjectItemStateChanged;
                }
                if (LinkAdded != null) {
                    result |= ObjectNotification.AfterItemLinkAdded;
                }
                if (LinkRemoved != null) {
                    result |= ObjectNotification.AfterItemLinkRemoved;
                }
                if (NameChanged != null) {
                    result |= ObjectNotification.AfterItemNameChanged;
                }
                if (TagsChanged != null) {
                    result |= ObjectNotification.AfterItemTagsChanged;
                }
                if (CommunicationValueChanged != null) {
                    result |= ObjectNotification.AfterItemCommunicationValueChanged;
                }
                if (ValueChanged != null) {
                    result |= ObjectNotification.AfterItemValueChanged;
                }
                return result;
            }
        }

        /// <summary>
        /// The argument for the ProjectItemStateChanged notification
        /// </summary>
        public ProjectItemStateChangedData ProjectItemStateChanged { get; internal set; }

        /// <summary>
        /// The argument for the EditStatusChanged notification
        /// </summary>
        public EditStatusChangedData EditStatusChanged { get; internal set; }

        /// <summary>
        /// The argument for the LinkAdded notification
        /// </summary>
        public LinkAddedData LinkAdded { get; internal set; }

        /// <summary>
        /// The argument for the LinkRemoved notification
        /// </summary>
        public LinkRemovedData LinkRemoved { get; internal set; }

        /// <summary>
        /// The argument for the NameChanged notification
        /// </summary>
        public NameChangedData NameChanged { get; internal set; }

        /// <summary>
        /// The argument for the TagsChanged notification
        /// </summary>
        public TagsChangedData TagsChanged { get; internal set; }

        /// <summary>
        /// The argument for the CommunicationValueChanged notification
        /// </summary>
        public CommunicationValueChangedData CommunicationValueChanged { get; internal set; }

        /// <summary>
        /// The argument for the ValueChanged notification
        /// </summary>
        public ValueChangedData ValueChanged { get; internal set; }

        /// <summary>
        /// With the default None, the reported flags come only from the data objects attached
        /// later.
        /// </summary>
        public ObjectChanges(IProjectItemHandle handle, ObjectNotification notificationType = ObjectNotification.None) {
            Handle = handle;
            m_NotificationType = notificationType;
        }

        /// <summary>
        /// Return the notification type as text
        /// </summary>
        public override string ToString() {
            // Uses the merged NotificationType, so the text also lists flags added by attached
            // data objects.
            return NotificationType.ToString();
        }

        /// <summary>
        /// Before and after edit status of the object, both fixed at construction.
        /// </summary>
        [DebuggerDisplay("OldEditStatus={OldEditStatus},NewEditStatus={NewEditStatus}")]
        public class EditStatusChangedData {
            public EditStatusEnum OldEditStatus { get; private set; }

            public EditStatusEnum NewEditStatus { get; private set; }

            public EditStatusChangedData(EditStatusEnum oldEditStatus, EditStatusEnum newEditStatus) {
                OldEditStatus = oldEditStatus;
                NewEditStatus = newEditStatus;
            }
        }

        /// <summary>
        /// Pairs the previous and new project item state, both fixed at construction.
        /// </summary>
        [DebuggerDisplay("OldProjectItemState={OldProjectItemState},NewProjectItemState={NewProjectItemState}")]
        public class ProjectItemStateChangedData {
            public ProjectItemState OldProjectItemState { get; private set; }

            public ProjectItemState NewProjectItemState { get; private set; }

            public ProjectItemStateChangedData(ProjectItemState oldProjectItemState, ProjectItemState newProjectItemState) {
                OldProjectItemState = oldProjectItemState;
                NewProjectItemState = newProjectItemState;
            }
        }

        /// <summary>
        /// Holds the target id that was linked and the relation id, set once at construction.
        /// </summary>
        [DebuggerDisplay("NewTargetId={NewTargetId},RelationId={RelationId}")]
        public class LinkAddedData {
            public ObjectId NewTargetId { get; private set; }

            public RelationId RelationId { get; private set; }

            public LinkAddedData(ObjectId newTargetId, RelationId relationId) {
                NewTargetId = newTargetId;
                RelationId = relationId;
            }
        }

        /// <summary>
        /// Counterpart of LinkAddedData, holding the target id that was unlinked.
        /// </summary>
        [DebuggerDisplay("OldTargetId={OldTargetId},RelationId={RelationId}")]
        public class LinkRemovedData {
            public ObjectId OldTargetId { get; private set; }

            public RelationId RelationId { get; private set; }

            public LinkRemovedData(ObjectId oldTargetId, RelationId relationId) {
                OldTargetId = oldTargetId;
                RelationId = relationId;
            }
        }

        /// <summary>
        /// Old and new names are stored as given, with no null check, and the debugger display
        /// shows them in quotes.
        /// </summary>
        [DebuggerDisplay("OldName=\"{OldName}\",NewName=\"{NewName}\"")]
        public class NameChangedData {
            public string OldName { get; private set; }

            public string NewName { get; private set; }

            public NameChangedData(string oldName, string newName) {
                OldName = oldName;
                NewName = newName;
            }
        }

        /// <summary>
        /// Besides the old and new tags, it records which TagsType was changed, so the same class
        /// covers different tag kinds.
        /// </summary>
        [DebuggerDisplay("TagsType=\"{TagsType}\",OldTags=\"{OldTags}\",NewTags=\"{NewTags}\"")]
        public class TagsChangedData {
            public Tags.TagsType TagsType { get; private set; }

            public Tags OldTags { get; private set; }

            public Tags NewTags { get; private set; }

            public TagsChangedData(Tags.TagsType tagsType, Tags oldTags, Tags newTags) {
                TagsType = tagsType;
                OldTags = oldTags;
                NewTags = newTags;
            }
        }

        /// <summary>
        /// Values are typed as object, so subscribers must cast OldValue and NewValue themselves;
        /// Name is stored as given.
        /// </summary>
        [DebuggerDisplay("Name={Name},OldValue={OldValue},NewValue={NewValue}")]
        public class CommunicationValueChangedData {
            public string Name { get; private set; }

            public object OldValue { get; private set; }

            public object NewValue { get; private set; }

            public CommunicationValueChangedData(string name, object oldValue, object newValue) {
                Name = name;
                OldValue = oldValue;
                NewValue = newValue;
            }
        }

        /// <summary>
        /// The debugger display reads Item.Name, so it shows the property's name rather than the
        /// whole object.
        /// </summary>
        [DebuggerDisplay("Item={Item.Name},OldValue={OldValue},NewValue={NewValue}")]
        public class ValueChangedData {
            public IProperty Item { get; private set; }

            public string OldValue { get; private set; }

            public string NewValue { get; private set; }

            /// <summary>
            /// Both values are converted with ToString at construction, so the stored strings are
            /// snapshots of the text at that moment and later changes to the value objects are not
            /// seen.
            /// </summary>
            public ValueChangedData(IProperty item, IParameterSetItemValue oldValue, IParameterSetItemValue newValue) {
                Item = item;
                OldValue = oldValue.ToString();
                NewValue = newValue.ToString();
            }
        }
    }
}
