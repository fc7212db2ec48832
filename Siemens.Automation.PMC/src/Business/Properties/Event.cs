/*
 * Defines Event, a compound property that carries a OneShot flag and up, second up and down
 * message texts. NewItem creates one with a new GUID as its ID and name. It then registers an
 * empty resource for each name listed in the Localized attribute.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
  // --------------------------------------------------------------------------
  // Event
  // --------------------------------------------------------------------------
  [Serializable]
  [Localized("Text", "Description", "UpMsg", "UpMsg2", "DownMsg")]
  public class Event : CompoundProperty
  {
    /// <summary>
    /// Image index handed to the CompoundProperty base constructor.
    /// </summary>
    private const int EVENT_IMAGE_INDEX = 46;

    /// <summary>
    /// Kept out of XML serialization, as are the message texts below.
    /// </summary>
    [XmlIgnore()]
    [Category("Parameter Set")]
    public bool OneShot
    {
      get; set;
    }
    
    // ----

    [XmlIgnore()]
    [Browsable(false)]
    public string UpMsg
    {
      get; set;
    }

    [XmlIgnore()]
    [Browsable(false)]
    public string UpMsg2
    {
      get; set;
    }

    [XmlIgnore()]
    [Browsable(false)]
    public string DownMsg
    {
      get; set;
    }

    // ----

    public Event() : base(EVENT_IMAGE_INDEX)
    {
    }

    // ----

    public static Event NewItem()
    {
      // Resource keys are the GUID name plus "_Text", "_Description", "_UpMsg", "_UpMsg2" and
      // "_DownMsg". A null factory parameter set skips all of them.
      Event eventItem = new Event();
      eventItem.ID = System.Guid.NewGuid();
      eventItem.m_Name = eventItem.ID.ToString();
      eventItem.Visible = true;

      eventItem.ParameterSet = ParameterSet.GetFactory();
      if (eventItem.ParameterSet != null)
      {
        eventItem.ParameterSet.AddResource(eventItem.m_Name + "_Text", "");
        eventItem.ParameterSet.AddResource(eventItem.m_Name + "_Description", "");
        eventItem.ParameterSet.AddResource(eventItem.m_Name + "_UpMsg", "");
        eventItem.ParameterSet.AddResource(eventItem.m_Name + "_UpMsg2", "");
        eventItem.ParameterSet.AddResource(eventItem.m_Name + "_DownMsg", "");
      }

      return eventItem;
    }
  }
}
