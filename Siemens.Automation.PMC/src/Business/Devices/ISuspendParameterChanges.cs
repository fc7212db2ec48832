namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Provides access to policy for process the parameter dependencies
    /// </summary>
    internal interface ISuspendParameterChanges
    {
        /// <summary>
        /// Applies parameter dependencies that were held back.
        /// </summary>
        void AdjustParameter();
    }
}
