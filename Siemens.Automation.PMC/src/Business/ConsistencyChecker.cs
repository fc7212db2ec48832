/*
 * Runs consistency checks on a long-running background task and publishes the resulting
 * CheckMessage objects into a BindingList on the synchronization context that was current when the
 * checker was built. Project notifications about item names, values, communication values, links
 * and types call a registered delay-do, and its callback sets an auto-reset event. The worker
 * polls that event every 500 ms. On a signal, it waits until no command is running, snapshots the
 * project's indexed items and calls a non-public static Check method on every loadable direct
 * subclass of CheckMessage in the executing assembly. Nothing runs until Run starts the task, and
 * Dispose tears it down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;


using log4net;

namespace Siemens.Automation.PMC.Business
{
    public class ConsistencyChecker : IDisposable
    {
        private readonly SynchronizationContext m_Context;
        /// <summary>
        /// Only changed through posts to m_Context or from Dispose, so a UI bound to it sees
        /// changes on that thread.
        /// </summary>
        private readonly BindingList<CheckMessage> m_Messages;
        /// <summary>
        /// Created signaled, so the first loop iteration after the task starts runs a check pass at
        /// once.
        /// </summary>
        private readonly AutoResetEvent m_RunChecksEvent;
        private readonly Project m_Project;
        private readonly SubscriptionDisposers m_Subscriptions;
        private readonly Task m_Task;
        private readonly CancellationTokenSource m_Cancel;
        private readonly IDelayDo m_DelayDo;

        public BindingList<CheckMessage> Messages
        {
            get
            {
                return m_Messages;
            }
        }

        /// <summary>
        /// Raised on m_Context after a batch is added, only when that batch has at least one
        /// message.
        /// </summary>
        public event EventHandler<EventArgs> NewMessageAdded;

        private static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ConsistencyChecker(Project project)
        {
            // Must be constructed on the thread that owns Messages, because all later list changes
            // are posted to this captured context.
            this.m_Context = SynchronizationContext.Current;
            this.m_Messages = new BindingList<CheckMessage>();
            this.m_RunChecksEvent = new AutoResetEvent(true);
            this.m_Project = project;
            this.m_Subscriptions = new SubscriptionDisposers(this.m_Project.NotificationHandler);
            this.m_Cancel = new CancellationTokenSource();
            // The token is both the state object that RunChecks casts back and the task's
            // cancellation token, so cancelling before Start stops the task from ever running.
            this.m_Task = new Task(new Action<object>(this.RunChecks), this.m_Cancel.Token, this.m_Cancel.Token, TaskCreationOptions.LongRunning);
            m_DelayDo = this.m_Project.NotificationHandler.GetService<INotificationHandler>().RegisterDelayDo("ConsistencyChecker.RunChecks", 1000, delegate
            {
                this.m_RunChecksEvent.Set();
            });
            // Change notifications do not set the event themselves; each goes through m_DelayDo,
            // whose registered callback sets it.
            this.m_Subscriptions.Subscribe(ObjectNotification.AfterItemNameChanged | ObjectNotification.AfterItemCommunicationValueChanged | ObjectNotification.AfterItemValueChanged | ObjectNotification.AfterItemLinkAdded | ObjectNotification.AfterItemLinkRemoved, delegate (IEnumerable<ObjectChanges> c)
            {
                m_DelayDo.Do();
            }, DispatchType.Post);
            this.m_Subscriptions.Subscribe(TypeNotification.All, delegate (TypeChanges c)
            {
                m_DelayDo.Do();
            }, DispatchType.Post);
        }

        /// <summary>
        /// Returns this for chaining. With the default 3000, a one-shot timer starts the task about
        /// 3 s later on a timer thread; zero or less starts it at once. Task.Start succeeds only
        /// once, so only one call can start the task.
        /// </summary>
        public ConsistencyChecker Run(int delayInMs = 3000)
        {
            if (delayInMs > 0)
            {
                System.Timers.Timer timer = new System.Timers.Timer(delayInMs);
                timer.Elapsed += (s, e) =>
                {
                    timer.Enabled = false;
                    timer.Dispose();
                    // Dispose during the delay cancels the token, which moves the unstarted task
                    // to Canceled, so it is not started.
                    if (!m_Task.IsCanceled)
                        m_Task.Start();
                };
                timer.Enabled = true;
            }
            else
                m_Task.Start();
            return this;
        }

        public void Dispose()
        {
            this.m_Subscriptions.Dispose();
            // Read before Cancel, because cancelling a created task changes its status to
            // Canceled.
            bool neverStarted = (this.m_Task.Status == TaskStatus.Created);
            this.m_Cancel.Cancel();
            if (!neverStarted)
            {
                try
                {
                    // Waits for the loop to notice cancellation, within about 500 ms when idle.
                    // Failures surface as an AggregateException and are only logged.
                    this.m_Task.Wait();
                }
                catch (AggregateException ex)
                {
                    s_Logger.WarnFormat("Caught exception in Dispose(): {0}", ex);
                }
            }
            this.m_Task.Dispose();
            this.m_RunChecksEvent.Dispose();
            this.m_DelayDo.Dispose();
            // Runs on the calling thread, not through m_Context.
            this.Messages.Clear();
        }

        private void RunChecks(object o)
        {
            try
            {
                CancellationToken ct = (CancellationToken)o;
                while (!ct.IsCancellationRequested)
                {
                    // The timeout lets the loop recheck cancellation at least every 500 ms.
                    if (m_RunChecksEvent.WaitOne(500))
                    {
                        // Checks wait while CommandProcessor reports a running command, polling
                        // each second.
                        while (CommandProcessor.Instance.IsCommandRunning)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            Thread.Sleep(1000);
                        }
                        // Drops signals that arrived during the command wait, since this pass
                        // covers them.
                        m_RunChecksEvent.Reset();
                        DispatchType.Post.Dispatch(m_Context, delegate { Messages.Clear(); });
                        var items = m_Project.Index.Items.ToArray();
                        List<CheckMessage> checkMessages = new List<CheckMessage>();
                        // Only types whose direct base is CheckMessage count. Each must have a
                        // non-public static Check taking the item array and returning
                        // IEnumerable<CheckMessage>; types without one are skipped.
                        foreach (var messageType in Assembly.GetExecutingAssembly().GetLoadableTypes().Where(x => x.BaseType == typeof(CheckMessage)))
                        {
                            MethodInfo method = messageType.GetMethod("Check", BindingFlags.NonPublic | BindingFlags.Static);
                            if (method != null)
                                checkMessages.AddRange((IEnumerable<CheckMessage>)method.Invoke(null, new object[] { items }));
                        }
                        AddRange(checkMessages);
                    }
                }
            }
            catch (TaskCanceledException)
            {
            }
        }

        /// <summary>
        /// Sets the event directly, skipping the delay-do; the pass still waits for running
        /// commands.
        /// </summary>
        public void ForciblyRequestCheck()
        {
            m_RunChecksEvent.Set();
        }

        private void AddRange(IEnumerable<CheckMessage> checkMessages)
        {
            DispatchType.Post.Dispatch(m_Context, () =>
            {
                foreach (CheckMessage message in checkMessages)
                    Messages.Add(message);
                if (checkMessages != null && checkMessages.Count() > 0)
                    FireNewMessageAdded();
            });
        }

        private void FireNewMessageAdded()
        {
            if (NewMessageAdded != null)
            {
                NewMessageAdded(this, new EventArgs());
            }
        }
    }
}
