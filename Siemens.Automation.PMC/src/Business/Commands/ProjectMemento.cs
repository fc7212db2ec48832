/*
 * Records the changes a project reports through a notification handler while recording is on, so
 * they can be rolled back or replayed. StartRecording subscribes to type notifications and to
 * object after-change notifications, and both callbacks append to one shared list in arrival
 * order. Undo walks that list from last to first and writes each record's old state back onto the
 * handles and indexes. Redo walks it from first to last and writes the new state. Handles lists
 * every item the recorded changes touched, and the extension at the end lets callers start
 * recording on a possibly null memento.
 */
using Siemens.Automation.PMC.Business.Devices;
using static Siemens.Automation.PMC.Business.Devices.Tags;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Utils.Logging.Logger;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Siemens.Automation.PMC.Business.Commands
{
    using INotificationHandlerProject = global::Siemens.Automation.PMC.Business.Notification.INotificationHandlerProject;

    /// <summary>
    /// The change list only grows. If StartRecording is called again on the same instance, the new
    /// records are appended after the earlier ones, and a single Undo or Redo replays all of them
    /// together.
    /// </summary>
    class ProjectMemento
    {
        private readonly INotificationHandlerProject m_NotificationHandler;
        /// <summary>
        /// Arrival order matters: Undo depends on reversing it and Redo on keeping it.
        /// </summary>
        private readonly List<Changes> m_Changes;

        /// <summary>
        /// Flattens the records into handles. A TypeChanges record yields all of its handles and an
        /// ObjectChanges record yields its single handle. Records of any other Changes type yield
        /// nothing. A handle appears once per record that names it, so duplicates are possible. The
        /// list is enumerated lazily, so iterating while a recording still appends to it throws the
        /// usual List-modified exception.
        /// </summary>
        internal IEnumerable<IProjectItemHandle> Handles
        {
            get
            {
                foreach (Changes changes in m_Changes)
                {
                    if (changes is TypeChanges typeChanges)
                    {
                        foreach (IProjectItemHandle handle in typeChanges.Handles)
                        {
                            yield return handle;
                        }
                    }
                    else if (changes is ObjectChanges objectChanges)
                    {
                        yield return objectChanges.Handle;
                    }
                }
            }
        }

        /// <summary>
        /// True once any notification has arrived, even if a later change put the value back to
        /// where it started.
        /// </summary>
        internal bool HasChanges => m_Changes.Count > 0;

        internal ProjectMemento(INotificationHandlerProject notificationHandler)
        {
            m_NotificationHandler = notificationHandler;
            m_Changes = new List<Changes>();
        }

        /// <summary>
        /// The returned IDisposable carries both subscriptions and should be held by the caller for
        /// as long as changes should be captured.
        /// </summary>
        internal IDisposable StartRecording()
        {
            SubscriptionDisposers disposers = new SubscriptionDisposers(m_NotificationHandler);
            // All type notifications are stored. Undo and Redo act only on records flagged
            // AfterItemAdded or AfterItemRemoved; any other flags are kept in the list but have no
            // effect.
            disposers.Subscribe(TypeNotification.All, (TypeChanges c) => m_Changes.Add(c), DispatchType.Send);
            disposers.Subscribe(null, ObjectNotification.AfterItemChanged, (ObjectChanges c) => m_Changes.Add(c), DispatchType.Send);
            return disposers;
        }

        /// <summary>
        /// Reverse order makes later changes unwind before the ones they depend on. Example: item X
        /// is added and then renamed. Undo first restores X's old name and then marks X deleted and
        /// removes it from the index. The forward order would rename an item that had already been
        /// taken out.
        /// </summary>
        internal void Undo()
        {
            foreach (Changes changes in m_Changes.AsEnumerable().Reverse())
            {
                if (changes is TypeChanges typeChanges)
                {
                    // A record can carry both flags. The checks are independent, so both blocks
                    // would run, removal first.
                    if (typeChanges.NotificationType.IsSet(TypeNotification.AfterItemAdded))
                    {
                        // The handles are flagged deleted before the index drops them, the mirror
                        // image of Redo, which adds to the index first and then clears the flag.
                        typeChanges.Handles.ForEach(x => x.IsDeleted = true);
                        typeChanges.Index.RemoveItems(typeChanges.Handles);
                        Logger.AddLogEntry($"Remove items: {string.Join(",", typeChanges.Handles.Select(x => $"{x.Name}({x.TypeId})"))}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    }
                    if (typeChanges.NotificationType.IsSet(TypeNotification.AfterItemRemoved))
                    {
                        typeChanges.Handles.ForEach(x => x.IsDeleted = false);
                        // Handles and positions are replayed in reverse so that each position
                        // refers to the index as it was when that item was removed. Example: from
                        // [x,y,A,B], A is removed at 2 and then B at 2, giving positions [2,2].
                        // Adding B at 2 and then A at 2 rebuilds [x,y,A,B]. This assumes each
                        // position pairs with the handle at the same index.
                        typeChanges.Index.AddItems(typeChanges.Handles.Reverse(), typeChanges.InsertPositions.Reverse());
                        Logger.AddLogEntry($"Add items: {string.Join(",", typeChanges.Handles.Reverse().Select(x => $"{x.Name}({x.TypeId})"))}, Positions: {string.Join(",", typeChanges.InsertPositions.Reverse().Select(x => x.ToString()))}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    }
                }

                if (changes is ObjectChanges objectChanges)
                {
                    // Cleared for every object record, whatever flags it carries, before any
                    // flag-specific restore runs.
                    objectChanges.Handle.IsAdjusted = false;
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemEditStatusChanged))
                    {
                        // The log is written before the assignment, so "from" shows the current
                        // value and "to" the value being restored.
                        Logger.AddLogEntry($"EditStatus changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from {Enum.GetName(typeof(EditStatusEnum), objectChanges.Handle.EditStatus)} to {Enum.GetName(typeof(EditStatusEnum), objectChanges.EditStatusChanged.OldEditStatus)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.EditStatus = objectChanges.EditStatusChanged.OldEditStatus;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemProjectItemStateChanged))
                    {
                        Logger.AddLogEntry($"Project item state changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from {Enum.GetName(typeof(ProjectItemState), objectChanges.Handle.State)} to {Enum.GetName(typeof(ProjectItemState), objectChanges.ProjectItemStateChanged.OldProjectItemState)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.State = objectChanges.ProjectItemStateChanged.OldProjectItemState;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemLinkAdded))
                    {
                        // The link recorded as added is taken off using its target id and relation
                        // id.
                        objectChanges.Handle.Links.RemoveUni(objectChanges.LinkAdded.NewTargetId, objectChanges.LinkAdded.RelationId);
                        Logger.AddLogEntry($"Item link removed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) target id: {objectChanges.LinkAdded.NewTargetId}, relation id: {objectChanges.LinkAdded.RelationId}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemLinkRemoved))
                    {
                        // A removed link is put back with the old target id it pointed to before
                        // removal.
                        objectChanges.Handle.Links.AddUni(objectChanges.LinkRemoved.OldTargetId, objectChanges.LinkRemoved.RelationId);
                        Logger.AddLogEntry($"Item link added for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) target id: {objectChanges.LinkRemoved.OldTargetId}, relation id: {objectChanges.LinkRemoved.RelationId}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemNameChanged))
                    {
                        Logger.AddLogEntry($"Item name changed from: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) to: {objectChanges.NameChanged.OldName}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.Name = objectChanges.NameChanged.OldName;
                    }
                    // GetRawBody<Device> treats the item body as a Device. Tags and ReadOnlyTags
                    // are two separate collections, chosen by the recorded TagsType. Any other
                    // TagsType value restores nothing here.
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemTagsChanged))
                    {
                        switch (objectChanges.TagsChanged.TagsType)
                        {
                            case TagsType.Tags:
                                // Logged before Reset, so "from" lists the tags currently on the
                                // device.
                                Logger.AddLogEntry($"Tags change for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from: {string.Join(",", objectChanges.Handle.GetRawBody<Device>().Tags.ToArray())} to: {string.Join(",", objectChanges.TagsChanged.OldTags)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                                objectChanges.Handle.GetRawBody<Device>().Tags.Reset(objectChanges.TagsChanged.OldTags);
                                break;
                            case TagsType.ReadOnlyTags:
                                Logger.AddLogEntry($"Readonly Tags change for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from: {string.Join(",", objectChanges.Handle.GetRawBody<Device>().ReadOnlyTags.ToArray())} to: {string.Join(",", objectChanges.TagsChanged.OldTags)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                                objectChanges.Handle.GetRawBody<Device>().ReadOnlyTags.Reset(objectChanges.TagsChanged.OldTags);
                                break;
                        }
                        objectChanges.Handle.IsAdjusted = false;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemValueChanged))
                    {
                        Logger.AddLogEntry($"Item value changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}),{objectChanges.ValueChanged.Item.Name} from: {objectChanges.ValueChanged.Item.Value} to: {objectChanges.ValueChanged.OldValue}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        // The stored old value is a string. It is parsed back into the item's
                        // value type using the item's scale and the invariant culture, so the
                        // recorded strings must be written in invariant format for this to
                        // round-trip.
                        var value = objectChanges.ValueChanged.Item.Value.FromString(objectChanges.ValueChanged.OldValue, objectChanges.ValueChanged.Item.GetScale(), CultureInfo.InvariantCulture);
                        // The parsed value is written back through SetValueRaw.
                        objectChanges.ValueChanged.Item.SetValueRaw(value);
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemCommunicationValueChanged))
                    {
                        Logger.AddLogEntry($"Communication value changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}),{objectChanges.CommunicationValueChanged.Name} to: {objectChanges.CommunicationValueChanged.OldValue}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        // Communication values are addressed by name, and the old value is written
                        // back under that name.
                        objectChanges.Handle.Communication.Set(objectChanges.CommunicationValueChanged.Name, objectChanges.CommunicationValueChanged.OldValue);
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as Undo, but forward through the list and using the New* fields of each
        /// record, so the project returns to its state at the end of recording.
        /// </summary>
        internal void Redo()
        {
            foreach (Changes changes in m_Changes)
            {
                if (changes is TypeChanges typeChanges)
                {
                    if (typeChanges.NotificationType.IsSet(TypeNotification.AfterItemAdded))
                    {
                        // Items are inserted at their recorded positions in original order,
                        // because each position was valid against the index as it stood when that
                        // add happened.
                        typeChanges.Index.AddItems(typeChanges.Handles, typeChanges.InsertPositions);
                        // The deleted flag is cleared only after the items are back in the index.
                        typeChanges.Handles.ForEach(x => x.IsDeleted = false);
                        Logger.AddLogEntry($"Add items: {string.Join(",", typeChanges.Handles.Select(x => x.NameAndObjId + "(" + x.TypeId + ")"))}, Positions: {string.Join(",", typeChanges.InsertPositions.Select(x => x.ToString()))}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    }
                    if (typeChanges.NotificationType.IsSet(TypeNotification.AfterItemRemoved))
                    {
                        // Removal happens before the deleted flag is set, in the reverse order of
                        // the undo path.
                        typeChanges.Index.RemoveItems(typeChanges.Handles);
                        typeChanges.Handles.ForEach(x => x.IsDeleted = true);
                        Logger.AddLogEntry($"Remove items: {string.Join(",", typeChanges.Handles.Select(x => x.NameAndObjId + "(" + x.TypeId + ")"))}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                    }
                }

                if (changes is ObjectChanges objectChanges)
                {
                    // Reset up front for every object record, as in Undo.
                    objectChanges.Handle.IsAdjusted = false;
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemEditStatusChanged))
                    {
                        Logger.AddLogEntry($"EditStatus changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from {Enum.GetName(typeof(EditStatusEnum), objectChanges.Handle.EditStatus)} to {Enum.GetName(typeof(EditStatusEnum), objectChanges.EditStatusChanged.NewEditStatus)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.EditStatus = objectChanges.EditStatusChanged.NewEditStatus;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemProjectItemStateChanged))
                    {
                        Logger.AddLogEntry($"Project item state changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from {Enum.GetName(typeof(ProjectItemState), objectChanges.Handle.State)} to {Enum.GetName(typeof(ProjectItemState), objectChanges.ProjectItemStateChanged.NewProjectItemState)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.State = objectChanges.ProjectItemStateChanged.NewProjectItemState;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemLinkAdded))
                    {
                        Logger.AddLogEntry($"Item link added for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) target id: {objectChanges.LinkAdded.NewTargetId}, relation id: {objectChanges.LinkAdded.RelationId}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        // Logged before AddUni, unlike the undo path, which logs after changing
                        // the links.
                        objectChanges.Handle.Links.AddUni(objectChanges.LinkAdded.NewTargetId, objectChanges.LinkAdded.RelationId);
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemLinkRemoved))
                    {
                        Logger.AddLogEntry($"Item link removed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) target id: {objectChanges.LinkRemoved.OldTargetId}, relation id: {objectChanges.LinkRemoved.RelationId}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.Links.RemoveUni(objectChanges.LinkRemoved.OldTargetId, objectChanges.LinkRemoved.RelationId);
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemNameChanged))
                    {
                        Logger.AddLogEntry($"Item name changed from: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) to: {objectChanges.NameChanged.NewName}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        objectChanges.Handle.Name = objectChanges.NameChanged.NewName;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemTagsChanged))
                    {
                        switch (objectChanges.TagsChanged.TagsType)
                        {
                            case TagsType.Tags:
                                Logger.AddLogEntry($"Tags change for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from: {string.Join(",", objectChanges.Handle.GetRawBody<Device>().Tags.ToArray())} to: {string.Join(",", objectChanges.TagsChanged.NewTags)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                                // The tag collection is reset to the recorded new tags, replacing
                                // whatever the device holds now.
                                objectChanges.Handle.GetRawBody<Device>().Tags.Reset(objectChanges.TagsChanged.NewTags);
                                break;
                            case TagsType.ReadOnlyTags:
                                Logger.AddLogEntry($"Readonly Tags change for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}) from: {string.Join(",", objectChanges.Handle.GetRawBody<Device>().ReadOnlyTags.ToArray())} to: {string.Join(",", objectChanges.TagsChanged.NewTags)}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                                objectChanges.Handle.GetRawBody<Device>().ReadOnlyTags.Reset(objectChanges.TagsChanged.NewTags);
                                break;
                        }
                        objectChanges.Handle.IsAdjusted = false;
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemValueChanged))
                    {
                        Logger.AddLogEntry($"Item value changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}),{objectChanges.ValueChanged.Item.Name} from: {objectChanges.ValueChanged.Item.Value} to: {objectChanges.ValueChanged.NewValue}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        // The recorded new value is parsed the same way as the old one in Undo,
                        // with the item's scale and the invariant culture.
                        var value = objectChanges.ValueChanged.Item.Value.FromString(objectChanges.ValueChanged.NewValue, objectChanges.ValueChanged.Item.GetScale(), CultureInfo.InvariantCulture);
                        objectChanges.ValueChanged.Item.SetValueRaw(value);
                    }
                    if (objectChanges.NotificationType.IsSet(ObjectNotification.AfterItemCommunicationValueChanged))
                    {
                        Logger.AddLogEntry($"Communication value changed for: {objectChanges.Handle.NameAndObjId}({objectChanges.Handle.TypeId}),{objectChanges.CommunicationValueChanged.Name} to: {objectChanges.CommunicationValueChanged.NewValue}.", BufferType.Command, GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
                        // The new communication value is set by name, the reverse of the undo
                        // step.
                        objectChanges.Handle.Communication.Set(objectChanges.CommunicationValueChanged.Name, objectChanges.CommunicationValueChanged.NewValue);
                    }
                }
            }
        }
    }

    internal static class ProjectMementoExtensions
    {
        /// <summary>
        /// Returns null when the memento is null. C# accepts a null resource in a using statement,
        /// so a caller can write using (memento.StartRecordingSafe()) with no null check and simply
        /// record nothing.
        /// </summary>
        internal static IDisposable StartRecordingSafe(this ProjectMemento projectMemento)
        {
            return projectMemento?.StartRecording();
        }
    }
}
