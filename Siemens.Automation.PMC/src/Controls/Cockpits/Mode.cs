namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public enum LegendMode
    {
        Linear = 0,
        TimeRange
    };

    public enum LegendScaleMode
    {
        Linear = 0,
        Log10
    };

    /// <summary>
    /// Length of the displayed time range.
    /// </summary>
    public enum TimeRangeMode
    {
        Day = 0,
        Week,
        Month,
        Year
    }

    public enum ShapeSelectorModifyModes
    {
        None = 0,
        Move,
        Size,
    }

    /// <summary>
    /// Resize handles listed clockwise from the top-left corner.
    /// </summary>
    public enum SelectorPadTypes
    {
        NorthWest = 0,
        West,
        SouthWest,
        South,
        SouthEast,
        East,
        NorthEast,
        North
    }

    /// <summary>
    /// Same name and values as the MeasureHistory WorkEnum, but a separate type in another
    /// namespace.
    /// </summary>
    internal enum WorkEnum   // Whats to do wit SelecableItem in the clipboard
    {
        DoRemove = 0,    // e.g. Cutt
        DoAdd,           // e.g. Paste 
        DoJoin,          // e.g. add further item to the selection
    }


}
