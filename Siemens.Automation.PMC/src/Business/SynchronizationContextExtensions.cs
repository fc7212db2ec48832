/*
 * Runs an action through a SynchronizationContext, either queued asynchronously with Post or
 * blocking until done with Send, and adds Send and Post extension methods on the context that
 * route here. With a null context the action runs inline on the caller's thread.
 */
using System;
using System.Threading;

namespace Siemens.Automation.PMC.Business
{
    public static class DispatchTypeExtensions
    {
        public static void Dispatch(this DispatchType dispatchType, SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
                return;
            }

            switch (dispatchType)
            {
                case DispatchType.Post:
                    context.Post(o => action(), null);
                    break;
                case DispatchType.Send:
                    // Running inline when the caller is already on the target context avoids a
                    // blocking Send back onto its own context.
                    if (context == SynchronizationContext.Current)
                    {
                        action();
                        return;
                    }
                    context.Send(o => action(), null);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("dispatchType");
            }
        }
    }

    public static class SynchronizationContextExtensions
    {
        public static void Send(this SynchronizationContext context, Action action)
        {
            DispatchType.Send.Dispatch(context, action);
        }

        public static void Post(this SynchronizationContext context, Action action)
        {
            DispatchType.Post.Dispatch(context, action);
        }
    }
}
