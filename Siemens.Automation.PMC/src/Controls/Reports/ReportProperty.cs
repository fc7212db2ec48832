using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Controls.Reports
{
    /// <summary>
    /// A header or footer field of a report: its place, visibility and the report control it is
    /// bound to. Stored with the project.
    /// </summary>
    public abstract class ReportProperty : INotifyPropertyChanged, ICloneable
    {
        private ReportPropertyPlacement m_Placement;
        private bool m_Visible;

        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public string ID { get; set; }

        [Browsable(true)]
        [ReadOnly(true)]
        public string Caption { get; set; }

        [Browsable(false)]
        public XRControl Control { get; set; }

        [Browsable(true)]
        public ReportPropertyPlacement Placement
        {
            get { return m_Placement; }
            set
            {
                if (value == m_Placement)
                {
                    return;
                }
                m_Placement = value;
                OnPropertyChanged("Placement");
            }
        }

        [Browsable(true)]
        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (value == m_Visible)
                {
                    return;
                }
                m_Visible = value;
                OnPropertyChanged("Visible");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public abstract object Clone();

        /// <summary>
        /// Copies the stored fields onto the given instance; the bound control is not copied.
        /// </summary>
        protected object Clone(ReportProperty reportProperty)
        {
            reportProperty.ID = this.ID;
            reportProperty.Caption = this.Caption;
            reportProperty.Placement = this.Placement;
            reportProperty.Visible = this.Visible;
            return reportProperty;
        }
    }

    /// <summary>
    /// A field shown as text, with its font and color.
    /// </summary>
    public abstract class ReportPropertyTextBase : ReportProperty
    {
        private ReportFont m_Font = new ReportFont(new Font("Arial", 8f, FontStyle.Regular));
        private Color m_FontColor = Color.Black;

        [Browsable(true)]
        public ReportFont Font
        {
            get { return m_Font; }
            set
            {
                m_Font = value;
                OnPropertyChanged("Font");
            }
        }

        [Browsable(true)]
        public Color FontColor
        {
            get { return m_FontColor; }
            set
            {
                if (value == m_FontColor)
                {
                    return;
                }
                m_FontColor = value;
                OnPropertyChanged("FontColor");
            }
        }

        protected object Clone(ReportPropertyTextBase reportProperty)
        {
            base.Clone(reportProperty);
            reportProperty.Font = new ReportFont(this.Font.GetFont());
            reportProperty.FontColor = this.FontColor;
            return reportProperty;
        }
    }

    /// <summary>
    /// The page number field; the report fills in its value while printing.
    /// </summary>
    public class ReportPropertyPageInfo : ReportPropertyTextBase
    {
        private ReportPageInfoFormat m_Format;

        [Browsable(true)]
        public ReportPageInfoFormat Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
                OnPropertyChanged("Format");
            }
        }

        public override object Clone()
        {
            ReportPropertyPageInfo reportProperty = new ReportPropertyPageInfo();
            Clone(reportProperty);
            reportProperty.Format = this.Format;
            return reportProperty;
        }
    }

    /// <summary>
    /// The print date field; the report fills in its value while printing.
    /// </summary>
    public class ReportPropertyDateInfo : ReportPropertyTextBase
    {
        private ReportDateFormat m_Format = ReportDateFormat.TT_MM_JJJJ;

        [Browsable(true)]
        public ReportDateFormat Format
        {
            get { return m_Format; }
            set
            {
                m_Format = value;
                OnPropertyChanged("Format");
            }
        }

        public override object Clone()
        {
            ReportPropertyDateInfo reportProperty = new ReportPropertyDateInfo();
            Clone(reportProperty);
            reportProperty.Format = this.Format;
            return reportProperty;
        }
    }

    /// <summary>
    /// The logo field: an image with its size.
    /// </summary>
    public class ReportPropertyImage : ReportProperty
    {
        private Image m_Image;

        [Browsable(true)]
        public Image Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                if (value != null && Size.IsEmpty)
                {
                    Size = value.Size;
                }
                OnPropertyChanged("Image");
            }
        }

        [Browsable(false)]
        public Size Size { get; set; }

        public override object Clone()
        {
            ReportPropertyImage reportProperty = new ReportPropertyImage();
            Clone(reportProperty);
            reportProperty.Image = this.Image;
            reportProperty.Size = this.Size;
            return reportProperty;
        }
    }

    /// <summary>
    /// The font of a text field: name, size and style.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ReportFont
    {
        public ReportFont(Font font)
        {
            Name = font.Name;
            Size = font.Size;
            Style = font.Style;
        }

        public string Name { get; set; }

        public float Size { get; set; }

        public FontStyle Style { get; set; }

        public bool Bold { get { return (Style & FontStyle.Bold) != 0; } }

        public bool Italic { get { return (Style & FontStyle.Italic) != 0; } }

        public Font GetFont()
        {
            return new Font(Name, Size, Style);
        }

        public override string ToString()
        {
            return string.Format("{0}; {1}pt; {2}", Name, Size, Style);
        }
    }
}
