/*
 * Defines ColumnDisplay, a localized cockpit display item with phase mode, unit and minimum column
 * width settings, whose CreateControl builds the ColumnDisplayControl that renders it.
 */
using System;
using System.ComponentModel;
using Siemens.Automation.PMC.Controls.Cockpits;
using System.Xml.Serialization;

namespace Siemens.Automation.PMC.Business.Properties
{
    [Serializable]
    [Localized("Text")]
    public class ColumnDisplay : Display
    {
        /// <summary>
        /// Minimum column width used until XML or the property grid supplies another; with no
        /// DefaultValue attribute it is always written to XML.
        /// </summary>
        private int m_ColumnMinWidth = 10;

        public ColumnDisplay()
        {
        }

        [Category("Cockpit")]
        [XmlAttribute]
        public PhaseModes PhaseMode { get; set; }


        [Category("Cockpit")]
        [XmlAttribute]
        public string Unit { get; set; }


        [Category("Cockpit")]
        [XmlAttribute]
        public int ColumnMinWidth
        {
            get
            {
                return m_ColumnMinWidth;
            }
            set
            {
                m_ColumnMinWidth = value;
            }
        }


        public static ColumnDisplay NewItem()
        {
            ColumnDisplay item = new ColumnDisplay();
            item.ID = System.Guid.NewGuid();
            item.m_Name = item.ID.ToString();
            item.Visible = true;
            item.ParameterSet = ParameterSet.GetFactory();
            if (item.ParameterSet != null)
            {
                // Only a _Text resource is registered, matching the Localized("Text") attribute;
                // this item has no description resource.
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");
            }
            return item;
        }


        public override DisplayControl CreateControl(bool configurationMode)
        {
            // configurationMode is passed through unchanged to the new control.
            return new ColumnDisplayControl(this, configurationMode);
        }
    }
}
