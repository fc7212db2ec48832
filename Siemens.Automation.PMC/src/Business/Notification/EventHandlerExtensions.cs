using System;

namespace Siemens.Automation.PMC.Business.Notification {
    public static class EventHandlerExtensions {
        /// <summary>
        /// Provides a neat way to raise an event with an EventArgs instance
        /// </summary>
        public static void Trigger(this object sender, EventHandler eventHandler) {
            // A new EventArgs instance is created for each call.
            Trigger(sender, eventHandler, new EventArgs());
        }

        /// <summary>
        /// Provides a neat way to raise an event with an EventArgs instance
        /// </summary>
        public static void Trigger(this object sender, EventHandler eventHandler, EventArgs e) {
            // The handler is a parameter, so the null check and the call use the same delegate
            // even if the event is unsubscribed in between.
            if (eventHandler != null) {
                eventHandler(sender, e);
            }
        }

        /// <summary>
        /// Provides a neat way to raise an event with an EventArgs instance
        /// </summary>
        public static void Trigger<T>(this object sender, EventHandler<T> eventHandler) where T : EventArgs {
            // default(T) is null for a class derived from EventArgs, so handlers receive null as
            // e.
            Trigger(sender, eventHandler, default(T));
        }

        /// <summary>
        /// Provides a neat way to raise an event with an EventArgs instance
        /// </summary>
        public static void Trigger<T>(this object sender, EventHandler<T> eventHandler, T e) where T : EventArgs {
            if (eventHandler != null) {
                eventHandler(sender, e);
            }
        }
    }
}
