using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Provides access to policy for process the communication parameter dependencies
    /// </summary>
    internal interface ISuspendCommunicationParameterChanges
    {
        /// <summary>
        /// Gets or sets the collection of suspended communication parameter dependencies
        /// </summary>
        List<string> SuspendCommunicationParameterDependenciesList { get; set; }

        /// <summary>
        /// Adjusts the communication parameter with this name on the given item. Dependencies are
        /// suspended through the list above.
        /// </summary>
        void AdjustCommunicationParameter(ProjectItem body, string propertyName);
    }
}
