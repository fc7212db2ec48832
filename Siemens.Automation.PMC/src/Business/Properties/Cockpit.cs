namespace Siemens.Automation.PMC.Business.Properties
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using Siemens.Automation.PMC.Controls.Cockpits;

    /// <summary>
    /// Cockpit
    /// </summary>
    [Serializable]
    [Localized("Text")]
    public class Cockpit : ParameterSetItem
    {
        /// <summary>
        /// Cockpit type
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        [DefaultValue(CockpitTypes.Offline)]
        public CockpitTypes CockpitType { get; set; }

        /// <summary>
        /// Landscape orientation for printing
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        [DefaultValue(false)]
        public bool Landscape
        {
            get; set;
        }

        /// <summary>
        /// Height
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        public int Height { get; set; }

        /// <summary>
        /// Block target support
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        [DefaultValue(false)]
        public bool PropertySupport { get; set; }

        /// <summary>
        /// Reference to report
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        public string Report { get; set; }

        /// <summary>
        /// Show the page frame
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        [DefaultValue(false)]
        public bool ShowPageFrame { get; set; }

        /// <summary>
        /// Reference to help topic
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        public string Topic { get; set; }


        /// <summary>
        /// Width of the cockpit
        /// </summary>
        [XmlAttribute]
        [Category("Cockpit")]
        public int Width { get; set; }


        /// <summary>
        /// cockpit
        /// </summary>
        public Cockpit() : base(14)
        {
            // Default page size is 800 by 600, and Topic starts empty so the help reference is
            // never null.
            Height = 600;
            Width = 800;
            Topic = "";
        }

        /// <summary>
        /// Creates a new item
        /// </summary>
        /// <returns>a new device</returns>
        public static new Cockpit NewItem()
        {
            // NewItem hides the base factory, and this is the one used to create pages. Topic is
            // set to the Guid name, unlike the constructor's empty default.
            var result = new Cockpit
            {
                ID = Guid.NewGuid()
            };

            result.m_Name = result.ID.ToString();
            result.Topic = result.m_Name;
            result.Visible = true;
            result.CockpitType = CockpitTypes.Offline;

            // As with displays, a null factory leaves the page with no parameter set and no
            // "_Text" resource.
            if ((result.ParameterSet = ParameterSet.GetFactory()) != null)
            {
                result.ParameterSet.AddResource(result.m_Name + "_Text", string.Empty);
            }

            return result;
        }
    }
}
