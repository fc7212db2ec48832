using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business
{
    internal static class ProjectItemHandleExtensions
    {
        /// <summary>
        /// The notification handler of the project the handle's index belongs to; a handle outside
        /// an index gets the null object.
        /// </summary>
        internal static INotificationHandlerProject GetNotificationHandler(this IProjectItemHandle handle)
        {
            return (handle != null && handle.Index != null ? handle.Index.Project : null).GetNotificationHandler();
        }
    }
}
