namespace Siemens.Automation.PMC.Base.InterfacesPure
{
    /// <summary>
    /// defines the type of a request
    /// </summary>
    public enum RequestTypeEnum
    {
        /// <summary>
        /// read access
        /// </summary>
        Read,
        /// <summary>
        /// write access
        /// </summary>
        Write,
        /// <summary>
        /// protected write access
        /// </summary>
        ProtectedWrite,
        /// <summary>
        /// protected read access
        /// </summary>
        ProtectedRead
    }
}
