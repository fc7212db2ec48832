/*
 * Core of a serial search for one port setting. It reports state changes and completion through
 * events. Callers plug in a per-parameter callback and a validation function that gets port
 * parameters, identification data, the transport and an int, and returns a bool.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common;
using Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Common.Events;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial
{
    internal interface ISerialSearchCore
    {
        event EventHandler<FinishedEventArgs> Finished;
        event EventHandler<SerialStateChangedEventArgs> StateChanged;

        Action<int, PortParameters> OnNextParameterCallBack { get; set; }

        /// <summary>
        /// fireEvent defaults to true and gatewayHandle to null, and the call returns a
        /// SearchPosition.
        /// </summary>
        SearchPosition PausableSearchCore(PortParameters portParameter, IEnumerable<int> allModbusAddresses, Action onNext, bool fireEvent = true, IProjectItemHandle gatewayHandle = null);

        Func<PortParameters, DeviceIdentificationData, IModbusTransport, int, bool> ValidationFunction { get; set; }

        int GetTimeOut(PortParameters portParameter);
    }
}
