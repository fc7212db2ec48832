using System;
using System.Drawing;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
  /// <summary>
  /// Configuration is needed to make possible the use of equal table cells
  /// in measuremenu
  /// </summary>
  public static class TableConfiguration
  {
    #region Internals

    private static readonly Font s_TableDefaultBoldFont = new Font("Tahoma", 8, FontStyle.Bold);
    private static readonly Font s_TableDefaultFont = new Font("Tahoma", 8, FontStyle.Regular);
    private static int s_CellPadding = 4;

    #endregion Internals

    #region Properties

    private static int CellPadding
    {
      get { return s_CellPadding; }
      set { s_CellPadding = value; }
    }

    /// <summary>
    /// This is needed because of proper formatting of decimals in every table.
    /// </summary>
    public static int RowHeight
    {
      // Bold font height plus padding on both sides, e.g. 13 + 2 * 4 = 21.
      get { return TableDefaultBoldFont.Height + (CellPadding * 2); }
    }

    /// <summary>
    /// Used font if none other font is configured to in DBM database.
    /// </summary>
    public static Font TableDefaultFont
    {
      get { return s_TableDefaultFont; }
    }

    /// <summary>
    /// Font for table header.
    /// </summary>
    public static Font TableDefaultBoldFont
    {
      get { return s_TableDefaultBoldFont; }
    }

    #endregion Properties

    #region Methods

    public static Rectangle GetArea(Boolean hasTitle, Int32 rowCount, Rectangle oldArea)
    {
      // The extra 6 pixels are added to every row on top of RowHeight, so a row is the bold font
      // height plus 8 for padding and 6 more.
      Int32 height = RowHeight + 6; // row height + cell padding
      Int32 rows = rowCount;
      // Fractional part of the bold font's point size; with the 8 pt font it is 0, so the
      // fractional terms add nothing until a font size with a fraction is used.
      Single fractional = TableDefaultBoldFont.Size - (Int32)TableDefaultBoldFont.Size;

      // Example with font height 13 and no fraction: height is 27, so 3 rows with a title give 4 +
      // 81 + 1 + 29 = 115 pixels; the width and location of oldArea are kept.
      Size newSize = new Size(oldArea.Width,
                              4 + // required space
                              rows * height + (Int32)(rows * fractional) + 1 + // rows + fractional spaces + end
                              (Int32)(hasTitle ? // column name
                                height + fractional + 2 :
                                (rows * fractional)));
      return new Rectangle(oldArea.Location, newSize);
    }

    #endregion Methods
  }
}
