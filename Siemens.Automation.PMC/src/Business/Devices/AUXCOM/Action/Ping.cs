using Siemens.Automation.PMC.Business.Devices.DeviceActionError;
using Siemens.Automation.PMC.Protocols.Modbus;

namespace Siemens.Automation.PMC.Business.Devices.AUXCOM.Action
{
    /// <summary>
    /// This class provides a device action to Ping an AUXCOM device
    /// </summary>
    public class Ping : AUXCOMDeviceAction
    {
        #region Constructors
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="device">The device the action belongs to</param>
        public Ping(Device device, string actionText) : base(device, actionText)
        { }
        #endregion

        /// <summary>
        /// Workflow of this device action
        /// </summary>
        public override void Execute()
        {            
            IMData im0 = GetDeviceIM0Data();

            // Online-Check (for IMData)
            Properties.DropDownCollection variantListList = Device.ParameterSet.GetDropDownCollection("VariantList");

            // Same variant check as DeviceValidation; a successful ping only proves the connected
            // device still reports a known order ID.
            if (im0.CallState == CallStateEnum.Finished && 
                variantListList.FindItemByValueMember(im0.OrderID) != null)
            {
                return;
            }

            // Reached when the read did not finish or the order ID is not in the variant list.
            Status.SetError<DeviceChangedError>();
        }
    }
}
