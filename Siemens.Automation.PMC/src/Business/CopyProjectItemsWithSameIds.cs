/*
 * Copies a subtree of project items from a serialized source project into a target project under a
 * given handle, keeping the copied items' object ids. Copy opens the source from the stream, takes
 * the first handle matching the filter and all its descendants, unlinks the top level from its old
 * parent, settles id clashes with the target, adds the items as children of the target handle and
 * marks them modified. The source project outlives the using block: it is disposed, with its
 * stream, only in the loading callback, which then runs the caller's LoadedCallback.
 */
using NodaTime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using DeviceId = System.Guid;
using ObjectIdAsString = System.String;
using System.IO;
using Siemens.Automation.PMC.Utils.Logging;
using Siemens.Automation.PMC.Utils;

using IndexItem = System.Collections.ObjectModel.KeyedCollection<Siemens.Automation.PMC.Business.ObjectId, Siemens.Automation.PMC.Business.IProjectItemHandle>;

namespace Siemens.Automation.PMC.Business
{
    /// <summary>
    /// Used Project.Index.CopyItemsSameObjectId, which has some issues.
    /// </summary>
    internal class CopyProjectItemsWithSameIdsParameters
    {
        public CopyProjectItemsWithSameIdsParameters(MemoryStream sourceProjectStream, Func<IProjectItemHandle, bool> sourceHandleFilter, Project targetProject, IProjectItemHandle targetHandle, bool includeSourceHandle, Action loadedCallback = null)
        {
            SourceProjectStream = sourceProjectStream;
            SourceHandleFilter = sourceHandleFilter;
            TargetProject = targetProject;
            TargetHandle = targetHandle;
            IncludeSourceHandle = includeSourceHandle;
            LoadedCallback = loadedCallback;
        }

        public MemoryStream SourceProjectStream { get; }
        public Func<IProjectItemHandle, bool> SourceHandleFilter { get; }
        public Project TargetProject { get; }
        public IProjectItemHandle TargetHandle { get; }
        public bool IncludeSourceHandle { get; }
        public Action LoadedCallback { get; }
    }

    internal class CopyProjectItemsWithSameIds
    {
        public IEnumerable<IProjectItemHandle> Copy(CopyProjectItemsWithSameIdsParameters copyParameters)
        {
            using (var sourceProjectDisposer = Disposer.Create(Project.Open(copyParameters.SourceProjectStream)))
            {
                var loadContext = GetLoadContext(sourceProjectDisposer.Value);

                // Only the first handle matching the filter is used; its subtree is what gets
                // copied.
                var sourceHandle = sourceProjectDisposer.Value.Index.Items.FirstOrDefault(copyParameters.SourceHandleFilter);

                var itemsToAdd = new List<IProjectItemHandle>();
                if (copyParameters.IncludeSourceHandle)
                {
                    itemsToAdd.Add(sourceHandle);
                }
                // The list is depth-first pre-order, so every parent comes before its descendants.
                itemsToAdd.AddRange(GetAllItemsUnder(sourceHandle));

                if (!itemsToAdd.Any())
                {
                    // Null when nothing would be copied, e.g. the handle has no children and
                    // IncludeSourceHandle is false.
                    return null;
                }

                // The top-level items keep parent ids from the source project, which the target
                // index does not know; clearing them lets AddItems attach those items to the
                // target handle.
                if (copyParameters.IncludeSourceHandle)
                {
                    sourceHandle.ParentId = ObjectId.Empty;
                }
                else
                {
                    RemoveParentOfFirstLevelItems(sourceHandle);
                }

                // Runs before AddItems so that each incoming id is either free in the target or
                // its old holder has been removed or renamed.
                ResolveCollidingObjectIds(itemsToAdd, copyParameters.TargetProject, copyParameters.TargetHandle);
                copyParameters.TargetProject.Index.AddItems(itemsToAdd, InsertPosition.AsChild, copyParameters.TargetHandle, false);
                SetItemStatesModified(itemsToAdd);

                // Detach stops the using block from disposing the source project; ownership moves
                // to the completion callback below.
                sourceProjectDisposer.Detach();
                sourceProjectDisposer.Value.Index.StartLoading(loadContext, () =>
                {
                    sourceProjectDisposer.Value.Dispose();
                    copyParameters.SourceProjectStream.Dispose();
                    copyParameters.LoadedCallback?.Invoke();
                });

                return itemsToAdd;
            }
        }

