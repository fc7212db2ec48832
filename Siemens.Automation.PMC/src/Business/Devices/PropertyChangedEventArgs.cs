/*
 * Event data carrying the parameter-set item a property change refers to.
 */
using System;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Devices
{
    public class PropertyChangedEventArgs : EventArgs
    {
        public ParameterSetItem Property { get; set; }

        public PropertyChangedEventArgs(ParameterSetItem property)
        {
            Property = property;
        }
    }
}
