/*
 * Redoes the last undone step in the shared command processor and reports Success.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
	public class CommandRedo : CommandBase
	{
		protected override CommandResult Do()
		{
			((IUndoCommandProcessor)CommandProcessor.Instance).Redo();
			return CommandResult.Success;
		}
	}
}
