using System;
using Siemens.Automation.PMC.Base.Driver.Util;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.Datatypes.Exceptions;
using System.Windows.Forms;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Driver;
using Siemens.Automation.PMC.Driver.PAC3200.Enums;
using Siemens.Automation.PMC.Driver.PAC3200;

namespace Siemens.Automation.PMC.Driver.PAC3200
{
    /// <summary>
    /// Customized Parameter Format Provider for PACS200. This will provide 
    /// specific API to add value (with or w/o localized string display)
    /// besides the alloweded stanbdard API (not able to set a localized string for proposed value)
    /// </summary>
    [Serializable]
    class PAC3200SParameterFormatProvider : ParameterFormatProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        public PAC3200SParameterFormatProvider(ParameterFormatType type)
            : base(type)
        {
        }

        /// <summary>
        /// Add a valid value to the list of proposed values
        /// </summary>
        /// <param name="value">A value that is valid to be set as parameter value</param>
        public void AddValue(object value)
        {
            // proposedValues and localizedStrings are inherited from ParameterFormatProvider.
            proposedValues.Add(value);
        }

        /// <summary>
        /// Add a valid value to the list of proposed values WITH the string representation
        /// that may be displayed instead of the standard string representation
        /// </summary>
        public void AddValue(object value, string localizedString)
        {
            proposedValues.Add(value);
            // localizedStrings is keyed by value, so adding a value twice with a text would fail
            // if it is a dictionary. The value is put into proposedValues first, so a failure here
            // leaves it in proposedValues without a text.
            localizedStrings.Add(value, localizedString);
        }
    }
}
