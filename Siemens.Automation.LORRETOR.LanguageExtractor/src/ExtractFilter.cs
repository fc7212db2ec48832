/*
 * Text categories a module stores, and combinable flags choosing which resource output an
 * extraction feeds; All sets all three non-zero flags.
 */
using System;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    public enum LanguageCategory
    {
        Texts,
        Descriptions,
        Messages,
        MessageDetails,
        DropDowns,
        Events,
        Cockpits
    }

    [Flags]
    public enum ExtractFilter
    {
        None = 0,
        Default = 1,
        PowerConfigOnly = 2,
        CopacabanaOnly = 4,
        All = Default|PowerConfigOnly|CopacabanaOnly
    }
}
