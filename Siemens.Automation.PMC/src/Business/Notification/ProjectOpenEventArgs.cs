using System;

namespace Siemens.Automation.PMC.Business.Notification {
    public class ProjectOpenEventArgs : EventArgs {
        /// <summary>
        /// Project which is opened
        /// </summary>
        public Project Project { get; private set; }

        /// <summary>
        /// An interface to access notification handler of the shared project
        /// </summary>
        public INotificationHandler NotificationHandler { get; private set; }

        /// <summary>
        /// This contains whether the opened project is a Step 7 project. It is also used to show the correct project digest categories for the given project.
        /// </summary>
        /// <remarks>
        /// Step 7 applies to projects of subtype HW.PMC.Step7. The EventHandler OpenProject could be handled by the master project, which has no information about the project subtype.
        /// This information is needed to show the correct project digest in the master.
        /// </remarks>
        public bool? IsStep7Project { get; private set; }

        /// <summary>
        /// Project stays null with this constructor; only the handler and the Step 7 flag are
        /// passed on.
        /// </summary>
        public ProjectOpenEventArgs(INotificationHandler notificationHandler, bool? isStep7Project) {
            NotificationHandler = notificationHandler;
            IsStep7Project = isStep7Project;
        }

        public ProjectOpenEventArgs(Project project) {
            Project = project;
            // A null project leaves IsStep7Project null rather than false, so null means the
            // subtype is unknown; NotificationHandler stays null here.
            if (Project != null) {
                IsStep7Project = project.IsStep7Project;
            }
        }
    }
}
