/*
 * Export mode for load profiles; Append is first, so a default value means Append, not None.
 */
namespace Siemens.Automation.PMC.Business.LoadProfile
{
    public enum LoadProfileExportType
    {
        Append,

        Overwrite,

        None
    }
}
