namespace Siemens.Automation.PMC.Utils.Logging.Logger
{
    using System.Threading;
    /// <summary>
    /// Log any created Thread with a Thread ID for debugging
    /// </summary>
    internal class ThreadLogger<T>
    {
        private readonly System.Action<T> m_Action;
        private T m_Parameter;
        private readonly Thread m_Thread;
        private readonly string m_Caller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="caller">The caller.</param>
        public ThreadLogger(System.Action<T> action, string caller)
        {
            this.m_Action = action;
            this.m_Thread = new Thread(this.DoWork);
            this.m_Caller = caller;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Start(T parameter)
        {
            // The parameter is stored before the thread starts, so DoWork sees it; a second Start
            // throws ThreadStateException because a thread can only start once.
            this.m_Parameter = parameter;
            this.m_Thread.Start();
            Logger.AddLogEntry(string.Format("Thread {0} has been has been started.", this.m_Thread.ManagedThreadId), BufferType.Thread, this.m_Caller);
        }

        /// <summary>
        /// Gets the thread.
        /// </summary>
        public Thread GetThread()
        {
            return this.m_Thread;
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        private void DoWork()
        {
            this.m_Action(this.m_Parameter);
            Logger.AddLogEntry(string.Format("Thread {0} has been has ended.", Thread.CurrentThread.ManagedThreadId), BufferType.Thread, this.m_Caller);
        }
    }
}
