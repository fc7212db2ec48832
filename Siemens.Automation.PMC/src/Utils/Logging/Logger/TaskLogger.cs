namespace Siemens.Automation.PMC.Utils.Logging.Logger
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Log any created Task with a Thread ID for debugging. 
    /// </summary>
    internal class TaskLogger
    {
        private readonly string m_Caller;
        private readonly CancellationTokenSource m_CancelTokenSource;
        private System.Action m_Action;
        private Task m_Task;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(System.Action action, string caller)
        {
            this.m_Action = action;
            this.m_Caller = caller;
            this.m_Task = new Task(this.DoWork);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="cancellationTokenSource">The cancellation token source.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(System.Action action, CancellationTokenSource cancellationTokenSource, string caller)
        {
            this.m_Action = action;
            this.m_Caller = caller;
            this.m_CancelTokenSource = cancellationTokenSource;
            this.m_Task = new Task(this.DoWork, this.m_CancelTokenSource.Token);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="options">The options.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(System.Action action, TaskCreationOptions options, string caller)
        {
            this.m_Action = action;
            this.m_Caller = caller;
            this.m_Task = new Task(this.DoWork, options);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="cancellationTokenSource">The cancellation token source.</param>
        /// <param name="options">The options.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(System.Action action, CancellationTokenSource cancellationTokenSource, TaskCreationOptions options, string caller)
        {
            this.m_Action = action;
            this.m_Caller = caller;
            this.m_CancelTokenSource = cancellationTokenSource;
            this.m_Task = new Task(this.DoWork, this.m_CancelTokenSource.Token, options);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="state">The state.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(Action<Object> action, Object state, string caller)
        {
            this.m_Caller = caller;
            this.m_Task = new Task(this.DoWorkObject(action), state);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="state">The state.</param>
        /// <param name="cancellationTokenSource">The cancellation token source.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(Action<Object> action, Object state, CancellationTokenSource cancellationTokenSource, string caller)
        {
            this.m_Caller = caller;
            this.m_CancelTokenSource = cancellationTokenSource;
            this.m_Task = new Task(this.DoWorkObject(action), state, cancellationTokenSource.Token);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="state">The state.</param>
        /// <param name="options">The options.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(Action<Object> action, Object state, TaskCreationOptions options, string caller)
        {
            this.m_Caller = caller;
            this.m_Task = new Task(this.DoWorkObject(action), state, options);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="state">The state.</param>
        /// <param name="cancellationTokenSource">The cancellation token source.</param>
        /// <param name="options">The options.</param>
        /// <param name="caller">The caller.</param>
        public TaskLogger(Action<Object> action, Object state, CancellationTokenSource cancellationTokenSource, TaskCreationOptions options, string caller)
        {
            this.m_Caller = caller;
            this.m_CancelTokenSource = cancellationTokenSource;
            this.m_Task = new Task(this.DoWorkObject(action), state, cancellationTokenSource.Token, options);
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <returns></returns>
        public Task GetTask()
        {
            return this.m_Task;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // The start entry is logged on the calling thread before the task runs, so the id
            // written is the caller's managed thread id, not the task id used by the later
            // entries.
            Logger.AddLogEntry(string.Format("Thread {0} has been has been started.", Thread.CurrentThread.ManagedThreadId), BufferType.Thread, this.m_Caller);
            // A task built by new Task may be started only once; a second Start call throws
            // InvalidOperationException.
            this.m_Task.Start();
        }

        /// <summary>
        /// Continue with as an asynchronous operation.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="caller">The caller.</param>
        /// <param name="options">The options.</param>
        /// <returns>A new Task</returns>
        public Task ContinueWith(Action<Task> action, string caller, TaskContinuationOptions options = TaskContinuationOptions.None)
        {
            if (action != null)
            {
                Task continuer;
                // Options of None take the overload without options, which behaves the same as
                // passing None explicitly.
                if(options == TaskContinuationOptions.None)
                {
                    continuer = this.m_Task.ContinueWith(this.ContinueWork(action));
                }
                else
                {
                    continuer = this.m_Task.ContinueWith(this.ContinueWork(action), options);
                }

                // The continuation's own task id is logged here, while its end entry logs the
                // antecedent's id.
                Logger.AddLogEntry(string.Format("Thread {0} has been continued.", continuer.Id), BufferType.Thread, caller);
                return continuer;
            }

            // A null action creates no continuation, so callers must be ready for a null result.
            return null;
        }

        /// <summary>
        /// Cancels the specified caller.
        /// </summary>
        /// <param name="caller">The caller.</param>
        public void Cancel(string caller)
        {
            // Only the constructors that take a token source set it; on the other instances Cancel
            // does nothing and logs nothing.
            if (this.m_CancelTokenSource != null && this.m_CancelTokenSource.Token != CancellationToken.None)
            {
                // Cancelling before Start makes the task end as cancelled without running the
                // action; once the action runs it must watch the token itself.
                this.m_CancelTokenSource.Cancel();
                Logger.AddLogEntry(string.Format("Thread {0} has been cancelled.", this.m_Task.Id), BufferType.Thread, caller);
            }
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        private void DoWork()
        {
            // If the action throws, the end entry is skipped and the exception is stored in the
            // task.
            this.m_Action();
            Logger.AddLogEntry(string.Format("Thread {0} has ended.", this.m_Task.Id), BufferType.Thread, this.m_Caller);
        }

        /// <summary>
        /// Does the work object.
        /// </summary>
        /// <param name="oAction">The o action.</param>
        /// <returns></returns>
        private Action<Object> DoWorkObject(Action<Object> oAction)
        {
            // The wrapper reads m_Task when it runs, which is after the constructor assigned it,
            // so the id is valid.
            return (o) =>
                {
                    oAction(o);

                    Logger.AddLogEntry(string.Format("Thread {0} has ended.", this.m_Task.Id), BufferType.Thread, this.m_Caller);
                    return;
                };
        }

        /// <summary>
        /// Continues the work.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns></returns>
        private Action<Task> ContinueWork(Action<Task> action)
        {
            return (x) => 
                {
                    action(x);

                    // This logs the antecedent's id with the caller given at construction, not the
                    // caller passed to ContinueWith.
                    Logger.AddLogEntry(string.Format("Thread {0} has ended.", this.m_Task.Id), BufferType.Thread, this.m_Caller);
                    return;    
                };
        }

        /// <summary>
        /// Starts at once on the default scheduler; no TaskLogger instance is created, and no start
        /// entry is logged.
        /// </summary>
        public static Task<U> StartFactory<U>(Func<U> function, string caller)
        {
            return Task.Factory.StartNew(DoWork(function, caller)); ;
        }


        private static Func<U> DoWork<U>(Func<U> function, string caller)
        {
            return () =>
            {
                var retVal = function();

                // The pool thread id is logged here instead of a task id, since no task reference
                // is at hand inside the delegate.
                Logger.AddLogEntry(string.Format("Thread {0} has ended.", Thread.CurrentThread.ManagedThreadId), BufferType.Thread, caller);
                return retVal;
            };
        }
    }
}
