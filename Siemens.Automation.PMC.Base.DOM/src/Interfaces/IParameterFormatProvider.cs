/*
 * Describes a parameter's format type, localized strings keyed by object, and a list of proposed
 * values.
 */
using System.Collections.Generic;
using Siemens.Automation.PMC.Base.Datatypes.Drivers;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    public interface IParameterFormatProvider
    {
        ParameterFormatType ParameterFormatType { get; }
        Dictionary<object, string> LocalizedStrings { get; }
        List<object> ProposedValues { get; }
    }
}
