/*
 * Empties the undo history of the shared command processor and reports Success.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandClearUndo : CommandBase
	{
		protected override CommandResult Do()
		{
			((IUndoCommandProcessor)CommandProcessor.Instance).Clear();
			return CommandResult.Success;
		}
	}
}
