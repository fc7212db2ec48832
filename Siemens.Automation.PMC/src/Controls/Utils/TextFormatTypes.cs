/*
 * Two flag enums for text output, each with 0 as the plain default, so their members can be
 * combined.
 */
using System;

namespace Siemens.Automation.PMC.Controls.Utils
{
    /// <summary>
    /// For example, Bold | SuperScript is 5.
    /// </summary>
    [Flags]
    public enum ScriptType
    {
        Regular = 0,
        SuperScript = 1,
        SubScript = 2,
        Bold = 4,
        Italic = 8
    }

    /// <summary>
    /// For example, CenterAlign | RightToLeft is 10.
    /// </summary>
    [Flags]
    public enum TextAttributes
    {
        Standard = 0,
        LeftAlign = 1,
        CenterAlign = 2,
        RightAlign = 4,
        RightToLeft = 8,
        VerticalTopToBottom = 16,
        VerticalBottomToTop = 32
    }
}
