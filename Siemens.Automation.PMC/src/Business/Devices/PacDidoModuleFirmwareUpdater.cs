using System.ServiceModel;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.DeviceActionError;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal class PacDidoModuleFirmwareUpdater : PacProfibusModuleFirmwareUpdater
    {
        public PacDidoModuleFirmwareUpdater(PacDeviceAction action)
            : base(action)
        {
        }
        protected override string ExpectedDeviceCode { get; } = "MODULE_DIDO";

        /// <summary>
        /// Picks the slot holding the DIDO module by its order number and sets the update command
        /// for that slot. Returns false and sets an error when no slot qualifies.
        /// </summary>
        protected override bool DetectUpdateSlot()
        {
            bool errorV1Detected = false;
            foreach (var slotInformation in m_SlotInfosBeforeUpdate)
            {
                // find module to update by OrderNumber, since the update file is module-specific, and not shared between DI and DO.
                if (slotInformation.Value.Im0Data.OrderID == "7KM9200-0AB00-0AA0")
                {
                    //we now know that the DIDO is on that slot however option to update FW should be available only when function level is > 1
                    IndexOfUpdatedSlot = slotInformation.Key;
                    // Modules with function level below 2 cannot be updated; the search continues
                    // in case another DIDO slot qualifies.
                    if (slotInformation.Value.Im0Data.SoftwareRevision.Function < 2)
                    {
                        errorV1Detected = true;
                    }
                    else
                    {
                        // Slot keys start at 1 and the command array starts at 0, so slot 1 uses
                        // entry 0.
                        UpdateCommand = m_Action.FW_UPDATE_SLOT_COMMANDS[IndexOfUpdatedSlot - 1];
                        return true;
                    }
                }
            }
            // Reports the V1 error only when a DIDO was found but every match had function level
            // below 2; otherwise the hardware configuration is wrong.
            if (errorV1Detected)
            {
                m_Action.Status.SetError<FirmwareUpdateV1DIDOError>();
            }
            else
            {
                m_Action.Status.SetError<WrongHardwareConfigurationError>();
            }

            return false;
        }
    }
}
