/*
 * Defines two concrete subscriptions, one for collection-level TypeChanges and one for per-object
 * ObjectChanges. Each stores a notification filter, a callback and a DispatchType.
 * IsNotificationType tests a requested type against the stored filter. Fire wraps the callback in
 * a lambda and hands it to DispatchType.Dispatch with the given synchronization context, so
 * Dispatch decides when and where the callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Notification {
    internal class SubscriptionTypeChanges : Subscription {
        internal Action<TypeChanges> Callback { get; private set; }

        internal DispatchType DispatchType { get; private set; }

        internal TypeNotification NotificationType { get; private set; }

        internal SubscriptionTypeChanges(TypeNotification notificationType, Action<TypeChanges> callback, DispatchType dispatchType) {
            NotificationType = notificationType;
            Callback = callback;
            DispatchType = dispatchType;
        }

        internal override void Fire(SynchronizationContext context, TypeChanges changes) {
            // The lambda captures changes, so if Dispatch defers the call, the callback sees the
            // object as it is when it finally runs.
            DispatchType.Dispatch(context, () => Callback(changes));
        }

        internal override bool IsNotificationType(TypeNotification notificationType) {
            // Delegates the match to the IsSet extension, with the stored filter as receiver.
            return NotificationType.IsSet(notificationType);
        }
    }

    internal class SubscriptionObjectChanges : Subscription {
        internal Action<IEnumerable<ObjectChanges>> Callback { get; private set; }

        internal DispatchType DispatchType { get; private set; }

        internal ObjectNotification NotificationType { get; private set; }

        internal SubscriptionObjectChanges(ObjectNotification notificationType, Action<ObjectChanges> callback, DispatchType dispatchType) {
            NotificationType = notificationType;
            // Adapts a single-item callback: only the first element of the sequence is passed and
            // further elements are dropped. An empty sequence makes First throw when the callback
            // runs.
            Callback = c => callback(c.First());
            DispatchType = dispatchType;
        }

        internal SubscriptionObjectChanges(ObjectNotification notificationType, Action<IEnumerable<ObjectChanges>> callback, DispatchType dispatchType) {
            NotificationType = notificationType;
            Callback = callback;
            DispatchType = dispatchType;
        }

        internal override void Fire(SynchronizationContext context, IEnumerable<ObjectChanges> changes) {
            DispatchType.Dispatch(context, () => Callback(changes));
        }

        internal override bool IsNotificationType(ObjectNotification notificationType) {
            return NotificationType.IsSet(notificationType);
        }
    }
}
