namespace Siemens.Automation.PMC.Business.Commands
{
    /// <summary>
    /// Extension methods for command results.
    /// </summary>
    public static class CommandResultExtensions
    {
        /// <summary>
        /// Test if result is canceled.
        /// </summary>
        public static bool IsCanceled(this CommandResult result)
        {
            return result == CommandResult.Canceled;
        }

        /// <summary>
        /// Test if result is error.
        /// </summary>
        public static bool IsError(this CommandResult result)
        {
            return result == CommandResult.Error;
        }

        /// <summary>
        /// Test if result is success.
        /// </summary>
        public static bool IsSuccess(this CommandResult result)
        {
            // SuccessNoChange also counts as success. Callers that need to tell whether anything
            // actually changed must compare against Success directly.
            return result == CommandResult.Success || result == CommandResult.SuccessNoChange;
        }
    }
}
