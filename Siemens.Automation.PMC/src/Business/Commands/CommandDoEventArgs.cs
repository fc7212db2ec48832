using System;

namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Zusätzliche Daten für das DoExecute Ereigniss
    /// </summary>
    public class CommandDoEventArgs : EventArgs
    {
        /// <summary>
        /// Ausgeführtes Kommando
        /// </summary>
        public ICommand Command { get; private set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="command">ausgeführtes Kommando</param>
        public CommandDoEventArgs(ICommand command)
        {
            // Stores the command that was executed so event handlers can read it.
            Command = command;
        }
    }
}
