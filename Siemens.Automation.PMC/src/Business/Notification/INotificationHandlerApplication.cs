/*
 * Application-side view of notifications: it sets the current project and exposes the after-open
 * and before-close project events.
 */
namespace Siemens.Automation.PMC.Business.Notification
{
    using System;

    public interface INotificationHandlerApplication
    {
        void SetProject(Project project);

        event EventHandler<ProjectOpenEventArgs> AfterProjectOpen;
        event EventHandler<ProjectCloseEventArgs> BeforeProjectClose;
    }
}
