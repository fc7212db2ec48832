/*
 * Defines ChannelGroup, a localized parameter-set item that is visible by default and whose
 * ReadOnly and Visible flags are hidden from both XML and the property grid.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Business.Properties
{
	[Serializable]
	[Localized("Text", "Description")]
	public class ChannelGroup : ParameterSetItem
	{
		public ChannelGroup()
			:base(1)
		{
			// Visible is not serialized, so this constructor value is what every instance,
			// deserialized ones included, starts with.
			Visible = true;
		}

		public static ChannelGroup NewItem()
		{
			ChannelGroup item = new ChannelGroup();
			item.ID = System.Guid.NewGuid();
			item.m_Name = item.ID.ToString();
			item.Visible = true;
			item.ParameterSet = ParameterSet.GetFactory();
			if (item.ParameterSet != null)
			{
				item.ParameterSet.AddResource(item.m_Name + "_Text", "");
				item.ParameterSet.AddResource(item.m_Name + "_Description", "");
			}
			return item;
		}

		[XmlIgnore]
		[Browsable(false)]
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
		/// The auto-property keeps its own storage instead of the base implementation.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[System.ComponentModel.DefaultValue(true)]
		public override bool Visible
		{
			get;
			set;
		}

		/// <summary>
		/// Overwrite ResourceNameExist to hide the description resource name,
		/// as it is not visible.
		/// </summary>
		public override bool ResourceNameExist(string name)
		{
            // Also reports a name as taken when name plus _Description is already a resource key.
            return base.ResourceNameExist(name) || ParameterSet.ResourceContainsKey(name + "_Description");
		}
	}
}
