namespace Siemens.Automation.PMC.Controls.DeviceSearch.Common
{
    using Siemens.Automation.PMC.Business;

    /// <summary>
    ///     This class extends the SearchFunctionality to do corresponding thing for the Ethernet protocol devices
    /// </summary>
    internal class SearchFunctionalityEthernet : SearchFunctionality
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SearchFunctionalityEthernet" /> class.
        /// </summary>
        internal SearchFunctionalityEthernet(ProjectHandler projectHandler)
            : base(projectHandler)
        {
        }

        /// <summary>
        ///     This devices are able to handle simple mode for blink request.
        /// </summary>
        /// <param name="typeId">The unique device identifier.</param>
        /// <returns>*True* if the device is able to handle simple mode for blink request.</returns>
        internal override bool IsBlinkingModeCapableDevice(TypeId typeId)
        {
            // Every Ethernet type is reported as able to use the simple blink mode, whatever
            // typeId is passed.
            return true;
        }
    }
}
