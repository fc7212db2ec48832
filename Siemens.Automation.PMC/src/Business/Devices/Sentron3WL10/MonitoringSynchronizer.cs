using System;
using System.Timers;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10
{
    /// <summary>
    /// Synchronizes the monitoring call with the devices system time.
    /// </summary>
    public class MonitoringSynchronizer : IMonitoringSynchronizer
    {
        private readonly Device m_Device;
        private readonly Timer m_Timer;
        private readonly IRuntimeInfo m_SystemTimeParameter;
        private readonly int m_ThresholdMilliseconds;
        private readonly IMonitoringStartIntervalCalculator m_StartIntervalCalculator; 
        private DateTime m_SystemTime; 
        private bool m_IsRunning;
        private bool m_DoSetStandardIntervalOnTick;

        private bool m_ShouldStart;

        /// <summary>
        /// Constructor creates MonitoringSycnhcornizer object.
        /// </summary>
        /// <param name="device">The device for which the monitoring is synchronized.</param>
        public MonitoringSynchronizer(Device device)
        {
            this.m_Device = device;
            this.m_SystemTimeParameter = this.m_Device.ParameterSetChannels.Get<IRuntimeInfo>("SystemTime");

            this.m_Timer = new Timer();
            this.m_StartIntervalCalculator = new MonitoringStartIntervalCalculator();
            
            // This margin is added only to the first interval, so the first tick lands just after
            // the device's five-minute mark instead of just before it.
            this.m_ThresholdMilliseconds = 1500;
        }

        /// <summary>
        /// Triggered by timer after the synchronization has been reached. Ticks exactly at the beginning of the interval.
        /// </summary>
        public event EventHandler<EventArgs> InSync;

        public Device Device
        {
            get { return m_Device; }
        }

        public bool IsRunning
        {
            get { return m_IsRunning; }
        }

        /// <summary>
        /// Starts synchronisation. First checks is the timer in. Then reads the systems time.
        /// </summary>
        public void Start()
        {
            // A second Start while running would attach the handlers twice, so it returns early.
            if (m_IsRunning)
            {
                return;
            }

            m_Timer.Elapsed += OnTimerElapsed;
            // The timer is not started here. It starts on the first successful system-time
            // notification, once the first interval is known.
            m_SystemTimeParameter.CheckIn(OnSystemTimeChanged, false);
            m_IsRunning = true;
            m_ShouldStart = true;
        }

        /// <summary>
        /// Stops synchronisation and resets it.
        /// </summary>
        public void Stop()
        {
            m_Timer.Stop();
            m_IsRunning = false;
            // Resetting to MinValue makes the next Start recalculate the first interval from fresh
            // device time.
            m_SystemTime = DateTime.MinValue;
            m_SystemTimeParameter.CheckOut(OnSystemTimeChanged);
            m_Timer.Elapsed -= OnTimerElapsed;
        }

        /// <summary>
        /// On system time from the attached device changes,
        /// the MonitoringSynchronizer starts its timer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="channelValueEventArgs"> </param>
        private void OnSystemTimeChanged(object sender, ChannelValueEventArgs channelValueEventArgs)
        {
            // Notifications from failed or incomplete transfers are ignored, so only a real device
            // time can set the interval.
            if (channelValueEventArgs.DataTransfer != DataTransfer.ValidData)
            {
                return;
            }
            string dateTimeString = m_SystemTimeParameter.ToOnlineValue(channelValueEventArgs, RuntimeDisplayValue.Default);

            // DateTime.Parse throws if the display string is not a parseable date. The exception
            // is not caught in this handler.
            var dateTime = DateTime.Parse(dateTimeString);
            // Only the first valid time after Start sets the alignment. Later time updates do not
            // shift the timer.
            if (m_SystemTime == DateTime.MinValue)
            {
                this.m_SystemTime = dateTime;
                this.m_Timer.Interval = this.m_StartIntervalCalculator.GetIntervalFor(this.m_SystemTime) + this.m_ThresholdMilliseconds;
                m_DoSetStandardIntervalOnTick = true;
            }

            // m_ShouldStart limits this to one Timer.Start per Start call, even though the time
            // keeps changing.
            if (m_IsRunning && m_ShouldStart)
            {
                m_ShouldStart = false;
                m_Timer.Start();
            }
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // The first tick is the aligned one. After it, the timer switches to a fixed
            // five-minute period.
            if (m_DoSetStandardIntervalOnTick)
            {
                m_DoSetStandardIntervalOnTick = false;
                m_Timer.Interval = GetRegularInterval();
            }
            // The handler runs on the timer's thread, not the UI thread, so subscribers must
            // marshal any UI work themselves.
            if (InSync != null)
            {
                 InSync(this, EventArgs.Empty);
            }
        }

        private int GetRegularInterval()
        {
            return 5 * 60 * 1000;
        }
    }
}
