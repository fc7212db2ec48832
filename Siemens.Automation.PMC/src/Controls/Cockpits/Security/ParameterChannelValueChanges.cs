/*
 * Snapshot of one parameter's online and offline values; IsDifferent compares only the two
 * numbers, exactly, and ignores the text value.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Cockpits.Security
{
    public class ParameterChannelValueChanges
    {
        public double ChannelValue { get; set; }
        public double PropertyValue { get; set; }
        public string PropertyTextValue { get; set; }
        public bool IsDifferent { get { return (!ChannelValue.Equals(PropertyValue)); } }
    }
}
