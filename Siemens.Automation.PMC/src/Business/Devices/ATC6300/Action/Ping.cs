/*
 * Checks that the device still answers and is still an ATC6300: it reads the IM0 data, compares
 * its order ID with the expected one, and exposes that data through Im0Data only when they match.
 */
using log4net;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.ATC6300.Action
{
    public class Ping : ATC6300DeviceAction, IIM0DataProvider
    {
        #region Constructor
        public Ping(Device device, string actionText) : base(device, actionText)
        {
        }

        #endregion


        #region Public Functions
        public override void Execute()
        {
            var imData = GetDeviceIM0Data();
            // Any call state other than Finished is reported as a broken network, not as a changed
            // device.
            if (imData.CallState == CallStateEnum.Finished)
            {
                if (imData.OrderID != ATC6300DeviceAction.DeviceOrderID)
                {
                    // A different order ID means another device type now answers, so Im0Data keeps
                    // its previous value.
                    Status.SetError<DeviceChangedError>();
                }
                else
                {
                    Im0Data = imData;
                }
            }
            else
            {
                Status.SetError<NetworkBrokenError>();
            }
        }
        #endregion

        #region Public members
        /// <summary>
        /// Set only by an Execute whose call finished with a matching order ID, and failed runs
        /// leave it unchanged.
        /// </summary>
        public IMData Im0Data { get; private set; }
        #endregion Public members
    }
}
