namespace Siemens.Automation.PMC.Business.Commands
{
    public enum NavigationCommand
    {
        /// <summary>
        /// DoAndRecord
        /// </summary>
        Default,

        /// <summary>
        ///  Do without recording
        /// </summary>
        Clear,

        /// <summary>
        /// 只执行，不记录
        /// </summary>
        Navigation,
    }
}
