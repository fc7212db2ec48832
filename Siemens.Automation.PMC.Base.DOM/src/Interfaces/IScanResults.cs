using Siemens.Automation.PMC.Base.Datatypes.Drivers;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.Interfaces
{
    /// <summary>
    /// Results keyed by an unsigned int.
    /// </summary>
    public interface IScanResults
    {
        /// <summary>
        /// Returns a Results object that *coincidentally* has the same number and order
        /// of ParameterValues as the QueryData objects that has been passed in the start method.
        /// </summary>
        ReadOnlyDictionary<uint, IScanResult> Results { get; }

    }
}
