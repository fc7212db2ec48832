/*
 * Resets a device through Device.ResetToDefaults as a named normal command. Success is reported
 * whenever that call returns without throwing.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandResetParameterToDefaults : CommandBase
    {
        private readonly Device m_Device;

        public CommandResetParameterToDefaults(Device device)
            : base(() => Resources.CommandResetParameterToDefaults_Text, CommandType.Normal)
        {
            m_Device = device;
        }

        protected override CommandResult Do()
        {
            m_Device.ResetToDefaults();
            return CommandResult.Success;
        }
    }
}
