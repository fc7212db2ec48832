using Siemens.Automation.PMC.Controls.Cockpits.LoadProfile;

namespace Siemens.Automation.PMC.Controls.Cockpits.LoadProfile
{
    /// <summary>
    /// represents a folder listed in the legend of a chart
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Text}, Parent={Parent}")]
    public class LegendItemFolder : LegendItem
    {
        /// <summary>
        /// internal, so only this assembly creates folders; omitting hasCheckbox passes true to the
        /// base.
        /// </summary>
        internal LegendItemFolder(LoadProfileChannel id, bool hasCheckbox = true) : base(id, hasCheckbox)
        {

        }
    }
}
