namespace Siemens.Automation.PMC.Business
{
    public static class IProjectItemHandleExtensions
    {
        /// <summary>
        /// False for null and for the empty handle.
        /// </summary>
        public static bool IsNotNull(this IProjectItemHandle handle)
        {
            return handle != null && !handle.IsNull;
        }

        /// <summary>
        /// The handle itself, or the empty handle for null.
        /// </summary>
        public static IProjectItemHandle ToNotNull(this IProjectItemHandle handle)
        {
            return handle ?? ProjectItemHandle.Empty;
        }
    }
}
