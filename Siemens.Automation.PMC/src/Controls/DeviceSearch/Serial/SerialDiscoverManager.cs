/*
 * Runs serial device discovery for a set of discover objects keyed by UID. A background task first
 * checks each one for port errors and drops any that report one; the rest are then started, and
 * their Finished and NextParameter events are relayed as this manager's own events. Every event
 * raise and error trace goes through the synchronization context captured at construction. A
 * static registry keeps one manager per id. State is worked out from the port-check flag and the
 * states of the discovers still held.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    public class SerialDiscoverManager : IDisposable, ISerialDiscoverManager, IInterruptRequestReporter
    {
        protected SynchronizationContext Context;

        /// <summary>
        /// Registry behind GetManager, which only ever adds entries, so a given id keeps returning
        /// the same manager.
        /// </summary>
        private static readonly Dictionary<string, SerialDiscoverManager> m_ActiveManagers = new Dictionary<string, SerialDiscoverManager>();

        /// <summary>
        /// Keyed by UID, so a UID can appear only once; entries are removed when a discover fails
        /// its port check, finds no parameters, or the run is cancelled.
        /// </summary>
        protected readonly Dictionary<string, ISerialDiscover> SerialDiscovers = new Dictionary<string, ISerialDiscover>();

        private readonly object m_Lock = new object();

        /// <summary>
        /// Replaced on each Run, so Cancel and Dispose act on whichever source is current when they
        /// are called.
        /// </summary>
        private CancellationTokenSource m_CancellationTokenSource = new CancellationTokenSource();

        private bool m_IsDisposed;

        protected bool m_IsCheckingComPorts = false;

        private bool m_IsPauseRequested;

        protected SerialDiscoverManager()
        {
            // Captured from the constructing thread; every Post and Send below goes through it, so
            // listeners run on that thread.
            this.Context = SynchronizationContext.Current;
            this.DoDetectPortErrors = true;
        }

        public event EventHandler<FinishedEventArgs> Discovered;

        public event EventHandler<EventArgs> Finished;

        public event EventHandler<EventArgs> Next;

        public event EventHandler<SerialNextParameterEventArgs> NextParameter;

        public bool IsCancellationRequested
        {
            get
            {
                return this.m_CancellationTokenSource.IsCancellationRequested;
            }
        }

        public bool IsPauseRequested
        {
            get
            {
                lock (m_Lock)
                {
                    return this.m_IsPauseRequested;
                }
            }

            set
            {
                lock (m_Lock)
                {
                    this.m_IsPauseRequested = value;
                }
            }
        }

        public CancellationTokenSource CancellationTokenSource
        {
            get { return this.m_CancellationTokenSource; }
        }

        public bool DoDetectPortErrors { get; set; }

        /// <summary>
        /// Returns the manager already registered for the id, or creates one, stores it under the
        /// id and returns it.
        /// </summary>
        public static SerialDiscoverManager GetManager(string managerId)
        {
            SerialDiscoverManager manager;

            if (SerialDiscoverManager.m_ActiveManagers.TryGetValue(managerId, out manager))
            {
                return manager;
            }

            manager = new SerialDiscoverManager();
            SerialDiscoverManager.m_ActiveManagers[managerId] = manager;

            return manager;
        }

        /// <summary>
        /// Only the first call cancels; later calls do nothing. Discovers stay subscribed.
        /// </summary>
        public void Dispose()
        {
            if (!this.m_IsDisposed)
            {
                this.m_IsDisposed = true;
                this.m_CancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// A discover whose UID is already present is ignored and not subscribed, so its events
        /// never reach this manager.
        /// </summary>
        public void Add(ISerialDiscover newDiscover)
        {
            if (!this.SerialDiscovers.ContainsKey(newDiscover.UID))
            {
                this.SerialDiscovers.Add(newDiscover.UID, newDiscover);
                newDiscover.Finished += this.OnFinished;
                newDiscover.NextParameter += this.OnNextParameter;
            }
        }

        public virtual void Run()
        {
            // A fresh source means an earlier Cancel cannot stop this run. Run returns at once
            // while RunSynchronous works on a pool thread.
            this.m_CancellationTokenSource = new CancellationTokenSource();
            var task = new Task(this.RunSynchronous);
            task.Start();
        }

        public void Pause()
        {
            this.IsPauseRequested = true;
        }

        public void Cancel()
        {
            this.m_CancellationTokenSource.Cancel();
        }

        public void Resume()
        {
            this.IsPauseRequested = false;
        }

        protected void RunSynchronous()
        {
            m_IsCheckingComPorts = true; 
            // Counts down so that removing the current entry does not disturb the lower indices
            // still to be visited; with three discovers, i takes the values 2, 1, 0.
            for (var i = SerialDiscovers.Count - 1; i >= 0; i--)
            {
                var currentSerialDiscover = this.SerialDiscovers.Values.ElementAt(i);

                // ReSharper disable once InvertIf
                if (this.m_CancellationTokenSource.IsCancellationRequested)
                {
                    // On cancellation, every discover is detached, Finished is posted and the flag
                    // is cleared, so no discover is started.
                    this.RemoveAllSerialDiscovers();
                    this.Context.Post(this.FireFinished);
                    m_IsCheckingComPorts = false;
                    return;
                }

                if (this.DoDetectPortErrors)
                {
                    currentSerialDiscover.DetectPortErrors();
                }

                // ReSharper disable once InvertIf
                if (currentSerialDiscover.ErrorMessageGenerator != null)
                {
                    // A non-null generator marks the discover as failed. Its message is traced on
                    // the context thread and it is removed, so it is never started and no longer
                    // counts toward State.
                    this.Context.Post(
                        () => FeedbackHandler.Trace(
                            () => string.Format("{0} {1}", Resource.SearchForAccessibleDevices_SerialError_CAT_MESSAGE, currentSerialDiscover.ErrorMessageGenerator()),
                            () => Business.TraceMessageType.Error));

                    this.RemoveSerialDiscover(currentSerialDiscover);
                }
            }

            // Cleared only after every check, so State reports Running for the whole check phase.
            m_IsCheckingComPorts = false;

            if (this.SerialDiscovers.Any())
            {
                // ReSharper disable once AccessToModifiedClosure
                for (var i = this.SerialDiscovers.Count - 1; i >= 0; i--)
                {
                    // Starts each remaining discover with a callback that runs FireNext
                    // synchronously on the context thread.
                    this.SerialDiscovers.Values.ElementAt(i).Run(() => this.Context.Send(this.FireNext));
                }
            }
            else
            {
                // No discover survived the checks, so Finished is posted at once.
                this.Context.Post(this.FireFinished);
            }
        }

        private void OnNextParameter(object sender, SerialNextParameterEventArgs args)
        {
            // Forwards only events sent by an ISerialDiscover that carry non-null PortParameters.
            if (sender is ISerialDiscover && args.PortParameters != null)
            {
                this.FireNextParameter(args);
            }
        }

        /// <summary>
        /// A discover that found parameters stays in the dictionary and Discovered is posted; one
        /// that found none is removed. Finished is posted only when the dictionary becomes empty.
        /// With two discovers that both find nothing, the first removal leaves one and posts
        /// nothing, and the second empties it and posts Finished.
        /// </summary>
        private void OnFinished(object sender, FinishedEventArgs args)
        {
            var discover = sender as ISerialDiscover;

            if (discover != null)
            {
                if (args.ParametersFound)
                {
                    this.Context.Post(() => this.FireDiscover(args));
                }
                else
                {
                    this.RemoveSerialDiscover(discover);
                }

                if (!this.SerialDiscovers.Any())
                {
                    this.Context.Post(this.FireFinished);
                }
            }
        }

        private void RemoveAllSerialDiscovers()
        {
            for (var i = SerialDiscovers.Count - 1; i >= 0; i--)
            {
                // Counts down so that each removal leaves the remaining lower indices in place.
                this.RemoveSerialDiscover(this.SerialDiscovers.ElementAt(i).Value);
            }
        }

        private void RemoveSerialDiscover(ISerialDiscover discover)
        {
            // Unsubscribing first means events the discover raises later no longer reach this
            // manager.
            discover.Finished -= this.OnFinished;
            discover.NextParameter -= this.OnNextParameter;
            this.SerialDiscovers.Remove(discover.UID);
        }

        private void FireDiscover(FinishedEventArgs args)
        {
            // Suppressed once cancellation is requested, as are NextParameter and Next; Finished
            // below is not, so listeners still get it after Cancel.
            if (this.Discovered != null && !this.CancellationTokenSource.IsCancellationRequested)
            {
                this.Discovered(this, args);
            }
        }

        private void FireNextParameter(SerialNextParameterEventArgs args)
        {
            if (this.NextParameter != null && !this.CancellationTokenSource.IsCancellationRequested)
            {
                this.NextParameter(this, args);
            }
        }

        private void FireFinished()
        {
            if (this.Finished != null)
            {
                this.Finished(this, new EventArgs());
            }
        }

        private void FireNext()
        {
            if (this.Next != null && !this.CancellationTokenSource.IsCancellationRequested)
            {
                // Next carries null event arguments.
                this.Next(this, null);
            }
        }

        /// <summary>
        /// Checks in priority order: the port-check phase, then any Running discover, then any
        /// Paused one, otherwise Off. One Paused and one Running discover give Running.
        /// </summary>
        public SerialSearchState State {
            get {

                if (this.m_IsCheckingComPorts)
                {
                    return SerialSearchState.Running;
                }
                else
                if (this.SerialDiscovers.Any(x => x.Value.State == SerialSearchState.Running))
                {
                    return SerialSearchState.Running;
                }
                else
                if (this.SerialDiscovers.Any(x => x.Value.State == SerialSearchState.Paused))
                {
                    return SerialSearchState.Paused;
                }
                return SerialSearchState.Off;
            }
        }

    }
}
