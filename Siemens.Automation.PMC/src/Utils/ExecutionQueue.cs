/*
 * Runs actions one at a time: an action started while another is running is queued instead of
 * nested. m_Counter marks a running action, and the finally block drains the queue in FIFO order
 * even if the action throws.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Utils
{
    public class ExecutionQueue
    {
        private readonly Queue<Action> m_Queue = new Queue<Action>(8);
        private int m_Counter;

        public void Execute(Action action)
        {
            if (m_Counter > 0)
            {
                m_Queue.Enqueue(action);
                return;
            }
            m_Counter++;

            try
            {
                action();
            }
            finally
            {
                m_Counter--;
                // Each dequeued action re-enters Execute with the counter back at zero, so it runs
                // at once, and its own finally drains anything it enqueues.
                while (m_Queue.Count > 0)
                {
                    Execute(m_Queue.Dequeue());
                }
            }
        }
    }
}
