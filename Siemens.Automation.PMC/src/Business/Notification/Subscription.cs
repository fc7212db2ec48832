using System.Collections.Generic;
using System.Threading;

namespace Siemens.Automation.PMC.Business.Notification {
    /// <summary>
    /// Base class for a subscription to the notification service
    /// </summary>
    internal abstract class Subscription {
        /// <summary>
        /// Fire an event corresponding to this subscription
        /// </summary>
        /// <param name="context">The syncronization context on which to fire the event</param>
        /// <param name="changes">The data needed to fire the event</param>
        /// <remarks>
        /// The method should throw an exception in case changes have an incorrect type
        /// </remarks>
        internal virtual void Fire(SynchronizationContext context, TypeChanges changes) {
            // Do nothing in the base class
        }

        /// <summary>
        /// Fire an event corresponding to this subscription
        /// </summary>
        /// <param name="context">The syncronization context on which to fire the event</param>
        /// <param name="changes">The data needed to fire the event</param>
        /// <remarks>
        /// The method should throw an exception in case changes have an incorrect type
        /// </remarks>
        internal virtual void Fire(SynchronizationContext context, IEnumerable<ObjectChanges> changes) {
            // Do nothing in the base class
        }

        /// <summary>
        /// Check if a subscription subscribtion type is equal to a requested one
        /// </summary>
        /// <param name="notificationType">The requested subscription type</param>
        /// <returns>True if the passed argument equals the subscription type</returns>
        internal virtual bool IsNotificationType(TypeNotification notificationType) {
            // The base matches no TypeNotification, and its Fire overloads do nothing; only a
            // subclass that overrides both reacts to type changes.
            return false;
        }

        /// <summary>
        /// Check if a subscription subscribtion type is equal to a requested one
        /// </summary>
        /// <param name="notificationType">The requested subscription type</param>
        /// <returns>True if the passed argument equals the subscription type</returns>
        internal virtual bool IsNotificationType(ObjectNotification notificationType) {
            // Likewise for ObjectNotification: without an override, this subscription never
            // reports a match.
            return false;
        }
    }
}