        /// <summary>
        /// An existing target item with an incoming id is replaced (removed) when it sits under the
        /// target handle or under an item being copied, has the same TypeId and the same TCP host
        /// address and HTTP port. Otherwise it keeps living under a fresh id. Example: same type
        /// and host, ports 80 and 8080, so the existing item is renamed.
        /// </summary>
        private void ResolveCollidingObjectIds(IEnumerable<IProjectItemHandle> itemsToAdd, Project targetProject, IProjectItemHandle targetHandle)
        {
            var handlesToRemove = new List<IProjectItemHandle>();

            // Set of incoming ids, used to tell whether an existing item's parent is also being
            // copied.
            var itemsToAddIds = itemsToAdd.Select(i => i.ObjectId).ToHashSet();

            foreach (var itemToAdd in itemsToAdd)
            {
                if (targetProject.Index.Items.Contains(itemToAdd.ObjectId))
                {
                    var existingItem = targetProject.Index.Items[itemToAdd.ObjectId];

                    bool tcpParameterDifferent = itemToAdd.Communication.Tcp.HostAddress != existingItem.Communication.Tcp.HostAddress
                        || itemToAdd.Communication.Tcp.HttpPort != existingItem.Communication.Tcp.HttpPort;

                    if ((existingItem.ParentId == targetHandle.ObjectId || itemsToAddIds.Contains(existingItem.ParentId)) && existingItem.TypeId == itemToAdd.TypeId && !tcpParameterDifferent)
                    {
                        handlesToRemove.Add(existingItem);
                    }
                    else
                    {
                        var newObjectId = ObjectId.New();
                        targetProject.Index.UpdateItemObjectId(existingItem, newObjectId);
                        // Gateway children are snapshotted and repointed to the new id so they
                        // stay attached to the renamed item.
                        foreach (var child in existingItem.GetGatewayChildren().ToArray())
                        {
                            child.GatewayParentId = newObjectId;
                            child.ParentId = newObjectId;
                        }
                    }
                }
            }

            // Removals are gathered during the loop and applied in one call afterwards.
            if (handlesToRemove.Count > 0)
            {
                targetProject.Index.RemoveItems(handlesToRemove);
            }
        }

        private void SetItemStatesModified(IEnumerable<IProjectItemHandle> itemHandles)
        {
            foreach (var item in itemHandles)
            {
                item.State = ProjectItemState.IsModified;
            }
        }

        private void RemoveParentOfFirstLevelItems(IProjectItemHandle sourceHandle)
        {
            //Transit has exception if parentId is not found in item indexer, stupid...
            foreach (var child in sourceHandle.GetChildren().ToList())
            {
                // The children are snapshotted first because clearing ParentId changes what
                // GetChildren yields.
                child.ParentId = ObjectId.Empty;
            }
        }

        private LoadContext GetLoadContext(Project project)
        {
            // Communication, IM0 and IM14 are always loaded; TD500 test data only if the project
            // contains any TD500 item.
            var tdItem = project.Index.Items.Any(x => x.TypeId == TypeId.TD500); // Just because not so nice IProjectItemHandle doesn't have ProjectStates like IIntendedName interface. Otherwise chicken and egg dependency.
            LoadContext.Parts contentParts = LoadContext.Parts.Communication | LoadContext.Parts.IM0 | LoadContext.Parts.IM14;
            if (tdItem)
            {
                contentParts |= LoadContext.Parts.TD500TestData;
            }
            return new LoadContext(contentParts);
        }

        /// <summary>
        /// Recursive pre-order walk: a tree A with children B (child C) and D yields B, C, D. A
        /// null child list or null child is skipped.
        /// </summary>
        private IEnumerable<IProjectItemHandle> GetAllItemsUnder(IProjectItemHandle parentHandle)
        {
            var returnValue = new List<IProjectItemHandle>();

            IEnumerable<IProjectItemHandle> children = parentHandle.GetChildren();

            if (children != null)
            {
                foreach (var sourceObj in children)
                {
                    if (sourceObj!=null)
                    {
                        returnValue.Add(sourceObj);
                        IEnumerable<IProjectItemHandle> sourceObjChildren = GetAllItemsUnder(sourceObj);
                        returnValue.AddRange(sourceObjChildren);
                    }
                }
            }

            return returnValue;
        }
    }
}
