using System;
using Siemens.Automation.PMC.Business.Commands;
using Siemens.Automation.PMC.Controls.Navigation;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// Pairs the navigation context with the command launched from it; neither value is checked for
    /// null.
    /// </summary>
    public class ContextEventArgs : EventArgs {
        /// <summary>
        /// The context from which the command is launched
        /// </summary>
        public NavigationContext Context { get; private set; }

        /// <summary>
        /// The command launched
        /// </summary>
        public NavigationCommand Command { get; private set; }

        public ContextEventArgs(NavigationContext context, NavigationCommand command) {
            Context = context;
            Command = command;
        }
    }
}
