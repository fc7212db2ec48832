/*
 * Shared types for the serial search: a communication type enum, a search state enum, the
 * ISerialDiscover job contract with finished and next-parameter events, and the protocol and
 * factory interfaces that identify a device at one Modbus address.
 */
using System;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// Unset is 0, so it is the default value.
    /// </summary>
    public enum CommunicationType
    {
        Unset,
        Serial,
        Tcp
    }

    /// <summary>
    /// Off is 0 and so is the default state.
    /// </summary>
    public enum SerialSearchState
    {
        Off,
        Running,
        Paused
    }

    public interface ISerialDiscover : IDisposable
    {
        event EventHandler<FinishedEventArgs> Finished;
        event EventHandler<SerialNextParameterEventArgs> NextParameter;

        string UID { get; }
        Func<string> ErrorMessageGenerator { get; }
        SerialSearchState State { get; }

        void DetectPortErrors();
        /// <summary>
        /// onNext is optional and defaults to null.
        /// </summary>
        void Run(Action onNext = null);
    }

    internal interface ISerialDiscoverProtocol
    {
        DeviceIdentificationData Discover(IModbusTransport serialPortAdapter, int modbusAddress, int timeoutMillisecs);
    }

    internal interface ISerialDiscoverProtocolFactory
    {
        /// <summary>
        /// The gateway handle and the list of device types both default to null.
        /// </summary>
        ISerialDiscoverProtocol Create(PortParameters portParameter, IProjectItemHandle gatewayDevice = null, TypeId[] devicesToSearchFor = null);
    }
}
