using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.Datatypes.Events
{
    /// <summary>
    /// Event argument for DeviceConfiguration -changing events.
    /// </summary>
    public class DeviceConfigurationChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Gets or sets the calls changed flags for further clarification.
        /// </summary>
        public readonly DeviceConfigurationChangedFlags Flags;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="changeType"></param>
        /// <param name="propName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="item"></param>
        /// <param name="flags"></param>
        public DeviceConfigurationChangedEventArgs(ChangeTypeEnum changeType, string propName, object oldValue, object newValue, object item, DeviceConfigurationChangedFlags flags)
            : base(changeType, propName, oldValue, newValue, item)
        {
            // Flags is fixed at construction like every other field. [Serializable] is not
            // inherited, and this class does not declare it.
            this.Flags = flags;
        }

    }
}
