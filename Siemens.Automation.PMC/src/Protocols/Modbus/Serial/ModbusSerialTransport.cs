using System;

namespace Siemens.Automation.PMC.Protocols.Modbus.Serial
{
    public class ModbusSerialTransport : ModbusTransport
    {
        bool disposed = false;

        internal ModbusSerialTransport(IModbusTransportDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        /// <summary>
        /// Signals the end of an asynchronous Modbus transport operation and blocks the caller thread until the operation is finished.
        /// </summary>
        /// <param name="asyncResult">le asynchronous operation handle</param>
        /// <returns><see cref="IModbusResponse"/> instance</returns>
        /// <exception cref="System.ArgumentException">asynchronous operation handle is invalid</exception>
        public override IModbusResponse EndRequest(IAsyncResult asyncResult)
        {
            // Only handles from this transport family implement IAsyncModbusResponse; anything
            // else is rejected before the cast.
            if (!(asyncResult is IAsyncModbusResponse))
            {
                throw new ArgumentException("Given parameter is of invalid type. Only IAsyncResult instances returned from " + this.GetType().AssemblyQualifiedName + ".BeginRequest(...) are allowed.", "asyncResult");
            }

            IAsyncModbusResponse response = (IAsyncModbusResponse)asyncResult;
            
            // Once disposed, the wait is skipped and the result is read immediately.
            if (!disposed)
            {
                // Waits until the request ends. Its own timeout counts from when the dispatcher
                // sends it, so a request still queued behind others is not returned unfinished.
                System.Threading.WaitHandle.WaitAll(new System.Threading.WaitHandle[] { asyncResult.AsyncWaitHandle });
            }

            return response.OperationResult;
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // A null dispatcher means the transport was already handed back, so the pool
                    // release runs at most once.
                    if (dispatcher != null)
                    {
                        ModbusFactory.ReleaseSerialTransport(this);
                    }

                    dispatcher = null;
                }

                // Set even when called from a finalizer, so later EndRequest calls stop waiting.
                disposed = true;
            }
        }
    }
}
