namespace Siemens.Automation.PMC.Business.Devices
{
    /// <summary>
    /// Provides access to identification and manufacturing data.
    /// </summary>
    internal interface IIM0DataProvider
    {
        /// <summary>
        /// Gets the identification and manufacturing data object of a the device which implements this interface.
        /// </summary>
        IMData Im0Data { get; }
    }
}
