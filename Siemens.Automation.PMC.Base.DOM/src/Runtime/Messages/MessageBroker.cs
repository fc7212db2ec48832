/*
 * Sends queued messages on one background thread, in queue order, by calling each holder's sender.
 * A null in the queue is the stop signal. Suspend enqueues it behind the pending messages, waits
 * up to 20 seconds and aborts the thread if it has not ended. Resume starts a new thread when none
 * is running. staleStopSignals counts stop signals an aborted thread never reached, so that a
 * later thread skips them instead of stopping.
 */
using System;
using System.Threading;
using log4net;
using System.Reflection;
using Siemens.Automation.PMC.Base.Util.Collections;

namespace Siemens.Automation.PMC.Base.Runtime.Messages
{

  internal class MessageBroker
  {
    private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private Thread messageBrokerThread;

    private BlockingQueue<SendMessageHolder> queue = new BlockingQueue<SendMessageHolder>();

    private String name = "MessageBroker";

    private object syncMessageBrokerThread = new object();

    /// <summary>
    /// Stop signals left in the queue by threads that were aborted before reaching them.
    /// </summary>
    private int staleStopSignals;

    public MessageBroker(String name)
    {
      this.name = name;

      this.StartMessageBrokerThread();
    }

    private void StartMessageBrokerThread()
    {
      // A null thread field means the broker is suspended; otherwise starting again does nothing.
      if (messageBrokerThread != null)
      {
        return;
      }

      messageBrokerThread = new Thread(this.MessageBrokerThreadMethod);
      messageBrokerThread.Name = "(" + messageBrokerThread.ManagedThreadId + ") MessageBroker:MessageBrokerThread";
      messageBrokerThread.Start();
    }

    internal void Enqueue(SendMessageHolder smh)
    {
      // Null is refused because a null in the queue would stop the thread.
      if (smh == null)
      {
        logger.Error("Someone tried to put a null in my queue, which I don't like. FIXME.");
        return;
      }

      queue.Enqueue(smh);
    }


    public void Resume()
    {
      lock (syncMessageBrokerThread)
      {
        this.StartMessageBrokerThread();
      }
    }

    public void Suspend()
    {
      lock (syncMessageBrokerThread)
      {
        StopMessageBrokerThread();
      }
    }

    private void StopMessageBrokerThread()
    {
      logger.Info(name + " - MessageBrokerThreadMethod: Will enqueue null. Will close the thread but process rest. Count: " + queue.Count);
      // Suspend already holds this lock; the Monitor lock is reentrant, so taking it again here
      // does not block.
      lock (syncMessageBrokerThread)
      {
        if (messageBrokerThread == null)
        {
          //MessageBroker was suspended already.
          return;
        }

        if (logger.IsInfoEnabled)
        {
          logger.Info("Ending thread for: " + messageBrokerThread.Name + "...");
        }

        // The signal sits behind the pending messages, so those are sent before the thread ends.
        queue.Enqueue(null);

        if (!messageBrokerThread.Join(20000))
        {
          if (logger.IsInfoEnabled)
          {
            logger.Info("Thread " + messageBrokerThread.Name + " Closing went wrong. Forcing Abort...");
          }
          messageBrokerThread.Abort();
          // The aborted thread may not have dequeued the null, so it is counted for a later thread
          // to skip.
          Interlocked.Increment(ref staleStopSignals);
          if (logger.IsInfoEnabled)
          {
            logger.Info("Thread " + messageBrokerThread.Name + " Aborted.");
          }
        }

        if (logger.IsInfoEnabled)
        {
          logger.Info("Ending thread for: " + messageBrokerThread.Name + " was successful.");
        }
        // Cleared so Resume can start a fresh thread.
        messageBrokerThread = null;
      }
    }

    private void MessageBrokerThreadMethod()
    {
      while (true)
      {
        SendMessageHolder smh = null;
        try
        {
          smh = queue.Dequeue();
          if (smh == null)
          {
            // The decrement succeeds only if the count is unchanged since it was read. With a
            // count of 1, the first null is skipped and the count drops to 0; the next null then
            // ends the thread.
            int stale = staleStopSignals;
            if (stale > 0 && Interlocked.CompareExchange(ref staleStopSignals, stale - 1, stale) == stale)
            {
              continue;
            }
            if (logger.IsInfoEnabled)
            {
              logger.Info(name + " - MessageBrokerThreadMethod: dequeue has a null. Will close the thread.");
            }
            break;
          }
          long startSendTicks = DateTime.UtcNow.Ticks;
          smh.Sender.SendNewMessageByProviderID(smh);
          long endSendTicks = DateTime.UtcNow.Ticks;
          // Ticks are 100 ns, so dividing by 10000 gives milliseconds; 1,500,000 ticks becomes 150
          // ms, which is over 100 and is logged.
          long timeSend = (endSendTicks - startSendTicks) / 10000;

          if (timeSend > 100 && logger.IsDebugEnabled)
          {
            logger.Debug("Message sending took: " + timeSend + " ms. Message Queue count: " + queue.Count);
          }
        }
        catch (ThreadAbortException)
        {
          if (logger.IsDebugEnabled)
          {
            logger.Debug(name + " - MessageBrokerThreadMethod aborted");
          }
          break;
        }
        catch (InvalidOperationException ex)
        {
          logger.Error(name + "- MessageBrokerThreadMethod InvalidOperationException :", ex);
          // The loop ends only when the queue is closed; otherwise it goes on to the next item.
          if (queue.Closed)
          {
            break;
          }
        }
        catch (Exception ex)
        {
          // Any other failure is logged with the message that caused it, and the loop continues
          // with the next message.
          if (smh != null)
          {
            logger.Error("Last message dequeued: " + smh.ToString());
          }

          logger.Error(name + "- MessageBrokerThreadMethod Exception : ", ex);

        }
      }
    }
  }



}
