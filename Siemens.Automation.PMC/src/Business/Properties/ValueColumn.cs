/*
 * Defines the parameter-set items behind the cockpit displays: columns and spikes for a column
 * chart, table columns and rows, and commands and command groups. Every NewItem factory gives its
 * item a fresh Guid as ID, uses that Guid's text as the internal name, and registers an empty
 * "<name>_Text" resource; the command types also register "<name>_Description". For charts,
 * ValueColumn.SetDimension stores the column rectangle and baseline, then Sizing splits the area
 * above the baseline among the column's ValueSpike children. ValueSpike.Prepare resolves its value
 * channels on a device and checks in update handlers. Those handlers marshal to the chart control,
 * store the new values and invalidate the spike, and the next Draw paints the scaled bars; Close
 * checks the handlers out again.
 */
#region Using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using Siemens.Automation.PMC.Utils;
using Siemens.Automation.PMC.Controls.TreeSelector;
using Siemens.Automation.PMC.Controls;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Controls.Utils;
using Siemens.Automation.PMC.Business.Devices;

#endregion

namespace Siemens.Automation.PMC.Business.Properties
{
    #region Value column class

    /// <summary>
    /// One column of a column chart. Draw and Sizing cast every entry of Items to ValueSpike, so a
    /// child of any other type raises InvalidCastException there.
    /// </summary>
    [Serializable()]
    public class ValueColumn : ParameterSetItem
    {
        #region Construction

        public ValueColumn()
        {
        }

        #endregion

        #region Xml serialized property stuff

        /// <summary>
        /// XmlSerializer can only write simple types as attributes, so this Color is excluded from
        /// XML and carried by the string property XmlTextColor, which shares the same field.
        /// </summary>
        [XmlIgnore]
        [Category( "Cockpit" )]
        public System.Drawing.Color TextColor
        {
            get
            {
                return m_TextColor;
            }
            set
            {
                m_TextColor = value;
            }
        }
        /// <summary>
        /// Hidden from the property grid; converts the shared m_TextColor field to and from text
        /// with XML.SerializeColor and DeserializeColor so the color survives an XML round trip.
        /// </summary>
        [XmlAttribute( "TextColor" )]
        [Browsable( false )]
        public string XmlTextColor
        {
            get
            {
                return Siemens.Automation.PMC.Utils.XML.SerializeColor( m_TextColor );
            }
            set
            {
                m_TextColor = Siemens.Automation.PMC.Utils.XML.DeserializeColor( value );
            }
        }

