namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL.Action
{
    /// <summary>
    /// The different SENTRON 3WL communication modules
    /// </summary>
    internal enum ComModule
    {
        /// <summary>
        /// Com15 is 0 and Com35 is 3.
        /// </summary>
        Com15 = 0,
        Com16,
        Td400,
        Com35
    }
}
