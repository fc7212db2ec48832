/*
 * A command that can also report its handles as one string.
 */
namespace Siemens.Automation.PMC.Business.Commands
{
    public interface ICommandWithLog : ICommand
    {
        string GetHandles();
    }
}
