/*
 * Collects type-level and object-level change records in a list and tracks nested recording scopes
 * with a counter. StartRecording increments the counter and returns a disposable whose disposal
 * calls StopRecording. When the outermost scope closes, the counter reaches zero and the
 * notification handler's FireRecords is called. Add stores a record whether or not a scope is
 * open, and nothing here empties the list except Clear.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Business.Notification;

namespace Siemens.Automation.PMC.Business {

    internal class NotificationRecorder {

        internal NotificationRecorder( INotificationHandlerInternal notificationHandler ) {
            m_NotificationHandler = notificationHandler;
        }

        internal bool IsRecording {
            // True while at least one StartRecording scope is still open; nested scopes keep it
            // true until the last one is disposed.
            get { return m_Counter > 0; }
        }

        internal void Add( TypeChanges changes ) {
            m_Records.Add( new Record( changes ) );
        }

        internal void Add( IProjectItemHandle handle, ObjectNotification notificationType, ObjectChanges changes ) {
            m_Records.Add( new Record( handle, notificationType, changes ) );
        }

        /// <summary>
        /// A record holds either a TypeChanges value or a handle with its notification type and
        /// object changes; IsTypeChange tells which kind it is.
        /// </summary>
        internal struct Record {

            internal bool IsTypeChange {
                get { return TypeChanges != null; }
            }

            internal TypeChanges TypeChanges { get; private set; }

            internal IProjectItemHandle Handle { get; private set; }

            internal ObjectNotification NotificationType { get; set; }

            internal ObjectChanges ObjectChanges { get; private set; }

            /// <summary>
            /// Chaining to this() first sets every member to its default, so Handle and
            /// ObjectChanges stay null in a type-change record.
            /// </summary>
            internal Record( TypeChanges typeChanges ) : this() {
                TypeChanges = typeChanges;
            }

            internal Record( IProjectItemHandle handle, ObjectNotification notificationType, ObjectChanges objectChanges ) : this() {
                Handle = handle;
                NotificationType = notificationType;
                ObjectChanges = objectChanges;
            }
        }

        internal void Clear() {
            m_Records.Clear();
        }

        internal IDisposable StartRecording() {
            ++m_Counter;
            return new Utils.Disposable( StopRecording );
        }

        /// <summary>
        /// Two nested scopes move the counter from 0 to 1 to 2; disposing them goes 2 to 1 with no
        /// effect, then 1 to 0, which fires the records.
        /// </summary>
        private void StopRecording() {
            if ( m_Counter == 0 ) {
                throw new Exception( "Invalid counter, too many StopRecording() calls" );
            }
            --m_Counter;
            if ( m_Counter == 0 ) {
                m_NotificationHandler.FireRecords();
            }
        }

        public IEnumerable<Record> Records {
            // Returns the list itself rather than a copy, so callers see later Adds and Clears;
            // changing the list while it is being enumerated makes the enumerator throw.
            get { return m_Records; }
        }

        private readonly INotificationHandlerInternal m_NotificationHandler;

        private int m_Counter;

        private readonly List<Record> m_Records = new List<Record>();
    }
}
