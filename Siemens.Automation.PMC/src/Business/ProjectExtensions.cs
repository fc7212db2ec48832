/*
 * Extension helpers on Project and handles. They return a no-op notification object when no real
 * service is available, so callers never receive null. They also find items that share a positive
 * external identifier.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Notification;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
    internal static class ProjectExtensions
    {
        /// <summary>
        /// A null project, a missing handler or a missing service all give a new
        /// NotificationHandlerProjectNullObject.
        /// </summary>
        internal static INotificationHandlerProjectProvider GetNotificationProvider(this Project project)
        {
            INotificationHandlerProjectProvider result = null;
            if (project != null && project.NotificationHandler != null)
            {
                result = project.NotificationHandler.GetService<INotificationHandlerProjectProvider>();
            }

            return result ?? new NotificationHandlerProjectNullObject();
        }

        /// <summary>
        /// The provider of the project the handle's index belongs to; a handle outside an index
        /// gets the null object.
        /// </summary>
        internal static INotificationHandlerProjectProvider GetNotificationProvider(this IProjectItemHandle handle)
        {
            return (handle != null && handle.Index != null ? handle.Index.Project : null).GetNotificationProvider();
        }

        internal static INotificationHandlerProject GetNotificationHandler(this Project project)
        {
            INotificationHandlerProject result = null;
            if (project != null && project.NotificationHandler != null)
            {
                result = project.NotificationHandler.GetService<INotificationHandlerProject>();
            }

            return result ?? new NotificationHandlerProjectNullObject();
        }

        /// <summary>
        /// Only identifiers above zero count, and every member of a shared group is returned. Ids
        /// 5, 5, 7, 0, 0 yield the two items with 5; the zeros are ignored.
        /// </summary>
        internal static IList<IProjectItemHandle> GetDuplicateExternalIdentifier(this Project project)
        {
            List<IProjectItemHandle> duplicateIdentifierItems = new List<IProjectItemHandle>();

            project.Index.Items.Where(x => x.Communication.ExternalIdentifier > 0)
                .GroupBy(item => item.Communication.ExternalIdentifier)
                .Where(group => group.Count() > 1)
                .ToList()
                .ForEach(p =>
                {
                    duplicateIdentifierItems.AddRange(p.ToList());
                });
            return duplicateIdentifierItems;
        }

        /// <summary>
        /// Same grouping as GetDuplicateExternalIdentifier, but it only reports whether any group
        /// has more than one item.
        /// </summary>
        internal static bool IsProjectHavingDuplicateExtIdentifier(this Project project)
        {
            return project.Index.Items.Where(x => x.Communication.ExternalIdentifier > 0)
                .GroupBy(item => item.Communication.ExternalIdentifier)
                .Where(group => group.Count() > 1).ToList().Count > 0;
        }
    }
}
