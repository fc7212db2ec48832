/*
 * A command with a log that exposes its project item handles and a keep-focus flag.
 */
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Commands
{
    public interface ICreatorCommand : ICommandWithLog, ICommand
    {
        IEnumerable<IProjectItemHandle> Handles { get; }
        bool IsKeepFocus { get; }
    }
}
