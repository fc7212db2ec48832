/*
 * Holds one handle's links to other handles, by ObjectId. Parent and gateway parent are single
 * slots, so each holds at most one target. All other relations go in a list created on first use.
 * Add and Remove work on both sides: they look the target up in the index and update its links
 * with the inverse relation, then update this side. AddUni and RemoveUni change one side only, and
 * they mark the handle modified and fire a link notification only when something actually changed.
 */
using Siemens.Automation.PMC.Utils;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Siemens.Automation.PMC.Business
{
    [DebuggerDisplay("{TargetId} ({RelationId})")]
    internal struct ProjectItemHandleLink
    {
        /// <summary>
        /// Default struct equality compares both fields, which is what List.Contains and
        /// List.Remove rely on here.
        /// </summary>
        internal ObjectId TargetId { get; private set; }

        internal RelationId RelationId { get; private set; }

        internal ProjectItemHandleLink(ObjectId targetId, RelationId relationId) : this()
        {
            TargetId = targetId;
            RelationId = relationId;
        }
    }

    [DebuggerDisplay("{m_Handle} => Count={m_Links.Count}")]
    public class ProjectItemHandleLinks
    {
        private readonly IProjectItemHandle m_Handle;
        private List<ProjectItemHandleLink> m_Links;
        /// <summary>
        /// ObjectId.Empty in either slot means no such link.
        /// </summary>
        private ObjectId m_GatewayParentId;
        private ObjectId m_ParentId;

        /// <summary>
        /// Counts the parent and gateway parent too, when they are set.
        /// </summary>
        internal int Count { get { return GetLinks().Count(); } }

        internal ObjectId ParentId
        {
            get { return m_ParentId; }
            // Removes the old parent on both sides, then adds the new one. Setting ObjectId.Empty
            // therefore just clears the link.
            set
            {
                if (m_ParentId != value)
                {
                    Remove(m_ParentId, RelationId.Parent);
                    if (!value.IsEmpty) Add(value, RelationId.Parent);
                }
            }
        }

        internal ObjectId GatewayParentId
        {
            get { return m_GatewayParentId; }
            set
            {
                if (m_GatewayParentId != value)
                {
                    Remove(m_GatewayParentId, RelationId.GatewayParent);
                    if (!value.IsEmpty) Add(value, RelationId.GatewayParent);
                }
            }
        }

        private List<ProjectItemHandleLink> Links
        {
            get { return m_Links ?? (m_Links = new List<ProjectItemHandleLink>()); }
        }

        internal ProjectItemHandleLinks(IProjectItemHandle handle)
        {
            m_Handle = handle;
        }

        /// <summary>
        /// The target must be present in the index's Items. Its inverse link is recorded before
        /// this side's.
        /// </summary>
        internal void Add(ObjectId targetId, RelationId relationId)
        {
            IProjectItemHandle targetHandle = m_Handle.Index.Items.Get(targetId);
            targetHandle.Links.AddUni(m_Handle.ObjectId, relationId.Inverse);
            AddUni(targetId, relationId);
        }

        internal void AddUni(ObjectId targetId, RelationId relationId)
        {
            // An empty id is ignored and changes nothing.
            if (targetId.IsEmpty) return;

            bool modified = false;
            if (relationId == RelationId.Parent)
            {
                // AddUni overwrites the slot without removing the old parent's inverse link. The
                // ParentId and GatewayParentId setters call Remove first for that reason.
                modified = (m_ParentId != targetId);
                m_ParentId = targetId;
            }
            else if (relationId == RelationId.GatewayParent)
            {
                modified = (m_GatewayParentId != targetId);
                m_GatewayParentId = targetId;
            }
            else
            {
                // otherwise it's a standard link, maybe even a multi-link
                var link = new ProjectItemHandleLink(targetId, relationId);
                // An identical link, same target and same relation, is not added twice.
                if (!Links.Contains(link))
                {
                    modified = true;
                    Links.Add(link);
                }
            }

            if (modified)
            {
                m_Handle.SetModified(true, false);
                m_Handle.GetNotificationProvider().FireLinkAdded(m_Handle, targetId, relationId);
            }
        }

        /// <summary>
        /// Yields the parent first, then the gateway parent, then all other links.
        /// </summary>
        internal IEnumerable<ProjectItemHandleLink> GetLinks()
        {
            return GetLinks(RelationId.Parent).Concat(GetLinks(RelationId.GatewayParent)).Concat(Links);
        }

        internal IEnumerable<ProjectItemHandleLink> GetLinks(RelationId relationId)
        {
            if (relationId == RelationId.Parent)
            {
                if (!ParentId.IsEmpty)
                {
                    return new[] { new ProjectItemHandleLink(ParentId, relationId) };
                }
                return new ProjectItemHandleLink[0];
            }
            if (relationId == RelationId.GatewayParent)
            {
                if (!GatewayParentId.IsEmpty)
                {
                    return new[] { new ProjectItemHandleLink(GatewayParentId, relationId) };
                }
                return new ProjectItemHandleLink[0];
            }
            // Filters the live list lazily. Callers that modify links while iterating take a
            // ToArray snapshot first.
            return Links.Where(x => x.RelationId == relationId);
        }

        internal void RemoveAll()
        {
            RemoveAll(RelationId.Parent);
            RemoveAll(RelationId.GatewayParent);
            // Iterates a snapshot, because RemoveUni shrinks the list. Links whose target is not
            // in the index are skipped and stay in the list.
            foreach (ProjectItemHandleLink link in Links.ToArray())
            {
                IProjectItemHandle targetHandle = m_Handle.Index.Items.Get(link.TargetId);
                if (targetHandle.IsNotNull())
                {
                    targetHandle.Links.RemoveUni(m_Handle.ObjectId, link.RelationId.Inverse);
                    RemoveUni(link.TargetId, link.RelationId);
                }
            }
        }

        /// <summary>
        /// For each list link whose target is in the index, the given handle gets the same link on
        /// its side only. The target's parent and gateway parent are both set to that handle.
        /// </summary>
        internal void AddLinks(IProjectItemHandle udcHandle)
        {
            foreach (ProjectItemHandleLink link in Links.ToArray())
            {
                IProjectItemHandle targetHandle = m_Handle.Index.Items.Get(link.TargetId);
                if (targetHandle.IsNotNull() && udcHandle.IsNotNull())
                {
                    udcHandle.Links.AddUni(targetHandle.ObjectId, link.RelationId);
                    targetHandle.ParentId = udcHandle.ObjectId;
                    targetHandle.GatewayParentId = udcHandle.ObjectId;
                }
            }
        }

        internal void RemoveAll(RelationId relationId)
        {
            // The single slots are cleared through their setters, which removes both sides of the
            // link.
            if (relationId == RelationId.Parent)
            {
                ParentId = ObjectId.Empty;
                return;
            }
            if (relationId == RelationId.GatewayParent)
            {
                GatewayParentId = ObjectId.Empty;
                return;
            }
            // Snapshot taken because Remove changes the list being filtered.
            foreach (ProjectItemHandleLink link in Links.Where(x => x.RelationId == relationId).ToArray())
            {
                Remove(link.TargetId, relationId);
            }
        }

        internal void Remove(ObjectId targetId, RelationId relationId)
        {
            if (targetId.IsEmpty) return;
            IProjectItemHandle targetHandle = m_Handle.Index.Items.Get(targetId);
            targetHandle.Links.RemoveUni(m_Handle.ObjectId, relationId.Inverse);
            RemoveUni(targetId, relationId);
        }

        internal void RemoveUni(ObjectId targetId, RelationId relationId)
        {
            // For Parent and GatewayParent the slot is cleared whatever id it holds; targetId only
            // has to be non-empty.
            if (targetId.IsEmpty) return;
            bool modified = false;
            if (relationId == RelationId.Parent)
            {
                modified = !m_ParentId.IsEmpty;
                m_ParentId = ObjectId.Empty;
            }
            else if (relationId == RelationId.GatewayParent)
            {
                modified = !m_GatewayParentId.IsEmpty;
                m_GatewayParentId = ObjectId.Empty;
            }
            else if (Links != null)
            {
                var link = new ProjectItemHandleLink(targetId, relationId);
                modified = Links.Remove(link);
            }
            if (modified)
            {
                m_Handle.SetModified(true, false);
                m_Handle.GetNotificationProvider().FireLinkRemoved(m_Handle, targetId, relationId);
            }
        }

        /// <summary>
        /// With no link of this relation, adds one. With exactly one, retargets it only if the id
        /// differs. Single throws if more than one link of this relation exists.
        /// </summary>
        internal void Update(ObjectId targetId, RelationId relationId)
        {
            ProjectItemHandleLink[] links = GetLinks(relationId).ToArray();
            if (links.Length == 0)
            {
                Add(targetId, relationId);
                return;
            }
            ProjectItemHandleLink link = links.Single();
            if (link.TargetId != targetId)
            {
                // remove the old link and add a new link that points to the new target
                Remove(link.TargetId, link.RelationId);
                Add(targetId, relationId);
            }
        }
    }
}
