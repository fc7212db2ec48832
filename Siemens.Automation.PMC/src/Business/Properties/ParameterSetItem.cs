/*
 * An Item whose display text and other localized strings live in a ParameterSet's resources rather
 * than in the item itself. Those resources are keyed by the item name plus an appendix such as
 * "_Text". When a set is attached, Text reads and writes through it; otherwise it uses a local
 * field. The item also carries tag and read-only tag strings with their parsed expressions, a
 * conformance expression, firmware support and flags, all serialized as XML attributes. Resources
 * can be taken out with StoreSpecialData or IsolateSpecialData and put back with
 * InsertSpecialData, each recursing through child items. The extension class maps subtype-specific
 * drop-downs and source IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Diagnostics;
using Siemens.Automation.PMC.Business.Properties.TagExpressions;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Properties
{
    /// <summary>This component is used to edit the parameter set ressources e.g. the Device Titels.</summary>
    [Serializable]
    [Localized(new String[] { "Text" })]
    [DebuggerDisplay("Name = {Name}")]
    public class ParameterSetItem : Item
    {
        // Binary serialization skips this back reference, so after deserialization it is null
        // until assigned again and Text falls back to m_Text.
        [NonSerialized]
		private ParameterSet m_ParameterSet;

		#region public properties

        /// <summary>Getter/Setter Property for the ParameterSet. This property is marked as to be ignored for the XML serialization.</summary>
		[XmlIgnore]
        [Browsable(false)]
        public ParameterSet ParameterSet
        {
            get { return m_ParameterSet; }
            set { m_ParameterSet = value; }
        }

        /// <summary>Getter/Setter Property for the Text also this is set to be ignored for the XML serialization.</summary>
		[XmlIgnore]
        [Browsable(false)]
        public override string Text
        {
            get
            {
                // With a set attached, the set's resource is the source of truth and m_Text is
                // ignored.
                if (ParameterSet != null)
                    return ParameterSet.GetText(this);
                else
                    return m_Text;
            }
            set
            {
                // Sub- and superscript tags are stripped once, so the set and the local copy both
                // receive the same stripped string.
                string val = Macro.RemoveSubSuperscriptTags(value);

                if (ParameterSet != null)
                    ParameterSet.SetText(this, val);
                // The local copy is updated even when a set is attached, so the text is still
                // available if the set is later detached.
                m_Text = val;
            }
        }

        /// <summary>Getter/Setter Property of the TagString</summary>
		#region Tags
		[XmlAttribute]
        [Category("Common")]
        [DefaultValue("")]
        [Editor(typeof(StringSelectEditor), typeof(UITypeEditor)), StringArray("SupportedTags")]

        /// <summary>Defines the tags for the visibility conditions</summary>
        public virtual string Tags
        {
            get { return m_Tags; }
            set { m_Tags = value; }
        }

        // The TagExpression string property delegates to this parser's Expression, so the
        // expression text is stored only inside the parser.
        [Browsable(false), XmlIgnore]    
        public TagExpression TagExpressionParser { get { return m_TagExpressionParser; } }

        [XmlAttribute, Category("Common"), DefaultValue("")]
        /// <summary>Defines the tagexpressions for the visibility conditions</summary>
        public virtual string TagExpression
        {
            get { return m_TagExpressionParser.Expression; }

            set { m_TagExpressionParser.Expression = value; }
        }

        // These start as "", matching DefaultValue(""), so an untouched value counts as default
        // for serialization and the property grid.
        private string m_Tags = "";
        private TagExpression m_TagExpressionParser = new TagExpression();
		#endregion Tags

        [XmlAttribute, Category("Common"), DefaultValue("")]
        /// <summary>Defines the tags for the conformance</summary>
        public string ConformanceExpression
        {
            get { return m_ConformanceExp; }
            set { m_ConformanceExp = value; }
        }


        /// <summary>Getter/Setter Property for the ReadOnlyTags, the normal Item doesn't support this.</summary>
        #region ReadOnlyTags
        [XmlAttribute]
        [Category("Common"), DefaultValue("")]

        [Editor(typeof(StringSelectEditor), typeof(UITypeEditor)), StringArray("SupportedReadOnlyTags")]

        /// <summary>Defines the readonly tags for the visibility conditions</summary>
        public virtual string ReadOnlyTags
        {
            get { return m_ReadOnlyTags; }
            set { m_ReadOnlyTags = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public TagExpression ReadOnlyTagExpressionParser { get { return m_ReadOnlyTagExpressionParser; } }

        [XmlAttribute]
        [Category("Common"), DefaultValue("")]
        /// <summary>Defines the readonly tagexpressions for the read only conditions</summary>
        public virtual string ReadOnlyTagExpression
        {
            // As with TagExpression, the read-only expression text exists only inside its parser
            // object.
            get { return ReadOnlyTagExpressionParser.Expression; }
            set { ReadOnlyTagExpressionParser.Expression = value; }
        }

        private string m_ReadOnlyTags = "";
        private TagExpression m_ReadOnlyTagExpressionParser = new TagExpression();

        #endregion ReadOnlyTags

        private string m_ConformanceExp = "";

        private string m_CompareId = "";
        [Category("Common"), XmlAttribute]
        public virtual string CompareId
        {
            get 
            {
                // An empty stored id falls back to Name: with Name "Speed" and no id set, the
                // result is "Speed".
                return m_CompareId == "" ? Name : m_CompareId; 
            }
            set { m_CompareId = value; }
        }

        public bool ShouldSerializeCompareId()
        {
            // XmlSerializer calls this ShouldSerialize method, so the Name fallback is never
            // written out as a fixed CompareId.
            return m_CompareId != "";
        }

        private bool m_Visible = true;
        [Category("Parameter Set")]
        [DefaultValue(true)]
        [XmlAttribute]
		public virtual bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
        }

        private String m_Mnemonic = "";
        [Category("Internal")]
        [DisplayName("Mnemonic")]
        [DefaultValue("")]
        [XmlAttribute]
        public virtual string Mnemonic
        {
            get { return m_Mnemonic; }
            set { m_Mnemonic = value; }
        }

		[DefaultValue(false)]
		[Category("Parameter Set")]
		[XmlAttribute]
        public virtual bool Hidden
        {
            get { return m_Hidden; }
            set { m_Hidden = value; }
        }

        [DefaultValue(false)]
		[Category("Parameter Set")]
		[XmlAttribute]
		public virtual bool ReadOnly
		{
			get { return m_ReadOnly; }
			set { m_ReadOnly = value; }
		}

        [DefaultValue(false )]
        [XmlAttribute]
        [Category("Parameter Set")]
		public bool Internal
		{
			get { return m_Internal; }
			set { m_Internal = value; }
		}
		private bool m_Hidden;
        private bool m_ReadOnly;
        private bool m_Internal;

        private string m_SupportedFirmware = "";
        [Category("Support")]
        [DisplayName("Firmware Versions")]
		[Editor("Siemens.Automation.PMC.Business.Properties.FirmwareTypeEditor", typeof(UITypeEditor))]
		[XmlAttribute]
        public virtual string SupportedFirmware
        {
			get { return m_SupportedFirmware; }
			set { m_SupportedFirmware = value; }
		}

		[XmlAttribute]
		[Browsable(false)]
        /// <summary>Get Property for the Description (Text_Description), this property is read only.</summary>
        public virtual string Description
        {
            // Description is always fetched from the parameter set, and no local copy is kept.
            get { return ParameterSet.GetDescription(this); }
		}

        [XmlIgnore]
        [Browsable(false)]
        private int ActiveCount
        {
            // Counts only direct children whose Visible is true. Cast throws if any child is not a
            // ParameterSetItem.
            get { return Items.Cast<ParameterSetItem>().Count(item => item.Visible); }
        }


        // Resources captured by StoreSpecialData or IsolateSpecialData: a list of language-to-text
        // maps, held until InsertSpecialData hands them back.
        private List<Dictionary<Language, string>> m_IsolatedResource;
        #endregion public properties

        #region overrides from Item
        ///<summary>Constructor.</summary>
        public ParameterSetItem() : this(34) { }

        protected ParameterSetItem(int imageIndex) : base(imageIndex) { }

        /// <summary>For ParameterSetItem we create the image index according our Type.</summary>
        public static Item NewItem()
        {
            ParameterSetItem item = new ParameterSetItem();
            // A fresh Guid serves as both ID and name, so the new item's name is unique. The name
            // is set directly on the field.
            item.ID = Guid.NewGuid();
            item.m_Name = item.ID.ToString();

            // If the factory returns null, no resource is created and Text uses the local field.
            item.ParameterSet = ParameterSet.GetFactory();
            //We add the text resource AFTER name and ID is set, else the resource name will be missing these informations.
            if (item.ParameterSet != null)
                item.ParameterSet.AddResource(item.m_Name + "_Text", "");

            return item;
        }

        protected override void ChangeName(string oldName, string name)
        {
            if (ParameterSet != null)
            {
                // GetCustomAttributes(true) also returns LocalizedAttribute declared on base
                // types, so derived items rename every inherited appendix. This class declares
                // only "Text".
                foreach (LocalizedAttribute sa in GetType().GetCustomAttributes(true).OfType<LocalizedAttribute>())
                    foreach (string appendix in sa.Appendixes)
                    {
                        // Checks that the target resource is free before renaming. For example,
                        // renaming "Motor" to "Pump" fails if "Pump_Text" already exists, and
                        // otherwise moves "Motor_Text" to "Pump_Text".
                        if (ParameterSet.ResourceContainsKey(name + "_" + appendix))
                            throw new Exception(String.Format("ParameterSetItem.ChangeName: The name \"{0}\" already exists", name + "_" + appendix));

                        ParameterSet.ChangeResourceName(oldName + "_" + appendix, name + "_" + appendix);
                    }
            }
        }

        public override bool ResourceNameExist(string  name)
        {
            // A name also counts as taken when the set already has its "_Text" resource, even if
            // no item uses that name.
            return base.ResourceNameExist(name) || ParameterSet.ResourceContainsKey(name + "_Text");
        }

        public virtual void SetActive(bool active)
        {
            // At this level the call only forwards to each child; this item itself gets no state
            // change here.
            foreach (ParameterSetItem item in Items)
                item.SetActive(active);
        }

        public override void StoreSpecialData()
        {
            // Uses GetItemResources rather than IsolateItemResources, and recurses so every
            // descendant keeps its own captured resources.
            m_IsolatedResource = ParameterSet.GetItemResources(this);

            foreach (Item item in Items)
                item.StoreSpecialData();
        }

        public override void IsolateSpecialData()
        {
            if (ParameterSet != null)
            {
                // Captures this item's resources before its children's, and does nothing for the
                // whole subtree when no set is attached.
                m_IsolatedResource = ParameterSet.IsolateItemResources(this);

                foreach (Item item in Items)
                    item.IsolateSpecialData();
            }
        }

        public override void InsertSpecialData()
        {
            if (ParameterSet != null)
            {
                // Hands back what Store or Isolate captured and then clears the field, so each
                // capture is inserted once.
                ParameterSet.SetItemResources(this, m_IsolatedResource);
                m_IsolatedResource = null;

                foreach (Item item in Items)
                    item.InsertSpecialData();
            }
        }
        #endregion overrides from Item

        public override string ToString()
        {
            // Returns an empty string whatever the item's name or text.
            return "";
        }

        public bool FilteredBySupportedFirmware(Device device)
        {
            // Firmware filtering depends only on the device and the SupportedFirmware string.
            return ParameterSetItemFilter.FilteredBySupportedFirmware(device, this.SupportedFirmware);
        }

        public bool FilteredBySupportedTags(Device device)
        {
            return FilteredTagsWithPostProcessing(device, this);
        }

		private static bool FilteredTagsWithPostProcessing(Device device, ParameterSetItem item)
		{
			// Both the raw Tags string and the parsed expression go to the filter.
			return ParameterSetItemFilter.FilteredBySupportedTags(device, item.Tags, item.TagExpressionParser);
        }
    }

    /// <summary>
    /// Extension-methods on ParameterSetItem
    /// </summary>
    public static class ParameterSetItemExtensions
    {
        public static DropDownCollection GetDropDownCollection(this ParameterSetItem item)
        {
            // Only BitCrumb and Channel carry a drop-down collection; any other item yields null.
            if (item is BitCrumb) return ((BitCrumb)item).DropDownCollection;
            else if (item is Channel) return ((Channel)item).DropDownCollection;
            else return null;
        }

        /// <summary>
        /// Static handling of the SourceID property of the Device implementation
        /// </summary>
        public static int GetSourceID(this ParameterSetItem item)
        {
            // The first matching type decides; items of any other type return -1.
            if (item is Channel) return ((Channel)item).SourceID;
            else if (item is DeviceProperty) return ((DeviceProperty)item).SourceID;
            else if (item is PropertyByte) return ((PropertyByte)item).SourceID;
            else return -1;
        }
    }
}
