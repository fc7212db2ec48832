/*
 * A command that groups other commands, added singly or as a sequence.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Commands
{
    public interface ICommandMacro : ICommand
    {
        void Add(ICommand command);
        void AddRange(IEnumerable<ICommand> commands);
    }
}
