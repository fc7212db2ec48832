/*
 * Opens project items by firing an open-item notification through the project notification
 * service. The command does no opening itself and reports success once the notification has been
 * fired.
 */
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Commands
{
    public class CommandOpenItem : CommandBase
    {
        private readonly IProjectItemHandle[] m_Handles;

        public CommandOpenItem(params IProjectItemHandle[] handles)
        {
            m_Handles = handles;
        }

        protected override CommandResult Do()
        {
            NotificationHandler.Instance.GetService<INotificationHandlerProjectProvider>().FireOpenItem(m_Handles);
            return CommandResult.Success;
        }
    }
}
