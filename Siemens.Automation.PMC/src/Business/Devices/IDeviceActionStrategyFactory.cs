/*
 * Creates the action that sets a device's TCP communication parameters.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IDeviceActionStrategyFactory
    {
        SetTcpCommunicationParameters CreateTcpCommunicationParametersSetter(Device device);
    }
}
