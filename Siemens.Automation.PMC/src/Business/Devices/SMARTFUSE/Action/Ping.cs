/*
 * Reads the device's IM data and confirms its order ID appears in the "VariantList" drop-down;
 * otherwise it marks the status with a DeviceChangedError.
 */
using System;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.SMARTFUSE.Action
{
    public class Ping : SMARTFUSEDeviceAction
    {
        public Ping(Device device, string actionText) : base(device, actionText)
        {

        }

        public override void Execute()
        {

            IMData imData = GetDeviceIM0Data();
            DropDownCollection items = Device.ParameterSet.GetDropDownCollection("VariantList");
            // Both a read that did not reach Finished and an unlisted order ID fall through to the
            // error.
            if (imData.CallState == CallStateEnum.Finished
                && items.FindItemByValueMember(imData.OrderID) != null) return;

            Status.SetError<DeviceChangedError>();
        }
    }
}
