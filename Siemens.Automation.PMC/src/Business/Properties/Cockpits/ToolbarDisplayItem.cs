/*
 * Represents one cockpit toolbar entry as a parameter-set item. Its icon index, command, group
 * break and state-provider name are stored as XML attributes, while the links to the live
 * DevExpress bar item and its owning toolbar exist only at runtime. NewItem builds a fresh entry
 * with a unique name and registers its text resource, and SetCaption later pushes a caption into
 * the linked bar item.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Business.Properties.Cockpits
{
    [Serializable]
    public class ToolbarDisplayItem : ParameterSetItem
    {
        /// <summary>
        /// Runtime-only link to the UI element, excluded from binary serialization here and from
        /// XML through the XmlIgnore property, so after loading it stays unset until assigned
        /// again.
        /// </summary>
        [NonSerialized]
        private BarItem m_BarItem;

        [NonSerialized]
        private ToolbarDisplay m_Toolbar;

        [XmlAttribute]
        [Category("Toolbar element properties")]
        [DefaultValue(0)]
        public virtual int IconIndex { get; set; }

        [XmlAttribute]
        [Category("Toolbar element properties")]
        [DefaultValue("")]
        public virtual string Command { get; set; }

        [XmlAttribute]
        [Category("Toolbar element properties")]
        [DefaultValue(false)]
        public virtual bool StartNewGroup { get; set; }

        [XmlAttribute]
        [Category("Toolbar element properties")]
        [DefaultValue("")]
        public virtual string StateProvider { get; set; }

        [XmlIgnore]
        public BarItem BarItem
        {
            get { return m_BarItem; }
            set { m_BarItem = value; }
        }

        [XmlIgnore]
        public ToolbarDisplay Toolbar
        {
            get { return m_Toolbar; }
            set { m_Toolbar = value; }
        }

        public ToolbarDisplayItem()
            : base(42)
        {
            // Matches both properties' DefaultValue, so a new item holds no null strings and
            // XmlSerializer omits these attributes until they change.
            Command = "";
            StateProvider = "";
        }

        /// <summary>
        /// Create a new item that is added to the parameter set.
        /// </summary>
        /// <returns>The new item.</returns>
        public static ToolbarDisplayItem NewItem()
        {
            var item = new ToolbarDisplayItem();
            item.ID = Guid.NewGuid();
            // The name is the GUID text, which gives each new item its own resource key of that
            // name plus "_Text".
            item.m_Name = item.ID.ToString();
            item.Visible = true;
            item.ParameterSet = ParameterSet.GetFactory();
            // If no parameter set is obtained, no resource is registered, but the item is still
            // returned.
            if (item.ParameterSet != null)
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            return item;
        }

        /// <summary>
        /// Changes the caption after an user input
        /// Sets the caption of the BarItem of this ToolbarDisplayItem
        /// </summary>
        /// <param name="newCaption"></param>
        public void SetCaption(string newCaption)
        {
            // Does nothing without a linked bar item, and it changes only the displayed caption,
            // not the stored resource.
            if (BarItem != null)
                BarItem.Caption = newCaption;
        }
    }
}
