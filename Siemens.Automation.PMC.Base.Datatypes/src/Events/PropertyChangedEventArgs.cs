using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Event argument for Property-changing events.
    /// </summary>
    [Serializable()]
    public class PropertyChangedEventArgs : ObjectListChangedEventArgs
    {
        /// <summary>
        /// Name of the changed property.
        /// </summary>
        public readonly string propertyName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="item"></param>
        public PropertyChangedEventArgs(ChangeTypeEnum changeType, string propName, object oldValue, object newValue, object item)
            : base(changeType, oldValue, newValue, item)
        {
            // The property name is only stored. The base constructor still derives type from the
            // old and new values, not from the property.
            this.propertyName = propName;
        }
    }


}
