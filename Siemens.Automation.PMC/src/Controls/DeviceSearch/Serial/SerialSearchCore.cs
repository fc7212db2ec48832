using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common.Events;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    /// <summary>
    /// Probes the given Modbus addresses on one port configuration, one after the other. A pause
    /// of the manager holds the search at the current address until it is resumed or cancelled.
    /// </summary>
    internal class SerialSearchCore : ISerialSearchCore
    {
        private readonly IInterruptRequestReporter m_Manager;
        private readonly TypeId[] m_DeviceTypesToSearchFor;
        private readonly bool m_FixedAddress;

        public SerialSearchCore(IInterruptRequestReporter manager, TypeId[] deviceTypesToSearchFor, bool fixedAddress)
        {
            m_Manager = manager;
            m_DeviceTypesToSearchFor = deviceTypesToSearchFor;
            m_FixedAddress = fixedAddress;
        }

        public event EventHandler<FinishedEventArgs> Finished;
        public event EventHandler<SerialStateChangedEventArgs> StateChanged;

        public Action<int, PortParameters> OnNextParameterCallBack { get; set; }

        public Func<PortParameters, DeviceIdentificationData, IModbusTransport, int, bool> ValidationFunction { get; set; }

        public SearchPosition PausableSearchCore(PortParameters portParameter, IEnumerable<int> allModbusAddresses, Action onNext, bool fireEvent = true, IProjectItemHandle gatewayHandle = null)
        {
            var cause = SearchPosition.Cause.None;
            var modbusAddress = 0;
            var protocol = new SerialSerialDiscoverProtocolFactory().Create(portParameter, gatewayHandle, m_DeviceTypesToSearchFor);
            if (protocol is SerialDiscoverProtocol)
            {
                ((SerialDiscoverProtocol)protocol).FixedAddress = m_FixedAddress;
            }
            FireStateChanged(fireEvent, SerialSearchState.Running);
            try
            {
                using (var transport = new SerialTransportFactory().Create(portParameter, gatewayHandle))
                {
                    foreach (var address in allModbusAddresses)
                    {
                        modbusAddress = address;
                        if (m_Manager.IsPauseRequested && !m_Manager.IsCancellationRequested)
                        {
                            FireStateChanged(fireEvent, SerialSearchState.Paused);
                            while (m_Manager.IsPauseRequested && !m_Manager.IsCancellationRequested)
                            {
                                Thread.Sleep(100);
                            }
                            FireStateChanged(fireEvent, SerialSearchState.Running);
                        }
                        if (m_Manager.IsCancellationRequested)
                        {
                            return new SearchPosition(portParameter, address, SearchPosition.Cause.Cancel);
                        }
                        if (OnNextParameterCallBack != null)
                        {
                            OnNextParameterCallBack(address, portParameter);
                        }
                        var result = protocol.Discover(transport, address, GetTimeOut(portParameter));
                        if (result != null && (ValidationFunction == null || ValidationFunction(portParameter, result, transport, address)))
                        {
                            cause = SearchPosition.Cause.DeviceFound;
                            if (fireEvent && Finished != null)
                            {
                                Finished(this, new FinishedEventArgs(portParameter, address, result));
                            }
                        }
                        if (onNext != null)
                        {
                            onNext();
                        }
                    }
                }
            }
            finally
            {
                FireStateChanged(fireEvent, SerialSearchState.Off);
            }
            return new SearchPosition(portParameter, modbusAddress, cause);
        }

        /// <summary>
        /// ASCII framings take the second timeout, all others the first.
        /// </summary>
        public int GetTimeOut(PortParameters portParameter)
        {
            var protocolType = portParameter.CommunicationType == CommunicationType.Tcp ? portParameter.TcpParameters.Protocol : portParameter.SerialPortParameters.SerialProtocolType;
            return protocolType == SerialProtocolType.ModbusAscii || protocolType == SerialProtocolType.ModbusAsciiModem ? portParameter.TimeOut.Item2 : portParameter.TimeOut.Item1;
        }

        private void FireStateChanged(bool fireEvent, SerialSearchState state)
        {
            if (fireEvent && StateChanged != null)
            {
                StateChanged(this, new SerialStateChangedEventArgs(state));
            }
        }
    }
}
