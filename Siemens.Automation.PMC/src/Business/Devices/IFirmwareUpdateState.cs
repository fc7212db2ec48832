/*
 * Supplies the property names for a device's firmware update state and its prepared and error
 * states.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IFirmwareUpdateState
    {
        string GetFirmwareUpdateStateName();
        string GetPreparedName();
        string GetPreparedErrorName();
        string GetVerifyErrorName();
        string GetUpdateErrorName();
        string GetSequenceErrorName();
    }
}
