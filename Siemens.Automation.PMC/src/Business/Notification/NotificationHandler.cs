using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Navigation;
using Siemens.Automation.PMC.Utils;
using Tags = Siemens.Automation.PMC.Business.Devices.Tags;

namespace Siemens.Automation.PMC.Business.Notification
{
    /// <summary>
    /// The one hub of application, project and item notifications. Item changes reach the
    /// subscribers at once, or, while a recording is open, together when the last recording ends.
    /// </summary>
    public class NotificationHandler : INotificationHandler, INotificationHandlerApplication, INotificationHandlerApplicationProvider,
                                       INotificationHandlerProject, INotificationHandlerProjectProvider, INotificationHandlerInternal
    {
        private static NotificationHandler s_Instance;

        private readonly List<Subscription> m_Subscriptions = new List<Subscription>();
        private readonly NotificationRecorder m_Recorder;
        private readonly Dictionary<string, DelayDo> m_Delays = new Dictionary<string, DelayDo>();
        private SynchronizationContext m_Context;
        private Project m_Project;

        public static NotificationHandler Instance
        {
            get { return s_Instance ?? (s_Instance = new NotificationHandler()); }
        }

        public void SetContext(SynchronizationContext context)
        {
            m_Context = context;
        }

        public NotificationHandler()
        {
            m_Recorder = new NotificationRecorder(this);
        }

        public event EventHandler<ProjectOpenEventArgs> AfterProjectOpen;
        public event EventHandler<ProjectCloseEventArgs> BeforeProjectClose;
        public event EventHandler<ProjectCloseEventArgs> AfterProjectClose;
        public event EventHandler<ProjectModifiedEventArgs> ProjectModified;
        public event EventHandler<CreateItemEventArgs> AfterCreateItem;
        public event EventHandler<DeleteItemEventArgs> AfterDeleteItem;
        public event EventHandler<ItemNameChangedEventArgs> AfterItemNameChanged;
        public event EventHandler<Controls.Cockpits.TestDataRoot.ChangedElementEventArgs> TestDataTreeChanged;
        public event EventHandler<Controls.Cockpits.Sentron3WABreakerTests.TestDataRoot.ChangedElementEventArgs> TestDataTreeChangedFor3WA;
        public event EventHandler<HandlesEventArgs> MarkHandles;
        public event EventHandler<ContextEventArgs> SetCurrentHandle;
        public event EventHandler<OpenItemEventArgs> OpenHandle;

        #region INotificationHandler

        public void TriggerAfterProjectOpen(ProjectOpenEventArgs e) { this.Trigger(AfterProjectOpen, e); }

        public void TriggerBeforeProjectClose(ProjectCloseEventArgs e) { this.Trigger(BeforeProjectClose, e); }

        public void TriggerAfterProjectClose(ProjectCloseEventArgs e) { this.Trigger(AfterProjectClose, e); }

        public void TriggerAfterCreateItem(CreateItemEventArgs e) { this.Trigger(AfterCreateItem, e); }

        public void TriggerAfterDeleteItem(DeleteItemEventArgs e) { this.Trigger(AfterDeleteItem, e); }

        public void TriggerAfterItemNameChanged(ItemNameChangedEventArgs e) { this.Trigger(AfterItemNameChanged, e); }

        public void TriggerTestDataTreeChanged(Controls.Cockpits.TestDataRoot.ChangedElementEventArgs e) { this.Trigger(TestDataTreeChanged, e); }

        public void TriggerTestDataTreeChangedFor3WA(Controls.Cockpits.Sentron3WABreakerTests.TestDataRoot.ChangedElementEventArgs e) { this.Trigger(TestDataTreeChangedFor3WA, e); }

        /// <summary>
        /// Each Do() restarts the interval; onFinished runs once the interval passes without a
        /// further Do(), on the context that registered. Registered again under the same id, it is the
        /// same delay with the latest onFinished.
        /// </summary>
        public IDelayDo RegisterDelay(string id, int interval, string info, System.Action onFinished)
        {
            lock (m_Delays)
            {
                DelayDo delay;
                if (!m_Delays.TryGetValue(id, out delay))
                {
                    return m_Delays[id] = new DelayDo(interval, onFinished, SynchronizationContext.Current);
                }
                delay.m_OnFinished = onFinished;
                delay.m_Context = SynchronizationContext.Current;
                return delay;
            }
        }

        public IDelayDo RegisterDelayDo(string id, int interval, System.Action onFinished)
        {
            return RegisterDelay(id, interval, "", onFinished);
        }

        public IDisposable StartRecording()
        {
            return m_Recorder.StartRecording();
        }

        #endregion

        #region INotificationHandlerApplication(Provider)

        public void SetProject(Project project)
        {
            m_Project = project;
            m_Context = SynchronizationContext.Current;
        }

        public void FireAfterProjectOpen(Project project)
        {
            this.Trigger(AfterProjectOpen, new ProjectOpenEventArgs(project));
        }

        public void FireBeforeProjectClose(string fileName)
        {
            this.Trigger(BeforeProjectClose, new ProjectCloseEventArgs(fileName, this));
        }

        #endregion

        #region INotificationHandlerProject

        public IDisposable Subscribe(TypeNotification notificationType, Action<TypeChanges> callback, DispatchType dispatchType = DispatchType.Post)
        {
            return Add(new SubscriptionTypeChanges(notificationType, callback, dispatchType));
        }

        public IDisposable Subscribe(ObjectNotification notificationType, Action<IEnumerable<ObjectChanges>> callback, DispatchType dispatchType = DispatchType.Post)
        {
            return Add(new SubscriptionObjectChanges(notificationType, callback, dispatchType));
        }

        /// <summary>
        /// Only the changes of the given item reach the callback; a null item takes the changes of all.
        /// </summary>
        public IDisposable Subscribe(IProjectItemHandle handle, ObjectNotification notificationType, Action<ObjectChanges> callback, DispatchType dispatchType = DispatchType.Post)
        {
            return Add(new SubscriptionObjectChanges(notificationType, changes =>
            {
                foreach (ObjectChanges change in changes.Where(x => handle == null || x.Handle == handle))
                {
                    callback(change);
                }
            }, dispatchType));
        }

        private IDisposable Add(Subscription subscription)
        {
            lock (m_Subscriptions)
            {
                m_Subscriptions.Add(subscription);
            }
            return new Disposable(() => ((INotificationHandlerProjectProvider)this).Unsubscribe(subscription));
        }

        void INotificationHandlerProjectProvider.Unsubscribe(Subscription subscription)
        {
            lock (m_Subscriptions)
            {
                m_Subscriptions.Remove(subscription);
            }
        }

        #endregion

        #region INotificationHandlerProjectProvider

        public void FireProjectModified()
        {
            this.Trigger(ProjectModified, new ProjectModifiedEventArgs());
        }

        public void FireItemAdded(Index index, IEnumerable<IProjectItemHandle> handles, IEnumerable<int> insertedItemIndices)
        {
            Fire(new TypeChanges(index, handles, TypeNotification.AfterItemAdded, insertedItemIndices));
        }

        public void FireItemRemoved(Index index, IEnumerable<IProjectItemHandle> handles, IEnumerable<int> removedItemIndeces)
        {
            Fire(new TypeChanges(index, handles, TypeNotification.AfterItemRemoved, removedItemIndeces));
        }

        public void FireItemNameChanged(IProjectItemHandle handle, string oldName, string newName)
        {
            Fire(handle, ObjectNotification.AfterItemNameChanged, new ObjectChanges(handle) { NameChanged = new ObjectChanges.NameChangedData(oldName, newName) });
        }

        public void FireItemEditStatusChanged(IProjectItemHandle handle, EditStatusEnum oldEditStatus, EditStatusEnum newEditStatus)
        {
            Fire(handle, ObjectNotification.AfterItemEditStatusChanged, new ObjectChanges(handle) { EditStatusChanged = new ObjectChanges.EditStatusChangedData(oldEditStatus, newEditStatus) });
        }

        public void FireItemProjectItemStateChanged(IProjectItemHandle handle, ProjectItemState oldEditStatus, ProjectItemState newEditStatus)
        {
            Fire(handle, ObjectNotification.AfterItemProjectItemStateChanged, new ObjectChanges(handle) { ProjectItemStateChanged = new ObjectChanges.ProjectItemStateChangedData(oldEditStatus, newEditStatus) });
        }

        public void FireItemTagsChanged(IProjectItemHandle handle, Tags.TagsType tagsType, Tags oldTags, Tags newTags)
        {
            Fire(handle, ObjectNotification.AfterItemTagsChanged, new ObjectChanges(handle) { TagsChanged = new ObjectChanges.TagsChangedData(tagsType, oldTags, newTags) });
        }

        public void FireItemCommunicationValueChanged(IProjectItemHandle handle, string name, object oldValue, object newValue)
        {
            Fire(handle, ObjectNotification.AfterItemCommunicationValueChanged, new ObjectChanges(handle) { CommunicationValueChanged = new ObjectChanges.CommunicationValueChangedData(name, oldValue, newValue) });
        }

        public void FireItemValueChanged(IProjectItemHandle handle, IProperty property, IParameterSetItemValue oldValue, IParameterSetItemValue newValue)
        {
            Fire(handle, ObjectNotification.AfterItemValueChanged, new ObjectChanges(handle) { ValueChanged = new ObjectChanges.ValueChangedData(property, oldValue, newValue) });
        }

        public void FireLinkAdded(IProjectItemHandle handle, ObjectId targetId, RelationId relationId)
        {
            Fire(handle, ObjectNotification.AfterItemLinkAdded, new ObjectChanges(handle) { LinkAdded = new ObjectChanges.LinkAddedData(targetId, relationId) });
        }

        public void FireLinkRemoved(IProjectItemHandle handle, ObjectId targetId, RelationId relationId)
        {
            Fire(handle, ObjectNotification.AfterItemLinkRemoved, new ObjectChanges(handle) { LinkRemoved = new ObjectChanges.LinkRemovedData(targetId, relationId) });
        }

        public void FireMarkHandles(IProjectItemHandle[] handles)
        {
            this.Trigger(MarkHandles, new HandlesEventArgs(handles));
        }

        public void FireSetCurrentContext(NavigationContext navigationContext, NavigationCommand navigationCommand)
        {
            this.Trigger(SetCurrentHandle, new ContextEventArgs(navigationContext, navigationCommand));
        }

        public void FireOpenItem(IProjectItemHandle[] handles)
        {
            this.Trigger(OpenHandle, new OpenItemEventArgs(handles));
        }

        #endregion

        #region Firing

        private Subscription[] GetSubscriptions()
        {
            lock (m_Subscriptions)
            {
                return m_Subscriptions.ToArray();
            }
        }

        private void Fire(TypeChanges changes)
        {
            // Items added to or removed from another project than the open one (the copy a cut
            // puts on the clipboard) are nobody's change.
            if (m_Project != null && changes.Index.Project != m_Project)
            {
                return;
            }
            if (m_Recorder.IsRecording)
            {
                m_Recorder.Add(changes);
                return;
            }
            foreach (Subscription subscription in GetSubscriptions().Where(x => x.IsNotificationType(changes.NotificationType)))
            {
                subscription.Fire(m_Context, changes);
            }
        }

        private void Fire(IProjectItemHandle handle, ObjectNotification notificationType, ObjectChanges changes)
        {
            if (m_Recorder.IsRecording)
            {
                m_Recorder.Add(handle, notificationType, changes);
                return;
            }
            Fire(notificationType, new[] { changes });
        }

        private void Fire(ObjectNotification notificationType, IEnumerable<ObjectChanges> changes)
        {
            ObjectChanges[] changesArray = changes.ToArray();
            foreach (Subscription subscription in GetSubscriptions().Where(x => x.IsNotificationType(notificationType)))
            {
                subscription.Fire(m_Context, changesArray);
            }
        }

        /// <summary>
        /// Delivers what was recorded in the order it was raised (the undo recorder replays it so):
        /// type changes one by one, item changes of one kind that follow each other together.
        /// </summary>
        public void FireRecords()
        {
            NotificationRecorder.Record[] records = m_Recorder.Records.ToArray();
            m_Recorder.Clear();
            for (int i = 0; i < records.Length; i++)
            {
                if (records[i].IsTypeChange)
                {
                    Fire(records[i].TypeChanges);
                    continue;
                }
                int start = i;
                while (i + 1 < records.Length && !records[i + 1].IsTypeChange && records[i + 1].NotificationType == records[start].NotificationType)
                {
                    i++;
                }
                Fire(records[start].NotificationType, records.Skip(start).Take(i - start + 1).Select(x => x.ObjectChanges));
            }
        }

        #endregion

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        public void Dispose()
        {
            lock (m_Subscriptions)
            {
                m_Subscriptions.Clear();
            }
        }

        /// <summary>
        /// Runs its action once the interval passed since the last Do().
        /// </summary>
        private class DelayDo : IDelayDo
        {
            private readonly int m_Interval;
            internal System.Action m_OnFinished;
            internal SynchronizationContext m_Context;
            private Timer m_Timer;

            internal DelayDo(int interval, System.Action onFinished, SynchronizationContext context)
            {
                m_Interval = interval;
                m_OnFinished = onFinished;
                m_Context = context;
            }

            public bool Do()
            {
                lock (this)
                {
                    if (m_Timer == null)
                    {
                        m_Timer = new Timer(o => DispatchType.Post.Dispatch(m_Context, m_OnFinished), null, m_Interval, Timeout.Infinite);
                    }
                    else
                    {
                        m_Timer.Change(m_Interval, Timeout.Infinite);
                    }
                    return true;
                }
            }

            public void Dispose()
            {
                lock (this)
                {
                    if (m_Timer != null)
                    {
                        m_Timer.Dispose();
                        m_Timer = null;
                    }
                }
            }
        }
    }
}
