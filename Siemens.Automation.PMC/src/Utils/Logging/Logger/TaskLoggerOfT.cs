namespace Siemens.Automation.PMC.Utils.Logging.Logger
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Log any created Task with a Thread ID for debugging
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class TaskLogger<T>
    {
        private Func<T> m_Function;
        private Task<T> m_Task;
        private string m_Caller;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskLogger" /> class.
        /// </summary>
        /// <param name="function">The function.</param>
        public TaskLogger(Func<T> function)
        {
            this.m_Function = function;
        }

        /// <summary>
        /// Starts a ne Task.
        /// </summary>
        /// <param name="caller">The caller.</param>
        /// <returns> The current instance </returns>
        public TaskLogger<T> Start(string caller)
        {
            // The task may already run before m_Caller is set on the next line, so a very short
            // function can log its end with the previous caller, which is null on a first start.
            this.m_Task = Task<T>.Factory.StartNew(this.DoWork);
            this.m_Caller = caller;
            return this;
        }

        /// <summary>
        /// Returns the task.
        /// </summary>
        /// <returns></returns>
        public Task<T> GetTask()
        {
            // Returns null until Start has been called.
            return this.m_Task;
        }

        /// <summary>
        /// Continue with as an asynchronous operation.
        /// </summary>
        /// <typeparam name="U"></typeparam>
        /// <param name="function">The function.</param>
        /// <param name="caller">The caller.</param>
        /// <returns>A created task or null</returns>
        public Task<U> ContinueWith<U>(Func<Task<T>, U> function, string caller)
        {
            // Calling this before Start dereferences a null m_Task and throws.
            if (function != null)
            {
                Task<U> continuer = this.m_Task.ContinueWith(this.ContinueWork(function));
                // Both the antecedent id and the continuation id are logged, so the two entries
                // can be matched.
                Logger.AddLogEntry(string.Format("Thread {0} has been continued with {1}.", this.m_Task.Id, continuer.Id), BufferType.Thread, caller);
                return continuer;
            }

            return null;
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        /// <returns>The type of the function</returns>
        private T DoWork()
        {
            T retVal = this.m_Function();
            Logger.AddLogEntry(string.Format("Thread {0} has ended.", Task.CurrentId), BufferType.Thread, this.m_Caller);
            return retVal;
        }

        /// <summary>
        /// Continues the work.
        /// </summary>
        /// <typeparam name="U"></typeparam>
        /// <param name="function">The function.</param>
        /// <returns></returns>
        private Func<Task<T>, U> ContinueWork<U>(Func<Task<T>, U> function)
        {
            return (x) =>
                {
                    U retVal = function(x);

                    // The end entry uses the antecedent's id and the caller from Start, not the
                    // caller passed to ContinueWith.
                    Logger.AddLogEntry(string.Format("Thread {0} has ended.", this.m_Task.Id), BufferType.Thread, this.m_Caller);
                    return retVal;
                };
        }
    }
}
