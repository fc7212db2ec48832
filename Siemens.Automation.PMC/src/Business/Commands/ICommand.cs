/*
 * Undoable command contract: Do returns a CommandResult, while Undo and Redo report success as
 * bool.
 */
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Commands
{
    public interface ICommand
    {
        CommandType CommandType { get; }
        string Text { get; }
        CommandResult Do();
        bool Undo();
        bool Redo();
    }
}
