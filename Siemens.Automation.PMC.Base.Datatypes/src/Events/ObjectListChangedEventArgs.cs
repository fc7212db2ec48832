using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Event argument for changin events.
    /// </summary>
    [Serializable()]
    public class ObjectListChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The value than may delete or changed.
        /// </summary>
        public readonly object OldValue;

        /// <summary>
        /// The value than is new or may changed.
        /// </summary>
        public readonly object NewValue;

        /// <summary>
        /// A referenc to the Item.
        /// </summary>
        public readonly object  Item;

        /// <summary>
        /// The type of the subject.
        /// </summary>
        public readonly Type type;

        /// <summary>
        /// The type of the change.
        /// </summary>
        public readonly ChangeTypeEnum ChangeType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="changeType"></param>
        /// <param name="item"></param>
        public ObjectListChangedEventArgs(ChangeTypeEnum changeType, object oldValue, object newValue, object item)
        {
            this.ChangeType = changeType;
            this.Item = item;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            // type follows NewValue when both values are set, and OldValue otherwise. With both
            // null it stays null. Example: an old string and a new int give typeof(int).
            if (OldValue != null)
                type = OldValue.GetType();
            if (NewValue != null)
                type = NewValue.GetType();
        }
    }
}
