using System;

namespace Siemens.Automation.PMC.Base.Serialisation
{
    /// <summary>
    /// Public serialisation interface for serialized object partner identification
    /// </summary>
    public interface IPMCIdentification
    {
        /// <summary>
        /// Plain settable data that describes one partner in an exchange.
        /// </summary>
        string Name { get; set; }
        Version Version { get; set; }
        string Location { get; set; }
        PMCEnumerations.PMCSerialisationPartner Partner { get; set; }
    }
}
