using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices.PAC3200
{
    /// <summary>
    /// Shared base for PAC3200 actions (also the standard action of a PAC3200): device identity,
    /// firmware and module checks of the slot and password handling.
    /// </summary>
    public class PAC3200DeviceAction : PacDeviceAction
    {
        /// <summary>
        /// Commands of a module firmware update in slot 1.
        /// </summary>
        protected enum Command : ushort
        {
            StartModuleFirmwareUpdateTransferBlock = FW_UPDATE_SLOT1_COMMAND,
            ReadyPerformModuleFirmwareUpdateTransferBlock = FW_UPDATE_SLOT1_COMMAND_END
        }

        public PAC3200DeviceAction(Device device, string text)
            : base(device, text)
        {
        }

        public override bool DeviceValidation()
        {
            return PacDeviceValidation("PAC3200", true);
        }

        /// <summary>
        /// Slot 1 with the module it holds.
        /// </summary>
        protected internal override Dictionary<int, SlotInfo> GetSlotOccupancy()
        {
            return GetSlotOccupancy(1, "ModuleInfo");
        }

        /// <summary>
        /// Reads the module in the slot again; slotNumber is 1 when it differs from the project, -1
        /// when it matches. False when the device could not be read.
        /// </summary>
        protected bool CheckProfinetSlotModuleValidation(out int slotNumber)
        {
            return CheckProfinetSlotModulesValidation(out slotNumber);
        }

        /// <summary>
        /// The second word of the password protection register tells whether a password is set.
        /// </summary>
        public override bool CheckPasswordRequirement()
        {
            return ReadPasswordRequirement(false, ushort.MaxValue);
        }

        public override PasswordValidationResult PasswordValidation(string enteredPassword, int count = 0, int sum = 0)
        {
            return SendPassword(enteredPassword);
        }
    }
}
