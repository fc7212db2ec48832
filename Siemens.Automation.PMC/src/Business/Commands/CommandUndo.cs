/*
 * Undoes the last step in the shared command processor and reports Success.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandUndo : CommandBase
	{
		protected override CommandResult Do()
		{
			((IUndoCommandProcessor)CommandProcessor.Instance).Undo();
			return CommandResult.Success;
		}
	}
}
