/*
 * Coordinates online polling for a set of selected devices through one shared runtime instance.
 * Time-based polling cycles are grouped by interval and event-based cycles by their publisher.
 * Channels are registered into these cycles under a mutex. Going online connects each selected
 * device's channel, starts the cycles and raises before/after mode events. Going offline
 * disconnects the devices, stops every cycle and clears the shared polling implementation. Lock
 * hands back a disposable that releases the mutex, so callers wrap shared-state changes in a using
 * block. The event helpers write the device's IsPolling flag before notifying handlers.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using log4net;
using Siemens.Automation.PMC.Business.Communication;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Runtime
{
    public class Runtime : IRuntime
    {
        #region Fields

        /// <summary>
        /// Created lazily on first read of Instance; the setter can replace it with another
        /// IRuntime, and the calls made through Instance here then reach that object.
        /// </summary>
        private static IRuntime s_Instance;
        /// <summary>
        /// A mutex can be taken again by the thread that holds it, so nested Lock calls on one
        /// thread do not deadlock, but each needs its own release.
        /// </summary>
        private readonly Mutex s_Lock = new Mutex();
        private readonly PollingCycles<int, TimeBasedPollingCycle> m_TimeBasedPollingCycles = new PollingCycles<int, TimeBasedPollingCycle>();
        private readonly PollingCycles<IEventBasedPollingEventPublisher, EventBasedPollingCycle> m_EventBasedPollingCycles = new PollingCycles<IEventBasedPollingEventPublisher, EventBasedPollingCycle>();
        /// <summary>
        /// One shared object is returned by every Lock call, and each Dispose releases one hold on
        /// the mutex.
        /// </summary>
        private readonly Unlocker m_Unlocker;
        private bool m_Running;

        #endregion

        #region Properties
        public static IRuntime Instance
        {
            get { return s_Instance ?? (s_Instance = new Runtime()); }
            set { s_Instance = value; }
        }

        public static bool Running
        {
            get { return Instance.Running; }
        }

        bool IRuntime.Running
        {
            get { return m_Running; }
        }

        /// <summary>
        /// Passed to every polling cycle's Stop when the runtime goes offline.
        /// </summary>
        public bool AbortPollingCyclesOnStop { get; set; }
        #endregion

        #region CTor

        static readonly ILog s_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private Runtime()
        {
            m_Unlocker = new Unlocker(this);
        }
        #endregion
        #region Implementation of IRuntime

        #region Fields
        /// <summary>
        /// A set, so a device is selected at most once.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<Device> m_SelectedDevices = new System.Collections.Generic.HashSet<Device>();
        #endregion
        #region Events
        public event EventHandler<RuntimeEventArgs> BeforeRuntimeModeChanged;
        public event EventHandler<RuntimeEventArgs> AfterRuntimeModeChanged;
        #endregion

        /// <summary>
        /// Only time-based cycles receive the culture change.
        /// </summary>
        void IRuntime.ChangeCulture(string culture)
        {
            using (Instance.Lock())
            {
                m_TimeBasedPollingCycles.ChangeCulture(culture);
            }
        }
        /// <summary>
        /// If the device is already selected, the call returns without dropping any other selected
        /// devices. While online, everything is taken offline first, the selection is swapped, and
        /// the runtime goes back online for the new device.
        /// </summary>
        void IRuntime.SetSelectedItem(Device device)
        {
            if (m_SelectedDevices.Contains(device))
                return;

            if (m_Running)
            {
                Instance.StartRuntime(false);
                m_SelectedDevices.Clear();
                m_SelectedDevices.Add(device);
                Instance.StartRuntime(true);
            }
            else
            {
                m_SelectedDevices.Clear();
                m_SelectedDevices.Add(device);
            }
        }

        /// <summary>
        /// Applies only the difference: with {A,B} selected and [B,C] passed, A is stopped and
        /// removed, C is started and added, and B is left alone. Devices are connected or
        /// disconnected only when the runtime is online.
        /// </summary>
        void IRuntime.SetSelectedItems(Device[] devices)
        {
            bool runtime = m_Running;

            //Remove removed devices
            foreach (var device in m_SelectedDevices.Except(devices).ToArray())
            {
                if(runtime)
                    Stop(device);
                m_SelectedDevices.Remove(device);
            }
            foreach (var device in devices)
            {
                // Also skips devices listed twice in the array, so none is started twice.
                if (!m_SelectedDevices.Contains(device))
                {
                    if (runtime)
                        Start(device);
                    m_SelectedDevices.Add(device);
                }
            }
        }


        void IRuntime.StartRuntime(bool online)
        {
            if (online)
            {
                using (Instance.Lock())
                {
                    // Running turns true before any device connects and stays true even if none
                    // connects.
                    m_Running = true;
                }
                // Looked up on every start; `as` yields null if the registered object does not
                // implement IPollingCycleImpl.
                PollingCycle.Impl = DependencyLookup.Get("PollingCycleImpl") as IPollingCycleImpl;
                Start(m_SelectedDevices.ToArray());
            }
            else
            {
                // Devices are disconnected first, then every cycle is stopped under the lock.
                Stop(m_SelectedDevices.ToArray());
                using (Instance.Lock())
                {
                    foreach (var item in m_TimeBasedPollingCycles)
                    {
                        item.Stop(AbortPollingCyclesOnStop);
                    }

                    foreach (var item in m_EventBasedPollingCycles)
                    {
                        item.Stop(AbortPollingCyclesOnStop);
                    }

                    // Cleared so cycles started later do not use the implementation from the
                    // previous run.
                    PollingCycle.Impl = null;
                    m_Running = false;
                }
            }
        }


        /// <summary>
        /// A channel without a device is logged and ignored. GetOrCreate makes one cycle per
        /// distinct interval, so channels with equal intervals share a cycle.
        /// </summary>
        void IRuntime.RegisterChannel(IRuntimeInfo channel, bool dontCareOfCommunicationState, int interval)
        {
            var device = channel.Device;
            if (device == null)
            {
                s_Logger.ErrorFormat("Runtime.RegisterChannel:channel = {0} device == null", channel.Name);
            }
            else
            {
                using (Instance.Lock())
                {
                    s_Logger.DebugFormat("Runtime.RegisterChannel device = {0} Name = {1}", device.Name, channel.Name);
                    m_TimeBasedPollingCycles.GetOrCreate(interval).AddChannel(channel, dontCareOfCommunicationState);
                }
            }
        }

        void IRuntime.RegisterChannelEventBased(IRuntimeInfo channel, IEventBasedPollingEventPublisher eventPublisher, bool dontCareOfCommunicationState)
        {
            var device = channel.Device;
            if (device == null)
            {
                s_Logger.ErrorFormat("Runtime.RegisterChannelEventBased:channel = {0} device == null", channel.Name);
            }
            else
            {
                using (Instance.Lock())
                {
                    s_Logger.DebugFormat("Runtime.RegisterChannelEventBased device = {0} Name = {1}", device.Name, channel.Name);
                    m_EventBasedPollingCycles.GetOrCreate(eventPublisher).AddChannel(channel, dontCareOfCommunicationState);
                }
            }
        }
      
        /// <summary>
        /// Removes the channel from every time-based cycle; event-based cycles need the overload
        /// that takes the publisher.
        /// </summary>
        void IRuntime.UnregisterChannel(IRuntimeInfo channel)
        {
            if (channel.Device == null)
            {
                s_Logger.DebugFormat("Runtime.UnregisterChannel device == null");
                return;
            }

            using (Instance.Lock())
            {
                m_TimeBasedPollingCycles.RemoveChannelFromAllCycles(channel);
            }
        }

        void IRuntime.UnregisterChannel(IRuntimeInfo channel, IEventBasedPollingEventPublisher eventPublisher)
        {
            if (channel.Device == null)
            {
                s_Logger.DebugFormat("Runtime.UnregisterChannel device == null");
                return;
            }

            using (Instance.Lock())
            {
                EventBasedPollingCycle eventBasedPollingCycle;

                // An unknown publisher leaves everything unchanged.
                if (m_EventBasedPollingCycles.TryGetValue(eventPublisher, out eventBasedPollingCycle))
                {
                    eventBasedPollingCycle.RemoveChannel(channel);
                }
            }
        }

        /// <summary>
        /// Blocks until the mutex is free. The returned object must be disposed on the same thread,
        /// because only the owning thread may release a mutex.
        /// </summary>
        IDisposable IRuntime.Lock()
        {
            s_Lock.WaitOne();
            return m_Unlocker;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// For each device not yet polling, the before event first marks it not polling and then
        /// its channel connects. On success, all cycles start and the after event marks it polling.
        /// On failure, only a second before event is raised.
        /// </summary>
        private void Start(params Device[] devices)
        {
            foreach (var device in devices)
            {
                if (!device.IsPolling)
                {
                    FireBeforeRuntimeModeChanged(new RuntimeEventArgs(false, device));
                    if (device.CommunicationChannel.Connect(Resource.OnlineValueMonitorActionText, null).IsConnected())
                    {
                        using (Instance.Lock())
                        {
                            // Time-based cycles already running are skipped, while event-based
                            // cycles are started unconditionally.
                            foreach (var item in m_TimeBasedPollingCycles.Where(x => !x.Running))
                            {
                                item.Start();
                            }

                            foreach (var item in m_EventBasedPollingCycles)
                            {
                                item.Start();
                            }
                        }

                        FireAfterRuntimeModeChanged(new RuntimeEventArgs(true, device));
                    }
                    else
                        FireBeforeRuntimeModeChanged(new RuntimeEventArgs(false, device));
                }
            }
        }

        /// <summary>
        /// Only polling devices get the before event and a disconnect, but every device gets the
        /// after event, which leaves IsPolling false.
        /// </summary>
        private void Stop(params Device[] devices)
        {
            foreach (var device in devices)
            {
                if (device.IsPolling)
                {
                    FireBeforeRuntimeModeChanged(new RuntimeEventArgs(true, device));
                    device.CommunicationChannel.Disconnect();
                }

                FireAfterRuntimeModeChanged(new RuntimeEventArgs(false, device));    
            }
        }

        private void Unlock()
        {
            s_Lock.ReleaseMutex();
        }

        /// <summary>
        /// IsPolling is set from the arguments before handlers run, and handlers receive a null
        /// sender.
        /// </summary>
        private void FireAfterRuntimeModeChanged(RuntimeEventArgs e)
        {
            e.Device.IsPolling = e.Running;

            if (AfterRuntimeModeChanged != null)
                AfterRuntimeModeChanged(null, e);
        }

        private void FireBeforeRuntimeModeChanged(RuntimeEventArgs e)
        {
            e.Device.IsPolling = e.Running;

            if (BeforeRuntimeModeChanged != null)
                BeforeRuntimeModeChanged(null, e);
        }

        /// <summary>
        /// Disposing it releases one hold on the runtime's mutex.
        /// </summary>
        private class Unlocker : IDisposable
        {
            private readonly Runtime m_Runtime;
            public Unlocker(Runtime runtime)
            {
                m_Runtime = runtime;
            }
            void IDisposable.Dispose()
            {
                m_Runtime.Unlock();
            }
        }

        #endregion
    }
}
