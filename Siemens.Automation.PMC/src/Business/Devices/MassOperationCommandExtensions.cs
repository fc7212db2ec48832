/*
 * Treats a mass-operation command as failure-critical when its Name exactly matches an entry in a
 * fixed list, which holds only "UpdateFirmware".
 */
using System.Linq;

namespace Siemens.Automation.PMC.Business.Devices
{
    internal static class MassOperationCommandExtensions
    {
        private static string[] criticalCommands = {
            "UpdateFirmware"
        };
        internal static bool IsFailureCritical(this IMassOperationCommand cmd) => criticalCommands.Contains(cmd.Name);
    }
}
