/*
 * Load profile format versions, each with a Description attribute holding its display text; for
 * example, Version_1_1 shows as "1.1".
 */
namespace Siemens.Automation.PMC.Business.LoadProfile
{
    using System.ComponentModel;

    public enum LoadProfileFormatVersion
    {
        /// <summary>
        /// VersionUnknown is first, so a default value is described as "Not set".
        /// </summary>
        [Description("Not set")]
        VersionUnknown,

        [Description("1.0")]
        Version_1_0,

        [Description("1.1")]
        Version_1_1,

        [Description("1.2")]
        Version_1_2
    }
}
