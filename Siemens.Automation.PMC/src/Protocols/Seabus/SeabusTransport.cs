/*
 * Runs Modbus requests through a dispatcher. BeginRequest hands the request to the dispatcher, and
 * EndRequest blocks on the returned handle until the request signals. Request chains the two calls
 * into one blocking call. EndRequest and Dispose share one lock, so disposal waits for any
 * EndRequest that is blocked. A waiter that arrives after disposal returns at once.
 */
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Seabus
{
    using System;
    using System.Threading;

    public class SeabusTransport : IModbusTransport, IDisposable
    {
        protected IModbusTransportDispatcher dispatcher;

        internal SeabusTransport(IModbusTransportDispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
        }

        public WriteThroughStream Network => dispatcher.Network;

        /// <summary>
        /// Blocks the calling thread until the dispatcher's request object signals completion.
        /// </summary>
        public IModbusResponse Request(IModbusRequest request)
        {
            var asyncResult = BeginRequest(request, null);
            return EndRequest(asyncResult);
        }

        private bool disposed;

        public IAsyncResult BeginRequest(IModbusRequest request, object asyncState)
        {
            return dispatcher.CreateModbusRequest(asyncState, request);
        }

        /// <summary>
        /// Only objects that implement IAsyncModbusResponse are accepted, because the result is
        /// read from that interface.
        /// </summary>
        public virtual IModbusResponse EndRequest(IAsyncResult asyncResult)
        {
            if (!(asyncResult is IAsyncModbusResponse))
            {
                throw new ArgumentException("Given parameter is of an invalid type. Only IAsyncResult instances returned from " + GetType().AssemblyQualifiedName + ".BeginRequest(...) are allowed.", nameof(asyncResult));
            }

            var target = (IAsyncModbusResponse)asyncResult;

            // The lock is held during the wait, so concurrent EndRequest calls run one after
            // another, and Dispose cannot finish while a wait is in progress. After disposal the
            // wait is skipped and the result is returned in whatever state it holds at that
            // moment.
            lock (m_Lock)
            {
                if (!disposed)
                {
                    WaitHandle.WaitAll(new[] { asyncResult.AsyncWaitHandle });
                }
            }

            return target.OperationResult;
        }

        private readonly object m_Lock = new object();

        #region IDisposable Members

        /// <summary>
        /// Releases the unmanaged resource used by this <see cref="SeabusTransport"/> 
        /// object when the transport is not needed anymore.
        /// </summary>
        public void Dispose()
        {
            // Takes the same lock as EndRequest, so the disposed flag is never set in the middle
            // of a wait.
            lock (m_Lock)
            {
                Dispose(true);
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag that EndRequest checks. Subclasses override this to release their own
        /// resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        #endregion

        #region IModbusTransport Members

        /// <summary>
        /// Always throws. Synchronous calls go through Request instead.
        /// </summary>
        public IModbusResponse RequestSync(IModbusRequest request, object asyncState)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
