/*
 * Values run by position from roleA 0 to BlueModuleBluetooth 3.
 */
namespace Siemens.Automation.PMC.Business.Devices.Sentron3WA.Action
{
    internal enum ActiveCommunicationComRole { roleA, roleB, BlueModuleUSB, BlueModuleBluetooth };
}
