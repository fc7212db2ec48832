/*
 * Event data with no fields; raising the event is the whole message.
 */
using System;

namespace Siemens.Automation.PMC.Business.Notification {
    public class ProjectModifiedEventArgs : EventArgs {
        public ProjectModifiedEventArgs() {
        }
    }
}
