/*
 * Passes a Command and its ParameterSetInstances owner to the base instance class, and exposes the
 * base item cast back to Command.
 */
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Properties
{
    public class ParameterSetItemInstanceCommand : ParameterSetItemInstance, ICommand
    {
        public Command Command { get { return (Command)ParameterSetItem; } }
        public ParameterSetItemInstanceCommand(ParameterSetInstances parameterSetInstances, Command command) : base(parameterSetInstances, command)
        {
        }
    }
}
