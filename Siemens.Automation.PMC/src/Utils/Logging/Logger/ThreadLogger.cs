namespace Siemens.Automation.PMC.Utils.Logging.Logger
{
    using System;
    using System.Threading;
    /// <summary>
    /// Log any created Thread with a Thread ID for debugging
    /// </summary>
    internal class ThreadLogger
    {
        private readonly System.Action m_Action;
        private readonly Thread m_Thread;
        private readonly string m_Caller;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="caller">The caller.</param>
        public ThreadLogger(System.Action action, string caller)
        {
            this.m_Action = action;
            this.m_Thread = new Thread(this.DoWork);
            this.m_Caller = caller;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // The id is read after Start, when the thread already exists; the start entry may
            // appear after entries written by the thread itself.
            this.m_Thread.Start();
            Logger.AddLogEntry(string.Format("Thread {0} has been has been started.", this.m_Thread.ManagedThreadId), BufferType.Thread, this.m_Caller);
        }

        public Thread GetThread()
        {
            return this.m_Thread;
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        private void DoWork()
        {
            this.m_Action();
            // An exception from the action skips this entry and, on a plain thread, ends the
            // process.
            Logger.AddLogEntry(string.Format("Thread {0} has been has ended.", Thread.CurrentThread.ManagedThreadId), BufferType.Thread, this.m_Caller);
        }
    }
}
