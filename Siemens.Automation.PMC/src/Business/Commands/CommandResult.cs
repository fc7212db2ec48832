namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// commmands action's results
    /// </summary>
    public enum CommandResult
    {
        /// <summary>
        ///  action success and command executed
        /// </summary>
        Success,

        /// <summary>
        ///  action success but command wasn't actually executed
        /// </summary>
        SuccessNoChange,

        /// <summary>
        ///  action failed with an error
        /// </summary>
        Error,

        /// <summary>
        ///  action was canceled by user 
        /// </summary>
        Canceled,
        Failed_AccessDenied
    }

}
