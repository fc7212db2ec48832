/*
 * Event arguments describing one dictionary change: its kind and its old and new values. The
 * Cancel flag comes from CancelEventArgs, and ToString renders all three values.
 */
using System.ComponentModel;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    public class DictionaryChangeEventArgs : CancelEventArgs
    {
        public readonly ChangeTypeEnum ChangeType;
        public readonly object OldValue;
        public readonly object NewValue;
        public DictionaryChangeEventArgs(ChangeTypeEnum changeType, object oldValue, object newValue)
        {
            ChangeType = changeType;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public override string ToString()
        {
            // A null value prints as the literal <null>, giving text such as "Type: X, old value:
            // <null>, new value: 5". A non-null value is concatenated through its own ToString.
            string result = "Type: " + ChangeType;
            result += ", old value: ";
            if (OldValue != null)
                result += OldValue;
            else
                result += "<null>";
            result += ", new value: ";
            if (NewValue != null)
                result += NewValue;
            else
                result += "<null>";
            return result;
        }
    }
}
