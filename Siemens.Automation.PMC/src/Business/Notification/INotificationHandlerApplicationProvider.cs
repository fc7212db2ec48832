/*
 * Raises the project-opened notification, which takes the project, and the before-close
 * notification, which takes only a file name.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    public interface INotificationHandlerApplicationProvider
    {
        void FireAfterProjectOpen(Project project);

        void FireBeforeProjectClose(string fileName);
    }
}
