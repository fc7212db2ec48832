/*
 * Checks that the connected device still matches a known variant by reading its identification
 * data and flagging a device-changed error unless that read finished and its order ID appears in
 * the "VariantList" drop-down.
 */
using log4net;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols.Modbus;
using System;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices.MCBAFDDEM.Action {
    public class Ping : MCBAFDDEMDeviceAction {
        public Ping(Business.Devices.Device device, string actionText) : base(device, actionText) { }
        public override void Execute() {
            IMData im0Data = GetDeviceIM0Data();
            DropDownCollection dropdownCollection = Device.ParameterSet.GetDropDownCollection("VariantList");

            // A read that did not finish also falls through to the error.
            if (im0Data.CallState == CallStateEnum.Finished && dropdownCollection.FindItemByValueMember(im0Data.OrderID) != null)
                return;

            Status.SetError<DeviceChangedError>();
        }
    }
}