        /// <summary>
        /// Fill color of the whole column rectangle in Draw; serialized through XmlBackColor in the
        /// same way as TextColor.
        /// </summary>
        [XmlIgnore]
        [Category( "Cockpit" )]
        public System.Drawing.Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                m_BackColor = value;
            }
        }
        [Browsable( false )]
        [XmlAttribute( "BackColor" )]
        public string XmlBackColor
        {
            get
            {
                return Siemens.Automation.PMC.Utils.XML.SerializeColor( m_BackColor );
            }
            set
            {
                m_BackColor = Siemens.Automation.PMC.Utils.XML.DeserializeColor( value );
            }
        }

        /// <summary>
        /// Stored as given; the setters do not check it against MinValueRange. Defaults come from
        /// the field initializers: 100.0 here and 0 for the minimum.
        /// </summary>
        [XmlAttribute]
        [Category( "Cockpit" )]
        public double MaxValueRange
        {
            get
            {
                return m_MaxValueRange;
            }
            set
            {
                m_MaxValueRange = value;
            }
        }

        [XmlAttribute]
        [Category( "Cockpit" )]
        public double MinValueRange
        {
            get
            {
                return m_MinValueRange;
            }
            set
            {
                m_MinValueRange = value;
            }
        }

        [XmlAttribute]
        [Category( "Cockpit" )]
        public bool ShowValueLegend
        {
            get
            {
                return m_ShowValueLegend;
            }
            set
            {
                m_ShowValueLegend = value;
            }
        }

        #endregion
        #region Private attributes

        /// <summary>
        /// Defaults are opaque black text on an opaque white background.
        /// </summary>
        private System.Drawing.Color m_TextColor = System.Drawing.Color.FromArgb( 0, 0, 0 );
        private System.Drawing.Color m_BackColor = System.Drawing.Color.FromArgb( 255, 255, 255 );
        private double m_MaxValueRange = 100.0;
        private double m_MinValueRange;
        private bool m_ShowValueLegend = true;

        #endregion

        #region invisible Properties (only for visualisation)

        /// <summary>
        /// Y coordinate, in chart pixels, that divides the spike area above it from the label area
        /// below it. It is set by SetDimension and read by Draw and Sizing.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public int BaseLine
        {
            get
            {
                return m_BaseLine;
            }
            set
            {
                m_BaseLine = value;
            }
        }

        /// <summary>
        /// Runtime-only position value; it is neither written to XML nor shown in the grid.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public int Index
        {
            get;
            set;
        }

        [XmlIgnore]
        [Browsable( false )]
        public Rectangle ClientRectangle
        {
            get
            {
                return m_ClientRectangle;
            }
            set
            {
                m_ClientRectangle = value;
            }
        }

        /// <summary>
        /// Owning chart control, which supplies the label font. Draw dereferences it, so it must be
        /// assigned before painting. The backing field is NonSerialized, so binary serialization
        /// leaves the control out.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public ColumnDisplayControl Chart
        {
            get
            {
                return m_Chart;
            }
            set
            {
                m_Chart = value;
            }
        }

        private int m_BaseLine;
        /// <summary>
        /// Horizontal gap in pixels between neighbouring spikes; Sizing subtracts one gap for each
        /// pair of adjacent spikes.
        /// </summary>
        private int m_SpikeSpace = 1;
        private Rectangle m_ClientRectangle;
        [NonSerialized()]
        private ColumnDisplayControl m_Chart;

        #endregion

        #region Public Methods

        /// <summary>
        /// The name is the Guid's string form, so it is unique per item and keys the
        /// "&lt;name&gt;_Text" resource. If GetFactory returns null, the item has no parameter set
        /// and no resource is registered.
        /// </summary>
        public static ValueColumn NewItem()
        {
            ValueColumn l_Item = new ValueColumn();

            l_Item.ID = Guid.NewGuid();
            l_Item.m_Name = l_Item.ID.ToString();
            l_Item.Visible = true;
            l_Item.ParameterSet = Siemens.Automation.PMC.Business.Properties.ParameterSet.GetFactory();
            if( l_Item.ParameterSet != null )
            {
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Text", "" );
            }

            return l_Item;
        }

        /// <summary>
        /// Every x coordinate is shifted left by offset, while ClientRectangle itself stays
        /// unshifted. The painting order matters: background first, then the baseline, the label
        /// and finally the spikes, which therefore sit on top of the background.
        /// </summary>
        public void Draw( PaintEventArgs e, int offset )
        {
            using (System.Drawing.Brush l_BrushBackground = new SolidBrush( this.BackColor ))
            {
                e.Graphics.FillRectangle( l_BrushBackground, new Rectangle( this.ClientRectangle.Left - offset, this.ClientRectangle.Top, this.ClientRectangle.Width, this.ClientRectangle.Height ) );
            }
            using (System.Drawing.Pen l_PenLine = new System.Drawing.Pen( Color.White ))
            {
                // DrawLine includes both end points, so the right end is Width - 1 to stay inside
                // the column. With Left 10, Width 50 and offset 0, the line covers x 10 to 59.
                e.Graphics.DrawLine( l_PenLine, this.ClientRectangle.Left - offset, this.m_BaseLine, this.ClientRectangle.Left - offset + this.ClientRectangle.Width - 1, this.m_BaseLine );
            }
            // The label area starts one pixel below the baseline so the line stays visible. With
            // Top 0, Bottom 200 and BaseLine 180, the label rectangle starts at y 181 and is 19
            // pixels high.
            Rectangle l_RectTextSpace = new Rectangle( this.ClientRectangle.Left - offset, this.m_BaseLine + 1, this.ClientRectangle.Width, this.ClientRectangle.Bottom - m_BaseLine - 1 );
            Graphic.DrawText( e, this.Text, this.Chart.ColumnNameFont, FontStyle.Regular, System.Drawing.Color.Black, System.Drawing.Color.FromArgb( 238, 238, 242 ), l_RectTextSpace, false, TextAttributes.CenterAlign );

            // Each spike paints its own rectangle, which the last Sizing call computed, using the
            // same offset.
            for( int i = 0; i < this.Items.Count; i++ )
            {
                ValueSpike l_Spike = (ValueSpike)this.Items[i];
                l_Spike.Draw( e, offset );
            }
        }

        /// <summary>
        /// sets the visualisation dimension of the column
        /// </summary>
        /// <param name="rc">Absolute Size of the column</param>
        /// <param name="baseLine">Y position of the base line</param>
        public void SetDimension( Rectangle rc, int baseLine )
        {
            // Both fields must be stored before Sizing runs, because Sizing reads ClientRectangle
            // and m_BaseLine to lay out the spikes.
            this.m_ClientRectangle = rc;
            this.m_BaseLine = baseLine;
            this.Sizing();
        }

        /// <summary>
        /// sizing function to resize
        /// </summary>
        public void Sizing()
        {
            // The spike area spans from the top of the column down to the baseline; the label
            // strip below the baseline is excluded.
            m_SpikeArea = new Rectangle( this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, m_BaseLine - this.ClientRectangle.Top );
            // Width left for the bars after removing the gaps. For example, with Width 52, three
            // spikes and a gap of 1, totalWidth is 52 - 2 = 50.
            int totalWidth = m_SpikeArea.Width - ( this.Items.Count - 1 ) * m_SpikeSpace;
            // The code divides by Items.Count, so a column with no spikes throws
            // DivideByZeroException; Sizing needs at least one spike. In the example, 50 / 3 gives
            // 16 with a remainder of 2.
            int singleSpikeWidth = totalWidth / this.Items.Count;
            int rest = totalWidth % this.Items.Count;
            int start = this.m_SpikeArea.Left;
            // The remainder pixels go one each to the first spikes, so the bars fill the area
            // exactly. Continuing the example with Left 10, the widths are 17, 17 and 16 and the
            // starts are 10, 28 and 46; the last bar ends at 62, which is Left plus Width.
            for( int i = 0; i < this.Items.Count; i++ )
            {
                int additionalWidth;
                if( rest > 0 )
                {
                    additionalWidth = 1;
                    rest -= 1;
                }
                else
                {
                    additionalWidth = 0;
                }
                ValueSpike l_Spike = (ValueSpike)this.Items[i];

                l_Spike.ClientRectangle = new Rectangle( start, this.m_SpikeArea.Top, singleSpikeWidth + additionalWidth, this.m_SpikeArea.Height );
                start += singleSpikeWidth + additionalWidth + m_SpikeSpace;
            }

        }

        /// <summary>
        /// Cached by Sizing and read only inside Sizing.
        /// </summary>
        private Rectangle m_SpikeArea;

        #endregion
    }
    #endregion

    #region Value spike class

    /// <summary>
    /// One bar of a column chart. It holds the latest actual value and maximum value as channel
    /// event arguments, scales them against Chart.MaxValue in Draw, and gets them from runtime
    /// handlers that Prepare checks in.
    /// </summary>
    [Serializable()]
    public class ValueSpike : ParameterSetItem
    {
        #region Construction

        /// <summary>
        /// The field initializers create argument objects too; the constructor replaces them with
        /// instances marked Offline. Until the first update arrives, both values therefore report
        /// Offline data transfer.
        /// </summary>
        public ValueSpike()
        {
            m_ValueArguments = new Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs();
            m_ValueArguments.DataTransfer = DataTransfer.Offline;

            m_MaxValueArguments = new Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs();
            m_MaxValueArguments.DataTransfer = DataTransfer.Offline;

        }

        #endregion

        #region Xml serialized property stuff

        /// <summary>
        /// Absolute bar rectangle, written by ValueColumn.Sizing; Draw scales values against its
        /// Height.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public System.Drawing.Rectangle ClientRectangle
        {
            get
            {
                return m_ClientRectangle;
            }
            set
            {
                m_ClientRectangle = value;
            }
        }

        /// <summary>
        /// Owning chart. Draw, Prepare and both update handlers read scale, mode and flags from it,
        /// so it must be set before any of them runs.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public ColumnDisplayControl Chart
        {
            get
            {
                return m_Chart;
            }
            set
            {
                m_Chart = value;
            }
        }

        [XmlIgnore]
        [Category( "Cockpit" )]
        public System.Drawing.Color TextColor
        {
            get
            {
                return m_TextColor;
            }
            set
            {
                m_TextColor = value;
            }
        }
        [XmlAttribute( "TextColor" )]
        [Browsable( false )]
        public string XmlTextColor
        {
            get
            {
                return Siemens.Automation.PMC.Utils.XML.SerializeColor( m_TextColor );
            }
            set
            {
                m_TextColor = Siemens.Automation.PMC.Utils.XML.DeserializeColor( value );
            }
        }

        [XmlIgnore]
        [Category( "Cockpit" )]
        public System.Drawing.Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                m_BackColor = value;
            }
        }
        [Browsable( false )]
        [XmlAttribute( "BackColor" )]
        public string XmlBackColor
        {
            get
            {
                return Siemens.Automation.PMC.Utils.XML.SerializeColor( m_BackColor );
            }
            set
            {
                m_BackColor = Siemens.Automation.PMC.Utils.XML.DeserializeColor( value );
            }
        }

        [XmlAttribute]
        [Category( "Cockpit" )]
        public double MaxValueRange
        {
            get
            {
                return m_MaxValueRange;
            }
            set
            {
                m_MaxValueRange = value;
            }
        }

        [XmlAttribute]
        [Category( "Cockpit" )]
        public double MinValueRange
        {
            get
            {
                return m_MinValueRange;
            }
            set
            {
                m_MinValueRange = value;
            }
        }

        /// <summary>
        /// Written to XML as "Channel". The getter prefers the name of the resolved item and falls
        /// back to the stored name. The setter only stores the name, so once an item has been
        /// resolved and cached, the getter keeps returning that item's name.
        /// </summary>
        [XmlAttribute( "Channel" )]
        [Browsable( false )]
        public string ChannelName
        {
            get
            {
                if( ParameterSetChannel != null )
                {
                    return ParameterSetChannel.Name;
                }
                else
                {
                    return m_CockpitValueInfoName;
                }
            }
            set
            {
                m_CockpitValueInfoName = value;
            }
        }

        /// <summary>
        /// Same pattern as ChannelName, written to XML as "MaxChannel", for the optional
        /// maximum-value channel.
        /// </summary>
        [XmlAttribute( "MaxChannel" )]
        [Browsable( false )]
        public string MaxChannelName
        {
            get
            {
                if(ParameterSetMaxChannel != null)
                {
                    return ParameterSetMaxChannel.Name;
                }
                else
                {
                    return m_CockpitMaxValueInfoName;
                }
            }
            set
            {
                m_CockpitMaxValueInfoName = value;
            }
        }

        /// <summary>
        /// Resolved lazily. When nothing is cached and the stored name is non-empty, the getter
        /// looks the name up first in DictionaryChannels and then in DictionaryProperties, and
        /// caches the match. If neither dictionary has it, the getter returns null and tries again
        /// on the next read. The attributes provide the property-grid editor and tree picker, and
        /// allow Channel or ChannelLink items.
        /// </summary>
        [XmlIgnore]
        [Category( "Cockpit" )]
        [TypeConverter( typeof( NameTypeConverter ) )]
        [Editor( typeof( NameEditor ), typeof( UITypeEditor ) )]
        [Item( typeof( Channel ), typeof( ChannelLink ) )]
        [Tree( "Channel", "HardwareChannel" )]
        public ParameterSetItem ParameterSetChannel
        {
            get
            {
                if( m_CockpitValueInfo == null )
                {
                    if( string.IsNullOrEmpty( m_CockpitValueInfoName ) )
                    {
                        return null;
                    }
                    else
                    {
                        if( ParameterSet.DictionaryChannels.ContainsKey( m_CockpitValueInfoName ) == true )
                        {
                            m_CockpitValueInfo = ParameterSet.DictionaryChannels[ m_CockpitValueInfoName ] as ParameterSetItem;
                        }
                        else if( ParameterSet.DictionaryProperties.ContainsKey( m_CockpitValueInfoName ) == true )
                        {
                            m_CockpitValueInfo = ParameterSet.DictionaryProperties[ m_CockpitValueInfoName ] as ParameterSetItem;
                        }
                    }
                }
                return m_CockpitValueInfo;
            }
            set
            {
                m_CockpitValueInfo = value;
            }
        }

        /// <summary>
        /// Same lazy lookup as ParameterSetChannel, driven by m_CockpitMaxValueInfoName. The Item
        /// attribute here allows only Channel.
        /// </summary>
        [XmlIgnore]
        [Category( "Cockpit" )]
        [TypeConverter( typeof( NameTypeConverter ) )]
        [Editor( typeof( NameEditor ), typeof( UITypeEditor ) )]
        [Item( typeof( Channel ) )]
        [Tree( "Channel", "HardwareChannel" )]
        public ParameterSetItem ParameterSetMaxChannel
        {
            get
            {
                if( m_CockpitMaxValueInfo == null )
                {
                    if( string.IsNullOrEmpty( m_CockpitMaxValueInfoName ) )
                    {
                        return null;
                    }
                    else
                    {
                        if( ParameterSet.DictionaryChannels.ContainsKey( m_CockpitMaxValueInfoName ) == true )
                        {
                            m_CockpitMaxValueInfo = ParameterSet.DictionaryChannels[ m_CockpitMaxValueInfoName ] as ParameterSetItem;
                        }
                        else if( ParameterSet.DictionaryProperties.ContainsKey( m_CockpitMaxValueInfoName ) == true )
                        {
                            m_CockpitMaxValueInfo = ParameterSet.DictionaryProperties[ m_CockpitMaxValueInfoName ] as ParameterSetItem;
                        }
                    }
                }
                return m_CockpitMaxValueInfo;
            }
            set
            {
                m_CockpitMaxValueInfo = value;
            }
        }

        [XmlAttribute]
        [Category( "Cockpit" )]
        public bool ShowValueLegend
        {
            get
            {
                return m_ShowValueLegend;
            }
            set
            {
                m_ShowValueLegend = value;
            }
        }

        #endregion
        #region Private attributes

        /// <summary>
        /// Same defaults as ValueColumn: black text, white fill, a range of 0 to 100 and the legend
        /// shown.
        /// </summary>
        private System.Drawing.Color m_TextColor = System.Drawing.Color.FromArgb( 0, 0, 0 );
        private System.Drawing.Color m_BackColor = System.Drawing.Color.FromArgb( 255, 255, 255 );
        private double m_MaxValueRange = 100.0;
        private double m_MinValueRange;
        private bool m_ShowValueLegend = true;

        #endregion

        #region Public methods

        /// <summary>
        /// creates new instance from this type
        /// </summary>
        public static ValueSpike NewItem()
        {
            // Same construction as ValueColumn.NewItem: a Guid ID, the Guid's text as name,
            // visible, and an empty "<name>_Text" resource when a factory parameter set exists.
            ValueSpike l_Item = new ValueSpike();

            l_Item.ID = Guid.NewGuid();
            l_Item.m_Name = l_Item.ID.ToString();
            l_Item.Visible = true;
            l_Item.ParameterSet = Siemens.Automation.PMC.Business.Properties.ParameterSet.GetFactory();
            if( l_Item.ParameterSet != null )
            {
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Text", "" );
            }

            return l_Item;
        }

        /// <summary>
        /// Does anything only when the value channel exists and is active; otherwise neither
        /// handler is checked out. Both handler fields are set to null afterwards, so a later
        /// Prepare, which subscribes only while m_ValueHandler is null, can check in again.
        /// </summary>
        public void Close()
        {
            if( this.ValueChannel != null && this.ValueChannel.Active == true )
            {
                if( this.ValueChannel != null )
                {
                    this.ValueChannel.GetRuntimeInfoBase().CheckOut( m_ValueHandler );
                }
                m_ValueHandler = null;

                if( this.MaxValueChannel != null )
                {
                    this.MaxValueChannel.GetRuntimeInfoBase().CheckOut( m_MaxValueHandler );
                }
                m_MaxValueHandler = null;
            }
        }

        /// <summary>
        /// The offset is saved so the update handlers can invalidate the same on-screen area later.
        /// A NaN value draws nothing. The value is scaled to pixels as SpikeValue * Height /
        /// Chart.MaxValue: for value 50, Height 120 and MaxValue 100, that gives 60, so the bar top
        /// is Bottom - 60.
        /// </summary>
        public void Draw( PaintEventArgs e, int offset )
        {
            m_DrawOffset = offset;
            if( !double.IsNaN( this.SpikeValue ) )
            {
                double value = this.SpikeValue * this.ClientRectangle.Height / this.Chart.MaxValue;
                int l_SpikeTop = (int)(this.ClientRectangle.Bottom - value);
                int l_SpikeHeight = (int)value;
                Rectangle l_ChannelValue = Rectangle.Empty;

                // When the value exceeds the scale, the bar is clamped to the full height and a
                // 3-pixel red strip is added at the top. For value 150 with Height 120 and
                // MaxValue 100, the scaled height is 180, so the bar fills all 120 pixels and gets
                // the red strip.
                if( l_SpikeTop < this.ClientRectangle.Top )
                {
                    l_SpikeTop = this.ClientRectangle.Top;
                    l_SpikeHeight = this.ClientRectangle.Height;
                    l_ChannelValue = new Rectangle( this.ClientRectangle.Left - offset, l_SpikeTop, this.ClientRectangle.Width, 3 );
                }
                Rectangle rect = new Rectangle( this.ClientRectangle.Left - offset, l_SpikeTop, this.ClientRectangle.Width, l_SpikeHeight );

                // The solid bar for the actual value is painted only in the Actual and
                // ActualMaximum modes; in Maximum mode, rect is used only for placing text.
                if( this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.Actual || this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.ActualMaximum )
                {
                    using (System.Drawing.Brush brush = new SolidBrush( this.BackColor ))
                    {
                        e.Graphics.FillRectangle( brush, rect );
                    }

                    if( l_ChannelValue != Rectangle.Empty )
                    {
                        e.Graphics.FillRectangle( Brushes.Red, l_ChannelValue );
                    }
                }

                // A maximum value of -1 is treated as "no maximum", and only in that case can the
                // numeric label be drawn instead.
                if( this.SpikeMaxValue != -1 )
                {
                    // In ActualMaximum mode, a hatched band covers the part from the maximum's top
                    // down to the top of the actual bar. With a maximum of 80 and the values
                    // above, the maximum scales to 96 pixels, so the band starts at Bottom - 96
                    // and is 96 - 60 = 36 pixels high; a maximum over the scale is clamped to the
                    // full height.
                    if( this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.ActualMaximum )
                    {
                        double maxValue = this.SpikeMaxValue * this.ClientRectangle.Height / this.Chart.MaxValue;
                        l_SpikeTop = (int)(this.ClientRectangle.Bottom - maxValue);
                        l_SpikeHeight = (int)(maxValue - value);

                        if( l_SpikeTop < this.ClientRectangle.Top )
                        {
                            l_SpikeTop = this.ClientRectangle.Top;
                            l_SpikeHeight = this.ClientRectangle.Height;
                        }
                        Rectangle l_Maximum = new Rectangle( this.ClientRectangle.Left - offset, l_SpikeTop, this.ClientRectangle.Width, l_SpikeHeight );
                        using (System.Drawing.Brush brush = new System.Drawing.Drawing2D.HatchBrush( System.Drawing.Drawing2D.HatchStyle.DarkHorizontal, this.BackColor, Color.Transparent ))
                        {
                            e.Graphics.FillRectangle( brush, l_Maximum );
                        }
                    }
                    else if( this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.Maximum )
                    {
                        // In Maximum mode, the hatched bar runs from the bottom up to the scaled
                        // maximum, and no clamping is applied here.
                        double maxValue = this.SpikeMaxValue * this.ClientRectangle.Height / this.Chart.MaxValue;
                        Rectangle l_Maximum = new Rectangle( this.ClientRectangle.Left - offset, (int)(this.ClientRectangle.Bottom - maxValue), this.ClientRectangle.Width, (int)maxValue );
                        using (System.Drawing.Brush brush = new System.Drawing.Drawing2D.HatchBrush( System.Drawing.Drawing2D.HatchStyle.DarkHorizontal, this.BackColor, Color.Transparent ))
                        {
                            e.Graphics.FillRectangle( brush, l_Maximum );
                        }
                    }
                }
                else if( this.Chart.ShowValue == true )
                {
                    // A 10-pixel font in the chart's face and style, created on every paint and
                    // disposed after drawing.
                    Font l_FontValue = new Font( this.Chart.Font.SystemFontName, 10, this.Chart.Font.Style, GraphicsUnit.Pixel, 0 );

                    // The value uses two decimals and the current culture, so 42.5 becomes
                    // "42.50%". Any negative value, such as the -1 set for offline data, shows
                    // "offline" instead.
                    string text = this.SpikeValue.ToString( "0.00" ) + '%';
                    if( this.SpikeValue < 0 )
                        text = "offline";

                    Rectangle l_TextSpace;
                    int l_Width = (int)e.Graphics.MeasureString( text, l_FontValue ).Width;
                    int l_MinHeight = 15;

                    // When the text is wider than the bar minus 2 pixels, it is drawn
                    // bottom-to-top. Its run length is the measured width plus 4, capped at the
                    // space between the top of the column and the top of the bar, and the bar
                    // width becomes the rectangle's second dimension.
                    if( l_Width > this.ClientRectangle.Width-2 )
                    {
                        // align text vertically
                        l_Width += 4;

                        if( l_Width > rect.Top - this.ClientRectangle.Top )
                        {
                            l_Width = rect.Top - this.ClientRectangle.Top;
                        }

                        Rectangle l_SpikeText = new Rectangle( rect.Left, rect.Top, l_Width, rect.Width );

                        Graphic.DrawText( e, text, l_FontValue, FontStyle.Regular, this.Chart.ForeColor, Color.Transparent, l_SpikeText, false,
                                    TextAttributes.LeftAlign | TextAttributes.VerticalBottomToTop );
                    }
                    else
                    {
                        // Horizontal labels sit in a band above the bar, at most 15 pixels high,
                        // which shrinks to the room left. For example, a bar top 5 pixels below
                        // the column top gives a 5-pixel band, and a full-height bar gives none.
                        if( l_MinHeight > rect.Top - this.ClientRectangle.Top )
                        {
                            l_MinHeight = rect.Top - this.ClientRectangle.Top;
                        }

                        Rectangle l_SpikeText = new Rectangle( rect.Left, rect.Top - l_MinHeight, rect.Width, l_MinHeight );

                        Graphic.DrawText( e, text, l_FontValue, FontStyle.Regular, this.Chart.ForeColor, Color.Transparent, l_SpikeText, false,
                                    TextAttributes.CenterAlign );
                    }

                    l_FontValue.Dispose();
                }
            }
        }

        /// <summary>
        /// Names are read first, which may trigger the lazy lookup through the parameter set. With
        /// a device, the channels are looked up by name in its ParameterSetChannels. Each channel's
        /// phase type sets the chart's matching Phase1, Phase2 or Phase3 support flag to the
        /// inverse of FilteredBySupportedConnectionType; pairs and neutral variants count as their
        /// first phase. With a null device, any channels stored earlier are reused.
        /// </summary>
        public void Prepare( Device device )
        {

            string l_Name = this.ChannelName;
            string l_MaxName = this.MaxChannelName;

            if( device != null )
            {
                IChannel l_Channel = device.ParameterSetChannels.Get<IChannel>( l_Name );
                if( l_Channel != null )
                {
                    m_ValueChannel = l_Channel;
                    m_ValueArguments.Channel = l_Channel.GetRuntimeInfoBase();
                    switch( this.ValueChannel.PhaseType )
                    {
                        case PhaseType.L1:
                        case PhaseType.L1L2:
                        case PhaseType.L1N:
                            Chart.Phase1Support = !this.ValueChannel.FilteredBySupportedConnectionType();
                            break;
                        case PhaseType.L2:
                        case PhaseType.L2L3:
                        case PhaseType.L2N:
                            Chart.Phase2Support = !this.ValueChannel.FilteredBySupportedConnectionType();
                            break;
                        case PhaseType.L3:
                        case PhaseType.L3L1:
                        case PhaseType.L3N:
                            Chart.Phase3Support = !this.ValueChannel.FilteredBySupportedConnectionType();
                            break;
                        default:
                            break;
                    }
                }
                // The maximum channel is looked up only for a non-empty name, unlike the value
                // channel. Its phase type updates the same flags, so whichever channel is
                // processed later decides a shared flag.
                if( l_MaxName != "" )
                {
                    IChannel l_MaxChannel = device.ParameterSetChannels.Get<IChannel>( l_MaxName );
                    if( l_MaxChannel != null )
                    {
                        m_MaxValueChannel = l_MaxChannel;
                        m_MaxValueArguments.Channel = this.MaxValueChannel.GetRuntimeInfoBase();
                        switch( this.MaxValueChannel.PhaseType )
                        {
                            case PhaseType.L1:
                            case PhaseType.L1L2:
                            case PhaseType.L1N:
                                Chart.Phase1Support = !this.MaxValueChannel.FilteredBySupportedConnectionType();
                                break;
                            case PhaseType.L2:
                            case PhaseType.L2L3:
                            case PhaseType.L2N:
                                Chart.Phase2Support = !this.MaxValueChannel.FilteredBySupportedConnectionType();
                                break;
                            case PhaseType.L3:
                            case PhaseType.L3L1:
                            case PhaseType.L3N:
                                Chart.Phase3Support = !this.MaxValueChannel.FilteredBySupportedConnectionType();
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Handlers are checked in only once, guarded by m_ValueHandler being null, and only
            // for an active value channel with runtime info. The maximum handler is registered
            // only in that case, and it also tells the chart that maximum values are in use.
            if( m_ValueHandler == null && this.ValueChannel != null && this.ValueChannel.Active == true )
            {
                Siemens.Automation.PMC.Runtime.IRuntimeInfo l_PointInfo = this.ValueChannel.GetRuntimeInfoBase();
                if( l_PointInfo != null )
                {
                    m_ValueHandler = new Siemens.Automation.PMC.Business.Devices.ChannelValueEventHandler( this.OnChannelAfterValueUpdate );
                    l_PointInfo.CheckIn( m_ValueHandler, false );
                    if( this.MaxValueChannel != null )
                    {
                        Chart.MaximumValuesUsed = true;
                        l_PointInfo = this.MaxValueChannel.GetRuntimeInfoBase();
                        m_MaxValueHandler = new Siemens.Automation.PMC.Business.Devices.ChannelValueEventHandler( this.OnChannelAfterMaxValueUpdate );
                        l_PointInfo.CheckIn( m_MaxValueHandler, false );
                    }
                }
            }
        }

        /// <summary>
        /// The chart's communication-error check runs on the caller's thread; the rest is
        /// marshalled through Chart.Invoke. Updates are ignored while the channel is inactive.
        /// Otherwise the event arguments replace the stored ones, so SpikeValue reads e.Value, and
        /// offline data sets SpikeValue to -1, which Draw shows as "offline". Only in Actual or
        /// ActualMaximum mode does a non-NaN value grow the chart scale and invalidate this bar's
        /// rectangle, shifted by the last draw offset.
        /// </summary>
        private void OnChannelAfterValueUpdate( object sender, Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs e )
        {
            this.Chart.CheckCommunicationError();
            this.Chart.Invoke( delegate()
            {
                if (this.ValueChannel.Active == false)
                    return;
                m_ValueArguments = e;
                if (e.DataTransfer == Siemens.Automation.PMC.Business.Devices.DataTransfer.Offline)
                {
                    // show invalid
                    this.SpikeValue = -1;
                }

                if (this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.Actual || this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.ActualMaximum)
                {
                    if (double.IsNaN(e.Value))
                        return;
                    this.Chart.IncreaseScaling(e.Value);
                    this.Chart.Invalidate(new Rectangle(this.ClientRectangle.Left - m_DrawOffset, this.ClientRectangle.Top, this.ClientRectangle.Width, this.ClientRectangle.Height));
                }
            } );
        }

        /// <summary>
        /// Mirrors the value handler for the maximum channel. The arguments are stored for any data
        /// transfer, but only ValidData with a non-NaN value in Maximum or ActualMaximum mode grows
        /// the scale and triggers a repaint.
        /// </summary>
        private void OnChannelAfterMaxValueUpdate( object sender, Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs e )
        {
            this.Chart.CheckCommunicationError();
            this.Chart.Invoke( delegate()
            {
                if( this.MaxValueChannel.Active == false )
                    return;
                m_MaxValueArguments = e;
                if( e.DataTransfer == Siemens.Automation.PMC.Business.Devices.DataTransfer.ValidData )
                {
                    if( this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.Maximum || this.Chart.ValueMode == Siemens.Automation.PMC.Controls.Cockpits.ColumnDisplayControl.ValueModes.ActualMaximum )
                    {
                        if( double.IsNaN( e.Value ) )
                            return;
                        this.Chart.IncreaseScaling( e.Value );
                        this.Chart.Invalidate( new Rectangle( this.ClientRectangle.Left - m_DrawOffset, this.ClientRectangle.Top, this.ClientRectangle.Width, this.ClientRectangle.Height ) );
                    }
                }
            } );
        }

        #endregion

        #region invisible Properties (only for visualisation)

        /// <summary>
        /// Proxies the Value of the current argument object. Each update replaces that object, and
        /// Draw and the offline marker both go through this property.
        /// </summary>
        [XmlIgnore]
        public double SpikeValue
        {
            get
            {
                return m_ValueArguments.Value;
            }
            set
            {
                m_ValueArguments.Value = value;
            }
        }

        /// <summary>
        /// Proxies the Value of the maximum arguments; Draw treats -1 as "no maximum".
        /// </summary>
        [XmlIgnore]
        public double SpikeMaxValue
        {
            get
            {
                return m_MaxValueArguments.Value;
            }
            set
            {
                m_MaxValueArguments.Value = value;
            }
        }
        #endregion
        #region variables

        /// <summary>
        /// Names default to an empty string, so the lazy channel getters return null until a name
        /// is set. The resolved items are cached here once found.
        /// </summary>
        private ParameterSetItem m_CockpitValueInfo;
        private string m_CockpitValueInfoName = "";
        private ParameterSetItem m_CockpitMaxValueInfo;
        private string m_CockpitMaxValueInfoName = "";

        private Rectangle m_ClientRectangle;
        [NonSerialized()]
        private ColumnDisplayControl m_Chart;
        /// <summary>
        /// Runtime-only state, excluded from binary serialization; the constructor replaces these
        /// initial instances with ones marked Offline.
        /// </summary>
        [NonSerialized()]
        private Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs m_ValueArguments = new Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs();
        [NonSerialized()]
        private Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs m_MaxValueArguments = new Siemens.Automation.PMC.Business.Devices.ChannelValueEventArgs();
        [NonSerialized()]
        private IChannel m_ValueChannel;
        [NonSerialized()]
        private IChannel m_MaxValueChannel;
        [NonSerialized()]
        private ChannelValueEventHandler m_ValueHandler;
        [NonSerialized()]
        private ChannelValueEventHandler m_MaxValueHandler;
        /// <summary>
        /// The offset from the last Draw call, so invalidation in the handlers targets the bar
        /// where it was actually painted.
        /// </summary>
        [NonSerialized()]
        private int m_DrawOffset;


        /// <summary>
        /// Read-only; assigned only by Prepare, and stays null until a device lookup succeeds.
        /// </summary>
        public IChannel ValueChannel
        {
            get
            {
                return m_ValueChannel;
            }
        }

        public IChannel MaxValueChannel
        {
            get
            {
                return m_MaxValueChannel;
            }
        }

        #endregion
    }
    #endregion

    #region Table columns

    /// <summary>
    /// A table column item with a localized Text. Its only persisted setting of its own is Weight,
    /// which defaults to 100.
    /// </summary>
    [Serializable()]
    [Localized( "Text" )]
    public class TableColumn : ParameterSetItem
    {
        #region Construction

        public TableColumn()
            : base( 33 )
        {
        }

        #endregion

        #region Xml serialized property stuff

        [XmlAttribute]
        [Category( "Cockpit" )]
        public int Weight
        {
            get
            {
                return m_Weight;
            }
            set
            {
                m_Weight = value;
            }
        }
        private int m_Weight = 100;

        [XmlIgnore]
        [Browsable( false )]
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Back-reference to the owning display, kept out of XML.
        /// </summary>
        [XmlIgnore]
        public TableDisplay TableDisplay
        {
            get;
            set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Same factory pattern as the chart items: a Guid ID, the Guid's text as name, visible,
        /// and an empty "&lt;name&gt;_Text" resource when a factory parameter set exists.
        /// </summary>
        public static TableColumn NewItem()
        {
            TableColumn l_Item = new TableColumn();

            l_Item.ID = Guid.NewGuid();
            l_Item.m_Name = l_Item.ID.ToString();
            l_Item.Visible = true;
            l_Item.ParameterSet = Siemens.Automation.PMC.Business.Properties.ParameterSet.GetFactory();
            if( l_Item.ParameterSet != null )
            {
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Text", "" );
            }

            return l_Item;
        }
        #endregion
    }
    #endregion

    #region Table rows

    /// <summary>
    /// Row counterpart of TableColumn, with the same Weight default, Index and TableDisplay, but
    /// built with the base class's parameterless constructor.
    /// </summary>
    [Serializable()]
    [Localized( "Text" )]
    public class TableRow : ParameterSetItem
    {
        #region Construction

        public TableRow()
        {
        }

        #endregion

        #region Xml serialized property stuff

        [XmlAttribute]
        [Category( "Cockpit" )]
        public int Weight
        {
            get
            {
                return m_Weight;
            }
            set
            {
                m_Weight = value;
            }
        }
        private int m_Weight = 100;

        [XmlIgnore]
        [Browsable( false )]
        public int Index
        {
            get;
            set;
        }

        [XmlIgnore]
        public TableDisplay TableDisplay
        {
            get;
            set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Identical to TableColumn.NewItem apart from the created type.
        /// </summary>
        public static TableRow NewItem()
        {
            TableRow l_Item = new TableRow();

            l_Item.ID = Guid.NewGuid();
            l_Item.m_Name = l_Item.ID.ToString();
            l_Item.Visible = true;
            l_Item.ParameterSet = Siemens.Automation.PMC.Business.Properties.ParameterSet.GetFactory();
            if( l_Item.ParameterSet != null )
            {
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Text", "" );
            }

            return l_Item;
        }

        #endregion
    }
    #endregion

    #region Command

    /// <summary>
    /// A command item that localizes Text, Description and ActionText. ActionText is not stored as
    /// a resource; it is computed from the parameter set.
    /// </summary>
    [Serializable()]
    [Localized( "Text", "Description", "ActionText" )]
    public class Command : ParameterSetItem
    {
        #region Construction

        public Command()
            : base( 44 )
        {
        }

        #endregion

        /// <summary>
        /// Registers both "&lt;name&gt;_Text" and "&lt;name&gt;_Description", which
        /// ResourceNameExist checks later. Setting Visible before ID makes no difference here.
        /// </summary>
        public static Command NewItem()
        {
            Command l_Item = new Command();
            l_Item.Visible = true;
            l_Item.ID = Guid.NewGuid();
            l_Item.m_Name = l_Item.ID.ToString();
            l_Item.ParameterSet = Siemens.Automation.PMC.Business.Properties.ParameterSet.GetFactory();
            if( l_Item.ParameterSet != null )
            {
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Text", "" );
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Description", "" );
            }
            return l_Item;
        }

        #region Xml serialized property stuff

        /// <summary>
        /// Read-only. The parameter set derives the action text from this command; without a
        /// parameter set, the plain Text is returned.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public string ActionText
        {
            get
            {
                if( this.ParameterSet != null )
                {
                    return this.ParameterSet.GetActionText( this );
                }
                else
                {
                    return this.Text;
                }
            }
        }
        /// <summary>
        /// Keeps the base behaviour and only adds attributes that hide the flag from the property
        /// grid and from XML.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        /// <summary>
        /// Same as ReadOnly: the base behaviour is unchanged, and the property is hidden from the
        /// grid and from XML.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// A name counts as taken if the base check finds it or a "&lt;name&gt;_Description"
        /// resource exists. The second check dereferences ParameterSet, so it must be non-null
        /// whenever the base check returns false.
        /// </summary>
        public override bool ResourceNameExist( string name )
        {
            return base.ResourceNameExist( name ) || this.ParameterSet.ResourceContainsKey( name + "_Description" );
        }

        #endregion
    }
    #endregion

    #region CommandGroup

    /// <summary>
    /// A group item for commands that localizes Text and Description, and registers both resources
    /// in NewItem.
    /// </summary>
    [Serializable()]
    [Localized( "Text", "Description" )]
    public class CommandGroup : ParameterSetItem
    {
        #region Construction

        public CommandGroup()
            : base( 45 )
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Same factory as Command.NewItem, creating both the text and the description resource for
        /// the new name.
        /// </summary>
        public static CommandGroup NewItem()
        {
            CommandGroup l_Item = new CommandGroup();

            l_Item.ID = Guid.NewGuid();
            l_Item.m_Name = l_Item.ID.ToString();
            l_Item.Visible = true;
            l_Item.ParameterSet = Siemens.Automation.PMC.Business.Properties.ParameterSet.GetFactory();
            if( l_Item.ParameterSet != null )
            {
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Text", "" );
                l_Item.ParameterSet.AddResource( l_Item.m_Name + "_Description", "" );
            }

            return l_Item;
        }

        /// <summary>
        /// Same rule as Command.ResourceNameExist: the base check or an existing
        /// "&lt;name&gt;_Description" resource, with the same need for a non-null ParameterSet.
        /// </summary>
        public override bool ResourceNameExist( string name )
        {
            return base.ResourceNameExist( name ) || this.ParameterSet.ResourceContainsKey( name + "_Description" );
        }

        #endregion
        #region Xml serialized property stuff

        /// <summary>
        /// Passes through to the base and hides the flag from the property grid and XML, as Command
        /// does.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }

        /// <summary>
        /// Passes through to the base and hides Visible from the property grid and XML, as Command
        /// does.
        /// </summary>
        [XmlIgnore]
        [Browsable( false )]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }


        #endregion
    }
    #endregion
}
