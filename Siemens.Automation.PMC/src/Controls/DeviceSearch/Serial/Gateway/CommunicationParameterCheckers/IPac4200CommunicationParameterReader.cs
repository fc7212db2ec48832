/*
 * Reads the RS485 module settings on a numbered slot and checks whether such a module sits on that
 * slot.
 */
namespace Siemens.Automation.PMC.Controls.DeviceSearch.Serial.Gateway.CommunicationParameterCheckers
{
    internal interface IPac4200CommunicationParameterReader
    {
        IRs485Parameters ReadRs485ModuleSettings(int slotNumber);
        bool IsRs485ModuleOnSlot(int slotNumber);
    }
}
