/*
 * Describes a mass operation command by name, description and text, states whether it needs
 * confirmation, and executes it for a project item.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    internal interface IMassOperationCommand
    {
        string Name { get; }
        string Description { get; }
        string Text { get; }
        bool IsConfirmationRequired { get; }
        DeviceAction Execute(IProjectItemHandle handle, System.Action<DeviceAction> initDeviceAction);
    }
}
