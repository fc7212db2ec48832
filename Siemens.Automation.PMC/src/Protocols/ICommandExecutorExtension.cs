namespace Siemens.Automation.PMC.Protocols
{
    using Siemens.Automation.PMC.Protocols.Modbus;

    public static class ICommandExecutorExtension
    {
        /// <summary>
        /// Checks the CommandExecutor result property.
        /// </summary>
        /// <param name="executor"></param>
        /// <returns>
        /// <b>true</b>, if the executor has a result other than finished, 
        /// <b>false</b>, if the executor finished without error or has no 
        /// result yet.
        /// </returns>
        public static bool IsResultGotNotFinishedValue(this ICommandExecutor executor)
        {
            return executor.Result.HasValue && executor.Result != CallStateEnum.Finished;
        }
    }
}
