/*
 * Keeps the project's item handles in order and hands out unique names. Handles are loaded from
 * storage on first access. They can be inserted, moved, renamed and removed, and each insert, move
 * or removal is reported through the project's notification provider. Adds and moves also "touch"
 * handles: a UTC tick stamp goes into one of two maps, depending on whether the handle is
 * modified. When unmodified stamps exceed the configured limit, the oldest are evicted. A
 * background task drains a blocking queue of body loads, and later load requests are chained as
 * continuations on that same task. Per-handle loading and pinning counters sit under their own
 * locks.
 */
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Siemens.Automation.PMC.Business
{
    public class Index : IDisposable
    {
        /// <summary>
        /// Used only by Evict, to log the handle count and memory before and after an eviction
        /// pass.
        /// </summary>
        private static readonly log4net.ILog s_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Project m_Project;
        private readonly IStorage m_Storage;
        /// <summary>
        /// AddItem and the forced-unique AddItems hold this lock while they choose a unique name
        /// and insert the handle. SetUniqueItemName holds it while it checks the name and assigns
        /// it.
        /// </summary>
        private readonly object m_UniqueNameLocker = new object();
        /// <summary>
        /// StartLoading fills this queue and the loader task drains it. Dispose calls
        /// CompleteAdding, after which any Add throws InvalidOperationException, and the loader
        /// loop uses that to stop re-queuing.
        /// </summary>
        private readonly BlockingCollection<BodyLoader> m_BodyLoader = new BlockingCollection<BodyLoader>();
        /// <summary>
        /// Reference count per handle. An entry exists only while its count is non-zero.
        /// </summary>
        private readonly Dictionary<IProjectItemHandle, int> m_IsLoading = new Dictionary<IProjectItemHandle, int>(32);
        private readonly Dictionary<IProjectItemHandle, int> m_IsPinned = new Dictionary<IProjectItemHandle, int>(32);
        /// <summary>
        /// Last touch tick of each unmodified handle. Only these handles are candidates for Evict.
        /// </summary>
        private readonly Dictionary<IProjectItemHandle, long> m_Touches = new Dictionary<IProjectItemHandle, long>(KernelSettings.Default.MaxNumberOfLoadedBodies);
        /// <summary>
        /// Last touch tick of each modified handle. These are never evicted here; their count only
        /// drives the low-memory warning. The map is cleared on save.
        /// </summary>
        private readonly Dictionary<IProjectItemHandle, long> m_TouchesModified = new Dictionary<IProjectItemHandle, long>(KernelSettings.Default.MaxNumberOfLoadedBodies);
        /// <summary>
        /// Size of the modified map when the warning was last shown. OnSaveProject resets it to 0,
        /// so the warning can appear again.
        /// </summary>
        private int m_TouchesMessageCount;
        /// <summary>
        /// CommandProcessor counter value when the warning was last shown, so one command raises
        /// the warning at most once.
        /// </summary>
        private int m_TouchesCommandCounter;
        private ProjectItemHandles m_Handles;
        private Task m_LoaderTask;

        /// <summary>
        /// The cast always holds, because Handles only ever stores a ProjectItemHandles instance.
        /// </summary>
        public ProjectItemHandles Items { get { return (ProjectItemHandles)Handles; } }
        public Project Project { get { return m_Project; } }

        private IIndexHandles Handles
        {
            get
            {
                // Created lazily on first access. With open storage the handles are loaded from it
                // and bound to this index; otherwise the collection starts empty.
                if (m_Handles == null)
                {
                    if (m_Storage.IsOpen)
                    {
                        m_Handles = new ProjectItemHandles(m_Storage.LoadProjectItemHandles(this));
                    }
                    else
                    {
                        m_Handles = new ProjectItemHandles();
                    }
                }
                return m_Handles;
            }
        }

        /// <summary>
        /// A value of -1 turns off the count-based eviction in Touch.
        /// </summary>
        private int MaxNumberOfLoadedBodies
        {
            get { return KernelSettings.Default.MaxNumberOfLoadedBodies; }
        }

        internal Index() { }

        internal Index(Project project, IStorage storage)
        {
            m_Project = project;
            m_Storage = storage;
        }

        /// <summary>
        /// Stops new body loads and drops the queued ones, so the loader finds nothing more to do.
        /// It then waits at most 10 seconds for the loader chain to finish.
        /// </summary>
        public void Dispose()
        {
            m_BodyLoader.CompleteAdding();
            while (m_BodyLoader.TryTake(out _)) { }
            if (m_LoaderTask != null) m_LoaderTask.Wait(TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Add <paramref name="projectItem"/> to index.
        /// </summary>
        public IProjectItemHandle AddItem(ProjectItem projectItem, InsertPosition insertPosition, IProjectItemHandle target, string name = "")
        {
            lock (m_UniqueNameLocker)
            {
                // With no target the id stays empty. For AsChild this means the parent link is
                // added with an empty id.
                var targetId = ObjectId.Empty;
                if (target != null) targetId = target.ObjectId;
                ObjectId id = ObjectId.FromGuid(projectItem.ID);

                // A non-empty name argument wins over the item's own name. The chosen name is made
                // unique: if "Drive" is taken, the result is "Drive #2".
                projectItem.Name = GetUniqueItemName(name.IsNotNullOrEmpty() ? name : projectItem.Name);
                ProjectItemHandle handle = new ProjectItemHandle(this, (IProjectItemStorage)m_Storage, id, projectItem.Name, projectItem);
                switch (insertPosition)
                {
                    // Above and Below make the new handle a sibling of the target, sharing its
                    // parent. If the target has no parent, no parent link is added and the handle
                    // sits at top level.
                    case InsertPosition.Above:
                    case InsertPosition.Below:
                        if (target != null && target.GetParent() != null) handle.Links.Add(target.GetParent().ObjectId, RelationId.Parent);
                        break;
                    case InsertPosition.AsChild:
                        handle.Links.Add(targetId, RelationId.Parent);
                        break;
                    default:
                        break;
                }

                int removedIndex;
                int index;
                // Listeners are notified only when Update reports an actual addition, not some
                // other list change.
                if (Handles.Update(handle, insertPosition, target, out removedIndex, out index) == ListChangedType.ItemAdded)
                {
                    m_Project.GetNotificationProvider().FireItemAdded(this, new[] { handle }, new List<int> { index });
                }
                Touch(handle);
                return handle;
            }
        }

        /// <summary>
        /// Materialises the handles once, so AddRange, Touch and the notification all see the same
        /// set. The insert locations are passed through to listeners unchanged and may be null.
        /// </summary>
        public void AddItems(IEnumerable<IProjectItemHandle> handles, IEnumerable<int> insertLocations = null)
        {
            IProjectItemHandle[] projectItemHandle = handles.ToArray();
            Handles.AddRange(projectItemHandle, insertLocations);
            Touch(projectItemHandle);
            m_Project.GetNotificationProvider().FireItemAdded(this, projectItemHandle, insertLocations);
        }

        /// <summary>
        /// Add <paramref name="handles"/> to <paramref name="targetHandle"/>.
        /// No project items nor project objects will be cloned yet. They are only inserted into the index tree.
        /// </summary>
        /// <param name="handles">Source project item handles to be added to index.</param>
        /// <param name="targetHandle">Target project item handle the new ones should be added to.</param>
        /// <param name="forceUniqueNames">Force unique (within the target component) name scheme.</param>
        public void AddItems(IEnumerable<IProjectItemHandle> handles, InsertPosition insertPosition, IProjectItemHandle targetHandle, bool forceUniqueNames = true)
        {
            IEnumerable<int> insertLocations;
            IProjectItemHandle[] projectItemHandle = handles.ToArray();
            // With forceUniqueNames the lock covers the whole batch. Every rename and insert of
            // the batch then runs without another AddItem or SetUniqueItemName in between.
            if (forceUniqueNames)
            {
                lock (m_UniqueNameLocker)
                {
                    insertLocations = AddItems(projectItemHandle, targetHandle, insertPosition, (h) => GetUniqueItemName(h.Name));
                }
            }
            else
            {
                insertLocations = AddItems(projectItemHandle, targetHandle, insertPosition);
            }
            Touch(projectItemHandle);
            m_Project.GetNotificationProvider().FireItemAdded(this, projectItemHandle, insertLocations);
        }

        /// <summary>
        /// Rebinds each handle to this index and optionally renames it first. A handle without a
        /// parent is placed relative to the target by Update. A handle that already has a parent is
        /// appended with Handles.Add, and its parent link is kept. The using scope closes the
        /// update bracket even if an insert throws.
        /// </summary>
        private IEnumerable<int> AddItems(IProjectItemHandle[] handles, IProjectItemHandle targetHandle, InsertPosition insertPosition, Func<IProjectItemHandle, string> handleNameComposer = null)
        {
            List<int> insertLocations = new List<int>();
            using (Handles.BeginUpdate())
            {
                foreach (var handle in handles)
                {
                    handle.Index = this;
                    if (handleNameComposer != null) handle.Name = handleNameComposer(handle);
                    if (null == handle.GetParent())
                    {
                        int removedIndex;
                        int index;
                        Handles.Update(handle, insertPosition, targetHandle, out removedIndex, out index);
                        insertLocations.Add(index);
                    }
                    else
                    {
                        insertLocations.Add(Handles.Add(handle));
                    }
                }
            }
            return insertLocations;
        }

        /// <summary>
        /// A name counts as unique when no handle in Items already uses it.
        /// </summary>
        public bool IsUniqueItemName(string name)
        {
            return (Items.Contains(name) == false);
        }

        public void UpdateItems(IEnumerable<IProjectItemHandle> handles, InsertPosition insertPosition, IProjectItemHandle target)
        {
            IEnumerable<IProjectItemHandle> toUpdate = handles;

            // Each handle is inserted directly below the target, so going last-first keeps the
            // original order. For example, moving [A, B] below T: B gives T, B, then A gives T, A,
            // B.
            if (insertPosition == InsertPosition.Below)
            {
                // processed in reverse order
                toUpdate = handles.Reverse();
            }

            using (Handles.BeginUpdate())
            {
                foreach (IProjectItemHandle handleToUpdate in toUpdate)
                {
                    // The target itself is skipped, because it cannot be positioned relative to
                    // itself.
                    if (handleToUpdate != target)
                    {
                        int indexOfRemove;
                        int indexOfAdd;
                        Handles.Update(handleToUpdate, insertPosition, target, out indexOfRemove, out indexOfAdd);
                        Touch(handleToUpdate);
                        // A move is reported as a removal at the old index followed by an addition
                        // at the new one.
                        m_Project.GetNotificationProvider().FireItemRemoved(this, new[] { handleToUpdate }, new[] { indexOfRemove });
                        m_Project.GetNotificationProvider().FireItemAdded(this, new[] { handleToUpdate }, new[] { indexOfAdd });
                    }
                }
            }
        }

        /// <summary>
        /// Rename and id change go straight to the collection. They do no uniqueness check and send
        /// no notification.
        /// </summary>
        public void UpdateItemName(IProjectItemHandle handle, string newName)
        {
            Handles.Update(handle, newName);
        }

        public void UpdateItemObjectId(IProjectItemHandle handle, ObjectId newObjectId)
        {
            Handles.Update(handle, newObjectId);
        }

        /// <summary>
        /// Bodies are evicted before the handles leave the collection. The sequence is enumerated
        /// three times, so it must give the same handles each time.
        /// </summary>
        public void RemoveItems(IEnumerable<IProjectItemHandle> handles)
        {
            foreach (var handle in handles) handle.Evict();
            List<int> indices = Handles.Remove(handles);
            m_Project.GetNotificationProvider().FireItemRemoved(this, handles, indices);
        }

        public void SetUniqueItemName(IProjectItemHandle handle, string newName)
        {
            lock (m_UniqueNameLocker)
            {
                string uniqueName = newName;
                // The new name is kept if it is free or already belongs to this handle. Otherwise
                // it gets a suffix, so renaming a handle to its own current name leaves that name
                // unchanged.
                if (Items.Get(newName) != handle) uniqueName = GetUniqueItemName(newName);
                handle.Name = uniqueName;
            }
        }

        /// <summary>
        /// Caps the text at 255 characters; a 300-character name becomes its first 255. Null and
        /// empty input are returned unchanged.
        /// </summary>
        public string Truncate(string deviceName)
        {
            int maxCharacters = 255;
            if (string.IsNullOrEmpty(deviceName)) return deviceName;
            if (deviceName.Length > maxCharacters) return deviceName.Substring(0, maxCharacters);
            return deviceName;
        }

        internal bool IsLoading(IProjectItemHandle handle)
        {
            lock (m_IsLoading)
            {
                m_IsLoading.TryGetValue(handle, out var value);
                return value > 0;
            }
        }

        /// <summary>
        /// Each true call adds one and each false call subtracts one. The entry is dropped at zero,
        /// so IsLoading stays true until every start has been matched by an end.
        /// </summary>
        internal void IsLoading(IProjectItemHandle handle, bool isLoading)
        {
            lock (m_IsLoading)
            {
                var value = m_IsLoading.Get(handle);
                m_IsLoading[handle] = isLoading ? value + 1 : value - 1;
                if (m_IsLoading[handle] == 0) m_IsLoading.Remove(handle);
            }
        }

        internal bool IsPinned(IProjectItemHandle handle)
        {
            lock (m_IsPinned)
            {
                m_IsPinned.TryGetValue(handle, out var value);
                return value > 0;
            }
        }

        /// <summary>
        /// Same counting scheme as IsLoading: pins nest, and the entry is dropped when the count
        /// returns to zero.
        /// </summary>
        internal void IsPinned(IProjectItemHandle handle, bool isPinned)
        {
            lock (m_IsPinned)
            {
                var value = m_IsPinned.Get(handle);
                m_IsPinned[handle] = isPinned ? value + 1 : value - 1;
                if (m_IsPinned[handle] == 0) m_IsPinned.Remove(handle);
            }
        }

        /// <summary>
        /// After a save, unmodified stamps over the limit are evicted. Tracking of modified handles
        /// then starts over, and the warning may be shown again.
        /// </summary>
        internal void OnSaveProject()
        {
            Evict();
            m_TouchesModified.Clear();
            m_TouchesMessageCount = 0;
        }

        internal void StartLoading(LoadContext loadContext, Action action = null)
        {
            // The handles are queued at once. A loader that is still running may pick them up
            // before the chained round starts.
            foreach (var handle in Items)
            {
                m_BodyLoader.Add(new BodyLoader(handle, loadContext));
            }

            // The caller's culture is captured here and applied on the loader thread, so bodies
            // load under the same culture settings.
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            Action loadAction = () =>
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentCulture;

                List<BodyLoader> notLoaded;
                // Each round takes everything queued. Handles deleted at first attempt are
                // re-queued, flagged to force a load, so they load on the next round. Rounds
                // repeat until one round has no failures.
                do
                {
                    notLoaded = new List<BodyLoader>();
                    while (m_BodyLoader.TryTake(out var loadHandle))
                    {
                        if (!loadHandle.Load()) notLoaded.Add(loadHandle);
                    }
                    // Re-adding after Dispose throws, because the queue no longer accepts items;
                    // the loop then ends.
                    try { notLoaded.ForEach(x => m_BodyLoader.Add(x)); }
                    catch (InvalidOperationException) { break; }
                } while (notLoaded.Count > 0);
            };

            // The first call starts a long-running task. Later calls chain a new round as a
            // continuation, so rounds never run in parallel.
            if (m_LoaderTask == null)
            {
                m_LoaderTask = new Task(loadAction, TaskCreationOptions.LongRunning);
                m_LoaderTask.Start();
            }
            else
            {
                m_LoaderTask = m_LoaderTask.ContinueWith((x) => loadAction());
            }

            // The optional action runs after the load round. m_LoaderTask always points at the end
            // of the chain, which is what Dispose waits on.
            if (action != null) m_LoaderTask = m_LoaderTask.ContinueWith(x => action());
        }

        /// <summary>
        /// Stamps each handle with the current UTC ticks, in the modified or unmodified map. If the
        /// unmodified map exceeds the limit, for example 101 entries with a limit of 100, Evict
        /// trims it oldest-first. The low-memory warning is shown after the lock is released, so
        /// the dialog never blocks other touches.
        /// </summary>
        internal void Touch(params IProjectItemHandle[] handles)
        {
            bool show = false;
            lock (m_Touches)
            {
                long now = DateTime.UtcNow.Ticks;
                foreach (var h in handles)
                {
                    if (h.IsModified)
                    {
                        m_TouchesModified[h] = now;
                    }
                    else
                    {
                        m_Touches[h] = now;
                    }
                }
                if (MaxNumberOfLoadedBodies != -1 && m_Touches.Count > MaxNumberOfLoadedBodies)
                {
                    Evict();
                }
                if (m_TouchesModified.Count > MaxNumberOfLoadedBodies
                    && m_TouchesMessageCount != m_TouchesModified.Count
                    && m_TouchesCommandCounter != CommandProcessor.Instance.CommandCounter)
                {
                    // show message only if
                    // - handle collection exceeds limit
                    // - last message was not the same collection size
                    // - last message wasn't for the same command
                    m_TouchesMessageCount = m_TouchesModified.Count;
                    m_TouchesCommandCounter = CommandProcessor.Instance.CommandCounter;
                    show = true;
                }
            }
            if (show) FeedbackHandler.Show(PMC.Properties.Resource.LowMemoryWarning_CAT_MESSAGE, "", PmcFeedbackBoxButton.OK, PmcFeedbackBoxIcon.Warning, PmcFeedbackBoxAcceptButton.OK, DialogId.MaxNumberOfLoadedHandles, null);
        }

        /// <summary>
        /// Mutable struct. Load sets IsForceLoad on the caller's copy, and that mutated copy is
        /// what the loader re-queues, so the flag survives into the next round.
        /// </summary>
        private struct BodyLoader
        {
            internal BodyLoader(IProjectItemHandle handle, LoadContext loadContext = null) : this()
            {
                Handle = handle;
                LoadContext = loadContext;
            }

            private IProjectItemHandle Handle { get; set; }
            private bool IsForceLoad { get; set; }
            private LoadContext LoadContext { get; set; }

            /// <summary>
            /// Loads the body unless the handle is deleted. A deleted handle returns false once and
            /// sets the force flag, so the next call loads it regardless.
            /// </summary>
            internal bool Load()
            {
                if (IsForceLoad || !Handle.IsDeleted)
                {
                    Handle.LoadBody(LoadContext);
                    return true;
                }
                IsForceLoad = true;
                return false;
            }
        }

        /// <summary>
        /// Sorts the stamps ascending, oldest first, and evicts until the count is at most the
        /// limit. A handle whose Evict returns false stays in the map and the pass moves on to the
        /// next.
        /// </summary>
        private void Evict()
        {
            s_Logger.DebugFormat("Before eviction {0}/{1}, {2} bytes", m_Touches.Count, MaxNumberOfLoadedBodies, GC.GetTotalMemory(false));
            List<KeyValuePair<IProjectItemHandle, long>> sortedHandles = m_Touches.ToList();
            sortedHandles.Sort(delegate(KeyValuePair<IProjectItemHandle, long> x, KeyValuePair<IProjectItemHandle, long> y) { return x.Value.CompareTo(y.Value); });
            foreach (KeyValuePair<IProjectItemHandle, long> handle in sortedHandles)
            {
                if (m_Touches.Count <= MaxNumberOfLoadedBodies) break;
                if (handle.Key.Evict()) m_Touches.Remove(handle.Key);
            }
            // The before log reads memory without collecting; the after log forces a full
            // collection, so it shows memory actually freed.
            GC.Collect();
            s_Logger.DebugFormat("After eviction {0}/{1}, {2} bytes", m_Touches.Count, MaxNumberOfLoadedBodies, GC.GetTotalMemory(true));
        }

        /// <summary>
        /// The suffix is always added to the original name and counts up from 2. If "Axis" and
        /// "Axis #2" are taken, the result is "Axis #3".
        /// </summary>
        private string GetUniqueItemName(string name)
        {
            int postFix = 2;
            string result = name;
            while (!IsUniqueItemName(result))
            {
                result = string.Format("{0} #{1}", name, postFix++);
            }
            return result;
        }

    }
}
