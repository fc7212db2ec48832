using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// Provids information and functionality to format
    /// the property.
    /// </summary>
    public interface IPropertyFormatProvider : ICloneable
    {
        /// <summary>
        /// An enumeration value to describe, how the
        /// property should be formatted. This is used to define the editor
        /// in the action-view
        /// </summary>
        ParameterFormatType ParameterFormatType
        {
            get;
        }

        /// <summary>
        /// The assigned localized string (useable via an assigned
        /// resource-manager).
        /// <remarks>
        /// e.g. Property == true, ("Yes","No") ... any configuration is 
        ///      desirable
        /// </remarks>
        /// </summary>
        Dictionary<object, string> LocalizedStrings
        {
            get;
        }

        /// <summary>
        /// This property defines a list of choices.
        /// <remarks>
        /// e.g. ("Pt100","Ni100","Pt1000", ... any count of items is allowed")
        /// </remarks>
        /// </summary>
        List<object> ProposedValues
        {
            get;
        }

    }
}
