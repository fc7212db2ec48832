using System;

namespace Siemens.Automation.PMC.Base.Driver.Protocols.Modbus
{
    /// <summary>
    /// This interface is used to represent a dispatcher of transactions.
    /// </summary>
    public interface IModbusTransportDispatcher : IDisposable
    {
        /// <summary>
        /// A buffered network TCP/IP stream.
        /// </summary>
        WriteThroughStream Network { get; }

        /// <summary>
        /// Adds an IModbusTransport
        /// </summary>
        /// <param name="transport">A reference to an instance of IModbusTransport.</param>
        void AddTransport(IModbusTransport transport);

        /// <summary>
        /// Removes an IModbusTransport
        /// </summary>
        /// <param name="transport">A reference to an instance of IModbusTransport.</param>
        void RemoveTransport(IModbusTransport transport);

        /// <summary>
        /// The number of IModbusTransports.
        /// </summary>
        int TransportCount { get; }

        /// <summary>
        /// Factory method for creating an asynchronous IAsyncModbus task.
        /// </summary>
        /// <param name="asyncState">The internal state of the asynchronous operation.</param>
        /// <param name="request">The IModbusRequest request.</param>
        /// <returns>A new instance of an IAsyncModbusResponse.</returns>
        IAsyncModbusResponse CreateModbusRequest(Object asyncState, IModbusRequest request);
    }
}
