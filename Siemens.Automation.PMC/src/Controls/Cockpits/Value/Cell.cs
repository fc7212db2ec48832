/*
 * Renders one cell of a value grid as a WinForms control, with its definition taken from the Tag
 * as a TableCell. GetText chooses the cell's text from the CellInfoType. Draw turns that text into
 * plain text, a hatched pattern, a square LED or a progress-bar fill, and sets the tooltip. Live
 * values arrive through a ChannelValueEventHandler that is checked in when CockpitValueInfo is
 * assigned and checked out on dispose. OnChannelAfterValueChanged stores the event arguments and
 * invalidates the control, so the next paint reads them through GetText. Tag must be set before
 * CockpitValueInfo, InitSubItems or Dispose, because each of them reads CellDefinition.
 */
namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
    using DevExpress.XtraEditors;
    using Siemens.Automation.PMC.Business;
    using Siemens.Automation.PMC.Business.Devices;
    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Business.Properties.Cockpits;
    using Siemens.Automation.PMC.Controls.Utils;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Runtime;
    using Siemens.Automation.PMC.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Cell : Control, IPaintable
    {
        /// <summary>
        /// Names of drop-down items whose display text holds a "(x)" placeholder;
        /// MapCockpitValueTextATC6300Output replaces it with CommonParameter or OfflineValue.
        /// </summary>
        private static readonly string[] replaceableATC6x00Outputs = new string[] { "DigitalOutput_REMRemoteVariable", "DigitalOutput_LIMLimits", "DigitalOutput_Timx", "DigitalOutput_Plcx" };
        private readonly ValueGridControl m_ValueGridControl;
        private bool m_DataVisible = true;
        /// <summary>
        /// Shared by Draw and BulbColor: Draw overwrites it with BackColor when the cell is
        /// visible, and LED cell types then overwrite it again with the bulb colour.
        /// </summary>
        private Color m_BackColor = Color.DarkViolet;
        /// <summary>
        /// Stays -1 until the owning grid assigns a position through RowIndex or ColumnIndex.
        /// </summary>
        private int m_RowIndex = -1;
        private int m_ColumnIndex = -1;
        private readonly SiemensToolTip m_ToolTip;
        private bool m_ShowToolTip;
        /// <summary>
        /// The last value event received; while it is null, GetText returns the offline wording for
        /// the channel cell types.
        /// </summary>
        private ChannelValueEventArgs m_ValueArguments;
        /// <summary>
        /// Created on the first check-in in the CockpitValueInfo setter and reused by later sets;
        /// CheckoutCockpitValueInfo sets it back to null, so the setter then creates a new one.
        /// </summary>
        private ChannelValueEventHandler m_ValueHandler;
        private string m_Unit = "V";
        private int m_BorderSize = 1;
        private ICockpitValueInfo m_CockpitValueInfo;

        /// <summary>
        /// Turns on double-buffered user painting so that Draw alone produces the cell's pixels,
        /// and starts the tooltip at a fixed position with empty content.
        /// </summary>
        public Cell(ValueGridControl valueGridControl)
        {
            this.m_ValueGridControl = valueGridControl;
            base.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
            this.m_ToolTip = new SiemensToolTip();
            this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.FixPosition);
            this.m_ToolTip.SetSiemensToolTipContent(this, string.Empty);
        }

        /// <summary>
        /// Unregisters the value handler, using the PollingProgressBar overload when the table has
        /// one, as the CockpitValueInfo setter does when it checks in. Clearing the handler makes a
        /// second call do nothing.
        /// </summary>
        public void CheckoutCockpitValueInfo()
        {
            if ((this.m_CockpitValueInfo is IRuntimeInfo) && (this.m_ValueHandler != null))
            {
                IRuntimeInfo cockpitValueInfo = this.m_CockpitValueInfo as IRuntimeInfo;
                if (this.CellDefinition.TableDisplay.PollingProgressBar != null)
                {
                    cockpitValueInfo.CheckOut(this.m_ValueHandler, this.CellDefinition.TableDisplay.PollingProgressBar);
                }
                else
                {
                    cockpitValueInfo.CheckOut(this.m_ValueHandler);
                }
                this.m_ValueHandler = null;
            }
        }

        /// <summary>
        /// Disposes the control, which runs Dispose(true) and so the checkouts below.
        /// </summary>
        public void Close()
        {
            base.Dispose();
        }

        /// <summary>
        /// With disposing true, the handler is checked out before base disposal and each
        /// progress-bar item is checked out, pairing the check-in in InitSubItems. CellDefinition
        /// is dereferenced here, so Tag must still hold a TableCell.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.CheckoutCockpitValueInfo();
                this.CellDefinition.Items.OfType<TableCellProgressBar>().ForEach<TableCellProgressBar>(delegate (TableCellProgressBar x) {
                    x.CheckOut();
                });
                Disposer.Dispose(this.m_ToolTip);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts from the offline wording and calls GetText only while visible; a null text ends
        /// the paint with nothing drawn. Type-specific steps then choose hatch, LED or tooltip, and
        /// text is drawn last with a font chosen from FontType.
        /// </summary>
        private void Draw(PaintEventArgs e)
        {
            string text = Resource.DataTransferOfflineNoLeadingSpace;
            Color foreColor = base.ForeColor;
            Graphics g = e.Graphics;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (base.Visible)
            {
                text = this.GetText();
                if (text == null)
                {
                    return;
                }
                // Records the current BackColor; the LED branches below replace it through
                // BulbColor.
                this.m_BackColor = base.BackColor;
            }
            bool showHatch = false;
            bool showLed = false;
            if (base.Tag != null)
            {
                TableCell cellDefinition = this.CellDefinition;
                // Live-value cell types. For these, a value event that reports
                // DataTransfer.NotSupported gives a hatched cell, and any other state runs the
                // type-specific steps and forces the text colour to black.
                if (((((cellDefinition.CellInfoType == CellInfoType.ChannelValue) || (cellDefinition.CellInfoType == CellInfoType.ChannelTimestamp)) || ((cellDefinition.CellInfoType == CellInfoType.ChannelLed) || (cellDefinition.CellInfoType == CellInfoType.ChannelDropDownLed))) || (((cellDefinition.CellInfoType == CellInfoType.PropertyValue) || (cellDefinition.CellInfoType == CellInfoType.PropertyValueRaw)) || ((cellDefinition.CellInfoType == CellInfoType.PropertyValue3WL10Trigger) || (cellDefinition.CellInfoType == CellInfoType.PropertyValueATC6300Output)))) || (((cellDefinition.CellInfoType == CellInfoType.ProgressBar) || (cellDefinition.CellInfoType == CellInfoType.Channel3x20Led)) || (cellDefinition.CellInfoType == CellInfoType.ChannelValue3WA)))
                {
                    if ((this.m_ValueArguments != null) && (this.m_ValueArguments.DataTransfer == DataTransfer.NotSupported))
                    {
                        showHatch = true;
                    }
                    else
                    {
                        // The LED shows only the bulb: the value text moves into the tooltip and
                        // the drawn text is cleared. The colour is looked up by display member.
                        if (cellDefinition.CellInfoType == CellInfoType.ChannelLed)
                        {
                            this.m_ToolTip.RemoveToolTip(this);
                            this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.Control);
                            this.m_ToolTip.SetSiemensToolTipContent(this, text.Trim());
                            this.BulbColor = this.MapChannelValueToBackColor(text, cellDefinition);
                            text = "";
                            showLed = true;
                        }
                        // The drop-down LED chooses colour and tooltip together from the
                        // configured drop-down entry, and the cell text is cleared.
                        if (cellDefinition.CellInfoType == CellInfoType.ChannelDropDownLed)
                        {
                            string toolTipText;
                            // toolTipText receives the active, inactive or offline tooltip wording chosen
                            // together with the colour.
                            this.BulbColor = this.MapDropDownValueToBackColor(text, cellDefinition, out toolTipText);
                            this.m_ToolTip.RemoveToolTip(this);
                            this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.Control);
                            this.m_ToolTip.SetSiemensToolTipContent(this, toolTipText);
                            text = "";
                            showLed = true;
                        }
                        // Here GetText has already turned the value into a colour-name string.
                        // While the device polls, that string becomes the bulb colour and the
                        // tooltip text; otherwise the literal passed in makes MapCockpitLEDColor
                        // return gray with no tooltip change.
                        if (cellDefinition.CellInfoType == CellInfoType.Channel3x20Led)
                        {
                            string toolTipText;
                            IProperty property = this.CockpitValueInfo as IProperty;
                            if ((property != null) && property.Device.IsPolling)
                            {
                                if ((property != null) || (!string.IsNullOrEmpty(this.OfflineValue) && (property.Value.ToString() != this.OfflineValue)))
                                {
                                    this.BulbColor = this.MapCockpitLEDColor(text, out toolTipText);
                                    this.m_ToolTip.RemoveToolTip(this);
                                    this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.Control);
                                    this.m_ToolTip.SetSiemensToolTipContent(this, toolTipText.Trim());
                                    text = "";
                                    showLed = true;
                                }
                            }
                            else
                            {
                                text = "";
                                this.BulbColor = this.MapCockpitLEDColor("Color [ff9f9f9f]", out toolTipText);
                                showLed = true;
                            }
                        }
                        // While polling, a live property value that differs from a non-empty
                        // OfflineValue turns bold and gets a tooltip showing both values through
                        // MapCockpitValueText; otherwise the font is regular and the tooltip is
                        // removed. FontStyle is written to the shared cell definition, so it lasts
                        // into later paints and is used only by the NoScale and Formated fonts.
                        if ((((cellDefinition.CellInfoType == CellInfoType.PropertyValue) || (cellDefinition.CellInfoType == CellInfoType.PropertyValueRaw)) || ((cellDefinition.CellInfoType == CellInfoType.PropertyValue3WL10Trigger) || (cellDefinition.CellInfoType == CellInfoType.PropertyValueATC6300Output))) || (cellDefinition.CellInfoType == CellInfoType.ChannelValue3WA))
                        {
                            IProperty property = this.CockpitValueInfo as IProperty;
                            if (((property != null) && property.Device.IsPolling) && (!string.IsNullOrEmpty(this.OfflineValue) && (property.Value.ToString() != this.OfflineValue)))
                            {
                                this.CellDefinition.FontStyle = FontStyle.Bold;
                                this.m_ToolTip.RemoveToolTip(this);
                                this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.Control);
                                this.m_ToolTip.SetSiemensToolTipContent(this, string.Format(Resource.OnlineOfflineValues_CAT_MESSAGEDETAILS, this.MapCockpitValueText(cellDefinition, property.Value.ToString()), this.MapCockpitValueText(cellDefinition, this.OfflineValue)));
                                this.m_ToolTip.SetSiemensToolTipTitle(this, Resource.OnlineOfflineValuesTitle);
                            }
                            else
                            {
                                this.CellDefinition.FontStyle = FontStyle.Regular;
                                this.m_ToolTip.RemoveToolTip(this);
                            }
                        }
                        // The tooltip for a progress bar shows the text of the first
                        // TableCellProgressBar item; First throws if there is none.
                        if (cellDefinition.CellInfoType == CellInfoType.ProgressBar)
                        {
                            TableCellProgressBar bar = (TableCellProgressBar) this.CellDefinition.Items.ToArray().First<object>(x => x is TableCellProgressBar);
                            this.m_ToolTip.RemoveToolTip(this);
                            this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.Control);
                            this.m_ToolTip.SetSiemensToolTipContent(this, bar.ProgressText());
                        }
                        foreColor = Color.Black;
                    }
                }
            }
            Rectangle clientRectangle = base.ClientRectangle;
            // The progress fill is drawn first. While the runtime runs nothing is drawn over it;
            // offline, the text from GetText is drawn on top.
            if (this.CellDefinition.CellInfoType == CellInfoType.ProgressBar)
            {
                this.DrawProgresBar(g);
                if (Runtime.Running)
                {
                    return;
                }
            }
            // The hatch covers the whole client area. An LED is a centred square; its rectangle is
            // not reused, because the text rectangle is rebuilt below and the text of LED types is
            // already empty.
            if (showHatch)
            {
                using (HatchBrush brush = new HatchBrush(HatchStyle.WideUpwardDiagonal, Color.FromArgb(0xdb, 0xe2, 0xe9), base.BackColor))
                {
                    g.FillRectangle(brush, base.ClientRectangle);
                }
            }
            else if (showLed)
            {
                clientRectangle = this.CalculateRectangleSize();
                this.DrawLED(g, clientRectangle);
            }
            // Left alignment insets the text by 4 pixels: a 100-pixel-wide cell at X 0 draws text
            // from X 4 with width 96.
            if (this.CellDefinition.Alignment == AlignmentType.Left)
            {
                clientRectangle = new Rectangle(base.ClientRectangle.X + 4, base.ClientRectangle.Y, base.ClientRectangle.Width - 4, base.ClientRectangle.Height);
            }
            else
            {
                clientRectangle = base.ClientRectangle;
            }
            FontType fontType = this.CellDefinition.FontType;
            // HeaderLeftAlign skips the switch: it draws bold, left-aligned text over the full
            // client area and leaves ShowToolTip unchanged.
            if (fontType != FontType.HeaderLeftAlign)
            {
                switch (fontType)
                {
                    case FontType.NoScale:
                    {
                        Font tableDefaultFont;
                        if (this.CellDefinition.FontStyle == FontStyle.Bold)
                        {
                            tableDefaultFont = TableConfiguration.TableDefaultBoldFont;
                        }
                        else
                        {
                            tableDefaultFont = TableConfiguration.TableDefaultFont;
                        }
                        // The bool returned by DrawRichText is kept in ShowToolTip only for cell
                        // types that do not set their own tooltip above.
                        bool showToolTip = Graphic.DrawRichText(e, text, tableDefaultFont, foreColor, this.BackColor, clientRectangle, this.CellDefinition.Alignment);
                        // The LED, drop-down LED and property-value types keep the tooltip set
                        // earlier in Draw, and so does the 3x20 LED, which returns early just
                        // below.
                        if (((this.CellDefinition != null) && ((this.CellDefinition.CellInfoType != CellInfoType.ChannelLed) && (this.CellDefinition.CellInfoType != CellInfoType.ChannelDropDownLed))) && (((this.CellDefinition.CellInfoType != CellInfoType.PropertyValue) && (this.CellDefinition.CellInfoType != CellInfoType.PropertyValueRaw)) && ((this.CellDefinition.CellInfoType != CellInfoType.PropertyValue3WL10Trigger) && (this.CellDefinition.CellInfoType != CellInfoType.PropertyValueATC6300Output))))
                        {
                            if (this.CellDefinition.CellInfoType == CellInfoType.Channel3x20Led)
                            {
                                return;
                            }
                            this.ShowToolTip = showToolTip;
                        }
                        return;
                    }
                    case FontType.Header:
                        this.ShowToolTip = Graphic.DrawRichText(e, text, this.Font, foreColor, this.BackColor, clientRectangle, this.CellDefinition.Alignment);
                        return;

                    case FontType.Value:
                        this.ShowToolTip = Graphic.DrawRichText(e, text, this.Font, foreColor, this.BackColor, clientRectangle, this.CellDefinition.Alignment);
                        return;

                    // The Formated font draws on a transparent background, with bold or regular
                    // chosen from the cell's FontStyle.
                    case FontType.Formated:
                    {
                        Font font;
                        if (this.CellDefinition.FontStyle == FontStyle.Bold)
                        {
                            font = TableConfiguration.TableDefaultBoldFont;
                        }
                        else
                        {
                            font = TableConfiguration.TableDefaultFont;
                        }
                        this.ShowToolTip = Graphic.DrawRichText(e, text, font, foreColor, Color.Transparent, clientRectangle, this.CellDefinition.Alignment);
                        return;
                    }
                    default:
                        this.ShowToolTip = Graphic.DrawRichText(e, text, this.Font, foreColor, Color.Transparent, clientRectangle, this.CellDefinition.Alignment);
                        return;
                }
            }
            Graphic.DrawRichText(e, text, TableConfiguration.TableDefaultBoldFont, foreColor, this.BackColor, base.ClientRectangle, AlignmentType.Left);
        }

        /// <summary>
        /// Fills the square with LightColor and outlines it with DarkColor, both derived in the
        /// BulbColor setter.
        /// </summary>
        private void DrawLED(Graphics g, Rectangle rect)
        {
            using (Pen pen = new Pen(this.DarkColor, 1f))
            using (SolidBrush brush = new SolidBrush(this.LightColor))
            {
                g.FillRectangle(brush, rect);
                g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Fills inside a 1-pixel inset, with the width scaled by bar.Progress(): in a 102-pixel
        /// cell a value of 0.5 gives (102 - 2) * 0.5 = 50 pixels, truncated by the int cast.
        /// </summary>
        private void DrawProgresBar(Graphics g)
        {
            TableCellProgressBar bar =  (TableCellProgressBar) this.CellDefinition.Items.ToArray().First<object>(x => x is TableCellProgressBar);
            using (SolidBrush brush = new SolidBrush(Color.CornflowerBlue))
            {
                g.FillRectangle(brush, new Rectangle(base.ClientRectangle.X + 1, base.ClientRectangle.Y + 1, ((int) ((base.ClientRectangle.Width - 2) * bar.Progress())), base.ClientRectangle.Height - 2));
            }
        }

        /// <summary>
        /// Checks every progress-bar item of the definition in with the device and this cell;
        /// Dispose checks them out again.
        /// </summary>
        public void InitSubItems(Siemens.Automation.PMC.Business.Devices.Device device)
        {
            this.CellDefinition.Items.OfType<TableCellProgressBar>().ForEach<TableCellProgressBar>(delegate (TableCellProgressBar x) {
                x.CheckIn(device, this);
            });
        }

        /// <summary>
        /// The LED side is the smaller client dimension less 8, but never under 10, centred. A
        /// 40x24 cell gives min(32, 16) = 16, so top = 12 - 8 = 4 and left = 20 - 8 = 12.
        /// </summary>
        private Rectangle CalculateRectangleSize()
        {
            Rectangle clientRectangle = base.ClientRectangle;
            int side = Math.Max(10, Math.Min(clientRectangle.Width - 8, clientRectangle.Height - 8));
            int top = (clientRectangle.Height / 2) - (side / 2);
            return new Rectangle((clientRectangle.Width / 2) - (side / 2), top, side, side);
        }

        /// <summary>
        /// Returns the text for the cell type, or "" when Tag holds no TableCell. The
        /// property-backed types read the live property value only while the runtime runs;
        /// otherwise they use OfflineValue.
        /// </summary>
        public string GetText()
        {
            TableCell cellDefinition = this.CellDefinition;
            if (cellDefinition == null)
            {
                return "";
            }
            switch (cellDefinition.CellInfoType)
            {
                case CellInfoType.None:
                    return "";

                case CellInfoType.CellText:
                    return this.CellDefinition.Text;

                // Shows the display member of the configured drop-down entry, and the
                // not-supported wording when no list or value is set or the entry is not found.
                case CellInfoType.CellDropDownText:
                    if (!string.IsNullOrEmpty(cellDefinition.DropDownListName) && !string.IsNullOrEmpty(cellDefinition.DropDownListValue))
                    {
                        DropDownListItem item = cellDefinition.DropDownCollection.FindItemByName(cellDefinition.DropDownListValue);
                        if (item != null)
                        {
                            return item.DisplayMember;
                        }
                    }
                    return Resource.DataTransferNotSupported;

                case CellInfoType.PropertyText:
                case CellInfoType.ChannelText:
                    if (this.CockpitValueInfo == null)
                    {
                        return "";
                    }
                    return ((IParameterSetItem) this.CockpitValueInfo).Text;

                // No value event yet means offline wording. A compound channel is formatted only
                // through CockpitValueInfo when that is a compound element; a plain IChannel
                // formats its own value.
                case CellInfoType.ChannelValue:
                case CellInfoType.ChannelTimestamp:
                case CellInfoType.ChannelLed:
                case CellInfoType.ChannelDropDownLed:
                    if (this.m_ValueArguments == null)
                    {
                        return Resource.DataTransferOfflineNoLeadingSpace;
                    }
                    if (this.m_ValueArguments.Channel is ICompound)
                    {
                        if (this.CockpitValueInfo is ICompoundElement)
                        {
                            return ((IRuntimeInfo) this.CockpitValueInfo).ToOnlineValue(this.m_ValueArguments, RuntimeDisplayValue.Default);
                        }
                        return Resource.DataTransferNotSupported;
                    }
                    if (this.m_ValueArguments.Channel is IChannel)
                    {
                        return this.m_ValueArguments.Channel.ToOnlineValue(this.m_ValueArguments, RuntimeDisplayValue.Default);
                    }
                    return Resource.DataTransferNotSupported;

                case CellInfoType.PropertyValue:
                    if ((this.CockpitValueInfo != null) && Runtime.Running)
                    {
                        return this.MapCockpitValueText(cellDefinition, ((IProperty) this.CockpitValueInfo).Value.ToDisplayString());
                    }
                    return this.MapCockpitValueText(cellDefinition, this.OfflineValue);

                // Uses raw data only while running and data exists. For a compound element,
                // RawData[0] of "65535" is read as "0" before the value-member lookup, whose
                // result is dereferenced without a check. A plain channel maps RawData[1] instead.
                case CellInfoType.ChannelValue3WA:
                {
                    DropDownCollection dropDownCollection = cellDefinition.ParameterSetChannel.GetDropDownCollection();
                    string s = string.Empty;
                    if (((this.m_ValueArguments != null) && (this.m_ValueArguments.RawData != null)) && Runtime.Running)
                    {
                        if (this.m_ValueArguments.Channel is ICompound)
                        {
                            if (this.CockpitValueInfo is ICompoundElement)
                            {
                                s = this.m_ValueArguments.RawData[0].ToString();
                                if ((s == null) || (s == "65535"))
                                {
                                    s = "0";
                                }
                                return this.MapCockpitValueText(cellDefinition, dropDownCollection.FindItemByValueMember(s).Text);
                            }
                            return Resource.DataTransferNotSupported;
                        }
                        if (this.m_ValueArguments.Channel is IChannel)
                        {
                            return this.MapCockpitValueText(cellDefinition, this.m_ValueArguments.RawData[1].ToString());
                        }
                        return Resource.DataTransferNotSupported;
                    }
                    return Resource.DataTransferOfflineNoLeadingSpace;
                }
                // Returns a colour name, not display text; Draw's 3x20 branch converts it to the
                // bulb colour.
                case CellInfoType.Channel3x20Led:
                    if ((this.CockpitValueInfo != null) && Runtime.Running)
                    {
                        return this.MapCockpitLEDValue(cellDefinition, ((IProperty) this.CockpitValueInfo).Value.ToDisplayString());
                    }
                    return this.MapCockpitLEDValue(cellDefinition, this.OfflineValue);

                case CellInfoType.PropertyValueRaw:
                    if ((this.CockpitValueInfo != null) && Runtime.Running)
                    {
                        return ((IProperty) this.CockpitValueInfo).Value.ToDisplayString();
                    }
                    return this.OfflineValue;

                case CellInfoType.PropertyValue3WL10Trigger:
                    if ((this.CockpitValueInfo != null) && Runtime.Running)
                    {
                        return this.MapCockpitValueText(cellDefinition, ((IProperty) this.CockpitValueInfo).Value.ToDisplayString());
                    }
                    return this.MapCockpitValueText3WL10(cellDefinition, this.OfflineValue);

                case CellInfoType.PropertyValueATC6300Output:
                    if ((this.CockpitValueInfo != null) && Runtime.Running)
                    {
                        return this.MapCockpitValueTextATC6300Output(cellDefinition, ((IProperty) this.CockpitValueInfo).Value.ToDisplayString());
                    }
                    return this.MapCockpitValueTextATC6300Output(cellDefinition, this.OfflineValue);

                // Reads the first definition item as the bar and shows the drop-down LED offline
                // wording while the runtime is stopped.
                case CellInfoType.ProgressBar:
                {
                    TableCellProgressBar bar = (TableCellProgressBar) this.CellDefinition.Items[0];
                    if (!Runtime.Running)
                    {
                        return Resource.ChannelDropDownLed_Offline;
                    }
                    return bar.ProgressText();
                }
                // Types without a branch show a bracketed placeholder that names the type.
                default:
                    return string.Format("[{0} is not implemented!]", cellDefinition.CellInfoType);
            }
        }

        /// <summary>
        /// Lets a parent paint this cell and then each child into the same Graphics. The origin
        /// moves to each child's location and the saved state is restored afterwards. IPaintable
        /// children recurse through Painting, and others go through InvokePaint.
        /// </summary>
        public void Painting(PaintEventArgs e)
        {
            this.Draw(e);
            foreach (Control control in this.Controls)
            {
                GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform((float) control.Location.X, (float) control.Location.Y);
                using (PaintEventArgs args = new PaintEventArgs(e.Graphics, control.ClientRectangle))
                {
                    IPaintable paintable = control as IPaintable;
                    if (paintable != null)
                    {
                        paintable.Painting(args);
                    }
                    else
                    {
                        base.InvokePaint(control, args);
                    }
                    e.Graphics.Restore(state);
                }
            }
        }

        /// <summary>
        /// Focuses the cell only; base.OnClick is not called, so Click subscribers are not raised.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.Draw(e);
        }

        /// <summary>
        /// Ignored while the control is disabled. Otherwise, through ControlExtensions.Invoke on
        /// this control, it checks the grid for a communication error, stores the event and
        /// invalidates so Draw reads the new value.
        /// </summary>
        private void OnChannelAfterValueChanged(object sender, ChannelValueEventArgs e)
        {
            if (base.Enabled)
            {
                ControlExtensions.Invoke(this, new System.Action(delegate {
                    this.m_ValueGridControl.CheckCommunicationError();
                    this.m_ValueArguments = e;
                    this.Invalidate();
                }));
            }
        }

        /// <summary>
        /// Returns the LedColor of the item whose value member equals the trimmed value. The
        /// fallback's ToString gives "Color [ff9f9f9f]", the same string MapCockpitLEDColor treats
        /// as offline.
        /// </summary>
        private string MapCockpitLEDValue(TableCell tableCell, string value)
        {
            if (((tableCell != null) && !string.IsNullOrEmpty(tableCell.DropDownListName)) && (value != null))
            {
                DropDownListItem item = tableCell.DropDownCollection.FindItemByValueMember(value.Trim());
                if (item != null)
                {
                    return item.LedColor;
                }
            }
            return Color.FromName("ff9f9f9f").ToString();
        }

        /// <summary>
        /// A null value or the fallback string yields Color.Gray with the offline tooltip; any
        /// other string is trimmed and passed to Color.FromName, with the active tooltip.
        /// </summary>
        private Color MapCockpitLEDColor(string value, out string tooltiptext)
        {
            if ((value != null) && (value != "Color [ff9f9f9f]"))
            {
                tooltiptext = Resource.ChannelDropDownLed_Active;
                return Color.FromName(value.Trim());
            }
            tooltiptext = Resource.ChannelDropDownLed_Offline;
            return Color.Gray;
        }

        /// <summary>
        /// Matches by display member, unlike the value-member lookups elsewhere; a missing
        /// collection, a missing item or an empty LedColor gives gray.
        /// </summary>
        private Color MapChannelValueToBackColor(string value, TableCell tableCell)
        {
            DropDownCollection dropDownCollection = tableCell.ParameterSetChannel.GetDropDownCollection();
            if (dropDownCollection != null)
            {
                DropDownListItem item = dropDownCollection.FindItemByDisplayMember(value.Trim());
                if ((item != null) && item.LedColor.IsNotNullOrEmpty())
                {
                    return Color.FromName(item.LedColor);
                }
            }
            return Color.Gray;
        }

        /// <summary>
        /// Gray and offline while stopped, or when no list or value is configured or the entry is
        /// not found. An exact match of the live text with the entry's display member is active, in
        /// its LedColor or green; any other text is inactive white.
        /// </summary>
        private Color MapDropDownValueToBackColor(string value, TableCell tableCell, out string tooltipText)
        {
            if (!Runtime.Running)
            {
                tooltipText = Resource.ChannelDropDownLed_Offline;
                return Color.Gray;
            }
            if (tableCell.DropDownListName.IsNotNullOrEmpty() && tableCell.DropDownListValue.IsNotNullOrEmpty())
            {
                DropDownListItem item = tableCell.DropDownCollection.FindItemByName(tableCell.DropDownListValue);
                if (item != null)
                {
                    if (item.DisplayMember == value)
                    {
                        tooltipText = Resource.ChannelDropDownLed_Active;
                        if (item.LedColor.IsNotNullOrEmpty())
                        {
                            return Color.FromName(item.LedColor);
                        }
                        return Color.Green;
                    }
                    tooltipText = Resource.ChannelDropDownLed_Inactive;
                    return Color.White;
                }
            }
            tooltipText = Resource.ChannelDropDownLed_Offline;
            return Color.Gray;
        }

        /// <summary>
        /// Maps a value member to the item's Text and falls back to the raw value, with null
        /// becoming "".
        /// </summary>
        private string MapCockpitValueText(TableCell tableCell, string value)
        {
            if (((tableCell != null) && !string.IsNullOrEmpty(tableCell.DropDownListName)) && (value != null))
            {
                DropDownListItem item = tableCell.DropDownCollection.FindItemByValueMember(value.Trim());
                if (item != null)
                {
                    return item.Text;
                }
            }
            return (value ?? "");
        }

        /// <summary>
        /// Same lookup as MapCockpitValueText, but a null value becomes the offline wording instead
        /// of "".
        /// </summary>
        private string MapCockpitValueText3WA(TableCell tableCell, string value)
        {
            if (((tableCell != null) && !string.IsNullOrEmpty(tableCell.DropDownListName)) && (value != null))
            {
                DropDownListItem item = tableCell.DropDownCollection.FindItemByValueMember(value.Trim());
                if (item != null)
                {
                    return item.Text;
                }
            }
            return (value ?? Resource.ChannelDropDownLed_Offline);
        }

        /// <summary>
        /// Tries the drop-down list first. Otherwise an integer is formatted into the custom-value
        /// resource, so "7" becomes that format filled with 7, and any other text, null included,
        /// is returned unchanged.
        /// </summary>
        private string MapCockpitValueText3WL10(TableCell tableCell, string offlineValue)
        {
            if (((tableCell != null) && !string.IsNullOrEmpty(tableCell.DropDownListName)) && (offlineValue != null))
            {
                DropDownListItem item = tableCell.DropDownCollection.FindItemByValueMember(offlineValue.Trim());
                if (item != null)
                {
                    return item.Text;
                }
            }
            int result = 0;
            if (!int.TryParse(offlineValue, out result))
            {
                return offlineValue;
            }
            return string.Format(Resource.Sentron3WL10CustomTriggerEditor_CustomValue, result);
        }

        /// <summary>
        /// Starts from the raw value and uses the item's Text when the trimmed value matches. For a
        /// replaceable item with a non-empty CommonParameter, "(x)" becomes "(" plus
        /// CommonParameter while running, or plus OfflineValue when stopped, so "Timer (x)" with
        /// "3" reads "Timer (3)".
        /// </summary>
        private string MapCockpitValueTextATC6300Output(TableCell tableCell, string outputValue)
        {
            string str = outputValue;
            if (((tableCell != null) && !string.IsNullOrEmpty(tableCell.DropDownListName)) && (outputValue != null))
            {
                DropDownListItem item = tableCell.DropDownCollection.FindItemByValueMember(outputValue.Trim());
                if (item != null)
                {
                    str = item.Text;
                    if (replaceableATC6x00Outputs.Contains<string>(item.Name) && !string.IsNullOrEmpty(this.CommonParameter))
                    {
                        string commonParameter = Runtime.Running ? this.CommonParameter : this.OfflineValue;
                        str = str.Replace("(x)", "(" + commonParameter + ")");
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Overridden only to add the Browsable attribute; get and set pass straight to the base.
        /// </summary>
        [Browsable(true)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        /// <summary>
        /// Setting the value arguments directly repaints just as an incoming value event does.
        /// </summary>
        public ChannelValueEventArgs ValueArguments
        {
            get
            {
                return this.m_ValueArguments;
            }
            set
            {
                this.m_ValueArguments = value;
                this.Invalidate();
            }
        }

        public int RowIndex
        {
            get
            {
                return this.m_RowIndex;
            }
            set
            {
                this.m_RowIndex = value;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return this.m_ColumnIndex;
            }
            set
            {
                this.m_ColumnIndex = value;
            }
        }

        /// <summary>
        /// Also sets Visible; invisible cells skip GetText in Draw, and the CockpitValueInfo setter
        /// checks in only visible cells.
        /// </summary>
        public bool DataVisible
        {
            get
            {
                return this.m_DataVisible;
            }
            set
            {
                this.m_DataVisible = value;
                base.Visible = value;
            }
        }

        /// <summary>
        /// Draw assigns this during paints. True moves the tooltip to a fixed position and refills
        /// it from GetText; false sets its location to None.
        /// </summary>
        public bool ShowToolTip
        {
            get
            {
                return this.m_ShowToolTip;
            }
            set
            {
                this.m_ShowToolTip = value;
                if (this.m_ShowToolTip)
                {
                    this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.FixPosition);
                    this.m_ToolTip.SetSiemensToolTipContent(this, this.GetText());
                }
                else
                {
                    this.m_ToolTip.SetSiemensToolTipLocation(this, ToolTipLocationEnum.None);
                }
            }
        }

        [Browsable(true)]
        public string Unit
        {
            get
            {
                return this.m_Unit;
            }
            set
            {
                this.m_Unit = value;
            }
        }

        public int BorderSize
        {
            get
            {
                return this.m_BorderSize;
            }
            set
            {
                this.m_BorderSize = value;
            }
        }

        /// <summary>
        /// Registers the handler only for runtime info that updates cyclically, on a visible cell
        /// whose type is a polling type. With a polling progress bar the handler is checked out and
        /// then checked in with the bar; otherwise it is checked in directly. Tag must be set
        /// before this is assigned.
        /// </summary>
        public ICockpitValueInfo CockpitValueInfo
        {
            get
            {
                return this.m_CockpitValueInfo;
            }
            set
            {
                this.m_CockpitValueInfo = value;
                IRuntimeInfo info = this.m_CockpitValueInfo as IRuntimeInfo;
                if (((info != null) && this.m_CockpitValueInfo.IsUpdatedCyclic) && (this.CellDefinition.CellInfoType.IsPollingType() && base.Visible))
                {
                    if (this.m_ValueHandler == null)
                    {
                        this.m_ValueHandler = new ChannelValueEventHandler(this.OnChannelAfterValueChanged);
                    }
                    if (this.CellDefinition.TableDisplay.PollingProgressBar != null)
                    {
                        info.CheckOut(this.m_ValueHandler);
                        info.CheckIn(this.m_ValueHandler, this.CellDefinition.TableDisplay.PollingProgressBar, false);
                    }
                    else
                    {
                        info.CheckIn(this.m_ValueHandler, false);
                    }
                }
            }
        }

        /// <summary>
        /// The configured value used while the runtime is stopped; Draw compares it with the live
        /// value to pick the bold style.
        /// </summary>
        public string OfflineValue { get; set; }

        /// <summary>
        /// Replaces the "(x)" placeholder of replaceable outputs while the runtime runs.
        /// </summary>
        public string CommonParameter { get; set; }

        /// <summary>
        /// The Tag cast to TableCell; it is null when Tag holds anything else.
        /// </summary>
        public TableCell CellDefinition
        {
            get
            {
                return (base.Tag as TableCell);
            }
        }

        /// <summary>
        /// Setting the colour also derives the LED shades: the outline is darkened by 50 for white
        /// and by 90 for other colours, and the fill is lightened.
        /// </summary>
        private Color BulbColor
        {
            get
            {
                return this.m_BackColor;
            }
            set
            {
                this.m_BackColor = value;
                this.DarkColor = (value == Color.White) ? ControlPaint.Dark(this.m_BackColor, 50f) : ControlPaint.Dark(this.m_BackColor, 90f);
                this.LightColor = ControlPaint.Light(this.m_BackColor);
            }
        }

        public Color DarkColor { get; protected set; }

        public Color LightColor { get; protected set; }

        public ValueGridControl ValueGridControl
        {
            get
            {
                return this.m_ValueGridControl;
            }
        }

        /// <summary>
        /// Margins of 8 pixels, matching the amount CalculateRectangleSize subtracts from each
        /// dimension.
        /// </summary>
        private struct ChannelColoredMargin
        {
            public const int VerticalMargin = 8;
            public const int HorizontalMargin = 8;
        }
    }
}
