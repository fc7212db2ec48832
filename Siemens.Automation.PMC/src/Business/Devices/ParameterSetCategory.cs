/*
 * Categories of a parameter set, with explicit values 0 to 5.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    public enum ParameterSetCategory
    {
        None = 0,
        Properties = 1,
        Channels = 2,
        Commands = 3,
        DeviceCommands = 4,
        Cockpits = 5
    }
}
