/*
 * Command executor contract: Do runs a command and returns its CommandResult, BeforeDo and AfterDo
 * carry CommandDoEventArgs, and undo and redo entries are listed as texts.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Commands
{
    public interface ICommandProcessor : IServiceProvider
    {
        event EventHandler<CommandDoEventArgs> BeforeDo;
        event EventHandler<CommandDoEventArgs> AfterDo;

        int CommandCounter { get; }
        bool IsCommandRunning { get; }
        SynchronizationContext MainContext { get; set; }

        CommandResult Do(ICommand command);
        IEnumerable<string> GetUndoCommandTexts();
        IEnumerable<string> GetRedoCommandTexts();
    }
}
