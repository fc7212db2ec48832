/*
 * Shows a device's harmonic values as a row of bar columns, one ValueColumn per harmonic, each
 * holding one ValueSpike per phase. It also draws a vertical scale legend, a phase color legend
 * and a gold frame around the selected column. ShowItem must run first: it stores the device,
 * hooks the columns and spikes to this chart and binds the spikes to the device. Rescale then
 * counts the visible columns and grows the shared m_MaxValue, and Sizing lays out the column
 * rectangles that Draw uses. Columns can be hidden based on the device type, firmware and display
 * style, and every loop here skips them the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Runtime;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
  /// <summary>
  /// Represents control, that displays all values of a specific harmonic group
  /// of a device.
  /// </summary>
  public class ColumnDisplayControl : DisplayControl
  {
    #region Enumerations

    /// <summary>
    /// Chooses which spike values Rescale feeds into the scale: Actual uses SpikeValue, Maximum
    /// uses SpikeMaxValue, ActualMaximum uses both.
    /// </summary>
    public enum ValueModes { Actual, ActualMaximum, Maximum };

    #endregion Enumerations

    #region Inner Types

    /// <summary>
    /// Holds one color per spike index, set in InitColumns, and is anchored to the top-right corner
    /// by Sizing.
    /// </summary>
    private PhaseLegend Legend = new PhaseLegend();

    #endregion Inner Types

    /// <summary>
    /// Gap in pixels between columns. Sizing lowers it step by step down to 1 when columns would
    /// otherwise fall below their minimum width.
    /// </summary>
    private const Int32 c_ColumnSpace = 4;

    // display style that shows only the odd harmonics
    private const Int32 c_OddHarmonicsDisplayStyle = 0;

    /// <summary>
    /// May hold items of any Item type, but only ValueColumn entries are laid out, drawn, selected
    /// or scaled.
    /// </summary>
    private ItemCollection m_Columns = new ItemCollection();

    // in percent and depending on m_ValueMode
    private Double m_MaxValue = 1.0;

    // number of shown columns (not list count, because of filtering, etc...)
    private Int32 m_ShowedColumnsNumber = 1;

    /// <summary>
    /// Set only in ShowItem, from MaximumValuesUsed.
    /// </summary>
    private ValueModes m_ValueMode;
    /// <summary>
    /// -1 means no column is selected. ProcessCmdKey uses it as the base for wrap-around stepping.
    /// </summary>
    private Int32 m_SelectedColumnIndex = -1;
    /// <summary>
    /// Horizontal scroll position taken from the Scroll event and passed to every Draw call. Sizing
    /// resets it to 0 when no horizontal scroll bar is shown.
    /// </summary>
    private Int32 m_ScrollOffset;
    private ValueColumn m_SelectedColumn;
    private Device m_Device;
    private TableDisplay m_TableDisplay;
    /// <summary>
    /// Selected column rectangle grown by 4 px on each side. It is both the area that gets
    /// invalidated and the frame OnPaint draws.
    /// </summary>
    private Rectangle m_HoverRectangle;
    private Boolean m_IsHover;
    private Boolean m_VisibleToolTip = true;
    /// <summary>
    /// True only while ColumnNameFont is a font created by Sizing. Only such a font may be
    /// disposed, never the control's own Font.
    /// </summary>
    private Boolean m_OwnsColumnNameFont;
    private System.Windows.Forms.Label labelActual;

    /// <summary>
    /// Lower bound for a column's width in Sizing. The display-based constructor overwrites it with
    /// display.ColumnMinWidth.
    /// </summary>
    protected Int32 m_ColumnMinWidth = 10;

    public ColumnDisplayControl()
    {
      Init();
    }

    /// <summary>
    /// Copies layout settings from the display definition. The columns are not hooked up here,
    /// because the Columns setter defers InitColumns until a device has been set by ShowItem.
    /// </summary>
    public ColumnDisplayControl(ColumnDisplay display, Boolean configurationMode)
      : base(display, configurationMode)
    {
      Init();

      Columns = display.Items;
      Legend.PhaseMode = display.PhaseMode;
      VerticalLegend.Unit = display.Unit;
      m_ColumnMinWidth = display.ColumnMinWidth;
      // m_TableDisplay was created in Init, so its cells exist by now and each one gets the
      // display's ParameterSet.
      foreach (TableCell item in m_TableDisplay.Items)
      {
        item.ParameterSet = display.ParameterSet;
      }
    }

    private void Init()
    {
      InitializeComponent();
      // Double buffering plus user painting stops the columns from flickering, since Draw repaints
      // the whole content area each time.
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      // The handler reruns InitColumns, Sizing and Rescale when the toggle changes. Dispose
      // removes it again so the event source stops referencing this control.
      FeatureToggle.Internal.IsActiveEvent += InternalChangeCallback;
      // Starts with the control's own font, which is not owned, so Sizing will not dispose it.
      ColumnNameFont = Font;

      VerticalLegend = new VerticalLegend();
      VerticalLegend.TickmarkFormat = "0.0";
      VerticalLegend.MaxValue = m_MaxValue;
      VerticalLegend.ValueRange = m_MaxValue;
      VerticalLegend.Visible = true;

      // The first position is provisional; Sizing moves the legend to 2 px from the right edge of
      // the client area.
      Legend.Size = new Size(100, 15);
      Legend.Location = new Point(Width - Legend.Width - 2, 3);
      Legend.BackColor = TitleBackColor;

      m_TableDisplay = TableDisplay.CreateTableDisplay(4, 3, new System.Collections.Generic.List<int> { 15, 22, 55 });
      // Delays are in milliseconds: the tip appears after 10 s and hides after 5 s.
      ToolTip = new ToolTip()
                  {
                    AutoPopDelay = 5000,
                    InitialDelay = 10000,
                    ReshowDelay = 5000,
                    ShowAlways = true,
                    ToolTipTitle = null
                  };
    }

    private void InitializeComponent()
    {
      this.labelActual = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // labelActual
      // 
      this.labelActual.AutoSize = true;
      this.labelActual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.labelActual.Location = new System.Drawing.Point(51, 55);
      this.labelActual.Name = "labelActual";
      this.labelActual.Size = new System.Drawing.Size(75, 14);
      this.labelActual.TabIndex = 11;
      this.labelActual.Text = "Actual Value";
      this.labelActual.Visible = false;
      // 
      // ColumnDisplayControl
      // 
      this.AccessibleName = "AccColumnDisplayControl";
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
      this.AutoScroll = true;
      this.AutoScrollMinSize = new System.Drawing.Size(850, 100);
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.labelActual);
      this.Name = "ColumnDisplayControl";
      this.Size = new System.Drawing.Size(62, 2);
      this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ColumnDisplayControl_Scroll);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Gets the Columns of kontol.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ItemCollection Columns
    {
      get { return m_Columns; }
      // Replacing the collection only rebuilds the layout once a device is known; before that,
      // ShowItem does the work.
      set
      {
        m_Columns = value;
        if (m_Device != null)
        {
          InitColumns();
        }
      }
    }

    /// <summary>
    /// Points every ValueColumn and ValueSpike back at this chart, resets each spike's value to -1
    /// and copies spike colors into the phase legend by spike index. Every column writes the same
    /// indices again, so the last ValueColumn's colors stay. Rescale then recomputes scale and
    /// layout. This loop does not skip filtered columns.
    /// </summary>
    private void InitColumns()
    {
      // initialize columns
      foreach (Item item in m_Columns)
      {
        ValueColumn valueColumn = item as ValueColumn;
        if (valueColumn != null)
        {
          valueColumn.Chart = this;
          Int32 i = 0;
          foreach (Business.Properties.ValueSpike spike in valueColumn.Items)
          {
            spike.Chart = this;
            spike.SpikeValue = -1d;

            Legend.SetColor(i++, spike.BackColor);
          }
        }
      }
      Rescale();
    }

    /// <summary>
    /// Gets the <see cref="ColumnDisplayControl.ValueModes"/>.
    /// </summary>
    public ValueModes ValueMode
    {
      get { return m_ValueMode; }
    }

    /// <summary>
    /// Scale of whole column display.
    /// </summary>
    public Double MaxValue
    {
      get { return m_MaxValue; }
      // Changing the scale updates the vertical legend's range and re-runs the layout, and Sizing
      // ends with an Invalidate.
      set
      {
        m_MaxValue = value;
        VerticalLegend.MaxValue = m_MaxValue;
        VerticalLegend.ValueRange = m_MaxValue;
        Sizing();
      }
    }

    public Rectangle ColumnArea { get; set; }

    public Font ColumnNameFont { get; set; }

    protected VerticalLegend VerticalLegend { get; private set; }

    public Boolean ShowValue { get; set; }

    private String Actual
    {
      get { return labelActual.Text; }
    }

    /// <summary>
    /// Indicates if you use MinMaxModel or ActualMaxMinModel
    /// </summary>
    public Boolean MaximumValuesUsed { get; set; }

    /// <summary>
    /// Indicates if a Phase1 Channel is supported
    /// </summary>
    public Boolean Phase1Support { get; set; }

    /// <summary>
    /// Indicates if a Phase2 Channel is supported
    /// </summary>
    public Boolean Phase2Support { get; set; }

    /// <summary>
    /// Indicates if a Phase3 Channel is supported
    /// </summary>
    public Boolean Phase3Support { get; set; }

    protected ToolTip ToolTip { get; private set; }

    /// <summary>
    /// Enabled is switched off first so the mouse handlers, which check Enabled, ignore input
    /// during teardown. Only spikes of unfiltered columns are closed, matching the columns ShowItem
    /// prepared.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
      if (disposing)
      {
        Enabled = false;
        foreach (Item item in m_Columns)
        {
          ValueColumn valueColumn = item as ValueColumn;
          if (valueColumn != null && !IsFilteredColumn(valueColumn))
          {
            foreach (Item member in valueColumn.Items)
            {
              ((Business.Properties.ValueSpike)member).Close();
            }
          }
        }
        FeatureToggle.Internal.IsActiveEvent -= InternalChangeCallback;
        Disposer.Dispose(ToolTip);
        if (m_OwnsColumnNameFont)
        {
          ColumnNameFont.Dispose();
          m_OwnsColumnNameFont = false;
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Overrides <see cref="ContainerControl.OnSizeChanged"/>.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // Without a device IsFilteredColumn treats every column as visible, so the layout is only
      // recomputed once ShowItem has run.
      if (m_Device != null)
      {
        Sizing();
      }
    }

    /// <summary>
    /// Fills the background, draws the vertical legend, then each visible column shifted by the
    /// scroll offset.
    /// </summary>
    protected override void Draw(PaintEventArgs e)
    {
      Brush brush = new SolidBrush(BackColor);
      e.Graphics.FillRectangle(brush, ContentRectangle);
      brush.Dispose();

      if (VerticalLegend.Visible)
      {
        VerticalLegend.Draw(e, m_ScrollOffset);
      }

      // If any visible column is not yet attached to this chart, the layout is rebuilt and a new
      // paint is queued instead of drawing half-set-up columns.
      if (CheckNullChart())
      {
        InitColumns();
        Sizing();
        Rescale();
        Invalidate();
        return;
      }

      foreach (Item item in m_Columns)
      {
        ValueColumn valueColumn = item as ValueColumn;
        if (valueColumn != null && m_Device != null && !IsFilteredColumn(valueColumn) && valueColumn.Chart != null)
        {
          // Draw columns
          valueColumn.Draw(e, m_ScrollOffset);
        }
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.Draw(e);
      Draw(e);

      // The frame is inset 2 px from the hover rectangle, and the width and height shrink by 5, so
      // the 3 px gold pen stays inside the area that SelectColumn invalidates.
      if (m_IsHover)
      {
        Rectangle rc = new Rectangle(m_HoverRectangle.Left + 2, m_HoverRectangle.Top + 2, m_HoverRectangle.Width - 5,
                                     m_HoverRectangle.Height - 5);

        Pen pen = new Pen(Brushes.Gold, 3);
        e.Graphics.DrawRectangle(pen, rc);
        pen.Dispose();
      }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      if (Enabled)
      {
        if (m_IsHover)
        {
          m_IsHover = false;
          Invalidate(m_HoverRectangle);
          m_HoverRectangle = Rectangle.Empty;
        }
        if (m_VisibleToolTip)
        {
          ToolTip.Active = false;
        }
      }
      base.OnMouseLeave(e);
    }

    /// <summary>
    /// Selects the first visible column under the cursor and returns at once. Mouse capture is only
    /// taken when the click hit no column, and OnMouseUp releases it.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);

      if (Enabled)
      {
        for (Int32 i = 0; i < m_Columns.Count; i++)
        {
          ValueColumn valueColumn = m_Columns[i] as ValueColumn;
          if (valueColumn != null && !IsFilteredColumn(valueColumn) && OverColumn(valueColumn.ClientRectangle, e.X, e.Y))
          {
            SelectColumn(i);
            return;
          }
        }
      }

      Capture = true;
    }

    protected override void OnMouseUp(MouseEventArgs me)
    {
      base.OnMouseUp(me);
      Capture = false;
    }

    protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // 256 is the Windows WM_KEYDOWN message, so only key-down presses step the selection.
      if (msg.Msg == 256)
      {
        switch (keyData)
        {
          case Keys.Left:
          case Keys.Up:
            // Wraps around. With 20 columns and index 0, Left gives (0 - 1 + 20) % 20 = 19. With
            // no selection (-1), Right gives 0 and Left gives 18.
            SelectColumn((m_SelectedColumnIndex - 1 + Columns.Count) % Columns.Count);
            break;
          case Keys.Right:
          case Keys.Down:
            SelectColumn((m_SelectedColumnIndex + 1) % Columns.Count);
            break;
          default:
            return base.ProcessCmdKey(ref msg, keyData);
        }
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Paints into a caller's Graphics, not the control's own, and then paints each visible
    /// IPaintable child. The graphics state is saved and restored around each child so one child's
    /// translation does not shift the next.
    /// </summary>
    public override void Painting(PaintEventArgs e)
    {
      if (!Visible)
        return;

      base.Draw(e);
      Draw(e);

      foreach (Control c in this.Controls)
      {
        Graphics g = e.Graphics;
        GraphicsState state = g.Save();

        g.TranslateTransform(c.Location.X, c.Location.Y);

        PaintEventArgs pe2 = new PaintEventArgs(g, c.ClientRectangle);
        // Children are drawn with their own event args after translating the graphics to the
        // child's location.
        if (c is IPaintable && c.Visible)
        {
          (c as IPaintable).Painting(pe2);
        }
        g.Restore(state);

        pe2.Dispose();
      }
    }

    /// <summary>
    /// Only a Device is accepted; other project items leave the control unchanged. Setting m_Device
    /// first matters, because IsFilteredColumn and the column setup depend on it.
    /// </summary>
    public override void ShowItem(ProjectItem item)
    {
      Device device = item as Device;
      if (device != null)
      {
        m_Device = device;
        // init here - some properties can be missing when you call this in constructor.

        InitColumns();
        foreach (Item member in m_Columns)
        {
          ValueColumn valueColumn = member as ValueColumn;
          if (valueColumn != null && !IsFilteredColumn(valueColumn))
          {
            foreach (Item spikeItem in valueColumn.Items)
            {
              ((Business.Properties.ValueSpike)spikeItem).Prepare(m_Device);
            }
          }
        }
        if (!MaximumValuesUsed)
        {
          m_ValueMode = ValueModes.Actual;
        }
        else
        {
          m_ValueMode = ValueModes.ActualMaximum;
        }

        // For one device type in the odd-harmonics style, half as many columns are visible, so the
        // minimum scroll width uses 11 px per column instead of 22. For example, 40 columns give
        // 440 px or 880 px. The count includes filtered columns.
        if (m_Device.Handle.TypeId.ToString() == "PAC4200" && m_Device.ParameterSetProperties.Get<IProperty>("HarmonicSpectrumDisplayStyle").Value.ToInt() == c_OddHarmonicsDisplayStyle)
        {
          this.AutoScrollMinSize = new Size(m_Columns.Count * 11, this.AutoScrollMinSize.Height);
        }
        else
        {
          this.AutoScrollMinSize = new Size(m_Columns.Count * 22, this.AutoScrollMinSize.Height);
        }
      }
    }

    public override void Close()
    {
      Dispose();
      base.Close();
    }

    /// <summary>
    /// Collects the runtime info of each spike's value channel and maximum channel in visible
    /// columns, skipping null channels. No keep-alive channel is ever placed first.
    /// </summary>
    public override IEnumerable<IRuntimeInfo> GetCheckedInChannels(out bool firstIsKeepAliveChannel)
    {
      firstIsKeepAliveChannel = false;
      List<IRuntimeInfo> list = new List<IRuntimeInfo>(128);

      foreach (ValueColumn valueColumn in m_Columns)
      {
        if (IsFilteredColumn(valueColumn))
          continue;

        foreach (Business.Properties.ValueSpike item in valueColumn.Items)
        {
          IChannel value = item.ValueChannel;
          if (value != null)
          {

            var x = value.GetRuntimeInfoBase();
            list.Add(x);
          }

          value = item.MaxValueChannel;
          if (value != null)
          {
            var x = value.GetRuntimeInfoBase();
            list.Add(x);
          }
        }

      }
      return list;
    }

    /// <summary>
    /// Renders the control into a bitmap at a temporary 1000 x 500 client size. It paints the
    /// background and the control, then draws the phase legend labels itself, with macro-expanded
    /// text, shifted by the legend's location. The previous size is restored afterwards.
    /// </summary>
    public Bitmap GetControlAsBitmap()
    {
      Size previousSize = this.ClientSize;

      // I can't say why but without this hack it does not paint complete when
      // using the file menu print option, but with it for whatever reason
      this.ClientSize = new Size(1000, 500);

      var clientRectangle = this.ClientRectangle;

      Bitmap returnValue = new Bitmap(clientRectangle.Width, clientRectangle.Height);

      using (Graphics graphics = Graphics.FromImage(returnValue))
      {
        PaintEventArgs pe = new PaintEventArgs(graphics, clientRectangle);
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

        this.InvokePaintBackground(this, pe);
        this.InvokePaint(this, pe);

        foreach (var label in Legend.Labels)
        {
          if (label.Visible)
          {
            var rect = label.ClientRectangle;
            rect.X += Legend.Location.X;
            rect.Y += Legend.Location.Y;
            Siemens.Automation.PMC.Controls.Utils.Graphic.DrawRichText(
              pe, Siemens.Automation.PMC.Business.Properties.Macro.Expand(label.Text), Font, Color.Black, label.Color, rect, StringAlignment.Center, false);
          }
        }

        graphics.Flush();
      }

      // see above comment
      this.ClientSize = previousSize;
      return returnValue;
    }

    #region Methods

    public void IncreaseScaling(double value)
    {
      // Scales the value so it sits at 85 % of the axis. For example, 17 becomes 20. The scale
      // only ever grows: smaller values, including the -1 reset value, leave m_MaxValue unchanged.
      value = value * 100 / 85;//conversation from effective to max value
      if (m_MaxValue < value)
      {
        MaxValue = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Computes ColumnArea right of the vertical legend and gives each visible column an equal
    /// width, handing out leftover pixels one by one. It also refits the column name font, the
    /// legend rectangles and the selection frame.
    /// </summary>
    public void Sizing()
    {
      Int32 offset = 10; // offset to contenttop or contentleft or contentheigth

      // 1: calculate the rectangle for the vertical legend
      Int32 width;
      if (VerticalLegend != null && VerticalLegend.Visible)
      {
        width = 60; // width of vertical legend includes title
      }
      else
      {
        width = 0;
      }

      const Int32 c_Aussteigendergong = 10;//the difference between the vertical legend and the columne displays

      ColumnArea = new Rectangle(ContentX + width + c_Aussteigendergong, ContentY + offset, ContentWidth - (width + c_Aussteigendergong) - offset,
                                 ContentHeight - 2 * offset);

      // 2: set the display rect of the columns and calulate the space for the column name

      Int32 legendOffset = ColumnArea.Height - 16 + ContentY + offset;

      // Reads m_Columns[0], so it relies on the collection holding at least one item whenever the
      // visible count is positive. The count starts at 1 before the first Rescale.
      if (m_ShowedColumnsNumber > 0)
      {
        // calculate min width
        Int32 minWidth = 2 * ((Item)m_Columns[0]).Items.Count - 1;
        if (minWidth < m_ColumnMinWidth)
        {
          minWidth = m_ColumnMinWidth;
        }

        // calculate real width
        Int32 emptySpace = m_ShowedColumnsNumber;
        Int32 textWidth, width2;
        Int32 columnSpace = c_ColumnSpace;


        // The column space is reduced until the columns reach minWidth; width2 is clamped to
        // minWidth only once the space cannot shrink further.
        while (true)
        {

          // For example, a width of 105 px with 10 columns and a minimum of 10 gives a column
          // width of 6, 7, 8 and 9 for gaps of 4, 3, 2 and 1. At a gap of 1 the width is clamped
          // to 10 and the loop ends.
          textWidth = ColumnArea.Width - m_ShowedColumnsNumber * columnSpace;
          width2 = textWidth / emptySpace;
          if (width2 < minWidth && columnSpace <= 1)
          {
            width2 = minWidth;
          }
          if ((width2 >= minWidth) || (columnSpace <= 1))
            break;

          columnSpace--;//try to optimize display on narrow screens
        }

        // add the remaining pixels to the columns
        Int32 extra = textWidth % emptySpace;

        Int32 left = ColumnArea.Left;

        // set minimum height for legend
        if (legendOffset < ColumnArea.Bottom - 20)
        {
          legendOffset = ColumnArea.Bottom - 20;
        }

        ValueColumn valueColumn;
        foreach (Item item in m_Columns)
        {
          valueColumn = item as ValueColumn;
          if (valueColumn != null && !IsFilteredColumn(valueColumn))
          {
            Int32 plus;
            if (extra > 0)
            {
              plus = 1;
              extra--;
            }
            else
            {
              plus = 0;
            }

            Int32 offsettemp = legendOffset;
            if ((ColumnArea.Height + ContentY - offsettemp) > 15)
              offsettemp = ColumnArea.Height + ContentY - 15;

            Rectangle rc = new Rectangle(left, ColumnArea.Top, width2 + plus, ColumnArea.Height);

            valueColumn.SetDimension(rc, offsettemp);
            // Height of the name strip below the legend offset. It is kept at least 1 so the font
            // size below stays positive.
            Int32 lineHeight = rc.Bottom - offsettemp - 3;
            if (lineHeight <= 0)
            {
              lineHeight = 1;
            }

            // The old font is disposed only after it has been replaced, and only if Sizing created
            // it, so the control's own Font is never disposed.
            Font previousFont = m_OwnsColumnNameFont ? ColumnNameFont : null;
            if (Font.Height <= lineHeight)
            {
              ColumnNameFont = Font;
              m_OwnsColumnNameFont = false;
            }
            else
            {
              // The new font's em size equals the strip height. For example, a 13 px strip with a
              // 14 px control font gives a 13-point font.
              ColumnNameFont = new Font(Font.FontFamily, (float)lineHeight);
              m_OwnsColumnNameFont = true;
            }
            if (previousFont != null)
            {
              previousFont.Dispose();
            }

            // calculate the column position
            left += width2 + plus + columnSpace;
          }
        }
      }

      if (VerticalLegend != null && VerticalLegend.Visible)
      {
        width = 60; // 60 px width
        VerticalLegend.ClientRectangle = new Rectangle(ContentX, ContentY + offset, width,
                                                       legendOffset - ContentY - offset);
      }
      Legend.Location = new Point(ClientSize.Width - Legend.Width - 2, 3);

      // Keeps the selection frame on the selected column after its rectangle has moved.
      if (m_SelectedColumn != null)
      {
        m_HoverRectangle = m_SelectedColumn.ClientRectangle;
        m_HoverRectangle.Inflate(4, 4);
      }


      if (!HorizontalScroll.Visible)
        m_ScrollOffset = 0;

      Invalidate();

    }

    /// <summary>
    /// The rectangle includes its left and top edges but not its right and bottom edges.
    /// </summary>
    protected Boolean OverSpike(Rectangle rc, Int32 x, Int32 y)
    {
      if (rc.Left <= x && rc.Right > x && rc.Top <= y && rc.Bottom > y)
        return true;

      return false;

    }

    protected Boolean OverColumn(Rectangle rc, Int32 x, Int32 y)
    {
      if (rc.Left <= x && rc.Right > x && rc.Top <= y && rc.Bottom > y)
        return true;

      return false;
    }

    public override void ChangeCulture(CultureInfo culture)
    {
      base.ChangeCulture(culture);

      // Re-running RefreshData repaints the phase legend and the columns so culture-dependent text
      // is redrawn.
      RefreshData();
    }

    public override void RefreshData()
    {
      base.RefreshData();

      Legend.Invalidate();
      Invalidate();
    }

    #endregion Methods

    #region EventHandling Methods

    private void InternalChangeCallback(object sender, EventArgs<Boolean> args)
    {
      InitColumns();
      Sizing();
      Rescale();
    }

    #endregion EventHandling Methods

    #region Private Methods

    /// <summary>
    /// Passing -1 clears the selection. Selecting a new column first calls itself with -1, so the
    /// old frame area is invalidated before the new one. The index is used directly, so the item at
    /// pos must be a ValueColumn.
    /// </summary>
    private void SelectColumn(Int32 pos)
    {
      if (pos != -1)
      {
        ValueColumn newSelectedColumn = (ValueColumn)m_Columns[pos];

        if (m_SelectedColumn != null)
        {
          SelectColumn(-1); // mark the hovered control
        }

        m_SelectedColumn = newSelectedColumn;
        m_SelectedColumnIndex = pos;
        m_HoverRectangle = m_SelectedColumn.ClientRectangle;
        m_HoverRectangle.Inflate(4, 4);
        Invalidate(m_HoverRectangle);
      }
      else if (m_SelectedColumn != null)
      {
        m_SelectedColumn = null;
        m_SelectedColumnIndex = -1;
        Invalidate(m_HoverRectangle);
        m_HoverRectangle = Rectangle.Empty;
      }
    }

    /// <summary>
    /// Recounts the visible columns and grows the scale from every non-NaN spike value chosen by
    /// ValueMode. It ends with Sizing, so the new count and scale are used in the layout.
    /// </summary>
    private void Rescale()
    {
      m_ShowedColumnsNumber = 0;
      foreach (Item item in m_Columns)
      {
        ValueColumn valueColumn = item as ValueColumn;
        if (valueColumn != null && !IsFilteredColumn(valueColumn))
        {
          m_ShowedColumnsNumber++;
          foreach (Business.Properties.ValueSpike member in valueColumn.Items)
          {
            if (ValueMode == ValueModes.Actual || ValueMode == ValueModes.ActualMaximum)
            {
              if (!Double.IsNaN(member.SpikeValue))
              {
                IncreaseScaling(member.SpikeValue);
              }
            }
            if (ValueMode == ValueModes.Maximum || ValueMode == ValueModes.ActualMaximum)
            {
              if (!Double.IsNaN(member.SpikeMaxValue))
              {
                IncreaseScaling(member.SpikeMaxValue);
              }
            }
          }
        }
      }
      Sizing();
    }

    #region Utils

    /// <summary>
    /// Filtering applies only to one device type. A column is hidden if its SupportedFirmware lacks
    /// the device's firmware string, using "1.6" over Profibus. On firmware starting with "2" in
    /// the odd-harmonics style, even columns are hidden too.
    /// </summary>
    private Boolean IsFilteredColumn(ValueColumn member)
    {
      if (m_Device == null || m_Device.Handle.TypeId.ToString() != "PAC4200")
      {
        return false;
      }
      var s = m_Device.FirmwareRevision;
      if (m_Device.Handle.Communication.IsProfibus)
      {
        s = "1.6";
      }
      if (!member.SupportedFirmware.Contains(s))
      {
        return true;
      }

      if (s.StartsWith("2"))
      {
        if (m_Device.ParameterSetProperties.Get<IProperty>("HarmonicSpectrumDisplayStyle").Value.ToInt() == c_OddHarmonicsDisplayStyle
            && !IsOddColumn(member))
        {
          return true;
        }
      }

      return false;

    }

    /// <summary>
    /// Reads the column's Text as the harmonic number. "3" counts as odd; "2" and any text that
    /// does not parse, which yields 0, count as even.
    /// </summary>
    private Boolean IsOddColumn(ValueColumn member)
    {
      var x = 0;
      Int32.TryParse(member.Text, out x);
      return (x % 2) != 0;
    }

    /// <summary>
    /// True if any visible ValueColumn has no Chart yet. Draw uses this to rebuild the layout
    /// before drawing.
    /// </summary>
    private Boolean CheckNullChart()
    {
      foreach (Item item in m_Columns)
      {
        ValueColumn valueColumn = item as ValueColumn;
        if (valueColumn != null && !IsFilteredColumn(valueColumn) && valueColumn.Chart == null)
        {
          return true;
        }
      }
      return false;
    }

    private void ColumnDisplayControl_Scroll(object sender, ScrollEventArgs e)
    {
      // Only stores the offset; the next paint uses it to shift the legend and columns.
      m_ScrollOffset = e.NewValue;
    }

    #endregion Utils

    #endregion Private Methods
  }
}
