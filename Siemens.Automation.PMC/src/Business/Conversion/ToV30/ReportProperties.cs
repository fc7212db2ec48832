/*
 * XML-serializable model of report layout properties. ReportProperties is a list of properties
 * looked up by ID. Each ReportProperty carries an ID, a placement and a visibility flag. The
 * text-based subtypes add a font, stored as ReportFontXml, and a color stored as a string. The
 * image subtype stores its image as a string along with a size. TextFont holds name, style and
 * size as attributes and builds a System.Drawing.Font from them.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Conversion.ToV30
{
    public class ReportProperties : BindingList<ReportProperty>
    {
        /// <summary>
        /// First throws InvalidOperationException when no property has the ID. The as cast gives
        /// null when the match is not a T, so Get&lt;ReportPropertyImage&gt; on a text property's
        /// ID returns null.
        /// </summary>
        public T Get<T>(string id) where T : class
        {
            return this.First(x => x.ID == id) as T;
        }
    }

    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the listed subtypes where a ReportProperty is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(ReportPropertyImage))]
    [XmlInclude(typeof(ReportPropertyDateInfo))]
    [XmlInclude(typeof(ReportPropertyPageInfo))]
    [XmlInclude(typeof(ReportPropertyText))]
    public class ReportProperty
    {
        [XmlAttribute]
        public string ID
        {
            get;
            set;
        }
        /// <summary>
        /// Placement
        /// </summary>
        [XmlAttribute]
        public ReportPropertyPlacement Placement
        {
            get;
            set;
        }

        /// <summary>
        /// Visible
        /// </summary>
        [XmlAttribute]
        public Boolean Visible
        {
            get;
            set;
        }
    }

    public class ReportFontXml
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public ReportFontXml()
        {
        }

        /// <summary>
        /// Copies only the name, size and style of the font.
        /// </summary>
        public ReportFontXml(Font font)
        {
            Name = font.Name;
            Size = font.Size;
            Style = font.Style;
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public float Size { get; set; }

        [XmlAttribute]
        public FontStyle Style { get; set; }
    }

    public abstract class ReportPropertyTextBase : ReportProperty
    {
        [XmlElement("Font")]
        public ReportFontXml FontXml { get; set; }

        [XmlElement("FontColor")]
        public string FontColorXml { get; set; }
    }

    public class ReportPropertyText : ReportPropertyTextBase
    {
    }

    public class ReportPropertyDateInfo : ReportPropertyTextBase
    {
        [XmlAttribute]
        public ReportDateFormat Format { get; set; }

        public ReportPropertyDateInfo()
        {
            // TT_MM_JJJJ stays the format when the XML has no Format attribute.
            Format = ReportDateFormat.TT_MM_JJJJ;
        }
    }

    public class ReportPropertyPageInfo : ReportPropertyTextBase
    {
        [XmlAttribute]
        public ReportPageInfoFormat Format { get; set; }
    }

    public class ReportPropertyImage : ReportProperty
    {
        [XmlElement("Image")]
        public string XmlImage { get; set; }

        [XmlElement]
        public Size Size { get; set; }
    }

    public class TextFont
    {
        public TextFont()
        {
            // Name starts as an empty string rather than null.
            Name = "";
        }

        internal Font GetFont()
        {
            // Each call creates a new Font, which the caller must dispose.
            return new Font(Name, Size, Style);
        }

        [XmlAttribute]
        public String Name
        {
            get;
            set;
        }

        [XmlAttribute]
        public FontStyle Style
        {
            get;
            set;
        }

        [XmlAttribute]
        public float Size
        {
            get;
            set;
        }
    }
}
