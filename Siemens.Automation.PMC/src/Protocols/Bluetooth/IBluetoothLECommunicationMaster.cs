/*
 * Extends the general communication master with a Bluetooth LE connection lifecycle. It connects,
 * and disconnects synchronously, asynchronously or after an error. It offers flags for connected,
 * disconnecting and error-disconnected state, and raises events for connection, disconnection and
 * Modbus errors. Being IDisposable, it should be disposed once it is no longer needed.
 */
using System;
using System.Threading.Tasks;

using Siemens.Automation.PMC.Protocols.Bluetooth.EventArguments;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Protocols.Bluetooth
{
    // ReSharper disable once inconsistentNaming
    public interface IBluetoothLECommunicationMaster : ICommunicationMaster, IDisposable
    {
        bool IsConnected { get; }
        bool IsDisconnecting { get; }
        bool WasErrorDisconnect { get; }

        event EventHandler<ModbusErrorArgs> Error;
        event EventHandler Connected;
        event EventHandler Disconnected;
        bool Connect();
        void Disconnect();
        void ErrorDisconnect();
        Task DisconnectAsync();
    }
}
