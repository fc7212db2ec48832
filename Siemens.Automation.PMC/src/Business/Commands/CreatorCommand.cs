/*
 * Creates nothing: it exposes the handles it was given, and its Do always returns success.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    public class CreatorCommand : CreatorCommandBase
    {
        public CreatorCommand(params IProjectItemHandle[] handles)
        {
            Handles = handles;
        }

        protected override CommandResult Do()
        {
            return CommandResult.Success;
        }
    }
}
