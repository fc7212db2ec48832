/*
 * Holds the saved layout and look of one display placed on a cockpit: its area, title and frame
 * switches, colours, frame width, scaling and picture template. It also provides a factory for the
 * WinForms control that renders the display. The property grid edits the colours as Color fields,
 * while hidden string twin properties carry them to and from XML attributes. Subclasses reuse
 * these fields and the NewItem recipe, and override CreateControl to supply their own control
 * type.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using Siemens.Automation.PMC.Controls.Cockpits;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Properties
{
  [Serializable]
  [Localized("Text")]
  public class Display : ParameterSetItem
  {
    /// <summary>
    /// A new display starts at (10, 10) with a width of 300 and a height of 100 until Area is set.
    /// </summary>
    private Rectangle m_Area = new Rectangle(10, 10, 300, 100);
    private bool m_ShowTitle = true;
    private Color m_BackColor = Color.FromArgb(238, 238, 242);
    private Color m_FrameColor = Color.FromArgb(125, 151, 176);
    private bool m_ShowFrame = true;
    private int m_FrameWidth = 1;
    private bool m_Scaling = true;
    private bool m_MultiPageSupport;
    private string m_PictureTemplate;

    /// <summary>
    /// Area has no XmlAttribute, so under XmlSerializer it is written as a nested element rather
    /// than an attribute like the other settings.
    /// </summary>
    [Category("Cockpit")]
    public Rectangle Area
    {
      get
      {
        return this.m_Area;
      }
      set
      {
        this.m_Area = value;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    public bool ShowTitle
    {
      get
      {
        return this.m_ShowTitle;
      }
      set
      {
        this.m_ShowTitle = value;
      }
    }

    /// <summary>
    /// MultiPageSupport is XmlIgnore and has no string twin, so it is not written to XML and a
    /// loaded display starts with false.
    /// </summary>
    [Category("Cockpit")]
    [XmlIgnore]
    public bool MultiPageSupport
    {
      get
      {
        return this.m_MultiPageSupport;
      }
      set
      {
        this.m_MultiPageSupport = value;
      }
    }

    [XmlIgnore]
    [Category("Cockpit")]
    public Color BackColor
    {
      get
      {
        return this.m_BackColor;
      }
      set
      {
        this.m_BackColor = value;
      }
    }

    /// <summary>
    /// Hidden from the property grid, this property is how BackColor reaches XML under the
    /// attribute name BackColor. It reads and writes the same field through XML.SerializeColor and
    /// XML.DeserializeColor; XmlFrameColor does the same for FrameColor.
    /// </summary>
    [XmlAttribute("BackColor")]
    [Browsable(false)]
    public string XmlBackColor
    {
      get
      {
        return XML.SerializeColor(this.m_BackColor);
      }
      set
      {
        this.m_BackColor = XML.DeserializeColor(value);
      }
    }

    [Category("Cockpit")]
    [XmlIgnore]
    public Color FrameColor
    {
      get
      {
        return this.m_FrameColor;
      }
      set
      {
        this.m_FrameColor = value;
      }
    }

    [XmlAttribute("FrameColor")]
    [Browsable(false)]
    public string XmlFrameColor
    {
      get
      {
        return XML.SerializeColor(this.m_FrameColor);
      }
      set
      {
        this.m_FrameColor = XML.DeserializeColor(value);
      }
    }

    [XmlAttribute]
    [Category("Cockpit")]
    public bool ShowFrame
    {
      get
      {
        return this.m_ShowFrame;
      }
      set
      {
        this.m_ShowFrame = value;
      }
    }

    [XmlAttribute]
    [Category("Cockpit")]
    public int FrameWidth
    {
      get
      {
        return this.m_FrameWidth;
      }
      set
      {
        this.m_FrameWidth = value;
      }
    }

    /// <summary>
    /// Null whenever the parent is missing or is not a Cockpit; XmlIgnore keeps this back link out
    /// of the saved file.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public Cockpit Cockpit
    {
      get
      {
        return this.Parent as Cockpit;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    [DefaultValue(null)]
    public string PictureTemplate
    {
      get
      {
        return this.m_PictureTemplate;
      }
      set
      {
        this.m_PictureTemplate = value;
      }
    }

    [Category("Cockpit")]
    [XmlAttribute]
    [DefaultValue(false)]
    public bool Maximized { get; set; }

    [XmlAttribute]
    [Category("Cockpit")]
    public virtual bool Scaling
    {
      get
      {
        return this.m_Scaling;
      }
      set
      {
        this.m_Scaling = value;
      }
    }

    public Display()
      : base(33)
    {
    }

    /// <summary>
    /// Hides the base NewItem, so the type created depends on the class the call is written
    /// against, not on any runtime type. The name is the new Guid as a string, and an empty
    /// resource keyed by that name plus "_Text" is registered when the factory yields a parameter
    /// set.
    /// </summary>
    public static new Item NewItem()
    {
      Display display = new Display();
      display.ID = Guid.NewGuid();
      display.m_Name = display.ID.ToString();
      display.Visible = true;
      display.ParameterSet = ParameterSet.GetFactory();
      if (display.ParameterSet != null)
        display.ParameterSet.AddResource(display.m_Name + "_Text", string.Empty);
      return (Item) display;
    }

    /// <summary>
    /// Subclasses override this to return a specialised DisplayControl; configurationMode is passed
    /// through unchanged.
    /// </summary>
    public virtual DisplayControl CreateControl(bool configurationMode)
    {
      return new DisplayControl(this, configurationMode);
    }
  }
}
