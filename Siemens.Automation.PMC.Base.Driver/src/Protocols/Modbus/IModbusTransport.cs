using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// This is the definition of an IModbusTransport
    /// </summary>
    public interface IModbusTransport : IDisposable
    {
        /// <summary>
        /// The transport's network stream.
        /// </summary>
        WriteThroughStream Network { get; }

        /// <summary>
        /// This is the synchronous request call.
        /// </summary>
        /// <param name="request">The modbus request object.</param>
        /// <returns>The response.</returns>
        IModbusResponse Request(IModbusRequest request);

        /// <summary>
        /// This is the asynchronous request call.
        /// </summary>
        /// <param name="request">The modbus request object.</param>
        /// <param name="asyncState">The state of the operation.</param>
        /// <returns>The AsyncResult.</returns>
        IAsyncResult BeginRequest(IModbusRequest request, Object asyncState);

        /// <summary>
        /// This method ends an asynchronous operation.
        /// </summary>
        /// <param name="asyncResult">The object on which the operation was made.</param>
        /// <returns></returns>
        IModbusResponse EndRequest(IAsyncResult asyncResult);
    }
}
