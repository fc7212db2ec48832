/*
 * Tracks which serial ports had their ETU switched on so it can be switched off again later. A
 * single anonymous TD500 device model is re-pointed at each port's PC interface, because it is
 * shared by all ports. Activate reads the ETU state on that port. If the ETU is not ready, it
 * activates it and records the port as initially inactive. Dispose walks the recorded ports and
 * deactivates only those, leaving the rest as they were found. Both methods lock on the device
 * list, so activation and cleanup never interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Devices.TD;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests;
using Siemens.Automation.PMC.Controls.Cockpits.TdBreakerTests._Interfaces;

namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Direct.FixedAddress
{
    internal class EtuActivator : IDisposable
    {
        /// <summary>
        /// One entry per Activate call, in call order; it also serves as the lock object for
        /// Activate and Dispose.
        /// </summary>
        private readonly List<TdData> mDevices = new List<TdData>();
        private bool mIsDisposed;
        private readonly ITdBreakerTestsDisplayControlDeviceActions mTdActions;

        /// <summary>
        /// Shared by all ports: its PCInterface is overwritten before every read, activation or
        /// deactivation, so it only reflects the most recently handled port.
        /// </summary>
        private readonly TDDevice mTd500Device;
        protected ISerialTransportFactory mTransportFactory;

        private readonly ITdStatus mTdStatus;

        /// <summary>
        /// Pairs a port with the ETU state found before this class touched it, which decides
        /// whether Dispose must undo anything.
        /// </summary>
        private class TdData
        {
            public PCInterfacePortData PcInterfacePort { get; private set; }
            public EtuState EtuInitialState { get; private set; }

            public TdData(PCInterfacePortData pcInterfacePort, EtuState etuInitialState)
            {
                PcInterfacePort = pcInterfacePort;
                EtuInitialState = etuInitialState;
            }

        }

        /// <summary>
        /// Inactive marks an ETU that this instance switched on itself and must therefore switch
        /// off in Dispose.
        /// </summary>
        private enum EtuState
        {
            Active,
            Inactive
        }

        /// <summary>
        /// The actions and status objects wrap the same device instance, so changing its
        /// PCInterface redirects both; messages and validation are suppressed for these background
        /// operations.
        /// </summary>
        public EtuActivator()
        {
            mTransportFactory = new SerialTransportFactory();
            mTd500Device =
                new AnonymousDevices().Get(TypeId.TD500, null).GetRawBody<TDDevice>();
            mTdActions = new TdBreakerTestsDisplayControlDeviceActions(mTd500Device)
            {
                SuppressMessages = true,
                SuppressValidation = true
            };
            mTdStatus = new TdDeviceStatus(mTd500Device);
        }

        internal void Activate(SerialPortParameters serialPortParameters)
        {
            lock (mDevices)
            {
                if (mIsDisposed)
                {
                    return;
                }

                // Must precede the state read, because both the read and ActivateEtu go through
                // the device's current PC interface.
                mTd500Device.Handle.Communication.PCInterface = serialPortParameters.PcInterfacePortData.Name;
                if (!IsEtuActive())
                {
                    mTdActions.ActivateEtu();
                    mDevices.Add(new TdData(serialPortParameters.PcInterfacePortData, EtuState.Inactive));
                }
                else
                {
                    mDevices.Add(new TdData(serialPortParameters.PcInterfacePortData, EtuState.Active));
                }
            }
        }

        public void Dispose()
        {
            lock (mDevices)
            {
                // With no recorded ports the flag stays unset, so an instance that never activated
                // anything still accepts later Activate calls.
                if (mIsDisposed || !mDevices.Any())
                {
                    return;
                }

                // Set before the loop so any Activate waiting on the lock returns immediately
                // instead of adding a port after cleanup.
                mIsDisposed = true;
                mDevices.ForEach(x =>
                {
                    // Example: port A found active and port B found inactive; only B is
                    // re-selected and deactivated.
                    if (x.EtuInitialState != EtuState.Inactive)
                    {
                        return;
                    }
                    mTd500Device.Handle.Communication.PCInterface = x.PcInterfacePort.Name;
                    mTdActions.DeactivateEtu();
                });
                mDevices.Clear();
            }
        }

        /// <summary>
        /// Uploads the device state with communication errors, progress bar and device validation
        /// disabled, then judges readiness from the status object that wraps the same device.
        /// </summary>
        private bool IsEtuActive()
        {
            var readCommand = TDDevice
                .ParameterSet.DictionaryCommands[
                    "UploadStateAndResult"] as Command;
            mTd500Device.CmdDeviceAction(readCommand,
                action =>
                {
                    action.DisableCommunicationError = true;
                    action.DisableProgressBar = true;
                    action.ValidateDevice = false;
                });
            return mTdStatus.IsEtuReady();
        }

    }
}
