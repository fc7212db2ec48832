using System;

namespace Siemens.Automation.PMC.Business.Notification {
    public class ProjectCloseEventArgs : EventArgs {
        /// <summary>
        /// Path to the project
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// An interface to access notification handler of the old shared project
        /// </summary>
        public INotificationHandler NotificationHandler { get; private set; }

        /// <summary>
        /// With this constructor NotificationHandler stays null; use the other one when listeners
        /// need the shared project's handler.
        /// </summary>
        public ProjectCloseEventArgs(string fileName) {
            FileName = fileName;
        }

        public ProjectCloseEventArgs(string fileName, INotificationHandler notificationHandler) {
            FileName = fileName;
            NotificationHandler = notificationHandler;
        }
    }
}
